namespace ralroRel
{
    partial class SelectRollingTraceFiles
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView ListViewFiles;
        private System.Windows.Forms.ColumnHeader ColumnHeaderFiles;
        private System.Windows.Forms.ColumnHeader ColumnHeaderTime;
        private System.Windows.Forms.ColumnHeader ColumnHeaderSizeCompressed;
        private System.Windows.Forms.ColumnHeader ColumnHeaderSizeUncompressed;
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button ButtonSelectAll;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ralroRel.PropertiesDialog));
            this.ListViewFiles = new System.Windows.Forms.ListView();
            this.ColumnHeaderFiles = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeaderTime = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeaderSizeCompressed = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeaderSizeUncompressed = new System.Windows.Forms.ColumnHeader();
            this.LabelDescription = new System.Windows.Forms.Label();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonSelectAll = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ListViewFiles
            // 
            this.ListViewFiles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ListViewFiles.CheckBoxes = true;
            this.ListViewFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeaderFiles,
            this.ColumnHeaderTime,
            this.ColumnHeaderSizeCompressed,
            this.ColumnHeaderSizeUncompressed});
            this.ListViewFiles.FullRowSelect = true;
            this.ListViewFiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ListViewFiles.HideSelection = false;
            this.ListViewFiles.Location = new System.Drawing.Point(6, 44);
            this.ListViewFiles.MultiSelect = false;
            this.ListViewFiles.Name = "ListViewFiles";
            this.ListViewFiles.Size = new System.Drawing.Size(788, 200);
            this.ListViewFiles.TabIndex = 0;
            this.ListViewFiles.UseCompatibleStateImageBehavior = false;
            this.ListViewFiles.View = System.Windows.Forms.View.Details;
            this.ListViewFiles.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OnListViewFilesItemChecked);
            // 
            // ColumnHeaderFiles
            // 
            this.ColumnHeaderFiles.Text = "Trace file names";
            this.ColumnHeaderFiles.Width = 190;
            // 
            // ColumnHeaderTime
            // 
            this.ColumnHeaderTime.Text = "Creation time";
            this.ColumnHeaderTime.Width = 190;
            // 
            // ColumnHeaderSizeCompressed
            // 
            this.ColumnHeaderSizeCompressed.Text = "Compressed size";
            this.ColumnHeaderSizeCompressed.Width = 190;
            // 
            // ColumnHeaderSizeUncompressed
            // 
            this.ColumnHeaderSizeUncompressed.Text = "Uncompressed size";
            this.ColumnHeaderSizeUncompressed.Width = 190;
            // 
            // LabelDescription
            // 
            this.LabelDescription.AutoSize = true;
            this.LabelDescription.Location = new System.Drawing.Point(6, 16);
            this.LabelDescription.Name = "LabelDescription";
            this.LabelDescription.Size = new System.Drawing.Size(519, 21);
            this.LabelDescription.TabIndex = 1;
            this.LabelDescription.Text = "Select the trace files to be shown. The files are sorted by the creation time.";
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Location = new System.Drawing.Point(716, 260);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(78, 26);
            this.ButtonCancel.TabIndex = 2;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Location = new System.Drawing.Point(616, 260);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(78, 26);
            this.ButtonOK.TabIndex = 3;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.OnOK);
            // 
            // ButtonSelectAll
            // 
            this.ButtonSelectAll.Location = new System.Drawing.Point(6, 260);
            this.ButtonSelectAll.Name = "ButtonSelectAll";
            this.ButtonSelectAll.Size = new System.Drawing.Size(78, 26);
            this.ButtonSelectAll.TabIndex = 4;
            this.ButtonSelectAll.Text = "Select all";
            this.ButtonSelectAll.UseVisualStyleBackColor = true;
            this.ButtonSelectAll.Click += new System.EventHandler(this.OnSelectAll);
            // 
            // SelectRollingTraceFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(800, 300);
            this.Controls.Add(this.ButtonSelectAll);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.LabelDescription);
            this.Controls.Add(this.ListViewFiles);
            this.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectRollingTraceFiles";
            this.ShowInTaskbar = false;
            this.Text = "Select rolling trace files";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
