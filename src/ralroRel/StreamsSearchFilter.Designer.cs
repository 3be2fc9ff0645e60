namespace ralroRel
{
    partial class StreamsSearchFilter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.comboBoxFindText = new System.Windows.Forms.ComboBox();
            this.buttonFindNext = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.checkBoxBackward = new System.Windows.Forms.CheckBox();
            this.labelNoMatch = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comboBoxFindText
            // 
            this.comboBoxFindText.FormattingEnabled = true;
            this.comboBoxFindText.Location = new System.Drawing.Point(10, 10);
            this.comboBoxFindText.Name = "comboBoxFindText";
            this.comboBoxFindText.Size = new System.Drawing.Size(240, 29);
            this.comboBoxFindText.TabIndex = 1;
            this.comboBoxFindText.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelectedIndexChanged);
            this.comboBoxFindText.TextUpdate += new System.EventHandler(this.OnComboBoxTextUpdated);
            // 
            // buttonFindNext
            // 
            this.buttonFindNext.Location = new System.Drawing.Point(260, 9);
            this.buttonFindNext.Name = "buttonFindNext";
            this.buttonFindNext.Size = new System.Drawing.Size(80, 23);
            this.buttonFindNext.TabIndex = 2;
            this.buttonFindNext.Text = "Find Next";
            this.buttonFindNext.UseVisualStyleBackColor = true;
            this.buttonFindNext.Click += new System.EventHandler(this.OnFindNext);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(260, 58);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(80, 23);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.OnClose);
            // 
            // checkBoxBackward
            // 
            this.checkBoxBackward.AutoSize = true;
            this.checkBoxBackward.Location = new System.Drawing.Point(11, 40);
            this.checkBoxBackward.Name = "checkBoxBackward";
            this.checkBoxBackward.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBackward.TabIndex = 4;
            this.checkBoxBackward.Text = "Backward direction";
            this.checkBoxBackward.UseVisualStyleBackColor = true;
            // 
            // labelNoMatch
            // 
            this.labelNoMatch.AutoSize = true;
            this.labelNoMatch.ForeColor = System.Drawing.Color.Red;
            this.labelNoMatch.Location = new System.Drawing.Point(10, 70);
            this.labelNoMatch.Name = "labelNoMatch";
            this.labelNoMatch.Size = new System.Drawing.Size(71, 13);
            this.labelNoMatch.TabIndex = 5;
            this.labelNoMatch.Text = "Can't find the text";
            // 
            // StreamsSearchFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(350, 90);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonFindNext);
            this.Controls.Add(this.comboBoxFindText);
            this.Controls.Add(this.checkBoxBackward);
            this.Controls.Add(this.labelNoMatch);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StreamsSearchFilter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Find text";
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxFindText;
        private System.Windows.Forms.Button buttonFindNext;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.CheckBox checkBoxBackward;
        private System.Windows.Forms.Label labelNoMatch;
    }
}
