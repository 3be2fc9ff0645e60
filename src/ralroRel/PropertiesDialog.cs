/*
 * Runs a modal settings dialog that the caller fills through public properties, shows, and then
 * reads back. The constructor fills each combo box with items that pair display text with an
 * Options enum value and titles each group panel. Some properties are plain fields that reach the
 * controls only in OnLoad and are copied back from them only in OnOK. The others read and write
 * their control directly, so they always show the control's current state. Escape, Enter and the
 * two buttons all close the dialog through OnCancel or OnOK, which set DialogResult first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace ralroRel
{
    public partial class PropertiesDialog : Form
    {
        /// <summary>
        /// Combo box entry for the three view selectors: ToString supplies the text the combo box
        /// displays, and Value carries the view mode that OnLoad matches and OnOK reads back.
        /// </summary>
        private class SelectViewItem
        {
            private string m_Text;
            private Options.ViewModes m_Mode;

            public SelectViewItem(string Text, Options.ViewModes Value)
            {
                m_Text = Text;
                m_Mode = Value;
            }

            public override string ToString()
            {
                return m_Text;
            }

            public Options.ViewModes Value
            {
                get { return m_Mode; }
            }


        }

        /// <summary>
        /// Combo box entry for the SIP marker format selector, built the same way as
        /// SelectViewItem: the text is displayed through ToString and the format comes back through
        /// Value.
        /// </summary>
        private class SelectSipTimeDifferenceMarker
        {
            private string m_Text;
            private Options.SipTimeDifferenceFormat m_Mode;

            public SelectSipTimeDifferenceMarker(string Text, Options.SipTimeDifferenceFormat Value)
            {
                m_Text = Text;
                m_Mode = Value;
            }

            public override string ToString()
            {
                return m_Text;
            }

            public Options.SipTimeDifferenceFormat Value
            {
                get { return m_Mode; }
            }


        }

        /// <summary>
        /// Combo box entry for the restore preference; OnLoad and OnOK turn its Value into the
        /// boolean m_RestoreOptionsPreferLocal and back.
        /// </summary>
        private class RestorePreferenceItem
        {
            private string m_Text;
            private Options.RestorePreference m_Preference;

            public RestorePreferenceItem(string Text, Options.RestorePreference Value)
            {
                m_Text = Text;
                m_Preference = Value;
            }

            public override string ToString()
            {
                return m_Text;
            }

            public Options.RestorePreference Value
            {
                get { return m_Preference; }
            }


        }
        /// <summary>
        /// Builds the visible choices once per dialog. Each view combo box is set to index 0 (keep
        /// selection) so that OnLoad has a fallback when no item matches the caller's value. The
        /// SIP format combo box gets no default index and starts with no selection.
        /// </summary>
        public PropertiesDialog()
        {
            InitializeComponent();
            GroupViewOnLoading.FrameIndent = 1;
            GroupViewOnLoading.GroupItems.Add(new CustomControls.GroupListView.Group(Properties.Resources.GroupPropertiesSelectLoading));
            ComboBoxViewOnLoading.Items.Add(new SelectViewItem(
                Properties.Resources.ViewKeepSelection, Options.ViewModes.KeepSelected));
            ComboBoxViewOnLoading.Items.Add(new SelectViewItem(
                Properties.Resources.ViewSessionList, Options.ViewModes.Sessions));
            ComboBoxViewOnLoading.Items.Add(new SelectViewItem(
                Properties.Resources.ViewDetailsSIPCallFlow, Options.ViewModes.DetailsSipMessageFlow));
            ComboBoxViewOnLoading.Items.Add(new SelectViewItem(
                Properties.Resources.ViewStreamListStreamResult, Options.ViewModes.StreamListStreamResult));
            ComboBoxViewOnLoading.Items.Add(new SelectViewItem(
                Properties.Resources.ViewStreamListStreamResultFlags, Options.ViewModes.StreamListStreamResultFlags));
            ComboBoxViewOnLoading.SelectedIndex = 0;
            GroupViewOnSession.FrameIndent = 1;
            GroupViewOnSession.GroupItems.Add(new CustomControls.GroupListView.Group(Properties.Resources.GroupPropertiesSelectSession));
            ComboBoxViewOnSession.Items.Add(new SelectViewItem(
                Properties.Resources.ViewKeepSelection, Options.ViewModes.KeepSelected));
            ComboBoxViewOnSession.Items.Add(new SelectViewItem(
                Properties.Resources.ViewDetailsSIPCallFlow, Options.ViewModes.DetailsSipMessageFlow));
            ComboBoxViewOnSession.Items.Add(new SelectViewItem(
                Properties.Resources.ViewDetailsSIPMessages, Options.ViewModes.DetailsSipMessages));
            ComboBoxViewOnSession.Items.Add(new SelectViewItem(
                Properties.Resources.ViewStreamListStreamResult, Options.ViewModes.StreamListStreamResult));
            ComboBoxViewOnSession.Items.Add(new SelectViewItem(
                Properties.Resources.ViewStreamListStreamResultFlags, Options.ViewModes.StreamListStreamResultFlags));
            ComboBoxViewOnSession.SelectedIndex = 0;
            GroupViewOnDetails.FrameIndent = 1;
            GroupViewOnDetails.GroupItems.Add(new CustomControls.GroupListView.Group(Properties.Resources.GroupPropertiesSelectDetails));
            ComboBoxViewOnDetails.Items.Add(new SelectViewItem(
                Properties.Resources.ViewKeepSelection, Options.ViewModes.KeepSelected));
            ComboBoxViewOnDetails.Items.Add(new SelectViewItem(
                Properties.Resources.ViewStreamListStreamResult, Options.ViewModes.StreamListStreamResult));
            ComboBoxViewOnDetails.Items.Add(new SelectViewItem(
                Properties.Resources.ViewStreamListStreamResultFlags, Options.ViewModes.StreamListStreamResultFlags));
            ComboBoxViewOnDetails.SelectedIndex = 0;
            GroupViewStreamNames.FrameIndent = 1;
            GroupViewStreamNames.GroupItems.Add(new CustomControls.GroupListView.Group(
                Properties.Resources.GroupPropertiesViewStreamNames));
            GroupListViewSipMarker.FrameIndent = 1;
            GroupListViewSipMarker.GroupItems.Add(new CustomControls.GroupListView.Group(
                Properties.Resources.GroupPropertiesSipMarker));
            // Only two formats are offered; if the caller's format is neither, this combo box
            // stays unselected and OnOK keeps the caller's value.
            ComboBoxSipMarkerFormat.Items.Add(new SelectSipTimeDifferenceMarker(
                Properties.Resources.ShowSipDifferenceInMinutesSeconds, 
                Options.SipTimeDifferenceFormat.MinutesSeconds));
            ComboBoxSipMarkerFormat.Items.Add(new SelectSipTimeDifferenceMarker(
                Properties.Resources.ShowSipDifferenceInSeconds,
                Options.SipTimeDifferenceFormat.Seconds));
            GroupListViewRtpDelayThreshold.FrameIndent = 1;
            GroupListViewRtpDelayThreshold.GroupItems.Add(new CustomControls.GroupListView.Group(
                Properties.Resources.GroupPropertiesRtpDelayThreshold));
            GroupListViewLiveTraceOptions.FrameIndent = 1;
            GroupListViewLiveTraceOptions.GroupItems.Add(new CustomControls.GroupListView.Group(
                Properties.Resources.GroupPropertiesLiveTraceOptions));
            GroupListViewDiffOptions.FrameIndent = 1;
            GroupListViewDiffOptions.GroupItems.Add(new CustomControls.GroupListView.Group(
                Properties.Resources.GroupPropertiesDiffProgram));
            GroupListViewSaveOptionsLocal.FrameIndent = 1;
            GroupListViewSaveOptionsLocal.GroupItems.Add(new CustomControls.GroupListView.Group(
                Properties.Resources.GroupPropertiesSaveOptionsLocal));
            GroupListViewSaveOptionsFile.FrameIndent = 1;
            GroupListViewSaveOptionsFile.GroupItems.Add(new CustomControls.GroupListView.Group(
                Properties.Resources.GroupPropertiesSaveOptionsFile));
            GroupListViewRestorePreference.FrameIndent = 1;
            GroupListViewRestorePreference.GroupItems.Add(new CustomControls.GroupListView.Group(
                Properties.Resources.GroupPropertiesRestorePreference));
            ComboBoxRestorePreference.Items.Add(new RestorePreferenceItem(
                Properties.Resources.RestorePreferLocalInformation, Options.RestorePreference.Local));
            ComboBoxRestorePreference.Items.Add(new RestorePreferenceItem(
                Properties.Resources.RestorePreferFileInformation, Options.RestorePreference.File));
            // Index 0 is Local, which matches the initial value of m_RestoreOptionsPreferLocal.
            ComboBoxRestorePreference.SelectedIndex = 0;
            GroupListViewVersionWarnings.FrameIndent = 1;
            GroupListViewVersionWarnings.GroupItems.Add(new CustomControls.GroupListView.Group(
                Properties.Resources.GroupPropertiesBlockedVersionWarnings));
        }

        /// <summary>
        /// These view modes are moved into their combo boxes only in OnLoad and copied back only in
        /// OnOK, so after Cancel they still hold what the caller set.
        /// </summary>
        private Options.ViewModes m_ViewOnLoading;
        private Options.ViewModes m_ViewOnSessionSelect;
        private Options.ViewModes m_ViewOnDetailsSelect;

        /// <summary>
        /// Zero means the SIP marker is off; any other value is the threshold in seconds that
        /// OnLoad places in a spin box whose minimum is 1.
        /// </summary>
        private int m_SipMarkerTimeDifference;
        private Options.SipTimeDifferenceFormat m_SipMarkerTimeDifferenceFormat;

        /// <summary>
        /// The default of 100 falls inside the RTP spin box range of 20 to 10000 milliseconds.
        /// OnLoad assigns it directly to that spin box, so a caller value outside the range makes
        /// NumericUpDown throw ArgumentOutOfRangeException.
        /// </summary>
        private int m_RtpDelayThreshold = 100;

        /// <summary>
        /// True selects the Local restore item and false selects the File item; no third state
        /// exists.
        /// </summary>
        private bool m_RestoreOptionsPreferLocal = true;

        public Options.ViewModes ViewOnLoading
        {
            get
            {
                return m_ViewOnLoading;
            }
            set
            {
                m_ViewOnLoading = value;
            }
        }
        public Options.ViewModes ViewOnSessionSelect
        {
            get
            {
                return m_ViewOnSessionSelect;
            }
            set
            {
                m_ViewOnSessionSelect = value;
            }
        }
        public Options.ViewModes ViewOnDetailsSelect
        {
            get
            {
                return m_ViewOnDetailsSelect;
            }
            set
            {
                m_ViewOnDetailsSelect = value;
            }
        }
        /// <summary>
        /// This property and the other checkbox and text box properties below have no backing
        /// field. They read and write their control directly, so their values can be set before the
        /// dialog is shown and read back after it closes for either reason.
        /// </summary>
        public bool ViewExtendStreamNamesInResultView
        {
            get
            {
                return CheckBoxViewStreamNames.Checked;
            }
            set
            {
                CheckBoxViewStreamNames.Checked = value;
            }
        }
        public int SipMarkerTimeDifference
        {
            get
            {
                return m_SipMarkerTimeDifference;
            }
            set
            {
                m_SipMarkerTimeDifference = value;
            }
        }
        public Options.SipTimeDifferenceFormat SipMarkerTimeDifferenceFormat
        {
            get
            {
                return m_SipMarkerTimeDifferenceFormat;
            }
            set
            {
                m_SipMarkerTimeDifferenceFormat = value;
            }
        }
        public int RtpDelayThreshold
        {
            get
            {
                return m_RtpDelayThreshold;
            }
            set
            {
                m_RtpDelayThreshold = value;
            }
        }
        public bool LiveTraceShowOptionsDialog
        {
            get
            {
                return CheckBoxLiveTraceOptions.Checked;
            }
            set
            {
                CheckBoxLiveTraceOptions.Checked = value;
            }
        }

        public string DiffProgramCommand
        {
            get
            {
                return TextBoxDiffProgram.Text;
            }
            set
            {
                TextBoxDiffProgram.Text = value;
            }
        }

        public string DiffProgramArguments
        {
            get
            {
                return TextBoxDiffArguments.Text;
            }
            set
            {
                TextBoxDiffArguments.Text = value;
            }
        }

        public bool DiffProgramCloseOnClose
        {
            get
            {
                return CheckBoxDiffCloseOnExit.Checked;
            }
            set
            {
                CheckBoxDiffCloseOnExit.Checked = value;
            }
        }

        public bool SaveOptionsLocalFlags
        {
            get
            {
                return CheckBoxSaveOptionsFlagsLocal.Checked;
            }
            set
            {
                CheckBoxSaveOptionsFlagsLocal.Checked = value;
            }
        }

        public bool SaveOptionsLocalTabs
        {
            get
            {
                return CheckBoxSaveOptionsTabsLocal.Checked;
            }
            set
            {
                CheckBoxSaveOptionsTabsLocal.Checked = value;
            }
        }

        public bool SaveOptionsFileFlags
        {
            get
            {
                return CheckBoxSaveOptionsFlagsFile.Checked;
            }
            set
            {
                CheckBoxSaveOptionsFlagsFile.Checked = value;
            }
        }

        public bool SaveOptionsFileTabs
        {
            get
            {
                return CheckBoxSaveOptionsTabsFile.Checked;
            }
            set
            {
                CheckBoxSaveOptionsTabsFile.Checked = value;
            }
        }

        public bool RestoreOptionsPreferLocal
        {
            get
            {
                return m_RestoreOptionsPreferLocal;
            }
            set
            {
                m_RestoreOptionsPreferLocal = value;
            }
        }

        /// <summary>
        /// The getter returns the raw strings kept in each row's Tag, in list order, so the " (all
        /// Builds)" display suffix never leaks back to the caller. Rows removed by the user are
        /// simply absent from the result.
        /// </summary>
        public string[] BlockedVersionWarnings
        {
            get
            {
                List<string> sl = new List<string>();

                foreach (ListViewItem li in ListViewBlockedVersionsWarnings.Items)
                {
                    if (li.Tag != null)
                    {
                        string s = li.Tag as string;
                        if (s != null)
                        {
                            sl.Add(s);
                        }
                    }
                }

                return sl.ToArray();
            }
            // The setter appends to the existing rows and does not clear them, so setting it twice
            // lists the entries twice. A null array throws in the foreach, and a null element
            // throws in Split.
            set
            {
                foreach (string s in value)
                {
                    // A version with fewer than three non-empty dot-separated parts is shown with
                    // the all Builds suffix. For example, "4.2" splits into 2 parts and is shown
                    // as "4.2 (all Builds)", while "4.2.1" splits into 3 parts and is shown
                    // unchanged.
                    ListViewItem li = new ListViewItem(s + (s.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries).Count() < 3 ? " (all Builds)" : ""));
                    li.Tag = s;
                    ListViewBlockedVersionsWarnings.Items.Add(li);
                }
            }
        }

        /// <summary>
        /// Moves the field-backed settings into the controls. This has to happen here, after the
        /// caller has set the properties and before the user sees the dialog. Each selection loop
        /// stops at the first item whose value matches; when nothing matches, the constructor's
        /// default selection stays.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            // Manual scaling applies only when the horizontal DPI is exactly 120, with a factor of
            // 120 / 96 = 1.25. Any other DPI, such as 144, leaves the designer layout unscaled.
            float dpiOrg = 96.0F;
            float dpiNew = 120.0F;
            using (Graphics g = CreateGraphics())
            {
                if (g.DpiX == dpiNew) ScaleManual(this, g.DpiX / dpiOrg);
            }
            // The counter i tracks the index of the item being visited, because foreach over the
            // item collection gives no index of its own.
            int i = 0;
            foreach (SelectViewItem svi in ComboBoxViewOnLoading.Items)
            {
                if (svi.Value == m_ViewOnLoading)
                {
                    ComboBoxViewOnLoading.SelectedIndex = i;
                    break;
                }
                i++;
            }
            i = 0;
            foreach (SelectViewItem svi in ComboBoxViewOnSession.Items)
            {
                if (svi.Value == m_ViewOnSessionSelect)
                {
                    ComboBoxViewOnSession.SelectedIndex = i;
                    break;
                }
                i++;
            }
            i = 0;
            foreach (SelectViewItem svi in ComboBoxViewOnDetails.Items)
            {
                if (svi.Value == m_ViewOnDetailsSelect)
                {
                    ComboBoxViewOnDetails.SelectedIndex = i;
                    break;
                }
                i++;
            }
            // The checkbox is derived from the zero-means-off rule: a value of 0 leaves it
            // unchecked, and 5 checks it.
            CheckBoxSipMarker.Checked = m_SipMarkerTimeDifference != 0;
            // The spin box minimum is 1, so assigning 0 would throw. When the marker is off, 1 is
            // shown instead, and OnOK turns the unchecked state back into 0.
            NumericUpDownSipMarker.Value = m_SipMarkerTimeDifference != 0 ? m_SipMarkerTimeDifference : 1;
            i = 0;
            foreach (SelectSipTimeDifferenceMarker sstdm in ComboBoxSipMarkerFormat.Items)
            {

                if (sstdm.Value == m_SipMarkerTimeDifferenceFormat)
                {
                    ComboBoxSipMarkerFormat.SelectedIndex = i;
                    break;
                }
                i++;
            }
            // Setting Checked raises CheckedChanged only when the value actually changes. Starting
            // from unchecked, a value of 0 raises nothing, so the handler is called directly to
            // set the enabled state of the spin box and the format combo box.
            OnSipMarkerCheckedChanged(CheckBoxSipMarker, EventArgs.Empty);
            NumericUpDownRtpDelayThreshold.Value = m_RtpDelayThreshold;
            i = 0;
            // Picks the item that agrees with the boolean: Local when m_RestoreOptionsPreferLocal
            // is true, File when it is false.
            foreach (RestorePreferenceItem item in ComboBoxRestorePreference.Items)
            {
                if (item.Value == Options.RestorePreference.Local && m_RestoreOptionsPreferLocal ||
                    item.Value == Options.RestorePreference.File && !m_RestoreOptionsPreferLocal)
                {
                    ComboBoxRestorePreference.SelectedIndex = i;
                    break;
                }
                i++;
            }
            // No row is selected yet, so Remove starts disabled until the selection handler
            // enables it. Remove All is enabled only when the caller supplied at least one entry.
            ButtonRemoveBlockedVersionWarnings.Enabled = false;
            ButtonRemoveAllBlockedVersionWarnings.Enabled = ListViewBlockedVersionsWarnings.Items.Count > 0;
            ComboBoxViewOnLoading.Focus();
        }

        /// <summary>
        /// Recursively multiplies the location and size of the control and of every child by
        /// Factor, truncating through the int casts. For example, the OK button at (313, 284) with
        /// size 78 x 26 becomes (391, 355) with size 97 x 32 at a factor of 1.25. Called with the
        /// form itself, it also moves and resizes the form.
        /// </summary>
        private void ScaleManual(Control Ctrl, Double Factor)
        {
            Ctrl.Location = new Point((int)(Ctrl.Location.X * Factor), (int)(Ctrl.Location.Y * Factor));
            Ctrl.Size = new Size((int)(Ctrl.Width * Factor), (int)(Ctrl.Height * Factor));
            foreach (Control c in Ctrl.Controls)
            {
                ScaleManual(c, Factor);
            }
        }

        private void OnCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Copies the control state back into the fields before closing; only after this do the
        /// field-backed properties reflect the user's edits. A combo box with no selection (index
        /// -1) leaves its field as the caller set it.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            int i;
            i = ComboBoxViewOnLoading.SelectedIndex;
            if (i != -1)
            {
                m_ViewOnLoading = ((SelectViewItem)ComboBoxViewOnLoading.Items[i]).Value;
            }
            i = ComboBoxViewOnSession.SelectedIndex;
            if (i != -1)
            {
                m_ViewOnSessionSelect = ((SelectViewItem)ComboBoxViewOnSession.Items[i]).Value;
            }
            i = ComboBoxViewOnDetails.SelectedIndex;
            if (i != -1)
            {
                m_ViewOnDetailsSelect = ((SelectViewItem)ComboBoxViewOnDetails.Items[i]).Value;
            }
            // An unchecked marker is stored as 0, whatever the spin box shows. When checked, the
            // decimal value is truncated to int, and the minimum of 1 keeps it non-zero.
            m_SipMarkerTimeDifference = CheckBoxSipMarker.Checked ? (int)NumericUpDownSipMarker.Value : 0;
            i = ComboBoxSipMarkerFormat.SelectedIndex;
            if (i != -1)
            {
                m_SipMarkerTimeDifferenceFormat = ((SelectSipTimeDifferenceMarker)ComboBoxSipMarkerFormat.Items[i]).Value;
            }
            m_RtpDelayThreshold = (int)NumericUpDownRtpDelayThreshold.Value;
            i = ComboBoxRestorePreference.SelectedIndex;
            // The as cast and null check mean a foreign item in the list leaves the preference
            // unchanged rather than throwing.
            if ( i != -1 )
            {
                RestorePreferenceItem item = ComboBoxRestorePreference.Items[i] as RestorePreferenceItem;
                if (item != null) m_RestoreOptionsPreferLocal = item.Value == Options.RestorePreference.Local;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Shared SelectedIndexChanged handler for the combo boxes. Selections are read only in
        /// OnOK, so a change needs no immediate action here.
        /// </summary>
        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Ties the enabled state of the seconds spin box and the format combo box to the marker
        /// checkbox. The sender must be a CheckBox, because the cast throws otherwise; OnLoad
        /// passes CheckBoxSipMarker explicitly.
        /// </summary>
        private void OnSipMarkerCheckedChanged(object sender, EventArgs e)
        {
            NumericUpDownSipMarker.Enabled = ((CheckBox)sender).Checked;
            ComboBoxSipMarkerFormat.Enabled = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// Lets the user pick the diff executable. Cancelling the file dialog, or getting back an
        /// empty name, leaves the command text box as it was.
        /// </summary>
        private void OnButtonDiffBrowse(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // The Filter format is alternating description and pattern pairs separated by "|",
            // here giving two entries: executable files and all files.
            ofd.Filter =
                Properties.Resources.FileDescriptionExecutableFiles + "|" +
                Properties.Resources.FileFilterExtensionExecutableFiles + "|" +
                Properties.Resources.FileDescriptionAllFiles + "|" +
                Properties.Resources.FileFilterExtensionAllFiles;
            ofd.Title = Properties.Resources.SelectDiffProgrammTitle;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (!String.IsNullOrEmpty(ofd.FileName))
                {
                    TextBoxDiffProgram.Text = ofd.FileName;
                }
            }
        }

        /// <summary>
        /// Remove is enabled only while at least one row is selected, so clicking it always has a
        /// row to act on.
        /// </summary>
        private void OnListViewBlockedVersionsSelectedIndexChanged(object sender, EventArgs e)
        {
            ButtonRemoveBlockedVersionWarnings.Enabled = ListViewBlockedVersionsWarnings.SelectedIndices != null && ListViewBlockedVersionsWarnings.SelectedIndices.Count > 0;
        }

        /// <summary>
        /// With several rows selected, only the first selected index is removed, and the button is
        /// then disabled until a new selection event fires.
        /// </summary>
        private void OnButtonRemoveBlockedVersionWarnings(object sender, EventArgs e)
        {
            if (ListViewBlockedVersionsWarnings.SelectedIndices != null && ListViewBlockedVersionsWarnings.SelectedIndices.Count > 0)
            {
                // The underlying version string goes with the row, so BlockedVersionWarnings no
                // longer returns it.
                ListViewBlockedVersionsWarnings.Items.RemoveAt(ListViewBlockedVersionsWarnings.SelectedIndices[0]);
                ButtonRemoveBlockedVersionWarnings.Enabled = false;
            }
        }

        /// <summary>
        /// Empties the list, so the BlockedVersionWarnings getter returns an empty array, and
        /// disables the button because there is nothing left to remove.
        /// </summary>
        private void OnButtonRemoveAllBlockedVersionWarnings(object sender, EventArgs e)
        {
            ListViewBlockedVersionsWarnings.Items.Clear();
            ButtonRemoveAllBlockedVersionWarnings.Enabled = false;
        }

        /// <summary>
        /// Handles Escape and Enter before the focused control sees them, so pressing Enter inside
        /// a text box or a combo box also commits the dialog through OnOK. Returning true marks the
        /// key as handled; all other keys go to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message Msg, Keys KeyData)
        {
            if (KeyData == Keys.Escape)
            {
                OnCancel(this, EventArgs.Empty);
                return true;
            }
            if (KeyData == Keys.Enter )
            {
                OnOK(this, EventArgs.Empty);
                return true;
            }
            return base.ProcessCmdKey(ref Msg, KeyData);
        }
    }
}
