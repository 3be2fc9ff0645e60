/*
 * Fetches a response over HTTP on a worker thread and shows a modal progress dialog only when the
 * fetch takes longer than an initial wait. Start launches Run on a new thread and joins it for up
 * to m_InitialWaitTime ms; if the thread finishes in time the result comes straight back with no
 * dialog. Otherwise Start marks the dialog active and blocks in ShowDialog until Run posts
 * OnSuccess or OnFailed to the UI thread, or the user cancels. m_Sync guards the dialog flag, the
 * outcome flags and the live request, which cancellation aborts. The response body is parsed as
 * key=value lines to pick a destination.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace ralroRel
{
    public class DownloadLiveTrace : Form
    {
        // information to communicate with worker thread
        private System.Threading.Thread m_DownloadThread;
        /// <summary>
        /// Appended after the scheme prefix "http:" or "https:", so it is expected to begin with
        /// the part that follows the colon, such as "//host/path".
        /// </summary>
        private string m_Request;
        private string m_Response;
        private string m_Destination;
        /// <summary>
        /// Milliseconds Start waits for the worker before falling back to the modal dialog.
        /// </summary>
        private int m_InitialWaitTime = 2000;

        private object m_Sync;
        /// <summary>
        /// True only while ShowDialog is running; Run reads it under m_Sync to choose between
        /// posting to the UI and writing m_bSuccess itself.
        /// </summary>
        private bool m_bDialogActive;
        private bool m_bCancelled;
        private bool m_bSuccess;

        // http request to abort if canceled
        private HttpWebRequest m_HttpRequest;

        public DownloadLiveTrace()
        {
            InitializeComponent();
            m_Sync = new object();
        }

        /// <summary>
        /// Returns true only if a request succeeded and was not cancelled; all state flags are
        /// reset first so the form can be reused for another request.
        /// </summary>
        public bool Start(string Request)
        {
            m_Request = Request;
            m_bSuccess = false;
            m_bCancelled = false;
            m_bDialogActive = false;

            m_DownloadThread = new System.Threading.Thread(Run);
            m_DownloadThread.Start();
            try
            {
                // Join returning true means Run has already finished, and since the dialog flag
                // was still false, Run stored its outcome in m_bSuccess directly.
                if (m_DownloadThread.Join(m_InitialWaitTime))
                {
                    return m_bSuccess;
                }
            }
            catch (System.Threading.ThreadStartException)
            {
                return false;
            }

            lock (m_Sync)
            {
                // Set under the lock so Run, finishing from here on, posts its outcome to the form
                // instead of writing m_bSuccess.
                m_bDialogActive = true;
            }

            // Starts the wait animation only when the dialog is actually shown.
            BallsLineWaitDownload.Run = true;
            ShowDialog();

            lock (m_Sync)
            {
                m_bDialogActive = false;
            }

            // By now m_bSuccess has been set by OnSuccess, OnFailed or OnCancel.
            return m_bSuccess;
        }

        public string Response
        {
            get
            {
                // Never returns null, so callers get an empty string before any response has been
                // read.
                return m_Response == null ? "" : m_Response;
            }
        }

        public string Destination
        {
            get
            {
                return m_Destination == null ? "" : m_Destination;
            }
        }

        private void Run()
        {
            bool bSuccess, bFatal;
            // Tries plain HTTP first; HTTPS is tried only if that failed without a fatal error and
            // the user has not cancelled.
            bSuccess = RunHttpRequest(false, out bFatal);
            if (!bSuccess && !bFatal && !m_bCancelled)
            {
                bSuccess = RunHttpRequest(true, out bFatal);
            }

            // notify
            lock (m_Sync)
            {
                if (m_bDialogActive)
                {
                    try
                    {
                        if (bSuccess)
                        {
                            // BeginInvoke marshals the outcome to the UI thread, which owns the
                            // form and must be the one to close it.
                            BeginInvoke(new EventHandler(OnSuccess), new object[] { ButtonCancel, EventArgs.Empty });
                        }
                        else
                        {
                            BeginInvoke(new EventHandler(OnFailed), new object[] { ButtonCancel, EventArgs.Empty });
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        // odd race condition if form just gets destroyed
                        // it can actually happen only if we set up the handle
                        // and then the main thread dies, destroying *us* without
                        // calling into our code!
                    }
                }
                else
                {
                    m_bSuccess = bSuccess;
                }
            }
        }

        /// <summary>
        /// A fatal error means the request object could not be created at all, so trying the other
        /// scheme is skipped.
        /// </summary>
        private bool RunHttpRequest(bool bSecure, out bool bFatal)
        {
            bool bSuccess = true;
            bFatal = false;

            lock (m_Sync)
            {
                try
                {
                    // Created under m_Sync so OnCancel or OnFailed on the UI thread sees either a
                    // complete request to abort or null.
                    m_HttpRequest = (HttpWebRequest)HttpWebRequest.Create(
                            (bSecure ? "https:" : "http:") + m_Request);
                }
                catch
                {
                    bFatal = true;
                    bSuccess = false;
                }
            }

            if (bSuccess)
            {
                try
                {
                    // read the server response
                    using (StreamReader sr = new
                        StreamReader(((HttpWebResponse)(m_HttpRequest.GetResponse())).GetResponseStream()))
                    {
                        m_Response = sr.ReadToEnd();
                        if (m_Response != null)
                        {
                            string[] responses =
                                m_Response.Split(new string[] { "\r\n", "\r", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
                            string addressValue = null, hostValue = null;
                            foreach (string s in responses)
                            {
                                // Only lines with exactly one '=' count; "a=b=c" splits into three
                                // parts and is ignored, and a later duplicate key overwrites an
                                // earlier one.
                                string[] result = s.Split('=');
                                if (result.Length == 2)
                                {
                                    if ("address".Equals(result[0]))
                                    {
                                        addressValue = result[1];
                                    }
                                    if ("host".Equals(result[0]))
                                    {
                                        hostValue = result[1];
                                    }
                                }
                            }
                            m_Destination = string.IsNullOrEmpty(hostValue) ? addressValue : hostValue;
                        }
                    }
                }
                catch
                {
                    bSuccess = false;
                }
            }

            lock (m_Sync)
            {
                // Cleared so a later cancel does not call Abort on a finished request.
                m_HttpRequest = null;
            }

            return bSuccess;
        }

        private void OnSuccess(object sender, EventArgs e)
        {
            lock (m_Sync)
            {
                m_bDialogActive = false;
                m_bSuccess = true;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Runs on the UI thread via BeginInvoke; it still closes with OK, so callers must check
        /// Start's return value rather than the dialog result.
        /// </summary>
        private void OnFailed(object sender, EventArgs e)
        {
            lock (m_Sync)
            {
                m_bCancelled = true;
                m_bDialogActive = false;
                m_bSuccess = false;
                if (m_HttpRequest != null)
                {
                    m_HttpRequest.Abort();
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Handles both the Cancel button and Escape; aborting the request makes GetResponse on the
        /// worker throw, so Run finishes, and m_bCancelled stops the HTTPS retry.
        /// </summary>
        private void OnCancel(object sender, EventArgs e)
        {
            lock (m_Sync)
            {
                m_bCancelled = true;
                m_bDialogActive = false;
                m_bSuccess = false;
                if (m_HttpRequest != null)
                {
                    m_HttpRequest.Abort();
                }
            }
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message Msg, System.Windows.Forms.Keys KeyData)
        {
            // The form has no control box, so Escape is routed here to give keyboard cancellation.
            if (KeyData == Keys.Escape)
            {
                OnCancel(this, EventArgs.Empty);
                return true;
            }
            return base.ProcessCmdKey(ref Msg, KeyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.LabelDownloading = new System.Windows.Forms.Label();
            this.BallsLineWaitDownload = new XTest.BallsLine();
            ((System.ComponentModel.ISupportInitialize)(this.BallsLineWaitDownload)).BeginInit();
            this.SuspendLayout();
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.ButtonCancel.Location = new System.Drawing.Point(210, 87);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(80, 25);
            this.ButtonCancel.TabIndex = 4;
            this.ButtonCancel.Text = "&Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // LabelDownloading
            // 
            this.LabelDownloading.Cursor = System.Windows.Forms.Cursors.Default;
            this.LabelDownloading.Location = new System.Drawing.Point(10, 11);
            this.LabelDownloading.Name = "LabelDownloading";
            this.LabelDownloading.Size = new System.Drawing.Size(470, 21);
            this.LabelDownloading.TabIndex = 5;
            this.LabelDownloading.Text = "Downloading information to access live trace. Please wait.";
            this.LabelDownloading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BallsLineWaitDownload
            // 
            this.BallsLineWaitDownload.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.BallsLineWaitDownload.GradientColor1 = System.Drawing.Color.LightBlue;
            this.BallsLineWaitDownload.GradientColor2 = System.Drawing.Color.Blue;
            this.BallsLineWaitDownload.Location = new System.Drawing.Point(10, 54);
            this.BallsLineWaitDownload.Name = "BallsLineWaitDownload";
            this.BallsLineWaitDownload.Size = new System.Drawing.Size(470, 10);
            this.BallsLineWaitDownload.TabIndex = 0;
            this.BallsLineWaitDownload.TabStop = false;
            this.BallsLineWaitDownload.UpdateInterval = 100;
            // 
            // DownloadLiveTrace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(490, 115);
            this.ControlBox = false;
            this.Controls.Add(this.LabelDownloading);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.BallsLineWaitDownload);
            this.Font = new System.Drawing.Font("Segoe UI", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadLiveTrace";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.BallsLineWaitDownload)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private IContainer components;
        private XTest.BallsLine BallsLineWaitDownload;
        private Button ButtonCancel;
        private Label LabelDownloading;
    }
}
