namespace ralroRel.Properties
{
    internal partial class Resources
    {
        
        internal static string FileFilterExtensionZipFiles {
            get {
                return ResourceManager.GetString("FileFilterExtensionZipFiles", resourceCulture);
            }
        }
        
        internal static string FileOpenAcceesFileDialogTitle {
            get {
                return ResourceManager.GetString("FileOpenAcceesFileDialogTitle", resourceCulture);
            }
        }
        
        internal static string FileOpenDialogTitle {
            get {
                return ResourceManager.GetString("FileOpenDialogTitle", resourceCulture);
            }
        }
        
        internal static string FileSaveDialogTitle {
            get {
                return ResourceManager.GetString("FileSaveDialogTitle", resourceCulture);
            }
        }
        
        internal static string FileSaveRtpRawTitle {
            get {
                return ResourceManager.GetString("FileSaveRtpRawTitle", resourceCulture);
            }
        }
        
        internal static string FileSaveWaveTitle {
            get {
                return ResourceManager.GetString("FileSaveWaveTitle", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Filter {
            get {
                object obj = ResourceManager.GetObject("Filter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FilterBlack {
            get {
                object obj = ResourceManager.GetObject("FilterBlack", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FilterBlue {
            get {
                object obj = ResourceManager.GetObject("FilterBlue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FilterGreen {
            get {
                object obj = ResourceManager.GetObject("FilterGreen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FilterNotable {
            get {
                object obj = ResourceManager.GetObject("FilterNotable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FilterNotableGray {
            get {
                object obj = ResourceManager.GetObject("FilterNotableGray", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FilterOff {
            get {
                object obj = ResourceManager.GetObject("FilterOff", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FilterOrange {
            get {
                object obj = ResourceManager.GetObject("FilterOrange", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FilterPink {
            get {
                object obj = ResourceManager.GetObject("FilterPink", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FilterPurple {
            get {
                object obj = ResourceManager.GetObject("FilterPurple", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FilterRed {
            get {
                object obj = ResourceManager.GetObject("FilterRed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string FilterResultBusy {
            get {
                return ResourceManager.GetString("FilterResultBusy", resourceCulture);
            }
        }
        
        internal static string FilterResultCancelled {
            get {
                return ResourceManager.GetString("FilterResultCancelled", resourceCulture);
            }
        }
        
        internal static string FilterResultInvalidDial {
            get {
                return ResourceManager.GetString("FilterResultInvalidDial", resourceCulture);
            }
        }
        
        internal static string FilterResultMediaError {
            get {
                return ResourceManager.GetString("FilterResultMediaError", resourceCulture);
            }
        }
        
        internal static string FilterResultNoAnswer {
            get {
                return ResourceManager.GetString("FilterResultNoAnswer", resourceCulture);
            }
        }
        
        internal static string FilterResultNoDevice {
            get {
                return ResourceManager.GetString("FilterResultNoDevice", resourceCulture);
            }
        }
        
        internal static string FilterResultNoLicense {
            get {
                return ResourceManager.GetString("FilterResultNoLicense", resourceCulture);
            }
        }
        
        internal static string FilterResultNoPermission {
            get {
                return ResourceManager.GetString("FilterResultNoPermission", resourceCulture);
            }
        }
        
        internal static string FilterResultNoResource {
            get {
                return ResourceManager.GetString("FilterResultNoResource", resourceCulture);
            }
        }
        
        internal static string FilterResultNoRoute {
            get {
                return ResourceManager.GetString("FilterResultNoRoute", resourceCulture);
            }
        }
        
        internal static string FilterResultRejected {
            get {
                return ResourceManager.GetString("FilterResultRejected", resourceCulture);
            }
        }
        
        internal static string FilterResultUnspecified {
            get {
                return ResourceManager.GetString("FilterResultUnspecified", resourceCulture);
            }
        }
        
        internal static string FilterStreamNameEmpy {
            get {
                return ResourceManager.GetString("FilterStreamNameEmpy", resourceCulture);
            }
        }
        
        internal static string FilterTypeAllConfigItems {
            get {
                return ResourceManager.GetString("FilterTypeAllConfigItems", resourceCulture);
            }
        }
        
        internal static string FilterTypeAllItems {
            get {
                return ResourceManager.GetString("FilterTypeAllItems", resourceCulture);
            }
        }
        
        internal static string FilterTypeAllTransactions {
            get {
                return ResourceManager.GetString("FilterTypeAllTransactions", resourceCulture);
            }
        }
        
        internal static string FilterTypeBuffer {
            get {
                return ResourceManager.GetString("FilterTypeBuffer", resourceCulture);
            }
        }
        
        internal static string FilterTypeClientTransactions {
            get {
                return ResourceManager.GetString("FilterTypeClientTransactions", resourceCulture);
            }
        }
        
        internal static string FilterTypeDescriptionAllItems {
            get {
                return ResourceManager.GetString("FilterTypeDescriptionAllItems", resourceCulture);
            }
        }
        
        internal static string FilterTypeDescriptionBuffer {
            get {
                return ResourceManager.GetString("FilterTypeDescriptionBuffer", resourceCulture);
            }
        }
        
        internal static string FilterTypeDescriptionConfigItems {
            get {
                return ResourceManager.GetString("FilterTypeDescriptionConfigItems", resourceCulture);
            }
        }
        
        internal static string FilterTypeDescriptionMessages {
            get {
                return ResourceManager.GetString("FilterTypeDescriptionMessages", resourceCulture);
            }
        }
        
        internal static string FilterTypeDescriptionProperties {
            get {
                return ResourceManager.GetString("FilterTypeDescriptionProperties", resourceCulture);
            }
        }
        
        internal static string FilterTypeDescriptionStreams {
            get {
                return ResourceManager.GetString("FilterTypeDescriptionStreams", resourceCulture);
            }
        }
        
        internal static string FilterTypeDescriptionTransaction {
            get {
                return ResourceManager.GetString("FilterTypeDescriptionTransaction", resourceCulture);
            }
        }
        
        internal static string FilterTypeFailedTransactions {
            get {
                return ResourceManager.GetString("FilterTypeFailedTransactions", resourceCulture);
            }
        }
        
        internal static string FilterTypeMessages {
            get {
                return ResourceManager.GetString("FilterTypeMessages", resourceCulture);
            }
        }
        
        internal static string FilterTypeProperties {
            get {
                return ResourceManager.GetString("FilterTypeProperties", resourceCulture);
            }
        }
        
        internal static string FilterTypeServerTransactions {
            get {
                return ResourceManager.GetString("FilterTypeServerTransactions", resourceCulture);
            }
        }
        
        internal static string FilterTypeStreams {
            get {
                return ResourceManager.GetString("FilterTypeStreams", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap FilterYellow {
            get {
                object obj = ResourceManager.GetObject("FilterYellow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FindNext {
            get {
                object obj = ResourceManager.GetObject("FindNext", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap FindPrevious {
            get {
                object obj = ResourceManager.GetObject("FindPrevious", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon FlagBlack {
            get {
                object obj = ResourceManager.GetObject("FlagBlack", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon FlagBlue {
            get {
                object obj = ResourceManager.GetObject("FlagBlue", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon FlagGreen {
            get {
                object obj = ResourceManager.GetObject("FlagGreen", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon FlagNotable {
            get {
                object obj = ResourceManager.GetObject("FlagNotable", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon FlagNotableGrey {
            get {
                object obj = ResourceManager.GetObject("FlagNotableGrey", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon FlagOrange {
            get {
                object obj = ResourceManager.GetObject("FlagOrange", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon FlagPink {
            get {
                object obj = ResourceManager.GetObject("FlagPink", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon FlagPurple {
            get {
                object obj = ResourceManager.GetObject("FlagPurple", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon FlagRed {
            get {
                object obj = ResourceManager.GetObject("FlagRed", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon FlagYellow {
            get {
                object obj = ResourceManager.GetObject("FlagYellow", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon FolderIcon {
            get {
                object obj = ResourceManager.GetObject("FolderIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon FolderIconContainsError {
            get {
                object obj = ResourceManager.GetObject("FolderIconContainsError", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon FolderIconError {
            get {
                object obj = ResourceManager.GetObject("FolderIconError", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string GroupCommonFilter {
            get {
                return ResourceManager.GetString("GroupCommonFilter", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap GroupEndpoints {
            get {
                object obj = ResourceManager.GetObject("GroupEndpoints", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string GroupOpenFilename {
            get {
                return ResourceManager.GetString("GroupOpenFilename", resourceCulture);
            }
        }
        
        internal static string GroupPropertiesBlockedVersionWarnings {
            get {
                return ResourceManager.GetString("GroupPropertiesBlockedVersionWarnings", resourceCulture);
            }
        }
        
        internal static string GroupPropertiesDiffProgram {
            get {
                return ResourceManager.GetString("GroupPropertiesDiffProgram", resourceCulture);
            }
        }
        
        internal static string GroupPropertiesLiveTraceOptions {
            get {
                return ResourceManager.GetString("GroupPropertiesLiveTraceOptions", resourceCulture);
            }
        }
        
        internal static string GroupPropertiesRestorePreference {
            get {
                return ResourceManager.GetString("GroupPropertiesRestorePreference", resourceCulture);
            }
        }
        
        internal static string GroupPropertiesRtpDelayThreshold {
            get {
                return ResourceManager.GetString("GroupPropertiesRtpDelayThreshold", resourceCulture);
            }
        }
        
        internal static string GroupPropertiesSaveOptionsFile {
            get {
                return ResourceManager.GetString("GroupPropertiesSaveOptionsFile", resourceCulture);
            }
        }
        
        internal static string GroupPropertiesSaveOptionsLocal {
            get {
                return ResourceManager.GetString("GroupPropertiesSaveOptionsLocal", resourceCulture);
            }
        }
        
        internal static string GroupPropertiesSelectDetails {
            get {
                return ResourceManager.GetString("GroupPropertiesSelectDetails", resourceCulture);
            }
        }
        
        internal static string GroupPropertiesSelectLoading {
            get {
                return ResourceManager.GetString("GroupPropertiesSelectLoading", resourceCulture);
            }
        }
        
        internal static string GroupPropertiesSelectSession {
            get {
                return ResourceManager.GetString("GroupPropertiesSelectSession", resourceCulture);
            }
        }
        
        internal static string GroupPropertiesSipMarker {
            get {
                return ResourceManager.GetString("GroupPropertiesSipMarker", resourceCulture);
            }
        }
        
        internal static string GroupPropertiesSipStackMessages {
            get {
                return ResourceManager.GetString("GroupPropertiesSipStackMessages", resourceCulture);
            }
        }
        
        internal static string GroupPropertiesViewStreamNames {
            get {
                return ResourceManager.GetString("GroupPropertiesViewStreamNames", resourceCulture);
            }
        }
        
        internal static string GroupShowConfigurationAddress {
            get {
                return ResourceManager.GetString("GroupShowConfigurationAddress", resourceCulture);
            }
        }
        
        internal static string GroupShowConfigurationCredentials {
            get {
                return ResourceManager.GetString("GroupShowConfigurationCredentials", resourceCulture);
            }
        }
        
        internal static string GroupShowConfigurationSelectConfiguration {
            get {
                return ResourceManager.GetString("GroupShowConfigurationSelectConfiguration", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap GroupSmall {
            get {
                object obj = ResourceManager.GetObject("GroupSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string GroupSpecificFilter {
            get {
                return ResourceManager.GetString("GroupSpecificFilter", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon ImageEmpty {
            get {
                object obj = ResourceManager.GetObject("ImageEmpty", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IncomingLeft {
            get {
                object obj = ResourceManager.GetObject("IncomingLeft", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IncomingLeftSecure {
            get {
                object obj = ResourceManager.GetObject("IncomingLeftSecure", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IncomingRight {
            get {
                object obj = ResourceManager.GetObject("IncomingRight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IncomingRightSecure {
            get {
                object obj = ResourceManager.GetObject("IncomingRightSecure", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string InFilterFailureTcpChannel {
            get {
                return ResourceManager.GetString("InFilterFailureTcpChannel", resourceCulture);
            }
        }
        
        internal static string InFilterFailureUdpChannel {
            get {
                return ResourceManager.GetString("InFilterFailureUdpChannel", resourceCulture);
            }
        }
        
        internal static string InfoHttpClientInState {
            get {
                return ResourceManager.GetString("InfoHttpClientInState", resourceCulture);
            }
        }
        
        internal static string InfoHttpClientInStateConnected {
            get {
                return ResourceManager.GetString("InfoHttpClientInStateConnected", resourceCulture);
            }
        }
        
        internal static string InfoHttpClientInStateDnsFailed {
            get {
                return ResourceManager.GetString("InfoHttpClientInStateDnsFailed", resourceCulture);
            }
        }
        
        internal static string InfoHttpClientInStateFailed {
            get {
                return ResourceManager.GetString("InfoHttpClientInStateFailed", resourceCulture);
            }
        }
        
        internal static string InfoHttpClientInStateNull {
            get {
                return ResourceManager.GetString("InfoHttpClientInStateNull", resourceCulture);
            }
        }
        
        internal static string InfoHttpClientInStateTCPFailed {
            get {
                return ResourceManager.GetString("InfoHttpClientInStateTCPFailed", resourceCulture);
            }
        }
        
        internal static string InfoHttpClientInStateTLSFailed {
            get {
                return ResourceManager.GetString("InfoHttpClientInStateTLSFailed", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon InfoIcon16x16 {
            get {
                object obj = ResourceManager.GetObject("InfoIcon16x16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string InfoNetworkActiveIpAddress {
            get {
                return ResourceManager.GetString("InfoNetworkActiveIpAddress", resourceCulture);
            }
        }
        
        internal static string InfoNetworkCfgIpAddress {
            get {
                return ResourceManager.GetString("InfoNetworkCfgIpAddress", resourceCulture);
            }
        }
        
        internal static string InfoNetworkCfgIpAddressType {
            get {
                return ResourceManager.GetString("InfoNetworkCfgIpAddressType", resourceCulture);
            }
        }
        
        internal static string InfoNetworkController {
            get {
                return ResourceManager.GetString("InfoNetworkController", resourceCulture);
            }
        }
        
        internal static string InfoNetworkDescription {
            get {
                return ResourceManager.GetString("InfoNetworkDescription", resourceCulture);
            }
        }
        
        internal static string InfoNetworkErrors {
            get {
                return ResourceManager.GetString("InfoNetworkErrors", resourceCulture);
            }
        }
        
        internal static string InfoNetworkInterface {
            get {
                return ResourceManager.GetString("InfoNetworkInterface", resourceCulture);
            }
        }
        
        internal static string InfoNetworkLayer2Addresses {
            get {
                return ResourceManager.GetString("InfoNetworkLayer2Addresses", resourceCulture);
            }
        }
        
        internal static string InfoNetworkLayer3Networks {
            get {
                return ResourceManager.GetString("InfoNetworkLayer3Networks", resourceCulture);
            }
        }
        
        internal static string InfoNetworkMtu {
            get {
                return ResourceManager.GetString("InfoNetworkMtu", resourceCulture);
            }
        }
        
        internal static string InfoNetworkNoMatch {
            get {
                return ResourceManager.GetString("InfoNetworkNoMatch", resourceCulture);
            }
        }
        
        internal static string InfoNetworkRxSpeed {
            get {
                return ResourceManager.GetString("InfoNetworkRxSpeed", resourceCulture);
            }
        }
        
        internal static string InfoNetworkStatus {
            get {
                return ResourceManager.GetString("InfoNetworkStatus", resourceCulture);
            }
        }
        
        internal static string InfoNetworkTxSpeed {
            get {
                return ResourceManager.GetString("InfoNetworkTxSpeed", resourceCulture);
            }
        }
        
        internal static string InfoNetworkUnicastAddresses {
            get {
                return ResourceManager.GetString("InfoNetworkUnicastAddresses", resourceCulture);
            }
        }
        
        internal static string InfoNo {
            get {
                return ResourceManager.GetString("InfoNo", resourceCulture);
            }
        }
        
        internal static string InfoNotAvailable {
            get {
                return ResourceManager.GetString("InfoNotAvailable", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon InfoSecureIcon16x16 {
            get {
                object obj = ResourceManager.GetObject("InfoSecureIcon16x16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string InfoYes {
            get {
                return ResourceManager.GetString("InfoYes", resourceCulture);
            }
        }
        
        internal static string LdapBaseEntryName {
            get {
                return ResourceManager.GetString("LdapBaseEntryName", resourceCulture);
            }
        }
        
        internal static string LdapConnectionName {
            get {
                return ResourceManager.GetString("LdapConnectionName", resourceCulture);
            }
        }
        
        internal static string LdapConnectionUp {
            get {
                return ResourceManager.GetString("LdapConnectionUp", resourceCulture);
            }
        }
        
        internal static string LdapDialStringAttrName {
            get {
                return ResourceManager.GetString("LdapDialStringAttrName", resourceCulture);
            }
        }
        
        internal static string LdapDialStringFilter {
            get {
                return ResourceManager.GetString("LdapDialStringFilter", resourceCulture);
            }
        }
        
        internal static string LdapDialStringPlaceholder {
            get {
                return ResourceManager.GetString("LdapDialStringPlaceholder", resourceCulture);
            }
        }
        
        internal static string LdapDisplayNameAttrName {
            get {
                return ResourceManager.GetString("LdapDisplayNameAttrName", resourceCulture);
            }
        }
        
        internal static string LdapExtensionFormatNameValue {
            get {
                return ResourceManager.GetString("LdapExtensionFormatNameValue", resourceCulture);
            }
        }
        
        internal static string LdapExtensionFormatNone {
            get {
                return ResourceManager.GetString("LdapExtensionFormatNone", resourceCulture);
            }
        }
        
        internal static string LdapExtensionFormatNoneJson {
            get {
                return ResourceManager.GetString("LdapExtensionFormatNoneJson", resourceCulture);
            }
        }
        
        internal static string LdapInfoCachedItems {
            get {
                return ResourceManager.GetString("LdapInfoCachedItems", resourceCulture);
            }
        }
        
        internal static string LdapInfoEncryption {
            get {
                return ResourceManager.GetString("LdapInfoEncryption", resourceCulture);
            }
        }
        
        internal static string LdapInfoEncryptionNone {
            get {
                return ResourceManager.GetString("LdapInfoEncryptionNone", resourceCulture);
            }
        }
        
        internal static string LdapInfoEncryptionSSL {
            get {
                return ResourceManager.GetString("LdapInfoEncryptionSSL", resourceCulture);
            }
        }
        
        internal static string LdapInfoEncryptionStartTLS {
            get {
                return ResourceManager.GetString("LdapInfoEncryptionStartTLS", resourceCulture);
            }
        }
        
        internal static string LdapInfoErrorConditions {
            get {
                return ResourceManager.GetString("LdapInfoErrorConditions", resourceCulture);
            }
        }
        
        internal static string LdapInfoEstablishTime {
            get {
                return ResourceManager.GetString("LdapInfoEstablishTime", resourceCulture);
            }
        }
        
        internal static string LdapInfoExecutionDelayCriticalOccurences {
            get {
                return ResourceManager.GetString("LdapInfoExecutionDelayCriticalOccurences", resourceCulture);
            }
        }
        
        internal static string LdapInfoExecutionDelayPeak {
            get {
                return ResourceManager.GetString("LdapInfoExecutionDelayPeak", resourceCulture);
            }
        }
        
        internal static string LdapInfoExecutionDelayWarningOccurences {
            get {
                return ResourceManager.GetString("LdapInfoExecutionDelayWarningOccurences", resourceCulture);
            }
        }
        
        internal static string LdapInfoExecutionTimeCriticalOccurences {
            get {
                return ResourceManager.GetString("LdapInfoExecutionTimeCriticalOccurences", resourceCulture);
            }
        }
        
        internal static string LdapInfoExecutionTimePeak {
            get {
                return ResourceManager.GetString("LdapInfoExecutionTimePeak", resourceCulture);
            }
        }
        
        internal static string LdapInfoExecutionTimeWarningOccurences {
            get {
                return ResourceManager.GetString("LdapInfoExecutionTimeWarningOccurences", resourceCulture);
            }
        }
        
        internal static string LdapInfoHostName {
            get {
                return ResourceManager.GetString("LdapInfoHostName", resourceCulture);
            }
        }
        
        internal static string LdapInfoHostPort {
            get {
                return ResourceManager.GetString("LdapInfoHostPort", resourceCulture);
            }
        }
        
        internal static string LdapInfoLastSearchTime {
            get {
                return ResourceManager.GetString("LdapInfoLastSearchTime", resourceCulture);
            }
        }
        
        internal static string LdapInfoMaxCacheDuration {
            get {
                return ResourceManager.GetString("LdapInfoMaxCacheDuration", resourceCulture);
            }
        }
        
        internal static string LdapInfoMaxReconnectInterval {
            get {
                return ResourceManager.GetString("LdapInfoMaxReconnectInterval", resourceCulture);
            }
        }
        
        internal static string LdapInfoName {
            get {
                return ResourceManager.GetString("LdapInfoName", resourceCulture);
            }
        }
        
        internal static string LdapInfoOccurrencesFormat {
            get {
                return ResourceManager.GetString("LdapInfoOccurrencesFormat", resourceCulture);
            }
        }
        
        internal static string LdapInfoPageSize {
            get {
                return ResourceManager.GetString("LdapInfoPageSize", resourceCulture);
            }
        }
        
        internal static string LdapInfoResult {
            get {
                return ResourceManager.GetString("LdapInfoResult", resourceCulture);
            }
        }
        
        internal static string LdapInfoSearchCount {
            get {
                return ResourceManager.GetString("LdapInfoSearchCount", resourceCulture);
            }
        }
        
        internal static string LdapInfoState {
            get {
                return ResourceManager.GetString("LdapInfoState", resourceCulture);
            }
        }
        
        internal static string LdapInfoStateAuthenticationError {
            get {
                return ResourceManager.GetString("LdapInfoStateAuthenticationError", resourceCulture);
            }
        }
        
        internal static string LdapInfoStateConfigurationError {
            get {
                return ResourceManager.GetString("LdapInfoStateConfigurationError", resourceCulture);
            }
        }
        
        internal static string LdapInfoStateConnected {
            get {
                return ResourceManager.GetString("LdapInfoStateConnected", resourceCulture);
            }
        }
        
        internal static string LdapInfoStateConnecting {
            get {
                return ResourceManager.GetString("LdapInfoStateConnecting", resourceCulture);
            }
        }
        
        internal static string LdapInfoStateError {
            get {
                return ResourceManager.GetString("LdapInfoStateError", resourceCulture);
            }
        }
        
        internal static string LdapInfoStateIdle {
            get {
                return ResourceManager.GetString("LdapInfoStateIdle", resourceCulture);
            }
        }
        
        internal static string LdapInfoStateServerError {
            get {
                return ResourceManager.GetString("LdapInfoStateServerError", resourceCulture);
            }
        }
        
        internal static string LdapInfoUserAddress {
            get {
                return ResourceManager.GetString("LdapInfoUserAddress", resourceCulture);
            }
        }
        
        internal static string LdapLastSearchFailed {
            get {
                return ResourceManager.GetString("LdapLastSearchFailed", resourceCulture);
            }
        }
        
        internal static string LdapPasswordAttrName {
            get {
                return ResourceManager.GetString("LdapPasswordAttrName", resourceCulture);
            }
        }
        
        internal static string LdapProvisioningAttrName {
            get {
                return ResourceManager.GetString("LdapProvisioningAttrName", resourceCulture);
            }
        }
        
        internal static string LdapProvisioningFilter {
            get {
                return ResourceManager.GetString("LdapProvisioningFilter", resourceCulture);
            }
        }
        
        internal static string LdapProvisioningInfoFormat {
            get {
                return ResourceManager.GetString("LdapProvisioningInfoFormat", resourceCulture);
            }
        }
        
        internal static string LdapProvisioningPlaceholder {
            get {
                return ResourceManager.GetString("LdapProvisioningPlaceholder", resourceCulture);
            }
        }
        
        internal static string LdapRewriteQueryAddress {
            get {
                return ResourceManager.GetString("LdapRewriteQueryAddress", resourceCulture);
            }
        }
        
        internal static string LdapRewriteResultAddress {
            get {
                return ResourceManager.GetString("LdapRewriteResultAddress", resourceCulture);
            }
        }
        
        internal static string LdapSearchFailedCount {
            get {
                return ResourceManager.GetString("LdapSearchFailedCount", resourceCulture);
            }
        }
        
        internal static string LdapSearchScope {
            get {
                return ResourceManager.GetString("LdapSearchScope", resourceCulture);
            }
        }
        
        internal static string LdapSearchScopeBase {
            get {
                return ResourceManager.GetString("LdapSearchScopeBase", resourceCulture);
            }
        }
        
        internal static string LdapSearchScopeOneLevel {
            get {
                return ResourceManager.GetString("LdapSearchScopeOneLevel", resourceCulture);
            }
        }
        
        internal static string LdapSearchScopeSubTree {
            get {
                return ResourceManager.GetString("LdapSearchScopeSubTree", resourceCulture);
            }
        }
        
        internal static string LdapSearchSuccessCount {
            get {
                return ResourceManager.GetString("LdapSearchSuccessCount", resourceCulture);
            }
        }
        
        internal static string LdapSipAuthUserFilter {
            get {
                return ResourceManager.GetString("LdapSipAuthUserFilter", resourceCulture);
            }
        }
        
        internal static string LdapSipAuthUserPlaceholder {
            get {
                return ResourceManager.GetString("LdapSipAuthUserPlaceholder", resourceCulture);
            }
        }
        
        internal static string LdapSipRegistrationAttrName {
            get {
                return ResourceManager.GetString("LdapSipRegistrationAttrName", resourceCulture);
            }
        }
        
        internal static string LdapSipRegistrationInfoFormat {
            get {
                return ResourceManager.GetString("LdapSipRegistrationInfoFormat", resourceCulture);
            }
        }
        
        internal static string LdapUsernameAttrName {
            get {
                return ResourceManager.GetString("LdapUsernameAttrName", resourceCulture);
            }
        }
        
        internal static string LicenseInfoApplication {
            get {
                return ResourceManager.GetString("LicenseInfoApplication", resourceCulture);
            }
        }
        
        internal static string LicenseInfoAudioDeviceRxChannels {
            get {
                return ResourceManager.GetString("LicenseInfoAudioDeviceRxChannels", resourceCulture);
            }
        }
        
        internal static string LicenseInfoAudioDeviceTxChannels {
            get {
                return ResourceManager.GetString("LicenseInfoAudioDeviceTxChannels", resourceCulture);
            }
        }
        
        internal static string LicenseInfoDemoMode {
            get {
                return ResourceManager.GetString("LicenseInfoDemoMode", resourceCulture);
            }
        }
        
        internal static string LicenseInfoG722Decoder {
            get {
                return ResourceManager.GetString("LicenseInfoG722Decoder", resourceCulture);
            }
        }
        
        internal static string LicenseInfoG722Encoder {
            get {
                return ResourceManager.GetString("LicenseInfoG722Encoder", resourceCulture);
            }
        }
        
        internal static string LicenseInfoG729Decoder {
            get {
                return ResourceManager.GetString("LicenseInfoG729Decoder", resourceCulture);
            }
        }
        
        internal static string LicenseInfoG729Encoder {
            get {
                return ResourceManager.GetString("LicenseInfoG729Encoder", resourceCulture);
            }
        }
        
        internal static string LicenseInfoIdentifier {
            get {
                return ResourceManager.GetString("LicenseInfoIdentifier", resourceCulture);
            }
        }
        
        internal static string LicenseInfoLodKey {
            get {
                return ResourceManager.GetString("LicenseInfoLodKey", resourceCulture);
            }
        }
        
        internal static string LicenseInfoName {
            get {
                return ResourceManager.GetString("LicenseInfoName", resourceCulture);
            }
        }
        
        internal static string LicenseInfoOpusDecoder {
            get {
                return ResourceManager.GetString("LicenseInfoOpusDecoder", resourceCulture);
            }
        }
        
        internal static string LicenseInfoOpusEncoder {
            get {
                return ResourceManager.GetString("LicenseInfoOpusEncoder", resourceCulture);
            }
        }
        
        internal static string LicenseInfoProduct {
            get {
                return ResourceManager.GetString("LicenseInfoProduct", resourceCulture);
            }
        }
        
        internal static string LicenseInfoRecSessions {
            get {
                return ResourceManager.GetString("LicenseInfoRecSessions", resourceCulture);
            }
        }
        
        internal static string LicenseInfoSequenceIdentifier {
            get {
                return ResourceManager.GetString("LicenseInfoSequenceIdentifier", resourceCulture);
            }
        }
        
        internal static string LicenseInfoSequenceTime {
            get {
                return ResourceManager.GetString("LicenseInfoSequenceTime", resourceCulture);
            }
        }
        
        internal static string LicenseInfoSscaCalls {
            get {
                return ResourceManager.GetString("LicenseInfoSscaCalls", resourceCulture);
            }
        }
        
        internal static string LicenseInfoState {
            get {
                return ResourceManager.GetString("LicenseInfoState", resourceCulture);
            }
        }
    }
}
