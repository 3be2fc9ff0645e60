/*
 * A Windows Forms user control that shows one or more trace streams as a single time-ordered list
 * of items. Detail tabs below the list show the properties in effect at the selected row, the
 * row's text, a hex dump and an ASCII rendering of its payload. The streams on screen form a
 * StreamsView. Setting Streams, following a link row and merging streams each build a new view,
 * save the old view's selection, top row and property expand state, push the new view onto a
 * browser-like history and rebuild the rows through CreateStreamItems. Both lists run in virtual
 * mode, so their RetrieveVirtualItem handlers read m_ItemDataList and m_SelectedItemData on
 * demand. Right-click menus are built from flag sets, and their clicks become clipboard text,
 * history moves, stream flags or events raised to the host.
 */
using ralroRel.Properties;
using CustomControls;
using NativeCode;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ralroRel
{
    public partial class ExpertStreamControl : UserControl
    {
        /// <summary>
        /// Event data for NewTabHandler. It carries the stream that a link row points to. It is
        /// raised by Ctrl+Enter and by the NewTab menu entry so that the host can open that stream
        /// on its own.
        /// </summary>
        public class NewTabEventArgs : EventArgs
        {
            private Streams.IStream m_Stream;

            public NewTabEventArgs(Streams.IStream Stream)
            {
                m_Stream = Stream;
            }

            public Streams.IStream Stream
            {
                get { return m_Stream; }
            }
        }

        /// <summary>
        /// Signature that NewTabHandler subscribers must match.
        /// </summary>
        public delegate void NewTabEvent(object sender, NewTabEventArgs e);

        /// <summary>
        /// True when more than one stream is merged into the list. OnResize reads it to give the
        /// Stream columns of the item and property lists a width of 100, or to collapse them to 0.
        /// </summary>
        private bool m_MultiStreamMode;
        
        /// <summary>
        /// Supplies time formatting through GetTime and holds the reference timestamp. It must be
        /// set before any row is drawn, because the row builder calls GetTime on it for every row
        /// it produces.
        /// </summary>
        private Streams m_StreamManager;

        /// <summary>
        /// The view currently on screen. Every rebuild reads its streams. The selection, top row
        /// and property expand state saved in it let a history move return the user to the same
        /// place.
        /// </summary>
        private StreamsView m_Streams;

        /// <summary>
        /// Browser-style history of views, oldest first. It is created by the first AddToHistory,
        /// cut after the current entry whenever a new view is pushed, and emptied by Clear(true).
        /// </summary>
        private List<StreamsView> m_HistoryList;

        /// <summary>
        /// Merged rows of the current view in display order. A row index in ItemListView is the
        /// same index here, and the virtual-mode callbacks index into it directly, so
        /// VirtualListSize has to follow its Count.
        /// </summary>
        private List<ItemData> m_ItemDataList;
        /// <summary>
        /// Row whose payload fills the hex and ASCII panes. The hex list's virtual callback reads
        /// its buffer. The selection handler compares against its item and skips the refill when
        /// the same item is selected again.
        /// </summary>
        private ItemData m_SelectedItemData;

        /// <summary>
        /// Fixed pixel widths that OnResize applies. The time column has several of them, one per
        /// time format picked in UpdateTimeFormat.
        /// </summary>
        private const int m_ItemListImageColumnWidth = 20;
        private const int m_ItemListTimeColumnWidth = 80;
        private const int m_ItemListTimeUsColumnWidth = 90;
        private const int m_ItemListDateTimeColumnWidth = 130;
        private const int m_ItemListDateTimeUsColumnWidth = 150;
        private const int m_ItemListStreamColumnWidth = 100;
        private const int m_PropertyListImageColumnWidth = 20;
        private const int m_PropertyListNameColumnWidth = 100;
        private const int m_PropertyListAddressColumnWidth = 100;
        private const int m_PropertyListStreamColumnWidth = 100;
        private const int m_DataListOffsetColumnWidth = 100;
        private const int m_DataListDataAsciiColumnWidth = 200;

        /// <summary>
        /// Width of the time column for the active time format. UpdateTimeFormat sets it and
        /// OnResize applies it.
        /// </summary>
        private int m_ItemListTimeColumnActiveWidth = m_ItemListTimeColumnWidth;
        /// <summary>
        /// When set, new live content scrolls the list to its last row and shows the properties as
        /// of that row. The AutoScroll menu entry toggles it.
        /// </summary>
        private bool m_AutoScroll = true;
        /// <summary>
        /// Chooses how link rows are named: either the plain linked-stream name, or the bold
        /// display name followed by the group context and the plain name in parentheses.
        /// </summary>
        private bool m_ExtendedStreamDisplayName = true;

        /// <summary>
        /// Enables the AutoScroll and terminate-instance menu entries. Clear(true) turns it off.
        /// </summary>
        private bool m_LiveTrace;
        /// <summary>
        /// One-shot flag read by the selection handler. When it is set, the selection came from
        /// code, so the property list's expand state is not copied into the view before the list is
        /// refilled. The handler clears the flag every time it runs its refill.
        /// </summary>
        private bool m_PropertyItemAutoSelected;

        /// <summary>
        /// Number of bytes per hex row, either 32 or 16 as picked in the hex menu. The hex row
        /// count and each row's offset are derived from it.
        /// </summary>
        private int m_HexDataBytesPerLine = 32;

        /// <summary>
        /// The last menu built by any right-click handler. It is kept so the pcap action can close
        /// it before raising its event.
        /// </summary>
        private ContextMenuStrip m_ContextMenu;
        /// <summary>
        /// Identifier read at right-click time from the terminate sink of a live stream. It is
        /// consumed and reset to null when the terminate entry is clicked.
        /// </summary>
        private string m_SelectedControlTerminatIdentifier;

        /// <summary>
        /// Rendering mode of the ASCII pane. True tries TryGetDottedNotation first and falls back
        /// to escaped text. False goes straight to escaped text.
        /// </summary>
        private bool m_AsciiTryShowStore = true;
        /// <summary>
        /// Token and line under the mouse at the ASCII pane's last right-click. They are saved so
        /// the later menu click can copy them.
        /// </summary>
        private string m_TokenUnderMouseInDataAsciiTextBox;
        private int m_LineUnderMouseInDataAsciiTextBox;

        /// <summary>
        /// One search box shared by the item list, the property list and the ASCII pane. It is
        /// moved between their Controls collections, and a WinForms control has one parent, so at
        /// most one host holds it at a time.
        /// </summary>
        private SearchFilterControl m_SearchControl;
        /// <summary>
        /// Last search text. Shift+F3, Shift+F4 and the Find next and Find previous menu entries
        /// reuse it.
        /// </summary>
        private string m_SearchFilterText = "";
        /// <summary>
        /// Height of the list header in pixels, measured once in the constructor. The search box is
        /// placed at this offset so it sits just below a list header.
        /// </summary>
        private int ListViewHeaderHeigth;

        /// <summary>
        /// Set by the host through SetDifferenceViewer. They decide whether the ASCII menu offers
        /// selecting a left side and, once one is selected, comparing.
        /// </summary>
        private bool m_DifferenceViewerSupported;
        private bool m_DifferenceViewerSelected;

        /// <summary>
        /// PEM text found at the last right-click in the property list or the ASCII pane. It is
        /// used when the certificate entry is clicked.
        /// </summary>
        private string m_SelectedPem;

        /// <summary>
        /// Room in pixels kept for a vertical scroll bar when columns and the search box are
        /// placed.
        /// </summary>
        private const int SCROLLBAR_WIDTH = 18;
        /// <summary>
        /// Win32 style bit and GetWindowLong index, both used by IsHScrollbarVisible.
        /// </summary>
        private const int WS_VSCROLL = 0x200000;
        private const int GWL_STYLE = -16;

        /// <summary>
        /// Private backing events, exposed through the public add and remove event properties
        /// further down.
        /// </summary>
        private event StreamListChangedEventHandler m_ListChangedHandler;
        private event NewTabEvent m_NewTabHandler;
        private event DifferenceViewerEventHandler m_DifferenceViewerAction;
        private event PcapConverterEventHandler m_PcapConverterResultHandler;
        private event ControlTerminateEventHandler m_ControlTerminateHandler;

        /// <summary>
        /// Win32 GetWindowLong from user32, used here to read a window's style word.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        static extern int GetWindowLong(IntPtr hWnd, int Index);

        /// <summary>
        /// Hooks the load and resize handlers, creates the shared search box and measures the list
        /// header height.
        /// </summary>
        public ExpertStreamControl()
        {
            InitializeComponent();
            Load += new EventHandler(OnLoad);
            Resize += new EventHandler(OnResize);

            m_SearchControl = new SearchFilterControl();
            m_SearchControl.SearchEventHandler += new SearchFilterEventHandler(OnSearchFilterEvent);
            
            // Adding a dummy row and reading its top edge gives the header height in pixels. The
            // row is removed at once so the property list starts empty.
            PropertyListView.Items.Add("");
            ListViewHeaderHeigth = PropertyListView.Items[0].Bounds.Top;
            PropertyListView.Items.Clear();
        }

        /// <summary>
        /// Setting a different value re-runs the layout so the Stream columns appear or collapse to
        /// zero width. Setting the same value does nothing.
        /// </summary>
        public bool MultiStream
        {
            get { return m_MultiStreamMode; }
            set
            {
                if (m_MultiStreamMode != value)
                {
                    m_MultiStreamMode = value;
                    OnResize(this, EventArgs.Empty);
                }
            }
        }

        public Streams StreamManager
        {
            get { return m_StreamManager; }
            set { m_StreamManager = value; }
        }

        /// <summary>
        /// Redraws the item list so the visible link rows are rebuilt with the new naming style.
        /// </summary>
        public bool ExtendedStreamDisplayName
        {
            get { return m_ExtendedStreamDisplayName; }
            set
            { 
                m_ExtendedStreamDisplayName = value;
                ItemListView.Invalidate();
            }
        }

        /// <summary>
        /// Passes the saved search history straight through to the search box.
        /// </summary>
        public string[] SearchFilterHistory
        {
            get { return m_SearchControl.Filters; }
            set { m_SearchControl.Filters = value; }
        }

        public string SearchFilterText
        {
            get { return m_SearchFilterText; }
            set { m_SearchFilterText = value; }
        }

        /// <summary>
        /// Returns the streams of the current view in view order. Before any view exists it returns
        /// an empty list.
        /// </summary>
        public List<Streams.IStream> Streams
        {
            get
            {
                List<Streams.IStream> Streams = new List<Streams.IStream>();
                if (m_Streams != null)
                {
                    foreach (StreamInfo StreamInfo in m_Streams.Streams)
                    {
                        Streams.Add(StreamInfo.Stream);
                    }
                }
                return Streams;
            }

            // Builds a new view in two passes. First it keeps the StreamInfo, and so the color, of
            // each current stream that is still wanted, in the current view's order. Then it
            // appends each wanted stream not yet shown, with a new color. Example: the view holds
            // A (color 1) and B (color 2), and the value is {B, C}; the new view is B (color 2)
            // followed by C with a new color.
            set
            {
                StreamsView Items = new StreamsView();
                if (m_Streams != null)
                {
                    foreach (StreamInfo StreamInfo in m_Streams.Streams)
                    {
                        if (value.Contains(StreamInfo.Stream))
                        {
                            Items.Streams.Add(StreamInfo);
                        }
                    }
                }
                foreach (Streams.IStream Stream in value)
                {
                    if (m_Streams == null || !ContainsStream(m_Streams.Streams, Stream))
                    {
                        /* The colors are calculated in the order of the added streams, although the order may have changed */
                        Items.Streams.Add(new StreamInfo(Stream, GetStreamBackColor(Items.Streams)));
                    }
                }

                // The old view's position is saved before the swap, so moving back through history
                // restores its selection and scroll.
                StoreSelectedResultItems();
                AddToHistory(m_Streams, Items);
                m_Streams = Items;

                // An empty stream list clears the panes instead of rebuilding, because
                // CreateStreamItems reads Streams[0] without checking.
                if (m_Streams.Streams.Count != 0)
                {
                    CreateStreamItems(false);
                }
                else
                {
                    Clear(false);
                }
            }
        }

        /// <summary>
        /// Selects the row whose item is this exact instance (reference comparison), scrolls it
        /// into view and shows the properties as of that row. An item that is not in the list
        /// leaves the selection unchanged.
        /// </summary>
        public Streams.IStreamItem StreamItem
        {
            set
            {
                if (m_ItemDataList != null)
                {
                    int Index = 0;
                    foreach (ItemData ItemData in m_ItemDataList)
                    {
                        if (ItemData.Item == value)
                        {
                            ItemListView.SelectedIndices.Clear();
                            ItemListView.SelectedIndices.Add(Index);
                            if (!ItemListView.Items[Index].Bounds.IntersectsWith(ItemListView.ClientRectangle))
                            {
                                ItemListView.TopItem = ItemListView.Items[Index];
                            }
                            FillPropertyListView(Index);   /* Although not visible in the beginning */
                            return;
                        }
                        Index++;
                    }
                }
            }
        }

        /// <summary>
        /// The getter returns the first selected row, or -1 when nothing is selected. The setter
        /// ignores any index out of range, including -1, instead of clearing the selection.
        /// </summary>
        public int SelectedStreamIndex
        {
            get
            {
                if (ItemListView.SelectedIndices.Count == 0)
                {
                    return -1;
                }
                return ItemListView.SelectedIndices[0];
            }

            set
            {
                if (value >= 0 && value < ItemListView.Items.Count)
                {
                    ItemListView.SelectedIndices.Clear();
                    ItemListView.SelectedIndices.Add(value);
                }
            }
        }

        /// <summary>
        /// Tab indices outside the existing pages are ignored.
        /// </summary>
        public int SelectedDetailsTabIndex
        {
            get { return ItemDetailsTab.SelectedIndex; }
            set
            {
                if (value >= 0 && value < ItemDetailsTab.TabPages.Count)
                {
                    ItemDetailsTab.SelectedIndex = value;
                }
            }
        }

        public event StreamListChangedEventHandler ListChangedHandler
        {
            add { m_ListChangedHandler += value; }
            remove { m_ListChangedHandler -= value; }
        }

        public event NewTabEvent NewTabHandler
        {
            add { m_NewTabHandler += value; }
            remove { m_NewTabHandler -= value; }
        }

        public ImageList StreamImageList
        {
            get { return ItemListView.SmallImageList; }
            set { ItemListView.SmallImageList = value; }
        }

        [Category("Action")]
        [Description("Occurs when a difference viewer context menu item is selected")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event DifferenceViewerEventHandler DifferenceViewerAction
        {
            add { m_DifferenceViewerAction += value; }
            remove { m_DifferenceViewerAction -= value; }
        }

        [Category("Action")]
        [Description("Occurs when a pcap converter context menu item is selected")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event PcapConverterEventHandler PcapConverterResultHandler
        {
            add { m_PcapConverterResultHandler += value; }
            remove { m_PcapConverterResultHandler -= value; }
        }

        [Category("Action")]
        [Description("Occurs when a control terminate context menu item is selected")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event ControlTerminateEventHandler ControlTerminateHandler
        {
            add { m_ControlTerminateHandler += value; }
            remove { m_ControlTerminateHandler -= value; }
        }


        /// <summary>
        /// Only stores the two flags. They are read the next time the ASCII pane's menu is built.
        /// </summary>
        public void SetDifferenceViewer(bool Supported, bool Selected)
        {
            m_DifferenceViewerSupported = Supported;
            m_DifferenceViewerSelected = Selected;
        }

        /// <summary>
        /// Compares the current view with the oldest history entry by reference. The result is
        /// false only with no history, no view, an empty history, or when the current view is the
        /// oldest entry.
        /// </summary>
        public bool PreviousStream
        {
            get
            {
                if (m_HistoryList == null || m_Streams == null)
                {
                    return false;
                }
                if (m_HistoryList.Count == 0)
                {
                    return false;
                }
                if (m_HistoryList[0] == m_Streams)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Mirror of PreviousStream, checked against the newest history entry.
        /// </summary>
        public bool NextStream
        {
            get
            {
                if (m_HistoryList == null || m_Streams == null)
                {
                    return false;
                }
                if (m_HistoryList.Count == 0)
                {
                    return false;
                }
                if (m_HistoryList[m_HistoryList.Count - 1] == m_Streams)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Finds the current view in history by reference and steps one entry back or forward. The
        /// position of the view being left is saved first. Example: history [V0, V1, V2] with V1
        /// current, moving back shows V0. Nothing happens at either end, or when the current view
        /// is not in history. Unlike AddToHistory, this does not cut the history.
        /// </summary>
        public void Navigate(bool bForward)
        {
            int Index = 0;
            int Current = -1;

            foreach (StreamsView StreamsView in m_HistoryList)
            {
                if (StreamsView == m_Streams)
                {
                    Current = Index;
                    break;
                }
                Index++;
            }
            if (Current == -1)
            {
                return;
            }

            if (bForward)
            {
                if (Current + 1 < m_HistoryList.Count)
                {
                    StoreSelectedResultItems();
                    m_Streams = m_HistoryList[Current + 1];
                    CreateStreamItems(false);
                }
            }
            else
            {
                if (Current > 0)
                {
                    StoreSelectedResultItems();
                    m_Streams = m_HistoryList[Current - 1];
                    CreateStreamItems(false);
                }
            }
        }

        /// <summary>
        /// Handles the control's shortcuts and returns true for a key it consumed. Ctrl+Shift+F
        /// opens the search box on the focused host. Escape closes the box on a focused host that
        /// holds it. Shift+F3 and Shift+F4 repeat the last item-list search forward and backward.
        /// </summary>
        public bool ProcessKey(Keys KeyData)
        {
            if (KeyData == (Keys.Shift | Keys.Control | Keys.F))
            {
                // The item list is the default host. A focused ASCII pane takes precedence and
                // puts the box at top 0, because the pane has no header.
                Control Host = ItemListView;
                int Top = ListViewHeaderHeigth;
                if (DataAsciiTextBox.Focused)
                {
                    Host = DataAsciiTextBox;
                    Top = 0;
                }
                else if (PropertyListView.Focused)
                {
                    Host = PropertyListView;
                }
                // When the box is already on this host, nothing is reopened, but the key still
                // counts as handled.
                if (!Host.Controls.Contains(m_SearchControl))
                {
                    OnSearchFilterEvent(m_SearchControl, new SearchFilterEventArgs());
                    m_SearchControl.Restart();
                    // Right-aligns the box inside the host, leaving a scroll-bar width plus 2
                    // pixels. Example: a host 629 wide and a box 200 wide give x = 629 - 200 - 18
                    // - 2 = 409.
                    m_SearchControl.Location = new Point(Host.Width - m_SearchControl.Width - SCROLLBAR_WIDTH - 2, Top);
                    Host.Controls.Add(m_SearchControl);
                    m_SearchControl.Focus();
                }
                return true;
            }
            // Escape is consumed only when a focused control holds the search box. Otherwise it
            // falls through and the method returns false.
            if (KeyData == Keys.Escape)
            {
                if (ItemListView.Controls.Contains(m_SearchControl) && ItemListView.Focused)
                {
                    ItemListView.Controls.Remove(m_SearchControl);
                    return true;
                }
                if (PropertyListView.Controls.Contains(m_SearchControl) && PropertyListView.Focused)
                {
                    PropertyListView.Controls.Remove(m_SearchControl);
                    return true;
                }
                if (DataAsciiTextBox.Controls.Contains(m_SearchControl) && DataAsciiTextBox.Focused)
                {
                    DataAsciiTextBox.Controls.Remove(m_SearchControl);
                    return true;
                }
            }
            // Shift+F3 and Shift+F4 return true even when there is no search text or the item list
            // is not involved, so these keys do not reach other handlers.
            if (KeyData == (Keys.Shift | Keys.F3))
            {
                if (m_SearchFilterText != null && !m_SearchFilterText.Equals(""))
                {
                    if (ItemListView.Focused || ItemListView.Controls.Contains(m_SearchControl))
                    {
                        ProcessNextFilterMatch(m_SearchFilterText, ralroRel.Streams.FilterMode.AllItems, true, false);
                    }
                }
                return true;
            }
            if (KeyData == (Keys.Shift | Keys.F4))
            {
                if (m_SearchFilterText != null && !m_SearchFilterText.Equals(""))
                {
                    if (ItemListView.Focused || ItemListView.Controls.Contains(m_SearchControl))
                    {
                        ProcessNextFilterMatch(m_SearchFilterText, ralroRel.Streams.FilterMode.AllItems, false, false);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Scans from one row past the current selection, in the chosen direction, for the first
        /// row that matches the filter words under the given mode. It returns false on a hit and
        /// true when the scan runs off the end, so callers negate it to get "has match". With
        /// CheckOnly set, the row selection and highlighting are left alone, which lets the context
        /// menu test whether Find next or Find previous would succeed.
        /// </summary>
        public bool ProcessNextFilterMatch(string FilterText, Streams.FilterMode Mode, bool bForward, bool CheckOnly)
        {
            // Words are split on spaces with empty entries dropped, so "foo  bar" yields two
            // words.
            string[] FilterWords = FilterText.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            int Increment = bForward ? 1 : -1;
            // Start position: with row 5 selected, forward starts at 6 and backward at 4. With
            // nothing selected, forward starts at 0 and backward at the last row.
            int Index = ItemListView.SelectedIndices.Count > 0 ? ItemListView.SelectedIndices[0] + Increment : bForward ? 0 : ItemListView.Items.Count - 1;
            int SelectedIndex = -1;
            bool SelectDataTabItem = false;
            bool SelectTextTabItem = false;
            bool SelectPropertyTabItem = false;
            while ((bForward && Index < ItemListView.Items.Count) || (!bForward && Index >= 0))
            {
                ItemData ItemData = m_ItemDataList[Index];
                // Plain and extended property sets match on name or value, and their hits go to
                // the Properties tab (page 0). Buffer sets match on name, or failing that on their
                // buffer decoded as UTF-8, and their hits go to the Data(Ascii) tab (page 3).
                if ((ItemData.Item.IsPropertySet || ItemData.Item.IsPropertySetExtended || ItemData.Item.IsPropertySetBuffer) && (Mode == ralroRel.Streams.FilterMode.Properties || Mode == ralroRel.Streams.FilterMode.AllItems))
                {
                    if (!ItemData.Item.IsPropertySetBuffer)
                    {
                        if (StringHelper.IsInStringArray(ItemData.Item.PropertyName, FilterWords) || StringHelper.IsInStringArray(ItemData.Item.PropertyValue, FilterWords))
                        {
                            SelectedIndex = Index;
                            ItemDetailsTab.SelectedTab = ItemDetailsTab.TabPages[0];
                            SelectPropertyTabItem = true;
                        }
                    }
                    else
                    {
                        if (StringHelper.IsInStringArray(ItemData.Item.PropertyName, FilterWords))
                        {
                            SelectedIndex = Index;
                            ItemDetailsTab.SelectedTab = ItemDetailsTab.TabPages[3];
                            SelectPropertyTabItem = true;
                        }
                        else
                        {
                            // Decoding failures are swallowed, including a missing buffer, which
                            // makes Encoding.GetString throw. The row then counts as no match and
                            // the scan goes on.
                            try
                            {
                                if (StringHelper.IsInStringArray(Encoding.UTF8.GetString(ItemData.Item.Buffer), FilterWords))
                                {
                                    SelectedIndex = Index;
                                    ItemDetailsTab.SelectedTab = ItemDetailsTab.TabPages[3];
                                    SelectDataTabItem = true;
                                }
                            }
                            catch (Exception) { }
                        }
                    }
                }
                else if (ItemData.Item.IsMessage)
                {
                    // Message rows can match on their text, which points to the Text tab (page 1),
                    // and also on their buffer. A buffer hit after a text hit replaces the tab
                    // choice with page 3.
                    if (Mode == ralroRel.Streams.FilterMode.Messages || Mode == ralroRel.Streams.FilterMode.AllItems)
                    {
                        if (StringHelper.IsInStringArray(ItemData.Item.Message, FilterWords))
                        {
                            SelectedIndex = Index;
                            ItemDetailsTab.SelectedTab = ItemDetailsTab.TabPages[1];
                            SelectTextTabItem = true;
                        }
                    }
                    // Messages without a buffer are matched on their text alone.
                    if (ItemData.Item.Buffer != null)
                    {
                        if (Mode == ralroRel.Streams.FilterMode.Buffer || Mode == ralroRel.Streams.FilterMode.AllItems)
                        {
                            try
                            {
                                if (StringHelper.IsInStringArray(Encoding.UTF8.GetString(ItemData.Item.Buffer), FilterWords))
                                {
                                    SelectedIndex = Index;
                                    ItemDetailsTab.SelectedTab = ItemDetailsTab.TabPages[3];
                                    SelectDataTabItem = true;
                                }
                            }
                            catch (Exception) { }
                        }
                    }
                }
                // On a hit the row is selected, scrolled into view if it is off screen, and the
                // words are marked in the pane that produced the hit.
                if (SelectedIndex != -1)
                {
                    if (!CheckOnly)
                    {
                        ItemListView.SelectedIndices.Clear();
                        ItemListView.SelectedIndices.Add(SelectedIndex);
                        if (!ItemListView.Items[SelectedIndex].Bounds.IntersectsWith(ItemListView.ClientRectangle))
                        {
                            ItemListView.TopItem = ItemListView.Items[SelectedIndex];
                        }
                        if (SelectPropertyTabItem)
                        {
                            // For property hits, the property list is given the property name and
                            // the words to mark.
                            PropertyListView.SetFilter(ItemData.Item.PropertyName, FilterWords);
                        }
                        if (SelectDataTabItem)
                        {
                            StringHelper.HighlightInRichTextBox(DataAsciiTextBox, FilterWords, Color.LightBlue);
                        }
                        if (SelectTextTabItem)
                        {
                            StringHelper.HighlightInRichTextBox(TextTextBox, FilterWords, Color.LightBlue);
                        }
                    }
                    return false;
                }
                Index = Index + Increment;
            }
            return true;
        }

        /// <summary>
        /// Sets the time column's caption and width for the chosen format. Date formats and
        /// microsecond formats get wider columns: 130 and 150 for the date formats, 90 for TimeUs,
        /// and 80 for the rest. The layout re-runs only when the width changes, as from Time to
        /// DateTimeUs (80 to 150), not from Time to TimeStamp (80 to 80). An unknown value keeps
        /// both caption and width.
        /// </summary>
        public void UpdateTimeFormat(TimeTypeOption Type)
        {
            int OldWidth = m_ItemListTimeColumnActiveWidth;
            switch (Type)
            {
                case TimeTypeOption.Time:
                    ItemListHeaderTime.Text = Resources.ColumnHeaderTime;
                    m_ItemListTimeColumnActiveWidth = m_ItemListTimeColumnWidth;
                    break;
                case TimeTypeOption.DateTime:
                    ItemListHeaderTime.Text = Resources.ColumnHeaderDateTime;
                    m_ItemListTimeColumnActiveWidth = m_ItemListDateTimeColumnWidth;
                    break;
                case TimeTypeOption.TimeUs:
                    ItemListHeaderTime.Text = Resources.ColumnHeaderTime;
                    m_ItemListTimeColumnActiveWidth = m_ItemListTimeUsColumnWidth;
                    break;
                case TimeTypeOption.DateTimeUs:
                    ItemListHeaderTime.Text = Resources.ColumnHeaderDateTime;
                    m_ItemListTimeColumnActiveWidth = m_ItemListDateTimeUsColumnWidth;
                    break;
                case TimeTypeOption.TimeStamp:
                    ItemListHeaderTime.Text = Resources.ColumnHeaderTimestamp;
                    m_ItemListTimeColumnActiveWidth = m_ItemListTimeColumnWidth;
                    break;
                case TimeTypeOption.DiffBegin:
                    ItemListHeaderTime.Text = Resources.ColumnHeaderDifferenceStart;
                    m_ItemListTimeColumnActiveWidth = m_ItemListTimeColumnWidth;
                    break;
                case TimeTypeOption.DiffPrevious:
                    ItemListHeaderTime.Text = Resources.ColumnHeaderDifferencePrevious;
                    m_ItemListTimeColumnActiveWidth = m_ItemListTimeColumnWidth;
                    break;
                case TimeTypeOption.DiffRefPoint:
                    ItemListHeaderTime.Text = Resources.ColumneHeaderDifferenceRefPoint;
                    m_ItemListTimeColumnActiveWidth = m_ItemListTimeColumnWidth;
                    break;
                default:
                    break;
            }
            if (OldWidth != m_ItemListTimeColumnActiveWidth)
            {
                OnResize(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Forces a redraw, so visible rows are requested again and their time column is rebuilt
        /// with the current format.
        /// </summary>
        public void InvalidateTimeFormat()
        {
            ItemListView.Invalidate();
        }

        /// <summary>
        /// Forces a redraw, so flag icons taken from the linked streams are read again.
        /// </summary>
        public void InvalidateStreamFlags()
        {
            ItemListView.Invalidate();
        }

        public bool LiveTrace
        {
            get { return m_LiveTrace; }
            set { m_LiveTrace = value; }
        }

        /// <summary>
        /// Called with the IDs of streams that received new items. A stream counts only if it is in
        /// the current view, has items and was not already recorded as ended. Its Ended flag is
        /// latched once the stream reports its end, so later calls for that stream are ignored. If
        /// any stream counted, the rows are rebuilt and the hex and ASCII panes keep their content.
        /// </summary>
        public void StreamContentChanged(List<uint> IDs)
        {
            if (m_Streams != null && m_Streams.Streams != null && m_Streams.Streams.Count != 0)
            {
                bool NewContentAdded = false;
                foreach (StreamInfo StreamInfo in m_Streams.Streams)
                {
                    if (IDs.Contains((uint)StreamInfo.Stream.ID) && StreamInfo.Stream.Items.Count > 0 && !StreamInfo.Ended)
                    {
                        if (StreamInfo.Stream.Ended)
                        {
                            StreamInfo.Ended = true;
                        }
                        NewContentAdded = true;
                    }
                }
                if (NewContentAdded)
                {
                    // Without auto-scroll, the rebuild restores the selection and top row just
                    // saved, so the user's place in the list holds.
                    if (!m_AutoScroll)
                    {
                        StoreSelectedResultItems();
                        CreateStreamItems(true);
                        return;
                    }
                    StoreSelectedResultItems();
                    CreateStreamItems(true);
                    // With auto-scroll, the list jumps to its last row and the properties are
                    // shown as of that row. At least one counted stream had items, so the list is
                    // not empty here. The flag keeps the next selection event from overwriting the
                    // saved expand state.
                    m_PropertyItemAutoSelected = true;
                    ItemListView.TopItem = ItemListView.Items[ItemListView.Items.Count - 1];
                    FillPropertyListView(m_ItemDataList.Count - 1);
                }
            }
        }

        /// <summary>
        /// Clear(true) also drops live mode and the whole history. Clear(false) keeps the history
        /// and first saves the current view's position. Both then empty the rows and panes, close
        /// the search box and leave a fresh empty view.
        /// </summary>
        public void Clear(bool bReset)
        {
            if (bReset)
            {
                m_LiveTrace = false;
                if (m_HistoryList != null)
                {
                    m_HistoryList.Clear();
                }
            }
            else
            {
                StoreSelectedResultItems();
            }
            Text = "";
            if (m_ItemDataList != null)
            {
                m_ItemDataList.Clear();
            }
            ItemListView.VirtualListSize = 0;
            ItemListView.Invalidate();
            DataListView.VirtualListSize = 0;
            DataListView.Invalidate();
            PropertyListView.Items.Clear();
            DataAsciiTextBox.Text = "";
            TextTextBox.Text = "";

            OnSearchFilterEvent(m_SearchControl, new SearchFilterEventArgs());
            // The new empty view is not added to history. NextStream and PreviousStream still only
            // compare against the ends of the history list, while Navigate does nothing until a
            // view from history is current again.
            m_Streams = new StreamsView();
        }

        /// <summary>
        /// Rebuilds the merged rows for the current view. The first stream's items are copied, each
        /// further stream is merged in by timestamp and then OrderId, the virtual list is sized,
        /// and the view's saved selection and top row are restored. The view must hold at least one
        /// stream. With KeepResultData set, the hex and ASCII panes are left as they are.
        /// </summary>
        private void CreateStreamItems(bool KeepResultData)
        {
            m_ItemDataList = new List<ItemData>();
            m_SelectedItemData = null;

            if (!KeepResultData)
            {
                DataListView.VirtualListSize = 0;
                DataListView.Invalidate();
                DataAsciiTextBox.Text = "";
            }
            ItemListView.BeginUpdate();
            ItemListView.VirtualListSize = 0;

            // The first stream is copied in its own order, without comparisons. Every other stream
            // is merged against the list this builds.
            foreach (Streams.IStreamItem Item in m_Streams.Streams[0].Stream.Items)
            {
                ItemData ItemData = new ItemData(m_Streams.Streams[0].Stream.Name, m_Streams.Streams[0].Stream.ID, m_Streams.Streams[0].BackColor, Item);
                m_ItemDataList.Add(ItemData);
            }
            if (m_Streams.Streams.Count > 1)
            {
                for (int Stream = 1; Stream < m_Streams.Streams.Count; Stream++)
                {
                    // The scan position carries over between items of the same stream, so each
                    // item is compared only from the last insertion point on. Example: first
                    // stream at 10 and 30, second stream at 20 and 40. 20 is inserted before 30,
                    // giving 10, 20, 30. 40 then scans from 20 past 30 and is appended.
                    int Index = 0;
                    foreach (Streams.IStreamItem Item in m_Streams.Streams[Stream].Stream.Items)
                    {
                        ItemData ItemData = new ItemData(m_Streams.Streams[Stream].Stream.Name, m_Streams.Streams[Stream].Stream.ID, m_Streams.Streams[Stream].BackColor, Item);
                        for (; Index < m_ItemDataList.Count; Index++)
                        {
                            // Equal timestamps are ordered by OrderId. An item whose key is later
                            // than or equal to the row's key moves on to the next row.
                            if (Item.Timestamp < m_ItemDataList[Index].Item.Timestamp || (Item.Timestamp == m_ItemDataList[Index].Item.Timestamp && Item.OrderId < m_ItemDataList[Index].Item.OrderId))
                            {
                                m_ItemDataList.Insert(Index, ItemData);
                                break;
                            }
                        }
                        // Running past the end of the list means the item is the latest so far, so
                        // it is appended.
                        if (Index >= m_ItemDataList.Count)
                        {
                            m_ItemDataList.Add(ItemData);
                        }
                    }
                }
                // Setting MultiStream re-lays out the columns when the mode changes.
                MultiStream = true;
            }
            else
            {
                MultiStream = false;
            }
            // The virtual size has to match the list before any selection or TopItem is set by
            // index.
            ItemListView.VirtualListSize = m_ItemDataList.Count;

            int TopIndex = -1;
            int SelectedIndex = -1;
            int ResultIndex = 0;
            // One pass finds both saved items by reference and stops once both are known. An item
            // no longer in the list leaves its index at -1.
            if (m_Streams.SelectedStreamItem != null || m_Streams.StreamTopItem != null)
            {
                foreach (ItemData ItemData in m_ItemDataList)
                {
                    if (ItemData.Item == m_Streams.SelectedStreamItem)
                    {
                        SelectedIndex = ResultIndex;
                        if (TopIndex != -1) break;
                    }
                    if (ItemData.Item == m_Streams.StreamTopItem)
                    {
                        TopIndex = ResultIndex;
                        if (SelectedIndex != -1) break;
                    }
                    ResultIndex++;
                }
            }
            if (SelectedIndex != -1)
            {
                // Presetting m_SelectedItemData to the restored row makes the selection handler,
                // when it runs, see the same item. It then skips clearing and refilling the hex
                // and ASCII panes.
                if (KeepResultData)
                {
                    m_SelectedItemData = m_ItemDataList[SelectedIndex];
                }
                // Marks the selection as coming from code, so the handler does not overwrite the
                // view's saved expand state.
                m_PropertyItemAutoSelected = true;
                ItemListView.SelectedIndices.Add(SelectedIndex);
            }
            ItemListView.EndUpdate();

            if (TopIndex != -1)
            {
                ItemListView.TopItem = ItemListView.Items[TopIndex];
            }
            // With no saved selection, the property list shows the state as of the last row. An
            // empty list passes -1, so FillPropertyListView's loop does not run and no properties
            // are shown.
            if (SelectedIndex == -1)
            {
                FillPropertyListView(m_ItemDataList.Count - 1); /* Although not visible in the beginning */
            }
        }

        /// <summary>
        /// Saves three things into the current view: the selected row's item, the top row's item
        /// and the property list's expand state. A later rebuild or history move restores them.
        /// Items are stored rather than indices because CreateStreamItems rebuilds the row list
        /// from scratch.
        /// </summary>
        private void StoreSelectedResultItems()
        {
            if (m_Streams == null)
            {
                return;
            }
            // The index checks skip a selection or top row that lies beyond the current row list.
            if (ItemListView.SelectedIndices.Count > 0 && ItemListView.SelectedIndices[0] < m_ItemDataList.Count)
            {
                m_Streams.SelectedStreamItem = m_ItemDataList[ItemListView.SelectedIndices[0]].Item;
            }
            if (ItemListView.TopItem != null && ItemListView.TopItem.Index >= 0 && ItemListView.TopItem.Index < m_ItemDataList.Count)
            {
                m_Streams.StreamTopItem = m_ItemDataList[ItemListView.TopItem.Index].Item;
            }
            m_Streams.PropertyState = PropertyListView.GetExpandState();
        }

        /// <summary>
        /// Reference comparison against each StreamInfo. A null list gives false.
        /// </summary>
        private bool ContainsStream(List<StreamInfo> StreamList, Streams.IStream Stream)
        {
            if (StreamList == null)
            {
                return false;
            }
            foreach (StreamInfo StreamInfo in StreamList)
            {
                if (StreamInfo.Stream == Stream)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects the colors already used in this view and returns what BackColorStream picks for
        /// them, so each new stream's color depends on the streams added before it.
        /// </summary>
        private Color GetStreamBackColor(List<StreamInfo> StreamList)
        {
            List<Color> Colors = new List<Color>();
            foreach (StreamInfo StreamInfo in StreamList)
            {
                Colors.Add(StreamInfo.BackColor);
            }
            return Colors.BackColorStream();
        }

        /// <summary>
        /// Replays property events from row 0 through EndIndex to find the properties in effect at
        /// that row. A set adds an entry, or replaces the one with the same name and stream Id. A
        /// clear removes that entry. Example for stream A with rows x=1, y=2, x=3, clear y:
        /// EndIndex 3 gives x=3 alone, and EndIndex 1 gives x=1 and y=2. Equal names from different
        /// streams stay separate entries.
        /// </summary>
        private void FillPropertyListView(int EndIndex)
        {
            List<ItemData> PropertyItems = new List<ItemData>();
            for (int Index = 0; Index <= EndIndex; Index++)
            {
                if (m_ItemDataList[Index].Item.IsPropertySet || m_ItemDataList[Index].Item.IsPropertySetExtended || m_ItemDataList[Index].Item.IsPropertySetBuffer)
                {
                    bool Replaced = false;
                    for (int PropertyItemIndex = 0; PropertyItemIndex < PropertyItems.Count; PropertyItemIndex++)
                    {
                        if (PropertyItems[PropertyItemIndex].Item.PropertyName.Equals(m_ItemDataList[Index].Item.PropertyName) && PropertyItems[PropertyItemIndex].Id == m_ItemDataList[Index].Id)
                        {
                            Replaced = true;
                            PropertyItems[PropertyItemIndex] = m_ItemDataList[Index];
                            break;
                        }
                    }
                    if (!Replaced)
                    {
                        PropertyItems.Add(m_ItemDataList[Index]);
                    }
                }
                else if (m_ItemDataList[Index].Item.IsPropertyClear)
                {
                    // Only the first matching entry is removed, and the loop exits at once, so the
                    // list is not changed while it is still being enumerated.
                    foreach (ItemData PropertyItem in PropertyItems)
                    {
                        if (PropertyItem.Item.PropertyName.Equals(m_ItemDataList[Index].Item.PropertyName) && PropertyItem.Id == m_ItemDataList[Index].Id)
                        {
                            PropertyItems.Remove(PropertyItem);
                            break;
                        }
                    }
                }
            }
            // Turns the surviving entries into property rows. An extended set becomes a root row
            // with a summarized value and a subtree built from its dotted pairs. A buffer set
            // shows no inline value. A plain set shows its value.
            List<ListViewProperties.PropertyItemTag> PropertyItemTags = new List<ListViewProperties.PropertyItemTag>();
            foreach (ItemData ItemData in PropertyItems)
            {
                if (ItemData.Item.IsPropertySetExtended)
                {
                    string[] ValuePairs = ItemData.Item.PropertyValue.SplitString(ralroRel.Streams.PropertyExtendedSeparator);
                    int ValuePairIndex = 0;
                    PropertyItemTags.Add(new ListViewProperties.PropertyItemTag(ItemData.Item.PropertyName, ItemData.Item.PropertyName, SummarizedPropertyValue(ItemData.Item.PropertyName, ValuePairs, 0), ItemData.Name, ItemData.Id, 0, GetPropertySubTree(ValuePairs, ref ValuePairIndex, ItemData.Item.PropertyName, ItemData.Name, ItemData.Id, "", 0), ItemData));
                }
                else if (ItemData.Item.IsPropertySetBuffer)
                {
                    PropertyItemTags.Add(new ListViewProperties.PropertyItemTag("", ItemData.Item.PropertyName, "", ItemData.Name, ItemData.Id, ItemData));
                }
                else
                {
                    PropertyItemTags.Add(new ListViewProperties.PropertyItemTag("", ItemData.Item.PropertyName, ItemData.Item.PropertyValue, ItemData.Name, ItemData.Id, ItemData));
                }
            }
            // Applied together with the view's saved expand state, so nodes that were open stay
            // open.
            PropertyListView.SetPropertyItems(PropertyItemTags, m_Streams.PropertyState);
        }

        /// <summary>
        /// Right-click in the property list. Copy and Find are always offered. Expand-all is added
        /// when the selected row is a collapsed root with children. Show-certificate is added when
        /// a PEM is found at the selected row, with buffer sets also passing their bytes to the
        /// search. Hierarchical copy is added when any root row has children.
        /// </summary>
        private void OnPropertyListViewMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && PropertyListView.Items.Count != 0)
            {
                ContextMenuItems Items = ContextMenuItems.Copy;
                if (PropertyListView.SelectedIndices.Count != 0)
                {
                    ListViewItem Item = PropertyListView.Items[PropertyListView.SelectedIndices[0]];
                    ListViewProperties.PropertyItemTag PropertyItemTag = Item.Tag as ListViewProperties.PropertyItemTag;
                    if (PropertyItemTag != null)
                    {
                        if (PropertyItemTag.HasSubItems && PropertyItemTag.IsRoot && !PropertyItemTag.Expanded)
                        {
                            Items |= ContextMenuItems.ExpandAllNodes;
                        }
                        ItemData ItemData = PropertyItemTag.ItemTag as ItemData;
                        byte[] Buffer =
                            ItemData != null && ItemData.Item != null && ItemData.Item.IsPropertySetBuffer
                            ? ItemData.Item.Buffer
                            : null;

                        m_SelectedPem = StringHelper.TryGetCertificateFromListViewItem(Item, PropertyListView.Items, Buffer);
                        if (!string.IsNullOrEmpty(m_SelectedPem))
                        {
                            Items |= ContextMenuItems.ShowCertificate;
                        }
                    }
                }
                foreach (ListViewItem Item in PropertyListView.Items)
                {
                    if (Item.Tag != null)
                    {
                        ListViewProperties.PropertyItemTag PropertyItemTag = Item.Tag as ListViewProperties.PropertyItemTag;
                        if (PropertyItemTag != null && PropertyItemTag.IsRoot && PropertyItemTag.HasSubItems)
                        {
                            Items |= ContextMenuItems.CopyHierarchical;
                        }
                    }
                }
                Items |= ContextMenuItems.Find;
                m_ContextMenu = MainForm.CreateCommonContextMenu(Items);
                m_ContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(OnPropertyListViewMenuItemClicked);
                m_ContextMenu.Show(this, new Point(e.Location.X, e.Location.Y + HorizontalSplitter.SplitterDistance + ItemDataAsciiTabPage.Location.Y + DataAsciiTextBox.Location.Y));
            }
        }

        /// <summary>
        /// Copy and hierarchical copy read root rows only. A leaf is written as "name=value". An
        /// extended property is written as its name followed by its raw pairs, one per line for
        /// Copy, or as an indented tree through AddressValuePairToTree for CopyHierarchical.
        /// </summary>
        private void OnPropertyListViewMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem != null && e.ClickedItem.Tag != null && e.ClickedItem.Tag is ContextMenuTags)
            {
                if (e.ClickedItem.Tag.Equals(ContextMenuTags.Copy) || e.ClickedItem.Tag.Equals(ContextMenuTags.CopyHierarchical))
                {
                    StringBuilder CopyBuffer = new StringBuilder();
                    foreach (ListViewItem Item in PropertyListView.Items)
                    {
                        if (Item.Tag != null)
                        {
                            ListViewProperties.PropertyItemTag PropertyItemTag = Item.Tag as ListViewProperties.PropertyItemTag;
                            if (PropertyItemTag != null && PropertyItemTag.IsRoot)
                            {
                                ItemData ItemData = PropertyItemTag.ItemTag as ItemData;
                                if (ItemData != null)
                                {
                                    if (!PropertyItemTag.HasSubItems)
                                    {
                                        CopyBuffer.Append(
                                            ItemData.Item.PropertyName + "=" + ItemData.Item.PropertyValue + Environment.NewLine);
                                    }
                                    else
                                    {
                                        string[] ValuePairs = ItemData.Item.PropertyValue.SplitString(ralroRel.Streams.PropertyExtendedSeparator);
                                        CopyBuffer.Append(
                                            ItemData.Item.PropertyName + Environment.NewLine);
                                        if (e.ClickedItem.Tag.Equals(ContextMenuTags.Copy))
                                        {
                                            foreach (string ValuePair in ValuePairs)
                                            {
                                                CopyBuffer.Append(ValuePair + Environment.NewLine);
                                            }
                                        }
                                        else
                                        {
                                            // ActiveAddress and Indent start empty for each
                                            // property. AddressValuePairToTree carries them from
                                            // pair to pair to decide which levels to close and
                                            // open.
                                            List<string> AbsoluteValuePairs = new List<string>();
                                            string ActiveAddress = "";
                                            string Indent = "";
                                            foreach (string ValuePair in ValuePairs)
                                            {
                                                string Address;
                                                string Value;
                                                int Index = ValuePair.IndexOf('=');
                                                if (Index != -1)
                                                {
                                                    Address = ValuePair.Substring(0, Index);
                                                    Value = ValuePair.Substring(Index + 1);
                                                }
                                                else
                                                {
                                                    Address = ValuePair;
                                                    Value = "";
                                                }
                                                // Pairs with an empty address, such as "=x" or an
                                                // empty split entry, are dropped.
                                                if (Address.Length > 0)
                                                {
                                                    AbsoluteValuePairs.AddRange(AddressValuePairToTree(Address, Value, ref ActiveAddress, ref Indent));
                                                }
                                            }
                                            foreach (string AbsoluteValuePair in AbsoluteValuePairs)
                                            {
                                                CopyBuffer.Append(AbsoluteValuePair + Environment.NewLine);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    Clipboard.SetText(CopyBuffer.ToString());
                }
                else
                {
                    if (e.ClickedItem.Tag.Equals(ContextMenuTags.ExpandAllNodes))
                    {
                        if (PropertyListView.Items.Count != 0)
                        {
                            // Reads SelectedIndices[0]. The expand-all entry is offered only when
                            // a selected row qualified at right-click.
                            int SelectedIndex = PropertyListView.SelectedIndices[0];
                            ListViewProperties.PropertyItemTag PropertyItemTag = PropertyListView.Items[SelectedIndex].Tag as ListViewProperties.PropertyItemTag;
                            if (PropertyItemTag != null && PropertyItemTag.HasSubItems && PropertyItemTag.IsRoot && !PropertyItemTag.Expanded)
                            {
                                PropertyListView.ExpandAll(PropertyListView.Items[SelectedIndex]);
                            }
                        }
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.Find))
                    {
                        // Same opening steps as the Ctrl+Shift+F shortcut, with the box placed
                        // under the property list's header.
                        OnSearchFilterEvent(m_SearchControl, new SearchFilterEventArgs());
                        m_SearchControl.Restart();
                        m_SearchControl.Location = new Point(PropertyListView.Width - m_SearchControl.Width - SCROLLBAR_WIDTH - 2, ListViewHeaderHeigth);
                        PropertyListView.Controls.Add(m_SearchControl);
                        m_SearchControl.Focus();
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.ShowCertifcate) && !string.IsNullOrEmpty(m_SelectedPem))
                    {
                        NativeCode.Wrapper.TraceDecodedCertificate info;
                        // A return of 0 from DecodePemCertificate counts as success and opens the
                        // certificate dialog. Any other value shows the decode error.
                        if (NativeCode.Wrapper.DecodePemCertificate(m_SelectedPem, out info) == 0)
                        {
                            ShowCertificate form = new ShowCertificate(info, m_SelectedPem);
                            form.ShowDialog();
                        }
                        else
                        {
                            MessageBox.Show(Resources.ErrorDecodeCertificateFailed, Resources.MessageCaption);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Tells whether Link belongs to the history entry just before or just after the current
        /// view. Previous is checked first and wins when both hold. The result picks the back and
        /// forward icons on link rows. It is None when there is no history or the current view is
        /// not in it.
        /// </summary>
        private HistoryRelation GetHistoryRelation(Streams.IStream Link)
        {
            if (m_HistoryList != null)
            {
                int Index = 0;
                foreach (StreamsView StreamsView in m_HistoryList)
                {
                    if (StreamsView == m_Streams)
                    {
                        if (Index > 0)
                        {
                            foreach (StreamInfo StreamInfo in m_HistoryList[Index - 1].Streams)
                            {
                                if (StreamInfo.Stream == Link)
                                {
                                    return HistoryRelation.Previous;
                                }
                            }
                        }
                        if (m_HistoryList.Count > Index + 1)
                        {
                            foreach (StreamInfo StreamInfo in m_HistoryList[Index + 1].Streams)
                            {
                                if (StreamInfo.Stream == Link)
                                {
                                    return HistoryRelation.Next;
                                }
                            }
                        }
                    }
                    Index++;
                }
            }
            return HistoryRelation.None;
        }

        /// <summary>
        /// Virtual-mode row builder. It picks images and text by item kind and fills seven columns:
        /// the main image in the row itself, then the flag, navigation and link-type images, the
        /// time, the stream name and the message text. Indices beyond the row list get empty cells.
        /// CopyAll calls it directly to read column text.
        /// </summary>
        private void OnItemListViewRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = new ListViewItem("");
            // Lets each cell keep its own colors instead of taking the row's, so the message
            // column can be blue or gray.
            e.Item.UseItemStyleForSubItems = false;
            if (e.ItemIndex < m_ItemDataList.Count)
            {
                Streams.IStreamItem Item = m_ItemDataList[e.ItemIndex].Item;
                Color BackColor = m_ItemDataList[e.ItemIndex].BackColor;

                int MainImageIndex = 0;
                int NavImageIndex = 0;
                int FlagImageIndex = 0;
                int TypeImageIndex = 0;
                string Text = "";
                ListViewMultiImage.TextStyleColor[] StyledText = null;
                Color ForeColor = e.Item.ForeColor;

                // Notable items get the notable icon. A link row whose stream is in the previous
                // or next history entry replaces it with a back or forward icon, in filled or
                // plain form depending on notability.
                if (Item.Notable)
                {
                    MainImageIndex = (int)ImageIndex.NotableItem;
                }
                if (Item.IsStart)
                {
                    Text = Text = m_ItemDataList[e.ItemIndex].Name + "<begin>ID " + m_ItemDataList[e.ItemIndex].Id;
                }
                else if (Item.IsLinkSource)
                {
                    HistoryRelation HistoryRelation = GetHistoryRelation(Item.LinkedStream);
                    if (HistoryRelation == HistoryRelation.Previous)
                    {
                        MainImageIndex = Item.Notable ? (int)ImageIndex.PrevLink : (int)ImageIndex.PrevLinkPlain;
                    }
                    else if (HistoryRelation == HistoryRelation.Next)
                    {
                        MainImageIndex = Item.Notable ? (int)ImageIndex.NextLink : (int)ImageIndex.NextLinkPlain;
                    }
                    // Navigation icon: WasNotable is checked before Notable, so a stream that was
                    // notable keeps that icon.
                    NavImageIndex = (int)ImageIndex.LinkSource;
                    if (Item.LinkedStream.WasNotable)
                    {
                        NavImageIndex = (int)ImageIndex.LinkSourceWasNotable;
                    }
                    else if (Item.LinkedStream.Notable)
                    {
                        NavImageIndex = (int)ImageIndex.LinkSourceNotableCandidate;
                    }
                    // Plain form: the linked stream's name plus any bracketed annotation, in blue.
                    // The extended form is used when it is enabled and a display name exists: the
                    // display name in bold black, the group context in gray, and the plain name
                    // with its annotation in parentheses in blue.
                    if (!m_ExtendedStreamDisplayName || string.IsNullOrEmpty(Item.LinkedStream.DisplayName))
                    {
                        Text = Item.LinkedStream.Name;
                        if (Item.Annotation != null && !Item.Annotation.Equals(""))
                        {
                            Text += " [" + Item.Annotation + "]";
                        }
                        ForeColor = Color.Blue;
                    }
                    else
                    {
                        StyledText = new ListViewMultiImage.TextStyleColor[3];
                        StyledText[0] = new ListViewMultiImage.TextStyleColor(Item.LinkedStream.DisplayName, FontStyle.Bold, Color.Black);
                        if (!string.IsNullOrEmpty(Item.LinkedStream.GroupContext))
                        {
                            StyledText[1] = new ListViewMultiImage.TextStyleColor("[" + Item.LinkedStream.GroupContext + "]", FontStyle.Regular, Color.Gray);
                        }
                        string PlainName = "(" + Item.LinkedStream.Name;
                        if (!string.IsNullOrEmpty(Item.Annotation))
                        {
                            PlainName += " [" + Item.Annotation + "]";
                        }
                        PlainName += ")";
                        StyledText[2] = new ListViewMultiImage.TextStyleColor(PlainName, FontStyle.Regular, Color.Blue);
                    }
                    FlagImageIndex = MainForm.GetStreamImageIndex(Item.LinkedStream.Flag);
                    // Link-type icon by kind of link. Unknown kinds keep index 0.
                    switch (Item.LinkType)
                    {
                        case ralroRel.Streams.StreamLinkType.Manage: TypeImageIndex = (int)ImageIndex.LinkManage; break;
                        case ralroRel.Streams.StreamLinkType.Use: TypeImageIndex = (int)ImageIndex.LinkUse; break;
                        case ralroRel.Streams.StreamLinkType.Wrap: TypeImageIndex = (int)ImageIndex.LinkWrap; break;
                        default: break;
                    }
                }
                else if (Item.IsLinkSink)
                {
                    // Sink rows are built like source rows, but use the sink set of navigation and
                    // link-type icons.
                    HistoryRelation HistoryRelation = GetHistoryRelation(Item.LinkedStream);
                    if (HistoryRelation == HistoryRelation.Previous)
                    {
                        MainImageIndex = Item.Notable ? (int)ImageIndex.PrevLink : (int)ImageIndex.PrevLinkPlain;
                    }
                    else if (HistoryRelation == HistoryRelation.Next)
                    {
                        MainImageIndex = Item.Notable ? (int)ImageIndex.NextLink : (int)ImageIndex.NextLinkPlain;
                    }
                    NavImageIndex = (int)ImageIndex.LinkSink;
                    if (Item.LinkedStream.WasNotable)
                    {
                        NavImageIndex = (int)ImageIndex.LinkSinkWasNotable;
                    }
                    else if (Item.LinkedStream.Notable)
                    {
                        NavImageIndex = (int)ImageIndex.LinkSinkNotableCandidate;
                    }
                    if (!m_ExtendedStreamDisplayName || string.IsNullOrEmpty(Item.LinkedStream.DisplayName))
                    {
                        Text = Item.LinkedStream.Name;
                        if (Item.Annotation != null && !Item.Annotation.Equals(""))
                        {
                            Text += " [" + Item.Annotation + "]";
                        }
                        ForeColor = Color.Blue;
                    }
                    else
                    {
                        StyledText = new ListViewMultiImage.TextStyleColor[3];
                        StyledText[0] = new ListViewMultiImage.TextStyleColor(Item.LinkedStream.DisplayName, FontStyle.Bold, Color.Black);
                        if (!string.IsNullOrEmpty(Item.LinkedStream.GroupContext))
                        {
                            StyledText[1] = new ListViewMultiImage.TextStyleColor("[" + Item.LinkedStream.GroupContext + "]", FontStyle.Regular, Color.Gray);
                        }
                        string PlainName = "(" + Item.LinkedStream.Name;
                        if (!string.IsNullOrEmpty(Item.Annotation))
                        {
                            PlainName += " [" + Item.Annotation + "]";
                        }
                        PlainName += ")";
                        StyledText[2] = new ListViewMultiImage.TextStyleColor(PlainName, FontStyle.Regular, Color.Blue);
                    }
                    FlagImageIndex = MainForm.GetStreamImageIndex(Item.LinkedStream.Flag);
                    switch (Item.LinkType)
                    {
                        case ralroRel.Streams.StreamLinkType.Manage: TypeImageIndex = (int)ImageIndex.LinkManage1; break;
                        case ralroRel.Streams.StreamLinkType.Use: TypeImageIndex = (int)ImageIndex.LinkUse1; break;
                        case ralroRel.Streams.StreamLinkType.Wrap: TypeImageIndex = (int)ImageIndex.LinkWrap1; break;
                        default: break;
                    }
                }
                else if (Item.IsLinkSourceDelete)
                {
                    NavImageIndex = (int)ImageIndex.LinkRemove;
                    Text = Item.LinkedStream.Name;
                    if (Item.Annotation != null && !Item.Annotation.Equals(""))
                    {
                        Text += " [" + Item.Annotation + "]";
                    }
                    // Removed-link rows carry a text suffix that says whether the link was removed
                    // implicitly.
                    Text += Item.IsLinkDeleteImplicit ? " <link removed implicit>" : " <link removed>";
                    ForeColor = Color.Blue;
                    FlagImageIndex = MainForm.GetStreamImageIndex(Item.LinkedStream.Flag);
                }
                else if (Item.IsLinkSinkDelete)
                {
                    NavImageIndex = (int)ImageIndex.LinkRemove1;
                    Text = Item.LinkedStream.Name;
                    if (Item.Annotation != null && !Item.Annotation.Equals(""))
                    {
                        Text += " [" + Item.Annotation + "]";
                    }
                    Text += Item.IsLinkDeleteImplicit ? " <link removed implicit>" : " <link removed>";
                    ForeColor = Color.Blue;
                    FlagImageIndex = MainForm.GetStreamImageIndex(Item.LinkedStream.Flag);
                }
                else if (Item.IsMessage)
                {
                    // Messages carrying a buffer get the binary-transfer icon in the navigation
                    // column.
                    if (Item.Buffer != null)
                    {
                        NavImageIndex = (int)ImageIndex.TransferBinary;
                    }
                    Text = Item.Message;
                }
                else if (Item.IsPropertySet)
                {
                    // A plain property set with a null value shows "<set>" in place of the value.
                    Text = Item.PropertyName + ": " + (Item.PropertyValue != null ? Item.PropertyValue : "<set>");
                    ForeColor = Color.DarkGray;
                }
                else if (Item.IsPropertySetExtended)
                {
                    Text = Item.PropertyName + ": <set>";
                    ForeColor = Color.DarkGray;
                }
                else if (Item.IsPropertySetBuffer)
                {
                    Text = Item.PropertyName + ": <set>";
                    ForeColor = Color.DarkGray;
                }
                else if (Item.IsPropertyClear)
                {
                    Text = Item.PropertyName + ": <deleted>";
                    ForeColor = Color.DarkGray;
                }
                else if (Item.IsEnd)
                {
                    Text = m_ItemDataList[e.ItemIndex].Name + "<end>";
                }
                else
                {
                    Text = "Internal ERROR";
                }

                // The cell order must match the column order: time at 4, stream name at 5 and
                // message at 6, the indices CopyAll reads.
                e.Item.BackColor = BackColor;
                e.Item.ImageIndex = MainImageIndex;
                e.Item.SubItems.Add(new ListViewMultiImage.ImageSubItem(FlagImageIndex));
                e.Item.SubItems.Add(new ListViewMultiImage.ImageSubItem(NavImageIndex));
                e.Item.SubItems.Add(new ListViewMultiImage.ImageSubItem(TypeImageIndex));
                // Passes the previous row's timestamp in merged order, or 0 for the first row, so
                // any format based on the previous row measures against the row above.
                e.Item.SubItems.Add(m_StreamManager.GetTime(Item.Timestamp, e.ItemIndex != 0 ? m_ItemDataList[e.ItemIndex - 1].Item.Timestamp : 0));
                e.Item.SubItems.Add(m_ItemDataList[e.ItemIndex].Name);
                if (StyledText != null)
                {
                    e.Item.SubItems.Add(new ListViewMultiImage.TextSubItem(StyledText));
                }
                else
                {
                    ListViewItem.ListViewSubItem ListViewSubItem = new ListViewItem.ListViewSubItem();
                    ListViewSubItem.Text = Text;
                    ListViewSubItem.ForeColor = ForeColor;
                    e.Item.SubItems.Add(ListViewSubItem);
                }
            }
            else
            {
                // Five blank cells fill the columns after the three image columns are skipped,
                // giving rows out of range a safe shape.
                e.Item.SubItems.Add("");
                e.Item.SubItems.Add("");
                e.Item.SubItems.Add("");
                e.Item.SubItems.Add("");
                e.Item.SubItems.Add("");
            }
        }

        /// <summary>
        /// Runs when the selection changes. It does work only for a single valid selection of an
        /// item other than the one already shown. It clears the panes, sizes the hex rows, fills
        /// the ASCII pane, saves the expand state unless the selection came from code, refills the
        /// properties and copies the row's text.
        /// </summary>
        private void OnItemListViewSelectedIndexChanged(object sender, EventArgs e)
        {
            if (ItemListView.SelectedIndices.Count == 1 && ItemListView.SelectedIndices[0] < m_ItemDataList.Count)
            {
                if (m_SelectedItemData == null || m_SelectedItemData.Item != m_ItemDataList[ItemListView.SelectedIndices[0]].Item)
                {
                    TextTextBox.Text = "";
                    DataAsciiTextBox.Text = "";

                    DataListView.VirtualListSize = 0;
                    m_SelectedItemData = m_ItemDataList[ItemListView.SelectedIndices[0]];
                    if (m_SelectedItemData.Item.IsMessage || m_SelectedItemData.Item.IsPropertySetBuffer)
                    {
                        byte[] Buffer = m_SelectedItemData.Item.Buffer;
                        if (Buffer != null && Buffer.Length != 0)
                        {
                            // The row count rounds up: 70 bytes at 32 per row give 2 full rows
                            // plus 1 row for the last 6 bytes.
                            DataListView.VirtualListSize = Buffer.Length / m_HexDataBytesPerLine;
                            if (Buffer.Length % m_HexDataBytesPerLine != 0)
                            {
                                DataListView.VirtualListSize++;
                                DataListView.Invalidate();
                            }
                            string Dump = null;
                            if (m_AsciiTryShowStore)
                            {
                                // The dotted rendering is tried with the argument 100. A null or
                                // empty result falls back to escaped text.
                                Dump = m_SelectedItemData.Item.Buffer.TryGetDottedNotation(100);
                            }
                            if (string.IsNullOrEmpty(Dump))
                            {
                                DataAsciiTextBox.Text = m_SelectedItemData.Item.Buffer.ConvertBufferToEscapedText();
                            }
                            else
                            {
                                DataAsciiTextBox.Text = Dump;
                            }
                        }
                    }
                    // Property sets have no buffer to dump, so the ASCII pane shows their value
                    // instead.
                    if (m_SelectedItemData.Item.IsPropertySetExtended || m_SelectedItemData.Item.IsPropertySet)
                    {
                        DataAsciiTextBox.Text = m_SelectedItemData.Item.PropertyValue;
                    }

                    if (!m_PropertyItemAutoSelected)
                    {
                        m_Streams.PropertyState = PropertyListView.GetExpandState();
                    }
                    m_PropertyItemAutoSelected = false;

                    FillPropertyListView(ItemListView.SelectedIndices[0]);

                    ListViewItem Item = ItemListView.Items[ItemListView.SelectedIndices[0]];
                    if (Item != null)
                    {
                        // The Text tab shows the text of the row's last cell, the message column.
                        TextTextBox.Text = Item.SubItems[Item.SubItems.Count - 1].Text;
                    }
                }
            }
        }
        /// <summary>
        /// Follows a link. A new view holding only the linked stream, with the first color
        /// BackColorStream gives for an empty list, replaces the current view through history. Then
        /// the matching row at the other end is selected: the opposite link kind, whose
        /// LinkedStream.ID equals the stream just left and whose timestamp matches. The list then
        /// raises ListChanged.
        /// </summary>
        private void OnItemListViewDoubleClick(object sender, EventArgs e)
        {
            if (ItemListView.SelectedIndices.Count == 1 && ItemListView.SelectedIndices[0] < m_ItemDataList.Count)
            {
                if (m_ItemDataList[ItemListView.SelectedIndices[0]].Item.IsLinkSink || m_ItemDataList[ItemListView.SelectedIndices[0]].Item.IsLinkSource)
                {
                    // The id of the stream holding the clicked row. At the other end, that stream
                    // appears as LinkedStream.ID.
                    int LinkId = m_ItemDataList[ItemListView.SelectedIndices[0]].Id;
                    ulong LinkTimestamp = m_ItemDataList[ItemListView.SelectedIndices[0]].Item.Timestamp;
                    bool LinkIsSink = m_ItemDataList[ItemListView.SelectedIndices[0]].Item.IsLinkSink;
                    StreamsView LinkedStreamsView = new StreamsView();
                    LinkedStreamsView.Streams.Add(new StreamInfo(m_ItemDataList[ItemListView.SelectedIndices[0]].Item.LinkedStream, new List<Color>().BackColorStream()));
                    StoreSelectedResultItems();
                    AddToHistory(m_Streams, LinkedStreamsView);
                    m_Streams = LinkedStreamsView;
                    CreateStreamItems(false);
                    for (int Index = 0; Index < ItemListView.Items.Count; Index++)
                    {
                        if ((m_ItemDataList[Index].Item.IsLinkSink && !LinkIsSink) || (m_ItemDataList[Index].Item.IsLinkSource && LinkIsSink))
                        {
                            if (LinkId == m_ItemDataList[Index].Item.LinkedStream.ID && LinkTimestamp == m_ItemDataList[Index].Item.Timestamp)
                            {
                                ItemListView.SelectedIndices.Add(Index);
                                if (!ItemListView.Items[Index].Bounds.IntersectsWith(ItemListView.ClientRectangle))
                                {
                                    // A match off screen is placed five rows below the top: a
                                    // match at row 12 gives top row 7, and a match below row 6
                                    // gives top row 0.
                                    ItemListView.TopItem = ItemListView.Items[Index > 5 ? Index - 5 : 0];
                                }
                                break;
                            }
                        }
                    }
                    if (m_ListChangedHandler != null)
                    {
                        m_ListChangedHandler(this, new StreamListChangedEventArgs());
                    }
                }
                else if (m_ItemDataList[ItemListView.SelectedIndices[0]].Item.IsLinkSinkDelete || m_ItemDataList[ItemListView.SelectedIndices[0]].Item.IsLinkSourceDelete)
                {
                    // Removed links are followed the same way, matching the opposite removed-link
                    // kind.
                    int LinkId = m_ItemDataList[ItemListView.SelectedIndices[0]].Id;
                    ulong LinkTimestamp = m_ItemDataList[ItemListView.SelectedIndices[0]].Item.Timestamp;
                    bool LinkIsSink = m_ItemDataList[ItemListView.SelectedIndices[0]].Item.IsLinkSinkDelete;
                    StreamsView LinkedStreamsView = new StreamsView();
                    LinkedStreamsView.Streams.Add(new StreamInfo(m_ItemDataList[ItemListView.SelectedIndices[0]].Item.LinkedStream, new List<Color>().BackColorStream()));
                    StoreSelectedResultItems();
                    AddToHistory(m_Streams, LinkedStreamsView);
                    m_Streams = LinkedStreamsView;
                    CreateStreamItems(false);
                    for (int Index = 0; Index < ItemListView.Items.Count; Index++)
                    {
                        if ((m_ItemDataList[Index].Item.IsLinkSinkDelete && !LinkIsSink) || (m_ItemDataList[Index].Item.IsLinkSourceDelete && LinkIsSink))
                        {
                            if (LinkId == m_ItemDataList[Index].Item.LinkedStream.ID && LinkTimestamp == m_ItemDataList[Index].Item.Timestamp)
                            {
                                ItemListView.SelectedIndices.Add(Index);
                                if (!ItemListView.Items[Index].Bounds.IntersectsWith(ItemListView.ClientRectangle))
                                {
                                    ItemListView.TopItem = ItemListView.Items[Index > 5 ? Index - 5 : 0];
                                }
                                break;
                            }
                        }
                    }
                    if (m_ListChangedHandler != null)
                    {
                        m_ListChangedHandler(this, new StreamListChangedEventArgs());
                    }
                }
            }
        }
        /// <summary>
        /// Enter follows a link row. Ctrl+Enter asks the host to open the linked stream in a new
        /// tab. Shift+F10 opens the row menu.
        /// </summary>
        private void OnItemListViewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (!e.Alt && !e.Control && !e.Shift)
                {
                    OnItemListViewDoubleClick(sender, EventArgs.Empty);
                    e.Handled = true;
                }
                else if (!e.Alt && e.Control && !e.Shift)
                {
                    if (ItemListView.SelectedIndices.Count == 1 && ItemListView.SelectedIndices[0] < m_ItemDataList.Count)
                    {
                        if (m_ItemDataList[ItemListView.SelectedIndices[0]].Item.IsLinkSink || m_ItemDataList[ItemListView.SelectedIndices[0]].Item.IsLinkSource)
                        {
                            if (m_NewTabHandler != null && m_ItemDataList[ItemListView.SelectedIndices[0]].Item.LinkedStream != null)
                            {
                                m_NewTabHandler(this, new NewTabEventArgs(m_ItemDataList[ItemListView.SelectedIndices[0]].Item.LinkedStream));
                            }
                        }
                    }
                    e.Handled = true;
                }
            }
            else if (e.KeyData == (Keys.Shift | Keys.F10))
            {
                if (ItemListView.SelectedIndices.Count != 0)
                {
                    ListViewItem Item = ItemListView.Items[ItemListView.SelectedIndices[0]];
                    if (Item != null)
                    {
                        Point Location = Item.Position;
                        // A synthetic right-button event reuses the mouse handler. The menu
                        // appears at x 250 on the selected row's y position.
                        OnItemListViewMouseUp(ItemListView, new MouseEventArgs(MouseButtons.Right, 1, 250, Location.Y, 0));
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Right-click with a selected row builds the item-list menu. Find is always offered. Find
        /// next and Find previous are added only when a check-only scan finds a match in that
        /// direction. Link rows add new tab, merge and flag entries. Other rows add merge-all, copy
        /// and reference point, plus hierarchical copy for extended properties.
        /// </summary>
        private void OnItemListViewMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && ItemListView.SelectedIndices.Count != 0)
            {
                ContextMenuItems Items = ContextMenuItems.Find;
                bool StreamContainsReference = false;
                int LinkedStreamFlag = 0;
                if (m_SearchFilterText != null && !m_SearchFilterText.Equals(""))
                {
                    // False from ProcessNextFilterMatch means a hit. CheckOnly keeps the selection
                    // where it is.
                    if (!ProcessNextFilterMatch(m_SearchFilterText, ralroRel.Streams.FilterMode.AllItems, true, true))
                    {
                        Items |= ContextMenuItems.FindNext;
                    }
                    if (!ProcessNextFilterMatch(m_SearchFilterText, ralroRel.Streams.FilterMode.AllItems, false, true))
                    {
                        Items |= ContextMenuItems.FindPrevious;
                    }
                }
                if (m_ItemDataList[ItemListView.SelectedIndices[0]].Item.IsLinkSink || m_ItemDataList[ItemListView.SelectedIndices[0]].Item.IsLinkSource || m_ItemDataList[ItemListView.SelectedIndices[0]].Item.IsLinkSinkDelete || m_ItemDataList[ItemListView.SelectedIndices[0]].Item.IsLinkSourceDelete)
                {
                    Items |= ContextMenuItems.NewTab | ContextMenuItems.MergeStream | ContextMenuItems.MergeAllStreams | ContextMenuItems.Copy | ContextMenuItems.CopyAll | ContextMenuItems.Flags | ContextMenuItems.SetRefPoint;
                    if (m_LiveTrace)
                    {
                        Items |= ContextMenuItems.AutoScroll;
                    }
                    // Tells the menu builder whether the linked stream is already merged into this
                    // view, and passes the stream's current flag.
                    StreamContainsReference = ContainsStream(m_Streams.Streams, m_ItemDataList[ItemListView.SelectedIndices[0]].Item.LinkedStream);
                    LinkedStreamFlag = (int)m_ItemDataList[ItemListView.SelectedIndices[0]].Item.LinkedStream.Flag;
                }
                else
                {
                    Items |= ContextMenuItems.MergeAllStreams | ContextMenuItems.Copy | ContextMenuItems.CopyAll | ContextMenuItems.SetRefPoint;
                    if (m_LiveTrace)
                    {
                        Items |= ContextMenuItems.AutoScroll;
                    }
                    if (m_ItemDataList[ItemListView.SelectedIndices[0]].Item.IsPropertySetExtended)
                    {
                        Items |= ContextMenuItems.CopyHierarchical;
                    }
                }
                // Terminate is offered only in a live trace with a single stream whose direct sink
                // "CS_CONTROL_TERMINATE" has not ended and has a non-empty identifier property.
                if (m_LiveTrace && m_Streams.Streams.Count == 1)
                {
                    Streams.IStream ControlTerminateStream = m_Streams.Streams[0].Stream.GetDirectSinkStream("CS_CONTROL_TERMINATE");
                    if (ControlTerminateStream != null && !ControlTerminateStream.Ended)
                    {
                        m_SelectedControlTerminatIdentifier = ControlTerminateStream.GetProperty("csControlTerminateIdentifier");
                        if (!string.IsNullOrEmpty(m_SelectedControlTerminatIdentifier))
                        {
                            Items |= ContextMenuItems.TerminateInstance;
                        }
                    }
                }
                // Pcap entries need the converter to support the shown streams and find payload in
                // them. Launching a viewer also needs a default application registered for
                // ".pcap".
                if (PcapConverter.SupportsStream(this.Streams) && PcapConverter.ContainsPayload(this.Streams))
                {
                    Items |= ContextMenuItems.PcapCreateFile;
                    if (Program.GetDefaultAppForExtension(".pcap") != null)
                    {
                        Items |= ContextMenuItems.PcapLaunchViewer;
                    }
                }
                m_ContextMenu = MainForm.CreateStreamContextMenu(Items, StreamContainsReference, LinkedStreamFlag, m_AutoScroll);
                m_ContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(OnItemListViewMenuItemClicked);
                m_ContextMenu.Show(this, e.Location);
            }
        }

        /// <summary>
        /// Dispatches item-list menu clicks. Every action except AutoScroll needs a selected row.
        /// </summary>
        private void OnItemListViewMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem != null && e.ClickedItem.Tag != null && e.ClickedItem.Tag is ContextMenuTags)
            {
                if (ItemListView.SelectedIndices.Count != 0)
                {
                    Streams.IStreamItem Item = m_ItemDataList[ItemListView.SelectedIndices[0]].Item;
                    if (e.ClickedItem.Tag.Equals(ContextMenuTags.NewTab))
                    {
                        if (m_NewTabHandler != null && Item.LinkedStream != null)
                        {
                            m_NewTabHandler(this, new NewTabEventArgs(Item.LinkedStream));
                        }
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.MergeStream))
                    {
                        // Merge toggles the linked stream: it is removed if shown and added
                        // otherwise. Assigning through the Streams property pushes history and
                        // keeps existing colors.
                        if (Item.LinkedStream != null)
                        {
                            List<Streams.IStream> Streams = new List<Streams.IStream>();
                            foreach (StreamInfo StreamInfo in m_Streams.Streams)
                            {
                                Streams.Add(StreamInfo.Stream);
                            }
                            if (Streams.Contains(Item.LinkedStream))
                            {
                                Streams.Remove(Item.LinkedStream);
                            }
                            else
                            {
                                Streams.Add(Item.LinkedStream);
                            }
                            this.Streams = Streams;
                            if (m_ListChangedHandler != null)
                            {
                                m_ListChangedHandler(this, new StreamListChangedEventArgs());
                            }
                        }
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.MergeAllStreams))
                    {
                        // Merge-all adds each stream linked by a sink or source item of any shown
                        // stream, once each. Removed-link items are not counted.
                        List<Streams.IStream> Streams = new List<Streams.IStream>();
                        foreach (StreamInfo StreamInfo in m_Streams.Streams)
                        {
                            Streams.Add(StreamInfo.Stream);
                        }
                        foreach (StreamInfo StreamInfo in m_Streams.Streams)
                        {
                            foreach (Streams.IStreamItem StreamItem in StreamInfo.Stream.Items)
                            {
                                if (StreamItem.IsLinkSink || StreamItem.IsLinkSource)
                                {
                                    if (StreamItem.LinkedStream != null && !ContainsStream(m_Streams.Streams, StreamItem.LinkedStream) && !Streams.Contains(StreamItem.LinkedStream))
                                    {
                                        Streams.Add(StreamItem.LinkedStream);
                                    }
                                }
                            }
                        }
                        this.Streams = Streams;
                        if (m_ListChangedHandler != null)
                        {
                            m_ListChangedHandler(this, new StreamListChangedEventArgs());
                        }
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.Copy))
                    {
                        // Copies by item kind. Kinds not listed, such as buffer sets, copy
                        // nothing.
                        if (Item.IsMessage)
                        {
                            Clipboard.SetText(Item.Message);
                        }
                        else if (Item.IsLinkSink || Item.IsLinkSource)
                        {
                            Clipboard.SetText(Item.LinkedStream.Name);
                        }
                        else if (Item.IsPropertySet)
                        {
                            Clipboard.SetText(Item.PropertyName + "=" + Item.PropertyValue);
                        }
                        else if (Item.IsPropertySetExtended)
                        {
                            string[] ValuePairs = Item.PropertyValue.SplitString(ralroRel.Streams.PropertyExtendedSeparator);
                            StringBuilder CopyBuffer = new StringBuilder();
                            CopyBuffer.Append(Item.PropertyName + Environment.NewLine);
                            foreach (string ValuePair in ValuePairs)
                            {
                                CopyBuffer.Append(ValuePair + Environment.NewLine);
                            }
                            Clipboard.SetText(CopyBuffer.ToString());
                        }

                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.CopyAll))
                    {
                        // One line per row: "time message" for one stream. With several streams
                        // the stream name sits between them, padded to one more than the longest
                        // name. Example: a longest name of 6 characters gives the format "{0}
                        // {2,-7} {1}".
                        StringBuilder CopyBuffer = new StringBuilder();
                        string Format;
                        if (m_Streams.Streams.Count > 1)
                        {
                            int Max = 0;
                            foreach (StreamInfo StreamInfo in m_Streams.Streams)
                            {
                                if (Max < StreamInfo.Stream.Name.Length)
                                {
                                    Max = StreamInfo.Stream.Name.Length;
                                }
                            }
                            Format = "{0} {2,-" + (Max + 1).ToString() + "} {1}";
                        }
                        else
                        {
                            Format = "{0} {1}";
                        }
                        for (int Index = 0; Index < m_ItemDataList.Count; Index++)
                        {
                            RetrieveVirtualItemEventArgs Args = new RetrieveVirtualItemEventArgs(Index);
                            OnItemListViewRetrieveVirtualItem(this, Args);
                            // The count check skips rows without a message column, which happens
                            // only for indices past the row list.
                            if (Args.Item != null && Args.Item.SubItems != null && Args.Item.SubItems.Count > 6)
                            {
                                CopyBuffer.AppendFormat(Format, Args.Item.SubItems[4].Text, Args.Item.SubItems[6].Text, Args.Item.SubItems[5].Text);
                                CopyBuffer.Append(Environment.NewLine);
                            }
                        }
                        Clipboard.SetText(CopyBuffer.ToString());
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.CopyHierarchical))
                    {
                        // Same indented tree as the property list's hierarchical copy, built from
                        // the selected row's pairs.
                        if (Item.IsPropertySetExtended)
                        {
                            string[] ValuePairs = Item.PropertyValue.SplitString(ralroRel.Streams.PropertyExtendedSeparator);
                            List<string> AbsoluteValuePairs = new List<string>();
                            string ActiveAddress = "";
                            string Indent = "";
                            StringBuilder CopyBuffer = new StringBuilder();
                            CopyBuffer.Append(Item.PropertyName + Environment.NewLine);
                            foreach (string ValuePair in ValuePairs)
                            {
                                string Address;
                                string Value;
                                int Index = ValuePair.IndexOf('=');
                                if (Index != -1)
                                {
                                    Address = ValuePair.Substring(0, Index);
                                    Value = ValuePair.Substring(Index + 1);
                                }
                                else
                                {
                                    Address = ValuePair;
                                    Value = "";
                                }
                                if (Address.Length > 0)
                                {
                                    AbsoluteValuePairs.AddRange(AddressValuePairToTree(Address, Value, ref ActiveAddress, ref Indent));
                                }
                            }
                            foreach (string AbsoluteValuePair in AbsoluteValuePairs)
                            {
                                CopyBuffer.Append(AbsoluteValuePair + Environment.NewLine);
                            }
                            Clipboard.SetText(CopyBuffer.ToString());
                        }

                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.Find))
                    {
                        // Same opening steps as the Ctrl+Shift+F shortcut, with the item list as
                        // host.
                        OnSearchFilterEvent(m_SearchControl, new SearchFilterEventArgs());
                        m_SearchControl.Restart();
                        m_SearchControl.Location = new Point(ItemListView.Width - m_SearchControl.Width - SCROLLBAR_WIDTH - 2, ListViewHeaderHeigth);
                        ItemListView.Controls.Add(m_SearchControl);
                        m_SearchControl.Focus();
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.FindNext))
                    {
                        ProcessNextFilterMatch(m_SearchFilterText, ralroRel.Streams.FilterMode.AllItems, true, false);
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.FindPrevious))
                    {
                        ProcessNextFilterMatch(m_SearchFilterText, ralroRel.Streams.FilterMode.AllItems, false, false);
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.Green) || e.ClickedItem.Tag.Equals(ContextMenuTags.Yellow) || e.ClickedItem.Tag.Equals(ContextMenuTags.Red) || e.ClickedItem.Tag.Equals(ContextMenuTags.Orange) || e.ClickedItem.Tag.Equals(ContextMenuTags.Pink) || e.ClickedItem.Tag.Equals(ContextMenuTags.Purple) || e.ClickedItem.Tag.Equals(ContextMenuTags.Blue) || e.ClickedItem.Tag.Equals(ContextMenuTags.Black))
                    {
                        // Sets the flag of the clicked color. Choosing the flag the stream already
                        // has clears it: Red on a red stream gives None. Old and new flags go to
                        // ListChanged subscribers.
                        Streams.StreamFlag NewStreamFlag = ralroRel.Streams.StreamFlag.None;
                        Streams.StreamFlag OldStreamFlag = Item.LinkedStream.Flag;
                        if (e.ClickedItem.Tag.Equals(ContextMenuTags.Green))
                        {
                            NewStreamFlag = ralroRel.Streams.StreamFlag.Green;
                        }
                        if (e.ClickedItem.Tag.Equals(ContextMenuTags.Yellow))
                        {
                            NewStreamFlag = ralroRel.Streams.StreamFlag.Yellow;
                        }
                        if (e.ClickedItem.Tag.Equals(ContextMenuTags.Red))
                        {
                            NewStreamFlag = ralroRel.Streams.StreamFlag.Red;
                        }
                        if (e.ClickedItem.Tag.Equals(ContextMenuTags.Orange))
                        {
                            NewStreamFlag = ralroRel.Streams.StreamFlag.Orange;
                        }
                        if (e.ClickedItem.Tag.Equals(ContextMenuTags.Pink))
                        {
                            NewStreamFlag = ralroRel.Streams.StreamFlag.Pink;
                        }
                        if (e.ClickedItem.Tag.Equals(ContextMenuTags.Purple))
                        {
                            NewStreamFlag = ralroRel.Streams.StreamFlag.Purple;
                        }
                        if (e.ClickedItem.Tag.Equals(ContextMenuTags.Blue))
                        {
                            NewStreamFlag = ralroRel.Streams.StreamFlag.Blue;
                        }
                        if (e.ClickedItem.Tag.Equals(ContextMenuTags.Black))
                        {
                            NewStreamFlag = ralroRel.Streams.StreamFlag.Black;
                        }
                        if (Item.LinkedStream.Flag == NewStreamFlag)
                        {
                            NewStreamFlag = ralroRel.Streams.StreamFlag.None;
                        }
                        Item.LinkedStream.Flag = NewStreamFlag;
                        if (m_ListChangedHandler != null)
                        {
                            m_ListChangedHandler(this, new StreamListChangedEventArgs(OldStreamFlag, NewStreamFlag, Item.LinkedStream));
                        }
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.SetRefPoint))
                    {
                        if (Item != null)
                        {
                            // Stores the row's timestamp as the reference for the reference-point
                            // time format, then redraws so time columns use it.
                            m_StreamManager.ReferenceTimestamp = Item.Timestamp;
                            ItemListView.Invalidate();
                        }
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.PcapCreateFile) || e.ClickedItem.Tag.Equals(ContextMenuTags.PcapLaunchViewer))
                    {
                        if (m_PcapConverterResultHandler != null)
                        {
                            int BufferOffsetNs;
                            // The converter gets the shown streams, the selected item, two zero
                            // arguments and the stream manager. A null result raises no event.
                            // Otherwise the output offset is passed along with the bytes.
                            byte[] Pcap = PcapConverter.GetData(this.Streams, Item, 0, 0, m_StreamManager, out BufferOffsetNs);
                            if (Pcap != null)
                            {
                                if (m_ContextMenu != null)
                                {
                                    m_ContextMenu.Close();
                                }
                                m_PcapConverterResultHandler(this, new PcapConverterEventArgs(Pcap, BufferOffsetNs, e.ClickedItem.Tag.Equals(ContextMenuTags.PcapLaunchViewer)));
                            }
                        }
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.TerminateInstance))
                    {
                        if (m_SelectedControlTerminatIdentifier != null)
                        {
                            if (m_ControlTerminateHandler != null)
                            {
                                m_ControlTerminateHandler(this, new ControlTerminateEventArgs(m_SelectedControlTerminatIdentifier));
                            }
                            // The identifier is consumed and must be read again at the next
                            // right-click.
                            m_SelectedControlTerminatIdentifier = null;
                        }
                    }
                }
                // Checked outside the selection test, so AutoScroll toggles even with nothing
                // selected.
                if (e.ClickedItem.Tag.Equals(ContextMenuTags.AutoScroll))
                {
                    m_AutoScroll = !m_AutoScroll;
                }
            }
        }

        /// <summary>
        /// Search box callback. While the box is open, the search runs on whichever host holds it,
        /// and HasMatch and the search text are recorded. On close the box is removed from its
        /// host, and the ASCII pane's selection is first restored through SearchEndRichTextBox.
        /// </summary>
        private void OnSearchFilterEvent(object sender, SearchFilterEventArgs e)
        {
            if (!e.Close)
            {
                if (ItemListView.Controls.Contains(m_SearchControl))
                {
                    // Negated because ProcessNextFilterMatch returns false on a hit.
                    e.HasMatch = !ProcessNextFilterMatch(e.FilterText, ralroRel.Streams.FilterMode.AllItems, !e.Backward, false);
                    m_SearchFilterText = e.FilterText;
                }
                else if (PropertyListView.Controls.Contains(m_SearchControl))
                {
                    e.HasMatch = PropertyListView.Search(e.FilterText, !e.Backward);
                    m_SearchFilterText = e.FilterText;
                }
                else if (DataAsciiTextBox.Controls.Contains(m_SearchControl))
                {
                    int SelectionStart;
                    int SelectionLength;
                    // The last hit's start and length travel in the event args, so the next search
                    // in the rich text box continues from the previous hit.
                    e.HasMatch = StringHelper.SearchInRichTextBox(DataAsciiTextBox, e.FilterText, !e.Backward, Color.LightBlue, e.NewSearch, e.LastSelectionStart, e.LastSelectionLength, out SelectionStart, out SelectionLength);
                    e.LastSelectionStart = SelectionStart;
                    e.LastSelectionLength = SelectionLength;
                    m_SearchFilterText = e.FilterText;
                }
            }
            else
            {
                if (ItemListView.Controls.Contains(m_SearchControl))
                {
                    ItemListView.Controls.Remove(m_SearchControl);
                }
                if (PropertyListView.Controls.Contains(m_SearchControl))
                {
                    PropertyListView.Controls.Remove(m_SearchControl);
                }
                if (DataAsciiTextBox.Controls.Contains(m_SearchControl))
                {
                    StringHelper.SearchEndRichTextBox(DataAsciiTextBox, m_SearchControl.LastSelectionStart, m_SearchControl.LastSelectionLength);
                    DataAsciiTextBox.Controls.Remove(m_SearchControl);
                }
            }
        }

        /// <summary>
        /// Hex row builder. Row n covers bytes from n times BytesPerLine. The offset column is
        /// decimal. The hex column writes " XX" per byte, with an extra space after every 8th byte.
        /// The ASCII column writes printable bytes as characters and others as spaces.
        /// </summary>
        private void OnDataListViewRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            if (m_SelectedItemData != null && m_SelectedItemData.Item.Buffer != null)
            {
                int Index = e.ItemIndex * m_HexDataBytesPerLine;
                // The last row may be short: with 70 bytes at 32 per row, row 2 starts at 64 and
                // gets Count = 6.
                int Count = m_SelectedItemData.Item.Buffer.Length > Index + m_HexDataBytesPerLine ? m_HexDataBytesPerLine : m_SelectedItemData.Item.Buffer.Length - Index;
                StringBuilder Hex = new StringBuilder(Count * 4);
                StringBuilder Ascii = new StringBuilder(Count * 2);
                for (int LoopIndex = 0; LoopIndex < Count; LoopIndex++)
                {
                    byte cSymbol = m_SelectedItemData.Item.Buffer[LoopIndex + Index];
                    Hex.AppendFormat(" {0:X2}", cSymbol);
                    // + binds tighter than &, so this is (LoopIndex+1)&7. It is zero after bytes
                    // 8, 16, 24 and 32 of a row.
                    if ((LoopIndex + 1 & 7) == 0)
                    {
                        Hex.Append(" ");
                    }
                    // Bytes 32 through 127 are shown as characters. All others show as a space so
                    // the columns stay aligned.
                    if (cSymbol >= 32 && cSymbol <= 127)
                    {
                        Ascii.Append(Convert.ToChar(cSymbol));
                    }
                    else
                    {
                        Ascii.Append(" ");
                    }
                }
                e.Item = new ListViewItem(Index.ToString());
                e.Item.Font = new Font("Courier New", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                ListViewItem.ListViewSubItem HexItem = new ListViewItem.ListViewSubItem(e.Item, Hex.ToString());
                HexItem.Font = e.Item.Font;
                e.Item.SubItems.Add(HexItem);
                ListViewItem.ListViewSubItem DataItem = new ListViewItem.ListViewSubItem(e.Item, Ascii.ToString());
                DataItem.Font = e.Item.Font;
                e.Item.SubItems.Add(DataItem);
            }
            else
            {
                e.Item = new ListViewItem();
                e.Item.SubItems.Add("");
                e.Item.SubItems.Add("");
            }
        }

        /// <summary>
        /// Places the splitter, lists and panels at their parents' margins once the control loads.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            HorizontalSplitter.Location = new Point(Margin.Left, Margin.Top);
            ItemListView.Location = new Point(HorizontalSplitter.Margin.Left, HorizontalSplitter.Panel1.Margin.Top);
            ItemDetailsTab.Location = new Point(HorizontalSplitter.Margin.Left, HorizontalSplitter.Panel2.Margin.Top);
            PropertyListView.Location = new Point(ItemPropertiesTabPage.Margin.Left, ItemPropertiesTabPage.Margin.Top);
            DataListView.Location = new Point(ItemDataTabPage.Margin.Left, ItemDataTabPage.Margin.Top);
            DataAsciiPanel.Location = new Point(ItemDataAsciiTabPage.Margin.Left, ItemDataAsciiTabPage.Margin.Top);
            TextPanel.Location = new Point(ItemTextTabPage.Margin.Left, ItemTextTabPage.Margin.Top);
        }

        /// <summary>
        /// Lays out the whole control. The splitter fills the control minus its margins. Fixed
        /// columns get their widths and the message column takes the rest. All tab pages take the
        /// selected page's size. Property name and value split the width. The hex column takes what
        /// the ASCII column leaves. Finally the search box is re-anchored.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            SuspendLayout();
            HorizontalSplitter.Size = new Size(Width - Margin.Horizontal, Height - Margin.Vertical);

            ItemListView.Size = new Size(HorizontalSplitter.Width - HorizontalSplitter.Margin.Horizontal, HorizontalSplitter.Panel1.ClientSize.Height - HorizontalSplitter.Panel1.Margin.Vertical);
            ItemListHeaderImageNavigate.Width = m_ItemListImageColumnWidth;
            ItemListHeaderImageFlag.Width = m_ItemListImageColumnWidth;
            ItemListHeaderImageItem.Width = m_ItemListImageColumnWidth;
            ItemListHeaderImageLinkType.Width = m_ItemListImageColumnWidth;
            ItemListHeaderTime.Width = m_ItemListTimeColumnActiveWidth;
            // Example: a list 629 wide with zero margins and one stream gives the message column
            // 629 - 4x20 - 80 - 0 - 18 = 451.
            ItemListHeaderStream.Width = m_MultiStreamMode ? m_ItemListStreamColumnWidth : 0;
            // The message column and the hex column below take no less than 0: Mono sizes a column
            // of negative width from its items, which a virtual list can't hand out.
            int MessageWidth = ItemListView.Width - ItemListView.Margin.Horizontal - ItemListHeaderImageNavigate.Width - ItemListHeaderImageFlag.Width - ItemListHeaderImageItem.Width - ItemListHeaderImageLinkType.Width - ItemListHeaderTime.Width - ItemListHeaderStream.Width - SCROLLBAR_WIDTH;
            ItemListHeaderMessage.Width = (MessageWidth > 0 ? MessageWidth : 0);

            ItemDetailsTab.Size = new Size(HorizontalSplitter.Width - HorizontalSplitter.Margin.Horizontal, HorizontalSplitter.Panel2.ClientSize.Height - HorizontalSplitter.Panel1.Margin.Vertical);
            // Every page is sized like the selected one, so panes on hidden pages are already the
            // right size when shown.
            if (ItemDetailsTab.SelectedIndex != -1)
            {
                Size TabItemSize = ItemDetailsTab.TabPages[ItemDetailsTab.SelectedIndex].Size;
                foreach (TabPage TabPage in ItemDetailsTab.TabPages)
                {
                    TabPage.Size = TabItemSize;
                }
            }

            PropertyListView.Size = new Size(ItemPropertiesTabPage.Width - ItemPropertiesTabPage.Margin.Horizontal, ItemPropertiesTabPage.Height - ItemPropertiesTabPage.Margin.Vertical);
            PropertyListHeaderStream.Width = 0;     /* Resize reset */
            int PropertyWidth = PropertyListView.Width - PropertyListView.Margin.Horizontal;
            if (m_MultiStreamMode)
            {
                PropertyWidth -= m_PropertyListStreamColumnWidth;
            }
            // The name takes a third and the value the rest minus the scroll bar. Example: width
            // 600 with several streams gives 500 after the stream column, so name 166 and value
            // 316. With one stream, name 200 and value 382.
            PropertyListHeaderName.Width = PropertyWidth / 3;
            PropertyListHeaderValue.Width = PropertyWidth - PropertyListHeaderName.Width - SCROLLBAR_WIDTH;
            PropertyListHeaderStream.Width = m_MultiStreamMode ? m_PropertyListStreamColumnWidth : 0;

            // The ASCII column's width is read before the list is resized, so only the hex column
            // absorbs the change.
            int DataWidth = DataListHeaderDataAscii.Width;
            DataListView.Size = new Size(ItemDataTabPage.Width - ItemDataTabPage.Margin.Horizontal, ItemDataTabPage.Height - ItemDataTabPage.Margin.Vertical);
            int HexWidth = DataListView.Width - DataListView.Margin.Horizontal - DataListHeaderOffset.Width - DataWidth - SCROLLBAR_WIDTH;
            DataListHeaderDataHex.Width = (HexWidth > 0 ? HexWidth : 0);
            DataListHeaderDataAscii.Width = DataWidth;

            DataAsciiPanel.Size = new Size(ItemDataAsciiTabPage.Width - ItemDataAsciiTabPage.Margin.Horizontal, ItemDataAsciiTabPage.Height - ItemDataAsciiTabPage.Margin.Vertical);

            TextPanel.Size = new Size(ItemTextTabPage.Width - ItemTextTabPage.Margin.Horizontal, ItemTextTabPage.Height - ItemTextTabPage.Margin.Vertical);

            ResumeLayout();

            // Re-anchors the search box to the right edge of its current host. The text boxes have
            // no header, so there the box goes to top 0.
            Control Control = null;
            int Top = -1;
            if (ItemListView.Controls.Contains(m_SearchControl))
            {
                Control = ItemListView;
                Top = ListViewHeaderHeigth;
            }
            if (PropertyListView.Controls.Contains(m_SearchControl))
            {
                Control = PropertyListView;
                Top = ListViewHeaderHeigth;
            }
            if (DataAsciiTextBox.Controls.Contains(m_SearchControl))
            {
                Control = DataAsciiTextBox;
                Top = 0;
            }
            if (TextTextBox.Controls.Contains(m_SearchControl))
            {
                Control = TextTextBox;
                Top = 0;
            }

            if (Control != null)
            {
                m_SearchControl.Location = new Point(Control.Width - m_SearchControl.Width - SCROLLBAR_WIDTH - 2, Top);
            }
        }

        /// <summary>
        /// A splitter drag changes heights only. Widths stay as OnResize last set them.
        /// </summary>
        private void OnHorizontalSplitterMoved(object sender, SplitterEventArgs e)
        {
            ItemListView.Size = new Size(ItemListView.Width, HorizontalSplitter.Panel1.ClientSize.Height - HorizontalSplitter.Panel1.Margin.Vertical);
            ItemDetailsTab.Size = new Size(ItemDetailsTab.Width, HorizontalSplitter.Panel2.ClientSize.Height - HorizontalSplitter.Panel1.Margin.Vertical);
            if (ItemDetailsTab.SelectedIndex != -1)
            {
                Size TabItemSize = ItemDetailsTab.TabPages[ItemDetailsTab.SelectedIndex].Size;
                foreach (TabPage TabPage in ItemDetailsTab.TabPages)
                {
                    TabPage.Size = TabItemSize;
                }
            }
            PropertyListView.Size = new Size(PropertyListView.Width, ItemPropertiesTabPage.Height - ItemPropertiesTabPage.Margin.Vertical);
            DataListView.Size = new Size(DataListView.Width, ItemDataTabPage.Height - ItemDataTabPage.Margin.Vertical);
            DataAsciiPanel.Size = new Size(DataAsciiPanel.Width, ItemDataTabPage.Height - ItemDataTabPage.Margin.Vertical);
            TextPanel.Size = new Size(TextPanel.Width, ItemTextTabPage.Height - ItemTextTabPage.Margin.Vertical);
        }

        /// <summary>
        /// Hex-list menu. It offers Copy, the other line width and, when the selected item carries
        /// a non-empty buffer, saving it as binary.
        /// </summary>
        private void OnDataListViewMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && DataListView.Items.Count != 0)
            {
                ContextMenuItems Items = ContextMenuItems.Copy;
                // Offers the width not in use. Any value other than 16 or 32 offers both.
                if (m_HexDataBytesPerLine == 32)
                {
                    Items |= ContextMenuItems.Hex16BytesPerLine;
                }
                else if (m_HexDataBytesPerLine == 16)
                {
                    Items |= ContextMenuItems.Hex32BytesPerLine;
                }
                else
                {
                    Items |= ContextMenuItems.Hex16BytesPerLine | ContextMenuItems.Hex32BytesPerLine;
                }
                if (m_SelectedItemData != null)
                {
                    if (m_SelectedItemData.Item.IsMessage || m_SelectedItemData.Item.IsPropertySetBuffer)
                    {
                        if (m_SelectedItemData.Item.Buffer != null && m_SelectedItemData.Item.Buffer.Length != 0)
                        {
                            Items |= ContextMenuItems.SaveBinaryData;
                        }
                    }
                }
                m_ContextMenu = MainForm.CreateCommonContextMenu(Items);
                m_ContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(OnDataListViewMenuItemClicked);
                m_ContextMenu.Show(this, new Point(e.Location.X, e.Location.Y + HorizontalSplitter.SplitterDistance + ItemDataAsciiTabPage.Location.Y + DataAsciiTextBox.Location.Y));
            }
        }

        /// <summary>
        /// Every hex action needs a buffer on the selected item. Without one the click does
        /// nothing.
        /// </summary>
        private void OnDataListViewMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (m_SelectedItemData != null && m_SelectedItemData.Item != null)
            {
                byte[] Buffer = m_SelectedItemData.Item.Buffer;
                if (Buffer != null)
                {
                    if (e.ClickedItem != null && e.ClickedItem.Tag != null && e.ClickedItem.Tag is ContextMenuTags)
                    {
                        if (e.ClickedItem.Tag.Equals(ContextMenuTags.SaveBinaryData))
                        {
                            if (m_SelectedItemData != null && (m_SelectedItemData.Item.IsMessage || m_SelectedItemData.Item.IsPropertySetBuffer) && m_SelectedItemData.Item.Buffer != null && m_SelectedItemData.Item.Buffer.Length != 0)
                            {
                                SaveSelectedItemDataToFile(m_SelectedItemData.Item.Buffer);
                            }
                        }
                        else
                        {
                            if (e.ClickedItem.Tag.Equals(ContextMenuTags.Copy))
                            {
                                // Copies a text dump laid out with the current bytes per line.
                                Clipboard.SetText(StringHelper.GetDumpFromBuffer(Buffer, m_HexDataBytesPerLine));
                            }
                            else if (e.ClickedItem.Tag.Equals(ContextMenuTags.Hex16BytesPerLine) || e.ClickedItem.Tag.Equals(ContextMenuTags.Hex32BytesPerLine))
                            {
                                // The row count is recomputed for the new width: 70 bytes switched
                                // to 16 per row give 4 rows plus 1.
                                m_HexDataBytesPerLine = (e.ClickedItem.Tag.Equals(ContextMenuTags.Hex16BytesPerLine)) ? 16 : 32;
                                int VirtualListSize = Buffer.Length / m_HexDataBytesPerLine;
                                if (Buffer.Length % m_HexDataBytesPerLine != 0)
                                {
                                    VirtualListSize++;
                                }
                                DataListView.VirtualListSize = VirtualListSize;
                                DataListView.Invalidate();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ASCII pane menu. Copy all and Find are always offered. With a text selection, copy
        /// selection is added. Without one, the mouse position decides the token, line and
        /// certificate entries. Saving binary, the rendering toggle and the difference-viewer
        /// entries follow.
        /// </summary>
        private void OnDataAsciiTextBoxMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && !string.Empty.Equals(DataAsciiTextBox.Text))
            {
                ContextMenuItems Items = ContextMenuItems.CopyAll | ContextMenuItems.Find;

                string SelectedText = DataAsciiTextBox.SelectedText;
                if (!string.Empty.Equals(SelectedText))
                {
                    Items |= ContextMenuItems.CopySelection;
                }
                else
                {
                    int MouseLocationCharIndex = DataAsciiTextBox.GetCharIndexFromPosition(e.Location);
                    int MouseLocationLine = DataAsciiTextBox.GetLineFromCharIndex(MouseLocationCharIndex);

                    m_SelectedPem = StringHelper.TryGetCertificateFromRichTextBox(DataAsciiTextBox, MouseLocationLine);
                    if (!string.IsNullOrEmpty(m_SelectedPem))
                    {
                        Items |= ContextMenuItems.ShowCertificate;
                    }

                    // A token is taken only at a valid character that is not a newline.
                    // ExtractToken also reports whether the token is a number, which chooses Copy
                    // number over Copy word.
                    if (MouseLocationCharIndex >= 0 && DataAsciiTextBox.Text[MouseLocationCharIndex] != '\n')
                    {
                        bool IsNumber;
                        m_TokenUnderMouseInDataAsciiTextBox = DataAsciiTextBox.Text.ExtractToken(MouseLocationCharIndex, out IsNumber);
                        if (!string.Empty.Equals(m_TokenUnderMouseInDataAsciiTextBox))
                        {
                            Items |= IsNumber ? ContextMenuItems.CopyNumber : ContextMenuItems.CopyWord;
                        }
                    }
                    // Copy line needs a line with more than one character.
                    if (MouseLocationLine >= 0 && MouseLocationLine < DataAsciiTextBox.Lines.Length && DataAsciiTextBox.Lines[MouseLocationLine].Length > 1)
                    {
                        m_LineUnderMouseInDataAsciiTextBox = MouseLocationLine;
                        Items |= ContextMenuItems.CopyLine;
                    }
                }
                if (m_SelectedItemData != null)
                {
                    if (m_SelectedItemData.Item.IsMessage || m_SelectedItemData.Item.IsPropertySetBuffer)
                    {
                        if (m_SelectedItemData.Item.Buffer != null && m_SelectedItemData.Item.Buffer.Length != 0)
                        {
                            Items |= ContextMenuItems.SaveBinaryData;
                        }
                    }
                }

                // Adds the rendering entry that matches the current mode.
                Items |= m_AsciiTryShowStore ? ContextMenuItems.AsciiTryStore : ContextMenuItems.AsciiEscapedText;

                if (m_DifferenceViewerSupported)
                {
                    Items |= ContextMenuItems.DiffViewerSelectLeft;
                    if (m_DifferenceViewerSelected)
                    {
                        Items |= ContextMenuItems.DiffViewerCompare;
                    }
                }

                m_ContextMenu = MainForm.CreateCommonContextMenu(Items);
                m_ContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(OnDataAsciiTextBoxMenuItemClicked);
                m_ContextMenu.Show(this, new Point(e.Location.X, e.Location.Y + HorizontalSplitter.SplitterDistance + ItemDataAsciiTabPage.Location.Y + DataAsciiTextBox.Location.Y));
            }
        }

        /// <summary>
        /// Dispatches ASCII pane menu clicks.
        /// </summary>
        private void OnDataAsciiTextBoxMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem != null && e.ClickedItem.Tag != null && e.ClickedItem.Tag is ContextMenuTags)
            {
                if (e.ClickedItem.Tag.Equals(ContextMenuTags.SaveBinaryData))
                {
                    if (m_SelectedItemData != null && (m_SelectedItemData.Item.IsMessage || m_SelectedItemData.Item.IsPropertySetBuffer) && m_SelectedItemData.Item.Buffer != null && m_SelectedItemData.Item.Buffer.Length != 0)
                    {
                        SaveSelectedItemDataToFile(m_SelectedItemData.Item.Buffer);
                    }
                }
                else
                {
                    if (e.ClickedItem.Tag.Equals(ContextMenuTags.CopyAll))
                    {
                        // The rich text box stores line breaks as "\n". They are turned into
                        // Environment.NewLine for the clipboard.
                        Clipboard.SetText(DataAsciiTextBox.Text.Replace("\n", Environment.NewLine));
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.CopySelection))
                    {
                        Clipboard.SetText(DataAsciiTextBox.SelectedText.Replace("\n", Environment.NewLine));
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.CopyLine))
                    {
                        // Uses the line index saved at right-click, not the current mouse
                        // position.
                        Clipboard.SetText(DataAsciiTextBox.Lines[m_LineUnderMouseInDataAsciiTextBox]);
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.CopyWord) || e.ClickedItem.Tag.Equals(ContextMenuTags.CopyNumber))
                    {
                        Clipboard.SetText(m_TokenUnderMouseInDataAsciiTextBox);
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.Find))
                    {
                        OnSearchFilterEvent(m_SearchControl, new SearchFilterEventArgs());
                        m_SearchControl.Restart();
                        m_SearchControl.Location = new Point(DataAsciiTextBox.Width - m_SearchControl.Width - SCROLLBAR_WIDTH - 2, 0);
                        DataAsciiTextBox.Controls.Add(m_SearchControl);
                        m_SearchControl.Focus();
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.AsciiTryStore))
                    {
                        // Switching modes re-renders the current buffer at once, and the mode then
                        // stays for later selections.
                        m_AsciiTryShowStore = true;
                        if (m_SelectedItemData != null && m_SelectedItemData.Item != null && m_SelectedItemData.Item.Buffer != null)
                        {
                            string Dump = (m_SelectedItemData.Item.Buffer.TryGetDottedNotation(100));
                            if (!string.IsNullOrEmpty(Dump))
                            {
                                DataAsciiTextBox.Text = Dump;
                            }
                            else
                            {
                                DataAsciiTextBox.Text = m_SelectedItemData.Item.Buffer.ConvertBufferToEscapedText();
                            }
                        }
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.AsciiEscapedText))
                    {
                        m_AsciiTryShowStore = false;
                        if (m_SelectedItemData != null && m_SelectedItemData.Item != null && m_SelectedItemData.Item.Buffer != null)
                        {
                            DataAsciiTextBox.Text = m_SelectedItemData.Item.Buffer.ConvertBufferToEscapedText();
                        }
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.DiffViewerSelectLeft) || e.ClickedItem.Tag.Equals(ContextMenuTags.DiffViewerCompare))
                    {
                        if (m_DifferenceViewerAction != null)
                        {
                            // The first argument is true for select-left and false for compare.
                            // The pane's text is passed as both text arguments.
                            m_DifferenceViewerAction(this, new DifferenceViewerEventArgs(e.ClickedItem.Tag.Equals(ContextMenuTags.DiffViewerSelectLeft), "Data ASCII", DataAsciiTextBox.Text, DataAsciiTextBox.Text));
                        }
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.ShowCertifcate) && !string.IsNullOrEmpty(m_SelectedPem))
                    {
                        NativeCode.Wrapper.TraceDecodedCertificate info;
                        if (NativeCode.Wrapper.DecodePemCertificate(m_SelectedPem, out info) == 0)
                        {
                            ShowCertificate form = new ShowCertificate(info, m_SelectedPem);
                            form.ShowDialog();
                        }
                        else
                        {
                            MessageBox.Show(Resources.ErrorDecodeCertificateFailed, Resources.MessageCaption);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the raw bytes only after the dialog returns OK. Write errors are not caught here.
        /// </summary>
        private static void SaveSelectedItemDataToFile(byte[] data)
        {
            SaveFileDialog SaveFileDialog = new SaveFileDialog();
            SaveFileDialog.Filter = Resources.FileDescriptionBinary + "|" + Resources.FileFilterExtensionBinary + "|" + Resources.FileDescriptionAllFiles + "|" + Resources.FileFilterExtensionAllFiles;
            SaveFileDialog.Title = Resources.FileSaveDialogTitle;
            if (SaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                System.IO.File.WriteAllBytes(SaveFileDialog.FileName, data);
            }
        }

        /// <summary>
        /// Recursively turns an extended property's dotted pairs into tree rows, consuming pairs
        /// while their addresses lie under ActiveAddress. A pair directly under ActiveAddress
        /// becomes a leaf. A deeper path with a single entry becomes one flattened leaf. Otherwise
        /// a node is made for the next segment, with its subtree built under the longer prefix.
        /// Example: a.b=1, a.c=2, d=3 gives node a {b=1, c=2} and leaf d=3.
        /// </summary>
        private static List<ListViewProperties.PropertyItemTag> GetPropertySubTree(string[] ValuePairs, ref int ValuePairIndex, string PropertyName, string StreamName, int StreamId, string ActiveAddress, int Indent)
        {
            List<ListViewProperties.PropertyItemTag> PropertyItemTags = new List<ListViewProperties.PropertyItemTag>();
            while (ValuePairIndex < ValuePairs.Length)
            {
                string Address;
                string Value;
                int Index = ValuePairs[ValuePairIndex].IndexOf('=');
                if (Index != -1)
                {
                    Address = ValuePairs[ValuePairIndex].Substring(0, Index);
                    Value = ValuePairs[ValuePairIndex].Substring(Index + 1);
                }
                else
                {
                    Address = ValuePairs[ValuePairIndex];
                    Value = "";
                }
                // Pairs with an empty address are skipped.
                if (Address.Length > 0)
                {
                    Index = Address.LastIndexOf('.');
                    string HostAddress;
                    string ShortAddress;
                    if (Index != -1)
                    {
                        HostAddress = Address.Substring(0, Index + 1);
                        ShortAddress = Address.Substring(Index + 1);
                    }
                    else
                    {
                        HostAddress = "";
                        ShortAddress = Address;
                    }
                    // The address's parent path equals the open prefix, so the pair is a direct
                    // child leaf.
                    if (HostAddress.Equals(ActiveAddress))
                    {
                        PropertyItemTags.Add(new ListViewProperties.PropertyItemTag(PropertyName + "." + ActiveAddress + ShortAddress, ShortAddress, Value, StreamName, StreamId, Indent + 1, null, null));
                        ValuePairIndex++;
                    }
                    else if (ValuePairIndex + 1 < ValuePairs.Length && IsSingleSubStore(ActiveAddress, Address, ValuePairs[ValuePairIndex + 1]))
                    {
                        // Flattened leaf: at prefix "", the pair x.y=1 followed by z=2 shows as
                        // one leaf named "x.y" instead of a node x with a single child.
                        ShortAddress = Address.Substring(ActiveAddress.Length);
                        PropertyItemTags.Add(new ListViewProperties.PropertyItemTag(PropertyName + "." + ActiveAddress + ShortAddress, ShortAddress, Value, StreamName, StreamId, Indent + 1, null, null));
                        ValuePairIndex++;
                    }
                    else
                    {
                        // An address outside the open prefix ends this level. The caller resumes
                        // at the same index through the shared ref.
                        if (!Address.StartsWith(ActiveAddress))
                        {
                            break;
                        }
                        ShortAddress = Address.Substring(ActiveAddress.Length);
                        Index = ShortAddress.IndexOf('.');
                        if (Index != -1)
                        {
                            ShortAddress = ShortAddress.Substring(0, Index);
                        }
                        // The node's summary is read from the current pair before the recursion
                        // advances the shared index. After the call, the index points past the
                        // whole subtree.
                        PropertyItemTags.Add(
                            new ListViewProperties.PropertyItemTag(
                                PropertyName + "." + ActiveAddress + ShortAddress,
                                ShortAddress,
                                SummarizedPropertyValue(ShortAddress, ValuePairs, ValuePairIndex),
                                StreamName,
                                StreamId,
                                Indent + 1,
                                GetPropertySubTree(ValuePairs, ref ValuePairIndex, PropertyName, StreamName, StreamId, ActiveAddress + ShortAddress + ".", Indent + 1),
                                null));
                    }
                }
                else
                {
                    ValuePairIndex++;
                }
            }
            return PropertyItemTags;
        }

        /// <summary>
        /// True when Address lies at least one dot deeper under ActiveAddress and the next pair
        /// does not start with the same first segment, meaning the group would hold a single entry.
        /// Example at prefix "": "x.y" followed by "x.z" gives false, and followed by "z" gives
        /// true.
        /// </summary>
        private static bool IsSingleSubStore(string ActiveAddress, string Address, string NextAddress)
        {
            if (!Address.StartsWith(ActiveAddress))
            {
                return false;
            }
            string RestAddress = Address.Substring(ActiveAddress.Length);
            int Index = RestAddress.IndexOf('.');
            if (Index == -1)
            {
                return false;
            }
            if (NextAddress.StartsWith(ActiveAddress + RestAddress.Substring(0, Index)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The pair must split into exactly two parts on '='. A pair without '=', or with a value
        /// containing '=', gives "".
        /// </summary>
        private static string SummarizedPropertyValue(string PropertyName, string[] ValuePairs, int ValuePairIndex)
        {
            string[] ValuePair = ValuePairs[ValuePairIndex].Split(new char[] { '=' });
            if (ValuePair.Length == 2)
            {
                return SummarizedPropertyValue(PropertyName, ValuePair[0], ValuePair[1], ValuePairs, ValuePairIndex);
            }
            return "";
        }

        /// <summary>
        /// Only telLocalAddress, address and destinationAddress are summarized. dialString gives
        /// its value plus a display name and "[restricted]" from the following pairs. iri gives its
        /// value. displayName gives "iri (name)" when the next pair is the iri. ValuePairIndex is a
        /// copy, so the lookahead does not move the caller. Example: x.dialString=123,
        /// x.displayName=Bob, x.restricted=true give "123 (Bob) [restricted]".
        /// </summary>
        private static string SummarizedPropertyValue(string PropertyName, string Address, string Value, string[] ValuePairs, int ValuePairIndex)
        {
            string RetVal = "";
            if (PropertyName.Equals("telLocalAddress") || PropertyName.Equals("address") || PropertyName.Equals("destinationAddress"))
            {
                if (Address.EndsWith("dialString"))
                {
                    RetVal = Value;
                    ValuePairIndex++;
                    if (ValuePairIndex < ValuePairs.Length)
                    {
                        string DisplayName = SummarizedPropertySubValue(Address, ValuePairs[ValuePairIndex], "displayName");
                        if (DisplayName != null)
                        {
                            RetVal += " (" + DisplayName + ")";
                            ValuePairIndex++;
                        }
                    }
                    if (ValuePairIndex < ValuePairs.Length)
                    {
                        string Restricted = SummarizedPropertySubValue(Address, ValuePairs[ValuePairIndex], "restricted");
                        if (Restricted != null && Restricted.Equals("true"))
                        {
                            RetVal += " [restricted]";
                            ValuePairIndex++;
                        }
                    }
                }
                else if (Address.EndsWith("iri"))
                {
                    RetVal = Value;
                }
                else if (Address.EndsWith("displayName"))
                {
                    ValuePairIndex++;
                    if (ValuePairIndex < ValuePairs.Length)
                    {
                        string Iri = SummarizedPropertySubValue(Address, ValuePairs[ValuePairIndex], "iri");
                        if (Iri != null)
                        {
                            RetVal = Iri + " (" + Value + ")";
                        }
                    }
                }
            }
            return RetVal;
        }

        /// <summary>
        /// Returns the value of ValuePair when its key ends with Reference and has the same prefix
        /// before the last dot as Address, or when neither has a dot. Otherwise it returns null.
        /// Example: Address "x.dialString" with "x.displayName=Bob" gives "Bob", while
        /// "y.displayName=Bob" gives null.
        /// </summary>
        private static string SummarizedPropertySubValue(string Address, string ValuePair, string Reference)
        {
            string[] Split = ValuePair.Split(new char[] { '=' });
            if (Split.Length == 2 && Split[0].EndsWith(Reference))
            {
                int Index1 = Address.LastIndexOf('.');
                int Index2 = Split[0].LastIndexOf('.');
                if (Index1 == -1 && Index2 == -1 || (Index1 == Index2 && Address.Substring(0, Index1).Equals(Split[0].Substring(0, Index2))))
                {
                    return Split[1];
                }
            }
            return null;
        }

        /// <summary>
        /// Renders one pair as lines of an indented tree, given the path left open by earlier
        /// pairs. It closes levels until Address starts with ActiveAddress, strips that prefix,
        /// opens one level per remaining segment with two more spaces of indent, and writes "leaf =
        /// value". Example: a.b=1, a.c=2, d=3 give "a", "  b = 1", "  c = 2", "d = 3".
        /// </summary>
        private static List<string> AddressValuePairToTree(string Address, string Value, ref string ActiveAddress, ref string Indent)
        {
            List<string> AbsoluteValuePairs = new List<string>();
            // Each pass closes one segment and removes two spaces of indent. It stops once the
            // first ActiveAddress.Length characters of Address match, or when nothing is open.
            while (!ActiveAddress.Equals("") && string.Compare(Address, 0, ActiveAddress, 0, ActiveAddress.Length) != 0)
            {
                if (ActiveAddress.EndsWith("."))
                {
                    ActiveAddress = ActiveAddress.Substring(0, ActiveAddress.Length - 1);
                }
                int Index = ActiveAddress.LastIndexOf('.');
                if (Index != -1)
                {
                    ActiveAddress = ActiveAddress.Substring(0, Index + 1);
                    if (Indent.Length >= 2)
                    {
                        Indent = Indent.Substring(0, Indent.Length - 2);
                    }
                    else
                    {
                        Indent = "";
                    }
                }
                else
                {
                    ActiveAddress = "";
                    Indent = "";
                }
            }
            if (!ActiveAddress.Equals(""))
            {
                Address = Address.Substring(ActiveAddress.Length);
                if (Address.StartsWith("."))
                {
                    Address = Address.Substring(1);
                }
            }
            int IndexOfDot;
            // Each remaining segment before the last dot becomes a heading line at the current
            // indent and deepens both the open path and the indent.
            while ((IndexOfDot = Address.IndexOf('.')) != -1)
            {
                string ShortAddress = Address.Substring(0, IndexOfDot);
                Address = Address.Substring(IndexOfDot + 1);
                AbsoluteValuePairs.Add(Indent + ShortAddress);
                ActiveAddress = ActiveAddress + ShortAddress + ".";
                Indent = Indent + "  ";
            }
            AbsoluteValuePairs.Add(Indent + Address + " = " + Value);
            return AbsoluteValuePairs;
        }

        /// <summary>
        /// Works like browser history: entries after the current one are dropped before the push,
        /// and empty views are not recorded. Example: [V0, V1, V2] with V0 current, pushing V3
        /// gives [V0, V3]. When the current view is not in history, nothing is dropped.
        /// </summary>
        private void AddToHistory(StreamsView CurrentItems, StreamsView NewItems)
        {
            if (m_HistoryList != null)
            {
                int Index = m_HistoryList.IndexOf(CurrentItems);
                if (Index != -1 && Index != m_HistoryList.Count - 1)
                {
                    m_HistoryList.RemoveRange(Index + 1, m_HistoryList.Count - Index - 1);
                }
            }
            else
            {
                m_HistoryList = new List<StreamsView>();
            }
            if (NewItems.Streams.Count != 0)
            {
                m_HistoryList.Add(NewItems);
            }
        }

        /// <summary>
        /// Reads the window's style word through GetWindowLong with GWL_STYLE and returns whether
        /// the WS_VSCROLL bit is set.
        /// </summary>
        public static bool IsHScrollbarVisible(IntPtr hWnd)
        {
            int Style = WS_VSCROLL;
            return (GetWindowLong(hWnd, GWL_STYLE) & Style) != 0;
        }

        /// <summary>
        /// Holds components such as PropertyImageList so that Dispose releases them with the
        /// control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The order in which tab pages are added fixes the TabPages indices used
        /// elsewhere: 0 Properties, 1 Text, 2 Data(Hex), 3 Data(Ascii). Both lists are virtual and
        /// owner-drawn, and their events are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpertStreamControl));
            this.HorizontalSplitter = new System.Windows.Forms.SplitContainer();
            this.ItemListView = new CustomControls.ListViewMultiImage();
            this.ItemListHeaderImageNavigate = new System.Windows.Forms.ColumnHeader();
            this.ItemListHeaderImageFlag = new System.Windows.Forms.ColumnHeader();
            this.ItemListHeaderImageItem = new System.Windows.Forms.ColumnHeader();
            this.ItemListHeaderImageLinkType = new System.Windows.Forms.ColumnHeader();
            this.ItemListHeaderTime = new System.Windows.Forms.ColumnHeader();
            this.ItemListHeaderStream = new System.Windows.Forms.ColumnHeader();
            this.ItemListHeaderMessage = new System.Windows.Forms.ColumnHeader();
            this.ItemDetailsTab = new CustomControls.FlatTabControl();
            this.ItemPropertiesTabPage = new System.Windows.Forms.TabPage();
            this.PropertyListView = new CustomControls.ListViewProperties();
            this.PropertyListHeaderName = new System.Windows.Forms.ColumnHeader();
            this.PropertyListHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.PropertyListHeaderStream = new System.Windows.Forms.ColumnHeader();
            this.PropertyImageList = new System.Windows.Forms.ImageList(this.components);
            this.ItemDataTabPage = new System.Windows.Forms.TabPage();
            this.DataListView = new CustomControls.FlatListViewHeader();
            this.DataListHeaderOffset = new System.Windows.Forms.ColumnHeader();
            this.DataListHeaderDataHex = new System.Windows.Forms.ColumnHeader();
            this.DataListHeaderDataAscii = new System.Windows.Forms.ColumnHeader();
            this.ItemDataAsciiTabPage = new System.Windows.Forms.TabPage();
            this.DataAsciiPanel = new System.Windows.Forms.Panel();
            this.DataAsciiTextBox = new System.Windows.Forms.RichTextBox();
            this.ItemTextTabPage = new System.Windows.Forms.TabPage();
            this.TextPanel = new System.Windows.Forms.Panel();
            this.TextTextBox = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.HorizontalSplitter)).BeginInit();
            this.HorizontalSplitter.Panel1.SuspendLayout();
            this.HorizontalSplitter.Panel2.SuspendLayout();
            this.HorizontalSplitter.SuspendLayout();
            this.ItemDetailsTab.SuspendLayout();
            this.ItemPropertiesTabPage.SuspendLayout();
            this.ItemDataTabPage.SuspendLayout();
            this.ItemDataAsciiTabPage.SuspendLayout();
            this.DataAsciiPanel.SuspendLayout();
            this.ItemTextTabPage.SuspendLayout();
            this.TextPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // HorizontalSplitter
            // 
            this.HorizontalSplitter.BackColor = System.Drawing.SystemColors.Window;
            this.HorizontalSplitter.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HorizontalSplitter.Location = new System.Drawing.Point(0, 0);
            this.HorizontalSplitter.Name = "HorizontalSplitter";
            this.HorizontalSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // HorizontalSplitter.Panel1
            // 
            this.HorizontalSplitter.Panel1.BackColor = System.Drawing.SystemColors.Window;
            this.HorizontalSplitter.Panel1.Controls.Add(this.ItemListView);
            // 
            // HorizontalSplitter.Panel2
            // 
            this.HorizontalSplitter.Panel2.BackColor = System.Drawing.SystemColors.Window;
            this.HorizontalSplitter.Panel2.Controls.Add(this.ItemDetailsTab);
            this.HorizontalSplitter.Size = new System.Drawing.Size(629, 340);
            this.HorizontalSplitter.SplitterDistance = 209;
            this.HorizontalSplitter.TabIndex = 0;
            this.HorizontalSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.OnHorizontalSplitterMoved);
            // 
            // ItemListView
            // 
            this.ItemListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ItemListHeaderImageNavigate,
            this.ItemListHeaderImageFlag,
            this.ItemListHeaderImageItem,
            this.ItemListHeaderImageLinkType,
            this.ItemListHeaderTime,
            this.ItemListHeaderStream,
            this.ItemListHeaderMessage});
            this.ItemListView.FullRowSelect = true;
            this.ItemListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ItemListView.Location = new System.Drawing.Point(0, 0);
            this.ItemListView.MultiSelect = false;
            this.ItemListView.Name = "ItemListView";
            this.ItemListView.OwnerDraw = true;
            this.ItemListView.Size = new System.Drawing.Size(629, 206);
            this.ItemListView.TabIndex = 0;
            this.ItemListView.UseCompatibleStateImageBehavior = false;
            this.ItemListView.View = System.Windows.Forms.View.Details;
            this.ItemListView.VirtualMode = true;
            this.ItemListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.OnItemListViewRetrieveVirtualItem);
            this.ItemListView.SelectedIndexChanged += new System.EventHandler(this.OnItemListViewSelectedIndexChanged);
            this.ItemListView.DoubleClick += new System.EventHandler(this.OnItemListViewDoubleClick);
            this.ItemListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnItemListViewMouseUp);
            this.ItemListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnItemListViewKeyDown);
            // 
            // ItemListHeaderImageNavigate
            // 
            this.ItemListHeaderImageNavigate.Text = global::ralroRel.Properties.Resources.Empty;
            this.ItemListHeaderImageNavigate.Width = 20;
            // 
            // ItemListHeaderImageFlag
            // 
            this.ItemListHeaderImageFlag.Text = global::ralroRel.Properties.Resources.Empty;
            this.ItemListHeaderImageFlag.Width = 20;
            // 
            // ItemListHeaderImageItem
            // 
            this.ItemListHeaderImageItem.Text = global::ralroRel.Properties.Resources.Empty;
            this.ItemListHeaderImageItem.Width = 20;
            // 
            // ItemListHeaderImageLinkType
            // 
            this.ItemListHeaderImageLinkType.Text = global::ralroRel.Properties.Resources.Empty;
            this.ItemListHeaderImageLinkType.Width = 20;
            // 
            // ItemListHeaderTime
            // 
            this.ItemListHeaderTime.Text = "Date/Time";
            this.ItemListHeaderTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ItemListHeaderTime.Width = 80;
            // 
            // ItemListHeaderStream
            // 
            this.ItemListHeaderStream.Text = "Stream";
            this.ItemListHeaderStream.Width = 100;
            // 
            // ItemListHeaderMessage
            // 
            this.ItemListHeaderMessage.Text = "Message / Property / Link";
            this.ItemListHeaderMessage.Width = 250;
            // 
            // ItemDetailsTab
            // 
            this.ItemDetailsTab.Controls.Add(this.ItemPropertiesTabPage);
            this.ItemDetailsTab.Controls.Add(this.ItemTextTabPage);
            this.ItemDetailsTab.Controls.Add(this.ItemDataTabPage);
            this.ItemDetailsTab.Controls.Add(this.ItemDataAsciiTabPage);
            this.ItemDetailsTab.FullBorder = true;
            this.ItemDetailsTab.Location = new System.Drawing.Point(3, 3);
            this.ItemDetailsTab.Name = "ItemDetailsTab";
            this.ItemDetailsTab.SelectedIndex = 0;
            this.ItemDetailsTab.Size = new System.Drawing.Size(623, 121);
            this.ItemDetailsTab.TabIndex = 0;
            // 
            // ItemPropertiesTabPage
            // 
            this.ItemPropertiesTabPage.Controls.Add(this.PropertyListView);
            this.ItemPropertiesTabPage.Location = new System.Drawing.Point(4, 25);
            this.ItemPropertiesTabPage.Name = "ItemPropertiesTabPage";
            this.ItemPropertiesTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.ItemPropertiesTabPage.Size = new System.Drawing.Size(615, 92);
            this.ItemPropertiesTabPage.TabIndex = 0;
            this.ItemPropertiesTabPage.Text = "Properties";
            this.ItemPropertiesTabPage.UseVisualStyleBackColor = true;
            // 
            // PropertyListView
            // 
            this.PropertyListView.BackColorEvenRows = System.Drawing.SystemColors.InactiveBorder;
            this.PropertyListView.BackColorOddRows = System.Drawing.SystemColors.Window;
            this.PropertyListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.PropertyListHeaderName,
            this.PropertyListHeaderValue,
            this.PropertyListHeaderStream});
            this.PropertyListView.FullRowSelect = true;
            this.PropertyListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.PropertyListView.Location = new System.Drawing.Point(4, 5);
            this.PropertyListView.MultiSelect = false;
            this.PropertyListView.Name = "PropertyListView";
            this.PropertyListView.OwnerDraw = true;
            this.PropertyListView.Size = new System.Drawing.Size(607, 82);
            this.PropertyListView.SmallImageList = this.PropertyImageList;
            this.PropertyListView.TabIndex = 0;
            this.PropertyListView.UseCompatibleStateImageBehavior = false;
            this.PropertyListView.View = System.Windows.Forms.View.Details;
            this.PropertyListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnPropertyListViewMouseUp);
            // 
            // PropertyListHeaderName
            // 
            this.PropertyListHeaderName.Text = "Name";
            this.PropertyListHeaderName.Width = 100;
            // 
            // PropertyListHeaderValue
            // 
            this.PropertyListHeaderValue.Text = "Value";
            this.PropertyListHeaderValue.Width = 100;
            // 
            // PropertyListHeaderStream
            // 
            this.PropertyListHeaderStream.Text = "Stream";
            this.PropertyListHeaderStream.Width = 281;
            // 
            // PropertyImageList
            // 
            this.PropertyImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("PropertyImageList.ImageStream")));
            this.PropertyImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.PropertyImageList.Images.SetKeyName(0, "ImageEmpty.ico");
            this.PropertyImageList.Images.SetKeyName(1, "TreeCollapsed.ico");
            this.PropertyImageList.Images.SetKeyName(2, "TreeExpanded.ico");
            // 
            // ItemDataTabPage
            // 
            this.ItemDataTabPage.Controls.Add(this.DataListView);
            this.ItemDataTabPage.Location = new System.Drawing.Point(4, 25);
            this.ItemDataTabPage.Name = "ItemDataTabPage";
            this.ItemDataTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.ItemDataTabPage.Size = new System.Drawing.Size(615, 92);
            this.ItemDataTabPage.TabIndex = 1;
            this.ItemDataTabPage.Text = "Data(Hex)";
            this.ItemDataTabPage.UseVisualStyleBackColor = true;
            // 
            // DataListView
            // 
            this.DataListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.DataListHeaderOffset,
            this.DataListHeaderDataHex,
            this.DataListHeaderDataAscii});
            this.DataListView.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DataListView.FullRowSelect = true;
            this.DataListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.DataListView.Location = new System.Drawing.Point(4, 4);
            this.DataListView.Name = "DataListView";
            this.DataListView.OwnerDraw = true;
            this.DataListView.Size = new System.Drawing.Size(608, 85);
            this.DataListView.TabIndex = 0;
            this.DataListView.UseCompatibleStateImageBehavior = false;
            this.DataListView.View = System.Windows.Forms.View.Details;
            this.DataListView.VirtualMode = true;
            this.DataListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.OnDataListViewRetrieveVirtualItem);
            this.DataListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnDataListViewMouseUp);
            // 
            // DataListHeaderOffset
            // 
            this.DataListHeaderOffset.Text = "Offset";
            this.DataListHeaderOffset.Width = 60;
            // 
            // DataListHeaderDataHex
            // 
            this.DataListHeaderDataHex.Text = "Data (Hex)";
            this.DataListHeaderDataHex.Width = 200;
            // 
            // DataListHeaderDataAscii
            // 
            this.DataListHeaderDataAscii.Text = "Data (ASCII)";
            this.DataListHeaderDataAscii.Width = 280;
            // 
            // ItemDataAsciiTabPage
            // 
            this.ItemDataAsciiTabPage.Controls.Add(this.DataAsciiPanel);
            this.ItemDataAsciiTabPage.Location = new System.Drawing.Point(4, 25);
            this.ItemDataAsciiTabPage.Name = "ItemDataAsciiTabPage";
            this.ItemDataAsciiTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.ItemDataAsciiTabPage.Size = new System.Drawing.Size(615, 92);
            this.ItemDataAsciiTabPage.TabIndex = 2;
            this.ItemDataAsciiTabPage.Text = "Data(Ascii)";
            this.ItemDataAsciiTabPage.UseVisualStyleBackColor = true;
            // 
            // DataAsciiPanel
            // 
            this.DataAsciiPanel.BackColor = System.Drawing.SystemColors.Window;
            this.DataAsciiPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DataAsciiPanel.Controls.Add(this.DataAsciiTextBox);
            this.DataAsciiPanel.Location = new System.Drawing.Point(0, 0);
            this.DataAsciiPanel.Name = "DataAsciiPanel";
            this.DataAsciiPanel.Size = new System.Drawing.Size(609, 86);
            this.DataAsciiPanel.TabIndex = 0;
            // 
            // DataAsciiTextBox
            // 
            this.DataAsciiTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.DataAsciiTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DataAsciiTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataAsciiTextBox.Location = new System.Drawing.Point(0, 0);
            this.DataAsciiTextBox.Name = "DataAsciiTextBox";
            this.DataAsciiTextBox.ReadOnly = true;
            this.DataAsciiTextBox.Size = new System.Drawing.Size(607, 84);
            this.DataAsciiTextBox.TabIndex = 0;
            this.DataAsciiTextBox.Text = global::ralroRel.Properties.Resources.Empty;
            this.DataAsciiTextBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnDataAsciiTextBoxMouseUp);
            // 
            // ItemTextTabPage
            // 
            this.ItemTextTabPage.Controls.Add(this.TextPanel);
            this.ItemTextTabPage.Location = new System.Drawing.Point(4, 25);
            this.ItemTextTabPage.Name = "ItemTextTabPage";
            this.ItemTextTabPage.Size = new System.Drawing.Size(615, 92);
            this.ItemTextTabPage.TabIndex = 3;
            this.ItemTextTabPage.Text = "Text";
            this.ItemTextTabPage.UseVisualStyleBackColor = true;
            // 
            // TextPanel
            // 
            this.TextPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextPanel.Controls.Add(this.TextTextBox);
            this.TextPanel.Location = new System.Drawing.Point(0, 0);
            this.TextPanel.Name = "TextPanel";
            this.TextPanel.Size = new System.Drawing.Size(609, 86);
            this.TextPanel.TabIndex = 0;
            // 
            // TextTextBox
            // 
            this.TextTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.TextTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextTextBox.Location = new System.Drawing.Point(0, 0);
            this.TextTextBox.Name = "TextTextBox";
            this.TextTextBox.ReadOnly = true;
            this.TextTextBox.Size = new System.Drawing.Size(607, 84);
            this.TextTextBox.TabIndex = 0;
            this.TextTextBox.Text = global::ralroRel.Properties.Resources.Empty;
            // 
            // ExpertStreamControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.HorizontalSplitter);
            this.Name = "ExpertStreamControl";
            this.Size = new System.Drawing.Size(629, 340);
            this.HorizontalSplitter.Panel1.ResumeLayout(false);
            this.HorizontalSplitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HorizontalSplitter)).EndInit();
            this.HorizontalSplitter.ResumeLayout(false);
            this.ItemDetailsTab.ResumeLayout(false);
            this.ItemPropertiesTabPage.ResumeLayout(false);
            this.ItemDataTabPage.ResumeLayout(false);
            this.ItemDataAsciiTabPage.ResumeLayout(false);
            this.DataAsciiPanel.ResumeLayout(false);
            this.ItemTextTabPage.ResumeLayout(false);
            this.TextPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Child controls and column headers created in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.SplitContainer HorizontalSplitter;
        private CustomControls.ListViewMultiImage ItemListView;
        private System.Windows.Forms.ColumnHeader ItemListHeaderImageNavigate;
        private System.Windows.Forms.ColumnHeader ItemListHeaderImageFlag;
        private System.Windows.Forms.ColumnHeader ItemListHeaderImageItem;
        private System.Windows.Forms.ColumnHeader ItemListHeaderImageLinkType;
        private System.Windows.Forms.ColumnHeader ItemListHeaderTime;
        private System.Windows.Forms.ColumnHeader ItemListHeaderStream;
        private System.Windows.Forms.ColumnHeader ItemListHeaderMessage;
        private CustomControls.FlatTabControl ItemDetailsTab;
        private System.Windows.Forms.TabPage ItemPropertiesTabPage;
        private System.Windows.Forms.TabPage ItemDataTabPage;
        private System.Windows.Forms.TabPage ItemDataAsciiTabPage;
        private CustomControls.ListViewProperties PropertyListView;
        private System.Windows.Forms.ColumnHeader PropertyListHeaderName;
        private System.Windows.Forms.ColumnHeader PropertyListHeaderValue;
        private System.Windows.Forms.ColumnHeader PropertyListHeaderStream;
        private CustomControls.FlatListViewHeader DataListView;
        private System.Windows.Forms.ColumnHeader DataListHeaderOffset;
        private System.Windows.Forms.ColumnHeader DataListHeaderDataHex;
        private System.Windows.Forms.ColumnHeader DataListHeaderDataAscii;
        private System.Windows.Forms.Panel DataAsciiPanel;
        private System.Windows.Forms.RichTextBox DataAsciiTextBox;
        private System.Windows.Forms.ImageList PropertyImageList;
        private System.Windows.Forms.TabPage ItemTextTabPage;
        private System.Windows.Forms.Panel TextPanel;
        private System.Windows.Forms.RichTextBox TextTextBox;

        /// <summary>
        /// How a linked stream relates to the history entries around the current view. It picks the
        /// back and forward icons on link rows.
        /// </summary>
        private enum HistoryRelation
        {
            None,
            Previous,
            Next
        }

        /// <summary>
        /// One displayed row: the stream item plus its stream's name, id and background color, so
        /// rows from merged streams can be told apart.
        /// </summary>
        private class ItemData
        {
            private string m_StreamName;
            private int m_Id;
            private Color m_BackColor;
            
            private Streams.IStreamItem m_Item;

            public ItemData(string StreamName, int Id, Color BackColor, Streams.IStreamItem Item)
            {
                m_StreamName = StreamName;
                m_Id = Id;
                m_BackColor = BackColor;
                m_Item = Item;
            }

            public string Name
            {
                get { return m_StreamName; }
            }

            public int Id
            {
                get { return m_Id; }
            }

            public Color BackColor
            {
                get { return m_BackColor; }
            }

            public Streams.IStreamItem Item
            {
                get { return m_Item; }
            }
        }

        /// <summary>
        /// A stream within a view together with its assigned color. Ended is copied from the stream
        /// at creation and later latched by StreamContentChanged.
        /// </summary>
        private class StreamInfo
        {
            private Streams.IStream m_Stream;
            private Color m_BackColor;
            private bool m_Ended;

            public StreamInfo(Streams.IStream Stream, Color BackColor)
            {
                m_Stream = Stream;
                m_BackColor = BackColor;
                m_Ended = Stream.Ended;
            }

            public Streams.IStream Stream
            {
                get { return m_Stream; }
            }

            public Color BackColor
            {
                get { return m_BackColor; }
            }

            public bool Ended
            {
                get { return m_Ended; }
                set { m_Ended = value; }
            }
        }

        /// <summary>
        /// The unit of history: the streams shown together, plus the selected item, top item and
        /// property expand state saved when the view is left.
        /// </summary>
        private class StreamsView
        {
            private List<StreamInfo> m_Streams;
            private Streams.IStreamItem m_SelectedStreamItem;
            private Streams.IStreamItem m_StreamTopItem;
            private List<ListViewProperties.PropertyDisplayState> m_PropertyState;

            public StreamsView()
            {
                m_Streams = new List<StreamInfo>();
                m_SelectedStreamItem = null;
                m_StreamTopItem = null;
                m_PropertyState = new List<ListViewProperties.PropertyDisplayState>();
            }

            public List<StreamInfo> Streams
            {
                get { return m_Streams; }
            }

            public Streams.IStreamItem SelectedStreamItem
            {
                get { return m_SelectedStreamItem; }
                set { m_SelectedStreamItem = value; }
            }

            public Streams.IStreamItem StreamTopItem
            {
                get { return m_StreamTopItem; }
                set { m_StreamTopItem = value; }
            }

            public List<ListViewProperties.PropertyDisplayState> PropertyState
            {
                get { return m_PropertyState; }
                set { m_PropertyState = value; }
            }
        }
        
   }
}
