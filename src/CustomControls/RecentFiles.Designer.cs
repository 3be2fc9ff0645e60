using ralroRel.Properties;

namespace CustomControls
{
    partial class RecentFiles
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecentFiles));
            this.label1 = new System.Windows.Forms.Label();
            this.ListViewFileList = new System.Windows.Forms.ListView();
            this.ListViewImageColumn = new System.Windows.Forms.ColumnHeader();
            this.ListViewFilenameColumn = new System.Windows.Forms.ColumnHeader();
            this.FileTypeImageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.label1.Location = new System.Drawing.Point(22, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "Recent Trace Files";
            // 
            // ListViewFileList
            // 
            this.ListViewFileList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ListViewFileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ListViewImageColumn,
            this.ListViewFilenameColumn});
            this.ListViewFileList.FullRowSelect = true;
            this.ListViewFileList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ListViewFileList.HoverSelection = true;
            this.ListViewFileList.Location = new System.Drawing.Point(22, 50);
            this.ListViewFileList.MultiSelect = false;
            this.ListViewFileList.Name = "ListViewFileList";
            this.ListViewFileList.OwnerDraw = true;
            this.ListViewFileList.Size = new System.Drawing.Size(615, 136);
            this.ListViewFileList.SmallImageList = this.FileTypeImageList;
            this.ListViewFileList.TabIndex = 1;
            this.ListViewFileList.UseCompatibleStateImageBehavior = false;
            this.ListViewFileList.View = System.Windows.Forms.View.Details;
            this.ListViewFileList.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.OnDrawItem);
            this.ListViewFileList.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.OnDrawSubItem);
            this.ListViewFileList.Click += new System.EventHandler(this.OnListViewFileListClick);
            this.ListViewFileList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnListViewFileListMouseUp);
            this.ListViewFileList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnListViewFileListMouseDown);
            this.ListViewFileList.DoubleClick += new System.EventHandler(this.OnListViewFileListClick);
            this.ListViewFileList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnListViewFileListKeyDown);
            // 
            // ListViewImageColumn
            // 
            this.ListViewImageColumn.Text = Resources.String1;
            this.ListViewImageColumn.Width = 45;
            // 
            // ListViewFilenameColumn
            // 
            this.ListViewFilenameColumn.Text = Resources.String1;
            this.ListViewFilenameColumn.Width = 300;
            // 
            // FileTypeImageList
            // 
            this.FileTypeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("FileTypeImageList.ImageStream")));
            this.FileTypeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.FileTypeImageList.Images.SetKeyName(0, "AnynodeConnect.ico");
            this.FileTypeImageList.Images.SetKeyName(1, "AnynodeTrace.ico");
            // 
            // RecentFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ListViewFileList);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "RecentFiles";
            this.Size = new System.Drawing.Size(668, 235);
            this.Load += new System.EventHandler(this.OnLoad);
            this.Resize += new System.EventHandler(this.OnResize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView ListViewFileList;
        private System.Windows.Forms.ColumnHeader ListViewImageColumn;
        private System.Windows.Forms.ColumnHeader ListViewFilenameColumn;
        private System.Windows.Forms.ImageList FileTypeImageList;

    }
}
