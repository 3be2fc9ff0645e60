/*
 * Dialog that collects connection, credential, trace and memory settings for a live trace and
 * turns them into a websocket URL. Callers fill and read the state through the properties, which
 * map straight onto the controls, while the designer code builds the controls and wires their
 * events. On load the form scales itself for 120 DPI and locks or unlocks the two trace-flag check
 * boxes. It also runs the host and memory checks that gate the Connect button, then starts a
 * one-second timer that repeats the memory check. Connect or Enter builds WebsocketUrl, stops the
 * timer and closes with DialogResult.OK; Escape closes with Cancel without setting WebsocketUrl.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ralroRel
{
  /// <summary>
  /// Options form for starting a new live trace to a websocket.
  /// </summary>
  public class LiveTraceWebsocketOptions : Form
  {   
    #region Members

    // URL's
    private const string m_UrlProductAnynode = "/anynode";
    /// <summary>
    /// Empty product path, so the frontend URL has no product segment, e.g. "/api/liveTrace/start".
    /// It is also the fallback when no combo item is selected.
    /// </summary>
    private const string m_UrlProductAnynodeFrontend = "";
    private const string m_UrlProductAnynodeMonitor = "/anynodemon";
    private const string m_UrlProductAnynodeAdministration = "/anynodead";

    private const string m_UrlPrefixSecure = "wss://";
    private const string m_UrlPrefixUnsecure = "ws://";

    private const string m_UrlFormat = "{0}:{1}/api/liveTrace{2}/start";

    private const string m_UrlQueryStart = "?";
    private const string m_UrlQuerySeparator = "&";

    private const string m_UrlQueryVersion  = "version=0";
    private const string m_UrlQueryKeepSession = "keepSession=false";
    private const string m_UrlQueryTraceVersion = "traceVersion=TRIO_VERSION_20191112";
    private const string m_UrlQueryTraceFlagsPrefix = "traceFlags=";
    private const string m_UrlQueryTraceFlagMarked = "TRIO_FLAG_MARKED";
    private const string m_UrlQueryTraceFlagNoHighVolume = "TRIO_FLAG_IGNORE_HIGH_VOLUME_MESSAGES";
    /// <summary>
    /// Percent-encoded "|" that joins the two trace flags inside the single traceFlags query value.
    /// </summary>
    private const string m_UrlQueryTraceFlagSeparator = "%7C";

    // helper
    private bool m_LastEnableHighVolume;
    /// <summary>
    /// With m_LastEnableHighVolume, remembers the user's flag choices while "use defaults" forces
    /// them, so unchecking defaults restores them.
    /// </summary>
    private bool m_LastMarkedStreams;

    // controls
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox GroupBoxAccessFrontend;
    private System.Windows.Forms.Label LabelHost;
    private System.Windows.Forms.TextBox TextBoxHost;
    private System.Windows.Forms.Label LabelPort;
    private System.Windows.Forms.NumericUpDown NumericUpDownPort;
    private System.Windows.Forms.CheckBox CheckBoxUseSecure;
    private System.Windows.Forms.GroupBox GroupBoxCredentials;
    private System.Windows.Forms.TextBox TextBoxPassword;
    private System.Windows.Forms.Label LabelPassword;
    private System.Windows.Forms.TextBox TextboxUsername;
    private System.Windows.Forms.Label LabelUsername;
    private System.Windows.Forms.CheckBox CheckBoxStoreCredentials;
    private System.Windows.Forms.GroupBox GroupBoxTraceOptions;
    private System.Windows.Forms.Label LabelTraceProduct;
    private System.Windows.Forms.ComboBox ComboBoxTraceProduct;
    private System.Windows.Forms.CheckBox CheckBoxUseDefaults;
    private System.Windows.Forms.CheckBox CheckBoxHighVolumeData;
    private System.Windows.Forms.CheckBox CheckBoxMarkedStreams;
    private System.Windows.Forms.GroupBox GroupBoxSystemResources;
    private System.Windows.Forms.Label LabelMemoryUsage;
    private System.Windows.Forms.NumericUpDown NumericUpDownMemoryUsage;
    private System.Windows.Forms.Label LabelPercent;
    private System.Windows.Forms.Label LabelMemoryUsageToHigh;
    private System.Windows.Forms.CheckBox CheckBoxWriteTempFile;
    private System.Windows.Forms.Button ButtonConnect;
    /// <summary>
    /// Fires once per second while the dialog is open so the memory warning and Connect state
    /// follow current memory usage.
    /// </summary>
    private System.Windows.Forms.Timer m_DisplayTimer = new System.Windows.Forms.Timer();

    #endregion


    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public LiveTraceWebsocketOptions()
    {
      InitializeComponent();
    }

    #endregion


    #region Properties

    /// <summary>
    /// The host address to connect to.
    /// </summary>
    public string Host
    {
      get
      {
        return TextBoxHost.Text;
      }
      set
      {
        TextBoxHost.Text = value;
      }
    }

    /// <summary>
    /// The port to connect to.
    /// </summary>
    public uint Port
    {
      get 
      {
        // The control limits the value to 1..65535, so the cast to UInt32 cannot overflow.
        return (UInt32)NumericUpDownPort.Value;
      }
      set 
      { 
        // Values outside 1..65535 make NumericUpDown throw ArgumentOutOfRangeException; 0 is
        // rejected as well.
        NumericUpDownPort.Value = value;
      }
    }

    /// <summary>
    /// Indicates whether to use a secure connection.
    /// </summary>
    public bool UseSecure
    {
      get 
      {
        return CheckBoxUseSecure.Checked;
      }
      set 
      {
        CheckBoxUseSecure.Checked = value;
      }
    }

    /// <summary>
    /// The username for authenticating with the trace frondend.
    /// </summary>
    public string Username
    {
      get
      {
        return TextboxUsername.Text;
      }
      set
      {
        TextboxUsername.Text = value;
      }
    }

    /// <summary>
    /// The password for authenticating with the trace frondend.
    /// </summary>
    public string Password
    {
      get
      {
        return TextBoxPassword.Text;
      }
      set
      {
        TextBoxPassword.Text = value;
      }
    }

    /// <summary>
    /// Indicates wether an existing connection should be used.
    /// </summary>
    public bool Partial { get; set; }

    /// <summary>
    /// Indicates whether the credentials should be stored.
    /// </summary>
    public bool StoreCredentials
    {
      get
      {
        return CheckBoxStoreCredentials.Checked;
      }
      set
      {
        CheckBoxStoreCredentials.Checked = value;
      }
    }

    /// <summary>
    /// Indicates wether default trace options should be used.
    /// </summary>
    public bool UseDefaultTraceOptions
    {
      get
      {
        return CheckBoxUseDefaults.Checked;
      }
      set
      {
        CheckBoxUseDefaults.Checked = value;
      }
    }

    /// <summary>
    /// Indicates wether high volume messages should be recorded.
    /// </summary>
    public bool EnableHighVolume
    {
      get
      {
        return CheckBoxHighVolumeData.Checked;
      }
      set
      {
        CheckBoxHighVolumeData.Checked = value;
      }
    }

    /// <summary>
    /// Indicates wether recording should be limited to "marked" trace instances.
    /// </summary>
    public bool MarkedStreams
    {
      get
      {
        return CheckBoxMarkedStreams.Checked;
      }
      set
      {
        CheckBoxMarkedStreams.Checked = value;
      }
    }

    /// <summary>
    /// Indicates wether to write a temporary file (required to save live trace scripts).
    /// </summary>
    public bool WriteTempFile
    {
      get
      {
        return CheckBoxWriteTempFile.Checked;
      }
      set
      {
        CheckBoxWriteTempFile.Checked = value;
      }
    }

    /// <summary>
    /// Indicates the maximum amount of memory (percentage) to be used by ralroRel.
    /// </summary>
    public int MemoryUsagePercentage
    {
      get
      {
        return (int)NumericUpDownMemoryUsage.Value;
      }
      set
      {
        // Out-of-range values are ignored silently rather than throwing. The designer sets a
        // minimum of 50 and leaves the NumericUpDown default maximum, so 40 keeps the previous
        // value.
        if (value >= (int)NumericUpDownMemoryUsage.Minimum && 
            value <= (int)NumericUpDownMemoryUsage.Maximum)
        {
          NumericUpDownMemoryUsage.Value = (Decimal)value;
        }
      }
    }

    /// <summary>
    /// The resulting websocket URL from the input of this form.
    /// </summary>
    public string WebsocketUrl { get; private set; }
     
    #endregion


    #region EventHandling

    /// <summary>
    /// Handler for the load event.
    /// Calculates an individual scaling factor for all dialog elements.
    /// </summary>
    /// <param name="sender">The object that sent the event.</param>
    /// <param name="e">Additional data to the event.</param>
    private void OnLoad(object sender, EventArgs e)
    {
      // calculate scaling
      float DefaultDPI = 96;
      // Scaling only happens at exactly 120 DPI, with factor 120 / 96 = 1.25. The host box at x
      // 204 then moves to x 255, and every other DPI is left unscaled.
      float TargetDPI = 120;
      Graphics OwnGraphics = this.CreateGraphics();

      if (OwnGraphics.DpiX == TargetDPI)
      {
        ScaleManual(this, (OwnGraphics.DpiX / DefaultDPI));
      }

      // Saved before the defaults handler runs, so the values a caller set through the properties
      // are the ones restored if defaults are later unchecked.
      m_LastEnableHighVolume = CheckBoxHighVolumeData.Checked;
      m_LastMarkedStreams = CheckBoxMarkedStreams.Checked;

      // If the flags already equal the defaults (high volume on, marked off), the defaults box is
      // checked. This may itself raise CheckedChanged before the explicit call below.
      if (CheckBoxHighVolumeData.Checked && !CheckBoxMarkedStreams.Checked)
      {
        CheckBoxUseDefaults.Checked = true;
      }

      // Called directly because CheckedChanged does not fire when the box was already checked
      // before load.
      OnCheckBoxUseDefaultsChanged(sender, EventArgs.Empty);

      // Shows or hides the memory warning and sets Connect accordingly. This run also covers the
      // host check, which the next line repeats.
      NumericUpDownMemoryUsageValueChanged(sender, EventArgs.Empty);

      OnHostChanged(TextBoxHost, EventArgs.Empty);

      // Items carry the URL path segment as Data and show the display text through ToString. The
      // first item is selected below.
      ComboBoxTraceProduct.Items.Add(new ComboboxStringItem("anynode", m_UrlProductAnynode));
      ComboBoxTraceProduct.Items.Add(new ComboboxStringItem("anynode monitor", m_UrlProductAnynodeMonitor));
      ComboBoxTraceProduct.Items.Add(new ComboboxStringItem("anynode frontend", m_UrlProductAnynodeFrontend));
      ComboBoxTraceProduct.Items.Add(new ComboboxStringItem("anynode administration", m_UrlProductAnynodeAdministration));

      ComboBoxTraceProduct.SelectedIndex = 0;

      // The timer is started last, after the controls are populated, and disabled again when the
      // dialog closes.
      m_DisplayTimer.Interval = 1000;
      m_DisplayTimer.Tick += new EventHandler(OnTimer);
      m_DisplayTimer.Enabled = true;
    }

    /// <summary>
    /// Adaption of controls and the according fonts.
    /// </summary>
    /// <param name="Ctrl">The actual object element to handle.</param>
    /// <param name="Factor">Multiplier for the actual object element.</param>
    private void ScaleManual(Control Ctrl, double Factor)
    {
      // Only location and size are multiplied, truncating to int; fonts are not touched. The
      // method recurses through every child control.
      Ctrl.Location = new Point((int)(Ctrl.Location.X * Factor), (int)(Ctrl.Location.Y * Factor));
      Ctrl.Size = new Size((int)(Ctrl.Width * Factor), (int)(Ctrl.Height * Factor));

      foreach (Control SubElement in Ctrl.Controls)
      {
        ScaleManual(SubElement, Factor);
      }
    }

    /// <summary>
    /// Handler for the host changed event.
    /// </summary>
    /// <param name="sender">The object that sent the event.</param>
    /// <param name="e">Additional data to the event.</param>
    private void OnHostChanged(object sender, EventArgs e)
    {
      // Only the host is tested here. The memory check runs on its own events and on each timer
      // tick, and it also applies this host test.
      ButtonConnect.Enabled = !string.IsNullOrEmpty(TextBoxHost.Text);
    }

    /// <summary>
    /// Handler for the default trace options changed event.
    /// </summary>
    /// <param name="sender">The object that sent the event.</param>
    /// <param name="e">Additional data to the event.</param>
    private void OnCheckBoxUseDefaultsChanged(object sender, EventArgs e)
    {
      // Checking defaults stores the current flag choices, forces high volume on and marked off,
      // and disables both boxes. Unchecking restores the stored choices and re-enables them.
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

    /// <summary>
    /// Handler for the memory usage value changed event.
    /// </summary>
    /// <param name="sender">The object that sent the event.</param>
    /// <param name="e">Additional data to the event.</param>
    private void NumericUpDownMemoryUsageValueChanged(object sender, EventArgs e)
    {
      // retrieve sytem memory usage
      if (Program.GetMemoryUsage() >= (int)NumericUpDownMemoryUsage.Value)
      {
        // Usage at or above the threshold blocks starting. With a threshold of 75, a reading of 75
        // already disables Connect.
        LabelMemoryUsageToHigh.Visible = true;
        ButtonConnect.Enabled = false;
      } 
      else
      {
        LabelMemoryUsageToHigh.Visible = false;
        // Below the threshold, Connect still needs a non-empty host.
        ButtonConnect.Enabled = !string.IsNullOrEmpty(TextBoxHost.Text);
      }
    }

    /// <summary>
    /// Handler for the connect button click event.
    /// </summary>
    /// <param name="sender">The object that sent the event.</param>
    /// <param name="e">Additional data to the event.</param>
    private void OnButtonConnect(object sender, EventArgs e)
    {
      // A null item falls back to the empty frontend path.
      ComboboxStringItem ProductItem = ComboBoxTraceProduct.SelectedItem as ComboboxStringItem;
      string ProductPath = ProductItem != null ? ProductItem.Data : m_UrlProductAnynodeFrontend;

      // start with the custom url
      string Url;
      Url = CheckBoxUseSecure.Checked ? m_UrlPrefixSecure : m_UrlPrefixUnsecure;
      Url += string.Format(m_UrlFormat, 
        TextBoxHost.Text, 
        ((UInt32)NumericUpDownPort.Value).ToString(),
        ProductPath);

      Url += m_UrlQueryStart;
      Url += m_UrlQueryVersion;
      Url += m_UrlQuerySeparator;
      Url += m_UrlQueryKeepSession;
      Url += m_UrlQuerySeparator;
      Url += m_UrlQueryTraceVersion;

      // The traceFlags parameter is added only when the flags differ from the defaults. With high
      // volume on and marked off, nothing is appended.
      if (CheckBoxMarkedStreams.Checked || !CheckBoxHighVolumeData.Checked)
      {
        Url += m_UrlQuerySeparator;
        Url += m_UrlQueryTraceFlagsPrefix;

        if (CheckBoxMarkedStreams.Checked)
        {
          Url += m_UrlQueryTraceFlagMarked;
        }
        // Example: marked on and high volume off append
        // "&traceFlags=TRIO_FLAG_MARKED%7CTRIO_FLAG_IGNORE_HIGH_VOLUME_MESSAGES". The separator
        // goes in only when a flag precedes it.
        if (!CheckBoxHighVolumeData.Checked)
        {
          if (CheckBoxMarkedStreams.Checked)
          {
            Url += m_UrlQueryTraceFlagSeparator;
          }
          Url += m_UrlQueryTraceFlagNoHighVolume;
        }
      }

      // WebsocketUrl is set only on this path, so callers should read it only after
      // DialogResult.OK.
      WebsocketUrl = Url;

      // stop the timer
      m_DisplayTimer.Enabled = false;

      // close the dialog window
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Event handler for updating the warning on memory usage.
    /// </summary>
    /// <param name="sender">The object that sent the event.</param>
    /// <param name="e">Additional data to the event.</param>
    private void OnTimer(object sender, EventArgs e)
    {
      // Reuses the value-changed handler so a timer tick and a threshold edit apply the same rule.
      NumericUpDownMemoryUsageValueChanged(this, e);
    }

    /// <summary>
    /// Provides hotkey handling for Enter and ESC.
    /// </summary>
    /// <param name="Msg">The Windows message.</param>
    /// <param name="KeyData">The actually pressed key.</param>
    /// <returns>Returns true if an approriate hotkey is handled, false otherwise.</returns>
    protected override bool ProcessCmdKey(ref Message Msg, Keys KeyData)
    {
      if (KeyData == Keys.Escape)
      {
        // Just close the form like cancel button pressed
        m_DisplayTimer.Enabled = false;

        // Escape closes with Cancel after stopping the timer, and returning true marks the key as
        // handled.
        DialogResult = DialogResult.Cancel; 
        Close();

        return true;
      }
      else if (KeyData == Keys.Enter)
      {
        // While Connect is enabled, Enter builds the URL and closes the dialog directly. Returning
        // true keeps the key from being processed further.
        if (ButtonConnect.Enabled)
        {
          OnButtonConnect(this, EventArgs.Empty);
        }
        return true;
      }

      // All other keys get the standard Form handling.
      return base.ProcessCmdKey(ref Msg, KeyData);
    }

    #endregion


    #region Designer

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Releases the designer component container before the base Form cleanup.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and arranges the controls of the form.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LiveTraceOptions));
      this.GroupBoxAccessFrontend = new System.Windows.Forms.GroupBox();
      this.LabelHost = new System.Windows.Forms.Label();
      this.TextBoxHost = new System.Windows.Forms.TextBox();
      this.LabelPort = new System.Windows.Forms.Label();
      this.NumericUpDownPort = new System.Windows.Forms.NumericUpDown();
      this.CheckBoxUseSecure = new System.Windows.Forms.CheckBox();
      this.GroupBoxCredentials = new System.Windows.Forms.GroupBox();
      this.TextBoxPassword = new System.Windows.Forms.TextBox();
      this.LabelPassword = new System.Windows.Forms.Label();
      this.TextboxUsername = new System.Windows.Forms.TextBox();
      this.LabelUsername = new System.Windows.Forms.Label();
      this.CheckBoxStoreCredentials = new System.Windows.Forms.CheckBox();
      this.GroupBoxTraceOptions = new System.Windows.Forms.GroupBox();
      this.LabelTraceProduct = new System.Windows.Forms.Label();
      this.ComboBoxTraceProduct = new System.Windows.Forms.ComboBox();
      this.CheckBoxUseDefaults = new System.Windows.Forms.CheckBox();
      this.CheckBoxHighVolumeData = new System.Windows.Forms.CheckBox();
      this.CheckBoxMarkedStreams = new System.Windows.Forms.CheckBox();
      this.GroupBoxSystemResources = new System.Windows.Forms.GroupBox();
      this.LabelMemoryUsage = new System.Windows.Forms.Label();
      this.NumericUpDownMemoryUsage = new System.Windows.Forms.NumericUpDown();
      this.LabelPercent = new System.Windows.Forms.Label();
      this.LabelMemoryUsageToHigh = new System.Windows.Forms.Label();
      this.CheckBoxWriteTempFile = new System.Windows.Forms.CheckBox();
      this.ButtonConnect = new System.Windows.Forms.Button();
      this.GroupBoxAccessFrontend.SuspendLayout();
      this.GroupBoxCredentials.SuspendLayout();
      this.GroupBoxTraceOptions.SuspendLayout();
      this.GroupBoxSystemResources.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownMemoryUsage)).BeginInit();
      this.SuspendLayout();
      // 
      // GroupBoxAccessFrontend
      // 
      this.GroupBoxAccessFrontend.Controls.Add(this.LabelHost);
      this.GroupBoxAccessFrontend.Controls.Add(this.TextBoxHost);
      this.GroupBoxAccessFrontend.Controls.Add(this.LabelPort);
      this.GroupBoxAccessFrontend.Controls.Add(this.NumericUpDownPort);
      this.GroupBoxAccessFrontend.Controls.Add(this.CheckBoxUseSecure);
      this.GroupBoxAccessFrontend.Location = new System.Drawing.Point(9, 8);
      this.GroupBoxAccessFrontend.Name = "GroupBoxAccessFrontend";
      this.GroupBoxAccessFrontend.Size = new System.Drawing.Size(510, 125);
      this.GroupBoxAccessFrontend.TabIndex = 0;
      this.GroupBoxAccessFrontend.TabStop = false;
      this.GroupBoxAccessFrontend.Text = "Access anynode frontend";
      // 
      // LabelHost
      // 
      this.LabelHost.AutoSize = true;
      this.LabelHost.Location = new System.Drawing.Point(14, 27);
      this.LabelHost.Name = "LabelHost";
      this.LabelHost.Size = new System.Drawing.Size(163, 19);
      this.LabelHost.TabIndex = 1;
      this.LabelHost.Text = "Host name or IP address:";
      // 
      // TextBoxHost
      // 
      this.TextBoxHost.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.TextBoxHost.Location = new System.Drawing.Point(204, 24);
      this.TextBoxHost.Name = "TextBoxHost";
      this.TextBoxHost.Size = new System.Drawing.Size(280, 25);
      this.TextBoxHost.TabIndex = 2;
      this.TextBoxHost.TextChanged += new System.EventHandler(this.OnHostChanged);
      // 
      // LabelPort
      // 
      this.LabelPort.AutoSize = true;
      this.LabelPort.Location = new System.Drawing.Point(14, 68);
      this.LabelPort.Name = "LabelPort";
      this.LabelPort.Size = new System.Drawing.Size(37, 19);
      this.LabelPort.TabIndex = 3;
      this.LabelPort.Text = "Port:";
      // 
      // NumericUpDownPort
      // 
      this.NumericUpDownPort.Location = new System.Drawing.Point(204, 63);
      this.NumericUpDownPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
      this.NumericUpDownPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.NumericUpDownPort.Name = "NumericUpDownPort";
      this.NumericUpDownPort.Size = new System.Drawing.Size(280, 25);
      this.NumericUpDownPort.TabIndex = 4;
      this.NumericUpDownPort.Value = new decimal(new int[] { 13010, 0, 0, 0 });
      // 
      // CheckBoxUseSecure
      // 
      this.CheckBoxUseSecure.AutoSize = true;
      this.CheckBoxUseSecure.Location = new System.Drawing.Point(18, 100);
      this.CheckBoxUseSecure.Name = "CheckBoxUseSecure";
      this.CheckBoxUseSecure.Size = new System.Drawing.Size(218, 23);
      this.CheckBoxUseSecure.TabIndex = 5;
      this.CheckBoxUseSecure.Text = "Use secure connection";
      this.CheckBoxUseSecure.UseVisualStyleBackColor = true;
      // 
      // GroupBoxCredentials
      // 
      this.GroupBoxCredentials.Controls.Add(this.LabelUsername);
      this.GroupBoxCredentials.Controls.Add(this.TextboxUsername);
      this.GroupBoxCredentials.Controls.Add(this.LabelPassword);
      this.GroupBoxCredentials.Controls.Add(this.TextBoxPassword);
      this.GroupBoxCredentials.Controls.Add(this.CheckBoxStoreCredentials);
      this.GroupBoxCredentials.Location = new System.Drawing.Point(9, 140);
      this.GroupBoxCredentials.Name = "GroupBoxCredentials";
      this.GroupBoxCredentials.Size = new System.Drawing.Size(510, 125);
      this.GroupBoxCredentials.TabIndex = 0;
      this.GroupBoxCredentials.TabStop = false;
      this.GroupBoxCredentials.Text = "Credentials";
      // 
      // LabelUsername
      // 
      this.LabelUsername.AutoSize = true;
      this.LabelUsername.Location = new System.Drawing.Point(14, 27);
      this.LabelUsername.Name = "LabelUsername";
      this.LabelUsername.Size = new System.Drawing.Size(74, 19);
      this.LabelUsername.TabIndex = 1;
      this.LabelUsername.Text = "Username:";
      // 
      // TextboxUsername
      // 
      this.TextboxUsername.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.TextboxUsername.Location = new System.Drawing.Point(204, 24);
      this.TextboxUsername.Name = "TextboxUsername";
      this.TextboxUsername.Size = new System.Drawing.Size(280, 25);
      this.TextboxUsername.TabIndex = 2;
      // 
      // LabelPassword
      // 
      this.LabelPassword.AutoSize = true;
      this.LabelPassword.Location = new System.Drawing.Point(14, 68);
      this.LabelPassword.Name = "LabelPassword";
      this.LabelPassword.Size = new System.Drawing.Size(70, 19);
      this.LabelPassword.TabIndex = 3;
      this.LabelPassword.Text = "Password:";
      // 
      // TextBoxPassword
      // 
      this.TextBoxPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.TextBoxPassword.Location = new System.Drawing.Point(204, 63);
      this.TextBoxPassword.Name = "TextBoxPassword";
      this.TextBoxPassword.Size = new System.Drawing.Size(280, 25);
      this.TextBoxPassword.TabIndex = 4;
      this.TextBoxPassword.UseSystemPasswordChar = true;
      // 
      // CheckBoxStoreCredentials
      // 
      this.CheckBoxStoreCredentials.AutoSize = true;
      this.CheckBoxStoreCredentials.Location = new System.Drawing.Point(18, 100);
      this.CheckBoxStoreCredentials.Name = "CheckBoxStoreCredentials";
      this.CheckBoxStoreCredentials.Size = new System.Drawing.Size(218, 23);
      this.CheckBoxStoreCredentials.TabIndex = 5;
      this.CheckBoxStoreCredentials.Text = "Store Username and Password";
      this.CheckBoxStoreCredentials.UseVisualStyleBackColor = true;
      // 
      // GroupBoxTraceOptions
      // 
      this.GroupBoxTraceOptions.Controls.Add(this.LabelTraceProduct);
      this.GroupBoxTraceOptions.Controls.Add(this.ComboBoxTraceProduct);
      this.GroupBoxTraceOptions.Controls.Add(this.CheckBoxUseDefaults);
      this.GroupBoxTraceOptions.Controls.Add(this.CheckBoxMarkedStreams);
      this.GroupBoxTraceOptions.Controls.Add(this.CheckBoxHighVolumeData);
      this.GroupBoxTraceOptions.Location = new System.Drawing.Point(9, 272);
      this.GroupBoxTraceOptions.Name = "GroupBoxTraceOptions";
      this.GroupBoxTraceOptions.Size = new System.Drawing.Size(509, 130);
      this.GroupBoxTraceOptions.TabIndex = 0;
      this.GroupBoxTraceOptions.TabStop = false;
      this.GroupBoxTraceOptions.Text = "Trace Options";
      // 
      // LabelTraceProduct
      // 
      this.LabelTraceProduct.AutoSize = true;
      this.LabelTraceProduct.Location = new System.Drawing.Point(14, 27);
      this.LabelTraceProduct.Name = "LabelPassword";
      this.LabelTraceProduct.Size = new System.Drawing.Size(70, 19);
      this.LabelTraceProduct.TabIndex = 3;
      this.LabelTraceProduct.Text = "Product:";
      // 
      // ComboBoxTraceProduct
      // 
      this.ComboBoxTraceProduct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ComboBoxTraceProduct.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ComboBoxTraceProduct.FormattingEnabled = true;
      this.ComboBoxTraceProduct.Location = new System.Drawing.Point(204, 24);
      this.ComboBoxTraceProduct.Name = "ComboBoxTraceProduct";
      this.ComboBoxTraceProduct.Size = new System.Drawing.Size(280, 21);
      this.ComboBoxTraceProduct.TabIndex = 3;
      // 
      // CheckBoxUseDefaults
      // 
      this.CheckBoxUseDefaults.AutoSize = true;
      this.CheckBoxUseDefaults.Location = new System.Drawing.Point(18, 49);
      this.CheckBoxUseDefaults.Name = "CheckBoxUseDefaults";
      this.CheckBoxUseDefaults.Size = new System.Drawing.Size(184, 23);
      this.CheckBoxUseDefaults.TabIndex = 3;
      this.CheckBoxUseDefaults.Text = "Use default trace options";
      this.CheckBoxUseDefaults.UseVisualStyleBackColor = true;
      this.CheckBoxUseDefaults.CheckedChanged += new System.EventHandler(this.OnCheckBoxUseDefaultsChanged);
      // 
      // CheckBoxHighVolumeData
      // 
      this.CheckBoxHighVolumeData.AutoSize = true;
      this.CheckBoxHighVolumeData.Location = new System.Drawing.Point(44, 77);
      this.CheckBoxHighVolumeData.Name = "CheckBoxHighVolumeData";
      this.CheckBoxHighVolumeData.Size = new System.Drawing.Size(214, 23);
      this.CheckBoxHighVolumeData.TabIndex = 0;
      this.CheckBoxHighVolumeData.Text = "Enable high volume messages";
      this.CheckBoxHighVolumeData.UseVisualStyleBackColor = true;
      // 
      // CheckBoxMarkedStreams
      // 
      this.CheckBoxMarkedStreams.AutoSize = true;
      this.CheckBoxMarkedStreams.Location = new System.Drawing.Point(44, 104);
      this.CheckBoxMarkedStreams.Name = "CheckBoxMarkedStreams";
      this.CheckBoxMarkedStreams.Size = new System.Drawing.Size(154, 23);
      this.CheckBoxMarkedStreams.TabIndex = 1;
      this.CheckBoxMarkedStreams.Text = "Record only marked instances";
      this.CheckBoxMarkedStreams.UseVisualStyleBackColor = true;
      // 
      // GroupBoxSystemResources
      // 
      this.GroupBoxSystemResources.Controls.Add(this.LabelPercent);
      this.GroupBoxSystemResources.Controls.Add(this.NumericUpDownMemoryUsage);
      this.GroupBoxSystemResources.Controls.Add(this.LabelMemoryUsage);
      this.GroupBoxSystemResources.Controls.Add(this.LabelMemoryUsageToHigh);
      this.GroupBoxSystemResources.Controls.Add(this.CheckBoxWriteTempFile);
      this.GroupBoxSystemResources.Location = new System.Drawing.Point(9, 409);
      this.GroupBoxSystemResources.Name = "SystemResourcesManagement";
      this.GroupBoxSystemResources.Size = new System.Drawing.Size(509, 120);
      this.GroupBoxSystemResources.TabIndex = 1;
      this.GroupBoxSystemResources.TabStop = false;
      this.GroupBoxSystemResources.Text = "System Resources";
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
      // NumericUpDownMemoryUsage
      // 
      this.NumericUpDownMemoryUsage.Location = new System.Drawing.Point(18, 53);
      this.NumericUpDownMemoryUsage.Minimum = new decimal(new int[] { 50, 0, 0, 0 });
      this.NumericUpDownMemoryUsage.Name = "NumericUpDownMemoryUsage";
      this.NumericUpDownMemoryUsage.Size = new System.Drawing.Size(58, 26);
      this.NumericUpDownMemoryUsage.TabIndex = 1;
      this.NumericUpDownMemoryUsage.Value = new decimal(new int[] { 75, 0, 0, 0 });
      this.NumericUpDownMemoryUsage.ValueChanged += new System.EventHandler(this.NumericUpDownMemoryUsageValueChanged);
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
      this.ButtonConnect.Location = new System.Drawing.Point(422, 540);
      this.ButtonConnect.Name = "ButtonConnect";
      this.ButtonConnect.Size = new System.Drawing.Size(96, 33);
      this.ButtonConnect.TabIndex = 2;
      this.ButtonConnect.Text = "&Connect";
      this.ButtonConnect.UseVisualStyleBackColor = true;
      this.ButtonConnect.Click += new System.EventHandler(this.OnButtonConnect);
      // 
      // LiveTraceWebsocketOptions
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.GroupBoxAccessFrontend);
      this.Controls.Add(this.GroupBoxCredentials);
      this.Controls.Add(this.GroupBoxTraceOptions);
      this.Controls.Add(this.GroupBoxSystemResources);
      this.Controls.Add(this.ButtonConnect);
      this.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.ClientSize = new System.Drawing.Size(530, 585);
      this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "LiveTraceWebsocketOptions";
      this.ShowInTaskbar = false;
      this.Text = "anynode ObraNix Live Trace Options";
      this.Load += new System.EventHandler(this.OnLoad);
      this.GroupBoxAccessFrontend.ResumeLayout(false);
      this.GroupBoxAccessFrontend.PerformLayout();
      this.GroupBoxCredentials.ResumeLayout(false);
      this.GroupBoxCredentials.PerformLayout();
      this.GroupBoxTraceOptions.ResumeLayout(false);
      this.GroupBoxTraceOptions.PerformLayout();
      this.GroupBoxSystemResources.ResumeLayout(false);
      this.GroupBoxSystemResources.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownMemoryUsage)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion


    #region ComboboxHelper

    /// <summary>
    /// Helper class for ComboBox entries.
    /// </summary>
    private class ComboboxStringItem
    {
      /// <summary>
      /// Pairs the combo display text with the product path segment read back in OnButtonConnect.
      /// </summary>
      public ComboboxStringItem(string DisplayText, string Data)
      {
          this.DisplayText = DisplayText;
          this.Data = Data;
      }
      
      public override string ToString()
      {
          // ComboBox displays an item through ToString when no DisplayMember is set, so this
          // supplies the visible text.
          return DisplayText;
      }

      // Properties
      private string DisplayText { get; set; }
      /// <summary>
      /// The setter is private, so the path is fixed once the item is constructed.
      /// </summary>
      public string Data { get; private set; }
    }

    #endregion
  }
}
