/*
 * A modal dialog that collects live trace settings: default mode, high volume messages, recording
 * only marked instances, writing a temporary file, and a memory usage threshold. Each setting is a
 * property read from and written to its control. On load the dialog may rescale itself, applies
 * the default-mode lock, and starts a one-second timer that rechecks memory usage. While usage is
 * at or above the threshold, a warning shows and Connect is disabled. Connect or Enter closes with
 * OK and Escape closes with Cancel, each stopping the timer first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralroRel
{
	//============================================================================================
	public class LiveTraceOptions : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox GroupBoxTraceOptions;
		private System.Windows.Forms.CheckBox CheckBoxHighVolumeData;
		private System.Windows.Forms.CheckBox CheckBoxMarkedStreams;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox GroupBoxSystemResources;
		private System.Windows.Forms.Label LabelPercent;
		private System.Windows.Forms.NumericUpDown NumericUpDownMemoryUsage;
		private System.Windows.Forms.Label LabelMemoryUsage;
		private System.Windows.Forms.Button ButtonConnect;
		private System.Windows.Forms.CheckBox CheckBoxUseDefaults;
		private System.Windows.Forms.Label LabelMemoryUsageToHigh;
		private System.Windows.Forms.CheckBox CheckBoxWriteTempFile;

		/// <summary>
		/// Polls once a second from OnLoad onward, so the Connect button follows memory usage
		/// changes while the dialog stays open.
		/// </summary>
		private Timer	m_DisplayTimer		 = new Timer();
		
		/// <summary>
		/// The checkbox states saved while default mode forces fixed values, so they can be
		/// restored when default mode is switched off.
		/// </summary>
		private bool	m_LastEnableHighVolume;
		private bool	m_LastMarkedStreams;

		//----------------------------------------------------------------------------------------
		public			LiveTraceOptions()
		{
			InitializeComponent();
		}

		//----------------------------------------------------------------------------------------
		public bool		UseDefaultTraceOptions
		{
			get { return CheckBoxUseDefaults.Checked; }
			set { CheckBoxUseDefaults.Checked = value; }
		}
		//----------------------------------------------------------------------------------------
		public bool		EnableHighVolume
		{
			get { return CheckBoxHighVolumeData.Checked; }
			set { CheckBoxHighVolumeData.Checked = value; }
		}
		//----------------------------------------------------------------------------------------
		public bool		MarkedStreams
		{
			get { return CheckBoxMarkedStreams.Checked; }
			set { CheckBoxMarkedStreams.Checked = value; }
		}
		//----------------------------------------------------------------------------------------
		public bool		WriteTempFile
		{
			get { return CheckBoxWriteTempFile.Checked; }
			set { CheckBoxWriteTempFile.Checked = value; }
		}
		//----------------------------------------------------------------------------------------
		public int		MemoryUsagePercentage
		{
			get { return (int) NumericUpDownMemoryUsage.Value; }
			set 
			{
				// Values out of range are ignored and the previous value stays. Minimum is 50 and
				// the maximum is left at the control's default of 100, so 30 keeps the current
				// value, which starts at 75.
				if (value >= NumericUpDownMemoryUsage.Minimum && value <= NumericUpDownMemoryUsage.Maximum)
					NumericUpDownMemoryUsage.Value = value; 
			}
		}
		//----------------------------------------------------------------------------------------
		private void	OnLoad(object sender, EventArgs e)
		{
			// Scaling only happens when the horizontal DPI is exactly 120. The factor is then
			// 120/96 = 1.25, so a control at X 44 moves to X 55.
			float	OriginalDPI = 96;	// set this to whatever you want when you layout the form
			float	CurrentDPI = 120;
			Graphics	g1 = this.CreateGraphics();

			// check if our computer runs at the larger DPI setting
			if( g1.DpiX == CurrentDPI )
			{   // scale all parent and children controls
				ScaleManual(this, g1.DpiX/OriginalDPI);
			}

			// get trace options
			m_LastEnableHighVolume	= CheckBoxHighVolumeData.Checked;
			m_LastMarkedStreams		= CheckBoxMarkedStreams.Checked;
			// High volume on with marked-only off is the same as the default set, so the default
			// box is ticked. The saved states above are captured first, because the handler may
			// run from CheckedChanged.
			if (CheckBoxHighVolumeData.Checked && !CheckBoxMarkedStreams.Checked)
				CheckBoxUseDefaults.Checked = true;

			// show new settings
			OnCheckBoxUseDefaulsChanged(sender, System.EventArgs.Empty);
			NumericUpDownMemoryUsageValueChanged(sender, System.EventArgs.Empty);

			// start timer
			m_DisplayTimer.Interval = 1000;
			m_DisplayTimer.Tick		+= new EventHandler(OnTimer);
			m_DisplayTimer.Enabled	 = true;
		}

		//----------------------------------------------------------------------------------------
		private void	ScaleManual(Control Ctrl, double Factor)
		{
			// Location and size are multiplied and truncated. Every child is then scaled by the
			// same factor relative to its parent, so layouts inside group boxes stay proportional.
			Ctrl.Location = new Point( (int)(Ctrl.Location.X * Factor), (int)(Ctrl.Location.Y * Factor) );
			Ctrl.Size	  = new Size( (int)(Ctrl.Width * Factor),		(int)(Ctrl.Height * Factor) );
			foreach (Control Child in Ctrl.Controls)
				ScaleManual(Child, Factor);
		}

		//----------------------------------------------------------------------------------------
		private void OnCheckBoxUseDefaulsChanged(object sender, System.EventArgs e)
		{
			// Saving before forcing high volume on and marked-only off lets unticking restore the
			// user's choices. Both boxes are disabled so the forced values cannot change.
			if (CheckBoxUseDefaults.Checked)
			{
				m_LastEnableHighVolume = CheckBoxHighVolumeData.Checked;
				m_LastMarkedStreams = CheckBoxMarkedStreams.Checked;

				CheckBoxHighVolumeData.Checked = true;
				CheckBoxMarkedStreams.Checked = false;

				CheckBoxHighVolumeData.Enabled = false;
				CheckBoxMarkedStreams.Enabled = false;
			}
			else
			{
				CheckBoxHighVolumeData.Checked = m_LastEnableHighVolume;
				CheckBoxMarkedStreams.Checked = m_LastMarkedStreams;

				CheckBoxHighVolumeData.Enabled = true;
				CheckBoxMarkedStreams.Enabled = true;
			}
		}
		//----------------------------------------------------------------------------------------
		private void NumericUpDownMemoryUsageValueChanged(object sender, System.EventArgs e)
		{
			// The test is >=, so usage equal to the threshold already blocks connecting. With a
			// threshold of 75, usage of 75 disables Connect.
			if (Program.GetMemoryUsage() >=  (int) NumericUpDownMemoryUsage.Value)
			{
				LabelMemoryUsageToHigh.Visible = true;
				ButtonConnect.Enabled = false;
			}
			else
			{
				LabelMemoryUsageToHigh.Visible = false;
				ButtonConnect.Enabled = true;
			}
		}
		//----------------------------------------------------------------------------------------
		private void OnButtonConnect(object sender, System.EventArgs e)
		{
			// stop timer
			m_DisplayTimer.Enabled = false;

			// close form
			DialogResult = DialogResult.OK;
			Close();
		}
		//----------------------------------------------------------------------------------------
		private void	OnTimer(Object sender, EventArgs e)
		{
			// Reuses the value-changed handler so the periodic check and a manual threshold change
			// apply the same rule.
			NumericUpDownMemoryUsageValueChanged(this, e);
		}
		//----------------------------------------------------------------------------------------
		protected override bool ProcessCmdKey(ref Message Msg, Keys KeyData)
		{
			// Key presses reach the form here before the focused control handles them, so Enter
			// and Escape work whichever control has focus.
			switch (KeyData) 
			{
				case Keys.Escape:
					// stop timer
					m_DisplayTimer.Enabled = false;

					// close form
					DialogResult = DialogResult.Cancel;
					Close();
					return true;

				case Keys.Return:
					if (ButtonConnect.Enabled)
						OnButtonConnect(this, System.EventArgs.Empty);
					// Enter is consumed even when Connect is disabled, so it then does nothing.
					return true;
			} 
			return base.ProcessCmdKey(ref Msg, KeyData);
		}
		//----------------------------------------------------------------------------------------
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LiveTraceOptions));
			this.GroupBoxTraceOptions = new System.Windows.Forms.GroupBox();
			this.CheckBoxUseDefaults = new System.Windows.Forms.CheckBox();
			this.CheckBoxMarkedStreams = new System.Windows.Forms.CheckBox();
			this.CheckBoxHighVolumeData = new System.Windows.Forms.CheckBox();
			this.GroupBoxSystemResources = new System.Windows.Forms.GroupBox();
			this.LabelPercent = new System.Windows.Forms.Label();
			this.NumericUpDownMemoryUsage = new System.Windows.Forms.NumericUpDown();
			this.LabelMemoryUsage = new System.Windows.Forms.Label();
			this.CheckBoxWriteTempFile = new System.Windows.Forms.CheckBox();
			this.ButtonConnect = new System.Windows.Forms.Button();
			this.LabelMemoryUsageToHigh = new System.Windows.Forms.Label();
			this.GroupBoxTraceOptions.SuspendLayout();
			this.GroupBoxSystemResources.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownMemoryUsage)).BeginInit();
			this.SuspendLayout();
			// 
			// GroupBoxTraceOptions
			// 
			this.GroupBoxTraceOptions.Controls.Add(this.CheckBoxUseDefaults);
			this.GroupBoxTraceOptions.Controls.Add(this.CheckBoxMarkedStreams);
			this.GroupBoxTraceOptions.Controls.Add(this.CheckBoxHighVolumeData);
			this.GroupBoxTraceOptions.Location = new System.Drawing.Point(9, 8);
			this.GroupBoxTraceOptions.Name = "GroupBoxTraceOptions";
			this.GroupBoxTraceOptions.Size = new System.Drawing.Size(509, 115);
			this.GroupBoxTraceOptions.TabIndex = 0;
			this.GroupBoxTraceOptions.TabStop = false;
			this.GroupBoxTraceOptions.Text = "Trace Options";
			// 
			// CheckBoxUseDefaults
			// 
			this.CheckBoxUseDefaults.AutoSize = true;
			this.CheckBoxUseDefaults.Location = new System.Drawing.Point(18, 24);
			this.CheckBoxUseDefaults.Name = "CheckBoxUseDefaults";
			this.CheckBoxUseDefaults.Size = new System.Drawing.Size(184, 23);
			this.CheckBoxUseDefaults.TabIndex = 3;
			this.CheckBoxUseDefaults.Text = "Use default trace options";
			this.CheckBoxUseDefaults.UseVisualStyleBackColor = true;
			this.CheckBoxUseDefaults.CheckedChanged += new System.EventHandler(this.OnCheckBoxUseDefaulsChanged);
			// 
			// CheckBoxMarkedStreams
			// 
			this.CheckBoxMarkedStreams.AutoSize = true;
			this.CheckBoxMarkedStreams.Location = new System.Drawing.Point(44, 79);
			this.CheckBoxMarkedStreams.Name = "CheckBoxMarkedStreams";
			this.CheckBoxMarkedStreams.Size = new System.Drawing.Size(154, 23);
			this.CheckBoxMarkedStreams.TabIndex = 1;
			this.CheckBoxMarkedStreams.Text = "Record only marked instances";
			this.CheckBoxMarkedStreams.UseVisualStyleBackColor = true;
			// 
			// CheckBoxHighVolumeData
			// 
			this.CheckBoxHighVolumeData.AutoSize = true;
			this.CheckBoxHighVolumeData.Location = new System.Drawing.Point(44, 52);
			this.CheckBoxHighVolumeData.Name = "CheckBoxHighVolumeData";
			this.CheckBoxHighVolumeData.Size = new System.Drawing.Size(214, 23);
			this.CheckBoxHighVolumeData.TabIndex = 0;
			this.CheckBoxHighVolumeData.Text = "Enable high volume messages";
			this.CheckBoxHighVolumeData.UseVisualStyleBackColor = true;
			// 
			// GroupBoxSystemResources
			// 
			this.GroupBoxSystemResources.Controls.Add(this.LabelPercent);
			this.GroupBoxSystemResources.Controls.Add(this.NumericUpDownMemoryUsage);
			this.GroupBoxSystemResources.Controls.Add(this.LabelMemoryUsage);
			this.GroupBoxSystemResources.Controls.Add(this.LabelMemoryUsageToHigh);
			this.GroupBoxSystemResources.Controls.Add(this.CheckBoxWriteTempFile);
			this.GroupBoxSystemResources.Location = new System.Drawing.Point(9, 130);
			this.GroupBoxSystemResources.Name = "SystemResourcesManagement";
			this.GroupBoxSystemResources.Size = new System.Drawing.Size(509, 120);
			this.GroupBoxSystemResources.TabIndex = 1;
			this.GroupBoxSystemResources.TabStop = false;
			this.GroupBoxSystemResources.Text = "System Resources";
			// 
			// LabelPercent
			// 
			this.LabelPercent.AutoSize = true;
			this.LabelPercent.Location = new System.Drawing.Point(91, 55);
			this.LabelPercent.Name = "LabelPercent";
			this.LabelPercent.Size = new System.Drawing.Size(20, 19);
			this.LabelPercent.TabIndex = 2;
			this.LabelPercent.Text = "%";
			// 
			// NumericUpDownMemoryUsage
			// 
			this.NumericUpDownMemoryUsage.Location = new System.Drawing.Point(18, 53);
			this.NumericUpDownMemoryUsage.Minimum = new decimal(new int[] {50, 0, 0, 0});
			this.NumericUpDownMemoryUsage.Name = "NumericUpDownMemoryUsage";
			this.NumericUpDownMemoryUsage.Size = new System.Drawing.Size(58, 26);
			this.NumericUpDownMemoryUsage.TabIndex = 1;
			this.NumericUpDownMemoryUsage.Value = new decimal(new int[] {75, 0, 0, 0});
			this.NumericUpDownMemoryUsage.ValueChanged += new System.EventHandler(this.NumericUpDownMemoryUsageValueChanged);
			// 
			// LabelMemoryUsage
			// 
			this.LabelMemoryUsage.AutoSize = true;
			this.LabelMemoryUsage.Location = new System.Drawing.Point(14, 25);
			this.LabelMemoryUsage.Name = "LabelMemoryUsage";
			this.LabelMemoryUsage.Size = new System.Drawing.Size(391, 19);
			this.LabelMemoryUsage.TabIndex = 0;
			this.LabelMemoryUsage.Text = "Disconnect live trace when the system memory usage exceeds:";
			// 
			// LabelMemoryUsageToHigh
			// 
			this.LabelMemoryUsageToHigh.AutoSize = true;
			this.LabelMemoryUsageToHigh.ForeColor = System.Drawing.Color.Red;
			this.LabelMemoryUsageToHigh.Location = new System.Drawing.Point(130, 55);
			this.LabelMemoryUsageToHigh.Name = "LabelMemoryUsageToHigh";
			this.LabelMemoryUsageToHigh.Size = new System.Drawing.Size(391, 19);
			this.LabelMemoryUsageToHigh.TabIndex = 0;
			this.LabelMemoryUsageToHigh.Text = "The current memory usage is already higher. Live trace cannot start.";
			// 
			// CheckBoxWriteTempFile
			// 
			this.CheckBoxWriteTempFile.AutoSize = true;
			this.CheckBoxWriteTempFile.Location = new System.Drawing.Point(18, 88);
			this.CheckBoxWriteTempFile.Name = "CheckBoxWriteTempFile";
			this.CheckBoxWriteTempFile.Size = new System.Drawing.Size(214, 23);
			this.CheckBoxWriteTempFile.TabIndex = 0;
			this.CheckBoxWriteTempFile.Text = "Write temporary file (required to save live trace)";
			this.CheckBoxWriteTempFile.UseVisualStyleBackColor = true;
			// 
			// ButtonConnect
			// 
			this.ButtonConnect.Location = new System.Drawing.Point(422, 263);
			this.ButtonConnect.Name = "ButtonConnect";
			this.ButtonConnect.Size = new System.Drawing.Size(96, 33);
			this.ButtonConnect.TabIndex = 2;
			this.ButtonConnect.Text = "&Connect";
			this.ButtonConnect.UseVisualStyleBackColor = true;
			this.ButtonConnect.Click += new System.EventHandler(this.OnButtonConnect);
			// 
			// LiveTraceOptions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ClientSize = new System.Drawing.Size(527, 305);
			this.Controls.Add(this.ButtonConnect);
			this.Controls.Add(this.GroupBoxSystemResources);
			this.Controls.Add(this.GroupBoxTraceOptions);
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LiveTraceOptions";
			this.ShowInTaskbar = false;
			this.Text = "anynode ObraNix Live Trace Options";
			this.Load += new System.EventHandler(this.OnLoad);
			this.GroupBoxTraceOptions.ResumeLayout(false);
			this.GroupBoxTraceOptions.PerformLayout();
			this.GroupBoxSystemResources.ResumeLayout(false);
			this.GroupBoxSystemResources.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumericUpDownMemoryUsage)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
