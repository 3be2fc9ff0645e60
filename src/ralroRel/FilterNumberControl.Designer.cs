namespace ralroRel
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public partial class FilterNumberControl : UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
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
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FilterNumberControl));
			this.LabelDescription = new Label();
			this.ButtonClearFilter = new CustomControls.FlatButton();
			this.TextBoxFilterNumber = new CustomControls.FilterTextBox();
			base.SuspendLayout();
			this.LabelDescription.BackColor = SystemColors.Window;
			this.LabelDescription.BorderStyle = BorderStyle.FixedSingle;
			this.LabelDescription.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.LabelDescription.Location = new Point(-1, -1);
			this.LabelDescription.Name = "LabelDescription";
			this.LabelDescription.Size = new Size(337, 22);
			this.LabelDescription.TabIndex = 1;
			this.LabelDescription.Text = "Text";
			this.LabelDescription.TextAlign = ContentAlignment.MiddleLeft;
			this.ButtonClearFilter.BackColor = SystemColors.Window;
			this.ButtonClearFilter.BackgroundImageLayout = ImageLayout.None;
			this.ButtonClearFilter.FlatAppearance.BorderColor = SystemColors.Control;
			this.ButtonClearFilter.FlatAppearance.BorderSize = 0;
			this.ButtonClearFilter.FlatStyle = FlatStyle.Flat;
			this.ButtonClearFilter.Image = (Image)componentResourceManager.GetObject("ButtonClearFilter.Image");
			this.ButtonClearFilter.Location = new Point(315, 21);
			this.ButtonClearFilter.Name = "ButtonClearFilter";
			this.ButtonClearFilter.Size = new Size(19, 19);
			this.ButtonClearFilter.TabIndex = 3;
			this.ButtonClearFilter.UseVisualStyleBackColor = false;
			this.ButtonClearFilter.Click += new System.EventHandler(this.OnButtonClearFilterClicked);
			this.TextBoxFilterNumber.BackColor = SystemColors.Window;
			this.TextBoxFilterNumber.BackColorNoneEmpty = Color.LightBlue;
			this.TextBoxFilterNumber.BorderStyle = BorderStyle.None;
			this.TextBoxFilterNumber.Location = new Point(0, 22);
			this.TextBoxFilterNumber.Name = "TextBoxFilterNumber";
			this.TextBoxFilterNumber.Size = new Size(315, 15);
			this.TextBoxFilterNumber.TabIndex = 2;
			this.TextBoxFilterNumber.TextColorEmpty = Color.Gray;
			this.TextBoxFilterNumber.TextEmpty = null;
			this.TextBoxFilterNumber.FilterTextChanged += new System.EventHandler(this.OnFilterTextChanged);
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			this.BorderStyle = BorderStyle.FixedSingle;
			base.Controls.Add(this.ButtonClearFilter);
			base.Controls.Add(this.TextBoxFilterNumber);
			base.Controls.Add(this.LabelDescription);
			this.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.Name = "FilterNumberControl";
			base.Size = new Size(335, 42);
			base.Load += new System.EventHandler(this.OnLoad);
			base.Resize += new System.EventHandler(this.OnResize);
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		#endregion
		private Label LabelDescription;
		private CustomControls.FilterTextBox TextBoxFilterNumber;
		private CustomControls.FlatButton ButtonClearFilter;
	}
}
