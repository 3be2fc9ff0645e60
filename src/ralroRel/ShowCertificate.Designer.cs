namespace ralroRel
{
    partial class ShowCertificate
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView ListViewDetails;
        private System.Windows.Forms.ColumnHeader ColumnHeaderDescription;
        private System.Windows.Forms.ColumnHeader ColumnHeaderValue;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Button BtnCopy;
        private System.Windows.Forms.Button BtnCopyPem;
        private System.Windows.Forms.Button BtnSavePem;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ralroRel.PropertiesDialog));
            this.BtnClose = new System.Windows.Forms.Button();
            this.BtnCopyPem = new System.Windows.Forms.Button();
            this.BtnCopy = new System.Windows.Forms.Button();
            this.BtnSavePem = new System.Windows.Forms.Button();
            this.ListViewDetails = new System.Windows.Forms.ListView();
            this.ColumnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // ListViewDetails
            // 
            this.ListViewDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeaderDescription,
            this.ColumnHeaderValue});
            this.ListViewDetails.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ListViewDetails.HideSelection = false;
            this.ListViewDetails.Location = new System.Drawing.Point(5, 11);
            this.ListViewDetails.Name = "ListViewDetaiks";
            this.ListViewDetails.Size = new System.Drawing.Size(690, 230);
            this.ListViewDetails.TabIndex = 0;
            this.ListViewDetails.UseCompatibleStateImageBehavior = false;
            this.ListViewDetails.View = System.Windows.Forms.View.Details;
            // 
            // ColumnHeaderDescription
            // 
            this.ColumnHeaderDescription.Text = "";
            this.ColumnHeaderDescription.Width = 160;
            // 
            // ColumnHeaderValue
            // 
            this.ColumnHeaderValue.Text = "";
            this.ColumnHeaderValue.Width = 504;
            // 
            // BtnCopy
            // 
            this.BtnCopy.Location = new System.Drawing.Point(5, 250);
            this.BtnCopy.Name = "BtnCopy";
            this.BtnCopy.Size = new System.Drawing.Size(78, 26);
            this.BtnCopy.TabIndex = 3;
            this.BtnCopy.Text = "Copy";
            this.BtnCopy.UseVisualStyleBackColor = true;
            this.BtnCopy.Click += new System.EventHandler(this.OnCopy);
            // 
            // BtnCopyPem
            // 
            this.BtnCopyPem.Location = new System.Drawing.Point(93, 250);
            this.BtnCopyPem.Name = "BtnCopyPem";
            this.BtnCopyPem.Size = new System.Drawing.Size(78, 26);
            this.BtnCopyPem.TabIndex = 3;
            this.BtnCopyPem.Text = "Copy (PEM)";
            this.BtnCopyPem.UseVisualStyleBackColor = true;
            this.BtnCopyPem.Click += new System.EventHandler(this.OnCopyPem);
            // 
            // BtnSavePem
            // 
            this.BtnSavePem.Location = new System.Drawing.Point(181, 250);
            this.BtnSavePem.Name = "BtnSavePem";
            this.BtnSavePem.Size = new System.Drawing.Size(78, 26);
            this.BtnSavePem.TabIndex = 3;
            this.BtnSavePem.Text = "Save (PEM)";
            this.BtnSavePem.UseVisualStyleBackColor = true;
            this.BtnSavePem.Click += new System.EventHandler(this.OnSavePem);
            // 
            // BtnClose
            // 
            this.BtnClose.Location = new System.Drawing.Point(617, 250);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(78, 26);
            this.BtnClose.TabIndex = 3;
            this.BtnClose.Text = "Close";
            this.BtnClose.UseVisualStyleBackColor = true;
            this.BtnClose.Click += new System.EventHandler(this.OnClose);
            // 
            // ShowCertificate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(700, 285);
            this.Controls.Add(this.BtnSavePem);
            this.Controls.Add(this.BtnCopy);
            this.Controls.Add(this.BtnCopyPem);
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.ListViewDetails);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowCertificate";
            this.ShowInTaskbar = false;
            this.Text = "Certificate details";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
