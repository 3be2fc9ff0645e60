using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CustomControls;

namespace ralroRel
{
    /// <summary>
    /// The SIP flow result view. The nodes of the selection are columns (the incoming side, this
    /// system and the outgoing side, or two of them when only one side is selected), and each
    /// message is one row in trace order with its time and an arrow from the sending to the
    /// receiving node, labelled with its request line or status. The header above the columns
    /// shows each node's name and the addresses its messages used.
    /// </summary>
    public class SipCallFlow : UserControl
    {
        #region Row Class

        /// <summary>
        /// One message of the flow and the columns its arrow goes from and to.
        /// </summary>
        private class Row
        {
            public Row(ISipMessage Message, int From, int To)
            {
                this.Message = Message;
                this.From = From;
                this.To = To;
            }

            public ISipMessage Message { get; private set; }
            public int From { get; private set; }
            public int To { get; private set; }
        }

        #endregion

        #region Instance Variables

        /// <summary>
        /// The header holds a node name row above an address row, in the sizes the two endpoint
        /// controls are designed for.
        /// </summary>
        private const int NODE_TEXT_HEIGHT = 22;
        private const int ENDPOINT_HEIGHT = 38;
        private const int HEADER_HEIGHT = NODE_TEXT_HEIGHT + ENDPOINT_HEIGHT;
        private const int ARROW_SIZE = 5;
        private const int TEXT_INDENT = 4;

        private VScrollBar m_ScrollBar;
        private bool m_ScrollBarUpdate;
        private List<Row> m_Rows = new List<Row>();
        private List<string> m_Columns = new List<string>();
        private List<EndpointNodeText> m_NodeTexts = new List<EndpointNodeText>();
        private List<EndpointInformation> m_Endpoints = new List<EndpointInformation>();
        private int m_SystemColumn = -1;
        private int m_TopRow;
        private int m_SelectedRow = -1;
        private int m_TimeWidth;
        private TimeTypeOption m_TimeType = TimeTypeOption.Time;
        private string m_LeftNode = "";
        private string m_MiddleNode = "";
        private string m_RightNode = "";
        private string m_ProductEndpointName = "";
        private int m_ShowDelay;
        private bool m_ShowDelayInSecondsOnly;
        private bool m_DifferenceViewerSupported;
        private bool m_DifferenceViewerSelected;
        private ISipSession m_SipMessages;
        private ISipSession m_RouteSvQueryMessages;
        private ISipSession m_RouteSvStatusMessages;
        private ISipSession m_RecSipRecordingMessages;
        private bool m_ShowRouteSvQueryMessages;
        private bool m_ShowRouteSvStatusMessages;
        private bool m_ShowRecSipRecordingMessages;
        private Streams m_StreamManager;
        private ContextMenuStrip m_ContextMenu;
        private ISipMessage m_MenuMessage;

        #endregion

        #region Initialization

        public SipCallFlow()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            m_ScrollBar = new VScrollBar();
            m_ScrollBar.Dock = DockStyle.Right;
            // The scroll bar never takes the focus, so the keys stay with the flow.
            m_ScrollBar.TabStop = false;
            m_ScrollBar.Enabled = false;
            m_ScrollBar.ValueChanged += OnScrollBarValueChanged;
            Controls.Add(m_ScrollBar);
        }

        #endregion

        #region Events/Properties/Methods

        [Category("Action"), Description("Occurs when a SIP message is double-clicked")]
        public event SipMessageDoubleClickEvent SipMessageDoubleClick;

        [Category("Action"), Description("Occurs when the stream for a SIP message should be shown")]
        public event ShowStreamEventHandler ContextMenuShowStream;

        [Category("Action"), Description("Occurs when a SIP message is chosen for the difference viewer")]
        public event DifferenceViewerEventHandler DifferenceViewerAction;

        [Category("Action"), Description("Occurs when the message flow should be printed")]
        public event PrintRequestEventHandler PrintRequestHandler;

