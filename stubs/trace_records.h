/*
 * Part of the stand-in for the native trace library (see trace_library.c): the records that the
 * library hands to the program's callbacks, field for field as Mono marshals the structs that
 * src/NativeCode/Wrapper.cs declares (Pack=4, Boolean as a 4-byte BOOL, enums as 4-byte integers,
 * ByValTStr and ByValArray inline at their SizeConst). Each list gives one record's fields in
 * order as X(R, Type, Field, Size); trace_library.c builds from it both the C struct and the field
 * table by which the trace text format is read and written.
 * Two fields carry a neutral name here (TerminateBySystem, UcmaTransferToSystemRerouteAttributeName);
 * they keep their place.
 */

#define TRACE_MAX_IP_ADDR_LEN            100
#define TRACE_MAX_ADDR_LEN               256
#define TRACE_MAX_ADDR_LIST_LEN          512
#define TRACE_MAX_NODE_LEN               256
#define TRACE_MAX_ROUTE_LEN              256
#define TRACE_MAX_NAME_LEN               256
#define TRACE_MAX_REG_NAME_LEN           256
#define TRACE_MAX_FILE_NAME_LEN          256
#define TRACE_MAX_UUID_LEN               40
#define TRACE_VERSION_LEN                9
#define TRACE_MAX_TEXT_LEN               1024

#define TraceCpuInfo_FIELDS(X, R) \
	X(R, U32, CpuLoad, 0) \
	X(R, U32, PeakCpuLoad, 0) \
	X(R, U32, MemoryLoad, 0) \
	X(R, U64, StartTimeStamp, 0) \
	X(R, U64, EndTimeStamp, 0) \

#define TraceDiskInfo_FIELDS(X, R) \
	X(R, U64, Total, 0) \
	X(R, U64, MinumumAvailable, 0) \
	X(R, U32, PeakLoad, 0) \
	X(R, STR, Path, TRACE_MAX_FILE_NAME_LEN) \

#define TraceDialStringDirectory_FIELDS(X, R) \
	X(R, ENUM, Type, 0) \
	X(R, STR, Identifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, Name, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, ObjectRecordName, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, BaseStreamName, TRACE_MAX_NAME_LEN) \
	X(R, I32, BaseStreamIndex, 0) \
	X(R, I64, BaseStreamTimestamp, 0) \
	X(R, BYTES, NumberFieldNames, TRACE_MAX_NAME_LEN) \
	X(R, I32, CacheDurationUsers, 0) \
	X(R, I32, MaxEnumEntries, 0) \
	X(R, BOOL, OauthAutoRefresh, 0) \
	X(R, I32, PageSize, 0) \
	X(R, ENUM, Version, 0) \
	X(R, BYTES, ApplicationId, TRACE_MAX_NAME_LEN) \
	X(R, BOOL, CacheGroups, 0) \
	X(R, I32, CacheDurationGroups, 0) \
	X(R, BOOL, CacheLicenses, 0) \
	X(R, I32, CacheDurationLicenses, 0) \
	X(R, ENUM, AuthenticationState, 0) \
	X(R, BYTES, OauthErrorDescription, TRACE_MAX_TEXT_LEN) \
	X(R, ENUM, CacheState, 0) \
	X(R, I32, SearchCount, 0) \
	X(R, I32, SearchErrors, 0) \
	X(R, U64, LastSearch, 0) \
	X(R, BOOL, UserSearchError, 0) \
	X(R, ENUM, SearchError, 0) \
	X(R, BYTES, SearchErrorCode, TRACE_MAX_TEXT_LEN) \
	X(R, BYTES, SearchErrorMessage, TRACE_MAX_TEXT_LEN) \
	X(R, BYTES, ApplicationName, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, ClientId, TRACE_MAX_NAME_LEN) \
	X(R, BOOL, ClientSecretSet, 0) \
	X(R, ENUM, GrantType, 0) \
	X(R, BYTES, HostName, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, ResourceUrl, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, Filter, TRACE_MAX_TEXT_LEN) \
	X(R, ENUM, FilterState, 0) \
	X(R, BYTES, FilterErrorText, TRACE_MAX_TEXT_LEN) \
	X(R, I32, FilterErrorPosition, 0) \
	X(R, I32, TotalUserCount, 0) \
	X(R, I32, DirectoryUserCount, 0) \
	X(R, I32, DirectoryUserWithPhoneNumberCount, 0) \
	X(R, ENUM, DiagnosticMode, 0) \
	X(R, ENUM, SipAuthAccessMode, 0) \
	X(R, ENUM, SipRegAccessMode, 0) \
	X(R, ENUM, ProvisioningAccessMode, 0) \
	X(R, BYTES, NetworkController, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, NetworkInterface, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, NetworkDescription, TRACE_MAX_NAME_LEN) \
	X(R, STR, NetworkLayer2Addresses, TRACE_MAX_ADDR_LIST_LEN) \
	X(R, STR, NetworkLayer3Networks, TRACE_MAX_ADDR_LIST_LEN) \
	X(R, STR, NetworkUnicastAddresses, TRACE_MAX_ADDR_LIST_LEN) \
	X(R, ENUM, NetworkCfgIpAddressType, 0) \
	X(R, STR, NetworkCfgIpAddress, TRACE_MAX_IP_ADDR_LEN) \
	X(R, STR, NetworkActiveIpAddress, TRACE_MAX_IP_ADDR_LEN) \
	X(R, U64, NetworkTxLinkSpeed, 0) \
	X(R, U64, NetworkRxLinkSpeed, 0) \
	X(R, ENUM, NetworkDuplexState, 0) \
	X(R, BOOL, NetworkUp, 0) \
	X(R, U32, NetworkErrors, 0) \
	X(R, ENUM, DatabaseType, 0) \
	X(R, BYTES, DatabaseName, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, DatabaseLocation, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, DatabaseHostName, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, DatabaseUserName, TRACE_MAX_NAME_LEN) \
	X(R, BOOL, DatabaseHasPassword, 0) \
	X(R, BOOL, DatabaseOpen, 0) \
	X(R, BOOL, DatabaseError, 0) \
	X(R, BYTES, DatabaseLastErrorText, TRACE_MAX_NAME_LEN) \
	X(R, ENUM, LdapDefaults, 0) \
	X(R, ENUM, LdapSeachScope, 0) \
	X(R, BYTES, LdapConnectionName, TRACE_MAX_NAME_LEN) \
	X(R, BOOL, LdapConnectionUp, 0) \
	X(R, BOOL, LdapLastSearchFailed, 0) \
	X(R, I32, LdapSearchFailedCount, 0) \
	X(R, I32, LdapSearchSuccessCount, 0) \
	X(R, BYTES, LdapBase, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, LdapDialStringAttrName, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, LdapDialStringPlaceholder, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, LdapDialStringFilter, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, LdapDisplayNameAttrName, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, LdapSipAuthUserPlaceholder, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, LdapSipAuthUserFilter, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, LdapUsernameAttrName, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, LdapPasswordAttrName, TRACE_MAX_NAME_LEN) \
	X(R, ENUM, LdapSipRegistrationInfoFormat, 0) \
	X(R, BYTES, LdapSipRegistrationAttrName, TRACE_MAX_NAME_LEN) \
	X(R, ENUM, LdapProvisioningInfoFormat, 0) \
	X(R, BYTES, LdapProvisioningAttrName, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, LdapProvisioningPlaceholder, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, LdapProvisioningFilter, TRACE_MAX_NAME_LEN) \
	X(R, BOOL, LdapRewriteQueryAddress, 0) \
	X(R, BOOL, LdapRewriteResultAddress, 0) \

