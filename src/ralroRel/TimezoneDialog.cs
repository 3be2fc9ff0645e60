/*
 * Lets the user pick one of the system time zones from a drop-down and hands the choice back
 * through two properties. The caller sets TimezoneId or TimezoneOffset before showing the form.
 * OnLoad binds the list and preselects a matching entry, and OnOK writes the chosen zone's Id and
 * base offset back into the same fields. Enter and Escape act as OK and Cancel.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace ralroRel
{
    public partial class TimezoneDialog : Form
    {
        /// <summary>
        /// Offset in seconds, compared against and filled from BaseUtcOffset.TotalSeconds, so
        /// +01:00 is 3600.
        /// </summary>
        private int m_TimezoneOffset;
        public int TimezoneOffset { get { return m_TimezoneOffset; } set { m_TimezoneOffset = value; } }
        private string m_TimezoneId = "";
        public string TimezoneId { get { return m_TimezoneId; } set { m_TimezoneId = value; } }

        public TimezoneDialog()
        {
            InitializeComponent();
        }

        private void OnLoad(object sender, EventArgs e)
        {
            ReadOnlyCollection<TimeZoneInfo> timeZones = TimeZoneInfo.GetSystemTimeZones();

            TimezoneComboBox.DataSource = timeZones;

            // With no Id and a zero offset, the Id becomes "UTC" so the loop below matches by Id
            // instead of taking the first zone whose base offset is zero.
            if (m_TimezoneId == null || m_TimezoneId.Equals(""))
            {
                if (m_TimezoneOffset == 0)
                {
                    m_TimezoneId = "UTC";
                }
            }

            for (int i = 0; i < timeZones.Count; i++)
            {
                // With no Id, the first zone whose base offset equals the stored seconds wins; for
                // example, 3600 selects the first +01:00 entry in list order.
                if (m_TimezoneId == null || m_TimezoneId.Equals(""))
                {
                    if (timeZones[i].BaseUtcOffset.TotalSeconds != m_TimezoneOffset)
                        continue;
                    TimezoneComboBox.SelectedIndex = i;
                    break;
                }
                else
                {
                    if (m_TimezoneId.Equals(timeZones[i].Id))
                    { 
                        TimezoneComboBox.SelectedIndex = i;
                        break;
                    }
                }
            }

            TimezoneComboBox.Focus();
        }

        private void OnCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnOK(object sender, EventArgs e)
        {
            int index;
            
            index = TimezoneComboBox.SelectedIndex;
            // Index -1 means nothing is selected, and the properties then keep the values the
            // caller set. The cast relies on OnLoad having bound this collection.
            if (index != -1)
            {
                ReadOnlyCollection<TimeZoneInfo> timeZones = (ReadOnlyCollection<TimeZoneInfo>)TimezoneComboBox.DataSource;
                m_TimezoneId = timeZones[index].Id;
                m_TimezoneOffset = (int) timeZones[index].BaseUtcOffset.TotalSeconds;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        protected override bool ProcessCmdKey(ref Message Msg, Keys KeyData)
        {
            // Handled here, before the focused combo box sees the key; returning true consumes it.
            if (KeyData == Keys.Escape)
            {
                this.OnCancel(this, EventArgs.Empty);
                return true;
            }
            if (KeyData == Keys.Enter)
            {
                this.OnOK(this, EventArgs.Empty);
                return true;
            }
            return base.ProcessCmdKey(ref Msg, KeyData);
        }
    }
}
