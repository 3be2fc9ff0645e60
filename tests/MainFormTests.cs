/*
 * Starts MainForm through MainFormRunner, either on a stub copy of the sample trace or with no
 * trace, and checks what the form shows by reading its private controls and flags. The first test
 * works out the expected stream count and caller numbers from the trace file's own lines, so the
 * list and status-bar checks follow the file rather than fixed numbers. The other two tests close
 * the form while watching the SettingsSaving event, and type into the session number filter and
 * then clear it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ralroRel.Properties;
using Xunit;

namespace ralroRel.Tests
{
    /// <summary>
    /// MainForm as the program starts it, on a sample trace given on the command line.
    /// </summary>
    public class MainFormTests : IClassFixture<LiveTraceProgram>
    {
        [Fact]
        public void TheOpenedTraceFillsTheSessionListTheStreamsListAndTheStatusBar()
        {
            string trace = TraceLibraryTests.Stub("sample.trace");
            string[] lines = File.ReadAllLines(trace);
            // Each line starting with "StreamBegin " counts as one stream; the streams list and
            // its status-bar label should both show this count.
            int streams = lines.Count(l => l.StartsWith("StreamBegin "));
            // Session lines marked " Update=1" are skipped, so each session gives one caller,
            // taken from its first member's remote number, in file order.
            string[] callers = lines.Where(l => l.StartsWith("SessionInfo ") && !l.Contains(" Update=1"))
                .Select(l => Regex.Match(l, @"Members\[0\]\.TelRemoteNumber=(\S+)").Groups[1].Value).ToArray();

            using (MainFormRunner runner = new MainFormRunner(trace))
            {
                Assert.Equal(Resources.StatusReady, runner.Get<ToolStripStatusLabel>("StatusBarStateText").Text);
                // The label text is the resource prefix with the number appended by string
                // concatenation, e.g. the prefix followed by "8".
                Assert.Equal(Resources.StatusBarStreamsCount + streams, runner.Get<ToolStripStatusLabel>("StatusBarStreamsCount").Text);
                var sessionList = runner.Get<ListView>("SessionListView");
                // The session list is virtual, so rows are fetched by index up to VirtualListSize,
                // and sub-item 14 is compared with the callers in order.
                Assert.Equal(callers, Enumerable.Range(0, sessionList.VirtualListSize).Select(i => sessionList.Items[i].SubItems[14].Text));
                Assert.Equal(Resources.StatusBarSessionCount + callers.Length, runner.Get<ToolStripStatusLabel>("StatusBarSessionCount").Text);
                Assert.Equal(streams, runner.Get<ListView>("StreamsListView").VirtualListSize);
            }
        }

        [Fact]
        public void ClosingTheWindowWithTheDetailsAtNoHeightSavesTheSettings()
        {
            bool saved = false;
            // The handler is attached only around the close, so only a save caused by closing sets
            // the flag.
            System.Configuration.SettingsSavingEventHandler saving = (sender, e) => saved = true;
            using (MainFormRunner runner = new MainFormRunner(null))
            {
                // As a minimised window leaves it on Windows.
                runner.Get<SplitContainer>("DetailsSplitContainer").Height = 0;
                Settings.Default.SettingsSaving += saving;
                // The form is closed inside the using block; the runner's Dispose then calls Close
                // on the same form again.
                LiveTraceProgram.Close(runner.Form);
                // The handler is removed because Settings.Default is shared with the other tests.
                Settings.Default.SettingsSaving -= saving;
                Assert.True(saved, "the settings are saved");
            }
        }

        [Fact]
        public void AClearedNumberFilterLeavesTheSessionCountWithoutTheFilteredTooltip()
        {
            using (MainFormRunner runner = new MainFormRunner(TraceLibraryTests.Stub("sample.trace")))
            {
                FilterNumberControl number = runner.Get<FilterNumberControl>("SessionFilterNumber");
                ToolStripStatusLabel count = runner.Get<ToolStripStatusLabel>("StatusBarSessionCount");
                // The number box raises its change for typed text only.
                Action<string> type = text => { number.FilterText = text; runner.Call("OnFilterNumberChanged", MainFormRunner.Get<TextBox>(number, "TextBoxFilterNumber"), EventArgs.Empty); };
                // The filter is first set to a number that appears in the sample trace.
                type("+4930123456");
                // The tooltip is formatted from 2, the count that the cleared filter shows again
                // below, and 1.
                Assert.Equal(string.Format(Resources.StatusBarSessionCountToolTip, 2, 1), count.ToolTipText);

                // Clearing the text must also clear the tooltip, not just restore the count.
                type("");
                Assert.Equal(Resources.StatusBarSessionCount + 2, count.Text);
                Assert.True(string.IsNullOrEmpty(count.ToolTipText), count.ToolTipText);
            }
        }
    }
}