#define TraceFirewallInfo_FIELDS(X, R) \
	X(R, STR, Identifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, Name, TRACE_MAX_NAME_LEN) \
	X(R, BOOL, Enabled, 0) \
	X(R, BOOL, WasDisabled, 0) \
	X(R, BOOL, WasEnabled, 0) \

#define TraceInFilterNotify_FIELDS(X, R) \
	X(R, STR, LocalAddress, TRACE_MAX_IP_ADDR_LEN) \
	X(R, STR, FilteredAddress, TRACE_MAX_IP_ADDR_LEN) \
	X(R, BOOL, Tcp, 0) \
	X(R, I32, StreamIndex, 0) \
	X(R, U64, StreamCreateTimestamp, 0) \
	X(R, STR, StreamIdentifier, TRACE_MAX_NAME_LEN) \
	X(R, I32, StreamPropertyIndex, 0) \

#define TraceHeaderData_FIELDS(X, R) \
	X(R, STR, ProductName, TRACE_MAX_NAME_LEN) \
	X(R, U32, VersionMajor, 0) \
	X(R, U32, VersionMinor, 0) \
	X(R, U32, Release, 0) \
	X(R, STR, Variant, TRACE_MAX_NAME_LEN) \
	X(R, STR, OperatingSystem, TRACE_MAX_NAME_LEN) \
	X(R, STR, OperatingSystemInfo, TRACE_MAX_NAME_LEN) \
	X(R, STR, Hardware, TRACE_MAX_NAME_LEN) \
	X(R, STR, CpuInfo, TRACE_MAX_NAME_LEN) \
	X(R, STR, ComputerName, TRACE_MAX_NAME_LEN) \
	X(R, STR, ApplicationFriendlyName, TRACE_MAX_NAME_LEN) \
	X(R, STR, ApplicationIdentifier, TRACE_MAX_NAME_LEN) \
	X(R, STR, ApplicationVersionString, TRACE_MAX_NAME_LEN) \
	X(R, U64, StartTimeService, 0) \
	X(R, U64, ReferenceTicks, 0) \
	X(R, U64, TicksPerDay, 0) \
	X(R, U32, ReferenceYear, 0) \
	X(R, U32, ReferenceMonth, 0) \
	X(R, U32, ReferenceDay, 0) \
	X(R, U32, ReferenceHour, 0) \
	X(R, U32, ReferenceMinute, 0) \
	X(R, U32, ReferenceSecond, 0) \
	X(R, I32, UtcDiffMilliseconds, 0) \
	X(R, NENUM, MarkedFlag, TraceFlagsNames) \
	X(R, NENUM, HighVolumeFlag, TraceFlagsNames) \
	X(R, NENUM, PayloadFlag, TraceFlagsNames) \
	X(R, NENUM, ConfigFlag, TraceFlagsNames) \
	X(R, NENUM, ConfigDefaultsFlag, TraceFlagsNames) \
	X(R, NENUM, ConfigPrivateFlag, TraceFlagsNames) \
	X(R, STR, TraceVersion, TRACE_VERSION_LEN) \
	X(R, STR, TraceFileIdentifier, TRACE_MAX_UUID_LEN) \
	X(R, BOOL, SupportsUserSettings, 0) \
	X(R, U64, StartTimeTrace, 0) \

