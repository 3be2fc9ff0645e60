using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
	/// <summary>
	/// Owner-drawn details list with the flat headers of FlatListViewHeader, whose rows can show
	/// several images. The first column shows the item's ImageIndex from SmallImageList and then its
	/// text. An ImageSubItem cell shows the image at its own index, and a TextSubItem cell shows its
	/// parts one after another, each in its own font style and colour. Any other cell shows its text
	/// in its own ForeColor, so a sub-item colour shows even while UseItemStyleForSubItems is set.
	/// </summary>
	[ToolboxBitmap(typeof(ListView))]
	public class ListViewMultiImage : ListView
	{
		#region Sub Items

		/// <summary>
		/// A cell that shows the SmallImageList image at ImageIndex and no text. An index outside the
		/// image list leaves the cell empty.
		/// </summary>
		public class ImageSubItem : ListViewItem.ListViewSubItem
		{
			public ImageSubItem(int ImageIndex)
			{
				this.ImageIndex = ImageIndex;
			}

			public int ImageIndex { get; private set; }
		}

		/// <summary>
		/// One part of a TextSubItem.
		/// </summary>
		public class TextStyleColor
		{
			public TextStyleColor(string Text, FontStyle Style, Color Color)
			{
				this.Text = Text;
				this.Style = Style;
				this.Color = Color;
			}

			public string Text { get; private set; }
			public FontStyle Style { get; private set; }
			public Color Color { get; private set; }
		}

		/// <summary>
		/// A cell that shows its parts one after another, a space apart. Null parts are skipped.
		/// Text holds the same parts as plain text, which is what copying the row takes.
		/// </summary>
		public class TextSubItem : ListViewItem.ListViewSubItem
		{
			public TextSubItem(TextStyleColor[] StyledText)
			{
				this.StyledText = StyledText;
				List<string> Parts = new List<string>();
				foreach (TextStyleColor Part in StyledText)
				{
					if (Part != null)
						Parts.Add(Part.Text);
				}
				this.Text = string.Join(" ", Parts);
			}

			public TextStyleColor[] StyledText { get; private set; }
		}

		#endregion

		private System.ComponentModel.IContainer components;

		public ListViewMultiImage()
		{
			components = new System.ComponentModel.Container();

			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);

			this.View = View.Details;
			this.FullRowSelect = true;
			this.OwnerDraw = true;
		}

		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		#region Drawing

		/// <summary>
		/// Flat header as in FlatListViewHeader: background, a dark gray separator at the right edge
		/// and the text, right-aligned only for right-aligned columns.
		/// </summary>
		protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
		{
			e.Graphics.FillRectangle(new SolidBrush(e.BackColor), e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height - 1);
			e.Graphics.DrawLine(new Pen(Color.DarkGray),
								new Point(e.Bounds.X + e.Bounds.Width - 1, 1),
								new Point(e.Bounds.X + e.Bounds.Width - 1, e.Bounds.Height - 3));

			Rectangle TextBounds = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, e.Bounds.Width - 4, e.Bounds.Height - 4);
			TextFormatFlags Flags = TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter;
			Flags |= e.Header.TextAlign == HorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Default;
			TextRenderer.DrawText(e.Graphics, e.Header.Text, Font, TextBounds, e.ForeColor, Flags);
		}

		/// <summary>
		/// Rows are painted cell by cell in OnDrawSubItem.
		/// </summary>
		protected override void OnDrawItem(DrawListViewItemEventArgs e)
		{ }

		protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
		{
			DrawCellBackground(e);
			if (e.ColumnIndex == 0)
				DrawImageAndText(e, e.Bounds.Left, e.Item.ImageIndex);
			else if (e.SubItem is ImageSubItem)
				DrawImage(e.Graphics, ((ImageSubItem)e.SubItem).ImageIndex, e.Bounds.Left + (e.Bounds.Width - ImageWidth) / 2, e.Bounds);
			else if (e.SubItem is TextSubItem)
				DrawStyledText(e, ((TextSubItem)e.SubItem).StyledText);
			else
				DrawText(e, e.Bounds.Left, e.SubItem.Text, e.SubItem.ForeColor);
		}

		/// <summary>
		/// A selected row is filled with the highlight colour while the list has the focus, and with
		/// the control colour otherwise. Other rows take the item's back colour in every cell.
		/// </summary>
		protected void DrawCellBackground(DrawListViewSubItemEventArgs e)
		{
			Color BackColor = e.Item.BackColor;
			if (e.Item.Selected)
				BackColor = Focused ? SystemColors.Highlight : SystemColors.Control;
			using (SolidBrush Brush = new SolidBrush(BackColor))
			{
				e.Graphics.FillRectangle(Brush, e.Bounds);
			}
		}

		/// <summary>
		/// Draws the image at ImageIndex from X on, then the cell's text after it. Without an image
		/// the text starts at X.
		/// </summary>
		protected void DrawImageAndText(DrawListViewSubItemEventArgs e, int X, int ImageIndex)
		{
			if (DrawImage(e.Graphics, ImageIndex, X, e.Bounds))
				X += ImageWidth;
			DrawText(e, X, e.SubItem.Text, e.SubItem.ForeColor);
		}

		private int ImageWidth
		{
			get { return SmallImageList != null ? SmallImageList.ImageSize.Width : 16; }
		}

		private bool DrawImage(Graphics Graphics, int ImageIndex, int X, Rectangle Bounds)
		{
			if (SmallImageList == null || ImageIndex < 0 || ImageIndex >= SmallImageList.Images.Count)
				return false;
			Graphics.DrawImage(SmallImageList.Images[ImageIndex], X, Bounds.Top + (Bounds.Height - SmallImageList.ImageSize.Height) / 2);
			return true;
		}

		private Color TextColor(DrawListViewSubItemEventArgs e, Color Color)
		{
			return e.Item.Selected && Focused ? SystemColors.HighlightText : Color;
		}

		private void DrawText(DrawListViewSubItemEventArgs e, int X, string Text, Color ForeColor)
		{
			if (string.IsNullOrEmpty(Text))
				return;
			Rectangle TextBounds = new Rectangle(X + 2, e.Bounds.Y, e.Bounds.Right - X - 4, e.Bounds.Height);
			TextFormatFlags Flags = TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
			Flags |= e.Header.TextAlign == HorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Default;
			TextRenderer.DrawText(e.Graphics, Text, Font, TextBounds, TextColor(e, ForeColor), Flags);
		}

		/// <summary>
		/// Draws the parts from the left, each in the list's font with its own style, until the cell
		/// is full.
		/// </summary>
		private void DrawStyledText(DrawListViewSubItemEventArgs e, TextStyleColor[] StyledText)
		{
			TextFormatFlags Flags = TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding;
			int X = e.Bounds.Left + 2;
			int Space = TextRenderer.MeasureText(e.Graphics, " ", Font, e.Bounds.Size, Flags).Width;
			foreach (TextStyleColor Part in StyledText)
			{
				if (Part == null || string.IsNullOrEmpty(Part.Text))
					continue;
				if (X >= e.Bounds.Right - 2)
					break;
				using (Font PartFont = new Font(Font, Part.Style))
				{
					Rectangle TextBounds = new Rectangle(X, e.Bounds.Y, e.Bounds.Right - 2 - X, e.Bounds.Height);
					TextRenderer.DrawText(e.Graphics, Part.Text, PartFont, TextBounds, TextColor(e, Part.Color), Flags | TextFormatFlags.EndEllipsis);
					X += TextRenderer.MeasureText(e.Graphics, Part.Text, PartFont, e.Bounds.Size, Flags).Width + Space;
				}
			}
		}

		#endregion
	}
}
