/*
 * Warns that a loaded trace comes from a newer product version and offers to suppress the warning
 * for that exact version or for its major.minor series. SetTraceInfo must run after construction
 * and before the form is shown, since it fills the placeholders in the designer texts. After the
 * form closes, GetBlockedVersion reports what the user chose to suppress. The two check boxes
 * disable each other, so through the UI only one can be checked at a time.
 */
using System;
using System.Windows.Forms;

namespace ralroRel
{
    public partial class VersionWarningDialog : Form
    {
        private string m_TraceVersion;
        private string m_TraceSubVersion;
        public VersionWarningDialog()
        {
            InitializeComponent();
        }

        public void SetTraceInfo(string Product, UInt32 VersionMajor, UInt32 VersionMinor, UInt32 VersionRelease)
        {
            // For major 2, minor 5 and release 3, this gives "2.5.3" and the series "2.5".
            m_TraceVersion = VersionMajor.ToString() + "." + VersionMinor.ToString() + "." + VersionRelease.ToString();
            m_TraceSubVersion = VersionMajor.ToString() + "." + VersionMinor.ToString();

            // Each text is formatted only while it still holds {0}, so a second call leaves the
            // first version in place.
            if (LabelVersionWarning.Text.Contains("{0}"))
                LabelVersionWarning.Text = String.Format(LabelVersionWarning.Text, Product, m_TraceVersion);
            if (CheckBoxDoNotShow.Text.Contains("{0}"))
                CheckBoxDoNotShow.Text = String.Format(CheckBoxDoNotShow.Text, m_TraceVersion);
            if (CheckBoxDoNotShowAll.Text.Contains("{0}"))
                CheckBoxDoNotShowAll.Text = String.Format(CheckBoxDoNotShowAll.Text, m_TraceSubVersion);
        }

        public string GetBlockedVersion()
        {
            // The exact-version box is tested first; null means neither box is checked.
            if (CheckBoxDoNotShow.Checked)
                return m_TraceVersion;
            else if (CheckBoxDoNotShowAll.Checked)
                return m_TraceSubVersion;
            else
                return null;
        }

        // Button events ============================================================
        private void OnButtonOk(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        private void OnButtonCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void OnCheckBoxDoNotShowChanged(object sender, EventArgs e)
        {
            CheckBoxDoNotShowAll.Enabled = !CheckBoxDoNotShow.Checked;
        }
        private void OnCheckBoxDoNotShowAllChanged(object sender, EventArgs e)
        {
            CheckBoxDoNotShow.Enabled = !CheckBoxDoNotShowAll.Checked;
        }

        // Overrides =============================================================

        protected override bool ProcessCmdKey(ref Message Msg, Keys KeyData)
        {
            // Escape and Return close the dialog with Cancel and OK before the focused control
            // receives the key.
            if (KeyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return true;
            }
            if (KeyData == Keys.Return)
            {
                DialogResult = DialogResult.OK;
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref Msg, KeyData );
        }

    }
}