#define TraceLdapConnection_FIELDS(X, R) \
	X(R, STR, Identifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, Name, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, ObjectRecordName, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, BaseStreamName, TRACE_MAX_NAME_LEN) \
	X(R, I32, BaseStreamIndex, 0) \
	X(R, I64, BaseStreamTimestamp, 0) \
	X(R, ENUM, State, 0) \
	X(R, BYTES, HostAddress, TRACE_MAX_NAME_LEN) \
	X(R, I32, HostPort, 0) \
	X(R, BYTES, UserAddress, TRACE_MAX_NAME_LEN) \
	X(R, ENUM, EncryptionType, 0) \
	X(R, U64, EstablishTime, 0) \
	X(R, U64, LastSearchTime, 0) \
	X(R, I32, CachedItems, 0) \
	X(R, I32, SearchCount, 0) \
	X(R, I32, MaxReconnectInterval, 0) \
	X(R, I32, MaxCacheDuration, 0) \
	X(R, I32, PageSize, 0) \
	X(R, I32, Result, 0) \
	X(R, BYTES, ResultText, TRACE_MAX_NAME_LEN) \
	X(R, I32, ErrorConditions, 0) \
	X(R, I32, WarningDelayMilliseconds, 0) \
	X(R, I32, CriticalDelayMilliseconds, 0) \
	X(R, I32, WarningExecutionMilliseconds, 0) \
	X(R, I32, CriticalExecutionMilliseconds, 0) \
	X(R, I32, DelayWarningOccurences, 0) \
	X(R, I32, DelayCriticalOccurences, 0) \
	X(R, I32, ExecutionWarningOccurences, 0) \
	X(R, I32, ExecutionCriticalOccurences, 0) \
	X(R, I32, DelayPeakMilliseconds, 0) \
	X(R, I32, ExecutionPeakMilliseconds, 0) \

#define TraceLicense_FIELDS(X, R) \
	X(R, STR, Identifier, TRACE_MAX_NAME_LEN) \
	X(R, STR, SequenceIdentifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, Comment, TRACE_MAX_ROUTE_LEN) \
	X(R, BYTES, Product, TRACE_MAX_ROUTE_LEN) \
	X(R, BYTES, Application, TRACE_MAX_ROUTE_LEN) \
	X(R, BYTES, LodKey, TRACE_MAX_ROUTE_LEN) \
	X(R, BOOL, DemoMode, 0) \
	X(R, ENUM, State, 0) \
	X(R, U32, TelRtSessions, 0) \
	X(R, U32, TelStiSessions, 0) \
	X(R, U32, G722DecoderSessions, 0) \
	X(R, U32, G722EncoderSessions, 0) \
	X(R, U32, G729DecoderSessions, 0) \
	X(R, U32, G729EncoderSessions, 0) \
	X(R, U32, OpusDecoderSessions, 0) \
	X(R, U32, OpusEncoderSessions, 0) \
	X(R, U32, TapiUserSessions, 0) \
	X(R, U32, RecSessions, 0) \
	X(R, U32, TelteamsSiteSessions, 0) \
	X(R, U32, WebrtcClients, 0) \
	X(R, U32, AudioDeviceRxChannels, 0) \
	X(R, U32, AudioDeviceTxChannels, 0) \
	X(R, U32, SscaCalls, 0) \
	X(R, U64, UTCValidFrom, 0) \
	X(R, U64, UTCValidUntil, 0) \
	X(R, U64, UTCSusValidUntil, 0) \
	X(R, U64, UTCSequenceTime, 0) \

#define TraceStreamInfo_FIELDS(X, R) \
	X(R, I32, StreamIndex, 0) \
	X(R, U64, StreamTimestamp, 0) \

#define TraceCertificate_FIELDS(X, R) \
	X(R, STR, Identifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, Name, TRACE_MAX_ADDR_LEN) \
	X(R, U64, UTCValidFrom, 0) \
	X(R, U64, UTCValidUntil, 0) \
	X(R, BYTES, IssuerCountry, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, IssuerCommonName, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, IssuerState, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, IssuerLocality, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, IssuerOrganization, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, IssuerOrganizationUnit, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, SubjectCountry, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, SubjectCommonName, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, SubjectState, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, SubjectLocality, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, SubjectOrganization, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, SubjectOrganizationUnit, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, SerialNumber, TRACE_MAX_ADDR_LEN) \
	X(R, BOOL, UsedAsDigitalTrust, 0) \
	X(R, BOOL, UsedAsDigitalIdentity, 0) \
	X(R, BOOL, AcmeBased, 0) \
	X(R, BOOL, CertificateAuthority, 0) \
	X(R, U32, SecurityProfileCount, 0) \
	X(R, PTR, SecurityProfiles, 0) \
	X(R, U32, SansCount, 0) \
	X(R, PTR, Sans, 0) \

#define TraceMemoryInfo_FIELDS(X, R) \
	X(R, U64, Total, 0) \
	X(R, U64, MinumumAvailable, 0) \
	X(R, U32, PeakLoad, 0) \

