using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ralroRel.Properties;
using Xunit;

namespace ralroRel.Tests
{
    /// <summary>
    /// The program as it starts, on a sample trace given on the command line. It runs in an
    /// application domain of its own, where Program.Main is the entry point that MainForm reads
    /// its version from.
    /// </summary>
    public class MainFormTests
    {
        [Fact]
        public void TheOpenedTraceFillsTheSessionListTheStreamsListAndTheStatusBar()
        {
            string trace = TraceLibraryTests.Stub("sample.trace");
            string[] lines = File.ReadAllLines(trace);
            int streams = lines.Count(l => l.StartsWith("StreamBegin "));
            string[] callers = lines.Where(l => l.StartsWith("SessionInfo ") && !l.Contains(" Update=1"))
                .Select(l => Regex.Match(l, @"Members\[0\]\.TelRemoteNumber=(\S+)").Groups[1].Value).ToArray();

            AppDomain domain = AppDomain.CreateDomain("Program", null, AppDomain.CurrentDomain.SetupInformation);
            // A fault in the window ends the program instead of waiting in the error dialog.
            domain.DoCallBack(() => Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException));
            var program = new Thread(() =>
            {
                try
                {
                    domain.ExecuteAssembly(typeof(MainForm).Assembly.Location, new[] { trace });
                }
                catch (Exception)
                {
                }
            });
            program.SetApartmentState(ApartmentState.STA);
            program.IsBackground = true;
            program.Start();
            domain.DoCallBack(ReadLoadedForm);
            Assert.True(program.Join(TimeSpan.FromSeconds(30)));

            Assert.Equal(callers, (string[])domain.GetData("SessionListCallers"));
            Assert.Equal((object)streams, domain.GetData("StreamsListSize"));
            Assert.Equal(Resources.StatusBarSessionCount + callers.Length, domain.GetData("StatusBarSessionCount"));
            Assert.Equal(Resources.StatusBarStreamsCount + streams, domain.GetData("StatusBarStreamsCount"));
            AppDomain.Unload(domain);
        }

        /// <summary>
        /// Runs in the program's domain: waits for the load to end and the display timer to show
        /// it, closes the version warning that the sample's product version brings, reads the
        /// session list, the streams list and the status bar, and closes the program.
        /// </summary>
        static void ReadLoadedForm()
        {
            Form form = null;
            Func<string, object> field = name => typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            DateTime? ready = null;
            // A window that stops answering ends the wait: the asserts then find no data.
            Func<Action, bool> onForm = action => form.BeginInvoke(action).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(10));
            for (int i = 0; i < 200 && (ready == null || DateTime.Now - ready < TimeSpan.FromSeconds(2)); i++)
            {
                Thread.Sleep(100);
                form = form ?? Application.OpenForms.OfType<MainForm>().FirstOrDefault();
                if (form != null && form.IsHandleCreated && !onForm(() =>
                    {
                        foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form).ToArray())
                        {
                            dialog.Close();
                        }
                        if (ready == null && ((ToolStripItem)field("StatusBarStateText")).Text == Resources.StatusReady)
                        {
                            ready = DateTime.Now;
                        }
                    }))
                {
                    return;
                }
            }
            onForm(() =>
            {
                try
                {
                    var sessionList = (ListView)field("SessionListView");
                    AppDomain.CurrentDomain.SetData("SessionListCallers", Enumerable.Range(0, sessionList.VirtualListSize).Select(i => sessionList.Items[i].SubItems[14].Text).ToArray());
                    AppDomain.CurrentDomain.SetData("StreamsListSize", ((ListView)field("StreamsListView")).VirtualListSize);
                    AppDomain.CurrentDomain.SetData("StatusBarSessionCount", ((ToolStripItem)field("StatusBarSessionCount")).Text);
                    AppDomain.CurrentDomain.SetData("StatusBarStreamsCount", ((ToolStripItem)field("StatusBarStreamsCount")).Text);
                }
                finally
                {
                    form.Close();
                }
            });
        }
    }
}
