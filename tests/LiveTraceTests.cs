/*
 * Drives the whole program's live trace handling from tests. A class fixture routes the program's
 * settings to a provider that only hands out defaults, and runs the program once so that its entry
 * assembly is set. Each test starts the python service script on a free loopback port, shows a
 * MainForm, and reaches the form's private fields and handlers by reflection. Wait pumps the
 * message loop while it polls, so the form's timers and callbacks run on the test thread. A timer
 * closes and records every other window, and the test's Dispose closes its forms and fails the
 * test if any such window appeared.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ralroRel.Tests
{
    /// <summary>
    /// The program as the tests start it. MainForm saves the user's settings when it closes: while
    /// the tests run they are kept in memory, so that no other test and no later run sees them.
    /// </summary>
    public sealed class LiveTraceProgram : IDisposable
    {
        /// <summary>
        /// GetPropertyValues builds a value for each property with nothing stored, so each setting
        /// reads its default, and SetPropertyValues drops every save.
        /// </summary>
        sealed class MemorySettings : SettingsProvider
        {
            public override string ApplicationName { get; set; }

            public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext Context, SettingsPropertyCollection Properties)
            {
                var values = new SettingsPropertyValueCollection();
                foreach (SettingsProperty property in Properties)
                    values.Add(new SettingsPropertyValue(property));
                return values;
            }

            public override void SetPropertyValues(SettingsContext Context, SettingsPropertyValueCollection Values)
            {
            }
        }

        /// <summary>
        /// Holds each setting's own provider, so that Dispose can hand it back.
        /// </summary>
        readonly Dictionary<SettingsProperty, SettingsProvider> m_Providers = new Dictionary<SettingsProperty, SettingsProvider>();

        public LiveTraceProgram()
        {
            var memory = new MemorySettings();
            // The name given here is the one Dispose removes the provider by.
            memory.Initialize("MemorySettings", null);
            Properties.Settings.Default.Providers.Add(memory);
            foreach (SettingsProperty property in Properties.Settings.Default.Properties)
            {
                m_Providers[property] = property.Provider;
                property.Provider = memory;
            }
            // Reload discards values already loaded, so every setting is read again through the
            // memory provider.
            Properties.Settings.Default.Reload();

            // MainForm reads the entry assembly, which the test host doesn't set: running the
            // program once, closed as soon as it idles, makes it the entry assembly
            if (Assembly.GetEntryAssembly() == null)
            {
                // The handler copies OpenForms with ToList because closing a form removes it from
                // that collection, and it closes through Close so the display timer is stopped as
                // well.
                EventHandler close = (sender, e) => { foreach (MainForm form in Application.OpenForms.OfType<MainForm>().ToList()) Close(form); };
                Application.Idle += close;
                // ExecuteAssembly runs the program on this thread and returns only when it ends,
                // which the Idle handler brings about by closing its forms.
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(MainForm).Assembly.Location);
                // The handler is unhooked so that forms shown later by the tests are not closed
                // when the loop idles.
                Application.Idle -= close;
            }
            // no dialogs in the way: the options dialog before a capture, the warning for the trace's version;
            // and no upgrade on load, whose reload would bring the defaults back
            Properties.Settings.Default.UpdateSettings = false;
            Properties.Settings.Default.LiveTraceShowOptions = false;
            Properties.Settings.Default.BlockedVersionWarnings = "4.10";
        }

        public void Dispose()
        {
            // Every setting gets its own provider back before the memory provider is removed, so
            // no property is left pointing at a removed provider.
            foreach (KeyValuePair<SettingsProperty, SettingsProvider> provider in m_Providers)
                provider.Key.Provider = provider.Value;
            Properties.Settings.Default.Providers.Remove("MemorySettings");
            // This Reload reads the stored values again through the restored providers.
            Properties.Settings.Default.Reload();
        }

        /// <summary>
        /// Closes the form as the user closes the program, which stops and releases its capture,
        /// and stops its display timer, which the program leaves to the end of the process.
        /// </summary>
        public static void Close(MainForm Form)
        {
            ((System.Windows.Forms.Timer)typeof(MainForm).GetField("m_DisplayUpdateTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form)).Stop();
            // The timer is stopped first, because Form.Close alone leaves it running.
            Form.Close();
        }
    }

    /// <summary>
    /// Live traces through MainForm (connect, disconnect, reconnect, terminate), from the live
    /// trace service's stand-in (stubs/live_trace_server.py) serving stubs/sample.trace on a free
    /// port of 127.0.0.1.
    /// </summary>
    public class LiveTraceTests : IClassFixture<LiveTraceProgram>, IDisposable
    {
        /// <summary>
        /// A dialog that the program opens (an error message) is closed and noted, so that a job
        /// that fails ends its test instead of waiting for a click.
        /// </summary>
        readonly List<string> m_Dialogs = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks only while messages are pumped, so dialogs are closed during
        /// Wait and DoEvents.
        /// </summary>
        readonly System.Windows.Forms.Timer m_DialogCloser = new System.Windows.Forms.Timer { Interval = 500 };

        public LiveTraceTests()
        {
            m_DialogCloser.Tick += (sender, e) =>
            {
                // Any open form that is not a MainForm counts as a dialog, and the list is copied
                // first because closing changes OpenForms.
                foreach (Form dialog in new List<Form>(Application.OpenForms.Cast<Form>().Where(f => !(f is MainForm))))
                {
                    m_Dialogs.Add(dialog.Text);
                    dialog.Close();
                }
            };
            m_DialogCloser.Start();
        }

        /// <summary>The forms a test showed, closed after it.</summary>
        readonly List<MainForm> m_Forms = new List<MainForm>();

        public void Dispose()
        {
            // LiveTraceProgram.Close also stops each form's display timer.
            m_Forms.ForEach(LiveTraceProgram.Close);
            // DoEvents lets the close messages be handled before the dialog timer goes away.
            Application.DoEvents();
            m_DialogCloser.Dispose();
            // The assertion fails the test with the titles of any dialogs that were closed along
            // the way.
            Assert.Empty(m_Dialogs);
        }

        /// <summary>The service's stand-in, started for a test; it prints what it does a line each.</summary>
        sealed class LiveTraceService : IDisposable
        {
            readonly Process m_Process;
            /// <summary>
            /// Output lines arrive on another thread through OutputDataReceived, so every access
            /// goes through a lock on this list.
            /// </summary>
            readonly List<string> m_Output = new List<string>();
            public readonly int Port;

            public LiveTraceService(params string[] Options)
            {
                string script = null;
                // The search climbs from the test assembly's folder, one parent at a time, until a
                // folder holding stubs/live_trace_server.py is found.
                for (var dir = new DirectoryInfo(Path.GetDirectoryName(typeof(LiveTraceTests).Assembly.Location)); script == null; dir = dir.Parent)
                {
                    if (File.Exists(Path.Combine(dir.FullName, "stubs", "live_trace_server.py")))
                        script = Path.Combine(dir.FullName, "stubs", "live_trace_server.py");
                }
                m_Process = new Process();
                // Port argument 0 leaves the script to pick a free port, which it then prints; any
                // extra options are appended as they are.
                m_Process.StartInfo = new ProcessStartInfo("python3", "\"" + script + "\" 0 --speed 10 " + string.Join(" ", Options))
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                };
                // A null Data marks the end of the stream and is not stored.
                m_Process.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (m_Output) m_Output.Add(e.Data); };
                m_Process.Start();
                // BeginOutputReadLine starts the asynchronous reads that feed OutputDataReceived;
                // it can only follow Start.
                m_Process.BeginOutputReadLine();
                string listening = null;
                Assert.True(Wait(() => (listening = Output.Find(l => l.StartsWith("listening 127.0.0.1:"))) != null), "the service listens");
                Port = int.Parse(listening.Substring("listening 127.0.0.1:".Length));
            }

            public List<string> Output
            {
                // The getter returns a copy taken under the lock, so callers can search it while
                // more lines arrive.
                get { lock (m_Output) return new List<string>(m_Output); }
            }

            public void Dispose()
            {
                // Kill and then WaitForExit ensure the process has ended before its handle is
                // released.
                m_Process.Kill();
                m_Process.WaitForExit();
                m_Process.Dispose();
            }
        }

        /// <summary>
        /// Wait returns true as soon as Condition holds, even before the first round, and false
        /// once more than Milliseconds have passed; each round pumps messages and then sleeps 10
        /// ms.
        /// </summary>
        internal static bool Wait(Func<bool> Condition, int Milliseconds = 30000)
        {
            var watch = Stopwatch.StartNew();
            while (!Condition())
            {
                if (watch.ElapsedMilliseconds > Milliseconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        internal static T Field<T>(MainForm Form, string Name)
        {
            // The field is looked up by name among MainForm's private instance fields and cast to
            // T.
            return (T)typeof(MainForm).GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        static void Call(MainForm Form, string Name, params object[] Arguments)
        {
            // Invoke reports an exception from the handler wrapped in a TargetInvocationException.
            typeof(MainForm).GetMethod(Name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, Arguments);
        }

        /// <summary>The live trace's state, MainForm's one field of its type.</summary>
        static RemoteState State(MainForm Form)
        {
            // Single throws unless MainForm has exactly one RemoteState field.
            return (RemoteState)typeof(MainForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Single(f => f.FieldType == typeof(RemoteState)).GetValue(Form);
        }

        static string StatusText(MainForm Form)
        {
            return Field<ToolStripStatusLabel>(Form, "StatusBarStateText").Text;
        }

        static int Sessions(MainForm Form)
        {
            // The session list is virtual, so its VirtualListSize is the number of calls listed.
            return Field<ListView>(Form, "SessionListView").VirtualListSize;
        }

        MainForm Show(params string[] Arguments)
        {
            var form = new MainForm(Arguments);
            // The form is recorded before it is shown, so Dispose closes it even if the test fails
            // later.
            m_Forms.Add(form);
            form.Show();
            // DoEvents runs the messages that showing the form queued before the test continues.
            Application.DoEvents();
            return form;
        }

        static string AccessText(int Port)
        {
            return "address=127.0.0.1\nport=" + Port + "\n";
        }

        static string AccessFile(int Port)
        {
            // A new GUID gives each access file a unique name in the temp folder, with the
            // extension taken from the program's resources.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + Properties.Resources.ApplicationRegisterIpcConnectExtension);
            File.WriteAllText(file, AccessText(Port));
            return file;
        }

        /// <summary>
        /// Waits for the capture to be connected, then to end with the service's close: the states
        /// it went through.
        /// </summary>
        static List<RemoteState> FollowCapture(MainForm Form)
        {
            // TraceStarted may come before OpenFile has returned, so Connecting may not be seen
            var states = new List<RemoteState> { RemoteState.Connecting };
            // The result of Wait is ignored: after a timeout the list lacks a final Idle, so the
            // caller's equality check fails instead.
            Wait(() =>
            {
                // A state is added only when it differs from the last one recorded, so a run that
                // goes through Connecting, Connected and Idle yields exactly those three, however
                // often each is polled.
                if (states[states.Count - 1] != State(Form))
                    states.Add(State(Form));
                return State(Form) == RemoteState.Idle;
            });
            return states;
        }

        [Fact]
        public void AnAccessFileConnectsToTheServiceAndTheCallsArriveUntilItCloses()
        {
            using (var service = new LiveTraceService())
            {
                var form = Show();
                string file = AccessFile(service.Port);
                // The file is deleted as soon as OpenFile returns, so the capture can rely only on
                // what was read during the call.
                Call(form, "OpenFile", file, true, null);
                File.Delete(file);

                Assert.Equal(new List<RemoteState> { RemoteState.Connecting, RemoteState.Connected, RemoteState.Idle }, FollowCapture(form));
                // The sessions are counted after the capture has ended, and Wait allows for the
                // list catching up.
                Assert.True(Wait(() => Sessions(form) == 2), "both calls of the trace are listed");
                Assert.Equal(Properties.Resources.StatusDisconnected, StatusText(form));
            }
        }

        [Theory]
        [InlineData("ws")]
        [InlineData("wss")]
        public void AWebsocketArgumentConnectsToTheService(string Scheme)
        {
            using (var service = new LiveTraceService())
            {
                // The URL reaches MainForm as a command-line argument, so the capture starts when
                // the form is shown, without OpenFile.
                var form = Show(Scheme + "://127.0.0.1:" + service.Port + "/trace");
                Assert.Equal(new List<RemoteState> { RemoteState.Connecting, RemoteState.Connected, RemoteState.Idle }, FollowCapture(form));
                Assert.True(Wait(() => Sessions(form) == 2), "both calls of the trace are listed");
            }
        }

        [Fact]
        public void DisconnectEndsTheCaptureAndReconnectStartsItAgain()
        {
            using (var service = new LiveTraceService("--hold"))
            {
                var form = Show("def://http://127.0.0.1:" + service.Port + "/access");
                Assert.True(Wait(() => State(form) == RemoteState.Connected && Sessions(form) == 2), "connected, with the calls");

                // OnFileConnect is called while the capture is connected, and the test expects the
                // state to return to Idle.
                Call(form, "OnFileConnect", form, EventArgs.Empty);
                Assert.True(Wait(() => State(form) == RemoteState.Idle), "disconnected");
                // The service prints a line starting with "closed" when the client goes, and
                // exactly one is expected.
                Assert.True(Wait(() => service.Output.FindAll(l => l.StartsWith("closed")).Count == 1), "the service saw the client go");

                // The menu item is built only to carry the tag that the click handler reads.
                var reconnect = new ToolStripMenuItem { Tag = CustomControls.ContextMenuTags.StatusBarReconnect };
                Call(form, "OnStatusBarStateTextMenuItemClicked", form, new ToolStripItemClickedEventArgs(reconnect));
                // The list is checked right after the call, so the sessions must be cleared before
                // the new connection brings them back.
                Assert.Equal(0, Sessions(form));
                Assert.True(Wait(() => State(form) == RemoteState.Connected && Sessions(form) == 2), "connected again, with the calls");
                // Two "connected" lines count the first connection and the reconnection.
                Assert.Equal(2, service.Output.FindAll(l => l.StartsWith("connected")).Count);
            }
        }

        [Fact]
        public void ATerminateRequestReachesTheService()
        {
            using (var service = new LiveTraceService("--hold"))
            {
                var form = Show("def://" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(AccessText(service.Port))).TrimEnd('=').Replace('+', '-').Replace('/', '_'));
                Streams.IStream registration = null;
                // Polling continues until GetRegistrationStream returns a stream for these
                // arguments while the capture is connected.
                Assert.True(Wait(() => State(form) == RemoteState.Connected &&
                    (registration = Field<Streams>(form, "m_Streams").GetRegistrationStream(31, false, false)) != null), "the registration arrived");

                // The registration's TerminateIdentifier goes through the same handler that the
                // form's terminate control uses.
                Call(form, "OnControlTerminate", form, new ControlTerminateEventArgs(registration.TerminateIdentifier));

                Assert.True(Wait(() => service.Output.Contains("terminate 5f0c2a8e-reg-31: terminated")), "the service terminated the registration");
            }
        }

        [Fact]
        public void ATransactionsNewResponseCodeIsShownWhileTheListIsLeftAlone()
        {
            string trace = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".trace");
            // The trace copies the sample trace's header line and adds one server transaction
            // whose status code is 100 at timestamp 1001 and 200 at timestamp 20000.
            File.WriteAllLines(trace, new[]
            {
                File.ReadLines(TraceLibraryTests.Stub("sample.trace")).First(l => l.StartsWith("TraceHeaderInfo ")),
                "StreamBegin Timestamp=1000 ID=1 Name=SIPTA_SERVER_TRANSACTION UniqueId=t.1.1000",
                "StreamProperty Timestamp=1000 ID=1 PropertyName=siptaServerTransactionMethod Value=INVITE",
                "StreamProperty Timestamp=1001 ID=1 PropertyName=siptaServerTransactionStatusCode Value=100",
                "StreamProperty Timestamp=20000 ID=1 PropertyName=siptaServerTransactionStatusCode Value=200",
            });
            using (var service = new LiveTraceService("--trace", trace, "--hold"))
            {
                var form = Show();
                // The transactions view is opened before connecting, so its list is on screen
                // while the updates arrive.
                Call(form, "OnViewTransactionssInformation", form, EventArgs.Empty);
                var shown = new List<string>();
                // The handler records column 4 of every item that the virtual list asks for, so
                // shown collects each status text drawn.
                Field<ListView>(form, "TransactionListView").RetrieveVirtualItem += (sender, e) => shown.Add(e.Item.SubItems[4].Text);
                string file = AccessFile(service.Port);
                Call(form, "OpenFile", file, true, null);
                File.Delete(file);

                Assert.True(Wait(() => shown.Contains("100")), "the transaction is shown with its first response");
                // The test passes only if the row is fetched again and shows 200 after it had
                // shown 100.
                Assert.True(Wait(() => shown.Contains("200")), "the list shows the new response untouched");
            }
            // The trace file is deleted only after the service has been stopped.
            File.Delete(trace);
        }

        [Fact]
        public void ConnectingWhereNothingListensShowsTheConnectFailure()
        {
            // Binding to port 0 and stopping again yields a loopback port that was just free, so
            // nothing listens there when the form connects.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var form = Show();
            string file = AccessFile(port);
            Call(form, "OpenFile", file, true, null);
            File.Delete(file);

            Assert.True(Wait(() => State(form) == RemoteState.Idle), "the capture ended");
            // StartsWith lets the status text carry more after the connect-failed text.
            Assert.StartsWith(Properties.Resources.StatusConnectFailed, StatusText(form));
        }
    }
}