#define TraceMessageWaitingNotify_FIELDS(X, R) \
	X(R, STR, NodeIdentifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, NodeName, TRACE_MAX_NAME_LEN) \
	X(R, STR, Identifier, TRACE_MAX_NAME_LEN) \
	X(R, STR, DestinationAddress, TRACE_MAX_IP_ADDR_LEN) \
	X(R, STR, SourceAddress, TRACE_MAX_IP_ADDR_LEN) \
	X(R, BOOL, MessagesWaiting, 0) \
	X(R, I32, ResponseCode, 0) \
	X(R, BOOL, IsSuccess, 0) \
	X(R, I32, StreamIndex, 0) \
	X(R, U64, StreamTimestamp, 0) \

#define TraceNetworkInterface_FIELDS(X, R) \
	X(R, STR, Identifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, SystemIdentifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, NetworkDescription, TRACE_MAX_NAME_LEN) \
	X(R, STR, NetworkLayer2Addresses, TRACE_MAX_ADDR_LIST_LEN) \
	X(R, STR, NetworkLayer3Networks, TRACE_MAX_ADDR_LIST_LEN) \
	X(R, STR, NetworkUnicastAddresses, TRACE_MAX_ADDR_LIST_LEN) \
	X(R, U64, NetworkTxLinkSpeed, 0) \
	X(R, U64, NetworkRxLinkSpeed, 0) \
	X(R, U32, Mtu, 0) \
	X(R, BOOL, NetworkUp, 0) \
	X(R, U32, NetworkDownConditions, 0) \

