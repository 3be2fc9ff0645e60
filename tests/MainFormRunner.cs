using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ralroRel.Properties;
using Xunit;

namespace ralroRel.Tests
{
    /// <summary>
    /// MainForm shown as the program shows it, optionally on a trace given on its command line,
    /// on the test's thread (LiveTraceProgram keeps the settings in memory). It waits until the
    /// trace is loaded and shown, and answers the dialogs the form opens from a timer that ticks
    /// in their message loop.
    /// </summary>
    sealed class MainFormRunner : IDisposable
    {
        const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        readonly List<Timer> m_Answers = new List<Timer>();
        Exception m_Error;

        public readonly MainForm Form;

        public MainFormRunner(string Trace)
        {
            // What the tests read back: no local copy of flags and tabs, so that nothing of a trace
            // opened before comes back, and the flags saved with the file.
            Settings.Default.SaveOptionsFlagsLocal = false;
            Settings.Default.SaveOptionsTabsLocal = false;
            Settings.Default.SaveOptionsFlagsFile = true;

            Form = new MainForm(Trace == null ? new string[0] : new string[] { Trace });
            Form.Show();
            Assert.True(LiveTraceTests.Wait(() => Get<bool>("m_OnLoadExecuted")), "the form is loaded");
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
            Assert.True(LiveTraceTests.Wait(() => Get<ToolStripStatusLabel>("StatusBarStateText").Text == Resources.StatusReady &&
                                                  !Get<bool>("m_SessionCountChanged") && !Get<bool>("m_StreamsCountChanged")), "the trace is loaded");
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
            }
            throw new MissingMemberException(Target.GetType().Name, Member);
        }

        /// <summary>
        /// Calls a method of the form as its event would.
        /// </summary>
        public void Call(string Method, params object[] Args)
        {
            typeof(MainForm).GetMethod(Method, Members).Invoke(Form, Args);
            if (m_Error != null)
                throw new TargetInvocationException(m_Error);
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

        public void Answer(Func<Form, bool> Match, Action<Form> Fill)
        {
            // The dialog is filled on the tick after the one that saw it shown, once it has set itself up.
            Timer timer = new Timer { Interval = 200 };
            Form seen = null;
            timer.Tick += (sender, e) =>
            {
                Form open = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Visible && Match(f));
                if (open == null || open != seen)
                {
                    seen = open;
                    return;
                }
                timer.Stop();
                try
                {
                    Fill(open);
                }
                catch (Exception error)
                {
                    m_Error = error;
                    open.Close();
                }
            };
            timer.Start();
            m_Answers.Add(timer);
        }

        public void Dispose()
        {
            m_Answers.ForEach(timer => timer.Dispose());
            LiveTraceProgram.Close(Form);
            Application.DoEvents();
        }
    }
}
