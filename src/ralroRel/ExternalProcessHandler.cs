/*
 * Runs an external tool on data written to temporary files and removes those files when the tool
 * exits. Each constructor writes its input to one or two temp files. It then builds an argument
 * line by putting the quoted paths, or a selected index, where the "%1" and "%2" markers are, and
 * calls Start. Start launches the process with exit events turned on. OnProcessExit deletes the
 * files, sets Ended and raises ReportEndedHandler, while Terminate kills a tool that is still
 * running.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace ralroRel
{
    class ExternalProcessHandler
    {
        public ExternalProcessHandler(string Program, string Arguments,
                                      string LeftSideData, string RightSideData)
        {
            // Any exception from writing the files or starting the tool is caught and dropped, so
            // a failed launch shows only as Started staying false.
            try
            {
                this.m_FirstFilename = Path.GetTempFileName();
                this.m_SecondFilename = Path.GetTempFileName();

                File.WriteAllText(this.m_FirstFilename, LeftSideData);
                File.WriteAllText(this.m_SecondFilename, RightSideData);

                String ArgsString = Arguments;
                // Only the first "%1" is replaced; with none, the path is appended after a space,
                // quoted.
                Int32 pos = ArgsString.IndexOf("%1");
                if (pos >= 0)
                {
                    ArgsString = ArgsString.Substring(0, pos)
                                 + Quoted(this.m_FirstFilename)
                                 + ArgsString.Substring(pos + 2);
                }
                else
                {
                    ArgsString = ArgsString
                                 + " " + Quoted(this.m_FirstFilename);
                }

                // The second path follows the same rule as the first: with Arguments "-a %1" the
                // result is "-a" then the quoted first path, then a space and the quoted second
                // path appended, because there is no "%2".
                pos = ArgsString.IndexOf("%2");
                if (pos >= 0)
                {
                    ArgsString = ArgsString.Substring(0, pos)
                                 + Quoted(this.m_SecondFilename)
                                 + ArgsString.Substring(pos + 2);
                }
                else
                {
                    ArgsString = ArgsString
                                 + " " + Quoted(this.m_SecondFilename);
                }

                this.Start(Program, ArgsString);
            }
            catch (Exception) {}
        }

        public ExternalProcessHandler(
            string Program, string Arguments,
            byte[] Data, int SelectedIndex)
        {
            try
            {
                this.m_FirstFilename = Path.GetTempFileName();
                // Null marks that there is no second file, so OnProcessExit deletes only the
                // first.
                this.m_SecondFilename = null;

                File.WriteAllBytes(this.m_FirstFilename, Data);

                String ArgsString = Arguments;
                Int32 pos = ArgsString.IndexOf("%1");
                if (pos >= 0)
                {
                    ArgsString = ArgsString
                                 .Substring(0, pos)
                                 + Quoted(this.m_FirstFilename)
                                 + ArgsString.Substring(pos + 2);

                    // "%2" is honoured only when "%1" was found, and it gets the selected index as
                    // plain unquoted text: "%1 -s %2" with index 7 becomes the quoted path
                    // followed by "-s 7".
                    pos = ArgsString.IndexOf("%2");
                    if (pos >= 0)
                    {
                        ArgsString = ArgsString.Substring(0, pos)
                                     + SelectedIndex.ToString() + ArgsString
                                     .Substring(pos + 2);
                    }
                }
                else
                {
                    // Without "%1" the whole argument line is dropped and only the file path is
                    // passed, quoted.
                    ArgsString = Quoted(this.m_FirstFilename);
                }

                this.Start(Program, ArgsString);
            }
            catch (Exception) {}
        }

        /// <summary>
        /// A temp path in double quotes, so that a space in it doesn't split the argument.
        /// </summary>
        private static string Quoted(string FileName)
        {
            return "\"" + FileName + "\"";
        }

        public void Start(string Program, string Args)
        {
            var ProcInfo = new ProcessStartInfo();
            // The tool is started by its whole path, with its own directory as working directory.
            ProcInfo.FileName         = Program;
            ProcInfo.WorkingDirectory = Path.GetDirectoryName(Program);
            ProcInfo.Arguments        = Args;

            this.m_Process           = new Process();
            this.m_Process.StartInfo = ProcInfo;
            // Exited is raised only because EnableRaisingEvents is set, and it comes on a
            // thread-pool thread, so the cleanup and the subscribers run off the caller's thread.
            this.m_Process.Exited   += this.OnProcessExit;
            this.m_Process.EnableRaisingEvents = true;
            this.m_Process.Start();

            // Reached only when Process.Start returned without throwing.
            this.Started = true;
        }

        public void Terminate()
        {
            // Kill is tried only between a successful start and the exit. If Kill throws, for
            // instance because the tool has just ended, the error is swallowed and Ended is left
            // for OnProcessExit to set.
            if (this.Started && !this.Ended)
            {
                try
                {
                    this.m_Process.Kill();
                    this.Ended = true;
                }
                catch (Exception) {}
            }
        }

        /// <summary>
        /// Outside code can only subscribe or unsubscribe; raising stays inside this class.
        /// </summary>
        public event EventHandler ReportEndedHandler
        {
            add    { this.m_ReportEndedHandler += value; }
            remove { this.m_ReportEndedHandler -= value; }
        }

        private void OnProcessExit(object sender, EventArgs e)
        {
            try
            {
                // If the first delete throws, the second file is not tried, and Ended is still set
                // below.
                if (this.m_FirstFilename != null)
                {
                    File.Delete(this.m_FirstFilename);
                }
                if (this.m_SecondFilename != null)
                {
                    File.Delete(this.m_SecondFilename);
                }
            }
            catch (Exception) {}

            this.Ended = true;

            // Report end if handler was registered.
            if (this.m_ReportEndedHandler != null)
            {
                this.m_ReportEndedHandler(this, EventArgs.Empty);
            }
        }

        public bool Started { get; private set; }
        public bool Ended { get; private set; }

        private Process m_Process;
        private String  m_FirstFilename;
        private String  m_SecondFilename;

        private event EventHandler m_ReportEndedHandler;
    }
}
