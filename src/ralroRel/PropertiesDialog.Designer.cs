namespace ralroRel
{
    partial class PropertiesDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertiesDialog));
            this.OK = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.PropertiesTabControl = new CustomControls.FlatTabControl();
            this.TabPageSelectView = new System.Windows.Forms.TabPage();
            this.GroupViewOnDetails = new CustomControls.GroupListView();
            this.ComboBoxViewOnDetails = new System.Windows.Forms.ComboBox();
            this.GroupViewStreamNames = new CustomControls.GroupListView();
            this.CheckBoxViewStreamNames = new System.Windows.Forms.CheckBox();
            this.GroupViewOnLoading = new CustomControls.GroupListView();
            this.ComboBoxViewOnLoading = new System.Windows.Forms.ComboBox();
            this.GroupViewOnSession = new CustomControls.GroupListView();
            this.ComboBoxViewOnSession = new System.Windows.Forms.ComboBox();
            this.TabPageSip = new System.Windows.Forms.TabPage();
            this.GroupListViewSipMarker = new CustomControls.GroupListView();
            this.LabelSipMarker = new System.Windows.Forms.Label();
            this.NumericUpDownSipMarker = new System.Windows.Forms.NumericUpDown();
            this.CheckBoxSipMarker = new System.Windows.Forms.CheckBox();
            this.ComboBoxSipMarkerFormat = new System.Windows.Forms.ComboBox();
            this.TabPageRtp = new System.Windows.Forms.TabPage();
            this.GroupListViewRtpDelayThreshold = new CustomControls.GroupListView();
            this.LabelMilliseconds = new System.Windows.Forms.Label();
            this.NumericUpDownRtpDelayThreshold = new System.Windows.Forms.NumericUpDown();
            this.LabelRtpDelayThreshold = new System.Windows.Forms.Label();
            this.TabPageLiveTrace = new System.Windows.Forms.TabPage();
            this.GroupListViewLiveTraceOptions = new CustomControls.GroupListView();
            this.CheckBoxLiveTraceOptions = new System.Windows.Forms.CheckBox();
            this.TabPageDiff = new System.Windows.Forms.TabPage();
            this.GroupListViewDiffOptions = new CustomControls.GroupListView();
            this.LabelDiffDescriptionBasic = new System.Windows.Forms.Label();
            this.LabelDiffDescriptionProgram = new System.Windows.Forms.Label();
            this.LabelDiffDescriptionArguments = new System.Windows.Forms.Label();
            this.TextBoxDiffProgram = new System.Windows.Forms.TextBox();
            this.TextBoxDiffArguments = new System.Windows.Forms.TextBox();
            this.ButtonDiffBrowse = new System.Windows.Forms.Button();
            this.CheckBoxDiffCloseOnExit = new System.Windows.Forms.CheckBox();
            this.TabPageSaveOptions = new System.Windows.Forms.TabPage();
            this.GroupListViewSaveOptionsLocal = new CustomControls.GroupListView();
            this.GroupListViewSaveOptionsFile = new CustomControls.GroupListView();
            this.GroupListViewRestorePreference = new CustomControls.GroupListView();
            this.CheckBoxSaveOptionsFlagsLocal = new System.Windows.Forms.CheckBox();
            this.CheckBoxSaveOptionsFlagsFile = new System.Windows.Forms.CheckBox();
            this.CheckBoxSaveOptionsTabsLocal = new System.Windows.Forms.CheckBox();
            this.CheckBoxSaveOptionsTabsFile = new System.Windows.Forms.CheckBox();
            this.ComboBoxRestorePreference = new System.Windows.Forms.ComboBox();
            this.TabPageWarnings = new System.Windows.Forms.TabPage();
            this.GroupListViewVersionWarnings = new CustomControls.GroupListView();
            this.ListViewBlockedVersionsWarnings = new System.Windows.Forms.ListView();
            this.ColumnHeaderBlockedVersionWarnings = new System.Windows.Forms.ColumnHeader();
            this.ButtonRemoveBlockedVersionWarnings = new System.Windows.Forms.Button();
            this.ButtonRemoveAllBlockedVersionWarnings = new System.Windows.Forms.Button();
            this.PropertiesTabControl.SuspendLayout();
            this.TabPageSelectView.SuspendLayout();
            this.GroupViewOnDetails.SuspendLayout();
            this.GroupViewStreamNames.SuspendLayout();
            this.GroupViewOnLoading.SuspendLayout();
            this.GroupViewOnSession.SuspendLayout();
            this.TabPageSip.SuspendLayout();
            this.GroupListViewSipMarker.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownSipMarker)).BeginInit();
            this.TabPageRtp.SuspendLayout();
            this.GroupListViewRtpDelayThreshold.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownRtpDelayThreshold)).BeginInit();
            this.TabPageLiveTrace.SuspendLayout();
            this.GroupListViewLiveTraceOptions.SuspendLayout();
            this.TabPageDiff.SuspendLayout();
            this.GroupListViewDiffOptions.SuspendLayout();
            this.TabPageSaveOptions.SuspendLayout();
            this.GroupListViewSaveOptionsLocal.SuspendLayout();
            this.GroupListViewSaveOptionsFile.SuspendLayout();
            this.GroupListViewRestorePreference.SuspendLayout();
            this.TabPageWarnings.SuspendLayout();
            this.GroupListViewVersionWarnings.SuspendLayout();
            this.SuspendLayout();
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(313, 284);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(78, 26);
            this.OK.TabIndex = 4;
            this.OK.Text = "&OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OnOK);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(413, 284);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(78, 26);
            this.Cancel.TabIndex = 3;
            this.Cancel.Text = "&Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // PropertiesTabControl
            // 
            this.PropertiesTabControl.Controls.Add(this.TabPageSelectView);
            this.PropertiesTabControl.Controls.Add(this.TabPageSip);
            this.PropertiesTabControl.Controls.Add(this.TabPageRtp);
            this.PropertiesTabControl.Controls.Add(this.TabPageLiveTrace);
            this.PropertiesTabControl.Controls.Add(this.TabPageDiff);
            this.PropertiesTabControl.Controls.Add(this.TabPageSaveOptions);
            this.PropertiesTabControl.Controls.Add(this.TabPageWarnings);
            this.PropertiesTabControl.FullBorder = true;
            this.PropertiesTabControl.Location = new System.Drawing.Point(0, 0);
            this.PropertiesTabControl.Name = "PropertiesTabControl";
            this.PropertiesTabControl.SelectedIndex = 0;
            this.PropertiesTabControl.Size = new System.Drawing.Size(493, 277);
            this.PropertiesTabControl.TabIndex = 3;
            // 
            // TabPageSelectView
            // 
            this.TabPageSelectView.BackColor = System.Drawing.Color.White;
            this.TabPageSelectView.Controls.Add(this.GroupViewStreamNames);
            this.TabPageSelectView.Controls.Add(this.GroupViewOnDetails);
            this.TabPageSelectView.Controls.Add(this.GroupViewOnLoading);
            this.TabPageSelectView.Controls.Add(this.GroupViewOnSession);
            this.TabPageSelectView.Location = new System.Drawing.Point(4, 25);
            this.TabPageSelectView.Name = "TabPageSelectView";
            this.TabPageSelectView.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageSelectView.Size = new System.Drawing.Size(485, 248);
            this.TabPageSelectView.TabIndex = 0;
            this.TabPageSelectView.Text = "SELECT VIEW";
            // 
            // GroupViewStreamNames
            // 
            this.GroupViewStreamNames.BackColor = System.Drawing.SystemColors.Window;
            this.GroupViewStreamNames.Controls.Add(this.CheckBoxViewStreamNames);
            this.GroupViewStreamNames.FrameIndent = 5;
            this.GroupViewStreamNames.Location = new System.Drawing.Point(4, 171);
            this.GroupViewStreamNames.Name = "GroupViewStreamNames";
            this.GroupViewStreamNames.RowHeight = 18;
            this.GroupViewStreamNames.ShowBorder = false;
            this.GroupViewStreamNames.Size = new System.Drawing.Size(476, 50);
            this.GroupViewStreamNames.TabIndex = 8;
            // 
            // CheckBoxViewStreamNames
            // 
            this.CheckBoxViewStreamNames.AutoSize = true;
            this.CheckBoxViewStreamNames.Location = new System.Drawing.Point(11, 31);
            this.CheckBoxViewStreamNames.Name = "CheckBoxViewStreamNames";
            this.CheckBoxViewStreamNames.Size = new System.Drawing.Size(341, 17);
            this.CheckBoxViewStreamNames.TabIndex = 0;
            this.CheckBoxViewStreamNames.Text = "Show display names and category for stream names in streams result view.";
            this.CheckBoxViewStreamNames.UseVisualStyleBackColor = true;
            // 
            // GroupViewOnDetails
            // 
            this.GroupViewOnDetails.BackColor = System.Drawing.SystemColors.Window;
            this.GroupViewOnDetails.Controls.Add(this.ComboBoxViewOnDetails);
            this.GroupViewOnDetails.FrameIndent = 5;
            this.GroupViewOnDetails.Location = new System.Drawing.Point(4, 118);
            this.GroupViewOnDetails.Name = "GroupViewOnDetails";
            this.GroupViewOnDetails.RowHeight = 18;
            this.GroupViewOnDetails.ShowBorder = false;
            this.GroupViewOnDetails.Size = new System.Drawing.Size(476, 66);
            this.GroupViewOnDetails.TabIndex = 8;
            // 
            // ComboBoxViewOnDetails
            // 
            this.ComboBoxViewOnDetails.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxViewOnDetails.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxViewOnDetails.FormattingEnabled = true;
            this.ComboBoxViewOnDetails.Location = new System.Drawing.Point(12, 28);
            this.ComboBoxViewOnDetails.Name = "ComboBoxViewOnDetails";
            this.ComboBoxViewOnDetails.Size = new System.Drawing.Size(452, 21);
            this.ComboBoxViewOnDetails.TabIndex = 3;
            this.ComboBoxViewOnDetails.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // GroupViewOnLoading
            // 
            this.GroupViewOnLoading.BackColor = System.Drawing.SystemColors.Window;
            this.GroupViewOnLoading.Controls.Add(this.ComboBoxViewOnLoading);
            this.GroupViewOnLoading.FrameIndent = 5;
            this.GroupViewOnLoading.Location = new System.Drawing.Point(4, 12);
            this.GroupViewOnLoading.Name = "GroupViewOnLoading";
            this.GroupViewOnLoading.RowHeight = 18;
            this.GroupViewOnLoading.ShowBorder = false;
            this.GroupViewOnLoading.Size = new System.Drawing.Size(476, 46);
            this.GroupViewOnLoading.TabIndex = 6;
            // 
            // ComboBoxViewOnLoading
            // 
            this.ComboBoxViewOnLoading.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxViewOnLoading.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxViewOnLoading.FormattingEnabled = true;
            this.ComboBoxViewOnLoading.Location = new System.Drawing.Point(12, 27);
            this.ComboBoxViewOnLoading.Name = "ComboBoxViewOnLoading";
            this.ComboBoxViewOnLoading.Size = new System.Drawing.Size(452, 21);
            this.ComboBoxViewOnLoading.TabIndex = 0;
            this.ComboBoxViewOnLoading.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // GroupViewOnSession
            // 
            this.GroupViewOnSession.BackColor = System.Drawing.SystemColors.Window;
            this.GroupViewOnSession.Controls.Add(this.ComboBoxViewOnSession);
            this.GroupViewOnSession.FrameIndent = 5;
            this.GroupViewOnSession.Location = new System.Drawing.Point(4, 65);
            this.GroupViewOnSession.Name = "GroupViewOnSession";
            this.GroupViewOnSession.RowHeight = 18;
            this.GroupViewOnSession.ShowBorder = false;
            this.GroupViewOnSession.Size = new System.Drawing.Size(476, 46);
            this.GroupViewOnSession.TabIndex = 7;
            // 
            // ComboBoxViewOnSession
            // 
            this.ComboBoxViewOnSession.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxViewOnSession.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxViewOnSession.FormattingEnabled = true;
            this.ComboBoxViewOnSession.Location = new System.Drawing.Point(12, 28);
            this.ComboBoxViewOnSession.Name = "ComboBoxViewOnSession";
            this.ComboBoxViewOnSession.Size = new System.Drawing.Size(452, 21);
            this.ComboBoxViewOnSession.TabIndex = 1;
            this.ComboBoxViewOnSession.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // TabPageSip
            // 
            this.TabPageSip.Controls.Add(this.GroupListViewSipMarker);
            this.TabPageSip.Location = new System.Drawing.Point(4, 25);
            this.TabPageSip.Name = "TabPageSip";
            this.TabPageSip.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageSip.Size = new System.Drawing.Size(485, 248);
            this.TabPageSip.TabIndex = 1;
            this.TabPageSip.Text = "SIP";
            this.TabPageSip.UseVisualStyleBackColor = true;
            // 
            // GroupListViewSipMarker
            // 
            this.GroupListViewSipMarker.BackColor = System.Drawing.SystemColors.Window;
            this.GroupListViewSipMarker.Controls.Add(this.ComboBoxSipMarkerFormat);
            this.GroupListViewSipMarker.Controls.Add(this.LabelSipMarker);
            this.GroupListViewSipMarker.Controls.Add(this.NumericUpDownSipMarker);
            this.GroupListViewSipMarker.Controls.Add(this.CheckBoxSipMarker);
            this.GroupListViewSipMarker.FrameIndent = 5;
            this.GroupListViewSipMarker.Location = new System.Drawing.Point(4, 13);
            this.GroupListViewSipMarker.Name = "GroupListViewSipMarker";
            this.GroupListViewSipMarker.RowHeight = 18;
            this.GroupListViewSipMarker.ShowBorder = false;
            this.GroupListViewSipMarker.Size = new System.Drawing.Size(476, 122);
            this.GroupListViewSipMarker.TabIndex = 0;
            // 
            // LabelSipMarker
            // 
            this.LabelSipMarker.AutoSize = true;
            this.LabelSipMarker.Location = new System.Drawing.Point(93, 64);
            this.LabelSipMarker.Name = "LabelSipMarker";
            this.LabelSipMarker.Size = new System.Drawing.Size(50, 13);
            this.LabelSipMarker.TabIndex = 5;
            this.LabelSipMarker.Text = "Seconds";
            // 
            // NumericUpDownSipMarker
            // 
            this.NumericUpDownSipMarker.Location = new System.Drawing.Point(32, 59);
            this.NumericUpDownSipMarker.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.NumericUpDownSipMarker.Name = "NumericUpDownSipMarker";
            this.NumericUpDownSipMarker.Size = new System.Drawing.Size(44, 22);
            this.NumericUpDownSipMarker.TabIndex = 1;
            this.NumericUpDownSipMarker.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // CheckBoxSipMarker
            // 
            this.CheckBoxSipMarker.AutoSize = true;
            this.CheckBoxSipMarker.Location = new System.Drawing.Point(11, 31);
            this.CheckBoxSipMarker.Name = "CheckBoxSipMarker";
            this.CheckBoxSipMarker.Size = new System.Drawing.Size(341, 17);
            this.CheckBoxSipMarker.TabIndex = 0;
            this.CheckBoxSipMarker.Text = "Place marker between SIP messages if time difference exceeds";
            this.CheckBoxSipMarker.UseVisualStyleBackColor = true;
            this.CheckBoxSipMarker.CheckedChanged += new System.EventHandler(this.OnSipMarkerCheckedChanged);
            // 
            // ComboBoxSipMarkerFormat
            // 
            this.ComboBoxSipMarkerFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxSipMarkerFormat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxSipMarkerFormat.FormattingEnabled = true;
            this.ComboBoxSipMarkerFormat.Location = new System.Drawing.Point(32, 85);
            this.ComboBoxSipMarkerFormat.Name = "ComboBoxSipMarkerFormat";
            this.ComboBoxSipMarkerFormat.Size = new System.Drawing.Size(432, 21);
            this.ComboBoxSipMarkerFormat.TabIndex = 1;
            this.ComboBoxSipMarkerFormat.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // TabPageRtp
            // 
            this.TabPageRtp.Controls.Add(this.GroupListViewRtpDelayThreshold);
            this.TabPageRtp.Location = new System.Drawing.Point(4, 25);
            this.TabPageRtp.Name = "TabPageRtp";
            this.TabPageRtp.Size = new System.Drawing.Size(485, 248);
            this.TabPageRtp.TabIndex = 2;
            this.TabPageRtp.Text = "RTP";
            this.TabPageRtp.UseVisualStyleBackColor = true;
            // 
            // GroupListViewRtpDelayThreshold
            // 
            this.GroupListViewRtpDelayThreshold.BackColor = System.Drawing.SystemColors.Window;
            this.GroupListViewRtpDelayThreshold.Controls.Add(this.LabelMilliseconds);
            this.GroupListViewRtpDelayThreshold.Controls.Add(this.NumericUpDownRtpDelayThreshold);
            this.GroupListViewRtpDelayThreshold.Controls.Add(this.LabelRtpDelayThreshold);
            this.GroupListViewRtpDelayThreshold.FrameIndent = 5;
            this.GroupListViewRtpDelayThreshold.Location = new System.Drawing.Point(4, 13);
            this.GroupListViewRtpDelayThreshold.Name = "GroupListViewRtpDelayThreshold";
            this.GroupListViewRtpDelayThreshold.RowHeight = 18;
            this.GroupListViewRtpDelayThreshold.ShowBorder = false;
            this.GroupListViewRtpDelayThreshold.Size = new System.Drawing.Size(476, 92);
            this.GroupListViewRtpDelayThreshold.TabIndex = 0;
            // 
            // LabelMilliseconds
            // 
            this.LabelMilliseconds.AutoSize = true;
            this.LabelMilliseconds.Location = new System.Drawing.Point(93, 64);
            this.LabelMilliseconds.Name = "LabelMilliseconds";
            this.LabelMilliseconds.Size = new System.Drawing.Size(71, 13);
            this.LabelMilliseconds.TabIndex = 3;
            this.LabelMilliseconds.Text = "Milliseconds";
            // 
            // NumericUpDownRtpDelayThreshold
            // 
            this.NumericUpDownRtpDelayThreshold.Location = new System.Drawing.Point(32, 59);
            this.NumericUpDownRtpDelayThreshold.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.NumericUpDownRtpDelayThreshold.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.NumericUpDownRtpDelayThreshold.Name = "NumericUpDownRtpDelayThreshold";
            this.NumericUpDownRtpDelayThreshold.Size = new System.Drawing.Size(44, 22);
            this.NumericUpDownRtpDelayThreshold.TabIndex = 2;
            this.NumericUpDownRtpDelayThreshold.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // LabelRtpDelayThreshold
            // 
            this.LabelRtpDelayThreshold.AutoSize = true;
            this.LabelRtpDelayThreshold.Location = new System.Drawing.Point(11, 31);
            this.LabelRtpDelayThreshold.Name = "LabelRtpDelayThreshold";
            this.LabelRtpDelayThreshold.Size = new System.Drawing.Size(192, 13);
            this.LabelRtpDelayThreshold.TabIndex = 1;
            this.LabelRtpDelayThreshold.Text = "Mark packets delayed for more than";
            // 
            // TabPageLiveTrace
            // 
            this.TabPageLiveTrace.Controls.Add(this.GroupListViewLiveTraceOptions);
            this.TabPageLiveTrace.Location = new System.Drawing.Point(4, 25);
            this.TabPageLiveTrace.Name = "TabPageLiveTrace";
            this.TabPageLiveTrace.Size = new System.Drawing.Size(485, 248);
            this.TabPageLiveTrace.TabIndex = 2;
            this.TabPageLiveTrace.Text = "LIVE TRACE";
            this.TabPageLiveTrace.UseVisualStyleBackColor = true;
            // 
            // GroupListViewLiveTraceOptions
            // 
            this.GroupListViewLiveTraceOptions.BackColor = System.Drawing.SystemColors.Window;
            this.GroupListViewLiveTraceOptions.Controls.Add(this.CheckBoxLiveTraceOptions);
            this.GroupListViewLiveTraceOptions.FrameIndent = 5;
            this.GroupListViewLiveTraceOptions.Location = new System.Drawing.Point(4, 13);
            this.GroupListViewLiveTraceOptions.Name = "GroupListViewLiveTraceOptions";
            this.GroupListViewLiveTraceOptions.RowHeight = 18;
            this.GroupListViewLiveTraceOptions.ShowBorder = false;
            this.GroupListViewLiveTraceOptions.Size = new System.Drawing.Size(476, 92);
            this.GroupListViewLiveTraceOptions.TabIndex = 0;
            // 
            // TabPageDiff
            // 
            this.TabPageDiff.Controls.Add(this.GroupListViewDiffOptions);
            this.TabPageDiff.Location = new System.Drawing.Point(4, 25);
            this.TabPageDiff.Name = "TabPageDiff";
            this.TabPageDiff.Size = new System.Drawing.Size(485, 248);
            this.TabPageDiff.TabIndex = 2;
            this.TabPageDiff.Text = "DIFF";
            this.TabPageDiff.UseVisualStyleBackColor = true;
            // 
            // GroupListViewDiffOptions
            // 
            this.GroupListViewDiffOptions.BackColor = System.Drawing.SystemColors.Window;
            this.GroupListViewDiffOptions.Controls.Add(this.LabelDiffDescriptionBasic);
            this.GroupListViewDiffOptions.Controls.Add(this.LabelDiffDescriptionProgram);
            this.GroupListViewDiffOptions.Controls.Add(this.LabelDiffDescriptionArguments);
            this.GroupListViewDiffOptions.Controls.Add(this.TextBoxDiffProgram);
            this.GroupListViewDiffOptions.Controls.Add(this.TextBoxDiffArguments);
            this.GroupListViewDiffOptions.Controls.Add(this.ButtonDiffBrowse);
            this.GroupListViewDiffOptions.Controls.Add(this.CheckBoxDiffCloseOnExit);
            this.GroupListViewDiffOptions.FrameIndent = 5;
            this.GroupListViewDiffOptions.Location = new System.Drawing.Point(4, 13);
            this.GroupListViewDiffOptions.Name = "GroupListViewDiffOptions";
            this.GroupListViewDiffOptions.RowHeight = 18;
            this.GroupListViewDiffOptions.ShowBorder = false;
            this.GroupListViewDiffOptions.Size = new System.Drawing.Size(476, 215);
            this.GroupListViewDiffOptions.TabIndex = 0;
            // 
            // LabelDiffDescriptionBasic
            // 
            this.LabelDiffDescriptionBasic.AutoSize = false;
            this.LabelDiffDescriptionBasic.Location = new System.Drawing.Point(11, 31);
            this.LabelDiffDescriptionBasic.Name = "LabelDiffDescriptionBasic";
            this.LabelDiffDescriptionBasic.Size = new System.Drawing.Size(460, 30);
            this.LabelDiffDescriptionBasic.TabIndex = 1;
            this.LabelDiffDescriptionBasic.Text = "An external program to show differences between files can be configured below. The obranix will create temporary files for the selected text and start the program.";
            // 
            // LabelDiffDescriptionProgram
            // 
            this.LabelDiffDescriptionProgram.AutoSize = false;
            this.LabelDiffDescriptionProgram.Location = new System.Drawing.Point(11, 66);
            this.LabelDiffDescriptionProgram.Name = "LabelDiffDescriptionProgram";
            this.LabelDiffDescriptionProgram.Size = new System.Drawing.Size(460, 15);
            this.LabelDiffDescriptionProgram.TabIndex = 2;
            this.LabelDiffDescriptionProgram.Text = "The command to start the external program must be entered below.";
            // 
            // TextBoxDiffProgram
            // 
            this.TextBoxDiffProgram.Location = new System.Drawing.Point(13, 90);
            this.TextBoxDiffProgram.Name = "TextBoxDiffProgram";
            this.TextBoxDiffProgram.Size = new System.Drawing.Size(420, 22);
            this.TextBoxDiffProgram.TabIndex = 3;
            // 
            // ButtonDiffBrowse
            // 
            this.ButtonDiffBrowse.Location = new System.Drawing.Point(432, 89);
            this.ButtonDiffBrowse.Name = "ButtonDiffBrowse";
            this.ButtonDiffBrowse.Size = new System.Drawing.Size(24, 24);
            this.ButtonDiffBrowse.TabIndex = 4;
            this.ButtonDiffBrowse.Text = "...";
            this.ButtonDiffBrowse.UseVisualStyleBackColor = true;
            this.ButtonDiffBrowse.Click += new System.EventHandler(this.OnButtonDiffBrowse);
            // 
            // LabelDiffDescriptionArguments
            // 
            this.LabelDiffDescriptionArguments.AutoSize = false;
            this.LabelDiffDescriptionArguments.Location = new System.Drawing.Point(11, 122);
            this.LabelDiffDescriptionArguments.Name = "LabelDiffDescriptionArguments";
            this.LabelDiffDescriptionArguments.Size = new System.Drawing.Size(460, 40);
            this.LabelDiffDescriptionArguments.TabIndex = 2;
            this.LabelDiffDescriptionArguments.Text = "Enter the arguments below. By default, the temporary file names will be added as parameter at the end of the command. If the file names must be entered at a specific position use the %1 and %2 replacement token.";
            // 
            // TextBoxDiffArguments
            // 
            this.TextBoxDiffArguments.Location = new System.Drawing.Point(13, 165);
            this.TextBoxDiffArguments.Name = "TextBoxDiffArguments";
            this.TextBoxDiffArguments.Size = new System.Drawing.Size(420, 22);
            this.TextBoxDiffArguments.TabIndex = 3;
            // 
            // CheckBoxDiffCloseOnExit
            // 
            this.CheckBoxDiffCloseOnExit.AutoSize = true;
            this.CheckBoxDiffCloseOnExit.Location = new System.Drawing.Point(13, 195);
            this.CheckBoxDiffCloseOnExit.Name = "CheckBoxDiffCloseOnExit";
            this.CheckBoxDiffCloseOnExit.Size = new System.Drawing.Size(341, 17);
            this.CheckBoxDiffCloseOnExit.TabIndex = 0;
            this.CheckBoxDiffCloseOnExit.Text = "Close diff program when ObraNix is closed";
            this.CheckBoxDiffCloseOnExit.UseVisualStyleBackColor = true;
            // 
            // CheckBoxLiveTraceOptions
            // 
            this.CheckBoxLiveTraceOptions.AutoSize = true;
            this.CheckBoxLiveTraceOptions.Location = new System.Drawing.Point(11, 31);
            this.CheckBoxLiveTraceOptions.Name = "CheckBoxLiveTraceOptions";
            this.CheckBoxLiveTraceOptions.Size = new System.Drawing.Size(341, 17);
            this.CheckBoxLiveTraceOptions.TabIndex = 0;
            this.CheckBoxLiveTraceOptions.Text = "Show options dialog when connecting Live Trace";
            this.CheckBoxLiveTraceOptions.UseVisualStyleBackColor = true;
            // 
            // TabPageSaveOptions
            // 
            this.TabPageSaveOptions.Controls.Add(this.GroupListViewSaveOptionsLocal);
            this.TabPageSaveOptions.Controls.Add(this.GroupListViewSaveOptionsFile);
            this.TabPageSaveOptions.Controls.Add(this.GroupListViewRestorePreference);
            this.TabPageSaveOptions.Location = new System.Drawing.Point(4, 25);
            this.TabPageSaveOptions.Name = "TabPageSaveOptions";
            this.TabPageSaveOptions.Size = new System.Drawing.Size(485, 248);
            this.TabPageSaveOptions.TabIndex = 2;
            this.TabPageSaveOptions.Text = "PERSISTANCE";
            this.TabPageSaveOptions.UseVisualStyleBackColor = true;
            // 
            // GroupListViewSaveOptionsLocal
            // 
            this.GroupListViewSaveOptionsLocal.BackColor = System.Drawing.SystemColors.Window;
            this.GroupListViewSaveOptionsLocal.Controls.Add(this.CheckBoxSaveOptionsFlagsLocal);
            this.GroupListViewSaveOptionsLocal.Controls.Add(this.CheckBoxSaveOptionsTabsLocal);
            this.GroupListViewSaveOptionsLocal.FrameIndent = 5;
            this.GroupListViewSaveOptionsLocal.Location = new System.Drawing.Point(4, 13);
            this.GroupListViewSaveOptionsLocal.Name = "GroupListViewSaveOptionsLocal";
            this.GroupListViewSaveOptionsLocal.RowHeight = 18;
            this.GroupListViewSaveOptionsLocal.ShowBorder = false;
            this.GroupListViewSaveOptionsLocal.Size = new System.Drawing.Size(476, 88);
            this.GroupListViewSaveOptionsLocal.TabIndex = 0;
            // 
            // CheckBoxSaveOptionsFlagsLocal
            // 
            this.CheckBoxSaveOptionsFlagsLocal.AutoSize = true;
            this.CheckBoxSaveOptionsFlagsLocal.Location = new System.Drawing.Point(11, 31);
            this.CheckBoxSaveOptionsFlagsLocal.Name = "CheckBoxSaveOptionsFlagsLocal";
            this.CheckBoxSaveOptionsFlagsLocal.Size = new System.Drawing.Size(341, 17);
            this.CheckBoxSaveOptionsFlagsLocal.TabIndex = 0;
            this.CheckBoxSaveOptionsFlagsLocal.Text = "Flags set by the user";
            this.CheckBoxSaveOptionsFlagsLocal.UseVisualStyleBackColor = true;
            // 
            // CheckBoxSaveOptionsTabsLocal
            // 
            this.CheckBoxSaveOptionsTabsLocal.AutoSize = true;
            this.CheckBoxSaveOptionsTabsLocal.Location = new System.Drawing.Point(11, 56);
            this.CheckBoxSaveOptionsTabsLocal.Name = "CheckBoxSaveOptionsTabsLocal";
            this.CheckBoxSaveOptionsTabsLocal.Size = new System.Drawing.Size(341, 17);
            this.CheckBoxSaveOptionsTabsLocal.TabIndex = 0;
            this.CheckBoxSaveOptionsTabsLocal.Text = "Open tabs with selected view";
            this.CheckBoxSaveOptionsTabsLocal.UseVisualStyleBackColor = true;
            // 
            // GroupListViewSaveOptionsFile
            // 
            this.GroupListViewSaveOptionsFile.BackColor = System.Drawing.SystemColors.Window;
            this.GroupListViewSaveOptionsFile.Controls.Add(this.CheckBoxSaveOptionsFlagsFile);
            this.GroupListViewSaveOptionsFile.Controls.Add(this.CheckBoxSaveOptionsTabsFile);
            this.GroupListViewSaveOptionsFile.FrameIndent = 5;
            this.GroupListViewSaveOptionsFile.Location = new System.Drawing.Point(4, 100);
            this.GroupListViewSaveOptionsFile.Name = "GroupListViewSaveOptionsFile";
            this.GroupListViewSaveOptionsFile.RowHeight = 18;
            this.GroupListViewSaveOptionsFile.ShowBorder = false;
            this.GroupListViewSaveOptionsFile.Size = new System.Drawing.Size(476, 88);
            this.GroupListViewSaveOptionsFile.TabIndex = 0;
            // 
            // CheckBoxSaveOptionsFlagsFile
            // 
            this.CheckBoxSaveOptionsFlagsFile.AutoSize = true;
            this.CheckBoxSaveOptionsFlagsFile.Location = new System.Drawing.Point(11, 31);
            this.CheckBoxSaveOptionsFlagsFile.Name = "CheckBoxSaveOptionsFlagsFile";
            this.CheckBoxSaveOptionsFlagsFile.Size = new System.Drawing.Size(341, 17);
            this.CheckBoxSaveOptionsFlagsFile.TabIndex = 0;
            this.CheckBoxSaveOptionsFlagsFile.Text = "Flags set by the user";
            this.CheckBoxSaveOptionsFlagsFile.UseVisualStyleBackColor = true;
            // 
            // CheckBoxSaveOptionsTabsFile
            // 
            this.CheckBoxSaveOptionsTabsFile.AutoSize = true;
            this.CheckBoxSaveOptionsTabsFile.Location = new System.Drawing.Point(11, 56);
            this.CheckBoxSaveOptionsTabsFile.Name = "CheckBoxSaveOptionsTabsFile";
            this.CheckBoxSaveOptionsTabsFile.Size = new System.Drawing.Size(341, 17);
            this.CheckBoxSaveOptionsTabsFile.TabIndex = 0;
            this.CheckBoxSaveOptionsTabsFile.Text = "Open tabs with selected view";
            this.CheckBoxSaveOptionsTabsFile.UseVisualStyleBackColor = true;
            // 
            // GroupListViewRestorePreference
            // 
            this.GroupListViewRestorePreference.BackColor = System.Drawing.SystemColors.Window;
            this.GroupListViewRestorePreference.Controls.Add(this.ComboBoxRestorePreference);
            this.GroupListViewRestorePreference.FrameIndent = 5;
            this.GroupListViewRestorePreference.Location = new System.Drawing.Point(4, 187);
            this.GroupListViewRestorePreference.Name = "GroupListViewRestorePreference";
            this.GroupListViewRestorePreference.RowHeight = 18;
            this.GroupListViewRestorePreference.ShowBorder = false;
            this.GroupListViewRestorePreference.Size = new System.Drawing.Size(476, 60);
            this.GroupListViewRestorePreference.TabIndex = 0;
            // 
            // ComboBoxRestorePreference
            // 
            this.ComboBoxRestorePreference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxRestorePreference.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ComboBoxRestorePreference.FormattingEnabled = true;
            this.ComboBoxRestorePreference.Location = new System.Drawing.Point(12, 28);
            this.ComboBoxRestorePreference.Name = "ComboBoxRestorePreference";
            this.ComboBoxRestorePreference.Size = new System.Drawing.Size(452, 21);
            this.ComboBoxRestorePreference.TabIndex = 1;
            this.ComboBoxRestorePreference.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // TabPageWarnings
            // 
            this.TabPageWarnings.Controls.Add(this.GroupListViewVersionWarnings);
            this.TabPageWarnings.Location = new System.Drawing.Point(4, 25);
            this.TabPageWarnings.Name = "TabPageWarnings";
            this.TabPageWarnings.Size = new System.Drawing.Size(485, 248);
            this.TabPageWarnings.TabIndex = 2;
            this.TabPageWarnings.Text = "WARNINGS";
            this.TabPageWarnings.UseVisualStyleBackColor = true;
            // 
            // GroupListViewVersionWarnings
            // 
            this.GroupListViewVersionWarnings.BackColor = System.Drawing.SystemColors.Window;
            this.GroupListViewVersionWarnings.Controls.Add(this.ListViewBlockedVersionsWarnings);
            this.GroupListViewVersionWarnings.Controls.Add(this.ButtonRemoveBlockedVersionWarnings);
            this.GroupListViewVersionWarnings.Controls.Add(this.ButtonRemoveAllBlockedVersionWarnings);
            this.GroupListViewVersionWarnings.FrameIndent = 5;
            this.GroupListViewVersionWarnings.Location = new System.Drawing.Point(4, 13);
            this.GroupListViewVersionWarnings.Name = "GroupListViewVersionWarnings";
            this.GroupListViewVersionWarnings.RowHeight = 18;
            this.GroupListViewVersionWarnings.ShowBorder = false;
            this.GroupListViewVersionWarnings.Size = new System.Drawing.Size(476, 93);
            this.GroupListViewVersionWarnings.TabIndex = 0;
            // 
            // ListViewBlockedVersionsWarnings
            // 
            this.ListViewBlockedVersionsWarnings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeaderBlockedVersionWarnings});
            this.ListViewBlockedVersionsWarnings.FullRowSelect = true;
            this.ListViewBlockedVersionsWarnings.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ListViewBlockedVersionsWarnings.HideSelection = false;
            this.ListViewBlockedVersionsWarnings.Location = new System.Drawing.Point(10, 31);
            this.ListViewBlockedVersionsWarnings.Name = "ListViewBlockedVersions";
            this.ListViewBlockedVersionsWarnings.Size = new System.Drawing.Size(350, 60);
            this.ListViewBlockedVersionsWarnings.TabIndex = 2;
            this.ListViewBlockedVersionsWarnings.UseCompatibleStateImageBehavior = false;
            this.ListViewBlockedVersionsWarnings.View = System.Windows.Forms.View.Details;
            this.ListViewBlockedVersionsWarnings.SelectedIndexChanged += new System.EventHandler(this.OnListViewBlockedVersionsSelectedIndexChanged);
            // 
            // ColumnHeaderBlockedVersionWarnings
            // 
            this.ColumnHeaderBlockedVersionWarnings.Width = 350;
            // 
            // ButtonRemoveBlockedVersionWarnings
            // 
            this.ButtonRemoveBlockedVersionWarnings.Location = new System.Drawing.Point(390, 30);
            this.ButtonRemoveBlockedVersionWarnings.Name = "ButtonRemoveBlockedVersion";
            this.ButtonRemoveBlockedVersionWarnings.Size = new System.Drawing.Size(86, 26);
            this.ButtonRemoveBlockedVersionWarnings.TabIndex = 4;
            this.ButtonRemoveBlockedVersionWarnings.Text = "&Remove";
            this.ButtonRemoveBlockedVersionWarnings.UseVisualStyleBackColor = true;
            this.ButtonRemoveBlockedVersionWarnings.Click += new System.EventHandler(this.OnButtonRemoveBlockedVersionWarnings);
            // 
            // ButtonRemoveAllBlockedVersionWarnings
            // 
            this.ButtonRemoveAllBlockedVersionWarnings.Location = new System.Drawing.Point(390, 66);
            this.ButtonRemoveAllBlockedVersionWarnings.Name = "ButtonRemoveBlockedVersion";
            this.ButtonRemoveAllBlockedVersionWarnings.Size = new System.Drawing.Size(86, 26);
            this.ButtonRemoveAllBlockedVersionWarnings.TabIndex = 4;
            this.ButtonRemoveAllBlockedVersionWarnings.Text = "Remove &All";
            this.ButtonRemoveAllBlockedVersionWarnings.UseVisualStyleBackColor = true;
            this.ButtonRemoveAllBlockedVersionWarnings.Click += new System.EventHandler(this.OnButtonRemoveAllBlockedVersionWarnings);
            // 
            // PropertiesDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(494, 314);
            this.Controls.Add(this.PropertiesTabControl);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PropertiesDialog";
            this.ShowInTaskbar = false;
            this.Text = "anynode ObraNix Properties";
            this.Load += new System.EventHandler(this.OnLoad);
            this.PropertiesTabControl.ResumeLayout(false);
            this.TabPageSelectView.ResumeLayout(false);
            this.GroupViewOnDetails.ResumeLayout(false);
            this.GroupViewStreamNames.ResumeLayout(false);
            this.GroupViewOnLoading.ResumeLayout(false);
            this.GroupViewOnSession.ResumeLayout(false);
            this.TabPageSip.ResumeLayout(false);
            this.GroupListViewSipMarker.ResumeLayout(false);
            this.GroupListViewSipMarker.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownSipMarker)).EndInit();
            this.TabPageRtp.ResumeLayout(false);
            this.GroupListViewRtpDelayThreshold.ResumeLayout(false);
            this.GroupListViewRtpDelayThreshold.PerformLayout();
            this.TabPageLiveTrace.ResumeLayout(false);
            this.GroupListViewLiveTraceOptions.ResumeLayout(false);
            this.GroupListViewLiveTraceOptions.PerformLayout();
            this.TabPageDiff.ResumeLayout(false);
            this.GroupListViewDiffOptions.ResumeLayout(false);
            this.GroupListViewDiffOptions.PerformLayout();
            this.TabPageSaveOptions.ResumeLayout(false);
            this.GroupListViewSaveOptionsLocal.ResumeLayout(false);
            this.GroupListViewSaveOptionsLocal.PerformLayout();
            this.GroupListViewSaveOptionsFile.ResumeLayout(false);
            this.GroupListViewSaveOptionsFile.PerformLayout();
            this.GroupListViewRestorePreference.ResumeLayout(false);
            this.GroupListViewRestorePreference.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownRtpDelayThreshold)).EndInit();
            this.TabPageWarnings.ResumeLayout(false);
            this.GroupListViewVersionWarnings.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.Button Cancel;
        private CustomControls.FlatTabControl PropertiesTabControl;
        private System.Windows.Forms.TabPage TabPageSelectView;
        private CustomControls.GroupListView GroupViewOnLoading;
        private CustomControls.GroupListView GroupViewOnSession;
        private System.Windows.Forms.ComboBox ComboBoxViewOnSession;
        private System.Windows.Forms.ComboBox ComboBoxViewOnLoading;
        private System.Windows.Forms.TabPage TabPageSip;
        private CustomControls.GroupListView GroupListViewSipMarker;
        private System.Windows.Forms.Label LabelSipMarker;
        private System.Windows.Forms.NumericUpDown NumericUpDownSipMarker;
        private System.Windows.Forms.CheckBox CheckBoxSipMarker;
        private System.Windows.Forms.ComboBox ComboBoxSipMarkerFormat;
        private CustomControls.GroupListView GroupViewOnDetails;
        private System.Windows.Forms.ComboBox ComboBoxViewOnDetails;
        private CustomControls.GroupListView GroupViewStreamNames;
        private System.Windows.Forms.CheckBox CheckBoxViewStreamNames;
        private System.Windows.Forms.TabPage TabPageRtp;
        private CustomControls.GroupListView GroupListViewRtpDelayThreshold;
        private System.Windows.Forms.Label LabelMilliseconds;
        private System.Windows.Forms.NumericUpDown NumericUpDownRtpDelayThreshold;
        private System.Windows.Forms.Label LabelRtpDelayThreshold;
        private System.Windows.Forms.TabPage TabPageLiveTrace;
        private CustomControls.GroupListView GroupListViewLiveTraceOptions;
        private System.Windows.Forms.CheckBox CheckBoxLiveTraceOptions;
        private System.Windows.Forms.TabPage TabPageDiff;
        private CustomControls.GroupListView GroupListViewDiffOptions;
        private System.Windows.Forms.Label LabelDiffDescriptionBasic;
        private System.Windows.Forms.Label LabelDiffDescriptionProgram;
        private System.Windows.Forms.Label LabelDiffDescriptionArguments;
        private System.Windows.Forms.TextBox TextBoxDiffProgram;
        private System.Windows.Forms.TextBox TextBoxDiffArguments;
        private System.Windows.Forms.Button ButtonDiffBrowse;
        private System.Windows.Forms.CheckBox CheckBoxDiffCloseOnExit;
        private System.Windows.Forms.TabPage TabPageSaveOptions;
        private CustomControls.GroupListView GroupListViewSaveOptionsLocal;
        private CustomControls.GroupListView GroupListViewSaveOptionsFile;
        private CustomControls.GroupListView GroupListViewRestorePreference;
        private System.Windows.Forms.CheckBox CheckBoxSaveOptionsFlagsLocal;
        private System.Windows.Forms.CheckBox CheckBoxSaveOptionsFlagsFile;
        private System.Windows.Forms.CheckBox CheckBoxSaveOptionsTabsLocal;
        private System.Windows.Forms.CheckBox CheckBoxSaveOptionsTabsFile;
        private System.Windows.Forms.ComboBox ComboBoxRestorePreference;
        private System.Windows.Forms.TabPage TabPageWarnings;
        private CustomControls.GroupListView GroupListViewVersionWarnings;
        private System.Windows.Forms.ListView ListViewBlockedVersionsWarnings;
        private System.Windows.Forms.ColumnHeader ColumnHeaderBlockedVersionWarnings;
        private System.Windows.Forms.Button ButtonRemoveBlockedVersionWarnings;
        private System.Windows.Forms.Button ButtonRemoveAllBlockedVersionWarnings;
    }
}
