using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ralroRel.Properties;

namespace ralroRel.Tests
{
    /// <summary>
    /// Runs the program's MainForm on a UI thread of its own, as Program.Main does, optionally with
    /// a sample trace of stubs/ on its command line, and waits until the trace is loaded and shown.
    /// The tests reach the form's members by name, and answer the dialogs it shows from another
    /// thread while it waits on them.
    /// </summary>
    sealed class MainFormRunner : IDisposable
    {
        const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        readonly Thread m_Thread;
        Control m_Invoker;
        Exception m_Error;

        public MainForm Form { get; private set; }

        public static string Sample(string Name)
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(MainFormRunner).Assembly.Location), "../../../../stubs", Name));
        }

        public MainFormRunner(string Trace)
        {
            // The defaults, without the local copy of flags and tabs, so that nothing of a trace
            // opened before comes back; the version warning is blocked for the samples' series,
            // and OnLoad's upgrade, which would read the saved settings again, is done.
            ResetSettings();
            Settings.Default.SaveOptionsFlagsLocal = false;
            Settings.Default.SaveOptionsTabsLocal = false;
            Settings.Default.BlockedVersionWarnings = "4.10";
            Settings.Default.UpdateSettings = false;
            Settings.Default.Save();

            ManualResetEvent created = new ManualResetEvent(false);
            m_Thread = new Thread(() =>
            {
                // Calls go through a window of their own: Mono's Control.Invoke runs them on the
                // calling thread while the form's window is being made again.
                m_Invoker = new Control();
                m_Invoker.CreateControl();
                try
                {
                    Form = new MainForm(Trace == null ? new string[0] : new string[] { Trace });
                }
                catch (Exception e)
                {
                    m_Error = e;
                }
                created.Set();
                if (Form == null)
                    return;
                Application.Run(Form);
                m_Invoker.Dispose();
            });
            m_Thread.SetApartmentState(ApartmentState.STA);
            m_Thread.Start();
            created.WaitOne();
            if (Form == null)
                throw new TargetInvocationException(m_Error);
            WaitFor(() => Form.IsHandleCreated && Get<bool>("m_OnLoadExecuted"));
            if (Trace != null)
            {
                WaitLoaded();
            }
        }

        /// <summary>
        /// The trace is read to its end and the display timer has taken in what it brought.
        /// </summary>
        public void WaitLoaded()
        {
            WaitFor(() => Invoke(() => Get<ToolStripStatusLabel>("StatusBarStateText").Text == Resources.StatusReady &&
                                       !Get<bool>("m_SessionCountChanged") && !Get<bool>("m_StreamsCountChanged")));
        }

        public T Invoke<T>(Func<T> Function)
        {
            return (T)m_Invoker.Invoke(Function);
        }

        public T Get<T>(string Member)
        {
            return Get<T>(Form, Member);
        }

        public static T Get<T>(object Target, string Member)
        {
            for (Type type = Target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(Member, Members);
                if (field != null)
                    return (T)field.GetValue(Target);
                PropertyInfo property = type.GetProperty(Member, Members);
                if (property != null)
                    return (T)property.GetValue(Target);
            }
            throw new MissingMemberException(Target.GetType().Name, Member);
        }

        /// <summary>
        /// Calls a method of the form on its UI thread, as its event would.
        /// </summary>
        public void Call(string Method, params object[] Args)
        {
            Invoke(() => typeof(MainForm).GetMethod(Method, Members).Invoke(Form, Args));
            if (m_Error != null)
                throw m_Error;
        }

        /// <summary>
        /// Fills the next dialog of the type that the form shows and confirms it with its OK handler.
        /// </summary>
        public void Answer<TDialog>(Action<TDialog> Fill) where TDialog : Form
        {
            Answer(open => open is TDialog, open =>
            {
                Fill((TDialog)open);
                open.GetType().GetMethod("OnOK", Members).Invoke(open, new object[] { open, EventArgs.Empty });
            });
        }

        /// <summary>
        /// Enters the file name in the next open or save dialog and confirms it, through the
        /// members of Mono's file dialog.
        /// </summary>
        public void AnswerFile(string FileName)
        {
            Answer(open => open.GetType().Name == "DialogForm", open =>
            {
                object dialog = Get<object>(open, "owner");
                Get<ComboBox>(dialog, "fileNameComboBox").Text = FileName;
                typeof(FileDialog).GetMethod("OnClickOpenSaveButton", Members).Invoke(dialog, new object[] { null, EventArgs.Empty });
            });
        }

        void Answer(Func<Form, bool> Match, Action<Form> Fill)
        {
            new Thread(() =>
            {
                try
                {
                    // The dialog is filled once it was seen shown before, when it has set itself up.
                    Form seen = null;
                    WaitFor(() => Invoke(() => FindAndFill(Match, Fill, ref seen)));
                }
                catch (Exception e)
                {
                    m_Error = e;
                }
            }) { IsBackground = true }.Start();
        }

        bool FindAndFill(Func<Form, bool> Match, Action<Form> Fill, ref Form Seen)
        {
            foreach (Form open in Application.OpenForms)
            {
                if (open != Form && open.Visible && Match(open))
                {
                    if (open != Seen)
                    {
                        Seen = open;
                        return false;
                    }
                    try
                    {
                        Fill(open);
                    }
                    catch (Exception e)
                    {
                        m_Error = e;
                        open.Close();
                    }
                    return true;
                }
            }
            return false;
        }

        static void WaitFor(Func<bool> Condition)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!Condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException();
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            Invoke(() => { Form.Close(); return true; });
            m_Thread.Join();
            ResetSettings();
            Settings.Default.Save();
        }

        /// <summary>
        /// Mono's Reset and Upgrade bring back what was saved, so the defaults are set one by one,
        /// and saved where the form would read the saved ones.
        /// </summary>
        static void ResetSettings()
        {
            foreach (SettingsProperty property in Settings.Default.Properties)
            {
                string value = property.DefaultValue as string;
                Settings.Default[property.Name] = (value == null || (value.Length == 0 && property.PropertyType != typeof(string))) ? null :
                    TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(value);
            }
        }
    }
}
