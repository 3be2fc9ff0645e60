namespace ralroRel.Properties {
    
    
    internal partial class Resources {

        /// <summary>
        ///   Looks up a localized string similar to (none).
        /// </summary>
        internal static string ComboBoxItemNoResultFilter {
            get {
                return ResourceManager.GetString("ComboBoxItemNoResultFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (any).
        /// </summary>
        internal static string ComboBoxItemNumberAny {
            get {
                return ResourceManager.GetString("ComboBoxItemNumberAny", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (local).
        /// </summary>
        internal static string ComboBoxItemNumberIncomingLocal {
            get {
                return ResourceManager.GetString("ComboBoxItemNumberIncomingLocal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to failed.
        /// </summary>
        internal static string ComboBoxItemResultFailed {
            get {
                return ResourceManager.GetString("ComboBoxItemResultFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to specific error.
        /// </summary>
        internal static string ComboBoxItemResultSpecific {
            get {
                return ResourceManager.GetString("ComboBoxItemResultSpecific", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to succeeded.
        /// </summary>
        internal static string ComboBoxItemResultSuccess {
            get {
                return ResourceManager.GetString("ComboBoxItemResultSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to def://.
        /// </summary>
        internal static string CommandLinePrefixIpcAccess {
            get {
                return ResourceManager.GetString("CommandLinePrefixIpcAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to http://.
        /// </summary>
        internal static string CommandLinePrefixUrl {
            get {
                return ResourceManager.GetString("CommandLinePrefixUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ws://.
        /// </summary>
        internal static string CommandLinePrefixWebsocket {
            get {
                return ResourceManager.GetString("CommandLinePrefixWebsocket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to wss://.
        /// </summary>
        internal static string CommandLinePrefixWebsocketSecure {
            get {
                return ResourceManager.GetString("CommandLinePrefixWebsocketSecure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Store web-connect information....
        /// </summary>
        internal static string ConfigFileSaveDialogTitle {
            get {
                return ResourceManager.GetString("ConfigFileSaveDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comment.
        /// </summary>
        internal static string ConfigObjectColumnComment {
            get {
                return ResourceManager.GetString("ConfigObjectColumnComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string ConfigObjectColumnName {
            get {
                return ResourceManager.GetString("ConfigObjectColumnName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Available data recorded at the following date and time:.
        /// </summary>
        internal static string ConfigurationDateTime {
            get {
                return ResourceManager.GetString("ConfigurationDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tracing started upon.
        /// </summary>
        internal static string ConfigurationTraceStart {
            get {
                return ResourceManager.GetString("ConfigurationTraceStart", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Icon).
        /// </summary>
        internal static System.Drawing.Bitmap Connect {
            get {
                object obj = ResourceManager.GetObject("Connect", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon ConnectFile {
            get {
                object obj = ResourceManager.GetObject("ConnectFile", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ASCII/Escaped (text only).
        /// </summary>
        internal static string ContextMenuAsciiEscapedText {
            get {
                return ResourceManager.GetString("ContextMenuAsciiEscapedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _ASCII: try to store decoded content....
        /// </summary>
        internal static string ContextMenuAsciiTryStore {
            get {
                return ResourceManager.GetString("ContextMenuAsciiTryStore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &amp;Copy.
        /// </summary>
        internal static string ContextMenuCopy {
            get {
                return ResourceManager.GetString("ContextMenuCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy _all.
        /// </summary>
        internal static string ContextMenuCopyAll {
            get {
                return ResourceManager.GetString("ContextMenuCopyAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy _line.
        /// </summary>
        internal static string ContextMenuCopyLine {
            get {
                return ResourceManager.GetString("ContextMenuCopyLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy mes_sage.
        /// </summary>
        internal static string ContextMenuCopyMessage {
            get {
                return ResourceManager.GetString("ContextMenuCopyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy message _flow.
        /// </summary>
        internal static string ContextMenuCopyMessageFlow {
            get {
                return ResourceManager.GetString("ContextMenuCopyMessageFlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy _number/text.
        /// </summary>
        internal static string ContextMenuCopyNumber {
            get {
                return ResourceManager.GetString("ContextMenuCopyNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy se_lection.
        /// </summary>
        internal static string ContextMenuCopySelection {
            get {
                return ResourceManager.GetString("ContextMenuCopySelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy _word.
        /// </summary>
        internal static string ContextMenuCopyWord {
            get {
                return ResourceManager.GetString("ContextMenuCopyWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default column width.
        /// </summary>
        internal static string ContextMenuDefaultColumnWidth {
            get {
                return ResourceManager.GetString("ContextMenuDefaultColumnWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default column width (all columns).
        /// </summary>
        internal static string ContextMenuDefaultColumnWidthAll {
            get {
                return ResourceManager.GetString("ContextMenuDefaultColumnWidthAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Co_mpare.
        /// </summary>
        internal static string ContextMenuDiffViewerCompare {
            get {
                return ResourceManager.GetString("ContextMenuDiffViewerCompare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select _left.
        /// </summary>
        internal static string ContextMenuDiffViewerSelectLeft {
            get {
                return ResourceManager.GetString("ContextMenuDiffViewerSelectLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expand all categories.
        /// </summary>
        internal static string ContextMenuExpandAll {
            get {
                return ResourceManager.GetString("ContextMenuExpandAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide pr_oxy authentication required sessions.
        /// </summary>
        internal static string ContextMenuFilterHideProxyAuthenticationRequired {
            get {
                return ResourceManager.GetString("ContextMenuFilterHideProxyAuthenticationRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide _proxy transactions.
        /// </summary>
        internal static string ContextMenuFilterHideProxyTransactions {
            get {
                return ResourceManager.GetString("ContextMenuFilterHideProxyTransactions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide _sessions.
        /// </summary>
        internal static string ContextMenuFilterHideSessions {
            get {
                return ResourceManager.GetString("ContextMenuFilterHideSessions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show pro_xy authentication required sessions.
        /// </summary>
        internal static string ContextMenuFilterShowProxyAuthenticationRequired {
            get {
                return ResourceManager.GetString("ContextMenuFilterShowProxyAuthenticationRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show p_roxy transactions.
        /// </summary>
        internal static string ContextMenuFilterShowProxyTransactions {
            get {
                return ResourceManager.GetString("ContextMenuFilterShowProxyTransactions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show s_essions.
        /// </summary>
        internal static string ContextMenuFilterShowSessions {
            get {
                return ResourceManager.GetString("ContextMenuFilterShowSessions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Find....
        /// </summary>
        internal static string ContextMenuFind {
            get {
                return ResourceManager.GetString("ContextMenuFind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Find _next.
        /// </summary>
        internal static string ContextMenuFindNext {
            get {
                return ResourceManager.GetString("ContextMenuFindNext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Find _previous.
        /// </summary>
        internal static string ContextMenuFindPrevious {
            get {
                return ResourceManager.GetString("ContextMenuFindPrevious", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group by application component.
        /// </summary>
        internal static string ContextMenuGroupAnynode {
            get {
                return ResourceManager.GetString("ContextMenuGroupAnynode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group by source/destination.
        /// </summary>
        internal static string ContextMenuGroupEndpoints {
            get {
                return ResourceManager.GetString("ContextMenuGroupEndpoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hex: 16 bytes per line.
        /// </summary>
        internal static string ContextMenuHex16BytesPerLine {
            get {
                return ResourceManager.GetString("ContextMenuHex16BytesPerLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hex: 32 bytes per line.
        /// </summary>
        internal static string ContextMenuHex32BytesPerLine {
            get {
                return ResourceManager.GetString("ContextMenuHex32BytesPerLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next packet delay.
        /// </summary>
        internal static string ContextMenuNextPacketDelay {
            get {
                return ResourceManager.GetString("ContextMenuNextPacketDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next packet loss.
        /// </summary>
        internal static string ContextMenuNextPacketLoss {
            get {
                return ResourceManager.GetString("ContextMenuNextPacketLoss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Create PCAP file....
        /// </summary>
        internal static string ContextMenuPcapCreateFile {
            get {
                return ResourceManager.GetString("ContextMenuPcapCreateFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Launch PCAP viewer....
        /// </summary>
        internal static string ContextMenuPcapLaunchViewer {
            get {
                return ResourceManager.GetString("ContextMenuPcapLaunchViewer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous packet delay.
        /// </summary>
        internal static string ContextMenuPreviousPacketDelay {
            get {
                return ResourceManager.GetString("ContextMenuPreviousPacketDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous packet loss.
        /// </summary>
        internal static string ContextMenuPreviousPacketLoss {
            get {
                return ResourceManager.GetString("ContextMenuPreviousPacketLoss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Signaling is pro_cessed by.
        /// </summary>
        internal static string ContextMenuPrimaryReplaced {
            get {
                return ResourceManager.GetString("ContextMenuPrimaryReplaced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P_rint....
        /// </summary>
        internal static string ContextMenuPrint {
            get {
                return ResourceManager.GetString("ContextMenuPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Reconnect....
        /// </summary>
        internal static string ContextMenuReconnect {
            get {
                return ResourceManager.GetString("ContextMenuReconnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Result of process.
        /// </summary>
        internal static string ContextMenuReplacementResult {
            get {
                return ResourceManager.GetString("ContextMenuReplacementResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart Anynode _registration.
        /// </summary>
        internal static string ContextMenuRestartRegistration {
            get {
                return ResourceManager.GetString("ContextMenuRestartRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event pa_ckage data is processed by.
        /// </summary>
        internal static string ContextMenuSecondaryReplaced {
            get {
                return ResourceManager.GetString("ContextMenuSecondaryReplaced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show certi_ficate....
        /// </summary>
        internal static string ContextMenuShowCertificate {
            get {
                return ResourceManager.GetString("ContextMenuShowCertificate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show all rec-sp__recordings.
        /// </summary>
        internal static string ContextMenuShowRecSpRecording {
            get {
                return ResourceManager.GetString("ContextMenuShowRecSpRecording", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show _route-sv query decoder.
        /// </summary>
        internal static string ContextMenuShowRouteSvQuery {
            get {
                return ResourceManager.GetString("ContextMenuShowRouteSvQuery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show r_oute-sv hub status decoder.
        /// </summary>
        internal static string ContextMenuShowRouteSvStatus {
            get {
                return ResourceManager.GetString("ContextMenuShowRouteSvStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show _RTP/RTCP log....
        /// </summary>
        internal static string ContextMenuShowRtp {
            get {
                return ResourceManager.GetString("ContextMenuShowRtp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show RTP/RTCP log in new _tab.
        /// </summary>
        internal static string ContextMenuShowRtpNewTab {
            get {
                return ResourceManager.GetString("ContextMenuShowRtpNewTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show _signaling log....
        /// </summary>
        internal static string ContextMenuShowSignaling {
            get {
                return ResourceManager.GetString("ContextMenuShowSignaling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show signaling log in new tab.
        /// </summary>
        internal static string ContextMenuShowSignalingNewTab {
            get {
                return ResourceManager.GetString("ContextMenuShowSignalingNewTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show _packet structure....
        /// </summary>
        internal static string ContextMenuShowStream {
            get {
                return ResourceManager.GetString("ContextMenuShowStream", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show packet structure in new _tab.
        /// </summary>
        internal static string ContextMenuShowStreamNewTab {
            get {
                return ResourceManager.GetString("ContextMenuShowStreamNewTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (unknown).
        /// </summary>
        internal static string ContextMenuSipEndpointUnknown {
            get {
                return ResourceManager.GetString("ContextMenuSipEndpointUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to local address.
        /// </summary>
        internal static string ContextMenuSipLocalAddress {
            get {
                return ResourceManager.GetString("ContextMenuSipLocalAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to received from.
        /// </summary>
        internal static string ContextMenuSipReceivedFrom {
            get {
                return ResourceManager.GetString("ContextMenuSipReceivedFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to sending to.
        /// </summary>
        internal static string ContextMenuSipSendingTo {
            get {
                return ResourceManager.GetString("ContextMenuSipSendingTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to using transport.
        /// </summary>
        internal static string ContextMenuSipUsingTransport {
            get {
                return ResourceManager.GetString("ContextMenuSipUsingTransport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Terminate instance....
        /// </summary>
        internal static string ContextMenuTerminateInstance {
            get {
                return ResourceManager.GetString("ContextMenuTerminateInstance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to _Terminate session(s)....
        /// </summary>
        internal static string ContextMenuTerminateSession {
            get {
                return ResourceManager.GetString("ContextMenuTerminateSession", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ungroup by application component.
        /// </summary>
        internal static string ContextMenuUngroupAnynode {
            get {
                return ResourceManager.GetString("ContextMenuUngroupAnynode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ungroup by source/destination.
        /// </summary>
        internal static string ContextMenuUngroupEndpoints {
            get {
                return ResourceManager.GetString("ContextMenuUngroupEndpoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database name.
        /// </summary>
        internal static string DatabaseDirectoryDatabaseName {
            get {
                return ResourceManager.GetString("DatabaseDirectoryDatabaseName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database location.
        /// </summary>
        internal static string DatabaseDirectoryLocation {
            get {
                return ResourceManager.GetString("DatabaseDirectoryLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        internal static string DatabaseDirectoryPassword {
            get {
                return ResourceManager.GetString("DatabaseDirectoryPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to not set.
        /// </summary>
        internal static string DatabaseDirectoryPasswordNone {
            get {
                return ResourceManager.GetString("DatabaseDirectoryPasswordNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to set.
        /// </summary>
        internal static string DatabaseDirectoryPasswordSet {
            get {
                return ResourceManager.GetString("DatabaseDirectoryPasswordSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database server.
        /// </summary>
        internal static string DatabaseDirectoryServer {
            get {
                return ResourceManager.GetString("DatabaseDirectoryServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        internal static string DatabaseDirectoryState {
            get {
                return ResourceManager.GetString("DatabaseDirectoryState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to connected.
        /// </summary>
        internal static string DatabaseDirectoryStateConnected {
            get {
                return ResourceManager.GetString("DatabaseDirectoryStateConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to connecting.
        /// </summary>
        internal static string DatabaseDirectoryStateConnecting {
            get {
                return ResourceManager.GetString("DatabaseDirectoryStateConnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to error.
        /// </summary>
        internal static string DatabaseDirectoryStateError {
            get {
                return ResourceManager.GetString("DatabaseDirectoryStateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error message.
        /// </summary>
        internal static string DatabaseDirectoryStateErrorText {
            get {
                return ResourceManager.GetString("DatabaseDirectoryStateErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database type.
        /// </summary>
        internal static string DatabaseDirectoryType {
            get {
                return ResourceManager.GetString("DatabaseDirectoryType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MariaDB/MySQL.
        /// </summary>
        internal static string DatabaseDirectoryTypeMariasql {
            get {
                return ResourceManager.GetString("DatabaseDirectoryTypeMariasql", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microsoft SQL server.
        /// </summary>
        internal static string DatabaseDirectoryTypeMssql {
            get {
                return ResourceManager.GetString("DatabaseDirectoryTypeMssql", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PostgreSQL.
        /// </summary>
        internal static string DatabaseDirectoryTypePostgresql {
            get {
                return ResourceManager.GetString("DatabaseDirectoryTypePostgresql", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SQLite.
        /// </summary>
        internal static string DatabaseDirectoryTypeSqlite {
            get {
                return ResourceManager.GetString("DatabaseDirectoryTypeSqlite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User name.
        /// </summary>
        internal static string DatabaseDirectoryUsername {
            get {
                return ResourceManager.GetString("DatabaseDirectoryUsername", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string DialStringDirectoryInfoName {
            get {
                return ResourceManager.GetString("DialStringDirectoryInfoName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        internal static string DialStringDirectoryInfoType {
            get {
                return ResourceManager.GetString("DialStringDirectoryInfoType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Azure Actions.
        /// </summary>
        internal static string DialStringDirectoryInfoTypeAzure {
            get {
                return ResourceManager.GetString("DialStringDirectoryInfoTypeAzure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Database.
        /// </summary>
        internal static string DialStringDirectoryInfoTypeDatabase {
            get {
                return ResourceManager.GetString("DialStringDirectoryInfoTypeDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LDAP directory.
        /// </summary>
        internal static string DialStringDirectoryInfoTypeLdap {
            get {
                return ResourceManager.GetString("DialStringDirectoryInfoTypeLdap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Static.
        /// </summary>
        internal static string DialStringDirectoryInfoTypeStatic {
            get {
                return ResourceManager.GetString("DialStringDirectoryInfoTypeStatic", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Icon).
        /// </summary>
        internal static System.Drawing.Bitmap Disconnect {
            get {
                object obj = ResourceManager.GetObject("Disconnect", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  .
        /// </summary>
        internal static string Empty {
            get {
                return ResourceManager.GetString("Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to active.
        /// </summary>
        internal static string EndReasonActive {
            get {
                return ResourceManager.GetString("EndReasonActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to authentication rejected.
        /// </summary>
        internal static string EndReasonAuthRejected {
            get {
                return ResourceManager.GetString("EndReasonAuthRejected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to authentication required.
        /// </summary>
        internal static string EndReasonAuthRequired {
            get {
                return ResourceManager.GetString("EndReasonAuthRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to busy.
        /// </summary>
        internal static string EndReasonBusy {
            get {
                return ResourceManager.GetString("EndReasonBusy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to cancelled.
        /// </summary>
        internal static string EndReasonCancelled {
            get {
                return ResourceManager.GetString("EndReasonCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to congestion control error.
        /// </summary>
        internal static string EndReasonCongestion {
            get {
                return ResourceManager.GetString("EndReasonCongestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to connecting.
        /// </summary>
        internal static string EndReasonConnecting {
            get {
                return ResourceManager.GetString("EndReasonConnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dial string invalid.
        /// </summary>
        internal static string EndReasonDialString {
            get {
                return ResourceManager.GetString("EndReasonDialString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dial string termination by admin.
        /// </summary>
        internal static string EndReasonDialTermByAdmin {
            get {
                return ResourceManager.GetString("EndReasonDialTermByAdmin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DNS error.
        /// </summary>
        internal static string EndReasonDnsError {
            get {
                return ResourceManager.GetString("EndReasonDnsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to equipment exceeded (VSP).
        /// </summary>
        internal static string EndReasonEquipment {
            get {
                return ResourceManager.GetString("EndReasonEquipment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to failed.
        /// </summary>
        internal static string EndReasonError {
            get {
                return ResourceManager.GetString("EndReasonError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unwanted (filtered) transaction.
        /// </summary>
        internal static string EndReasonInFilterError {
            get {
                return ResourceManager.GetString("EndReasonInFilterError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to licence priority.
        /// </summary>
        internal static string EndReasonLicencePriority {
            get {
                return ResourceManager.GetString("EndReasonLicencePriority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to maintenance mode.
        /// </summary>
        internal static string EndReasonMaintenanceMode {
            get {
                return ResourceManager.GetString("EndReasonMaintenanceMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to media error.
        /// </summary>
        internal static string EndReasonMediaError {
            get {
                return ResourceManager.GetString("EndReasonMediaError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to network media error.
        /// </summary>
        internal static string EndReasonNetworkMediaError {
            get {
                return ResourceManager.GetString("EndReasonNetworkMediaError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to no answer.
        /// </summary>
        internal static string EndReasonNoAnswer {
            get {
                return ResourceManager.GetString("EndReasonNoAnswer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to no condition matched.
        /// </summary>
        internal static string EndReasonNoConditionMatch {
            get {
                return ResourceManager.GetString("EndReasonNoConditionMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to no licence available.
        /// </summary>
        internal static string EndReasonNoLicense {
            get {
                return ResourceManager.GetString("EndReasonNoLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to no registration.
        /// </summary>
        internal static string EndReasonNoRegistration {
            get {
                return ResourceManager.GetString("EndReasonNoRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to no route error.
        /// </summary>
        internal static string EndReasonNoRoute {
            get {
                return ResourceManager.GetString("EndReasonNoRoute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to notification expired.
        /// </summary>
        internal static string EndReasonNotificationExpired {
            get {
                return ResourceManager.GetString("EndReasonNotificationExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to notification failed.
        /// </summary>
        internal static string EndReasonNotificationFailed {
            get {
                return ResourceManager.GetString("EndReasonNotificationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to not selected transaction.
        /// </summary>
        internal static string EndReasonNotSelected {
            get {
                return ResourceManager.GetString("EndReasonNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to invalid peer certificate.
        /// </summary>
        internal static string EndReasonPeerCertInvalid {
            get {
                return ResourceManager.GetString("EndReasonPeerCertInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to missing permission.
        /// </summary>
        internal static string EndReasonPermission {
            get {
                return ResourceManager.GetString("EndReasonPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to recording error.
        /// </summary>
        internal static string EndReasonRecordingError {
            get {
                return ResourceManager.GetString("EndReasonRecordingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to redirected.
        /// </summary>
        internal static string EndReasonRedirect {
            get {
                return ResourceManager.GetString("EndReasonRedirect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to registrar failed.
        /// </summary>
        internal static string EndReasonRegistrarFailed {
            get {
                return ResourceManager.GetString("EndReasonRegistrarFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to registration aborted.
        /// </summary>
        internal static string EndReasonRegistrationAbort {
            get {
                return ResourceManager.GetString("EndReasonRegistrationAbort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to rejected.
        /// </summary>
        internal static string EndReasonRejected {
            get {
                return ResourceManager.GetString("EndReasonRejected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to replaced.
        /// </summary>
        internal static string EndReasonReplaced {
            get {
                return ResourceManager.GetString("EndReasonReplaced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ringing.
        /// </summary>
        internal static string EndReasonRinging {
            get {
                return ResourceManager.GetString("EndReasonRinging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to route-sv hub processing stopped.
        /// </summary>
        internal static string EndReasonRouteIgnore {
            get {
                return ResourceManager.GetString("EndReasonRouteIgnore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to route-sv hub aborted.
        /// </summary>
        internal static string EndReasonRouteSvAbort {
            get {
                return ResourceManager.GetString("EndReasonRouteSvAbort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to route-sv hub ignored incoming message.
        /// </summary>
        internal static string EndReasonRouteSvIgnore {
            get {
                return ResourceManager.GetString("EndReasonRouteSvIgnore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to route-sv hub no other available server(s).
        /// </summary>
        internal static string EndReasonRouteSvNoServer {
            get {
                return ResourceManager.GetString("EndReasonRouteSvNoServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to session interval.
        /// </summary>
        internal static string EndReasonSessionInterval {
            get {
                return ResourceManager.GetString("EndReasonSessionInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to sessions exceeded.
        /// </summary>
        internal static string EndReasonSessionsExceeded {
            get {
                return ResourceManager.GetString("EndReasonSessionsExceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to successful.
        /// </summary>
        internal static string EndReasonSuccess {
            get {
                return ResourceManager.GetString("EndReasonSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to successful termination by admin.
        /// </summary>
        internal static string EndReasonSuccessTermByAdmin {
            get {
                return ResourceManager.GetString("EndReasonSuccessTermByAdmin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TLS version incompatible.
        /// </summary>
        internal static string EndReasonTlsIncompatible {
            get {
                return ResourceManager.GetString("EndReasonTlsIncompatible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to transferred upon selection.
        /// </summary>
        internal static string EndReasonTransferred {
            get {
                return ResourceManager.GetString("EndReasonTransferred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unknown.
        /// </summary>
        internal static string EndReasonUnknown {
            get {
                return ResourceManager.GetString("EndReasonUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exception code.
        /// </summary>
        internal static string ErrorAccessFrontendExceptionCode {
            get {
                return ResourceManager.GetString("ErrorAccessFrontendExceptionCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server returned status code ({0}) instead of {1}..
        /// </summary>
        internal static string ErrorAccessFrontendStatusCode {
            get {
                return ResourceManager.GetString("ErrorAccessFrontendStatusCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to copy local file to transfer location:.
        /// </summary>
        internal static string ErrorCopyFile {
            get {
                return ResourceManager.GetString("ErrorCopyFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to decode certificate..
        /// </summary>
        internal static string ErrorDecodeCertificateFailed {
            get {
                return ResourceManager.GetString("ErrorDecodeCertificateFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to convert access file..
        /// </summary>
        internal static string ErrorFailedToConvertAccesFile {
            get {
                return ResourceManager.GetString("ErrorFailedToConvertAccesFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to download access file..
        /// </summary>
        internal static string ErrorFailedToDownloadAccessFile {
            get {
                return ResourceManager.GetString("ErrorFailedToDownloadAccessFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to re-connect..
        /// </summary>
        internal static string ErrorFailedToReconnect {
            get {
                return ResourceManager.GetString("ErrorFailedToReconnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to save access file..
        /// </summary>
        internal static string ErrorFailedToSaveAccesFile {
            get {
                return ResourceManager.GetString("ErrorFailedToSaveAccesFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed.
        /// </summary>
        internal static string ErrorFailedUnspecified {
            get {
                return ResourceManager.GetString("ErrorFailedUnspecified", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon ErrorIcon16x16 {
            get {
                object obj = ResourceManager.GetObject("ErrorIcon16x16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to terminate instance..
        /// </summary>
        internal static string ErrorInstanceTerminateFailed {
            get {
                return ResourceManager.GetString("ErrorInstanceTerminateFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid data..
        /// </summary>
        internal static string ErrorInvalidData {
            get {
                return ResourceManager.GetString("ErrorInvalidData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data format not recognized..
        /// </summary>
        internal static string ErrorInvalidFileFormat {
            get {
                return ResourceManager.GetString("ErrorInvalidFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to load the following DLL:.
        /// </summary>
        internal static string ErrorMessageFailedToLoadDll {
            get {
                return ResourceManager.GetString("ErrorMessageFailedToLoadDll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Missing or illegal DLL format in:.
        /// </summary>
        internal static string ErrorMessageIllegalDllFormat {
            get {
                return ResourceManager.GetString("ErrorMessageIllegalDllFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to initialize DLL:.
        /// </summary>
        internal static string ErrorMessageInitDll {
            get {
                return ResourceManager.GetString("ErrorMessageInitDll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The files don't belong to one trace (different product or version)..
        /// </summary>
        internal static string ErrorMultiSourceMatch {
            get {
                return ResourceManager.GetString("ErrorMultiSourceMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to open file:.
        /// </summary>
        internal static string ErrorOpenFile {
            get {
                return ResourceManager.GetString("ErrorOpenFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon ErrorProxyIcon16x16 {
            get {
                object obj = ResourceManager.GetObject("ErrorProxyIcon16x16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon ErrorProxySecureIcon16x16 {
            get {
                object obj = ResourceManager.GetObject("ErrorProxySecureIcon16x16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to read file:.
        /// </summary>
        internal static string ErrorReadFile {
            get {
                return ResourceManager.GetString("ErrorReadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to read zip directory..
        /// </summary>
        internal static string ErrorReadZipDirectory {
            get {
                return ResourceManager.GetString("ErrorReadZipDirectory", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to save web-connect configuration..
        /// </summary>
        internal static string ErrorSaveConfigFile {
            get {
                return ResourceManager.GetString("ErrorSaveConfigFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to store configuration. No instance selected..
        /// </summary>
        internal static string ErrorSaveNoInstance {
            get {
                return ResourceManager.GetString("ErrorSaveNoInstance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon ErrorSecureIcon16x16 {
            get {
                object obj = ResourceManager.GetObject("ErrorSecureIcon16x16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to terminate session..
        /// </summary>
        internal static string ErrorSessionTerminateFailed {
            get {
                return ResourceManager.GetString("ErrorSessionTerminateFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file format is not recognized..
        /// </summary>
        internal static string ErrorUnsupportedFileFormat {
            get {
                return ResourceManager.GetString("ErrorUnsupportedFileFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized System.Drawing.Bitmap similar to (Icon).
        /// </summary>
        internal static System.Drawing.Bitmap Exit {
            get {
                object obj = ResourceManager.GetObject("Exit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All files.
        /// </summary>
        internal static string FileDescriptionAllFiles {
            get {
                return ResourceManager.GetString("FileDescriptionAllFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Binary files.
        /// </summary>
        internal static string FileDescriptionBinary {
            get {
                return ResourceManager.GetString("FileDescriptionBinary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Executable files.
        /// </summary>
        internal static string FileDescriptionExecutableFiles {
            get {
                return ResourceManager.GetString("FileDescriptionExecutableFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PCAP network capture.
        /// </summary>
        internal static string FileDescriptionPcap {
            get {
                return ResourceManager.GetString("FileDescriptionPcap", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the localized description of PEM files.
        /// </summary>
        internal static string FileDescriptionPem {
            get {
                return ResourceManager.GetString("FileDescriptionPem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Raw RTP data.
        /// </summary>
        internal static string FileDescriptionRtpRaw {
            get {
                return ResourceManager.GetString("FileDescriptionRtpRaw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wave audio.
        /// </summary>
        internal static string FileDescriptionWave {
            get {
                return ResourceManager.GetString("FileDescriptionWave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wave audio (with left channel begin).
        /// </summary>
        internal static string FileDescriptionWaveOffset {
            get {
                return ResourceManager.GetString("FileDescriptionWaveOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wave audio (selection only).
        /// </summary>
        internal static string FileDescriptionWaveSelected {
            get {
                return ResourceManager.GetString("FileDescriptionWaveSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route-Sv Hub access file.
        /// </summary>
        internal static string FileDescriptionXzaccess {
            get {
                return ResourceManager.GetString("FileDescriptionXzaccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web-connect setup data.
        /// </summary>
        internal static string FileDescriptionXZConfig {
            get {
                return ResourceManager.GetString("FileDescriptionXZConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Anynode trace file.
        /// </summary>
        internal static string FileDescriptionXZTrace {
            get {
                return ResourceManager.GetString("FileDescriptionXZTrace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Anynode trace file (with content flags).
        /// </summary>
        internal static string FileDescriptionXZTraceWithFlags {
            get {
                return ResourceManager.GetString("FileDescriptionXZTraceWithFlags", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compressed files.
        /// </summary>
        internal static string FileDescriptionZipFiles {
            get {
                return ResourceManager.GetString("FileDescriptionZipFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .xzconf.
        /// </summary>
        internal static string FileExtensionXZConfig {
            get {
                return ResourceManager.GetString("FileExtensionXZConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *.*.
        /// </summary>
        internal static string FileFilterExtensionAllFiles {
            get {
                return ResourceManager.GetString("FileFilterExtensionAllFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *.bin.
        /// </summary>
        internal static string FileFilterExtensionBinary {
            get {
                return ResourceManager.GetString("FileFilterExtensionBinary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *.exe;*.com.
        /// </summary>
        internal static string FileFilterExtensionExecutableFiles {
            get {
                return ResourceManager.GetString("FileFilterExtensionExecutableFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *.pcap.
        /// </summary>
        internal static string FileFilterExtensionPcap {
            get {
                return ResourceManager.GetString("FileFilterExtensionPcap", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the localized file filter extension of PEM files.
        /// </summary>
        internal static string FileFilterExtensionPem {
            get {
                return ResourceManager.GetString("FileFilterExtensionPem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to *.rawrtp.
        /// </summary>
        internal static string FileFilterExtensionRtpRaw {
            get {
                return ResourceManager.GetString("FileFilterExtensionRtpRaw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *.wav.
        /// </summary>
        internal static string FileFilterExtensionWave {
            get {
                return ResourceManager.GetString("FileFilterExtensionWave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *.xzaccess.
        /// </summary>
        internal static string FileFilterExtensionXzaccess {
            get {
                return ResourceManager.GetString("FileFilterExtensionXzaccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *.xzconf.
        /// </summary>
        internal static string FileFilterExtensionXZConfig {
            get {
                return ResourceManager.GetString("FileFilterExtensionXZConfig", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *.xzt.
        /// </summary>
        internal static string FileFilterExtensionXZT {
            get {
                return ResourceManager.GetString("FileFilterExtensionXZT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *.xz.
        /// </summary>
        internal static string FileFilterExtensionXZTrace {
            get {
                return ResourceManager.GetString("FileFilterExtensionXZTrace", resourceCulture);
            }
        }
    }
}
