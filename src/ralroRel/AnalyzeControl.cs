/*
 * A WinForms user control that shows analysis messages in a virtual-mode list view, filtered by a
 * category chosen in a drop-down. Add puts each message into the full list and, when it matches
 * the current filter, into the active list, whose count drives the list view's virtual size. The
 * list view builds each row on request from the active list, with up to two underlined link cells.
 * Mouse handlers hit-test those link cells, show a hand cursor over the link text and raise
 * AnalyzeLinkClicked when it is left-clicked. Choosing another category rebuilds the active list
 * from the full list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralroRel
{
  public class AnalyzeControl : UserControl
  {
    /// <summary>
    /// Combo box entry pairing a display label with the category it filters on; the ComboBox shows
    /// it through ToString.
    /// </summary>
    private class CategoryItem
    {
      public CategoryItem(String Text, AnalyzeInfo.MessageCategory Value)
      {
        this.Text = Text;
        this.Value = Value;
      }

      public override String ToString()
      {
        return Text;
      }

      public AnalyzeInfo.MessageCategory Value { get; private set; }
      private String Text { get; set; }
    }

    /// <summary>
    /// Carries the link info stored in the Tag of the clicked link cell.
    /// </summary>
    public class AnalyzeControlLinkClickedEventArgs
    {
      public AnalyzeControlLinkClickedEventArgs( AnalyzeInfo.IAnalyzeLinkInfo LinkInfo )
      {
        this.LinkInfo = LinkInfo;
      }

      public AnalyzeInfo.IAnalyzeLinkInfo LinkInfo { get; private set; }
    }
    public delegate void AnalyzeLinkClickedEventHandler( object sender, AnalyzeControlLinkClickedEventArgs e );
    /// <summary>
    /// Every message added since the last Clear, in arrival order; the filter is rebuilt from this
    /// list.
    /// </summary>
    private List<AnalyzeInfo.IAnalyzeMessage> m_TotalMessages;
    /// <summary>
    /// Messages matching the selected category; row indexes in the virtual list view are indexes
    /// into this list, so VirtualListSize is kept equal to its Count.
    /// </summary>
    private List<AnalyzeInfo.IAnalyzeMessage> m_ActiveMessages;
    /// <summary>
    /// Backing delegate for AnalyzeLinkClicked; null while nobody is subscribed.
    /// </summary>
    AnalyzeLinkClickedEventHandler m_LinkClickedHandler;

    public AnalyzeControl()
    {
      InitializeComponent();
      m_TotalMessages = new List<AnalyzeInfo.IAnalyzeMessage>();
      m_ActiveMessages = new List<AnalyzeInfo.IAnalyzeMessage>();
      ListViewAnalyzeItems.VirtualListSize = 0;
      Clear();
    }

    /// <summary>
    /// Empties both lists, resets the row count and leaves the combo box with only the "All" entry,
    /// selected.
    /// </summary>
    public void Clear()
    {
      m_TotalMessages.Clear();
      m_ActiveMessages.Clear();
      ListViewAnalyzeItems.VirtualListSize = 0;
      ComboBoxCategory.Items.Clear();
      ComboBoxCategory.Items.Add( new CategoryItem( Properties.Resources.AnalyzeCategoryAll, AnalyzeInfo.MessageCategory.All ) );
      ComboBoxCategory.SelectedIndex = 0;
    }
    /// <summary>
    /// Records a message, shows it if it passes the current filter, and adds a combo entry for its
    /// category the first time that category appears.
    /// </summary>
    public void Add( AnalyzeInfo.IAnalyzeMessage Message )
    {
      Boolean AddToActiveMessages = false;
      AnalyzeInfo.MessageCategory ActiveCategory = AnalyzeInfo.MessageCategory.All;
      // Within this class only Add takes this lock.
      lock ( m_TotalMessages )
      {
        m_TotalMessages.Add( Message );

        // With no valid selection ActiveCategory stays All, so the message is shown.
        if ( ComboBoxCategory.SelectedIndex >= 0 && ComboBoxCategory.SelectedIndex < ComboBoxCategory.Items.Count )
        {
          ActiveCategory = ( (CategoryItem)ComboBoxCategory.Items[ComboBoxCategory.SelectedIndex] ).Value;
        }
        if ( ActiveCategory == AnalyzeInfo.MessageCategory.All || ActiveCategory == Message.Category )
        {
          m_ActiveMessages.Add( Message );
          // Raising the virtual size makes the list view request the new row through
          // RetrieveVirtualItem.
          ListViewAnalyzeItems.VirtualListSize = m_ActiveMessages.Count;
        }
      }

      // AddToActiveMessages is set here when the combo box already has an entry for this category,
      // so no duplicate entry is added.
      foreach ( CategoryItem Item in ComboBoxCategory.Items )
      {
        if ( Item.Value == Message.Category )
        {
          AddToActiveMessages = true;
          break;
        }
      }
      if ( !AddToActiveMessages )
      {
        String Text = MessageCategoryToText( Message.Category );
        // A category with no label, such as one MessageCategoryToText does not map, gets no entry
        // and is visible only under All.
        if ( !String.IsNullOrEmpty( Text ) )
        {
          ComboBoxCategory.Items.Add( new CategoryItem( Text, Message.Category ) );
        }
      }
    }
    [Category( "Action" )]
    [Description( "Occurs when a link is clicked" )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
    public event AnalyzeLinkClickedEventHandler AnalyzeLinkClicked
    {
      add { m_LinkClickedHandler += value; }
      remove { m_LinkClickedHandler -= value; }
    }

    private void OnLoad( object sender, EventArgs e )
    {

    }
    /// <summary>
    /// The list fills the area below the combo box, and the description column takes the width the
    /// other four columns and a 24-pixel margin leave: at width 1192 that is 1192 - 20 - 120 - 200
    /// - 200 - 24 = 628.
    /// </summary>
    private void OnResize( object sender, EventArgs e )
    {
      ListViewAnalyzeItems.Size = new Size( this.Size.Width, this.Size.Height - ListViewAnalyzeItems.Location.Y );
      AnalyzeHeaderColumnText.Width = ListViewAnalyzeItems.Width - AnalyzeHeaderColumnImage.Width - AnalyzeHeaderColumnCategory.Width - AnalyzeHeaderColumnActionOne.Width - AnalyzeHeaderColumnActionTwo.Width - 24;
    }
    /// <summary>
    /// Rebuilds the active list from all messages using the newly selected category, then resets
    /// the row count to match.
    /// </summary>
    private void OnCategorySelectedIndexChanged( object sender, EventArgs e )
    {
      if ( ComboBoxCategory.SelectedIndex >= 0 && ComboBoxCategory.SelectedIndex < ComboBoxCategory.Items.Count )
      {
        AnalyzeInfo.MessageCategory Filter = ((CategoryItem)ComboBoxCategory.Items[ComboBoxCategory.SelectedIndex]).Value;

        m_ActiveMessages.Clear();
        foreach ( AnalyzeInfo.IAnalyzeMessage Message in m_TotalMessages )
        {
          if ( Filter == AnalyzeInfo.MessageCategory.All || Filter == Message.Category )
          {
            m_ActiveMessages.Add( Message );
          }
        }
        ListViewAnalyzeItems.VirtualListSize = m_ActiveMessages.Count;
      }
    }

    /// <summary>
    /// The width of a link cell's text, measured on the list's own window.
    /// </summary>
    private float TextWidth( ListViewItem.ListViewSubItem SubItem )
    {
      using ( Graphics Gfx = Graphics.FromHwnd( ListViewAnalyzeItems.Handle ) )
      {
        return Gfx.MeasureString( SubItem.Text, SubItem.Font ).Width;
      }
    }

    /// <summary>
    /// Shows a hand cursor only when the pointer is over a link cell and within its measured text;
    /// e.g. a cell starting at x = 760 with text 90 wide gives a hand for x from 760 up to 849.
    /// </summary>
    private void OnListViweAnalyzeMouseMove( object sender, MouseEventArgs e )
    {
      ListViewHitTestInfo HitTestInfo = ListViewAnalyzeItems.HitTest( e.Location );
      Boolean SetHandCursor = false;
      if ( HitTestInfo.SubItem != null && HitTestInfo.SubItem.Tag != null && HitTestInfo.SubItem.Tag is AnalyzeInfo.IAnalyzeLinkInfo )
      {
        if ( e.Location.X - HitTestInfo.SubItem.Bounds.Left < TextWidth( HitTestInfo.SubItem ) )
        {
          SetHandCursor = true;
        }
      }
      ListViewAnalyzeItems.Cursor = SetHandCursor ? Cursors.Hand : Cursors.Default;
    }
    /// <summary>
    /// A left click on the text of a link cell raises AnalyzeLinkClicked with that cell's link
    /// info; clicks past the text or on other cells do nothing.
    /// </summary>
    private void OnListViewAnalyzeMouseDown( object sender, MouseEventArgs e )
    {
      if ( e.Button == MouseButtons.Left )
      {
        ListViewHitTestInfo HitTestInfo = ListViewAnalyzeItems.HitTest( e.Location );
        if ( HitTestInfo.SubItem != null && HitTestInfo.SubItem.Tag != null && HitTestInfo.SubItem.Tag is AnalyzeInfo.IAnalyzeLinkInfo )
        {
          if ( e.Location.X - HitTestInfo.SubItem.Bounds.Left < TextWidth( HitTestInfo.SubItem ) && m_LinkClickedHandler != null)
          {
            m_LinkClickedHandler( this, new AnalyzeControlLinkClickedEventArgs( (AnalyzeInfo.IAnalyzeLinkInfo)HitTestInfo.SubItem.Tag ) );
          }
        }
      }
    }
    /// <summary>
    /// Builds the row for a requested index: an empty first cell, category label, message text and
    /// two action cells.
    /// </summary>
    private void OnListViewAnalyzeRetrieveVirtualItem( object sender, RetrieveVirtualItemEventArgs e )
    {
      ListViewItem LstItem = new ListViewItem();
      if ( e.ItemIndex >= 0 && e.ItemIndex < m_ActiveMessages.Count )
      {
        ListViewItem.ListViewSubItem LstSubItem;
        AnalyzeInfo.IAnalyzeMessage Message = m_ActiveMessages[e.ItemIndex];
        List<AnalyzeInfo.IAnalyzeLinkInfo> LinkInfos = Message.LinkInfo;

        // Without this the list view would ignore the per-cell colour and underline font of the
        // link cells.
        LstItem.UseItemStyleForSubItems = false;
        LstItem.SubItems.Add( MessageCategoryToText( Message.Category ) );
        LstItem.SubItems.Add( Message.Text );

        LstSubItem = new ListViewItem.ListViewSubItem();
        // Only the first two links of a message are shown; any further ones are not displayed.
        if ( LinkInfos.Count > 0 )
        {
          LstSubItem.Text = LinkInfos[0].Text;
          LstSubItem.Tag = LinkInfos[0];
          LstSubItem.ForeColor = Color.Blue;
          LstSubItem.Font = new Font( LstSubItem.Font, FontStyle.Underline );
        }
        LstItem.SubItems.Add( LstSubItem );

        LstSubItem = new ListViewItem.ListViewSubItem();
        if ( LinkInfos.Count > 1 )
        {
          LstSubItem.Text = LinkInfos[1].Text;
          LstSubItem.Tag = LinkInfos[1];
          LstSubItem.ForeColor = Color.Blue;
          LstSubItem.Font = new Font( LstSubItem.Font, FontStyle.Underline );
        }
        LstItem.SubItems.Add( LstSubItem );
      }
      else
      {
        // An index outside the active list still gets a row with all five columns, but blank.
        LstItem.SubItems.Add( "" );
        LstItem.SubItems.Add( "" );
        LstItem.SubItems.Add( "" );
        LstItem.SubItems.Add( "" );
      }
      e.Item = LstItem;
    }

    /// <summary>
    /// Maps a category to its resource label; categories without a case, All included, give an
    /// empty string.
    /// </summary>
    private String MessageCategoryToText( AnalyzeInfo.MessageCategory Category )
    {
      String Result = "";
      switch ( Category )
      {
        case AnalyzeInfo.MessageCategory.TCP:
          Result = Properties.Resources.AnalyzeCategoryTcp;
          break;
        case AnalyzeInfo.MessageCategory.TLS:
          Result = Properties.Resources.AnalyzeCategoryTls;
          break;
        case AnalyzeInfo.MessageCategory.License:
          Result = Properties.Resources.AnalyzeCategoryLicense;
          break;
        case AnalyzeInfo.MessageCategory.SipTransp:
          Result = Properties.Resources.AnalyzeCategorySipTransport;
          break;
        case AnalyzeInfo.MessageCategory.SipUserAgent:
          Result = Properties.Resources.AnalyzeCategorySipUserAgent;
          break;
      }
      return Result;
    }

    /// <summary>
    /// Disposes designer-created components before the base control.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if ( disposing && (components != null) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Vom Komponentendesigner generierter Code

    private void InitializeComponent()
    {
      this.ComboBoxCategory = new System.Windows.Forms.ComboBox();
      this.ListViewAnalyzeItems = new System.Windows.Forms.ListView();
      this.AnalyzeHeaderColumnImage = new System.Windows.Forms.ColumnHeader();
      this.AnalyzeHeaderColumnCategory = new System.Windows.Forms.ColumnHeader();
      this.AnalyzeHeaderColumnText = new System.Windows.Forms.ColumnHeader();
      this.AnalyzeHeaderColumnActionOne = new System.Windows.Forms.ColumnHeader();
      this.AnalyzeHeaderColumnActionTwo = new System.Windows.Forms.ColumnHeader();
      this.SuspendLayout();
      // 
      // ComboBoxCategory
      // 
      this.ComboBoxCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ComboBoxCategory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ComboBoxCategory.FormattingEnabled = true;
      this.ComboBoxCategory.Location = new System.Drawing.Point(0, 0);
      this.ComboBoxCategory.Name = "ComboBoxCategory";
      this.ComboBoxCategory.Size = new System.Drawing.Size(315, 29);
      this.ComboBoxCategory.TabIndex = 0;
      this.ComboBoxCategory.SelectedIndexChanged += new System.EventHandler(this.OnCategorySelectedIndexChanged);
      // 
      // ListViewAnalyzeItems
      // 
      this.ListViewAnalyzeItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.AnalyzeHeaderColumnImage,
            this.AnalyzeHeaderColumnCategory,
            this.AnalyzeHeaderColumnText,
            this.AnalyzeHeaderColumnActionOne,
            this.AnalyzeHeaderColumnActionTwo});
      this.ListViewAnalyzeItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.ListViewAnalyzeItems.HideSelection = false;
      this.ListViewAnalyzeItems.Location = new System.Drawing.Point(0, 31);
      this.ListViewAnalyzeItems.MultiSelect = false;
      this.ListViewAnalyzeItems.Name = "ListViewAnalyzeItems";
      this.ListViewAnalyzeItems.Size = new System.Drawing.Size(1186, 553);
      this.ListViewAnalyzeItems.TabIndex = 1;
      this.ListViewAnalyzeItems.UseCompatibleStateImageBehavior = false;
      this.ListViewAnalyzeItems.View = System.Windows.Forms.View.Details;
      this.ListViewAnalyzeItems.VirtualMode = true;
      this.ListViewAnalyzeItems.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.OnListViewAnalyzeRetrieveVirtualItem);
      this.ListViewAnalyzeItems.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnListViewAnalyzeMouseDown);
      this.ListViewAnalyzeItems.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnListViweAnalyzeMouseMove);
      // 
      // AnalyzeHeaderColumnImage
      // 
      this.AnalyzeHeaderColumnImage.Text = "";
      this.AnalyzeHeaderColumnImage.Width = 20;
      // 
      // AnalyzeHeaderColumnCategory
      // 
      this.AnalyzeHeaderColumnCategory.Text = "Category";
      this.AnalyzeHeaderColumnCategory.Width = 120;
      // 
      // AnalyzeHeaderColumnText
      // 
      this.AnalyzeHeaderColumnText.Text = "Description";
      this.AnalyzeHeaderColumnText.Width = 600;
      // 
      // AnalyzeHeaderColumnActionOne
      // 
      this.AnalyzeHeaderColumnActionOne.Text = "";
      this.AnalyzeHeaderColumnActionOne.Width = 200;
      // 
      // AnalyzeHeaderColumnActionTwo
      // 
      this.AnalyzeHeaderColumnActionTwo.Text = "";
      this.AnalyzeHeaderColumnActionTwo.Width = 200;
      // 
      // AnalyzeControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.Controls.Add(this.ListViewAnalyzeItems);
      this.Controls.Add(this.ComboBoxCategory);
      this.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Name = "AnalyzeControl";
      this.Size = new System.Drawing.Size(1192, 616);
      this.Load += new System.EventHandler(this.OnLoad);
      this.Resize += new System.EventHandler(this.OnResize);
      this.ResumeLayout(false);

    }

    #endregion

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ComboBox ComboBoxCategory;
    private System.Windows.Forms.ListView ListViewAnalyzeItems;
    private System.Windows.Forms.ColumnHeader AnalyzeHeaderColumnImage;
    private System.Windows.Forms.ColumnHeader AnalyzeHeaderColumnCategory;
    private System.Windows.Forms.ColumnHeader AnalyzeHeaderColumnText;
    private System.Windows.Forms.ColumnHeader AnalyzeHeaderColumnActionOne;
    private System.Windows.Forms.ColumnHeader AnalyzeHeaderColumnActionTwo;
  }
}
