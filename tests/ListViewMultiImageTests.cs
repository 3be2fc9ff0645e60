/*
 * Exercises TreeViewConfigObject and ListViewMultiImage through small probe subclasses. TreeProbe
 * sends key presses, selects rows and reads the tag behind each virtual row, while ListProbe draws
 * one sub-item into a 16-pixel-high bitmap. The tree tests check that Right and Left expand and
 * collapse the selected node in place, and that top-level rows follow the sort key and then the
 * label, which switches to the comment when ObjectComment is set. The list tests check that an
 * image cell shows its indexed image and that a styled text cell joins and colours its parts.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CustomControls;
using Xunit;
using Node = CustomControls.TreeViewConfigObject.TreeNodeConfigObject;

namespace ralroRel.Tests
{
    public class ListViewMultiImageTests
    {
        class TreeProbe : TreeViewConfigObject
        {
            public void Key(Keys Key) => OnKeyDown(new KeyEventArgs(Key));
            /// <summary>
            /// The control is created before the selection is touched, and clearing first leaves
            /// Row as the only selected row for the next key.
            /// </summary>
            public void SelectRow(int Row) { CreateControl(); SelectedIndices.Clear(); SelectedIndices.Add(Row); }
            /// <summary>
            /// Each virtual row's item carries a node in its Tag, and Rows returns those nodes' own
            /// tags in display order, which the tests compare with the names the nodes were built
            /// from.
            /// </summary>
            public List<object> Rows() => Enumerable.Range(0, VirtualListSize).Select(Row => ((Node)Items[Row].Tag).Tag).ToList();
        }

        class ListProbe : ListViewMultiImage
        {
            public Bitmap DrawCell(ListViewItem Item, int Column, int Width)
            {
                Bitmap Cell = new Bitmap(Width, 16);
                using (Graphics Graphics = Graphics.FromImage(Cell))
                    OnDrawSubItem(new DrawListViewSubItemEventArgs(Graphics, new Rectangle(0, 0, Width, 16), Item, Item.SubItems[Column], 0, Column, new ColumnHeader(), 0));
                return Cell;
            }
        }

        static Node Parent(string Name, params string[] SubNames)
        {
            Node Node = new Node(Name, true, false);
            foreach (string SubName in SubNames)
                Node.SubNodes.Add(new Node(SubName, false, false));
            return Node;
        }

        [Fact]
        public void ExpandingOrCollapsingANodeShowsOrHidesItsSubNodesRightAfterIt()
        {
            TreeProbe Tree = new TreeProbe();
            Tree.Nodes.Add(Parent("A", "a1", "a2"));
            Tree.Nodes.Add(Parent("B", "b1"));
            Assert.Equal(new object[] { "A", "B" }, Tree.Rows());

            // B is expanded first while it is still row 1, then A at row 0, so the order becomes
            // A, a1, a2, B, b1, with A's sub-nodes inserted ahead of B and its own.
            Tree.SelectRow(1);
            Tree.Key(Keys.Right);
            Tree.SelectRow(0);
            Tree.Key(Keys.Right);
            Assert.Equal(new object[] { "A", "a1", "a2", "B", "b1" }, Tree.Rows());

            // Row 0 is still selected, so Left collapses only A and leaves B expanded.
            Tree.Key(Keys.Left);
            Assert.Equal(new object[] { "A", "B", "b1" }, Tree.Rows());
        }

        [Fact]
        public void TopLevelNodesAreOrderedBySortThenByTheLabelShown()
        {
            // Sorting by Sort puts Route (y) before Trunk, and within Trunk the names a (z) and b
            // (x) give y, z, x; with comments as labels, "2" (x) comes before "9" (z).
            var Keys = new Dictionary<object, (string Sort, string Name, string Comment)>
            {
                ["x"] = ("Trunk", "b", "2"), ["y"] = ("Route", "c", "3"), ["z"] = ("Trunk", "a", "9")
            };
            TreeProbe Tree = new TreeProbe();
            Tree.NodeRetrieveSortItems += (Sender, e) =>
            {
                e.Sort = Keys[e.Tag].Sort;
                e.Name = e.ObjectComment ? Keys[e.Tag].Comment : Keys[e.Tag].Name;
            };
            foreach (string Tag in Keys.Keys)
                Tree.Nodes.Add(new Node(Tag, true, false));
            Assert.Equal(new object[] { "y", "z", "x" }, Tree.Rows());

            // Switching ObjectComment reorders the rows already added, because the handler is
            // asked again with e.ObjectComment set.
            Tree.ObjectComment = true;
            Assert.Equal(new object[] { "y", "x", "z" }, Tree.Rows());
        }

        [Fact]
        public void AnImageCellShowsTheImageAtItsIndex()
        {
            ListProbe List = new ListProbe { SmallImageList = new ImageList() };
            foreach (Color Color in new[] { Color.Red, Color.Lime, Color.Blue })
            {
                Bitmap Image = new Bitmap(16, 16);
                using (Graphics Graphics = Graphics.FromImage(Image))
                    Graphics.Clear(Color);
                List.SmallImageList.Images.Add(Image);
            }
            ListViewItem Item = new ListViewItem("");
            // The item's text is column 0, so the image cell is column 1, and index 2 selects the
            // third, blue image.
            Item.SubItems.Add(new ListViewMultiImage.ImageSubItem(2));

            // Pixel (10,8) lies inside the 16 by 16 image drawn in the 20-pixel-wide cell.
            Assert.Equal(Color.Blue.ToArgb(), List.DrawCell(Item, 1, 20).GetPixel(10, 8).ToArgb());
        }

        [Fact]
        public void AStyledCellCopiesAsItsPartsAndDrawsEachInItsColour()
        {
            ListViewMultiImage.TextSubItem Cell = new ListViewMultiImage.TextSubItem(new[] {
                new ListViewMultiImage.TextStyleColor("Name", FontStyle.Bold, Color.Black),
                null,
                new ListViewMultiImage.TextStyleColor("(plain)", FontStyle.Regular, Color.Blue) });
            // With a null entry between the two parts, Text reads "Name (plain)".
            Assert.Equal("Name (plain)", Cell.Text);

            ListViewItem Item = new ListViewItem("");
            Item.SubItems.Add(Cell);
            Bitmap Drawn = new ListProbe().DrawCell(Item, 1, 200);
            // A column counts as blue only if some pixel is strongly blue, which black text and
            // its anti-aliased edges do not reach.
            bool Blue(int X) => Enumerable.Range(0, 16).Any(Y => { Color P = Drawn.GetPixel(X, Y); return P.B > 150 && P.R < 100 && P.G < 100; });
            int FirstBlue = Enumerable.Range(0, 200).First(Blue);
            // A first blue column beyond x=10 shows the blue part is drawn after the bold black
            // one rather than over it.
            Assert.True(FirstBlue > 10, "the blue part follows the black one");
        }
    }
}
