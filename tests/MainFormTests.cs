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
            int streams = lines.Count(l => l.StartsWith("StreamBegin "));
            string[] callers = lines.Where(l => l.StartsWith("SessionInfo ") && !l.Contains(" Update=1"))
                .Select(l => Regex.Match(l, @"Members\[0\]\.TelRemoteNumber=(\S+)").Groups[1].Value).ToArray();

            var form = new MainForm(new[] { trace });
            try
            {
                form.Show();
                // The counts follow the end of the load on the display timer's next tick.
                Assert.True(LiveTraceTests.Wait(() => LiveTraceTests.Field<ToolStripStatusLabel>(form, "StatusBarStreamsCount").Text == Resources.StatusBarStreamsCount + streams), "the streams are counted");

                Assert.Equal(Resources.StatusReady, LiveTraceTests.Field<ToolStripStatusLabel>(form, "StatusBarStateText").Text);
                var sessionList = LiveTraceTests.Field<ListView>(form, "SessionListView");
                Assert.Equal(callers, Enumerable.Range(0, sessionList.VirtualListSize).Select(i => sessionList.Items[i].SubItems[14].Text));
                Assert.Equal(Resources.StatusBarSessionCount + callers.Length, LiveTraceTests.Field<ToolStripStatusLabel>(form, "StatusBarSessionCount").Text);
                Assert.Equal(streams, LiveTraceTests.Field<ListView>(form, "StreamsListView").VirtualListSize);
            }
            finally
            {
                LiveTraceProgram.Close(form);
            }
        }
    }
}
