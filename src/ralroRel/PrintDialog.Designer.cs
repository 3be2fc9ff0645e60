using System;
using System.Windows.Forms;

namespace ralroRel
{
    partial class PrintDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintDialog));
            this.GroupBoxPrinter = new System.Windows.Forms.GroupBox();
            this.ComboBoxPrinter = new System.Windows.Forms.ComboBox();
            this.ComboBoxOrientation = new System.Windows.Forms.ComboBox();
            this.GroupBoxWhatToPrint = new System.Windows.Forms.GroupBox();
            this.CheckBoxMessageDetails = new System.Windows.Forms.CheckBox();
            this.CheckboxSignaling = new System.Windows.Forms.CheckBox();
            this.CheckboxIncludeTimestamp = new System.Windows.Forms.CheckBox();
            this.ButtonPrint = new System.Windows.Forms.Button();
            this.PanelPrintOptions = new System.Windows.Forms.Panel();
            this.PanelPrinting = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.LabelPrintProgress = new System.Windows.Forms.Label();
            this.GroupBoxPrinter.SuspendLayout();
            this.GroupBoxWhatToPrint.SuspendLayout();
            this.PanelPrintOptions.SuspendLayout();
            this.PanelPrinting.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelPrintOptions
            // 
            this.PanelPrintOptions.Controls.Add(this.GroupBoxPrinter);
            this.PanelPrintOptions.Controls.Add(this.ButtonPrint);
            this.PanelPrintOptions.Controls.Add(this.GroupBoxWhatToPrint);
            this.PanelPrintOptions.Location = new System.Drawing.Point(0, 0);
            this.PanelPrintOptions.Name = "PanelPrintOptions";
            this.PanelPrintOptions.Size = new System.Drawing.Size(460, 245);
            this.PanelPrintOptions.TabIndex = 4;
            // 
            // GroupBoxPrinter
            // 
            this.GroupBoxPrinter.Controls.Add(this.ComboBoxPrinter);
            this.GroupBoxPrinter.Controls.Add(this.ComboBoxOrientation);
            this.GroupBoxPrinter.Location = new System.Drawing.Point(9, 8);
            this.GroupBoxPrinter.Name = "GroupBoxPrinter";
            this.GroupBoxPrinter.Size = new System.Drawing.Size(442, 96);
            this.GroupBoxPrinter.TabIndex = 0;
            this.GroupBoxPrinter.TabStop = false;
            this.GroupBoxPrinter.Text = "Print options";
            // 
            // ComboBoxPrinter
            // 
            this.ComboBoxPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxPrinter.FormattingEnabled = true;
            this.ComboBoxPrinter.Location = new System.Drawing.Point(18, 24);
            this.ComboBoxPrinter.Name = "ComboBoxPrinter";
            this.ComboBoxPrinter.Size = new System.Drawing.Size(406, 29);
            this.ComboBoxPrinter.TabIndex = 0;
            // 
            // ComboBoxOrientation
            // 
            this.ComboBoxOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxOrientation.FormattingEnabled = true;
            this.ComboBoxOrientation.Location = new System.Drawing.Point(18, 60);
            this.ComboBoxOrientation.Name = "ComboBoxOrientation";
            this.ComboBoxOrientation.Size = new System.Drawing.Size(406, 29);
            this.ComboBoxOrientation.TabIndex = 0;
            // 
            // GroupBoxWhatToPrint
            // 
            this.GroupBoxWhatToPrint.Controls.Add(this.CheckBoxMessageDetails);
            this.GroupBoxWhatToPrint.Controls.Add(this.CheckboxSignaling);
            this.GroupBoxWhatToPrint.Controls.Add(this.CheckboxIncludeTimestamp);
            this.GroupBoxWhatToPrint.Location = new System.Drawing.Point(9, 105);
            this.GroupBoxWhatToPrint.Name = "GroupBoxWhatToPrint";
            this.GroupBoxWhatToPrint.Size = new System.Drawing.Size(442, 85);
            this.GroupBoxWhatToPrint.TabIndex = 1;
            this.GroupBoxWhatToPrint.TabStop = false;
            this.GroupBoxWhatToPrint.Text = "What to print";
            // 
            // CheckboxSignaling
            // 
            this.CheckboxSignaling.AutoSize = true;
            this.CheckboxSignaling.Location = new System.Drawing.Point(18, 24);
            this.CheckboxSignaling.Name = "CheckboxSignaling";
            this.CheckboxSignaling.Size = new System.Drawing.Size(200, 25);
            this.CheckboxSignaling.TabIndex = 0;
            this.CheckboxSignaling.Text = "Signaling message flow";
            this.CheckboxSignaling.UseVisualStyleBackColor = true;
            this.CheckboxSignaling.CheckedChanged += new System.EventHandler(OnCheckboxChanged);
            // 
            // CheckboxIncludeTimestamp
            // 
            this.CheckboxIncludeTimestamp.AutoSize = true;
            this.CheckboxIncludeTimestamp.Location = new System.Drawing.Point(218, 24);
            this.CheckboxIncludeTimestamp.Name = "CheckboxIncludeTimestamp";
            this.CheckboxIncludeTimestamp.Size = new System.Drawing.Size(200, 25);
            this.CheckboxIncludeTimestamp.TabIndex = 0;
            this.CheckboxIncludeTimestamp.Text = "Include time column";
            this.CheckboxIncludeTimestamp.UseVisualStyleBackColor = true;
            // 
            // CheckBoxMessageDetails
            // 
            this.CheckBoxMessageDetails.AutoSize = true;
            this.CheckBoxMessageDetails.Location = new System.Drawing.Point(18, 52);
            this.CheckBoxMessageDetails.Name = "CheckBoxMessageDetails";
            this.CheckBoxMessageDetails.Size = new System.Drawing.Size(200, 25);
            this.CheckBoxMessageDetails.TabIndex = 1;
            this.CheckBoxMessageDetails.Text = "Message details";
            this.CheckBoxMessageDetails.UseVisualStyleBackColor = true;
            this.CheckBoxMessageDetails.CheckedChanged += new System.EventHandler(OnCheckboxChanged);
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.Location = new System.Drawing.Point(355, 200);
            this.ButtonPrint.Name = "ButtonPrint";
            this.ButtonPrint.Size = new System.Drawing.Size(96, 33);
            this.ButtonPrint.TabIndex = 3;
            this.ButtonPrint.Text = "&Print";
            this.ButtonPrint.UseVisualStyleBackColor = true;
            this.ButtonPrint.Click += new System.EventHandler(OnButtonPrint);
            // 
            // PanelPrinting
            // 
            this.PanelPrinting.Controls.Add(this.LabelPrintProgress);
            this.PanelPrinting.Controls.Add(this.buttonCancel);
            this.PanelPrinting.Location = new System.Drawing.Point(0, 0);
            this.PanelPrinting.Name = "PanelPrinting";
            this.PanelPrinting.Size = new System.Drawing.Size(460, 245);
            this.PanelPrinting.TabIndex = 5;
            // 
            // LabelPrintProgress
            // 
            this.LabelPrintProgress.Location = new System.Drawing.Point(0, 60);
            this.LabelPrintProgress.Name = "LabelPrintProgress";
            this.LabelPrintProgress.Size = new System.Drawing.Size(460, 49);
            this.LabelPrintProgress.TabIndex = 5;
            this.LabelPrintProgress.Text = "Processing page ";
            this.LabelPrintProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(182, 180);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(96, 33);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(OnButtonCancel);
            // 
            // PrintDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(460, 245);
            this.Controls.Add(this.PanelPrinting);
            this.Controls.Add(this.PanelPrintOptions);
            this.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintDialog";
            this.ShowInTaskbar = false;
            this.Text = "anynode ObraNix Print Signaling";
            this.Load += new System.EventHandler(OnLoad);
            this.GroupBoxPrinter.ResumeLayout(false);
            this.GroupBoxWhatToPrint.ResumeLayout(false);
            this.GroupBoxWhatToPrint.PerformLayout();
            this.PanelPrintOptions.ResumeLayout(false);
            this.PanelPrinting.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private GroupBox GroupBoxPrinter;
        private ComboBox ComboBoxPrinter;
        private ComboBox ComboBoxOrientation;
        private Button ButtonPrint;
        private GroupBox GroupBoxWhatToPrint;
        private CheckBox CheckBoxMessageDetails;
        private CheckBox CheckboxSignaling;
        private CheckBox CheckboxIncludeTimestamp;
        private Panel PanelPrintOptions;
        private Panel PanelPrinting;
        private Label LabelPrintProgress;
        private Button buttonCancel;
    }
}
