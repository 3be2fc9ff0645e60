/*
 * Holds the name vocabulary that stream, property, annotation and message text from a trace is
 * compared against. It also keeps the lists of streams, transactions and config objects with their
 * filtered views, and converts between trace tick timestamps and wall-clock time. The stream and
 * transaction queries lock the list they read, and a non-null filtered list takes the place of the
 * full one in every count and index query. Stream filtering runs on a background thread that
 * builds the filtered list while holding the m_StreamList lock and raises
 * FilterProgressEventHandler with 100 when done; SetFilter, each filter property setter and Clear
 * first abort and join a running filter. Until SetReferenceTime is called, one tick counts as one
 * millisecond from 1970 with no UTC offset.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using NativeCode;

namespace ralroRel
{
    /// <summary>
    /// The core of the stream manager: the trace vocabulary that the other pieces compare the
    /// stream, property and message names against, the stream lists that the callbacks fill, the
    /// filter state and the time conversion between stream timestamps and wall-clock times.
    /// </summary>
    public partial class Streams
    {
        /// <summary>
        /// Separates the name=value entries of an extended (stored) property value.
        /// </summary>
        public const char PropertyExtendedSeparator = '\n';

        /// <summary>
        /// Stream IDs below this size are looked up directly in m_ActiveStreamArray.
        /// </summary>
        private const int ActiveStreamArraySize = 500000;

        /// <summary>
        /// Unix epoch as UTC; m_ReferenceMilliseconds and every millisecond count below are
        /// measured from it, so StartTime, GetTime and SetReferenceTime share the same origin.
        /// </summary>
        private static readonly DateTime m_Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #region Stream names
        /// <summary>
        /// Trace stream names. FindStream and GetRegistrationStreamsNotEnded compare them with
        /// string.Equals, which is ordinal and case-sensitive, so a value here must match the
        /// trace's spelling and case exactly. Entries drawn from StreamConstants take their text
        /// from that class; the others are literal here.
        /// </summary>
        private static readonly string m_AnSipRtRouteStreamName = "ANSIPRT_ROUTE";
        private static readonly string m_AnSipRtSessionStreamName = "ANSIPRT_SESSION";
        private static readonly string m_CapicSessionProposalStreamName = "CAPIC_SESSION_PROPOSAL";
        private static readonly string m_CapicSessionStreamName = "CAPIC_SESSION";
        private static readonly string m_CsControlTerminateStreamName = "CS_CONTROL_TERMINATE";
        private static readonly string m_CsObjectRecordStreamName = StreamConstants.StreamNameCsObjectRecord;
        private static readonly string m_CsStreamName = "CS";
        private static readonly string m_HttpClientRequestStreamName = "HTTP_CLIENT_REQUEST";
        private static readonly string m_HttpClientStreamName = "HTTP_CLIENT";
        private static readonly string m_HttpConnectionStreamName = "HTTP_CONNECTION";
        private static readonly string m_HttpServerRequestStreamName = "HTTP_SERVER_REQUEST";
        private static readonly string m_HttpServerStreamName = "HTTP_SERVER";
        private static readonly string m_IcePeerStreamName = "ICE_PEER";
        private static readonly string m_ImTcpChannelStreamName = "IM_TCP_CHANNEL";
        private static readonly string m_ImUdpChannelStreamName = "IM_UDP_CHANNEL";
        private static readonly string m_ImUdpMediaCannelStreamName = "IM_UDP_MEDIA_CHANNEL";
        private static readonly string m_ImnRtpDtlsChannelStreamName = "IMN_RTP_DTLS_CHANNEL";
        private static readonly string m_ImnRtpDtlsPoolStreamName = "IMN_RTP_DTLS_POOL";
        private static readonly string m_ImnRtpIceSessionStreamName = "IMN_RTP_ICE_SESSION";
        private static readonly string m_ImnRtpSessionStreamName = "IMN_RTP_SESSION";
        private static readonly string m_ImnT38UdptlSessionName = "IMN_T38UDPTL_SESSION";
        private static readonly string m_InMapStaticTcpChannelStreamName = "IN_MAP_STATIC_TCP_CHANNEL";
        private static readonly string m_InMapStaticTcpStreamName = "IN_MAP_STATIC_TCP";
        private static readonly string m_InMapStaticUdpChannelStreamName = "IN_MAP_STATIC_UDP_CHANNEL";
        private static readonly string m_InMapStaticUdpStreamName = "IN_MAP_STATIC_UDP";
        private static readonly string m_InStackStreamName = StreamConstants.StreamNameInStack;
        private static readonly string m_InTcpChannelListenerStreamName = StreamConstants.StreamNameInTcpChannelListener;
        private static readonly string m_InTcpChannelProposalStreamName = "IN_TCP_CHANNEL_PROPOSAL";
        private static readonly string m_InTcpChannelStreamName = StreamConstants.StreamNameInTcpChannel;
        private static readonly string m_InTlsChannelStreamName = StreamConstants.StreamNameInTlsChannel;
        private static readonly string m_InUdpChannelStreamName = StreamConstants.StreamNameInUdpChannel;
        private static readonly string m_InmRtpDtlsSessionStreamName = "INM_RTP_DTLS_SESSION";
        private static readonly string m_InsDtlsChannelStreamName = "INS_DTLS_CHANNEL";
        private static readonly string m_InsTlsChannelStreamName = StreamConstants.StreamNameInsTlsChannel;
        private static readonly string m_InwsChannelStreamName = "INWS_CHANNEL";
        private static readonly string m_MnsHandlerStreamName = "MNS_HANDLER";
        private static readonly string m_MnsPayloadComponentStreamName = "MNS_PAYLOAD_COMPONENT";
        private static readonly string m_MnsPayloadHandlerStreamName = "MNS_PAYLOAD_HANDLER";
        private static readonly string m_MnsSessionStreamName = "MNS_SESSION";
        private static readonly string m_MnsTransportChannel = "MNS_TRANSPORT_CHANNEL";
        private static readonly string m_MnsTransportComponentStreamName = "MNS_TRANSPORT_COMPONENT";
        private static readonly string m_MnsTransportHandlerStreamName = "MNS_TRANSPORT_HANDLER";
        private static readonly string m_MnsTransportNegotiatedState = "MNS_TRANSPORT_NEGOTIATED_STATE";
        private static readonly string m_MnsTransportOutgoing = "MNS_TRANSPORT_OUTGOING";
        private static readonly string m_ProvisioningJobStreamName = "PROVISIONING_JOB";
        private static readonly string m_ProvisioningMulticastJobStreamName = "PROVISIONING_MULTICAST_JOB";
        private static readonly string m_ProvisioningMulticastMessageStreamName = "PROVISIONING_MULTICAST_MESSAGE";
        private static readonly string m_ProvisioningMulticastResponderStreamName = "PROVISIONING_MULTICAST_RESPONDER";
        private static readonly string m_ProvisioningServerStreamName = "PROVISIONING_SERVER";
        private static readonly string m_RecForwardStreamName = "REC_FORWARD";
        private static readonly string m_RecSipRecForwardStreamName = "RECSIPREC_FORWARD";
        private static readonly string m_RecSipRecRecordingStreamName = "RECSIPREC_RECORDING";
        private static readonly string m_RestrtRouteSvQueryStreamName = "RESTRT_ROUTE_SV_QUERY";
        private static readonly string m_RestrtRouteSvStreamName = "RESTRT_ROUTE_SV";
        private static readonly string m_RestrtSessionSvStreamName = "RESTRT_SESSION_SV";
        private static readonly string m_RtpReceiveStreamname = "RTP_RECEIVE_STREAM";
        private static readonly string m_RtpSendStreamname = "RTP_SEND_STREAM";
        private static readonly string m_RtpSessionStreamName = "RTP_SESSION";
        private static readonly string m_RtpnSessionStreamName = "RTPN_SESSION";
        private static readonly string m_SessionBaseStreamName = StreamConstants.StreamNameTelrtSession;
        private static readonly string m_SessionEstablishBaseStreamName = StreamConstants.StreamNameTelrtSessionEstablish;
        private static readonly string m_SessionEstablishRoutingStreamName = "TELRT_SESSION_ESTABLISH_ROUTING";
        private static readonly string m_SessionForwarderStreamName = StreamConstants.StreamNameTelrtSessionForwarder;
        private static readonly string m_SipAuthServerCotrans = "SIPAUTH_SERVER_COTRANS";
        private static readonly string m_SipAuthServerDbRecord = "SIPAUTH_SERVER_DB_RECORD";
        private static readonly string m_SipDiClientTransactionStreamName = "SIPDI_CLIENT_TRANSACTION";
        private static readonly string m_SipDiDialogProposalStreamName = "SIPDI_DIALOG_PROPOSAL";
        private static readonly string m_SipDiDialogStreamName = "SIPDI_DIALOG";
        private static readonly string m_SipDiEarlyServerAuth = "SIPDI_EARLY_SERVER_AUTH";
        private static readonly string m_SipDiServerTransactionStreamName = "SIPDI_SERVER_TRANSACTION";
        private static readonly string m_SipLbStackImpUpdateRoutesStreamName = "SIPLB_STACK_IMP_UPDATE_ROUTES";
        private static readonly string m_SipLbStackStreamName = "SIPLB_STACK";
        private static readonly string m_SipRegServerRegisterStreamName = "SIPREG_SERVER_REGISTER";
        private static readonly string m_SipRtPlainRouteStreamName = "SIPRT_PLAIN_ROUTE";
        private static readonly string m_SipRtRouteStreamName = "SIPRT_ROUTE";
        private static readonly string m_SipRtSessionStreamName = "SIPRT_SESSION";
        private static readonly string m_SipStDialogProposalStreamName = "SIPST_DIALOG_PROPOSAL";
        private static readonly string m_SipStStackStreamName = StreamConstants.StreamNameSipstStack;
        private static readonly string m_SipTaClientTransactionStreamName = "SIPTA_CLIENT_TRANSACTION";
        private static readonly string m_SipTaComponentStreamName = "SIPTA_COMPONENT";
        private static readonly string m_SipTaServerTransactionStreamName = "SIPTA_SERVER_TRANSACTION";
        private static readonly string m_SipTpComponentFlowsAcquireFlowsStreamName = "SIPTP_COMPONENT_FLOWS_ACQUIRE_FLOWS";
        private static readonly string m_SipTpComponentFlowsStreamName = "SIPTP_COMPONENT_FLOWS";
        private static readonly string m_SipTpComponentFlowsTryCreateFlowStreamName = "SIPTP_COMPONENT_FLOWS_TRY_CREATE_FLOW";
        private static readonly string m_SipTpComponentStreamName = StreamConstants.StreamNameSiptpComponent;
        private static readonly string m_SipTpFlowOwnerStreamName = "SIPTP_FLOW_OWNER";
        private static readonly string m_SipTpFlowSendJobStreamName = "SIPTP_FLOW_SEND_JOB";
        private static readonly string m_SipTpFlowStreamName = "SIPTP_FLOW";
        private static readonly string m_SipTpFlowUserStreamName = "SIPTP_FLOW_USER";
        private static readonly string m_SipTpMessageIncomingStreamName = "SIPTP_MESSAGE_INCOMING";
        private static readonly string m_SipTpMessageOutgoingStreamName = "SIPTP_MESSAGE_OUTGOING";
        private static readonly string m_SipTpSendJobStreamName = "SIPTP_SEND_JOB";
        private static readonly string m_SipTp___ConnectionStreamName = "SIPTP___CONNECTION";
        private static readonly string m_SipUaDialogProposalStreamName = "SIPUA_DIALOG_PROPOSAL";
        private static readonly string m_SipUaDialogStreamName = "SIPUA_DIALOG";
        private static readonly string m_SipUaRegistrationSiprtSessionStreamName = "SIPUA_REGISTRATION_SIPRT_SESSION";
        private static readonly string m_SipUaRegistrationStreamName = StreamConstants.StreamNameSipuaRegistration;
        private static readonly string m_SipUaSessionProposalStreamName = "SIPUA_SESSION_PROPOSAL";
        private static readonly string m_SipUaSessionStreamName = "SIPUA_SESSION";
        private static readonly string m_SipUaStackStreamName = StreamConstants.StreamNameSipuaStackStream;
        private static readonly string m_SippxDialogStreamName = "SIPPX_DIALOG";
        private static readonly string m_SippxLegStreamName = "SIPPX_LEG";
        private static readonly string m_SippxStackSideStreamName = "SIPPX_STACK_SIDE";
        private static readonly string m_SippxStackStreamName = "SIPPX_STACK";
        private static readonly string m_SscaNativeCallStreamName = "SSCA_NATIVE_CALL";
        private static readonly string m_T38UdptlSessionName = "T38UDPTL_SESSION";
        private static readonly string m_TelBrServerTransactionStreamName = "TELBR_SERVER_TRANSACTION";
        private static readonly string m_TelBrcMnsSessionStreamName = "TELBRC___MNS_SESSION";
        private static readonly string m_TelBrcSessionStreamName = "TELBRC_SESSION";
        private static readonly string m_TelBrcTransferOutgoingStreamName = "TELBRC_TRANSFER_OUTGOING";
        private static readonly string m_TelMwiOutgoingStreamName = "TELMWI_OUTGOING";
        private static readonly string m_TelPolSessionStreamName = "TELPOL_SESSION";
        private static readonly string m_TelPolStackStreamName = "TELPOL_STACK";
        private static readonly string m_TelSessionProposalStreamName = "TEL_SESSION_PROPOSAL";
        private static readonly string m_TelSessionStreamName = "TEL_SESSION";
        private static readonly string m_TelSipMwiOutgoingStreamName = "TELSIPMWI_OUTGOING";
        private static readonly string m_TelSipRegRegistrarImpDbQueryStreamName = "TELSIPREG_REGISTRAR_IMP_DB_QUERY";
        private static readonly string m_TelSipRegRegistrarJobStreamName = "TELSIPREG_REGISTRAR_JOB";
        private static readonly string m_TelSipRegRegistrarRegistrationStreamName = "TELSIPREG_REGISTRAR_REGISTRATION";
        private static readonly string m_TelSipRegSessionForkStreamName = "TELSIPREG_SESSION_FORK";
        private static readonly string m_TelSipRegSessionStreamName = "TELSIPREG_SESSION";
        private static readonly string m_TelSipRegStackImpUpdateStreamName = "TELSIPREG_STACK_IMP_UPDATE";
        private static readonly string m_TelSipRegStackStreamName = "TELSIPREG_STACK";
        private static readonly string m_TelSipSessionProposalStreamName = "TELSIP_SESSION_PROPOSAL";
        private static readonly string m_TelSipSessionStreamName = "TELSIP_SESSION";
        private static readonly string m_TelSipStackImpUpdateRoutesStreamName = "TELSIP_STACK_IMP_UPDATE_ROUTES";
        private static readonly string m_TelSipStackName = StreamConstants.StreamNameTelsipStackStream;
        private static readonly string m_TelStackStreamName = StreamConstants.StreamNameTelStackStream;
        private static readonly string m_TelTeamsSessionListenerStreamName = "TELTEAMS_SESSION_LISTENER";
        private static readonly string m_TelTeamsSessionProposalStreamName = "TELTEAMS_SESSION_PROPOSAL";
        private static readonly string m_TelTeamsSessionStreamName = "TELTEAMS_SESSION";
        private static readonly string m_TelTeamsSiteSessionStreamName = "TELTEAMS_SITE_SESSION";
        private static readonly string m_TelTeamsSiteStreamName = "TELTEAMS_SITE";
        private static readonly string m_TelTeamsTenantStreamName = "TELTEAMS_TENANT";
        private static readonly string m_TelUcmaSessionProposalStreamName = "TELUCMA_SESSION_PROPOSAL";
        private static readonly string m_TelUcmaSessionStreamName = "TELUCMA_SESSION";
        private static readonly string m_TelUcmaStackStreamName = "TELUCMA_STACK";
        private static readonly string m_TelUcmaTransferOutgoingStreamName = "TELUCMA_TRANSFER_OUTGOING";
        private static readonly string m_TelWebRtcSessionProposalStreamName = "TELWEBRTC_SESSION_PROPOSAL";
        private static readonly string m_TelWebRtcSessionStreamName = "TELWEBRTC_SESSION";
        private static readonly string m_TelrtRouteLookupStreamName = "TELRT_ROUTE_LOOKUP";
        private static readonly string m_TelrtRouteSvQueryStreamName = "TELRT_ROUTE_SV_QUERY";
        private static readonly string m_TurnTcpChannelStreamName = "TURN_TCP_CHANNEL";
        private static readonly string m_TurnTcpSessionStreamName = "TURN_TCP_SESSION";
        private static readonly string m_TurnUdpMediaChannelStreamName = "TURN_UDP_MEDIA_CHANNEL";
        private static readonly string m_TurnUdpSessionStreamName = "TURN_UDP_SESSION";
        private static readonly string m_WebRtcChannelListenStreamName = "WEBRTC_CHANNEL_LISTEN";
        private static readonly string m_WebRtcChannelStreamName = "WEBRTC_CHANNEL";
        private static readonly string m_WebRtcMnsSessionStreamName = "WEBRTC___MNS_SESSION";
        private static readonly string m_WebRtcSessionForkChannelStreamName = "WEBRTC_SESSION_FORK_CHANNEL";
        private static readonly string m_WebRtcSessionForkStreamName = "WEBRTC_SESSION_FORK";
        private static readonly string m_WebRtcSessionStreamName = "WEBRTC_SESSION";
        private static readonly string m_WebRtcStackStreamName = "WEBRTC_STACK";
        private static readonly string m_WebSocketChannelStreamName = "WEBSOCKET_CHANNEL";

        #endregion

        #region Property names and the values and keys inside them
        /// <summary>
        /// Property names, plus fixed values and keys that appear inside property values; as with
        /// the stream names, entries drawn from StreamConstants get their text from there.
        /// </summary>
        private static readonly string m_IcePeerRemoteSetupInitialProperty = "icePeerRemoteSetupInitial";
        private static readonly string m_ImLatchedRemoteAddressProperty = "imLatchedRemoteAddress";
        private static readonly string m_ImReceivedRemoteAddressProperty = "imReceivedRemoteAddress";
        private static readonly string m_ImRemoteAddressProperty = "imRemoteAddress";
        private static readonly string m_ImnT38SetupsProperty = "imnT38Setups";
        private static readonly string m_InLocalTcpAddressProperty = StreamConstants.PropertyInLocalTcpAddress;
        private static readonly string m_InLocalUdpAddressProperty = StreamConstants.PropertyInLocalUdpAddress;
        private static readonly string m_InMapStaticMapResultProperty = "inMapStaticMapResult";
        private static readonly string m_InRemoteTcpAddressProperty = StreamConstants.PropertyInRemoteTcpAddress;
        private static readonly string m_PropertyAddressInAddress = "inAddress";
        private static readonly string m_PropertyAddressPort = "port";
        private static readonly string m_PropertyAddressTransport = "transport";
        private static readonly string m_PropertyControlTerminateIdentifier = "csControlTerminateIdentifier";
        private static readonly string m_PropertyCsObjectRecordComment = StreamConstants.PropertyCsObjectRecordComment;
        private static readonly string m_PropertyCsObjectRecordName = "csObjectRecordName";
        private static readonly string m_PropertyCsObjectRecordObjectSort = "csObjectRecordObjectSort";
        private static readonly string m_PropertyLocalAddress = "localAddress";
        private static readonly string m_PropertyNotable = "notable";
        private static readonly string m_PropertyRemoteAddress = "remoteAddress";
        private static readonly string m_PropertyRtpAddress = "rtpAddress";
        private static readonly string m_PropertyRtpLatching = "rtpLatching";
        private static readonly string m_PropertyRtpLatchingAddress = "rtpLatchingAddress";
        private static readonly string m_PropertyRtpMappedAddress = "rtpMappedAddress";
        private static readonly string m_PropertyRtpRoc = "rtpRoc";
        private static readonly string m_PropertyRtpSecSetupReceiveRtp = "rtpSecSetupReceiveRtp";
        private static readonly string m_PropertyRtpSecSetupSendRtp = "rtpSecSetupSendRtp";
        private static readonly string m_PropertyRtpSetup = "rtpSetup";
        private static readonly string m_PropertyRtpSsrc = "rtpSsrc";
        private static readonly string m_PropertySipSnMessage = "sipSnMessage";
        private static readonly string m_PropertySipTpAcquireError = "sipTpAcquireError";
        private static readonly string m_PropertySipTpDestination = "sipTpDestination";
        private static readonly string m_PropertySipTpLocalAddress = "sipTpLocalAddress";
        private static readonly string m_PropertySipTpMessage = "sipTpMessage";
        private static readonly string m_PropertySipTpRemoteAddress = "sipTpRemoteAddress";
        private static readonly string m_PropertySiptaRequestDestination = "siptaRequestDestination";
        private static readonly string m_PropertySiptaServerTransactionContact = "siptaServerTransactionContact";
        private static readonly string m_PropertySiptaServerTransactionMethod = "siptaServerTransactionMethod";
        private static readonly string m_PropertySiptaServerTransactionStatusCode = "siptaServerTransactionStatusCode";
        private static readonly string m_PropertyStreamFlag = "streamFlag";
        private static readonly string m_PropertyTelBrProtoTransactionRequest = "telBrProtoTransactionRequest";
        private static readonly string m_PropertyTelSessionDirection = "direction";
        private static readonly string m_PropertyTelSessionDirectionOutgoing = "outgoing";
        private static readonly string m_PropertyTelSessionLocalAddressDialString = "localAddressDialString";
        private static readonly string m_PropertyTelSessionLocalAddressDisplayName = "localAddressDisplayName";
        private static readonly string m_PropertyTelSessionLocalDestinationDialString = "localDestinationDialString";
        private static readonly string m_PropertyTelSessionLocalDestinationDisplayName = "localDestinationDisplayName";
        private static readonly string m_PropertyTelSessionMonitorStore = "monitorStore.";
        private static readonly string m_PropertyTelSessionMonitorStoreDiagnosticConnection = "monitorStoreDiagnosticConnection";
        private static readonly string m_PropertyTelSessionMonitorStoreDiagnosticHeader = "monitorStoreDiagnosticHeader";
        private static readonly string m_PropertyTelSessionMonitorStoreDialError = "monitorStoreDialError";
        private static readonly string m_PropertyTelSessionMonitorStoreMappedUser = "monitorStoreMappedUser";
        private static readonly string m_PropertyTelSessionRemoteAddressDialString = "remoteAddressDialString";
        private static readonly string m_PropertyTelSessionRemoteAddressDisplayName = "remoteAddressDisplayName";
        private static readonly string m_PropertyTelSessionRemoteDestinationDialString = "remoteDestinationDialString";
        private static readonly string m_PropertyTelSessionRemoteDestinationDisplayName = "remoteDestinationDisplayName";
        private static readonly string m_PropertyTelSessionRemoteSipAddressIri = "remoteSipAddressIri";
        private static readonly string m_PropertyTelSessionState = "telSessionState";
        private static readonly string m_PropertyTelSessionStateActive = "stateActive";
        private static readonly string m_PropertyTelSessionStateAnswered = "stateAnswered";
        private static readonly string m_PropertyTelSessionStateEnd = "stateEnd";
        private static readonly string m_PropertyTelSessionStateHeld = "stateHeld";
        private static readonly string m_PropertyTelSessionStateHolding = "stateHolding";
        private static readonly string m_PropertyTelSessionStateNotify = "stateNotify";
        private static readonly string m_PropertyTelSessionStateNotifyExpired = "stateNotifyExpired";
        private static readonly string m_PropertyTelSessionStateNotifyFailed = "stateNotifyFailed";
        private static readonly string m_PropertyTelSessionStateProceeding = "stateProceeding";
        private static readonly string m_PropertyTelSessionStateRinging = "stateRinging";
        private static readonly string m_PropertyTelSessionStateStarted = "stateStarted";
        private static readonly string m_PropertyTelSessionStateTerminating = "stateTerminating";
        private static readonly string m_PropertyTelSessionStateTransferInitiated = "stateTransferInitiated";
        private static readonly string m_PropertyTelSessionStateTransferred = "stateTransferred";
        private static readonly string m_PropertyTelSessionWebRtcPacketData = "webRtcPacketData";
        private static readonly string m_PropertyTelSessionWebRtcPacketReceived = "webRtcPacketReceived";
        private static readonly string m_PropertyTrConfiguration = StreamConstants.PropertyTrConfiguration;
        private static readonly string m_PropertyValueTrue = StreamConstants.PropertyValueTrue;
        private static readonly string m_T38UdptlSetupProperty = "t38UdptlSetup";
        private static readonly string m_TurnTcpRemoteAddressProperty = "turnTcpRemoteAddress";
        private static readonly string m_TurnUdpRemoteAddressProperty = "turnUdpRemoteAddress";

        #endregion

        #region Link annotations
        /// <summary>
        /// Annotation words carried on links between streams; several come in matched pairs
        /// (Rtp/Rtcp, primary/secondary, master/slave).
        /// </summary>
        private static readonly string m_ImnInUdpChannelRtcpAnnotation = "inUdpChannelRtcp";
        private static readonly string m_ImnInUdpChannelRtpAnnotation = "inUdpChannelRtp";
        private static readonly string m_ImnTurnTcpSessionRtcpAnnotation = "turnTcpSessionRtcp";
        private static readonly string m_ImnTurnTcpSessionRtpAnnotation = "turnTcpSessionRtp";
        private static readonly string m_ImnTurnUdpRtcpPoolAnnotation = "turnUdpRtcpPool";
        private static readonly string m_ImnTurnUdpRtpPoolAnnotation = "turnUdpRtpPool";
        private static readonly string m_ImnTurnUdpSessionRtcpAnnotation = "turnUdpSessionRtcp";
        private static readonly string m_ImnTurnUdpSessionRtpAnnotation = "turnUdpSessionRtp";
        private static readonly string m_ImnUdpRtcpPoolAnnotation = "udpRtcpPool";
        private static readonly string m_ImnUdpRtpPoolAnnotation = "udpRtpPool";
        private static readonly string m_LinkAnnotationSipTpFlow = "flow";
        private static readonly string m_LinkAnnotationTelUcmaMasterSession = "masterSession";
        private static readonly string m_LinkAnnotationTelUcmaSlaveSession = "slaveSession";
        private static readonly string m_MnsTransportOutgoingAnnotationTentative = "tentative";
        private static readonly string m_RtpMediaChannelReceiveRtpAnnotation = "receiveRtp";
        private static readonly string m_RtpMediaChannelSendRtpAnnotation = "sendRtp";
        private static readonly string m_SipAuthChallangeAnnotation = "challenge";
        private static readonly string m_SippxPrimaryLegAnnotation = "primaryLeg";
        private static readonly string m_SippxPrimaryStackSideAnnotation = "primaryStackSide";
        private static readonly string m_SippxSecondaryLegAnnotation = "secondaryLeg";
        private static readonly string m_SippxSecondaryStackSideAnnotation = "secondaryStackSide";

        #endregion

        #region Message prefixes and other fixed values
        /// <summary>
        /// Fixed texts: trace message prefixes, value names, SIP methods and a status code. Many
        /// prefixes end in a colon, a space or both, and that separator is part of the stored text.
        /// </summary>
        private static readonly string m_CsObjectSortStub = "CS_OBJECT_SORT_STUB";
        private static readonly string m_CsObjectSortWrapped = "CS_OBJECT_SORT_WRAPPED";
        private static readonly string m_HeaderContactPrefix = "Contact: ";
        private static readonly string m_InsDtlsChannelMessageModePrefix = "[ins___DtlsChannelImpSetup()] mode: ";
        private static readonly string m_InsDtlsChannelMessageRemoteAddressPrefix = "[ins___DtlsChannelImpSetup()] remoteAddress: ";
        private static readonly string m_InsDtlsChannelModeClient = "INS_DTLS_MODE_CLIENT";
        private static readonly string m_InsDtlsChannelModeServer = "INS_DTLS_MODE_SERVER";
        private static readonly string m_MessageInTcpChannelDoReceiveBytes = StreamConstants.MessageInTcpChannelDoReceiveBytes;
        private static readonly string m_MessageInTcpChannelDoSendBytes = StreamConstants.MessageInTcpChannelDoSendBytes;
        private static readonly string m_MessageInTlsChannelImpReceiveBytes = "[in___TlsChannelImpReceive()] bytesReceived:";
        private static readonly string m_MessageInTlsChannelImpSendBytes = "[in___TlsChannelImpSend()] byteCount:";
        private static readonly string m_MessageInsTlsChannelImpReceiveBytes = StreamConstants.MessageInsTlsChannelReceive;
        private static readonly string m_MessageInsTlsChannelImpSendBytes = StreamConstants.MessageInsTlsChannelSend;
        private static readonly string m_MessageSipTaServerTransactionCreate = "[sipta___ServerTransactionCreate()] ";
        private static readonly string m_MessageSipTaServerTransactionResponse = "[sipta___ServerTransactionResponse()] statusCode: ";
        private static readonly string m_MnsSessionIncomingAnswer = "[mns___SessionImpIncomingAnswer()] ";
        private static readonly string m_MnsSessionIncomingOffer = "[mns___SessionImpIncomingOffer()] ";
        private static readonly string m_MnsSessionOutgoingAnswer = "[mns___SessionImpOutgoingAnswer()] ";
        private static readonly string m_MnsSessionOutgoingOffer = "[mns___SessionImpOutgoingOffer()] ";
        private static readonly string m_RequestMethodInvite = "INVITE";
        private static readonly string m_RequestMethodOptions = "OPTIONS";
        private static readonly string m_RequestMethodRegister = "REGISTER";
        private static readonly string m_ResponseCodeOK = "200";
        private static readonly string m_RtpReceiveStreamCreateSSRC = "[rtp___ReceiveStreamCreate()] ssrc";
        private static readonly string m_RtpReceiveStreamReceiveBytes = "[rtp___ReceiveStreamReceive()] bytesReceived:";
        private static readonly string m_RtpSendStreamNewSSRC = "[rtp___SendStreamNewSsrc()] ssrc";
        private static readonly string m_RtpSendStreamSendBytes = "[rtp___SendStreamSend()] bytesSent:";
        private static readonly string m_RtpSessionLocalRtpAddress = "[rtp___SessionImpSetup()] localRtpAddress: ";
        private static readonly string m_T38UdptlStreamProcessMessage = "[t38udptl___StreamProcess()] ";
        private static readonly string m_T38UdptlStreamProcessMessageReceived = "[t38udptl___StreamProcess()] received";
        private static readonly string m_T38UdptlStreamProcessMessageSend = "[t38udptl___StreamProcess()] send";
        private static readonly string m_TelBrTransferOutgoingServerStateFlagEnd = "TELBR_TRANSFER_OUTGOING_SERVER_STATE_FLAG_END";
        private static readonly string m_TelBrTransferOutgoingServerStateFlagError = "TELBR_TRANSFER_OUTGOING_SERVER_STATE_FLAG_ERROR";
        private static readonly string m_WebSocketChannelReceived = "[websocket___ChannelReceived()] ";
        private static readonly string m_WebSocketChannelSend = "[websocket___ChannelSend()] ";

        #endregion

        #region Stream flag (colour) names
        /// <summary>
        /// Flag colour names, all lower case.
        /// </summary>
        private static readonly string m_StreamFlagBlack = "black";
        private static readonly string m_StreamFlagBlue = "blue";
        private static readonly string m_StreamFlagGreen = "green";
        private static readonly string m_StreamFlagOrange = "orange";
        private static readonly string m_StreamFlagPink = "pink";
        private static readonly string m_StreamFlagPurple = "purple";
        private static readonly string m_StreamFlagRed = "red";
        private static readonly string m_StreamFlagYellow = "yellow";

        #endregion

        #region Stream lists

        /// <summary>
        /// All streams of the trace. This instance is also the lock object that Clear uses for the
        /// filtered list, the active list and array, the signalling session lists and the flag
        /// list.
        /// </summary>
        private List<XzwoStream> m_StreamList = new List<XzwoStream>();
        /// <summary>
        /// Null means no stream filter, and every query reads m_StreamList. Any non-null list, even
        /// an empty one, is what Count and GetStream(int) show, so an empty filter result shows
        /// zero streams rather than all of them.
        /// </summary>
        private List<XzwoStream> m_FilteredStreamList = null;
        /// <summary>
        /// Fixed array of ActiveStreamArraySize references, allocated with every Streams instance
        /// (about 4 MB in a 64-bit process). Clear wipes it with Array.Clear and does not
        /// reallocate it.
        /// </summary>
        private XzwoStream[] m_ActiveStreamArray = new XzwoStream[ActiveStreamArraySize];
        private List<XzwoStream> m_ActiveStreamList = new List<XzwoStream>();
        private List<IStream> m_PendingSigSessionList = new List<IStream>();
        private List<IStream> m_SigSessionList = new List<IStream>();
        private List<StreamFilterFlag> m_StreamFilterFlagList = new List<StreamFilterFlag>();
        /// <summary>
        /// Filled by ReadStreamNameInformation; Clear does not empty it, so the names outlive a
        /// trace.
        /// </summary>
        private List<StreamNameInfo> m_StreamNameInfoList = new List<StreamNameInfo>();

        /// <summary>
        /// Lock object for the transaction list and its filtered view.
        /// m_FilteredTransactionStreamList follows the same null-means-unfiltered rule as
        /// m_FilteredStreamList.
        /// </summary>
        private List<XzwoTransaction> m_TransactionStreamList = new List<XzwoTransaction>();
        private List<XzwoTransaction> m_FilteredTransactionStreamList = null;
        private bool m_TransactionStreamListChanged = false;
        private bool m_TransactionStreamItemChanged = false;

        /// <summary>
        /// Lock object that Clear uses for the config objects, their filtered view and the pending
        /// stream list; a null m_FilteredConfigObjectList means no filter is applied.
        /// </summary>
        private List<IConfigObject> m_ConfigObjectList = new List<IConfigObject>();
        private List<IConfigObject> m_FilteredConfigObjectList = null;
        private List<XzwoStream> m_ConfigObjectPendingStreamList = new List<XzwoStream>();
        private bool m_ConfigObjectListChanged = false;

        /// <summary>
        /// Reset together by Clear: null with m_ConfigUserInfoProcessed false is the state of a new
        /// trace.
        /// </summary>
        private List<ISystemAdditionalInfo> m_ConfigUserInfo = null;
        private bool m_ConfigUserInfoProcessed = false;

        /// <summary>
        /// Per-trace counters, set back to 0 by Clear; m_LastTimestamp is what EndTimestamp
        /// reports.
        /// </summary>
        private uint m_NextOrderId = 0;
        private ulong m_LastTimestamp = 0;
        /// <summary>
        /// m_Marked gates MarkedCreateTraceInfoHeader: the header is kept only while this is true.
        /// </summary>
        private bool m_Marked = false;
        private bool m_MultiSource = false;
        private Wrapper.TraceHeaderData m_MarkedTraceInfoHeader;

        #endregion

        #region Filter state

        /// <summary>
        /// Remembered so that ApplyFilters can rerun SetFilter with the same text and mode after a
        /// notable, flag or open/closed setting changes. m_FilterTokens is null whenever the text
        /// is empty.
        /// </summary>
        private string m_FilterText = "";
        private string[] m_FilterTokens = null;
        private FilterMode m_FilterMode = FilterMode.StreamNames;
        private bool m_FilterNotable = false;
        private bool m_FilterWasNotable = false;
        private StreamFlag m_FilterFlag = StreamFlag.None;
        private StreamMode m_FilterStreamMode = StreamMode.Any;
        private TransactionFilterMode m_FilterTransactionMode = TransactionFilterMode.All;
        private string m_FilterTransactionMethodOrResponseCode = "";
        private string m_FilterConfigObjectComment = "";
        private string m_FilterConfigObjectType = "";
        private StreamFilterEventHandler m_FilterProgressEventHandler = null;
        /// <summary>
        /// The running stream filter worker, or null. StopFilterThread aborts and joins it before a
        /// new filter or Clear touches the lists.
        /// </summary>
        private Thread m_FilterThread = null;

        #endregion

        #region Time state

        /// <summary>
        /// The defaults make one tick one millisecond (86400000 ticks a day), counted from the
        /// epoch with no UTC offset, until SetReferenceTime replaces them. Clear leaves these
        /// values as they are.
        /// </summary>
        private ulong m_ReferenceTicks = 0;
        private ulong m_TicksPerDay = 86400000;
        private long m_ReferenceMilliseconds = 0;
        private int m_UtcDiffMilliseconds = 0;
        /// <summary>
        /// -1 marks that no trace header has been seen yet; SetReferenceTime overwrites it with
        /// whole seconds.
        /// </summary>
        private int m_LocalFromUtc = -1;

        #endregion

        /// <summary>
        /// DisplayFromUtc keeps its default of 0, so times show as plain UTC until it is set.
        /// Format1 has no case in DateFormat, so it yields yyyy-MM-dd.
        /// </summary>
        public Streams()
        {
            DisplayTimeType = TimeTypeOption.Time;
            DisplayTimeFormat = TimeFormatOption.Format1;
        }

        #region State

        /// <summary>
        /// Number of streams shown: the filtered ones while a filter is active, else all.
        /// </summary>
        public int Count
        {
            get
            {
                // Locked because the filter thread replaces m_FilteredStreamList and fills it
                // while holding this lock; a call made during a filter run waits until that run
                // has finished.
                lock (m_StreamList)
                {
                    return (m_FilteredStreamList != null) ? m_FilteredStreamList.Count : m_StreamList.Count;
                }
            }
        }

        /// <summary>
        /// Number of all streams of the trace, whatever the filter.
        /// </summary>
        public int Total
        {
            get { lock (m_StreamList) { return m_StreamList.Count; } }
        }

        public int TransactionStreamCount
        {
            get
            {
                // Same rule as Count: the filtered transaction list is used when one exists, and
                // it is read under the transaction list's lock.
                lock (m_TransactionStreamList)
                {
                    return (m_FilteredTransactionStreamList != null) ? m_FilteredTransactionStreamList.Count : m_TransactionStreamList.Count;
                }
            }
        }

        /// <summary>
        /// Set when the shown transactions changed (a new one, a filter run); the display timer clears it.
        /// </summary>
        public bool TransactionStreamListChanged
        {
            get { return m_TransactionStreamListChanged; }
            set { m_TransactionStreamListChanged = value; }
        }

        /// <summary>
        /// Set when a transaction's method or response code changed; the display timer clears it.
        /// </summary>
        public bool TransactionStreamItemChanged
        {
            get { return m_TransactionStreamItemChanged; }
            set { m_TransactionStreamItemChanged = value; }
        }

        public List<IConfigObject> ConfigObjectList
        {
            // Returns the list object itself without taking the lock; the caller shares that
            // object with the code that adds and filters config objects.
            get { return (m_FilteredConfigObjectList != null) ? m_FilteredConfigObjectList : m_ConfigObjectList; }
        }

        /// <summary>
        /// Set when events may arrive more than once (marked trace); duplicates are then dropped.
        /// </summary>
        public bool Marked
        {
            get { return m_Marked; }
            set { m_Marked = value; }
        }

        /// <summary>
        /// Set while several trace files are read as one; duplicates are then dropped.
        /// </summary>
        public bool MultiSource
        {
            get { return m_MultiSource; }
            set { m_MultiSource = value; }
        }

        /// <summary>
        /// The system identifier of the traced system, kept with the header of a marked trace.
        /// </summary>
        public string MarkedSystemIdentifier { get; set; }

        /// <summary>
        /// Keeps the trace header of a marked trace; an unmarked trace keeps none.
        /// </summary>
        public void MarkedCreateTraceInfoHeader(Wrapper.TraceHeaderData HeaderData)
        {
            // Marked must already be true when this is called; otherwise the header is ignored and
            // any earlier one stays.
            if (m_Marked)
            {
                m_MarkedTraceInfoHeader = HeaderData;
            }
        }

        /// <summary>
        /// Forgets every stream, transaction and config object of the last trace and resets the
        /// filters, so a new trace starts from nothing.
        /// </summary>
        public void Clear()
        {
            // The filter thread must be stopped first. It holds m_StreamList while filling
            // m_FilteredStreamList, and if left running it could set a filtered list again after
            // the reset below.
            StopFilterThread();

            // Each group of lists is cleared under its own lock, which is the same lock its
            // readers take.
            lock (m_StreamList)
            {
                m_StreamList.Clear();
                m_FilteredStreamList = null;
                m_ActiveStreamList.Clear();
                Array.Clear(m_ActiveStreamArray, 0, m_ActiveStreamArray.Length);
                m_PendingSigSessionList.Clear();
                m_SigSessionList.Clear();
                m_StreamFilterFlagList.Clear();
            }
            lock (m_TransactionStreamList)
            {
                m_TransactionStreamList.Clear();
                m_FilteredTransactionStreamList = null;
                // Raised so that code polling TransactionStreamListChanged picks up the now empty
                // list.
                m_TransactionStreamListChanged = true;
            }
            lock (m_ConfigObjectList)
            {
                m_ConfigObjectList.Clear();
                m_FilteredConfigObjectList = null;
                m_ConfigObjectPendingStreamList.Clear();
                m_ConfigObjectListChanged = true;
            }

            // The filter settings return to their starting values directly, without ApplyFilters,
            // because the filtered lists were already set to null above.
            m_FilterText = "";
            m_FilterTokens = null;
            m_FilterMode = FilterMode.StreamNames;
            m_FilterNotable = false;
            m_FilterWasNotable = false;
            m_FilterFlag = StreamFlag.None;
            m_FilterStreamMode = StreamMode.Any;
            m_FilterTransactionMode = TransactionFilterMode.All;
            m_FilterTransactionMethodOrResponseCode = "";
            m_FilterConfigObjectComment = "";
            m_FilterConfigObjectType = "";

            // m_StreamNameInfoList and the time reference from SetReferenceTime are not touched.
            // Names read by ReadStreamNameInformation and the last tick rate therefore carry over
            // to the next trace.
            m_ConfigUserInfo = null;
            m_ConfigUserInfoProcessed = false;
            m_NextOrderId = 0;
            m_LastTimestamp = 0;
            m_Marked = false;
            m_MultiSource = false;
            MarkedSystemIdentifier = null;
            // Setting ReferenceTimestamp back to 0 makes DiffRefPoint count from timestamp 0.
            ReferenceTimestamp = 0;
        }

        /// <summary>
        /// Reads the display names of the streams: one stream a line, "NAME;Display name;Group
        /// context", lines starting with '#' are comments. A missing file leaves the names as
        /// they are.
        /// </summary>
        public void ReadStreamNameInformation(string FileName)
        {
            // A missing file returns without changes. A file that exists but cannot be read lets
            // File.ReadAllLines throw to the caller.
            if (!File.Exists(FileName))
            {
                return;
            }

            foreach (string Line in File.ReadAllLines(FileName))
            {
                // Only lines whose very first character is '#' count as comments. A line such as '
                // # text' is not skipped and becomes an entry named '# text'.
                if (Line.Trim().Length == 0 || Line.StartsWith("#"))
                {
                    continue;
                }
                // Example: 'SIPTA_COMPONENT; SIP transactions' gives the name 'SIPTA_COMPONENT',
                // the display name 'SIP transactions' and a null group. Fields past the third are
                // ignored. Entries are appended, so reading the same file twice lists every name
                // twice.
                string[] Parts = Line.Split(';');
                m_StreamNameInfoList.Add(new StreamNameInfo(Parts[0].Trim(), (Parts.Length > 1) ? Parts[1].Trim() : null, (Parts.Length > 2) ? Parts[2].Trim() : null));
            }
        }

        #endregion

        #region Queries

        /// <summary>
        /// The stream at Index in the stream list as shown (filtered or all).
        /// </summary>
        public IStream GetStream(int Index)
        {
            // Index is a position in whichever list is shown, so the same index names a different
            // stream after the filter changes. An out-of-range index gives null instead of
            // throwing.
            lock (m_StreamList)
            {
                List<XzwoStream> List = (m_FilteredStreamList != null) ? m_FilteredStreamList : m_StreamList;
                return (Index >= 0 && Index < List.Count) ? List[Index] : null;
            }
        }

        /// <summary>
        /// The stream with the given unique identifier, or null.
        /// </summary>
        public IStream GetStream(string UniqueIdentifier)
        {
            // Scans from the oldest entry and returns the first match, whereas FindStream prefers
            // the newest. UniqueIdentifier must not be null, because Equals is called on it.
            lock (m_StreamList)
            {
                foreach (XzwoStream Stream in m_StreamList)
                {
                    if (UniqueIdentifier.Equals(Stream.UniqueIdentifier))
                    {
                        return Stream;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The transaction at Index in the transaction list as shown (filtered or all).
        /// </summary>
        public ITransaction GetTransaction(int Index)
        {
            lock (m_TransactionStreamList)
            {
                // Index refers to the shown list, as in GetStream(int); an out-of-range index
                // gives null.
                List<XzwoTransaction> List = (m_FilteredTransactionStreamList != null) ? m_FilteredTransactionStreamList : m_TransactionStreamList;
                return (Index >= 0 && Index < List.Count) ? List[Index] : null;
            }
        }

        /// <summary>
        /// The registration stream of a registration (SIP UA) or of a registrar (SIP or WebRTC
        /// client) with the given stream ID; the newest one wins.
        /// </summary>
        public IStream GetRegistrationStream(int StreamIndex, bool bRegistrar, bool bWebRtc)
        {
            // Choice of name: bRegistrar false gives m_SipUaRegistrationStreamName whatever
            // bWebRtc is. bRegistrar true gives WEBRTC_SESSION when bWebRtc is set, otherwise
            // TELSIPREG_REGISTRAR_REGISTRATION.
            string Name = !bRegistrar ? m_SipUaRegistrationStreamName : (bWebRtc ? m_WebRtcSessionStreamName : m_TelSipRegRegistrarRegistrationStreamName);
            // A CreateTime of 0 switches off the creation-time test, so the newest stream with
            // this ID and name is returned.
            return FindStream(StreamIndex, 0, Name, null);
        }

        /// <summary>
        /// The SIP message waiting stream with the given ID and creation time, or, when
        /// bTelStream is set, the telephony message waiting stream above it, which holds the
        /// notification's SIP flow.
        /// </summary>
        public IStream GetMessageWaitingStream(int StreamIndex, ulong StreamTimestamp, bool bTelStream)
        {
            // The SIP stream is found first. When it has no TELMWI_OUTGOING direct source stream,
            // the SIP stream is returned even with bTelStream set.
            IStream Stream = FindStream(StreamIndex, StreamTimestamp, m_TelSipMwiOutgoingStreamName, null);
            if (Stream != null && bTelStream)
            {
                IStream TelStream = Stream.GetDirectSourceStream(m_TelMwiOutgoingStreamName);
                if (TelStream != null)
                {
                    return TelStream;
                }
            }
            return Stream;
        }

        /// <summary>
        /// The TCP or UDP channel with the given ID, creation time and unique identifier.
        /// </summary>
        public IStream GetInChannelStream(int StreamIndex, ulong StreamCreateTimestamp, string StreamIdentifier, bool Tcp)
        {
            // FindStream ignores an empty or null StreamIdentifier, and a StreamCreateTimestamp of
            // 0 matches any creation time; the match then rests on the remaining fields.
            return FindStream(StreamIndex, StreamCreateTimestamp, Tcp ? m_InTcpChannelStreamName : m_InUdpChannelStreamName, StreamIdentifier);
        }

        /// <summary>
        /// The stream with the given ID, creation time and name that a system node refers to.
        /// </summary>
        public IStream GetConfigStream(int StreamIndex, ulong StreamTimestamp, string StreamName)
        {
            // A StreamTimestamp of 0 matches any creation time.
            return FindStream(StreamIndex, StreamTimestamp, StreamName, null);
        }

        /// <summary>
        /// Streams that are notable and still open, for the analysis at the end of the trace.
        /// </summary>
        public List<IStream> GetStreamsNotableNotEnded()
        {
            // Builds a new list under the lock, so the caller can walk the result while streams
            // keep arriving. It reads m_StreamList, not the filtered view, so filters have no
            // effect on the result.
            List<IStream> Result = new List<IStream>();
            lock (m_StreamList)
            {
                foreach (XzwoStream Stream in m_StreamList)
                {
                    if (Stream.Notable && !Stream.Ended)
                    {
                        Result.Add(Stream);
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Registration streams still open, for the analysis at the end of the trace.
        /// </summary>
        public List<IStream> GetRegistrationStreamsNotEnded()
        {
            List<IStream> Result = new List<IStream>();
            lock (m_StreamList)
            {
                foreach (XzwoStream Stream in m_StreamList)
                {
                    // Like GetStreamsNotableNotEnded, this scans the full list, so the current
                    // filter does not hide any registration.
                    if (!Stream.Ended && Stream.Name.Equals(m_SipUaRegistrationStreamName))
                    {
                        Result.Add(Stream);
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// The options transaction failure of an ended stream, or null.
        /// </summary>
        public TransactionFailureInfo GetOptionsTransactionFailure(IStream Stream)
        {
            XzwoStream xStream = Stream as XzwoStream;
            // Returns null when the stream is not an XzwoStream or not a transaction, so callers
            // need no type check of their own.
            return (xStream != null && xStream.IsTransaction) ? xStream.OptionsTransactionFailure : null;
        }

        /// <summary>
        /// The failures of the server transactions that stayed empty, at the end of the trace.
        /// </summary>
        public List<TransactionFailureInfo> GetFinalTransactionFailures()
        {
            List<TransactionFailureInfo> Result = new List<TransactionFailureInfo>();
            lock (m_TransactionStreamList)
            {
                foreach (XzwoTransaction Transaction in m_TransactionStreamList)
                {
                    XzwoStream Stream = Transaction.Stream as XzwoStream;
                    // Only server transactions (Client false) whose stream reports
                    // IsFinalServerTransactionFailure count. A null failure object is skipped, so
                    // the result can be shorter than the number of flagged streams.
                    if (!Transaction.Client && Stream != null && Stream.IsFinalServerTransactionFailure)
                    {
                        TransactionFailureInfo Failure = Stream.FinalServerTransactionFailure;
                        if (Failure != null)
                        {
                            Result.Add(Failure);
                        }
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// The newest stream with the ID and name given, created at CreateTime unless that is 0,
        /// and with the unique identifier unless that is empty.
        /// </summary>
        private IStream FindStream(int ID, ulong CreateTime, string Name, string UniqueIdentifier)
        {
            lock (m_StreamList)
            {
                // Walks back from the last entry, so among streams that share ID and name the one
                // added latest wins. Example: two streams with ID 7 created at 100 and 900;
                // CreateTime 0 returns the one created at 900, while CreateTime 100 returns the
                // older one.
                for (int i = m_StreamList.Count - 1; i >= 0; i--)
                {
                    XzwoStream Stream = m_StreamList[i];
                    // A creation time of exactly 0 cannot be asked for on its own, because a
                    // CreateTime of 0 matches every creation time.
                    if (Stream.ID == ID && Stream.Name.Equals(Name) &&
                        (CreateTime == 0 || Stream.CreateTime == CreateTime) &&
                        (string.IsNullOrEmpty(UniqueIdentifier) || UniqueIdentifier.Equals(Stream.UniqueIdentifier)))
                    {
                        return Stream;
                    }
                }
            }
            return null;
        }

        #endregion

        #region Filtering

        /// <summary>
        /// Raised with 100 when a stream filter finishes. It comes from the filter thread, or, when
        /// no filter is set, from the caller's thread inside SetFilter.
        /// </summary>
        public event StreamFilterEventHandler FilterProgressEventHandler
        {
            add { m_FilterProgressEventHandler += value; }
            remove { m_FilterProgressEventHandler -= value; }
        }

        public bool FilterNotable
        {
            get { return m_FilterNotable; }
            // Every filter setter stores its value and reruns all three filters through
            // ApplyFilters. Setting several in a row therefore starts one stream filter run per
            // assignment, each stopping the run before it.
            set { m_FilterNotable = value; ApplyFilters(); }
        }

        public bool FilterWasNotable
        {
            get { return m_FilterWasNotable; }
            set { m_FilterWasNotable = value; ApplyFilters(); }
        }

        public StreamFlag FilterFlags
        {
            get { return m_FilterFlag; }
            set { m_FilterFlag = value; ApplyFilters(); }
        }

        public StreamMode FilterStreamMode
        {
            get { return m_FilterStreamMode; }
            set { m_FilterStreamMode = value; ApplyFilters(); }
        }

        /// <summary>
        /// Filters the stream list by the words of Text (any word matches), looked for in the
        /// part of the streams that Mode names. The filter runs on its own thread and reports
        /// its end through FilterProgressEventHandler.
        /// </summary>
        public void SetFilter(string Text, FilterMode Mode)
        {
            StopFilterThread();

            // Null text counts as empty. The text is split on spaces and tabs with empty entries
            // dropped: 'sip  tel' gives the two tokens 'sip' and 'tel', and whitespace-only text
            // gives null tokens.
            m_FilterText = (Text != null) ? Text.Trim() : "";
            m_FilterTokens = (m_FilterText.Length > 0) ? m_FilterText.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries) : null;
            m_FilterMode = Mode;

            // With no text and every other filter at its neutral value, no thread is started. The
            // filtered list is dropped so all streams show, and completion (100) is reported at
            // once on the calling thread. The mode is still stored for later reruns.
            if (m_FilterTokens == null && !m_FilterNotable && !m_FilterWasNotable && m_FilterFlag == StreamFlag.None && m_FilterStreamMode == StreamMode.Any)
            {
                lock (m_StreamList)
                {
                    m_FilteredStreamList = null;
                }
                if (m_FilterProgressEventHandler != null)
                    m_FilterProgressEventHandler(this, new StreamFilterEventArgs(100));
                return;
            }

            ThreadStart Worker;
            // Mode picks the worker; FilterMode.StreamNames and any value not listed here go to
            // the stream-name worker.
            switch (Mode)
            {
                case FilterMode.Properties:
                    Worker = FilterThreadProperties;
                    break;
                case FilterMode.Messages:
                    Worker = FilterThreadMessages;
                    break;
                case FilterMode.Buffer:
                    Worker = FilterThreadBuffer;
                    break;
                case FilterMode.AllItems:
                    Worker = FilterThreadPropertiesMessagesBuffer;
                    break;
                default:
                    Worker = FilterThreadStreamNames;
                    break;
            }
            m_FilterThread = new Thread(Worker);
            m_FilterThread.Name = "StreamFilterThread";
            // A background thread does not keep the process alive at exit. The thread is kept in
            // m_FilterThread so that the next StopFilterThread can abort it.
            m_FilterThread.IsBackground = true;
            m_FilterThread.Start();
        }

        public void SetFilterTransaction(TransactionFilterMode Mode, string MethodOrResponseCode)
        {
            m_FilterTransactionMode = Mode;
            // Stores the trimmed criteria, with null becoming empty, then calls
            // ProcessTransactionFilter; the stream filter is not rerun.
            m_FilterTransactionMethodOrResponseCode = (MethodOrResponseCode != null) ? MethodOrResponseCode.Trim() : "";
            ProcessTransactionFilter();
        }

        public void SetFilterConfigObject(string Comment, string Type)
        {
            m_FilterConfigObjectComment = (Comment != null) ? Comment.Trim() : "";
            // Comment is trimmed and null becomes empty, but Type is stored exactly as given, null
            // included.
            m_FilterConfigObjectType = Type;
            ProcessConfigObjectFilter();
        }

        /// <summary>
        /// Notable, was-notable, open/closed and flag filters hold for all three lists.
        /// </summary>
        private bool FilterMatchNotableModeFlag(XzwoStream Stream)
        {
            // All three tests must pass. Notable: with neither filter on, every stream passes;
            // with one or both on, a stream passes by matching any filter that is on. Mode: Any
            // passes all, NotClosed needs !Ended, Closed needs Ended. Flag: None passes all;
            // otherwise one bit shared between m_FilterFlag and the stream's Flag is enough, so a
            // filter holding two colours shows streams with either.
            return ((!m_FilterNotable && !m_FilterWasNotable) || (m_FilterNotable && Stream.Notable) || (m_FilterWasNotable && Stream.WasNotable)) &&
                   (m_FilterStreamMode == StreamMode.Any || (m_FilterStreamMode == StreamMode.NotClosed && !Stream.Ended) || (m_FilterStreamMode == StreamMode.Closed && Stream.Ended)) &&
                   (m_FilterFlag == StreamFlag.None || (m_FilterFlag & Stream.Flag) != 0);
        }

        private void FilterThreadStreamNames()
        {
            // StopFilterThread ends this worker with Thread.Abort. The catch below takes that
            // abort, and no progress event is raised for an aborted run.
            try
            {
                lock (m_StreamList)
                {
                    // The new list is assigned and filled while the lock is held, so readers never
                    // see it half built; Count and GetStream wait until the run ends.
                    m_FilteredStreamList = new List<XzwoStream>();
                    foreach (XzwoStream Stream in m_StreamList)
                    {
                        // Null tokens mean only the notable, mode and flag tests apply; otherwise
                        // IsInStringArray decides on the stream name.
                        if (FilterMatchNotableModeFlag(Stream) && (m_FilterTokens == null || IsInStringArray(Stream.Name, m_FilterTokens)))
                        {
                            m_FilteredStreamList.Add(Stream);
                        }
                    }
                }
                // Raised after the lock is released, so handlers run on this worker thread and can
                // already read the finished list.
                if (m_FilterProgressEventHandler != null)
                    m_FilterProgressEventHandler(this, new StreamFilterEventArgs(100));
            }
            catch (ThreadAbortException)
            {
            }
        }

        private void ApplyFilters()
        {
            // Reapplies the stored text and mode, then reruns the transaction and config object
            // filters, so one setting change refreshes all three views.
            SetFilter(m_FilterText, m_FilterMode);
            ProcessTransactionFilter();
            ProcessConfigObjectFilter();
        }

        private void StopFilterThread()
        {
            // Abort, then Join: Join waits until the worker has left its lock region. The caller
            // can then replace or clear m_FilteredStreamList without the old run writing into it
            // afterwards.
            if (m_FilterThread != null && m_FilterThread.IsAlive)
            {
                m_FilterThread.Abort();
                m_FilterThread.Join();
            }
            m_FilterThread = null;
        }

        #endregion

        #region Time

        public TimeTypeOption DisplayTimeType { get; set; }

        public TimeFormatOption DisplayTimeFormat { get; set; }

        /// <summary>
        /// Seconds added to UTC for the times shown.
        /// </summary>
        public int DisplayFromUtc { get; set; }

        /// <summary>
        /// Seconds from UTC to the local time of the traced system, -1 before the trace header.
        /// </summary>
        public int LocalFromUtc
        {
            get { return m_LocalFromUtc; }
        }

        /// <summary>
        /// The stream timestamp that the "difference to reference point" time type counts from.
        /// </summary>
        public ulong ReferenceTimestamp { get; set; }

        /// <summary>
        /// The stream timestamp of the latest event.
        /// </summary>
        public ulong EndTimestamp
        {
            get { return m_LastTimestamp; }
        }

        /// <summary>
        /// The local time of the traced system at the reference point of the trace.
        /// </summary>
        public DateTime StartTime
        {
            // Epoch plus m_ReferenceMilliseconds, tagged Unspecified because the value is the
            // traced system's local wall-clock time, not UTC.
            get { return new DateTime(m_Epoch.AddMilliseconds(m_ReferenceMilliseconds).Ticks, DateTimeKind.Unspecified); }
        }

        /// <summary>
        /// Stream timestamps count ReferenceTicks at the given local time of the traced system
        /// and TicksPerDay a day; UtcDiffMilliseconds is that local time less UTC.
        /// </summary>
        public void SetReferenceTime(ulong ReferenceTicks, ulong TicksPerDay, uint Year, uint Month, uint Day, uint Hour, uint Minute, uint Second, int UtcDiffMilliseconds)
        {
            m_ReferenceTicks = ReferenceTicks;
            m_TicksPerDay = TicksPerDay;
            // The wall-clock components go into a Utc DateTime only to get a plain millisecond
            // count from the epoch; no zone conversion happens. The DateTime constructor throws
            // ArgumentOutOfRangeException for an invalid component, such as month 0.
            m_ReferenceMilliseconds = (long)(new DateTime((int)Year, (int)Month, (int)Day, (int)Hour, (int)Minute, (int)Second, DateTimeKind.Utc) - m_Epoch).TotalMilliseconds;
            m_UtcDiffMilliseconds = UtcDiffMilliseconds;
            // Integer division truncates toward zero: 3600000 gives 3600, and an offset of -5:30
            // (-19800000) gives -19800.
            m_LocalFromUtc = UtcDiffMilliseconds / 1000;
        }

        /// <summary>
        /// Milliseconds since 1970 in the local time of the traced system.
        /// </summary>
        public ulong GetTimeStamp(ulong Timestamp)
        {
            // Ticks since the reference are scaled to milliseconds. Example: m_TicksPerDay
            // 8640000000 (100 ticks a millisecond), m_ReferenceTicks 1000 and Timestamp 251000
            // give 250000 ticks; 250000 × 86400000 / 8640000000 = 2500 ms after the reference
            // time. Decimal keeps the product from overflowing, and the cast to long drops any
            // fraction of a millisecond toward zero.
            return (ulong)(m_ReferenceMilliseconds + (long)(TicksSinceReference(Timestamp) * 86400000m / m_TicksPerDay));
        }

        /// <summary>
        /// Milliseconds since 1970 in UTC.
        /// </summary>
        public ulong GetUtcTimeStamp(ulong Timestamp)
        {
            // Removes the traced system's offset: with UtcDiffMilliseconds 3600000, a local
            // 10:00:00.000 becomes 09:00:00.000 UTC.
            return (ulong)((long)GetTimeStamp(Timestamp) - m_UtcDiffMilliseconds);
        }

        /// <summary>
        /// The stream timestamp of a time given in milliseconds since 1970 UTC; a time before the
        /// trace's tick origin gives the earliest timestamp, 0.
        /// </summary>
        public ulong GetStreamTimeStamp(ulong UtcMilliseconds)
        {
            // Inverse of GetUtcTimeStamp: add the offset back to reach local time, subtract the
            // reference time, then scale milliseconds to ticks. Example with one tick a
            // millisecond and m_ReferenceTicks 1000: a time 250 ms after the reference gives 1250,
            // while one 5000 ms before it gives -4000, which is clamped to 0.
            decimal Milliseconds = (decimal)UtcMilliseconds + m_UtcDiffMilliseconds - m_ReferenceMilliseconds;
            return (ulong)Math.Max(0m, (decimal)m_ReferenceTicks + Milliseconds * m_TicksPerDay / 86400000m);
        }

        /// <summary>
        /// The time shown for a stream timestamp: UTC moved by DisplayFromUtc.
        /// </summary>
        public DateTime GetTime(ulong Timestamp)
        {
            // Goes straight to UTC by removing the offset from the reference, then adds the
            // elapsed ticks rescaled to .NET ticks (TimeSpan.TicksPerDay is 864000000000). Example
            // with one trace tick a millisecond: 2500 trace ticks become 2500 × 864000000000 /
            // 86400000 = 25000000 .NET ticks, which is 2.5 s. DisplayFromUtc seconds are then
            // added for the shown zone.
            long Ticks = (m_ReferenceMilliseconds - m_UtcDiffMilliseconds) * TimeSpan.TicksPerMillisecond +
                         (long)(TicksSinceReference(Timestamp) * TimeSpan.TicksPerDay / m_TicksPerDay);
            return m_Epoch.AddTicks(Ticks).AddSeconds(DisplayFromUtc);
        }

        /// <summary>
        /// A stream timestamp as text, in the chosen time type and date format. The difference
        /// types give signed seconds from the first stream, the reference point or
        /// PreviousTimestamp.
        /// </summary>
        public string GetTime(ulong Timestamp, ulong PreviousTimestamp)
        {
            // The four non-clock types return text early; every other type falls through to the
            // clock text below.
            switch (DisplayTimeType)
            {
                case TimeTypeOption.TimeStamp:
                    return Timestamp.ToString();
                case TimeTypeOption.DiffBegin:
                    lock (m_StreamList)
                    {
                        // Counts from the first stream of the full list, not the filtered view, so
                        // the origin stays the same whatever filter is set; with no streams it
                        // counts from m_ReferenceTicks.
                        return FormatDifference(Timestamp, (m_StreamList.Count > 0) ? m_StreamList[0].CreateTime : m_ReferenceTicks);
                    }
                case TimeTypeOption.DiffRefPoint:
                    return FormatDifference(Timestamp, ReferenceTimestamp);
                case TimeTypeOption.DiffPrevious:
                    // A PreviousTimestamp of 0 means there is no previous event; the timestamp is
                    // then measured against itself and shows 0.000000.
                    return FormatDifference(Timestamp, (PreviousTimestamp != 0) ? PreviousTimestamp : Timestamp);
            }

            DateTime Time = GetTime(Timestamp);
            // TimeUs and DateTimeUs show six fraction digits and every other clock type shows
            // three; DateTime and DateTimeUs also put the date in front, separated by one space.
            bool Microseconds = DisplayTimeType == TimeTypeOption.TimeUs || DisplayTimeType == TimeTypeOption.DateTimeUs;
            string Text = Time.ToString(Microseconds ? "HH:mm:ss.ffffff" : "HH:mm:ss.fff", CultureInfo.InvariantCulture);
            if (DisplayTimeType == TimeTypeOption.DateTime || DisplayTimeType == TimeTypeOption.DateTimeUs)
            {
                // With InvariantCulture the '/' in the date patterns stays a slash; under another
                // culture it would be replaced by that culture's date separator.
                Text = Time.ToString(DateFormat, CultureInfo.InvariantCulture) + " " + Text;
            }
            return Text;
        }

        private string DateFormat
        {
            get
            {
                // Format1 and any value without a case give yyyy-MM-dd.
                switch (DisplayTimeFormat)
                {
                    case TimeFormatOption.Format2:
                        return "dd.MM.yyyy";
                    case TimeFormatOption.Format3:
                        return "MM/dd/yyyy";
                    case TimeFormatOption.Format4:
                        return "dd/MM/yyyy";
                    case TimeFormatOption.Format5:
                        return "yyyy/MM/dd";
                    default:
                        return "yyyy-MM-dd";
                }
            }
        }

        private string FormatDifference(ulong Timestamp, ulong From)
        {
            // Decimal subtraction keeps an earlier Timestamp from wrapping around as an unsigned
            // value, and 86400 / m_TicksPerDay turns ticks into seconds. Example with one tick a
            // millisecond: Timestamp 1000 measured from 2500 gives -1.5, shown as -1.500000;
            // Timestamp 2500 measured from 0 gives +2.500000.
            decimal Seconds = ((decimal)Timestamp - From) * 86400m / m_TicksPerDay;
            // The three format sections give positive values a '+', negative values a '-', and
            // zero plain 0.000000.
            return Seconds.ToString("+0.000000;-0.000000;0.000000", CultureInfo.InvariantCulture);
        }

        private decimal TicksSinceReference(ulong Timestamp)
        {
            // Decimal, so that a timestamp before m_ReferenceTicks gives a negative tick count
            // instead of a huge unsigned one; callers scale the result.
            return (decimal)Timestamp - m_ReferenceTicks;
        }

        #endregion
    }
}
