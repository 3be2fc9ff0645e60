/*
 * A modal WinForms dialog that collects a host, port, HTTPS and launch flags, credentials and an
 * optional configuration choice, and exposes them as properties that read and write the controls
 * directly. The caller sets the properties, calls AddConfiguration for each choice and sets
 * Partial before showing the form, because OnLoad reads the combo item count and Partial once to
 * hide the configuration group and the warning panel and to shrink the form. OK stays disabled
 * while the host box is empty, and Enter and Escape are routed to the OK and Cancel handlers,
 * which set DialogResult and close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Principal;
using System.Resources;

namespace ralroRel
{
	public class ShowConfigurationDialog : Form
	{
		/// <summary>
		/// Pairs a combo box caption with the value GetConfiguration returns; ToString gives
		/// DisplayText so the ComboBox shows the caption.
		/// </summary>
		private class ConfigurationItem
		{
			private string DisplayText { get; set; }
			public string Data { get; private set; }

			public ConfigurationItem(string DisplayText, string Data)
			{
				this.DisplayText = DisplayText;
				this.Data = Data;
			}

			public override string ToString()
			{
				return this.DisplayText;
			}
		}

		private IContainer components;
		private CustomControls.GroupListView GroupListViewAddress;
		private CheckBox CheckBoxLaunchFrontend;
		private CheckBox CheckBoxUseHttps;
		private NumericUpDown NumericUpDownPort;
		private Label LabelPort;
		private TextBox TextBoxHost;
		private Label LabelHost;
		private CustomControls.GroupListView GroupListViewCredentials;
		private CheckBox CheckBoxStoreCredentials;
		private TextBox TextBoxPassword;
		private Label LabelPassword;
		private TextBox TextboxUsername;
		private Label LabelUsername;
		private CustomControls.GroupListView GroupListViewConfiguration;
		private ComboBox ComboBoxConfiguration;
		private Panel PanelWarning;
		private Label LabelWarning;
		private Button OK;
		private Button Cancel;

		/// <summary>
		/// InitializeComponent must run first because it creates the group controls; the frame
		/// indent of 1 replaces the designer's 5, and each group gets a header from the resources.
		/// </summary>
		public ShowConfigurationDialog()
		{
			this.InitializeComponent();
			
			this.GroupListViewAddress.FrameIndent = 1;
			this.GroupListViewAddress.GroupItems.Add(new CustomControls.GroupListView.Group(Properties.Resources.GroupShowConfigurationAddress));
		
			this.GroupListViewCredentials.FrameIndent = 1;
			this.GroupListViewCredentials.GroupItems.Add(new CustomControls.GroupListView.Group(Properties.Resources.GroupShowConfigurationCredentials));

			this.GroupListViewConfiguration.FrameIndent = 1;
			this.GroupListViewConfiguration.GroupItems.Add(new CustomControls.GroupListView.Group(Properties.Resources.GroupShowConfigurationSelectConfiguration));
		}

		public string Host
		{
			get { return this.TextBoxHost.Text; }
			set { this.TextBoxHost.Text = value; }
		}

		/// <summary>
		/// The control is limited to 1–65535, so setting a value outside that range throws instead
		/// of clamping.
		/// </summary>
		public uint Port
		{
			get { return (uint)this.NumericUpDownPort.Value; }
			set { this.NumericUpDownPort.Value = value; }
		}

		public bool UseHttps
		{
			get { return this.CheckBoxUseHttps.Checked; }
			set { this.CheckBoxUseHttps.Checked = value; }
		}

		/// <summary>
		/// Enables or disables the launch check box without changing its checked state.
		/// </summary>
		public bool LaunchFrontendPossible
		{
			get { return this.CheckBoxLaunchFrontend.Enabled; }
			set { this.CheckBoxLaunchFrontend.Enabled = value; }
		}

		public bool LaunchFrontend
		{
			get { return this.CheckBoxLaunchFrontend.Checked; }
			set { this.CheckBoxLaunchFrontend.Checked = value; }
		}

		public string Username
		{
			get { return this.TextboxUsername.Text; }
			set { this.TextboxUsername.Text = value; }
		}

		public string Password
		{
			get { return this.TextBoxPassword.Text; }
			set { this.TextBoxPassword.Text = value; }
		}

		/// <summary>
		/// Only read in OnLoad: when false the warning panel is hidden and its height removed, so
		/// it must be set before the form loads.
		/// </summary>
		public bool Partial { get; set; }

		public bool StoreCredentials
		{
			get { return this.CheckBoxStoreCredentials.Checked; }
			set { this.CheckBoxStoreCredentials.Checked = value; }
		}

		/// <summary>
		/// Resets the selection to index 0 on every call, so the first added item stays selected.
		/// </summary>
		public void AddConfiguration(string DisplayText, string Data)
		{
			this.ComboBoxConfiguration.Items.Add(new ConfigurationItem(DisplayText, Data));
			this.ComboBoxConfiguration.SelectedIndex = 0;
		}

		/// <summary>
		/// Returns an empty string when nothing is selected or the item is not a ConfigurationItem.
		/// </summary>
		public string GetConfiguration()
		{
			string ret = "";
			if (this.ComboBoxConfiguration.SelectedIndex != -1)
			{
				ConfigurationItem item = this.ComboBoxConfiguration.Items[this.ComboBoxConfiguration.SelectedIndex]as ConfigurationItem;
				if (item != null)
				{
					ret = item.Data;
				}
			}
			return ret;
		}

		#region Event Handler

		private void OnLoad(object sender, EventArgs e)
		{
			const float dpiStd = 96f;
			const float dpiVis = 120f;
			Graphics gfx = this.CreateGraphics();

			// Only an exact 120 DPI triggers scaling, by 120 / 96 = 1.25; every other DPI is left
			// to AutoScaleMode.
			if (gfx.DpiX == dpiVis)
			{
				this.ScaleManual(this, gfx.DpiX / dpiStd);
			}

			if (this.ComboBoxConfiguration.Items.Count < 2)
			{
				// Gap from the bottom of the credentials group to the bottom of the configuration
				// group. With designer values, 278 + 55 - (154 + 122) = 57 px is cut from the
				// warning panel position, the buttons and the form height.
				int groupConfigurationHeight = this.GroupListViewConfiguration.Height + this.GroupListViewConfiguration.Location.Y - (this.GroupListViewCredentials.Location.Y + this.GroupListViewCredentials.Height);
				this.GroupListViewConfiguration.Visible = false;
				this.PanelWarning.Location = new Point(this.PanelWarning.Location.X, this.PanelWarning.Location.Y - groupConfigurationHeight);
				this.OK.Location = new Point(this.OK.Location.X, this.OK.Location.Y - groupConfigurationHeight);
				this.Cancel.Location = new Point(this.Cancel.Location.X, this.Cancel.Location.Y - groupConfigurationHeight);
				this.Size = new Size(this.Width, this.Height - groupConfigurationHeight);
			}

			// Runs after the configuration step, so with both hidden the buttons move up by 57 +
			// 40 = 97 px at designer sizes.
			if (!this.Partial)
			{
				this.PanelWarning.Visible = false;
				this.OK.Location = new Point(this.OK.Location.X, this.OK.Location.Y - this.PanelWarning.Height);
				this.Cancel.Location = new Point(this.Cancel.Location.X, this.Cancel.Location.Y - this.PanelWarning.Height);
				this.Size = new Size(this.Width, this.Height - this.PanelWarning.Height);
			}
			// Setting an empty host never raises TextChanged, so this call disables OK when no
			// host was set.
			this.OnHostOrPortChanged(this.TextBoxHost, EventArgs.Empty);
		}

		/// <summary>
		/// Scales the control and all descendants, truncating each coordinate; at 1.25 the OK
		/// button at (354, 382) moves to (442, 477).
		/// </summary>
		private void ScaleManual(Control Ctrl, double Factor)
		{
			Ctrl.Location = new Point((int)(Ctrl.Location.X * Factor), (int)(Ctrl.Location.Y * Factor));
			Ctrl.Size = new Size((int)(Ctrl.Width * Factor), (int)(Ctrl.Height * Factor));
			foreach (Control Child in Ctrl.Controls)
			{
				ScaleManual(Child, Factor);
			}
		}

		private void OnHostOrPortChanged(object sender, EventArgs e)
		{
			this.OK.Enabled = (string.IsNullOrEmpty(this.TextBoxHost.Text) == false);
		}

		private void OnCancel(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void OnOK(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion // Event Handler

		/// <summary>
		/// Enter is always consumed, even when OK is disabled, so it never reaches the focused
		/// control.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message Msg, Keys KeyData)
		{
			if (KeyData == Keys.Escape)
			{
				this.OnCancel(this, EventArgs.Empty);
				return true;
			}
			else if (KeyData == Keys.Enter)
			{
				if (this.OK.Enabled)
				{
					this.OnOK(this, EventArgs.Empty);
				}
				return true;
			}
			return base.ProcessCmdKey(ref Msg, KeyData);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Wires TextChanged on the host box, the button Click events and Load to the handlers
		/// above.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PropertiesDialog));
			this.GroupListViewAddress = new CustomControls.GroupListView();
			this.CheckBoxLaunchFrontend = new CheckBox();
			this.CheckBoxUseHttps = new CheckBox();
			this.NumericUpDownPort = new NumericUpDown();
			this.LabelPort = new Label();
			this.TextBoxHost = new TextBox();
			this.LabelHost = new Label();
			this.GroupListViewCredentials = new CustomControls.GroupListView();
			this.CheckBoxStoreCredentials = new CheckBox();
			this.TextBoxPassword = new TextBox();
			this.LabelPassword = new Label();
			this.TextboxUsername = new TextBox();
			this.LabelUsername = new Label();
			this.GroupListViewConfiguration = new CustomControls.GroupListView();
			this.ComboBoxConfiguration = new ComboBox();
			this.PanelWarning = new Panel();
			this.LabelWarning = new Label();
			this.OK = new Button();
			this.Cancel = new Button();
			this.GroupListViewAddress.SuspendLayout();
			this.GroupListViewCredentials.SuspendLayout();
			this.PanelWarning.SuspendLayout();
			this.SuspendLayout();
			// 
			// GroupListViewAddress
			// 
			this.GroupListViewAddress.BackColor = SystemColors.Window;
			this.GroupListViewAddress.Controls.Add(this.CheckBoxLaunchFrontend);
			this.GroupListViewAddress.Controls.Add(this.CheckBoxUseHttps);
			this.GroupListViewAddress.Controls.Add(this.NumericUpDownPort);
			this.GroupListViewAddress.Controls.Add(this.LabelPort);
			this.GroupListViewAddress.Controls.Add(this.TextBoxHost);
			this.GroupListViewAddress.Controls.Add(this.LabelHost);
			this.GroupListViewAddress.FrameIndent = 5;
			this.GroupListViewAddress.Location = new Point(10, 5);
			this.GroupListViewAddress.Name = "GroupListViewAddress";
			this.GroupListViewAddress.RowHeight = 18;
			this.GroupListViewAddress.Size = new Size(532, 146);
			this.GroupListViewAddress.TabIndex = 0;
			// 
			// CheckBoxLaunchFrontend
			// 
			this.CheckBoxLaunchFrontend.AutoSize = true;
			this.CheckBoxLaunchFrontend.Location = new Point(24, 126);
			this.CheckBoxLaunchFrontend.Name = "CheckBoxLauchFrontend";
			this.CheckBoxLaunchFrontend.Size = new Size(218, 23);
			this.CheckBoxLaunchFrontend.TabIndex = 5;
			this.CheckBoxLaunchFrontend.Text = "Automatically launch anynode Frontend";
			this.CheckBoxLaunchFrontend.UseVisualStyleBackColor = true;
			// 
			// CheckBoxUseHttps
			// 
			this.CheckBoxUseHttps.AutoSize = true;
			this.CheckBoxUseHttps.Location = new Point(24, 100);
			this.CheckBoxUseHttps.Name = "CheckBoxUseHttps";
			this.CheckBoxUseHttps.Size = new Size(218, 23);
			this.CheckBoxUseHttps.TabIndex = 5;
			this.CheckBoxUseHttps.Text = "Use secure connection (requires matching certificate in Windows certificate store)";
			this.CheckBoxUseHttps.UseVisualStyleBackColor = true;
			// 
			// NumericUpDownPort
			// 
			this.NumericUpDownPort.Location = new Point(204, 68);
			this.NumericUpDownPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
			this.NumericUpDownPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.NumericUpDownPort.Name = "NumericUpDownPort";
			this.NumericUpDownPort.Size = new Size(304, 25);
			this.NumericUpDownPort.TabIndex = 4;
			this.NumericUpDownPort.Value = new decimal(new int[] { 8080, 0, 0, 0 });
			// 
			// LabelPort
			// 
			this.LabelPort.AutoSize = true;
			this.LabelPort.Location = new Point(20, 73);
			this.LabelPort.Name = "LabelPort";
			this.LabelPort.Size = new Size(37, 19);
			this.LabelPort.TabIndex = 3;
			this.LabelPort.Text = "Port:";
			// 
			// TextBoxHost
			// 
			this.TextBoxHost.BorderStyle = BorderStyle.FixedSingle;
			this.TextBoxHost.Location = new Point(204, 32);
			this.TextBoxHost.Name = "TextBoxHost";
			this.TextBoxHost.Size = new Size(304, 25);
			this.TextBoxHost.TabIndex = 2;
			this.TextBoxHost.TextChanged += new EventHandler(this.OnHostOrPortChanged);
			// 
			// LabelHost
			// 
			this.LabelHost.AutoSize = true;
			this.LabelHost.Location = new Point(20, 35);
			this.LabelHost.Name = "LabelHost";
			this.LabelHost.Size = new Size(163, 19);
			this.LabelHost.TabIndex = 1;
			this.LabelHost.Text = "Host name or IP address:";
			// 
			// GroupListViewCredentials
			// 
			this.GroupListViewCredentials.BackColor = SystemColors.Window;
			this.GroupListViewCredentials.Controls.Add(this.CheckBoxStoreCredentials);
			this.GroupListViewCredentials.Controls.Add(this.TextBoxPassword);
			this.GroupListViewCredentials.Controls.Add(this.LabelPassword);
			this.GroupListViewCredentials.Controls.Add(this.TextboxUsername);
			this.GroupListViewCredentials.Controls.Add(this.LabelUsername);
			this.GroupListViewCredentials.FrameIndent = 5;
			this.GroupListViewCredentials.Location = new Point(10, 154);
			this.GroupListViewCredentials.Name = "GroupListViewCredentials";
			this.GroupListViewCredentials.RowHeight = 18;
			this.GroupListViewCredentials.Size = new Size(532, 122);
			this.GroupListViewCredentials.TabIndex = 1;
			// 
			// CheckBoxStoreCredentials
			// 
			this.CheckBoxStoreCredentials.AutoSize = true;
			this.CheckBoxStoreCredentials.Location = new Point(24, 100);
			this.CheckBoxStoreCredentials.Name = "CheckBoxStoreCredentials";
			this.CheckBoxStoreCredentials.Size = new Size(218, 23);
			this.CheckBoxStoreCredentials.TabIndex = 5;
			this.CheckBoxStoreCredentials.Text = "Store Username and Password";
			this.CheckBoxStoreCredentials.UseVisualStyleBackColor = true;
			// 
			// TextBoxPassword
			// 
			this.TextBoxPassword.BorderStyle = BorderStyle.FixedSingle;
			this.TextBoxPassword.Location = new Point(204, 68);
			this.TextBoxPassword.Name = "TextBoxPassword";
			this.TextBoxPassword.Size = new Size(304, 25);
			this.TextBoxPassword.TabIndex = 4;
			this.TextBoxPassword.UseSystemPasswordChar = true;
			// 
			// LabelPassword
			// 
			this.LabelPassword.AutoSize = true;
			this.LabelPassword.Location = new Point(20, 73);
			this.LabelPassword.Name = "LabelPassword";
			this.LabelPassword.Size = new Size(70, 19);
			this.LabelPassword.TabIndex = 3;
			this.LabelPassword.Text = "Password:";
			// 
			// TextboxUsername
			// 
			this.TextboxUsername.BorderStyle = BorderStyle.FixedSingle;
			this.TextboxUsername.Location = new Point(204, 32);
			this.TextboxUsername.Name = "TextboxUsername";
			this.TextboxUsername.Size = new Size(304, 25);
			this.TextboxUsername.TabIndex = 2;
			// 
			// LabelUsername
			// 
			this.LabelUsername.AutoSize = true;
			this.LabelUsername.Location = new Point(20, 35);
			this.LabelUsername.Name = "LabelUsername";
			this.LabelUsername.Size = new Size(74, 19);
			this.LabelUsername.TabIndex = 1;
			this.LabelUsername.Text = "Username:";
			// 
			// GroupListViewConfiguration
			// 
			this.GroupListViewConfiguration.BackColor = SystemColors.Window;
			this.GroupListViewConfiguration.Controls.Add(this.ComboBoxConfiguration);
			this.GroupListViewConfiguration.FrameIndent = 5;
			this.GroupListViewConfiguration.Location = new Point(10, 278);
			this.GroupListViewConfiguration.Name = "GroupListViewConfiguration";
			this.GroupListViewConfiguration.RowHeight = 18;
			this.GroupListViewConfiguration.Size = new Size(532, 55);
			this.GroupListViewConfiguration.TabIndex = 0;
			// 
			// ComboBoxConfiguration
			// 
			this.ComboBoxConfiguration.DropDownStyle = ComboBoxStyle.DropDownList;
			this.ComboBoxConfiguration.FlatStyle = FlatStyle.Flat;
			this.ComboBoxConfiguration.FormattingEnabled = true;
			this.ComboBoxConfiguration.Location = new Point(20, 27);
			this.ComboBoxConfiguration.Name = "ComboBoxConfiguration";
			this.ComboBoxConfiguration.Size = new Size(490, 21);
			this.ComboBoxConfiguration.TabIndex = 0;
			// 
			// PanelWarning
			// 
			this.PanelWarning.BackColor = SystemColors.Window;
			this.PanelWarning.BorderStyle = BorderStyle.FixedSingle;
			this.PanelWarning.Controls.Add(this.LabelWarning);
			this.PanelWarning.Location = new Point(10, 336);
			this.PanelWarning.Name = "DataAsciiPanel";
			this.PanelWarning.Size = new Size(532, 40);
			this.PanelWarning.TabIndex = 0;
			// 
			// LabelWarning
			// 
			this.LabelWarning.AutoSize = false;
			this.LabelWarning.Font = new Font("Segoe UI", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.LabelWarning.ForeColor = Color.Red;
			this.LabelWarning.Location = new Point(0, 0);
			this.LabelWarning.Name = "LabelUsername";
			this.LabelWarning.Size = new Size(532, 40);
			this.LabelWarning.TabIndex = 0;
			this.LabelWarning.Text = "This is a selective trace and does not contain all configuration objects.";
			this.LabelWarning.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// OK
			// 
			this.OK.Location = new Point(354, 382);
			this.OK.Name = "OK";
			this.OK.Size = new Size(78, 26);
			this.OK.TabIndex = 2;
			this.OK.Text = "OK";
			this.OK.UseVisualStyleBackColor = true;
			this.OK.Click += new EventHandler(this.OnOK);
			// 
			// Cancel
			// 
			this.Cancel.Location = new Point(464, 382);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new Size(78, 26);
			this.Cancel.TabIndex = 3;
			this.Cancel.Text = "Cancel";
			this.Cancel.UseVisualStyleBackColor = true;
			this.Cancel.Click += new EventHandler(this.OnCancel);
			// 
			// ShowConfigurationDialog
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.ControlLightLight;
			this.ClientSize = new Size(553, 415);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.GroupListViewCredentials);
			this.Controls.Add(this.GroupListViewAddress);
			this.Controls.Add(this.GroupListViewConfiguration);
			this.Controls.Add(this.PanelWarning);
			this.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.Name = "FrontendAccessDialog";
			this.Text = "Show Configuration in anynode Frontend";
			this.Load += new EventHandler(this.OnLoad);
			this.GroupListViewAddress.ResumeLayout(false);
			this.GroupListViewAddress.PerformLayout();
			this.GroupListViewCredentials.ResumeLayout(false);
			this.GroupListViewCredentials.PerformLayout();
			this.PanelWarning.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

	}
}
