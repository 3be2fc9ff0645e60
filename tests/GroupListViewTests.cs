/*
 * Checks where GroupListView paints a group's frame and title row. A probe subclass renders the
 * control into a white bitmap through its own OnPaint, and the test reads single pixels in the
 * frame colour to locate the frame's edges and the line under its title row. It does this once
 * with an indent of 1 and again after changing the indent to 5.
 */
using System.Drawing;
using System.Windows.Forms;
using CustomControls;
using Xunit;

namespace ralroRel.Tests
{
    public class GroupListViewTests
    {
        class Probe : GroupListView
        {
            public Bitmap Paint()
            {
                // The bitmap takes the control's current size, so pixel coordinates in the test
                // match client coordinates.
                Bitmap Drawn = new Bitmap(Width, Height);
                using (Graphics Graphics = Graphics.FromImage(Drawn))
                {
                    Graphics.Clear(Color.White);
                    // OnPaint is called directly with the bitmap's Graphics, so the control paints
                    // without being shown or needing a message loop.
                    OnPaint(new PaintEventArgs(Graphics, ClientRectangle));
                }
                return Drawn;
            }
        }

        /// <summary>
        /// Comparing ToArgb values matches the colour by value, which Color equality alone would
        /// not, because it also compares whether a colour is named.
        /// </summary>
        static bool IsFrame(Bitmap Drawn, int X, int Y) => Drawn.GetPixel(X, Y).ToArgb() == SystemColors.ControlDark.ToArgb();

        [Fact]
        public void AGroupIsFramedFrameIndentInsideTheEdgesUnderATitleRowOfRowHeight()
        {
            Probe Group = new Probe { Size = new Size(200, 100), ShowBorder = false, FrameIndent = 1, RowHeight = 18 };
            Group.GroupItems.Add(new GroupListView.Group("Title"));
            Bitmap Drawn = Group.Paint();
            // With a 200 by 100 control and an indent of 1, the frame runs at x=1, x=198 (200-1-1)
            // and y=98.
            Assert.True(IsFrame(Drawn, 1, 60) && IsFrame(Drawn, 198, 60) && IsFrame(Drawn, 100, 98));
            // The title line lies at y=19, which is the indent of 1 plus the row height of 18, and
            // the pixel two rows below it is not frame.
            Assert.True(IsFrame(Drawn, 150, 19) && !IsFrame(Drawn, 150, 21));
            Assert.False(IsFrame(Drawn, 0, 60));

            Group.FrameIndent = 5;
            Drawn = Group.Paint();
            // An indent of 5 moves the left edge to x=5 and the title line to 5+18=23.
            Assert.True(IsFrame(Drawn, 5, 60) && IsFrame(Drawn, 150, 23) && !IsFrame(Drawn, 1, 60));
        }
    }
}
