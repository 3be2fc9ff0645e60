/*
 * Shows a list of SIP messages as a two-column sequence view in an owner-drawn ListView, placing
 * each message in the left or right column by its MemberId. Assigning MessageList clears the rows
 * and calls Add for each message. Add turns one message into a separator row (except before the
 * first message), a header row, an arrow row and one row per header line, and tags every cell with
 * a ListViewItemTag. The tag's FieldTags flags then drive on-screen drawing in OnDrawSubItem,
 * printing in PrintPage, keyboard paging in OnKeyDown and the right-click menu in OnMouseUp.
 * StreamManager supplies the timestamps in header rows, and OnItemListViewMenuItemClicked runs no
 * menu action while it is null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ralroRel
{
    /// <summary>
    /// ParentControlDesigner lets the Windows Forms designer treat this control as a container that
    /// can hold child controls at design time.
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    class SipMessageDetails : UserControl
    {
        #region Details Class/Enum

        /// <summary>
        /// Drawing instructions for one cell. Several bits can be combined: the text style is
        /// chosen by precedence TextBold, then TextCentered, then Text, and an arrow or a
        /// horizontal line can be drawn on top of it.
        /// </summary>
        [FlagsAttribute]
        enum FieldTags : uint
        {
            /// <summary>
            /// A cell tagged only Empty draws its background and nothing else. Separator rows and
            /// the unused column of each message row use it.
            /// </summary>
            Empty = 1,
            Text = 2,
            TextCentered = 4,
            TextBold = 8,
            ArrowRight = 0x10,
            ArrowLeft = 0x20,
            LineHorizontal = 0x40,
            /// <summary>
            /// Marks the timestamp/endpoint row of a message so that UpdateTimezone can find it and
            /// rebuild its text.
            /// </summary>
            Header = 0x80,
        }

        /// <summary>
        /// Per-cell data stored in ListViewSubItem.Tag. It holds the drawing flags and, for cells
        /// that belong to a message, the message itself and its id. SelectMessage searches on the
        /// id and the menu actions use the message.
        /// </summary>
        private class ListViewItemTag
        {
            private FieldTags m_Flags;
            private uint m_MessageId;
            private ISipMessage m_SipMessage;

            /// <summary>
            /// Reads SipMessage.MessageId at once, so the message passed in must not be null; use
            /// the flags-only constructor for cells without a message.
            /// </summary>
            public ListViewItemTag(FieldTags Flags, ISipMessage SipMessage)
            {
                m_Flags = Flags;
                m_MessageId = SipMessage.MessageId;
                m_SipMessage = SipMessage;
            }

            /// <summary>
            /// Cells built this way have MessageId 0 and no message, so they get no error bar and
            /// no message-specific menu entries.
            /// </summary>
            public ListViewItemTag(FieldTags Flags)
            {
                m_Flags = Flags;
                m_MessageId = 0;
                m_SipMessage = null;
            }

            public FieldTags Flags
            {
                get
                {
                    return m_Flags;
                }
            }

            public uint MessageId
            {
                get
                {
                    return m_MessageId;
                }
            }

            public ISipMessage SipMessage
            {
                get
                {
                    return m_SipMessage;
                }
            }
        }

        #endregion

        #region Instance Variables

        //Designer variables
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Arrows and horizontal lines are inset 4 px from each side of the cell and drawn 7 px
        /// below its top edge.
        /// </summary>
        private const int ARROW_LINE_X_OFFSET = 4;
        private const int ARROW_LINE_Y_INDENT = 7;
        private const int ARROW_SIZE = 5;
        private const float VERTICAL_LINE_SIZE = 2.0f;
        /// <summary>
        /// Lower bound for the width subtracted for a visible scroll bar; the constructor raises it
        /// to the system scroll bar width when that is larger.
        /// </summary>
        private const int SCROLLBAR_WIDTH = 18;
        private const int SUB_ITEM_TEXT_INDENT = 10;
        //End designer variables

        private ListView m_ListViewMessages;
        private ColumnHeader m_LeftItemHeader;
        private ColumnHeader m_IncomingDialogHeader;
        private ColumnHeader m_OutgoingDialogsHeader;
        /// <summary>
        /// Width that CalculateColumnWidth subtracts from the list width while the scroll bar is
        /// shown.
        /// </summary>
        private int m_ScrollBarWidth = SCROLLBAR_WIDTH;
        /// <summary>
        /// Margin in pixels kept between the edge of this control and the list on every side;
        /// OnResize drops it for very small sizes.
        /// </summary>
        private int m_ListIndent = 5;
        /// <summary>
        /// When true, every message is placed in the left column and the right column is given zero
        /// width.
        /// </summary>
        private bool m_SingleCallMode;
        private string m_DirectionSendText = "";
        private string m_DirectionReceiveText = "";
        private string m_EndpointUnknownText = "";
        private string m_UsingTransportText = "";
        private ContextMenuStrip m_ContextMenu;
        /// <summary>
        /// The list last assigned through MessageList. CopyAll sends it to the clipboard, and Clear
        /// leaves it in place.
        /// </summary>
        private List<ISipMessage> m_MessageList;
        /// <summary>
        /// Message under the last right-click. Menu actions read it, and it is reset to null after
        /// every menu click.
        /// </summary>
        private ISipMessage m_SelectedMessage;
        private string m_SelectedLine;
        /// <summary>
        /// Word or number under the right-click cursor. It is only overwritten when a token is
        /// found, so it can still hold a value from an earlier click.
        /// </summary>
        private string m_SelectedToken;
        /// <summary>
        /// Provides time conversion for header rows and is passed to the clipboard helpers. While
        /// it is null, the menu click handler does nothing and header rows carry no timestamp.
        /// </summary>
        private Streams m_StreamManager;

        #endregion

        #region Sub-Class Dispose / Initialization

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support, do not 
        /// modify the contents of this method in the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // SipMessageDetails
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SipMessageDetails";
            this.Load += new System.EventHandler(this.OnLoad);
            this.Resize += new System.EventHandler(this.OnResize);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Constructor/Initialization
        /// </summary>
        public SipMessageDetails()
        {
            // InitializeComponent only configures this UserControl; the ListView and its columns
            // are created in code afterwards.
            InitializeComponent();
            m_ListViewMessages = new ListView();
            m_LeftItemHeader = new ColumnHeader();
            m_IncomingDialogHeader = new ColumnHeader();
            m_OutgoingDialogsHeader = new ColumnHeader();
            this.SuspendLayout();
            m_ListViewMessages.BorderStyle = BorderStyle.None;
            // Three columns: column 0 is always sized to zero width, and columns 1 and 2 hold the
            // left and right message lanes. Add creates each row with an empty item plus two
            // subitems, giving SubItems indices 1 and 2.
            m_ListViewMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { m_LeftItemHeader,
                                                                                    m_IncomingDialogHeader,
                                                                                    m_OutgoingDialogsHeader});
            m_ListViewMessages.HeaderStyle = ColumnHeaderStyle.None;
            m_ListViewMessages.Name = "ListViewMessages";
            // Owner drawing is required because arrows, lines, bold text and the red error bar
            // come from the tag flags, not from default rendering.
            m_ListViewMessages.OwnerDraw = true;
            m_ListViewMessages.ShowGroups = false;
            m_ListViewMessages.TabIndex = 0;
            m_ListViewMessages.UseCompatibleStateImageBehavior = false;
            // DrawSubItem only fires in Details view, so every cell in this control is drawn
            // through OnDrawSubItem.
            m_ListViewMessages.View = View.Details;
            m_ListViewMessages.DrawItem += new DrawListViewItemEventHandler(OnDrawItem);
            m_ListViewMessages.DrawSubItem += new DrawListViewSubItemEventHandler(OnDrawSubItem);
            m_ListViewMessages.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            m_ListViewMessages.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // SetStyle is protected on Control, so reflection is used to turn on
            // OptimizedDoubleBuffer for the ListView, which cuts flicker while the owner-drawn
            // rows repaint.
            typeof(Control).GetMethod("SetStyle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(m_ListViewMessages, new object[] { ControlStyles.OptimizedDoubleBuffer, true });
            this.Controls.Add(m_ListViewMessages);
            this.ResumeLayout(false);
            // Takes the larger of the 18 px default and the system's vertical scroll bar width.
            if (SystemInformation.VerticalScrollBarWidth > m_ScrollBarWidth)
            {
                m_ScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
            }
        }

        /// <summary>
        /// Called after the control is loaded
        /// </summary>
        private void OnLoad(object sender, System.EventArgs e)
        {
            // Runs the resize logic once so the list and its column widths match the initial
            // control size.
            OnResize(sender, e);
        }

        #endregion

        #region Sub-Class Events

        /// <summary>
        /// Event is called when control is resized
        /// </summary>
        private void OnResize(object sender, System.EventArgs e)
        {
            // Resize is wired in InitializeComponent, which runs before the constructor creates
            // the list, so this handler can fire while the list is still null.
            if (m_ListViewMessages == null)
            {
                return;
            }
            // With the default indent of 5, a 400x300 control puts the list at (5,5) with size
            // 390x290. At 10 px or less in either dimension, the list fills the whole control
            // instead.
            if (this.Size.Width > (m_ListIndent * 2) && this.Size.Height > (m_ListIndent * 2))
            {
                m_ListViewMessages.Location = new System.Drawing.Point(m_ListIndent, m_ListIndent);
                m_ListViewMessages.Size = new System.Drawing.Size(this.Size.Width - (2 * m_ListIndent), this.Size.Height - (2 * m_ListIndent));
            }
            else
            {
                m_ListViewMessages.Location = new System.Drawing.Point(0, 0);
                m_ListViewMessages.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height);
            }
            // The list width has just changed, so the lane widths are recomputed, taking the
            // current scroll bar state into account.
            CalculateColumnWidth(IsHScrollbarVisible(m_ListViewMessages.Handle));
        }

        /// <summary>
        /// Only paints the row background; all content is drawn per cell in OnDrawSubItem.
        /// </summary>
        private void OnDrawItem(object sender, DrawListViewItemEventArgs e)
        {
            e.DrawBackground();
        }

        /// <summary>
        /// Called to print selected item
        /// </summary>
        public void PrintPage(PrintPageArgs e)
        {
            // Code for the actual print
            int tablewidth = m_ListViewMessages.Width;
            // Prints rows from e.MessageDetailsIndex onward and keeps that index in e, so the
            // caller can call again for the next page until MessageDetailsDone is set.
            int cols = m_ListViewMessages.Columns.Count;
            int[] colwidth = new int[cols];
            // Uses the first row's height for every printed row, so at least one row must exist
            // before this is called.
            int rowheight = m_ListViewMessages.Items[0].Bounds.Height;

            // Calculation colwidth
            int left = e.MarginBounds.X;
            int top = e.MarginBounds.Y;

            for (int i = 0; i < cols; i++)
            {
                // Scales each screen column to the page by multiplying before dividing to keep
                // integer precision. Example: a 600 px list with columns 0/300/300 on an 800 px
                // margin gives 0/400/400.
                colwidth[i] = m_ListViewMessages.Columns[i].Width * e.MarginBounds.Width / tablewidth;
            }

            // Print until the end of the listview is reached
            while (e.MessageDetailsIndex < m_ListViewMessages.Items.Count && top < e.MarginBounds.Height + e.MarginBounds.Y)
            {
                // The post-increment stores the progress in e, so a page that fills up stops here
                // and the next call continues with the following row.
                ListViewItem li = m_ListViewMessages.Items[e.MessageDetailsIndex++];
                // Print all column of the actual listview item
                for (int i = 0; i < li.SubItems.Count; i++)
                {
                    ListViewItem.ListViewSubItem lsi = li.SubItems[i];
                    Rectangle bounds = new Rectangle(left, top, colwidth[i], rowheight);
                    // Column 0 reads the item's own Tag and the other columns read the subitem's
                    // Tag, matching how OnDrawSubItem selects them.
                    ListViewItemTag tag = (ListViewItemTag)(i == 0 ? li.Tag : lsi.Tag);
                    if (tag != null)
                    {
                        FieldTags flags = (FieldTags)tag.Flags;

                        // Same precedence as on screen: bold wins over centered, and centered wins
                        // over plain text.
                        if ((flags & FieldTags.TextBold) != 0)
                        {
                            Font font = new Font(li.Font.FontFamily, li.Font.Size, FontStyle.Bold);
                            e.Graphics.DrawString(i == 0 ? li.Text : lsi.Text, font, new SolidBrush(lsi.ForeColor), new System.Drawing.Point(bounds.X, bounds.Y + 1));
                        }
                        else if ((flags & FieldTags.TextCentered) != 0)
                        {
                            StringFormat sf = new StringFormat();
                            sf.Alignment = StringAlignment.Center;
                            sf.LineAlignment = StringAlignment.Center;
                            e.Graphics.DrawString(lsi.Text, li.Font, Brushes.Black, bounds, sf);
                        }
                        else if ((flags & FieldTags.Text) != 0)
                        {
                            StringFormat sf = new StringFormat();
                            sf.LineAlignment = StringAlignment.Center;
                            e.Graphics.DrawString(lsi.Text, li.Font, Brushes.Black, bounds, sf);
                        }
                        // Reproduces the on-screen arrow: a 4 px inset on both sides, 7 px below
                        // the top, with the arrow cap at the end point. Reversing the end points
                        // makes it point left.
                        if ((flags & (FieldTags.ArrowRight | FieldTags.ArrowLeft)) != 0)
                        {
                            Pen pen = new Pen(Color.Black);
                            AdjustableArrowCap bigArrow = new AdjustableArrowCap(5, 5);
                            pen.CustomEndCap = bigArrow;
                            if ((flags & FieldTags.ArrowRight) != 0)
                            {
                                e.Graphics.DrawLine(pen, new System.Drawing.Point(bounds.Location.X + 4, bounds.Location.Y + 7), new System.Drawing.Point(bounds.Location.X + bounds.Width - 4, bounds.Location.Y + 7));
                            }
                            else
                            {
                                e.Graphics.DrawLine(pen, new System.Drawing.Point(bounds.Location.X + bounds.Width - 4, bounds.Location.Y + 7), new System.Drawing.Point(bounds.Location.X + 4, bounds.Location.Y + 7));
                            }
                        }
                        else if ((flags & FieldTags.LineHorizontal) != 0)
                        {
                            Pen pen = new Pen(Color.Black);
                            e.Graphics.DrawLine(pen, new System.Drawing.Point(bounds.Location.X + 4, bounds.Location.Y + 7), new System.Drawing.Point(bounds.Location.X + bounds.Width - 4, bounds.Location.Y + 7));
                        }
                        // A 2 px red bar on the cell's left edge marks cells whose message reports
                        // an error.
                        if (tag.SipMessage != null && tag.SipMessage.Error == true)
                        {
                            Rectangle vertLine = new Rectangle(bounds.Location.X, bounds.Location.Y, 2, bounds.Height);
                            e.Graphics.FillRectangle(new SolidBrush(Color.Red), vertLine);
                        }
                        left += colwidth[i]; // draw next subitem
                    }
                }
                // After each row, moves down by one row height and back to the left margin.
                // MessageDetailsDone then becomes true once every row has been printed.
                top += rowheight; // draw next line
                left = e.MarginBounds.X; // move to left margin
            }

            // Update whether we reached the end of the listview!
            e.MessageDetailsDone = e.MessageDetailsIndex >= m_ListViewMessages.Items.Count;
        }

        /// <summary>
        /// Draws one cell from its tag flags. Untagged cells draw nothing, not even a background,
        /// and cells tagged only Empty draw just their background.
        /// </summary>
        private void OnDrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Add never sets ListViewItem.Tag, so column 0 cells of built rows return early here;
            // that column is kept at zero width anyway.
            ListViewItemTag tag = (ListViewItemTag)(e.ColumnIndex == 0 ? e.Item.Tag : e.SubItem.Tag);
            if (tag == null || tag == null)
            {
                return;
            }
            FieldTags flags = (FieldTags)tag.Flags;
            // The background is drawn first so the BackColor per message shows behind the text,
            // arrow and error bar.
            e.DrawBackground();
            // Bold text is drawn manually, 10 px in from the left and 1 px down, in the subitem's
            // ForeColor. The red error first line depends on this, because the plain Text path
            // uses DrawText.
            if ((flags & FieldTags.TextBold) != 0)
            {
                Font font = new Font(e.Item.Font.FontFamily, e.Item.Font.Size, FontStyle.Bold);
                e.Graphics.DrawString(e.ColumnIndex == 0 ? e.Item.Text : e.SubItem.Text, font, new SolidBrush(e.SubItem.ForeColor), new System.Drawing.Point(e.Bounds.X + SUB_ITEM_TEXT_INDENT, e.Bounds.Y + 1));
            }
            else if ((flags & FieldTags.TextCentered) != 0)
            {
                TextFormatFlags flag = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                e.DrawText(flag);
            }
            else if ((flags & FieldTags.Text) != 0)
            {
                e.DrawText();
            }
            if ((flags & (FieldTags.ArrowRight | FieldTags.ArrowLeft)) != 0)
            {
                Pen pen = new Pen(Color.Black);
                AdjustableArrowCap bigArrow = new AdjustableArrowCap(5, 5);
                pen.CustomEndCap = bigArrow;
                if ((flags & FieldTags.ArrowRight) != 0)
                {
                    // Example: cell bounds X=200, Y=40, width 300 give a line from (204,47) to
                    // (496,47) with the arrow cap at (496,47); ArrowLeft swaps the end points so
                    // the cap sits at (204,47).
                    e.Graphics.DrawLine(pen, new System.Drawing.Point(e.SubItem.Bounds.Location.X + ARROW_LINE_X_OFFSET, e.SubItem.Bounds.Location.Y + ARROW_LINE_Y_INDENT), new System.Drawing.Point(e.SubItem.Bounds.Location.X + e.SubItem.Bounds.Width - 4, e.SubItem.Bounds.Location.Y + 7));
                }
                else
                {
                    e.Graphics.DrawLine(pen, new System.Drawing.Point(e.SubItem.Bounds.Location.X + e.SubItem.Bounds.Width - 4, e.SubItem.Bounds.Location.Y + 7), new System.Drawing.Point(e.SubItem.Bounds.Location.X + 4, e.SubItem.Bounds.Location.Y + 7));
                }
            }
            else if ((flags & FieldTags.LineHorizontal) != 0)
            {
                Pen pen = new Pen(Color.Black);
                // Horizontal line with the same geometry as an arrow but no cap.
                e.Graphics.DrawLine(pen, new System.Drawing.Point(e.SubItem.Bounds.Location.X + ARROW_LINE_X_OFFSET, e.SubItem.Bounds.Location.Y + ARROW_LINE_Y_INDENT), new System.Drawing.Point(e.SubItem.Bounds.Location.X + e.SubItem.Bounds.Width - 4, e.SubItem.Bounds.Location.Y + 7));
            }
            // Marks error messages with a 2 px red bar down the left edge of every cell that
            // carries the message.
            if (tag.SipMessage != null && tag.SipMessage.Error == true)
            {
                Rectangle vertLine = new Rectangle(e.SubItem.Bounds.Location.X, e.SubItem.Bounds.Location.Y, 2, e.SubItem.Bounds.Height);
                e.Graphics.FillRectangle(new SolidBrush(Color.Red), vertLine);
            }
        }

        /// <summary>
        /// Event is called when message text is right clicked
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Only the right button opens a menu; other buttons keep the ListView's default
            // behavior.
            if (e.Button == MouseButtons.Right)
            {
                ListViewHitTestInfo info = m_ListViewMessages.HitTest(e.X, e.Y);
                // Only cells carrying a ListViewItemTag get a menu, so untagged column 0 cells are
                // ignored.
                if (info != null && info.SubItem != null && info.SubItem.Tag != null && info.SubItem.Tag is ListViewItemTag)
                {
                    ListViewItemTag tag = (ListViewItemTag)info.SubItem.Tag;

                    // Show copy message menu item
                    CustomControls.ContextMenuItems Flag = CustomControls.ContextMenuItems.CopyAll | CustomControls.ContextMenuItems.Print;
                    // The message and the full cell text are stored for later use, because the
                    // menu handler runs after this method returns.
                    m_SelectedMessage = tag.SipMessage;
                    m_SelectedLine = info.SubItem.Text;
                    if (tag.SipMessage != null)
                    {
                        Flag |= CustomControls.ContextMenuItems.CopyMessage;
                        if (tag.SipMessage.Stream != null)
                        {
                            // Stream entries are offered only when the message has a stream and
                            // someone has subscribed to ContextMenuShowStream to handle it.
                            if (m_ContextMenuShowStream != null)
                            {
                                Flag |= CustomControls.ContextMenuItems.ShowStream | CustomControls.ContextMenuItems.ShowStreamNewTab;
                            }
                        }
                    }

                    // Show copy line if it has text
                    if (!info.SubItem.Text.Equals("") && (tag.Flags & (FieldTags.Text | FieldTags.TextCentered | FieldTags.TextBold)) != 0)
                    {
                        // Line copying is offered only for non-empty text cells. Arrow, line and
                        // Empty cells never qualify, even when they carry a message.
                        Flag |= CustomControls.ContextMenuItems.CopyLine;

                        // Get character the user right licked on
                        Size sz = TextRenderer.MeasureText(info.SubItem.Text, info.SubItem.Font);
                        // This compares the click position in list coordinates, not the offset
                        // inside the cell, against the text indent.
                        if (e.Location.X >= SUB_ITEM_TEXT_INDENT)
                        {
                            // Converts the click into a pixel offset inside the text: a click at
                            // X=260 in a cell starting at X=200 passes 260-10-200=50. The bold
                            // font is used for bold cells so that character widths match what was
                            // drawn.
                            int CharPos = CustomControls.StringHelper.GetCharPos(info.SubItem.Text, (tag.Flags & FieldTags.TextBold) == 0 ? info.SubItem.Font : new Font(info.SubItem.Font.FontFamily, info.SubItem.Font.Size, FontStyle.Bold),
                                                                               e.X - SUB_ITEM_TEXT_INDENT - info.SubItem.Bounds.X);
                            if (CharPos >= 0)
                            {
                                // Get token at chosen character
                                bool IsNumber;
                                // Extracts the word or number around the character position and
                                // reports which kind it is, which decides between the CopyNumber
                                // and CopyWord entries.
                                m_SelectedToken = CustomControls.StringHelper.ExtractToken(info.SubItem.Text, CharPos, out IsNumber);
                                if (!m_SelectedToken.Equals(""))
                                {
                                    Flag |= (IsNumber ? CustomControls.ContextMenuItems.CopyNumber : CustomControls.ContextMenuItems.CopyWord);
                                }
                            }
                        }
                    }
                    // A new menu is built on every right-click with only the entries chosen above,
                    // and this control's handler is attached to it.
                    m_ContextMenu = MainForm.CreateCommonContextMenu(Flag);
                    m_ContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(this.OnItemListViewMenuItemClicked);
                    m_ContextMenu.Show(this, e.Location);
                }
            }
        }

        /// <summary>
        /// List view item context menu item has been clicked
        /// </summary>
        private void OnItemListViewMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Dispatches on the clicked item's ContextMenuTags value. If StreamManager is not set,
            // no action runs at all.
            if (m_StreamManager != null && e.ClickedItem != null && e.ClickedItem.Tag != null && e.ClickedItem.Tag is CustomControls.ContextMenuTags)
            {
                if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.CopyMessage) == true)
                {
                    if (m_SelectedMessage != null)
                    {
                        SipSession.ToClipboard(m_SelectedMessage, m_StreamManager);
                    }
                }
                else if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.CopyAll) == true)
                {
                    // Copies the whole assigned message list, passing the single-call mode so the
                    // clipboard text follows the current layout.
                    SipSession.ToClipboard(m_MessageList, m_StreamManager, m_SingleCallMode);
                }
                else if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.CopyLine) == true)
                {
                    Clipboard.SetText(m_SelectedLine);
                }
                else if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.CopyWord) == true ||
                    e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.CopyNumber) == true)
                {
                    Clipboard.SetText(m_SelectedToken);
                }
                else if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.ShowStream) == true ||
                    e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.ShowStreamNewTab) == true)
                {
                    if (m_ContextMenuShowStream != null)
                    {
                        // Raises the stream event with the selected message's stream and item. The
                        // last argument is true only for the new-tab entry.
                        m_ContextMenuShowStream.Invoke(this, new ShowStreamEventArgs(m_SelectedMessage.Stream, m_SelectedMessage.StreamItem, e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.ShowStreamNewTab)));
                    }
                }
                else if (e.ClickedItem.Tag.Equals(CustomControls.ContextMenuTags.Print) == true)
                {
                    if (m_PrintRequestHandler != null)
                    {
                        // Printing is left to the subscriber; this control only raises the request
                        // and later serves pages through PrintPage.
                        m_PrintRequestHandler.Invoke(this, new PrintRequestEventArgs(false, true));
                    }
                }
            }
            // Cleared after every click so that a later action cannot act on a message chosen by
            // an older right-click.
            m_SelectedMessage = null;
        }

        /// <summary>
        /// List view key pressed
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down scroll by whole messages instead of moving the selection, and the key is
            // marked handled so the ListView ignores it.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                // ContainsItemText reads SubItems 1 and 2, so paging is only attempted when the
                // top row has both lanes.
                if (m_ListViewMessages.TopItem != null && m_ListViewMessages.TopItem.SubItems.Count >= 3)
                {
                    int TopIndex = -1;
                    // Finds the index of the top row by a linear scan over all rows.
                    for (int i = 0; i < m_ListViewMessages.Items.Count; i++)
                    {
                        if (m_ListViewMessages.TopItem == m_ListViewMessages.Items[i])
                        {
                            TopIndex = i;
                        }
                    }
                    if (TopIndex != -1)
                    {
                        if (e.KeyCode == Keys.Down)
                        {
                            // Skips the rest of the current message up to its separator row, then
                            // shows the row after it. Example: rows 0-4 are message A and row 5 is
                            // the separator, so TopItem 0 scans 1..4, stops at 5 and moves to row
                            // 6, B's header. At the end of the list the scan runs past the last
                            // row and nothing moves.
                            TopIndex++;
                            while (ContainsItemText(TopIndex) == true)
                            {
                                TopIndex++;
                            }
                            if ((TopIndex + 1) < m_ListViewMessages.Items.Count)
                            {
                                m_ListViewMessages.TopItem = m_ListViewMessages.Items[TopIndex + 1];
                            }
                        }
                        else if (e.KeyCode == Keys.Up)
                        {
                            // Starts two rows above the top and skips back over content rows.
                            // Example: from row 6 it scans 4..0, reaches -1 and is clamped to row
                            // 0. From C's header at row 12, with B at rows 6-10, it stops at
                            // separator row 5.
                            TopIndex -= 2;
                            while (ContainsItemText(TopIndex) == true)
                            {
                                TopIndex--;
                            }
                            m_ListViewMessages.TopItem = m_ListViewMessages.Items[TopIndex >= 0 ? TopIndex : 0];
                        }
                    }
                }
                // Set for both keys, even when no scrolling happened, so the selection never moves
                // with Up or Down.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Returns whether is contains any text
        /// </summary>
        private bool ContainsItemText(int ItemIndex)
        {
            // Out-of-range indices count as having no text, which stops the paging loops at both
            // ends of the list.
            if (ItemIndex < 0 || ItemIndex >= m_ListViewMessages.Items.Count)
            {
                return false;
            }
            // A row counts as content when either lane has text or an arrow. Empty cells and
            // horizontal lines do not count, so separator rows end the scan.
            if (m_ListViewMessages.Items[ItemIndex].SubItems[1].Tag != null && m_ListViewMessages.Items[ItemIndex].SubItems[1].Tag is ListViewItemTag &&
                (((ListViewItemTag)(m_ListViewMessages.Items[ItemIndex].SubItems[1].Tag)).Flags & (FieldTags.Text | FieldTags.TextCentered | FieldTags.TextBold | FieldTags.ArrowRight | FieldTags.ArrowLeft)) != 0)
            {
                return true;
            }
            if (m_ListViewMessages.Items[ItemIndex].SubItems[2].Tag != null && m_ListViewMessages.Items[ItemIndex].SubItems[2].Tag is ListViewItemTag &&
                (((ListViewItemTag)(m_ListViewMessages.Items[ItemIndex].SubItems[2].Tag)).Flags & (FieldTags.Text | FieldTags.TextCentered | FieldTags.TextBold | FieldTags.ArrowRight | FieldTags.ArrowLeft)) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Updates timezone
        /// </summary>
        public void UpdateTimezone()
        {
            // Rebuilds every header row's text through GetHeaderMessage, so changes to
            // StreamManager time conversion or to the direction, endpoint and transport texts show
            // up. Nothing happens without a StreamManager.
            if (m_StreamManager != null)
            {
                foreach (ListViewItem item in m_ListViewMessages.Items)
                {
                    // The right lane is checked only when the left lane of the same row is not a
                    // header.
                    if (item.SubItems.Count > 1 && item.SubItems[1].Tag != null && item.SubItems[1].Tag is ListViewItemTag &&
                        (((ListViewItemTag)(item.SubItems[1].Tag)).Flags & FieldTags.Header) != 0 && ((ListViewItemTag)(item.SubItems[1].Tag)).SipMessage != null)
                    {
                        item.SubItems[1].Text = GetHeaderMessage(((ListViewItemTag)(item.SubItems[1].Tag)).SipMessage);
                    }
                    else if (item.SubItems.Count > 2 && item.SubItems[2].Tag != null && item.SubItems[2].Tag is ListViewItemTag &&
                        (((ListViewItemTag)(item.SubItems[2].Tag)).Flags & FieldTags.Header) != 0 && ((ListViewItemTag)(item.SubItems[2].Tag)).SipMessage != null)
                    {
                        item.SubItems[2].Text = GetHeaderMessage(((ListViewItemTag)(item.SubItems[2].Tag)).SipMessage);
                    }
                }
            }
        }

        #endregion

        #region Sub-Class Events/Properties/Methods

        //Events
        private event ShowStreamEventHandler m_ContextMenuShowStream;
        private event PrintRequestEventHandler m_PrintRequestHandler;

        /// <summary>
        /// Public add/remove accessors expose the private events so the designer can list and
        /// serialize them.
        /// </summary>
        [CategoryAttribute("Action"), DescriptionAttribute("Occurs when the stream for a SIP message should be shown"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event ShowStreamEventHandler ContextMenuShowStream
        {
            add
            {
                m_ContextMenuShowStream += value;
            }
            remove
            {
                m_ContextMenuShowStream -= value;
            }
        }

        [CategoryAttribute("Action"), DescriptionAttribute("Occurs when the stream for a SIP message should be shown"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event PrintRequestEventHandler PrintRequestHandler
        {
            add
            {
                m_PrintRequestHandler += value;
            }
            remove
            {
                m_PrintRequestHandler -= value;
            }
        }

        /// <summary>
        /// Specifies wheither the control should be single call mode
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SingleCallMode
        {
            get
            {
                return m_SingleCallMode;
            }
            set
            {
                // Only the column widths are recomputed. Rows already added keep the lane they
                // were built in until MessageList is assigned again.
                if (m_SingleCallMode != value)
                {
                    // The scroll bar state is read before the flag changes and passed to
                    // CalculateColumnWidth, which then splits or merges the lanes.
                    bool ScrollBarVisible = IsHScrollbarVisible(m_ListViewMessages.Handle);
                    m_SingleCallMode = value;
                    CalculateColumnWidth(ScrollBarVisible);
                }
            }
        }

        /// <summary>
        /// These four texts are only read by GetHeaderMessage, so they affect header rows built or
        /// refreshed after they are set.
        /// </summary>
        [CategoryAttribute("Appearance"), DescriptionAttribute("Text for sending in the desciption line"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public String DirectionSendText
        {
            get
            {
                return m_DirectionSendText;
            }
            set
            {
                m_DirectionSendText = value;
            }
        }

        [CategoryAttribute("Appearance"), DescriptionAttribute("Text for receive in the desciption line"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public String DirectionReceiveText
        {
            get
            {
                return m_DirectionReceiveText;
            }
            set
            {
                m_DirectionReceiveText = value;
            }
        }

        [CategoryAttribute("Appearance"), DescriptionAttribute("Text to show if endpoint is unknown"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public String EndpointUnknownText
        {
            get
            {
                return m_EndpointUnknownText;
            }
            set
            {
                m_EndpointUnknownText = value;
            }
        }

        [CategoryAttribute("Appearance"), DescriptionAttribute("Text for showing transport type in descriptive line"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public String UsingTransportText
        {
            get
            {
                return m_UsingTransportText;
            }
            set
            {
                m_UsingTransportText = value;
            }
        }

        /// <summary>
        /// Clears out the list view items
        /// </summary>
        public void Clear()
        {
            // Removes only the rows. MessageList still returns the previously assigned list, which
            // CopyAll would still copy.
            m_ListViewMessages.Items.Clear();
            this.Invalidate();
        }

        /// <summary>
        /// Selected message based on id
        /// </summary>
        public void SelectMessage(uint MessageId)
        {
            // Scrolls the first row whose lane cell has this message id to the top. Tags created
            // without a message store id 0, so an id of 0 matches the first row with a tagged
            // lane.
            foreach (ListViewItem item in m_ListViewMessages.Items)
            {
                // Casts without a type check, which relies on every lane Tag being a
                // ListViewItemTag as Add creates them.
                if ((item.SubItems.Count > 1 && item.SubItems[1].Tag != null && (((ListViewItemTag)(item.SubItems[1].Tag)).MessageId == MessageId)) ||
                    (item.SubItems.Count > 2 && item.SubItems[2].Tag != null && (((ListViewItemTag)(item.SubItems[2].Tag)).MessageId == MessageId)))
                {
                    m_ListViewMessages.TopItem = item;
                    return;
                }
            }
        }

        /// <summary>
        /// Selct internal stream manager
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Streams StreamManager
        {
            get
            {
                return m_StreamManager;
            }
            set
            {
                m_StreamManager = value;
            }
        }

        /// <summary>
        /// Sip message items lits
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ISipMessage> MessageList
        {
            get
            {
                return m_MessageList;
            }
            set
            {
                // Keeps a reference to the list, not a copy, and rebuilds all rows from it.
                // Assigning null leaves the view empty.
                m_MessageList = value;
                m_ListViewMessages.Items.Clear();
                if (m_MessageList != null)
                {
                    foreach (ISipMessage Message in m_MessageList)
                    {
                        Add(Message);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/set the top item index
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TopItemIndex
        {
            get
            {
                // Returns -1 when the list has no top row, for example when it is empty.
                if (m_ListViewMessages.TopItem == null)
                {
                    return -1;
                }
                return m_ListViewMessages.TopItem.Index;
            }
            set
            {
                // Values of -1 or at least the row count are ignored.
                if (value != -1 && value < m_ListViewMessages.Items.Count)
                {
                    m_ListViewMessages.TopItem = m_ListViewMessages.Items[value];
                }
            }
        }

        /// <summary>
        /// Gets/set the top item index
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedItemIndex
        {
            get
            {
                // Returns the first selected index only, or -1 when nothing is selected.
                if (m_ListViewMessages.SelectedIndices == null || m_ListViewMessages.SelectedIndices.Count == 0)
                {
                    return -1;
                }
                return m_ListViewMessages.SelectedIndices[0];
            }
            set
            {
                // Replaces the selection with the single given row; -1 and out-of-range values
                // leave it unchanged.
                if (value != -1 && value < m_ListViewMessages.Items.Count)
                {
                    m_ListViewMessages.SelectedIndices.Clear();
                    m_ListViewMessages.SelectedIndices.Add(value);
                }
            }
        }

        /// <summary>
        /// Adds item to the list view
        /// </summary>
        private void Add(ISipMessage SipMessage)
        {
            // Appends the rows for one message. The scroll bar state is captured before and after
            // so the lane widths are recomputed only when adding rows made the scroll bar appear
            // or disappear.
            bool PreviousScrollbarVisible;
            string cHeader = "";

            // Calculate horizontal scroll bar visibility
            PreviousScrollbarVisible = IsHScrollbarVisible(m_ListViewMessages.Handle);

            // Defines the text back color
            Color BackColor = CustomControls.Colors.BackColorSipDetails(SipMessage.MemberId);

            // Get header text
            cHeader = GetHeaderMessage(SipMessage);

            // Add seperator line with card
            if (m_ListViewMessages.Items.Count != 0)
            {
                // Every message except the first starts with a separator row of two Empty cells.
                // OnKeyDown relies on these rows to find message boundaries.
                ListViewItem item3 = new ListViewItem();
                ListViewItem.ListViewSubItem item2c2 = new ListViewItem.ListViewSubItem();
                ListViewItem.ListViewSubItem item3c2 = new ListViewItem.ListViewSubItem();
                item2c2.Tag = new ListViewItemTag(FieldTags.Empty);
                item3c2.Tag = new ListViewItemTag(FieldTags.Empty);
                item3.SubItems.Add(item2c2);
                item3.SubItems.Add(item3c2);
                m_ListViewMessages.Items.Add(item3);
            }

            // Add header item
            ListViewItem item = new ListViewItem();
            // Row layout per message: the header row (timestamp/endpoint text), then the arrow
            // row, then one row per header line.
            ListViewItem.ListViewSubItem item0c1 = new ListViewItem.ListViewSubItem();
            ListViewItem.ListViewSubItem item0c2 = new ListViewItem.ListViewSubItem();

            // Add arrow item
            ListViewItem item2 = new ListViewItem();
            ListViewItem.ListViewSubItem item2c1 = new ListViewItem.ListViewSubItem();
            ListViewItem.ListViewSubItem item2c3 = new ListViewItem.ListViewSubItem();

            // Add header based on dialog
            if (SipMessage.MemberId == 0 || SingleCallMode == true)
            {
                // Left lane for MemberId 0 or single-call mode. The arrow points right for
                // incoming messages and left otherwise, and the other lane gets Empty cells.
                item0c1.Text = cHeader;
                item0c1.Tag = new ListViewItemTag(FieldTags.Text | FieldTags.Header, SipMessage);
                item0c1.BackColor = BackColor;
                item0c2.Tag = new ListViewItemTag(FieldTags.Empty);

                // Add arrow item
                item2c1.Tag = new ListViewItemTag(SipMessage.Incoming ? FieldTags.ArrowRight : FieldTags.ArrowLeft, SipMessage);
                item2c1.BackColor = BackColor;
                item2c3.Tag = new ListViewItemTag(FieldTags.Empty);
            }
            else
            {
                // Right lane for every other member. Here the arrow direction follows Outgoing
                // instead of Incoming.
                item0c1.Tag = new ListViewItemTag(FieldTags.Empty);
                item0c2.Text = cHeader;
                item0c2.BackColor = BackColor;
                item0c2.Tag = new ListViewItemTag(FieldTags.Text | FieldTags.Header, SipMessage);

                // Add arrow item
                item2c1.Tag = new ListViewItemTag(FieldTags.Empty);
                item2c3.Tag = new ListViewItemTag(SipMessage.Outgoing ? FieldTags.ArrowRight : FieldTags.ArrowLeft, SipMessage);
                item2c3.BackColor = BackColor;
            }
            // The order of these adds fixes the left-lane cell at SubItems[1] and the right-lane
            // cell at SubItems[2], which every lookup in this control assumes.
            item.SubItems.Add(item0c1);
            item.SubItems.Add(item0c2);
            item2.SubItems.Add(item2c1);
            item2.SubItems.Add(item2c3);
            m_ListViewMessages.Items.Add(item);
            m_ListViewMessages.Items.Add(item2);

            // Add headers
            bool IsFirst = true;
            // One row per header line. A message with no header lines gets only its separator,
            // header and arrow rows.
            foreach (string cLine in SipMessage.Headers)
            {
                ListViewItem item1 = new ListViewItem();
                ListViewItem.ListViewSubItem item1c1 = new ListViewItem.ListViewSubItem();
                ListViewItem.ListViewSubItem item1c2 = new ListViewItem.ListViewSubItem();

                if (SipMessage.MemberId == 0 || SingleCallMode == true)
                {
                    // Add line
                    if (IsFirst == true)
                    {
                        // The first line is shown bold. For an error message it is replaced by
                        // "[ErrorText] MessageText" in red, which OnDrawSubItem's bold path draws
                        // in the subitem's ForeColor.
                        if (SipMessage.Error == false)
                        {
                            item1c1.Text = cLine;
                        }
                        else
                        {
                            item1c1.Text = "[" + SipMessage.ErrorText + "] " + SipMessage.MessageText;
                            item1c1.ForeColor = Color.Red;
                        }
                        item1c1.Tag = new ListViewItemTag(FieldTags.TextBold);
                    }
                    else
                    {
                        item1c1.Text = cLine;
                        item1c1.Tag = new ListViewItemTag(FieldTags.Text, SipMessage);
                    }
                    item1c1.BackColor = BackColor;
                    item1c2.Tag = new ListViewItemTag(FieldTags.Empty);
                }
                else
                {
                    // Add line
                    item1c1.Tag = new ListViewItemTag(FieldTags.Empty);
                    if (IsFirst == true)
                    {
                        if (SipMessage.Error == false)
                        {
                            item1c2.Text = cLine;
                        }
                        else
                        {
                            item1c2.Text = "[" + SipMessage.ErrorText + "] " + SipMessage.MessageText;
                            item1c2.ForeColor = Color.Red;
                        }
                        item1c2.Tag = new ListViewItemTag(FieldTags.TextBold, SipMessage);
                    }
                    else
                    {
                        item1c2.Text = cLine;
                        item1c2.Tag = new ListViewItemTag(IsFirst ? FieldTags.TextBold : FieldTags.Text, SipMessage);
                    }
                    item1c2.BackColor = BackColor;
                }
                item1.SubItems.Add(item1c1);
                item1.SubItems.Add(item1c2);
                m_ListViewMessages.Items.Add(item1);

                // No longer the first
                IsFirst = false;
            }

            // Recalculate the with if scrollbar visibility changes
            bool NewScrollbarVisible = IsHScrollbarVisible(m_ListViewMessages.Handle);
            // A scroll bar that appears or disappears changes the usable width, so the lanes are
            // resized only in that case.
            if (PreviousScrollbarVisible != NewScrollbarVisible)
            {
                CalculateColumnWidth(NewScrollbarVisible);
            }
        }

        /// <summary>
        /// Gets remote and remote port
        /// </summary>
        private string GetHeaderMessage(ISipMessage SipMessage)
        {
            // Get header text
            string cDirection = (SipMessage.Outgoing ? m_DirectionSendText : m_DirectionReceiveText);
            // Builds the header row text. Example: with a StreamManager, send text "Sent to",
            // address "hostA", port "5060", transport "UDP" and using text "via", it gives "<date>
            // <time> Sent to hostA:5060 via UDP". Without a StreamManager the text starts with a
            // space.
            string cHeader = "";
            if (m_StreamManager != null)
            {
                // The converted timestamp shows the short date plus 24-hour time with
                // milliseconds.
                cHeader = m_StreamManager.GetTime(SipMessage.Timestamp).ToShortDateString() + " " + m_StreamManager.GetTime(SipMessage.Timestamp).ToString("HH:mm:ss.fff");
            }
            // Internal messages get a fixed suffix instead of the direction and endpoint.
            if (SipMessage.InternalMessage == false)
            {
                if (cDirection.Equals("") == false)
                {
                    cHeader += " " + cDirection;
                }
                // Port and transport are only added when an address is present; otherwise the
                // endpoint-unknown text is appended instead.
                if (SipMessage.Address.Equals("") == false)
                {
                    cHeader += " " + SipMessage.Address;
                    if (SipMessage.Port.Equals("") == false)
                    {
                        cHeader += ":" + SipMessage.Port;
                    }
                    if (SipMessage.Transport.Equals("") == false)
                    {
                        cHeader += " " + m_UsingTransportText + " " + SipMessage.Transport;
                    }
                }
                else
                {
                    cHeader += " " + m_EndpointUnknownText;
                }
            }
            else
            {
                cHeader += " Internal message";
            }
            return cHeader;
        }

        /// <summary>
        /// Calculates proper column width
        /// </summary>
        private void CalculateColumnWidth(bool ScrollBarVisible)
        {
            // Recomputes the lane widths from the current list width. Column 0 is always set to
            // zero width so only the two lanes are visible.
            int Width = m_ListViewMessages.Size.Width;
            m_LeftItemHeader.Width = 0;

            // The scroll bar width is only subtracted when it is visible and the list is wider
            // than it, so the width never goes negative.
            if (ScrollBarVisible == true && Width > m_ScrollBarWidth)
            {
                Width -= m_ScrollBarWidth;
            }
            if (m_SingleCallMode == false)
            {
                // Example: a 600 px list with a visible 18 px scroll bar leaves 582 px, giving 291
                // px per lane. An odd width such as 583 also gives 291 per lane, leaving 1 px
                // unused.
                m_IncomingDialogHeader.Width = Width / 2;
                m_OutgoingDialogsHeader.Width = Width / 2;
            }
            else
            {
                // In single-call mode the left lane takes the whole width and the right lane is
                // hidden.
                m_OutgoingDialogsHeader.Width = 0;
                m_IncomingDialogHeader.Width = Width;
            }
        }

        #region Native Code

        /// <summary>
        /// Win32 constants: GWL_STYLE selects the window style for GetWindowLong, and WS_VSCROLL is
        /// the style bit for a vertical scroll bar.
        /// </summary>
        const int WS_VSCROLL = 0x200000;
        const int GWL_STYLE = -16;

        /// <summary>
        /// Win32 GetWindowLong, used here only to read the list's window style.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int Index);

        /// <summary>
        /// Returns whether vertical scrollbar is visible
        /// </summary>
        public static bool IsHScrollbarVisible(IntPtr hWnd)
        {
            // Tests the WS_VSCROLL bit of the window style. Reading Handle on the ListView forces
            // its window to be created if it does not exist yet.
            int ws = WS_VSCROLL;
            return (GetWindowLong(hWnd, GWL_STYLE) & ws) != 0;
        }

        #endregion

        #endregion
    }
}