#define TraceNode_FIELDS(X, R) \
	X(R, STR, TelNodeIdentifier, TRACE_MAX_NAME_LEN) \
	X(R, STR, NodeIdentifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, TelNodeName, TRACE_MAX_ROUTE_LEN) \
	X(R, BYTES, NodeName, TRACE_MAX_ROUTE_LEN) \
	X(R, BYTES, UserAgentName, TRACE_MAX_NODE_LEN) \
	X(R, BYTES, SipTransportName, TRACE_MAX_NODE_LEN) \
	X(R, BYTES, BaseStreamName, TRACE_MAX_NAME_LEN) \
	X(R, I32, BaseStreamIndex, 0) \
	X(R, I64, BaseStreamTimestamp, 0) \
	X(R, ENUM, Type, 0) \
	X(R, BOOL, Enabled, 0) \
	X(R, BOOL, Removed, 0) \
	X(R, I32, MaximumSessions, 0) \
	X(R, I32, MaximumIncomingSessions, 0) \
	X(R, I32, MaximumOutgoingSessions, 0) \
	X(R, U32, SipUdpPort, 0) \
	X(R, U32, SipTcpPort, 0) \
	X(R, U32, SipTlsPort, 0) \
	X(R, BOOL, SipUdpEnabled, 0) \
	X(R, BOOL, SipTcpEnabled, 0) \
	X(R, BOOL, SipTlsEnabled, 0) \
	X(R, BOOL, SipSrvEnabled, 0) \
	X(R, U32, SipReceivedOptionsSuccess, 0) \
	X(R, U32, SipReceivedOptionsFailed, 0) \
	X(R, U32, SipSendOptionsSuccess, 0) \
	X(R, U32, SipSendOptionsFailed, 0) \
	X(R, BOOL, NatTraversalEnabled, 0) \
	X(R, ENUM, SipTransportState, 0) \
	X(R, U32, SipTransportErrors, 0) \
	X(R, ENUM, SipNodeState, 0) \
	X(R, U32, SipNodeDownConditions, 0) \
	X(R, U32, SipTransportConnectionsConfigured, 0) \
	X(R, U32, SipTransportConnectionsNotAllUp, 0) \
	X(R, U32, SipTransportConnectionsMaxUp, 0) \
	X(R, U32, SipTransportConnectionsMaxDown, 0) \
	X(R, U32, SipTransportConnectionsMaxDownCondition, 0) \
	X(R, U32, Registrations, 0) \
	X(R, U32, RegisteredClients, 0) \
	X(R, BYTES, NetworkController, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, NetworkInterface, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, NetworkDescription, TRACE_MAX_NAME_LEN) \
	X(R, STR, NetworkLayer2Addresses, TRACE_MAX_ADDR_LIST_LEN) \
	X(R, STR, NetworkLayer3Networks, TRACE_MAX_ADDR_LIST_LEN) \
	X(R, STR, NetworkUnicastAddresses, TRACE_MAX_ADDR_LIST_LEN) \
	X(R, ENUM, NetworkCfgIpAddressType, 0) \
	X(R, STR, NetworkCfgIpAddress, TRACE_MAX_IP_ADDR_LEN) \
	X(R, STR, NetworkActiveIpAddress, TRACE_MAX_IP_ADDR_LEN) \
	X(R, U64, NetworkTxLinkSpeed, 0) \
	X(R, U64, NetworkRxLinkSpeed, 0) \
	X(R, ENUM, NetworkDuplexState, 0) \
	X(R, I32, UdpPortCount, 0) \
	X(R, I32, UdpPortMaxInUse, 0) \
	X(R, I32, TcpPortCount, 0) \
	X(R, I32, TcpPortMaxInUse, 0) \
	X(R, BOOL, NetworkUp, 0) \
	X(R, U32, NetworkErrors, 0) \
	X(R, BOOL, IsRegistrarStackAttached, 0) \
	X(R, BOOL, IsRegistrarAttached, 0) \
	X(R, BYTES, RegistrarName, TRACE_MAX_NAME_LEN) \
	X(R, U32, CapiController, 0) \
	X(R, BYTES, CapiDevice, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, CapiManufacturer, TRACE_MAX_NAME_LEN) \
	X(R, ENUM, CapiProtocol, 0) \
	X(R, STR, UcmaServiceVersion, TRACE_MAX_NAME_LEN) \
	X(R, U32, UcmaPlatformVersion, 0) \
	X(R, BYTES, UcmaSfbCoreRuntimeVersion, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, UcmaApplicationId, TRACE_MAX_ADDR_LEN) \
	X(R, BOOL, UcmaRegisteredUserStatusOnline, 0) \
	X(R, BOOL, UcmaDisableNumberMatchByExtension, 0) \
	X(R, BOOL, UcmaDisableCallingNumberConversion, 0) \
	X(R, BOOL, UcmaDiscardUnknownDestination, 0) \
	X(R, BYTES, UcmaAutoAttendantNumber, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, UcmaPhoneAttributeNames, TRACE_MAX_ADDR_LEN) \
	X(R, ENUM, UcmaTransferDirection, 0) \
	X(R, BYTES, UcmaTransferToUcmaRerouteAttributeName, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, UcmaTransferToSystemRerouteAttributeName, TRACE_MAX_ADDR_LEN) \
	X(R, BOOL, UcmaVoicemailDial, 0) \
	X(R, BOOL, UcmaVoicemailSuppressNotification, 0) \
	X(R, BOOL, UcmaMwiEnabled, 0) \
	X(R, BOOL, UcmaMwiFilterByAttributeNames, 0) \
	X(R, BYTES, UcmaMwiCustomLdapFilter, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, UcmaMwiNotifyAttributeNames, TRACE_MAX_ADDR_LEN) \
	X(R, U32, UcmaActiveDirectoryRefreshInterval, 0) \
	X(R, ENUM, UcmaUserManagerMode, 0) \
	X(R, BYTES, UcmaAzureTenantName, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, UcmaAzureTenantId, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, UcmaAzureClientId, TRACE_MAX_ADDR_LEN) \
	X(R, BOOL, UcmaAzureClientSecretSet, 0) \
	X(R, BOOL, UcmaTapiEnabled, 0) \
	X(R, BOOL, UcmaApplicationStarted, 0) \
	X(R, BYTES, UcmaApplicationSipUri, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, UcmaApplicationPhoneNumber, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, UcmaApplicationDisplayName, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, UcmaApplicationProxyHost, TRACE_MAX_ADDR_LEN) \
	X(R, U32, UcmaApplicationProxyPort, 0) \
	X(R, U32, UcmaApplicationListeningPort, 0) \
	X(R, BYTES, UcmaApplicationLocalHostName, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, UcmaApplicationLocalAddresses, TRACE_MAX_ADDR_LEN) \
	X(R, U32, UcmaApplicationTooManyEndpointsConditions, 0) \
	X(R, ENUM, UcmaApplicationFailureReason, 0) \
	X(R, BYTES, UcmaApplicationFailureText, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, UcmaIpcIpAddress, TRACE_MAX_IP_ADDR_LEN) \
	X(R, U32, UcmaIpcPort, 0) \
	X(R, ENUM, UcmaIpcTransport, 0) \
	X(R, BOOL, UcmaIpcConnected, 0) \
	X(R, U32, UcmaIpcConnectAttempts, 0) \
	X(R, ENUM, UcmaUserManagerState, 0) \
	X(R, U32, UcmaUsersWithRtcAccount, 0) \
	X(R, U32, UcmaUsersWithRtcAccountPhone, 0) \
	X(R, U32, UcmaUsersNoRtcAccount, 0) \
	X(R, U32, UcmaUsersMessageWaiting, 0) \
	X(R, U32, UcmaUsersMessageWaitingRegistered, 0) \
	X(R, U32, UcmaContactCommonAreaPhones, 0) \
	X(R, U64, UcmaUsersLastChangeNotify, 0) \
	X(R, U64, UcmaUsersLastRefresh, 0) \
	X(R, U32, UcmaUsersLastRefreshDuration, 0) \
	X(R, U32, UcmaTapiUserLicensesInUse, 0) \
	X(R, U32, UcmaEndpointsConfigured, 0) \
	X(R, U32, UcmaEndpointsActive, 0) \
	X(R, BOOL, TelTeamsStackUsed, 0) \
	X(R, ENUM, TelTeamsStackCloudRouteState, 0) \
	X(R, U32, TelTeamsStackCloudRouteDownConditions, 0) \
	X(R, ENUM, TelTeamsStackSbaRouteState, 0) \
	X(R, U32, TelTeamsStackSbaRouteDownConditions, 0) \
	X(R, ENUM, WebRtcAssignMode, 0) \
	X(R, BYTES, WebRtcUserDirectory, TRACE_MAX_ADDR_LEN) \
	X(R, BOOL, WebRtcUserDirectoryUp, 0) \
	X(R, I32, WebRtcClientLoginTimeoutSeconds, 0) \
	X(R, ENUM, WebRtcTransportType, 0) \
	X(R, BYTES, WebRtcListenPrefix, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, WebRtcQuerySessionName, TRACE_MAX_ADDR_LEN) \
	X(R, I32, WebRtcTcpListenPort, 0) \
	X(R, I32, WebRtcTlsListenPort, 0) \
	X(R, BYTES, WebRtcAuthenticationRealm, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, WebRtcUserAuthenticationDirectoryName, TRACE_MAX_ADDR_LEN) \
	X(R, BOOL, WebRtcUserAuthenticationDirectoryUp, 0) \
	X(R, BOOL, WebRtcEnableBasicAuthentication, 0) \
	X(R, BOOL, WebRtcEnableDigestAuthentication, 0) \
	X(R, BOOL, WebRtcEnableDigestAlgorithmSHA512, 0) \
	X(R, BOOL, WebRtcEnableDigestAlgorithmSHA256, 0) \
	X(R, BOOL, WebRtcEnableDigestAlgorithmMD5, 0) \