        /// <summary>
        /// Row of the selected message, -1 for none. Setting an index outside the rows clears the
        /// selection.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedMessageIndex
        {
            get { return m_SelectedRow; }
            set
            {
                if (value >= 0 && value < m_Rows.Count)
                {
                    SelectRow(value);
                }
                else
                {
                    m_SelectedRow = -1;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Selected row, -1 for none. -1 and values past the last row are ignored when set.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedItemIndex
        {
            get { return m_SelectedRow; }
            set
            {
                if (value >= 0 && value < m_Rows.Count)
                {
                    SelectRow(value);
                }
            }
        }

        /// <summary>
        /// First visible row, -1 while the flow is empty. -1 and values past the last row are
        /// ignored when set.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TopItemIndex
        {
            get { return m_Rows.Count == 0 ? -1 : m_TopRow; }
            set
            {
                if (value >= 0 && value < m_Rows.Count)
                {
                    ScrollTo(value);
                }
            }
        }

        /// <summary>
        /// Node names of the columns. Without a middle node the flow has two columns. They take
        /// effect in ProcessMessageLists.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string LeftNode
        {
            get { return m_LeftNode; }
            set { m_LeftNode = value ?? ""; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string MiddleNode
        {
            get { return m_MiddleNode; }
            set { m_MiddleNode = value ?? ""; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string RightNode
        {
            get { return m_RightNode; }
            set { m_RightNode = value ?? ""; }
        }

        /// <summary>
        /// Label of this system's column; while empty the column shows the node name it was given.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ProductEndpointName
        {
            get { return m_ProductEndpointName; }
            set
            {
                m_ProductEndpointName = value ?? "";
                if (m_SystemColumn >= 0 && m_SystemColumn < m_NodeTexts.Count)
                {
                    m_NodeTexts[m_SystemColumn].NodeName = ColumnName(m_SystemColumn);
                }
            }
        }

        /// <summary>
        /// A message that follows the one before it by more than this many seconds gets a marker
        /// and its delay beside its time; 0 shows none.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ShowDelay
        {
            get { return m_ShowDelay; }
            set { m_ShowDelay = value; InvalidateTime(); }
        }

        /// <summary>
        /// Shows the delay in seconds instead of minutes and seconds.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowDelayInSecondsOnly
        {
            get { return m_ShowDelayInSecondsOnly; }
            set { m_ShowDelayInSecondsOnly = value; InvalidateTime(); }
        }

        /// <summary>
        /// Formats the times. Without it the time column stays empty.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Streams StreamManager
        {
            get { return m_StreamManager; }
            set { m_StreamManager = value; }
        }

        /// <summary>
        /// The messages of the flow. This and the three lists below take effect in
        /// ProcessMessageLists.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISipSession SipMessages
        {
            get { return m_SipMessages; }
            set { m_SipMessages = value; }
        }

        /// <summary>
        /// Messages to and from other servers that the context menu can add to the flow, each list
        /// in a column of its own on the right.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISipSession RouteSvQueryMessages
        {
            get { return m_RouteSvQueryMessages; }
            set { m_RouteSvQueryMessages = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISipSession RouteSvStatusMessages
        {
            get { return m_RouteSvStatusMessages; }
            set { m_RouteSvStatusMessages = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISipSession RecSipRecordingMessages
        {
            get { return m_RecSipRecordingMessages; }
            set { m_RecSipRecordingMessages = value; }
        }

        /// <summary>
        /// Empties the flow and forgets the node names and message lists.
        /// </summary>
        public void Clear()
        {
            m_SipMessages = null;
            m_RouteSvQueryMessages = null;
            m_RouteSvStatusMessages = null;
            m_RecSipRecordingMessages = null;
            m_LeftNode = "";
            m_MiddleNode = "";
            m_RightNode = "";
            m_Rows.Clear();
            m_Columns.Clear();
            m_SystemColumn = -1;
            m_SelectedRow = -1;
            CreateHeader();
            ScrollTo(0);
        }

        /// <summary>
        /// Builds the columns and rows from the node names and message lists. The selected message
        /// stays selected when it is still in the flow.
        /// </summary>
        public void ProcessMessageLists()
        {
            ISipMessage Selected = (m_SelectedRow != -1) ? m_Rows[m_SelectedRow].Message : null;
            List<ISipMessage> Messages = (m_SipMessages != null) ? m_SipMessages.GetMessages() : new List<ISipMessage>();
            bool bThreeColumns = !String.IsNullOrEmpty(m_MiddleNode);

            m_Rows.Clear();
            m_Columns.Clear();
            m_Columns.Add(m_LeftNode);
            if (bThreeColumns)
            {
                m_Columns.Add(m_MiddleNode);
            }
            m_Columns.Add(m_RightNode);

            // The incoming member's messages (member id 0) run between the left node and this
            // system, the outgoing members' between this system and the right node. With two
            // columns only one side is shown, so this system is on the right for the incoming
            // member and on the left for an outgoing one.
            m_SystemColumn = (bThreeColumns || Messages.Count == 0 || Messages[0].MemberId == 0) ? 1 : 0;
            foreach (ISipMessage Message in Messages)
            {
                AddRow(Message, bThreeColumns ? (Message.MemberId == 0 ? 0 : 2) : 1 - m_SystemColumn);
            }
            AddColumnRows(m_RouteSvQueryMessages, m_ShowRouteSvQueryMessages);
            AddColumnRows(m_RouteSvStatusMessages, m_ShowRouteSvStatusMessages);
            AddColumnRows(m_RecSipRecordingMessages, m_ShowRecSipRecordingMessages);
            // The lists are merged by order id, the order the trace holds the messages in.
            m_Rows = m_Rows.OrderBy(x => x.Message.MessageId).ToList();

            m_SelectedRow = (Selected != null) ? m_Rows.FindIndex(x => x.Message == Selected) : -1;
            CreateHeader();
            InvalidateTime();
            ScrollTo(m_TopRow);
        }

        /// <summary>
        /// Moves the selection with Up, Down, PageUp, PageDown, Home and End. The main form offers
        /// every key to the shown result view, so they are taken only while the flow has the
        /// focus and the lists beside it keep their own.
        /// </summary>
        public bool ProcessKey(Keys KeyData)
        {
            if (!ContainsFocus || m_Rows.Count == 0)
            {
                return false;
            }

            int Index = m_SelectedRow;
            switch (KeyData)
            {
                case Keys.Up:
                    Index--;
                    break;
                case Keys.Down:
                    Index++;
                    break;
                case Keys.PageUp:
                    Index -= VisibleRowCount;
                    break;
                case Keys.PageDown:
                    Index += VisibleRowCount;
                    break;
                case Keys.Home:
                    Index = 0;
                    break;
                case Keys.End:
                    Index = m_Rows.Count - 1;
                    break;
                default:
                    return false;
            }
            SelectRow(Math.Max(0, Math.Min(Index, m_Rows.Count - 1)));
            return true;
        }

        /// <summary>
        /// Selects the last message sent at or before the given time, or the first message when
        /// all are later.
        /// </summary>
        public void SelectMessage(ulong Timestamp)
        {
            int Index = 0;
            while (Index + 1 < m_Rows.Count && m_Rows[Index + 1].Message.Timestamp <= Timestamp)
            {
                Index++;
            }
            if (Index < m_Rows.Count)
            {
                SelectRow(Index);
            }
        }

        /// <summary>
        /// Scrolls to the first message inside the session's time window.
        /// </summary>
        public void SetDefaultTopItem()
        {
            ScrollTo(Math.Max(0, m_Rows.FindIndex(x => !x.Message.OutOfTime)));
        }

        /// <summary>
        /// The context menu offers the difference viewer when it is supported, and the compare
        /// entry when a first selection was made.
        /// </summary>
        public void SetDifferenceViewer(bool Supported, bool Selected)
        {
            m_DifferenceViewerSupported = Supported;
            m_DifferenceViewerSelected = Selected;
        }

        /// <summary>
        /// Sets the caption of the time column; the times themselves follow the stream manager.
        /// </summary>
        public void UpdateTimeFormat(TimeTypeOption Type)
        {
            m_TimeType = Type;
            InvalidateTime();
        }

        /// <summary>
        /// Fits the time column to the times and draws them again.
        /// </summary>
        public void InvalidateTime()
        {
            using (Bitmap Image = new Bitmap(1, 1))
            using (Graphics G = Graphics.FromImage(Image))
            {
                m_TimeWidth = MeasureTimeWidth(G);
            }
            LayoutHeader();
            Invalidate();
        }

        /// <summary>
        /// Prints the node names and then as many rows as fit, going on from Args.SignalingIndex.
        /// </summary>
        public void PrintPage(PrintPageArgs Args)
        {
            Graphics G = Args.Graphics;
            Rectangle Area = Args.MarginBounds;
            int RowHeight = GetRowHeight(G);
            int TimeWidth = Args.IncludeTimeColumn ? MeasureTimeWidth(G) : 0;

            using (StringFormat Format = new StringFormat(StringFormatFlags.NoWrap))
            using (SolidBrush TextBrush = new SolidBrush(Color.Black))
            {
                Format.Alignment = StringAlignment.Center;
                Format.Trimming = StringTrimming.EllipsisCharacter;
                if (TimeWidth != 0)
                {
                    G.DrawString(TimeCaption, Font, TextBrush, Area.X + TEXT_INDENT, Area.Y);
                }
                int Width = (Area.Width - TimeWidth) / Math.Max(1, m_Columns.Count);
                for (int Column = 0; Column < m_Columns.Count; Column++)
                {
                    G.DrawString(ColumnName(Column), Font, TextBrush, new RectangleF(Area.X + TimeWidth + Column * Width, Area.Y, Width, RowHeight / 2), Format);
                }
            }

            Area = new Rectangle(Area.X, Area.Y + RowHeight / 2, Area.Width, Area.Height - RowHeight / 2);
            Args.SignalingIndex = DrawRows(G, Area, Args.SignalingIndex, TimeWidth, RowHeight, false);
            Args.SignalingDone = Args.SignalingIndex >= m_Rows.Count;
        }

        /// <summary>
        /// The flow as text, one line per row: time, delay, sender and receiver and the label, tab
        /// separated. This is what "copy message flow" puts on the clipboard.
        /// </summary>
        internal string GetMessageFlowText()
        {
            StringBuilder Text = new StringBuilder();
            for (int Index = 0; Index < m_Rows.Count; Index++)
            {
                Row Row = m_Rows[Index];
                Text.Append(GetTimeText(Index));
                Text.Append('\t');
                Text.Append(GetDelayText(Index));
                Text.Append('\t');
                Text.Append(ColumnName(Row.From) + " -> " + ColumnName(Row.To));
                Text.Append('\t');
                Text.AppendLine(GetLabel(Row.Message));
            }
            return Text.ToString();
        }

        #endregion

        #region Control Events

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Runs from the base constructor too, before the scroll bar exists.
            if (m_ScrollBar != null)
            {
                LayoutHeader();
                ScrollTo(m_TopRow);
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (m_ScrollBar != null)
            {
                InvalidateTime();
                ScrollTo(m_TopRow);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (StringFormat Format = new StringFormat(StringFormatFlags.NoWrap))
            using (SolidBrush TextBrush = new SolidBrush(ForeColor))
            {
                Format.LineAlignment = StringAlignment.Far;
                e.Graphics.DrawString(TimeCaption, Font, TextBrush, new RectangleF(TEXT_INDENT, 0, m_TimeWidth, HEADER_HEIGHT - TEXT_INDENT), Format);
            }
            DrawRows(e.Graphics, new Rectangle(0, HEADER_HEIGHT, ClientSize.Width - m_ScrollBar.Width, ClientSize.Height - HEADER_HEIGHT), m_TopRow, m_TimeWidth, ScreenRowHeight, true);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            int Index = RowAt(e.Y);
            if (Index != -1 && (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right))
            {
                SelectRow(Index);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right)
            {
                ShowContextMenu(RowAt(e.Y), e.Location);
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            int Index = RowAt(e.Y);
            if (e.Button == MouseButtons.Left && Index != -1 && SipMessageDoubleClick != null)
            {
                SipMessageDoubleClick(this, new SelectedMessageEventArgs(m_Rows[Index].Message.MessageId));
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ScrollTo(m_TopRow - e.Delta * SystemInformation.MouseWheelScrollLines / 120);
        }

        private void OnScrollBarValueChanged(object sender, EventArgs e)
        {
            if (!m_ScrollBarUpdate)
            {
                ScrollTo(m_ScrollBar.Value);
            }
        }

        /// <summary>
        /// Offers copying the flow and printing it, and for a message its stream and the
        /// difference viewer. Lists of other servers' messages get an entry that shows or hides
        /// them in the flow.
        /// </summary>
        private void ShowContextMenu(int Index, Point Location)
        {
            ContextMenuItems Items = ContextMenuItems.None;
            m_MenuMessage = (Index != -1) ? m_Rows[Index].Message : null;
            if (m_Rows.Count != 0)
            {
                Items |= ContextMenuItems.CopyMessageFlow | ContextMenuItems.Print;
            }
            if (m_MenuMessage != null)
            {
                if (m_MenuMessage.Stream != null && ContextMenuShowStream != null)
                {
                    Items |= ContextMenuItems.ShowStream | ContextMenuItems.ShowStreamNewTab;
                }
                if (m_DifferenceViewerSupported)
                {
                    Items |= ContextMenuItems.DiffViewerSelectLeft;
                    if (m_DifferenceViewerSelected)
                    {
                        Items |= ContextMenuItems.DiffViewerCompare;
                    }
                }
            }
            m_ContextMenu = MainForm.CreateCommonContextMenu(Items);

            List<ToolStripItem> ListItems = new List<ToolStripItem>();
            AddListMenuItem(ListItems, m_RouteSvQueryMessages, Properties.Resources.ContextMenuShowRouteSvQuery, ContextMenuTags.ShowRouteSvQueryMessages, m_ShowRouteSvQueryMessages);
            AddListMenuItem(ListItems, m_RouteSvStatusMessages, Properties.Resources.ContextMenuShowRouteSvStatus, ContextMenuTags.ShowRouteSvStatusMessages, m_ShowRouteSvStatusMessages);
            AddListMenuItem(ListItems, m_RecSipRecordingMessages, Properties.Resources.ContextMenuShowRecSpRecording, ContextMenuTags.ShowRecSipRecordingMessages, m_ShowRecSipRecordingMessages);
            if (ListItems.Count != 0 && m_ContextMenu.Items.Count != 0)
            {
                m_ContextMenu.Items.Add(new ToolStripSeparator());
            }
            m_ContextMenu.Items.AddRange(ListItems.ToArray());

            if (m_ContextMenu.Items.Count != 0)
            {
                m_ContextMenu.ItemClicked += OnContextMenuItemClicked;
                m_ContextMenu.Show(this, Location);
            }
        }

        private void OnContextMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == null || !(e.ClickedItem.Tag is ContextMenuTags))
            {
                return;
            }
            ContextMenuTags Tag = (ContextMenuTags)e.ClickedItem.Tag;
            switch (Tag)
            {
                case ContextMenuTags.CopyMessageFlow:
                    Clipboard.SetText(GetMessageFlowText());
                    break;
                case ContextMenuTags.ShowStream:
                case ContextMenuTags.ShowStreamNewTab:
                    if (m_MenuMessage != null && ContextMenuShowStream != null)
                    {
                        ContextMenuShowStream(this, new ShowStreamEventArgs(m_MenuMessage.Stream, m_MenuMessage.StreamItem, Tag == ContextMenuTags.ShowStreamNewTab));
                    }
                    break;
                case ContextMenuTags.DiffViewerSelectLeft:
                case ContextMenuTags.DiffViewerCompare:
                    // The whole message is compared; its stream tells the receiver where it came from.
                    if (m_MenuMessage != null && DifferenceViewerAction != null)
                    {
                        DifferenceViewerAction(this, new DifferenceViewerEventArgs(Tag == ContextMenuTags.DiffViewerSelectLeft, m_MenuMessage.MessageText,
                            String.Join(Environment.NewLine, m_MenuMessage.Headers), m_MenuMessage.Stream));
                    }
                    break;
                case ContextMenuTags.Print:
                    if (PrintRequestHandler != null)
                    {
                        PrintRequestHandler(this, new PrintRequestEventArgs(true, false));
                    }
                    break;
                case ContextMenuTags.ShowRouteSvQueryMessages:
                    m_ShowRouteSvQueryMessages = !m_ShowRouteSvQueryMessages;
                    ProcessMessageLists();
                    break;
                case ContextMenuTags.ShowRouteSvStatusMessages:
                    m_ShowRouteSvStatusMessages = !m_ShowRouteSvStatusMessages;
                    ProcessMessageLists();
                    break;
                case ContextMenuTags.ShowRecSipRecordingMessages:
                    m_ShowRecSipRecordingMessages = !m_ShowRecSipRecordingMessages;
                    ProcessMessageLists();
                    break;
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Two lines of text: the label above the arrow, or the time above the delay.
        /// </summary>
        private int ScreenRowHeight
        {
            get { return Font.Height * 2 + 6; }
        }

        private int VisibleRowCount
        {
            get { return Math.Max(1, (ClientSize.Height - HEADER_HEIGHT) / ScreenRowHeight); }
        }

        /// <summary>
        /// The same two lines in the units of a printer's graphics.
        /// </summary>
        private int GetRowHeight(Graphics G)
        {
            return (int)Math.Ceiling(Font.GetHeight(G)) * 2 + 6;
        }

        private int RowAt(int Y)
        {
            if (Y < HEADER_HEIGHT)
            {
                return -1;
            }
            int Index = m_TopRow + (Y - HEADER_HEIGHT) / ScreenRowHeight;
            return (Index < m_Rows.Count) ? Index : -1;
        }

        private void SelectRow(int Index)
        {
            m_SelectedRow = Index;
            if (Index < m_TopRow)
            {
                ScrollTo(Index);
            }
            else if (Index >= m_TopRow + VisibleRowCount)
            {
                ScrollTo(Index - VisibleRowCount + 1);
            }
            Invalidate();
        }

        /// <summary>
        /// Scrolls no further than needed to show the last row at the bottom.
        /// </summary>
        private void ScrollTo(int TopRow)
        {
            m_TopRow = Math.Max(0, Math.Min(TopRow, m_Rows.Count - VisibleRowCount));
            m_ScrollBarUpdate = true;
            m_ScrollBar.Value = 0;
            m_ScrollBar.Maximum = Math.Max(0, m_Rows.Count - 1);
            m_ScrollBar.LargeChange = VisibleRowCount;
            m_ScrollBar.Value = m_TopRow;
            m_ScrollBar.Enabled = m_Rows.Count > VisibleRowCount;
            m_ScrollBarUpdate = false;
            Invalidate();
        }

        /// <summary>
        /// Adds the row of a message between this system and the Remote column, the arrow
        /// pointing to the receiver.
        /// </summary>
        private void AddRow(ISipMessage Message, int Remote)
        {
            m_Rows.Add(Message.Incoming ? new Row(Message, Remote, m_SystemColumn) : new Row(Message, m_SystemColumn, Remote));
        }

        /// <summary>
        /// Adds a column for the server of a message list, named after it, with its messages, if
        /// the list is to be shown and has any.
        /// </summary>
        private void AddColumnRows(ISipSession Messages, bool bShow)
        {
            if (!bShow || Messages == null || Messages.MessageCount == 0)
            {
                return;
            }
            List<ISipMessage> List = Messages.GetMessages();
            m_Columns.Add(!String.IsNullOrEmpty(Messages.NodeName) ? Messages.NodeName : (List[0].NodeName ?? ""));
            foreach (ISipMessage Message in List)
            {
                AddRow(Message, m_Columns.Count - 1);
            }
        }

        private void AddListMenuItem(List<ToolStripItem> Items, ISipSession Messages, string Text, ContextMenuTags Tag, bool bShown)
        {
            if (Messages != null && Messages.MessageCount != 0)
            {
                ToolStripMenuItem Item = new ToolStripMenuItem(Text);
                Item.Tag = Tag;
                Item.Checked = bShown;
                Items.Add(Item);
            }
        }

        private string ColumnName(int Column)
        {
            return (Column == m_SystemColumn && !String.IsNullOrEmpty(m_ProductEndpointName)) ? m_ProductEndpointName : m_Columns[Column];
        }

        /// <summary>
        /// The request line or status, after the error text for a message that failed.
        /// </summary>
        private static string GetLabel(ISipMessage Message)
        {
            return Message.Error ? "[" + Message.ErrorText + "] " + Message.MessageText : Message.MessageText;
        }

        private string GetTimeText(int Index)
        {
            if (m_StreamManager == null)
            {
                return "";
            }
            return m_StreamManager.GetTime(m_Rows[Index].Message.Timestamp, Index != 0 ? m_Rows[Index - 1].Message.Timestamp : 0);
        }

        /// <summary>
        /// The time since the previous message when it exceeds ShowDelay seconds, else null.
        /// Example: 65.5 seconds give "+1:05.500", or "+65.500 s" in seconds only.
        /// </summary>
        private string GetDelayText(int Index)
        {
            if (m_ShowDelay <= 0 || Index == 0 || m_StreamManager == null)
            {
                return null;
            }
            TimeSpan Delay = m_StreamManager.GetTime(m_Rows[Index].Message.Timestamp) - m_StreamManager.GetTime(m_Rows[Index - 1].Message.Timestamp);
            if (Delay.TotalSeconds <= m_ShowDelay)
            {
                return null;
            }
            if (m_ShowDelayInSecondsOnly)
            {
                return String.Format("+{0:0.000} s", Delay.TotalSeconds);
            }
            return String.Format("+{0}:{1:00}.{2:000}", (int)Delay.TotalMinutes, Delay.Seconds, Delay.Milliseconds);
        }

        private string TimeCaption
        {
            get
            {
                switch (m_TimeType)
                {
                    case TimeTypeOption.DateTime:
                    case TimeTypeOption.DateTimeUs:
                        return Properties.Resources.ColumnHeaderDateTime;
                    case TimeTypeOption.TimeStamp:
                        return Properties.Resources.ColumnHeaderTimestamp;
                    case TimeTypeOption.DiffBegin:
                        return Properties.Resources.ColumnHeaderDifferenceStart;
                    case TimeTypeOption.DiffPrevious:
                        return Properties.Resources.ColumnHeaderDifferencePrevious;
                    case TimeTypeOption.DiffRefPoint:
                        return Properties.Resources.ColumneHeaderDifferenceRefPoint;
                    default:
                        return Properties.Resources.ColumnHeaderTime;
                }
            }
        }

        /// <summary>
        /// Width of the time column: the widest of its caption, the times and the delays.
        /// </summary>
        private int MeasureTimeWidth(Graphics G)
        {
            float Width = G.MeasureString(TimeCaption, Font).Width;
            for (int Index = 0; Index < m_Rows.Count; Index++)
            {
                Width = Math.Max(Width, G.MeasureString(GetTimeText(Index), Font).Width);
                string Delay = GetDelayText(Index);
                if (Delay != null)
                {
                    Width = Math.Max(Width, G.MeasureString(Delay, Font).Width);
                }
            }
            return (int)Math.Ceiling(Width) + 2 * TEXT_INDENT;
        }

        private int ColumnCenter(int Column, int Left, int Width)
        {
            return Left + Width * (2 * Column + 1) / (2 * m_Columns.Count);
        }

        /// <summary>
        /// Replaces the header controls: per column the node name, and below it the addresses of
        /// the messages. This system's column shows the addresses towards its left and its right
        /// side apart.
        /// </summary>
        private void CreateHeader()
        {
            foreach (EndpointNodeText NodeText in m_NodeTexts)
            {
                Controls.Remove(NodeText);
                NodeText.Dispose();
            }
            foreach (EndpointInformation Endpoint in m_Endpoints)
            {
                Controls.Remove(Endpoint);
                Endpoint.Dispose();
            }
            m_NodeTexts.Clear();
            m_Endpoints.Clear();

            for (int Column = 0; Column < m_Columns.Count; Column++)
            {
                EndpointNodeText NodeText = new EndpointNodeText();
                NodeText.NodeName = ColumnName(Column);
                m_NodeTexts.Add(NodeText);
                m_Endpoints.Add(new EndpointInformation());
            }
            foreach (Row Row in m_Rows)
            {
                ISipMessage Message = Row.Message;
                int Remote = (Row.From == m_SystemColumn) ? Row.To : Row.From;
                if (!Message.InternalMessage && !String.IsNullOrEmpty(Message.Address))
                {
                    m_Endpoints[Remote].Add(Message.Address, Message.Port, Message.Transport, Remote < m_SystemColumn);
                }
                if (!Message.InternalMessage && !String.IsNullOrEmpty(Message.LocalAddress))
                {
                    m_Endpoints[m_SystemColumn].Add(Message.LocalAddress, Message.LocalPort, Message.Transport, Remote < m_SystemColumn);
                }
            }
            for (int Column = 0; Column < m_Endpoints.Count; Column++)
            {
                // Setting the mode also fills the labels from the endpoints added above.
                m_Endpoints[Column].DualAddressMode = (Column == m_SystemColumn && Column > 0 && Column < m_Columns.Count - 1);
            }
            Controls.AddRange(m_NodeTexts.ToArray());
            Controls.AddRange(m_Endpoints.ToArray());
            LayoutHeader();
        }

        private void LayoutHeader()
        {
            int Width = ClientSize.Width - m_ScrollBar.Width - m_TimeWidth;
            for (int Column = 0; Column < m_NodeTexts.Count; Column++)
            {
                int X = m_TimeWidth + Width * Column / m_NodeTexts.Count;
                int ColumnWidth = m_TimeWidth + Width * (Column + 1) / m_NodeTexts.Count - X;
                m_NodeTexts[Column].SetBounds(X, 0, ColumnWidth, NODE_TEXT_HEIGHT);
                m_Endpoints[Column].SetBounds(X, NODE_TEXT_HEIGHT, ColumnWidth, ENDPOINT_HEIGHT);
            }
        }

        /// <summary>
        /// Draws rows from FirstRow down the area and returns the first row not drawn. On screen a
        /// partly visible last row is drawn too and the selection is shown; on paper only whole
        /// rows, but at least one per page.
        /// </summary>
        private int DrawRows(Graphics G, Rectangle Area, int FirstRow, int TimeWidth, int RowHeight, bool bScreen)
        {
            int Left = Area.X + TimeWidth;
            int Width = Area.Width - TimeWidth;
            float TextHeight = (RowHeight - 6) / 2;
            int Index = FirstRow;
            int Y = Area.Y;

            using (StringFormat LabelFormat = new StringFormat(StringFormatFlags.NoWrap))
            using (Pen LifelinePen = new Pen(Color.Gray))
            using (Pen MarkerPen = new Pen(Color.Red))
            {
                LabelFormat.Trimming = StringTrimming.EllipsisCharacter;
                MarkerPen.DashStyle = DashStyle.Dash;

                while (Index < m_Rows.Count && (bScreen ? Y < Area.Bottom : (Y + RowHeight <= Area.Bottom || Index == FirstRow)))
                {
                    ISipMessage Message = m_Rows[Index].Message;
                    int From = ColumnCenter(m_Rows[Index].From, Left, Width);
                    int To = ColumnCenter(m_Rows[Index].To, Left, Width);
                    bool bSelected = bScreen && Index == m_SelectedRow;
                    Color Fore = bSelected ? SystemColors.HighlightText : (Message.Error ? Color.Red : (Message.OutOfTime ? Color.Gray : (bScreen ? ForeColor : Color.Black)));

                    if (bSelected)
                    {
                        G.FillRectangle(SystemBrushes.Highlight, Area.X, Y, Area.Width, RowHeight);
                    }
                    else
                    {
                        using (SolidBrush BackBrush = new SolidBrush(Colors.BackColorSipDetails(Message.MemberId)))
                        {
                            G.FillRectangle(BackBrush, Math.Min(From, To), Y + 1, Math.Abs(To - From), RowHeight - 2);
                        }
                    }
                    for (int Column = 0; Column < m_Columns.Count; Column++)
                    {
                        int X = ColumnCenter(Column, Left, Width);
                        G.DrawLine(LifelinePen, X, Y, X, Y + RowHeight);
                    }

                    string Delay = GetDelayText(Index);
                    if (Delay != null)
                    {
                        G.DrawLine(MarkerPen, Area.X, Y, Area.Right, Y);
                    }

                    using (SolidBrush TextBrush = new SolidBrush(Fore))
                    using (Pen ArrowPen = new Pen(Fore))
                    {
                        if (TimeWidth != 0)
                        {
                            G.DrawString(GetTimeText(Index), Font, TextBrush, Area.X + TEXT_INDENT, Y + 2);
                            if (Delay != null)
                            {
                                G.DrawString(Delay, Font, bSelected ? TextBrush : Brushes.Red, Area.X + TEXT_INDENT, Y + 2 + TextHeight);
                            }
                        }
                        // A label longer than its arrow starts at the arrow's left end, so that its
                        // start stays readable where the trimming isn't done (Mono).
                        string Label = GetLabel(Message);
                        LabelFormat.Alignment = G.MeasureString(Label, Font).Width > Math.Abs(To - From) ? StringAlignment.Near : StringAlignment.Center;
                        G.DrawString(Label, Font, TextBrush, new RectangleF(Math.Min(From, To), Y + 2, Math.Abs(To - From), TextHeight + 3), LabelFormat);
                        ArrowPen.CustomEndCap = new AdjustableArrowCap(ARROW_SIZE, ARROW_SIZE);
                        G.DrawLine(ArrowPen, From, Y + RowHeight - ARROW_SIZE, To, Y + RowHeight - ARROW_SIZE);
                    }

                    Index++;
                    Y += RowHeight;
                }
            }
            return Index;
        }

        #endregion
    }
}
