/*
 * A tab control that paints its whole tab strip itself on a white background, with hover fill, red
 * text for tabs named in an exception list, optional close images and a right-click context menu.
 * OnPaint recomputes everything from the current cursor position each time, so OnMouseMove and
 * OnMouseLeave only invalidate. The close button's rectangle is derived the same way in OnPaint
 * and OnMouseClick: image-sized, 2 pixels from the tab's right edge and vertically centred. A
 * right-click records the clicked tab index, which ContextMenuTabPageIndex returns once and then
 * resets to -1.
 */
using
	System;
using
	System.Collections;
using
	System.ComponentModel;
using
	System.Drawing;
using
	System.Windows.Forms;

namespace
	CustomControls
{
[ToolboxBitmap( typeof( TabControl ) )]
internal class
	FlatTabControl : TabControl
{
	/// <summary>
	/// Normal tabs use their page's ForeColor; Exception tabs are drawn red by OnPaint.
	/// </summary>
	public
		enum
			TabStyle : int
	{
		Normal,
		Exception
	}

	#region Designer Generated

	private System.ComponentModel.Container components;

	private void
		InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
	}

	#endregion Designer Generated

	#region Public Functions and Property

	////////////////////////////////////////////////////////////////////////////

	public
		FlatTabControl()
	{
		InitializeComponent();

		// UserPaint with AllPaintingInWmPaint makes OnPaint responsible for the whole control,
		// tabs included; DoubleBuffer covers the repaint done on every mouse move.
		SetStyle( ControlStyles.UserPaint, true );
		SetStyle( ControlStyles.AllPaintingInWmPaint, true );
		SetStyle( ControlStyles.DoubleBuffer, true );
		SetStyle( ControlStyles.ResizeRedraw, true );
		SetStyle( ControlStyles.SupportsTransparentBackColor, true );

		this.MouseClick += new MouseEventHandler( OnMouseClick );

		this.MouseMove += new MouseEventHandler( OnMouseMove );
	}

	////////////////////////////////////////////////////////////////////////////

	[Category( "Appearance" )]
	[Description( "Sets the background color of the control" )]
	[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
	public Color BackGroundColor
	{
		get
		{
			// Always white: the field is set at construction and has no setter.
			return m_BackGroundColor;
		}
	}

	////////////////////////////////////////////////////////////////////////////

	[Category( "Appearance" )]
	[Description(
		"If true draw full boarder, otherwise only top line" )]
	[DesignerSerializationVisibility(
		DesignerSerializationVisibility.Visible )]
	public
		bool
		FullBorder
	{
		get
		{
			return m_FullBorder;
		}
		// Read at paint time; setting it does not invalidate, so the change shows on the next
		// repaint.
		set
		{
			m_FullBorder = value;
		}
	}

	////////////////////////////////////////////////////////////////////////////

	[Category( "Appearance" )]
	[Description(
		"If set draw close button at right end of the tab text" )]
	[DesignerSerializationVisibility(
		DesignerSerializationVisibility.Visible )]
	public
		Image
		TabCloseImage
	{
		// The close image appears only when both TabCloseImage and TabCloseImageOver are set and
		// there is more than one page; its size sets the clickable close area.
		get
		{
			return m_CloseImage;
		}
		set
		{
			m_CloseImage = value;
		}
	}

	////////////////////////////////////////////////////////////////////////////

	[Category( "Appearance" )]
	[Description(
		"If set draw close button at right end of the tab text" )]
	[DesignerSerializationVisibility(
		DesignerSerializationVisibility.Visible )]
	public
		Image
		TabCloseImageOver
	{
		// Drawn instead of TabCloseImage while the cursor is over the close area.
		get
		{
			return m_CloseImageOver;
		}
		set
		{
			m_CloseImageOver = value;
		}
	}


	////////////////////////////////////////////////////////////////////////////

	public void
		SetTabStyle( string Name, TabStyle Style )
	{
		// Loop through exception list and check if name already exist
		foreach( string Item in m_ExceptionList )
		{
			// Returning straight after Remove keeps the foreach from advancing over the changed
			// list. Remove drops only the first match, so a name added twice needs two Normal
			// calls.
			if( Item.Equals( Name ) && Style == TabStyle.Normal )
			{
				m_ExceptionList.Remove( Name );
				this.Invalidate();
				return;
			}
		}

		// Exception adds the name even if already present; Normal for an absent name does nothing.
		if( Style == TabStyle.Exception )
		{
			m_ExceptionList.Add( Name );
			this.Invalidate();
		}
	}

	////////////////////////////////////////////////////////////////////////////

	public ContextMenuStrip
		ContextMenu
	{
		// Menu shown by OnMouseClick on a right-click; while null, right-clicks do nothing.
		get
		{
			return m_ContextMenu;
		}
		set
		{
			m_ContextMenu = value;
		}
	}

	public int
		ContextMenuTabPageIndex
	{
		get
		{
			// Reading consumes the value: a second read returns -1 until another right-click over
			// a tab.
			int IndexCopy = m_ContextMenuTabPageIndex;

			// Reset to empty
			m_ContextMenuTabPageIndex = -1;

			return IndexCopy;
		}
	}

	#endregion Public Functions and Property

	#region Overrides

	////////////////////////////////////////////////////////////////////////////
	private void
		OnMouseClick( object sender, MouseEventArgs e )
	{
		if( e.Button == MouseButtons.Right )
		{
			if( m_ContextMenu != null )
			{
				// Records the tab under the pointer; a click outside every tab leaves the stored
				// value as it was, and the menu is shown in either case.
				for( int Loop = 0; Loop < TabCount; Loop++ )
				{
					if( GetTabRect( Loop ).Contains( e.Location ) )
					{
						m_ContextMenuTabPageIndex = Loop;
						break;
					}
				}
				m_ContextMenu.Show( this, e.Location );
			}
		}
		else if( e.Button == MouseButtons.Left )
		{
			if(
				m_CloseImage != null &&
				m_CloseImageOver != null &&
				TabPages.Count > 1
			)
			{
				for( int Loop = 0; Loop < TabCount; Loop++ )
				{
					Rectangle ScreenRect = GetTabRect( Loop );
					// For a tab at X 0, width 100, height 20 and a 16 by 16 image, the close area
					// spans x 82 to 98 and y 2 to 18.
					RectangleF CloseRect = new RectangleF(
						ScreenRect.X + ScreenRect.Width - m_CloseImage.Width - 2,
						ScreenRect.Y + ( ScreenRect.Height - m_CloseImage.Height ) / 2,
						m_CloseImage.Width,
						m_CloseImage.Height
					);

					if( CloseRect.Contains( e.Location ) )
					{
						// Only the selected tab is removed; a hit on another tab's close area just
						// ends the search.
						if( Loop == SelectedIndex )
						{
							TabPages.Remove( TabPages[ SelectedIndex ] );
						}
						break;
					}
				}
			}
		}
	}

	////////////////////////////////////////////////////////////////////////////
	private void
		OnMouseMove( object sender, MouseEventArgs e )
	{
		// Repaints so the hover fill and the hover close image follow the pointer, whether or not
		// close images are set.
		Invalidate();
	}

	////////////////////////////////////////////////////////////////////////////

	protected override void
		OnMouseLeave( EventArgs e )
	{
		base.OnMouseLeave( e );

		// Clears the hover fill once the pointer leaves the tab strip.
		Invalidate();
	}

	////////////////////////////////////////////////////////////////////////////

	protected override void
		OnPaint( PaintEventArgs e )
	{
		base.OnPaint( e );

		if( !this.Visible )
		{
			return;
		}

		// Hover state comes from where the cursor is at paint time, in client coordinates.
		Point CursorLoc = this.PointToClient( new Point( Cursor.Position.X, Cursor.Position.Y ) );

		Rectangle rectC = this.ClientRectangle;
		Rectangle rectT = this.DisplayRectangle;

		e.Graphics.FillRectangle(
			new SolidBrush( m_BackGroundColor ),
			this.ClientRectangle
			);

		Pen BorderPen = new Pen( SystemColors.ControlDark );
		// The border sits one pixel outside the page display area.
		rectT.Inflate( 1, 1 );
		if( m_FullBorder )
		{
			e.Graphics.DrawRectangle( BorderPen, rectT );
		}
		else
		{
			e.Graphics.DrawLine(
				BorderPen,
				rectT.X,
				rectT.Y,
				rectT.X + rectT.Width,
				rectT.Y );
		}


		// Text is centred within every page (same as HotTrack)
		StringFormat sf = new StringFormat();
		sf.Alignment = StringAlignment.Center;
		sf.LineAlignment = StringAlignment.Center;

		for( int Loop = 0; Loop < TabCount; Loop++ )
		{
			RectangleF rectFTabText = GetTabRect( Loop );
			Color ForeColor = TabPages[ Loop ].ForeColor;
			// Matching is by TabPage.Name against the names given to SetTabStyle.
			if( m_ExceptionList.Contains( TabPages[ Loop ].Name ) )
			{
				ForeColor = Color.Red;
			}


			// Hovered tabs other than the selected one get a fill inset 2 pixels on each side.
			if( rectFTabText.Contains( CursorLoc ) && Loop != SelectedIndex )
			{
				// Shrink the rect by 2 pixels all round.
				e.Graphics.FillRectangle(
					new SolidBrush( SystemColors.ControlLight ),
					rectFTabText.X + 2,
					rectFTabText.Y + 2,
					rectFTabText.Width - 4,
					rectFTabText.Height - 4
					);
			}

			if( m_CloseImage != null &&
				m_CloseImageOver != null &&
				TabPages.Count > 1)
			{
				// The close image shows on the selected tab and on the hovered tab, though a click
				// removes only the selected one.
				if( Loop == SelectedIndex || rectFTabText.Contains( CursorLoc ) )
				{
					RectangleF CloseRect = new RectangleF(
						rectFTabText.X + rectFTabText.Width - m_CloseImage.Width - 2,
						rectFTabText.Y + ( rectFTabText.Height - m_CloseImage.Height ) / 2,
						m_CloseImage.Width, m_CloseImage.Height );

					Image Item = CloseRect.Contains( CursorLoc ) ?
						m_CloseImageOver : m_CloseImage;
					e.Graphics.DrawImage(
						Item,
						CloseRect.X,
						CloseRect.Y
						);
				}
			}

			// The ImageList icon is drawn 4 pixels in from the left and centred vertically, only
			// when the page's index lies within the list.
			if( ImageList != null && TabPages[ Loop ].ImageIndex != -1 &&
				TabPages[ Loop ].ImageIndex < ImageList.Images.Count )
			{
				e.Graphics.DrawImage( ImageList.Images[ TabPages[ Loop ].ImageIndex ],
					rectFTabText.X + 4,
					rectFTabText.Y + ( rectFTabText.Height - ImageList.Images[ TabPages[ Loop ].ImageIndex ].Height ) / 2
					);
			}
			// Text is centred over the whole tab rectangle, icon and close area included.
			e.Graphics.DrawString( TabPages[ Loop ].Text, this.Font,
				new SolidBrush( ForeColor ), rectFTabText, sf );

			// The selected tab gets top, left and right edges, and a white line one pixel below
			// its bottom covers the border beneath it.
			if( Loop == SelectedIndex )
			{
				// draw border of Selected Tab
				e.Graphics.DrawLine( BorderPen,
					rectFTabText.X + 1, rectFTabText.Y,
					rectFTabText.X + rectFTabText.Width, rectFTabText.Y );
				e.Graphics.DrawLine( BorderPen,
					rectFTabText.X + 1, rectFTabText.Y,
					rectFTabText.X + 1, rectFTabText.Y + rectFTabText.Height );
				e.Graphics.DrawLine( BorderPen,
					rectFTabText.X + rectFTabText.Width, rectFTabText.Y,
					rectFTabText.X + rectFTabText.Width, rectFTabText.Y + rectFTabText.Height );

				// Clear bottom line of tabPage
				e.Graphics.DrawLine( new Pen( Color.White ),
					rectFTabText.X + 2, rectFTabText.Y + rectFTabText.Height + 1,
					rectFTabText.X + rectFTabText.Width - 1, rectFTabText.Y + rectFTabText.Height + 1 );

			}
		}
	}

	#endregion Overrides

	#region Private Stuff

	/// <summary>
	/// Background fill used by OnPaint, exposed read-only through BackGroundColor.
	/// </summary>
	private Color m_BackGroundColor = Color.White;
	/// <summary>
	/// Tab page names to draw in red; may hold duplicates.
	/// </summary>
	private ArrayList m_ExceptionList = new ArrayList();
	private Image m_CloseImage, m_CloseImageOver;

	private ContextMenuStrip m_ContextMenu;
	/// <summary>
	/// -1 means no tab is recorded or the value was already read.
	/// </summary>
	private int m_ContextMenuTabPageIndex = -1;
	private bool m_FullBorder = true;
	#endregion Private Stuff
}

}
