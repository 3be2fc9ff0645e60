/*
 * Collects the options for opening a trace file: a file name that is typed, picked from a
 * recent-files list or chosen by browsing, plus RTP stripping choices and optional date, result
 * and number filters. The constructor fills every combo box and the result check list, then
 * selects each combo's first entry, which lets the index-changed handlers hide the controls of
 * inactive filters. The caller sets RecentFiles before showing the dialog. After an OK result it
 * reads the getters, which decode the current control state each time they are read. OK stays
 * disabled until a file name is present.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;

namespace ralroRel
{
    // Dialog/Form object for filtering a file
    public partial class LoadFileFilterDialog : Form
    {
        /// <summary>
        /// Supplied by the caller through RecentFiles and read only in OnLoad, so entries set after
        /// the form has loaded never reach the file combo box.
        /// </summary>
        private List<string> m_RecentFiles; // List of recently opened files
        /// <summary>
        /// Remembers the payload check box state at the moment "remove all RTP information" was
        /// checked, so it can be restored when that box is cleared; starts as false.
        /// </summary>
        private Boolean m_FilterPayLoadSelected;

        public LoadFileFilterDialog()
        {
            InitializeComponent();

            // Overrides the indent of 5 set in InitializeComponent; each of the three group views
            // gets a single group whose header text comes from the resources.
            GroupListViewFilename.FrameIndent = 1;
            GroupListViewFilename.GroupItems.Add(new CustomControls.GroupListView.Group(Properties.Resources.GroupOpenFilename));

            GroupListViewCommonFilter.FrameIndent = 1;
            GroupListViewCommonFilter.GroupItems.Add(new CustomControls.GroupListView.Group(Properties.Resources.GroupCommonFilter));

            GroupListViewFilter.FrameIndent = 1;
            GroupListViewFilter.GroupItems.Add(new CustomControls.GroupListView.Group(Properties.Resources.GroupSpecificFilter));

            // The order here fixes the indices, so index 0 is the no-filter entry; setting
            // SelectedIndex to 0 raises OnFilterDateIndexChanged, which hides the From/To labels
            // and pickers until a date filter is chosen.
            ComboBoxFilterDate.Items.Add(new ComboBoxItem(Properties.Resources.ComboBoxItemNoDateFilter, ComboBoxItem.Type.NoFilter));
            ComboBoxFilterDate.Items.Add(new ComboBoxItem(Properties.Resources.ComboBoxItemDateFilter, ComboBoxItem.Type.FilterByDate));
            ComboBoxFilterDate.SelectedIndex = 0;

            GroupFilterDataTimePickerFrom.Format = DateTimePickerFormat.Custom;
            // Both pickers show the culture's short date followed by its short time, so the user
            // picks a time of day as well as a date.
            GroupFilterDataTimePickerFrom.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
            GroupFilterDataTimePickerTo.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;

            // Selecting index 0 raises OnFilterResultIndexChanged, which hides the result check
            // list; it is shown only for the ResultSpecific entry.
            ComboBoxResults.Items.Add(new ComboBoxItem(Properties.Resources.ComboBoxItemNoResultFilter, ComboBoxItem.Type.NoFilter));
            ComboBoxResults.Items.Add(new ComboBoxItem(Properties.Resources.ComboBoxItemResultSuccess, ComboBoxItem.Type.ResultSuccess));
            ComboBoxResults.Items.Add(new ComboBoxItem(Properties.Resources.ComboBoxItemResultFailed, ComboBoxItem.Type.ResultFailed));
            ComboBoxResults.Items.Add(new ComboBoxItem(Properties.Resources.ComboBoxItemResultSpecific, ComboBoxItem.Type.ResultSpecific));
            ComboBoxResults.SelectedIndex = 0;

            // Each row wraps a resource text and a Result value; IsResultFilterSet reads only the
            // value, so the display text can change freely.
            GroupFilterSelectResults.Items.Add(new ResultItem(Properties.Resources.FilterResultBusy, ResultItem.Result.Busy));
            GroupFilterSelectResults.Items.Add(new ResultItem(Properties.Resources.FilterResultCancelled, ResultItem.Result.Cancelled));
            GroupFilterSelectResults.Items.Add(new ResultItem(Properties.Resources.FilterResultInvalidDial, ResultItem.Result.InvalidDial));
            GroupFilterSelectResults.Items.Add(new ResultItem(Properties.Resources.FilterResultMediaError, ResultItem.Result.MediaError));
            GroupFilterSelectResults.Items.Add(new ResultItem(Properties.Resources.FilterResultNoAnswer, ResultItem.Result.NoAnswer));
            GroupFilterSelectResults.Items.Add(new ResultItem(Properties.Resources.FilterResultNoDevice, ResultItem.Result.NoDevice));
            GroupFilterSelectResults.Items.Add(new ResultItem(Properties.Resources.FilterResultNoLicense, ResultItem.Result.NoLicense));
            GroupFilterSelectResults.Items.Add(new ResultItem(Properties.Resources.FilterResultNoPermission, ResultItem.Result.NoPermission));
            GroupFilterSelectResults.Items.Add(new ResultItem(Properties.Resources.FilterResultNoResource, ResultItem.Result.NoResource));
            GroupFilterSelectResults.Items.Add(new ResultItem(Properties.Resources.FilterResultNoRoute, ResultItem.Result.NoRoute));
            GroupFilterSelectResults.Items.Add(new ResultItem(Properties.Resources.FilterResultRejected, ResultItem.Result.Reject));
            GroupFilterSelectResults.Items.Add(new ResultItem(Properties.Resources.FilterResultUnspecified, ResultItem.Result.Unspecified));

            // Selecting the no-filter entry hides the number text box through
            // OnFilterNumberIndexChanged.
            ComboBoxNumber.Items.Add(new ComboBoxItem(Properties.Resources.ComboBoxItemNoNumberFilter, ComboBoxItem.Type.NoFilter));
            ComboBoxNumber.Items.Add(new ComboBoxItem(Properties.Resources.ComboBoxItemNumberAny, ComboBoxItem.Type.NumberContainedAny));
            ComboBoxNumber.Items.Add(new ComboBoxItem(Properties.Resources.ComboBoxItemNumberIncomingLocal, ComboBoxItem.Type.NumberContainedIncomingLocal));
            ComboBoxNumber.SelectedIndex = 0;
        }

        // 'Loaded' event of Dialog/Form window
        private void OnLoad(object sender, System.EventArgs e)
        {
            // A null list is allowed and simply leaves the combo box without recent entries.
            if (m_RecentFiles != null)
            {
                foreach (string FileName in m_RecentFiles)
                {
                    ComboBoxOpenNames.Items.Add(new ComboBoxItem(FileName, ComboBoxItem.Type.RecentFile));
                }
            }

            // Disabled because no file name has been entered yet; OnBrowse, OnFileNameUpdate and
            // OnFileNameIndexChanged enable it again.
            OK.Enabled = false;
        }

        // 'Browse' button to choose a file
        private void OnBrowse(object sender, System.EventArgs e)
        {
            OpenFileDialog FileDialog = new OpenFileDialog();
            // Builds two filter entries, each as description '|' pattern: the trace description
            // matching either of the two trace extensions joined by ';', and an all-files entry.
            FileDialog.Filter = Properties.Resources.FileDescriptionXZTrace + "|" + Properties.Resources.FileFilterExtensionXZTrace + ";" + Properties.Resources.FileFilterExtensionXZT + "|" + Properties.Resources.FileDescriptionAllFiles + "|" + Properties.Resources.FileFilterExtensionAllFiles;
            FileDialog.Title = Properties.Resources.FileOpenDialogTitle;
            if (FileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // A cancelled or empty choice leaves the combo text and the OK state as they were.
                if (!FileDialog.FileName.Equals(""))
                {
                    // The chosen path becomes the combo box text, which is what FileName returns.
                    ComboBoxOpenNames.Text = FileDialog.FileName;
                    OK.Enabled = true;
                }
            }
        }

        // Change in file name
        private void OnFileNameUpdate(object sender, EventArgs e)
        {
            // Enable OK-Button if file name is specified
            OK.Enabled = !ComboBoxOpenNames.Text.Equals("");
        }

        // Item index changed in 'Select a filed' combo box
        private void OnFileNameIndexChanged(object sender, EventArgs e)
        {
            // Selecting a recent entry enables OK; a change to -1 leaves OK as it is, so only
            // OnFileNameUpdate disables it again.
            if (ComboBoxOpenNames.SelectedIndex != -1)
            {
                OK.Enabled = true;
            }
        }

        // OnCheckedChanged - remove all rtp information selected/unselected
        private void OnFilterRtpInformationCheckedChanged(object sender, EventArgs e)
        {
            // While "remove all" is checked, payload removal is implied: the payload box is forced
            // on and locked, so FilterRtpPayload reads true. Its previous state is saved first so
            // that unchecking restores it; e.g. payload unchecked, then all checked, then all
            // unchecked leaves payload unchecked again.
            if (GroupCommonFilterRTPInfo.Checked == true)
            {
                m_FilterPayLoadSelected = GroupCommonFilterRTPPayload.Checked;
                GroupCommonFilterRTPPayload.Checked = true;
                GroupCommonFilterRTPPayload.Enabled = false;
            }
            else
            {
                GroupCommonFilterRTPPayload.Checked = m_FilterPayLoadSelected;
                GroupCommonFilterRTPPayload.Enabled = true;
            }
        }

        // Item index changed in 'Filter by date' combo box
        private void OnFilterDateIndexChanged(object sender, EventArgs e)
        {
            if (ComboBoxFilterDate.SelectedIndex != -1)
            {
                bool EnableFilter = false;
                // Any entry other than NoFilter counts as a date filter and shows the From/To
                // controls; NoFilter hides them again.
                if (((ComboBoxItem)ComboBoxFilterDate.Items[ComboBoxFilterDate.SelectedIndex]).Value != ComboBoxItem.Type.NoFilter)
                {
                    EnableFilter = true;
                }
                GroupFilterLabelDateFrom.Visible = EnableFilter;
                GroupFilterDataTimePickerFrom.Visible = EnableFilter;
                GroupFilterLabelDateTo.Visible = EnableFilter;
                GroupFilterDataTimePickerTo.Visible = EnableFilter;
            }
        }

        // Item index changed in 'Filter by result' combo box
        private void OnFilterResultIndexChanged(object sender, EventArgs e)
        {
            if (ComboBoxResults.SelectedIndex != -1)
            {
                bool EnableFilter = false;
                // Only ResultSpecific shows the check list; the other entries hide it, but its
                // checks are kept and ignored by IsResultFilterSet.
                if (((ComboBoxItem)ComboBoxResults.Items[ComboBoxResults.SelectedIndex]).Value == ComboBoxItem.Type.ResultSpecific)
                {
                    EnableFilter = true;
                }
                GroupFilterSelectResults.Visible = EnableFilter;
            }
        }

        // Item index changed in 'Filter by number' combo box
        private void OnFilterNumberIndexChanged(object sender, EventArgs e)
        {
            if (ComboBoxNumber.SelectedIndex != -1)
            {
                bool EnableFilter = false;
                // Both number modes share the one text box, so it is shown for either and hidden
                // only for NoFilter.
                if (((ComboBoxItem)ComboBoxNumber.Items[ComboBoxNumber.SelectedIndex]).Value != ComboBoxItem.Type.NoFilter)
                {
                    EnableFilter = true;
                }
                GroupFilterTextNumber.Visible = EnableFilter;
            }
        }

        // Handle 'Cancel' button
        private void OnCancel(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets the caller of ShowDialog tell the two buttons
            // apart.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        // Handle 'OK' button
        private void OnOK(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Runs before the focused control handles the key, so Escape closes the dialog from any
        /// field; returning true marks the key as handled. Unlike OnCancel, DialogResult is not set
        /// explicitly here.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape) // Handle ESC-Key
            {
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        // Setter and Getter for properties

        public List<string> RecentFiles { get { return m_RecentFiles; } set { m_RecentFiles = value; } }
        /// <summary>
        /// Returns whatever the combo box currently shows, typed or picked; the path is not checked
        /// here.
        /// </summary>
        public string FileName { get { return ComboBoxOpenNames.Text; } }

        /// <summary>
        /// Also true whenever FilterRtpComplete is true, because checking that box forces this one
        /// on.
        /// </summary>
        public Boolean FilterRtpPayload { get { return GroupCommonFilterRTPPayload.Checked; } }
        public Boolean FilterRtpComplete { get { return GroupCommonFilterRTPInfo.Checked; } }

        /// <summary>
        /// True for any selected entry other than NoFilter; only then are FilterFrom and
        /// FilterUntil meant to be used.
        /// </summary>
        public Boolean FilterDateTime
        {
            get
            {
                if (ComboBoxFilterDate.SelectedIndex != -1)
                {
                    if (((ComboBoxItem)ComboBoxFilterDate.Items[ComboBoxFilterDate.SelectedIndex]).Value != ComboBoxItem.Type.NoFilter)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// The picker values are returned even when FilterDateTime is false, and nothing here
        /// requires From to be earlier than Until.
        /// </summary>
        public DateTime FilterFrom { get { return GroupFilterDataTimePickerFrom.Value; } }
        public DateTime FilterUntil { get { return GroupFilterDataTimePickerTo.Value; } }

        /// <summary>
        /// True for success, failed or specific; callers tell these apart through FilterSuccess,
        /// FilterFailed and the per-result getters.
        /// </summary>
        public Boolean FilterResult
        {
            get
            {
                if (ComboBoxResults.SelectedIndex != -1)
                {
                    if (((ComboBoxItem)ComboBoxResults.Items[ComboBoxResults.SelectedIndex]).Value != ComboBoxItem.Type.NoFilter)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// FilterSuccess and FilterFailed each match one entry exactly, so at most one of them is
        /// true at a time.
        /// </summary>
        public Boolean FilterSuccess
        {
            get
            {
                if (ComboBoxResults.SelectedIndex != -1)
                {
                    if (((ComboBoxItem)ComboBoxResults.Items[ComboBoxResults.SelectedIndex]).Value == ComboBoxItem.Type.ResultSuccess)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        public Boolean FilterFailed
        {
            get
            {
                if (ComboBoxResults.SelectedIndex != -1)
                {
                    if (((ComboBoxItem)ComboBoxResults.Items[ComboBoxResults.SelectedIndex]).Value == ComboBoxItem.Type.ResultFailed)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Each getter is true only when the results combo is on ResultSpecific and the matching
        /// row is checked; e.g. with Busy and NoRoute checked, FilterBusy and FilterNoRoute are
        /// true and FilterCancelled is false.
        /// </summary>
        public Boolean FilterBusy { get { return IsResultFilterSet(ResultItem.Result.Busy); } }
        public Boolean FilterCancelled { get { return IsResultFilterSet(ResultItem.Result.Cancelled); } }
        public Boolean FilterInvalidDial { get { return IsResultFilterSet(ResultItem.Result.InvalidDial); } }
        public Boolean FilterMediaError { get { return IsResultFilterSet(ResultItem.Result.MediaError); } }
        public Boolean FilterNoAnswer { get { return IsResultFilterSet(ResultItem.Result.NoAnswer); } }
        public Boolean FilterNoDevice { get { return IsResultFilterSet(ResultItem.Result.NoDevice); } }
        public Boolean FilterNoLicense { get { return IsResultFilterSet(ResultItem.Result.NoLicense); } }
        public Boolean FilterNoPermission { get { return IsResultFilterSet(ResultItem.Result.NoPermission); } }
        public Boolean FilterNoResource { get { return IsResultFilterSet(ResultItem.Result.NoResource); } }
        public Boolean FilterNoRoute { get { return IsResultFilterSet(ResultItem.Result.NoRoute); } }
        public Boolean FilterReject { get { return IsResultFilterSet(ResultItem.Result.Reject); } }
        public Boolean FilterTransferred { get { return IsResultFilterSet(ResultItem.Result.Transferred); } }
        public Boolean FilterUnspecified { get { return IsResultFilterSet(ResultItem.Result.Unspecified); } }
        /// <summary>
        /// Returns the text box contents only in the any-number mode and an empty string otherwise;
        /// the text itself may be empty too, so an empty result does not tell the two cases apart.
        /// </summary>
        public String FilterNumberAny {
            get
            {
                if (ComboBoxNumber.SelectedIndex != -1)
                {
                    if (((ComboBoxItem)ComboBoxNumber.Items[ComboBoxNumber.SelectedIndex]).Value == ComboBoxItem.Type.NumberContainedAny)
                    {
                        return GroupFilterTextNumber.Text;
                    }
                }
                return "";
            }
        }
        /// <summary>
        /// Counterpart of FilterNumberAny for the incoming-local mode; since the combo holds one
        /// mode at a time, at most one of the two returns the text box contents.
        /// </summary>
        public String FilterNumberIncomingLocal
        {
            get
            {
                if (ComboBoxNumber.SelectedIndex != -1)
                {
                    if (((ComboBoxItem)ComboBoxNumber.Items[ComboBoxNumber.SelectedIndex]).Value == ComboBoxItem.Type.NumberContainedIncomingLocal)
                    {
                        return GroupFilterTextNumber.Text;
                    }
                }
                return "";
            }
        }

        // Helper function to determine on state of result item
        // If state is specific
        private Boolean IsResultFilterSet(ResultItem.Result ResultFilter)
        {
            // A -1 index or any mode other than ResultSpecific returns false without looking at
            // the check list.
            if (ComboBoxResults.SelectedIndex != -1)
            {
                if (((ComboBoxItem)ComboBoxResults.Items[ComboBoxResults.SelectedIndex]).Value == ComboBoxItem.Type.ResultSpecific)
                {
                    // Walks only the checked rows and matches on each item's Value rather than its
                    // position, returning on the first match.
                    foreach (int CheckIndex in GroupFilterSelectResults.CheckedIndices)
                    {
                        ResultItem CheckItem = (ResultItem)GroupFilterSelectResults.Items[CheckIndex];
                        if (CheckItem != null)
                        {
                            if (CheckItem.Value == ResultFilter)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        // Object for combo box item
        private class ComboBoxItem
        {
            /// <summary>
            /// NoFilter is shared by the date, result and number combo boxes, so each handler reads
            /// its own combo to know which filter the value belongs to.
            /// </summary>
            public enum Type
            {
                // The following items are used for the file items
                NewFile,
                RecentFile,

                // The following items are used for the Filter By Date items
                NoFilter,
                FilterByDate,

                // The following items are used for the Filter By Result items
                ResultSuccess,
                ResultFailed,
                ResultSpecific,

                // the following items are used for the Filter By Number items
                NumberContainedAny,
                NumberContainedIncomingLocal          
            };

            private string m_Text;
            private Type m_Value;

            public ComboBoxItem(string Text, Type Value)
            {
                m_Text = Text;
                m_Value = Value;
            }

            /// <summary>
            /// The combo box displays items through ToString, so this text is what the user sees
            /// while Value carries the meaning.
            /// </summary>
            public override string ToString()
            {
                return m_Text;
            }

            public Type Value { get { return m_Value; } }
        }

        // Object for result item
        private class ResultItem
        {
            public enum Result { Busy, Cancelled, InvalidDial, MediaError, NoAnswer, NoDevice, NoLicense, NoPermission, NoResource, NoRoute, Reject, Transferred, Unspecified };

            private string m_Text;
            private Result m_Value;

            public ResultItem(String Text, Result Value)
            {
                m_Text = Text;
                m_Value = Value;
            }

            /// <summary>
            /// The check list also displays items through ToString; the Result value stays hidden
            /// and is what IsResultFilterSet compares.
            /// </summary>
            public override string ToString()
            {
                return m_Text;
            }

            public Result Value { get { return m_Value; } }
        }
    }
}
