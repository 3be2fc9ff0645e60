/*
 * Owner-drawn WinForms tooltip that shows a dial string, a display name and a stack of coloured
 * tags. Callers hand it content through SetTelAddressInfo. The Popup handler measures each piece
 * with the tooltip font, keeps the line height, tag height and widest tag label in fields, and
 * sets and caches the window size. The Draw handler reads those same fields to paint a border, the
 * text lines and each tag as a rounded box built by RoundedRect. Content must therefore be set
 * before the popup, and drawing relies on the popup having measured the current content.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace ralroRel
{
    public class ToolTipTelAddress : ToolTip
    {
        /// <summary>
        /// Content for one tooltip. TagSet is enumerated without a null check when measuring and
        /// drawing, so it must be a list; an empty list gives a tooltip with only the text lines.
        /// </summary>
        public class ToolTipTelAddressInfo
        {
            public ToolTipTelAddressInfo(string DialString, string DisplayName, List<ToolTipTagSet> TagSet)
            {
                this.DialString = DialString;
                this.DisplayName = DisplayName;
                this.TagSet = TagSet;
            }

            public string DialString { get; private set; }
            public string DisplayName { get; private set; }
            public List<ToolTipTagSet> TagSet { get; private set; }

        }

        /// <summary>
        /// One tag's label and fill colour; the colour also yields the tag's darker border.
        /// </summary>
        public class ToolTipTagSet
        {
            public ToolTipTagSet(string TagName, Color TagColor)
            {
                this.Name = TagName;
                this.Color = TagColor;
            }

            public string Name { get; private set; }
            public Color Color { get; private set; }

        }

        /// <summary>
        /// Null means no content: IsShown is false and the popup falls back to a fixed size.
        /// </summary>
        private ToolTipTelAddressInfo m_Info = null;

        /// <summary>
        /// Cleared by SetTelAddressInfo and set by OnPopup once it has measured.
        /// </summary>
        private Boolean m_SizeCalculated = false;

        /// <summary>
        /// Height of one text line, the taller of the two strings; both lines are laid out with it.
        /// </summary>
        private int m_TextHeight = 0;
        /// <summary>
        /// Height of one tag box, including its inner top and bottom margins.
        /// </summary>
        private int m_TagHeight = 0;
        /// <summary>
        /// Widest tag label, so every tag box gets the same width.
        /// </summary>
        private int m_TagMaxWidth = 0;

        /// <summary>
        /// Size last given to the window; OnDraw paints the background and border from it.
        /// </summary>
        private Size m_Size = new Size();

        private Font m_ToolTipfont = new Font("Segoe UI", 8.25f);

        /// <summary>
        /// Inner padding between a tag box's edge and its label.
        /// </summary>
        private const int m_TagSetMarginLeft = 15;
        private const int m_TagSetMarginRight = 15;
        private const int m_TagSetMarginTop = 2;
        private const int m_TagSetMarginBottom = 4;
        private const int m_SpaceBetweenLines = 5;

        /// <summary>
        /// Outer padding between the tooltip border and all content.
        /// </summary>
        private const int m_MarginLeft = 15;
        private const int m_MarginRight = 15;
        private const int m_MarginTop = 5;
        private const int m_MarginBottom = 5;

        public ToolTipTelAddress() : base()
        {
            // Without OwnerDraw the Draw event does not fire and the default tooltip text would be
            // shown instead.
            this.OwnerDraw = true;

            this.Popup += OnPopup;
            this.Draw += OnDraw;

            this.BackColor = SystemColors.ControlLightLight;
        }

        public void SetTelAddressInfo(ToolTipTelAddressInfo Info)
        {
            m_Info = Info;

            m_SizeCalculated = false;
        }

        /// <summary>
        /// True as soon as content is set, whether or not the window is visible.
        /// </summary>
        public Boolean IsShown { get { return (m_Info != null); } }

        private void OnPopup(object sender, PopupEventArgs e)
        {
            // Size is worked out once per SetTelAddressInfo call; later popups are given the size
            // worked out then, so anything that changes how the content is measured must reset
            // m_SizeCalculated.
            if(m_SizeCalculated == false)
            {
                if (m_Info != null)
                {
                    Size Size;
                    int Height = 0;
                    int Width = 0;
                    int LineCount = 0;
                    int TagSetCount = 0;

                    m_TextHeight = 0;
                    m_TagHeight = 0;
                    m_TagMaxWidth = 0;

                    // Each non-empty string adds one line; the content width is the wider of the
                    // two.
                    if(String.IsNullOrEmpty(m_Info.DialString) == false)
                    {
                        Size = TextRenderer.MeasureText(m_Info.DialString, m_ToolTipfont);

                        m_TextHeight = Size.Height > m_TextHeight ? Size.Height : m_TextHeight;

                        Width = Size.Width;
                        LineCount++;
                    }

                    if (String.IsNullOrEmpty(m_Info.DisplayName) == false)
                    {
                        Size = TextRenderer.MeasureText(m_Info.DisplayName, m_ToolTipfont);

                        m_TextHeight = Size.Height > m_TextHeight ? Size.Height : m_TextHeight;

                        if(Size.Width > Width)
                        {
                            Width = Size.Width;
                        }

                        LineCount++;
                    }
                    // A tag needs its label width plus both inner margins, which can make it the
                    // widest item.
                    foreach (ToolTipTagSet TagSet in m_Info.TagSet)
                    {
                        Size = TextRenderer.MeasureText(TagSet.Name, m_ToolTipfont);

                        m_TagHeight = Size.Height > m_TagHeight ? Size.Height : m_TagHeight;
                        m_TagMaxWidth = Size.Width > m_TagMaxWidth ? Size.Width : m_TagMaxWidth;

                        if (Size.Width + m_TagSetMarginLeft + m_TagSetMarginRight > Width)
                        {
                            Width = Size.Width + m_TagSetMarginLeft + m_TagSetMarginRight;
                        }

                        TagSetCount++;
                    }

                    if(m_TagHeight > 0)
                    {
                        // Rounds up to an even number, e.g. 15 becomes 16 and 14 stays 14; the
                        // inner margins then add 6, giving 22.
                        m_TagHeight = (m_TagHeight + 1) & ~1;
                        m_TagHeight += m_TagSetMarginTop + m_TagSetMarginBottom;
                    }

                    if(LineCount > 0)
                    {
                        // Lines are separated by one gap each, e.g. two 15 px lines give 15 * 2 +
                        // 5 * 1 = 35.
                        Height += (m_TextHeight * LineCount) + (m_SpaceBetweenLines * (LineCount - 1));
                    }

                    if(TagSetCount > 0)
                    {
                        // A gap separates the tags from the text only when there is text above
                        // them.
                        if(Height > 0)
                        {
                            Height += m_SpaceBetweenLines;
                        }

                        // Example: 35 from the text, plus 5, plus two 22 px tags with one gap
                        // gives 35 + 5 + 44 + 5 = 89; the outer margins then make the window 99
                        // high.
                        Height += (m_TagHeight * TagSetCount) + (m_SpaceBetweenLines * (TagSetCount - 1));

                    }

                    // Outer margins are added on both sides, e.g. a content width of 120 gives
                    // 150.
                    e.ToolTipSize = new Size(Width + m_MarginLeft + m_MarginRight, Height + m_MarginTop + m_MarginBottom);
                }
                else
                {
                    e.ToolTipSize = new Size(200, 200);
                }

                m_Size = e.ToolTipSize;

                m_SizeCalculated = true;
            }
            else
            {
                // Uses the cached size, so measurements are skipped until new content is set.
                e.ToolTipSize = m_Size;
            }
        }

        private void OnDraw(object sender, DrawToolTipEventArgs e)
        {
            int X = m_MarginLeft;
            int Y = m_MarginTop;

            // Background and border use the cached size from OnPopup, not the event bounds.
            e.Graphics.FillRectangle(new SolidBrush(SystemColors.ControlLightLight), new Rectangle(0, 0, m_Size.Width, m_Size.Height));

            Pen Pen = new Pen(new SolidBrush(Color.DarkGray));

            // Edges are at Width - 1 and Height - 1 so the one-pixel border falls on the last
            // pixel row and column.
            e.Graphics.DrawLine(Pen, 0, 0, m_Size.Width - 1, 0);
            e.Graphics.DrawLine(Pen, 0, 0, 0, m_Size.Height - 1);
            e.Graphics.DrawLine(Pen, m_Size.Width - 1, 0, m_Size.Width - 1, m_Size.Height - 1);
            e.Graphics.DrawLine(Pen, 0, m_Size.Height - 1, m_Size.Width - 1, m_Size.Height - 1);

            if (m_Info != null)
            {
                Brush TextBrush = new SolidBrush(this.ForeColor);

                if (String.IsNullOrEmpty(m_Info.DialString) == false)
                {
                    e.Graphics.DrawString(m_Info.DialString, m_ToolTipfont, TextBrush, new Point(X, Y));
                    // Each advance matches the height formula in OnPopup; changing one without the
                    // other makes content overrun or leave a gap.
                    Y += m_TextHeight + m_SpaceBetweenLines;
                }
                if (String.IsNullOrEmpty(m_Info.DisplayName) == false)
                {
                    e.Graphics.DrawString(m_Info.DisplayName, m_ToolTipfont, TextBrush, new Point(X, Y));
                    Y += m_TextHeight + m_SpaceBetweenLines;
                }
                foreach (ToolTipTagSet TagSet in m_Info.TagSet)
                {
                    Brush FillBrush = new SolidBrush(TagSet.Color);
                    // Border is the fill darkened by 50 per channel and clamped at 0, e.g. (200,
                    // 30, 120) gives (150, 0, 70); FromArgb with three values makes it opaque.
                    Pen BorderPen = new Pen(Color.FromArgb(Math.Max(0, TagSet.Color.R - 50), Math.Max(0, TagSet.Color.G - 50), Math.Max(0, TagSet.Color.B - 50)));

                    // Box width comes from m_TagMaxWidth, not this label, so all tags line up at
                    // one width.
                    DrawAndFillRoundedRectangle(e.Graphics, FillBrush, BorderPen, new Rectangle(X, Y, m_TagMaxWidth + m_TagSetMarginLeft + m_TagSetMarginRight, m_TagHeight));
                    
                    // Label is inset by the tag's left and top margins inside its box.
                    e.Graphics.DrawString(TagSet.Name, m_ToolTipfont, TextBrush, new Point(X + m_TagSetMarginLeft, Y + m_TagSetMarginTop));

                    Y += m_TagHeight + m_SpaceBetweenLines;
                }
            }

        }

        /// <summary>
        /// Builds a closed 20-point polygon with each corner cut by short steps spanning 5 px.
        /// Below 10 px in either dimension the corner cuts from opposite sides would meet or cross,
        /// so a plain rectangle is returned instead. Right and bottom edges sit at Width - 1 and
        /// Height - 1, on the last pixel column and row of Bounds.
        /// </summary>
        private GraphicsPath RoundedRect(Rectangle Bounds)
        {
            PointF[] points = new PointF[20];
            byte[] types = new byte[20];

            if (Bounds.Height < 10 || Bounds.Width < 10)
            {
                GraphicsPath GraphicsPath = new GraphicsPath();

                GraphicsPath.AddRectangle(Bounds);

                return GraphicsPath;
            }

            points[0] = new PointF(Bounds.X, Bounds.Y + 5);
            types[0] = (byte)PathPointType.Start;

            points[1] = new PointF(Bounds.X + 1, Bounds.Y + 3);
            types[1] = (byte)PathPointType.Line;

            points[2] = new PointF(Bounds.X + 2, Bounds.Y + 2);
            types[2] = (byte)PathPointType.Line;

            points[3] = new PointF(Bounds.X + 3, Bounds.Y + 1);
            types[3] = (byte)PathPointType.Line;

            points[4] = new PointF(Bounds.X + 5, Bounds.Y);
            types[4] = (byte)PathPointType.Line;

            points[5] = new PointF(Bounds.X + Bounds.Width - 6, Bounds.Y);
            types[5] = (byte)PathPointType.Line;

            points[6] = new PointF(Bounds.X + Bounds.Width - 4, Bounds.Y + 1);
            types[6] = (byte)PathPointType.Line;

            points[7] = new PointF(Bounds.X + Bounds.Width - 3, Bounds.Y + 2);
            types[7] = (byte)PathPointType.Line;

            points[8] = new PointF(Bounds.X + Bounds.Width - 2, Bounds.Y + 3);
            types[8] = (byte)PathPointType.Line;

            points[9] = new PointF(Bounds.X + Bounds.Width - 1, Bounds.Y + 5);
            types[9] = (byte)PathPointType.Line;

            points[10] = new PointF(Bounds.X + Bounds.Width - 1, Bounds.Y + Bounds.Height - 6);
            types[10] = (byte)PathPointType.Line;

            points[11] = new PointF(Bounds.X + Bounds.Width - 2, Bounds.Y + Bounds.Height - 4);
            types[11] = (byte)PathPointType.Line;

            points[12] = new PointF(Bounds.X + Bounds.Width - 3, Bounds.Y + Bounds.Height - 3);
            types[12] = (byte)PathPointType.Line;

            points[13] = new PointF(Bounds.X + Bounds.Width - 4, Bounds.Y + Bounds.Height - 2);
            types[13] = (byte)PathPointType.Line;

            points[14] = new PointF(Bounds.X + Bounds.Width - 6, Bounds.Y + Bounds.Height - 1);
            types[14] = (byte)PathPointType.Line;

            points[15] = new PointF(Bounds.X + 5, Bounds.Y + Bounds.Height - 1);
            types[15] = (byte)PathPointType.Line;

            points[16] = new PointF(Bounds.X + 3, Bounds.Y + Bounds.Height - 2);
            types[16] = (byte)PathPointType.Line;

            points[17] = new PointF(Bounds.X + 2, Bounds.Y + Bounds.Height - 3);
            types[17] = (byte)PathPointType.Line;

            points[18] = new PointF(Bounds.X + 1, Bounds.Y + Bounds.Height - 5);
            types[18] = (byte)PathPointType.Line;

            points[19] = new PointF(Bounds.X, Bounds.Y + Bounds.Height - 6);
            // CloseSubpath joins this last point back to the start point, closing the left edge.
            types[19] = (byte)(PathPointType.Line | PathPointType.CloseSubpath);

            return new GraphicsPath(points, types);
        }

        private void DrawAndFillRoundedRectangle(Graphics Graphics, Brush FillBrush, Pen BorderPen, Rectangle Bounds)
        {
            // The path is disposed once both fill and outline have used it.
            using (GraphicsPath RoundedRect = this.RoundedRect(Bounds))
            {
                Graphics.FillPath(FillBrush, RoundedRect);
                Graphics.DrawPath(BorderPen, RoundedRect);
            }
        }

        /// <summary>
        /// Outline-only variant of the same rounded shape.
        /// </summary>
        private void DrawRoundedRectangle(Graphics Graphics, Pen BorderPen, Rectangle Bounds)
        {
            using (GraphicsPath RoundedRect = this.RoundedRect(Bounds))
            {            
                Graphics.DrawPath(BorderPen, RoundedRect);
            }
        }

        /// <summary>
        /// Fill-only variant of the same rounded shape.
        /// </summary>
        private void FillRoundedRectangle(Graphics Graphics, Brush FillBrush, Rectangle Bounds)
        {
            using (GraphicsPath RoundedRect = this.RoundedRect(Bounds))
            {
                Graphics.FillPath(FillBrush, RoundedRect);
            }
        }
    }
}
