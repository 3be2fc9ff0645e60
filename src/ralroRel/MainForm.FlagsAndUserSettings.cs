/*
 * Builds shared context menus from a flag set and maps stream colour flags to tree image indices
 * and ribbon icons. It applies a colour chosen from a menu to one stream or to a set of sessions.
 * Each flag change is written to the stream objects first and then announced through
 * OnStreamTabsListChanged, and UpdateSessionTreeViewFlags refreshes the tree images of nodes tied
 * to a given stream. The same partial form also rebuilds the config object tree, turns the live
 * trace options dialog into a bit mask, records recent files, and keeps per-trace user settings as
 * XML text in the temp folder keyed by m_TraceFileIdentifier.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using CustomControls;
using ralroRel.Properties;
using static ralroRel.Streams;

namespace ralroRel
{
    /// <summary>
    /// Main form of ralroRel.
    /// 
    /// This form provides access to all tracing related informations, for example: 
    /// it holds the views (management messages, diff view and system related informations),
    /// provides Generate-Function for (and handles recieved) anynode management messages,
    /// handles several events of user actions like menubar, context menues and key bindings,
    /// and handles settings (storing/modifying etc.).  
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Create common context menu.
        /// </summary>
        /// <param name="Items">Possible items to create.</param>
        /// <returns></returns>
        public static ContextMenuStrip CreateCommonContextMenu(ContextMenuItems Items)
        {
            // Items is read as a bit set in a fixed sequence of groups, so the menu order comes
            // from this code and not from the enum values. Because Items is a value-type
            // parameter, clearing bits below changes only the local copy. Example: ExpandAllNodes
            // | Copy | Print gives Expand all, separator, Copy, separator, Print, with no
            // separator at the end.
            ContextMenuStrip tmpContextMenu = new ContextMenuStrip();

            if ((Items & ContextMenuItems.ExpandAllNodes) != 0)
            {
                tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuExpandAll, null, CustomControls.ContextMenuTags.ExpandAllNodes, false));
                // Each group clears its own bits and adds a separator only when other bits are
                // still set, which keeps the menu from ending in a separator.
                Items &= ~ContextMenuItems.ExpandAllNodes;
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            if ((Items & ContextMenuItems.SaveBinaryData) != 0)
            {
                tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.StreamsContextMenuSaveBinaryData, null, CustomControls.ContextMenuTags.SaveBinaryData, false));
                Items &= ~ContextMenuItems.SaveBinaryData;
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            // Copy and CopyHierarchical form one group: either or both are added side by side, and
            // one separator follows the pair.
            if ((Items & (ContextMenuItems.Copy | ContextMenuItems.CopyHierarchical)) != 0)
            {
                if ((Items & ContextMenuItems.Copy) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.StreamsContextMenuCopy, null, CustomControls.ContextMenuTags.Copy, false));
                if ((Items & ContextMenuItems.CopyHierarchical) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.StreamsContextMenuCopyHierachical, null, CustomControls.ContextMenuTags.CopyHierarchical, false));
                Items &= ~(ContextMenuItems.Copy | ContextMenuItems.CopyHierarchical);
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            if ((Items & ContextMenuItems.CopyMessageFlow) != 0)
            {
                tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuCopyMessageFlow, null, CustomControls.ContextMenuTags.CopyMessageFlow, false));
                Items &= ~ContextMenuItems.CopyMessageFlow;
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            if ((Items & ContextMenuItems.CopyMessage) != 0)
            {
                tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuCopyMessage, null, CustomControls.ContextMenuTags.CopyMessage, false));
                Items &= ~ContextMenuItems.CopyMessage;
            }

            if ((Items & ContextMenuItems.CopyLine) != 0)
            {
                tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuCopyLine, null, CustomControls.ContextMenuTags.CopyLine, false));
                Items &= ~ContextMenuItems.CopyLine;
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            if ((Items & ContextMenuItems.CopyWord) != 0)
            {
                tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuCopyWord, null, CustomControls.ContextMenuTags.CopyWord, false));
                Items &= ~ContextMenuItems.CopyWord;
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            if ((Items & ContextMenuItems.CopyNumber) != 0)
            {
                tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuCopyNumber, null, CustomControls.ContextMenuTags.CopyNumber, false));
                Items &= ~ContextMenuItems.CopyNumber;
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            if ((Items & ContextMenuItems.CopySelection) != 0)
            {
                tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuCopySelection, null, CustomControls.ContextMenuTags.CopySelection, false));
                Items &= ~ContextMenuItems.CopySelection;
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            if ((Items & ContextMenuItems.CopyAll) != 0)
            {
                tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuCopyAll, null, CustomControls.ContextMenuTags.CopyAll, false));
                Items &= ~ContextMenuItems.CopyAll;
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            // Find entries are always added in the order Find, FindNext, FindPrevious, whichever
            // of the three bits are set.
            if ((Items & (ContextMenuItems.Find | ContextMenuItems.FindPrevious | ContextMenuItems.FindNext)) != 0)
            {
                if ((Items & ContextMenuItems.Find) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuFind, null, CustomControls.ContextMenuTags.Find, false));
                if ((Items & ContextMenuItems.FindNext) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuFindNext, null, CustomControls.ContextMenuTags.FindNext, false));
                if ((Items & ContextMenuItems.FindPrevious) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuFindPrevious, null, CustomControls.ContextMenuTags.FindPrevious, false));
                Items &= ~(ContextMenuItems.Find | ContextMenuItems.FindPrevious | ContextMenuItems.FindNext);
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            if ((Items & ContextMenuItems.ShowStream) != 0)
            {
                tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuShowStream, null, CustomControls.ContextMenuTags.ShowStream, false));
                // The new-tab variant is checked only when ShowStream itself is set, and its bit
                // is cleared together with ShowStream.
                if ((Items & ContextMenuItems.ShowStreamNewTab) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuShowStreamNewTab, null, CustomControls.ContextMenuTags.ShowStreamNewTab, false));
                Items &= ~(ContextMenuItems.ShowStream | ContextMenuItems.ShowStreamNewTab);
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            if ((Items & ContextMenuItems.ShowSignaling) != 0)
            {
                tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuShowSignaling, null, CustomControls.ContextMenuTags.ShowSignaling, false));
                // Same pairing as ShowStream: the new-tab entry depends on ShowSignaling being set
                // as well.
                if ((Items & ContextMenuItems.ShowSignalingNewTab) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuShowSignalingNewTab, null, CustomControls.ContextMenuTags.ShowSignalingNewTab, false));
                Items &= ~(ContextMenuItems.ShowSignaling | ContextMenuItems.ShowSignalingNewTab);
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            if ((Items & ContextMenuItems.ShowRtp) != 0)
            {
                tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuShowRtp, null, CustomControls.ContextMenuTags.ShowRtp, false));
                tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuShowRtpNewTab, null, CustomControls.ContextMenuTags.ShowRtpNewTab, false));
                Items &= ~ContextMenuItems.ShowRtp;
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            // Each direction has a plain and a Gray flag that share the same text and tag; the
            // Gray one passes an extra true to CreateContextMenuStripItem. Setting both flags of
            // one direction adds two entries for it.
            if ((Items & (ContextMenuItems.PreviousPacketLoss | ContextMenuItems.NextPacketLoss | ContextMenuItems.PreviousPacketLossGray | ContextMenuItems.NextPacketLossGray)) != 0)
            {
                if ((Items & ContextMenuItems.PreviousPacketLoss) != 0)
                {
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuPreviousPacketLoss, null, CustomControls.ContextMenuTags.PreviousPacketLoss, false));
                }
                if ((Items & ContextMenuItems.PreviousPacketLossGray) != 0)
                {
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuPreviousPacketLoss, null, CustomControls.ContextMenuTags.PreviousPacketLoss, false, true));
                }
                if ((Items & ContextMenuItems.NextPacketLoss) != 0)
                {
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuNextPacketLoss, null, CustomControls.ContextMenuTags.NextPacketLoss, false));
                }
                if ((Items & ContextMenuItems.NextPacketLossGray) != 0)
                {
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuNextPacketLoss, null, CustomControls.ContextMenuTags.NextPacketLoss, false, true));
                }
                Items &= ~(ContextMenuItems.PreviousPacketLoss | ContextMenuItems.NextPacketLoss | ContextMenuItems.PreviousPacketLossGray | ContextMenuItems.NextPacketLossGray);
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            // Same pattern as the packet loss group, applied to the delay navigation entries.
            if ((Items & (ContextMenuItems.PreviousPacketDelay | ContextMenuItems.NextPacketDelay | ContextMenuItems.PreviousPacketDelayGray | ContextMenuItems.NextPacketDelayGray)) != 0)
            {
                if ((Items & ContextMenuItems.PreviousPacketDelay) != 0)
                {
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuPreviousPacketDelay, null, CustomControls.ContextMenuTags.PreviousPacketDelay, false));
                }
                if ((Items & ContextMenuItems.PreviousPacketDelayGray) != 0)
                {
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuPreviousPacketDelay, null, CustomControls.ContextMenuTags.PreviousPacketDelay, false, true));
                }
                if ((Items & ContextMenuItems.NextPacketDelay) != 0)
                {
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuNextPacketDelay, null, CustomControls.ContextMenuTags.NextPacketDelay, false));
                }
                if ((Items & ContextMenuItems.NextPacketDelayGray) != 0)
                {
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuNextPacketDelay, null, CustomControls.ContextMenuTags.NextPacketDelay, false, true));
                }
                Items &= ~(ContextMenuItems.PreviousPacketDelay | ContextMenuItems.NextPacketDelay | ContextMenuItems.PreviousPacketDelayGray | ContextMenuItems.NextPacketDelayGray);
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            if ((Items & (ContextMenuItems.TerminateSession | ContextMenuItems.RestartRegistration)) != 0)
            {
                if ((Items & ContextMenuItems.TerminateSession) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuTerminateSession, null, CustomControls.ContextMenuTags.TerminateSession, false));
                if ((Items & ContextMenuItems.RestartRegistration) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuRestartRegistration, null, CustomControls.ContextMenuTags.RestartRegistration, false));
                Items &= ~(ContextMenuItems.TerminateSession | ContextMenuItems.RestartRegistration);
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            if ((Items & (ContextMenuItems.Hex16BytesPerLine | ContextMenuItems.Hex32BytesPerLine)) != 0)
            {
                if ((Items & ContextMenuItems.Hex16BytesPerLine) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuHex16BytesPerLine, null, CustomControls.ContextMenuTags.Hex16BytesPerLine, false));
                if ((Items & ContextMenuItems.Hex32BytesPerLine) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuHex32BytesPerLine, null, CustomControls.ContextMenuTags.Hex32BytesPerLine, false));
                Items &= ~(ContextMenuItems.Hex16BytesPerLine | ContextMenuItems.Hex32BytesPerLine);
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            if ((Items & (ContextMenuItems.AsciiTryStore | ContextMenuItems.AsciiEscapedText)) != 0)
            {
                // AsciiEscapedText is placed before AsciiTryStore, although the condition above
                // names them in the other order.
                if ((Items & ContextMenuItems.AsciiEscapedText) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuAsciiEscapedText, null, CustomControls.ContextMenuTags.AsciiEscapedText, false));
                if ((Items & ContextMenuItems.AsciiTryStore) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuAsciiTryStore, null, CustomControls.ContextMenuTags.AsciiTryStore, false));
                Items &= ~(ContextMenuItems.AsciiTryStore | ContextMenuItems.AsciiEscapedText);
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            if ((Items & (ContextMenuItems.DiffViewerSelectLeft | ContextMenuItems.DiffViewerCompare)) != 0)
            {
                if ((Items & ContextMenuItems.DiffViewerSelectLeft) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuDiffViewerSelectLeft, null, CustomControls.ContextMenuTags.DiffViewerSelectLeft, false));
                if ((Items & ContextMenuItems.DiffViewerCompare) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuDiffViewerCompare, null, CustomControls.ContextMenuTags.DiffViewerCompare, false));
                Items &= ~(ContextMenuItems.DiffViewerSelectLeft | ContextMenuItems.DiffViewerCompare);
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            if ((Items & ContextMenuItems.Print) != 0)
            {
                tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuPrint, null, CustomControls.ContextMenuTags.Print, false));
                Items &= ~ContextMenuItems.Print;
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            if ((Items & ContextMenuItems.ShowCertificate) != 0)
            {
                tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuShowCertificate, null, CustomControls.ContextMenuTags.ShowCertifcate, false));
            }

            if ((Items & (ContextMenuItems.PcapCreateFile | ContextMenuItems.PcapLaunchViewer)) != 0)
            {
                if ((Items & ContextMenuItems.PcapCreateFile) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuPcapCreateFile, null, CustomControls.ContextMenuTags.PcapCreateFile, false));
                if ((Items & ContextMenuItems.PcapLaunchViewer) != 0)
                    tmpContextMenu.Items.Add(CreateContextMenuStripItem(Resources.ContextMenuPcapLaunchViewer, null, CustomControls.ContextMenuTags.PcapLaunchViewer, false));
                Items &= ~(ContextMenuItems.PcapCreateFile | ContextMenuItems.PcapLaunchViewer);
                if (Items != 0) tmpContextMenu.Items.Add(new ToolStripSeparator());
            }

            // An Items value of zero returns an empty menu with no entries and no separators.
            return tmpContextMenu;
        }

        private void AddRecentFile(string Filename)
        {
            // Null or empty names are ignored. The file type depends only on the name's ending:
            // names ending with the IPC connect extension are filed as Connect, and every other
            // name is filed as Trace.
            if (!String.IsNullOrEmpty(Filename))
            {
                RecentTraceFiles.Add(Filename, Filename.EndsWith(Resources.ApplicationRegisterIpcConnectExtension) ? CustomControls.RecentFiles.FileType.Connect : CustomControls.RecentFiles.FileType.Trace, true);
            }
        }

        public static int GetStreamImageIndex(Streams.StreamFlag Flag)
        {
            // Any flag not listed in the switch, None included, yields index 0. Green to Orange
            // use fixed indices, and the other four colours take their index from the
            // m_SessionImageList values.
            int iResult = 0;
            switch (Flag)
            {
                case StreamFlag.Green: iResult = 6; break;
                case StreamFlag.Yellow: iResult = 7; break;
                case StreamFlag.Red: iResult = 8; break;
                case StreamFlag.Orange: iResult = 9; break;
                case StreamFlag.Pink: iResult = m_SessionImageListCallTransferred; break;
                case StreamFlag.Purple: iResult = m_SessionImageListCallsReplaced; break;
                case StreamFlag.Blue: iResult = m_SessionImageListSuccessSecure; break;
                case StreamFlag.Black: iResult = m_SessionImageListErrorSecure; break;
            }
            return iResult;
        }

        private void SetSytemViewRibbonButtonImage(ButtonViewState State)
        {
            // The image is swapped only when the state changes; m_SystemViewButtonState caches the
            // last applied state, so repeated calls with the same state do nothing. Any state
            // other than Error or Warning shows the normal image.
            if (m_SystemViewButtonState != State)
            {
                if (State == ButtonViewState.Error)
                    StartTabRibbon.SetButtonImage(m_StartTabRibbonSystemButton, Resources.ViewSystemError);
                else if (State == ButtonViewState.Warning)
                    StartTabRibbon.SetButtonImage(m_StartTabRibbonSystemButton, Resources.ViewSystemWarning);
                else
                    StartTabRibbon.SetButtonImage(m_StartTabRibbonSystemButton, Resources.ViewSystem);
                m_SystemViewButtonState = State;
            }
        }

        private DialogResult HandleLiveTraceOptions(out int Flags, out bool MemoryManagementActive)
        {
            // The out parameters start at 0 and false, so a cancelled dialog returns with no bits
            // set, MemoryManagementActive false and the stored settings left as they were.
            Flags = 0;
            MemoryManagementActive = false;
            DialogResult dr;

            // When the dialog is enabled it is seeded from the stored settings, and only an OK
            // result copies the edited values back into Settings.Default.
            if (Settings.Default.LiveTraceShowOptions)
            {
                LiveTraceOptions options = new LiveTraceOptions();
                options.EnableHighVolume = Settings.Default.LiveTraceEnableHighVolume;
                options.MarkedStreams = Settings.Default.LiveTraceMarkedStreams;
                options.MemoryUsagePercentage = Settings.Default.LiveTraceMaxMemoryUsage;
                options.WriteTempFile = Settings.Default.LiveTraceWriteTempFile;
                dr = options.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    Settings.Default.LiveTraceEnableHighVolume = options.EnableHighVolume;
                    Settings.Default.LiveTraceMarkedStreams = options.MarkedStreams;
                    Settings.Default.LiveTraceMaxMemoryUsage = options.MemoryUsagePercentage;
                    Settings.Default.LiveTraceWriteTempFile = options.WriteTempFile;

                    // MemoryManagementActive becomes true only on this OK path; the path without a
                    // dialog below leaves it false.
                    MemoryManagementActive = true;

                    // The bits are taken from the settings just written back: 1 for high volume, 2
                    // for marked streams, 4 when no temp file is written. Example: high volume on,
                    // marked streams off, temp file off gives 1 | 4 = 5.
                    if (Settings.Default.LiveTraceEnableHighVolume)
                        Flags |= 1;
                    if (Settings.Default.LiveTraceMarkedStreams)
                        Flags |= 2;
                    if (!Settings.Default.LiveTraceWriteTempFile)
                        Flags |= 4;
                }
            }
            else
            {
                // Without the dialog the result is fixed to OK with only bit 1 set, whatever
                // LiveTraceEnableHighVolume and the other stored values hold.
                Flags = 1;
                dr = DialogResult.OK;
            }

            return dr;
        }

        private void UpdateStreamFlags(ContextMenuTags MenuTag, IStream BaseStream, IStream ProposalStream)
        {
            // The chosen colour acts as a toggle: picking the colour the stream already has clears
            // it to None. Example: a Red stream with Red chosen becomes None, and with Green
            // chosen becomes Green. The old flag is read first so the change event can report both
            // values.
            StreamFlag oldBaseStreamFlag = BaseStream.Flag;
            StreamFlag newBaseStreamFlag = ConvertContextMenuTagToStreamFlag(MenuTag);
            if (BaseStream.Flag == newBaseStreamFlag)
                newBaseStreamFlag = StreamFlag.None;
            BaseStream.Flag = newBaseStreamFlag;
            // When a proposal stream is given it always receives the base stream's new flag,
            // whatever flag it had before.
            if (ProposalStream != null) ProposalStream.Flag = newBaseStreamFlag;
            OnStreamTabsListChanged(this, new StreamListChangedEventArgs(oldBaseStreamFlag, newBaseStreamFlag, BaseStream));
        }

        private void UpdateStreamFlags(ContextMenuTags MenuTag, List<SessionManager.ISession> SelectedSessions)
        {
            // The old flag ends up as the first non-None flag in list order, read from the base
            // stream or, if that is null, from the proposal stream.
            StreamFlag oldBaseStreamFlag = StreamFlag.None;
            StreamFlag newBaseStreamFlag = ConvertContextMenuTagToStreamFlag(MenuTag);
            foreach (SessionManager.ISession session in SelectedSessions)
            {
                if (session.BaseStream != null)
                {
                    if (oldBaseStreamFlag == StreamFlag.None) oldBaseStreamFlag = session.BaseStream.Flag;
                    // If any selected stream already has the chosen colour, the new flag becomes
                    // None for the whole selection, so the action toggles it off. Example:
                    // sessions flagged Green and Red with Red chosen: the second session matches,
                    // so both end up None. After the switch to None, later sessions are compared
                    // against None.
                    if (session.BaseStream.Flag == newBaseStreamFlag) newBaseStreamFlag = StreamFlag.None;
                }
                else if (session.ProposalStream != null)
                {
                    if (oldBaseStreamFlag == StreamFlag.None) oldBaseStreamFlag = session.ProposalStream.Flag;
                    if (session.ProposalStream.Flag == newBaseStreamFlag) newBaseStreamFlag = StreamFlag.None;
                }
            }
            // The second pass applies the one shared flag to every session. An event is raised
            // only for sessions with a base stream, and each event carries the shared old flag
            // from the first pass, not that session's own previous flag. An empty list changes
            // nothing and raises no event.
            foreach (SessionManager.ISession session in SelectedSessions)
            {
                if (session.BaseStream != null)
                {
                    session.BaseStream.Flag = newBaseStreamFlag;
                    OnStreamTabsListChanged(this, new StreamListChangedEventArgs(oldBaseStreamFlag, newBaseStreamFlag, session.BaseStream));
                }
                // Unlike the first pass, the proposal stream is updated here even when the session
                // also has a base stream.
                if (session.ProposalStream != null)
                {
                    session.ProposalStream.Flag = newBaseStreamFlag;
                }
            }
        }

        private StreamFlag ConvertContextMenuTagToStreamFlag(ContextMenuTags MenuTag)
        {
            // The checks are independent, but only one tag can match. Tags that are not one of the
            // eight colours map to None, which through both UpdateStreamFlags overloads clears the
            // flag.
            StreamFlag result = StreamFlag.None;
            if (MenuTag.Equals(ContextMenuTags.Green)) result = StreamFlag.Green;
            if (MenuTag.Equals(ContextMenuTags.Yellow)) result = StreamFlag.Yellow;
            if (MenuTag.Equals(ContextMenuTags.Red)) result = StreamFlag.Red;
            if (MenuTag.Equals(ContextMenuTags.Orange)) result = StreamFlag.Orange;
            if (MenuTag.Equals(ContextMenuTags.Pink)) result = StreamFlag.Pink;
            if (MenuTag.Equals(ContextMenuTags.Purple)) result = StreamFlag.Purple;
            if (MenuTag.Equals(ContextMenuTags.Blue)) result = StreamFlag.Blue;
            if (MenuTag.Equals(ContextMenuTags.Black)) result = StreamFlag.Black;
            return result;
        }

        private void UpdateSessionTreeViewFlags(TreeNodeCollection Nodes, IStream Stream)
        {
            // Walks the whole tree depth-first and recurses into the children of every node,
            // including nodes without an INodeTag. Matching uses reference equality, since == on
            // interface types cannot be overloaded. Session nodes and member nodes whose
            // BaseStream is the given stream redraw their image through their own
            // OnUpdateTreeItemImage.
            foreach (TreeNode node in Nodes)
            {
                SessionManager.INodeTag nodeTag = node.Tag as SessionManager.INodeTag;
                if (nodeTag != null)
                {
                    if (nodeTag.IsSession)
                    {
                        if (Stream == nodeTag.Session.BaseStream) nodeTag.Session.OnUpdateTreeItemImage(node);
                    }
                    else if (nodeTag.IsMember && nodeTag.Member.BaseStream == Stream)
                    {
                        nodeTag.Member.OnUpdateTreeItemImage(node);
                    }
                }
                UpdateSessionTreeViewFlags(node.Nodes, Stream);
            }
        }

        private void ReloadConfigObjects()
        {
            // The selection is taken before the nodes are cleared and assigned back after
            // ResumeUpdate, once the rebuilt tree exists again.
            object[] selectedObj = this.ConfigObjectListView.SelectedObjects;
            this.ConfigObjectListView.SuspendUpdate();
            this.ConfigObjectListView.Nodes.Clear();

            // The tree is rebuilt from scratch on every call: each config object becomes a
            // top-level node, and each of its lifetime records becomes a child node beneath it.
            foreach (IConfigObject configObj in m_Streams.ConfigObjectList)
            {
                TreeViewConfigObject.TreeNodeConfigObject configObjNode = new TreeViewConfigObject.TreeNodeConfigObject(configObj, true, configObj.ObjectRecordsVisible);
                foreach (IConfigObjectLifeTime lifeTime in configObj.ObjectRecords)
                {
                    configObjNode.SubNodes.Add(new TreeViewConfigObject.TreeNodeConfigObject(lifeTime, false, false));
                }
                this.ConfigObjectListView.Nodes.Add(configObjNode);
            }
            this.ConfigObjectListView.ResumeUpdate();
            this.ConfigObjectListView.SelectedObjects = selectedObj;
        }


        private void StoreUserSettingsToLocalFile(bool bFlags, bool bTabs)
        {
            // The XML is built outside the try block, so only the file write is guarded. The path
            // is the temp folder plus m_TraceFileIdentifier plus the XML extension; GetTempPath
            // ends with a directory separator, so plain concatenation forms a valid path.
            // WriteAllText replaces any earlier file for the same identifier, and a write
            // exception is caught and dropped without telling the caller.
            string xmlToString = GetUserSettingsToXml(bFlags, bTabs);
            try
            {
                File.WriteAllText(System.IO.Path.GetTempPath() + m_TraceFileIdentifier + Resources.XmlFileExtension, xmlToString);
            }
            catch (Exception) { }
        }

        private string ReadUserSettingsFromLocalFile()
        {
            string settingsFromFile = String.Empty;
            try
            {
                // Builds the same path as StoreUserSettingsToLocalFile, so both must build it
                // identically. A missing or unreadable file yields String.Empty instead of an
                // exception, and callers have to treat that as no stored settings.
                settingsFromFile = File.ReadAllText(System.IO.Path.GetTempPath() + m_TraceFileIdentifier + Resources.XmlFileExtension);
            }
            catch (Exception) { }

            return settingsFromFile;
        }
    }
}