#define TraceProxySide_FIELDS(X, R) \
	X(R, BYTES, NetworkController, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, NetworkInterface, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, NetworkDescription, TRACE_MAX_NAME_LEN) \
	X(R, STR, NetworkLayer2Addresses, TRACE_MAX_ADDR_LIST_LEN) \
	X(R, STR, NetworkLayer3Networks, TRACE_MAX_ADDR_LIST_LEN) \
	X(R, STR, NetworkUnicastAddresses, TRACE_MAX_ADDR_LIST_LEN) \
	X(R, ENUM, NetworkCfgIpAddressType, 0) \
	X(R, STR, NetworkCfgIpAddress, TRACE_MAX_IP_ADDR_LEN) \
	X(R, STR, NetworkActiveIpAddress, TRACE_MAX_IP_ADDR_LEN) \
	X(R, U64, NetworkTxLinkSpeed, 0) \
	X(R, U64, NetworkRxLinkSpeed, 0) \
	X(R, ENUM, NetworkDuplexState, 0) \
	X(R, I32, UdpPortCount, 0) \
	X(R, I32, UdpPortMaxInUse, 0) \
	X(R, I32, TcpPortCount, 0) \
	X(R, I32, TcpPortMaxInUse, 0) \
	X(R, BOOL, NetworkUp, 0) \
	X(R, U32, NetworkErrors, 0) \
	X(R, BYTES, Name, TRACE_MAX_NAME_LEN) \
	X(R, U32, SipUdpPort, 0) \
	X(R, U32, SipTcpPort, 0) \
	X(R, U32, SipTlsPort, 0) \
	X(R, BOOL, SipUdpEnabled, 0) \
	X(R, BOOL, SipTcpEnabled, 0) \
	X(R, BOOL, SipTlsEnabled, 0) \
	X(R, BOOL, SipSrvEnabled, 0) \
	X(R, BOOL, NatTraversalEnabled, 0) \
	X(R, U32, SipReceivedOptionsSuccess, 0) \
	X(R, U32, SipReceivedOptionsFailed, 0) \
	X(R, U32, SipSendOptionsSuccess, 0) \
	X(R, U32, SipSendOptionsFailed, 0) \
	X(R, ENUM, SipTransportState, 0) \
	X(R, U32, SipTransportErrors, 0) \
	X(R, U32, SipTransportConnectionsConfigured, 0) \
	X(R, U32, SipTransportConnectionsNotAllUp, 0) \
	X(R, U32, SipTransportConnectionsMaxUp, 0) \
	X(R, U32, SipTransportConnectionsMaxDown, 0) \
	X(R, U32, SipTransportConnectionsMaxDownCondition, 0) \

#define TraceProxy_FIELDS(X, R) \
	X(R, STR, Identifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, Name, TRACE_MAX_NAME_LEN) \
	X(R, SUB, Primary, TraceProxySide) \
	X(R, SUB, Secondary, TraceProxySide) \

#define TraceRegisteredClient_FIELDS(X, R) \
	X(R, STR, RegistrarIdentifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, RegistrarName, TRACE_MAX_ROUTE_LEN) \
	X(R, STR, Identifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, RegisteredDialString, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, RegisteredDisplayName, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, BindingAddressIri, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, BindingAddressName, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, CallId, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, RequestIpAddress, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, RequestUserAgent, TRACE_MAX_ADDR_LEN) \
	X(R, U64, RegisterTime, 0) \
	X(R, U64, UpdateTime, 0) \
	X(R, U64, ExpiresTime, 0) \
	X(R, I32, RegistrarRegistrationStreamIndex, 0) \
	X(R, BOOL, IsEnded, 0) \
	X(R, BOOL, IsError, 0) \
	X(R, BOOL, IsWebRtcClient, 0) \

#define TraceRegistration_FIELDS(X, R) \
	X(R, STR, NodeIdentifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, NodeName, TRACE_MAX_NAME_LEN) \
	X(R, STR, Identifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, RegistrarAddress, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, RegistrarPublicAddress, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, RegistrarPublicName, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, RegistrarContactAddress, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, RegistrarContactName, TRACE_MAX_NAME_LEN) \
	X(R, BOOL, IsRegistered, 0) \
	X(R, U32, RegistrationErrors, 0) \
	X(R, I32, SipUaRegistrationStreamIndex, 0) \
	X(R, BOOL, Detached, 0) \

