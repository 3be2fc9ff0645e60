using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using CustomControls;
using ralroRel.Properties;
using NativeCode;

namespace ralroRel
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		private FilterMouseXButtonHandler						m_GlobalMouseXbuttonFilter;							//Intercepts back/forward buttons of the external mouse
		private bool											m_OnLoadExecuted;									//Indicates, that packet window on-load-handling was executed

		private int												m_ScrollBarWidth = 18;								//Width of the vertical scrollbar
		private ViewMode										m_ActiveViewMode = ViewMode.Sessions;				//The used view mode -> sessions or operation view in the left pane
		private ResultViewMode									m_ActiveResultViewMode;								//The used result view mode

		private Size											m_MainFormSize;										//Holds the main form size (for generic resizing)
		private Size											m_MainTabSize;										//Holds the main tab size (for generic resizing)
		private Size											m_MainSplitterContainerSize;						//Holds the main splitter tab size (for generic resizing)

		private Size											m_StartTabRibbonSize;								//Holds the start tab ribbon size (for generic resizing)
		private Size											m_DetailsSplitPanelSize;							//Holds the details treeview size (for generic resizing)

		private Size											m_SystemTreeViewSize;								//Holds the session treeview size (for generic resizing)
		private Size											m_TraceAnalyzeControlSize;							//Holds the session treeview size (for generic resizing)

		private Size											m_SessionListViewSize;								//Holds the sip session listview size (for generic resizing)
		private Size											m_StreamListViewSize;								//Holds the stream listview size (for generic resizing)
		private Size											m_ConfigObjectListViewSize;							//Holds the config objects listview size (for generic resizing)
		private Size											m_TransactionListViewSize;							//Holds the sip transaction listview size (for generic resizing)

		private Size											m_FileTopLineSize;									//Holds the file select top-line and filter size (for generic resizing)
		private Size											m_FileButtonPanelSize;								//Holds the file dialog button panel size (for generic resizing)
		private Size											m_FileRecentSize;									//Holds the recent file list size (for generic resizing)

		private System.ComponentModel.IContainer components;
		private CustomControls.FlatTabControl MainTab;
		private System.Windows.Forms.TabPage FileTab;
		private CustomControls.ListViewMultiImage StreamsListView;
		private CustomControls.TreeViewConfigObject ConfigObjectListView;
		private CustomControls.ListViewMultiImage TransactionListView;
		private System.Windows.Forms.Label LeftTreeDescription;
		private System.Windows.Forms.Label LeftTreeSecondDescription;
		private System.Windows.Forms.ColumnHeader StreamNameListViewColumn;
		private System.Windows.Forms.ColumnHeader ConfigObjectSortListViewColumn;
		private System.Windows.Forms.ColumnHeader ConfigObjectNameListViewColumn;
		private System.Windows.Forms.ColumnHeader TransactionTypeListViewColumn;
		private System.Windows.Forms.ColumnHeader TransactionReqTypeListViewColumn;
		private System.Windows.Forms.ColumnHeader TransactionRespCodeListViewColumn;
		private CustomControls.FlatListViewHeader SessionListView;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnImage;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnFlag;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnDate;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnStartTime;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnEndTime;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnDuration;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnResult;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnCallerInbound;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnCalledInbound;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnCallerOutbound;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnCalledOutbound;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnNodeInbound;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnRoute;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnRouteSupervisor;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnParallelCalls;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnRecording;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnPriority;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnNodeOutbund;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnUsesRegistration;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnTerminatedBy;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnMovedTempIri;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnMediaInbound;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnMediaOutbound;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnMediaForwarderMode;
		private System.Windows.Forms.ImageList SessionViewImageList;
		private CustomControls.TreeViewMultiSelect SessionTreeView;
		private CustomControls.TreeViewMultiSelect OperationTreeView;
		private CustomControls.TreeViewMultiSelect SystemTreeView;
		private CustomControls.TreeViewMultiSelect RegistrationTreeView;
		private CustomControls.TreeViewMultiSelect RegistrarTreeView;
		private CustomControls.TreeViewMultiSelect MessageWaitingTreeView;
		private CustomControls.TreeViewMultiSelect TransactionFailureTreeView;
		private CustomControls.TreeViewMultiSelect InFilterFailureTreeView;
		private System.Windows.Forms.SplitContainer MainSplitContainer;
		private ExpertTabControl ExpertResultTab;
		private System.Windows.Forms.TabPage StreamTabPage;
		private CustomControls.FlatTabControl SystemTab;
		private System.Windows.Forms.TabPage SystemTabPage;
		private System.Windows.Forms.ImageList RtpImageList;
		private CustomControls.NameValueListView SystemListView;
		private System.Windows.Forms.ImageList StreamImageList;
		private AnalyzeControl TraceAnalyzeControl;
		private System.Windows.Forms.ColumnHeader StreamNotableListViewColumn;
		private System.Windows.Forms.ColumnHeader StreamFlagsListViewColumn;
		private System.Windows.Forms.ColumnHeader ConfigObjectExpandListViewColumn;
		private System.Windows.Forms.ColumnHeader ConfigObjectNotableListViewColumn;
		private System.Windows.Forms.ColumnHeader ConfigObjectFlagsListViewColumn;
		private System.Windows.Forms.ColumnHeader TransactionNotableListViewColumn;
		private System.Windows.Forms.ColumnHeader TransactionFlagsListViewColumn;
		private System.Windows.Forms.TabPage StartTab;
		private CustomControls.RibbonControl StartTabRibbon;
		private System.Windows.Forms.StatusStrip MainStatusBar;
		private System.Windows.Forms.ToolStripStatusLabel StatusBarProductInfo;
		private System.Windows.Forms.ToolStripStatusLabel StatusBarSessionCount;
		private System.Windows.Forms.ToolStripStatusLabel StatusBarProxyTransactionCount;
		private System.Windows.Forms.ToolStripStatusLabel StatusBarStreamsCount;
		private System.Windows.Forms.ToolStripStatusLabel StatusBarStateText;
		private System.Windows.Forms.ToolStripProgressBar StatusBarProgress;
		private System.Windows.Forms.ToolStripStatusLabel StatusBarTraceMarkedText;
		private System.Windows.Forms.GroupBox GroupBoxTopLine;
		private System.Windows.Forms.Panel ButtonPanel;
		private CustomControls.FlatButton ExitButton;
		private CustomControls.FlatButton OptionsButton;
		private CustomControls.FlatButton RecentFilesButton;
		private CustomControls.FlatButton ConnectButton;
		private CustomControls.FlatButton ReconnectButton;
		private CustomControls.FlatButton SaveFileButton;
		private CustomControls.FlatButton ShowConfigFileButton;
		private CustomControls.FlatButton SaveConfigFileButton;
		private CustomControls.FlatButton OpenFileFilteredButton;
		private CustomControls.FlatButton FileOpenButton;
		private FilterStreamControl LeftStreamFilter;
		private FilterStreamControl LeftConfigObjectFilter;
		private FilterStreamControl LeftTransactionFilter;
		private System.Windows.Forms.SplitContainer DetailsSplitContainer;

		private FilterNumberControl DetailsFilterNumber;
		private FilterFlagControl DetailsFilterFlags;
		private FilterNumberControl SessionFilterNumber;
		private FilterFlagControl SessionFilterFlags;

		private CustomControls.RecentFiles RecentTraceFiles;
		private System.Windows.Forms.ToolStripStatusLabel StatusBarUtcOffset;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnPacketLossInbound;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnPacketLossOutbound;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnClientRegistration;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnTransportIri;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnStirAttest;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnCpuLoad;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnMemoryLoad;
		private System.Windows.Forms.ColumnHeader SessionHeaderColumnInUseSessions;

		//Actions from clicking on the gui ribbon buttons
		private const string										m_StartTabRibbonSystemButton = "StartViewSystem";
		/// <summary>
		/// Each string must equal the name of a button defined in StartTabRibbon, otherwise the
		/// handler registration below has nothing to attach to.
		/// </summary>
		private const string										m_StartTabRibbonAnalyzeButton = "StartViewAnalyze";
		private const string										m_StartTabRibbonRegistrationButton = "StartViewRegistration";
		private const string										m_StartTabRibbonMwiButton = "StartViewMwi";
		private const string										m_StartTabRibbonFailuresButton = "StartViewFailures";
		private const string										m_StartTabRibbonSessionButton = "StartViewSession";
		private const string										m_StartTabRibbonDetailsButton = "StartViewDetails";
		private const string										m_StartTabRibbonObjectsButton = "StartViewObjects";
		private const string										m_StartTabRibbonTransactionsButton = "StartViewTransactions";
		private const string										m_StartTabRibbonStreamsButton = "StartViewStreams";
		private const string										m_StartTabRibbonResultViewSIPFlowButton = "StartResultViewSIPFlow";
		private const string										m_StartTabRibbonResultViewSIPMessagesButton = "StartResultViewSIPMessages";
		private const string										m_StartTabRibbonResultViewRTPButton = "StartResultViewRTP";
		private const string										m_StartTabRibbonResultViewAudioButton = "StartResultViewAudio";
		private const string										m_StartTabRibbonResultViewStreamButton = "StartResultViewStream";
		private const string										m_StartTabRibbonPreviousButton = "StartNavigatePrevious";
		private const string										m_StartTabRibbonNextButton = "StartNavigateNext";
		private const string										m_StartTabRibbonTimeZone = "StartTimeZone";
		private const string										m_StartTabRibbonTimeType = "StartTimeType";
		private const string										m_StartTabRibbonTimeFormat = "StartTimeFormat";

		private const int										m_DefaultLeftPaneWidth = 400;							//The default width the left pane starts with, when trace was opened
		private const int										m_SpaceSecondTreeView = 2;								//The space in front of the second tree view

		//Positions of left image list icons (session view)
		//Caution: add new icons at the end which maps to the native IDs list starting with "0"
		private const int										m_SessionImageListFolder = 0;
		/// <summary>
		/// These indices address SessionViewImageList directly and must equal the IDs the native
		/// code reports. Inserting or reordering an entry shifts every later icon, which is why new
		/// ones go at the end.
		/// </summary>
		private const int										m_SessionImageListSuccess = 1;
		private const int										m_SessionImageListErrors = 2;
		private const int										m_SessionImageListArrowLeftToRight = 3;
		private const int										m_SessionImageListArrorRightToLeft = 4;
		private const int										m_SessionImageListFolderError = 5;
		private const int										m_SessionImageListInformation = 6;
		private const int										m_SessionImageListWarning = 7;
		private const int										m_SessionImageListArrowLeftToRightError = 8;
		private const int										m_SessionImageListArrowRightToLeftError = 9;
		private const int										m_SessionImageListCallTransferred = 10;
		private const int										m_SessionImageListCallsReplaced = 11;
		private const int										m_SessionImageListSuccessSecure = 12;
		private const int										m_SessionImageListErrorSecure = 13;
		private const int										m_SessionImageListInformationSecure = 14;
		private const int										m_SessionImageListCallTransferredSecure = 15;
		private const int										m_SessionImageListCallsReplacedSecure = 16;
		private const int										m_SessionImageListFolderContainsError = 17;
		private const int										m_SessionImageListSuccessProxy = 18;
		private const int										m_SessionImageListErrorsProxy = 19;
		private const int										m_SessionImageListSuccessProxySecure = 20;
		private const int										m_SessionImageListErrorProxySecure = 21;

		//Always show all object types (dynamically adjusted with different versions)
		private const int										m_ConfigObjectsShowAllTypes = 0;

		/// <summary>
		/// Chosen in the constructor from the prefix of the first command line argument.
		/// </summary>
		private enum OpenType																					//The way we loaded the .nwtrace file on startup
		{ 
			File,
			HttpRequest,
			IpcBase64,
			WebsocketRequest,
			WebsocketRequestSecure
		}

		private SystemInfo										m_SystemMgr = new SystemInfo();
		private AnalyzeInfo										m_AnalyzeMgr = new AnalyzeInfo();

		private string											m_OpenFileOrUrlOnLoad = "";										//The url or .nwtrace file path to load on startup
		private OpenType										m_OpenTypeOnLoad;												//The type of opening (listen port or file open)
		/// <summary>
		/// The composed title (form text plus assembly version) is kept here so it can be restored
		/// or extended within the framework's title length limit.
		/// </summary>
		private string											m_Title;														//The window title, we need it due to maximum framework size limits (127 bytes)

		private Streams											m_Streams;														//Object to manage a list of all streams in the trace file
		private SessionManager									m_SessionMgr;													//Object to manage a list of all sessions
		private ResourceManager									m_ResourceMgr;													//Object to hold the defined symbols

		private string											m_TraceFileIdentifier;											//Identifier of the trace - used for target file reuse check
		private string											m_UsedVirtualization = "";										//Product runs on physical or virtual machine
		
		private NativeCode.Wrapper.GUICallbacks					m_Callbacks;													//The callback structure to hold all callback functions

		private bool											m_LoadingFile;													//Indicates, that trace file is loading
		private bool											m_ConvertingFile;												//Indicates, that trace file is converting

		private bool											m_ProductInformationChanged;									//Indicates, that information has changed in the product info(must be fitted into view)
		private bool											m_CheckVersionWarning;											//Indicates that the "check version" message was shown
		private bool											m_SessionCountChanged;											//Indicates, that the number of session has changed (must be fitted into view)
		private bool											m_SessionUpdateRequired;										//Indicates, that we must fill new sessions into treeview
		private bool											m_StreamsCountChanged;											//Indicates, that the number of streams has changed (must be fitted into view)
		
		/// <summary>
		/// Stream IDs whose content changed since the last display refresh. They are collected here
		/// so a timer tick can redraw them in bulk instead of on every native update.
		/// </summary>
		private List<uint>										m_StreamsContentChanged = new List<uint>();						//List with changed streams content -> must refresh display

		private char											m_VersionsWarningListSeparator = ',';							//Separator used in the analyzeInfo list of used unknown version numbers

		private string											m_ProductName;													//The product name expected to be the anynode
		private string											m_ProductVersion;												//The product version number expected to be the anynode version
		private uint											m_ProductVersionMajor;											//The product major version number
		private uint											m_ProductVersionMinor;											//The product minor version number
		private uint											m_ProductVersionRelease;										//The product release number
		private string											m_UsedOperatingSystem;											//The product developed or production operating system

		private bool											m_TraceSupportsUserSettings = false;							//Indicates whether trace file can store user settings

		/// <summary>
		/// Given in milliseconds. The same 1000 ms value also serves as the tooltip delay timer
		/// interval in the constructor.
		/// </summary>
		private const int										m_DefaultUpdateInterval = 1000;									//The default timer interval for circular buffer display update
		private System.Windows.Forms.Timer						m_DisplayUpdateTimer = new System.Windows.Forms.Timer();		//Timer to reduce the display update ration when receiving bulk data

		private List<RegistrationInfo>							m_NewRegistrationList = new List<RegistrationInfo>();			//List with updated registrations
		private List<RegistrationInfo>							m_NewRegistrarList = new List<RegistrationInfo>();				//List with updated registrars
		private List<MessageWaitingInfo>						m_NewMessageWaitingList = new List<MessageWaitingInfo>();		//List with updated message waiting
		private List<TransactionFailureInfo>					m_TransactionFailureList = new List<TransactionFailureInfo>();	//List with transaction failures
		private List<InFilterFailureInfo>						m_InFilterFailureList = new List<InFilterFailureInfo>();		//List with inbound filter failures

		/// <summary>
		/// IntPtr.Zero means no trace instance is open.
		/// </summary>
		private nint											m_TraceInstance = IntPtr.Zero;									//Reference on current open trace instance
		/// <summary>
		/// Set while the code itself changes the selection, so the SelectedIndexChanged handler
		/// returns without acting and does not recurse.
		/// </summary>
		private bool											m_StreamListViewIgnoreSelectedIndexChanged;						//Prevent reentrance of stream change handler
		private bool											m_TransactionListViewIgnoreSelectedIndexChanged;				//Prevent reentrance of sip transactions change handler
		private bool											m_TraceDllLoaded;												//Indicates, that the native trace library is loaded
		private string											m_LoadedTraceFilename;											//The name of the loaded trace file

		private string											m_TimezoneId = "";												//The application timezone ID
		private TimezoneOption									m_TimezoneSelected;												//The application timezone
		private int												m_TimezoneOffset = 0;											//The application user selected timezone offset shown Zulu/Local
		private TimeTypeOption									m_TimeTypeSelected = TimeTypeOption.DateTime;					//The date/time selection type
		private TimeFormatOption								m_TimeFormatSelected;											//The Date/Time format used

		private ContextMenuStrip								m_MainContextMenu;												//Main ribbon overlay context menu
		private TreeNode										m_ContextMenuSelectedNode;										//Selected tree view node (for right click or load)
		private List<Streams.IStream>							m_ContextMenuSelectedTransportStreams;							//Holds the selected transport streams
		private List<SessionManager.ISession>					m_ContextMenuSelectedSessions;									//Holds the selected sessions
		private SessionManager.ISession							m_ContextMenuSelectedSession;									//Selected sip session listview item (for right click or load)
		private Streams.IStream									m_StreamsListViewSelectedStream;								//Selected stream listview item (for right click or load)
		private RegistrationInfo								m_RegistrationTreeViewSelectedRegistration;						//Selected registration
		private Streams.IStream									m_SystemTreeViewSelectedStream;									//Selected ethernet stream

		private RemoteState										m_ConnectZalvevanState;											//The trace and connection state
		private bool											m_SystemViewUpdateRequired;										//Indicates, that we must check for content change (resource monitor, certificates)
		private ButtonViewState									m_SystemViewButtonState;										//To hold the the button state for the system view
		private ButtonViewState									m_RegistrationViewButtonState;									//To hold the the button state for the registration view
		private StreamsGraph									m_StreamsGraph;													//Holds the stream graph instance (visual representation of sip call flow)
		private bool											m_LiveTraceMemoryManagementActive;								//Indicates that circular memory or protocol viewer is active

		//User settings variables
		private string											m_UserSettingsXmlFormat;										//Settings to be stored in application's data path folder
		private string											m_UserSettingsLocalXmlFormat;									//Settings to be stored in path of the .nwtrace file + extension (..\fileName.nwtrace.local.userxml)
		private bool											m_UserSettingsProcessed;										//Flag to prevent on select content changes execute settings write many times
		
		//Local definitions for tooltip messages
		private ToolTipTelAddress								m_SessionListViewToolTipTelAddr;								//Special internal class for determine telephone number addresses and add available service description text in tooltip
		private ToolTip											m_SessionListViewToolTipText;									//Specially created to show text in list view by tooltip
		private System.Windows.Forms.Timer						m_SessionListViewToolTipDelayTimer;								//Timer in order to makes tooltip to be shown with delay
		/// <summary>
		/// -1 marks that no mouse position has been recorded yet.
		/// </summary>
		private int												m_SessionListViewMouseMoveCurrentXPos = -1;						//Mouse move x position
		private int												m_SessionListViewMouseMoveCurrentYPos = -1;						//Mouse move y position
		/// <summary>
		/// Rectangle.Empty marks that no item is currently under the tooltip.
		/// </summary>
		private Rectangle										m_SessionListViewToolTipItemRectangle = Rectangle.Empty;		//Empty item rectangle
		private string											m_SessionListViewToolTipRouteText;								//The route description from registration
		private int[]											m_SessionListViewDefaultColumnWidth;							//Holds the default column size on show
		
		//Variables for diff button
		private string											m_DiffViewerFirstSelection;

		private List<ExternalProcessHandler>					m_ActiveExternalProcesses = new List<ExternalProcessHandler>(); //Holds the list of active external processes

		//Persistent local variables for tree view idle check -> avoid extensive execution
		private bool											m_TelephonyNodeExpanded = true;									//Telephony expansion state
		private bool											m_NetworkConnectionsNodeExpanded = true;						//Transport expansion state
		private bool											m_MediaNegotiationsNodeExpanded = true;							//Media expansion state

		/// <summary>
		/// Builds the managers, registers ribbon handlers and native callbacks, and derives what to
		/// open on load from the command line. Nothing is loaded here; the actual opening happens
		/// later from m_OpenFileOrUrlOnLoad and m_OpenTypeOnLoad.
		/// </summary>
		public MainForm(string [] args)
		{
			//Required for Windows Form Designer support
			InitializeComponent();

			//Install global mouse xbutton message filter
			m_GlobalMouseXbuttonFilter = new FilterMouseXButtonHandler(new MouseEventHandler(OnGlobalMouseXButtonDown));
			// AddMessageFilter hooks the whole application message loop, so the back/forward
			// buttons are seen no matter which control has focus. The filter stays in a field so
			// the same instance remains reachable after registration.
			System.Windows.Forms.Application.AddMessageFilter(m_GlobalMouseXbuttonFilter);

			m_Streams = new Streams();
			m_Streams.FilterProgressEventHandler += new StreamFilterEventHandler(OnFilterProgress);
			// SessionManager is built on the same Streams instance, so m_Streams must be created
			// first.
			m_SessionMgr = new SessionManager(m_Streams);
			m_ResourceMgr = new ResourceManager();

			//Create tooltip instance
			m_SessionListViewToolTipTelAddr = new ToolTipTelAddress();
			m_SessionListViewToolTipTelAddr.SetToolTip(this, "");
			m_SessionListViewToolTipText = new ToolTip();
			m_SessionListViewToolTipText.SetToolTip(this, "");

			//Create some timers
			this.m_SessionListViewToolTipDelayTimer = new System.Windows.Forms.Timer();
			this.m_SessionListViewToolTipDelayTimer.Interval = m_DefaultUpdateInterval;
			this.m_SessionListViewToolTipDelayTimer.Tick += new EventHandler(this.OnSessionListViewToolTipDelayTimer);
			// Kept disabled until a mouse hover starts the delay, so no tooltip appears without a
			// pending item.
			this.m_SessionListViewToolTipDelayTimer.Enabled = false;

			//Register the gui handler
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonSystemButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnViewSystemInformation));
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonAnalyzeButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnViewAnalyzeInformation));
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonRegistrationButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnViewRegistrationInformation));
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonMwiButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnViewMessageWaitingInformation));
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonFailuresButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnViewFailuresInformation));
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonSessionButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnViewSessionInformation));
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonDetailsButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnViewDetailsInformation));
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonObjectsButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnViewObjectsInformation));
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonTransactionsButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnViewTransactionssInformation));
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonStreamsButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnViewStreamsInformation));
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonResultViewSIPFlowButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnResultViewSipMessageFlow));
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonResultViewSIPMessagesButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnResultViewSipMessageDetails));
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonResultViewRTPButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnResultViewRtpPackets));
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonResultViewAudioButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnResultViewAudio));
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonResultViewStreamButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnResultViewStreams));
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonPreviousButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnNavigatePrevious));
			StartTabRibbon.RegisterButtonClickEvent(m_StartTabRibbonNextButton, new CustomControls.RibbonControl.RibbonButtonClickEvent(this.OnNavigateNext));

			StartTabRibbon.RegisterButtonMenuEvents(m_StartTabRibbonTimeZone, new CustomControls.RibbonControl.RibbonButtonMenuEvent(this.OnTimeZoneMenu));
			StartTabRibbon.RegisterButtonMenuEvents(m_StartTabRibbonTimeType, new CustomControls.RibbonControl.RibbonButtonMenuEvent(this.OnTimeTypeMenu));
			StartTabRibbon.RegisterButtonMenuEvents(m_StartTabRibbonTimeFormat, new CustomControls.RibbonControl.RibbonButtonMenuEvent(this.OnTimeFormatMenu));

			//Setup all callbacks the native code wrapper shall invoke -> all must be handled mandatory
			m_Callbacks = new NativeCode.Wrapper.GUICallbacks();
			// Every callback member is assigned before use, as the comment above requires. Leaving
			// one out would give the native side a null function pointer.
			m_Callbacks.fnTraceStarted = new NativeCode.Wrapper.TraceStarted(this.OnTraceStarted);
			m_Callbacks.fnTraceHeaderInfo = new NativeCode.Wrapper.TraceHeaderInfo(this.OnTraceHeaderInfo);
			m_Callbacks.fnTraceTimeSync = new NativeCode.Wrapper.TraceTimeSync(this.OnTraceTimeSync);
			m_Callbacks.fnTraceHeaderFlag = new NativeCode.Wrapper.TraceHeaderFlag(this.OnTraceHeaderFlag);
			m_Callbacks.fnTraceEnded = new NativeCode.Wrapper.TraceEnded(this.OnTraceEnded);
			m_Callbacks.fnTraceProgress = new NativeCode.Wrapper.TraceProgress(this.OnTraceProgress);
			m_Callbacks.fnTraceUserSettings = new NativeCode.Wrapper.TraceUserSettings(this.OnTraceUserSettings);
			m_Callbacks.fnStreamBegin = new NativeCode.Wrapper.StreamBegin(this.OnStreamBegin);
			m_Callbacks.fnStreamEnd = new NativeCode.Wrapper.StreamEnd(this.OnStreamEnd);
			m_Callbacks.fnStreamLink = new NativeCode.Wrapper.StreamLink(this.OnStreamLink);
			m_Callbacks.fnStreamLinkDelete = new NativeCode.Wrapper.StreamLinkDelete(this.OnStreamLinkDelete);
			m_Callbacks.fnStreamMessage = new NativeCode.Wrapper.StreamMessage(this.OnStreamMessage);
			m_Callbacks.fnStreamProperty = new NativeCode.Wrapper.StreamProperty(this.OnStreamProperty);
			m_Callbacks.fnStreamClearProperty = new NativeCode.Wrapper.StreamClearProperty(this.OnStreamClearProperty);
			m_Callbacks.fnSessionInfo = new NativeCode.Wrapper.SessionInfo(this.OnSessionInfo);
			m_Callbacks.fnSystemInfo = new NativeCode.Wrapper.SystemInfo(this.OnSystemInfo);
			m_Callbacks.fnLicenseInfo = new NativeCode.Wrapper.LicenseInfo(this.OnLicenseInfo);
			m_Callbacks.fnCertificateInfo = new NativeCode.Wrapper.CertificateInfo(this.OnCertificateInfo);
			m_Callbacks.fnRouteInfo = new NativeCode.Wrapper.RouteInfo(this.OnRouteInfo);
			m_Callbacks.fnNodeInfo = new NativeCode.Wrapper.NodeInfo(this.OnNodeInfo);
			m_Callbacks.fnProxyInfo = new NativeCode.Wrapper.ProxyInfo(this.OnProxyInfo);
			m_Callbacks.fnRegistrationInfo = new NativeCode.Wrapper.RegistrationInfo(this.OnRegistrationInfo);
			m_Callbacks.fnRegisteredClientInfo = new NativeCode.Wrapper.RegisteredClientInfo(this.OnRegisteredClientInfo);
			m_Callbacks.fnRegisteredUcmaEndpointInfo = new NativeCode.Wrapper.RegisteredUcmaEndpointInfo(this.OnRegisteredUcmaEndpointInfo);
			m_Callbacks.fnLdapConnectionInfo = new NativeCode.Wrapper.LdapConnectionInfo(this.OnLdapConnectionInfo);
			m_Callbacks.fnRessourceMonitorInfo = new NativeCode.Wrapper.RessourceMonitorInfo(this.OnRessourceMonitorInfo);
			m_Callbacks.fnRessourceMonitorDiskInfo = new NativeCode.Wrapper.RessourceMonitorDiskInfo(this.OnResourceMonitorDiskInfo);
			m_Callbacks.fnMessageWaitingInfo = new NativeCode.Wrapper.MessageWaitingInfo(this.OnMessageWaitingInfo);
			m_Callbacks.fnInFilterFailureInfo = new NativeCode.Wrapper.InFilterFailureInfo(this.OnInFilterFailureInfo);
			m_Callbacks.fnFirewallInfo = new NativeCode.Wrapper.FirewallInfo(this.OnSystemFirewallInfo);
			m_Callbacks.fnDialStringDirectoryInfo = new NativeCode.Wrapper.DialStringDirectoryInfo(this.OnDialStringDirectoryInfo);
			m_Callbacks.fnRouteSupervisionInfo = new NativeCode.Wrapper.RouteSupervisionInfo(this.OnRouteSupervisionInfo);
			m_Callbacks.fnNetworkInterfaceInfo = new NativeCode.Wrapper.NetworkInterfaceInfo(this.OnNetworkInterfaceInfo);
			m_Callbacks.fnTagDefinitionSetInfo = new NativeCode.Wrapper.TagDefinitionSetInfo(this.OnTagDefinitionSetInfo);

			//Set window title
			m_Title = this.Text + " (" + Assembly.GetEntryAssembly().GetName().Version + ")";
			this.Text = m_Title;

			// Only args[0] is looked at and any further arguments are ignored. With no arguments
			// m_OpenFileOrUrlOnLoad stays empty and nothing is opened on load.
			if ((args != null) && (args.Length > 0))
			{
				// The prefix checks run in order and the first match wins, with case ignored. A
				// prefix that begins with an earlier prefix's text would be caught by the earlier
				// branch.
				if (args[0].StartsWith(Resources.CommandLinePrefixIpcAccess, StringComparison.OrdinalIgnoreCase) == true)
				{
					// After the IPC prefix is stripped, the remainder is either a URL
					// (HttpRequest) or, failing the URL prefix test, treated as Base64 IPC data.
					this.m_OpenFileOrUrlOnLoad = args[0].Substring(Resources.CommandLinePrefixIpcAccess.Length);
					if (this.m_OpenFileOrUrlOnLoad.StartsWith(Resources.CommandLinePrefixUrl, StringComparison.OrdinalIgnoreCase) == true)
						this.m_OpenTypeOnLoad = OpenType.HttpRequest;
					else
						this.m_OpenTypeOnLoad = OpenType.IpcBase64;
				}
				else if (args[0].StartsWith(Resources.CommandLinePrefixWebsocket, StringComparison.OrdinalIgnoreCase) == true)
				{
					this.m_OpenFileOrUrlOnLoad = args[0].Substring(Resources.CommandLinePrefixWebsocket.Length);
					this.m_OpenTypeOnLoad = OpenType.WebsocketRequest;
				}
				else if (args[0].StartsWith(Resources.CommandLinePrefixWebsocketSecure, StringComparison.OrdinalIgnoreCase) == true)
				{
					this.m_OpenFileOrUrlOnLoad = args[0].Substring(Resources.CommandLinePrefixWebsocketSecure.Length);
					this.m_OpenTypeOnLoad = OpenType.WebsocketRequestSecure;
				}
				else
				{
					// Anything without a known prefix is taken as a trace file path as it stands,
					// with no check that the file exists.
					this.m_OpenFileOrUrlOnLoad = args[0];
					this.m_OpenTypeOnLoad = OpenType.File;
				}
			}
		}
	}
}
