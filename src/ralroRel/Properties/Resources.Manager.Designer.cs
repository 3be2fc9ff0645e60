namespace ralroRel.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // This piece holds the resource manager and culture that every piece of the class reads,
    // and the resources that code uses and no other piece declares.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ralroRel.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All categories.
        /// </summary>
        internal static string AnalyzeCategoryAll {
            get {
                return ResourceManager.GetString("AnalyzeCategoryAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License.
        /// </summary>
        internal static string AnalyzeCategoryLicense {
            get {
                return ResourceManager.GetString("AnalyzeCategoryLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SIP transport.
        /// </summary>
        internal static string AnalyzeCategorySipTransport {
            get {
                return ResourceManager.GetString("AnalyzeCategorySipTransport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SIP user agent.
        /// </summary>
        internal static string AnalyzeCategorySipUserAgent {
            get {
                return ResourceManager.GetString("AnalyzeCategorySipUserAgent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TCP.
        /// </summary>
        internal static string AnalyzeCategoryTcp {
            get {
                return ResourceManager.GetString("AnalyzeCategoryTcp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TLS.
        /// </summary>
        internal static string AnalyzeCategoryTls {
            get {
                return ResourceManager.GetString("AnalyzeCategoryTls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Live trace access file.
        /// </summary>
        internal static string ApplicationRegisterIpcConnectDescription {
            get {
                return ResourceManager.GetString("ApplicationRegisterIpcConnectDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .xzaccess.
        /// </summary>
        internal static string ApplicationRegisterIpcConnectExtension {
            get {
                return ResourceManager.GetString("ApplicationRegisterIpcConnectExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .xzt.
        /// </summary>
        internal static string ApplicationRegisterOldTraceFileExtension {
            get {
                return ResourceManager.GetString("ApplicationRegisterOldTraceFileExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trace file.
        /// </summary>
        internal static string ApplicationRegisterTraceFileDescription {
            get {
                return ResourceManager.GetString("ApplicationRegisterTraceFileDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .xz.
        /// </summary>
        internal static string ApplicationRegisterTraceFileExtension {
            get {
                return ResourceManager.GetString("ApplicationRegisterTraceFileExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incoming call, received audio.
        /// </summary>
        internal static string AudioControlIncomingReceive {
            get {
                return ResourceManager.GetString("AudioControlIncomingReceive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incoming call, sent audio.
        /// </summary>
        internal static string AudioControlIncomingSend {
            get {
                return ResourceManager.GetString("AudioControlIncomingSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outgoing call, received audio.
        /// </summary>
        internal static string AudioControlOutgoingReceive {
            get {
                return ResourceManager.GetString("AudioControlOutgoingReceive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outgoing call, sent audio.
        /// </summary>
        internal static string AudioControlOutgoingSend {
            get {
                return ResourceManager.GetString("AudioControlOutgoingSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AudioPlay {
            get {
                object obj = ResourceManager.GetObject("AudioPlay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AudioPositionLeft {
            get {
                object obj = ResourceManager.GetObject("AudioPositionLeft", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AudioPositionRight {
            get {
                object obj = ResourceManager.GetObject("AudioPositionRight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AudioStop {
            get {
                object obj = ResourceManager.GetObject("AudioStop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New media stream.
        /// </summary>
        internal static string AudioToolNewMediaStream {
            get {
                return ResourceManager.GetString("AudioToolNewMediaStream", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Answer tone ({0} ms).
        /// </summary>
        internal static string AudioToolTipAnswerTone {
            get {
                return ResourceManager.GetString("AudioToolTipAnswerTone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Call connected.
        /// </summary>
        internal static string AudioToolTipCallConnected {
            get {
                return ResourceManager.GetString("AudioToolTipCallConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calling tone ({0} ms).
        /// </summary>
        internal static string AudioToolTipCallingTone {
            get {
                return ResourceManager.GetString("AudioToolTipCallingTone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comfort noise end ({0} ms).
        /// </summary>
        internal static string AudioToolTipComfortNoiseEnd {
            get {
                return ResourceManager.GetString("AudioToolTipComfortNoiseEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comfort noise start.
        /// </summary>
        internal static string AudioToolTipComfortNoiseStart {
            get {
                return ResourceManager.GetString("AudioToolTipComfortNoiseStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DTMF digit '{0}' ({1} ms).
        /// </summary>
        internal static string AudioToolTipDtmfEvent {
            get {
                return ResourceManager.GetString("AudioToolTipDtmfEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lost packets: {0}.
        /// </summary>
        internal static string AudioToolTipLostPackets {
            get {
                return ResourceManager.GetString("AudioToolTipLostPackets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RTP delay: {0} ms.
        /// </summary>
        internal static string AudioToolTipRtpDelay {
            get {
                return ResourceManager.GetString("AudioToolTipRtpDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stream end.
        /// </summary>
        internal static string AudioToolTipStreamEnd {
            get {
                return ResourceManager.GetString("AudioToolTipStreamEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tone event {0} ({1} ms).
        /// </summary>
        internal static string AudioToolTipToneEvent {
            get {
                return ResourceManager.GetString("AudioToolTipToneEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to field.
        /// </summary>
        internal static string AzureAdInfoAccessModeField {
            get {
                return ResourceManager.GetString("AzureAdInfoAccessModeField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to none.
        /// </summary>
        internal static string AzureAdInfoAccessModeNone {
            get {
                return ResourceManager.GetString("AzureAdInfoAccessModeNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application ID.
        /// </summary>
        internal static string AzureAdInfoApplicationId {
            get {
                return ResourceManager.GetString("AzureAdInfoApplicationId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application name.
        /// </summary>
        internal static string AzureAdInfoApplicationName {
            get {
                return ResourceManager.GetString("AzureAdInfoApplicationName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User cache duration.
        /// </summary>
        internal static string AzureAdInfoCacheDurationUsers {
            get {
                return ResourceManager.GetString("AzureAdInfoCacheDurationUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cache groups.
        /// </summary>
        internal static string AzureAdInfoCacheGroups {
            get {
                return ResourceManager.GetString("AzureAdInfoCacheGroups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cache licenses.
        /// </summary>
        internal static string AzureAdInfoCacheLicenses {
            get {
                return ResourceManager.GetString("AzureAdInfoCacheLicenses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Client ID.
        /// </summary>
        internal static string AzureAdInfoClientId {
            get {
                return ResourceManager.GetString("AzureAdInfoClientId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Client secret.
        /// </summary>
        internal static string AzureAdInfoClientSecret {
            get {
                return ResourceManager.GetString("AzureAdInfoClientSecret", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to not set.
        /// </summary>
        internal static string AzureAdInfoClientSecretNotSet {
            get {
                return ResourceManager.GetString("AzureAdInfoClientSecretNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to set.
        /// </summary>
        internal static string AzureAdInfoClientSecretSet {
            get {
                return ResourceManager.GetString("AzureAdInfoClientSecretSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagnostics.
        /// </summary>
        internal static string AzureAdInfoDiagnosticType {
            get {
                return ResourceManager.GetString("AzureAdInfoDiagnosticType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to active.
        /// </summary>
        internal static string AzureAdInfoDiagnosticTypeActive {
            get {
                return ResourceManager.GetString("AzureAdInfoDiagnosticTypeActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to all.
        /// </summary>
        internal static string AzureAdInfoDiagnosticTypeAll {
            get {
                return ResourceManager.GetString("AzureAdInfoDiagnosticTypeAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to none.
        /// </summary>
        internal static string AzureAdInfoDiagnosticTypeNone {
            get {
                return ResourceManager.GetString("AzureAdInfoDiagnosticTypeNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Directory users.
        /// </summary>
        internal static string AzureAdInfoDirectoryUsers {
            get {
                return ResourceManager.GetString("AzureAdInfoDirectoryUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Directory users with phone number.
        /// </summary>
        internal static string AzureAdInfoDirectoryUsersWithNumber {
            get {
                return ResourceManager.GetString("AzureAdInfoDirectoryUsersWithNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter.
        /// </summary>
        internal static string AzureAdInfoFilter {
            get {
                return ResourceManager.GetString("AzureAdInfoFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter error.
        /// </summary>
        internal static string AzureAdInfoFilterErrorDescription {
            get {
                return ResourceManager.GetString("AzureAdInfoFilterErrorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} (at position {1}).
        /// </summary>
        internal static string AzureAdInfoFilterErrorFormatText {
            get {
                return ResourceManager.GetString("AzureAdInfoFilterErrorFormatText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to none.
        /// </summary>
        internal static string AzureAdInfoFilterNone {
            get {
                return ResourceManager.GetString("AzureAdInfoFilterNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter state.
        /// </summary>
        internal static string AzureAdInfoFilterState {
            get {
                return ResourceManager.GetString("AzureAdInfoFilterState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to active.
        /// </summary>
        internal static string AzureAdInfoFilterStateActive {
            get {
                return ResourceManager.GetString("AzureAdInfoFilterStateActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to error.
        /// </summary>
        internal static string AzureAdInfoFilterStateError {
            get {
                return ResourceManager.GetString("AzureAdInfoFilterStateError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to none.
        /// </summary>
        internal static string AzureAdInfoFilterStateNone {
            get {
                return ResourceManager.GetString("AzureAdInfoFilterStateNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grant type.
        /// </summary>
        internal static string AzureAdInfoGrantType {
            get {
                return ResourceManager.GetString("AzureAdInfoGrantType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to client credentials.
        /// </summary>
        internal static string AzureAdInfoGrantTypeClientCredentials {
            get {
                return ResourceManager.GetString("AzureAdInfoGrantTypeClientCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microsoft Graph client credentials.
        /// </summary>
        internal static string AzureAdInfoGrantTypeMsgraphClientCredentials {
            get {
                return ResourceManager.GetString("AzureAdInfoGrantTypeMsgraphClientCredentials", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unknown.
        /// </summary>
        internal static string AzureAdInfoGrantTypeUnknown {
            get {
                return ResourceManager.GetString("AzureAdInfoGrantTypeUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Host name.
        /// </summary>
        internal static string AzureAdInfoHostName {
            get {
                return ResourceManager.GetString("AzureAdInfoHostName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to any.
        /// </summary>
        internal static string AzureAdInfoIpAddressTypeAny {
            get {
                return ResourceManager.GetString("AzureAdInfoIpAddressTypeAny", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IPv4.
        /// </summary>
        internal static string AzureAdInfoIpAddressTypeV4 {
            get {
                return ResourceManager.GetString("AzureAdInfoIpAddressTypeV4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IPv6.
        /// </summary>
        internal static string AzureAdInfoIpAddressTypeV6 {
            get {
                return ResourceManager.GetString("AzureAdInfoIpAddressTypeV6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last search.
        /// </summary>
        internal static string AzureAdInfoLastSearch {
            get {
                return ResourceManager.GetString("AzureAdInfoLastSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum enumeration entries.
        /// </summary>
        internal static string AzureAdInfoMaxEnumEntries {
            get {
                return ResourceManager.GetString("AzureAdInfoMaxEnumEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microsoft Graph version.
        /// </summary>
        internal static string AzureAdInfoMsgraphVersion {
            get {
                return ResourceManager.GetString("AzureAdInfoMsgraphVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to beta.
        /// </summary>
        internal static string AzureAdInfoMsgraphVersionBeta {
            get {
                return ResourceManager.GetString("AzureAdInfoMsgraphVersionBeta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unknown.
        /// </summary>
        internal static string AzureAdInfoMsgraphVersionUnknown {
            get {
                return ResourceManager.GetString("AzureAdInfoMsgraphVersionUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to v1.0.
        /// </summary>
        internal static string AzureAdInfoMsgraphVersionV_1_0 {
            get {
                return ResourceManager.GetString("AzureAdInfoMsgraphVersionV_1_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OAuth auto refresh.
        /// </summary>
        internal static string AzureAdInfoOauthAutoRefresh {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthAutoRefresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OAuth error.
        /// </summary>
        internal static string AzureAdInfoOauthErrorDescription {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthErrorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OAuth state.
        /// </summary>
        internal static string AzureAdInfoOauthState {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to application disabled.
        /// </summary>
        internal static string AzureAdInfoOauthStateApplicationDisabled {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthStateApplicationDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to authorized.
        /// </summary>
        internal static string AzureAdInfoOauthStateAuthorized {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthStateAuthorized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to client secret expired.
        /// </summary>
        internal static string AzureAdInfoOauthStateClientSecretExpired {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthStateClientSecretExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DNS failed.
        /// </summary>
        internal static string AzureAdInfoOauthStateDnsFailed {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthStateDnsFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HTTP failed.
        /// </summary>
        internal static string AzureAdInfoOauthStateHttpFailed {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthStateHttpFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to invalid application name.
        /// </summary>
        internal static string AzureAdInfoOauthStateInvalidAppName {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthStateInvalidAppName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to invalid client ID.
        /// </summary>
        internal static string AzureAdInfoOauthStateInvalidClientId {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthStateInvalidClientId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to invalid client secret.
        /// </summary>
        internal static string AzureAdInfoOauthStateInvalidClientSecret {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthStateInvalidClientSecret", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to login failed.
        /// </summary>
        internal static string AzureAdInfoOauthStateLoginFailed {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthStateLoginFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to multi-factor authentication required.
        /// </summary>
        internal static string AzureAdInfoOauthStateMultiFactorRequired {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthStateMultiFactorRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to not started.
        /// </summary>
        internal static string AzureAdInfoOauthStateNull {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthStateNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TCP channel failed.
        /// </summary>
        internal static string AzureAdInfoOauthStateTcpChannelFailed {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthStateTcpChannelFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TLS channel failed.
        /// </summary>
        internal static string AzureAdInfoOauthStateTlsChannelFailed {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthStateTlsChannelFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to user password expired.
        /// </summary>
        internal static string AzureAdInfoOauthStateUserPasswordExpired {
            get {
                return ResourceManager.GetString("AzureAdInfoOauthStateUserPasswordExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page size.
        /// </summary>
        internal static string AzureAdInfoPageSize {
            get {
                return ResourceManager.GetString("AzureAdInfoPageSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Provisioning access mode.
        /// </summary>
        internal static string AzureAdInfoProvisioningAccessMode {
            get {
                return ResourceManager.GetString("AzureAdInfoProvisioningAccessMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resource URL.
        /// </summary>
        internal static string AzureAdInfoResourceUrl {
            get {
                return ResourceManager.GetString("AzureAdInfoResourceUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Searches.
        /// </summary>
        internal static string AzureAdInfoSearchCount {
            get {
                return ResourceManager.GetString("AzureAdInfoSearchCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search error.
        /// </summary>
        internal static string AzureAdInfoSearchError {
            get {
                return ResourceManager.GetString("AzureAdInfoSearchError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DNS failed.
        /// </summary>
        internal static string AzureAdInfoSearchErrorDnsFailed {
            get {
                return ResourceManager.GetString("AzureAdInfoSearchErrorDnsFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HTTP failed.
        /// </summary>
        internal static string AzureAdInfoSearchErrorHttpFailed {
            get {
                return ResourceManager.GetString("AzureAdInfoSearchErrorHttpFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to missing privileges.
        /// </summary>
        internal static string AzureAdInfoSearchErrorPrivileges {
            get {
                return ResourceManager.GetString("AzureAdInfoSearchErrorPrivileges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TCP failed.
        /// </summary>
        internal static string AzureAdInfoSearchErrorTcpFailed {
            get {
                return ResourceManager.GetString("AzureAdInfoSearchErrorTcpFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to invalid tenant ID.
        /// </summary>
        internal static string AzureAdInfoSearchErrorTenantId {
            get {
                return ResourceManager.GetString("AzureAdInfoSearchErrorTenantId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TLS failed.
        /// </summary>
        internal static string AzureAdInfoSearchErrorTlsFailed {
            get {
                return ResourceManager.GetString("AzureAdInfoSearchErrorTlsFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to error {0}: {1}.
        /// </summary>
        internal static string AzureAdInfoSearchErrorUnspecified {
            get {
                return ResourceManager.GetString("AzureAdInfoSearchErrorUnspecified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search errors.
        /// </summary>
        internal static string AzureAdInfoSearchErrors {
            get {
                return ResourceManager.GetString("AzureAdInfoSearchErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to open.
        /// </summary>
        internal static string AzureAdInfoSipAccessModeOpen {
            get {
                return ResourceManager.GetString("AzureAdInfoSipAccessModeOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SIP authentication access mode.
        /// </summary>
        internal static string AzureAdInfoSipAuthAccessMode {
            get {
                return ResourceManager.GetString("AzureAdInfoSipAuthAccessMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SIP registration access mode.
        /// </summary>
        internal static string AzureAdInfoSipRegAccessMode {
            get {
                return ResourceManager.GetString("AzureAdInfoSipRegAccessMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total users.
        /// </summary>
        internal static string AzureAdInfoTotalUsers {
            get {
                return ResourceManager.GetString("AzureAdInfoTotalUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User cache state.
        /// </summary>
        internal static string AzureAdInfoUserCacheState {
            get {
                return ResourceManager.GetString("AzureAdInfoUserCacheState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to active.
        /// </summary>
        internal static string AzureAdInfoUserCacheStateActive {
            get {
                return ResourceManager.GetString("AzureAdInfoUserCacheStateActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to empty.
        /// </summary>
        internal static string AzureAdInfoUserCacheStateEmpty {
            get {
                return ResourceManager.GetString("AzureAdInfoUserCacheStateEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to expired.
        /// </summary>
        internal static string AzureAdInfoUserCacheStateExpired {
            get {
                return ResourceManager.GetString("AzureAdInfoUserCacheStateExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to offline.
        /// </summary>
        internal static string AzureAdInfoUserCacheStateOffline {
            get {
                return ResourceManager.GetString("AzureAdInfoUserCacheStateOffline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unknown.
        /// </summary>
        internal static string AzureAdInfoUserCacheStateUnknown {
            get {
                return ResourceManager.GetString("AzureAdInfoUserCacheStateUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User search failed.
        /// </summary>
        internal static string AzureAdInfoUserSearchFailed {
            get {
                return ResourceManager.GetString("AzureAdInfoUserSearchFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to H.323.
        /// </summary>
        internal static string CapiProtocolH323 {
            get {
                return ResourceManager.GetString("CapiProtocolH323", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Q.931.
        /// </summary>
        internal static string CapiProtocolQ931 {
            get {
                return ResourceManager.GetString("CapiProtocolQ931", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SIP.
        /// </summary>
        internal static string CapiProtocolSIP {
            get {
                return ResourceManager.GetString("CapiProtocolSIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extended key usage.
        /// </summary>
        internal static string CertificateExtUsage {
            get {
                return ResourceManager.GetString("CertificateExtUsage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Any extended key usage.
        /// </summary>
        internal static string CertificateExtUsageAnyeku {
            get {
                return ResourceManager.GetString("CertificateExtUsageAnyeku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Code signing.
        /// </summary>
        internal static string CertificateExtUsageCodeSign {
            get {
                return ResourceManager.GetString("CertificateExtUsageCodeSign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data validation and certification server.
        /// </summary>
        internal static string CertificateExtUsageDvcs {
            get {
                return ResourceManager.GetString("CertificateExtUsageDvcs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microsoft server gated crypto.
        /// </summary>
        internal static string CertificateExtUsageMsSgc {
            get {
                return ResourceManager.GetString("CertificateExtUsageMsSgc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Netscape server gated crypto.
        /// </summary>
        internal static string CertificateExtUsageNsSgc {
            get {
                return ResourceManager.GetString("CertificateExtUsageNsSgc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OCSP signing.
        /// </summary>
        internal static string CertificateExtUsageOcspSign {
            get {
                return ResourceManager.GetString("CertificateExtUsageOcspSign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to S/MIME.
        /// </summary>
        internal static string CertificateExtUsageSmime {
            get {
                return ResourceManager.GetString("CertificateExtUsageSmime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TLS client authentication.
        /// </summary>
        internal static string CertificateExtUsageSslClient {
            get {
                return ResourceManager.GetString("CertificateExtUsageSslClient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TLS server authentication.
        /// </summary>
        internal static string CertificateExtUsageSslServer {
            get {
                return ResourceManager.GetString("CertificateExtUsageSslServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time stamping.
        /// </summary>
        internal static string CertificateExtUsageTimestamp {
            get {
                return ResourceManager.GetString("CertificateExtUsageTimestamp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ACME based.
        /// </summary>
        internal static string CertificateInfoAcmeBased {
            get {
                return ResourceManager.GetString("CertificateInfoAcmeBased", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Certificate authority.
        /// </summary>
        internal static string CertificateInfoCertificateAuthority {
            get {
                return ResourceManager.GetString("CertificateInfoCertificateAuthority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issuer common name.
        /// </summary>
        internal static string CertificateInfoIssuerCommonName {
            get {
                return ResourceManager.GetString("CertificateInfoIssuerCommonName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issuer country.
        /// </summary>
        internal static string CertificateInfoIssuerCountry {
            get {
                return ResourceManager.GetString("CertificateInfoIssuerCountry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issuer locality.
        /// </summary>
        internal static string CertificateInfoIssuerLocality {
            get {
                return ResourceManager.GetString("CertificateInfoIssuerLocality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issuer organization.
        /// </summary>
        internal static string CertificateInfoIssuerOrganization {
            get {
                return ResourceManager.GetString("CertificateInfoIssuerOrganization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issuer organizational unit.
        /// </summary>
        internal static string CertificateInfoIssuerOrganizationUnit {
            get {
                return ResourceManager.GetString("CertificateInfoIssuerOrganizationUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issuer state.
        /// </summary>
        internal static string CertificateInfoIssuerState {
            get {
                return ResourceManager.GetString("CertificateInfoIssuerState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string CertificateInfoName {
            get {
                return ResourceManager.GetString("CertificateInfoName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject alternative names.
        /// </summary>
        internal static string CertificateInfoSans {
            get {
                return ResourceManager.GetString("CertificateInfoSans", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Security profiles.
        /// </summary>
        internal static string CertificateInfoSecurityProfiles {
            get {
                return ResourceManager.GetString("CertificateInfoSecurityProfiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial number.
        /// </summary>
        internal static string CertificateInfoSerial {
            get {
                return ResourceManager.GetString("CertificateInfoSerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject common name.
        /// </summary>
        internal static string CertificateInfoSubjectCommonName {
            get {
                return ResourceManager.GetString("CertificateInfoSubjectCommonName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject country.
        /// </summary>
        internal static string CertificateInfoSubjectCountry {
            get {
                return ResourceManager.GetString("CertificateInfoSubjectCountry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject locality.
        /// </summary>
        internal static string CertificateInfoSubjectLocality {
            get {
                return ResourceManager.GetString("CertificateInfoSubjectLocality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject organization.
        /// </summary>
        internal static string CertificateInfoSubjectOrganization {
            get {
                return ResourceManager.GetString("CertificateInfoSubjectOrganization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject organizational unit.
        /// </summary>
        internal static string CertificateInfoSubjectOrganizationUnit {
            get {
                return ResourceManager.GetString("CertificateInfoSubjectOrganizationUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject state.
        /// </summary>
        internal static string CertificateInfoSubjectState {
            get {
                return ResourceManager.GetString("CertificateInfoSubjectState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Used as digital identity.
        /// </summary>
        internal static string CertificateInfoUsedAsDigitalIdentity {
            get {
                return ResourceManager.GetString("CertificateInfoUsedAsDigitalIdentity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Used as trusted certificate.
        /// </summary>
        internal static string CertificateInfoUsedAsDigitalTrust {
            get {
                return ResourceManager.GetString("CertificateInfoUsedAsDigitalTrust", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Valid from.
        /// </summary>
        internal static string CertificateInfoValidFrom {
            get {
                return ResourceManager.GetString("CertificateInfoValidFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Valid until.
        /// </summary>
        internal static string CertificateInfoValidUntil {
            get {
                return ResourceManager.GetString("CertificateInfoValidUntil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Issuer.
        /// </summary>
        internal static string CertificateIssuer {
            get {
                return ResourceManager.GetString("CertificateIssuer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial number.
        /// </summary>
        internal static string CertificateSerial {
            get {
                return ResourceManager.GetString("CertificateSerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject.
        /// </summary>
        internal static string CertificateSubject {
            get {
                return ResourceManager.GetString("CertificateSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subject alternative names.
        /// </summary>
        internal static string CertificateSubjectAlternativeNames {
            get {
                return ResourceManager.GetString("CertificateSubjectAlternativeNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key usage.
        /// </summary>
        internal static string CertificateUsage {
            get {
                return ResourceManager.GetString("CertificateUsage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CRL signing.
        /// </summary>
        internal static string CertificateUsageCrlSign {
            get {
                return ResourceManager.GetString("CertificateUsageCrlSign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data encipherment.
        /// </summary>
        internal static string CertificateUsageDataEncipherment {
            get {
                return ResourceManager.GetString("CertificateUsageDataEncipherment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decipher only.
        /// </summary>
        internal static string CertificateUsageDecipherOnly {
            get {
                return ResourceManager.GetString("CertificateUsageDecipherOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital signature.
        /// </summary>
        internal static string CertificateUsageDigitalSignature {
            get {
                return ResourceManager.GetString("CertificateUsageDigitalSignature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encipher only.
        /// </summary>
        internal static string CertificateUsageEncipherOnly {
            get {
                return ResourceManager.GetString("CertificateUsageEncipherOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key agreement.
        /// </summary>
        internal static string CertificateUsageKeyAgreement {
            get {
                return ResourceManager.GetString("CertificateUsageKeyAgreement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Certificate signing.
        /// </summary>
        internal static string CertificateUsageKeyCertSign {
            get {
                return ResourceManager.GetString("CertificateUsageKeyCertSign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Key encipherment.
        /// </summary>
        internal static string CertificateUsageKeyEncipherment {
            get {
                return ResourceManager.GetString("CertificateUsageKeyEncipherment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non-repudiation.
        /// </summary>
        internal static string CertificateUsageNonRepudiation {
            get {
                return ResourceManager.GetString("CertificateUsageNonRepudiation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Valid from (UTC).
        /// </summary>
        internal static string CertificateValidFromUtc {
            get {
                return ResourceManager.GetString("CertificateValidFromUtc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unknown.
        /// </summary>
        internal static string CertificateValidUnknown {
            get {
                return ResourceManager.GetString("CertificateValidUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Valid until (UTC).
        /// </summary>
        internal static string CertificateValidUntilUtc {
            get {
                return ResourceManager.GetString("CertificateValidUntilUtc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to client.
        /// </summary>
        internal static string ClientTransactionName {
            get {
                return ResourceManager.GetString("ClientTransactionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  (hanging).
        /// </summary>
        internal static string CloseStatusAppendHanging {
            get {
                return ResourceManager.GetString("CloseStatusAppendHanging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  (pending).
        /// </summary>
        internal static string CloseStatusAppendPending {
            get {
                return ResourceManager.GetString("CloseStatusAppendPending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date/Time.
        /// </summary>
        internal static string ColumnHeaderDateTime {
            get {
                return ResourceManager.GetString("ColumnHeaderDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Difference to previous.
        /// </summary>
        internal static string ColumnHeaderDifferencePrevious {
            get {
                return ResourceManager.GetString("ColumnHeaderDifferencePrevious", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Difference to start.
        /// </summary>
        internal static string ColumnHeaderDifferenceStart {
            get {
                return ResourceManager.GetString("ColumnHeaderDifferenceStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        internal static string ColumnHeaderTime {
            get {
                return ResourceManager.GetString("ColumnHeaderTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timestamp.
        /// </summary>
        internal static string ColumnHeaderTimestamp {
            get {
                return ResourceManager.GetString("ColumnHeaderTimestamp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Difference to reference point.
        /// </summary>
        internal static string ColumneHeaderDifferenceRefPoint {
            get {
                return ResourceManager.GetString("ColumneHeaderDifferenceRefPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to date range.
        /// </summary>
        internal static string ComboBoxItemDateFilter {
            get {
                return ResourceManager.GetString("ComboBoxItemDateFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (none).
        /// </summary>
        internal static string ComboBoxItemNoDateFilter {
            get {
                return ResourceManager.GetString("ComboBoxItemNoDateFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (none).
        /// </summary>
        internal static string ComboBoxItemNoNumberFilter {
            get {
                return ResourceManager.GetString("ComboBoxItemNoNumberFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile RPV DNC lookup.
        /// </summary>
        internal static string RouteSvInfoProfileRpvDncLookup {
            get {
                return ResourceManager.GetString("RouteSvInfoProfileRpvDncLookup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile RPV DNC plus.
        /// </summary>
        internal static string RouteSvInfoProfileRpvDncPlus {
            get {
                return ResourceManager.GetString("RouteSvInfoProfileRpvDncPlus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile RPV premium.
        /// </summary>
        internal static string RouteSvInfoProfileRpvPremium {
            get {
                return ResourceManager.GetString("RouteSvInfoProfileRpvPremium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile RPV scrub.
        /// </summary>
        internal static string RouteSvInfoProfileRpvScrub {
            get {
                return ResourceManager.GetString("RouteSvInfoProfileRpvScrub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile RPV turbo.
        /// </summary>
        internal static string RouteSvInfoProfileRpvTurbo {
            get {
                return ResourceManager.GetString("RouteSvInfoProfileRpvTurbo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Routing type.
        /// </summary>
        internal static string RouteSvInfoRoutingType {
            get {
                return ResourceManager.GetString("RouteSvInfoRoutingType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to notify, accept.
        /// </summary>
        internal static string RouteSvInfoRoutingTypeNotifyAccept {
            get {
                return ResourceManager.GetString("RouteSvInfoRoutingTypeNotifyAccept", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to notify, ignore.
        /// </summary>
        internal static string RouteSvInfoRoutingTypeNotifyIgnore {
            get {
                return ResourceManager.GetString("RouteSvInfoRoutingTypeNotifyIgnore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to request route.
        /// </summary>
        internal static string RouteSvInfoRoutingTypeRequestRoute {
            get {
                return ResourceManager.GetString("RouteSvInfoRoutingTypeRequestRoute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unknown.
        /// </summary>
        internal static string RouteSvInfoRoutingTypeUnknown {
            get {
                return ResourceManager.GetString("RouteSvInfoRoutingTypeUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        internal static string RouteSvInfoType {
            get {
                return ResourceManager.GetString("RouteSvInfoType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NumVal.
        /// </summary>
        internal static string RouteSvInfoTypeNumval {
            get {
                return ResourceManager.GetString("RouteSvInfoTypeNumval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REST.
        /// </summary>
        internal static string RouteSvInfoTypeRest {
            get {
                return ResourceManager.GetString("RouteSvInfoTypeRest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User directory.
        /// </summary>
        internal static string RouteSvInfoTypeUsr {
            get {
                return ResourceManager.GetString("RouteSvInfoTypeUsr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User name.
        /// </summary>
        internal static string RouteSvInfoUsername {
            get {
                return ResourceManager.GetString("RouteSvInfoUsername", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User directory.
        /// </summary>
        internal static string RouteSvInfoUsrDirectory {
            get {
                return ResourceManager.GetString("RouteSvInfoUsrDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User directory up.
        /// </summary>
        internal static string RouteSvInfoUsrDirectoryUp {
            get {
                return ResourceManager.GetString("RouteSvInfoUsrDirectoryUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Validation interval.
        /// </summary>
        internal static string RouteSvInfoValidationInterval {
            get {
                return ResourceManager.GetString("RouteSvInfoValidationInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to receive.
        /// </summary>
        internal static string RtpDirectionReceive {
            get {
                return ResourceManager.GetString("RtpDirectionReceive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to send.
        /// </summary>
        internal static string RtpDirectionSend {
            get {
                return ResourceManager.GetString("RtpDirectionSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to n/a.
        /// </summary>
        internal static string RtpNotAvailable {
            get {
                return ResourceManager.GetString("RtpNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TCP.
        /// </summary>
        internal static string RtpTransportTcp {
            get {
                return ResourceManager.GetString("RtpTransportTcp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TURN/TCP.
        /// </summary>
        internal static string RtpTransportTurnTcp {
            get {
                return ResourceManager.GetString("RtpTransportTurnTcp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TURN/UDP.
        /// </summary>
        internal static string RtpTransportTurnUdp {
            get {
                return ResourceManager.GetString("RtpTransportTurnUdp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UDP.
        /// </summary>
        internal static string RtpTransportUdp {
            get {
                return ResourceManager.GetString("RtpTransportUdp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SaveFile {
            get {
                object obj = ResourceManager.GetObject("SaveFile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select difference viewer program.
        /// </summary>
        internal static string SelectDiffProgrammTitle {
            get {
                return ResourceManager.GetString("SelectDiffProgrammTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to server.
        /// </summary>
        internal static string ServerTransactionName {
            get {
                return ResourceManager.GetString("ServerTransactionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No audio data: the media of this session bypassed the system..
        /// </summary>
        internal static string SessionDetailsBypassNoAudioData {
            get {
                return ResourceManager.GetString("SessionDetailsBypassNoAudioData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No media packets: the media of this session bypassed the system..
        /// </summary>
        internal static string SessionDetailsBypassNoMedia {
            get {
                return ResourceManager.GetString("SessionDetailsBypassNoMedia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No audio data available..
        /// </summary>
        internal static string SessionDetailsNoAudioData {
            get {
                return ResourceManager.GetString("SessionDetailsNoAudioData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No audio data: high volume data was not traced..
        /// </summary>
        internal static string SessionDetailsNoHighVolumeNoAudioData {
            get {
                return ResourceManager.GetString("SessionDetailsNoHighVolumeNoAudioData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No media packets: high volume data was not traced..
        /// </summary>
        internal static string SessionDetailsNoHighVolumeNoMedia {
            get {
                return ResourceManager.GetString("SessionDetailsNoHighVolumeNoMedia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No media packets available..
        /// </summary>
        internal static string SessionDetailsNoMediaPackets {
            get {
                return ResourceManager.GetString("SessionDetailsNoMediaPackets", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No audio data: the payload was not traced..
        /// </summary>
        internal static string SessionDetailsNoPayloadNoAudioData {
            get {
                return ResourceManager.GetString("SessionDetailsNoPayloadNoAudioData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SessionFilter {
            get {
                object obj = ResourceManager.GetObject("SessionFilter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to n/a.
        /// </summary>
        internal static string SessionInfoNotAvailable {
            get {
                return ResourceManager.GetString("SessionInfoNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  (partial).
        /// </summary>
        internal static string SessionInfoPartial {
            get {
                return ResourceManager.GetString("SessionInfoPartial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minutes and seconds.
        /// </summary>
        internal static string ShowSipDifferenceInMinutesSeconds {
            get {
                return ResourceManager.GetString("ShowSipDifferenceInMinutesSeconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seconds.
        /// </summary>
        internal static string ShowSipDifferenceInSeconds {
            get {
                return ResourceManager.GetString("ShowSipDifferenceInSeconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This system.
        /// </summary>
        internal static string SipCallFlowMiddleNode {
            get {
                return ResourceManager.GetString("SipCallFlowMiddleNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to down.
        /// </summary>
        internal static string SipTransportStatusDown {
            get {
                return ResourceManager.GetString("SipTransportStatusDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to down by condition.
        /// </summary>
        internal static string SipTransportStatusDownCondition {
            get {
                return ResourceManager.GetString("SipTransportStatusDownCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to up.
        /// </summary>
        internal static string SipTransportStatusUp {
            get {
                return ResourceManager.GetString("SipTransportStatusUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Proxy transactions: .
        /// </summary>
        internal static string StatusBarProxyTransactionCount {
            get {
                return ResourceManager.GetString("StatusBarProxyTransactionCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} proxy transactions in total, {1} shown.
        /// </summary>
        internal static string StatusBarProxyTransactionCountToolTip {
            get {
                return ResourceManager.GetString("StatusBarProxyTransactionCountToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sessions: .
        /// </summary>
        internal static string StatusBarSessionCount {
            get {
                return ResourceManager.GetString("StatusBarSessionCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  / .
        /// </summary>
        internal static string StatusBarSessionCountSeparator {
            get {
                return ResourceManager.GetString("StatusBarSessionCountSeparator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} sessions in total, {1} shown.
        /// </summary>
        internal static string StatusBarSessionCountToolTip {
            get {
                return ResourceManager.GetString("StatusBarSessionCountToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Streams: .
        /// </summary>
        internal static string StatusBarStreamsCount {
            get {
                return ResourceManager.GetString("StatusBarStreamsCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} streams in total, {1} shown.
        /// </summary>
        internal static string StatusBarStreamsCountToolTip {
            get {
                return ResourceManager.GetString("StatusBarStreamsCountToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect failed.
        /// </summary>
        internal static string StatusConnectFailed {
            get {
                return ResourceManager.GetString("StatusConnectFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connected.
        /// </summary>
        internal static string StatusConnected {
            get {
                return ResourceManager.GetString("StatusConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting....
        /// </summary>
        internal static string StatusConnecting {
            get {
                return ResourceManager.GetString("StatusConnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disconnected.
        /// </summary>
        internal static string StatusDisconnected {
            get {
                return ResourceManager.GetString("StatusDisconnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string StatusError {
            get {
                return ResourceManager.GetString("StatusError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Idle.
        /// </summary>
        internal static string StatusIdle {
            get {
                return ResourceManager.GetString("StatusIdle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid format.
        /// </summary>
        internal static string StatusInvalidFormat {
            get {
                return ResourceManager.GetString("StatusInvalidFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading....
        /// </summary>
        internal static string StatusLoading {
            get {
                return ResourceManager.GetString("StatusLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ready.
        /// </summary>
        internal static string StatusReady {
            get {
                return ResourceManager.GetString("StatusReady", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to full (A).
        /// </summary>
        internal static string StirAttestFull {
            get {
                return ResourceManager.GetString("StirAttestFull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to gateway (C).
        /// </summary>
        internal static string StirAttestGateway {
            get {
                return ResourceManager.GetString("StirAttestGateway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to partial (B).
        /// </summary>
        internal static string StirAttestPartial {
            get {
                return ResourceManager.GetString("StirAttestPartial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto scroll.
        /// </summary>
        internal static string StreamsContextMenuAutoScroll {
            get {
                return ResourceManager.GetString("StreamsContextMenuAutoScroll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close all other tabs.
        /// </summary>
        internal static string StreamsContextMenuCloseAllOtherTabs {
            get {
                return ResourceManager.GetString("StreamsContextMenuCloseAllOtherTabs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close all tabs.
        /// </summary>
        internal static string StreamsContextMenuCloseAllTabs {
            get {
                return ResourceManager.GetString("StreamsContextMenuCloseAllTabs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close tab.
        /// </summary>
        internal static string StreamsContextMenuCloseTab {
            get {
                return ResourceManager.GetString("StreamsContextMenuCloseTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        internal static string StreamsContextMenuCopy {
            get {
                return ResourceManager.GetString("StreamsContextMenuCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy hierarchical.
        /// </summary>
        internal static string StreamsContextMenuCopyHierachical {
            get {
                return ResourceManager.GetString("StreamsContextMenuCopyHierachical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Black flag.
        /// </summary>
        internal static string StreamsContextMenuFlagBlack {
            get {
                return ResourceManager.GetString("StreamsContextMenuFlagBlack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blue flag.
        /// </summary>
        internal static string StreamsContextMenuFlagBlue {
            get {
                return ResourceManager.GetString("StreamsContextMenuFlagBlue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Green flag.
        /// </summary>
        internal static string StreamsContextMenuFlagGreen {
            get {
                return ResourceManager.GetString("StreamsContextMenuFlagGreen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orange flag.
        /// </summary>
        internal static string StreamsContextMenuFlagOrange {
            get {
                return ResourceManager.GetString("StreamsContextMenuFlagOrange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pink flag.
        /// </summary>
        internal static string StreamsContextMenuFlagPink {
            get {
                return ResourceManager.GetString("StreamsContextMenuFlagPink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Purple flag.
        /// </summary>
        internal static string StreamsContextMenuFlagPurple {
            get {
                return ResourceManager.GetString("StreamsContextMenuFlagPurple", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red flag.
        /// </summary>
        internal static string StreamsContextMenuFlagRed {
            get {
                return ResourceManager.GetString("StreamsContextMenuFlagRed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yellow flag.
        /// </summary>
        internal static string StreamsContextMenuFlagYellow {
            get {
                return ResourceManager.GetString("StreamsContextMenuFlagYellow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show stream hierarchy.
        /// </summary>
        internal static string StreamsContextMenuHierarchy {
            get {
                return ResourceManager.GetString("StreamsContextMenuHierarchy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Merge all streams.
        /// </summary>
        internal static string StreamsContextMenuMergeAllStreams {
            get {
                return ResourceManager.GetString("StreamsContextMenuMergeAllStreams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Merge stream.
        /// </summary>
        internal static string StreamsContextMenuMergeStream {
            get {
                return ResourceManager.GetString("StreamsContextMenuMergeStream", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open in new tab.
        /// </summary>
        internal static string StreamsContextMenuNewTab {
            get {
                return ResourceManager.GetString("StreamsContextMenuNewTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save binary data....
        /// </summary>
        internal static string StreamsContextMenuSaveBinaryData {
            get {
                return ResourceManager.GetString("StreamsContextMenuSaveBinaryData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set reference point.
        /// </summary>
        internal static string StreamsContextMenuSetRefPoint {
            get {
                return ResourceManager.GetString("StreamsContextMenuSetRefPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Additional information.
        /// </summary>
        internal static string SystemAdditionalInfo {
            get {
                return ResourceManager.GetString("SystemAdditionalInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Certificates.
        /// </summary>
        internal static string SystemCertificateRoot {
            get {
                return ResourceManager.GetString("SystemCertificateRoot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration.
        /// </summary>
        internal static string SystemConfiguration {
            get {
                return ResourceManager.GetString("SystemConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dial string directories.
        /// </summary>
        internal static string SystemDialStringDirectoryRoot {
            get {
                return ResourceManager.GetString("SystemDialStringDirectoryRoot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum available.
        /// </summary>
        internal static string SystemDiskInfoMinimumAvailable {
            get {
                return ResourceManager.GetString("SystemDiskInfoMinimumAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path.
        /// </summary>
        internal static string SystemDiskInfoPath {
            get {
                return ResourceManager.GetString("SystemDiskInfoPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peak load.
        /// </summary>
        internal static string SystemDiskInfoPeakLoad {
            get {
                return ResourceManager.GetString("SystemDiskInfoPeakLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total.
        /// </summary>
        internal static string SystemDiskInfoTotal {
            get {
                return ResourceManager.GetString("SystemDiskInfoTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disks.
        /// </summary>
        internal static string SystemDiskRoot {
            get {
                return ResourceManager.GetString("SystemDiskRoot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string SystemFirewallInfoName {
            get {
                return ResourceManager.GetString("SystemFirewallInfoName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous state.
        /// </summary>
        internal static string SystemFirewallInfoPreviousState {
            get {
                return ResourceManager.GetString("SystemFirewallInfoPreviousState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to State.
        /// </summary>
        internal static string SystemFirewallInfoState {
            get {
                return ResourceManager.GetString("SystemFirewallInfoState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to was disabled.
        /// </summary>
        internal static string SystemFirewallInfoWasDisabled {
            get {
                return ResourceManager.GetString("SystemFirewallInfoWasDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to was enabled.
        /// </summary>
        internal static string SystemFirewallInfoWasEnabled {
            get {
                return ResourceManager.GetString("SystemFirewallInfoWasEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firewall.
        /// </summary>
        internal static string SystemFirewallRoot {
            get {
                return ResourceManager.GetString("SystemFirewallRoot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to disabled.
        /// </summary>
        internal static string SystemInfoEnabledFalse {
            get {
                return ResourceManager.GetString("SystemInfoEnabledFalse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to enabled.
        /// </summary>
        internal static string SystemInfoEnabledTrue {
            get {
                return ResourceManager.GetString("SystemInfoEnabledTrue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  GB.
        /// </summary>
        internal static string SystemInfoGigaByte {
            get {
                return ResourceManager.GetString("SystemInfoGigaByte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  MB.
        /// </summary>
        internal static string SystemInfoMegaByte {
            get {
                return ResourceManager.GetString("SystemInfoMegaByte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No firewall information available.
        /// </summary>
        internal static string SystemInfoNoFirewallInfo {
            get {
                return ResourceManager.GetString("SystemInfoNoFirewallInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No firewalls.
        /// </summary>
        internal static string SystemInfoNoFirewalls {
            get {
                return ResourceManager.GetString("SystemInfoNoFirewalls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  %.
        /// </summary>
        internal static string SystemInfoPercent {
            get {
                return ResourceManager.GetString("SystemInfoPercent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to removed.
        /// </summary>
        internal static string SystemInfoRemoved {
            get {
                return ResourceManager.GetString("SystemInfoRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LDAP connections.
        /// </summary>
        internal static string SystemLdapConnectionsRoot {
            get {
                return ResourceManager.GetString("SystemLdapConnectionsRoot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licenses.
        /// </summary>
        internal static string SystemLicenseRoot {
            get {
                return ResourceManager.GetString("SystemLicenseRoot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network interfaces.
        /// </summary>
        internal static string SystemNetworkInterfaceRoot {
            get {
                return ResourceManager.GetString("SystemNetworkInterfaceRoot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nodes.
        /// </summary>
        internal static string SystemNodeRoot {
            get {
                return ResourceManager.GetString("SystemNodeRoot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application ID.
        /// </summary>
        internal static string SystemOverviewApplicationId {
            get {
                return ResourceManager.GetString("SystemOverviewApplicationId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application name.
        /// </summary>
        internal static string SystemOverviewApplicationName {
            get {
                return ResourceManager.GetString("SystemOverviewApplicationName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application version.
        /// </summary>
        internal static string SystemOverviewApplicationVersion {
            get {
                return ResourceManager.GetString("SystemOverviewApplicationVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Computer name.
        /// </summary>
        internal static string SystemOverviewComputerName {
            get {
                return ResourceManager.GetString("SystemOverviewComputerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configurations.
        /// </summary>
        internal static string SystemOverviewConfigCount {
            get {
                return ResourceManager.GetString("SystemOverviewConfigCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CPU.
        /// </summary>
        internal static string SystemOverviewCpuInfo {
            get {
                return ResourceManager.GetString("SystemOverviewCpuInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dial string directories.
        /// </summary>
        internal static string SystemOverviewDialStringDirectoryCount {
            get {
                return ResourceManager.GetString("SystemOverviewDialStringDirectoryCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Certificates with errors.
        /// </summary>
        internal static string SystemOverviewErrorCertificates {
            get {
                return ResourceManager.GetString("SystemOverviewErrorCertificates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licenses with errors.
        /// </summary>
        internal static string SystemOverviewErrorLicenses {
            get {
                return ResourceManager.GetString("SystemOverviewErrorLicenses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hardware.
        /// </summary>
        internal static string SystemOverviewHardware {
            get {
                return ResourceManager.GetString("SystemOverviewHardware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Installed certificates.
        /// </summary>
        internal static string SystemOverviewInstalledCertificates {
            get {
                return ResourceManager.GetString("SystemOverviewInstalledCertificates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Installed licenses.
        /// </summary>
        internal static string SystemOverviewInstalledLicenses {
            get {
                return ResourceManager.GetString("SystemOverviewInstalledLicenses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LDAP connections.
        /// </summary>
        internal static string SystemOverviewLdapConnectionCount {
            get {
                return ResourceManager.GetString("SystemOverviewLdapConnectionCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to active.
        /// </summary>
        internal static string SystemOverviewLoadFilterActive {
            get {
                return ResourceManager.GetString("SystemOverviewLoadFilterActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load filter: date.
        /// </summary>
        internal static string SystemOverviewLoadFilterDate {
            get {
                return ResourceManager.GetString("SystemOverviewLoadFilterDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to not active.
        /// </summary>
        internal static string SystemOverviewLoadFilterNotActive {
            get {
                return ResourceManager.GetString("SystemOverviewLoadFilterNotActive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load filter: number.
        /// </summary>
        internal static string SystemOverviewLoadFilterNumber {
            get {
                return ResourceManager.GetString("SystemOverviewLoadFilterNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load filter: payload.
        /// </summary>
        internal static string SystemOverviewLoadFilterPayload {
            get {
                return ResourceManager.GetString("SystemOverviewLoadFilterPayload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load filter: RTP.
        /// </summary>
        internal static string SystemOverviewLoadFilterRTP {
            get {
                return ResourceManager.GetString("SystemOverviewLoadFilterRTP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load filter: result.
        /// </summary>
        internal static string SystemOverviewLoadFilterResult {
            get {
                return ResourceManager.GetString("SystemOverviewLoadFilterResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maintenance mode.
        /// </summary>
        internal static string SystemOverviewMaintenanceMode {
            get {
                return ResourceManager.GetString("SystemOverviewMaintenanceMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum available memory.
        /// </summary>
        internal static string SystemOverviewMinimumMemory {
            get {
                return ResourceManager.GetString("SystemOverviewMinimumMemory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network errors.
        /// </summary>
        internal static string SystemOverviewNetworkError {
            get {
                return ResourceManager.GetString("SystemOverviewNetworkError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nodes.
        /// </summary>
        internal static string SystemOverviewNodeCount {
            get {
                return ResourceManager.GetString("SystemOverviewNodeCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operating system.
        /// </summary>
        internal static string SystemOverviewOperatingSystem {
            get {
                return ResourceManager.GetString("SystemOverviewOperatingSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operating system information.
        /// </summary>
        internal static string SystemOverviewOperatingSystemInfo {
            get {
                return ResourceManager.GetString("SystemOverviewOperatingSystemInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peak CPU load.
        /// </summary>
        internal static string SystemOverviewPeakCpuLoad {
            get {
                return ResourceManager.GetString("SystemOverviewPeakCpuLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Peak memory load.
        /// </summary>
        internal static string SystemOverviewPeakMemoryLoad {
            get {
                return ResourceManager.GetString("SystemOverviewPeakMemoryLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Product.
        /// </summary>
        internal static string SystemOverviewProduct {
            get {
                return ResourceManager.GetString("SystemOverviewProduct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Product version.
        /// </summary>
        internal static string SystemOverviewProductVersion {
            get {
                return ResourceManager.GetString("SystemOverviewProductVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to available.
        /// </summary>
        internal static string SystemOverviewQosAvailable {
            get {
                return ResourceManager.GetString("SystemOverviewQosAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to not available.
        /// </summary>
        internal static string SystemOverviewQosNotAvailable {
            get {
                return ResourceManager.GetString("SystemOverviewQosNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QoS.
        /// </summary>
        internal static string SystemOverviewQosState {
            get {
                return ResourceManager.GetString("SystemOverviewQosState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unknown.
        /// </summary>
        internal static string SystemOverviewQosUnknown {
            get {
                return ResourceManager.GetString("SystemOverviewQosUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Registration errors.
        /// </summary>
        internal static string SystemOverviewRegistrationError {
            get {
                return ResourceManager.GetString("SystemOverviewRegistrationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Routes.
        /// </summary>
        internal static string SystemOverviewRouteCount {
            get {
                return ResourceManager.GetString("SystemOverviewRouteCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route supervisors.
        /// </summary>
        internal static string SystemOverviewRouteSupervisorCount {
            get {
                return ResourceManager.GetString("SystemOverviewRouteSupervisorCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service start.
        /// </summary>
        internal static string SystemOverviewServiceStart {
            get {
                return ResourceManager.GetString("SystemOverviewServiceStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System identifier.
        /// </summary>
        internal static string SystemOverviewSystemIdentifier {
            get {
                return ResourceManager.GetString("SystemOverviewSystemIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System name.
        /// </summary>
        internal static string SystemOverviewSystemName {
            get {
                return ResourceManager.GetString("SystemOverviewSystemName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TAPI licenses exceeded.
        /// </summary>
        internal static string SystemOverviewTapiLicensesExceeded {
            get {
                return ResourceManager.GetString("SystemOverviewTapiLicensesExceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total memory.
        /// </summary>
        internal static string SystemOverviewTotalMemory {
            get {
                return ResourceManager.GetString("SystemOverviewTotalMemory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trace: configuration data.
        /// </summary>
        internal static string SystemOverviewTraceConfigData {
            get {
                return ResourceManager.GetString("SystemOverviewTraceConfigData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trace: default settings.
        /// </summary>
        internal static string SystemOverviewTraceConfigDefaults {
            get {
                return ResourceManager.GetString("SystemOverviewTraceConfigDefaults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trace: private data.
        /// </summary>
        internal static string SystemOverviewTraceConfigPrivate {
            get {
                return ResourceManager.GetString("SystemOverviewTraceConfigPrivate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trace end.
        /// </summary>
        internal static string SystemOverviewTraceEnd {
            get {
                return ResourceManager.GetString("SystemOverviewTraceEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trace: high volume data.
        /// </summary>
        internal static string SystemOverviewTraceHighVolume {
            get {
                return ResourceManager.GetString("SystemOverviewTraceHighVolume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trace marked.
        /// </summary>
        internal static string SystemOverviewTraceMarked {
            get {
                return ResourceManager.GetString("SystemOverviewTraceMarked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trace: payload.
        /// </summary>
        internal static string SystemOverviewTracePayload {
            get {
                return ResourceManager.GetString("SystemOverviewTracePayload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trace start.
        /// </summary>
        internal static string SystemOverviewTraceStart {
            get {
                return ResourceManager.GetString("SystemOverviewTraceStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Virtualization.
        /// </summary>
        internal static string SystemOverviewVmMode {
            get {
                return ResourceManager.GetString("SystemOverviewVmMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to none.
        /// </summary>
        internal static string SystemOverviewVmModeNone {
            get {
                return ResourceManager.GetString("SystemOverviewVmModeNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to unknown.
        /// </summary>
        internal static string SystemOverviewVmModeUnknown {
            get {
                return ResourceManager.GetString("SystemOverviewVmModeUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Proxies.
        /// </summary>
        internal static string SystemProxiesRoot {
            get {
                return ResourceManager.GetString("SystemProxiesRoot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System.
        /// </summary>
        internal static string SystemRoot {
            get {
                return ResourceManager.GetString("SystemRoot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route domains.
        /// </summary>
        internal static string SystemRouteDomainsRoot {
            get {
                return ResourceManager.GetString("SystemRouteDomainsRoot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Route supervisors.
        /// </summary>
        internal static string SystemRouteSupervisorRoot {
            get {
                return ResourceManager.GetString("SystemRouteSupervisorRoot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TabClose {
            get {
                object obj = ResourceManager.GetObject("TabClose", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TabCloseOver {
            get {
                object obj = ResourceManager.GetObject("TabCloseOver", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap close {
            get {
                object obj = ResourceManager.GetObject("close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