#define TraceRoute_FIELDS(X, R) \
	X(R, STR, DomainIdentifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, DomainName, TRACE_MAX_NAME_LEN) \
	X(R, STR, Identifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, Name, TRACE_MAX_NAME_LEN) \
	X(R, BOOL, Enabled, 0) \
	X(R, ENUM, RouteType, 0) \
	X(R, BYTES, AcceptStack, TRACE_MAX_NAME_LEN) \

#define TraceRouteSupervision_FIELDS(X, R) \
	X(R, ENUM, Type, 0) \
	X(R, STR, Identifier, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, Name, TRACE_MAX_ROUTE_LEN) \
	X(R, BYTES, ObjectRecordName, TRACE_MAX_ROUTE_LEN) \
	X(R, BYTES, BaseStreamName, TRACE_MAX_NAME_LEN) \
	X(R, I32, BaseStreamIndex, 0) \
	X(R, I64, BaseStreamTimestamp, 0) \
	X(R, BYTES, BaseUri, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, Username, TRACE_MAX_ROUTE_LEN) \
	X(R, BOOL, HasPassword, 0) \
	X(R, I32, ValidationInterval, 0) \
	X(R, ENUM, RoutingType, 0) \
	X(R, BYTES, AccessTokenPlaceholder, TRACE_MAX_ROUTE_LEN) \
	X(R, BYTES, DialStringPlaceholder, TRACE_MAX_ROUTE_LEN) \
	X(R, ENUM, Profile, 0) \
	X(R, BOOL, FilterLineType, 0) \
	X(R, BOOL, FilterCarrier, 0) \
	X(R, BOOL, HttpClientUp, 0) \
	X(R, ENUM, HttpClientInState, 0) \
	X(R, I32, LastQueryResponseCode, 0) \
	X(R, BYTES, NetworkController, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, NetworkInterface, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, NetworkDescription, TRACE_MAX_NAME_LEN) \
	X(R, STR, NetworkLayer2Addresses, TRACE_MAX_ADDR_LIST_LEN) \
	X(R, STR, NetworkLayer3Networks, TRACE_MAX_ADDR_LIST_LEN) \
	X(R, STR, NetworkUnicastAddresses, TRACE_MAX_ADDR_LIST_LEN) \
	X(R, ENUM, NetworkCfgIpAddressType, 0) \
	X(R, STR, NetworkCfgIpAddress, TRACE_MAX_IP_ADDR_LEN) \
	X(R, STR, NetworkActiveIpAddress, TRACE_MAX_IP_ADDR_LEN) \
	X(R, U64, NetworkTxLinkSpeed, 0) \
	X(R, U64, NetworkRxLinkSpeed, 0) \
	X(R, ENUM, NetworkDuplexState, 0) \
	X(R, BOOL, NetworkUp, 0) \
	X(R, U32, NetworkErrors, 0) \
	X(R, BYTES, UsrDirectoryName, TRACE_MAX_NAME_LEN) \
	X(R, BOOL, UsrDirectoryUp, 0) \

#define TraceSan_FIELDS(X, R) \
	X(R, BYTES, Name, TRACE_MAX_ADDR_LEN) \

#define TraceSecProfile_FIELDS(X, R) \
	X(R, BYTES, Name, TRACE_MAX_ROUTE_LEN) \

#define TraceSession_FIELDS(X, R) \
	X(R, U32, MemberCount, 0) \
	X(R, U32, SessionId, 0) \
	X(R, BOOL, Update, 0) \
	X(R, U32, CpuUsagePeak, 0) \
	X(R, U32, CpuUsageAverage, 0) \
	X(R, U32, MemoryUsagePeak, 0) \
	X(R, U32, MemoryUsageAverage, 0) \
	X(R, U32, InUseSessions, 0) \
	X(R, BOOL, ContainsStart, 0) \
	X(R, I32, SigProposalStreamIndex, 0) \
	X(R, U64, SigProposalStreamTimestamp, 0) \
	X(R, I32, SigSessionStreamIndex, 0) \
	X(R, U64, SigSessionStreamTimestamp, 0) \
	X(R, BOOL, ReplacesSession, 0) \
	X(R, U32, ReplacedBySessionId, 0) \
	X(R, BOOL, ReplacedFirstSession, 0) \
	X(R, BOOL, IsSSCA, 0) \
	X(R, BOOL, IsSSCAIncoming, 0) \
	X(R, ENUM, RecordingMode, 0) \
	X(R, I32, TelRecordings, 0) \
	X(R, I32, FileRecordings, 0) \
	X(R, BOOL, ContainsParallelCalls, 0) \
	X(R, STR, TagDefinitionSetIdentifier, TRACE_MAX_UUID_LEN) \
	X(R, PTR, Members, 0) \

