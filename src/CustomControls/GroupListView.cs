using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
	/// <summary>
	/// Frames rows of child controls in titled groups, as the blocks of the option dialogs. The
	/// children keep the places their form gives them. The groups are stacked from the top, each
	/// over an equal share of the height: a frame FrameIndent inside the control's edges, with a
	/// title row of RowHeight at its top. ShowBorder draws a line around the whole control as well.
	/// </summary>
	[ToolboxBitmap(typeof(GroupBox))]
	public class GroupListView : UserControl
	{
		/// <summary>
		/// One group, shown by its title.
		/// </summary>
		public class Group
		{
			public Group(string Title)
			{
				this.Title = Title;
			}

			public string Title { get; private set; }
		}

		private int m_FrameIndent = 5;
		private int m_RowHeight = 18;
		private bool m_ShowBorder = true;

		public GroupListView()
		{
			this.GroupItems = new List<Group>();
			this.DoubleBuffered = true;
			this.SetStyle(ControlStyles.ResizeRedraw, true);
		}

		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<Group> GroupItems { get; private set; }

		[Category("Layout")]
		[Description("Distance of the group frames from the edges")]
		public int FrameIndent
		{
			get { return m_FrameIndent; }
			set { m_FrameIndent = value; Invalidate(); }
		}

		[Category("Layout")]
		[Description("Height of a group's title row")]
		public int RowHeight
		{
			get { return m_RowHeight; }
			set { m_RowHeight = value; Invalidate(); }
		}

		[Category("Appearance")]
		[Description("Draws a border around the control")]
		[DefaultValue(true)]
		public bool ShowBorder
		{
			get { return m_ShowBorder; }
			set { m_ShowBorder = value; Invalidate(); }
		}

		#endregion

		#region Drawing

		/// <summary>
		/// The frame of group Index. For example, one group in a 534 x 62 control with FrameIndent 1
		/// spans (1, 1) to (532, 60), and two groups in a 200 px high control get 99 px each, the
		/// second starting at y = 100.
		/// </summary>
		private Rectangle GetGroupFrame(int Index)
		{
			int Share = (ClientSize.Height - m_FrameIndent) / GroupItems.Count;
			return new Rectangle(m_FrameIndent, m_FrameIndent + Index * Share,
								 ClientSize.Width - 2 * m_FrameIndent - 1, Share - m_FrameIndent - 1);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			using (Pen FramePen = new Pen(SystemColors.ControlDark))
			using (Font TitleFont = new Font(Font, FontStyle.Bold))
			{
				if (m_ShowBorder)
					e.Graphics.DrawRectangle(FramePen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);

				for (int Index = 0; Index < GroupItems.Count; Index++)
				{
					Rectangle Frame = GetGroupFrame(Index);
					Rectangle Title = new Rectangle(Frame.X, Frame.Y, Frame.Width, Math.Min(m_RowHeight, Frame.Height));
					e.Graphics.FillRectangle(SystemBrushes.Control, Title);
					e.Graphics.DrawRectangle(FramePen, Frame);
					e.Graphics.DrawLine(FramePen, Title.Left, Title.Bottom, Title.Right, Title.Bottom);
					TextRenderer.DrawText(e.Graphics, GroupItems[Index].Title, TitleFont,
										  new Rectangle(Title.X + 4, Title.Y, Title.Width - 8, Title.Height),
										  SystemColors.ControlText,
										  TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
				}
			}
		}

		#endregion
	}
}
