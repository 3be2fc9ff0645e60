namespace ralroRel
{
	public partial class MainForm
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			CustomControls.RibbonGroup ribbonGroup1 = new CustomControls.RibbonGroup();
			CustomControls.RibbonItem ribbonItem1 = new CustomControls.RibbonItem();
			CustomControls.RibbonItem ribbonItem2 = new CustomControls.RibbonItem();
			CustomControls.RibbonItem ribbonItem3 = new CustomControls.RibbonItem();
			CustomControls.RibbonItem ribbonItem4 = new CustomControls.RibbonItem();
			CustomControls.RibbonItem ribbonItem5 = new CustomControls.RibbonItem();
			CustomControls.RibbonItem ribbonItem6 = new CustomControls.RibbonItem();
			CustomControls.RibbonItem ribbonItem7 = new CustomControls.RibbonItem();
			CustomControls.RibbonItem ribbonItem8 = new CustomControls.RibbonItem();
			CustomControls.RibbonItem ribbonItem9 = new CustomControls.RibbonItem();
			CustomControls.RibbonItem ribbonItem10 = new CustomControls.RibbonItem();
			CustomControls.RibbonGroup ribbonGroup2 = new CustomControls.RibbonGroup();
			CustomControls.RibbonItem ribbonItem11 = new CustomControls.RibbonItem();
			CustomControls.RibbonItem ribbonItem12 = new CustomControls.RibbonItem();
			CustomControls.RibbonItem ribbonItem13 = new CustomControls.RibbonItem();
			CustomControls.RibbonItem ribbonItem14 = new CustomControls.RibbonItem();
			CustomControls.RibbonItem ribbonItem15 = new CustomControls.RibbonItem();
			CustomControls.RibbonGroup ribbonGroup3 = new CustomControls.RibbonGroup();
			CustomControls.RibbonItem ribbonItem16 = new CustomControls.RibbonItem();
			CustomControls.RibbonItem ribbonItem17 = new CustomControls.RibbonItem();
			CustomControls.RibbonGroup ribbonGroup4 = new CustomControls.RibbonGroup();
			CustomControls.RibbonItem ribbonItem18 = new CustomControls.RibbonItem();
			CustomControls.RibbonItem ribbonItem19 = new CustomControls.RibbonItem();
			CustomControls.RibbonItem ribbonItem20 = new CustomControls.RibbonItem();
			this.MainTab = new CustomControls.FlatTabControl();
			this.FileTab = new System.Windows.Forms.TabPage();
			this.GroupBoxTopLine = new System.Windows.Forms.GroupBox();
			this.ButtonPanel = new System.Windows.Forms.Panel();
			this.ExitButton = new CustomControls.FlatButton();
			this.OptionsButton = new CustomControls.FlatButton();
			this.RecentFilesButton = new CustomControls.FlatButton();
			this.ConnectButton = new CustomControls.FlatButton();
			this.ReconnectButton = new CustomControls.FlatButton();
			this.SaveFileButton = new CustomControls.FlatButton();
			this.ShowConfigFileButton = new CustomControls.FlatButton();
			this.SaveConfigFileButton = new CustomControls.FlatButton();
			this.OpenFileFilteredButton = new CustomControls.FlatButton();
			this.FileOpenButton = new CustomControls.FlatButton();
			this.RecentTraceFiles = new CustomControls.RecentFiles();
			this.StartTab = new System.Windows.Forms.TabPage();
			this.StartTabRibbon = new CustomControls.RibbonControl();
			this.MainSplitContainer = new System.Windows.Forms.SplitContainer();
			this.DetailsSplitContainer = new System.Windows.Forms.SplitContainer();
			this.DetailsFilterFlags = new ralroRel.FilterFlagControl();
			this.DetailsFilterNumber = new ralroRel.FilterNumberControl();
			this.SessionTreeView = new CustomControls.TreeViewMultiSelect();
			this.SessionViewImageList = new System.Windows.Forms.ImageList(this.components);
			this.StreamImageList = new System.Windows.Forms.ImageList(this.components);
			this.OperationTreeView = new CustomControls.TreeViewMultiSelect();
			this.LeftTreeDescription = new System.Windows.Forms.Label();
			this.SystemTreeView = new CustomControls.TreeViewMultiSelect();
			this.RegistrationTreeView = new CustomControls.TreeViewMultiSelect();
			this.LeftTreeSecondDescription = new System.Windows.Forms.Label();
			this.RegistrarTreeView = new CustomControls.TreeViewMultiSelect();
			this.TransactionFailureTreeView = new CustomControls.TreeViewMultiSelect();
			this.InFilterFailureTreeView = new CustomControls.TreeViewMultiSelect();
			this.MessageWaitingTreeView = new CustomControls.TreeViewMultiSelect();
			this.LeftStreamFilter = new ralroRel.FilterStreamControl();
			this.StreamsListView = new CustomControls.ListViewMultiImage();
			this.StreamNotableListViewColumn = new System.Windows.Forms.ColumnHeader();
			this.StreamFlagsListViewColumn = new System.Windows.Forms.ColumnHeader();
			this.StreamNameListViewColumn = new System.Windows.Forms.ColumnHeader();
			this.LeftTransactionFilter = new ralroRel.FilterStreamControl();
			this.TransactionListView = new CustomControls.ListViewMultiImage();
			this.TransactionNotableListViewColumn = new System.Windows.Forms.ColumnHeader();
			this.TransactionFlagsListViewColumn = new System.Windows.Forms.ColumnHeader();
			this.TransactionTypeListViewColumn = new System.Windows.Forms.ColumnHeader();
			this.TransactionReqTypeListViewColumn = new System.Windows.Forms.ColumnHeader();
			this.TransactionRespCodeListViewColumn = new System.Windows.Forms.ColumnHeader();
			this.LeftConfigObjectFilter = new ralroRel.FilterStreamControl();
			this.ConfigObjectListView = new CustomControls.TreeViewConfigObject();
			this.ConfigObjectExpandListViewColumn = new System.Windows.Forms.ColumnHeader();
			this.ConfigObjectNotableListViewColumn = new System.Windows.Forms.ColumnHeader();
			this.ConfigObjectFlagsListViewColumn = new System.Windows.Forms.ColumnHeader();
			this.ConfigObjectSortListViewColumn = new System.Windows.Forms.ColumnHeader();
			this.ConfigObjectNameListViewColumn = new System.Windows.Forms.ColumnHeader();
			this.SystemTab = new CustomControls.FlatTabControl();
			this.SystemTabPage = new System.Windows.Forms.TabPage();
			this.SystemListView = new CustomControls.NameValueListView();
			this.ExpertResultTab = new ralroRel.ExpertTabControl();
			this.SessionFilterFlags = new ralroRel.FilterFlagControl();
			this.SessionFilterNumber = new ralroRel.FilterNumberControl();
			this.SessionListView = new CustomControls.FlatListViewHeader();
			this.SessionHeaderColumnImage = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnFlag = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnDate = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnStartTime = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnEndTime = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnDuration = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnResult = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnNodeInbound = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnRoute = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnRouteSupervisor = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnNodeOutbund = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnClientRegistration = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnTransportIri = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnStirAttest = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnCallerInbound = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnCalledInbound = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnCallerOutbound = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnCalledOutbound = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnPriority = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnRecording = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnParallelCalls = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnUsesRegistration = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnTerminatedBy = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnMovedTempIri = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnMediaInbound = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnMediaOutbound = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnMediaForwarderMode = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnPacketLossInbound = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnPacketLossOutbound = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnCpuLoad = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnMemoryLoad = new System.Windows.Forms.ColumnHeader();
			this.SessionHeaderColumnInUseSessions = new System.Windows.Forms.ColumnHeader();
			this.TraceAnalyzeControl = new ralroRel.AnalyzeControl();
			this.StreamTabPage = new System.Windows.Forms.TabPage();
			this.RtpImageList = new System.Windows.Forms.ImageList(this.components);
			this.MainStatusBar = new System.Windows.Forms.StatusStrip();
			this.StatusBarProductInfo = new System.Windows.Forms.ToolStripStatusLabel();
			this.StatusBarSessionCount = new System.Windows.Forms.ToolStripStatusLabel();
			this.StatusBarProxyTransactionCount = new System.Windows.Forms.ToolStripStatusLabel();
			this.StatusBarStreamsCount = new System.Windows.Forms.ToolStripStatusLabel();
			this.StatusBarUtcOffset = new System.Windows.Forms.ToolStripStatusLabel();
			this.StatusBarStateText = new System.Windows.Forms.ToolStripStatusLabel();
			this.StatusBarProgress = new System.Windows.Forms.ToolStripProgressBar();
			this.StatusBarTraceMarkedText = new System.Windows.Forms.ToolStripStatusLabel();
			this.MainTab.SuspendLayout();
			this.FileTab.SuspendLayout();
			this.ButtonPanel.SuspendLayout();
			this.StartTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.MainSplitContainer)).BeginInit();
			this.MainSplitContainer.Panel1.SuspendLayout();
			this.MainSplitContainer.Panel2.SuspendLayout();
			this.MainSplitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DetailsSplitContainer)).BeginInit();
			this.DetailsSplitContainer.Panel1.SuspendLayout();
			this.DetailsSplitContainer.Panel2.SuspendLayout();
			this.DetailsSplitContainer.SuspendLayout();
			this.SystemTab.SuspendLayout();
			this.SystemTabPage.SuspendLayout();
			this.MainStatusBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainTab
			// 
			this.MainTab.Controls.Add(this.FileTab);
			this.MainTab.Controls.Add(this.StartTab);
			this.MainTab.Location = new System.Drawing.Point(0, 0);
			this.MainTab.Name = "MainTab";
			this.MainTab.SelectedIndex = 1;
			this.MainTab.Size = new System.Drawing.Size(1184, 761);
			this.MainTab.TabIndex = 0;
			this.MainTab.Selected += new System.Windows.Forms.TabControlEventHandler(this.OnMainTabSelected);
			// 
			// FileTab
			// 
			this.FileTab.BackColor = System.Drawing.SystemColors.Window;
			this.FileTab.Controls.Add(this.RecentTraceFiles);
			this.FileTab.Controls.Add(this.ButtonPanel);
			this.FileTab.Controls.Add(this.GroupBoxTopLine);
			this.FileTab.Location = new System.Drawing.Point(4, 22);
			this.FileTab.Name = "FileTab";
			this.FileTab.Size = new System.Drawing.Size(1176, 735);
			this.FileTab.TabIndex = 0;
			this.FileTab.Text = "File";
			// 
			// GroupBoxTopLine
			// 
			this.GroupBoxTopLine.Location = new System.Drawing.Point(0, 0);
			this.GroupBoxTopLine.Name = "GroupBoxTopLine";
			this.GroupBoxTopLine.Size = new System.Drawing.Size(1176, 2);
			this.GroupBoxTopLine.TabIndex = 0;
			this.GroupBoxTopLine.TabStop = false;
			// 
			// ButtonPanel
			// 
			this.ButtonPanel.BackColor = System.Drawing.SystemColors.Control;
			this.ButtonPanel.Controls.Add(this.ExitButton);
			this.ButtonPanel.Controls.Add(this.OptionsButton);
			this.ButtonPanel.Controls.Add(this.RecentFilesButton);
			this.ButtonPanel.Controls.Add(this.ReconnectButton);
			this.ButtonPanel.Controls.Add(this.ConnectButton);
			this.ButtonPanel.Controls.Add(this.SaveConfigFileButton);
			this.ButtonPanel.Controls.Add(this.ShowConfigFileButton);
			this.ButtonPanel.Controls.Add(this.SaveFileButton);
			this.ButtonPanel.Controls.Add(this.OpenFileFilteredButton);
			this.ButtonPanel.Controls.Add(this.FileOpenButton);
			this.ButtonPanel.Location = new System.Drawing.Point(0, 2);
			this.ButtonPanel.Name = "ButtonPanel";
			this.ButtonPanel.Size = new System.Drawing.Size(160, 733);
			this.ButtonPanel.TabIndex = 1;
			// 
			// ExitButton
			// 
			this.ExitButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.ExitButton.Image = global::ralroRel.Properties.Resources.Exit;
			this.ExitButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ExitButton.Location = new System.Drawing.Point(0, 360);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.Size = new System.Drawing.Size(160, 40);
			this.ExitButton.TabIndex = 9;
			this.ExitButton.Text = "Exit";
			this.ExitButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ExitButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ExitButton.Click += new System.EventHandler(this.OnFileExit);
			// 
			// OptionsButton
			// 
			this.OptionsButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.OptionsButton.Image = global::ralroRel.Properties.Resources.Properties;
			this.OptionsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.OptionsButton.Location = new System.Drawing.Point(0, 320);
			this.OptionsButton.Name = "OptionsButton";
			this.OptionsButton.Size = new System.Drawing.Size(160, 40);
			this.OptionsButton.TabIndex = 8;
			this.OptionsButton.Text = "Options";
			this.OptionsButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.OptionsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.OptionsButton.Click += new System.EventHandler(this.OnFileOptions);
			// 
			// RecentFilesButton
			// 
			this.RecentFilesButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.RecentFilesButton.Image = global::ralroRel.Properties.Resources.OpenFile;
			this.RecentFilesButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.RecentFilesButton.Location = new System.Drawing.Point(0, 280);
			this.RecentFilesButton.Name = "RecentFilesButton";
			this.RecentFilesButton.Size = new System.Drawing.Size(160, 40);
			this.RecentFilesButton.TabIndex = 7;
			this.RecentFilesButton.Text = "Recent files";
			this.RecentFilesButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.RecentFilesButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.RecentFilesButton.Click += new System.EventHandler(this.OnFileRecentFiles);
			// 
			// ConnectButton
			// 
			this.ConnectButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.ConnectButton.Image = global::ralroRel.Properties.Resources.Connect;
			this.ConnectButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ConnectButton.Location = new System.Drawing.Point(0, 200);
			this.ConnectButton.Name = "ConnectButton";
			this.ConnectButton.Size = new System.Drawing.Size(160, 40);
			this.ConnectButton.TabIndex = 5;
			this.ConnectButton.Text = "Connect";
			this.ConnectButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ConnectButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ConnectButton.Click += new System.EventHandler(this.OnFileConnect);
			// 
			// ReconnectButton
			// 
			this.ReconnectButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.ReconnectButton.Image = global::ralroRel.Properties.Resources.Connect;
			this.ReconnectButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ReconnectButton.Location = new System.Drawing.Point(0, 240);
			this.ReconnectButton.Name = "ReconnectButton";
			this.ReconnectButton.Size = new System.Drawing.Size(160, 40);
			this.ReconnectButton.TabIndex = 6;
			this.ReconnectButton.Text = "Reconnect";
			this.ReconnectButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ReconnectButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ReconnectButton.Click += new System.EventHandler(this.OnFileReconnect);
			// 
			// SaveFileButton
			// 
			this.SaveFileButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.SaveFileButton.Image = global::ralroRel.Properties.Resources.SaveFile;
			this.SaveFileButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.SaveFileButton.Location = new System.Drawing.Point(0, 80);
			this.SaveFileButton.Name = "SaveFileButton";
			this.SaveFileButton.Size = new System.Drawing.Size(160, 40);
			this.SaveFileButton.TabIndex = 2;
			this.SaveFileButton.Text = "Save";
			this.SaveFileButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.SaveFileButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.SaveFileButton.Click += new System.EventHandler(this.OnFileSave);
			// 
			// ShowConfigFileButton
			// 
			this.ShowConfigFileButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.ShowConfigFileButton.Image = global::ralroRel.Properties.Resources.ViewObjects;
			this.ShowConfigFileButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ShowConfigFileButton.Location = new System.Drawing.Point(0, 120);
			this.ShowConfigFileButton.Name = "ShowConfigFileButton";
			this.ShowConfigFileButton.Size = new System.Drawing.Size(160, 40);
			this.ShowConfigFileButton.TabIndex = 3;
			this.ShowConfigFileButton.Text = "Show configuration";
			this.ShowConfigFileButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ShowConfigFileButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			// 
			// SaveConfigFileButton
			// 
			this.SaveConfigFileButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.SaveConfigFileButton.Image = global::ralroRel.Properties.Resources.SaveFile;
			this.SaveConfigFileButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.SaveConfigFileButton.Location = new System.Drawing.Point(0, 160);
			this.SaveConfigFileButton.Name = "SaveConfigFileButton";
			this.SaveConfigFileButton.Size = new System.Drawing.Size(160, 40);
			this.SaveConfigFileButton.TabIndex = 4;
			this.SaveConfigFileButton.Text = "Save configuration";
			this.SaveConfigFileButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.SaveConfigFileButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			// 
			// OpenFileFilteredButton
			// 
			this.OpenFileFilteredButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.OpenFileFilteredButton.Image = global::ralroRel.Properties.Resources.OpenFileFilter;
			this.OpenFileFilteredButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.OpenFileFilteredButton.Location = new System.Drawing.Point(0, 40);
			this.OpenFileFilteredButton.Name = "OpenFileFilteredButton";
			this.OpenFileFilteredButton.Size = new System.Drawing.Size(160, 40);
			this.OpenFileFilteredButton.TabIndex = 1;
			this.OpenFileFilteredButton.Text = "Open with filter";
			this.OpenFileFilteredButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.OpenFileFilteredButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.OpenFileFilteredButton.Click += new System.EventHandler(this.OnFileOpenFiltered);
			// 
			// FileOpenButton
			// 
			this.FileOpenButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.FileOpenButton.Image = global::ralroRel.Properties.Resources.OpenFile;
			this.FileOpenButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.FileOpenButton.Location = new System.Drawing.Point(0, 0);
			this.FileOpenButton.Name = "FileOpenButton";
			this.FileOpenButton.Size = new System.Drawing.Size(160, 40);
			this.FileOpenButton.TabIndex = 0;
			this.FileOpenButton.Text = "Open";
			this.FileOpenButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.FileOpenButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.FileOpenButton.Click += new System.EventHandler(this.OnFileOpenTraceFile);
			// 
			// RecentTraceFiles
			// 
			this.RecentTraceFiles.BackColor = System.Drawing.SystemColors.Window;
			this.RecentTraceFiles.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.RecentTraceFiles.Location = new System.Drawing.Point(170, 2);
			this.RecentTraceFiles.Name = "RecentTraceFiles";
			this.RecentTraceFiles.RemoveItemText = "Remove from list";
			this.RecentTraceFiles.Size = new System.Drawing.Size(800, 733);
			this.RecentTraceFiles.TabIndex = 2;
			this.RecentTraceFiles.SelectedHandler += new System.EventHandler(this.OnRecentFileSelected);
			// 
			// StartTab
			// 
			this.StartTab.BackColor = System.Drawing.SystemColors.Window;
			this.StartTab.Controls.Add(this.StartTabRibbon);
			this.StartTab.Controls.Add(this.MainSplitContainer);
			this.StartTab.Controls.Add(this.SessionFilterFlags);
			this.StartTab.Controls.Add(this.SessionFilterNumber);
			this.StartTab.Controls.Add(this.SessionListView);
			this.StartTab.Controls.Add(this.TraceAnalyzeControl);
			this.StartTab.Location = new System.Drawing.Point(4, 22);
			this.StartTab.Name = "StartTab";
			this.StartTab.Size = new System.Drawing.Size(1176, 735);
			this.StartTab.TabIndex = 1;
			this.StartTab.Text = "Start";
			// 
			// StartTabRibbon
			// 
			this.StartTabRibbon.BackColor = System.Drawing.SystemColors.Window;
			this.StartTabRibbon.Dock = System.Windows.Forms.DockStyle.Top;
			this.StartTabRibbon.EditMode = false;
			this.StartTabRibbon.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			ribbonGroup1.Alignment = CustomControls.RibbonGroup.AlignmentType.Left;
			ribbonItem1.ButtonText = "System";
			ribbonItem1.Image = global::ralroRel.Properties.Resources.ViewSystem;
			ribbonItem1.Name = "StartViewSystem";
			ribbonItem1.ToolTipText = "System information of the trace";
			ribbonItem1.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonItem2.ButtonText = "Analyze";
			ribbonItem2.Image = global::ralroRel.Properties.Resources.ViewResults;
			ribbonItem2.Name = "StartViewAnalyze";
			ribbonItem2.ToolTipText = "Findings of the trace analysis";
			ribbonItem2.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonItem3.ButtonText = "Registrations";
			ribbonItem3.Image = global::ralroRel.Properties.Resources.ViewRegistrations;
			ribbonItem3.Name = "StartViewRegistration";
			ribbonItem3.ToolTipText = "Registrations and registrars";
			ribbonItem3.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonItem4.ButtonText = "MWI";
			ribbonItem4.Image = global::ralroRel.Properties.Resources.ViewMWI;
			ribbonItem4.Name = "StartViewMwi";
			ribbonItem4.ToolTipText = "Message waiting notifications";
			ribbonItem4.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonItem5.ButtonText = "Failures";
			ribbonItem5.Image = global::ralroRel.Properties.Resources.ViewFailures;
			ribbonItem5.Name = "StartViewFailures";
			ribbonItem5.ToolTipText = "Transaction and inbound filter failures";
			ribbonItem5.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonItem6.ButtonText = "Sessions";
			ribbonItem6.Image = global::ralroRel.Properties.Resources.ViewSessions;
			ribbonItem6.Name = "StartViewSession";
			ribbonItem6.ToolTipText = "List of sessions";
			ribbonItem6.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonItem7.ButtonText = "Details";
			ribbonItem7.Image = global::ralroRel.Properties.Resources.ViewSessionStreams;
			ribbonItem7.Name = "StartViewDetails";
			ribbonItem7.ToolTipText = "Sessions with their members and operations";
			ribbonItem7.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonItem8.ButtonText = "Objects";
			ribbonItem8.Image = global::ralroRel.Properties.Resources.ViewObjects;
			ribbonItem8.Name = "StartViewObjects";
			ribbonItem8.ToolTipText = "Configuration objects";
			ribbonItem8.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonItem9.ButtonText = "Transactions";
			ribbonItem9.Image = global::ralroRel.Properties.Resources.ViewSipTransactions;
			ribbonItem9.Name = "StartViewTransactions";
			ribbonItem9.ToolTipText = "SIP transactions";
			ribbonItem9.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonItem10.ButtonText = "Streams";
			ribbonItem10.Image = global::ralroRel.Properties.Resources.ViewStreams;
			ribbonItem10.Name = "StartViewStreams";
			ribbonItem10.ToolTipText = "List of streams";
			ribbonItem10.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonGroup1.Items = new CustomControls.RibbonItem[] {
				ribbonItem1,
				ribbonItem2,
				ribbonItem3,
				ribbonItem4,
				ribbonItem5,
				ribbonItem6,
				ribbonItem7,
				ribbonItem8,
				ribbonItem9,
				ribbonItem10};
			ribbonGroup1.Name = "StartView";
			ribbonGroup1.Text = "View";
			ribbonGroup1.Width = 514;
			ribbonGroup2.Alignment = CustomControls.RibbonGroup.AlignmentType.Left;
			ribbonItem11.ButtonText = "SIP Flow";
			ribbonItem11.Image = global::ralroRel.Properties.Resources.ViewSIPFLow;
			ribbonItem11.Name = "StartResultViewSIPFlow";
			ribbonItem11.ToolTipText = "SIP message flow of the selection";
			ribbonItem11.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonItem12.ButtonText = "SIP Messages";
			ribbonItem12.Image = global::ralroRel.Properties.Resources.ViewSIPMessages;
			ribbonItem12.Name = "StartResultViewSIPMessages";
			ribbonItem12.ToolTipText = "SIP messages of the selection";
			ribbonItem12.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonItem13.ButtonText = "RTP";
			ribbonItem13.Image = global::ralroRel.Properties.Resources.ViewRTP;
			ribbonItem13.Name = "StartResultViewRTP";
			ribbonItem13.ToolTipText = "RTP packets of the selection";
			ribbonItem13.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonItem14.ButtonText = "Audio";
			ribbonItem14.Image = global::ralroRel.Properties.Resources.ViewAudio;
			ribbonItem14.Name = "StartResultViewAudio";
			ribbonItem14.ToolTipText = "Audio of the selection";
			ribbonItem14.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonItem15.ButtonText = "Stream";
			ribbonItem15.Image = global::ralroRel.Properties.Resources.ViewStreamDetails;
			ribbonItem15.Name = "StartResultViewStream";
			ribbonItem15.ToolTipText = "Details of the selected streams";
			ribbonItem15.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonGroup2.Items = new CustomControls.RibbonItem[] {
				ribbonItem11,
				ribbonItem12,
				ribbonItem13,
				ribbonItem14,
				ribbonItem15};
			ribbonGroup2.Name = "StartResultView";
			ribbonGroup2.Text = "Result view";
			ribbonGroup2.Width = 259;
			ribbonGroup3.Alignment = CustomControls.RibbonGroup.AlignmentType.Left;
			ribbonItem16.ButtonText = "Back";
			ribbonItem16.Image = global::ralroRel.Properties.Resources.NavigateLeft;
			ribbonItem16.Name = "StartNavigatePrevious";
			ribbonItem16.ToolTipText = "Previous result (Alt+Left)";
			ribbonItem16.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonItem17.ButtonText = "Forward";
			ribbonItem17.Image = global::ralroRel.Properties.Resources.NavigateRight;
			ribbonItem17.Name = "StartNavigateNext";
			ribbonItem17.ToolTipText = "Next result (Alt+Right)";
			ribbonItem17.Type = CustomControls.RibbonItem.ControlType.Button;
			ribbonGroup3.Items = new CustomControls.RibbonItem[] {
				ribbonItem16,
				ribbonItem17};
			ribbonGroup3.Name = "StartNavigate";
			ribbonGroup3.Text = "Navigate";
			ribbonGroup3.Width = 106;
			ribbonGroup4.Alignment = CustomControls.RibbonGroup.AlignmentType.Left;
			ribbonItem18.ButtonText = "Zone";
			ribbonItem18.Image = global::ralroRel.Properties.Resources.Timezone;
			ribbonItem18.Name = "StartTimeZone";
			ribbonItem18.ToolTipText = "Time zone of the shown times";
			ribbonItem18.Type = CustomControls.RibbonItem.ControlType.ButtonDropDownList;
			ribbonItem19.ButtonText = "Type";
			ribbonItem19.Image = global::ralroRel.Properties.Resources.TimeType;
			ribbonItem19.Name = "StartTimeType";
			ribbonItem19.ToolTipText = "Kind of the shown times";
			ribbonItem19.Type = CustomControls.RibbonItem.ControlType.ButtonDropDownList;
			ribbonItem20.ButtonText = "Format";
			ribbonItem20.Image = global::ralroRel.Properties.Resources.TimeFormat;
			ribbonItem20.Name = "StartTimeFormat";
			ribbonItem20.ToolTipText = "Format of the shown times";
			ribbonItem20.Type = CustomControls.RibbonItem.ControlType.ButtonDropDownList;
			ribbonGroup4.Items = new CustomControls.RibbonItem[] {
				ribbonItem18,
				ribbonItem19,
				ribbonItem20};
			ribbonGroup4.Name = "StartTime";
			ribbonGroup4.Text = "Time";
			ribbonGroup4.Width = 157;
			this.StartTabRibbon.Items = new CustomControls.RibbonGroup[] {
				ribbonGroup1,
				ribbonGroup2,
				ribbonGroup3,
				ribbonGroup4};
			this.StartTabRibbon.Location = new System.Drawing.Point(0, 0);
			this.StartTabRibbon.Name = "StartTabRibbon";
			this.StartTabRibbon.Size = new System.Drawing.Size(1176, 76);
			this.StartTabRibbon.TabIndex = 0;
			// 
			// MainSplitContainer
			// 
			this.MainSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.MainSplitContainer.Location = new System.Drawing.Point(3, 79);
			this.MainSplitContainer.Name = "MainSplitContainer";
			// 
			// MainSplitContainer.Panel1
			// 
			this.MainSplitContainer.Panel1.Controls.Add(this.DetailsSplitContainer);
			this.MainSplitContainer.Panel1.Controls.Add(this.LeftTreeDescription);
			this.MainSplitContainer.Panel1.Controls.Add(this.SystemTreeView);
			this.MainSplitContainer.Panel1.Controls.Add(this.RegistrationTreeView);
			this.MainSplitContainer.Panel1.Controls.Add(this.LeftTreeSecondDescription);
			this.MainSplitContainer.Panel1.Controls.Add(this.RegistrarTreeView);
			this.MainSplitContainer.Panel1.Controls.Add(this.TransactionFailureTreeView);
			this.MainSplitContainer.Panel1.Controls.Add(this.InFilterFailureTreeView);
			this.MainSplitContainer.Panel1.Controls.Add(this.MessageWaitingTreeView);
			this.MainSplitContainer.Panel1.Controls.Add(this.LeftStreamFilter);
			this.MainSplitContainer.Panel1.Controls.Add(this.StreamsListView);
			this.MainSplitContainer.Panel1.Controls.Add(this.LeftTransactionFilter);
			this.MainSplitContainer.Panel1.Controls.Add(this.TransactionListView);
			this.MainSplitContainer.Panel1.Controls.Add(this.LeftConfigObjectFilter);
			this.MainSplitContainer.Panel1.Controls.Add(this.ConfigObjectListView);
			// 
			// MainSplitContainer.Panel2
			// 
			this.MainSplitContainer.Panel2.Controls.Add(this.SystemTab);
			this.MainSplitContainer.Panel2.Controls.Add(this.ExpertResultTab);
			this.MainSplitContainer.Size = new System.Drawing.Size(1176, 634);
			this.MainSplitContainer.SplitterDistance = 400;
			this.MainSplitContainer.TabIndex = 1;
			this.MainSplitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.OnMainSplitterContainerMoved);
			// 
			// DetailsSplitContainer
			// 
			this.DetailsSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.DetailsSplitContainer.Name = "DetailsSplitContainer";
			this.DetailsSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// DetailsSplitContainer.Panel1
			// 
			this.DetailsSplitContainer.Panel1.Controls.Add(this.DetailsFilterFlags);
			this.DetailsSplitContainer.Panel1.Controls.Add(this.DetailsFilterNumber);
			this.DetailsSplitContainer.Panel1.Controls.Add(this.SessionTreeView);
			// 
			// DetailsSplitContainer.Panel2
			// 
			this.DetailsSplitContainer.Panel2.Controls.Add(this.OperationTreeView);
			this.DetailsSplitContainer.Size = new System.Drawing.Size(400, 634);
			this.DetailsSplitContainer.SplitterDistance = 400;
			this.DetailsSplitContainer.TabIndex = 0;
			this.DetailsSplitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.OnDetailsSplitterContainerMoved);
			// 
			// DetailsFilterFlags
			// 
			this.DetailsFilterFlags.BackColorSelected = System.Drawing.Color.LightBlue;
			this.DetailsFilterFlags.Location = new System.Drawing.Point(0, 0);
			this.DetailsFilterFlags.Name = "DetailsFilterFlags";
			this.DetailsFilterFlags.Size = new System.Drawing.Size(400, 25);
			this.DetailsFilterFlags.TabIndex = 0;
			this.DetailsFilterFlags.NotableFlagClicked += new System.EventHandler(this.OnFilterNotable);
			this.DetailsFilterFlags.GreenFlagClicked += new System.EventHandler(this.OnFilterFlagGreen);
			this.DetailsFilterFlags.YellowFlagClicked += new System.EventHandler(this.OnFilterFlagYellow);
			this.DetailsFilterFlags.RedFlagClicked += new System.EventHandler(this.OnFilterFlagRed);
			this.DetailsFilterFlags.OrangeFlagClicked += new System.EventHandler(this.OnFilterFlagOrange);
			this.DetailsFilterFlags.PinkFlagClicked += new System.EventHandler(this.OnFilterFlagPink);
			this.DetailsFilterFlags.PurpleFlagClicked += new System.EventHandler(this.OnFilterFlagPurple);
			this.DetailsFilterFlags.BlueFlagClicked += new System.EventHandler(this.OnFilterFlagBlue);
			this.DetailsFilterFlags.BlackFlagClicked += new System.EventHandler(this.OnFilterFlagBlack);
			this.DetailsFilterFlags.FilterOptionsChanged += new ralroRel.FilterFlagControl.FilterOptionsChangedEventHandler(this.OnFilterFlagFilterChanged);
			// 
			// DetailsFilterNumber
			// 
			this.DetailsFilterNumber.BackColorSelected = System.Drawing.Color.LightBlue;
			this.DetailsFilterNumber.Location = new System.Drawing.Point(0, 24);
			this.DetailsFilterNumber.Name = "DetailsFilterNumber";
			this.DetailsFilterNumber.Size = new System.Drawing.Size(400, 42);
			this.DetailsFilterNumber.TabIndex = 1;
			this.DetailsFilterNumber.TextDescription = "Filter sessions by number";
			this.DetailsFilterNumber.TextFilterEmpty = "Number";
			this.DetailsFilterNumber.FilterTextChanged += new System.EventHandler(this.OnFilterNumberChanged);
			// 
			// SessionTreeView
			// 
			this.SessionTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SessionTreeView.DisableDifferentRoot = true;
			this.SessionTreeView.FullRowSelect = true;
			this.SessionTreeView.HideSelection = false;
			this.SessionTreeView.ImageCollapsed = global::ralroRel.Properties.Resources.TreeCollapsed;
			this.SessionTreeView.ImageExpanded = global::ralroRel.Properties.Resources.TreeExpanded;
			this.SessionTreeView.ImageIndex = 0;
			this.SessionTreeView.ImageList = this.SessionViewImageList;
			this.SessionTreeView.Location = new System.Drawing.Point(0, 65);
			this.SessionTreeView.MultiSelect = true;
			this.SessionTreeView.Name = "SessionTreeView";
			this.SessionTreeView.SecondImageList = this.StreamImageList;
			this.SessionTreeView.SelectedBackColor = System.Drawing.Color.LightBlue;
			this.SessionTreeView.SelectedImageIndex = 0;
			this.SessionTreeView.ShowLines = false;
			this.SessionTreeView.Size = new System.Drawing.Size(400, 335);
			this.SessionTreeView.TabIndex = 2;
			this.SessionTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnSessionTreeViewBeforeExpand);
			this.SessionTreeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.OnSessionTreeViewNodeMouseDoubleClick);
			this.SessionTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnSessionTreeViewMouseUp);
			this.SessionTreeView.SelectionChanged += new System.EventHandler(this.OnSessionTreeViewSelectionChanged);
			this.SessionTreeView.KeyReceivedHandler += new System.Windows.Forms.KeyEventHandler(this.OnSessionTreeViewKeyReceived);
			// 
			// SessionViewImageList
			// 
			this.SessionViewImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.SessionViewImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.SessionViewImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.FolderIcon);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.InfoIcon16x16);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.ErrorIcon16x16);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.LinkRight);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.LinkLeft);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.FolderIconError);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.InfoIcon16x16);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.FlagNotable);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.LinkRightNotable);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.LinkLeftNotable);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.Replace16x16);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.Replace16x16);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.InfoSecureIcon16x16);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.ErrorSecureIcon16x16);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.InfoSecureIcon16x16);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.ReplaceSecure16x16);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.ReplaceSecure16x16);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.FolderIconContainsError);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.InfoIcon16x16);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.ErrorProxyIcon16x16);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.InfoSecureIcon16x16);
			this.SessionViewImageList.Images.Add(global::ralroRel.Properties.Resources.ErrorProxySecureIcon16x16);
			// 
			// StreamImageList
			// 
			this.StreamImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.StreamImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.StreamImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.ImageEmpty);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkEmptyNotable);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkLeft);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkLeftNotable);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkRight);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkRightNotable);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.FlagGreen);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.FlagYellow);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.FlagRed);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.FlagOrange);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.FlagPink);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.FlagPurple);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.FlagBlue);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.FlagBlack);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.FlagNotable);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.FlagNotableGrey);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkRight);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkRightNotable);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkRightNotable);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkLeft);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkLeftNotable);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkLeftNotable);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.MessageData);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkRight);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkLeft);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkLeft);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkRight);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkLeft);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkRight);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkLeft);
			this.StreamImageList.Images.Add(global::ralroRel.Properties.Resources.LinkRight);
			// 
			// OperationTreeView
			// 
			this.OperationTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.OperationTreeView.FullRowSelect = true;
			this.OperationTreeView.HideSelection = false;
			this.OperationTreeView.ImageCollapsed = global::ralroRel.Properties.Resources.TreeCollapsed;
			this.OperationTreeView.ImageExpanded = global::ralroRel.Properties.Resources.TreeExpanded;
			this.OperationTreeView.ImageIndex = 0;
			this.OperationTreeView.ImageList = this.SessionViewImageList;
			this.OperationTreeView.Location = new System.Drawing.Point(0, 0);
			this.OperationTreeView.Name = "OperationTreeView";
			this.OperationTreeView.SecondImageList = this.StreamImageList;
			this.OperationTreeView.SelectedBackColor = System.Drawing.Color.LightBlue;
			this.OperationTreeView.SelectedImageIndex = 0;
			this.OperationTreeView.ShowLines = false;
			this.OperationTreeView.Size = new System.Drawing.Size(400, 230);
			this.OperationTreeView.TabIndex = 0;
			this.OperationTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnOperationTreeViewMouseUp);
			this.OperationTreeView.SelectionChanged += new System.EventHandler(this.OnOperationTreeViewSelectionChanged);
			// 
			// LeftTreeDescription
			// 
			this.LeftTreeDescription.BackColor = System.Drawing.SystemColors.Window;
			this.LeftTreeDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LeftTreeDescription.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LeftTreeDescription.Location = new System.Drawing.Point(0, 0);
			this.LeftTreeDescription.Name = "LeftTreeDescription";
			this.LeftTreeDescription.Size = new System.Drawing.Size(400, 22);
			this.LeftTreeDescription.TabIndex = 1;
			this.LeftTreeDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SystemTreeView
			// 
			this.SystemTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SystemTreeView.FullRowSelect = true;
			this.SystemTreeView.HideSelection = false;
			this.SystemTreeView.ImageCollapsed = global::ralroRel.Properties.Resources.TreeCollapsed;
			this.SystemTreeView.ImageExpanded = global::ralroRel.Properties.Resources.TreeExpanded;
			this.SystemTreeView.ImageIndex = 0;
			this.SystemTreeView.ImageList = this.SessionViewImageList;
			this.SystemTreeView.Location = new System.Drawing.Point(0, 21);
			this.SystemTreeView.Name = "SystemTreeView";
			this.SystemTreeView.SelectedBackColor = System.Drawing.Color.LightBlue;
			this.SystemTreeView.SelectedImageIndex = 0;
			this.SystemTreeView.ShowLines = false;
			this.SystemTreeView.Size = new System.Drawing.Size(400, 613);
			this.SystemTreeView.TabIndex = 2;
			this.SystemTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnSystemTreeViewMouseUp);
			this.SystemTreeView.SelectionChanged += new System.EventHandler(this.OnSystemTreeViewSelectionChanged);
			// 
			// RegistrationTreeView
			// 
			this.RegistrationTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.RegistrationTreeView.FullRowSelect = true;
			this.RegistrationTreeView.HideSelection = false;
			this.RegistrationTreeView.ImageCollapsed = global::ralroRel.Properties.Resources.TreeCollapsed;
			this.RegistrationTreeView.ImageExpanded = global::ralroRel.Properties.Resources.TreeExpanded;
			this.RegistrationTreeView.ImageIndex = 0;
			this.RegistrationTreeView.ImageList = this.SessionViewImageList;
			this.RegistrationTreeView.Location = new System.Drawing.Point(0, 21);
			this.RegistrationTreeView.Name = "RegistrationTreeView";
			this.RegistrationTreeView.SelectedBackColor = System.Drawing.Color.LightBlue;
			this.RegistrationTreeView.SelectedImageIndex = 0;
			this.RegistrationTreeView.ShowLines = false;
			this.RegistrationTreeView.Size = new System.Drawing.Size(400, 294);
			this.RegistrationTreeView.TabIndex = 3;
			this.RegistrationTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnRegistrationTreeViewMouseUp);
			this.RegistrationTreeView.SelectionChanged += new System.EventHandler(this.OnRegistrationTreeViewSelectionChanged);
			// 
			// LeftTreeSecondDescription
			// 
			this.LeftTreeSecondDescription.BackColor = System.Drawing.SystemColors.Window;
			this.LeftTreeSecondDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LeftTreeSecondDescription.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LeftTreeSecondDescription.Location = new System.Drawing.Point(0, 317);
			this.LeftTreeSecondDescription.Name = "LeftTreeSecondDescription";
			this.LeftTreeSecondDescription.Size = new System.Drawing.Size(400, 22);
			this.LeftTreeSecondDescription.TabIndex = 4;
			this.LeftTreeSecondDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RegistrarTreeView
			// 
			this.RegistrarTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.RegistrarTreeView.FullRowSelect = true;
			this.RegistrarTreeView.HideSelection = false;
			this.RegistrarTreeView.ImageCollapsed = global::ralroRel.Properties.Resources.TreeCollapsed;
			this.RegistrarTreeView.ImageExpanded = global::ralroRel.Properties.Resources.TreeExpanded;
			this.RegistrarTreeView.ImageIndex = 0;
			this.RegistrarTreeView.ImageList = this.SessionViewImageList;
			this.RegistrarTreeView.Location = new System.Drawing.Point(0, 338);
			this.RegistrarTreeView.Name = "RegistrarTreeView";
			this.RegistrarTreeView.SelectedBackColor = System.Drawing.Color.LightBlue;
			this.RegistrarTreeView.SelectedImageIndex = 0;
			this.RegistrarTreeView.ShowLines = false;
			this.RegistrarTreeView.Size = new System.Drawing.Size(400, 294);
			this.RegistrarTreeView.TabIndex = 5;
			this.RegistrarTreeView.SelectionChanged += new System.EventHandler(this.OnRegistrarTreeViewSelectionChanged);
			// 
			// TransactionFailureTreeView
			// 
			this.TransactionFailureTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TransactionFailureTreeView.FullRowSelect = true;
			this.TransactionFailureTreeView.HideSelection = false;
			this.TransactionFailureTreeView.ImageCollapsed = global::ralroRel.Properties.Resources.TreeCollapsed;
			this.TransactionFailureTreeView.ImageExpanded = global::ralroRel.Properties.Resources.TreeExpanded;
			this.TransactionFailureTreeView.ImageIndex = 0;
			this.TransactionFailureTreeView.ImageList = this.SessionViewImageList;
			this.TransactionFailureTreeView.Location = new System.Drawing.Point(0, 21);
			this.TransactionFailureTreeView.Name = "TransactionFailureTreeView";
			this.TransactionFailureTreeView.SelectedBackColor = System.Drawing.Color.LightBlue;
			this.TransactionFailureTreeView.SelectedImageIndex = 0;
			this.TransactionFailureTreeView.ShowLines = false;
			this.TransactionFailureTreeView.Size = new System.Drawing.Size(400, 294);
			this.TransactionFailureTreeView.TabIndex = 6;
			this.TransactionFailureTreeView.SelectionChanged += new System.EventHandler(this.OnTransactionFailureTreeViewSelectionChanged);
			// 
			// InFilterFailureTreeView
			// 
			this.InFilterFailureTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.InFilterFailureTreeView.FullRowSelect = true;
			this.InFilterFailureTreeView.HideSelection = false;
			this.InFilterFailureTreeView.ImageCollapsed = global::ralroRel.Properties.Resources.TreeCollapsed;
			this.InFilterFailureTreeView.ImageExpanded = global::ralroRel.Properties.Resources.TreeExpanded;
			this.InFilterFailureTreeView.ImageIndex = 0;
			this.InFilterFailureTreeView.ImageList = this.SessionViewImageList;
			this.InFilterFailureTreeView.Location = new System.Drawing.Point(0, 338);
			this.InFilterFailureTreeView.Name = "InFilterFailureTreeView";
			this.InFilterFailureTreeView.SelectedBackColor = System.Drawing.Color.LightBlue;
			this.InFilterFailureTreeView.SelectedImageIndex = 0;
			this.InFilterFailureTreeView.ShowLines = false;
			this.InFilterFailureTreeView.Size = new System.Drawing.Size(400, 294);
			this.InFilterFailureTreeView.TabIndex = 7;
			this.InFilterFailureTreeView.SelectionChanged += new System.EventHandler(this.OnInFilterFailureTreeViewSelectionChanged);
			// 
			// MessageWaitingTreeView
			// 
			this.MessageWaitingTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.MessageWaitingTreeView.FullRowSelect = true;
			this.MessageWaitingTreeView.HideSelection = false;
			this.MessageWaitingTreeView.ImageCollapsed = global::ralroRel.Properties.Resources.TreeCollapsed;
			this.MessageWaitingTreeView.ImageExpanded = global::ralroRel.Properties.Resources.TreeExpanded;
			this.MessageWaitingTreeView.ImageIndex = 0;
			this.MessageWaitingTreeView.ImageList = this.SessionViewImageList;
			this.MessageWaitingTreeView.Location = new System.Drawing.Point(0, 21);
			this.MessageWaitingTreeView.Name = "MessageWaitingTreeView";
			this.MessageWaitingTreeView.SelectedBackColor = System.Drawing.Color.LightBlue;
			this.MessageWaitingTreeView.SelectedImageIndex = 0;
			this.MessageWaitingTreeView.ShowLines = false;
			this.MessageWaitingTreeView.Size = new System.Drawing.Size(400, 613);
			this.MessageWaitingTreeView.TabIndex = 8;
			this.MessageWaitingTreeView.SelectionChanged += new System.EventHandler(this.OnMessageWaitingTreeViewSelectionChanged);
			// 
			// LeftStreamFilter
			// 
			this.LeftStreamFilter.BackColorSelected = System.Drawing.Color.LightBlue;
			this.LeftStreamFilter.Location = new System.Drawing.Point(0, 0);
			this.LeftStreamFilter.Name = "LeftStreamFilter";
			this.LeftStreamFilter.Size = new System.Drawing.Size(400, 53);
			this.LeftStreamFilter.TabIndex = 9;
			this.LeftStreamFilter.NotableFlagClicked += new System.EventHandler(this.OnFilterNotable);
			this.LeftStreamFilter.WasNotableFlagClicked += new System.EventHandler(this.OnFilterWasNotable);
			this.LeftStreamFilter.ClosedStreamsClicked += new System.EventHandler(this.OnFilterClosedStreams);
			this.LeftStreamFilter.NotClosedStreamsClicked += new System.EventHandler(this.OnFilterNotClosedStreams);
			this.LeftStreamFilter.GreenFlagClicked += new System.EventHandler(this.OnFilterFlagGreen);
			this.LeftStreamFilter.YellowFlagClicked += new System.EventHandler(this.OnFilterFlagYellow);
			this.LeftStreamFilter.RedFlagClicked += new System.EventHandler(this.OnFilterFlagRed);
			this.LeftStreamFilter.OrangeFlagClicked += new System.EventHandler(this.OnFilterFlagOrange);
			this.LeftStreamFilter.PinkFlagClicked += new System.EventHandler(this.OnFilterFlagPink);
			this.LeftStreamFilter.PurpleFlagClicked += new System.EventHandler(this.OnFilterFlagPurple);
			this.LeftStreamFilter.BlueFlagClicked += new System.EventHandler(this.OnFilterFlagBlue);
			this.LeftStreamFilter.BlackFlagClicked += new System.EventHandler(this.OnFilterFlagBlack);
			this.LeftStreamFilter.FilterConfirmed += new System.EventHandler(this.OnLeftFilterStreamTextConfirmed);
			this.LeftStreamFilter.FilterTextChanged += new System.EventHandler(this.OnLeftFilterStreamTextChanged);
			// 
			// StreamsListView
			// 
			this.StreamsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.StreamNotableListViewColumn,
				this.StreamFlagsListViewColumn,
				this.StreamNameListViewColumn});
			this.StreamsListView.FullRowSelect = true;
			this.StreamsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.StreamsListView.HideSelection = false;
			this.StreamsListView.Location = new System.Drawing.Point(0, 52);
			this.StreamsListView.Name = "StreamsListView";
			this.StreamsListView.OwnerDraw = true;
			this.StreamsListView.Size = new System.Drawing.Size(400, 582);
			this.StreamsListView.SmallImageList = this.StreamImageList;
			this.StreamsListView.TabIndex = 10;
			this.StreamsListView.UseCompatibleStateImageBehavior = false;
			this.StreamsListView.View = System.Windows.Forms.View.Details;
			this.StreamsListView.VirtualMode = true;
			this.StreamsListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.OnStreamsListViewRetrieveVirtualItem);
			this.StreamsListView.SelectedIndexChanged += new System.EventHandler(this.OnStreamsListViewSelectedIndexChanged);
			this.StreamsListView.VirtualItemsSelectionRangeChanged += new System.Windows.Forms.ListViewVirtualItemsSelectionRangeChangedEventHandler(this.OnStreamsListViewVirtualItemsSelectionRangeChanged);
			this.StreamsListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnStreamsListViewMouseUp);
			// 
			// StreamNotableListViewColumn
			// 
			this.StreamNotableListViewColumn.Text = "";
			this.StreamNotableListViewColumn.Width = 20;
			// 
			// StreamFlagsListViewColumn
			// 
			this.StreamFlagsListViewColumn.Text = "";
			this.StreamFlagsListViewColumn.Width = 20;
			// 
			// StreamNameListViewColumn
			// 
			this.StreamNameListViewColumn.Text = "Stream";
			this.StreamNameListViewColumn.Width = 340;
			// 
			// LeftTransactionFilter
			// 
			this.LeftTransactionFilter.BackColorSelected = System.Drawing.Color.LightBlue;
			this.LeftTransactionFilter.Location = new System.Drawing.Point(0, 0);
			this.LeftTransactionFilter.Name = "LeftTransactionFilter";
			this.LeftTransactionFilter.Size = new System.Drawing.Size(400, 53);
			this.LeftTransactionFilter.TabIndex = 11;
			this.LeftTransactionFilter.NotableFlagClicked += new System.EventHandler(this.OnFilterNotable);
			this.LeftTransactionFilter.WasNotableFlagClicked += new System.EventHandler(this.OnFilterWasNotable);
			this.LeftTransactionFilter.ClosedStreamsClicked += new System.EventHandler(this.OnFilterClosedStreams);
			this.LeftTransactionFilter.NotClosedStreamsClicked += new System.EventHandler(this.OnFilterNotClosedStreams);
			this.LeftTransactionFilter.GreenFlagClicked += new System.EventHandler(this.OnFilterFlagGreen);
			this.LeftTransactionFilter.YellowFlagClicked += new System.EventHandler(this.OnFilterFlagYellow);
			this.LeftTransactionFilter.RedFlagClicked += new System.EventHandler(this.OnFilterFlagRed);
			this.LeftTransactionFilter.OrangeFlagClicked += new System.EventHandler(this.OnFilterFlagOrange);
			this.LeftTransactionFilter.PinkFlagClicked += new System.EventHandler(this.OnFilterFlagPink);
			this.LeftTransactionFilter.PurpleFlagClicked += new System.EventHandler(this.OnFilterFlagPurple);
			this.LeftTransactionFilter.BlueFlagClicked += new System.EventHandler(this.OnFilterFlagBlue);
			this.LeftTransactionFilter.BlackFlagClicked += new System.EventHandler(this.OnFilterFlagBlack);
			this.LeftTransactionFilter.FilterConfirmed += new System.EventHandler(this.OnLeftFilterTransactionTextConfirmed);
			this.LeftTransactionFilter.FilterTextChanged += new System.EventHandler(this.OnLeftFilterTransactionTextChanged);
			// 
			// TransactionListView
			// 
			this.TransactionListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.TransactionNotableListViewColumn,
				this.TransactionFlagsListViewColumn,
				this.TransactionTypeListViewColumn,
				this.TransactionReqTypeListViewColumn,
				this.TransactionRespCodeListViewColumn});
			this.TransactionListView.FullRowSelect = true;
			this.TransactionListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.TransactionListView.HideSelection = false;
			this.TransactionListView.Location = new System.Drawing.Point(0, 52);
			this.TransactionListView.Name = "TransactionListView";
			this.TransactionListView.OwnerDraw = true;
			this.TransactionListView.Size = new System.Drawing.Size(400, 582);
			this.TransactionListView.SmallImageList = this.StreamImageList;
			this.TransactionListView.TabIndex = 12;
			this.TransactionListView.UseCompatibleStateImageBehavior = false;
			this.TransactionListView.View = System.Windows.Forms.View.Details;
			this.TransactionListView.VirtualMode = true;
			this.TransactionListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.OnTransactionListViewRetrieveVirtualItem);
			this.TransactionListView.SelectedIndexChanged += new System.EventHandler(this.OnTransactionListViewSelectedIndexChanged);
			this.TransactionListView.VirtualItemsSelectionRangeChanged += new System.Windows.Forms.ListViewVirtualItemsSelectionRangeChangedEventHandler(this.OnTransactionListViewVirtualItemsSelectionRangeChanged);
			this.TransactionListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnTransactionListViewMouseUp);
			// 
			// TransactionNotableListViewColumn
			// 
			this.TransactionNotableListViewColumn.Text = "";
			this.TransactionNotableListViewColumn.Width = 20;
			// 
			// TransactionFlagsListViewColumn
			// 
			this.TransactionFlagsListViewColumn.Text = "";
			this.TransactionFlagsListViewColumn.Width = 20;
			// 
			// TransactionTypeListViewColumn
			// 
			this.TransactionTypeListViewColumn.Text = "Type";
			this.TransactionTypeListViewColumn.Width = 60;
			// 
			// TransactionReqTypeListViewColumn
			// 
			this.TransactionReqTypeListViewColumn.Text = "Request";
			this.TransactionReqTypeListViewColumn.Width = 90;
			// 
			// TransactionRespCodeListViewColumn
			// 
			this.TransactionRespCodeListViewColumn.Text = "Response";
			this.TransactionRespCodeListViewColumn.Width = 190;
			// 
			// LeftConfigObjectFilter
			// 
			this.LeftConfigObjectFilter.BackColorSelected = System.Drawing.Color.LightBlue;
			this.LeftConfigObjectFilter.Location = new System.Drawing.Point(0, 0);
			this.LeftConfigObjectFilter.Name = "LeftConfigObjectFilter";
			this.LeftConfigObjectFilter.Size = new System.Drawing.Size(400, 53);
			this.LeftConfigObjectFilter.TabIndex = 13;
			this.LeftConfigObjectFilter.NotableFlagClicked += new System.EventHandler(this.OnFilterNotable);
			this.LeftConfigObjectFilter.WasNotableFlagClicked += new System.EventHandler(this.OnFilterWasNotable);
			this.LeftConfigObjectFilter.ClosedStreamsClicked += new System.EventHandler(this.OnFilterClosedStreams);
			this.LeftConfigObjectFilter.NotClosedStreamsClicked += new System.EventHandler(this.OnFilterNotClosedStreams);
			this.LeftConfigObjectFilter.GreenFlagClicked += new System.EventHandler(this.OnFilterFlagGreen);
			this.LeftConfigObjectFilter.YellowFlagClicked += new System.EventHandler(this.OnFilterFlagYellow);
			this.LeftConfigObjectFilter.RedFlagClicked += new System.EventHandler(this.OnFilterFlagRed);
			this.LeftConfigObjectFilter.OrangeFlagClicked += new System.EventHandler(this.OnFilterFlagOrange);
			this.LeftConfigObjectFilter.PinkFlagClicked += new System.EventHandler(this.OnFilterFlagPink);
			this.LeftConfigObjectFilter.PurpleFlagClicked += new System.EventHandler(this.OnFilterFlagPurple);
			this.LeftConfigObjectFilter.BlueFlagClicked += new System.EventHandler(this.OnFilterFlagBlue);
			this.LeftConfigObjectFilter.BlackFlagClicked += new System.EventHandler(this.OnFilterFlagBlack);
			this.LeftConfigObjectFilter.FilterConfirmed += new System.EventHandler(this.OnLeftFilterConfigObjectTextConfirmed);
			this.LeftConfigObjectFilter.FilterTextChanged += new System.EventHandler(this.OnLeftFilterConfigObjectTextChanged);
			// 
			// ConfigObjectListView
			// 
			this.ConfigObjectListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.ConfigObjectExpandListViewColumn,
				this.ConfigObjectNotableListViewColumn,
				this.ConfigObjectFlagsListViewColumn,
				this.ConfigObjectSortListViewColumn,
				this.ConfigObjectNameListViewColumn});
			this.ConfigObjectListView.FullRowSelect = true;
			this.ConfigObjectListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.ConfigObjectListView.HideSelection = false;
			this.ConfigObjectListView.Location = new System.Drawing.Point(0, 52);
			this.ConfigObjectListView.Name = "ConfigObjectListView";
			this.ConfigObjectListView.OwnerDraw = true;
			this.ConfigObjectListView.Size = new System.Drawing.Size(400, 582);
			this.ConfigObjectListView.SmallImageList = this.StreamImageList;
			this.ConfigObjectListView.TabIndex = 14;
			this.ConfigObjectListView.UseCompatibleStateImageBehavior = false;
			this.ConfigObjectListView.View = System.Windows.Forms.View.Details;
			this.ConfigObjectListView.VirtualMode = true;
			this.ConfigObjectListView.NodeRetrieveVirtualItem += new CustomControls.TreeViewConfigObject.NodeRetrieveVirtualItemEventHandler(this.OnConfigObjectTreeViewRetrieveVirtualItem);
			this.ConfigObjectListView.NodeRetrieveSortItems += new CustomControls.TreeViewConfigObject.NodeRetrieveSortItemsEventHandler(this.OnConfigObjectTreeViewRetrieveSortItems);
			this.ConfigObjectListView.SelectedIndexChanged += new System.EventHandler(this.OnConfigObjectListViewSelectedIndexChanged);
			this.ConfigObjectListView.VirtualItemsSelectionRangeChanged += new System.Windows.Forms.ListViewVirtualItemsSelectionRangeChangedEventHandler(this.OnConfigObjectListViewVirtualItemsSelectionRangeChanged);
			this.ConfigObjectListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnConfigObjectListViewMouseUp);
			// 
			// ConfigObjectExpandListViewColumn
			// 
			this.ConfigObjectExpandListViewColumn.Text = "";
			this.ConfigObjectExpandListViewColumn.Width = 20;
			// 
			// ConfigObjectNotableListViewColumn
			// 
			this.ConfigObjectNotableListViewColumn.Text = "";
			this.ConfigObjectNotableListViewColumn.Width = 20;
			// 
			// ConfigObjectFlagsListViewColumn
			// 
			this.ConfigObjectFlagsListViewColumn.Text = "";
			this.ConfigObjectFlagsListViewColumn.Width = 20;
			// 
			// ConfigObjectSortListViewColumn
			// 
			this.ConfigObjectSortListViewColumn.Text = "Type";
			this.ConfigObjectSortListViewColumn.Width = 100;
			// 
			// ConfigObjectNameListViewColumn
			// 
			this.ConfigObjectNameListViewColumn.Text = global::ralroRel.Properties.Resources.ConfigObjectColumnName;
			this.ConfigObjectNameListViewColumn.Width = 220;
			// 
			// SystemTab
			// 
			this.SystemTab.Controls.Add(this.SystemTabPage);
			this.SystemTab.Location = new System.Drawing.Point(0, 0);
			this.SystemTab.Name = "SystemTab";
			this.SystemTab.SelectedIndex = 0;
			this.SystemTab.Size = new System.Drawing.Size(772, 634);
			this.SystemTab.TabIndex = 0;
			// 
			// SystemTabPage
			// 
			this.SystemTabPage.BackColor = System.Drawing.SystemColors.Window;
			this.SystemTabPage.Controls.Add(this.SystemListView);
			this.SystemTabPage.Location = new System.Drawing.Point(4, 22);
			this.SystemTabPage.Name = "SystemTabPage";
			this.SystemTabPage.Size = new System.Drawing.Size(764, 608);
			this.SystemTabPage.TabIndex = 0;
			this.SystemTabPage.Text = "System";
			// 
			// SystemListView
			// 
			this.SystemListView.ForeColorErrorRows = System.Drawing.Color.Red;
			this.SystemListView.FullRowSelect = true;
			this.SystemListView.HideSelection = false;
			this.SystemListView.Location = new System.Drawing.Point(0, 0);
			this.SystemListView.MultiSelect = false;
			this.SystemListView.Name = "SystemListView";
			this.SystemListView.Size = new System.Drawing.Size(764, 608);
			this.SystemListView.TabIndex = 0;
			this.SystemListView.UseCompatibleStateImageBehavior = false;
			this.SystemListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnSystemListViewMouseUp);
			// 
			// ExpertResultTab
			// 
			this.ExpertResultTab.Location = new System.Drawing.Point(0, 0);
			this.ExpertResultTab.Name = "ExpertResultTab";
			this.ExpertResultTab.Size = new System.Drawing.Size(772, 634);
			this.ExpertResultTab.StreamImageList = this.StreamImageList;
			this.ExpertResultTab.TabIndex = 1;
			this.ExpertResultTab.ListChangedHandler += new ralroRel.StreamListChangedEventHandler(this.OnStreamTabsListChanged);
			this.ExpertResultTab.ShowStreamHandler += new ralroRel.ShowStreamEventHandler(this.OnSelectStreamView);
			this.ExpertResultTab.ShowSignalingHandler += new ralroRel.ShowSignalingEventHandler(this.OnSelectSignalingView);
			this.ExpertResultTab.ShowRtpHandler += new ralroRel.ShowRtpEventHandler(this.OnSelectRtpView);
			this.ExpertResultTab.SelectSipDetailsViewHandler += new System.EventHandler(this.OnSelectSipDetailsView);
			this.ExpertResultTab.DiffrenceViewerHandler += new ralroRel.DifferenceViewerEventHandler(this.OnDifferenceViewerAction);
			this.ExpertResultTab.PcapConverterResultHandler += new ralroRel.PcapConverterEventHandler(this.OnPcapConverterResult);
			this.ExpertResultTab.PrintRequestHandler += new ralroRel.PrintRequestEventHandler(this.OnPrintRequest);
			this.ExpertResultTab.ControlTerminateHandler += new ralroRel.ControlTerminateEventHandler(this.OnControlTerminate);
			// 
			// SessionFilterFlags
			// 
			this.SessionFilterFlags.BackColorSelected = System.Drawing.Color.LightBlue;
			this.SessionFilterFlags.Location = new System.Drawing.Point(3, 79);
			this.SessionFilterFlags.Name = "SessionFilterFlags";
			this.SessionFilterFlags.Size = new System.Drawing.Size(260, 25);
			this.SessionFilterFlags.TabIndex = 2;
			this.SessionFilterFlags.NotableFlagClicked += new System.EventHandler(this.OnFilterNotable);
			this.SessionFilterFlags.GreenFlagClicked += new System.EventHandler(this.OnFilterFlagGreen);
			this.SessionFilterFlags.YellowFlagClicked += new System.EventHandler(this.OnFilterFlagYellow);
			this.SessionFilterFlags.RedFlagClicked += new System.EventHandler(this.OnFilterFlagRed);
			this.SessionFilterFlags.OrangeFlagClicked += new System.EventHandler(this.OnFilterFlagOrange);
			this.SessionFilterFlags.PinkFlagClicked += new System.EventHandler(this.OnFilterFlagPink);
			this.SessionFilterFlags.PurpleFlagClicked += new System.EventHandler(this.OnFilterFlagPurple);
			this.SessionFilterFlags.BlueFlagClicked += new System.EventHandler(this.OnFilterFlagBlue);
			this.SessionFilterFlags.BlackFlagClicked += new System.EventHandler(this.OnFilterFlagBlack);
			this.SessionFilterFlags.FilterOptionsChanged += new ralroRel.FilterFlagControl.FilterOptionsChangedEventHandler(this.OnFilterFlagFilterChanged);
			// 
			// SessionFilterNumber
			// 
			this.SessionFilterNumber.BackColorSelected = System.Drawing.Color.LightBlue;
			this.SessionFilterNumber.Location = new System.Drawing.Point(262, 79);
			this.SessionFilterNumber.Name = "SessionFilterNumber";
			this.SessionFilterNumber.SingleLineMode = true;
			this.SessionFilterNumber.Size = new System.Drawing.Size(917, 25);
			this.SessionFilterNumber.TabIndex = 3;
			this.SessionFilterNumber.TextDescription = "Filter sessions by number";
			this.SessionFilterNumber.TextFilterEmpty = "Number";
			this.SessionFilterNumber.TextFilterWidth = 300;
			this.SessionFilterNumber.FilterTextChanged += new System.EventHandler(this.OnFilterNumberChanged);
			// 
			// SessionListView
			// 
			this.SessionListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.SessionHeaderColumnImage,
				this.SessionHeaderColumnFlag,
				this.SessionHeaderColumnDate,
				this.SessionHeaderColumnStartTime,
				this.SessionHeaderColumnEndTime,
				this.SessionHeaderColumnDuration,
				this.SessionHeaderColumnResult,
				this.SessionHeaderColumnNodeInbound,
				this.SessionHeaderColumnRoute,
				this.SessionHeaderColumnRouteSupervisor,
				this.SessionHeaderColumnNodeOutbund,
				this.SessionHeaderColumnClientRegistration,
				this.SessionHeaderColumnTransportIri,
				this.SessionHeaderColumnStirAttest,
				this.SessionHeaderColumnCallerInbound,
				this.SessionHeaderColumnCalledInbound,
				this.SessionHeaderColumnCallerOutbound,
				this.SessionHeaderColumnCalledOutbound,
				this.SessionHeaderColumnPriority,
				this.SessionHeaderColumnRecording,
				this.SessionHeaderColumnParallelCalls,
				this.SessionHeaderColumnUsesRegistration,
				this.SessionHeaderColumnTerminatedBy,
				this.SessionHeaderColumnMovedTempIri,
				this.SessionHeaderColumnMediaInbound,
				this.SessionHeaderColumnMediaOutbound,
				this.SessionHeaderColumnMediaForwarderMode,
				this.SessionHeaderColumnPacketLossInbound,
				this.SessionHeaderColumnPacketLossOutbound,
				this.SessionHeaderColumnCpuLoad,
				this.SessionHeaderColumnMemoryLoad,
				this.SessionHeaderColumnInUseSessions});
			this.SessionListView.FullRowSelect = true;
			this.SessionListView.HideSelection = false;
			this.SessionListView.Location = new System.Drawing.Point(3, 103);
			this.SessionListView.Name = "SessionListView";
			this.SessionListView.OwnerDraw = true;
			this.SessionListView.Size = new System.Drawing.Size(1176, 610);
			this.SessionListView.SmallImageList = this.SessionViewImageList;
			this.SessionListView.TabIndex = 4;
			this.SessionListView.UseCompatibleStateImageBehavior = false;
			this.SessionListView.View = System.Windows.Forms.View.Details;
			this.SessionListView.VirtualMode = true;
			this.SessionListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.OnSessionListViewRetrieveVirtualItem);
			this.SessionListView.DoubleClick += new System.EventHandler(this.OnSessionListViewDoubleClick);
			this.SessionListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSessionListViewKeyDown);
			this.SessionListView.MouseLeave += new System.EventHandler(this.OnSessionListViewMouseLeave);
			this.SessionListView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnSessionListViewMouseMove);
			this.SessionListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnSessionListViewMouseUp);
			this.SessionListView.HeaderContextMenuClicked += new CustomControls.ListViewColumnHeaderEventHandler(this.OnSessionListViewHeaderContextMenu);
			// 
			// SessionHeaderColumnImage
			// 
			this.SessionHeaderColumnImage.Text = "";
			this.SessionHeaderColumnImage.Width = 22;
			// 
			// SessionHeaderColumnFlag
			// 
			this.SessionHeaderColumnFlag.Text = "";
			this.SessionHeaderColumnFlag.Width = 22;
			// 
			// SessionHeaderColumnDate
			// 
			this.SessionHeaderColumnDate.Text = "Date";
			this.SessionHeaderColumnDate.Width = 80;
			// 
			// SessionHeaderColumnStartTime
			// 
			this.SessionHeaderColumnStartTime.Text = "Start";
			this.SessionHeaderColumnStartTime.Width = 85;
			// 
			// SessionHeaderColumnEndTime
			// 
			this.SessionHeaderColumnEndTime.Text = "End";
			this.SessionHeaderColumnEndTime.Width = 85;
			// 
			// SessionHeaderColumnDuration
			// 
			this.SessionHeaderColumnDuration.Text = "Duration";
			this.SessionHeaderColumnDuration.Width = 65;
			// 
			// SessionHeaderColumnResult
			// 
			this.SessionHeaderColumnResult.Text = "Result";
			this.SessionHeaderColumnResult.Width = 120;
			// 
			// SessionHeaderColumnNodeInbound
			// 
			this.SessionHeaderColumnNodeInbound.Text = "Node (in)";
			this.SessionHeaderColumnNodeInbound.Width = 110;
			// 
			// SessionHeaderColumnRoute
			// 
			this.SessionHeaderColumnRoute.Text = "Route";
			this.SessionHeaderColumnRoute.Width = 110;
			// 
			// SessionHeaderColumnRouteSupervisor
			// 
			this.SessionHeaderColumnRouteSupervisor.Text = "Route supervisor";
			this.SessionHeaderColumnRouteSupervisor.Width = 60;
			// 
			// SessionHeaderColumnNodeOutbund
			// 
			this.SessionHeaderColumnNodeOutbund.Text = "Node (out)";
			this.SessionHeaderColumnNodeOutbund.Width = 110;
			// 
			// SessionHeaderColumnClientRegistration
			// 
			this.SessionHeaderColumnClientRegistration.Text = "Client registration";
			this.SessionHeaderColumnClientRegistration.Width = 100;
			// 
			// SessionHeaderColumnTransportIri
			// 
			this.SessionHeaderColumnTransportIri.Text = "Transport IRI";
			this.SessionHeaderColumnTransportIri.Width = 100;
			// 
			// SessionHeaderColumnStirAttest
			// 
			this.SessionHeaderColumnStirAttest.Text = "STIR attestation";
			this.SessionHeaderColumnStirAttest.Width = 60;
			// 
			// SessionHeaderColumnCallerInbound
			// 
			this.SessionHeaderColumnCallerInbound.Text = "Caller (in)";
			this.SessionHeaderColumnCallerInbound.Width = 110;
			// 
			// SessionHeaderColumnCalledInbound
			// 
			this.SessionHeaderColumnCalledInbound.Text = "Called (in)";
			this.SessionHeaderColumnCalledInbound.Width = 110;
			// 
			// SessionHeaderColumnCallerOutbound
			// 
			this.SessionHeaderColumnCallerOutbound.Text = "Caller (out)";
			this.SessionHeaderColumnCallerOutbound.Width = 110;
			// 
			// SessionHeaderColumnCalledOutbound
			// 
			this.SessionHeaderColumnCalledOutbound.Text = "Called (out)";
			this.SessionHeaderColumnCalledOutbound.Width = 110;
			// 
			// SessionHeaderColumnPriority
			// 
			this.SessionHeaderColumnPriority.Text = "Priority";
			this.SessionHeaderColumnPriority.Width = 55;
			// 
			// SessionHeaderColumnRecording
			// 
			this.SessionHeaderColumnRecording.Text = "Recording";
			this.SessionHeaderColumnRecording.Width = 70;
			// 
			// SessionHeaderColumnParallelCalls
			// 
			this.SessionHeaderColumnParallelCalls.Text = "Parallel calls";
			this.SessionHeaderColumnParallelCalls.Width = 55;
			// 
			// SessionHeaderColumnUsesRegistration
			// 
			this.SessionHeaderColumnUsesRegistration.Text = "Uses registration";
			this.SessionHeaderColumnUsesRegistration.Width = 70;
			// 
			// SessionHeaderColumnTerminatedBy
			// 
			this.SessionHeaderColumnTerminatedBy.Text = "Terminated by";
			this.SessionHeaderColumnTerminatedBy.Width = 85;
			// 
			// SessionHeaderColumnMovedTempIri
			// 
			this.SessionHeaderColumnMovedTempIri.Text = "Moved temporarily";
			this.SessionHeaderColumnMovedTempIri.Width = 100;
			// 
			// SessionHeaderColumnMediaInbound
			// 
			this.SessionHeaderColumnMediaInbound.Text = "Media (in)";
			this.SessionHeaderColumnMediaInbound.Width = 90;
			// 
			// SessionHeaderColumnMediaOutbound
			// 
			this.SessionHeaderColumnMediaOutbound.Text = "Media (out)";
			this.SessionHeaderColumnMediaOutbound.Width = 90;
			// 
			// SessionHeaderColumnMediaForwarderMode
			// 
			this.SessionHeaderColumnMediaForwarderMode.Text = "Media forwarder";
			this.SessionHeaderColumnMediaForwarderMode.Width = 90;
			// 
			// SessionHeaderColumnPacketLossInbound
			// 
			this.SessionHeaderColumnPacketLossInbound.Text = "Packet loss (in)";
			this.SessionHeaderColumnPacketLossInbound.Width = 70;
			// 
			// SessionHeaderColumnPacketLossOutbound
			// 
			this.SessionHeaderColumnPacketLossOutbound.Text = "Packet loss (out)";
			this.SessionHeaderColumnPacketLossOutbound.Width = 70;
			// 
			// SessionHeaderColumnCpuLoad
			// 
			this.SessionHeaderColumnCpuLoad.Text = "CPU load";
			this.SessionHeaderColumnCpuLoad.Width = 65;
			// 
			// SessionHeaderColumnMemoryLoad
			// 
			this.SessionHeaderColumnMemoryLoad.Text = "Memory load";
			this.SessionHeaderColumnMemoryLoad.Width = 65;
			// 
			// SessionHeaderColumnInUseSessions
			// 
			this.SessionHeaderColumnInUseSessions.Text = "Sessions in use";
			this.SessionHeaderColumnInUseSessions.Width = 65;
			// 
			// TraceAnalyzeControl
			// 
			this.TraceAnalyzeControl.BackColor = System.Drawing.SystemColors.Window;
			this.TraceAnalyzeControl.Location = new System.Drawing.Point(3, 79);
			this.TraceAnalyzeControl.Name = "TraceAnalyzeControl";
			this.TraceAnalyzeControl.Size = new System.Drawing.Size(1176, 634);
			this.TraceAnalyzeControl.TabIndex = 5;
			this.TraceAnalyzeControl.AnalyzeLinkClicked += new ralroRel.AnalyzeControl.AnalyzeLinkClickedEventHandler(this.OnAnalyzeControlLinkClicked);
			// 
			// StreamTabPage
			// 
			this.StreamTabPage.Location = new System.Drawing.Point(4, 22);
			this.StreamTabPage.Name = "StreamTabPage";
			this.StreamTabPage.Size = new System.Drawing.Size(764, 608);
			this.StreamTabPage.TabIndex = 1;
			this.StreamTabPage.Text = "Streams";
			// 
			// RtpImageList
			// 
			this.RtpImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.RtpImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.RtpImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.RtpImageList.Images.Add(global::ralroRel.Properties.Resources.IncomingLeft);
			this.RtpImageList.Images.Add(global::ralroRel.Properties.Resources.OutgoingLeft);
			this.RtpImageList.Images.Add(global::ralroRel.Properties.Resources.IncomingRight);
			this.RtpImageList.Images.Add(global::ralroRel.Properties.Resources.OutgoingRight);
			this.RtpImageList.Images.Add(global::ralroRel.Properties.Resources.IncomingLeftSecure);
			this.RtpImageList.Images.Add(global::ralroRel.Properties.Resources.OutgoingLeftSecure);
			this.RtpImageList.Images.Add(global::ralroRel.Properties.Resources.IncomingRightSecure);
			this.RtpImageList.Images.Add(global::ralroRel.Properties.Resources.OutgoingRightSecure);
			// 
			// MainStatusBar
			// 
			this.MainStatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.StatusBarProductInfo,
				this.StatusBarSessionCount,
				this.StatusBarProxyTransactionCount,
				this.StatusBarStreamsCount,
				this.StatusBarUtcOffset,
				this.StatusBarStateText,
				this.StatusBarProgress,
				this.StatusBarTraceMarkedText});
			this.MainStatusBar.Location = new System.Drawing.Point(0, 739);
			this.MainStatusBar.Name = "MainStatusBar";
			this.MainStatusBar.ShowItemToolTips = true;
			this.MainStatusBar.Size = new System.Drawing.Size(1184, 22);
			this.MainStatusBar.TabIndex = 1;
			// 
			// StatusBarProductInfo
			// 
			this.StatusBarProductInfo.Name = "StatusBarProductInfo";
			this.StatusBarProductInfo.Size = new System.Drawing.Size(800, 17);
			this.StatusBarProductInfo.Spring = true;
			this.StatusBarProductInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// StatusBarSessionCount
			// 
			this.StatusBarSessionCount.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.StatusBarSessionCount.Name = "StatusBarSessionCount";
			this.StatusBarSessionCount.Size = new System.Drawing.Size(4, 17);
			// 
			// StatusBarProxyTransactionCount
			// 
			this.StatusBarProxyTransactionCount.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.StatusBarProxyTransactionCount.Name = "StatusBarProxyTransactionCount";
			this.StatusBarProxyTransactionCount.Size = new System.Drawing.Size(4, 17);
			this.StatusBarProxyTransactionCount.Visible = false;
			// 
			// StatusBarStreamsCount
			// 
			this.StatusBarStreamsCount.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.StatusBarStreamsCount.Name = "StatusBarStreamsCount";
			this.StatusBarStreamsCount.Size = new System.Drawing.Size(4, 17);
			// 
			// StatusBarUtcOffset
			// 
			this.StatusBarUtcOffset.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.StatusBarUtcOffset.Name = "StatusBarUtcOffset";
			this.StatusBarUtcOffset.Size = new System.Drawing.Size(4, 17);
			// 
			// StatusBarStateText
			// 
			this.StatusBarStateText.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.StatusBarStateText.Name = "StatusBarStateText";
			this.StatusBarStateText.Size = new System.Drawing.Size(4, 17);
			this.StatusBarStateText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnStatusBarStateTextMouseUp);
			// 
			// StatusBarProgress
			// 
			this.StatusBarProgress.Name = "StatusBarProgress";
			this.StatusBarProgress.Size = new System.Drawing.Size(100, 16);
			this.StatusBarProgress.Visible = false;
			// 
			// StatusBarTraceMarkedText
			// 
			this.StatusBarTraceMarkedText.Image = global::ralroRel.Properties.Resources.TraceMarked;
			this.StatusBarTraceMarkedText.Name = "StatusBarTraceMarkedText";
			this.StatusBarTraceMarkedText.Size = new System.Drawing.Size(16, 17);
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(1184, 761);
			this.Controls.Add(this.MainStatusBar);
			this.Controls.Add(this.MainTab);
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = global::ralroRel.Properties.Resources.MainFormIcon;
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "MainForm";
			this.Text = "Trace Viewer";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnClosed);
			this.Load += new System.EventHandler(this.OnLoad);
			this.Shown += new System.EventHandler(this.OnShown);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.Resize += new System.EventHandler(this.OnResize);
			this.MainTab.ResumeLayout(false);
			this.FileTab.ResumeLayout(false);
			this.ButtonPanel.ResumeLayout(false);
			this.StartTab.ResumeLayout(false);
			this.MainSplitContainer.Panel1.ResumeLayout(false);
			this.MainSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.MainSplitContainer)).EndInit();
			this.MainSplitContainer.ResumeLayout(false);
			this.DetailsSplitContainer.Panel1.ResumeLayout(false);
			this.DetailsSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.DetailsSplitContainer)).EndInit();
			this.DetailsSplitContainer.ResumeLayout(false);
			this.SystemTab.ResumeLayout(false);
			this.SystemTabPage.ResumeLayout(false);
			this.MainStatusBar.ResumeLayout(false);
			this.MainStatusBar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
