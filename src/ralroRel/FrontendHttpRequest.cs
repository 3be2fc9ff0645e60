/*
 * Uploads a configuration text to a remote host as a multipart HTTP PUT on a worker thread and, if
 * no answer arrives within a short grace period, shows a modal wait dialog with a Cancel button.
 * StartShowConfiguration stores the URI, credentials and body in fields, then Start runs Run on a
 * new thread and waits for it. RunHttpRequest records the status code and exception status that
 * Success, StatusCode and ExceptionStatus report. If the dialog is showing, Run posts OnSuccess or
 * OnFailed to the UI thread to close it. m_Sync guards the dialog flag and the live request, so
 * Cancel or Escape can abort the request from the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace ralroRel
{
    public class FrontendHttpRequest : Form
    {
        private Thread m_HttpRequestThread;
        private string m_RequestUri;
        private string m_RequestMethod;
        private bool m_UseHttps;
        private string m_RequestContentType;
        private byte[] m_RequestContent;
        private string m_Username;
        private string m_Password;
        /// <summary>
        /// Grace period in milliseconds that Start waits for the worker before it shows the dialog,
        /// so fast requests never show a window.
        /// </summary>
        private int m_InitialWaitTime = 2000;
        private HttpStatusCode m_HttpStatusCode;
        private WebExceptionStatus m_WebExceptionStatus;
        private string m_Response;
        /// <summary>
        /// Lock shared by the worker and UI threads around m_bDialogActive, m_bCloseDialogFailed
        /// and m_HttpRequest.
        /// </summary>
        private Object m_Sync = new Object();
        private bool m_bDialogActive = false;
        /// <summary>
        /// Set by Run when it could not post to the form, for example before the form has a handle.
        /// </summary>
        private bool m_bCloseDialogFailed = false;
        private HttpWebRequest m_HttpRequest;
        private IContainer components;
        private XTest.BallsLine BallsLineWaitResponse;
        private Button ButtonCancel;
        private Label LabelRequestDescription;

        public FrontendHttpRequest()
        {
            InitializeComponent();
        }

        public bool StartShowConfiguration(string Host, uint Port, bool UseHttps, string Username, string Password, string Configuration)
        {
            m_RequestMethod = "PUT";
            // The URI is stored without a scheme, which RunHttpRequest prepends. For example, host
            // "myhost" with port 8443 becomes "//myhost:8443/api/...", and with port 0 it becomes
            // "//myhost/api/..." so the scheme's default port applies.
            m_RequestUri = "//" + Host;
            if (Port != 0)
            {
                m_RequestUri = m_RequestUri + ":" + Port.ToString();
            }
            m_RequestUri = m_RequestUri + "/api/anynodeConfig/set?version=0&commitProtection=true";
            m_UseHttps = UseHttps;
            m_Username = Username;
            m_Password = Password;
            // A fresh GUID serves as the multipart boundary, so it is unlikely to occur inside the
            // configuration text.
            var Boundary = Guid.NewGuid().ToString();
            m_RequestContentType = "multipart/form-data; boundary=\"" + Boundary + "\"";
            // The body is a single form-data part: "--B", the part headers, a blank line, the
            // configuration and the closing "--B--". Each line ends in Environment.NewLine.
            string RequestBodyString = "--" + Boundary + Environment.NewLine;
            RequestBodyString = RequestBodyString + "Content-Disposition: form-data; name=\"file\"; filename=\"c:\\temp\\a.xzconfig\"" + Environment.NewLine;
            RequestBodyString = RequestBodyString + "Content-Type: application/octet-stream" + Environment.NewLine + Environment.NewLine;
            RequestBodyString = RequestBodyString + Configuration + Environment.NewLine;
            RequestBodyString = RequestBodyString + "--" + Boundary + "--" + Environment.NewLine;
            m_RequestContent = Encoding.UTF8.GetBytes(RequestBodyString);
            return Start();
        }

        private bool Start()
        {
            m_bDialogActive = false;
            m_bCloseDialogFailed = false;
            m_HttpRequestThread = new Thread(new ThreadStart(Run));
            m_HttpRequestThread.Start();
            try
            {
                // If the worker ends within the grace period, the result is returned at once and
                // the dialog is never created.
                if (m_HttpRequestThread.Join(m_InitialWaitTime))
                {
                    return Success;
                }
            }
            catch (ThreadStartException)
            {
                return false;
            }

            lock (m_Sync)
            {
                // This is set before ShowDialog, so from here on Run knows it must close the
                // dialog through BeginInvoke rather than just finish.
                m_bDialogActive = true;
            }

            BallsLineWaitResponse.Run = true;
            // Blocks until OnSuccess, OnFailed or OnCancel closes the form. After a cancel,
            // Success still reports whatever status the worker stored.
            ShowDialog();
            lock (m_Sync)
            {
                m_bDialogActive = false;
            }

            return Success;
        }

        public bool Success
        {
            get
            {
                // Only 200 counts. A 201 or 204 reply gives false, and so does the default value
                // when no response was read.
                return m_HttpStatusCode == HttpStatusCode.OK;
            }
        }

        public HttpStatusCode StatusCode
        {
            get
            {
                return m_HttpStatusCode;
            }
        }

        public WebExceptionStatus ExceptionStatus
        {
            get
            {
                return m_WebExceptionStatus;
            }
        }

        private void Run()
        {
            // Runs on the worker thread. The result only chooses which handler closes the dialog:
            // both handlers close with DialogResult.OK, and OnFailed also aborts.
            bool Result = RunHttpRequest(m_UseHttps);
            lock (m_Sync)
            {
                if (m_bDialogActive)
                {
                    try
                    {
                        if (Result)
                        {
                            BeginInvoke(new EventHandler(OnSuccess), new object[] { ButtonCancel, EventArgs.Empty });
                        }
                        else
                        {
                            BeginInvoke(new EventHandler(OnFailed), new object[] { ButtonCancel, EventArgs.Empty });
                        }
                    }
                    catch (InvalidOperationException)
                    {
                        // BeginInvoke throws this when the form has no window handle yet. The flag
                        // lets OnLoad close the dialog once the form loads.
                        m_bCloseDialogFailed = true;
                    }
                }
            }
        }

        private bool RunHttpRequest(bool bSecure)
        {
            bool bResult = true;
            // Building the request and writing the body run under the lock, so m_HttpRequest is
            // set before OnCancel or OnFailed can see it and abort it.
            lock (m_Sync)
            {
                try
                {
                    m_HttpRequest = (HttpWebRequest)WebRequest.Create((bSecure ? "https:" : "http:") + m_RequestUri);
                    if (!String.IsNullOrEmpty(m_RequestMethod))
                    {
                        m_HttpRequest.Method = m_RequestMethod;
                    }
                    if (!String.IsNullOrEmpty(m_Username) && !String.IsNullOrEmpty(m_Password))
                    {
                        // Builds a Basic header from "user:password". For example, "u" and "p"
                        // give "Basic dTpw". It is sent only when both values are non-empty.
                        string Authorization = Convert.ToBase64String(Encoding.Default.GetBytes(m_Username + ":" + m_Password));
                        m_HttpRequest.Headers.Add(HttpRequestHeader.Authorization, "Basic " + Authorization);
                    }
                    if (!String.IsNullOrEmpty(m_RequestContentType))
                    {
                        m_HttpRequest.ContentType = m_RequestContentType;
                    }
                    if (m_RequestContent != null && m_RequestContent.Length > 0)
                    {
                        m_HttpRequest.ContentLength = m_RequestContent.Length;
                        using (Stream RequestStream = m_HttpRequest.GetRequestStream())
                        {
                            RequestStream.Write(m_RequestContent, 0, m_RequestContent.Length);
                        }
                    }
                }
                catch (ProtocolViolationException)
                {
                    bResult = false;
                }
                catch (WebException ex)
                {
                    m_WebExceptionStatus = ex.Status;
                    bResult = false;
                }
                catch (InvalidOperationException)
                {
                    bResult = false;
                }
                catch (NotSupportedException)
                {
                    bResult = false;
                }
                catch (System.Security.SecurityException)
                {
                    bResult = false;
                }
                catch (UriFormatException)
                {
                    // An invalid host or port surfaces as a URI error. It is mapped to a send or
                    // secure-channel status, so callers still get a nonzero ExceptionStatus.
                    m_WebExceptionStatus = (bSecure ? WebExceptionStatus.SecureChannelFailure : WebExceptionStatus.SendFailure);
                    bResult = false;
                }
            }

            // The response is read outside the lock, so the UI thread can call Abort while
            // GetResponse blocks. GetResponse then throws a WebException.
            if (bResult)
            {
                HttpWebResponse HttpWebResponse = null;
                try
                {
                    HttpWebResponse = (HttpWebResponse)m_HttpRequest.GetResponse();
                    m_HttpStatusCode = HttpWebResponse.StatusCode;
                    using (StreamReader ResponseStreamReader = new StreamReader(HttpWebResponse.GetResponseStream()))
                    {
                        m_Response = ResponseStreamReader.ReadToEnd();
                    }
                }
                catch (ProtocolViolationException)
                {
                    bResult = false;
                }
                catch (NotSupportedException)
                {
                    bResult = false;
                }
                catch (WebException ex)
                {
                    // A ProtocolError exception still carries the server's reply. For example, a
                    // 401 sets StatusCode to 401 and Success becomes false. Keeping the reply here
                    // also lets the finally block close it.
                    if (ex.Status == WebExceptionStatus.ProtocolError)
                    {
                        HttpWebResponse = (HttpWebResponse)ex.Response;
                        m_HttpStatusCode = HttpWebResponse.StatusCode;
                    }
                    m_WebExceptionStatus = ex.Status;
                    bResult = false;
                }
                catch (InvalidOperationException)
                {
                    bResult = false;
                }
                catch (IOException)
                {
                    bResult = false;
                }
                finally
                {
                    if (HttpWebResponse != null)
                    {
                        HttpWebResponse.Close();
                    }
                }
            }

            lock (m_Sync)
            {
                // Cleared under the lock so that a later cancel does not abort a request that has
                // already finished.
                m_HttpRequest = null;
            }

            return bResult;
        }

        private void OnLoad(object sender, EventArgs e)
        {
            if (m_bCloseDialogFailed)
            {
                // HTTP request has completed before the dialog box was initialized.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void OnSuccess(object sender, EventArgs e)
        {
            lock (m_Sync)
            {
                m_bDialogActive = false;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnFailed(object sender, EventArgs e)
        {
            lock (m_Sync)
            {
                m_bDialogActive = false;
                if (m_HttpRequest != null)
                {
                    // Abort on a request that has already failed is harmless. It makes sure no
                    // connection stays open before the form closes.
                    m_HttpRequest.Abort();
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancel(object sender, EventArgs e)
        {
            lock (m_Sync)
            {
                m_bDialogActive = false;
                if (m_HttpRequest != null)
                {
                    m_HttpRequest.Abort();
                }
            }

            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override bool ProcessCmdKey(ref Message Msg, Keys KeyData)
        {
            // The form has no control box, so Escape is the keyboard way to cancel. It takes the
            // same path as the Cancel button.
            if (KeyData == Keys.Escape)
            {
                OnCancel(this, EventArgs.Empty);
                return true;
            }

            return base.ProcessCmdKey(ref Msg, KeyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The wait animation stays idle until Start sets its Run property just before ShowDialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonCancel = new Button();
            this.LabelRequestDescription = new Label();
            this.BallsLineWaitResponse = new XTest.BallsLine();
            ((ISupportInitialize)(this.BallsLineWaitResponse)).BeginInit();
            this.SuspendLayout();
            //
            // ButtonCancel
            //
            this.ButtonCancel.Cursor = Cursors.Default;
            this.ButtonCancel.Location = new Point(210, 87);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new Size(80, 25);
            this.ButtonCancel.TabIndex = 4;
            this.ButtonCancel.Text = "&Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new EventHandler(this.OnCancel);
            //
            // LabelRequestDescription
            //
            this.LabelRequestDescription.Cursor = Cursors.Default;
            this.LabelRequestDescription.Location = new Point(10, 11);
            this.LabelRequestDescription.Name = "LabelRequestDescription";
            this.LabelRequestDescription.Size = new Size(470, 21);
            this.LabelRequestDescription.TabIndex = 5;
            this.LabelRequestDescription.Text = "Uploading configuration to anynode Frontend.";
            this.LabelRequestDescription.TextAlign = ContentAlignment.MiddleCenter;
            //
            // BallsLineWaitResponse
            //
            this.BallsLineWaitResponse.Cursor = Cursors.WaitCursor;
            this.BallsLineWaitResponse.GradientColor1 = Color.LightBlue;
            this.BallsLineWaitResponse.GradientColor2 = Color.Blue;
            this.BallsLineWaitResponse.Location = new Point(10, 54);
            this.BallsLineWaitResponse.Name = "BallsLineWaitResponse";
            this.BallsLineWaitResponse.Size = new Size(470, 10);
            this.BallsLineWaitResponse.TabIndex = 0;
            this.BallsLineWaitResponse.TabStop = false;
            this.BallsLineWaitResponse.UpdateInterval = 100;
            //
            // FrontendHttpRequest
            //
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLightLight;
            this.ClientSize = new Size(490, 115);
            this.ControlBox = false;
            this.Controls.Add(this.LabelRequestDescription);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.BallsLineWaitResponse);
            this.Font = new Font("Segoe UI", 7.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadLiveTrace";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((ISupportInitialize)(this.BallsLineWaitResponse)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
