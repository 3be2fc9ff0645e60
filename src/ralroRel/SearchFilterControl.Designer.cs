using System;

namespace ralroRel
{
    partial class SearchFilterControl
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterStreamControl));
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.comboBoxFindText = new System.Windows.Forms.ComboBox();
            this.buttonFindPrevious = new CustomControls.FlatButton();
            this.buttonFindNext = new CustomControls.FlatButton();
            this.buttonClose = new CustomControls.FlatButton();
            this.labelNoMatch = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comboBoxFindText
            // 
            this.comboBoxFindText.FormattingEnabled = true;
            this.comboBoxFindText.Location = new System.Drawing.Point(10, 10);
            this.comboBoxFindText.Name = "comboBoxFindText";
            this.comboBoxFindText.Size = new System.Drawing.Size(200, 29);
            this.comboBoxFindText.TabIndex = 1;
            this.comboBoxFindText.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelectedIndexChanged);
            this.comboBoxFindText.TextUpdate += new System.EventHandler(this.OnComboBoxTextUpdated);
            // 
            // buttonFindPrevious
            // 
            this.buttonFindPrevious.BackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonFindPrevious.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonFindPrevious.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.buttonFindPrevious.FlatAppearance.BorderSize = 0;
            this.buttonFindPrevious.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFindPrevious.Image = global::ralroRel.Properties.Resources.FindPrevious;
            this.buttonFindPrevious.Location = new System.Drawing.Point(220, 10);
            this.buttonFindPrevious.Name = "ButtonFindPrevious";
            this.buttonFindPrevious.Size = new System.Drawing.Size(19, 19);
            this.buttonFindPrevious.TabIndex = 2;
            this.buttonFindPrevious.UseVisualStyleBackColor = false;
            this.buttonFindPrevious.Click += new System.EventHandler(this.OnFindPrevious);
            // 
            // buttonFindNext
            // 
            this.buttonFindNext.BackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonFindNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonFindNext.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.buttonFindNext.FlatAppearance.BorderSize = 0;
            this.buttonFindNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFindNext.Image = global::ralroRel.Properties.Resources.FindNext;
            this.buttonFindNext.Location = new System.Drawing.Point(245, 10);
            this.buttonFindNext.Name = "ButtonFindNext";
            this.buttonFindNext.Size = new System.Drawing.Size(19, 19);
            this.buttonFindNext.TabIndex = 3;
            this.buttonFindNext.UseVisualStyleBackColor = false;
            this.buttonFindNext.Click += new System.EventHandler(this.OnFindNext);
            // 
            // buttonClose
            // 
            this.buttonClose.BackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonClose.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.buttonClose.FlatAppearance.BorderSize = 0;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClose.Image = global::ralroRel.Properties.Resources.close;
            this.buttonClose.Location = new System.Drawing.Point(270, 10);
            this.buttonClose.Name = "ButtonClose";
            this.buttonClose.Size = new System.Drawing.Size(19, 19);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.UseVisualStyleBackColor = false;
            this.buttonClose.Click += new System.EventHandler(this.OnClose);
            // 
            // labelNoMatch
            // 
            this.labelNoMatch.AutoSize = true;
            this.labelNoMatch.ForeColor = System.Drawing.Color.Red;
            this.labelNoMatch.Location = new System.Drawing.Point(10, 50);
            this.labelNoMatch.Name = "labelNoMatch";
            this.labelNoMatch.Size = new System.Drawing.Size(71, 13);
            this.labelNoMatch.TabIndex = 5;
            this.labelNoMatch.Text = "Can't find the text";
            // 
            // SearchFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonFindPrevious);
            this.Controls.Add(this.buttonFindNext);
            this.Controls.Add(this.comboBoxFindText);
            this.Controls.Add(this.labelNoMatch);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "StreamsSearchFilter";
            this.Size = new System.Drawing.Size(310, 70);
            this.Text = "Find text";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxFindText;
        private CustomControls.FlatButton buttonFindPrevious;
        private CustomControls.FlatButton buttonFindNext;
        private CustomControls.FlatButton buttonClose;
        private System.Windows.Forms.Label labelNoMatch;
    }
}
