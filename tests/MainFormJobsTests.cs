/*
 * Drives MainForm's event handlers directly through a MainFormRunner, as a click or menu choice
 * would, and checks the lists, settings, files and outside processes they affect. Most tests pass
 * the sample trace to the runner's constructor so it is loaded before the test starts; the rest
 * pass null and call the handler that opens it. Where a handler shows a dialog, Answer or
 * AnswerFile is set up first to fill in that dialog. WithSampleChanged and WithTrace run one test
 * on an edited temporary copy of the sample, and FirstSessionsFlow and SystemRow repeat the
 * selection steps the details and system views need before their contents can be read.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CustomControls;
using ralroRel.Properties;
using Xunit;

namespace ralroRel.Tests
{
    /// <summary>
    /// The jobs that MainForm's handlers join, run through the form as the program builds it, on
    /// the sample trace of stubs/ (two calls: +4930123456 answered, +4989765432 busy).
    /// </summary>
    public class MainFormJobsTests : IClassFixture<LiveTraceProgram>
    {
        [Fact]
        public void TheOpenButtonLoadsTheChosenTrace()
        {
            // A null trace starts the form empty, so the open handler under test does all the
            // loading.
            using (MainFormRunner runner = new MainFormRunner(null))
            {
                // The answer is set up before the handler runs, so it is ready when the handler
                // opens its file dialog.
                runner.AnswerFile(TraceLibraryTests.Stub("sample.trace"));
                runner.Call("OnFileOpenTraceFile", runner.Form, EventArgs.Empty);
                // The list is read only after WaitLoaded returns, so the count reflects the
                // finished load.
                runner.WaitLoaded();

                // Two rows, one for each call in the sample.
                Assert.Equal(2, runner.Get<ListView>("SessionListView").VirtualListSize);
            }
        }

        [Fact]
        public void AFilteredOpenLoadsOnlyTheCallsOfTheNumber()
        {
            using (MainFormRunner runner = new MainFormRunner(null))
            {
                // The callback fills the filter dialog when the handler shows it: the file to
                // open, the second entry of the number combo, and the number to keep.
                runner.Answer<LoadFileFilterDialog>(dialog =>
                {
                    MainFormRunner.Get<ComboBox>(dialog, "ComboBoxOpenNames").Text = TraceLibraryTests.Stub("sample.trace");
                    MainFormRunner.Get<ComboBox>(dialog, "ComboBoxNumber").SelectedIndex = 1;
                    MainFormRunner.Get<TextBox>(dialog, "GroupFilterTextNumber").Text = "+4930123456";
                });
                runner.Call("OnFileOpenFiltered", runner.Form, EventArgs.Empty);
                runner.WaitLoaded();

                // Only the answered call matches, so one row is left, and the first session must
                // carry that number.
                Assert.Equal(1, runner.Get<ListView>("SessionListView").VirtualListSize);
                SessionManager sessions = runner.Get<SessionManager>("m_SessionMgr");
                Assert.Equal("+4930123456", sessions.Sessions[0].IncomingRemoteNumber);
            }
        }

        [Fact]
        public void FlagsSavedWithTheTraceComeBackWhenItIsOpenedAgain()
        {
            // A fresh GUID name keeps runs from overwriting each other's saved file.
            string saved = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".xz");
            using (MainFormRunner runner = new MainFormRunner(TraceLibraryTests.Stub("sample.trace")))
            {
                Streams streams = runner.Get<Streams>("m_Streams");
                Streams.IStream stream = runner.Get<SessionManager>("m_SessionMgr").Sessions[0].BaseStream;
                stream.Flag = Streams.StreamFlag.Blue;
                // The identifier is kept because closing the trace drops the stream object, and
                // the later lookup must find the reopened one.
                string flagged = stream.UniqueIdentifier;

                // Typed without its extension: the dialog's filter adds it.
                runner.AnswerFile(Path.ChangeExtension(saved, null));
                runner.Call("OnFileSave", runner.Form, EventArgs.Empty);
                // The file exists under the name with the extension only if the save added it.
                Assert.True(File.Exists(saved));
                runner.Call("OnStartCloseTrace", runner.Form, EventArgs.Empty);
                // The stream is gone after closing, so a flag found after reopening can only have
                // come from the saved file.
                Assert.Null(streams.GetStream(flagged));

                runner.Call("OpenFile", saved, false, null);
                runner.WaitLoaded();
                Assert.Equal(Streams.StreamFlag.Blue, streams.GetStream(flagged).Flag);
            }
            File.Delete(saved);
        }

        /// <summary>
        /// Each row pairs a view handler with one control it must show; views holding two lists
        /// appear once for each list.
        /// </summary>
        [Theory]
        [InlineData("OnViewAnalyzeInformation", "TraceAnalyzeControl")]
        [InlineData("OnViewRegistrationInformation", "RegistrationTreeView")]
        [InlineData("OnViewRegistrationInformation", "RegistrarTreeView")]
        [InlineData("OnViewMessageWaitingInformation", "MessageWaitingTreeView")]
        [InlineData("OnViewFailuresInformation", "TransactionFailureTreeView")]
        [InlineData("OnViewFailuresInformation", "InFilterFailureTreeView")]
        [InlineData("OnViewSessionInformation", "SessionListView")]
        [InlineData("OnViewDetailsInformation", "SessionTreeView")]
        [InlineData("OnViewObjectsInformation", "ConfigObjectListView")]
        [InlineData("OnViewTransactionssInformation", "TransactionListView")]
        [InlineData("OnViewStreamsInformation", "StreamsListView")]
        public void EachViewShowsItsListFilledFromTheTrace(string Handler, string List)
        {
            using (MainFormRunner runner = new MainFormRunner(TraceLibraryTests.Stub("sample.trace")))
            {
                runner.Call(Handler, runner.Form, EventArgs.Empty);

                Control list = runner.Get<Control>(List);
                Assert.True(list.Visible);
                // A non-empty list shows the view was filled from the loaded trace and not merely
                // made visible.
                Assert.True(Rows(list) > 0);
            }
        }

        /// <summary>
        /// Counts rows by the kind of control: top-level nodes for a tree, the inner list's virtual
        /// size for the analyze control, and the virtual size for anything else, which must then be
        /// a ListView or the cast throws.
        /// </summary>
        static int Rows(Control List)
        {
            if (List is TreeView)
                return ((TreeView)List).Nodes.Count;
            if (List is AnalyzeControl)
                return MainFormRunner.Get<ListView>(List, "ListViewAnalyzeItems").VirtualListSize;
            return ((ListView)List).VirtualListSize;
        }

        [Fact]
        public void TheLocalTimeZoneMovesTheShownTimesByTheTracesOffset()
        {
            using (MainFormRunner runner = new MainFormRunner(TraceLibraryTests.Stub("sample.trace")))
            {
                ListView sessions = runner.Get<ListView>("SessionListView");
                int column = sessions.Columns.IndexOf(runner.Get<ColumnHeader>("SessionHeaderColumnStartTime"));
                // Parses the shown start time of the first row, for example "09:59:50.000" gives 9
                // h 59 min 50 s, so two readings can be compared as time spans.
                Func<TimeSpan> startTime = () => TimeSpan.ParseExact(sessions.Items[0].SubItems[column].Text, @"hh\:mm\:ss\.fff", CultureInfo.InvariantCulture);

                // UTC is chosen first so its reading is the baseline that the local reading is
                // compared with.
                runner.Call("OnTimeZoneMenu", runner.Form, new RibbonControlButtonMenuEventArgs(TimezoneOption.UTC, MenuAction.Select));
                TimeSpan utc = startTime();
                runner.Call("OnTimeZoneMenu", runner.Form, new RibbonControlButtonMenuEventArgs(TimezoneOption.Local, MenuAction.Select));

                // LocalFromUtc is taken in seconds: an offset of 7200 moves a start of
                // 08:00:05.000 to 10:00:05.000.
                int offset = runner.Get<Streams>("m_Streams").LocalFromUtc;
                // With a zero offset both readings would be equal and the comparison would prove
                // nothing, so the test requires a zone away from UTC.
                Assert.NotEqual(0, offset);
                Assert.Equal(utc + TimeSpan.FromSeconds(offset), startTime());
                // The choice is also kept in the settings, stored as the enum's integer value.
                Assert.Equal((int)TimezoneOption.Local, Settings.Default.TimezoneSelected);
            }
        }

        [Fact]
        public void TheOptionsDialogsValuesReachTheSettings()
        {
            using (MainFormRunner runner = new MainFormRunner(null))
            {
                // The callback edits the options dialog while it is shown; the assertions then
                // check that its values reached Settings.Default.
                runner.Answer<PropertiesDialog>(dialog =>
                {
                    MainFormRunner.Get<TextBox>(dialog, "TextBoxDiffProgram").Text = "/usr/bin/diff";
                    MainFormRunner.Get<CheckBox>(dialog, "CheckBoxSaveOptionsFlagsFile").Checked = false;
                });
                runner.Call("OnFileOptions", runner.Form, EventArgs.Empty);

                Assert.Equal("/usr/bin/diff", Settings.Default.DiffProgramCommand);
                Assert.False(Settings.Default.SaveOptionsFlagsFile);
            }
        }

        [Fact]
        public void PrintingTheSipFlowPutsItsNodesLabelsAndMessagesOnThePages()
        {
            // The printer is the CUPS PDF printer (README), which writes each job into HOME/PDF.
            string folder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            // Taken before printing, so only a PDF written by this job counts.
            DateTime started = DateTime.Now;
            using (MainFormRunner runner = new MainFormRunner(TraceLibraryTests.Stub("sample.trace")))
            {
                runner.Call("OnViewDetailsInformation", runner.Form, EventArgs.Empty);
                TreeViewMultiSelect sessions = runner.Get<TreeViewMultiSelect>("SessionTreeView");
                sessions.SelectNode = sessions.Nodes[0];
                runner.Call("OnResultViewSipMessageFlow", runner.Form, EventArgs.Empty);

                // The predicate picks whichever opened form is a PrintDialog; the private
                // print-button handler is then called through reflection to press Print.
                runner.Answer(open => open is PrintDialog, open =>
                {
                    MainFormRunner.Get<ComboBox>(open, "ComboBoxPrinter").SelectedItem = "PDF";
                    typeof(PrintDialog).GetMethod("OnButtonPrint", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(open, new object[] { open, EventArgs.Empty });
                });
                runner.Call("OnPrintRequest", runner.Form, new PrintRequestEventArgs(true, true));
            }

            string text = null;
            // The printer writes the file later, so the check is polled; while the file is missing
            // or not yet readable, pdftotext fails and the lambda returns false to try again.
            Assert.True(LiveTraceTests.Wait(() =>
            {
                // The one-second margin allows for coarse file timestamps that may round a new
                // file's time to before the start.
                FileInfo printed = Directory.Exists(folder) ? new DirectoryInfo(folder).GetFiles("*.pdf").FirstOrDefault(file => file.LastWriteTime >= started.AddSeconds(-1)) : null;
                if (printed == null)
                    return false;
                // The "-" argument makes pdftotext write the text to standard output, which is
                // redirected so it can be read here.
                var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", "\"" + printed.FullName + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
                // The output is read to the end before waiting for exit, so a full pipe cannot
                // block the process.
                text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode == 0;
            }), "the PDF printer wrote the job");
            foreach (string shown in new[] { "Carrier", "This system", "PBX", "100 Trying", "180 Ringing", "Call-ID: 7a1c9e02@198.51.100.20" })
                Assert.Contains(shown, text);
            // The flow's labels, longer than their arrows, are printed from their start; the
            // details below hold the whole request lines.
            foreach (string method in new[] { "INVITE", "ACK", "BYE" })
                Assert.Matches("(?m)^" + method + @" sip:0241555100@[0-9.]*$", text);
        }

        // The filters, the result tabs and the stream hierarchy graph.

        [Fact]
        public void TheTransactionFilterListsTheTransactionsOfTheTypedMethod()
        {
            using (MainFormRunner runner = new MainFormRunner(TraceLibraryTests.Stub("sample.trace")))
            {
                runner.Call("OnViewTransactionssInformation", runner.Form, EventArgs.Empty);
                ListView transactions = runner.Get<ListView>("TransactionListView");
                // The full count is taken before filtering, to show that the filter narrows the
                // list.
                int all = transactions.VirtualListSize;

                FilterStreamControl filter = runner.Get<FilterStreamControl>("LeftTransactionFilter");
                MainFormRunner.Get<FilterTextBox>(filter, "StreamFilterText").FilterText = "INVITE";
                runner.Call("OnLeftFilterTransactionTextChanged", filter, EventArgs.Empty);

                // At least one row and fewer than all: the filter kept INVITE transactions and
                // dropped others. This needs the sample to hold two or more transactions.
                Assert.InRange(transactions.VirtualListSize, 1, all - 1);
            }
        }

        [Fact]
        public void AColourFlagFilterListsTheFlaggedTransactionsAndOffListsAllAgain()
        {
            using (MainFormRunner runner = new MainFormRunner(TraceLibraryTests.Stub("sample.trace")))
            {
                runner.Call("OnViewTransactionssInformation", runner.Form, EventArgs.Empty);
                ListView transactions = runner.Get<ListView>("TransactionListView");
                int all = transactions.VirtualListSize;
                Streams streams = runner.Get<Streams>("m_Streams");
                // The second transaction is flagged, so moving to index 0 after filtering shows
                // that the list was rebuilt.
                Streams.IStream flagged = streams.GetTransaction(1).Stream;
                flagged.Flag = Streams.StreamFlag.Blue;

                runner.Call("OnFilterFlagBlue", runner.Form, EventArgs.Empty);
                // Filtering finishes later, so the size is polled instead of read at once.
                Assert.True(LiveTraceTests.Wait(() => transactions.VirtualListSize == 1), "the list shows the flagged transaction alone");
                // The same object, not an equal one, confirms that the filtered list holds the
                // flagged stream.
                Assert.Same(flagged, streams.GetTransaction(0).Stream);

                // Calling the same handler again switches the flag filter off.
                runner.Call("OnFilterFlagBlue", runner.Form, EventArgs.Empty);
                Assert.True(LiveTraceTests.Wait(() => transactions.VirtualListSize == all), "the list shows all transactions again");
            }
        }

        [Fact]
        public void AStreamFilterAppliedWhileScrolledDownShowsItsRows()
        {
            using (MainFormRunner runner = new MainFormRunner(TraceLibraryTests.Stub("sample.trace")))
            {
                runner.Call("OnViewStreamsInformation", runner.Form, EventArgs.Empty);
                ListView streams = runner.Get<ListView>("StreamsListView");
                // Scrolls to the last row first, so the filtered list starts out scrolled far past
                // its new end.
                streams.EnsureVisible(streams.VirtualListSize - 1);

                FilterStreamControl filter = runner.Get<FilterStreamControl>("LeftStreamFilter");
                MainFormRunner.Get<FilterTextBox>(filter, "StreamFilterText").FilterText = "INS_TLS";
                runner.Call("OnLeftFilterStreamTextChanged", filter, EventArgs.Empty);
                // ShowProgress turning false is taken as the end of the filter run.
                Assert.True(LiveTraceTests.Wait(() => !filter.ShowProgress), "the filter ran");

                Assert.Equal(1, streams.VirtualListSize);
                // The single row must lie in the visible area, not above it where the old scroll
                // position would leave it.
                Assert.True(streams.Items[0].Bounds.IntersectsWith(streams.ClientRectangle));
            }
        }

        [Fact]
        public void MergeAllOfSeveralSelectedStreamsShowsThemAllInTheTab()
        {
            using (MainFormRunner runner = new MainFormRunner(TraceLibraryTests.Stub("sample.trace")))
            {
                runner.Call("OnViewStreamsInformation", runner.Form, EventArgs.Empty);
                // The first call's IN_UDP_CHANNEL and SIPTP_FLOW, which link to further streams.
                ListView streams = runner.Get<ListView>("StreamsListView");
                // Selecting two streams opens them in the expert result tab.
                streams.SelectedIndices.Add(8);
                streams.SelectedIndices.Add(9);

                ExpertTabControl tabs = runner.Get<ExpertTabControl>("ExpertResultTab");
                // The selected page's stream control is the one the merge command acts on.
                Control page = MainFormRunner.Get<TabControl>(tabs, "m_ExpertTab").SelectedTab;
                ExpertStreamControl shown = MainFormRunner.Get<ExpertStreamControl>(page, "m_StreamControl");
                MainFormRunner.Get<ListView>(shown, "ItemListView").SelectedIndices.Add(0);
                // The private menu handler is invoked with an item tagged MergeAllStreams, as a
                // context-menu click would send it.
                typeof(ExpertStreamControl).GetMethod("OnItemListViewMenuItemClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(shown, new object[] { shown, new ToolStripItemClickedEventArgs(new ToolStripMenuItem { Tag = ContextMenuTags.MergeAllStreams }) });

                // More than the two selected streams shows the linked streams were merged in as
                // well.
                Assert.True(tabs.Streams != null && tabs.Streams.Count > 2, "the tab shows the merged streams");
            }
        }

        [Fact]
        public void TheSessionsViewsNumberFilterStartsAfterTheTypeFilterButton()
        {
            using (MainFormRunner runner = new MainFormRunner(TraceLibraryTests.Stub("sample.trace")))
            {
                FilterFlagControl flags = runner.Get<FilterFlagControl>("SessionFilterFlags");
                Control type = MainFormRunner.Get<Control>(flags, "ButtonFilter");
                // flags.Left + type.Right gives the button's right edge in the coordinates of the
                // flags control's parent, which the number filter's left edge must not fall
                // before.
                Assert.True(runner.Get<Control>("SessionFilterNumber").Left >= flags.Left + type.Right, "the type filter button is not covered");
            }
        }

        [Fact]
        public void TheStreamGraphsOptionsButtonStaysInItsWindow()
        {
            using (StreamsGraph graph = new StreamsGraph())
            {
                graph.Show();
                // The size is set after Show so the window lays out its controls at that size.
                graph.Size = new System.Drawing.Size(700, 500);
                Assert.True(graph.ClientRectangle.Contains(MainFormRunner.Get<Button>(graph, "ButtonOptionsShowHide").Bounds));
            }
        }

        /// <summary>
        /// Runs the form on the sample trace with one text of it replaced.
        /// </summary>
        static void WithSampleChanged(string Old, string New, Action<MainFormRunner> Test)
        {
            // Replace changes every occurrence; if Old is not found the trace is passed on
            // unchanged.
            WithTrace(File.ReadAllText(TraceLibraryTests.Stub("sample.trace")).Replace(Old, New), Test);
        }

        static void WithTrace(string Text, Action<MainFormRunner> Test)
        {
            // A fresh GUID name per call keeps tests from sharing the edited file.
            string trace = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".xz");
            File.WriteAllText(trace, Text);
            try
            {
                // The runner is disposed inside the try, before the finally deletes the file it
                // opened.
                using (MainFormRunner runner = new MainFormRunner(trace))
                    Test(runner);
            }
            finally
            {
                File.Delete(trace);
            }
        }

        [Fact]
        public void ACallThatBeganBeforeTheTracesTimeOriginIsListed()
        {
            // The answered call starts ten seconds before the trace's reference time (08:00:00 UTC).
            WithSampleChanged("Members[0].StartTime=1714982405000", "Members[0].StartTime=1714982390000", runner =>
            {
                ListView sessions = runner.Get<ListView>("SessionListView");
                int column = sessions.Columns.IndexOf(runner.Get<ColumnHeader>("SessionHeaderColumnStartTime"));
                Assert.Equal(2, sessions.VirtualListSize);
                // Only minutes and seconds are checked, so the result holds in any time zone with
                // a whole-hour offset.
                Assert.EndsWith(":59:50.000", sessions.Items[0].SubItems[column].Text);

                // Its flow holds the first leg too, whose messages lie before the origin's window.
                Assert.Contains("INVITE sip:0241555100@192.0.2.10", FirstSessionsFlow(runner));
            });
        }

        [Fact]
        public void ACallLegFoundByItsProposalKeepsItsMessagesAfterAnUpdate()
        {
            // The answered call up to its first update, its carrier leg known by its proposal only.
            string sample = File.ReadAllText(TraceLibraryTests.Stub("sample.trace"));
            // Keeps the sample up to and including the whole line of the first update: the next
            // newline after the marker, plus one. If the marker is missing, IndexOf gives -1 and
            // the second IndexOf throws.
            string trace = sample.Substring(0, sample.IndexOf('\n', sample.IndexOf("SessionInfo SessionId=1 Update=1")) + 1);
            // The leg's session stream fields become proposal fields, so the call can be linked to
            // its leg only through the proposal.
            WithTrace(trace.Replace("Members[0].SigSessionStreamIndex=51 Members[0].SigSessionStreamTimestamp=5001", "Members[0].SigProposalStreamIndex=51 Members[0].SigProposalStreamTimestamp=5001"), runner =>
            {
                Assert.Contains("INVITE sip:0241555100@192.0.2.10", FirstSessionsFlow(runner));
            });
        }

        /// <summary>
        /// The text of the SIP flow that the first session of the details view shows.
        /// </summary>
        static string FirstSessionsFlow(MainFormRunner Runner)
        {
            Runner.Call("OnViewDetailsInformation", Runner.Form, EventArgs.Empty);
            TreeViewMultiSelect tree = Runner.Get<TreeViewMultiSelect>("SessionTreeView");
            // A session node must be selected before the flow command has a session to show.
            tree.SelectNode = tree.Nodes[0];
            Runner.Call("OnResultViewSipMessageFlow", Runner.Form, EventArgs.Empty);
            Control page = MainFormRunner.Get<TabControl>(Runner.Get<ExpertTabControl>("ExpertResultTab"), "m_ExpertTab").SelectedTab;
            // The flow opens on the selected page of the expert result tab, so its text is read
            // from there.
            return MainFormRunner.Get<SipCallFlow>(page, "m_SipCallFlow").GetMessageFlowText();
        }

        /// <summary>
        /// The first row of the given name that the named node of the system tree shows.
        /// </summary>
        static ListViewItem SystemRow(MainFormRunner Runner, string Node, string Name)
        {
            TreeViewMultiSelect tree = Runner.Get<TreeViewMultiSelect>("SystemTreeView");
            // Declared null first so the lambda can call itself.
            Func<TreeNodeCollection, TreeNode> find = null;
            // Depth-first: each node maps to itself if its text matches, otherwise to the first
            // match below it. Select is lazy, so the search stops at the first hit; the result is
            // null if nothing matches.
            find = nodes => nodes.Cast<TreeNode>().Select(node => node.Text == Node ? node : find(node.Nodes)).FirstOrDefault(node => node != null);
            tree.SelectNode = find(tree.Nodes);
            // The handler fills the system list for the selected node; the list is read only after
            // this call.
            Runner.Call("OnSystemTreeViewSelectionChanged", tree, EventArgs.Empty);
            // First throws if the node shows no row of that name.
            return Runner.Get<ListView>("SystemListView").Items.Cast<ListViewItem>().First(item => item.Text == Name);
        }

        [Fact]
        public void TheSystemViewShowsADownInterfacesStatusAsAnError()
        {
            // Only the LAN interface's up flag changes, from 1 to 0.
            WithSampleChanged("10.0.0.10 NetworkTxLinkSpeed=1000000000 NetworkRxLinkSpeed=1000000000 Mtu=1500 NetworkUp=1", "10.0.0.10 NetworkTxLinkSpeed=1000000000 NetworkRxLinkSpeed=1000000000 Mtu=1500 NetworkUp=0", runner =>
            {
                runner.Call("OnViewSystemInformation", runner.Form, EventArgs.Empty);

                ListViewItem status = SystemRow(runner, "PBX LAN", Resources.InfoNetworkStatus);
                Assert.Equal(Resources.NetworkStatusDown, status.SubItems[1].Text);
                // A foreground colour different from the list's own marks the row as an error.
                Assert.NotEqual(runner.Get<ListView>("SystemListView").ForeColor, status.ForeColor);
            });
        }

        [Fact]
        public void TheSystemViewShowsAProxysReceiveSpeedAndTheMemoryOfATraceOpenedAgain()
        {
            // The proxy's branch side receives at 100 Mbit/s and sends at 1 Gbit/s.
            WithSampleChanged("Primary.NetworkUp=1", "Primary.NetworkTxLinkSpeed=1000000000 Primary.NetworkRxLinkSpeed=100000000 Primary.NetworkUp=1", runner =>
            {
                runner.Call("OnViewSystemInformation", runner.Form, EventArgs.Empty);
                // The expected text comes from FormatNetworkSpeed, so the test does not depend on
                // its format; the detail rows are indented by four spaces.
                Assert.Equal(SystemInfo.FormatNetworkSpeed(100000000), SystemRow(runner, "Branch proxy", "    " + Resources.NodeInfoNetworkRxSpeed).SubItems[1].Text);

                // The sample holds the same memory figures.
                runner.Call("OnStartCloseTrace", runner.Form, EventArgs.Empty);
                // The unedited sample is reopened in the same runner, to check that the system
                // view is filled again after a close.
                runner.Call("OpenFile", TraceLibraryTests.Stub("sample.trace"), false, null);
                runner.WaitLoaded();
                Assert.Equal("8 GB", SystemRow(runner, "System", Resources.SystemOverviewTotalMemory).SubItems[1].Text);
            });
        }

        [Fact]
        public void TheOperationsOfACallHoldItsSipDialogs()
        {
            using (MainFormRunner runner = new MainFormRunner(TraceLibraryTests.Stub("sample.trace")))
            {
                runner.Call("OnViewDetailsInformation", runner.Form, EventArgs.Empty);
                TreeViewMultiSelect tree = runner.Get<TreeViewMultiSelect>("SessionTreeView");
                tree.SelectNode = tree.Nodes[0];
                runner.Call("OnSessionTreeViewSelectionChanged", tree, EventArgs.Empty);

                TreeNode telephony = runner.Get<TreeView>("OperationTreeView").Nodes[0];
                // The first operation node must list the seven operations in this order: one TELRT
                // session, then two groups of a TELSIP session, its SIPUA session and its dialog.
                Assert.Equal(new[] { "TELRT_SESSION", "TELSIP_SESSION", "SIPUA_SESSION", "SIPUA_DIALOG", "TELSIP_SESSION", "SIPUA_SESSION", "SIPUA_DIALOG" },
                             telephony.Nodes.Cast<TreeNode>().Select(node => node.Text));
            }
        }

        [Fact]
        public void CompareStartsTheDiffProgramWithBothSelections()
        {
            // A diff program by its whole path, in a folder that isn't on PATH: it copies both files.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string program = Path.Combine(Directory.CreateDirectory(folder).FullName, "diff-program");
            string output = Path.Combine(folder, "compared");
            // With the arguments set below, $2 and $4 are the two files, after --left and --right.
            // The script writes to a .part file and then renames it, so the output only appears
            // once it is complete.
            File.WriteAllText(program, "#!/bin/sh\ncat \"$2\" \"$4\" > \"" + output + ".part\" && mv \"" + output + ".part\" \"" + output + "\"\n");
            // The script must be executable to be started by its path.
            System.Diagnostics.Process.Start("chmod", "+x " + program).WaitForExit();
            // The user's settings are kept so the finally block can restore them.
            string command = Settings.Default.DiffProgramCommand, arguments = Settings.Default.DiffProgramArguments;
            Settings.Default.DiffProgramCommand = program;
            Settings.Default.DiffProgramArguments = "--left %1 --right %2";
            try
            {
                using (MainFormRunner runner = new MainFormRunner(null))
                {
                    // Two actions, one per selection; the expected output puts the first call's
                    // text before the second's.
                    runner.Call("OnDifferenceViewerAction", runner.Form, new DifferenceViewerEventArgs(true, "Data ASCII", "left block\n", null));
                    runner.Call("OnDifferenceViewerAction", runner.Form, new DifferenceViewerEventArgs(false, "Data ASCII", "right block\n", null));

                    // The diff program runs outside the form, so its output is polled for.
                    Assert.True(LiveTraceTests.Wait(() => File.Exists(output)), "the diff program ran");
                    Assert.Equal("left block\nright block\n", File.ReadAllText(output));
                }
            }
            finally
            {
                Settings.Default.DiffProgramCommand = command;
                Settings.Default.DiffProgramArguments = arguments;
                // Deletes the folder with the script and its output even when a check failed.
                Directory.Delete(folder, true);
            }
        }
    }
}
