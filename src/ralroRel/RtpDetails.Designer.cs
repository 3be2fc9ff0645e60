namespace ralroRel {
  partial class RtpDetails {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RtpDetails));
      this.GroupSaveSeparatorLine = new System.Windows.Forms.GroupBox();
      this.LabelButtonSave = new System.Windows.Forms.Label();
      this.ButtonSave = new CustomControls.FlatButton();
      this.GroupCounterSeparatorLine = new System.Windows.Forms.GroupBox();
      this.GroupPacketCounter = new System.Windows.Forms.GroupBox();
      this.LabelPacketCountIncomingText = new System.Windows.Forms.Label();
      this.LabelPacketCountIncomingValue = new System.Windows.Forms.Label();
      this.LabelPacketCountOutgoingText = new System.Windows.Forms.Label();
      this.LabelPacketCountOutgoingValue = new System.Windows.Forms.Label();
      this.GroupMarkerSeparatorLine = new System.Windows.Forms.GroupBox();
      this.ButtonPreviousMarker = new CustomControls.FlatButton();
      this.ButtonNextMarker = new CustomControls.FlatButton();
      this.LabelButtonMarker = new System.Windows.Forms.Label();
      this.LabelCountMarker = new System.Windows.Forms.Label();
      this.GroupTelephoneEventSeparatorLine = new System.Windows.Forms.GroupBox();
      this.ButtonPreviousTelephoneEvent = new CustomControls.FlatButton();
      this.ButtonNextTelephoneEvent = new CustomControls.FlatButton();
      this.LabelButtonTelephoneEvent = new System.Windows.Forms.Label();
      this.LabelCountTelephoneEvent = new System.Windows.Forms.Label();
      this.GroupComfortNoiseSeparatorLine = new System.Windows.Forms.GroupBox();
      this.ButtonPreviousComfortNoise = new CustomControls.FlatButton();
      this.ButtonNextComfortNoise = new CustomControls.FlatButton();
      this.LabelButtonComfortNoise = new System.Windows.Forms.Label();
      this.LabelCountComfortNoise = new System.Windows.Forms.Label();
      this.GroupPacketLossSeparatorLine = new System.Windows.Forms.GroupBox();
      this.ButtonPreviousPacketLoss = new CustomControls.FlatButton();
      this.ButtonNextPacketLoss = new CustomControls.FlatButton();
      this.LabelButtonPacketLoss = new System.Windows.Forms.Label();
      this.LabelCountPacketLoss = new System.Windows.Forms.Label();
      this.GroupDelaySeparatorLine = new System.Windows.Forms.GroupBox();
      this.ButtonPreviousDelay = new CustomControls.FlatButton();
      this.ButtonNextDelay = new CustomControls.FlatButton();
      this.LabelButtonDelay = new System.Windows.Forms.Label();
      this.LabelCountDelay = new System.Windows.Forms.Label();
      this.GroupUpperSeparatorLine = new System.Windows.Forms.GroupBox();
      this.ListViewHexDisplay = new CustomControls.FlatListViewHeader();
      this.ListViewHexDisplayHeaderOffset = new System.Windows.Forms.ColumnHeader();
      this.ListViewHexDisplayHeaderDataHex = new System.Windows.Forms.ColumnHeader();
      this.ListViewHexDisplayHeaderDataAscii = new System.Windows.Forms.ColumnHeader();
      this.GroupTextSeparatorLine = new System.Windows.Forms.GroupBox();
      this.HorizontalSplitter = new System.Windows.Forms.SplitContainer();
      this.NoRtpDataLabel = new System.Windows.Forms.Label();
      this.LoadingDataLabel = new System.Windows.Forms.Label();
      this.RtpSessionListView = new CustomControls.FlatListViewMultiColor();
      this.RtpSessionColumnImage = new System.Windows.Forms.ColumnHeader();
      this.RtpSessionColumnDirection = new System.Windows.Forms.ColumnHeader();
      this.RtpSessionColumnTime = new System.Windows.Forms.ColumnHeader();
      this.RtpSessionColumnPacketDiff = new System.Windows.Forms.ColumnHeader();
      this.RtpSessionColumnSourceAddress = new System.Windows.Forms.ColumnHeader();
      this.RtpSessionColumnDestinationAddress = new System.Windows.Forms.ColumnHeader();
      this.RtpSessionColumnTransport = new System.Windows.Forms.ColumnHeader();
      this.RtpSessionColumnSSRC = new System.Windows.Forms.ColumnHeader();
      this.RtpSessionColumnSequence = new System.Windows.Forms.ColumnHeader();
      this.RtpSessionColumnTimestamp = new System.Windows.Forms.ColumnHeader();
      this.RtpSessionColumnPayload = new System.Windows.Forms.ColumnHeader();
      this.RtpSessionColumnPayloadValue = new System.Windows.Forms.ColumnHeader();
      this.RtpSessionColumnLength = new System.Windows.Forms.ColumnHeader();
      this.RtpSessionColumnCpuLoad = new System.Windows.Forms.ColumnHeader();
      this.RtpSessionColumnMarker = new System.Windows.Forms.ColumnHeader();
      this.RtpSessionColumnTelephoneEvent = new System.Windows.Forms.ColumnHeader();
      this.RtpSessionColumnFill = new System.Windows.Forms.ColumnHeader();
      this.RtpImageList = new System.Windows.Forms.ImageList(this.components);
      this.LoadingDataPictureBox = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.HorizontalSplitter)).BeginInit();
      this.HorizontalSplitter.Panel1.SuspendLayout();
      this.HorizontalSplitter.Panel2.SuspendLayout();
      this.HorizontalSplitter.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.LoadingDataPictureBox)).BeginInit();
      this.SuspendLayout();
      // 
      // NoRtpDataLabel
      // 
      this.NoRtpDataLabel.Location = new System.Drawing.Point(438, 167);
      this.NoRtpDataLabel.Name = "NoRtpDataLabel";
      this.NoRtpDataLabel.Size = new System.Drawing.Size(162, 55);
      this.NoRtpDataLabel.TabIndex = 2;
      this.NoRtpDataLabel.Text = "Text";
      this.NoRtpDataLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // LoadingDataLabel
      // 
      this.LoadingDataLabel.AutoSize = true;
      this.LoadingDataLabel.BackColor = System.Drawing.Color.Transparent;
      this.LoadingDataLabel.Location = new System.Drawing.Point(187, 93);
      this.LoadingDataLabel.Name = "LoadingDataLabel";
      this.LoadingDataLabel.Size = new System.Drawing.Size(145, 13);
      this.LoadingDataLabel.TabIndex = 3;
      this.LoadingDataLabel.Text = "Loading data please wait...";
      // 
      // ListViewHexDisplay
      // 
      this.ListViewHexDisplay.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ListViewHexDisplayHeaderOffset,
            this.ListViewHexDisplayHeaderDataHex,
            this.ListViewHexDisplayHeaderDataAscii});
      this.ListViewHexDisplay.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ListViewHexDisplay.FullRowSelect = true;
      this.ListViewHexDisplay.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.ListViewHexDisplay.Location = new System.Drawing.Point(0, 5);
      this.ListViewHexDisplay.Name = "DataListView";
      this.ListViewHexDisplay.OwnerDraw = true;
      this.ListViewHexDisplay.Size = new System.Drawing.Size(608, 85);
      this.ListViewHexDisplay.TabIndex = 0;
      this.ListViewHexDisplay.UseCompatibleStateImageBehavior = false;
      this.ListViewHexDisplay.View = System.Windows.Forms.View.Details;
      this.ListViewHexDisplay.VirtualMode = true;
      this.ListViewHexDisplay.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.OnListViewHexDisplayRetrieveVirtualItem);
      this.ListViewHexDisplay.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnListViewHexDisplayMouseUp);
      // 
      // ListViewHexDisplayHeaderOffset
      // 
      this.ListViewHexDisplayHeaderOffset.Text = "Offset";
      this.ListViewHexDisplayHeaderOffset.Width = 60;
      // 
      // ListViewHexDisplayHeaderDataHex
      // 
      this.ListViewHexDisplayHeaderDataHex.Text = "RTP Packet (Hex)";
      this.ListViewHexDisplayHeaderDataHex.Width = 200;
      // 
      // ListViewHexDisplayHeaderDataAscii
      // 
      this.ListViewHexDisplayHeaderDataAscii.Text = "Rtp Packet (ASCII)";
      this.ListViewHexDisplayHeaderDataAscii.Width = 280;
      // 
      // GroupTextSeparatorLine
      // 
      this.GroupTextSeparatorLine.Location = new System.Drawing.Point(0, 0);
      this.GroupTextSeparatorLine.Margin = new System.Windows.Forms.Padding(0);
      this.GroupTextSeparatorLine.Name = "GroupTextBoxSeparator";
      this.GroupTextSeparatorLine.Size = new System.Drawing.Size(100, 2);
      this.GroupTextSeparatorLine.TabIndex = 4;
      this.GroupTextSeparatorLine.TabStop = false;
      this.GroupTextSeparatorLine.Text = "";
      // 
      // HorizontalSplitter
      // 
      this.HorizontalSplitter.BackColor = System.Drawing.SystemColors.Window;
      this.HorizontalSplitter.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.HorizontalSplitter.Location = new System.Drawing.Point(0, 0);
      this.HorizontalSplitter.Name = "HorizontalSplitter";
      this.HorizontalSplitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // HorizontalSplitter.Panel1
      // 
      this.HorizontalSplitter.Panel1.BackColor = System.Drawing.SystemColors.Window;
      this.HorizontalSplitter.Panel1.Controls.Add(this.GroupSaveSeparatorLine);
      this.HorizontalSplitter.Panel1.Controls.Add(this.LabelButtonSave);
      this.HorizontalSplitter.Panel1.Controls.Add(this.ButtonSave);
      this.HorizontalSplitter.Panel1.Controls.Add(this.GroupCounterSeparatorLine);
      this.HorizontalSplitter.Panel1.Controls.Add(this.GroupPacketCounter);
      this.HorizontalSplitter.Panel1.Controls.Add(this.GroupMarkerSeparatorLine);
      this.HorizontalSplitter.Panel1.Controls.Add(this.ButtonNextMarker);
      this.HorizontalSplitter.Panel1.Controls.Add(this.ButtonPreviousMarker);
      this.HorizontalSplitter.Panel1.Controls.Add(this.LabelButtonMarker);
      this.HorizontalSplitter.Panel1.Controls.Add(this.LabelCountMarker);
      this.HorizontalSplitter.Panel1.Controls.Add(this.GroupTelephoneEventSeparatorLine);
      this.HorizontalSplitter.Panel1.Controls.Add(this.ButtonNextTelephoneEvent);
      this.HorizontalSplitter.Panel1.Controls.Add(this.ButtonPreviousTelephoneEvent);
      this.HorizontalSplitter.Panel1.Controls.Add(this.LabelButtonTelephoneEvent);
      this.HorizontalSplitter.Panel1.Controls.Add(this.LabelCountTelephoneEvent);
      this.HorizontalSplitter.Panel1.Controls.Add(this.GroupComfortNoiseSeparatorLine);
      this.HorizontalSplitter.Panel1.Controls.Add(this.ButtonNextComfortNoise);
      this.HorizontalSplitter.Panel1.Controls.Add(this.ButtonPreviousComfortNoise);
      this.HorizontalSplitter.Panel1.Controls.Add(this.LabelButtonComfortNoise);
      this.HorizontalSplitter.Panel1.Controls.Add(this.LabelCountComfortNoise);
      this.HorizontalSplitter.Panel1.Controls.Add(this.GroupPacketLossSeparatorLine);
      this.HorizontalSplitter.Panel1.Controls.Add(this.ButtonNextPacketLoss);
      this.HorizontalSplitter.Panel1.Controls.Add(this.ButtonPreviousPacketLoss);
      this.HorizontalSplitter.Panel1.Controls.Add(this.LabelButtonPacketLoss);
      this.HorizontalSplitter.Panel1.Controls.Add(this.LabelCountPacketLoss);
      this.HorizontalSplitter.Panel1.Controls.Add(this.GroupDelaySeparatorLine);
      this.HorizontalSplitter.Panel1.Controls.Add(this.ButtonNextDelay);
      this.HorizontalSplitter.Panel1.Controls.Add(this.ButtonPreviousDelay);
      this.HorizontalSplitter.Panel1.Controls.Add(this.LabelButtonDelay);
      this.HorizontalSplitter.Panel1.Controls.Add(this.LabelCountDelay);
      this.HorizontalSplitter.Panel1.Controls.Add(this.GroupUpperSeparatorLine);
      this.HorizontalSplitter.Panel1.Controls.Add(this.RtpSessionListView);
      // 
      // HorizontalSplitter.Panel2
      // 
      this.HorizontalSplitter.Panel2.BackColor = System.Drawing.SystemColors.Window;
      this.HorizontalSplitter.Panel2.Controls.Add(this.GroupTextSeparatorLine);
      this.HorizontalSplitter.Panel2.Controls.Add(this.ListViewHexDisplay);
      this.HorizontalSplitter.Size = new System.Drawing.Size(629, 340);
      this.HorizontalSplitter.SplitterDistance = 209;
      this.HorizontalSplitter.TabIndex = 0;
      this.HorizontalSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.OnHorizontalSplitterMoved);
      // 
      // GroupSaveSeparatorLine
      // 
      this.GroupSaveSeparatorLine.Location = new System.Drawing.Point(1008, 0);
      this.GroupSaveSeparatorLine.Margin = new System.Windows.Forms.Padding(0);
      this.GroupSaveSeparatorLine.Name = "GroupSaveSeparatorLine";
      this.GroupSaveSeparatorLine.Size = new System.Drawing.Size(2, 52);
      this.GroupSaveSeparatorLine.TabIndex = 4;
      this.GroupSaveSeparatorLine.TabStop = false;
      this.GroupSaveSeparatorLine.Text = "";
      // 
      // LabelButtonSave
      // 
      this.LabelButtonSave.AutoSize = false;
      this.LabelButtonSave.BackColor = System.Drawing.Color.Transparent;
      this.LabelButtonSave.ForeColor = System.Drawing.Color.DarkGray;
      this.LabelButtonSave.Location = new System.Drawing.Point(966, 36);
      this.LabelButtonSave.Name = "LabelButtonSave";
      this.LabelButtonSave.Size = new System.Drawing.Size(42, 13);
      this.LabelButtonSave.TabIndex = 3;
      this.LabelButtonSave.Text = "Save";
      this.LabelButtonSave.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // ButtonSave
      // 
      this.ButtonSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.ButtonSave.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
      this.ButtonSave.FlatAppearance.BorderSize = 0;
      this.ButtonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonSave.Image = global::ralroRel.Properties.Resources.SaveFile;
      this.ButtonSave.Location = new System.Drawing.Point(970, 3);
      this.ButtonSave.Name = "ButtonSave";
      this.ButtonSave.Size = new System.Drawing.Size(32, 32);
      this.ButtonSave.TabIndex = 6;
      this.ButtonSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.ButtonSave.UseVisualStyleBackColor = true;
      this.ButtonSave.Click += new System.EventHandler(this.OnButtonSaveClick);
      // 
      // GroupCounterSeparatorLine
      // 
      this.GroupCounterSeparatorLine.Location = new System.Drawing.Point(965, 0);
      this.GroupCounterSeparatorLine.Margin = new System.Windows.Forms.Padding(0);
      this.GroupCounterSeparatorLine.Name = "GroupCounterSeparatorLine";
      this.GroupCounterSeparatorLine.Size = new System.Drawing.Size(2, 52);
      this.GroupCounterSeparatorLine.TabIndex = 4;
      this.GroupCounterSeparatorLine.TabStop = false;
      this.GroupCounterSeparatorLine.Text = "";
      // 
      // GroupPacketCounter
      // 
      this.GroupPacketCounter.Controls.Add(this.LabelPacketCountIncomingText);
      this.GroupPacketCounter.Controls.Add(this.LabelPacketCountIncomingValue);
      this.GroupPacketCounter.Controls.Add(this.LabelPacketCountOutgoingText);
      this.GroupPacketCounter.Controls.Add(this.LabelPacketCountOutgoingValue);
      this.GroupPacketCounter.Location = new System.Drawing.Point(710, 0);
      this.GroupPacketCounter.Margin = new System.Windows.Forms.Padding(0);
      this.GroupPacketCounter.Name = "GroupMarkerSeparatorLine";
      this.GroupPacketCounter.Size = new System.Drawing.Size(245, 50);
      this.GroupPacketCounter.TabIndex = 4;
      this.GroupPacketCounter.TabStop = false;
      this.GroupPacketCounter.Text = "Packet Counter";
      // 
      // LabelPacketCountIncomingText
      // 
      this.LabelPacketCountIncomingText.AutoSize = true;
      this.LabelPacketCountIncomingText.BackColor = System.Drawing.Color.Transparent;
      this.LabelPacketCountIncomingText.Location = new System.Drawing.Point(10, 15);
      this.LabelPacketCountIncomingText.Name = "LabelPacketCountIncomingText";
      this.LabelPacketCountIncomingText.Size = new System.Drawing.Size(100, 13);
      this.LabelPacketCountIncomingText.TabIndex = 3;
      this.LabelPacketCountIncomingText.Text = "Incoming Send/Receive:";
      // 
      // LabelPacketCountIncomingValue
      // 
      this.LabelPacketCountIncomingValue.AutoSize = false;
      this.LabelPacketCountIncomingValue.BackColor = System.Drawing.Color.Transparent;
      this.LabelPacketCountIncomingValue.Location = new System.Drawing.Point(145, 15);
      this.LabelPacketCountIncomingValue.Name = "LabelPacketCountIncomingValue";
      this.LabelPacketCountIncomingValue.Size = new System.Drawing.Size(100, 13);
      this.LabelPacketCountIncomingValue.TabIndex = 3;
      this.LabelPacketCountIncomingValue.Text = "";
      // 
      // LabelPacketCountOutgoingText
      // 
      this.LabelPacketCountOutgoingText.AutoSize = true;
      this.LabelPacketCountOutgoingText.BackColor = System.Drawing.Color.Transparent;
      this.LabelPacketCountOutgoingText.Location = new System.Drawing.Point(10, 32);
      this.LabelPacketCountOutgoingText.Name = "LabelPacketCountOutgoingText";
      this.LabelPacketCountOutgoingText.Size = new System.Drawing.Size(100, 13);
      this.LabelPacketCountOutgoingText.TabIndex = 3;
      this.LabelPacketCountOutgoingText.Text = "Outgoing Send/Receive:";
      // 
      // LabelPacketCountOutgoingValue
      // 
      this.LabelPacketCountOutgoingValue.AutoSize = false;
      this.LabelPacketCountOutgoingValue.BackColor = System.Drawing.Color.Transparent;
      this.LabelPacketCountOutgoingValue.Location = new System.Drawing.Point(145, 32);
      this.LabelPacketCountOutgoingValue.Name = "LabelPacketCountOutgoingValue";
      this.LabelPacketCountOutgoingValue.Size = new System.Drawing.Size(100, 13);
      this.LabelPacketCountOutgoingValue.TabIndex = 3;
      this.LabelPacketCountOutgoingValue.Text = "";
      // 
      // GroupMarkerSeparatorLine
      // 
      this.GroupMarkerSeparatorLine.Location = new System.Drawing.Point(700, 0);
      this.GroupMarkerSeparatorLine.Margin = new System.Windows.Forms.Padding(0);
      this.GroupMarkerSeparatorLine.Name = "GroupMarkerSeparatorLine";
      this.GroupMarkerSeparatorLine.Size = new System.Drawing.Size(2, 52);
      this.GroupMarkerSeparatorLine.TabIndex = 4;
      this.GroupMarkerSeparatorLine.TabStop = false;
      this.GroupMarkerSeparatorLine.Text = "";
      // 
      // LabelButtonMarker
      // 
      this.LabelButtonMarker.AutoSize = false;
      this.LabelButtonMarker.BackColor = System.Drawing.Color.Transparent;
      this.LabelButtonMarker.ForeColor = System.Drawing.Color.DarkGray;
      this.LabelButtonMarker.Location = new System.Drawing.Point(561, 36);
      this.LabelButtonMarker.Name = "LabelButtonMarker";
      this.LabelButtonMarker.Size = new System.Drawing.Size(138, 13);
      this.LabelButtonMarker.TabIndex = 3;
      this.LabelButtonMarker.Text = "Marker";
      this.LabelButtonMarker.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // LabelCountMarker
      // 
      this.LabelCountMarker.AutoEllipsis = true;
      this.LabelCountMarker.AutoSize = false;
      this.LabelCountMarker.BackColor = System.Drawing.Color.Transparent;
      this.LabelCountMarker.ForeColor = System.Drawing.Color.Black;
      this.LabelCountMarker.Location = new System.Drawing.Point(616, 14);
      this.LabelCountMarker.Name = "LabelCountMarker";
      this.LabelCountMarker.Size = new System.Drawing.Size(28, 13);
      this.LabelCountMarker.TabIndex = 3;
      this.LabelCountMarker.Text = "";
      this.LabelCountMarker.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // ButtonPreviousMarker
      // 
      this.ButtonPreviousMarker.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.ButtonPreviousMarker.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
      this.ButtonPreviousMarker.FlatAppearance.BorderSize = 0;
      this.ButtonPreviousMarker.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonPreviousMarker.Image = global::ralroRel.Properties.Resources.AudioPositionLeft;
      this.ButtonPreviousMarker.Location = new System.Drawing.Point(584, 3);
      this.ButtonPreviousMarker.Name = "ButtonPreviousMarker";
      this.ButtonPreviousMarker.Size = new System.Drawing.Size(32, 32);
      this.ButtonPreviousMarker.TabIndex = 6;
      this.ButtonPreviousMarker.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.ButtonPreviousMarker.UseVisualStyleBackColor = true;
      this.ButtonPreviousMarker.Click += new System.EventHandler(this.OnButtonPreviousMarkerClick);
      // 
      // ButtonNextMarker
      // 
      this.ButtonNextMarker.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.ButtonNextMarker.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
      this.ButtonNextMarker.FlatAppearance.BorderSize = 0;
      this.ButtonNextMarker.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonNextMarker.Image = global::ralroRel.Properties.Resources.AudioPositionRight;
      this.ButtonNextMarker.Location = new System.Drawing.Point(644, 3);
      this.ButtonNextMarker.Name = "ButtonNextMarker";
      this.ButtonNextMarker.Size = new System.Drawing.Size(32, 32);
      this.ButtonNextMarker.TabIndex = 6;
      this.ButtonNextMarker.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.ButtonNextMarker.UseVisualStyleBackColor = true;
      this.ButtonNextMarker.Click += new System.EventHandler(this.OnButtonNextMarkerClick);
      // 
      // GroupTelephoneEventSeparatorLine
      // 
      this.GroupTelephoneEventSeparatorLine.Location = new System.Drawing.Point(560, 0);
      this.GroupTelephoneEventSeparatorLine.Margin = new System.Windows.Forms.Padding(0);
      this.GroupTelephoneEventSeparatorLine.Name = "GroupTelephoneEventSeparatorLine";
      this.GroupTelephoneEventSeparatorLine.Size = new System.Drawing.Size(2, 52);
      this.GroupTelephoneEventSeparatorLine.TabIndex = 4;
      this.GroupTelephoneEventSeparatorLine.TabStop = false;
      this.GroupTelephoneEventSeparatorLine.Text = "";
      // 
      // LabelButtonTelephoneEvent
      // 
      this.LabelButtonTelephoneEvent.AutoSize = false;
      this.LabelButtonTelephoneEvent.BackColor = System.Drawing.Color.Transparent;
      this.LabelButtonTelephoneEvent.ForeColor = System.Drawing.Color.DarkGray;
      this.LabelButtonTelephoneEvent.Location = new System.Drawing.Point(421, 36);
      this.LabelButtonTelephoneEvent.Name = "LabelButtonTelephoneEvent";
      this.LabelButtonTelephoneEvent.Size = new System.Drawing.Size(138, 13);
      this.LabelButtonTelephoneEvent.TabIndex = 3;
      this.LabelButtonTelephoneEvent.Text = "Telephone event";
      this.LabelButtonTelephoneEvent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // LabelCountTelephoneEvent
      // 
      this.LabelCountTelephoneEvent.AutoEllipsis = true;
      this.LabelCountTelephoneEvent.AutoSize = false;
      this.LabelCountTelephoneEvent.BackColor = System.Drawing.Color.Transparent;
      this.LabelCountTelephoneEvent.ForeColor = System.Drawing.Color.Black;
      this.LabelCountTelephoneEvent.Location = new System.Drawing.Point(476, 14);
      this.LabelCountTelephoneEvent.Name = "LabelCountTelephoneEvent";
      this.LabelCountTelephoneEvent.Size = new System.Drawing.Size(28, 13);
      this.LabelCountTelephoneEvent.TabIndex = 3;
      this.LabelCountTelephoneEvent.Text = "";
      this.LabelCountTelephoneEvent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // ButtonPreviousTelephoneEvent
      // 
      this.ButtonPreviousTelephoneEvent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.ButtonPreviousTelephoneEvent.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
      this.ButtonPreviousTelephoneEvent.FlatAppearance.BorderSize = 0;
      this.ButtonPreviousTelephoneEvent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonPreviousTelephoneEvent.Image = global::ralroRel.Properties.Resources.AudioPositionLeft;
      this.ButtonPreviousTelephoneEvent.Location = new System.Drawing.Point(444, 3);
      this.ButtonPreviousTelephoneEvent.Name = "ButtonPreviousTelephoneEvent";
      this.ButtonPreviousTelephoneEvent.Size = new System.Drawing.Size(32, 32);
      this.ButtonPreviousTelephoneEvent.TabIndex = 6;
      this.ButtonPreviousTelephoneEvent.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.ButtonPreviousTelephoneEvent.UseVisualStyleBackColor = true;
      this.ButtonPreviousTelephoneEvent.Click += new System.EventHandler(this.OnButtonPreviousTelephoneEventClick);
      // 
      // ButtonNextTelephoneEvent
      // 
      this.ButtonNextTelephoneEvent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.ButtonNextTelephoneEvent.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
      this.ButtonNextTelephoneEvent.FlatAppearance.BorderSize = 0;
      this.ButtonNextTelephoneEvent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonNextTelephoneEvent.Image = global::ralroRel.Properties.Resources.AudioPositionRight;
      this.ButtonNextTelephoneEvent.Location = new System.Drawing.Point(504, 3);
      this.ButtonNextTelephoneEvent.Name = "ButtonNextTelephoneEvent";
      this.ButtonNextTelephoneEvent.Size = new System.Drawing.Size(32, 32);
      this.ButtonNextTelephoneEvent.TabIndex = 6;
      this.ButtonNextTelephoneEvent.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.ButtonNextTelephoneEvent.UseVisualStyleBackColor = true;
      this.ButtonNextTelephoneEvent.Click += new System.EventHandler(this.OnButtonNextTelephoneEventClick);
      // 
      // GroupComfortNoiseSeparatorLine
      // 
      this.GroupComfortNoiseSeparatorLine.Location = new System.Drawing.Point(420, 0);
      this.GroupComfortNoiseSeparatorLine.Margin = new System.Windows.Forms.Padding(0);
      this.GroupComfortNoiseSeparatorLine.Name = "GroupComfortNoiseSeparatorLine";
      this.GroupComfortNoiseSeparatorLine.Size = new System.Drawing.Size(2, 52);
      this.GroupComfortNoiseSeparatorLine.TabIndex = 4;
      this.GroupComfortNoiseSeparatorLine.TabStop = false;
      this.GroupComfortNoiseSeparatorLine.Text = "";
      // 
      // LabelButtonComfortNoise
      // 
      this.LabelButtonComfortNoise.AutoSize = false;
      this.LabelButtonComfortNoise.BackColor = System.Drawing.Color.Transparent;
      this.LabelButtonComfortNoise.ForeColor = System.Drawing.Color.DarkGray;
      this.LabelButtonComfortNoise.Location = new System.Drawing.Point(281, 36);
      this.LabelButtonComfortNoise.Name = "LabelButtonComfortNoise";
      this.LabelButtonComfortNoise.Size = new System.Drawing.Size(138, 13);
      this.LabelButtonComfortNoise.TabIndex = 3;
      this.LabelButtonComfortNoise.Text = "Comfort noise";
      this.LabelButtonComfortNoise.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // LabelCountComfortNoise
      // 
      this.LabelCountComfortNoise.AutoEllipsis = true;
      this.LabelCountComfortNoise.AutoSize = false;
      this.LabelCountComfortNoise.BackColor = System.Drawing.Color.Transparent;
      this.LabelCountComfortNoise.ForeColor = System.Drawing.Color.Black;
      this.LabelCountComfortNoise.Location = new System.Drawing.Point(336, 14);
      this.LabelCountComfortNoise.Name = "LabelCountComfortNoise";
      this.LabelCountComfortNoise.Size = new System.Drawing.Size(28, 13);
      this.LabelCountComfortNoise.TabIndex = 3;
      this.LabelCountComfortNoise.Text = "";
      this.LabelCountComfortNoise.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // ButtonPreviousComfortNoise
      // 
      this.ButtonPreviousComfortNoise.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.ButtonPreviousComfortNoise.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
      this.ButtonPreviousComfortNoise.FlatAppearance.BorderSize = 0;
      this.ButtonPreviousComfortNoise.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonPreviousComfortNoise.Image = global::ralroRel.Properties.Resources.AudioPositionLeft;
      this.ButtonPreviousComfortNoise.Location = new System.Drawing.Point(304, 3);
      this.ButtonPreviousComfortNoise.Name = "ButtonPreviousComfortNoise";
      this.ButtonPreviousComfortNoise.Size = new System.Drawing.Size(32, 32);
      this.ButtonPreviousComfortNoise.TabIndex = 6;
      this.ButtonPreviousComfortNoise.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.ButtonPreviousComfortNoise.UseVisualStyleBackColor = true;
      this.ButtonPreviousComfortNoise.Click += new System.EventHandler(this.OnButtonPreviousComfortNoiseClick);
      // 
      // ButtonNextComfortNoise
      // 
      this.ButtonNextComfortNoise.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.ButtonNextComfortNoise.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
      this.ButtonNextComfortNoise.FlatAppearance.BorderSize = 0;
      this.ButtonNextComfortNoise.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonNextComfortNoise.Image = global::ralroRel.Properties.Resources.AudioPositionRight;
      this.ButtonNextComfortNoise.Location = new System.Drawing.Point(364, 3);
      this.ButtonNextComfortNoise.Name = "ButtonNextComfortNoise";
      this.ButtonNextComfortNoise.Size = new System.Drawing.Size(32, 32);
      this.ButtonNextComfortNoise.TabIndex = 6;
      this.ButtonNextComfortNoise.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.ButtonNextComfortNoise.UseVisualStyleBackColor = true;
      this.ButtonNextComfortNoise.Click += new System.EventHandler(this.OnButtonNextComfortNoiseClick);
      // 
      // GroupPacketLossSeparatorLine
      // 
      this.GroupPacketLossSeparatorLine.Location = new System.Drawing.Point(280, 0);
      this.GroupPacketLossSeparatorLine.Margin = new System.Windows.Forms.Padding(0);
      this.GroupPacketLossSeparatorLine.Name = "GroupPacketLossSeparatorLine";
      this.GroupPacketLossSeparatorLine.Size = new System.Drawing.Size(2, 52);
      this.GroupPacketLossSeparatorLine.TabIndex = 4;
      this.GroupPacketLossSeparatorLine.TabStop = false;
      this.GroupPacketLossSeparatorLine.Text = "";
      // 
      // LabelButtonPacketLoss
      // 
      this.LabelButtonPacketLoss.AutoSize = false;
      this.LabelButtonPacketLoss.BackColor = System.Drawing.Color.Transparent;
      this.LabelButtonPacketLoss.ForeColor = System.Drawing.Color.DarkGray;
      this.LabelButtonPacketLoss.Location = new System.Drawing.Point(141, 36);
      this.LabelButtonPacketLoss.Name = "LabelButtonPacketLoss";
      this.LabelButtonPacketLoss.Size = new System.Drawing.Size(138, 13);
      this.LabelButtonPacketLoss.TabIndex = 3;
      this.LabelButtonPacketLoss.Text = "Packet loss occurrences";
      this.LabelButtonPacketLoss.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // LabelCountPacketLoss
      // 
      this.LabelCountPacketLoss.AutoEllipsis = true;
      this.LabelCountPacketLoss.AutoSize = false;
      this.LabelCountPacketLoss.BackColor = System.Drawing.Color.Transparent;
      this.LabelCountPacketLoss.ForeColor = System.Drawing.Color.Black;
      this.LabelCountPacketLoss.Location = new System.Drawing.Point(196, 14);
      this.LabelCountPacketLoss.Name = "LabelCountPacketLoss";
      this.LabelCountPacketLoss.Size = new System.Drawing.Size(28, 13);
      this.LabelCountPacketLoss.TabIndex = 3;
      this.LabelCountPacketLoss.Text = "";
      this.LabelCountPacketLoss.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // ButtonPreviousPacketLoss
      // 
      this.ButtonPreviousPacketLoss.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.ButtonPreviousPacketLoss.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
      this.ButtonPreviousPacketLoss.FlatAppearance.BorderSize = 0;
      this.ButtonPreviousPacketLoss.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonPreviousPacketLoss.Image = global::ralroRel.Properties.Resources.AudioPositionLeft;
      this.ButtonPreviousPacketLoss.Location = new System.Drawing.Point(164, 3);
      this.ButtonPreviousPacketLoss.Name = "ButtonPreviousPacketLoss";
      this.ButtonPreviousPacketLoss.Size = new System.Drawing.Size(32, 32);
      this.ButtonPreviousPacketLoss.TabIndex = 6;
      this.ButtonPreviousPacketLoss.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.ButtonPreviousPacketLoss.UseVisualStyleBackColor = true;
      this.ButtonPreviousPacketLoss.Click += new System.EventHandler(this.OnButtonPreviousPacketLossClick);
      // 
      // ButtonNextPacketLoss
      // 
      this.ButtonNextPacketLoss.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.ButtonNextPacketLoss.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
      this.ButtonNextPacketLoss.FlatAppearance.BorderSize = 0;
      this.ButtonNextPacketLoss.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonNextPacketLoss.Image = global::ralroRel.Properties.Resources.AudioPositionRight;
      this.ButtonNextPacketLoss.Location = new System.Drawing.Point(224, 3);
      this.ButtonNextPacketLoss.Name = "ButtonNextPacketLoss";
      this.ButtonNextPacketLoss.Size = new System.Drawing.Size(32, 32);
      this.ButtonNextPacketLoss.TabIndex = 6;
      this.ButtonNextPacketLoss.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.ButtonNextPacketLoss.UseVisualStyleBackColor = true;
      this.ButtonNextPacketLoss.Click += new System.EventHandler(this.OnButtonNextPacketLossClick);
      // 
      // GroupDelaySeparatorLine
      // 
      this.GroupDelaySeparatorLine.Location = new System.Drawing.Point(140, 0);
      this.GroupDelaySeparatorLine.Margin = new System.Windows.Forms.Padding(0);
      this.GroupDelaySeparatorLine.Name = "GroupDelaySeparatorLine";
      this.GroupDelaySeparatorLine.Size = new System.Drawing.Size(2, 52);
      this.GroupDelaySeparatorLine.TabIndex = 4;
      this.GroupDelaySeparatorLine.TabStop = false;
      this.GroupDelaySeparatorLine.Text = "";
      // 
      // LabelButtonDelay
      // 
      this.LabelButtonDelay.AutoSize = false;
      this.LabelButtonDelay.BackColor = System.Drawing.Color.Transparent;
      this.LabelButtonDelay.ForeColor = System.Drawing.Color.DarkGray;
      this.LabelButtonDelay.Location = new System.Drawing.Point(1, 36);
      this.LabelButtonDelay.Name = "LabelButtonDelay";
      this.LabelButtonDelay.Size = new System.Drawing.Size(138, 13);
      this.LabelButtonDelay.TabIndex = 3;
      this.LabelButtonDelay.Text = "Received out of time";
      this.LabelButtonDelay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // LabelCountDelay
      // 
      this.LabelCountDelay.AutoEllipsis = true;
      this.LabelCountDelay.AutoSize = false;
      this.LabelCountDelay.BackColor = System.Drawing.Color.Transparent;
      this.LabelCountDelay.ForeColor = System.Drawing.Color.Black;
      this.LabelCountDelay.Location = new System.Drawing.Point(56, 14);
      this.LabelCountDelay.Name = "LabelCountDelay";
      this.LabelCountDelay.Size = new System.Drawing.Size(28, 13);
      this.LabelCountDelay.TabIndex = 3;
      this.LabelCountDelay.Text = "";
      this.LabelCountDelay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // ButtonPreviousDelay
      // 
      this.ButtonPreviousDelay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.ButtonPreviousDelay.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
      this.ButtonPreviousDelay.FlatAppearance.BorderSize = 0;
      this.ButtonPreviousDelay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonPreviousDelay.Image = global::ralroRel.Properties.Resources.AudioPositionLeft;
      this.ButtonPreviousDelay.Location = new System.Drawing.Point(24, 3);
      this.ButtonPreviousDelay.Name = "ButtonPreviousDelay";
      this.ButtonPreviousDelay.Size = new System.Drawing.Size(32, 32);
      this.ButtonPreviousDelay.TabIndex = 6;
      this.ButtonPreviousDelay.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.ButtonPreviousDelay.UseVisualStyleBackColor = true;
      this.ButtonPreviousDelay.Click += new System.EventHandler(this.OnButtonPreviousDelayClick);
      // 
      // ButtonNextDelay
      // 
      this.ButtonNextDelay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.ButtonNextDelay.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
      this.ButtonNextDelay.FlatAppearance.BorderSize = 0;
      this.ButtonNextDelay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonNextDelay.Image = global::ralroRel.Properties.Resources.AudioPositionRight;
      this.ButtonNextDelay.Location = new System.Drawing.Point(84, 3);
      this.ButtonNextDelay.Name = "ButtonNextDelay";
      this.ButtonNextDelay.Size = new System.Drawing.Size(32, 32);
      this.ButtonNextDelay.TabIndex = 6;
      this.ButtonNextDelay.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.ButtonNextDelay.UseVisualStyleBackColor = true;
      this.ButtonNextDelay.Click += new System.EventHandler(this.OnButtonNextDelayClick);
      // 
      // GroupUpperSeparatorLine
      // 
      this.GroupUpperSeparatorLine.Location = new System.Drawing.Point(0, 52);
      this.GroupUpperSeparatorLine.Margin = new System.Windows.Forms.Padding(0);
      this.GroupUpperSeparatorLine.Name = "GroupTextBoxSeparator";
      this.GroupUpperSeparatorLine.Size = new System.Drawing.Size(100, 2);
      this.GroupUpperSeparatorLine.TabIndex = 4;
      this.GroupUpperSeparatorLine.TabStop = false;
      this.GroupUpperSeparatorLine.Text = "";
      // 
      // RtpSessionListView
      // 
      this.RtpSessionListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.RtpSessionListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.RtpSessionColumnImage,
            this.RtpSessionColumnDirection,
            this.RtpSessionColumnTime,
            this.RtpSessionColumnPacketDiff,
            this.RtpSessionColumnSourceAddress,
            this.RtpSessionColumnDestinationAddress,
            this.RtpSessionColumnTransport,
            this.RtpSessionColumnSSRC,
            this.RtpSessionColumnSequence,
            this.RtpSessionColumnTimestamp,
            this.RtpSessionColumnPayload,
            this.RtpSessionColumnPayloadValue,
            this.RtpSessionColumnLength,
            this.RtpSessionColumnCpuLoad,
            this.RtpSessionColumnMarker,
            this.RtpSessionColumnTelephoneEvent,
            this.RtpSessionColumnFill});
      this.RtpSessionListView.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.RtpSessionListView.FullRowSelect = true;
      this.RtpSessionListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this.RtpSessionListView.HideSelection = false;
      this.RtpSessionListView.Location = new System.Drawing.Point(3, 56);
      this.RtpSessionListView.MultiSelect = false;
      this.RtpSessionListView.Name = "RtpSessionListView";
      this.RtpSessionListView.OwnerDraw = true;
      this.RtpSessionListView.Size = new System.Drawing.Size(524, 147);
      this.RtpSessionListView.SmallImageList = this.RtpImageList;
      this.RtpSessionListView.TabIndex = 1;
      this.RtpSessionListView.UseCompatibleStateImageBehavior = false;
      this.RtpSessionListView.View = System.Windows.Forms.View.Details;
      this.RtpSessionListView.VirtualMode = true;
      this.RtpSessionListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.OnRtpSessionRetrieveVirtualItem);
      this.RtpSessionListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
      this.RtpSessionListView.SelectedIndexChanged += new System.EventHandler(this.OnRtpSessionListViewSelectedIndexChanged);
      // 
      // RtpSessionColumnImage
      // 
      this.RtpSessionColumnImage.Text = "  ";
      this.RtpSessionColumnImage.Width = 20;
      // 
      // RtpSessionColumnDirection
      // 
      this.RtpSessionColumnDirection.Text = "Direction";
      this.RtpSessionColumnDirection.Width = 80;
      // 
      // RtpSessionColumnTime
      // 
      this.RtpSessionColumnTime.Text = "Time";
      this.RtpSessionColumnTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.RtpSessionColumnTime.Width = 90;
      // 
      // RtpSessionColumnPacketDiff
      // 
      this.RtpSessionColumnPacketDiff.Text = "Packet Diff. (ms)";
      this.RtpSessionColumnPacketDiff.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.RtpSessionColumnPacketDiff.Width = 95;
      // 
      // RtpSessionColumnSourceAddress
      // 
      this.RtpSessionColumnSourceAddress.Text = "Source";
      this.RtpSessionColumnSourceAddress.Width = 140;
      // 
      // RtpSessionColumnDestinationAddress
      // 
      this.RtpSessionColumnDestinationAddress.Text = "Destination";
      this.RtpSessionColumnDestinationAddress.Width = 140;
      // 
      // RtpSessionColumnTransport
      // 
      this.RtpSessionColumnTransport.Text = "Transport";
      this.RtpSessionColumnTransport.Width = 80;
      // 
      // RtpSessionColumnSSRC
      // 
      this.RtpSessionColumnSSRC.Text = "SSRC";
      this.RtpSessionColumnSSRC.Width = 80;
      // 
      // RtpSessionColumnSequence
      // 
      this.RtpSessionColumnSequence.Text = "Sequence";
      // 
      // RtpSessionColumnTimestamp
      // 
      this.RtpSessionColumnTimestamp.Text = "Timestamp";
      this.RtpSessionColumnTimestamp.Width = 80;
      // 
      // RtpSessionColumnPayload
      // 
      this.RtpSessionColumnPayload.Text = "Payload";
      this.RtpSessionColumnPayload.Width = 100;
      // 
      // RtpSessionColumnPayloadValue
      // 
      this.RtpSessionColumnPayloadValue.Text = "Payload Value";
      this.RtpSessionColumnPayloadValue.Width = 84;
      // 
      // RtpSessionColumnLength
      // 
      this.RtpSessionColumnLength.Text = "Length";
      this.RtpSessionColumnLength.Width = 65;
      // 
      // RtpSessionColumnCpuLoad
      // 
      this.RtpSessionColumnCpuLoad.Text = "CPU Load";
      this.RtpSessionColumnCpuLoad.Width = 70;
      // 
      // RtpSessionColumnMarker
      // 
      this.RtpSessionColumnMarker.Text = "Marker";
      this.RtpSessionColumnMarker.Width = 65;
      // 
      // RtpSessionColumnTelephoneEvent
      // 
      this.RtpSessionColumnTelephoneEvent.Text = "Telephone Event Details";
      this.RtpSessionColumnTelephoneEvent.Width = 180;
      // 
      // RtpSessionColumnFill
      // 
      this.RtpSessionColumnFill.Text = "";
      this.RtpSessionColumnFill.Width = 65;
      // 
      // RtpImageList
      // 
      this.RtpImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("RtpImageList.ImageStream")));
      this.RtpImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.RtpImageList.Images.SetKeyName(0, "IncomingLeft");
      this.RtpImageList.Images.SetKeyName(1, "OutgoingLeft");
      this.RtpImageList.Images.SetKeyName(2, "IncomingRight");
      this.RtpImageList.Images.SetKeyName(3, "OutgoingRight");
      this.RtpImageList.Images.SetKeyName(4, "IncomingLeftSecure.bmp");
      this.RtpImageList.Images.SetKeyName(5, "OutgoingLeftSecure.bmp");
      this.RtpImageList.Images.SetKeyName(6, "IncomingRightSecure.bmp");
      this.RtpImageList.Images.SetKeyName(7, "OutgoingRightSecure.bmp");
      // 
      // LoadingDataPictureBox
      // 
      this.LoadingDataPictureBox.BackColor = System.Drawing.Color.Transparent;
      this.LoadingDataPictureBox.Location = new System.Drawing.Point(230, 57);
      this.LoadingDataPictureBox.Name = "LoadingDataPictureBox";
      this.LoadingDataPictureBox.Size = new System.Drawing.Size(48, 48);
      this.LoadingDataPictureBox.TabIndex = 4;
      this.LoadingDataPictureBox.TabStop = false;
      // 
      // RtpDetails
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.LoadingDataPictureBox);
      this.Controls.Add(this.LoadingDataLabel);
      this.Controls.Add(this.NoRtpDataLabel);
      this.Controls.Add(this.HorizontalSplitter);
      this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Name = "RtpDetails";
      this.Size = new System.Drawing.Size(658, 243);
      this.HorizontalSplitter.Panel1.ResumeLayout(false);
      this.HorizontalSplitter.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.HorizontalSplitter)).EndInit();
      this.HorizontalSplitter.ResumeLayout(false);
      this.Load += new System.EventHandler(this.OnLoad);
      this.Resize += new System.EventHandler(this.OnResize);
      ((System.ComponentModel.ISupportInitialize)(this.LoadingDataPictureBox)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    private System.Windows.Forms.GroupBox GroupSaveSeparatorLine;
    private System.Windows.Forms.Label LabelButtonSave;
    private CustomControls.FlatButton ButtonSave;
    private System.Windows.Forms.GroupBox GroupCounterSeparatorLine;
    private System.Windows.Forms.GroupBox GroupPacketCounter;
    private System.Windows.Forms.Label LabelPacketCountIncomingText;
    private System.Windows.Forms.Label LabelPacketCountIncomingValue;
    private System.Windows.Forms.Label LabelPacketCountOutgoingText;
    private System.Windows.Forms.Label LabelPacketCountOutgoingValue;
    private System.Windows.Forms.GroupBox GroupMarkerSeparatorLine;
    private CustomControls.FlatButton ButtonPreviousMarker;
    private CustomControls.FlatButton ButtonNextMarker;
    private System.Windows.Forms.Label LabelButtonMarker;
    private System.Windows.Forms.Label LabelCountMarker;
    private System.Windows.Forms.GroupBox GroupTelephoneEventSeparatorLine;
    private CustomControls.FlatButton ButtonPreviousTelephoneEvent;
    private CustomControls.FlatButton ButtonNextTelephoneEvent;
    private System.Windows.Forms.Label LabelButtonTelephoneEvent;
    private System.Windows.Forms.Label LabelCountTelephoneEvent;
    private System.Windows.Forms.GroupBox GroupComfortNoiseSeparatorLine;
    private CustomControls.FlatButton ButtonPreviousComfortNoise;
    private CustomControls.FlatButton ButtonNextComfortNoise;
    private System.Windows.Forms.Label LabelButtonComfortNoise;
    private System.Windows.Forms.Label LabelCountComfortNoise;
    private System.Windows.Forms.GroupBox GroupPacketLossSeparatorLine;
    private CustomControls.FlatButton ButtonPreviousPacketLoss;
    private CustomControls.FlatButton ButtonNextPacketLoss;
    private System.Windows.Forms.Label LabelButtonPacketLoss;
    private System.Windows.Forms.Label LabelCountPacketLoss;
    private System.Windows.Forms.GroupBox GroupDelaySeparatorLine;
    private CustomControls.FlatButton ButtonPreviousDelay;
    private CustomControls.FlatButton ButtonNextDelay;
    private System.Windows.Forms.Label LabelButtonDelay;
    private System.Windows.Forms.Label LabelCountDelay;
    private System.Windows.Forms.GroupBox GroupUpperSeparatorLine;
    private CustomControls.FlatListViewHeader ListViewHexDisplay;
    private System.Windows.Forms.ColumnHeader ListViewHexDisplayHeaderOffset;
    private System.Windows.Forms.ColumnHeader ListViewHexDisplayHeaderDataHex;
    private System.Windows.Forms.ColumnHeader ListViewHexDisplayHeaderDataAscii;
    private System.Windows.Forms.GroupBox GroupTextSeparatorLine;
    private System.Windows.Forms.SplitContainer HorizontalSplitter;
    private CustomControls.FlatListViewMultiColor RtpSessionListView;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnImage;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnDirection;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnTime;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnSourceAddress;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnDestinationAddress;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnTransport;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnSSRC;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnSequence;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnTimestamp;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnPayload;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnPayloadValue;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnLength;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnMarker;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnTelephoneEvent;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnFill;
    private System.Windows.Forms.Label NoRtpDataLabel;
    private System.Windows.Forms.Label LoadingDataLabel;
    private System.Windows.Forms.ImageList RtpImageList;
    private System.Windows.Forms.PictureBox LoadingDataPictureBox;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnPacketDiff;
    private System.Windows.Forms.ColumnHeader RtpSessionColumnCpuLoad;
  }
}
