/*
 * Sets up the main window of the trace viewer when the form loads and is first shown, and filters
 * drag-and-drop onto it. OnLoad first checks or upgrades the saved settings, then copies time
 * display options into the stream, session and system managers. It lays out every pane by hand
 * from the designer sizes and records those sizes as a baseline, then loads the native trace
 * library, setting m_TraceDllLoaded. OnShown registers the file associations. If the library
 * loaded, it then opens the command-line target passed in m_OpenFileOrUrlOnLoad: a download,
 * Base64 connect data or a websocket. A plain file path is opened at the end of OnLoad instead.
 */
using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using CustomControls;
using ralroRel.Properties;
using NativeCode;


namespace ralroRel
{
    public partial class MainForm : Form
    {
        #region Form event handling
        /// <summary>
        /// highlights form initialization
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            BackColor = MainTab.BackGroundColor;
            // The left pane width is read once here; every left pane control below is sized to
            // this one value.
            int DefaultLeftPaneWidth = m_DefaultLeftPaneWidth;

            // check if settings need upgrading and upgrade them
            try
            {
                // Upgrade pulls values saved by an earlier application version into the current
                // settings. Clearing the flag and saving means the upgrade only runs again if the
                // flag is set again.
                if (Properties.Settings.Default.UpdateSettings)
                {
                    Properties.Settings.Default.Upgrade();
                    Properties.Settings.Default.UpdateSettings = false;
                    Properties.Settings.Default.Save();
                }
            }
            catch (ConfigurationException ex)
            {
                // A configuration error here comes from unreadable user settings; the inner
                // exception carries the path of the settings file that failed to load.
                string settingsFile = ((ConfigurationException)ex.InnerException).Filename;
                if (MessageBox.Show(Resources.MessageCorruptedUserSettings, Resources.MessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
                {
                    // Choosing Yes deletes the settings file, starts a fresh instance of the
                    // executable and kills this process. The new instance then starts with default
                    // settings.
                    File.Delete(settingsFile);
                    System.Diagnostics.Process.Start(Application.ExecutablePath);
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
                else
                {
                    // Choosing No also ends the process, so OnLoad never continues with unreadable
                    // settings.
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }



            // load main setings
            if (Properties.Settings.Default.RecentFiles != null)
            {
                foreach (string file in Properties.Settings.Default.RecentFiles)
                {
                    // Entries ending in the connect extension are listed as connect files; every
                    // other entry is listed as a trace file.
                    RecentTraceFiles.Add( file, file.EndsWith( Resources.ApplicationRegisterIpcConnectExtension ) ? RecentFiles.FileType.Connect : RecentFiles.FileType.Trace, false );
                }
            }
            // The stored integers are cast straight to the option enums. The timezone offset is
            // then pushed into every manager that formats times, so all views show the same zone.
            m_TimezoneSelected = (TimezoneOption)Properties.Settings.Default.TimezoneSelected;
            m_TimezoneId = Properties.Settings.Default.TimezoneSelectedId;
            m_TimezoneOffset = Properties.Settings.Default.TimezoneOffset;
            m_TimeTypeSelected = (TimeTypeOption)Properties.Settings.Default.TimeType;
            m_TimeFormatSelected = (TimeFormatOption)Properties.Settings.Default.TimeFormat;
            m_Streams.DisplayTimeType = m_TimeTypeSelected;
            m_Streams.DisplayTimeFormat = m_TimeFormatSelected;
            m_Streams.DisplayFromUtc = m_TimezoneOffset;
            m_SessionMgr.TimezoneSeconds = m_TimezoneOffset;
            m_SystemMgr.DisplayFromUtc = m_TimezoneOffset;
            ExpertResultTab.UpdateTimeFormat(m_TimeTypeSelected);

            // calculate main tab size - to avoid that we can rely on it during layouting
            Rectangle clientRect = RectangleToScreen(ClientRectangle);
            // The main tab area is worked out once from designer values. Its top edge sits below
            // the ribbon. Its height is the start tab height minus its vertical margin, the ribbon
            // and the status bar.
            int mainTabX = MainTab.Location.X + MainTab.Margin.Left;
            int mainTabY = MainTab.Location.Y + MainTab.Margin.Top + StartTabRibbon.Size.Height;
            Rectangle mainTabRect = new Rectangle(
                mainTabX,
                mainTabY,
                StartTab.Width,
                StartTab.Height - StartTab.Margin.Vertical - StartTabRibbon.Height - MainStatusBar.Height);

            // layouting of main tab
            SuspendLayout();

            // adjust button panel size so that all buttons have the same size
            FlatButton[] buttons = new FlatButton[] { ExitButton, OptionsButton, RecentFilesButton, ConnectButton, ReconnectButton, SaveFileButton, 
                                                      ShowConfigFileButton, SaveConfigFileButton, OpenFileFilteredButton, FileOpenButton };
            // buttonNeededWidth tracks the widest text plus image. buttonWidth tracks the widest
            // button as designed.
            int buttonWidth = 0;
            int buttonNeededWidth = 0;
            foreach (FlatButton btn in buttons)
            {
                Size textSize = TextRenderer.MeasureText( btn.Text, btn.Font );
                if ( btn.Image != null )
                {
                    textSize.Width += btn.Image.Width;
                }
                if (textSize.Width > buttonNeededWidth)
                {
                    buttonNeededWidth = textSize.Width;
                }
                if ( btn.Width > buttonWidth )
                {
                    buttonWidth = btn.Width;
                }
            }
            // Example: the widest text plus image is 120 and the margins are 3 and 3, giving 126.
            // If the widest button is 110, the padding makes it 130. The panel then grows by 20,
            // and the recent list shifts 20 to the right.
            buttonNeededWidth += ExitButton.Margin.Left + ExitButton.Margin.Right;
            if ( buttonNeededWidth > buttonWidth )
            {
                buttonNeededWidth += 4;
                ButtonPanel.Size = new Size( ButtonPanel.Width + (buttonNeededWidth - buttonWidth), ButtonPanel.Height );
                foreach (FlatButton btn in buttons)
                {
                    // Every button in the array gets the same width, so the column of buttons
                    // stays aligned.
                    btn.Size = new Size( buttonNeededWidth, btn.Height );
                }
                RecentTraceFiles.Location = new Point( RecentTraceFiles.Location.X + (buttonNeededWidth - buttonWidth), RecentTraceFiles.Location.Y );
            }
            // The recent files list reaches from its top edge down to the bottom of the file tab.
            RecentTraceFiles.Size = new Size( RecentTraceFiles.Width, FileTab.Height - RecentTraceFiles.Location.Y );

            // overall panes with their sizes
            MainSplitContainer.Location = mainTabRect.Location;
            MainSplitContainer.Size = mainTabRect.Size;
            // The splitter sits at the left pane width, so the details container below fills
            // exactly the left panel.
            MainSplitContainer.SplitterDistance = DefaultLeftPaneWidth;

            // overall container layout - left pane
            DetailsSplitContainer.Location = new Point(0, 0);
            DetailsSplitContainer.Size = new Size(DefaultLeftPaneWidth, MainSplitContainer.Height);

            // left pane 1st level - SIP details view
            DetailsFilterFlags.Location = new Point(0, 0);
            DetailsFilterFlags.Size = new Size(DefaultLeftPaneWidth, DetailsFilterFlags.Height);
            // The -1 offsets make neighbouring controls overlap by one pixel, so their borders
            // merge into a single line.
            DetailsFilterNumber.Location = new Point(0, DetailsFilterFlags.Height - 1);
            DetailsFilterNumber.Size = new Size(DefaultLeftPaneWidth, DetailsFilterNumber.Height);
            SessionTreeView.Location = new Point(0, DetailsFilterNumber.Location.Y + DetailsFilterNumber.Height - 1);
            // The session tree takes whatever height the upper panel has left after the two filter
            // bars.
            SessionTreeView.Size = new Size(DefaultLeftPaneWidth, DetailsSplitContainer.Panel1.ClientSize.Height - DetailsFilterFlags.Height - DetailsFilterNumber.Height);

            // left pane 2nd level - operation view
            OperationTreeView.Location = new Point(0, 0);
            OperationTreeView.Size = new Size(DefaultLeftPaneWidth, DetailsSplitContainer.Panel2.ClientSize.Height);

            // left pane system view            
            LeftTreeDescription.Location = new Point(0, 0);
            LeftTreeDescription.Size = new Size( DefaultLeftPaneWidth, LeftTreeDescription.Height );
            SystemTreeView.Location = new Point(0, LeftTreeDescription.Height - 1);
            SystemTreeView.Size = new Size( DefaultLeftPaneWidth, MainSplitContainer.Height - LeftTreeDescription.Height );
            RegistrationTreeView.Location = new Point(0, LeftTreeDescription.Height - 1);
            // The registration and registrar trees share the height left after both description
            // bars and a 2 pixel gap. Example: height 600 with two 24 pixel bars gives
            // (600-24-24-2)/2 = 275 each.
            RegistrationTreeView.Size = new Size( DefaultLeftPaneWidth, (MainSplitContainer.Height - LeftTreeDescription.Height - LeftTreeSecondDescription.Height - 2)/2 );
            LeftTreeSecondDescription.Location = new Point(0, RegistrationTreeView.Location.Y + RegistrationTreeView.Height + 2);
            LeftTreeSecondDescription.Size = new Size(DefaultLeftPaneWidth, LeftTreeSecondDescription.Height);
            RegistrarTreeView.Location = new Point(0, LeftTreeSecondDescription.Location.Y + LeftTreeSecondDescription.Height - 1);
            RegistrarTreeView.Size = new Size( DefaultLeftPaneWidth, (MainSplitContainer.Height - LeftTreeDescription.Height - LeftTreeSecondDescription.Height - 2)/2 );
            // The transaction failure and in-filter failure trees use the same half-height slots
            // as the registration and registrar trees.
            TransactionFailureTreeView.Location = new Point(0, LeftTreeDescription.Height - 1);
            TransactionFailureTreeView.Size = new Size(DefaultLeftPaneWidth, (MainSplitContainer.Height - LeftTreeDescription.Height - LeftTreeSecondDescription.Height - 2) / 2);
            InFilterFailureTreeView.Location = new Point(0, LeftTreeSecondDescription.Location.Y + LeftTreeSecondDescription.Height - 1);
            InFilterFailureTreeView.Size = new Size(DefaultLeftPaneWidth, (MainSplitContainer.Height - LeftTreeDescription.Height - LeftTreeSecondDescription.Height - 2) / 2);
            MessageWaitingTreeView.Location = new Point(0, LeftTreeDescription.Height - 1);
            MessageWaitingTreeView.Size = new Size( DefaultLeftPaneWidth, MainSplitContainer.Height - LeftTreeDescription.Height );

            // left pane stream filter
            LeftStreamFilter.Location = new Point(0, 0);
            LeftStreamFilter.Size = new Size(DefaultLeftPaneWidth, LeftStreamFilter.Height);
            StreamsListView.Location = new Point(0, LeftStreamFilter.Height - 1);
            StreamsListView.Size = new Size(DefaultLeftPaneWidth, MainSplitContainer.Height - LeftStreamFilter.Height);

            // left pane transaction filter
            LeftTransactionFilter.Location = new Point(0, 0);
            LeftTransactionFilter.Size = new Size(DefaultLeftPaneWidth, LeftTransactionFilter.Height);
            TransactionListView.Location = new Point(0, LeftTransactionFilter.Height - 1);
            TransactionListView.Size = new Size(DefaultLeftPaneWidth, MainSplitContainer.Height - LeftTransactionFilter.Height);

            // left pane config object filter
            LeftConfigObjectFilter.Location = new Point(0, 0);
            LeftConfigObjectFilter.Size = new Size(DefaultLeftPaneWidth, LeftConfigObjectFilter.Height);
            ConfigObjectListView.Location = new Point(0, LeftConfigObjectFilter.Height - 1);
            ConfigObjectListView.Size = new Size(DefaultLeftPaneWidth, MainSplitContainer.Height - LeftConfigObjectFilter.Height);

            // left pane list views - stretch main column to available width
            StreamNameListViewColumn.Width = StreamsListView.Width - StreamsListView.Margin.Horizontal - StreamNotableListViewColumn.Width - StreamFlagsListViewColumn.Width - m_ScrollBarWidth;
            ConfigObjectNameListViewColumn.Width = ConfigObjectListView.Width - ConfigObjectListView.Margin.Horizontal - ConfigObjectExpandListViewColumn.Width - ConfigObjectNotableListViewColumn.Width - ConfigObjectFlagsListViewColumn.Width - ConfigObjectSortListViewColumn.Width - m_ScrollBarWidth;
            TransactionRespCodeListViewColumn.Width = TransactionListView.Width - TransactionListView.Margin.Horizontal - TransactionNotableListViewColumn.Width - TransactionFlagsListViewColumn.Width - TransactionTypeListViewColumn.Width - TransactionReqTypeListViewColumn.Width - m_ScrollBarWidth;

            // overall container layout - right pane with session list view; the flag control is as
            // wide as its buttons, which scale with its font
            SessionFilterFlags.Width = SessionFilterFlags.PreferredSize.Width;
            SessionFilterFlags.Location = mainTabRect.Location;
            SessionFilterNumber.Location = new Point( mainTabRect.Location.X + SessionFilterFlags.Width - 1, mainTabRect.Location.Y );
            SessionFilterNumber.Size = new Size( mainTabRect.Width - (SessionFilterFlags.Width - 1), SessionFilterFlags.Height );
            SessionListView.Location = new Point( mainTabRect.Location.X, mainTabRect.Location.Y + SessionFilterFlags.Height - 1 );
            SessionListView.Size = new Size( mainTabRect.Width, mainTabRect.Height - SessionFilterFlags.Height );

            // left pane system tab - load trace first time
            SystemTab.Location = new Point(0, 0);
            // The system tab, expert result tab and system list fill the right panel of the main
            // splitter.
            SystemTab.Size = new Size(MainSplitContainer.Panel2.ClientSize.Width, MainSplitContainer.Height);
            SystemTabPage.Size = new Size(SystemTab.Width - SystemTab.Margin.Horizontal - 2, SystemTab.Height - SystemTabPage.Location.Y - SystemTab.Margin.Bottom - 1);

            // left pane analyzer tab - load trace first time
            TraceAnalyzeControl.Location = new Point(mainTabRect.Location.X, mainTabRect.Location.Y);
            TraceAnalyzeControl.Size = new Size(mainTabRect.Width, mainTabRect.Height);

            // left pane result tab - analyze new data (aka physical sessions) first time
            ExpertResultTab.Location = new Point(0, 0);
            ExpertResultTab.Size = new Size(MainSplitContainer.Panel2.ClientSize.Width, MainSplitContainer.Height);

            // left pane system tab detail view
            SystemListView.Location = new Point(0, 0);
            SystemListView.Size = new Size(SystemTab.Size.Width - SystemTab.Margin.Horizontal, SystemTabPage.Height);

            // These sizes are read after ResumeLayout, so they reflect the layout just applied and
            // serve as the stored baseline sizes.
            ResumeLayout();

            // remember initial sizes after layouting
            m_MainFormSize = Size;
            m_MainTabSize = MainTab.Size;
            m_MainSplitterContainerSize = MainSplitContainer.Size;
            m_StartTabRibbonSize = StartTabRibbon.Size;
            m_DetailsSplitPanelSize = DetailsSplitContainer.Size;
            m_SystemTreeViewSize = SystemTreeView.Size;
            m_TraceAnalyzeControlSize = TraceAnalyzeControl.Size;
            m_StreamListViewSize = StreamsListView.Size;
            m_TransactionListViewSize = TransactionListView.Size;
            m_ConfigObjectListViewSize = ConfigObjectListView.Size;
            m_SessionListViewSize = SessionListView.Size;
            m_FileTopLineSize = GroupBoxTopLine.Size;
            m_FileButtonPanelSize = ButtonPanel.Size;
            m_FileRecentSize = RecentTraceFiles.Size;

            // set session list view column size defaults and load from settings
            m_SessionListViewDefaultColumnWidth = new int[SessionListView.Columns.Count];
            for (int i = 0; i < SessionListView.Columns.Count; i++)
            {
                m_SessionListViewDefaultColumnWidth[i] = SessionListView.Columns[i].Width;
            }
            int[] columnWidths = Properties.Settings.Default.SessionColumnWidths;
            // Saved widths are used only if their count matches the current column count. A
            // negative entry keeps that column's default width.
            if (columnWidths != null && columnWidths.Length == SessionListView.Columns.Count)
            {
                for (int i = 0; i < columnWidths.Length; i++)
                {
                    if (columnWidths[i] >= 0)
                    {
                        SessionListView.Columns[i].Width = columnWidths[i];
                    }
                }
            }

            // fill in list view contents
            OnResultViewStreams(this, EventArgs.Empty);
            OnViewSessionInformation(this, EventArgs.Empty);
            ConfigObjectListView.VirtualListSize = 0;
            TransactionListView.VirtualListSize = 0;
            StreamsListView.VirtualListSize = 0;
            SessionListView.VirtualListSize = 0;

            // A nonzero result from Initialize counts as failure. Only a zero result marks the
            // library as loaded, and later features check m_TraceDllLoaded.
            try
            {
                // init native c++ dll
                if ( Wrapper.Initialize() != 0 )
                {
                    MessageBox.Show(Resources.ErrorMessageInitDll, Resources.MessageCaption);
                }
                else
                {
                    m_TraceDllLoaded = true;
                }
            }
            catch ( DllNotFoundException )
            {
                MessageBox.Show(Resources.ErrorMessageFailedToLoadDll, Resources.MessageCaption);
            }
            catch ( BadImageFormatException )
            {
                MessageBox.Show(Resources.ErrorMessageIllegalDllFormat, Resources.MessageCaption);
            }

            // Filtered open needs the native library. Save, config and reconnect stay disabled
            // until a trace or connection is loaded.
            OpenFileFilteredButton.Enabled = m_TraceDllLoaded;
            SaveFileButton.Enabled = false;
            SaveConfigFileButton.Enabled = false;
            ShowConfigFileButton.Enabled = false;
            ReconnectButton.Enabled = false;
            RecentFilesButton.BackColor = Color.LightBlue;

            StartTabRibbon.SetItemEnableState( m_StartTabRibbonPreviousButton, false );
            StartTabRibbon.SetItemEnableState( m_StartTabRibbonNextButton, false );
            MainTab.SelectedIndex = 1;

            // setup expert result tab - filter list
            ExpertResultTab.StreamManager = m_Streams;
            ExpertResultTab.SessionManager = m_SessionMgr;
            ExpertResultTab.ResourceManager = m_ResourceMgr;

            // left stream filter view
            LeftStreamFilter.AddFilterType( Resources.FilterTypeStreams, Resources.FilterTypeDescriptionStreams, (int)InternalFilterType.HeaderValue );
            LeftStreamFilter.AddFilterType( Resources.FilterTypeProperties, Resources.FilterTypeDescriptionProperties, (int)InternalFilterType.PropertiesValue );
            LeftStreamFilter.AddFilterType( Resources.FilterTypeMessages, Resources.FilterTypeDescriptionMessages, (int)InternalFilterType.MessageValue );
            LeftStreamFilter.AddFilterType( Resources.FilterTypeBuffer, Resources.FilterTypeDescriptionBuffer, (int)InternalFilterType.BufferValue );
            LeftStreamFilter.AddFilterType( Resources.FilterTypeAllItems, Resources.FilterTypeDescriptionAllItems, (int)InternalFilterType.AllItemsValue );

            // left transaction filter view
            LeftTransactionFilter.AddFilterType( Resources.FilterTypeAllTransactions, Resources.FilterTypeDescriptionTransaction, (int)InternalFilterType.TransactionAllValue );
            LeftTransactionFilter.AddFilterType( Resources.FilterTypeFailedTransactions, Resources.FilterTypeDescriptionTransaction, (int)InternalFilterType.TransactionFailedValue );
            LeftTransactionFilter.AddFilterType( Resources.FilterTypeClientTransactions, Resources.FilterTypeDescriptionTransaction, (int)InternalFilterType.TransactionClientValue );
            LeftTransactionFilter.AddFilterType( Resources.FilterTypeServerTransactions, Resources.FilterTypeDescriptionTransaction, (int)InternalFilterType.TransactionServerValue );
            LeftConfigObjectFilter.AddFilterTypes( Resources.FilterTypeAllConfigItems, 0, null, Resources.FilterTypeDescriptionConfigItems, "" );

            // load trace analyze defaults from settings
            ExpertResultTab.SipShowDelay = Settings.Default.SipMarkerTimeDifference;
            // The delay is shown in seconds only when the stored format equals the Seconds option.
            ExpertResultTab.SipShowDelayInSecondsOnly = Settings.Default.SipMarkerTimeDifferenceFormat == (int)Options.SipTimeDifferenceFormat.Seconds;
            // The RTP delay threshold is set both on RtpSession and on the result tab, so both use
            // the stored value.
            RtpSession.PacketDelayThreshold = Settings.Default.RtpDelayThreashold;
            ExpertResultTab.RtpDelayThreshold = Settings.Default.RtpDelayThreashold;
            ExpertResultTab.ExtendedStreamDisplayName = Settings.Default.ResultViewExtendedStreamNames;
            if ( Settings.Default.SearchFilterHistory != null )
            {
                ExpertResultTab.SearchFilterHistory = Settings.Default.SearchFilterHistory.ToArray();
            }
            // The first flag tells whether a diff program command is configured. The second tells
            // whether a first selection for comparison is already held.
            ExpertResultTab.SetDifferenceViewer(
                !String.IsNullOrEmpty( Settings.Default.DiffProgramCommand ),
                !String.IsNullOrEmpty( m_DiffViewerFirstSelection ) );

            // fill in menu items for timezone and time type
            FillTimeZoneMenu();
            FillTimeTypeMenu();
            FillTimeFormatMenu();

            // overall initialization - setup automatic refresh
            m_DisplayUpdateTimer = new Timer();
            m_DisplayUpdateTimer.Interval = m_DefaultUpdateInterval;
            m_DisplayUpdateTimer.Tick += OnDisplayTimer;
            m_DisplayUpdateTimer.Enabled = true;

            // statusbar state definition
            StatusBarStateText.Text = Resources.StatusIdle;
            StatusBarStateText.ForeColor = SystemColors.ControlText;
            StatusBarProgress.Visible = false;
            StatusBarTraceMarkedText.Image = null;
            // The scroll bar width only grows, to match the system value when that value is
            // larger.
            if (SystemInformation.VerticalScrollBarWidth > m_ScrollBarWidth)
            {
                m_ScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
            }

            // This flag is set before the window state, location and size change below, so code
            // that checks it during the resulting resize events sees loading as finished.
            m_OnLoadExecuted = true;

            if ( Settings.Default.Maximised )
            {
                WindowState = FormWindowState.Maximized;
            }
            else
            {
                Location = Settings.Default.Location;
                Size = Settings.Default.Size;
            }
            // A restored size is raised to MinimumSize in each dimension separately.
            if ( Size.Width < MinimumSize.Width )
            {
                Size = new System.Drawing.Size( MinimumSize.Width, Size.Height );
            }
            if ( Size.Height < MinimumSize.Height )
            {
                Size = new System.Drawing.Size( Size.Width, MinimumSize.Height );
            }
            int splitterPercentage = Settings.Default.DetailsViewSplitterPercentage;
            // Example: a details container 400 pixels high with 25 stored puts the splitter at
            // 400*25/100 = 100.
            if ( splitterPercentage > m_SessionImageListCallTransferred && splitterPercentage < 100 )
            {
                DetailsSplitContainer.SplitterDistance = DetailsSplitContainer.Size.Height * splitterPercentage / 100;
            }

            // The first screen whose working area contains the saved location is taken as the
            // screen the window belongs to.
            Screen setupScreen = null;
            foreach ( Screen s in Screen.AllScreens )
            {
                if ( s.WorkingArea.Contains( Settings.Default.Location ) )
                {
                    setupScreen = s;
                    break;
                }
            }
            if ( setupScreen == null )
            {
                // A saved location that lies on no current screen moves the window to the top-left
                // of the primary working area.
                Location = Screen.PrimaryScreen.WorkingArea.Location;
            }
            else
            {
                // At least 30 pixels of the window stay inside the working area on the right and
                // bottom. Example: a working area from 0 with width 1920 and X at 1905 leaves 15,
                // so X moves to 1890.
                int BorderScreen = 30;
                if ( setupScreen.WorkingArea.Width > BorderScreen )
                {
                    if ( setupScreen.WorkingArea.Left + setupScreen.WorkingArea.Width - Location.X < BorderScreen )
                    {
                        Location = new Point( setupScreen.WorkingArea.Left + setupScreen.WorkingArea.Width - BorderScreen, Location.Y );
                    }
                }
                if ( setupScreen.WorkingArea.Height > BorderScreen )
                {
                    if ( setupScreen.WorkingArea.Top + setupScreen.WorkingArea.Height - Location.Y < BorderScreen )
                    {
                        Location = new Point( Location.X, setupScreen.WorkingArea.Top + setupScreen.WorkingArea.Height - BorderScreen );
                    }
                }
            }
            // Filters, trees and views are reset to their empty starting state before any file is
            // opened.
            LeftStreamFilter.Reset();
            LeftTransactionFilter.Reset();

            DefaultSystemTreeNode();
            DefaultAnalyzeView();

            RegistrationTreeView.Nodes.Clear();
            RegistrarTreeView.Nodes.Clear();
            MessageWaitingTreeView.Nodes.Clear();
            TransactionFailureTreeView.Nodes.Clear();
            InFilterFailureTreeView.Nodes.Clear();

            if ( m_TraceDllLoaded )
            {
                // global variable definitions
                StringBuilder sbResPath = new StringBuilder( 256 );
                // RuntimeResPath fills the buffer up to its capacity and returns 0 on success. The
                // path is given a trailing backslash before the mapping file name is appended.
                if ( Wrapper.RuntimeResPath( sbResPath, sbResPath.Capacity ) == 0 )
                {
                    string resPath = sbResPath.ToString();
                    if ( !resPath.EndsWith("\\") )
                    {
                        resPath += "\\";
                    }
                    // read stream name configuration
                    m_Streams.ReadStreamNameInformation( resPath + "trace_stream_mapping.txt" );
                }

                // load file passed from command line
                if ( !String.IsNullOrEmpty( m_OpenFileOrUrlOnLoad ) && m_OpenTypeOnLoad == OpenType.File )
                {
                    // A plain file path from the command line is opened here in OnLoad. Downloads,
                    // Base64 data and websockets wait until OnShown.
                    OpenFile( m_OpenFileOrUrlOnLoad, true, null );
                }
            }
        }

        private void OnShown( object sender, EventArgs e )
        {
            // Each extension is registered only if the program is not already its default handler.
            // The trace and old trace extensions share one description.
            bool isDefaultForTraceFiles = Program.IsDefaultApplication( Resources.ApplicationRegisterTraceFileExtension );
            bool isDefaultForOldTraceFiles = Program.IsDefaultApplication( Resources.ApplicationRegisterOldTraceFileExtension );
            bool isDefaultForIpcConnectFiles = Program.IsDefaultApplication( Resources.ApplicationRegisterIpcConnectExtension );
            if ( !isDefaultForTraceFiles )
            {
                Program.SetAsDefaultApplication( Resources.ApplicationRegisterTraceFileExtension, Resources.ApplicationRegisterTraceFileDescription, 0 );
            }
            if ( !isDefaultForOldTraceFiles )
            {
                Program.SetAsDefaultApplication( Resources.ApplicationRegisterOldTraceFileExtension, Resources.ApplicationRegisterTraceFileDescription, 0 );
            }
            if ( !isDefaultForIpcConnectFiles )
            {
                Program.SetAsDefaultApplication( Resources.ApplicationRegisterIpcConnectExtension, Resources.ApplicationRegisterIpcConnectDescription, 1 );
            }

            // Command-line targets other than a plain file are handled only once the form is
            // visible, and only if the native library loaded.
            if ( m_TraceDllLoaded && !String.IsNullOrEmpty( m_OpenFileOrUrlOnLoad ) )
            {
                if (m_OpenTypeOnLoad == OpenType.HttpRequest)
                {
                    DownloadLiveTrace form = new DownloadLiveTrace();
                    // Start takes the request after the scheme ("//host/path"): it tries http, then https.
                    if (form.Start( m_OpenFileOrUrlOnLoad.Substring( m_OpenFileOrUrlOnLoad.IndexOf( ':' ) + 1 ) ))
                    {
                        string filename = null;
                        try
                        {
                            // The downloaded text goes to a uniquely named temp file with the
                            // connect extension. OpenFile can then treat it like a connect file.
                            filename = Path.GetTempPath() + Guid.NewGuid().ToString() + Resources.ApplicationRegisterIpcConnectExtension;
                            File.WriteAllText( filename, form.Response );
                        }
                        catch
                        {
                            MessageBox.Show( string.Format( Resources.ErrorFailedToSaveAccesFile, filename ), Resources.MessageCaption );
                            filename = null;
                        }
                        if (filename != null)
                        {
                            OpenFile( filename, false, form.Destination );
                            // The temp file is deleted right after OpenFile returns, so OpenFile
                            // has to be done with the file by then.
                            File.Delete( filename );
                        }
                    }
                    else if ( form.DialogResult != DialogResult.Cancel )
                    {
                        MessageBox.Show( String.Format( Resources.ErrorFailedToDownloadAccessFile, m_OpenFileOrUrlOnLoad ), Resources.MessageCaption );
                    }
                }
                else if ( m_OpenTypeOnLoad == OpenType.IpcBase64 )
                {
                    string filename = null;
                    string destination = "";
                    try
                    {
                        // The text is padded with '=' to a multiple of 4, and the URL-safe
                        // characters '_' and '-' are mapped back to '/' and '+'. Example: length
                        // 10 gives (4-2)%4 = 2 padding characters; length 12 gives none.
                        byte[] decoded = Convert.FromBase64String( m_OpenFileOrUrlOnLoad.PadRight( m_OpenFileOrUrlOnLoad.Length + (4-m_OpenFileOrUrlOnLoad.Length%4)%4 , '=' ).Replace("_", "/").Replace("-", "+") );
                        try
                        {
                            filename = Path.GetTempPath() + Guid.NewGuid().ToString() + Resources.ApplicationRegisterIpcConnectExtension;
                            File.WriteAllBytes( filename, decoded );

                            try
                            {
                                // The decoded bytes are read as UTF-8 lines of key=value pairs. A
                                // line with no '=', or with more than one, is skipped, and a later
                                // key overrides an earlier one.
                                string[] lines = Encoding.UTF8.GetString( decoded ).Split( new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries );
                                string address = null;
                                string host = null;
                                foreach ( string line in lines )
                                {
                                    string[] parts = line.Split( new char[] { '=' } );
                                    if ( parts.Length == 2 )
                                    {
                                        if ( "address".Equals( parts[0] ) )
                                        {
                                            address = parts[1];
                                        }
                                        if ( "host".Equals( parts[0] ) )
                                        {
                                            host = parts[1];
                                        }
                                    }
                                }
                                // The host value wins over address. If neither is found, the
                                // destination stays an empty string.
                                if ( !String.IsNullOrEmpty( host ) )
                                {
                                    destination = host;
                                }
                                else if ( !String.IsNullOrEmpty( address ) )
                                {
                                    destination = address;
                                }
                            }
                            catch
                            {
                            }
                        }
                        catch
                        {
                            MessageBox.Show( string.Format( Resources.ErrorFailedToSaveAccesFile, filename ), Resources.MessageCaption );
                            filename = null;
                        }
                        // The file is opened only if it was written; it is deleted once OpenFile
                        // returns.
                        if ( filename != null )
                        {
                            OpenFile( filename, false, destination );
                            File.Delete( filename );
                        }
                    }
                    catch
                    {
                        MessageBox.Show( Resources.ErrorFailedToConvertAccesFile, Resources.MessageCaption );
                    }
                }
                else if ( m_OpenTypeOnLoad == OpenType.WebsocketRequest || m_OpenTypeOnLoad == OpenType.WebsocketRequestSecure )
                {
                    // Both websocket types go to OpenWebsocket; the flag selects the secure
                    // variant.
                    OpenWebsocket( m_OpenFileOrUrlOnLoad, m_OpenTypeOnLoad == OpenType.WebsocketRequestSecure );
                }
            }
        }

        private void OnDragEnter(object sender, DragEventArgs e)
        {
            // only allow drag&drop of a file onto main form
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }
        #endregion
    }
}
