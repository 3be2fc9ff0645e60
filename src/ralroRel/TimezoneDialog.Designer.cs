using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralroRel
{
    partial class TimezoneDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private Label label1;
        private Button TimezoneCancel;
        private Button TimezoneOK;
        private ComboBox TimezoneComboBox;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimezoneDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.TimezoneCancel = new System.Windows.Forms.Button();
            this.TimezoneOK = new System.Windows.Forms.Button();
            this.TimezoneComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(14, 31);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(56, 13);
            label1.TabIndex = 4;
            label1.Text = "Timezone:";
            // 
            // TimezoneCancel
            // 
            TimezoneCancel.Location = new System.Drawing.Point(393, 126);
            TimezoneCancel.Name = "TimezoneCancel";
            TimezoneCancel.Size = new System.Drawing.Size(66, 21);
            TimezoneCancel.TabIndex = 3;
            TimezoneCancel.Text = "&Cancel";
            TimezoneCancel.UseVisualStyleBackColor = true;
            TimezoneCancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // TimezoneOK
            // 
            TimezoneOK.Location = new System.Drawing.Point(303, 126);
            TimezoneOK.Name = "TimezoneOK";
            TimezoneOK.Size = new System.Drawing.Size(66, 21);
            TimezoneOK.TabIndex = 2;
            TimezoneOK.Text = "&OK";
            TimezoneOK.UseVisualStyleBackColor = true;
            TimezoneOK.Click += new System.EventHandler(this.OnOK);
            // 
            // TimezoneComboBox
            // 
            this.TimezoneComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TimezoneComboBox.FormattingEnabled = true;
            this.TimezoneComboBox.Location = new System.Drawing.Point(16, 52);
            this.TimezoneComboBox.Name = "TimezoneComboBox";
            this.TimezoneComboBox.Size = new System.Drawing.Size(442, 21);
            this.TimezoneComboBox.TabIndex = 0;
            // 
            // TimezoneDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(481, 159);
            this.Controls.Add(this.TimezoneComboBox);
            this.Controls.Add(this.TimezoneOK);
            this.Controls.Add(this.TimezoneCancel);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimezoneDialog";
            this.ShowInTaskbar = false;
            this.Text = "Select Time Zone";
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
