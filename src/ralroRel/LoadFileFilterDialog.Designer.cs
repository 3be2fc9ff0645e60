namespace ralroRel
{
    partial class LoadFileFilterDialog
    {
        #region Windows Form Designer generated code

        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.Button Cancel;
        private CustomControls.GroupListView GroupListViewFilter;
        private CustomControls.GroupListView GroupListViewCommonFilter;
        private CustomControls.GroupListView GroupListViewFilename;
        private System.Windows.Forms.Button GroupFileNameBrowse;
        private System.Windows.Forms.ComboBox ComboBoxOpenNames;
        private System.Windows.Forms.Label GroupFileNameLabelName;
        private System.Windows.Forms.CheckBox GroupCommonFilterRTPInfo;
        private System.Windows.Forms.CheckBox GroupCommonFilterRTPPayload;
        private System.Windows.Forms.TextBox GroupFilterTextNumber;
        private System.Windows.Forms.ComboBox ComboBoxNumber;
        private System.Windows.Forms.ComboBox ComboBoxResults;
        private System.Windows.Forms.DateTimePicker GroupFilterDataTimePickerTo;
        private System.Windows.Forms.Label GroupFilterLabelDateTo;
        private System.Windows.Forms.DateTimePicker GroupFilterDataTimePickerFrom;
        private System.Windows.Forms.Label GroupFilterLabelDateFrom;
        private System.Windows.Forms.ComboBox ComboBoxFilterDate;
        private System.Windows.Forms.CheckedListBox GroupFilterSelectResults;


        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Vom Windows Form-Designer generierter Code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadFileFilterDialog));
            this.OK = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.GroupListViewFilter = new CustomControls.GroupListView();
            this.GroupFilterTextNumber = new System.Windows.Forms.TextBox();
            this.ComboBoxNumber = new System.Windows.Forms.ComboBox();
            this.ComboBoxResults = new System.Windows.Forms.ComboBox();
            this.GroupFilterDataTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this.GroupFilterLabelDateTo = new System.Windows.Forms.Label();
            this.GroupFilterDataTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.GroupFilterLabelDateFrom = new System.Windows.Forms.Label();
            this.ComboBoxFilterDate = new System.Windows.Forms.ComboBox();
            this.GroupListViewCommonFilter = new CustomControls.GroupListView();
            this.GroupCommonFilterRTPInfo = new System.Windows.Forms.CheckBox();
            this.GroupCommonFilterRTPPayload = new System.Windows.Forms.CheckBox();
            this.GroupListViewFilename = new CustomControls.GroupListView();
            this.GroupFileNameBrowse = new System.Windows.Forms.Button();
            this.ComboBoxOpenNames = new System.Windows.Forms.ComboBox();
            this.GroupFileNameLabelName = new System.Windows.Forms.Label();
            this.GroupFilterSelectResults = new System.Windows.Forms.CheckedListBox();
            this.GroupListViewFilter.SuspendLayout();
            this.GroupListViewCommonFilter.SuspendLayout();
            this.GroupListViewFilename.SuspendLayout();
            this.SuspendLayout();
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(359, 342);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(78, 26);
            this.OK.TabIndex = 0;
            this.OK.Text = "&OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OnOK);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(462, 341);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(78, 26);
            this.Cancel.TabIndex = 1;
            this.Cancel.Text = "&Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // GroupListViewFilter
            // 
            this.GroupListViewFilter.BackColor = System.Drawing.SystemColors.Window;
            this.GroupListViewFilter.Controls.Add(this.GroupFilterSelectResults);
            this.GroupListViewFilter.Controls.Add(this.GroupFilterTextNumber);
            this.GroupListViewFilter.Controls.Add(this.ComboBoxNumber);
            this.GroupListViewFilter.Controls.Add(this.ComboBoxResults);
            this.GroupListViewFilter.Controls.Add(this.GroupFilterDataTimePickerTo);
            this.GroupListViewFilter.Controls.Add(this.GroupFilterLabelDateTo);
            this.GroupListViewFilter.Controls.Add(this.GroupFilterDataTimePickerFrom);
            this.GroupListViewFilter.Controls.Add(this.GroupFilterLabelDateFrom);
            this.GroupListViewFilter.Controls.Add(this.ComboBoxFilterDate);
            this.GroupListViewFilter.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupListViewFilter.FrameIndent = 5;
            this.GroupListViewFilter.Location = new System.Drawing.Point(5, 172);
            this.GroupListViewFilter.Name = "GroupListViewFilter";
            this.GroupListViewFilter.RowHeight = 18;
            this.GroupListViewFilter.ShowBorder = false;
            this.GroupListViewFilter.Size = new System.Drawing.Size(534, 160);
            this.GroupListViewFilter.TabIndex = 4;
            // 
            // GroupFilterTextNumber
            // 
            this.GroupFilterTextNumber.Location = new System.Drawing.Point(196, 129);
            this.GroupFilterTextNumber.Name = "GroupFilterTextNumber";
            this.GroupFilterTextNumber.Size = new System.Drawing.Size(321, 22);
            this.GroupFilterTextNumber.TabIndex = 8;
            // 
            // ComboBoxNumber
            // 
            this.ComboBoxNumber.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboBoxNumber.FormattingEnabled = true;
            this.ComboBoxNumber.Location = new System.Drawing.Point(7, 129);
            this.ComboBoxNumber.Name = "ComboBoxNumber";
            this.ComboBoxNumber.Size = new System.Drawing.Size(170, 21);
            this.ComboBoxNumber.TabIndex = 7;
            this.ComboBoxNumber.SelectedIndexChanged += new System.EventHandler(this.OnFilterNumberIndexChanged);
            // 
            // ComboBoxResults
            // 
            this.ComboBoxResults.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboBoxResults.FormattingEnabled = true;
            this.ComboBoxResults.Location = new System.Drawing.Point(6, 61);
            this.ComboBoxResults.Name = "ComboBoxResults";
            this.ComboBoxResults.Size = new System.Drawing.Size(170, 21);
            this.ComboBoxResults.TabIndex = 6;
            this.ComboBoxResults.SelectedIndexChanged += new System.EventHandler(this.OnFilterResultIndexChanged);
            // 
            // GroupFilterDataTimePickerTo
            // 
            this.GroupFilterDataTimePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.GroupFilterDataTimePickerTo.Location = new System.Drawing.Point(391, 24);
            this.GroupFilterDataTimePickerTo.Name = "GroupFilterDataTimePickerTo";
            this.GroupFilterDataTimePickerTo.Size = new System.Drawing.Size(125, 22);
            this.GroupFilterDataTimePickerTo.TabIndex = 5;
            // 
            // GroupFilterLabelDateTo
            // 
            this.GroupFilterLabelDateTo.AutoSize = true;
            this.GroupFilterLabelDateTo.Location = new System.Drawing.Point(362, 29);
            this.GroupFilterLabelDateTo.Name = "GroupFilterLabelDateTo";
            this.GroupFilterLabelDateTo.Size = new System.Drawing.Size(22, 13);
            this.GroupFilterLabelDateTo.TabIndex = 4;
            this.GroupFilterLabelDateTo.Text = "To:";
            // 
            // GroupFilterDataTimePickerFrom
            // 
            this.GroupFilterDataTimePickerFrom.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupFilterDataTimePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.GroupFilterDataTimePickerFrom.Location = new System.Drawing.Point(232, 25);
            this.GroupFilterDataTimePickerFrom.Name = "GroupFilterDataTimePickerFrom";
            this.GroupFilterDataTimePickerFrom.Size = new System.Drawing.Size(125, 22);
            this.GroupFilterDataTimePickerFrom.TabIndex = 3;
            this.GroupFilterDataTimePickerFrom.TabStop = false;
            // 
            // GroupFilterLabelDateFrom
            // 
            this.GroupFilterLabelDateFrom.AutoSize = true;
            this.GroupFilterLabelDateFrom.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupFilterLabelDateFrom.Location = new System.Drawing.Point(190, 29);
            this.GroupFilterLabelDateFrom.Name = "GroupFilterLabelDateFrom";
            this.GroupFilterLabelDateFrom.Size = new System.Drawing.Size(36, 13);
            this.GroupFilterLabelDateFrom.TabIndex = 2;
            this.GroupFilterLabelDateFrom.Text = "From:";
            // 
            // ComboBoxFilterDate
            // 
            this.ComboBoxFilterDate.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboBoxFilterDate.FormattingEnabled = true;
            this.ComboBoxFilterDate.Location = new System.Drawing.Point(6, 25);
            this.ComboBoxFilterDate.Name = "ComboBoxFilterDate";
            this.ComboBoxFilterDate.Size = new System.Drawing.Size(170, 21);
            this.ComboBoxFilterDate.TabIndex = 1;
            this.ComboBoxFilterDate.SelectedIndexChanged += new System.EventHandler(this.OnFilterDateIndexChanged);
            // 
            // GroupListViewCommonFilter
            // 
            this.GroupListViewCommonFilter.BackColor = System.Drawing.SystemColors.Window;
            this.GroupListViewCommonFilter.Controls.Add(this.GroupCommonFilterRTPInfo);
            this.GroupListViewCommonFilter.Controls.Add(this.GroupCommonFilterRTPPayload);
            this.GroupListViewCommonFilter.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupListViewCommonFilter.FrameIndent = 5;
            this.GroupListViewCommonFilter.Location = new System.Drawing.Point(5, 74);
            this.GroupListViewCommonFilter.Name = "GroupListViewCommonFilter";
            this.GroupListViewCommonFilter.RowHeight = 18;
            this.GroupListViewCommonFilter.ShowBorder = false;
            this.GroupListViewCommonFilter.Size = new System.Drawing.Size(534, 88);
            this.GroupListViewCommonFilter.TabIndex = 3;
            // 
            // GroupCommonFilterRTPInfo
            // 
            this.GroupCommonFilterRTPInfo.AutoSize = true;
            this.GroupCommonFilterRTPInfo.Location = new System.Drawing.Point(6, 56);
            this.GroupCommonFilterRTPInfo.Name = "GroupCommonFilterRTPInfo";
            this.GroupCommonFilterRTPInfo.Size = new System.Drawing.Size(166, 17);
            this.GroupCommonFilterRTPInfo.TabIndex = 2;
            this.GroupCommonFilterRTPInfo.Text = "Remove all RTP Information";
            this.GroupCommonFilterRTPInfo.UseVisualStyleBackColor = true;
            this.GroupCommonFilterRTPInfo.CheckedChanged += new System.EventHandler(this.OnFilterRtpInformationCheckedChanged);
            // 
            // GroupCommonFilterRTPPayload
            // 
            this.GroupCommonFilterRTPPayload.AutoSize = true;
            this.GroupCommonFilterRTPPayload.Location = new System.Drawing.Point(6, 33);
            this.GroupCommonFilterRTPPayload.Name = "GroupCommonFilterRTPPayload";
            this.GroupCommonFilterRTPPayload.Size = new System.Drawing.Size(156, 17);
            this.GroupCommonFilterRTPPayload.TabIndex = 1;
            this.GroupCommonFilterRTPPayload.Text = "Remove RTP Payload data";
            this.GroupCommonFilterRTPPayload.UseVisualStyleBackColor = true;
            // 
            // GroupListViewFilename
            // 
            this.GroupListViewFilename.BackColor = System.Drawing.SystemColors.Window;
            this.GroupListViewFilename.Controls.Add(this.GroupFileNameBrowse);
            this.GroupListViewFilename.Controls.Add(this.ComboBoxOpenNames);
            this.GroupListViewFilename.Controls.Add(this.GroupFileNameLabelName);
            this.GroupListViewFilename.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupListViewFilename.FrameIndent = 5;
            this.GroupListViewFilename.Location = new System.Drawing.Point(4, 4);
            this.GroupListViewFilename.Name = "GroupListViewFilename";
            this.GroupListViewFilename.RowHeight = 18;
            this.GroupListViewFilename.ShowBorder = false;
            this.GroupListViewFilename.Size = new System.Drawing.Size(534, 62);
            this.GroupListViewFilename.TabIndex = 2;
            // 
            // GroupFileNameBrowse
            // 
            this.GroupFileNameBrowse.Location = new System.Drawing.Point(493, 24);
            this.GroupFileNameBrowse.Name = "GroupFileNameBrowse";
            this.GroupFileNameBrowse.Size = new System.Drawing.Size(24, 21);
            this.GroupFileNameBrowse.TabIndex = 3;
            this.GroupFileNameBrowse.Text = "...";
            this.GroupFileNameBrowse.UseVisualStyleBackColor = true;
            
            this.GroupFileNameBrowse.Click += new System.EventHandler(this.OnBrowse);
            // 
            // ComboBoxOpenNames
            // 
            this.ComboBoxOpenNames.FormattingEnabled = true;
            this.ComboBoxOpenNames.Location = new System.Drawing.Point(86, 25);
            this.ComboBoxOpenNames.Name = "ComboBoxOpenNames";
            this.ComboBoxOpenNames.Size = new System.Drawing.Size(402, 21);
            this.ComboBoxOpenNames.TabIndex = 2;
            this.ComboBoxOpenNames.SelectedIndexChanged += new System.EventHandler(this.OnFileNameIndexChanged);
            this.ComboBoxOpenNames.TextUpdate += new System.EventHandler(this.OnFileNameUpdate);
            // 
            // GroupFileNameLabelName
            // 
            this.GroupFileNameLabelName.AutoSize = true;
            this.GroupFileNameLabelName.Location = new System.Drawing.Point(6, 28);
            this.GroupFileNameLabelName.Name = "GroupFileNameLabelName";
            this.GroupFileNameLabelName.Size = new System.Drawing.Size(59, 13);
            this.GroupFileNameLabelName.TabIndex = 1;
            this.GroupFileNameLabelName.Text = "&File name:";
            // 
            // GroupFilterSelectResults
            // 
            this.GroupFilterSelectResults.FormattingEnabled = true;
            this.GroupFilterSelectResults.Location = new System.Drawing.Point(196, 63);
            this.GroupFilterSelectResults.Name = "GroupFilterSelectResults";
            this.GroupFilterSelectResults.Size = new System.Drawing.Size(320, 55);
            this.GroupFilterSelectResults.TabIndex = 9;
            // 
            // LoadFileFilterDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(544, 372);
            this.Controls.Add(this.GroupListViewFilter);
            this.Controls.Add(this.GroupListViewCommonFilter);
            this.Controls.Add(this.GroupListViewFilename);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadFileFilterDialog";
            this.ShowInTaskbar = false;
            this.Text = "Open Trace File using Filter";
            this.Load += new System.EventHandler(this.OnLoad);
            this.GroupListViewFilter.ResumeLayout(false);
            this.GroupListViewFilter.PerformLayout();
            this.GroupListViewCommonFilter.ResumeLayout(false);
            this.GroupListViewCommonFilter.PerformLayout();
            this.GroupListViewFilename.ResumeLayout(false);
            this.GroupListViewFilename.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
