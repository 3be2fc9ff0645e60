using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralroRel
{
    partial class VersionWarningDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private Label LabelVersionWarning;
        private Label LabelNotAllInfo;
        private CheckBox CheckBoxDoNotShow;
        private CheckBox CheckBoxDoNotShowAll;
        private Button ButtonOk;
        private Button ButtonCancel;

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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            // Generated code
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LiveTraceOptions));
            this.LabelVersionWarning = new System.Windows.Forms.Label();
            this.LabelNotAllInfo = new System.Windows.Forms.Label();
            this.CheckBoxDoNotShow = new System.Windows.Forms.CheckBox();
            this.CheckBoxDoNotShowAll = new System.Windows.Forms.CheckBox();
            this.ButtonOk = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LabelVersionWarning
            // 
            this.LabelVersionWarning.Location = new System.Drawing.Point(10, 10);
            this.LabelVersionWarning.Name = "LabelVersionWarning";
            this.LabelVersionWarning.Size = new System.Drawing.Size(437, 45);
            this.LabelVersionWarning.TabIndex = 0;
            this.LabelVersionWarning.Text = "The loaded trace is created with {0} version {1} which is newer than this Trace A" +
    "nalyzer.";
            // 
            // LabelNotAllInfo
            // 
            this.LabelNotAllInfo.Location = new System.Drawing.Point(10, 60);
            this.LabelNotAllInfo.Name = "LabelNotAllInfo";
            this.LabelNotAllInfo.Size = new System.Drawing.Size(437, 33);
            this.LabelNotAllInfo.TabIndex = 1;
            this.LabelNotAllInfo.Text = "Not all information may be available.";
            // 
            // CheckBoxDoNotShow
            // 
            this.CheckBoxDoNotShow.AutoSize = true;
            this.CheckBoxDoNotShow.Location = new System.Drawing.Point(14, 102);
            this.CheckBoxDoNotShow.Name = "CheckBoxDoNotShow";
            this.CheckBoxDoNotShow.Size = new System.Drawing.Size(348, 23);
            this.CheckBoxDoNotShow.TabIndex = 2;
            this.CheckBoxDoNotShow.Text = "Do not show this warning for traces with version {0}";
            this.CheckBoxDoNotShow.UseVisualStyleBackColor = true;
            this.CheckBoxDoNotShow.CheckedChanged += new System.EventHandler(this.OnCheckBoxDoNotShowChanged);
            // 
            // CheckBoxDoNotShowAll
            // 
            this.CheckBoxDoNotShowAll.AutoSize = true;
            this.CheckBoxDoNotShowAll.Location = new System.Drawing.Point(14, 137);
            this.CheckBoxDoNotShowAll.Name = "CheckBoxDoNotShowAll";
            this.CheckBoxDoNotShowAll.Size = new System.Drawing.Size(380, 23);
            this.CheckBoxDoNotShowAll.TabIndex = 3;
            this.CheckBoxDoNotShowAll.Text = "Do not show this warning for all traces with versions {0}.x";
            this.CheckBoxDoNotShowAll.UseVisualStyleBackColor = true;
            this.CheckBoxDoNotShowAll.CheckedChanged += new System.EventHandler(this.OnCheckBoxDoNotShowAllChanged);
            // 
            // ButtonOk
            // 
            this.ButtonOk.Location = new System.Drawing.Point(261, 176);
            this.ButtonOk.Name = "buttonOk";
            this.ButtonOk.Size = new System.Drawing.Size(78, 26);
            this.ButtonOk.TabIndex = 4;
            this.ButtonOk.Text = "&OK";
            this.ButtonOk.UseVisualStyleBackColor = true;
            this.ButtonOk.Click += new System.EventHandler(this.OnButtonOk);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Location = new System.Drawing.Point(361, 176);
            this.ButtonCancel.Name = "buttonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(78, 26);
            this.ButtonCancel.TabIndex = 4;
            this.ButtonCancel.Text = "&Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.OnButtonCancel);

            //
            //VersionWarningDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(459, 217);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOk);
            this.Controls.Add(this.CheckBoxDoNotShowAll);
            this.Controls.Add(this.CheckBoxDoNotShow);
            this.Controls.Add(this.LabelNotAllInfo);
            this.Controls.Add(this.LabelVersionWarning);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionWarningDialog";
            this.ShowInTaskbar = false;
            this.Text = "Version Warning";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
