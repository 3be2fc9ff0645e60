/*
 * Hosts a flat tab control whose pages are ExpertTabPage views, and passes calls between the rest
 * of the application and those pages. Settings such as managers, time format, delays and data
 * flags are kept in fields. They are pushed to every existing page when set, and AddPage copies
 * them into each new page along with this control's event subscriptions. Most commands and view
 * properties forward to the selected page and do nothing, or return a default, when SelectedIndex
 * is -1. Tab switches are tracked through OnDeselected and then OnSelected, so the search filter
 * state of the tab being left is shared with all tabs. Close actions that leave no tab add a fresh
 * empty page.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using static ralroRel.Streams;
using static ralroRel.SessionManager;
using ralroRel.Properties;
using CustomControls;

namespace ralroRel
{
    /// <summary>
    /// Every page in m_ExpertTab is expected to be an ExpertTabPage: the foreach loops and index
    /// casts below cast each page directly, so any other TabPage type would make them throw
    /// InvalidCastException.
    /// </summary>
    class ExpertTabControl : UserControl
    {
        private System.ComponentModel.Container components = null;

        FlatTabControl m_ExpertTab;
        ContextMenuStrip m_TabContextMenu;
        /// <summary>
        /// Index of the tab last right-clicked in OnMouseClick; the context menu handlers act on
        /// this tab rather than on the selected one, and -1 means no tab is targeted.
        /// </summary>
        int m_TabContextMenuPageIndex = -1;

        Streams m_StreamManager;
        SessionManager m_SessionManager;
        string m_ProductEndpointName;
        IResourceManager m_ResourceManager;
        /// <summary>
        /// Default view mode. It is used for pages created when no tab is selected or when the
        /// control is emptied, and it is the fallback for ActiveResultViewMode when nothing is
        /// selected.
        /// </summary>
        ResultViewMode m_ResultViewMode;

        /// <summary>
        /// The settings fields below are held here so that AddPage can give each new page the same
        /// configuration that existing pages already received through the property setters.
        /// </summary>
        TimeTypeOption m_TimeType = TimeTypeOption.DateTime;
        int m_SipShowDelay;
        bool m_SipShowDelayInSecondsOnly;
        bool m_ExtendedStreamDisplayName;
        int m_RtpDelayThreshold = 100;
        bool m_DifferenceViewerSupported;
        bool m_DifferenceViewerSelected;
        bool m_LiveTrace;
        bool m_ContainsPayloadData;
        bool m_ContainsHighVolumeData;
        string[] m_SearchFilterHistory;
        string m_SearchFilterText;
        IntPtr m_TraceHandle = IntPtr.Zero;

        /// <summary>
        /// Index of the tab being left, written by OnDeselected and read and reset to -1 by
        /// OnSelected.
        /// </summary>
        int m_DeselectedIndex = -1;

        #region Events

        /// <summary>
        /// Called when the sink of source stream is selected
        /// </summary>
        [Category("Property Changed")]
        [Description("Called when the sink of source stream is selected")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event StreamListChangedEventHandler ListChangedHandler;

        /// <summary>
        /// Called when the stream view is requested for a SIP or RTP message
        /// </summary>
        [Category("Property Changed")]
        [Description("Called when the stream view is requested for a SIP or RTP message")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event ShowStreamEventHandler ShowStreamHandler;

        /// <summary>
        /// Called when the signaling view is requested for a media message
        /// </summary>
        [Category("Property Changed")]
        [Description("Called when the signaling view is requested for a media message")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event ShowSignalingEventHandler ShowSignalingHandler;

        /// <summary>
        /// Called when the rtp view for a position in an audio stream is requested
        /// </summary>
        [Category("Property Changed")]
        [Description("Called when the rtp view for a position in an audio stream is requested")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event ShowRtpEventHandler ShowRtpHandler;

        /// <summary>
        /// Called to set the SIP details view
        /// </summary>
        [Category("Property Changed")]
        [Description("Called to set the SIP details view")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event EventHandler SelectSipDetailsViewHandler;

        /// <summary>
        /// Called to trigger the difference viewer
        /// </summary>
        [Category("Property Changed")]
        [Description("Called to trigger the difference viewer")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event DifferenceViewerEventHandler DiffrenceViewerHandler;

        /// <summary>
        /// Called to trigger the pcap converter result
        /// </summary>
        [Category("Property Changed")]
        [Description("Called to trigger the pcap converter result")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event PcapConverterEventHandler PcapConverterResultHandler;

        /// <summary>
        /// Called to trigger the print request for signaling 
        /// </summary>
        [Category("Property Changed")]
        [Description("Called to trigger the print request for signaling")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event PrintRequestEventHandler PrintRequestHandler;

        /// <summary>
        /// Called to trigger the control terminate
        /// </summary>
        [Category("Property Changed")]
        [Description("Called to trigger the control terminate")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public event ControlTerminateEventHandler ControlTerminateHandler;

        #endregion Events

        /// <summary>
        /// Creates the inner tab control and hooks its events. No page is created here; OnLoad adds
        /// the first page if none exists by then.
        /// </summary>
        public ExpertTabControl()
        {
            InitializeComponent();

            m_ExpertTab = new FlatTabControl();
            m_ExpertTab.Location = new System.Drawing.Point(0, 0);
            // The inner tab control is sized by hand here, in OnLoad and in OnResize, so that it
            // always fills this user control.
            m_ExpertTab.Size = Size;
            m_ExpertTab.TabCloseImage = Properties.Resources.TabClose;
            m_ExpertTab.TabCloseImageOver = Properties.Resources.TabCloseOver;
            m_ExpertTab.MouseClick +=new MouseEventHandler(OnMouseClick);
            this.Load +=new EventHandler(OnLoad);
            this.Resize +=new EventHandler(OnResize);
            m_ExpertTab.Selected +=new TabControlEventHandler(OnSelected);
            m_ExpertTab.Deselected +=new TabControlEventHandler(OnDeselected);
            Controls.Add(m_ExpertTab);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #region Properties

        [Description("Image list for the streams list view")]
        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public System.Windows.Forms.ImageList StreamImageList
        {
            // Setting the list changes only the tab control's list; AddPage hands it to pages
            // created afterwards, while existing pages keep the list they were given.
            get
            {
                return m_ExpertTab.ImageList;
            }
            set
            {
                m_ExpertTab.ImageList = value;
            }
        }

        public Streams StreamManager
        {
            set
            {
                // The stored value is also given to pages created later by AddPage.
                m_StreamManager = value;
                foreach(ExpertTabPage page in m_ExpertTab.TabPages)
                {
                    page.StreamManager = value;
                }
            }
            get
            {
                return m_StreamManager;
            }
        }

        public SessionManager SessionManager
        {
            set
            {
                m_SessionManager = value;
                foreach(ExpertTabPage page in m_ExpertTab.TabPages)
                {
                    page.SessionManager = value;
                }
            }
            get
            {
                return m_SessionManager;
            }
        }

        public string ProductEndpointName
        {
            set
            {
                m_ProductEndpointName = value;
                foreach(ExpertTabPage page in m_ExpertTab.TabPages)
                {
                    page.ProductEndpointName = value;
                }
            }
            get
            {
                return m_ProductEndpointName;
            }
        }

        public IResourceManager ResourceManager
        {
            set
            {
                m_ResourceManager = value;
                foreach(ExpertTabPage page in m_ExpertTab.TabPages)
                {
                    page.ResourceManager = value;
                }
            }
            get
            {
                return m_ResourceManager;
            }
        }

        public IntPtr TraceHandle
        {
            set
            {
                m_TraceHandle = value;
                foreach (ExpertTabPage page in m_ExpertTab.TabPages)
                {
                    page.TraceHandle = value;
                }
            }
            get
            {
                return m_TraceHandle;
            }
        }

        /// <summary>
        /// Builds a new list on every call and skips pages that are not ExpertTabPage, so callers
        /// may change the returned list without affecting the tabs.
        /// </summary>
        public List<ExpertTabPage> TabPages
        {
            get
            {
                List<ExpertTabPage> exPages = new List<ExpertTabPage>();
                foreach (TabPage page in m_ExpertTab.TabPages)
                {
                    if (page is ExpertTabPage)
                    {
                        exPages.Add((ExpertTabPage)page);
                    }
                }
                return exPages;
            }
        }

        public bool IsActivePage(ExpertTabPage Page)
        {
            return m_ExpertTab.SelectedTab == Page;
        }

        public void SetActivePage(ExpertTabPage Page)
        {
            m_ExpertTab.SelectedTab = Page;
        }

        /// <summary>
        /// Returns the streams matching the current selection
        /// </summary>
        public List<IStream> Streams
        {
            // Returns a new empty list when no tab is selected, so callers can enumerate the
            // result without a null check.
            get
            {
                if (m_ExpertTab.SelectedIndex != -1)
                {
                    return ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).Streams;
                }

                return new List<IStream>();
            }
            set
            {
                // With no selected tab the assignment is dropped and nothing is stored.
                if (m_ExpertTab.SelectedIndex != -1)
                {
                    ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).Streams = value;
                }
            }
        }

        /// <summary>
        /// Sets a specific stream
        /// </summary>
        public IStreamItem StreamItem
        {
            set
            {
                if (m_ExpertTab.SelectedIndex != -1)
                {
                    ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).StreamItem = value;
                }
            }
        }

        /// <summary>
        /// Sets the root node of the node tree
        /// </summary>
        public List<INodeTag> Nodes
        {
            set
            {
                if (m_ExpertTab.SelectedIndex != -1)
                {
                    ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).Nodes = value;
                }
            }

        }

        /// <summary>
        /// Reads the selected page's own mode when there is one, so the result can differ from the
        /// stored default.
        /// </summary>
        public ResultViewMode ActiveResultViewMode
        {
            get
            {
                if (m_ExpertTab.SelectedIndex != -1)
                {
                    return ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).ActiveResultViewMode;
                }

                return m_ResultViewMode;
            }
            set
            {
                // The value also becomes the default for later pages created with
                // m_ResultViewMode, such as the empty page added after the last tab closes.
                m_ResultViewMode = value;
                if (m_ExpertTab.SelectedIndex != -1)
                {
                    ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).ActiveResultViewMode = value;
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Sets the view to a stream and a specific position
        /// </summary>
        public void SelectSignalingMessage(UInt64 Timestamp)
        {
            if (m_ExpertTab.SelectedIndex != -1)
            {
                ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).SelectSignalingMessage(Timestamp);
            }
        }

        /// <summary>
        /// Sets the view to a stream and a specific sequence number and timestamp
        /// </summary>
        public void SelectRtpPacket(ShowRtpEventArgs e)
        {
            if (m_ExpertTab.SelectedIndex != -1)
            {
                ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).SelectRtpPacket(e);
            }
        }

        /// <summary>
        /// Closes the active tab on Ctrl+W, otherwise passes the key to the active tab page.
        /// </summary>
        /// <param name="KeyData">Keyboard input</param>
        public bool ProcessKey(Keys KeyData)
        {
            if (KeyData == (Keys.Control | Keys.W))
            {
                if (m_ExpertTab.SelectedIndex != -1)
                {
                    m_ExpertTab.TabPages.RemoveAt(m_ExpertTab.SelectedIndex);
                    // Closing the last tab adds an empty page, so the control is not left without
                    // a page.
                    if (m_ExpertTab.TabPages.Count == 0)
                    {
                        AddPage(null, null, m_ResultViewMode);
                    }
                }
                return true;
            }

            // Any other key goes to the selected page, which decides whether it was handled; with
            // no selection the key is reported as not handled.
            if (m_ExpertTab.SelectedIndex != -1)
            {
                return ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).ProcessKey(KeyData);
            }

            return false;
        }

        /// <summary>
        /// Sets the view to the next signaling info containing the filter
        /// </summary>
        public bool ProcessNextFilterMatch(string FilterText, FilterMode Mode, bool bForward)
        {
            if (m_ExpertTab.SelectedIndex != -1)
            {
                return ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).ProcessNextFilterMatch(FilterText, Mode, bForward);
            }

            return false;
        }

        /// <summary>
        /// Use to enable or disable the "Previous Stream" button
        /// </summary>
        public Boolean PreviousStream
        {
            get
            {
                // Reports false with no selection so the button is disabled rather than querying a
                // missing page.
                if (m_ExpertTab.SelectedIndex == -1)
                {
                    return false;
                }

                return ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).PreviousStream;
            }
        }

        /// <summary>
        /// Use to enable or disable the "Next Stream" button
        /// </summary>
        public Boolean NextStream
        {
            get
            {
                if (m_ExpertTab.SelectedIndex == -1)
                {
                    return false;
                }

                return ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).NextStream;
            }
        }

        public void Navigate(Boolean bForward)
        {
            if (m_ExpertTab.SelectedIndex != -1)
            {
                ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).Navigate(bForward);
            }
        }

        /// <summary>
        /// Sets the time format to use in the streams view
        /// </summary>
        public void UpdateTimeFormat(TimeTypeOption Type)
        {
            // The new format is stored for future pages and applied to every existing page.
            m_TimeType = Type;
            foreach(ExpertTabPage page in m_ExpertTab.TabPages)
            {
                page.UpdateTimeFormat(m_TimeType);
            }
            // Only the selected page is invalidated, because it is the only one on screen; other
            // pages have the new format stored for when they are shown.
            if (m_ExpertTab.SelectedIndex != -1)
            {
                ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).InvalidateTimeFormat();
            }
        }

        public int SipShowDelay
        {
            set
            {
                m_SipShowDelay = value;
                foreach (ExpertTabPage page in m_ExpertTab.TabPages)
                {
                    page.SipShowDelay = value;
                }
            }
            get
            {
                return m_SipShowDelay;
            }
        }

        public Boolean SipShowDelayInSecondsOnly
        {
            set
            {
                m_SipShowDelayInSecondsOnly = value;
                foreach (ExpertTabPage page in m_ExpertTab.TabPages)
                {
                    page.SipShowDelayInSecondsOnly = value;
                }
            }
            get
            {
                return m_SipShowDelayInSecondsOnly;
            }
        }

        /// <summary>
        /// Both flags are stored together so new pages from AddPage get the same difference viewer
        /// state as existing ones.
        /// </summary>
        public void SetDifferenceViewer(bool Supported, bool Selected)
        {
            m_DifferenceViewerSupported = Supported;
            m_DifferenceViewerSelected = Selected;
            foreach (ExpertTabPage page in m_ExpertTab.TabPages)
            {
                page.SetDifferenceViewer(Supported, Selected);
            }
        }

        public bool ExtendedStreamDisplayName
        {
            get
            {
                return m_ExtendedStreamDisplayName;
            }
            set
            {
                m_ExtendedStreamDisplayName = value;
                foreach (ExpertTabPage page in m_ExpertTab.TabPages)
                {
                    page.ExtendedStreamDisplayName = value;
                }
            }
        }

        public int RtpDelayThreshold
        {
            get
            {
                return m_RtpDelayThreshold;
            }
            set
            {
                m_RtpDelayThreshold = value;
                foreach (ExpertTabPage page in m_ExpertTab.TabPages)
                {
                    page.RtpDelayThreshold = value;
                }
            }
        }

        public bool ContainsPayloadData
        {
            get
            {
                return m_ContainsPayloadData;
            }
            set
            {
                m_ContainsPayloadData = value;
                foreach (ExpertTabPage page in m_ExpertTab.TabPages)
                {
                    page.ContainsPayloadData = value;
                }
            }
        }

        public bool ContainsHighVolumeData
        {
            get
            {
                return m_ContainsHighVolumeData;
            }
            set
            {
                m_ContainsHighVolumeData = value;
                foreach (ExpertTabPage page in m_ExpertTab.TabPages)
                {
                    page.ContainsHighVolumeData = value;
                }
            }
        }

        public string[] SearchFilterHistory
        {
            // Reads page 0 rather than the selected page. OnSelected copies the history to every
            // page on each tab switch, so any page holds the shared history; the field is used
            // only when there are no pages.
            get
            {
                if (m_ExpertTab.TabPages.Count > 0)
                {
                    return ((ExpertTabPage)m_ExpertTab.TabPages[0]).SearchFilterHistory;
                }
                return m_SearchFilterHistory;
            }
            set
            {
                m_SearchFilterHistory = value;
                foreach (ExpertTabPage page in m_ExpertTab.TabPages)
                {
                    page.SearchFilterHistory = value;
                }
            }
        }

        /// <summary>
        /// Closes all tabs but the first one and clears it
        /// </summary>
        public void Clear()
        {
            // Resets live trace state in this control only; the pages are reset through their own
            // Clear calls below.
            m_LiveTrace = false;
            // The first tab is selected before the others are removed, so removing pages at index
            // 1 never removes the selected tab.
            m_ExpertTab.SelectedIndex = 0;
            // Removes pages from index 1 until only the first is left; for example, with four tabs
            // the loop runs three times and each pass removes the page that has moved to index 1.
            while (m_ExpertTab.TabPages.Count > 1)
            {
                ((ExpertTabPage)m_ExpertTab.TabPages[1]).Clear(true);
                m_ExpertTab.TabPages.RemoveAt(1);
            }
            // If there were no pages at all, a fresh page is created instead of clearing one.
            if (m_ExpertTab.TabPages.Count == 0)
            {
                AddPage(null, null, m_ResultViewMode);
            }
            else
            {
                ((ExpertTabPage)m_ExpertTab.TabPages[0]).Clear(true);
            }
        }

        /// <summary>
        /// Clears the selected tab page
        /// </summary>
        public void ClearActiveTabPage()
        {
            if (m_ExpertTab.SelectedIndex != -1)
            {
                ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).Clear(false);
            }
        }

        /// <summary>
        /// Creates a new tab
        /// </summary>
        public void CreateNewTab(List<IStream> Streams)
        {
            // The new tab takes the selected tab's view mode, falling back to the stored default
            // when nothing is selected.
            ResultViewMode mode = m_ResultViewMode;

            if (m_ExpertTab.SelectedIndex != -1)
            {
                mode = ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).ActiveResultViewMode;
            }

            AddPage(Streams, null, mode);
            // AddPage appends, so the last page is the new one and is selected here.
            m_ExpertTab.SelectedTab = m_ExpertTab.TabPages[m_ExpertTab.TabPages.Count - 1];
        }

        /// <summary>
        /// Creates a new tab with a specified mode
        /// </summary>
        public void CreateNewTab(List<IStream> Streams, ResultViewMode ViewMode)
        {
            // Unlike the overload above, the given mode is used even when a tab is selected.
            AddPage(Streams, null, ViewMode);
            m_ExpertTab.SelectedTab = m_ExpertTab.TabPages[m_ExpertTab.TabPages.Count -1];
        }

        /// <summary>
        /// Updates the images of all tabs
        /// </summary>
        public void UpdateTabImages()
        {
            foreach (ExpertTabPage page in m_ExpertTab.TabPages)
            {
                page.UpdateTabImage();
            }
        }

        /// <summary>
        /// Every page is told about the changed stream IDs, not only the selected one, so
        /// background tabs stay current.
        /// </summary>
        public void StreamContentChanged(List<UInt32> IDs)
        {
            foreach (ExpertTabPage page in m_ExpertTab.TabPages)
            {
                page.StreamContentChanged(IDs);
            }
        }

        public Boolean LiveTrace
        {
            set
            {
                m_LiveTrace = value;
                foreach (ExpertTabPage page in m_ExpertTab.TabPages)
                {
                    page.LiveTrace = m_LiveTrace;
                }
            }
            get
            {
                return m_LiveTrace;
            }
        }

        /// <summary>
        /// Forwards the print request to the page at SelectedIndex.
        /// </summary>
        public void PrintPage(PrintPageArgs Args)
        {
            ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).PrintPage(Args);
        }

        #endregion Methods

        #region Handling

        /// <summary>
        /// Applies the final size once the control is loaded and makes sure at least one page
        /// exists.
        /// </summary>
        void OnLoad(object sender, EventArgs e)
        {
            m_ExpertTab.Size = Size;
            if (m_ExpertTab.TabPages.Count == 0)
            {
                AddPage(null, null, m_ResultViewMode);
            }
        }

        void OnResize(object sender, EventArgs e)
        {
            m_ExpertTab.Size = Size;
        }

        /// <summary>
        /// Before the new tab is shown, the search filter history and text of the tab just left are
        /// copied to every page, so the search state carries over between tabs.
        /// </summary>
        void OnSelected(object sender, TabControlEventArgs e)
        {
            // The range check allows for the deselected index being -1 or past the end, for
            // example when the tab that was left has just been removed.
            if (m_DeselectedIndex >= 0 && m_DeselectedIndex < m_ExpertTab.TabPages.Count)
            {
                ExpertTabPage deselectPage = m_ExpertTab.TabPages[m_DeselectedIndex] as ExpertTabPage;
                if (deselectPage != null)
                {
                    m_SearchFilterHistory = deselectPage.SearchFilterHistory;
                    m_SearchFilterText = deselectPage.SearchFilterText;
                    foreach (ExpertTabPage page in m_ExpertTab.TabPages)
                    {
                        page.SearchFilterHistory = m_SearchFilterHistory;
                        page.SearchFilterText = m_SearchFilterText;
                    }
                }
            }

            // The index is consumed here so a later selection without a Deselected event does not
            // reuse a stale index.
            m_DeselectedIndex = -1;
            // Raised with empty arguments so listeners refresh for the newly selected tab's stream
            // list.
            if (ListChangedHandler != null)
            {
                ListChangedHandler(this, new StreamListChangedEventArgs());
            }
        }

        void OnDeselected(object sender, TabControlEventArgs e)
        {
            m_DeselectedIndex = e.TabPageIndex;
        }

        /// <summary>
        /// Shows the tab context menu for the clicked tab
        /// </summary>
        void OnMouseClick(object sender, MouseEventArgs e)
        {
            // Only right clicks are handled; each tab's rectangle is hit-tested and the first tab
            // that contains the click gets the menu.
            if (e.Button == MouseButtons.Right)
            {
                for (int index = 0; index < m_ExpertTab.TabCount; index++)
                {
                    Rectangle rec = m_ExpertTab.GetTabRect(index);
                    if (rec.Contains(e.Location))
                    {
                        m_TabContextMenuPageIndex = index;
                        ContextMenuItems items;
                        int flag;
                        // A tab with empty text is offered only Close Tab and flag 0; a tab with
                        // text also gets New Tab and the flag items, with its current flag passed
                        // so the menu can show it.
                        if (m_ExpertTab.TabPages[index].Text == "")
                        {
                            items = ContextMenuItems.CloseTab;
                            flag = 0;
                        }
                        else
                        {
                            items = ContextMenuItems.NewTab | ContextMenuItems.CloseTab | ContextMenuItems.Flags;
                            flag = (int)((ExpertTabPage)m_ExpertTab.TabPages[index]).Flag;
                        }
                        // Close All Other Tabs is offered only when there is more than one tab.
                        if(m_ExpertTab.TabPages.Count > 1)
                        {
                            items |= ContextMenuItems.CloseAllOtherTabs;
                        }
                        // A new menu is built and subscribed on every right click, so the handler
                        // always sees the items for the tab that was just clicked.
                        m_TabContextMenu = MainForm.CreateStreamContextMenu(items, false, flag, false);
                        m_TabContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(StreamsListViewMenuItemClicked);
                        m_TabContextMenu.Show(this, e.Location);
                        break;
                    }
                }
            }
        }

        void StreamsListViewMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Only items whose Tag is a ContextMenuTags value are handled. New and close commands
            // are checked first, and any other tag is treated as a flag color for the
            // right-clicked tab.
            if ((e.ClickedItem != null) && (e.ClickedItem.Tag != null) && (e.ClickedItem.Tag is ContextMenuTags))
            {
                if (e.ClickedItem.Tag.Equals(ContextMenuTags.NewTab))
                {
                    OnNewTab(sender, EventArgs.Empty);
                }
                else if (e.ClickedItem.Tag.Equals(ContextMenuTags.CloseTab))
                {
                    OnCloseTab(sender, EventArgs.Empty);
                }
                else if (e.ClickedItem.Tag.Equals(ContextMenuTags.CloseAllTabs))
                {
                    OnCloseAllTabs(sender, EventArgs.Empty);
                }
                else if (e.ClickedItem.Tag.Equals(ContextMenuTags.CloseAllOtherTabs))
                {
                    OnCloseAllOtherTabs(sender, EventArgs.Empty);
                }
                else if (m_TabContextMenuPageIndex != -1 && m_TabContextMenuPageIndex < m_ExpertTab.TabPages.Count)
                {
                    // The color checks are independent, and the flag starts as None until a tag
                    // matches one of the listed colors.
                    StreamFlag flag = StreamFlag.None;
                    if (e.ClickedItem.Tag.Equals(ContextMenuTags.Green))
                    {
                        flag = StreamFlag.Green;
                    }
                    if (e.ClickedItem.Tag.Equals(ContextMenuTags.Yellow))
                    {
                        flag = StreamFlag.Yellow;
                    }
                    if (e.ClickedItem.Tag.Equals(ContextMenuTags.Red))
                    {
                        flag = StreamFlag.Red;
                    }
                    if (e.ClickedItem.Tag.Equals(ContextMenuTags.Orange))
                    {
                        flag = StreamFlag.Orange;
                    }
                    if (e.ClickedItem.Tag.Equals(ContextMenuTags.Pink))
                    {
                        flag = StreamFlag.Pink;
                    }
                    if (e.ClickedItem.Tag.Equals(ContextMenuTags.Purple))
                    {
                        flag = StreamFlag.Purple;
                    }
                    if (e.ClickedItem.Tag.Equals(ContextMenuTags.Blue))
                    {
                        flag = StreamFlag.Blue;
                    }
                    if (e.ClickedItem.Tag.Equals(ContextMenuTags.Black))
                    {
                        flag = StreamFlag.Black;
                    }
                    // Choosing the color the tab already has switches the flag off: a tab flagged
                    // Red whose Red item is clicked ends with None.
                    if (((ExpertTabPage)m_ExpertTab.TabPages[m_TabContextMenuPageIndex]).Flag == flag)
                    {
                        flag = StreamFlag.None;
                    }

                    // The flag is stored on every stream of the tab, and listeners get the old and
                    // new flag for each stream so their lists can update.
                    foreach (IStream stream in ((ExpertTabPage)m_ExpertTab.TabPages[m_TabContextMenuPageIndex]).Streams)
                    {
                        StreamFlag oldFlag = stream.Flag;
                        stream.Flag = flag;
                        if (ListChangedHandler != null)
                        {
                            ListChangedHandler(this, new StreamListChangedEventArgs(oldFlag, flag, stream));
                        }
                    }
                    // Tab images are refreshed afterwards so the tab header shows the new flag.
                    UpdateTabImages();
                }
            }
        }

        /// <summary>
        /// Duplicates the selected tab: its streams, nodes and view mode are passed to AddPage,
        /// which copies the lists, so the two tabs do not share list objects.
        /// </summary>
        void OnNewTab(object sender, EventArgs e)
        {
            List<IStream> streams = null;
            List<INodeTag> nodes = null;
            ResultViewMode mode = m_ResultViewMode;

            if (m_ExpertTab.SelectedIndex != -1)
            {
                streams = ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).Streams;
                nodes = ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).Nodes;
                mode = ((ExpertTabPage)m_ExpertTab.TabPages[m_ExpertTab.SelectedIndex]).ActiveResultViewMode;
            }

            AddPage(streams, nodes, mode);
            m_ExpertTab.SelectedTab = m_ExpertTab.TabPages[m_ExpertTab.TabPages.Count - 1];
        }

        /// <summary>
        /// Handles a page's request to open one stream on its own; the stream gets a new tab in
        /// stream details mode, which is then selected.
        /// </summary>
        void OnNewTab(object sender, ExpertStreamControl.NewTabEventArgs e)
        {
            List<IStream> streams = new List<IStream>();
            streams.Add(e.Stream);
            AddPage(streams, null, ResultViewMode.StreamDetails);
            m_ExpertTab.SelectedTab = m_ExpertTab.TabPages[m_ExpertTab.TabPages.Count - 1];
        }

        /// <summary>
        /// Removes the right-clicked tab and resets the target index; if that leaves no tab, an
        /// empty default page is added.
        /// </summary>
        void OnCloseTab(object sender, EventArgs e)
        {
            if (m_TabContextMenuPageIndex != -1)
            {
                m_ExpertTab.TabPages.RemoveAt(m_TabContextMenuPageIndex);
                m_TabContextMenuPageIndex = -1;
            }

            if (m_ExpertTab.TabPages.Count == 0)
            {
                AddPage(null, null, m_ResultViewMode);
            }
        }

        /// <summary>
        /// Keeps only the right-clicked tab by clearing the collection and adding that page back.
        /// </summary>
        void OnCloseAllOtherTabs(object sender, EventArgs e)
        {
            if (m_TabContextMenuPageIndex != -1)
            {
                TabPage page = m_ExpertTab.TabPages[m_TabContextMenuPageIndex];
                m_ExpertTab.TabPages.Clear();
                m_ExpertTab.TabPages.Add(page);
                m_TabContextMenuPageIndex = -1;
                // Moving through -1 makes the assignment of 0 a real change of selection, so index
                // 0 is reselected even if it was already the selected index.
                m_ExpertTab.SelectedIndex = -1;
                m_ExpertTab.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Removes every tab and adds one empty page in the default mode.
        /// </summary>
        void OnCloseAllTabs(object sender, EventArgs e)
        {
            m_ExpertTab.TabPages.Clear();
            AddPage(null, null, m_ResultViewMode);
        }

        /// <summary>
        /// Builds a page, gives it all stored settings and this control's event subscriptions,
        /// loads it with nodes or streams, and appends it to the tab control.
        /// </summary>
        void AddPage(List<IStream> Streams, List<INodeTag> Nodes, ResultViewMode ViewMode)
        {
            ExpertTabPage page = new ExpertTabPage();
            // With no endpoint name stored yet, the first page's own default becomes the stored
            // name and is then used for every later page.
            if(string.IsNullOrEmpty(m_ProductEndpointName))
            {
                m_ProductEndpointName = page.ProductEndpointName;
            }
            page.BackColor = BackColor;
            page.StreamImageList = m_ExpertTab.ImageList;
            page.StreamManager = m_StreamManager;
            page.SessionManager = m_SessionManager;
            page.ProductEndpointName = m_ProductEndpointName;
            page.ResourceManager = m_ResourceManager;
            page.TraceHandle = m_TraceHandle;
            page.UpdateTimeFormat(m_TimeType);
            page.SipShowDelay = m_SipShowDelay;
            page.SipShowDelayInSecondsOnly = m_SipShowDelayInSecondsOnly;
            page.ExtendedStreamDisplayName = m_ExtendedStreamDisplayName;
            page.RtpDelayThreshold = m_RtpDelayThreshold;
            page.LiveTrace = m_LiveTrace;
            page.ContainsPayloadData = m_ContainsPayloadData;
            page.ContainsHighVolumeData = m_ContainsHighVolumeData;
            page.SearchFilterHistory = m_SearchFilterHistory;
            page.SearchFilterText = m_SearchFilterText;
            page.SetDifferenceViewer(m_DifferenceViewerSupported, m_DifferenceViewerSelected);
            // Handlers are copied onto the page only if subscribed at this moment; a handler added
            // to this control later does not reach pages that already exist.
            if (ListChangedHandler != null)
            {
                page.ListChangedHandler += ListChangedHandler;
            }
            if (SelectSipDetailsViewHandler != null)
            {
                page.SelectSipDetailsViewHandler += SelectSipDetailsViewHandler;
            }
            if (ShowStreamHandler != null)
            {
                page.ShowStreamHandler += ShowStreamHandler;
            }
            if (ShowSignalingHandler != null)
            {
                page.ShowSignalingHandler += ShowSignalingHandler;
            }
            if (ShowRtpHandler != null)
            {
                page.ShowRtpHandler += ShowRtpHandler;
            }
            if (DiffrenceViewerHandler != null)
            {
                page.DifferenceViewerActionHandler += DiffrenceViewerHandler;
            }
            if (PcapConverterResultHandler != null)
            {
                page.PcapConverterResultHandler += PcapConverterResultHandler;
            }
            if (PrintRequestHandler != null)
            {
                page.PrintRequestHandler += PrintRequestHandler;
            }
            if (ControlTerminateHandler != null)
            {
                page.ControlTerminateHandler += ControlTerminateHandler;
            }
            // Every page's new-tab requests come back to this control, which opens the stream in a
            // tab of its own.
            page.NewTabHandler += OnNewTab;

            // Nodes are used only if at least one of them is not a stream; a node list made only
            // of streams, or no node list, falls back to the stream list.
            bool bSetNodes = false;
            if (Nodes != null)
            {
                foreach (INodeTag node in Nodes)
                {
                    if (!node.IsStream)
                    {
                        bSetNodes = true;
                    }
                }
            }
            if (bSetNodes)
            {
                // GetRange over the whole list gives the page its own shallow copy, so later
                // changes to the caller's list do not alter the page's list.
                page.Nodes = Nodes.GetRange(0, Nodes.Count);
            }
            else if (Streams != null)
            {
                page.Streams = Streams.GetRange(0, Streams.Count);
            }
            m_ExpertTab.TabPages.Add(page);
            // The view mode is set after the page has been added to the tab control.
            page.ActiveResultViewMode = ViewMode;
        }

        #endregion Handling
    }
}
