/*
 * A details-view ListView that owner-draws its column headers and any cell whose Tag holds an
 * Image, keeps its last column stretched to the control's width, and reports right-clicks on
 * headers. Each header draw caches that header's screen rectangle in m_ColumnHeaderItems, and
 * WndProc hit-tests WM_CONTEXTMENU coordinates against that cache to raise
 * HeaderContextMenuClicked with a ListViewColumnHeaderEventArgs. OnColumnWidthChanged and OnResize
 * share m_LastColumnWidth, the last column's base width, and m_UpdateLastColumnPending, which lets
 * the ColumnWidthChanged event raised by their own width assignment pass without recomputing.
 * MarkColumn stores a bool in a header's Tag, and the header painter reads it to pick the fill.
 */
using
	System;
using
	System.Collections.Generic;
using
	System.Text;

using
	System.ComponentModel;
using
	System.Windows.Forms;
using
	System.Drawing;

using
	System.Runtime.InteropServices;

namespace
	CustomControls
{

[ToolboxBitmap( typeof( ListView ) )]
public class
	FlatListViewHeader : ListView
{
	#region Designer Generated
	private
		System.ComponentModel.IContainer
		components;

	/// <summary>
	/// Releases the component container only on an explicit dispose (Disposing true), then defers
	/// to ListView's own disposal.
	/// </summary>
	protected override void Dispose( bool Disposing )
	{
		if( Disposing && components != null )
		{
			components.Dispose();
		}
		base.Dispose( Disposing );
	}

	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
	}

	#endregion

	#region Public Functions and Property

	#region Column Marking

	/// <summary>
	/// Stores Marked as a boxed bool in the column's Tag, which OnDrawColumnHeader reads through
	/// IsColumnMarked to choose the light blue fill. Indices at or past Columns.Count are ignored,
	/// and any existing non-bool Tag is replaced. The new fill shows the next time the header is
	/// drawn.
	/// </summary>
	public void
		MarkColumn(
			int ColumnIndex,
			bool Marked
		)
	{
		if( Columns.Count > ColumnIndex )
		{
			if( Columns[ ColumnIndex ].Tag == null
				|| !( Columns[ ColumnIndex ].Tag.Equals( Marked ) )
			)
			{
				Columns[ ColumnIndex ].Tag = Marked;
			}
		}
	}

	/// <summary>
	/// A null Tag, false, or any Tag other than the boxed value true counts as unmarked.
	/// </summary>
	private bool
		IsColumnMarked( ColumnHeader Header )
	{
		if( Header.Tag == null )
			return false;
		else
			return Header.Tag.Equals( true );
	}

	#endregion

	#region Header Context Menu Event

	/// <summary>
	/// Forwards subscriptions to m_HeaderContextMenuClicked, which WndProc invokes when a
	/// context-menu message lands on a cached header rectangle.
	/// </summary>
	[Category( "Action" )]
	[Description( "Occurs when the context menu on the meader is clicked" )]
	[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
	public event ListViewColumnHeaderEventHandler HeaderContextMenuClicked
	{
		add
		{
			m_HeaderContextMenuClicked += value;
		}
		remove
		{
			m_HeaderContextMenuClicked  -= value;
		}
	}

	#endregion

	#endregion

	#region Private Stuff

	////////////////////////////////////////////////////////////////////////////

	public
		FlatListViewHeader()
	{
		InitializeComponent();

		// Double buffering and ResizeRedraw make the owner-drawn rows and headers repaint as whole
		// frames, including on every resize.
		this.SetStyle( ControlStyles.DoubleBuffer, true );
		this.SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
		this.SetStyle( ControlStyles.ResizeRedraw, true );

		// Details view is required for column headers and for the DrawSubItem event, and OwnerDraw
		// true is what makes the three Draw events fire at all.
		this.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		this.View = View.Details;
		this.FullRowSelect = true;
		this.OwnerDraw = true;
		this.DrawColumnHeader +=
			new DrawListViewColumnHeaderEventHandler( OnDrawColumnHeader );
		this.DrawItem +=
			new DrawListViewItemEventHandler( OnDrawItem );
		this.DrawSubItem +=
			new DrawListViewSubItemEventHandler( OnDrawSubItem );
		this.ColumnWidthChanged +=
			new ColumnWidthChangedEventHandler( OnColumnWidthChanged );

		// Resize re-fits the last column to the new control width; ColumnWidthChanged does the
		// same after any column width change.
		this.Resize += new EventHandler( OnResize );
	}

	////////////////////////////////////////////////////////////////////////////

	private void
		OnDrawColumnHeader( Object sender, DrawListViewColumnHeaderEventArgs e )
	{
		// Marked headers get a light blue fill, others the supplied background; both fills leave
		// the header's bottom pixel row unpainted.
		if( IsColumnMarked( e.Header ) )
		{
			e.Graphics.FillRectangle(
				new SolidBrush( Color.LightBlue ),
				e.Bounds.X,
				e.Bounds.Y,
				e.Bounds.Width,
				e.Bounds.Height - 1
			);
		}
		else
		{
			e.Graphics.FillRectangle(
				new SolidBrush( e.BackColor ),
				e.Bounds.X,
				e.Bounds.Y,
				e.Bounds.Width,
				e.Bounds.Height - 1
			);
		}

		// Separator on the header's right-most pixel column, from y 1 to Height - 3 measured from
		// the control top rather than Bounds.Y; for a header at X 100 and width 80 it sits at x
		// 179.
		Pen VERT = new Pen( Color.DarkGray );
		e.Graphics.DrawLine(
			VERT,
			new Point( e.Bounds.X + e.Bounds.Width - 1, 1 ),
			new Point( e.Bounds.X + e.Bounds.Width - 1, e.Bounds.Height - 3 )
		);

		// Text area inset 2 pixels on each side; for the same header it spans x 102 to 177.
		Rectangle TextBounds =
			new Rectangle(
				e.Bounds.X + 2,
				e.Bounds.Y + 2,
				e.Bounds.Width - 4,
				e.Bounds.Height -4
				);
		TextFormatFlags TextFlags =
			TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter;

		// Only right alignment is carried over, so centred and left-aligned headers both draw
		// left-aligned.
		TextFlags |=
			( e.Header.TextAlign == HorizontalAlignment.Right ) ?
				TextFormatFlags.Right : 0;

		// This function allows to draw text on the bases of
		// TextFormatFlags. Thus avoiding automatic word wrap.
		TextRenderer.DrawText(
			e.Graphics,
			e.Header.Text,
			e.Header.ListView.Font,
			TextBounds,
			e.ForeColor,
			TextFlags
		);

		// Caches this header's rectangle in screen coordinates, keyed by column index, for
		// WndProc's hit test; each entry reflects where the header was last painted.
		m_ColumnHeaderItems[ e.ColumnIndex ] =
			RectangleToScreen( e.Bounds );
	}

	////////////////////////////////////////////////////////////////////////////

	private void
		OnDrawItem( Object sender, DrawListViewItemEventArgs e )
	{
	}

	////////////////////////////////////////////////////////////////////////////

	private void
		OnDrawSubItem( Object sender, DrawListViewSubItemEventArgs e )
	{
		// Cells whose Tag holds an Image are drawn here; all others fall back to default drawing.
		if( e.SubItem.Tag != null && e.SubItem.Tag is Image )
		{
			// Only selected rows get a background: Highlight when the list has focus, Control when
			// it does not. Unselected image cells are not filled here.
			if( e.Item.Selected )
			{
				if( e.Item.ListView.Focused )
				{
					e.Graphics.FillRectangle(
					new SolidBrush( SystemColors.Highlight ), e.Bounds
					);
				}
				else
				{
					e.Graphics.FillRectangle(
					new SolidBrush( SystemColors.Control ), e.Bounds
					);
				}
			}
			// The image is drawn at its own size at the cell's top-left corner, with no scaling.
			e.Graphics.DrawImage(
				(Image)e.SubItem.Tag,
				e.Bounds.Left, e.Bounds.Top
			);

			// Text goes in the rest of the cell: for a cell at Left 50, width 120 and a
			// 16-pixel-wide image, text starts at x 66 with width 104.
			RectangleF NewBounds =
				new RectangleF(
					e.Bounds.Left + ( (Image)e.SubItem.Tag ).Width,
					e.Bounds.Top,
					e.Bounds.Width - ( (Image)e.SubItem.Tag ).Width,
					e.Bounds.Height
				);

			StringFormat NewStringFormat =
				new StringFormat();
			// Word ellipsis cuts the text at a word boundary and appends an ellipsis when it does
			// not fit the remaining width.
			NewStringFormat.Trimming =
				StringTrimming.EllipsisWord; // Define new trimming type

			// Text colour follows the fill: HighlightText only when the row is selected and the
			// list focused, otherwise the sub-item's own ForeColor.
			e.Graphics.DrawString(
				e.SubItem.Text,
				e.SubItem.Font,
				new SolidBrush( ( e.Item.Selected && e.Item.ListView.Focused ) ?
					SystemColors.HighlightText : e.SubItem.ForeColor ),
				NewBounds,
				NewStringFormat
			);
		}
		else
		{
			e.DrawDefault = true;
		}
	}

	////////////////////////////////////////////////////////////////////////////

	private void
		OnColumnWidthChanged( object sender, ColumnWidthChangedEventArgs e )
	{
		if(
			( (ListView)sender ).VirtualMode
			|| DesignMode
		)
		{
			return;
		}

		// The width assignments below raise ColumnWidthChanged again; this flag swallows that one
		// nested event so the method does not re-run on its own change.
		if( m_UpdateLastColumnPending )
		{
			m_UpdateLastColumnPending = false;
			return;
		}

		// A change to the last column itself becomes its new base width. Until that happens
		// m_LastColumnWidth is 0, so stretching fills the whole leftover space.
		if( e.ColumnIndex == Columns.Count - 1 )
		{
			m_LastColumnWidth = Columns[ Columns.Count - 1 ].Width;
			m_UpdateLastColumnPending = false;
		}

		int Width = 0;
		// Width sums every column except the last.
		for( int Loop = 0; Loop < Columns.Count - 1; Loop++ )
		{
			Width += Columns[ Loop ].Width;
		}

		// AvailWidth is the control width minus the horizontal margin, less a fixed 18 pixels when
		// IsHScrollbarVisible reports the WS_VSCROLL style.
		int AvailWidth =
			this.Width - this.Margin.Horizontal;

		if( IsHScrollbarVisible( Handle ) )
			AvailWidth -= SCROLLBAR_WIDTH;

		// Check if the sum is below the client area
		if( Width + m_LastColumnWidth < AvailWidth )
		{
			// This reduces to AvailWidth minus the other columns. With others totalling 300 and
			// AvailWidth 476, that is 176. The second branch sets a stretched column back to its
			// base width when space is lost.
			m_UpdateLastColumnPending = true;
			Columns[ Columns.Count - 1 ].Width =
				m_LastColumnWidth + ( AvailWidth - ( Width + m_LastColumnWidth ) );
		}
		else if( Columns[ Columns.Count - 1].Width > m_LastColumnWidth )
		{
			m_UpdateLastColumnPending = true;
			Columns[ Columns.Count - 1 ].Width =
				m_LastColumnWidth;
		}
	}

	private void
		OnResize( object sender, EventArgs e )
	{
		// Guards the Columns[Count - 1] accesses below, which would throw on an empty column list.
		if( Columns.Count == 0 )
		{
			return;
		}

		if(
			( (ListView)sender ).VirtualMode
			|| DesignMode
		)
		{
			return;
		}

		int Width = 0;
		for( int Loop = 0; Loop < Columns.Count - 1; Loop++ )
		{
			Width += Columns[ Loop ].Width;
		}

		int AvailWidth =
			this.Width - this.Margin.Horizontal;

		if( IsHScrollbarVisible( Handle ) )
			AvailWidth -= SCROLLBAR_WIDTH;

		// Check if the sum is below the client area
		if( Width + m_LastColumnWidth < AvailWidth )
		{
			m_UpdateLastColumnPending = true;
			Columns[ Columns.Count - 1 ].Width =
				m_LastColumnWidth + ( AvailWidth - ( Width + m_LastColumnWidth ) );
		}
		else if( Columns[ Columns.Count - 1 ].Width > m_LastColumnWidth )
		{
			// Unlike OnColumnWidthChanged, this branch sets the width to AvailWidth minus the
			// other columns, which can fall below the base: others 300, base 176 and AvailWidth
			// 400 give 100.
			m_UpdateLastColumnPending = true;
			Columns[ Columns.Count - 1 ].Width =
				m_LastColumnWidth + ( AvailWidth - ( Width + m_LastColumnWidth ) );
		}
	}

	////////////////////////////////////////////////////////////////////////////

	protected override void
		WndProc( ref Message WndMsg )
	{
		if( WndMsg.Msg == /* WM_CONTEXTMENU */ 0x7B )
		{
			// LParam packs screen X in the low 16 bits and Y in the high 16; the short cast and
			// the arithmetic shift both keep negative coordinates negative.
			int XY = WndMsg.LParam.ToInt32();
			int X = (short)( XY & 0xffff );
			int Y = ( XY >> 16 );

			Point Location = new Point( X, Y );
			// The first cached header containing the point raises HeaderContextMenuClicked; the
			// message then continues to ListView either way.
			foreach( KeyValuePair< int, System.Drawing.Rectangle > Item in m_ColumnHeaderItems )
			{
				if( Item.Value.Contains( Location ) )
				{
					if( m_HeaderContextMenuClicked != null )
					{
						m_HeaderContextMenuClicked( this,
							new ListViewColumnHeaderEventArgs( Item.Key, Location ) );
					}
					break;
				}
			}
		}

		base.WndProc( ref WndMsg );
	}


	////////////////////////////////////////////////////////////////////////////

	public static bool
		IsHScrollbarVisible( IntPtr hWnd )
	{
		// Reads the window style through GetWindowLong and tests the WS_VSCROLL bit.
		int nStyle = WS_VSCROLL;
		return ( GetWindowLong( hWnd, GWL_STYLE ) & nStyle ) != 0;
	}

	[DllImport("user32.dll")]
	private static extern Int32 GetWindowLong( IntPtr hWnd, Int32 Index );

	/// <summary>
	/// Column index to the screen rectangle of each header as last painted; filled only by
	/// OnDrawColumnHeader.
	/// </summary>
	private System.Collections.Generic.Dictionary< int, System.Drawing.Rectangle > m_ColumnHeaderItems =
		new System.Collections.Generic.Dictionary< int, System.Drawing.Rectangle >();

	/// <summary>
	/// Fixed pixel allowance subtracted from the available width when the scroll style bit is set.
	/// </summary>
	private const int SCROLLBAR_WIDTH = 18;
	/// <summary>
	/// Base width of the last column, the width the fit logic measures from; 0 until that column's
	/// width changes.
	/// </summary>
	private int m_LastColumnWidth;
	/// <summary>
	/// Set just before this class assigns the last column's width, and cleared by the
	/// ColumnWidthChanged event that assignment raises.
	/// </summary>
	private bool m_UpdateLastColumnPending;

	ListViewColumnHeaderEventHandler m_HeaderContextMenuClicked;

	const int WS_VSCROLL = 0x200000;
	const int GWL_STYLE = (-16);
	#endregion
}

/// <summary>
/// Carries the column index and the screen point of a header right-click to
/// HeaderContextMenuClicked subscribers; both values are fixed at construction.
/// </summary>
public
	class ListViewColumnHeaderEventArgs
{
	public
		ListViewColumnHeaderEventArgs( int Index, Point Location )
	{
		this.ColumnIndex = Index;
		this.ScreenLocation = Location;
	}

	public int ColumnIndex
	{
		get; private set;
	}

	public Point ScreenLocation
	{
		get; private set;
	}
}

}
