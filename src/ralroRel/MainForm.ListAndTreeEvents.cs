using CustomControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ralroRel
{
    /// <summary>
    /// The program's main window.
    /// </summary>
    #region Class MainForm
    public partial class MainForm : Form
    {
        #region Event Handler: InFilter Failure TreeView Selection

        /// <summary>
        /// Handles the event that the user selected different nodes/info in the InFilter Failure TreeView.
        /// </summary>
        private void OnInFilterFailureTreeViewSelectionChanged(object sender, EventArgs e)
        {
            List<Streams.IStream> streams = new List<Streams.IStream>();
            Streams.IStreamItem streamItem = null;
            List<TreeNode> selected = InFilterFailureTreeView.SelectedNodes; // no multi select, always 0 or 1

            if (selected.Count != 0 && selected[0].Tag != null && selected[0].Tag is InFilterFailureInfo)
            {
                // The stream is looked up by index, creation time, identifier and transport on
                // every selection, rather than being kept from the tree node.
                Streams.IStream stream = m_Streams.GetInChannelStream(((InFilterFailureInfo)selected[0].Tag).StreamIndex, ((InFilterFailureInfo)selected[0].Tag).StreamCreateTimestamp, ((InFilterFailureInfo)selected[0].Tag).StreamIdentifier, ((InFilterFailureInfo)selected[0].Tag).Tcp); // may get refreshed if this log is open, so a pointer as in "Registrations" can not be used

                if (stream != null)
                {
                    streams.Add(stream);

                    int currentProperty = 0;

                    // Only items that set properties are counted. StreamPropertyIndex is a
                    // position among those items alone. For example, index 2 selects the third
                    // property-set item, however many other items lie in between.
                    foreach (Streams.IStreamItem nextStreamItem in stream.Items)
                    {
                        if (nextStreamItem.IsPropertySet || nextStreamItem.IsPropertySetExtended)
                        {
                            if (currentProperty == ((InFilterFailureInfo)selected[0].Tag).StreamPropertyIndex)
                            {
                                streamItem = nextStreamItem;
                                break;
                            }
                            else
                                currentProperty++;
                        }
                    }
                }
            }

            // Streams is always assigned, even as an empty list. This way a deselection or a
            // missing stream clears the expert tab.
            ExpertResultTab.Streams = streams;

            // StreamItem is only set when the matching property item was found. Otherwise the tab
            // keeps showing the stream as a whole.
            if (streamItem != null)
                ExpertResultTab.StreamItem = streamItem;
        }

        #endregion

        #region Event Handler: Streams ListView

        /// <summary>
        /// Handles the event that an item is required for the virtual Streams ListView.
        /// </summary>
        private void OnStreamsListViewRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            ListViewItem item = new ListViewItem();
            Streams.IStream stream = m_Streams.GetStream(e.ItemIndex);

            if (stream != null)
            {
                item.ImageIndex = 0;

                // Notable takes precedence over WasNotable; a stream that is both shows the
                // Notable icon.
                if (stream.Notable)
                    item.ImageIndex = m_SessionImageListInformationSecure;
                else if (stream.WasNotable)
                    item.ImageIndex = m_SessionImageListCallTransferredSecure;

                int imageIndex = GetStreamImageIndex(stream.Flag);
                item.SubItems.Add(new ListViewMultiImage.ImageSubItem(imageIndex));
                item.SubItems.Add(stream.Name);
                item.Tag = stream;
            }
            else
            {
                // The empty sub-items keep the column count constant, so a row with no stream
                // still fills every column.
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            e.Item = item;
        }

        #endregion

        #region Event Handler: Transaction ListView

        /// <summary>
        /// Handles the event that an item is required for the virtual Transaction ListView.
        /// </summary>
        private void OnTransactionListViewRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            ListViewItem item = new ListViewItem();
            Streams.ITransaction transaction = m_Streams.GetTransaction(e.ItemIndex);

            if (transaction != null && transaction.Stream != null)
            {
                item.ImageIndex = 0;

                if (transaction.Stream.Notable)
                    item.ImageIndex = m_SessionImageListInformationSecure;
                else if (transaction.Stream.WasNotable)
                    item.ImageIndex = m_SessionImageListCallTransferredSecure;

                int imageIndex = GetStreamImageIndex(transaction.Stream.Flag);
                item.SubItems.Add(new ListViewMultiImage.ImageSubItem(imageIndex));
                item.SubItems.Add(transaction.Client ? Properties.Resources.ClientTransactionName : Properties.Resources.ServerTransactionName);
                item.SubItems.Add(transaction.RequestMethod);
                item.SubItems.Add(transaction.ResponseCode);
                item.Tag = transaction;

                // Sub-items 2 to 4 are the client/server name, the request method and the response
                // code; index 0 is the item text and 1 the flag image.
                if (transaction.Error)
                {
                    item.SubItems[2].ForeColor = Color.Red;
                    item.SubItems[3].ForeColor = Color.Red;
                    item.SubItems[4].ForeColor = Color.Red;
                }
            }
            else
            {
                // These placeholders match the four sub-items added for a real transaction.
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
            }

            e.Item = item;
        }

        #endregion

        #region Event Handler: Config Object TreeView

        /// <summary>
        /// Handles the event that a node needs information to be displayed for the virtual Config Object TreeView.
        /// </summary>
        private void OnConfigObjectTreeViewRetrieveVirtualItem(object sender, TreeViewConfigObject.NodeRetrieveVirtualItemEventArgs e)
        {
            if (e.Tag != null)
            {
                if (e.Tag is Streams.IConfigObject)
                {
                    // set text and icon for config object
                    e.Item = new ListViewItem();

                    Streams.IConfigObject configObject = e.Tag as Streams.IConfigObject;
                    // The records of a config object are marked visible exactly while its node is
                    // expanded.
                    configObject.ObjectRecordsVisible = e.NodeExpanded;

                    int flagImageIndex1 = 0;
                    int flagImageIndex2 = 0;

                    e.Item.ImageIndex = 0;

                    if (configObject.Stream != null)
                    {
                        if (configObject.Stream.Notable)
                            flagImageIndex1 = m_SessionImageListInformationSecure;
                        else if (configObject.Stream.WasNotable)
                            flagImageIndex1 = m_SessionImageListCallTransferredSecure;

                        flagImageIndex2 = GetStreamImageIndex(configObject.Stream.Flag);
                    }

                    e.Item.SubItems.Add(new TreeViewConfigObject.ImageSubItem(flagImageIndex1));
                    e.Item.SubItems.Add(new TreeViewConfigObject.ImageSubItem(flagImageIndex2));

                    ListViewItem.ListViewSubItem sortItem = new ListViewItem.ListViewSubItem();
                    ListViewItem.ListViewSubItem labelItem = new ListViewItem.ListViewSubItem();
                    sortItem.Text = configObject.Sort;
                    // The label column and the sort callback both switch between comment and name
                    // on ObjectComment, so sorting follows what is displayed.
                    labelItem.Text = e.ObjectComment ? configObject.Comment : configObject.Name;

                    // Inactive objects and lifetimes are greyed in both text columns.
                    if (!configObject.IsActive)
                    {
                        sortItem.ForeColor = Color.Gray;
                        labelItem.ForeColor = Color.Gray;
                    }

                    e.Item.SubItems.Add(sortItem);
                    e.Item.SubItems.Add(labelItem);
                }
                else if (e.Tag is Streams.IConfigObjectLifeTime)
                {
                    // add column text for config object lifetime
                    e.Item = new ListViewItem();

                    Streams.IConfigObjectLifeTime lifetime = e.Tag as Streams.IConfigObjectLifeTime;

                    e.Item.SubItems.Add(new ListViewMultiImage.ImageSubItem(0));
                    e.Item.SubItems.Add(new ListViewMultiImage.ImageSubItem(0));

                    ListViewItem.ListViewSubItem startItem = new ListViewItem.ListViewSubItem();
                    ListViewItem.ListViewSubItem stopItem = new ListViewItem.ListViewSubItem();
                    startItem.Text = m_Streams.GetTime(lifetime.StartTime, 0);
                    // An EndTime of 0 marks a lifetime that has not ended, and it shows an empty
                    // stop column.
                    stopItem.Text = lifetime.EndTime != 0 ? m_Streams.GetTime(lifetime.EndTime, 0) : "";

                    if (!lifetime.IsActive)
                    {
                        startItem.ForeColor = Color.Gray;
                        stopItem.ForeColor = Color.Gray;
                    }

                    e.Item.SubItems.Add(startItem);
                    e.Item.SubItems.Add(stopItem);
                }
            }
        }

        /// <summary>
        /// Handles the event that a node needs sorting information to be used for the virtual Config Object TreeView.
        /// </summary>
        private void OnConfigObjectTreeViewRetrieveSortItems(object sender, TreeViewConfigObject.NodeRetrieveSortItemsEventArgs e)
        {
            if (e.Tag != null && e.Tag is Streams.IConfigObject)
            {
                Streams.IConfigObject configObject = e.Tag as Streams.IConfigObject;

                e.Sort = configObject.Sort;
                // This must mirror the label chosen in the display callback, or the sort order
                // would disagree with the visible text.
                e.Name = e.ObjectComment ? configObject.Comment : configObject.Name;
            }
        }

        #endregion

        #region Event Handler: Session ListView

        /// <summary>
        /// Handles the event that an item is required for the virtual Session ListView.
        /// </summary>
        private void OnSessionListViewRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = m_SessionMgr.GetListViewItem(e.ItemIndex);
        }

        /// <summary>
        /// Handles the event that an item is double-clicked on the Session ListView.
        /// </summary>
        private void OnSessionListViewDoubleClick(object sender, EventArgs e)
        {
            // more than one item could be double-clicked?
            if (SessionListView.SelectedIndices.Count == 1)
            {
                // the double-clicked item?
                object selectedSessionListViewItem = SessionListView.Items[SessionListView.SelectedIndices[0]].Tag;

                // otherwise maybe a registration or a tag was double-clicked
                if (selectedSessionListViewItem != null && selectedSessionListViewItem is SessionManager.ISession)
                {
                    // The setting is stored as an integer and cast to the view mode enum.
                    SelectView((Options.ViewModes)Properties.Settings.Default.ViewOnSessionDoubleClick);
                }
            }
        }

        /// <summary>
        /// Handles the event that a key is pressed on the Session ListView.
        /// </summary>
        private void OnSessionListViewKeyDown(object sender, KeyEventArgs e)
        {
            // Return is handled only without modifiers and only with exactly one row selected.
            if (e.KeyCode == Keys.Return && !e.Alt && !e.Control && !e.Shift && SessionListView.SelectedIndices.Count == 1)
            {
                // the item which has the focus?
                object selectedSessionListViewItem = SessionListView.Items[SessionListView.SelectedIndices[0]].Tag;

                if (selectedSessionListViewItem != null && selectedSessionListViewItem is SessionManager.ISession)
                {
                    SelectView((Options.ViewModes)Properties.Settings.Default.ViewOnSessionDoubleClick);
                }
            }
        }

        #endregion

        #region Event Handler: Session ListView ToolTips

        /// <summary>
        /// Handles the event that the mouse is moved over the Sessions ListView.
        /// </summary>
        private void OnSessionListViewMouseMove(object sender, MouseEventArgs e)
        {
            // the event is raised again at the same position, which we don't need
            if (m_SessionListViewMouseMoveCurrentXPos == e.X && m_SessionListViewMouseMoveCurrentYPos == e.Y)
                return;

            // The position is stored before the rectangle check. This way the next event at the
            // same spot is skipped even when it lands on the same item.
            m_SessionListViewMouseMoveCurrentXPos = e.X;
            m_SessionListViewMouseMoveCurrentYPos = e.Y;

            // we can exit if we are now over the same item
            if (m_SessionListViewToolTipItemRectangle.Contains(e.Location))
                return;

            // we are over another item or column / item gap
            m_SessionListViewToolTipItemRectangle = Rectangle.Empty;

            ListViewItem item = SessionListView.GetItemAt(e.X, e.Y);
            ListViewHitTestInfo info = SessionListView.HitTest(e.X, e.Y);

            if (item != null && info.SubItem != null && info.SubItem.Tag != null)
            {
                // is it a tel address of a registration or a route of an incoming/outgoing call?
                ToolTipTelAddress.ToolTipTelAddressInfo telAddrInfo = info.SubItem.Tag as ToolTipTelAddress.ToolTipTelAddressInfo;

                if (telAddrInfo != null)
                {
                    // Clearing the route text makes the delay timer show the telephone address
                    // tooltip instead of the text tooltip.
                    m_SessionListViewToolTipRouteText = null;
                    m_SessionListViewToolTipText.Hide(SessionListView);
                    m_SessionListViewToolTipTelAddr.Hide(SessionListView);
                    // Remembering the sub-item bounds means movement inside the same cell does not
                    // restart the tooltip delay.
                    m_SessionListViewToolTipItemRectangle = info.SubItem.Bounds;
                    m_SessionListViewToolTipTelAddr.SetTelAddressInfo(telAddrInfo);
                    m_SessionListViewToolTipDelayTimer.Start();
                    return;
                }
                else
                {
                    // A tag that is neither telephone info nor a non-empty string shows no
                    // tooltip. The rectangle stays empty, so the next move tests again.
                    m_SessionListViewToolTipRouteText = info.SubItem.Tag as string;

                    if (!String.IsNullOrEmpty(m_SessionListViewToolTipRouteText))
                    {
                        m_SessionListViewToolTipItemRectangle = info.SubItem.Bounds;
                        m_SessionListViewToolTipDelayTimer.Start();
                        return;
                    }
                }
            }
            else
            {
                m_SessionListViewToolTipTelAddr.SetTelAddressInfo(null);
                m_SessionListViewToolTipTelAddr.Hide(SessionListView);
                m_SessionListViewToolTipText.Hide(SessionListView);
            }
        }

        /// <summary>
        /// Handles the event that the mouse is leaving the Sessions ListView.
        /// </summary>
        private void OnSessionListViewMouseLeave(object sender, EventArgs e)
        {
            // Clearing the rectangle stops a pending delay timer from showing a tooltip after the
            // mouse has left.
            m_SessionListViewToolTipItemRectangle = Rectangle.Empty;
            m_SessionListViewToolTipTelAddr.Hide(SessionListView);
            m_SessionListViewToolTipText.Hide(SessionListView);
        }

        #endregion

        #region Event Handler: Session ListView ColumnHeader ContextMenu

        /// <summary>
        /// Handles the event that the contextmenu for the header of the Session ListView was right-clicked.
        /// </summary>
        private void OnSessionListViewHeaderContextMenu(object sender, ListViewColumnHeaderEventArgs e)
        {
            bool defaultAnyDiff = false;
            bool defaultColumnDiff = false;

            // Widths are compared only when the stored defaults match the column count. Otherwise
            // no reset menu appears.
            if (m_SessionListViewDefaultColumnWidth.Length == SessionListView.Columns.Count)
            {
                for (int i = 0; i < m_SessionListViewDefaultColumnWidth.Length; i++)
                {
                    if (m_SessionListViewDefaultColumnWidth[i] != SessionListView.Columns[i].Width)
                    {
                        defaultAnyDiff = true;

                        if (i == e.ColumnIndex)
                            defaultColumnDiff = true;
                    }
                }
            }

            if (defaultAnyDiff)
            {
                ContextMenuStrip contextMenu = new ContextMenuStrip();
                ToolStripItem menuItem = new ToolStripMenuItem(Properties.Resources.ContextMenuDefaultColumnWidthAll);
                // A null Tag means "reset all columns"; an int Tag is the single column to reset.
                menuItem.Tag = null;
                contextMenu.Items.Add(menuItem);

                // The single-column entry appears only for the right-clicked column, and only when
                // that column differs from its default.
                if (defaultColumnDiff)
                {
                    menuItem = new ToolStripMenuItem(Properties.Resources.ContextMenuDefaultColumnWidth);
                    menuItem.Tag = e.ColumnIndex;
                    contextMenu.Items.Add(menuItem);
                }

                contextMenu.ItemClicked += OnSessionListViewHeaderContextMenuItemClicked;
                contextMenu.Show(SessionListView, SessionListView.PointToClient(e.ScreenLocation));
            }
        }

        /// <summary>
        /// Handles the event that one item of the contextmenu of the header of the ListView was clicked.
        /// </summary>
        private void OnSessionListViewHeaderContextMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // set all columns to default width or the one the user right-clicked
            if (e.ClickedItem != null)
            {
                if (e.ClickedItem.Tag == null) // all
                {
                    if (m_SessionListViewDefaultColumnWidth.Length == SessionListView.Columns.Count)
                    {
                        for (int i = 0; i < m_SessionListViewDefaultColumnWidth.Length; i++)
                        {
                            SessionListView.Columns[i].Width = m_SessionListViewDefaultColumnWidth[i];
                        }
                    }
                }
                else
                {
                    try
                    {
                        // The index is range-checked against both the defaults and the current
                        // columns before use. Conversion failures are ignored.
                        int index = Convert.ToInt32(e.ClickedItem.Tag);

                        if (index >= 0 && index < m_SessionListViewDefaultColumnWidth.Length && index < SessionListView.Columns.Count)
                        {
                            SessionListView.Columns[index].Width = m_SessionListViewDefaultColumnWidth[index];
                        }
                    }
                    catch (FormatException) {}
                    catch (InvalidCastException) {}
                    catch (OverflowException) {}
                }
            }
        }

        #endregion

        #region Timer

        private void OnSessionListViewToolTipDelayTimer(object sender, EventArgs e)
        {
            // The tooltip is shown only if the mouse is still over a tagged cell. Moves and leave
            // clear the rectangle.
            if (m_SessionListViewToolTipItemRectangle != Rectangle.Empty)
            {
                // The telephone address tooltip is given a one-space text, because a ToolTip is
                // not displayed for empty text. Its content comes from SetTelAddressInfo. Both
                // tooltips stay up for 50000 ms.
                if (String.IsNullOrEmpty(m_SessionListViewToolTipRouteText))
                    m_SessionListViewToolTipTelAddr.Show(" ", SessionListView,
                                                         m_SessionListViewToolTipItemRectangle.X,
                                                         m_SessionListViewToolTipItemRectangle.Y + m_SessionListViewToolTipItemRectangle.Height + m_SessionImageListCallTransferred, // xpos, ypos, time
                                                         50000);
                else
                    m_SessionListViewToolTipText.Show(m_SessionListViewToolTipRouteText, SessionListView,
                                                      m_SessionListViewToolTipItemRectangle.X,
                                                      m_SessionListViewToolTipItemRectangle.Y + m_SessionListViewToolTipItemRectangle.Height + m_SessionImageListCallTransferred, // xpos, ypos, time
                                                      50000);

                // The timer is stopped after showing, so each hover produces one tooltip.
                m_SessionListViewToolTipDelayTimer.Stop();
            }
        }

        #endregion

        #region Event Handler: Session ListView ContextMenu

        /// <summary>
        /// Handles the event that the Session ListView was right-clicked.
        /// </summary>
        private void OnSessionListViewMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && SessionListView.SelectedIndices.Count != 0)
            {
                m_ContextMenuSelectedSessions = new List<SessionManager.ISession>();
                m_ContextMenuSelectedTransportStreams = new List<Streams.IStream>();

                // make sure we only get sessions
                // collect all selected sessions
                foreach (int selectedIndex in SessionListView.SelectedIndices)
                {
                    SessionManager.ISession selectedSession = SessionListView.Items[selectedIndex].Tag as SessionManager.ISession;

                    if (selectedSession != null)
                        m_ContextMenuSelectedSessions.Add(selectedSession);
                }

                // determine if we can show the menu and if any menu items shall be active
                int flags = 0;  // any of all selected flags to be used in the menu = active

                // see how many different flags are in there
                int uniqueFlags = 0; // how many different non-identical flags are used in the selection

                ContextMenuItems menuItems = ContextMenuItems.None;

                foreach (SessionManager.ISession session in m_ContextMenuSelectedSessions)
                {
                    if (session.BaseStream != null)
                    {
                        menuItems |= ContextMenuItems.Flags;

                        // supported if connected and a single session is selected
                        if (m_ConnectZalvevanState == RemoteState.Connected &&
                            session.BaseStream.TerminateIdentifier != null &&
                            SessionListView.SelectedIndices.Count == 1)
                        {
                            menuItems |= ContextMenuItems.TerminateSession;
                        }

                        // A flag that shares no bit with the flags collected so far counts as a
                        // new colour. For example, Red, Red, Blue gives uniqueFlags 2, Red, Red
                        // gives 1.
                        if ((flags & (int)session.BaseStream.Flag) == 0)
                            uniqueFlags++;

                        // This ORs in every selected flag, so with one colour the menu shows that
                        // colour as active.
                        flags |= (int)session.BaseStream.Flag;
                    }

                    foreach (Streams.IStream transportStream in session.TransportStreams)
                    {
                        // Sessions can share transport streams. Each stream is added only once, so
                        // its packets are not exported twice.
                        if (!m_ContextMenuSelectedTransportStreams.Contains(transportStream))
                            m_ContextMenuSelectedTransportStreams.Add(transportStream);
                    }
                }

                // PCAP entries appear only if every check passes: the streams are non-empty,
                // supported by the converter, and carry payload. The viewer entry also needs an
                // application registered for ".pcap".
                if (m_ContextMenuSelectedTransportStreams.Count != 0 &&
                    PcapConverter.SupportsStream(m_ContextMenuSelectedTransportStreams) &&
                    PcapConverter.ContainsPayload(m_ContextMenuSelectedTransportStreams))
                {
                    menuItems |= ContextMenuItems.PcapCreateFile;

                    if (Program.GetDefaultAppForExtension(".pcap") != null)
                        menuItems |= ContextMenuItems.PcapLaunchViewer;
                }

                // With no entry enabled, no menu is shown at all.
                if (menuItems != 0)
                {
                    // With two or more different colours in the selection, no colour entry is
                    // shown as active. Picking one still applies it to all selected sessions.
                    if (uniqueFlags > 1)
                        flags = 0; // set all items to inactive if we got multiple selection with more than one flag color

                    m_MainContextMenu = CreateStreamContextMenu(menuItems, false, flags, false); // ContextMenuItems.PcapCreateFile is set we can expect the list not to be empty
                    m_MainContextMenu.ItemClicked += OnSessionListViewMenuItemClicked;
                    m_MainContextMenu.Show(SessionListView, e.Location);
                }
            }
        }

        /// <summary>
        /// Handles the event that an item was clicked in the context menu for the Session ListView.
        /// </summary>
        private void OnSessionListViewMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            m_MainContextMenu.Close();

            if (e.ClickedItem != null && m_ContextMenuSelectedSessions != null && m_ContextMenuSelectedSessions.Count != 0)
            {
                if (e.ClickedItem.Tag.Equals(ContextMenuTags.TerminateSession))
                {
                    // TerminateSession only appears for a single selection, so the first collected
                    // session is the one meant.
                    string terminateIdentifier = m_ContextMenuSelectedSessions[0].BaseStream.TerminateIdentifier;

                    // we already checked in the SelectedIndices.Count != 0 if the item contained in tag is a session
                    if (terminateIdentifier != null)
                    {
                        if (NativeCode.Wrapper.ControlTerminate(m_TraceInstance, terminateIdentifier) != 0)
                            MessageBox.Show(Properties.Resources.ErrorSessionTerminateFailed, Properties.Resources.MessageCaption);
                    }
                }
                else if (e.ClickedItem.Tag.Equals(ContextMenuTags.Green) ||
                    e.ClickedItem.Tag.Equals(ContextMenuTags.Yellow) ||
                    e.ClickedItem.Tag.Equals(ContextMenuTags.Red) ||
                    e.ClickedItem.Tag.Equals(ContextMenuTags.Orange) ||
                    e.ClickedItem.Tag.Equals(ContextMenuTags.Pink) ||
                    e.ClickedItem.Tag.Equals(ContextMenuTags.Purple) ||
                    e.ClickedItem.Tag.Equals(ContextMenuTags.Blue) ||
                    e.ClickedItem.Tag.Equals(ContextMenuTags.Black))
                {
                    UpdateStreamFlags((ContextMenuTags)e.ClickedItem.Tag, m_ContextMenuSelectedSessions);

                    // partial updates of flags not possible in ListView, so redraw it completely
                    SessionListView.Invalidate();
                }
                else if (e.ClickedItem.Tag.Equals(ContextMenuTags.PcapCreateFile) || e.ClickedItem.Tag.Equals(ContextMenuTags.PcapLaunchViewer))
                {
                    if (m_ContextMenuSelectedSessions.Count > 0)
                    {
                        // this is the timespan of the streams without any further start/stop/pauses etc. for additional IP transport
                        ulong startTime = m_ContextMenuSelectedSessions[0].StartTime;
                        ulong endTime = m_ContextMenuSelectedSessions[0].EndTime;

                        // The export range is the union of all selected sessions. For example,
                        // sessions spanning 10–50 and 30–80 give 10–80.
                        for (int i = 1; i < m_ContextMenuSelectedSessions.Count; i++)
                        {
                            if (m_ContextMenuSelectedSessions[i].StartTime < startTime)
                                startTime = m_ContextMenuSelectedSessions[i].StartTime;

                            if (m_ContextMenuSelectedSessions[i].EndTime > endTime)
                                endTime = m_ContextMenuSelectedSessions[i].EndTime;
                        }

                        int packetCount;

                        // the time range gets a small padding on both sides
                        byte[] pcapData = PcapConverter.GetData(m_ContextMenuSelectedTransportStreams, null, m_Streams.GetStreamTimeStamp(startTime) - 100, m_Streams.GetStreamTimeStamp(endTime) + 100, m_Streams, out packetCount);

                        if (pcapData != null)
                        {
                            if (m_MainContextMenu != null)
                                m_MainContextMenu.Close();

                            // The last argument picks between opening the result in the default
                            // pcap viewer and saving it to a file.
                            OnPcapConverterResult(this, new PcapConverterEventArgs(pcapData, packetCount, e.ClickedItem.Tag.Equals(ContextMenuTags.PcapLaunchViewer)));
                        }
                    }
                }
            }

            // The menu reference is cleared after every click, so a later click handler never sees
            // a stale menu.
            m_MainContextMenu = null;
        }

        #endregion

        #region Event Handler: Registration TreeView ContextMenu

        /// <summary>
        /// Handles the event that the Registration TreeView was right-clicked.
        /// </summary>
        private void OnRegistrationTreeViewMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeViewHitTestInfo treeViewHitTestInfo = RegistrationTreeView.HitTest(e.X, e.Y);

                if (treeViewHitTestInfo.Node != null && treeViewHitTestInfo.Node.Tag != null && treeViewHitTestInfo.Node.Tag is RegistrationInfo)
                {
                    // The registration stream is fetched again by index, because a refreshed log
                    // may have replaced it.
                    Streams.IStream stream = m_Streams.GetRegistrationStream(((RegistrationInfo)treeViewHitTestInfo.Node.Tag).StreamIndex, false, false); // may get refreshed if this log is open, so a pointer as in "Registrations" can not be used

                    if (stream != null)
                    {
                        bool pcapSupported = false;

                        // The transport streams are captured at right-click time and used later by
                        // the click handler.
                        m_ContextMenuSelectedTransportStreams = stream.GetTransportStreams();

                        // settings are off, GetTransportStreams() may return an empty list in this case
                        if (m_ContextMenuSelectedTransportStreams.Count > 0 && PcapConverter.SupportsStream(m_ContextMenuSelectedTransportStreams) && PcapConverter.ContainsPayload(m_ContextMenuSelectedTransportStreams))
                        {
                            pcapSupported = true;
                        }

                        // The && binds tighter than ||. The menu appears when the registration can
                        // be restarted while connected, or when PCAP export is possible.
                        if (m_ConnectZalvevanState == RemoteState.Connected && stream.TerminateIdentifier != null || pcapSupported)
                        {
                            ContextMenuItems menuItems = ContextMenuItems.None;

                            // The registration is kept only when a menu is actually shown, and it
                            // is cleared again after the click.
                            m_RegistrationTreeViewSelectedRegistration = ((RegistrationInfo)treeViewHitTestInfo.Node.Tag);

                            if (m_ConnectZalvevanState == RemoteState.Connected && stream.TerminateIdentifier != null)
                                menuItems |= ContextMenuItems.RestartRegistration;

                            if (pcapSupported)
                            {
                                menuItems |= ContextMenuItems.PcapCreateFile;

                                if (Program.GetDefaultAppForExtension(".pcap") != null)
                                    menuItems |= ContextMenuItems.PcapLaunchViewer;
                            }

                            m_MainContextMenu = CreateCommonContextMenu(menuItems);
                            m_MainContextMenu.ItemClicked += OnRegistrationTreeViewMenuItemClicked;
                            m_MainContextMenu.Show(RegistrationTreeView, e.Location);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the event that an item was clicked in the context menu for the Registration TreeView.
        /// </summary>
        private void OnRegistrationTreeViewMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            m_MainContextMenu.Close();

            if (e.ClickedItem != null && m_RegistrationTreeViewSelectedRegistration != null)
            {
                if (e.ClickedItem.Tag.Equals(ContextMenuTags.RestartRegistration))
                {
                    Streams.IStream stream = m_Streams.GetRegistrationStream(m_RegistrationTreeViewSelectedRegistration.StreamIndex, false, false);

                    if (stream != null)
                    {
                        string terminateIdentifier = stream.TerminateIdentifier;

                        if (terminateIdentifier != null)
                        {
                            if (NativeCode.Wrapper.ControlTerminate(m_TraceInstance, terminateIdentifier) != 0)
                                MessageBox.Show(Properties.Resources.ErrorSessionTerminateFailed, Properties.Resources.MessageCaption);
                        }
                    }
                }
                else if (e.ClickedItem.Tag.Equals(ContextMenuTags.PcapCreateFile) || e.ClickedItem.Tag.Equals(ContextMenuTags.PcapLaunchViewer))
                {
                    int packetCount;

                    // this is the timespan of the registration without any additional 'add-ons'/messages for additional IP transport
                    ulong startTime = 0;
                    ulong endTime = 0;

                    // the stream may have been refreshed, so look it up again
                    Streams.IStream registrationStream = m_Streams.GetRegistrationStream(m_RegistrationTreeViewSelectedRegistration.StreamIndex, false, false);

                    if (registrationStream != null)
                    {
                        // Times are taken from the stream looked up again here, not from the node.
                        // When the stream is gone, both stay 0.
                        startTime = registrationStream.CreateTime - 100; // padding, note that other streams may be created in between, also a little bit later not considered in padding
                        endTime = registrationStream.Ended ? registrationStream.EndTime + 100 : 0; // entire file, too
                    }

                    byte[] pcapData = PcapConverter.GetData(m_ContextMenuSelectedTransportStreams, null, startTime, endTime, m_Streams, out packetCount);

                    if (pcapData != null)
                    {
                        if (m_MainContextMenu != null)
                            m_MainContextMenu.Close();

                        OnPcapConverterResult(this, new PcapConverterEventArgs(pcapData, packetCount, e.ClickedItem.Tag.Equals(ContextMenuTags.PcapLaunchViewer)));
                    }
                }

                m_RegistrationTreeViewSelectedRegistration = null;
            }

            m_MainContextMenu = null;
        }

        #endregion

        #region Event Handler: Sessions TreeViews

        /// <summary>
        /// Handles the event that a node in the Sessions TreeView expands.
        /// </summary>
        private void OnSessionTreeViewBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // load child node on demand
            if (m_ActiveViewMode == ViewMode.Details && e.Node.Nodes.Count == 1 && e.Node.Tag != null && e.Node.Tag is SessionManager.INodeTag)
            {
                ((SessionManager.INodeTag)e.Node.Tag).Session.OnExpandTreeItem(e.Node);
            }
        }

        /// <summary>
        /// Handles the event that the user selected different nodes/info in the Session TreeView.
        /// </summary>
        private void OnSessionTreeViewSelectionChanged(object sender, EventArgs e)
        {
            List<SessionManager.INodeTag> nodeList = new List<SessionManager.INodeTag>();

            // get all selected nodes
            foreach (TreeNode node in SessionTreeView.SelectedNodes)
            {
                if (node.Tag != null && node.Tag is SessionManager.INodeTag)
                {
                    nodeList.Add((SessionManager.INodeTag)node.Tag);
                }
            }

            // The expert tab and the operation list receive the same node list, including an empty
            // one when nothing is selected.
            ExpertResultTab.Nodes = nodeList;

            // and load the appropriate information for the operation list
            LoadSessionOperations(nodeList);
        }

        /// <summary>
        /// Handles the event that the user double clicks a node in the Sessions TreeView.
        /// </summary>
        private void OnSessionTreeViewNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                List<TreeNode> selected = SessionTreeView.SelectedNodes; // no multi select, always 0 or 1

                if (selected.Count == 1)
                {
                    TreeNode node = selected[0];

                    if (node != null && node.Tag is SessionManager.INodeTag)
                    {
                        SelectView((Options.ViewModes)Properties.Settings.Default.ViewOnDetailsDoubleClick);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the event that the user presses a key in the Sessions TreeView. Captures the Return key to select the configured view.
        /// </summary>
        private void OnSessionTreeViewKeyReceived(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && !e.Alt && !e.Control && !e.Shift)
            {
                List<TreeNode> selected = SessionTreeView.SelectedNodes; // no multi select, always 0 or 1

                if (selected.Count == 1)
                {
                    TreeNode node = selected[0];

                    if (node != null && node.Tag is SessionManager.INodeTag)
                    {
                        SelectView((Options.ViewModes)Properties.Settings.Default.ViewOnDetailsDoubleClick);
                    }
                }

                // Return is consumed even when no node is selected, so the key press never reaches
                // the tree's default handling.
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        #endregion

        #region Event Handler: Operation TreeView

        /// <summary>
        /// Handles the event that the user selected different nodes/info in the Session Operation TreeView.
        /// </summary>
        private void OnOperationTreeViewSelectionChanged(object sender, EventArgs e)
        {
            List<Streams.IStream> streams = new List<Streams.IStream>();

            // get all selected operations but no multi select, always 0 or 1 in this TreeView
            foreach (TreeNode node in OperationTreeView.SelectedNodes)
            {
                if (node.Tag != null && node.Tag is Streams.IOperationTag)
                {
                    streams.Add(((Streams.IOperationTag)node.Tag).Stream);
                }
            }

            // pass on the stream of the selected operation to the expert result tab
            ExpertResultTab.Streams = streams;

            // if the user didn't explicitely selected the stream tab, we switch to it, when an item is selected in the list/operation tree view
            if (ExpertResultTab.ActiveResultViewMode != ResultViewMode.StreamDetails)
                OnResultViewStreams(this, EventArgs.Empty);
        }

        /// <summary>
        /// Handles the event that the Operation TreeView was right-clicked.
        /// </summary>
        private void OnOperationTreeViewMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeViewHitTestInfo treeViewHitTestInfo = OperationTreeView.HitTest(e.X, e.Y);

                if (treeViewHitTestInfo.Node != null && treeViewHitTestInfo.Node.Tag != null && treeViewHitTestInfo.Node.Tag is Streams.IOperationTag)
                {
                    m_ContextMenuSelectedNode = treeViewHitTestInfo.Node;
                    // The menu shows only flag entries, with the current flag of the operation's
                    // stream marked active.
                    m_MainContextMenu = CreateStreamContextMenu(ContextMenuItems.Flags, false, (int)((Streams.IOperationTag)treeViewHitTestInfo.Node.Tag).Stream.Flag, false);
                    m_MainContextMenu.ItemClicked += OnOperationTreeViewMenuItemClicked;
                    m_MainContextMenu.Show(OperationTreeView, e.Location);
                }
            }
        }

        /// <summary>
        /// Handles the event that an item was clicked in the context menu for the Operation TreeView.
        /// </summary>
        private void OnOperationTreeViewMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            m_MainContextMenu.Close();

            if (e.ClickedItem != null && m_ContextMenuSelectedNode != null)
            {
                if (m_ContextMenuSelectedNode.Tag is Streams.IOperationTag)
                {
                    if (e.ClickedItem.Tag.Equals(ContextMenuTags.Green) ||
                        e.ClickedItem.Tag.Equals(ContextMenuTags.Yellow) ||
                        e.ClickedItem.Tag.Equals(ContextMenuTags.Red) ||
                        e.ClickedItem.Tag.Equals(ContextMenuTags.Orange) ||
                        e.ClickedItem.Tag.Equals(ContextMenuTags.Pink) ||
                        e.ClickedItem.Tag.Equals(ContextMenuTags.Purple) ||
                        e.ClickedItem.Tag.Equals(ContextMenuTags.Blue) ||
                        e.ClickedItem.Tag.Equals(ContextMenuTags.Black))
                    {
                        // this also sets the flags in the ResultStreamsTab
                        UpdateStreamFlags((ContextMenuTags)e.ClickedItem.Tag, ((Streams.IOperationTag)m_ContextMenuSelectedNode.Tag).Stream, null);

                        // update the icon of the node
                        m_ContextMenuSelectedNode.ImageIndex = m_ContextMenuSelectedNode.SelectedImageIndex = GetSessionOperationImageIndex(((Streams.IOperationTag)m_ContextMenuSelectedNode.Tag).Stream);

                        // other tabs such as the pdu tab may show a different flag; also updates images
                        ExpertResultTab.UpdateTabImages();

                        //update associated streams tab name or tabs that are open otherwise
                        OnStreamTabsListChanged(sender, new StreamListChangedEventArgs());
                    }
                }
            }
        }

        #endregion

        #region Event handler: Filter has Changed

        /// <summary>
        /// Handles the event that the session filter text was changed.
        /// </summary>
        private void OnFilterNumberChanged(object sender, EventArgs e)
        {
            m_SessionMgr.FilterByNumber = ((FilterTextBox)sender).FilterText;

            // required trick to force an update of the virtual listview content
            if (SessionListView.VirtualListSize == m_SessionMgr.Count)
                SessionListView.VirtualListSize = 0;

            // When the count has changed, this single assignment is enough to refresh the list.
            // The status bar and session trees are then rebuilt from the same filtered manager.
            SessionListView.VirtualListSize = m_SessionMgr.Count;
            UpdateStatusBarSessionCount();
            ReloadSessionTreeViews();
        }
        #endregion

        #region Event handler: Streams has Changed

        private void OnLeftFilterStreamTextChanged(object sender, EventArgs e)
        {
            FilterStreamControl stream = sender as FilterStreamControl;

            if (stream != null)
            {
                stream.ShowProgress = true;
                // The list is emptied before the new filter is applied, so no rows are requested
                // for indices of the old result while filtering runs.
                StreamsListView.VirtualListSize = 0;
                // The filter type of the control is cast directly to the stream filter mode.
                m_Streams.SetFilter(stream.FilterText, (Streams.FilterMode)stream.FilterType);
            }
        }

        private void OnLeftFilterStreamTextConfirmed(object sender, EventArgs e)
        {
            // sets the focus to the Streams ListView
            StreamsListView.Focus();
        }
        #endregion
    }
    #endregion
}
