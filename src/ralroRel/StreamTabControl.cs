/*
 * A user control that hosts a flat tab control of stream tab pages and passes settings and
 * navigation on to them. Shared settings (image list, stream manager, time format and list-changed
 * handlers) are kept on the control and copied onto each page when AddPage creates it, and most
 * setters also push a new value to the existing pages. Members that depend on selection act only
 * on the selected page and fall back to a no-op or false when no tab is selected. A context menu
 * adds, closes or clears tabs, and closing re-creates a blank page so that at least one page
 * remains; OnLoad creates the first page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace ralroRel
{
    class StreamTabControl : UserControl
    {
        private Container components;
        /// <summary>
        /// Kept here so that pages created later by AddPage get the current format through
        /// UpdateTimeFormat.
        /// </summary>
        private TimeTypeOption m_TimeType = TimeTypeOption.DateTime;

        private CustomControls.FlatTabControl m_StreamTab;
        private System.Windows.Forms.ContextMenuStrip m_TabContextMenu;
        private Streams m_StreamManager;
        /// <summary>
        /// AddPage subscribes these handlers to each new page, and OnSelected raises them on a tab
        /// change, so listeners hear both page list changes and selection changes.
        /// </summary>
        private event EventHandler m_ListChangedHandler;

        public StreamTabControl()
        {
            InitializeComponent();
            m_StreamTab = new CustomControls.FlatTabControl();
            m_StreamTab.Location = new Point(0, 0);
            // The size here may still be the default, so OnLoad and OnResize copy the size again.
            m_StreamTab.Size = Size;

            m_TabContextMenu = new ContextMenuStrip();
            ToolStripItem menuItem1 = new ToolStripMenuItem("New Tab", null, new EventHandler(OnNewTab));
            m_TabContextMenu.Items.Add(menuItem1);
            ToolStripItem menuItem2 = new ToolStripMenuItem("Close Tab", null, new EventHandler(OnCloseTab));
            m_TabContextMenu.Items.Add(menuItem2);
            ToolStripItem menuItem3 = new ToolStripMenuItem("Close All Tab", null, new EventHandler(OnCloseAllTabs));
            m_TabContextMenu.Items.Add(menuItem3);
            m_StreamTab.ContextMenu = m_TabContextMenu;
            Load += new EventHandler(OnLoad);
            Resize += new EventHandler(OnResize);
            // Selecting a tab is reported to listeners as a list change through OnSelected.
            m_StreamTab.Selected += new TabControlEventHandler(OnSelected);

            Controls.Add(this.m_StreamTab);
        }
        private void InitializeComponent()
        {
            components = new Container();
        }

        [
        Category("Behavior"),
        DescriptionAttribute("Image list for the streams list view"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        ]
        public ImageList StreamImageList
        {
            get { return m_StreamTab.ImageList; }
            set { m_StreamTab.ImageList = value; }
        }

        [
        Category("Property Changed"),
        Description("Called when the sink of source stream selected"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        ]
        public event EventHandler ListChangedHandler
        {
           add { m_ListChangedHandler += value; }
           remove { m_ListChangedHandler -= value; }
        }


        /// <summary>
        /// The setter updates every existing page, and AddPage hands the current value to pages
        /// created afterwards.
        /// </summary>
        public Streams StreamManager
        {
            get { return m_StreamManager; }
            set
            {
                m_StreamManager = value;

                foreach (StreamTabPage tabPage in m_StreamTab.TabPages)
                {
                    tabPage.StreamManager = value;
                }
            }
        }
        /// <summary>
        /// Write-only. The value goes only to the selected page and is dropped when SelectedIndex
        /// is -1. AddPage later copies this list into new tabs.
        /// </summary>
        public List<Streams.IStream> Streams
        {
            set
            {
                if (m_StreamTab.SelectedIndex != -1)
                {
                    ((StreamTabPage)m_StreamTab.TabPages[m_StreamTab.SelectedIndex]).Streams = value;
                }
            }
        }
        /// <summary>
        /// The getter reads page 0 on the assumption that the setter has given every page the same
        /// mode. It returns false when there are no pages.
        /// </summary>
        public bool MultiStreamMode
        {
            get {
                if (m_StreamTab.TabPages.Count != 0)
                {
                    return ((StreamTabPage)m_StreamTab.TabPages[0]).MultiStream;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                foreach (StreamTabPage tabPage in m_StreamTab.TabPages)
                    tabPage.MultiStream = value;
            }
        }
        /// <summary>
        /// Returns false when no tab is selected; otherwise it returns the selected page's answer.
        /// </summary>
        public bool PreviousStream
        {
            get
            {
                if (m_StreamTab.SelectedIndex == -1)
                    return false;
                else
                    return ((StreamTabPage)m_StreamTab.TabPages[m_StreamTab.SelectedIndex]).PreviousStream;
            }
        }
        public bool NextStream
        {
            get
            {
                if (m_StreamTab.SelectedIndex == -1)
                    return false;
                else
                    return ((StreamTabPage)m_StreamTab.TabPages[m_StreamTab.SelectedIndex]).NextStream;
            }
        }
        /// <summary>
        /// Does nothing when no tab is selected.
        /// </summary>
        public void Navigate(bool bForward)
        {
            if (m_StreamTab.SelectedIndex != -1)
                ((StreamTabPage)m_StreamTab.TabPages[m_StreamTab.SelectedIndex]).Navigate(bForward);
        }
        /// <summary>
        /// Every page gets the new format, but only the selected, visible page is also invalidated
        /// so that it redraws.
        /// </summary>
        public void UpdateTimeFormat(TimeTypeOption Type)
        {
            m_TimeType = Type;
            foreach (StreamTabPage tabPage in m_StreamTab.TabPages)
                tabPage.UpdateTimeFormat(m_TimeType);

            if (m_StreamTab.SelectedIndex != -1)
                ((StreamTabPage)m_StreamTab.TabPages[m_StreamTab.SelectedIndex]).InvalidateTimeFormat();
        }
        /// <summary>
        /// Tabs after the first are removed one at a time at index 1. For example, 3 tabs take two
        /// removals and leave 1. The remaining page is then cleared, or a blank page is created if
        /// none was left.
        /// </summary>
        public void Clear()
        {
            m_StreamTab.SelectedIndex = 0;
            while (m_StreamTab.TabPages.Count>1)
                m_StreamTab.TabPages.RemoveAt(1);
            if (m_StreamTab.TabPages.Count != 0)
            {
                ((StreamTabPage)m_StreamTab.TabPages[0]).Clear();

            }
            else
            {
                AddPage("");
            }
        }
        public void ClearActiveTabPage()
        {
            if (m_StreamTab.SelectedIndex != -1)
                ((StreamTabPage)m_StreamTab.TabPages[m_StreamTab.SelectedIndex]).Clear();
        }
        /// <summary>
        /// The first page is created on load rather than in the constructor, after the size is
        /// synced.
        /// </summary>
        private void OnLoad(Object sender, EventArgs e)
        {
            m_StreamTab.Size = this.Size;
            AddPage("");
        }

        private void OnResize(Object sender, EventArgs e)
        {
            m_StreamTab.Size = this.Size;
        }
        private void OnSelected(Object sender, TabControlEventArgs e)
        {
            if (m_ListChangedHandler != null)
                m_ListChangedHandler(this,EventArgs.Empty);
        }
        /// <summary>
        /// The new tab takes the selected tab's title, and AddPage also copies that tab's stream
        /// list.
        /// </summary>
        private void OnNewTab(Object sender, EventArgs e)
        {
            string Text = "";
            if (m_StreamTab.SelectedIndex != -1)
                Text = m_StreamTab.TabPages[m_StreamTab.SelectedIndex].Text;
            AddPage(Text);
        }
        private void OnCloseTab(Object sender, EventArgs e)
        {
            // This acts on the tab the context menu was opened on, not the selected tab. A value
            // of -1 means no tab was under the menu.
            int SelectedIndex = m_StreamTab.ContextMenuTabPageIndex;
            if (SelectedIndex != -1)
                m_StreamTab.TabPages.RemoveAt(SelectedIndex);

            // Closing the last tab replaces it with a blank page.
            if (m_StreamTab.TabPages.Count == 0)
                AddPage("");
        }
        private void OnCloseAllTabs(object sender, EventArgs e)
        {
            m_StreamTab.TabPages.Clear();
            AddPage("");
        }
        /// <summary>
        /// Builds a page with fixed column header texts and the control's shared settings, then
        /// adds it to the tab control.
        /// </summary>
        private void AddPage(string Text)
        {
            StreamTabPage newPage = new StreamTabPage();

            newPage.ItemListHeaderTimeText = "Date/Time";
            newPage.ItemListHeaderStreamText = "Stream";
            newPage.ItemListHeaderMessageText = "Message / Property / Link";

            newPage.PropertyListHeaderNameText = "Name";
            newPage.PropertyListHeaderAddressText = "Address";
            newPage.PropertyListHeaderValueText = "Value";
            newPage.PropertyListHeaderStreamText = "Stream";

            newPage.DataListHeaderOffsetText = "Offset";
            newPage.DataListHeaderDataHexText = "Data (Hex)";
            newPage.DataListHeaderDataAsciiText = "Data (Ascii)";

            newPage.BackColor = this.BackColor;
            newPage.Text = Text;
            newPage.StreamImageList = m_StreamTab.ImageList;
            newPage.StreamManager = m_StreamManager;
            newPage.UpdateTimeFormat(m_TimeType);

            // Only handlers subscribed at this moment are attached to the page.
            if (m_ListChangedHandler != null)
                newPage.ListChangedHandler += m_ListChangedHandler;

            // Selection is read before the Add below, so it still refers to an existing page whose
            // streams are shared with the new one.
            if (m_StreamTab.SelectedIndex != -1 && ((StreamTabPage)m_StreamTab.TabPages[m_StreamTab.SelectedIndex]).Streams != null)
                newPage.Streams = ((StreamTabPage)m_StreamTab.TabPages[m_StreamTab.SelectedIndex]).Streams;
            m_StreamTab.TabPages.Add(newPage);

        }
    }
}