#define TraceSessionMember_FIELDS(X, R) \
	X(R, U64, StartTime, 0) \
	X(R, U64, ConnectTime, 0) \
	X(R, U64, EndTime, 0) \
	X(R, I32, StartTimezoneSeconds, 0) \
	X(R, I32, ConnectTimezoneSeconds, 0) \
	X(R, I32, EndTimezoneSeconds, 0) \
	X(R, U32, Duration, 0) \
	X(R, U32, Result, 0) \
	X(R, U32, CloseStatus, 0) \
	X(R, BOOL, UsesRouteSupervision, 0) \
	X(R, BYTES, Node, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, Route, TRACE_MAX_ROUTE_LEN) \
	X(R, BYTES, RegistrationClientName, TRACE_MAX_ROUTE_LEN) \
	X(R, BYTES, TransportIri, TRACE_MAX_ROUTE_LEN) \
	X(R, BYTES, TelLocalNumber, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, TelLocalName, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, TelLocalTagSet, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, TelRemoteNumber, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, TelRemoteName, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, TelRemoteTagSet, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, SipLocalUri, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, SipLocalName, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, SipRemoteUri, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, SipRemoteName, TRACE_MAX_ADDR_LEN) \
	X(R, BYTES, SipMovedTempContactIri, TRACE_MAX_ROUTE_LEN) \
	X(R, U32, SipEndReason, 0) \
	X(R, U32, TransportProtocol, 0) \
	X(R, U32, SignalingProtocol, 0) \
	X(R, BOOL, TerminateBySystem, 0) \
	X(R, U32, MediaSendCodec, 0) \
	X(R, U32, MediaReceiveCodec, 0) \
	X(R, BOOL, UsesRegistration, 0) \
	X(R, U32, MediaForwarderMode, 0) \
	X(R, I32, SigProposalStreamIndex, 0) \
	X(R, U64, SigProposalStreamTimestamp, 0) \
	X(R, I32, SigSessionStreamIndex, 0) \
	X(R, U64, SigSessionStreamTimestamp, 0) \
	X(R, I32, SigSubSessionStreamCount, 0) \
	X(R, I32, RtpRxPacketsLost, 0) \
	X(R, I32, RtpRxPacketLossOccurrences, 0) \
	X(R, I32, RtpTxPacketsLost, 0) \
	X(R, I32, RtpTxPacketLossOccurrences, 0) \
	X(R, I32, RtpRxJitterPeak, 0) \
	X(R, I32, RtpRxJitterAverage, 0) \
	X(R, I32, RtpTxJitterPeak, 0) \
	X(R, I32, RtpTxJitterAverage, 0) \
	X(R, BOOL, Secure, 0) \
	X(R, ENUM, RtpSendProfile, 0) \
	X(R, ENUM, RtpReceiveProfile, 0) \
	X(R, ENUM, Priority, 0) \
	X(R, ENUM, RecordingResult, 0) \
	X(R, ENUM, RecordingOperationMode, 0) \
	X(R, ENUM, TeamsMode, 0) \
	X(R, BOOL, IsProxy, 0) \
	X(R, ENUM, StirAttest, 0) \

#define TraceSystemInfo_FIELDS(X, R) \
	X(R, STR, SystemIdentifier, TRACE_MAX_NAME_LEN) \
	X(R, STR, SystemName, TRACE_MAX_NAME_LEN) \
	X(R, BOOL, MaintenanceModeActive, 0) \
	X(R, BOOL, MaintenanceModeWasActive, 0) \
	X(R, I32, TotalTapiLinesUsed, 0) \
	X(R, I32, TotalTapiLinesLicensed, 0) \
	X(R, ENUM, InQosState, 0) \
	X(R, ENUM, VirtualizationType, 0) \
	X(R, BYTES, VirtualizationName, TRACE_MAX_NAME_LEN) \
	X(R, BOOL, FirewallInfoAvailable, 0) \

#define TraceTagDefinition_FIELDS(X, R) \
	X(R, ENUM, Color, 0) \
	X(R, BYTES, Tag, TRACE_MAX_NAME_LEN) \
	X(R, BYTES, Comment, TRACE_MAX_NAME_LEN) \

#define TraceTagDefinitionSet_FIELDS(X, R) \
	X(R, STR, Identifier, TRACE_MAX_UUID_LEN) \
	X(R, U32, Count, 0) \
	X(R, PTR, Definitions, 0) \

#define TraceTimeData_FIELDS(X, R) \
	X(R, U64, ReferenceTicks, 0) \
	X(R, U64, TicksPerDay, 0) \
	X(R, U32, ReferenceYear, 0) \
	X(R, U32, ReferenceMonth, 0) \
	X(R, U32, ReferenceDay, 0) \
	X(R, U32, ReferenceHour, 0) \
	X(R, U32, ReferenceMinute, 0) \
	X(R, U32, ReferenceSecond, 0) \
	X(R, I32, UtcDiffMilliseconds, 0) \

#define TraceUcmaRegisteredEndpoint_FIELDS(X, R) \
	X(R, STR, NodeIdentifier, TRACE_MAX_NAME_LEN) \
	X(R, STR, Identifier, TRACE_MAX_NAME_LEN) \
	X(R, STR, UserName, TRACE_MAX_NAME_LEN) \
	X(R, STR, OrganizationalUnit, TRACE_MAX_NAME_LEN) \
	X(R, STR, SipUri, TRACE_MAX_NAME_LEN) \
	X(R, STR, LineUri, TRACE_MAX_NAME_LEN) \
	X(R, BOOL, IsCommonAreaPhone, 0) \
	X(R, BOOL, IsRegistered, 0) \
	X(R, BOOL, IsError, 0) \
	X(R, BOOL, IsRemoved, 0) \
	X(R, BOOL, IsTerminated, 0) \
	X(R, BOOL, WasTerminated, 0) \
	X(R, ENUM, Reason, 0) \

