/*
 * Handles requests raised by the result views and the session tree: saving packet capture bytes or
 * opening them in an external viewer, printing, ending a traced session, switching the result area
 * to the stream, signaling or RTP view, resizing controls when a splitter moves, and the session
 * tree's right-click menu. The menu works in two steps that share state in fields. The mouse-up
 * handler works out which items apply and stores the clicked node, its transport streams and, when
 * capture items are offered, the session in fields. The click handler then reads those fields, and
 * its capture items turn the stored streams into bytes and pass them to the same handler that
 * saves or launches capture data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using CustomControls;
using IOPath = System.IO.Path;

namespace ralroRel
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Saving wins over launching: when SaveToFile is set, LaunchViewer is never looked at.
        /// When neither flag is set, nothing happens.
        /// </summary>
        private void OnPcapConverterResult(object sender, PcapConverterEventArgs e)
        {
            if (e.SaveToFile)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                // The WinForms filter string must alternate description and pattern, each
                // separated by a bar. Putting the capture pair first makes it the dialog's default
                // filter, and the all-files pair follows as the second choice.
                saveFileDialog.Filter = String.Concat(Properties.Resources.FileDescriptionPcap, "|", Properties.Resources.FileFilterExtensionPcap, "|",
                                                      Properties.Resources.FileDescriptionAllFiles, "|", Properties.Resources.FileFilterExtensionAllFiles);
                saveFileDialog.Title = Properties.Resources.PcapFileSaveDialogTitle;
                // A cancelled dialog or an empty file name writes nothing. Otherwise
                // File.WriteAllBytes creates the file or overwrites an existing one with the
                // converted bytes.
                if ((saveFileDialog.ShowDialog() == DialogResult.OK) && !String.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    File.WriteAllBytes(saveFileDialog.FileName, e.Data);
                }
            }
            else if (e.LaunchViewer)
            {
                // The argument template only gets the "-g %2" part when SelectPacketIndex is above
                // zero. For example, index 5 gives "-r %1 -g %2", while 0 gives just "-r %1". The
                // session tree menu offers the viewer item only when this same extension lookup
                // returns a value.
                ExternalProcessHandler exprocess = new ExternalProcessHandler(Program.GetDefaultAppForExtension(".pcap"), ((e.SelectPacketIndex > 0) ? "-r %1 -g %2" : "-r %1"), e.Data, e.SelectPacketIndex);
                // Only a process that reports Started is given the ended callback and added to
                // m_ActiveExternalProcesses. A process that failed to start is not kept.
                if (exprocess.Started)
                {
                    exprocess.ReportEndedHandler += OnExternalProcessEnded;

                    m_ActiveExternalProcesses.Add(exprocess);
                }
            }
        }

        /// <summary>
        /// The dialog is built around ExpertResultTab.PrintPage as its page callback. Printer name,
        /// landscape and time-column choices are read from user settings and written back only when
        /// the user confirms with OK. The signaling and message-detail options come from the
        /// request and are not written back.
        /// </summary>
        private void OnPrintRequest(object sender, PrintRequestEventArgs e)
        {
            PrintDialog printForm = new PrintDialog(new Action<PrintPageArgs>(ExpertResultTab.PrintPage));
            printForm.PrinterName = Properties.Settings.Default.PrinterName;
            printForm.PrintOptionLandscape = Properties.Settings.Default.PrinterLandscape;
            printForm.PrintOptionIncludeTime = Properties.Settings.Default.PrinterIncludeTimeColumn;
            printForm.PrintOptionSignaling = e.Signaling;
            printForm.PrintOptionMessageDetails = e.MessageDetails;
            if (printForm.ShowDialog() == DialogResult.OK)
            {
                Properties.Settings.Default.PrinterName = printForm.PrinterName;
                Properties.Settings.Default.PrinterLandscape = printForm.PrintOptionLandscape;
                Properties.Settings.Default.PrinterIncludeTimeColumn = printForm.PrintOptionIncludeTime;
            }
        }

        private void OnControlTerminate(object sender, ControlTerminateEventArgs e)
        {
            // A nonzero return from the native call counts as failure and shows a message. The
            // session tree's terminate menu item uses the same check.
            if (NativeCode.Wrapper.ControlTerminate(m_TraceInstance, e.Identifier) != 0)
            {
                MessageBox.Show(Properties.Resources.ErrorSessionTerminateFailed, Properties.Resources.MessageCaption);
            }
        }

        /// <summary>
        /// Opens one stream in the result area. With NewTab set, the stream goes into a new tab;
        /// otherwise it replaces the streams of the current tab.
        /// </summary>
        private void OnSelectStreamView(object sender, ShowStreamEventArgs e)
        {
            // when clicked on a message type in session tree or expert result list
            List<Streams.IStream> streamList = new List<Streams.IStream>();
            streamList.Add(e.Stream);

            if (e.NewTab) ExpertResultTab.CreateNewTab(streamList);
            else ExpertResultTab.Streams = streamList;

            // Of the nine ribbon buttons, only the Streams button ends up highlighted. The other
            // view handlers follow the same pattern, each with its own button.
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSessionButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonDetailsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonObjectsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonTransactionsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonStreamsButton, true);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSystemButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonRegistrationButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonMwiButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonFailuresButton, false);
            // The view mode is switched before the button state is updated and the stream view is
            // shown, so that UpdateResultViewButtonState sees the new mode.
            SelectViewModeControls(ViewMode.Streams, true);
            UpdateResultViewButtonState(m_ActiveResultViewMode);
            OnResultViewStreams(this, EventArgs.Empty);
            // A stream-list change is signalled after the tab contents were replaced. StreamItem
            // is set last, once the stream view is active.
            OnStreamTabsListChanged(sender, new StreamListChangedEventArgs());
            ExpertResultTab.StreamItem = e.StreamItem;
        }
        /// <summary>
        /// A new tab here reuses the current tab's streams, so the same data opens again in the
        /// message view. The Details button is the only one highlighted.
        /// </summary>
        private void OnSelectSignalingView(object sender, ShowSignalingEventArgs e)
        {
            // when clicked on a message in Detail view or in expert result list
            if (e.NewTab) ExpertResultTab.CreateNewTab(ExpertResultTab.Streams);

            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSessionButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonDetailsButton, true);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonObjectsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonTransactionsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonStreamsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSystemButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonRegistrationButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonMwiButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonFailuresButton, false);
            SelectViewModeControls(ViewMode.Details, true);
            UpdateResultViewButtonState(m_ActiveResultViewMode);
            OnResultViewSipMessageFlow(this, EventArgs.Empty);
            // The message is picked by its timestamp only after the message flow view has been
            // brought up.
            ExpertResultTab.SelectSignalingMessage(e.Timestamp);
        }
        /// <summary>
        /// Works like the signaling handler but opens the RTP packet view and hands the whole event
        /// to SelectRtpPacket.
        /// </summary>
        private void OnSelectRtpView(object sender, ShowRtpEventArgs e)
        {
            if (e.NewTab) ExpertResultTab.CreateNewTab(ExpertResultTab.Streams);

            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSessionButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonDetailsButton, true);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonObjectsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonTransactionsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonStreamsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSystemButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonRegistrationButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonMwiButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonFailuresButton, false);
            SelectViewModeControls(ViewMode.Details, true);
            UpdateResultViewButtonState(m_ActiveResultViewMode);
            OnResultViewRtpPackets(this, EventArgs.Empty);
            ExpertResultTab.SelectRtpPacket(e);

        }

        /// <summary>
        /// Stretches every control of the left pane to the client width of Panel1 and keeps each
        /// control's height. The right-pane tabs get Panel2's width and the container's full
        /// height.
        /// </summary>
        private void OnMainSplitterContainerMoved(object sender, SplitterEventArgs e)
        {
            DetailsSplitContainer.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, DetailsSplitContainer.Height);
            DetailsFilterFlags.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, DetailsFilterFlags.Height);
            DetailsFilterNumber.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, DetailsFilterNumber.Height);

            SessionTreeView.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, SessionTreeView.Height);
            OperationTreeView.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, OperationTreeView.Height);
            LeftTreeDescription.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, LeftTreeDescription.Height);
            SystemTreeView.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, SystemTreeView.Height);
            RegistrationTreeView.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, RegistrationTreeView.Height);
            LeftTreeSecondDescription.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, LeftTreeSecondDescription.Height);
            RegistrarTreeView.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, RegistrarTreeView.Height);
            MessageWaitingTreeView.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, MessageWaitingTreeView.Height);
            TransactionFailureTreeView.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, TransactionFailureTreeView.Height);
            InFilterFailureTreeView.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, InFilterFailureTreeView.Height);

            LeftStreamFilter.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, LeftStreamFilter.Height);
            StreamsListView.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, StreamsListView.Height);
            // The name column takes whatever width is left after margins and a scroll bar. For
            // example, a list 300 wide with left and right margins of 3 and a scroll bar width of
            // 17 gives 300 - 3 - 3 - 17 = 277.
            StreamNameListViewColumn.Width = StreamsListView.Width - StreamsListView.Margin.Left - StreamsListView.Margin.Right - m_ScrollBarWidth;

            LeftTransactionFilter.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, LeftTransactionFilter.Height);
            TransactionListView.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, TransactionListView.Height);
            // The response-code column fills the room left after the margins, the other four fixed
            // columns and the scroll bar. The configuration-object name column below is sized the
            // same way.
            TransactionRespCodeListViewColumn.Width = TransactionListView.Width - TransactionListView.Margin.Horizontal - TransactionNotableListViewColumn.Width - TransactionFlagsListViewColumn.Width - TransactionTypeListViewColumn.Width - TransactionReqTypeListViewColumn.Width - m_ScrollBarWidth;

            LeftConfigObjectFilter.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, LeftConfigObjectFilter.Height);
            ConfigObjectListView.Size = new System.Drawing.Size(MainSplitContainer.Panel1.ClientSize.Width, ConfigObjectListView.Height);
            ConfigObjectNameListViewColumn.Width = ConfigObjectListView.Width - ConfigObjectListView.Margin.Horizontal - ConfigObjectExpandListViewColumn.Width - ConfigObjectNotableListViewColumn.Width - ConfigObjectFlagsListViewColumn.Width - ConfigObjectSortListViewColumn.Width - m_ScrollBarWidth;

            SystemTab.Size = new System.Drawing.Size(MainSplitContainer.Panel2.ClientSize.Width, MainSplitContainer.Height);
            ExpertResultTab.Size = new System.Drawing.Size(MainSplitContainer.Panel2.ClientSize.Width, MainSplitContainer.Height);
            SystemListView.Size = new System.Drawing.Size(SystemTab.Size.Width - SystemTab.Margin.Horizontal, SystemTabPage.Height);
        }

        private void OnDetailsSplitterContainerMoved(object sender, SplitterEventArgs e)
        {
            // The session tree gets Panel1's height minus the two filter bars that share the
            // panel. For example, 400 - 25 - 25 = 350. The operation tree fills all of Panel2.
            SessionTreeView.Size = new System.Drawing.Size(SessionTreeView.Size.Width, DetailsSplitContainer.Panel1.ClientSize.Height - DetailsFilterFlags.Height - DetailsFilterNumber.Height);
            OperationTreeView.Size = new System.Drawing.Size(OperationTreeView.Size.Width, DetailsSplitContainer.Panel2.ClientSize.Height);
        }

        private void OnSessionTreeViewMouseUp(object sender, MouseEventArgs e)
        {
            // Only a right click on a node whose tag is an INodeTag can open a menu. Each
            // applicable item is OR-ed into the flag set.
            if (e.Button == MouseButtons.Right)
            {
                TreeViewHitTestInfo sel = SessionTreeView.HitTest(e.X, e.Y);
                if ((sel.Node != null) && (sel.Node.Tag != null) && (sel.Node.Tag is SessionManager.INodeTag))
                {
                    ContextMenuItems menuItems = ContextMenuItems.None;
                    Int32 selectedFlag = 0;
                    // Session nodes can offer expand, jumps to replacement or replaced sessions,
                    // copy number, flags, terminate and capture items. Each is added only when its
                    // lookup returns something.
                    if (((SessionManager.INodeTag)sel.Node.Tag).IsSession)
                    {
                        if (!sel.Node.IsExpanded)
                        {
                            menuItems |= ContextMenuItems.ExpandAllNodes;
                        }
                        if (m_SessionMgr.GetReplacementResult(((SessionManager.INodeTag)sel.Node.Tag).Session) != null)
                        {
                            menuItems |= ContextMenuItems.ReplacementResult;
                        }
                        // The true and false arguments ask for the primary and the secondary
                        // replaced session. The click handler uses the same mapping.
                        if (m_SessionMgr.GetReplacedSession(((SessionManager.INodeTag)sel.Node.Tag).Session, true) != null)
                        {
                            menuItems |= ContextMenuItems.PrimaryReplaced;
                        }
                        if (m_SessionMgr.GetReplacedSession(((SessionManager.INodeTag)sel.Node.Tag).Session, false) != null)
                        {
                            menuItems |= ContextMenuItems.SecondaryReplaced;
                        }
                        if (!String.IsNullOrEmpty(((SessionManager.INodeTag)sel.Node.Tag).Session.IncomingRemoteNumber))
                        {
                            menuItems |= ContextMenuItems.CopyNumber;
                        }
                        if (((SessionManager.INodeTag)sel.Node.Tag).Session.BaseStream != null)
                        {
                            menuItems |= ContextMenuItems.Flags;
                            selectedFlag = (Int32)((SessionManager.INodeTag)sel.Node.Tag).Session.BaseStream.Flag;
                            // Terminate is offered only while the remote connection is Connected
                            // and the base stream has a terminate identifier.
                            if ((m_ConnectZalvevanState == RemoteState.Connected) && (((SessionManager.INodeTag)sel.Node.Tag).Session.BaseStream.TerminateIdentifier != null))
                            {
                                menuItems |= ContextMenuItems.TerminateSession;
                            }
                        }
                        // The transport streams are stored whether or not capture items are
                        // offered. The session field is updated only when the capture items are
                        // added, which is the only case in which the click handler reads it.
                        m_ContextMenuSelectedTransportStreams = ((SessionManager.INodeTag)sel.Node.Tag).Session.TransportStreams;
                        // The Count check comes first, so an empty list never reaches the
                        // converter checks. Both checks must pass before a capture can be created.
                        if ((m_ContextMenuSelectedTransportStreams.Count != 0) && PcapConverter.SupportsStream(m_ContextMenuSelectedTransportStreams) && PcapConverter.ContainsPayload(m_ContextMenuSelectedTransportStreams))
                        {
                            m_ContextMenuSelectedSession = ((SessionManager.INodeTag)sel.Node.Tag).Session;
                            menuItems |= ContextMenuItems.PcapCreateFile;
                            if (Program.GetDefaultAppForExtension(".pcap") != null)
                            {
                                menuItems |= ContextMenuItems.PcapLaunchViewer;
                            }
                        }
                    }
                    // This is checked on its own and not as an else of IsSession. If a tag
                    // reported both, the member's flag and transport streams would overwrite the
                    // session values.
                    if (((SessionManager.INodeTag)sel.Node.Tag).IsMember)
                    {
                        if (((SessionManager.INodeTag)sel.Node.Tag).Member.BaseStream != null)
                        {
                            menuItems |= ContextMenuItems.Flags;
                            selectedFlag = (Int32)((SessionManager.INodeTag)sel.Node.Tag).Member.BaseStream.Flag;
                        }
                        m_ContextMenuSelectedTransportStreams = ((SessionManager.INodeTag)sel.Node.Tag).Member.TransportStreams;
                        if ((m_ContextMenuSelectedTransportStreams.Count != 0) && PcapConverter.SupportsStream(m_ContextMenuSelectedTransportStreams) && PcapConverter.ContainsPayload(m_ContextMenuSelectedTransportStreams))
                        {
                            // For a member, the capture time window comes from the session that
                            // owns the member.
                            m_ContextMenuSelectedSession = ((SessionManager.INodeTag)sel.Node.Tag).Member.Session;
                            menuItems |= ContextMenuItems.PcapCreateFile;
                            if (Program.GetDefaultAppForExtension(".pcap") != null)
                            {
                                menuItems |= ContextMenuItems.PcapLaunchViewer;
                            }
                        }
                    }

                    // When no item applies, no menu is shown and the stored node is left
                    // unchanged.
                    if (menuItems != ContextMenuItems.None)
                    {
                        m_ContextMenuSelectedNode = sel.Node; // for use in click event
                        m_MainContextMenu = CreateStreamContextMenu(menuItems, false, selectedFlag, false);
                        // A new menu is built on every right click and the click handler is
                        // attached to that menu.
                        m_MainContextMenu.ItemClicked += OnSessionTreeViewMenuItemClicked;
                        m_MainContextMenu.Show(SessionTreeView, e.Location);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the menu, then acts on the item's Tag, which holds a ContextMenuTags value. It
        /// uses the node and streams stored when the menu was built. m_MainContextMenu is cleared
        /// on every path.
        /// </summary>
        private void OnSessionTreeViewMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            m_MainContextMenu.Close();

            if ((e.ClickedItem != null) && (m_ContextMenuSelectedNode != null))
            {
                SessionManager.INodeTag tag = m_ContextMenuSelectedNode.Tag as SessionManager.INodeTag;
                if (tag != null)
                {
                    if (e.ClickedItem.Tag.Equals(ContextMenuTags.CopyNumber))
                    {
                        if (tag.IsSession && !String.IsNullOrEmpty(tag.Session.IncomingRemoteNumber))
                        {
                            Clipboard.SetText(tag.Session.IncomingRemoteNumber);
                        }
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.TerminateSession))
                    {
                        // These conditions are checked again against the node's current tag. The
                        // connection state is not checked again here.
                        if (tag.IsSession && (tag.Session.BaseStream != null))
                        {
                            String id = tag.Session.BaseStream.TerminateIdentifier;
                            if (id != null)
                            {
                                if (NativeCode.Wrapper.ControlTerminate(m_TraceInstance, id) != 0)
                                {
                                    MessageBox.Show(Properties.Resources.ErrorSessionTerminateFailed, Properties.Resources.MessageCaption);
                                }
                            }
                        }
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.Green) || e.ClickedItem.Tag.Equals(ContextMenuTags.Yellow) || e.ClickedItem.Tag.Equals(ContextMenuTags.Red) || e.ClickedItem.Tag.Equals(ContextMenuTags.Orange) || e.ClickedItem.Tag.Equals(ContextMenuTags.Pink) || e.ClickedItem.Tag.Equals(ContextMenuTags.Purple) || e.ClickedItem.Tag.Equals(ContextMenuTags.Blue) || e.ClickedItem.Tag.Equals(ContextMenuTags.Black))
                    {
                        // This branch covers the eight colour tags. The proposal stream may stay
                        // null and is passed on as it is. Tab images are refreshed even when there
                        // was no base stream.
                        Streams.IStream sessionBaseStream = null, proposalStream = null;
                        if (tag.IsSession)
                        {
                            sessionBaseStream = tag.Session.BaseStream;
                            proposalStream = tag.Session.ProposalStream;
                        }
                        else if (tag.IsMember)
                        {
                            sessionBaseStream = tag.Member.BaseStream;
                            proposalStream = tag.Member.ProposalStream;
                        }
                        if (sessionBaseStream != null)
                        {
                            UpdateStreamFlags((ContextMenuTags)e.ClickedItem.Tag, sessionBaseStream, proposalStream);
                            UpdateSessionOperationImageIndex(sessionBaseStream);
                        }
                        ExpertResultTab.UpdateTabImages();
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.ExpandAllNodes))
                    {
                        m_ContextMenuSelectedNode.ExpandAll();
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.ReplacementResult))
                    {
                        if (tag.IsSession)
                        {
                            SessionManager.ISession result = m_SessionMgr.GetReplacementResult(tag.Session);
                            if (result != null)
                            {
                                // Only the top-level nodes are searched, and the first session
                                // equal to the result is selected. The tree gets focus whether or
                                // not a node matched.
                                foreach (TreeNode node in SessionTreeView.Nodes)
                                {
                                    SessionManager.INodeTag nodeTag = node.Tag as SessionManager.INodeTag;
                                    if ((nodeTag != null) && nodeTag.IsSession && nodeTag.Session.Equals(result))
                                    {
                                        SessionTreeView.SelectNode = node;
                                        break;
                                    }
                                }
                                SessionTreeView.Focus();
                            }
                        }
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.PrimaryReplaced) || e.ClickedItem.Tag.Equals(ContextMenuTags.SecondaryReplaced))
                    {
                        if (tag.IsSession)
                        {
                            // The Equals test gives true for PrimaryReplaced and false for
                            // SecondaryReplaced, which matches the arguments used when the menu
                            // was built.
                            SessionManager.ISession result = m_SessionMgr.GetReplacedSession(tag.Session, e.ClickedItem.Tag.Equals(ContextMenuTags.PrimaryReplaced));
                            if (result != null)
                            {
                                foreach (TreeNode node in SessionTreeView.Nodes)
                                {
                                    SessionManager.INodeTag nodeTag = node.Tag as SessionManager.INodeTag;
                                    if ((nodeTag != null) && nodeTag.IsSession && nodeTag.Session.Equals(result))
                                    {
                                        SessionTreeView.SelectNode = node;
                                        break;
                                    }
                                }
                                SessionTreeView.Focus();
                            }
                        }
                    }
                    else if (e.ClickedItem.Tag.Equals(ContextMenuTags.PcapCreateFile) || e.ClickedItem.Tag.Equals(ContextMenuTags.PcapLaunchViewer))
                    {
                        Int32 actStreamsUsed;
                        // The capture window is the session's start and end converted to stream
                        // timestamps, widened by 100 on each side. For example, stamps of 5000 and
                        // 9000 give a window from 4900 to 9100. actStreamsUsed receives the count
                        // the converter reports.
                        Byte[] pcap = PcapConverter.GetData(m_ContextMenuSelectedTransportStreams, null, (m_Streams.GetStreamTimeStamp(m_ContextMenuSelectedSession.StartTime) - 100UL), (m_Streams.GetStreamTimeStamp(m_ContextMenuSelectedSession.EndTime) + 100UL), m_Streams, out actStreamsUsed);
                        if (pcap != null)
                        {
                            // The menu is closed again before the save dialog or viewer is opened.
                            // A null result from the converter skips this and the call below.
                            if (m_MainContextMenu != null)
                            {
                                m_MainContextMenu.Close();
                            }
                            // The third argument is true only for the viewer item, so the same
                            // result handler either saves or launches.
                            OnPcapConverterResult(this, new PcapConverterEventArgs(pcap, actStreamsUsed, e.ClickedItem.Tag.Equals(ContextMenuTags.PcapLaunchViewer)));
                        }
                    }
                }
            }

            // Cleared so that the next right click builds a new menu, and so that no later click
            // acts on this one.
            m_MainContextMenu = null;
        }
    }
}
