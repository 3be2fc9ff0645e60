/*
 * Collects string constants used to recognise streams and their contents by text: stream type
 * names, property names and values, parameter names and flag values, and message fragments.
 * Because the class has no access modifier it is internal to the assembly. Every member is a
 * const, so its value is compiled into each place that uses it, and code that relies on these
 * strings must be rebuilt when one changes. Matching is plain text, so letter case, underscores
 * and trailing characters all count.
 */
namespace ralroRel
{
    class StreamConstants
    {
        /// <summary>
        /// Stream type names are upper case with underscores; a few, such as MEDIA___PUMP_AUDIO,
        /// contain runs of three underscores that must be kept exactly.
        /// </summary>
        public const string StreamNameInTcpChannelListener = "IN_TCP_CHANNEL_LISTENER";
        public const string StreamNameInTlsChannelListener = "IN_TLS_CHANNEL_LISTENER";
        public const string StreamNameInTcpChannel = "IN_TCP_CHANNEL";
        public const string StreamNameInTlsChannel = "IN_TLS_CHANNEL";
        public const string StreamNameInsTlsChannel = "INS_TLS_CHANNEL";
        public const string StreamNameInUdpChannel = "IN_UDP_CHANNEL";
        public const string StreamNameInStack = "IN_STACK";
        public const string StreamNameInTlsStack = "IN_TLS_STACK";
        public const string StreamNameInsStack = "INS_STACK";
        public const string StreamNameSipstStack = "SIPST_STACK";
        public const string StreamNameCsObjectRecord = "CS_OBJECT_RECORD";
        public const string StreamNameCsStatusReporter = "CS_STATUS_REPORTER";
        public const string StreamNameLicFacility = "LIC_FACILITY";
        public const string StreamNameMediaAudioPump = "MEDIA___PUMP_AUDIO";
        public const string StreamNameMediaPump = "MEDIA_PUMP";
        public const string StreamNameTelfwMedia = "TELFW_MEDIA";
        public const string StreamNameTelrtSessionForwarder = "TELRT_SESSION_FORWARDER";
        public const string StreamNameTelrtSession = "TELRT_SESSION";
        public const string StreamNameTelrtSessionEstablish = "TELRT_SESSION_ESTABLISH";
        public const string StreamNameSiptpComponent = "SIPTP_COMPONENT";
        public const string StreamNameSipuaRegistration = "SIPUA_REGISTRATION";
        public const string StreamNameSipuaStackStream = "SIPUA_STACK";
        public const string StreamNameTelsipStackStream = "TELSIP_STACK";
        public const string StreamNameTelStackStream = "TEL_STACK";

        /// <summary>
        /// Property names are in lower camel case, unlike the upper-case stream names above.
        /// </summary>
        public const string PropertyTrConfiguration = "trConfiguration";
        public const string PropertyAddress = "address";
        public const string PropertyInStackAddress = "inStackAddress";
        public const string PropertyCsObjectRecordComment = "csObjectRecordComment";
        public const string PropertyCsUp = "csUp";
        public const string PropertyInTlsHandshakeSucceeded = "inTlsHandshakeSucceeded";
        public const string PropertyInsTlsHandshakeSucceeded = "insTlsHandshakeSucceeded";
        public const string PropertyInsTlsPeerCertificate = "insTlsPeerCertificate";
        /// <summary>
        /// Boolean properties hold the text "true" or "false", so they are compared as strings, not
        /// parsed as bool values.
        /// </summary>
        public const string PropertyValueTrue = "true";
        public const string PropertyValueFalse = "false";
        /// <summary>
        /// PropertyRemoteTcpAddress and PropertyInRemoteTcpAddress have the same value, so a
        /// comparison with either one matches the same property.
        /// </summary>
        public const string PropertyRemoteTcpAddress = "inRemoteTcpAddress";
        public const string PropertyLicFacilityName = "licFacilityName";
        public const string PropertyLicFacilityActive = "licFacilityActive";
        public const string PropertyLicFacilityEnd = "licFacilityEnd";
        /// <summary>
        /// These four codec names sit among the property constants but carry the PropertyValue
        /// prefix and are written in camel case.
        /// </summary>
        public const string PropertyValueOpusEncoder = "opusEncoder";
        public const string PropertyValueOpusDecoder = "opusDecoder";
        public const string PropertyValueG722Encoder = "g722Encoder";
        public const string PropertyValueG722Decoder = "g722Decoder";
        public const string PropertyInLocalTcpAddress = "inLocalTcpAddress";
        public const string PropertyInRemoteTcpAddress = "inRemoteTcpAddress";
        public const string PropertyInLocalUdpAddress = "inLocalUdpAddress";

