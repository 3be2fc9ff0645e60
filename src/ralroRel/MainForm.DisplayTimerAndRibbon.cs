/*
 * Moves trace state into the main window and runs the Start and File ribbon commands. A one-second
 * timer takes what the trace callbacks have queued in locked lists and change flags and puts it
 * into the list views, trees and status bar. The view buttons switch which controls are visible
 * and which result-view buttons apply. The filter and time menus push display settings into
 * m_Streams, m_SessionMgr and m_SystemMgr and store them in Settings. The file commands open,
 * save, connect, reconnect and close traces through Wrapper and m_TraceInstance, and
 * OnStartCloseTrace always runs before OpenFile so the previous instance is released and its
 * queues are emptied.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using CustomControls;
using NativeCode;
using ralroRel.Options;
using ralroRel.Properties;

namespace ralroRel
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Load filters (name and value, as Wrapper.SetFilter takes them) that OpenFile hands to the
        /// new trace instance; only the filtered open fills it, for the one file it opens.
        /// </summary>
        private List<KeyValuePair<string, string>> m_LoadFileFilters = new List<KeyValuePair<string, string>>();

        //--- Display refresh ----------------------------------------------

        #region OnDisplayTimer

        /// <summary>
        /// Runs once a second on the UI thread and brings into the views what the trace callbacks
        /// collected since the last tick: the lists are drained under the same locks the callbacks
        /// take, and each flag is cleared before its view is updated.
        /// </summary>
        private void OnDisplayTimer(object sender, EventArgs e)
        {
            // Each flag is set outside this method and cleared here before the views are
            // refreshed, so a change that comes in during the refresh is picked up on the next
            // tick.
            if (m_ProductInformationChanged)
            {
                m_ProductInformationChanged = false;
                // With no product name the text is empty. Otherwise, for name P, version 3.1,
                // system S and virtualization V, it reads "P 3.1 - S (V)", and the part in
                // brackets is left out when no virtualization is known.
                StatusBarProductInfo.Text = String.IsNullOrEmpty(m_ProductName) ? "" : m_ProductName + " " + m_ProductVersion + " - " + m_UsedOperatingSystem +
                                            (String.IsNullOrEmpty(m_UsedVirtualization) ? "" : " (" + m_UsedVirtualization + ")");
                // The marked image appears only while m_Streams.Marked is true; setting null
                // removes it.
                StatusBarTraceMarkedText.Image = m_Streams.Marked ? Resources.TraceMarked : null;
                // The UTC offset text is refreshed together with the product information, so it
                // follows the current m_Streams.DisplayFromUtc.
                UpdateStatusBarUtcOffset();
            }

            // A new session count resizes the virtual list, which makes it fetch its rows again,
            // and also reloads the session trees.
            if (m_SessionCountChanged)
            {
                m_SessionCountChanged = false;
                // VirtualListSize is the only row count the session list has; rows beyond it are
                // never asked for.
                SessionListView.VirtualListSize = m_SessionMgr.Count;
                UpdateStatusBarSessionCount();
                ReloadSessionTreeViews();
            }
            else if (m_SessionUpdateRequired)
            {
                // When only the content changed, repainting the rows is enough, because the count
                // still holds.
                SessionListView.Invalidate();
            }
            // The flag is cleared in both branches, because a resize in the first branch already
            // redraws the rows.
            m_SessionUpdateRequired = false;

            // The stream and transaction lists both depend on the stream set, so both are resized,
            // and the configuration objects are rebuilt from it.
            if (m_StreamsCountChanged)
            {
                m_StreamsCountChanged = false;
                StreamsListView.VirtualListSize = m_Streams.Count;
                // The transaction list takes its own count from m_Streams.TransactionStreamCount,
                // not from the stream count.
                TransactionListView.VirtualListSize = m_Streams.TransactionStreamCount;
                ReloadConfigObjects();
                UpdateStatusBarStreamsCount();
            }

            // These two flags are set on m_Streams itself. A changed item alone leaves the count
            // as it is, so Invalidate is what repaints it.
            if (m_Streams.TransactionStreamListChanged || m_Streams.TransactionStreamItemChanged)
            {
                m_Streams.TransactionStreamListChanged = false;
                m_Streams.TransactionStreamItemChanged = false;
                // The size is set again here as well, because the transaction list can grow
                // without the stream count changing.
                TransactionListView.VirtualListSize = m_Streams.TransactionStreamCount;
                TransactionListView.Invalidate();
            }

            // The set is its own lock object. The result tab gets a copy, so Clear on the next
            // line cannot empty what it receives.
            lock (m_StreamsContentChanged)
            {
                if (m_StreamsContentChanged.Count != 0)
                {
                    // The ids are passed as a List<uint> of the streams whose content changed
                    // since the last tick.
                    ExpertResultTab.StreamContentChanged(new List<uint>(m_StreamsContentChanged));
                    m_StreamsContentChanged.Clear();
                }
            }

            // Registrations and registrars are kept in two trees, but one ribbon button shows the
            // worst state of both.
            bool registrationsChanged = false;
            lock (m_NewRegistrationList)
            {
                // Each queued entry is merged into the registration tree under nodes labelled "SIP
                // Node:"; the registrar loop below does the same for its own tree.
                foreach (RegistrationInfo info in m_NewRegistrationList)
                {
                    UpdateRegistration(RegistrationTreeView, info, "SIP Node:");
                }
                // The count is read before Clear, which is the only way to know whether this tick
                // brought anything.
                registrationsChanged = m_NewRegistrationList.Count != 0;
                m_NewRegistrationList.Clear();
            }
            lock (m_NewRegistrarList)
            {
                foreach (RegistrationInfo info in m_NewRegistrarList)
                {
                    UpdateRegistration(RegistrarTreeView, info, "SIP Node:");
                }
                // The |= keeps a true from the registration list even when the registrar list is
                // empty.
                registrationsChanged |= m_NewRegistrarList.Count != 0;
                m_NewRegistrarList.Clear();
            }
            if (registrationsChanged)
            {
                // The button state is worked out only when one of the two lists had entries, and
                // always over both trees together.
                UpdateRegistrationButtonState(new List<TreeViewMultiSelect> { RegistrationTreeView, RegistrarTreeView });
            }

            lock (m_NewMessageWaitingList)
            {
                // Message waiting, transaction failure and in-filter failure entries are drained
                // in the same way, each under its own list's lock.
                foreach (MessageWaitingInfo info in m_NewMessageWaitingList)
                {
                    UpdateMessageWaiting(info);
                }
                m_NewMessageWaitingList.Clear();
            }
            lock (m_TransactionFailureList)
            {
                foreach (TransactionFailureInfo info in m_TransactionFailureList)
                {
                    UpdateTransactionFailure(info);
                }
                m_TransactionFailureList.Clear();
            }
            lock (m_InFilterFailureList)
            {
                foreach (InFilterFailureInfo info in m_InFilterFailureList)
                {
                    UpdateInFilterFailure(info);
                }
                m_InFilterFailureList.Clear();
            }

            // The system view is rebuilt at most once a tick, however many changes set the flag.
            if (m_SystemViewUpdateRequired)
            {
                m_SystemViewUpdateRequired = false;
                UpdateSystemView();
            }

            // A live trace started with the memory limit of the options dialog is stopped once the
            // machine uses that share of its memory.
            if (m_LiveTraceMemoryManagementActive && m_ConnectZalvevanState == RemoteState.Connected &&
                Program.GetMemoryUsage() >= Settings.Default.LiveTraceMaxMemoryUsage)
            {
                // The flag is cleared first so the capture is stopped only once, even if memory
                // stays high on later ticks.
                m_LiveTraceMemoryManagementActive = false;
                // Setting Disconnecting before StopCapture means the end of processing is treated
                // as a requested disconnect.
                m_ConnectZalvevanState = RemoteState.Disconnecting;
                Wrapper.StopCapture(m_TraceInstance);
                // The message box is modal, but the timer still runs behind it; the cleared flag
                // keeps this block from running again.
                MessageBox.Show(Resources.WarningMessageTraceStopped, Resources.MessageCaption);
            }

            // The flag is cleared before the dialog opens, because the timer keeps ticking while
            // it is shown.
            if (m_CheckVersionWarning)
            {
                m_CheckVersionWarning = false;
                // The product version of the trace is compared with the major, minor and build
                // numbers of this program's assembly.
                Version known = Assembly.GetExecutingAssembly().GetName().Version;
                // The warning can be blocked either for one exact release ("major.minor.release")
                // or for a whole series ("major.minor").
                string version = m_ProductVersionMajor + "." + m_ProductVersionMinor + "." + m_ProductVersionRelease;
                string series = m_ProductVersionMajor + "." + m_ProductVersionMinor;
                // The stored setting is a single string joined with
                // m_VersionsWarningListSeparator.
                List<string> blocked = new List<string>(Settings.Default.BlockedVersionWarnings.Split(m_VersionsWarningListSeparator));
                // For example, a trace from 5.2.7 opened in a program built as 5.2.3 warns, unless
                // "5.2.7" or "5.2" is in the blocked list; a trace from 5.2.3 or older never
                // warns.
                if (new Version((int)m_ProductVersionMajor, (int)m_ProductVersionMinor, (int)m_ProductVersionRelease) > new Version(known.Major, known.Minor, known.Build) &&
                    !blocked.Contains(version) && !blocked.Contains(series))
                {
                    VersionWarningDialog dialog = new VersionWarningDialog();
                    dialog.SetTraceInfo(m_ProductName, m_ProductVersionMajor, m_ProductVersionMinor, m_ProductVersionRelease);
                    // A block is added only when the dialog ends with OK and names a version to
                    // block.
                    if (dialog.ShowDialog(this) == DialogResult.OK && dialog.GetBlockedVersion() != null)
                    {
                        blocked.Add(dialog.GetBlockedVersion());
                        // Trim removes separators left at either end of the joined string by empty
                        // entries.
                        Settings.Default.BlockedVersionWarnings = String.Join(m_VersionsWarningListSeparator.ToString(), blocked.ToArray()).Trim(m_VersionsWarningListSeparator);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the offset of the displayed times from UTC, for example "UTC+02:00".
        /// </summary>
        private void UpdateStatusBarUtcOffset()
        {
            // DisplayFromUtc is in seconds. 7200 gives "UTC+02:00", -19800 gives "UTC-05:30", and
            // 0 gives the UTC text with no suffix.
            TimeSpan offset = TimeSpan.FromSeconds(m_Streams.DisplayFromUtc);
            // The hh and mm format carries no sign, so the sign is added by hand from the
            // comparison with zero.
            StatusBarUtcOffset.Text = Resources.TimeZoneMenuUTC + (offset == TimeSpan.Zero ? "" : (offset < TimeSpan.Zero ? "-" : "+") + offset.ToString(@"hh\:mm"));
        }

        #endregion

        //--- System, Analyze and Registration Information -----------------

        #region OnViewSystemInformation

        private void OnViewSystemInformation(object sender, EventArgs e)
        {
            // Exactly one of the ten view buttons is highlighted; each view handler sets all ten
            // so none stays highlighted from the previous view.
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSystemButton, true);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonAnalyzeButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonRegistrationButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonMwiButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonFailuresButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSessionButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonDetailsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonObjectsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonTransactionsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonStreamsButton, false);

            // This runs before UpdateResultViewButtonState so that m_ActiveViewMode already holds
            // System when the button state is worked out.
            SelectViewModeControls(ViewMode.System, true);

            // The system list takes the place of the result tab, so no result view applies.
            UpdateResultViewButtonState(ResultViewMode.Disabled);
            // Previous and Next have nothing to step through in the system view.
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, false);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, false);

            // Calling the tree selection handler fills the system list for the node that is
            // already selected.
            OnSystemTreeViewSelectionChanged(sender, e);
        }

        #endregion

        #region OnViewAnalyzeInformation

        /// <summary>
        /// Switches to the Analyze view, which fills the whole tab; none of the result-view,
        /// Previous or Next buttons apply there.
        /// </summary>
        private void OnViewAnalyzeInformation(object sender, EventArgs e)
        {
            // Only the Analyze button is highlighted.
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSystemButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonAnalyzeButton, true);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonRegistrationButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonMwiButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonFailuresButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSessionButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonDetailsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonObjectsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonTransactionsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonStreamsButton, false);

            // In Analyze, SelectViewModeControls hides the split container and shows
            // TraceAnalyzeControl.
            SelectViewModeControls(ViewMode.Analyze, true);

            // The findings fill the whole view; their links switch to the views that show them.
            UpdateResultViewButtonState(ResultViewMode.Disabled);
            // Previous and Next are disabled as in the system view.
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonPreviousButton, false);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonNextButton, false);
        }

        #endregion

        #region OnViewRegistrationInformation

        /// <summary>
        /// Switches to the Registrations view, with the registration and registrar trees on the
        /// left and the result tab on the right.
        /// </summary>
        private void OnViewRegistrationInformation(object sender, EventArgs e)
        {
            // Only the Registrations button is highlighted.
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSystemButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonAnalyzeButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonRegistrationButton, true);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonMwiButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonFailuresButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonSessionButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonDetailsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonObjectsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonTransactionsButton, false);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonStreamsButton, false);

            // Registrations sets m_ActiveViewMode before the result-view buttons are updated, so
            // those buttons are enabled.
            SelectViewModeControls(ViewMode.Registrations, true);

            // Passing the active mode enables all five result buttons and highlights the mode used
            // last.
            UpdateResultViewButtonState(m_ActiveResultViewMode);
            // As for message waiting: a registration has no RTP, so any other result mode falls
            // back to the message flow view.
            if (m_ActiveResultViewMode != ResultViewMode.SIPMessageFlow &&
                m_ActiveResultViewMode != ResultViewMode.SIPMessageDetails &&
                m_ActiveResultViewMode != ResultViewMode.StreamDetails)
            {
                // Only the message flow, message details and stream details views are kept; RTP
                // and audio fall back to the message flow view.
                OnResultViewSipMessageFlow(sender, e);
            }

            // These two lines come after UpdateResultViewButtonState, which enables all five
            // buttons; placed earlier, they would be enabled again.
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonResultViewRTPButton, false);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonResultViewAudioButton, false);

            // The tree selection handler fills the result tab for the registration that is already
            // selected.
            OnRegistrationTreeViewSelectionChanged(sender, e);
        }

        #endregion

        #region SelectViewModeControls

        /// <summary>
        /// Shows the controls of one view and hides those of all others. Sessions and Analyze fill
        /// the whole tab; every other view shows its list or tree in the left pane of the split
        /// container and the result tab (or, for System, the system list) in the right one.
        /// </summary>
        private void SelectViewModeControls(ViewMode Mode, bool bSetFocus)
        {
            // The mode is stored first, because UpdateResultViewButtonState reads
            // m_ActiveViewMode.
            m_ActiveViewMode = Mode;

            // SuspendLayout and ResumeLayout group the visibility changes into one layout pass.
            SuspendLayout();
            // Sessions and Analyze hide the split container and take the whole tab; every other
            // mode uses its two panes.
            MainSplitContainer.Visible = (Mode != ViewMode.Sessions && Mode != ViewMode.Analyze);
            TraceAnalyzeControl.Visible = (Mode == ViewMode.Analyze);
            SessionFilterFlags.Visible = (Mode == ViewMode.Sessions);
            SessionFilterNumber.Visible = (Mode == ViewMode.Sessions);
            SessionListView.Visible = (Mode == ViewMode.Sessions);

            // The Details view brings its own split container.
            DetailsSplitContainer.Visible = (Mode == ViewMode.Details);
            // The heading above the left pane is shown only for the four tree views. The second
            // heading is shown only for Registrations and Failures, which each show two trees.
            LeftTreeDescription.Visible = (Mode == ViewMode.System || Mode == ViewMode.Registrations || Mode == ViewMode.MessageWaiting || Mode == ViewMode.Failures);
            LeftTreeSecondDescription.Visible = (Mode == ViewMode.Registrations || Mode == ViewMode.Failures);
            SystemTreeView.Visible = (Mode == ViewMode.System);
            RegistrationTreeView.Visible = (Mode == ViewMode.Registrations);
            RegistrarTreeView.Visible = (Mode == ViewMode.Registrations);
            MessageWaitingTreeView.Visible = (Mode == ViewMode.MessageWaiting);
            TransactionFailureTreeView.Visible = (Mode == ViewMode.Failures);
            InFilterFailureTreeView.Visible = (Mode == ViewMode.Failures);
            LeftConfigObjectFilter.Visible = (Mode == ViewMode.Objects);
            ConfigObjectListView.Visible = (Mode == ViewMode.Objects);
            LeftTransactionFilter.Visible = (Mode == ViewMode.Transactions);
            TransactionListView.Visible = (Mode == ViewMode.Transactions);
            LeftStreamFilter.Visible = (Mode == ViewMode.Streams);
            StreamsListView.Visible = (Mode == ViewMode.Streams);

            // SystemTab and ExpertResultTab never show together; System uses its own list in place
            // of the result tab.
            SystemTab.Visible = (Mode == ViewMode.System);
            ExpertResultTab.Visible = (Mode != ViewMode.System);

            // Headings are set only for modes that show them; in the other modes they are hidden.
            switch (Mode)
            {
                case ViewMode.System:
                    LeftTreeDescription.Text = Resources.ViewModeSystemInformation;
                    break;
                case ViewMode.Registrations:
                    LeftTreeDescription.Text = Resources.ViewModeRegistrationInformation;
                    LeftTreeSecondDescription.Text = Resources.ViewModeRegistrarInformation;
                    break;
                case ViewMode.MessageWaiting:
                    LeftTreeDescription.Text = Resources.ViewModeMessageWaiting;
                    break;
                case ViewMode.Failures:
                    LeftTreeDescription.Text = Resources.ViewModeTransactionFailures;
                    LeftTreeSecondDescription.Text = Resources.ViewModeInFilterFailures;
                    break;
            }
            ResumeLayout();

            // Focus is given after ResumeLayout, when the target control is visible; a hidden
            // control does not take focus.
            if (bSetFocus)
            {
                switch (Mode)
                {
                    case ViewMode.System: SystemTreeView.Focus(); break;
                    case ViewMode.Analyze: TraceAnalyzeControl.Focus(); break;
                    case ViewMode.Registrations: RegistrationTreeView.Focus(); break;
                    case ViewMode.MessageWaiting: MessageWaitingTreeView.Focus(); break;
                    case ViewMode.Failures: TransactionFailureTreeView.Focus(); break;
                    case ViewMode.Sessions: SessionListView.Focus(); break;
                    // The Details view gives focus to its session tree.
                    case ViewMode.Details: SessionTreeView.Focus(); break;
                    case ViewMode.Objects: ConfigObjectListView.Focus(); break;
                    case ViewMode.Transactions: TransactionListView.Focus(); break;
                    case ViewMode.Streams: StreamsListView.Focus(); break;
                }
            }
        }

        #endregion

        #region UpdateResultViewButtonState

        /// <summary>
        /// Highlights the button of the given result view and enables all five, or disables them
        /// all for Disabled and in the views that show no result tab. The mode is kept as the
        /// active one, except Disabled, so a view with a result tab gets its last mode back.
        /// </summary>
        private void UpdateResultViewButtonState(ResultViewMode Mode)
        {
            // Disabled is never stored, so a later call with m_ActiveResultViewMode gets back the
            // last real mode.
            if (Mode != ResultViewMode.Disabled)
            {
                m_ActiveResultViewMode = Mode;
            }
            // For example, SIPMessageFlow in Registrations gives true, while any mode in Sessions,
            // System or Analyze gives false.
            bool enable = (Mode != ResultViewMode.Disabled && m_ActiveViewMode != ViewMode.Sessions && m_ActiveViewMode != ViewMode.System && m_ActiveViewMode != ViewMode.Analyze);

            // All five buttons are set together; handlers that need some of them off must disable
            // them after this call.
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonResultViewSIPFlowButton, enable);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonResultViewSIPMessagesButton, enable);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonResultViewRTPButton, enable);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonResultViewAudioButton, enable);
            StartTabRibbon.SetItemEnableState(m_StartTabRibbonResultViewStreamButton, enable);

            // A button is highlighted only when it is enabled, so disabled buttons never show as
            // highlighted.
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonResultViewSIPFlowButton, enable && Mode == ResultViewMode.SIPMessageFlow);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonResultViewSIPMessagesButton, enable && Mode == ResultViewMode.SIPMessageDetails);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonResultViewRTPButton, enable && Mode == ResultViewMode.RTPPackets);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonResultViewAudioButton, enable && Mode == ResultViewMode.Audio);
            StartTabRibbon.SetItemHighlighted(m_StartTabRibbonResultViewStreamButton, enable && Mode == ResultViewMode.StreamDetails);
        }

        #endregion

        //--- Filter -------------------------------------------------------

        #region OnProcessFilterFlag

        /// <summary>
        /// Turns the colour flag filter of one colour on or off; several colours show what carries
        /// any of them. Streams, transactions, objects and sessions are filtered alike, as the
        /// notable filter does.
        /// </summary>
        private void OnProcessFilterFlag(Streams.StreamFlag Flag)
        {
            // The stream list is emptied at once; OnFilterProgress gives it the new count when the
            // filter run has ended.
            StreamsListView.VirtualListSize = 0;

            // XOR switches one colour: with Red and Green set, clicking Red leaves Green; clicking
            // Blue then gives Green and Blue.
            m_Streams.FilterFlags = m_Streams.FilterFlags ^ Flag;
            // Sessions are filtered by the same mask as streams.
            m_SessionMgr.FilterByFlag = m_Streams.FilterFlags;
            ReloadConfigObjects();

            Streams.StreamFlag flags = m_Streams.FilterFlags;
            // Each of the five filter controls shows the full mask, so they stay in step whichever
            // of them was clicked.
            foreach (FilterStreamControl control in new FilterStreamControl[] { LeftStreamFilter, LeftTransactionFilter, LeftConfigObjectFilter })
            {
                control.SetGreenFlagSelected((flags & Streams.StreamFlag.Green) != 0);
                control.SetYellowFlagSelected((flags & Streams.StreamFlag.Yellow) != 0);
                control.SetRedFlagSelected((flags & Streams.StreamFlag.Red) != 0);
                control.SetOrangeFlagSelected((flags & Streams.StreamFlag.Orange) != 0);
                control.SetPinkFlagSelected((flags & Streams.StreamFlag.Pink) != 0);
                control.SetPurpleFlagSelected((flags & Streams.StreamFlag.Purple) != 0);
                control.SetBlueFlagSelected((flags & Streams.StreamFlag.Blue) != 0);
                control.SetBlackFlagSelected((flags & Streams.StreamFlag.Black) != 0);
            }
            // FilterFlagControl has the same setters as FilterStreamControl, but it is a separate
            // type, so it gets its own loop.
            foreach (FilterFlagControl control in new FilterFlagControl[] { SessionFilterFlags, DetailsFilterFlags })
            {
                control.SetGreenFlagSelected((flags & Streams.StreamFlag.Green) != 0);
                control.SetYellowFlagSelected((flags & Streams.StreamFlag.Yellow) != 0);
                control.SetRedFlagSelected((flags & Streams.StreamFlag.Red) != 0);
                control.SetOrangeFlagSelected((flags & Streams.StreamFlag.Orange) != 0);
                control.SetPinkFlagSelected((flags & Streams.StreamFlag.Pink) != 0);
                control.SetPurpleFlagSelected((flags & Streams.StreamFlag.Purple) != 0);
                control.SetBlueFlagSelected((flags & Streams.StreamFlag.Blue) != 0);
                control.SetBlackFlagSelected((flags & Streams.StreamFlag.Black) != 0);
            }

            // Same forced refresh as in OnFilterNotable.
            if (SessionListView.VirtualListSize == m_SessionMgr.Count)
            {
                // Setting the same size again would not reload the rows. With a count of 40 before
                // and after, the size goes to 0 and back to 40, so every row is fetched again.
                SessionListView.VirtualListSize = 0;
            }
            SessionListView.VirtualListSize = m_SessionMgr.Count;
            // The status bar count and the session trees follow the filtered count.
            UpdateStatusBarSessionCount();
            ReloadSessionTreeViews();
        }

        #endregion

        #region OnFilterProgress

        /// <summary>
        /// Streams reports the end of a stream filter run, from its filter thread. The stream
        /// list then takes the new count and gets back the streams shown in the result tab.
        /// </summary>
        private void OnFilterProgress(object sender, StreamFilterEventArgs e)
        {
            // The event comes from the filter thread. BeginInvoke queues it on the UI thread and
            // returns, so the filter thread does not wait for the UI.
            if (InvokeRequired)
            {
                BeginInvoke(new StreamFilterEventHandler(OnFilterProgress), sender, e);
                return;
            }

            // Progress below 100 is ignored here; only the end of a run changes the list.
            if (e.PercentageComplete >= 100)
            {
                LeftStreamFilter.ShowProgress = false;
                // The new count comes from m_Streams, which holds the filtered set once the run
                // has ended.
                StreamsListView.VirtualListSize = m_Streams.Count;
                // Mono keeps the scroll offset of the longer list, which can leave every row above
                // the view: the list starts at its top, and the selection is then brought into view.
                if (StreamsListView.VirtualListSize > 0)
                    StreamsListView.EnsureVisible(0);
                UpdateStatusBarStreamsCount();
                // The selection is restored only after the list has its new size, since rows
                // beyond the old size did not exist before.
                StreamListViewRestoreSelectedItems();
            }
        }

        #endregion

        #region List view selection index

        /// <summary>
        /// The row of the stream in the stream list as shown, or -1 when the filter hides it.
        /// </summary>
        private int GetStreamListViewSelectionIndex(Streams.IStream Stream)
        {
            // The search stops at the shown size, so a stream the filter hides gives -1. Its cost
            // grows with the number of rows.
            for (int i = 0; i < StreamsListView.VirtualListSize; i++)
            {
                // Streams are matched by reference, not by content.
                if (m_Streams.GetStream(i) == Stream)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The first row of the transaction list whose transaction belongs to the stream, or -1.
        /// </summary>
        private int GetTransactionListViewSelectionIndex(Streams.IStream Stream)
        {
            // The first matching row is returned; later transactions of the same stream are not
            // looked at.
            for (int i = 0; i < TransactionListView.VirtualListSize; i++)
            {
                Streams.ITransaction transaction = m_Streams.GetTransaction(i);
                // Rows without a transaction are skipped.
                if (transaction != null && transaction.Stream == Stream)
                {
                    return i;
                }
            }
            return -1;
        }

        #endregion

        //--- Time menus ---------------------------------------------------

        #region OnTimeZoneMenu

        /// <summary>
        /// Shows the times in UTC, in the local time of the traced system, or in a zone the user
        /// picks; a user zone gets an hour more while the trace start is in daylight saving time,
        /// as the trace header does.
        /// </summary>
        private void OnTimeZoneMenu(object sender, RibbonControlButtonMenuEventArgs e)
        {
            // Menus also report items that are being deselected; only a selected item tagged with
            // a TimezoneOption goes on.
            if (!e.Selected || !(e.Tag is TimezoneOption))
            {
                return;
            }

            TimezoneOption option = (TimezoneOption)e.Tag;
            // For a user zone the dialog starts from the last zone chosen; Cancel returns before
            // anything changes, so the previous choice stays.
            if (option == TimezoneOption.UserSpecified)
            {
                TimezoneDialog dialog = new TimezoneDialog();
                dialog.TimezoneId = m_TimezoneId;
                dialog.TimezoneOffset = m_TimezoneOffset;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                m_TimezoneId = dialog.TimezoneId;
                m_TimezoneOffset = dialog.TimezoneOffset;
            }
            m_TimezoneSelected = option;

            // UTC keeps the offset at 0.
            int offset = 0;
            if (m_TimezoneSelected == TimezoneOption.UserSpecified)
            {
                // The offset is in seconds, and daylight saving is judged by this machine's local
                // zone at the trace start. With m_TimezoneOffset at 3600 and a start in summer
                // time, the offset becomes 7200, shown as "UTC+02:00".
                offset = m_TimezoneOffset + (TimeZoneInfo.Local.IsDaylightSavingTime(m_Streams.StartTime) ? 60 * 60 : 0);
            }
            else if (m_TimezoneSelected == TimezoneOption.Local)
            {
                // A LocalFromUtc of -1 means the traced system sent no offset, so the times are
                // shown in UTC.
                offset = (m_Streams.LocalFromUtc != -1) ? m_Streams.LocalFromUtc : 0;
            }
            // The stream, session and system managers all get the same offset, so every view shows
            // the same time.
            m_Streams.DisplayFromUtc = offset;
            m_SessionMgr.TimezoneSeconds = offset;
            m_SystemMgr.DisplayFromUtc = offset;

            // The choice, zone id and offset are stored in the settings so the next start restores
            // them.
            Settings.Default.TimezoneSelected = (int)m_TimezoneSelected;
            Settings.Default.TimezoneSelectedId = m_TimezoneId;
            Settings.Default.TimezoneOffset = m_TimezoneOffset;

            // The menu is rebuilt so its check mark follows the new choice.
            FillTimeZoneMenu();
            UpdateStatusBarUtcOffset();
            ExpertResultTab.UpdateTimeFormat(m_TimeTypeSelected);
            SessionListView.Invalidate();
            ConfigObjectListView.Invalidate();
            // Calling the system tree selection handler again redraws the system list with the new
            // times.
            OnSystemTreeViewSelectionChanged(this, EventArgs.Empty);
        }

        #endregion

        #region OnTimeTypeMenu

        /// <summary>
        /// Sets the time type of all time columns from the menu tag and stores it in the settings.
        /// </summary>
        private void OnTimeTypeMenu(object sender, RibbonControlButtonMenuEventArgs e)
        {
            // Deselected items and items without a TimeTypeOption tag are ignored.
            if (e.Selected && e.Tag is TimeTypeOption)
            {
                m_TimeTypeSelected = (TimeTypeOption)e.Tag;
                // m_Streams is given the type, and ConfigObjectListView is invalidated so it
                // repaints its rows with it.
                m_Streams.DisplayTimeType = m_TimeTypeSelected;
                Settings.Default.TimeType = (int)m_TimeTypeSelected;

                FillTimeTypeMenu();
                // The result tab takes the type as an argument.
                ExpertResultTab.UpdateTimeFormat(m_TimeTypeSelected);
                ConfigObjectListView.Invalidate();
            }
        }

        #endregion

        #region OnTimeFormatMenu

        /// <summary>
        /// Sets the time format of the stream-based views from the menu tag and stores it in the
        /// settings.
        /// </summary>
        private void OnTimeFormatMenu(object sender, RibbonControlButtonMenuEventArgs e)
        {
            // As with the time type, only a selected item tagged with a TimeFormatOption goes on.
            if (e.Selected && e.Tag is TimeFormatOption)
            {
                m_TimeFormatSelected = (TimeFormatOption)e.Tag;
                m_Streams.DisplayTimeFormat = m_TimeFormatSelected;
                Settings.Default.TimeFormat = (int)m_TimeFormatSelected;

                FillTimeFormatMenu();
                // The result tab is called with the time type, as in OnTimeTypeMenu; the new
                // format reaches the views only through m_Streams.DisplayTimeFormat.
                ExpertResultTab.UpdateTimeFormat(m_TimeTypeSelected);
                ConfigObjectListView.Invalidate();
            }
        }

        #endregion

        //--- File tab -----------------------------------------------------

        #region OnFileOpenTraceFile

        /// <summary>
        /// Opens trace files, a zip of rolling trace files or an access file. Several files chosen
        /// together are opened as one multi-source trace.
        /// </summary>
        private void OnFileOpenTraceFile(object sender, EventArgs e)
        {
            // The filter string alternates descriptions and patterns; the first entry joins two
            // trace extensions with ";".
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = String.Concat(Resources.FileDescriptionXZTrace, "|", Resources.FileFilterExtensionXZTrace, ";", Resources.FileFilterExtensionXZT, "|",
                                          Resources.FileDescriptionZipFiles, "|", Resources.FileFilterExtensionZipFiles, "|",
                                          Resources.FileDescriptionXzaccess, "|", Resources.FileFilterExtensionXzaccess, "|",
                                          Resources.FileDescriptionAllFiles, "|", Resources.FileFilterExtensionAllFiles);
            dialog.Title = Resources.FileOpenDialogTitle;
            dialog.Multiselect = true;
            // Without the trace library loaded the dialog is not shown at all, because && stops
            // before ShowDialog.
            if (m_TraceDllLoaded && dialog.ShowDialog(this) == DialogResult.OK)
            {
                // Switches the main tab to its second page, where the trace views are shown.
                MainTab.SelectedIndex = 1;
                // The open trace is closed first, so its instance is released and its queues are
                // emptied before the new one starts.
                OnStartCloseTrace(this, EventArgs.Empty);
                // Several file names are joined with commas into one argument; a single file is
                // passed as it is.
                OpenFile(String.Join(",", dialog.FileNames), true, null);
            }
        }

        #endregion

        #region OnFileOpenFiltered

        /// <summary>
        /// Opens a trace file with the load filters of the dialog, which the trace library applies
        /// while it reads; the system view then lists the filters used.
        /// </summary>
        private void OnFileOpenFiltered(object sender, EventArgs e)
        {
            // The load-filter dialog offers the recent trace files to choose from.
            LoadFileFilterDialog dialog = new LoadFileFilterDialog();
            dialog.RecentFiles = RecentTraceFiles.Get();
            if (dialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // Each result filter: whether it is chosen, its value for the library and its text.
            object[,] results = {
                { dialog.FilterSuccess, Wrapper.TRACE_FILTER_RESULT_SUCCESS, Resources.ComboBoxItemResultSuccess },
                { dialog.FilterFailed, Wrapper.TRACE_FILTER_RESULT_FAILED, Resources.ComboBoxItemResultFailed },
                { dialog.FilterBusy, Wrapper.TRACE_FILTER_RESULT_BUSY, Resources.FilterResultBusy },
                { dialog.FilterCancelled, Wrapper.TRACE_FILTER_RESULT_CANCELLED, Resources.FilterResultCancelled },
                { dialog.FilterInvalidDial, Wrapper.TRACE_FILTER_RESULT_INVALID_DIAL, Resources.FilterResultInvalidDial },
                { dialog.FilterMediaError, Wrapper.TRACE_FILTER_RESULT_MEDIA_ERROR, Resources.FilterResultMediaError },
                { dialog.FilterNoAnswer, Wrapper.TRACE_FILTER_RESULT_NO_ANSWER, Resources.FilterResultNoAnswer },
                { dialog.FilterNoDevice, Wrapper.TRACE_FILTER_RESULT_NO_DEVICE, Resources.FilterResultNoDevice },
                { dialog.FilterNoLicense, Wrapper.TRACE_FILTER_RESULT_NO_LICENSE, Resources.FilterResultNoLicense },
                { dialog.FilterNoPermission, Wrapper.TRACE_FILTER_RESULT_NO_PERMISSION, Resources.FilterResultNoPermission },
                { dialog.FilterNoResource, Wrapper.TRACE_FILTER_RESULT_NO_RESOURCE, Resources.FilterResultNoResource },
                { dialog.FilterNoRoute, Wrapper.TRACE_FILTER_RESULT_NO_ROUTE, Resources.FilterResultNoRoute },
                { dialog.FilterReject, Wrapper.TRACE_FILTER_RESULT_REJECT, Resources.FilterResultRejected },
                { dialog.FilterUnspecified, Wrapper.TRACE_FILTER_RESULT_UNSPECIFIED, Resources.FilterResultUnspecified } };
            List<string> resultTexts = new List<string>();
            // GetLength(0) is the number of rows in the table.
            for (int i = 0; i < results.GetLength(0); i++)
            {
                if ((bool)results[i, 0])
                {
                    // Every chosen result adds its own pair under the same name. With Busy and No
                    // route chosen, there are two result entries and resultTexts holds their two
                    // texts.
                    m_LoadFileFilters.Add(new KeyValuePair<string, string>(Wrapper.TRACE_FILTER_RESULT, (string)results[i, 1]));
                    resultTexts.Add((string)results[i, 2]);
                }
            }

            string dateText = "";
            if (dialog.FilterDateTime)
            {
                // The range goes to the library in UTC, written in an invariant "yyyy-MM-dd
                // HH:mm:ss" form so the culture cannot change it.
                m_LoadFileFilters.Add(new KeyValuePair<string, string>(Wrapper.TRACE_FILTER_DATE_TIME_FROM, dialog.FilterFrom.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));
                m_LoadFileFilters.Add(new KeyValuePair<string, string>(Wrapper.TRACE_FILTER_DATE_TIME_UNTIL, dialog.FilterUntil.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));
                // The system view shows the range in local time and the current culture.
                dateText = dialog.FilterFrom.ToString() + " - " + dialog.FilterUntil.ToString();
            }

            // The display text is both numbers joined together; as a filter, an "any" number takes
            // precedence over an incoming local number.
            string numberText = dialog.FilterNumberAny + dialog.FilterNumberIncomingLocal;
            if (!String.IsNullOrEmpty(dialog.FilterNumberAny))
            {
                m_LoadFileFilters.Add(new KeyValuePair<string, string>(Wrapper.TRACE_FILTER_NUMBER_ANY, dialog.FilterNumberAny));
            }
            else if (!String.IsNullOrEmpty(dialog.FilterNumberIncomingLocal))
            {
                m_LoadFileFilters.Add(new KeyValuePair<string, string>(Wrapper.TRACE_FILTER_NUMBER_IN_LOCAL, dialog.FilterNumberIncomingLocal));
            }

            // Removing all RTP also removes the payload, which the dialog shows checked then.
            if (dialog.FilterRtpComplete)
            {
                // Removing all RTP takes precedence over removing only the payload.
                m_LoadFileFilters.Add(new KeyValuePair<string, string>(Wrapper.TRACE_FILTER_RTP, Wrapper.TRACE_FILTER_RTP_ALL));
            }
            else if (dialog.FilterRtpPayload)
            {
                m_LoadFileFilters.Add(new KeyValuePair<string, string>(Wrapper.TRACE_FILTER_RTP, Wrapper.TRACE_FILTER_RTP_PAYLOAD));
            }

            MainTab.SelectedIndex = 1;
            OnStartCloseTrace(this, EventArgs.Empty);
            // OpenFile reads m_LoadFileFilters. Clearing the list afterwards means later opens
            // through the other commands load unfiltered.
            OpenFile(dialog.FileName, true, null);
            m_LoadFileFilters.Clear();

            // OpenFile resets the filter rows of the system view, so they are filled in after it.
            if (m_LoadingFile)
            {
                // The filter rows are filled only when the open started a load.
                m_SystemMgr.FilterResult = String.Join(", ", resultTexts.ToArray());
                m_SystemMgr.FilterDate = dateText;
                m_SystemMgr.FilterNumber = numberText;
                // The system view is given both RTP choices as the dialog had them, so with all
                // RTP removed the payload row also shows as set.
                m_SystemMgr.FilterPayload = dialog.FilterRtpPayload;
                m_SystemMgr.FilterRTP = dialog.FilterRtpComplete;
            }
        }

        #endregion

        #region OnFileSave

        /// <summary>
        /// Saves the trace under a new name with the stream flags and the user's flags and tabs, as
        /// far as the save options of the options dialog ask for them.
        /// </summary>
        private void OnFileSave(object sender, EventArgs e)
        {
            // Without an open trace there is nothing to save.
            if (m_TraceInstance == IntPtr.Zero)
            {
                return;
            }
            // A trace that is being captured must be disconnected before it can be saved.
            if (m_ConnectZalvevanState == RemoteState.Connecting || m_ConnectZalvevanState == RemoteState.Connected)
            {
                MessageBox.Show(Resources.MessageDisconnectBeforeSave, Resources.MessageCaption);
                return;
            }

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = String.Concat(Resources.FileDescriptionXZTraceWithFlags, "|", Resources.FileFilterExtensionXZTrace, "|",
                                          Resources.FileDescriptionAllFiles, "|", Resources.FileFilterExtensionAllFiles);
            dialog.Title = Resources.FileSaveDialogTitle;
            // An empty file name is treated like Cancel.
            if (dialog.ShowDialog(this) == DialogResult.OK && !String.IsNullOrEmpty(dialog.FileName))
            {
                if (Settings.Default.SaveOptionsFlagsFile)
                {
                    // The stream flags are written into the trace instance before SaveFile, so
                    // they are saved along with it.
                    m_Streams.StoreStreamFlags(m_TraceInstance);
                }
                // User flags and tabs go into the file as XML only when the trace format supports
                // user settings; otherwise an empty string is passed.
                string userSettings = m_TraceSupportsUserSettings ? GetUserSettingsToXml(Settings.Default.SaveOptionsFlagsFile, Settings.Default.SaveOptionsTabsFile) : "";

                Wrapper.TraceResult result = Wrapper.SaveFile(m_TraceInstance, dialog.FileName, userSettings, false);
                // A failed copy gets its own message with the path; any other failure gets the
                // general one.
                if (result == Wrapper.TraceResult.CopyFailed)
                {
                    MessageBox.Show(Resources.ErrorCopyFile + " " + dialog.FileName, Resources.MessageCaption);
                }
                else if (result != Wrapper.TraceResult.Success)
                {
                    MessageBox.Show(String.Format(Resources.ErrorFailedUnspecified, dialog.FileName), Resources.MessageCaption);
                }
            }
        }

        #endregion

        #region OnFileConnect

        /// <summary>
        /// Starts a live trace from an access file, or ends the running one.
        /// </summary>
        private void OnFileConnect(object sender, EventArgs e)
        {
            // While connecting or connected, the same button stops the capture instead of opening
            // a new one.
            if (m_ConnectZalvevanState == RemoteState.Connecting || m_ConnectZalvevanState == RemoteState.Connected)
            {
                // OnProcessingEnded resets the button once the trace has ended.
                m_ConnectZalvevanState = RemoteState.Disconnecting;
                // Setting the state before StopCapture marks the end of processing as requested.
                Wrapper.StopCapture(m_TraceInstance);
                return;
            }

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = String.Concat(Resources.FileDescriptionXzaccess, "|", Resources.FileFilterExtensionXzaccess, "|",
                                          Resources.FileDescriptionAllFiles, "|", Resources.FileFilterExtensionAllFiles);
            dialog.Title = Resources.FileOpenAcceesFileDialogTitle;
            // As with Open, the dialog is shown only when the trace library is loaded.
            if (m_TraceDllLoaded && dialog.ShowDialog(this) == DialogResult.OK)
            {
                MainTab.SelectedIndex = 1;
                OnStartCloseTrace(this, EventArgs.Empty);
                // The access file goes through OpenFile like a trace file.
                OpenFile(dialog.FileName, true, null);
            }
        }

        #endregion

        #region OnFileReconnect

        /// <summary>
        /// Starts the live trace again. The end of the running capture is ignored while the
        /// reconnect is prepared, then the views are reset as for the status bar menu.
        /// </summary>
        private void OnFileReconnect(object sender, EventArgs e)
        {
            // The && means CanRestartCapture is called only when a trace instance exists.
            if (m_TraceInstance != IntPtr.Zero && Wrapper.CanRestartCapture(m_TraceInstance) == Wrapper.TraceResult.Success)
            {
                // PrepareReconnect is set before PrepareRestartCapture, so the end of the running
                // capture is not handled as a disconnect.
                m_ConnectZalvevanState = RemoteState.PrepareReconnect;
                Wrapper.PrepareRestartCapture(m_TraceInstance);

                // A menu item tagged as the status bar's reconnect item lets the status bar menu
                // handler do the reset and restart.
                ToolStripItem reconnect = new ToolStripMenuItem();
                reconnect.Tag = ContextMenuTags.StatusBarReconnect;
                OnStatusBarStateTextMenuItemClicked(sender, new ToolStripItemClickedEventArgs(reconnect));
                // The main tab shows the trace views again once the reconnect has started.
                MainTab.SelectedIndex = 1;
            }
        }

        #endregion

        #region OnFileRecentFiles

        /// <summary>
        /// Moves the focus to the recent files list.
        /// </summary>
        private void OnFileRecentFiles(object sender, EventArgs e)
        {
            RecentTraceFiles.Focus();
        }

        #endregion

        #region OnFileOptions

        /// <summary>
        /// Shows the options filled from the settings; OK stores them and applies those that the
        /// open views use at once.
        /// </summary>
        private void OnFileOptions(object sender, EventArgs e)
        {
            PropertiesDialog dialog = new PropertiesDialog();
            // The view settings are stored as int and cast to the dialog's enums, and cast back on
            // OK.
            dialog.ViewOnLoading = (ViewModes)Settings.Default.ViewOnLoad;
            dialog.ViewOnSessionSelect = (ViewModes)Settings.Default.ViewOnSessionDoubleClick;
            dialog.ViewOnDetailsSelect = (ViewModes)Settings.Default.ViewOnDetailsDoubleClick;
            dialog.ViewExtendStreamNamesInResultView = Settings.Default.ResultViewExtendedStreamNames;
            dialog.SipMarkerTimeDifference = Settings.Default.SipMarkerTimeDifference;
            dialog.SipMarkerTimeDifferenceFormat = (SipTimeDifferenceFormat)Settings.Default.SipMarkerTimeDifferenceFormat;
            dialog.RtpDelayThreshold = Settings.Default.RtpDelayThreashold;
            dialog.LiveTraceShowOptionsDialog = Settings.Default.LiveTraceShowOptions;
            dialog.DiffProgramCommand = Settings.Default.DiffProgramCommand;
            dialog.DiffProgramArguments = Settings.Default.DiffProgramArguments;
            dialog.DiffProgramCloseOnClose = Settings.Default.DiffProgramCloseOnClose;
            dialog.SaveOptionsLocalFlags = Settings.Default.SaveOptionsFlagsLocal;
            dialog.SaveOptionsLocalTabs = Settings.Default.SaveOptionsTabsLocal;
            dialog.SaveOptionsFileFlags = Settings.Default.SaveOptionsFlagsFile;
            dialog.SaveOptionsFileTabs = Settings.Default.SaveOptionsTabsFile;
            dialog.RestoreOptionsPreferLocal = Settings.Default.LoadOptionPreferLocal;
            // RemoveEmptyEntries keeps empty pieces of the stored string out of the dialog's list.
            dialog.BlockedVersionWarnings = Settings.Default.BlockedVersionWarnings.Split(new char[] { m_VersionsWarningListSeparator }, StringSplitOptions.RemoveEmptyEntries);

            // Cancel leaves every setting as it was.
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                Settings.Default.ViewOnLoad = (int)dialog.ViewOnLoading;
                Settings.Default.ViewOnSessionDoubleClick = (int)dialog.ViewOnSessionSelect;
                Settings.Default.ViewOnDetailsDoubleClick = (int)dialog.ViewOnDetailsSelect;
                Settings.Default.ResultViewExtendedStreamNames = dialog.ViewExtendStreamNamesInResultView;
                Settings.Default.SipMarkerTimeDifference = dialog.SipMarkerTimeDifference;
                Settings.Default.SipMarkerTimeDifferenceFormat = (int)dialog.SipMarkerTimeDifferenceFormat;
                Settings.Default.RtpDelayThreashold = dialog.RtpDelayThreshold;
                Settings.Default.LiveTraceShowOptions = dialog.LiveTraceShowOptionsDialog;
                Settings.Default.DiffProgramCommand = dialog.DiffProgramCommand;
                Settings.Default.DiffProgramArguments = dialog.DiffProgramArguments;
                Settings.Default.DiffProgramCloseOnClose = dialog.DiffProgramCloseOnClose;
                Settings.Default.SaveOptionsFlagsLocal = dialog.SaveOptionsLocalFlags;
                Settings.Default.SaveOptionsTabsLocal = dialog.SaveOptionsLocalTabs;
                Settings.Default.SaveOptionsFlagsFile = dialog.SaveOptionsFileFlags;
                Settings.Default.SaveOptionsTabsFile = dialog.SaveOptionsFileTabs;
                Settings.Default.LoadOptionPreferLocal = dialog.RestoreOptionsPreferLocal;
                // The list edited in the dialog replaces the stored blocked warnings.
                Settings.Default.BlockedVersionWarnings = String.Join(m_VersionsWarningListSeparator.ToString(), dialog.BlockedVersionWarnings);
                // Save writes the settings out at once, not only when the program ends.
                Settings.Default.Save();

                // The same values OnLoad hands to the result views.
                ExpertResultTab.SipShowDelay = Settings.Default.SipMarkerTimeDifference;
                // Delays are shown in seconds only when the stored format equals
                // SipTimeDifferenceFormat.Seconds.
                ExpertResultTab.SipShowDelayInSecondsOnly = Settings.Default.SipMarkerTimeDifferenceFormat == (int)SipTimeDifferenceFormat.Seconds;
                // The delay threshold is set on RtpSession as well as on the result tab.
                RtpSession.PacketDelayThreshold = Settings.Default.RtpDelayThreashold;
                ExpertResultTab.RtpDelayThreshold = Settings.Default.RtpDelayThreashold;
                ExpertResultTab.ExtendedStreamDisplayName = Settings.Default.ResultViewExtendedStreamNames;
                // The diff viewer is offered when a diff command is set; the second argument says
                // whether a first selection has already been taken.
                ExpertResultTab.SetDifferenceViewer(!String.IsNullOrEmpty(Settings.Default.DiffProgramCommand), !String.IsNullOrEmpty(m_DiffViewerFirstSelection));
            }
        }

        #endregion

        #region OnFileExit

        /// <summary>
        /// Closes the main window as any other close would.
        /// </summary>
        private void OnFileExit(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region OnStartCloseTrace

        /// <summary>
        /// Closes the trace shown, live or from a file, after keeping its flags and tabs for the
        /// next time it is opened, and empties every view as the reconnect path does.
        /// </summary>
        private void OnStartCloseTrace(object sender, EventArgs e)
        {
            if (m_TraceInstance != IntPtr.Zero)
            {
                // Flags and tabs are kept in the local store only for a trace that has an
                // identifier, and only as far as the local save options ask.
                if (!String.IsNullOrEmpty(m_TraceFileIdentifier))
                {
                    StoreUserSettingsToLocalFile(Settings.Default.SaveOptionsFlagsLocal, Settings.Default.SaveOptionsTabsLocal);
                }
                // The file is closed before the instance is released. The handle is then set to
                // zero, which the other handlers check as "no trace".
                Wrapper.CloseFile(m_TraceInstance);
                Wrapper.ReleaseInstance(m_TraceInstance);
                m_TraceInstance = IntPtr.Zero;
                // The result tab must stop using the released handle as well.
                ExpertResultTab.TraceHandle = IntPtr.Zero;
            }

            // What the callbacks of the closed trace left behind is dropped with it.
            lock (m_NewRegistrationList) m_NewRegistrationList.Clear();
            // Each list is cleared under the same lock that OnDisplayTimer takes, so a tick cannot
            // read a list while it is being cleared.
            lock (m_NewRegistrarList) m_NewRegistrarList.Clear();
            lock (m_NewMessageWaitingList) m_NewMessageWaitingList.Clear();
            lock (m_TransactionFailureList) m_TransactionFailureList.Clear();
            lock (m_InFilterFailureList) m_InFilterFailureList.Clear();
            lock (m_StreamsContentChanged) m_StreamsContentChanged.Clear();
            // All per-trace state goes back to its starting value, so the timer shows no version
            // warning and makes no memory check until the next trace sets them.
            m_LoadingFile = false;
            m_ConnectZalvevanState = RemoteState.Idle;
            m_LiveTraceMemoryManagementActive = false;
            m_CheckVersionWarning = false;
            m_TraceFileIdentifier = null;
            m_TraceSupportsUserSettings = false;
            m_UserSettingsXmlFormat = null;
            m_UserSettingsProcessed = false;
            m_ProductName = null;

            // The views are emptied, the title is cleared, and the connect button goes back to
            // starting a connection.
            ResetTraceViews();
            ExpertResultTab.LiveTrace = false;
            UpdateTitle(null, false);
            // Reconnect stays disabled until a new trace is open.
            ReconnectButton.Enabled = false;
            ConnectButton.Image = Resources.Connect;
            ConnectButton.Text = Resources.RemoteConnect;
        }

        #endregion
    }
}
