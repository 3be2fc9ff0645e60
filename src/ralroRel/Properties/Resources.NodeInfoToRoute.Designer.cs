namespace ralroRel.Properties {
    using System;
    
    internal partial class Resources
    {
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Endpoint.
        /// </summary>
        internal static string NodeInfoUcmaEndpointPropertyName {
            get {
                return ResourceManager.GetString("NodeInfoUcmaEndpointPropertyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný odstraněn.
        /// </summary>
        internal static string NodeInfoUcmaEndpointRemoved {
            get {
                return ResourceManager.GetString("NodeInfoUcmaEndpointRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný endpoint removed.
        /// </summary>
        internal static string NodeInfoUcmaEndpointTerminatedEndpointRemoved {
            get {
                return ResourceManager.GetString("NodeInfoUcmaEndpointTerminatedEndpointRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný endpoint refresh failed.
        /// </summary>
        internal static string NodeInfoUcmaEndpointTerminatedRefreshFailed {
            get {
                return ResourceManager.GetString("NodeInfoUcmaEndpointTerminatedRefreshFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný too many endpoints.
        /// </summary>
        internal static string NodeInfoUcmaEndpointTerminatedTooManyEndpoints {
            get {
                return ResourceManager.GetString("NodeInfoUcmaEndpointTerminatedTooManyEndpoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný wait register.
        /// </summary>
        internal static string NodeInfoUcmaEndpointWaitRegister {
            get {
                return ResourceManager.GetString("NodeInfoUcmaEndpointWaitRegister", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný endpoint was terminated.
        /// </summary>
        internal static string NodeInfoUcmaEndpointWasTerminated {
            get {
                return ResourceManager.GetString("NodeInfoUcmaEndpointWasTerminated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný access_configuration.
        /// </summary>
        internal static string NodeInfoUcmaErrorAccessConfiguration {
            get {
                return ResourceManager.GetString("NodeInfoUcmaErrorAccessConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný application_not_found.
        /// </summary>
        internal static string NodeInfoUcmaErrorApplicationNotFound {
            get {
                return ResourceManager.GetString("NodeInfoUcmaErrorApplicationNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný certificate_invalid.
        /// </summary>
        internal static string NodeInfoUcmaErrorCertificateInvalid {
            get {
                return ResourceManager.GetString("NodeInfoUcmaErrorCertificateInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný endpoint_listen.
        /// </summary>
        internal static string NodeInfoUcmaErrorEndpointListen {
            get {
                return ResourceManager.GetString("NodeInfoUcmaErrorEndpointListen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný invalid_configuration.
        /// </summary>
        internal static string NodeInfoUcmaErrorInvalidConfiguration {
            get {
                return ResourceManager.GetString("NodeInfoUcmaErrorInvalidConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný state.
        /// </summary>
        internal static string NodeInfoUcmaErrorInvalidState {
            get {
                return ResourceManager.GetString("NodeInfoUcmaErrorInvalidState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný no_provisioning.
        /// </summary>
        internal static string NodeInfoUcmaErrorNoProvisioning {
            get {
                return ResourceManager.GetString("NodeInfoUcmaErrorNoProvisioning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný other.
        /// </summary>
        internal static string NodeInfoUcmaErrorOther {
            get {
                return ResourceManager.GetString("NodeInfoUcmaErrorOther", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný register.
        /// </summary>
        internal static string NodeInfoUcmaErrorRegister {
            get {
                return ResourceManager.GetString("NodeInfoUcmaErrorRegister", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Connect attempts.
        /// </summary>
        internal static string NodeInfoUcmaIpcConnectAttempts {
            get {
                return ResourceManager.GetString("NodeInfoUcmaIpcConnectAttempts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Connected.
        /// </summary>
        internal static string NodeInfoUcmaIpcConnected {
            get {
                return ResourceManager.GetString("NodeInfoUcmaIpcConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný IP address.
        /// </summary>
        internal static string NodeInfoUcmaIpcIpAddress {
            get {
                return ResourceManager.GetString("NodeInfoUcmaIpcIpAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Port.
        /// </summary>
        internal static string NodeInfoUcmaIpcPort {
            get {
                return ResourceManager.GetString("NodeInfoUcmaIpcPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Transport.
        /// </summary>
        internal static string NodeInfoUcmaIpcTransport {
            get {
                return ResourceManager.GetString("NodeInfoUcmaIpcTransport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný TCP.
        /// </summary>
        internal static string NodeInfoUcmaIpcTransportTCP {
            get {
                return ResourceManager.GetString("NodeInfoUcmaIpcTransportTCP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný TLS.
        /// </summary>
        internal static string NodeInfoUcmaIpcTransportTLS {
            get {
                return ResourceManager.GetString("NodeInfoUcmaIpcTransportTLS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Unknown.
        /// </summary>
        internal static string NodeInfoUcmaIpcTransportUnknown {
            get {
                return ResourceManager.GetString("NodeInfoUcmaIpcTransportUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Last user change notify received.
        /// </summary>
        internal static string NodeInfoUcmaLastUserChangeNotify {
            get {
                return ResourceManager.GetString("NodeInfoUcmaLastUserChangeNotify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Last user refresh finished.
        /// </summary>
        internal static string NodeInfoUcmaLastUserRefresh {
            get {
                return ResourceManager.GetString("NodeInfoUcmaLastUserRefresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Last user refresh duration.
        /// </summary>
        internal static string NodeInfoUcmaLastUserRefreshDuration {
            get {
                return ResourceManager.GetString("NodeInfoUcmaLastUserRefreshDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Match entire dial string.
        /// </summary>
        internal static string NodeInfoUcmaMatchEntireDialString {
            get {
                return ResourceManager.GetString("NodeInfoUcmaMatchEntireDialString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Enabled.
        /// </summary>
        internal static string NodeInfoUcmaMwiEnable {
            get {
                return ResourceManager.GetString("NodeInfoUcmaMwiEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný MWI match LDAP search.
        /// </summary>
        internal static string NodeInfoUcmaMwiMatchLdapSearch {
            get {
                return ResourceManager.GetString("NodeInfoUcmaMwiMatchLdapSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný MWI notify attribute names.
        /// </summary>
        internal static string NodeInfoUcmaMwiNotifyAttributeNames {
            get {
                return ResourceManager.GetString("NodeInfoUcmaMwiNotifyAttributeNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný MWI only if phone number.
        /// </summary>
        internal static string NodeInfoUcmaMwiOnlyIfPhoneNumber {
            get {
                return ResourceManager.GetString("NodeInfoUcmaMwiOnlyIfPhoneNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Attribute names.
        /// </summary>
        internal static string NodeInfoUcmaPhoneAttributeNames {
            get {
                return ResourceManager.GetString("NodeInfoUcmaPhoneAttributeNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Platform version.
        /// </summary>
        internal static string NodeInfoUcmaPlatformVersion {
            get {
                return ResourceManager.GetString("NodeInfoUcmaPlatformVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Unknown.
        /// </summary>
        internal static string NodeInfoUcmaPlatformVersionUnknown {
            get {
                return ResourceManager.GetString("NodeInfoUcmaPlatformVersionUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Online.
        /// </summary>
        internal static string NodeInfoUcmaRegUserStatusOnline {
            get {
                return ResourceManager.GetString("NodeInfoUcmaRegUserStatusOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Service version.
        /// </summary>
        internal static string NodeInfoUcmaServiceVersion {
            get {
                return ResourceManager.GetString("NodeInfoUcmaServiceVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Runtime version.
        /// </summary>
        internal static string NodeInfoUcmaSfbRuntimeCersion {
            get {
                return ResourceManager.GetString("NodeInfoUcmaSfbRuntimeCersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Enabled.
        /// </summary>
        internal static string NodeInfoUcmaTapiEnabled {
            get {
                return ResourceManager.GetString("NodeInfoUcmaTapiEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Licenses in use.
        /// </summary>
        internal static string NodeInfoUcmaTapiLicensesUsed {
            get {
                return ResourceManager.GetString("NodeInfoUcmaTapiLicensesUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný too many endpoints.
        /// </summary>
        internal static string NodeInfoUcmaTooManyEndpoints {
            get {
                return ResourceManager.GetString("NodeInfoUcmaTooManyEndpoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Anynode.
        /// </summary>
        internal static string NodeInfoUcmaTransferAnynodeAttributeName {
            get {
                return ResourceManager.GetString("NodeInfoUcmaTransferAnynodeAttributeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný S4B.
        /// </summary>
        internal static string NodeInfoUcmaTransferSfbAttributeName {
            get {
                return ResourceManager.GetString("NodeInfoUcmaTransferSfbAttributeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný User manager mode.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerMode {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Azure cache.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerModeAzureCache {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerModeAzureCache", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný LDAP cache.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerModeLdapCache {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerModeLdapCache", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný LDAP requests.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerModeLdapRequest {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerModeLdapRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný State.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerState {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný application_id.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerStateApplicationId {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerStateApplicationId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný application_name.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerStateApplicationName {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerStateApplicationName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný connect.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerStateConnectFailed {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerStateConnectFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný directory_user_id.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerStateDirectoryId {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerStateDirectoryId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný http_error.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerStateHttpError {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerStateHttpError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný LDAP.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerStateLdapFailed {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerStateLdapFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný login.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerStateLogin {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerStateLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný not_set.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerStateNotSet {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerStateNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný OK.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerStateOK {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerStateOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný password.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerStatePassword {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerStatePassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný failed.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerStateRequestUsers {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerStateRequestUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný server_error.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerStateServerError {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerStateServerError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný socket_error.
        /// </summary>
        internal static string NodeInfoUcmaUserManagerStateSocketError {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUserManagerStateSocketError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný User MWI.
        /// </summary>
        internal static string NodeInfoUcmaUsersMwi {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUsersMwi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný registered.
        /// </summary>
        internal static string NodeInfoUcmaUsersMwiRegistered {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUsersMwiRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Users without RTC.
        /// </summary>
        internal static string NodeInfoUcmaUsersNoRtc {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUsersNoRtc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Users with RTC.
        /// </summary>
        internal static string NodeInfoUcmaUsersWithRtc {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUsersWithRtc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Users with RTC &amp; phone.
        /// </summary>
        internal static string NodeInfoUcmaUsersWithRtcPhone {
            get {
                return ResourceManager.GetString("NodeInfoUcmaUsersWithRtcPhone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Voicemail dial.
        /// </summary>
        internal static string NodeInfoUcmaVoicemailDial {
            get {
                return ResourceManager.GetString("NodeInfoUcmaVoicemailDial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Voicemail notify email.
        /// </summary>
        internal static string NodeInfoUcmaVoicemailNotifyEmail {
            get {
                return ResourceManager.GetString("NodeInfoUcmaVoicemailNotifyEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný User agent.
        /// </summary>
        internal static string NodeInfoUserAgentName {
            get {
                return ResourceManager.GetString("NodeInfoUserAgentName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Registration usage.
        /// </summary>
        internal static string NodeInfoUsesRegistration {
            get {
                return ResourceManager.GetString("NodeInfoUsesRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Assign mode.
        /// </summary>
        internal static string NodeInfoWebRtcAssignMode {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcAssignMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Number (IP reg).
        /// </summary>
        internal static string NodeInfoWebRtcAssignModeNumber {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcAssignModeNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Number (IP reg - validate).
        /// </summary>
        internal static string NodeInfoWebRtcAssignModeNumberValidate {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcAssignModeNumberValidate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Username.
        /// </summary>
        internal static string NodeInfoWebRtcAssignModeUserName {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcAssignModeUserName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Authentication directory.
        /// </summary>
        internal static string NodeInfoWebRtcAuthenticationDirectory {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcAuthenticationDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Authentication directory up.
        /// </summary>
        internal static string NodeInfoWebRtcAuthenticationDirectoryUp {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcAuthenticationDirectoryUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Authentication realm.
        /// </summary>
        internal static string NodeInfoWebRtcAuthenticationRealm {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcAuthenticationRealm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Client login timeout.
        /// </summary>
        internal static string NodeInfoWebRtcClientLoginTimeout {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcClientLoginTimeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Directory name.
        /// </summary>
        internal static string NodeInfoWebRtcDirectoryName {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcDirectoryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Directory up.
        /// </summary>
        internal static string NodeInfoWebRtcDirectoryUp {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcDirectoryUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Basic auth enabled.
        /// </summary>
        internal static string NodeInfoWebRtcEnableBasicAuthentication {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcEnableBasicAuthentication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Digest algorithm MD5 enabled.
        /// </summary>
        internal static string NodeInfoWebRtcEnableDigestAlgorithmMD5 {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcEnableDigestAlgorithmMD5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Digest algorithm SHA-256 enabled.
        /// </summary>
        internal static string NodeInfoWebRtcEnableDigestAlgorithmSHA256 {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcEnableDigestAlgorithmSHA256", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Digest algorithm SHA-512 enabled.
        /// </summary>
        internal static string NodeInfoWebRtcEnableDigestAlgorithmSHA512 {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcEnableDigestAlgorithmSHA512", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Digest auth enabled.
        /// </summary>
        internal static string NodeInfoWebRtcEnableDigestAuthentication {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcEnableDigestAuthentication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Prefix.
        /// </summary>
        internal static string NodeInfoWebRtcListenPrefix {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcListenPrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Authentication directory is missing.
        /// </summary>
        internal static string NodeInfoWebRtcMissingAuthenticationDirectory {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcMissingAuthenticationDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný User directory is missing.
        /// </summary>
        internal static string NodeInfoWebRtcMissingUserDirectory {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcMissingUserDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Query session manager name.
        /// </summary>
        internal static string NodeInfoWebRtcQuerySessionName {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcQuerySessionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný TCP listen port.
        /// </summary>
        internal static string NodeInfoWebRtcTcpListenPort {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcTcpListenPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný TLS listen port.
        /// </summary>
        internal static string NodeInfoWebRtcTlsListenPort {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcTlsListenPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Transport type.
        /// </summary>
        internal static string NodeInfoWebRtcTransportType {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcTransportType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný HTTP LongPoll.
        /// </summary>
        internal static string NodeInfoWebRtcTransportTypeHttpLongPoll {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcTransportTypeHttpLongPoll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný WebSocket.
        /// </summary>
        internal static string NodeInfoWebRtcTransportTypeWebSocket {
            get {
                return ResourceManager.GetString("NodeInfoWebRtcTransportTypeWebSocket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Network Connections.
        /// </summary>
        internal static string NodeProceduresNetworkConnections {
            get {
                return ResourceManager.GetString("NodeProceduresNetworkConnections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný RTP Media Negotiation.
        /// </summary>
        internal static string NodeProceduresRtpMediaNegotiation {
            get {
                return ResourceManager.GetString("NodeProceduresRtpMediaNegotiation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Telephony.
        /// </summary>
        internal static string NodeProceduresTelephony {
            get {
                return ResourceManager.GetString("NodeProceduresTelephony", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NodeSecureAny {
            get {
                object obj = ResourceManager.GetObject("NodeSecureAny", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NodeSecureReceive {
            get {
                object obj = ResourceManager.GetObject("NodeSecureReceive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NodeSecureSend {
            get {
                object obj = ResourceManager.GetObject("NodeSecureSend", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Client Authentication.
        /// </summary>
        internal static string NodeSSCAText {
            get {
                return ResourceManager.GetString("NodeSSCAText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný CAPIC.
        /// </summary>
        internal static string NodeTypeCAPIC {
            get {
                return ResourceManager.GetString("NodeTypeCAPIC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný SIP.
        /// </summary>
        internal static string NodeTypeSIP {
            get {
                return ResourceManager.GetString("NodeTypeSIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný SIP.TeamsCloudSba.
        /// </summary>
        internal static string NodeTypeSIPTeamsCloudSba {
            get {
                return ResourceManager.GetString("NodeTypeSIPTeamsCloudSba", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný UCMA.
        /// </summary>
        internal static string NodeTypeUCMA {
            get {
                return ResourceManager.GetString("NodeTypeUCMA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný WEBRTC.
        /// </summary>
        internal static string NodeTypeWEBRTC {
            get {
                return ResourceManager.GetString("NodeTypeWEBRTC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OpenFile {
            get {
                object obj = ResourceManager.GetObject("OpenFile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OpenFileFilter {
            get {
                object obj = ResourceManager.GetObject("OpenFileFilter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OptionsHide {
            get {
                object obj = ResourceManager.GetObject("OptionsHide", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OptionsShow {
            get {
                object obj = ResourceManager.GetObject("OptionsShow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OutgoingLeft {
            get {
                object obj = ResourceManager.GetObject("OutgoingLeft", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OutgoingLeftSecure {
            get {
                object obj = ResourceManager.GetObject("OutgoingLeftSecure", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OutgoingRight {
            get {
                object obj = ResourceManager.GetObject("OutgoingRight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OutgoingRightSecure {
            get {
                object obj = ResourceManager.GetObject("OutgoingRightSecure", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Save Pcap File.
        /// </summary>
        internal static string PcapFileSaveDialogTitle {
            get {
                return ResourceManager.GetString("PcapFileSaveDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Save Pem File.
        /// </summary>
        internal static string PemFileSaveDialogTitle {
            get {
                return ResourceManager.GetString("PemFileSaveDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Landscape.
        /// </summary>
        internal static string PrinterOrientationLandscape {
            get {
                return ResourceManager.GetString("PrinterOrientationLandscape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Portrait.
        /// </summary>
        internal static string PrinterOrientationPortrait {
            get {
                return ResourceManager.GetString("PrinterOrientationPortrait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Emergency.
        /// </summary>
        internal static string PriorityEmergency {
            get {
                return ResourceManager.GetString("PriorityEmergency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Normal.
        /// </summary>
        internal static string PriorityNormal {
            get {
                return ResourceManager.GetString("PriorityNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Urgent.
        /// </summary>
        internal static string PriorityUrgent {
            get {
                return ResourceManager.GetString("PriorityUrgent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Properties {
            get {
                object obj = ResourceManager.GetObject("Properties", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Primary proxy.
        /// </summary>
        internal static string ProxyInfoPrimaty {
            get {
                return ResourceManager.GetString("ProxyInfoPrimaty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Secondary proxy.
        /// </summary>
        internal static string ProxyInfoSecondary {
            get {
                return ResourceManager.GetString("ProxyInfoSecondary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Icon
        /// </summary>
        internal static System.Drawing.Icon ReceiveIcon16x16 {
            get {
                object obj = ResourceManager.GetObject("ReceiveIcon16x16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RecordingFailed {
            get {
                object obj = ResourceManager.GetObject("RecordingFailed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RecordingFailedIgnored {
            get {
                object obj = ResourceManager.GetObject("RecordingFailedIgnored", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný All.
        /// </summary>
        internal static string RecordingFileAll {
            get {
                return ResourceManager.GetString("RecordingFileAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Master.
        /// </summary>
        internal static string RecordingFileMaster {
            get {
                return ResourceManager.GetString("RecordingFileMaster", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Multiple Files.
        /// </summary>
        internal static string RecordingFileMultiple {
            get {
                return ResourceManager.GetString("RecordingFileMultiple", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Receive.
        /// </summary>
        internal static string RecordingFileReceive {
            get {
                return ResourceManager.GetString("RecordingFileReceive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Send.
        /// </summary>
        internal static string RecordingFileSend {
            get {
                return ResourceManager.GetString("RecordingFileSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Sess. both.
        /// </summary>
        internal static string RecordingFileSessionBoth {
            get {
                return ResourceManager.GetString("RecordingFileSessionBoth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Sess. Master.
        /// </summary>
        internal static string RecordingFileSessionMaster {
            get {
                return ResourceManager.GetString("RecordingFileSessionMaster", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Sess. Slave.
        /// </summary>
        internal static string RecordingFileSessionSlave {
            get {
                return ResourceManager.GetString("RecordingFileSessionSlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Slave.
        /// </summary>
        internal static string RecordingFileSlave {
            get {
                return ResourceManager.GetString("RecordingFileSlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RecordingOk {
            get {
                object obj = ResourceManager.GetObject("RecordingOk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Files.
        /// </summary>
        internal static string RecordingTelFile {
            get {
                return ResourceManager.GetString("RecordingTelFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Mix Master.
        /// </summary>
        internal static string RecordingTelMixMaster {
            get {
                return ResourceManager.GetString("RecordingTelMixMaster", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Mix Receive.
        /// </summary>
        internal static string RecordingTelMixReceive {
            get {
                return ResourceManager.GetString("RecordingTelMixReceive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Mix Send.
        /// </summary>
        internal static string RecordingTelMixSend {
            get {
                return ResourceManager.GetString("RecordingTelMixSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Mix Sess. both.
        /// </summary>
        internal static string RecordingTelMixSessBoth {
            get {
                return ResourceManager.GetString("RecordingTelMixSessBoth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Mix Sess. Slave.
        /// </summary>
        internal static string RecordingTelMixSlave {
            get {
                return ResourceManager.GetString("RecordingTelMixSlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Multiple Files.
        /// </summary>
        internal static string RecordingTelMultiple {
            get {
                return ResourceManager.GetString("RecordingTelMultiple", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Sess. Master.
        /// </summary>
        internal static string RecordingTelSessMaster {
            get {
                return ResourceManager.GetString("RecordingTelSessMaster", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Sess. Slave.
        /// </summary>
        internal static string RecordingTelSessSlave {
            get {
                return ResourceManager.GetString("RecordingTelSessSlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Connect.
        /// </summary>
        internal static string RemoteConnect {
            get {
                return ResourceManager.GetString("RemoteConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Disconnect.
        /// </summary>
        internal static string RemoteDisconnect {
            get {
                return ResourceManager.GetString("RemoteDisconnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Icon
        /// </summary>
        internal static System.Drawing.Icon Replace16x16 {
            get {
                object obj = ResourceManager.GetObject("Replace16x16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Hledá lokalizovaný prostředek typu System.Drawing.Icon
        /// </summary>
        internal static System.Drawing.Icon ReplaceSecure16x16 {
            get {
                object obj = ResourceManager.GetObject("ReplaceSecure16x16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Prefer file information.
        /// </summary>
        internal static string RestorePreferFileInformation {
            get {
                return ResourceManager.GetString("RestorePreferFileInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Prefer local information.
        /// </summary>
        internal static string RestorePreferLocalInformation {
            get {
                return ResourceManager.GetString("RestorePreferLocalInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Accept.
        /// </summary>
        internal static string RouteAcceptTypeAccept {
            get {
                return ResourceManager.GetString("RouteAcceptTypeAccept", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Fork.
        /// </summary>
        internal static string RouteAcceptTypeFork {
            get {
                return ResourceManager.GetString("RouteAcceptTypeFork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Ignore.
        /// </summary>
        internal static string RouteAcceptTypeIgnore {
            get {
                return ResourceManager.GetString("RouteAcceptTypeIgnore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Invalid.
        /// </summary>
        internal static string RouteAcceptTypeInvalid {
            get {
                return ResourceManager.GetString("RouteAcceptTypeInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Redirect.
        /// </summary>
        internal static string RouteAcceptTypeRedirect {
            get {
                return ResourceManager.GetString("RouteAcceptTypeRedirect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Reject.
        /// </summary>
        internal static string RouteAcceptTypeReject {
            get {
                return ResourceManager.GetString("RouteAcceptTypeReject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Unknown.
        /// </summary>
        internal static string RouteAcceptTypeUnknown {
            get {
                return ResourceManager.GetString("RouteAcceptTypeUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Accept node.
        /// </summary>
        internal static string RouteInfoAcceptNode {
            get {
                return ResourceManager.GetString("RouteInfoAcceptNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Enabled.
        /// </summary>
        internal static string RouteInfoEnabled {
            get {
                return ResourceManager.GetString("RouteInfoEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Identifier.
        /// </summary>
        internal static string RouteInfoIdentifier {
            get {
                return ResourceManager.GetString("RouteInfoIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Identifier used.
        /// </summary>
        internal static string RouteInfoIdentifierUsed {
            get {
                return ResourceManager.GetString("RouteInfoIdentifierUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Name.
        /// </summary>
        internal static string RouteInfoName {
            get {
                return ResourceManager.GetString("RouteInfoName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Type.
        /// </summary>
        internal static string RouteInfoType {
            get {
                return ResourceManager.GetString("RouteInfoType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Replace type accept.
        /// </summary>
        internal static string RouteReplaceTypeAccept {
            get {
                return ResourceManager.GetString("RouteReplaceTypeAccept", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Replace type reject.
        /// </summary>
        internal static string RouteReplaceTypeReject {
            get {
                return ResourceManager.GetString("RouteReplaceTypeReject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Access token placeholder.
        /// </summary>
        internal static string RouteSvInfoAccessTokenPlaceholder {
            get {
                return ResourceManager.GetString("RouteSvInfoAccessTokenPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Base URI.
        /// </summary>
        internal static string RouteSvInfoBaseUri {
            get {
                return ResourceManager.GetString("RouteSvInfoBaseUri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Dial string placeholder.
        /// </summary>
        internal static string RouteSvInfoDialStringPlaceholder {
            get {
                return ResourceManager.GetString("RouteSvInfoDialStringPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Filter Service Provider.
        /// </summary>
        internal static string RouteSvInfoFilterCarrier {
            get {
                return ResourceManager.GetString("RouteSvInfoFilterCarrier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Filter Service Type.
        /// </summary>
        internal static string RouteSvInfoFilterLineType {
            get {
                return ResourceManager.GetString("RouteSvInfoFilterLineType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Has password.
        /// </summary>
        internal static string RouteSvInfoHasPassword {
            get {
                return ResourceManager.GetString("RouteSvInfoHasPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný HTTP client worker is up.
        /// </summary>
        internal static string RouteSvInfoHttpClientUp {
            get {
                return ResourceManager.GetString("RouteSvInfoHttpClientUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Last response code.
        /// </summary>
        internal static string RouteSvInfoLastResponseCode {
            get {
                return ResourceManager.GetString("RouteSvInfoLastResponseCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Name.
        /// </summary>
        internal static string RouteSvInfoName {
            get {
                return ResourceManager.GetString("RouteSvInfoName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný NumVal request URI.
        /// </summary>
        internal static string RouteSvInfoNumvalRequestUri {
            get {
                return ResourceManager.GetString("RouteSvInfoNumvalRequestUri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Profile.
        /// </summary>
        internal static string RouteSvInfoProfile {
            get {
                return ResourceManager.GetString("RouteSvInfoProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Profile NumVerify.
        /// </summary>
        internal static string RouteSvInfoProfileNumVerify {
            get {
                return ResourceManager.GetString("RouteSvInfoProfileNumVerify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Hledá lokalizovaný řetězec podobný Profile RPV active.
        /// </summary>
        internal static string RouteSvInfoProfileRpvActive {
            get {
                return ResourceManager.GetString("RouteSvInfoProfileRpvActive", resourceCulture);
            }
        }
    }
}
