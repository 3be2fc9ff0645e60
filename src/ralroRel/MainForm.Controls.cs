/*
 * Handles the main form's ribbon buttons and filter controls: switching the left-hand view,
 * choosing what the result tab shows, stepping between streams, and toggling stream and session
 * filters. Each view handler highlights its own start-tab button, switches the controls with
 * SelectViewModeControls and refreshes the result-view buttons. Several handlers then carry the
 * selection over from the view that was active before, using the session list, session tree,
 * ExpertResultTab.Streams and m_SessionMgr.GetNodes to map between sessions, members,
 * transactions, config objects and streams. The filter handlers change state on m_Streams or
 * m_SessionMgr, copy the new flags to every filter control that shows them, and refresh the
 * virtual session list, status bar and session trees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ralroRel
{
    public partial class MainForm : Form
    {
        //--- Message waiting Information ----------------------------------

        #region OnViewMessageWaitingInformation

        private void OnViewMessageWaitingInformation(object sender, EventArgs e)
        {
            // Exactly one of the ten start-tab buttons ends up highlighted, here the MWI button;
            // every view handler below repeats this block with only its own button set to true.
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSystemButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonAnalyzeButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonRegistrationButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonMwiButton, true);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonFailuresButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSessionButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonDetailsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonObjectsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonTransactionsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonStreamsButton, false);

            // Switches the left pane to the message-waiting controls before any result-view state
            // is touched.
            SelectViewModeControls(ViewMode.MessageWaiting, true);

            // The result view keeps its current mode only if it is SIP flow, SIP details or stream
            // details; any other mode, such as RTP packets or audio, drops back to the SIP message
            // flow.
            UpdateResultViewButtonState(m_ActiveResultViewMode);
            if (m_ActiveResultViewMode != ResultViewMode.SIPMessageFlow &&
                m_ActiveResultViewMode != ResultViewMode.SIPMessageDetails &&
                m_ActiveResultViewMode != ResultViewMode.StreamDetails)
            {
                OnResultViewSipMessageFlow(sender, e);
            }

            // RTP and audio are unavailable in this view, which matches the fallback above:
            // neither of these modes can stay active here.
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonResultViewRTPButton, false);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonResultViewAudioButton, false);

            // Re-runs the tree's selection handler so the result tab shows what is already
            // selected in the message-waiting tree, not what the previous view left there.
            OnMessageWaitingTreeViewSelectionChanged(sender, e);
        }

        #endregion

        #region OnViewFailuresInformation

        /// <summary>
        /// Same sequence as the message-waiting handler; only the highlighted button, the view mode
        /// and the selection handler called at the end differ.
        /// </summary>
        private void OnViewFailuresInformation(object sender, EventArgs e)
        {
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSystemButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonAnalyzeButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonRegistrationButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonMwiButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonFailuresButton, true);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSessionButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonDetailsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonObjectsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonTransactionsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonStreamsButton, false);

            SelectViewModeControls(ViewMode.Failures, true);

            UpdateResultViewButtonState(m_ActiveResultViewMode);
            if (m_ActiveResultViewMode != ResultViewMode.SIPMessageFlow &&
                m_ActiveResultViewMode != ResultViewMode.SIPMessageDetails &&
                m_ActiveResultViewMode != ResultViewMode.StreamDetails)
            {
                OnResultViewSipMessageFlow(sender, e);
            }

            StartTabRibbon.SetItemEnableState(m_StartTabRibbonResultViewRTPButton, false);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonResultViewAudioButton, false);

            // Refreshes the result tab from the current selection in the failure tree.
            OnTransactionFailureTreeViewSelectionChanged(sender, e);
        }

        #endregion

        //--- Session Information ------------------------------------------

        #region OnViewSessionInformation

        private void OnViewSessionInformation(object sender, EventArgs e)
        {
            // The previous view is captured before the controls are switched; the branches below
            // use it to decide where the session to select comes from.
            ViewMode lastViewMode = m_ActiveViewMode;

            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSystemButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonAnalyzeButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonRegistrationButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonMwiButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonFailuresButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSessionButton, true);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonDetailsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonObjectsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonTransactionsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonStreamsButton, false);

            SelectViewModeControls(ViewMode.Sessions, true);

            // The session list has no result view of its own, so all result-view buttons and both
            // navigation buttons are disabled.
            UpdateResultViewButtonState(ResultViewMode.Disabled);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, false);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, false);

            SessionManager.ISession openSession = null;
            if (lastViewMode == ViewMode.Details)
            {
                // The virtual list is resized to the manager's current count before its items are
                // scanned below, so the index loop covers every session the manager reports.
                if (SessionListView.VirtualListSize != m_SessionMgr.Count)
                {
                    SessionListView.VirtualListSize = m_SessionMgr.Count;
                }

                // Only the first selected tree node is used. Its Session is taken whether the node
                // is a session node or a member node, so selecting a member still opens its parent
                // session in the list.
                if (SessionTreeView.SelectedNodes != null &&
                    SessionTreeView.SelectedNodes.Count > 0 &&
                    SessionTreeView.SelectedNodes[0].Tag != null &&
                    SessionTreeView.SelectedNodes[0].Tag is SessionManager.INodeTag)
                {
                    openSession = ((SessionManager.INodeTag)SessionTreeView.SelectedNodes[0].Tag).Session;
                }
            }
            else if (lastViewMode == ViewMode.Streams)
            {
                // Coming from the streams view, the streams shown in the result tab are mapped to
                // session tree tags.
                List<Streams.IStream> streamsInResultView = ExpertResultTab.Streams;
                if (streamsInResultView != null)
                {
                    List<SessionManager.INodeTag> sessions = m_SessionMgr.GetNodes(streamsInResultView);
                    // The loop does not break, so the last session-level tag wins; for tags
                    // [member of s1, session s2, session s3] the list opens s3.
                    foreach (SessionManager.INodeTag tag in sessions)
                    {
                        if (tag.IsSession && tag.Session != null)
                        {
                            openSession = tag.Session;
                        }
                    }

                    // If no session-level tag was found, any tag with a session is used instead,
                    // again keeping the last one.
                    if (openSession == null)
                    {
                        foreach (SessionManager.INodeTag tag in sessions)
                        {
                            if (tag.Session != null)
                            {
                                openSession = tag.Session;
                            }
                        }
                    }
                }
            }

            if (openSession != null)
            {
                // Linear search over the list items, matching the item's Tag against the session
                // by reference.
                for (int i = 0; i < SessionListView.Items.Count; i++)
                {
                    if (SessionListView.Items[i].Tag == (object)openSession)
                    {
                        // The list is reduced to this one selected item.
                        SessionListView.SelectedIndices.Clear();
                        SessionListView.SelectedIndices.Add(i);

                        // An item already inside the visible client area is left where it is;
                        // otherwise the list scrolls so the item is on top.
                        if (SessionListView.Items[i].Bounds.IntersectsWith(SessionListView.ClientRectangle))
                        {    // item visible
                            break;
                        }

                        SessionListView.TopItem = SessionListView.Items[i];
                        break;
                    }
                }
            }
        }

        #endregion

        #region OnViewDetailsInformation

        /// <summary>
        /// Switches to the session detail tree and opens or selects what the previous view had
        /// selected.
        /// </summary>
        private void OnViewDetailsInformation(object sender, EventArgs e)
        {
            ViewMode lastViewMode = m_ActiveViewMode;

            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSystemButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonAnalyzeButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonRegistrationButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonMwiButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonFailuresButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSessionButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonDetailsButton, true);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonObjectsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonTransactionsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonStreamsButton, false);

            SelectViewModeControls(ViewMode.Details, true);

            UpdateResultViewButtonState(m_ActiveResultViewMode);

            SessionManager.ISession openSession = null;
            // Collects member tags when no whole session can be opened; only its first entry is
            // used further down.
            List<SessionManager.INodeTag> selectSessionNodes = new List<SessionManager.INodeTag>();

            if (lastViewMode == ViewMode.Sessions)
            {
                // From the session list only the first selected item counts, and only if its Tag
                // is a session.
                if (SessionListView.SelectedIndices.Count > 0)
                {
                    object tag = SessionListView.Items[SessionListView.SelectedIndices[0]].Tag;
                    if (tag != null && tag is SessionManager.ISession)
                    {
                        openSession = (SessionManager.ISession)tag;
                    }
                }
            }
            else if (lastViewMode == ViewMode.Streams)
            {
                List<Streams.IStream> streamsInResultView = ExpertResultTab.Streams;
                if (streamsInResultView != null)
                {
                    // Same mapping from result-tab streams to tree tags as in the session handler;
                    // the last session-level tag wins.
                    List<SessionManager.INodeTag> sessions = m_SessionMgr.GetNodes(streamsInResultView);
                    foreach (SessionManager.INodeTag tag in sessions)
                    {
                        if (tag.IsSession && tag.Session != null)
                        {
                            openSession = tag.Session;
                        }
                    }

                    // Fallback keeps only member tags belonging to the first member's session; for
                    // member tags (m1,s1), (m2,s2), (m3,s1) the list becomes [m1, m3].
                    if (openSession == null)
                    {
                        foreach (SessionManager.INodeTag tag in sessions)
                        {
                            if (tag.Member != null && tag.Session != null)
                            {
                                if (selectSessionNodes.Count == 0 || selectSessionNodes[0].Session == tag.Session)
                                {
                                    selectSessionNodes.Add(tag);
                                }
                            }
                        }
                    }
                }
            }

            if (openSession != null)
            {
                // Only top-level nodes are searched. The matching session node is selected and its
                // whole subtree expanded.
                foreach (TreeNode node in SessionTreeView.Nodes)
                {
                    if (node.Tag is SessionManager.INodeTag &&
                        ((SessionManager.INodeTag)node.Tag).IsSession &&
                        ((SessionManager.INodeTag)node.Tag).Session.Equals(openSession))
                    {
                        SessionTreeView.SelectNode = node;
                        node.ExpandAll();
                        break;
                    }
                }

                // Focus moves to the tree so the new selection is shown as active.
                SessionTreeView.Focus();
            }
            else if (selectSessionNodes.Count > 0)
            {
                // The parent session node of the first collected member is expanded, then its
                // child nodes are searched for that member.
                foreach (TreeNode node in SessionTreeView.Nodes)
                {
                    if (node.Tag is SessionManager.INodeTag &&
                        ((SessionManager.INodeTag)node.Tag).IsSession &&
                        ((SessionManager.INodeTag)node.Tag).Session.Equals(selectSessionNodes[0].Session))
                    {
                        node.ExpandAll();

                        // No break here, so if several child nodes match the member, the last one
                        // stays selected.
                        foreach (TreeNode memberNode in node.Nodes)
                        {
                            if (memberNode.Tag is SessionManager.INodeTag &&
                                ((SessionManager.INodeTag)memberNode.Tag).Member != null &&
                                ((SessionManager.INodeTag)memberNode.Tag).Member.Equals(selectSessionNodes[0].Member))
                            {
                                SessionTreeView.SelectNode = memberNode;
                            }
                        }

                        break;
                    }
                }

                // Focus moves to the tree here too, whether or not a member node matched.
                SessionTreeView.Focus();
            }
        }

        #endregion

        //--- Object Information -------------------------------------------

        #region OnViewObjectsInformation

        private void OnViewObjectsInformation(object sender, EventArgs e)
        {
            // Switches to the config-object list and, coming from the streams view, selects the
            // objects that belong to the streams shown in the result tab.
            ViewMode lastViewMode = m_ActiveViewMode;

            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSystemButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonAnalyzeButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonRegistrationButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonMwiButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonFailuresButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSessionButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonDetailsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonObjectsButton, true);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonTransactionsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonStreamsButton, false);

            SelectViewModeControls(ViewMode.Objects, true);

            UpdateResultViewButtonState(m_ActiveResultViewMode);

            // ToList copies the result tab's streams into a new list; a selection is carried over
            // only from the streams view.
            List<Streams.IStream> streamSelection = new List<Streams.IStream>();
            if (lastViewMode == ViewMode.Streams && ExpertResultTab.Streams != null)
            {
                streamSelection = ExpertResultTab.Streams.ToList<Streams.IStream>();
            }

            if (streamSelection.Count > 0)
            {
                bool scrolled = false;

                // The old selection is cleared, then every config object whose stream equals one
                // of the selected streams is selected, comparing each stream against the whole
                // object list.
                ConfigObjectListView.ClearSelection();

                foreach (Streams.IStream iStream in streamSelection)
                {
                    foreach (Streams.IConfigObject iCob in m_Streams.ConfigObjectList)
                    {
                        if (iCob.Stream != null && iCob.Stream.Equals(iStream))
                        {
                            ConfigObjectListView.Select(iCob);
                        }
                    }
                }

                // When anything was selected, the list scrolls so the first selected index is the
                // top item, then repaints.
                if (ConfigObjectListView.SelectedIndices.Count > 0)
                {
                    if (!scrolled)
                    {
                        ConfigObjectListView.TopItem = ConfigObjectListView.Items[ConfigObjectListView.SelectedIndices[0]];
                    }
                    ConfigObjectListView.Invalidate();
                }
            }
        }

        #endregion

        //--- Transaction Information --------------------------------------

        #region OnViewTransactionssInformation

        private void OnViewTransactionssInformation(object sender, EventArgs e)
        {
            // Switches to the transaction list and, coming from the streams view, selects the
            // transactions that belong to the streams shown in the result tab.
            ViewMode lastViewMode = m_ActiveViewMode;

            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSystemButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonAnalyzeButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonRegistrationButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonMwiButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonFailuresButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSessionButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonDetailsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonObjectsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonTransactionsButton, true);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonStreamsButton, false);

            SelectViewModeControls(ViewMode.Transactions, true);

            UpdateResultViewButtonState(m_ActiveResultViewMode);

            List<Streams.IStream> streamSelection = new List<Streams.IStream>();
            if (lastViewMode == ViewMode.Streams && ExpertResultTab.Streams != null)
            {
                streamSelection = ExpertResultTab.Streams.ToList<Streams.IStream>();
            }

            if (streamSelection.Count > 0)
            {
                bool scrolled = false;

                TransactionListView.SelectedIndices.Clear();

                foreach (Streams.IStream iStream in streamSelection)
                {
                    // For each stream only the first list item whose transaction belongs to that
                    // stream is selected; later items for the same stream are skipped.
                    int idx = -1;

                    for (int i = 0; i < TransactionListView.Items.Count; i++)
                    {
                        Streams.ITransaction t = TransactionListView.Items[i].Tag as Streams.ITransaction;
                        if (t != null && t.Stream != null && t.Stream.Equals(iStream))
                        {
                            idx = i;
                            break;
                        }
                    }

                    if (idx != -1)
                    {
                        // If any matched item is already visible the list is not scrolled; only
                        // when none are visible does the first selected index become the top item.
                        if (TransactionListView.Items[idx].Bounds.IntersectsWith(TransactionListView.ClientRectangle))
                        {
                            scrolled = true;// item visible
                        }

                        TransactionListView.SelectedIndices.Add(idx);
                    }
                }

                if (TransactionListView.SelectedIndices.Count > 0)
                {
                    if (!scrolled)
                    {
                        TransactionListView.TopItem = TransactionListView.Items[TransactionListView.SelectedIndices[0]];
                    }

                    TransactionListView.Invalidate();
                }
            }
        }

        #endregion

        //--- Stream Information -------------------------------------------

        #region OnViewStreamsInformation

        private void OnViewStreamsInformation(object sender, EventArgs e)
        {
            // Switches to the stream list and selects the streams that correspond to the previous
            // view's selection.
            ViewMode lastViewMode = m_ActiveViewMode;

            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSystemButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonAnalyzeButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonRegistrationButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonMwiButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonFailuresButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSessionButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonDetailsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonObjectsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonTransactionsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonStreamsButton, true);

            SelectViewModeControls(ViewMode.Streams, true);

            UpdateResultViewButtonState(m_ActiveResultViewMode);

            List<Streams.IStream> streamSelection = new List<Streams.IStream>();
            // The source depends on the previous view. Registration, failure and MWI views take
            // the first result-tab stream, the session list takes each selected session's base
            // stream, the detail tree takes the base stream of each selected session or member,
            // and the object and transaction views take all result-tab streams. Any other view
            // selects nothing.
            switch (lastViewMode)
            {
                case ViewMode.Registrations:
                case ViewMode.Failures:
                case ViewMode.MessageWaiting:
                    if (ExpertResultTab.Streams != null && ExpertResultTab.Streams.Count > 0)
                    {
                        streamSelection.Add(ExpertResultTab.Streams[0]);
                    }
                    break;
                case ViewMode.Sessions:
                    for (int i = 0; i < SessionListView.SelectedIndices.Count; i++)
                    {
                        var tag = SessionListView.Items[SessionListView.SelectedIndices[i]].Tag;
                        if (tag != null && tag is SessionManager.ISession && ((SessionManager.ISession)tag).BaseStream != null)
                        {
                            streamSelection.Add(((SessionManager.ISession)tag).BaseStream);
                        }
                    }
                    break;
                case ViewMode.Details:
                    if (SessionTreeView.SelectedNodes != null && SessionTreeView.SelectedNodes.Count > 0)
                    {
                        for (int i = 0; i < SessionTreeView.SelectedNodes.Count; i++)
                        {
                            if (SessionTreeView.SelectedNodes[i].Tag != null && SessionTreeView.SelectedNodes[i].Tag is SessionManager.INodeTag)
                            {
                                SessionManager.INodeTag tag = (SessionManager.INodeTag)SessionTreeView.SelectedNodes[i].Tag;
                                // A session node adds its session's base stream. Otherwise the
                                // member's base stream is used, which also covers a session node
                                // whose session has no base stream.
                                if (tag.IsSession && tag.Session != null && tag.Session.BaseStream != null)
                                {
                                    streamSelection.Add(tag.Session.BaseStream);
                                }
                                else if (tag.Member != null && tag.Member.BaseStream != null)
                                {
                                    streamSelection.Add(tag.Member.BaseStream);
                                }
                            }
                        }
                    }
                    break;
                case ViewMode.Objects:
                case ViewMode.Transactions:
                    if (ExpertResultTab.Streams != null)
                    {
                        streamSelection = ExpertResultTab.Streams.ToList<Streams.IStream>();
                    }
                    break;
            }

            if (streamSelection.Count > 0)
            {
                bool scrolled = false;

                StreamsListView.SelectedIndices.Clear();

                foreach (Streams.IStream iStream in streamSelection)
                {
                    // Streams not present in the list (index -1) are skipped.
                    int idx = GetStreamListViewSelectionIndex(iStream);
                    if (idx != -1)
                    {
                        // As in the transaction view, one visible match is enough to suppress
                        // scrolling.
                        if (StreamsListView.Items[idx].Bounds.IntersectsWith(StreamsListView.ClientRectangle))
                        {
                            scrolled = true;// item visible
                        }

                        StreamsListView.SelectedIndices.Add(idx);
                    }
                }

                if (StreamsListView.SelectedIndices.Count > 0)
                {
                    if (!scrolled)
                    {
                        StreamsListView.TopItem = StreamsListView.Items[StreamsListView.SelectedIndices[0]];
                    }

                    StreamsListView.Invalidate();
                }
                else
                {
                    // When none of the streams are in the filtered list, they are handed straight
                    // to the result tab so it still shows them.
                    ExpertResultTab.Streams = streamSelection;
                }
            }
            // The stream filter gets focus whether or not anything was selected.
            LeftStreamFilter.SetFocus();
        }

        #endregion

        //--- OnFilter -----------------------------------------------------

        #region OnClearFilter

        private void OnFilterClear(object sender, EventArgs e)
        {
            // Does nothing when no result filter is set; otherwise clears it and refreshes every
            // session display.
            if (m_SessionMgr.FilterByResult != SessionManager.ResultFilter.None)
            {
                m_SessionMgr.FilterByResult = SessionManager.ResultFilter.None;

                // If the count did not change, the size is set to 0 first so that the next
                // assignment is a real change and the virtual list drops its cached items and
                // redraws under the new filter.
                if (SessionListView.VirtualListSize == m_SessionMgr.Count)
                {
                    SessionListView.VirtualListSize = 0;
                }
                SessionListView.VirtualListSize = m_SessionMgr.Count;

                // The status bar count and the trees are refreshed after the list, from the same
                // filtered manager state.
                UpdateStatusBarSessionCount();
                ReloadSessionTreeViews();
            }
        }

        #endregion

        //--- OnResultView -------------------------------------------------

        #region OnResultViewSipMessageFlow

        private void OnResultViewSipMessageFlow(object sender, EventArgs e)
        {
            // Each result-view handler sets the button state, switches the result tab's mode, then
            // re-reads whether a previous and next stream exist for the navigation buttons.
            UpdateResultViewButtonState(ResultViewMode.SIPMessageFlow);
            ExpertResultTab.ActiveResultViewMode = ResultViewMode.SIPMessageFlow;
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, ExpertResultTab.PreviousStream);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, ExpertResultTab.NextStream);
        }

        #endregion

        #region OnResultViewSipMessageDetails

        /// <summary>
        /// Same steps as the SIP flow handler, for SIP message details.
        /// </summary>
        private void OnResultViewSipMessageDetails(object sender, EventArgs e)
        {
            UpdateResultViewButtonState(ResultViewMode.SIPMessageDetails);
            ExpertResultTab.ActiveResultViewMode = ResultViewMode.SIPMessageDetails;
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, ExpertResultTab.PreviousStream);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, ExpertResultTab.NextStream);
        }

        #endregion

        #region OnResultViewRtpPackets

        /// <summary>
        /// Same steps, for the RTP packet view.
        /// </summary>
        private void OnResultViewRtpPackets(object sender, EventArgs e)
        {
            UpdateResultViewButtonState(ResultViewMode.RTPPackets);
            ExpertResultTab.ActiveResultViewMode = ResultViewMode.RTPPackets;
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, ExpertResultTab.PreviousStream);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, ExpertResultTab.NextStream);
        }

        #endregion

        #region OnResultViewAudio

        /// <summary>
        /// Same steps, for the audio view.
        /// </summary>
        private void OnResultViewAudio(object sender, EventArgs e)
        {
            UpdateResultViewButtonState(ResultViewMode.Audio);
            ExpertResultTab.ActiveResultViewMode = ResultViewMode.Audio;
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, ExpertResultTab.PreviousStream);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, ExpertResultTab.NextStream);
        }

        #endregion

        #region OnResultViewStreams

        /// <summary>
        /// Same steps, for stream details.
        /// </summary>
        private void OnResultViewStreams(object sender, EventArgs e)
        {
            UpdateResultViewButtonState(ResultViewMode.StreamDetails);
            ExpertResultTab.ActiveResultViewMode = ResultViewMode.StreamDetails;
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, ExpertResultTab.PreviousStream);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, ExpertResultTab.NextStream);
        }

        #endregion

        //--- OnForward ----------------------------------------------------

        #region OnNavigatePrevious

        private void OnNavigatePrevious(object sender, EventArgs e)
        {
            // Navigate(false) steps back and Navigate(true) steps forward; both buttons are
            // re-read afterwards because the position changed.
            ExpertResultTab.Navigate(false);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, ExpertResultTab.PreviousStream);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, ExpertResultTab.NextStream);
        }

        #endregion

        #region OnNavigateNext

        private void OnNavigateNext(object sender, EventArgs e)
        {
            ExpertResultTab.Navigate(true);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, ExpertResultTab.PreviousStream);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, ExpertResultTab.NextStream);
        }

        #endregion

        //--- OnFilterStreams ----------------------------------------------

        #region OnFilterNotable

        private void OnFilterNotable(object sender, EventArgs e)
        {
            // The stream list is emptied before the flag changes; ReloadConfigObjects runs after
            // the toggle so it sees the new value.
            StreamsListView.VirtualListSize = 0;

            m_Streams.FilterNotable = !m_Streams.FilterNotable;
            ReloadConfigObjects();
            // All three left filter controls show the same notable flag, so each one is updated.
            LeftStreamFilter.SetNotableFlagSelected(m_Streams.FilterNotable);
            LeftTransactionFilter.SetNotableFlagSelected(m_Streams.FilterNotable);
            LeftConfigObjectFilter.SetNotableFlagSelected(m_Streams.FilterNotable);

            // The notable flag also drives the session result filter: on sets Errors, off sets
            // None, replacing any other result filter already set.
            if (m_Streams.FilterNotable)
            {
                m_SessionMgr.FilterByResult = SessionManager.ResultFilter.Errors;
            }
            else
            {
                m_SessionMgr.FilterByResult = SessionManager.ResultFilter.None;
            }
            // Both session-side flag controls show the notable flag as set only when the result
            // filter is Errors.
            SessionFilterFlags.SetNotableFlagSelected(m_SessionMgr.FilterByResult == SessionManager.ResultFilter.Errors ? true : false);
            DetailsFilterFlags.SetNotableFlagSelected(m_SessionMgr.FilterByResult == SessionManager.ResultFilter.Errors ? true : false);

            // Same refresh as in OnFilterClear: the size is forced through 0 when unchanged so the
            // session list redraws.
            if (SessionListView.VirtualListSize == m_SessionMgr.Count)
            {
                SessionListView.VirtualListSize = 0;
            }
            SessionListView.VirtualListSize = m_SessionMgr.Count;
            UpdateStatusBarSessionCount();
            ReloadSessionTreeViews();
        }

        #endregion

        #region OnFilterWasNotable

        /// <summary>
        /// Unlike the notable toggle, this touches only the stream side; session filters and lists
        /// are left unchanged.
        /// </summary>
        private void OnFilterWasNotable(object sender, EventArgs e)
        {
            StreamsListView.VirtualListSize = 0;

            m_Streams.FilterWasNotable = !m_Streams.FilterWasNotable;
            ReloadConfigObjects();
            LeftStreamFilter.SetWasNotableFlagSelected(m_Streams.FilterWasNotable);
            LeftTransactionFilter.SetWasNotableFlagSelected(m_Streams.FilterWasNotable);
            LeftConfigObjectFilter.SetWasNotableFlagSelected(m_Streams.FilterWasNotable);
        }

        #endregion

        #region OnFilterNotClosedStreams

        private void OnFilterNotClosedStreams(object sender, EventArgs e)
        {
            StreamsListView.VirtualListSize = 0;

            // Toggles between NotClosed and Any: NotClosed becomes Any, while Any or Closed
            // becomes NotClosed. Closed and not-closed are therefore exclusive, and both check
            // states are set on every control so switching from Closed unticks it.
            m_Streams.FilterStreamMode = m_Streams.FilterStreamMode == Streams.StreamMode.NotClosed ? Streams.StreamMode.Any : Streams.StreamMode.NotClosed;
            ReloadConfigObjects();
            LeftStreamFilter.SetNotClosedStreamSelected(m_Streams.FilterStreamMode == Streams.StreamMode.NotClosed);
            LeftStreamFilter.SetClosedStreamSelected(m_Streams.FilterStreamMode == Streams.StreamMode.Closed);
            LeftTransactionFilter.SetNotClosedStreamSelected(m_Streams.FilterStreamMode == Streams.StreamMode.NotClosed);
            LeftTransactionFilter.SetClosedStreamSelected(m_Streams.FilterStreamMode == Streams.StreamMode.Closed);
            LeftConfigObjectFilter.SetNotClosedStreamSelected(m_Streams.FilterStreamMode == Streams.StreamMode.NotClosed);
            LeftConfigObjectFilter.SetClosedStreamSelected(m_Streams.FilterStreamMode == Streams.StreamMode.Closed);
        }

        #endregion

        #region OnFilterClosedStreams

        private void OnFilterClosedStreams(object sender, EventArgs e)
        {
            StreamsListView.VirtualListSize = 0;

            // Mirror of the not-closed toggle: Closed becomes Any, while Any or NotClosed becomes
            // Closed, and every control's two check states are updated.
            m_Streams.FilterStreamMode = m_Streams.FilterStreamMode == Streams.StreamMode.Closed ? Streams.StreamMode.Any : Streams.StreamMode.Closed;
            ReloadConfigObjects();
            LeftStreamFilter.SetClosedStreamSelected(m_Streams.FilterStreamMode == Streams.StreamMode.Closed);
            LeftStreamFilter.SetNotClosedStreamSelected(m_Streams.FilterStreamMode == Streams.StreamMode.NotClosed);
            LeftTransactionFilter.SetClosedStreamSelected(m_Streams.FilterStreamMode == Streams.StreamMode.Closed);
            LeftTransactionFilter.SetNotClosedStreamSelected(m_Streams.FilterStreamMode == Streams.StreamMode.NotClosed);
            LeftConfigObjectFilter.SetClosedStreamSelected(m_Streams.FilterStreamMode == Streams.StreamMode.Closed);
            LeftConfigObjectFilter.SetNotClosedStreamSelected(m_Streams.FilterStreamMode == Streams.StreamMode.NotClosed);
        }

        #endregion

        //--- OnFilterFlags ------------------------------------------------

        #region flags

        private void OnFilterFlagGreen(object sender, EventArgs e)
        {
            // Each color handler passes its flag to OnProcessFilterFlag, which does all the
            // filtering work.
            OnProcessFilterFlag(Streams.StreamFlag.Green);
        }

        private void OnFilterFlagYellow(object sender, EventArgs e)
        {
            // Yellow flag filter.
            OnProcessFilterFlag(Streams.StreamFlag.Yellow);
        }

        private void OnFilterFlagRed(object sender, EventArgs e)
        {
            // Red flag filter.
            OnProcessFilterFlag(Streams.StreamFlag.Red);
        }

        private void OnFilterFlagOrange(object sender, EventArgs e)
        {
            // Orange flag filter.
            OnProcessFilterFlag(Streams.StreamFlag.Orange);
        }

        private void OnFilterFlagPink(object sender, EventArgs e)
        {
            // Pink flag filter.
            OnProcessFilterFlag(Streams.StreamFlag.Pink);
        }

        private void OnFilterFlagPurple(object sender, EventArgs e)
        {
            // Purple flag filter.
            OnProcessFilterFlag(Streams.StreamFlag.Purple);
        }

        private void OnFilterFlagBlue(object sender, EventArgs e)
        {
            // Blue flag filter.
            OnProcessFilterFlag(Streams.StreamFlag.Blue);
        }

        private void OnFilterFlagBlack(object sender, EventArgs e)
        {
            // Black flag filter.
            OnProcessFilterFlag(Streams.StreamFlag.Black);
        }

        #endregion

        #region filter changed

        /// <summary>
        /// Builds the session type filter from the control's three check states; each unchecked
        /// option adds its Hide bit.
        /// </summary>
        private void OnFilterFlagFilterChanged(object sender, FilterFlagControl.FilterFlagControlEventArgs e)
        {
            // For ShowSessions false and both proxy options true, the result is HideSession alone;
            // all three true leave None.
            SessionManager.TypeFilter filter = SessionManager.TypeFilter.None;

            if (!e.ShowSessions)
            {
                filter |= SessionManager.TypeFilter.HideSession;
            }
            if (!e.ShowProxyTransactions)
            {
                filter |= SessionManager.TypeFilter.HideProxyTransaction;
            }
            if (!e.ShowProxyAuthenticationRequired)
            {
                filter |= SessionManager.TypeFilter.HideProxyAuthenticationRequired;
            }

            m_SessionMgr.FilterByType = filter;

            // The filter is read back from the manager after the assignment, so both controls show
            // what the manager holds rather than the local value.
            filter = m_SessionMgr.FilterByType;
            // A clear Hide bit means the option is shown; the session and details flag controls
            // both get the same three values.
            SessionFilterFlags.SetFilterOptions((filter & SessionManager.TypeFilter.HideSession) == 0 ? true : false,
                (filter & SessionManager.TypeFilter.HideProxyTransaction) == 0 ? true : false,
                (filter & SessionManager.TypeFilter.HideProxyAuthenticationRequired) == 0 ? true : false);
            DetailsFilterFlags.SetFilterOptions((filter & SessionManager.TypeFilter.HideSession) == 0 ? true : false,
                (filter & SessionManager.TypeFilter.HideProxyTransaction) == 0 ? true : false,
                (filter & SessionManager.TypeFilter.HideProxyAuthenticationRequired) == 0 ? true : false);

            // Same zero-first resize as in the other session filters, followed by the status bar
            // and tree refresh.
            if (SessionListView.VirtualListSize == m_SessionMgr.Count)
            {
                SessionListView.VirtualListSize = 0;
            }
            SessionListView.VirtualListSize = m_SessionMgr.Count;
            UpdateStatusBarSessionCount();
            ReloadSessionTreeViews();
        }

        #endregion
    }
}
