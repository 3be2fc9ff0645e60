/*
 * A details-view ListView that owner-draws only its column headers and keeps its last column
 * stretched to fill the control's width. Rows and sub-items go through default drawing, while the
 * header painter fills marked columns light blue; MarkColumn stores each mark as a bool in the
 * header's Tag. OnColumnWidthChanged and OnResize share m_LastColumnWidth, the last column's base
 * width, and m_UpdateLastColumnPending, which lets the ColumnWidthChanged event raised by their
 * own width assignments pass without recomputing.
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
internal class

	FlatListViewMultiColor : ListView
{
	#region Designer Generated
	private
		System.ComponentModel.IContainer
		components;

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
	/// Stores Marked in the column's Tag for IsColumnMarked; indices at or past Columns.Count are
	/// ignored and any non-bool Tag is overwritten.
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
	/// Only a Tag equal to the boxed value true counts as marked.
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

	#endregion

	#region Private Stuff

	////////////////////////////////////////////////////////////////////////////

	public
		FlatListViewMultiColor()
	{
		InitializeComponent();

		this.SetStyle( ControlStyles.DoubleBuffer, true );
		this.SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
		this.SetStyle( ControlStyles.ResizeRedraw, true );

		this.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		this.View = View.Details;
		this.FullRowSelect = true;
		// OwnerDraw makes the Draw events fire; DrawItem and DrawSubItem hand back to default
		// drawing, so only the headers are custom.
		this.OwnerDraw = true;
		this.DrawColumnHeader +=
			new DrawListViewColumnHeaderEventHandler( OnDrawColumnHeader );
		this.DrawItem +=
			new DrawListViewItemEventHandler( OnDrawItem );
		this.DrawSubItem +=
			new DrawListViewSubItemEventHandler( OnDrawSubItem );
		this.ColumnWidthChanged +=
			new ColumnWidthChangedEventHandler( OnColumnWidthChanged );

		this.Resize += new EventHandler( OnResize );
	}

	////////////////////////////////////////////////////////////////////////////

	private void
		OnDrawColumnHeader( Object sender, DrawListViewColumnHeaderEventArgs e )
	{
		// Marked headers get a light blue fill; both fills stop one pixel short of the header
		// bottom.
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

		// Separator on the header's last pixel column, from y 1 to Height - 3 measured from the
		// control top.
		Pen VERT = new Pen( Color.DarkGray );
		e.Graphics.DrawLine(
			VERT,
			new Point( e.Bounds.X + e.Bounds.Width - 1, 1 ),
			new Point( e.Bounds.X + e.Bounds.Width - 1, e.Bounds.Height - 3 )
		);

		Rectangle TextBounds =
			new Rectangle(
				e.Bounds.X + 2,
				e.Bounds.Y + 2,
				e.Bounds.Width - 4,
				e.Bounds.Height - 4
				);
		TextFormatFlags TextFlags =
			TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter;

		// Right alignment is the only one passed on; centred headers draw left-aligned.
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
	}

	////////////////////////////////////////////////////////////////////////////

	private void
		OnDrawItem( Object sender, DrawListViewItemEventArgs e )
	{
		// Full default drawing of the row, needed because OwnerDraw is on.
		e.DrawDefault = true;
	}

	////////////////////////////////////////////////////////////////////////////

	private void
		OnDrawSubItem( Object sender, DrawListViewSubItemEventArgs e )
	{
		// Sub-items also use default drawing.
		e.DrawDefault = true;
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

		// Absorbs the ColumnWidthChanged raised by this class's own width assignment below, then
		// clears the flag.
		if( m_UpdateLastColumnPending )
		{
			m_UpdateLastColumnPending = false;
			return;
		}

		// A change to the last column sets its base width; before any such change the base is 0
		// and the stretch fills all leftover space.
		if( e.ColumnIndex == Columns.Count - 1 )
		{
			m_LastColumnWidth = Columns[ Columns.Count - 1 ].Width;
			m_UpdateLastColumnPending = false;
		}

		int Width = 0;
		for( int Loop = 0; Loop < Columns.Count - 1; Loop++ )
		{
			Width += Columns[ Loop ].Width;
		}

		int AvailWidth =
			this.Width - this.Margin.Horizontal;

		// AvailWidth drops by 18 pixels when the window has the WS_VSCROLL style.
		if( IsHScrollbarVisible( Handle ) )
			AvailWidth -= SCROLLBAR_WIDTH;

		// Check if the sum is below the client area
		if( Width + m_LastColumnWidth < AvailWidth )
		{
			// Stretch to AvailWidth minus the other columns: others 300 and AvailWidth 476 give
			// 176.
			m_UpdateLastColumnPending = true;
			Columns[ Columns.Count - 1 ].Width =
				m_LastColumnWidth + ( AvailWidth - ( Width + m_LastColumnWidth ) );
		}
		else if( Columns[ Columns.Count - 1].Width > m_LastColumnWidth )
		{
			// When space runs out, a stretched column shrinks back to its base width.
			m_UpdateLastColumnPending = true;
			Columns[ Columns.Count - 1 ].Width =
				m_LastColumnWidth;
		}
	}

	private void
		OnResize( object sender, EventArgs e )
	{
		// Returns when there are no columns, since the code below indexes Columns[Count - 1].
		if( Columns.Count == 0 )
		{
			return;
		}

		// Only virtual mode skips the fit here, so resizing in the designer also adjusts the last
		// column.
		if( ( (ListView)sender ).VirtualMode )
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
			m_UpdateLastColumnPending = true;
			// This branch sets AvailWidth minus the other columns, which can be below the base:
			// others 300, base 176 and AvailWidth 400 give 100.
			Columns[ Columns.Count - 1 ].Width =
				m_LastColumnWidth + ( AvailWidth - ( Width + m_LastColumnWidth ) );
		}
	}

	////////////////////////////////////////////////////////////////////////////

	public static bool
		IsHScrollbarVisible( IntPtr hWnd )
	{
		// Tests the WS_VSCROLL bit of the window style read through GetWindowLong.
		int nStyle = WS_VSCROLL;
		return ( GetWindowLong( hWnd, GWL_STYLE ) & nStyle ) != 0;
	}

	[DllImport( "user32.dll" )]
	private static extern Int32 GetWindowLong( IntPtr hWnd, Int32 Index );

	private const int SCROLLBAR_WIDTH = 18;
	/// <summary>
	/// Base width of the last column, shared by both fit handlers.
	/// </summary>
	private int m_LastColumnWidth;
	/// <summary>
	/// True between a width assignment made here and the ColumnWidthChanged event it raises.
	/// </summary>
	private bool m_UpdateLastColumnPending;

	const int WS_VSCROLL = 0x200000;
	const int GWL_STYLE = ( -16 );
	#endregion
}
}