        /// <summary>
        /// Parameter names are dotted paths under transportOptions, unlike the flat property names
        /// above.
        /// </summary>
        public const string ParamNameSipstStackTransportOptionsDefaults = "transportOptions.defaults";
        public const string ParamNameSipstStackTransportOptionsFlags = "transportOptions.flags";
        public const string ParamNameSipstStackTransportOptionsPort = "transportOptions.port";
        public const string ParamNameSipstStackTransportOptionsTlsPort = "transportOptions.tlsPort";
        /// <summary>
        /// Flag values share the SIPTP_FLAG_ prefix and follow the upper-case style of the stream
        /// names.
        /// </summary>
        public const string ParamValueSiptpFlagDisableUdp = "SIPTP_FLAG_DISABLE_UDP";
        public const string ParamValueSiptpFlagDisableTcp = "SIPTP_FLAG_DISABLE_TCP";
        public const string ParamValueSiptpFlagDisableTls = "SIPTP_FLAG_DISABLE_TLS";
        public const string ParamValueSiptpFlagExplicitFlowsOnly = "SIPTP_FLAG_EXPLICIT_FLOWS_ONLY";

        /// <summary>
        /// The only constant in this group, written in camel case like the property names.
        /// </summary>
        public const string ParamValueLicFacilityNameSusUpdateCheckAttempts = "susUpdateCheckAttempts";

        /// <summary>
        /// The function-name fragments include their square brackets and parentheses, so the text
        /// compared against them must include them too.
        /// </summary>
        public const string MessageInTcpChannelListenerTryCreateFunc = "[inTcpChannelListenerTryCreate()]";
        /// <summary>
        /// Ends with a colon and a space, so any value follows after that space.
        /// </summary>
        public const string MessageOptionalLocalPort = "optionalLocalPort: ";
        /// <summary>
        /// Three underscores again, matching the naming of the stream constants.
        /// </summary>
        public const string MessageInTcpChannelListenerInvalid = "IN___IMP_TCP_CHANNEL_LISTENER_INVALID";

        /// <summary>
        /// The TLS and INS variants differ only in their prefix, in and ins, before the three
        /// underscores.
        /// </summary>
        public const string MessageInTlsChannelHandshakeFunc = "[in___TlsChannelImpHandshakeInitial()]";
        public const string MessageInsTlsChannelHandshakeFunc = "[ins___TlsChannelImpHandshakeInitial()]";
        /// <summary>
        /// A short, generic fragment that on its own can match many different lines.
        /// </summary>
        public const string MessageInTlsChannelHandshakeError = "error:";
        /// <summary>
        /// The two code strings are compared as plain text; the suffixes in their constant names
        /// repeat the codes, with the leading zero dropped in the second.
        /// </summary>
        public const string MessageInTlsChannelHandshakeErrorServerCertificateVerifyFailed1416f086 = "1416f086";
        public const string MessageInTlsChannelHandshakeErrorServerCertificateVerifyFaileda000086 = "0a000086";
        /// <summary>
        /// These fragments include both a call and its printed result, so a line reading
        /// "inTcpChannelEnd(): false" does not match.
        /// </summary>
        public const string MessageInTlsChannelHandshakeTcpEnded = "inTcpChannelEnd(): true";
        public const string MessageInTlsChannelHandshakeTimeout = "pbTimerScheduled(): false";
        /// <summary>
        /// Each of the transfer fragments ends with a field label and a colon, not with a number.
        /// </summary>
        public const string MessageInsTlsChannelReceive = "[ins___TlsChannelImpReceive()] bytesReceived:";
        public const string MessageInsTlsChannelSend = "[ins___TlsChannelImpSend()] byteCount:";
        /// <summary>
        /// The in___ forms with Do in the name and the inTcpChannel forms are separate strings, so
        /// matching one never matches the other.
        /// </summary>
        public const string MessageInTcpChannelDoReceiveBytes = "[in___TcpChannelDoReceive()] bytesReceived:";
        public const string MessageInTcpChannelDoSendBytes = "[in___TcpChannelDoSend()] bytesSent:";
        public const string MessageInTcpChannelReceiveBytes = "[inTcpChannelReceiveBytes()] bytesReceived:";
        public const string MessageInTcpChannelSendBytes = "[inTcpChannelSendBytes()] bytesSent:";
        public const string MessageInUdpChannelReceive = "[inUdpChannelReceive()] bytesReceived:";
        /// <summary>
        /// A bare label with no function name, unlike the other UDP fragments.
        /// </summary>
        public const string MessageInUdpChannelRemoteAddress = "remoteAddress:";
        public const string MessageInUdpChannelSendBytes = "[inUdpChannelSendBytes()] bytesSent:";
    }
}
