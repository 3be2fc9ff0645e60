/*
 * Declares the managed side of a native trace library's C interface: fixed-layout records,
 * numbered status codes and callback signatures, plus the P/Invoke entry points that use them. A
 * caller gets an instance handle from CreateInstance, passes it to the capture, file, filter and
 * media functions, and hands it back to ReleaseInstance; Initialize and Shutdown take no handle.
 * StartCapture, StartCaptureWs, OpenFile and OpenZipFile receive a GUICallbacks table of
 * delegates, and the library reports streams, messages, properties and status records through it
 * as the structs declared here. StartMedia uses the smaller MediaCallbacks table in the same way.
 * The structs and enums mirror native memory, so field order, sizes and member numbering form a
 * binary contract with the library.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeCode
{
    /**************************
     * .net wrapper for ant_trace.dll
     *
     **************************/

    public sealed class Wrapper
    {
        /***********
        * Constants
        ***********/
        private const int TRACE_MAX_IP_ADDR_LEN            = 100;
        /// <summary>
        /// These private lengths feed every SizeConst below, so each one fixes the byte size of an
        /// inline buffer in native memory. Changing one shifts every later field offset in each
        /// struct that uses it. The native layout does not change with it, so afterwards all later
        /// fields would be read from the wrong bytes.
        /// </summary>
        private const int TRACE_MAX_ADDR_LEN               = 256;
        private const int TRACE_MAX_ADDR_LIST_LEN          = 512;
        private const int TRACE_MAX_NODE_LEN               = 256;
        private const int TRACE_MAX_ROUTE_LEN              = 256;
        private const int TRACE_MAX_NAME_LEN               = 256;
        private const int TRACE_MAX_REG_NAME_LEN           = 256;
        private const int TRACE_MAX_FILE_NAME_LEN          = 256;
        /// <summary>
        /// A ByValTStr field keeps its last slot for the terminating zero. With 40 slots, a UUID
        /// field such as TraceHeaderData.TraceFileIdentifier can hold at most 39 characters before
        /// the marshaler truncates it.
        /// </summary>
        private const int TRACE_MAX_UUID_LEN               = 40;
        /// <summary>
        /// TraceHeaderData.TraceVersion is the only field sized by this. With 9 slots and one kept
        /// for the terminator, the version text can be at most 8 characters long.
        /// </summary>
        private const int TRACE_VERSION_LEN                = 9;
        private const int TRACE_MAX_TEXT_LEN               = 1024;
        /// <summary>
        /// This is the fixed slot count of TraceDecodedCertificate.Sans. Each slot is a TraceSan of
        /// 256 bytes, so that array alone occupies 100 × 256 = 25,600 bytes of the native record.
        /// </summary>
        private const int TRACE_DECODE_MAX_SANS            = 100;

        /// <summary>
        /// Public string constants give calling code one spelling to send across the boundary as
        /// filter names and values. Only the quoted value reaches native code, never the constant's
        /// name, so editing a value changes what the library receives even though every call site
        /// compiles unchanged.
        /// </summary>
        public const string TRACE_FILTER_RTP                                   = "RTP";
        public const string TRACE_FILTER_RTP_PAYLOAD                           = "Payload";
        public const string TRACE_FILTER_RTP_ALL                               = "All";
        /// <summary>
        /// The date-range and result keys follow the same rule as the RTP keys above. Each string
        /// is passed through CharSet.Ansi marshaling as a zero-terminated single-byte string.
        /// </summary>
        public const string TRACE_FILTER_DATE_TIME_FROM                        = "StartDateTime";
        public const string TRACE_FILTER_DATE_TIME_UNTIL                       = "EndDateTime";
        public const string TRACE_FILTER_RESULT                                = "Result";
        public const string TRACE_FILTER_RESULT_SUCCESS                        = "ResultSuccess";
        public const string TRACE_FILTER_RESULT_FAILED                         = "ResultFailed";
        public const string TRACE_FILTER_RESULT_BUSY                           = "ResultBusy";
        public const string TRACE_FILTER_RESULT_CANCELLED                      = "ResultCancelled";
        public const string TRACE_FILTER_RESULT_INVALID_DIAL                   = "ResultInvalidDial";
        public const string TRACE_FILTER_RESULT_MEDIA_ERROR                    = "ResultMediaError";
        public const string TRACE_FILTER_RESULT_NO_ANSWER                      = "ResultNoAnswer";
        public const string TRACE_FILTER_RESULT_NO_DEVICE                      = "ResultNoDevice";
        public const string TRACE_FILTER_RESULT_NO_LICENSE                     = "ResultNoLicense";
        public const string TRACE_FILTER_RESULT_NO_PERMISSION                  = "ResultNoPermission";
        public const string TRACE_FILTER_RESULT_NO_RESOURCE                    = "ResultNoResource";
        public const string TRACE_FILTER_RESULT_NO_ROUTE                       = "ResultNoRoute";
        public const string TRACE_FILTER_RESULT_REJECT                         = "ResultReject";
        public const string TRACE_FILTER_RESULT_TRANSFERRED                    = "ResultTransferred";
        public const string TRACE_FILTER_RESULT_UNSPECIFIED                    = "ResultUnspecified";
        public const string TRACE_FILTER_RESULT_NOT_SELECTED                   = "ResultNotSelected";
        /// <summary>
        /// The number keys close the list. Any new filter string added here has to match the
        /// library's text exactly, because nothing in this class checks or maps the values.
        /// </summary>
        public const string TRACE_FILTER_NUMBER                                = "Number";
        public const string TRACE_FILTER_NUMBER_ANY                            = "Any";
        public const string TRACE_FILTER_NUMBER_IN_LOCAL                       = "IncomingLocal";

        /// <summary>
        /// These are single bits meant to be ORed into the Int32 Flags argument of StartCapture.
        /// For example, TRACE_CAPTURE_FLAG_HIGH_VOLUME | TRACE_CAPTURE_FLAG_NO_TEMP_FILE gives
        /// 0x0005. A value of 0 sets none of them.
        /// </summary>
        public const int TRACE_CAPTURE_FLAG_HIGH_VOLUME		                   = 0x0001;
        public const int TRACE_CAPTURE_FLAG_MARKED_STREAMS	                   = 0x0002;
        public const int TRACE_CAPTURE_FLAG_NO_TEMP_FILE	                   = 0x0004;

        /***********
         * Enums
         ***********/
        public enum TraceResult
        {
            /// <summary>
            /// TraceResult is the return type of most imports and the first argument of TraceEnded.
            /// With no explicit values, members are numbered from 0 in declaration order: Success
            /// is 0, ConnectFailed is 8 and Cancelled is 12. Inserting or reordering a member would
            /// renumber the ones after it and mismatch the native codes.
            /// </summary>
            Success,
            Failed,
            InvaldParameter,
            InvalidState,
            OpenFailed,
            ReadFailed,
            IllegalFormat,
            UnsupportedFormat,
            ConnectFailed,
            CopyFailed,
            MultiSourceMismatch,
            ReadDirectoryFailed,
            Cancelled
        };

        /// <summary>
        /// StreamProperty passes this value with each property to say how its Value bytes are to be
        /// taken. The numbering is String 0, Store 1, Buffer 2.
        /// </summary>
        public enum TracePropertyType
        {
            String,
            Store,
            Buffer
        };

        /// <summary>
        /// These 45 members are numbered implicitly from Unknown = 0 through SessionInterval = 44.
        /// For example, Busy is 8 and Redirect is 28. Because a numeric status maps to a member
        /// only by position, a new member must go at the end to keep the existing numbers stable.
        /// </summary>
        public enum TelEndStatus
        {
            Unknown,
            Success,
            NoRoute,
            NoLicense,
            DialString,
            NetworkPermission,
            NetworkCongestion,
            NetworkEquipment,
            Busy,
            NoAnswer,
            Rejected,
            MediaError,
            Error,
            Cancelled,
            Transferred,
            NotSelected,
            Active,
            Ringing,
            Connecting,
            Replaced,
            TlsIncompatible,
            PeerCertInvalid,
            SuccessTermByAdmin,
            DialTermByAdmin,
            SessionsExceeded,
            MaintenanceMode,
            DnsError,
            InFilterError,
            Redirect,
            NoConditionMatch,
            RecordingError,
            NetworkMediaError,
            RouteSvNoServer,
            RouteSvAbort,
            RouteSvIgnore,
            LicensePriority,
            AuthRequired,
            RegistrarFailed,
            RegistrationAbort,
            AuthRejected,
            NoRegistration,
            NotificationExpired,
            NotificationFailed,
            RouteIgnore,
            SessionInterval
		};

        /// <summary>
        /// This enum is numbered Ok 0, Pending 1, Hanging 2. TraceSessionMember.CloseStatus is a
        /// plain UInt32, so any mapping from that field to this enum is a cast the reader performs.
        /// </summary>
        public enum TelCloseStatus
        {
            Ok,
            Pending,
            Hanging
        };

        /// <summary>
        /// TraceDialStringDirectory.DiagnosticMode uses this enum: None 0, Active 1, All 2.
        /// </summary>
        public enum TraceAzureDiagMode
        {
            None,
            Active,
            All
        };

        /// <summary>
        /// The three access-mode fields of TraceDialStringDirectory share this enum, numbered None
        /// 0, Open 1, Field 2.
        /// </summary>
        public enum TraceAzureExtAccess
        {
            None,
            Open,
            Field
        };

        /// <summary>
        /// TraceDialStringDirectory.CacheState reports this value. Unknown is 0, so a zero-filled
        /// record reads as Unknown rather than Empty.
        /// </summary>
        public enum TraceCacheState
        {
            Unknown,
            Empty,
            Active,
            Expired,
            Offline
        };

        public enum TraceCapiProtocol
        {
            Q931,
            H323,
            SIP
        };

        /// <summary>
        /// TraceDialStringDirectory.DatabaseType uses this enum. Its first member is 0, so a zeroed
        /// field already names a definite database type and is not "unset".
        /// </summary>
        public enum TraceDatabaseType
        {
            Sqlite,
            MsSql,
            MariaSql,
            PostgreSql
        };

        /// <summary>
        /// This is the Type field of TraceDialStringDirectory, numbered 0 to 3 in the order shown.
        /// </summary>
        public enum TraceDirectoryType
        {
            Azure,
            Ldap,
            Database,
            Static
        };

        /// <summary>
        /// This is the type of the NetworkDuplexState fields in TraceDialStringDirectory,
        /// TraceNode, TraceProxySide and TraceRouteSupervision. Those fields are private, so
        /// outside code cannot read them, but they still occupy their 4-byte slot in each layout.
        /// </summary>
        public enum TraceDuplex
        {
            Unknown,
            Half,
            Full
        };

        /// <summary>
        /// FilterState in TraceDialStringDirectory uses this enum. When it reports Error,
        /// FilterErrorText and FilterErrorPosition are the fields that sit beside it in that
        /// record.
        /// </summary>
        public enum TraceFilterState
        {
            None,
            Active,
            Error
        };

        /// <summary>
        /// TraceRouteSupervision.HttpClientInState uses this enum. Null is 0, so a zeroed record
        /// shows Null rather than a failure.
        /// </summary>
        public enum TraceHttpInState
        {
            Null,
            Connected,
            DnsFailed,
            TcpChannelFailed,
            TlsChannelFailed,
            Failed
        };

        /// <summary>
        /// UcmaIpcTransport in TraceNode uses this enum, with Unknown at 0 ahead of TCP 1 and TLS
        /// 2.
        /// </summary>
        public enum TraceIpcTransport
        {
            Unknown,
            TCP,
            TLS
        }

        /// <summary>
        /// The NetworkCfgIpAddressType fields use this enum. Any is 0, V4 is 1 and V6 is 2.
        /// </summary>
        public enum TraceIpAddrType
        {
            Any,
            V4,
            V6
        };

        /// <summary>
        /// LdapDefaults in TraceDialStringDirectory uses this enum, numbered 0 to 3 in declaration
        /// order.
        /// </summary>
        public enum TraceLdapDefaults
        {
            Standard,
            MsAd,
            MsAdLync,
            Innovaphone
        }

        /// <summary>
        /// TraceLdapConnection.EncryptionType uses this enum: None 0, SSL 1, StartTLS 2.
        /// </summary>
        public enum TraceLdapEncryption
        {
            None,
            SSL,
            StartTLS
        };

        /// <summary>
        /// Both info-format fields of TraceDialStringDirectory use this enum, with None at 0.
        /// </summary>
        public enum TraceLdapInfoFmt
        {
            None,
            Json,
            NameValue
        };

        /// <summary>
        /// TraceDialStringDirectory.LdapSeachScope uses this enum: Base 0, OneLevel 1, SubTree 2.
        /// </summary>
        public enum TraceLdapScope
        {
            Base,
            OneLevel,
            SubTree
        }

        /// <summary>
        /// TraceLdapConnection.State uses this enum. Idle is 0; the error states run from
        /// AuthenticationError 3 to Error 6.
        /// </summary>
        public enum TraceLdapState
        {
            Idle,
            Connecting,
            Connected,
            AuthenticationError,
            ServerError,
            ConfigurationError,
            Error
	    };

        /// <summary>
        /// TraceLicense.State uses this enum. Invalid is 0, so a zero-filled license record reads
        /// as Invalid, and Active is 2.
        /// </summary>
        public enum TraceLicenseState
        {
            Invalid,
            Inactive,
            Active,
            Expired,
            InvalidSignature,
            InvalidSystemId,
            InvalidProduct,
            SUSExpired,
            InUse
        };

        /// <summary>
        /// This is the last argument of the StreamLink callback. The members are Unknown 0, Use 1,
        /// Manage 2 and Wrap 3.
        /// </summary>
        public enum TraceLinkType
        {
            Unknown,
            Use,
            Manage,
            Wrap
        };

        /// <summary>
        /// TraceDialStringDirectory.Version uses this enum: Unknown 0, Beta 1, V_1_0 2.
        /// </summary>
        public enum TraceMsgraphVersion
        {
            Unknown,
            Beta,
            V_1_0
        };

        /// <summary>
        /// TraceNode.Type uses this enum. SIP is 0, so a zeroed node record reads as SIP, and
        /// Telephony is 5.
        /// </summary>
        public enum TraceNodeType
        {
            SIP,
            CAPIC,
            CAPIS,
            UCMA,
            WEBRTC,
            Telephony
        };

        /// <summary>
        /// TraceRouteSupervision.Profile uses this enum, with eight members numbered 0 to 7 in
        /// declaration order.
        /// </summary>
        public enum TraceNvRvProfile
        {
            NumVerify,
            RpvTurbo,
            RpvScrub,
            RpvPremium,
            RpvActive,
            RpvWirelessId,
            RpvDncLookup,
            RpvDncPlus
        };

        /// <summary>
        /// TraceDialStringDirectory.GrantType uses this enum: Unknown 0, then the two grant kinds
        /// at 1 and 2.
        /// </summary>
        public enum TraceOauthGrantType
        {
            Unknown,
            MsgraphClientCredentials,
            ClientCredentials
        };

        /// <summary>
        /// TraceDialStringDirectory.AuthenticationState uses this enum. Null is 0 and Authenticated
        /// is 1; every later member, up to MultiFactorRequired at 13, names a failure.
        /// </summary>
        public enum TraceOauthState
        {
            Null,
            Authenticated,
            DnsFailed,
            TcpChannelFailed,
            TlsChannelFailed,
            HttpFailed,
            InvalidApplicationName,
            InvalidClientId,
            InvalidClientSecret,
            LoginFailed,
            ApplicationDisabled,
            ClientSecretExpired,
            UserPasswordExpired,
            MultiFactorRequired
        };

        /// <summary>
        /// TraceSessionMember.Priority uses this enum, with NotSet at 0 ahead of Normal 1.
        /// </summary>
        public enum TracePriority
        {
            NotSet,
            Normal,
            Urgent,
            Emergency
        };

        /// <summary>
        /// TraceSystemInfo.InQosState uses this enum: Unknown 0, NotAvailable 1, Available 2.
        /// </summary>
        public enum TraceQosState
        {
            Unknown,
            NotAvailable,
            Available
        };

        /// <summary>
        /// TraceSession.RecordingMode uses this enum of 16 members, numbered None 0 through
        /// TelSessSlave 15. The File and Tel groups sit in fixed positions, so for example
        /// TelMixSend is 9.
        /// </summary>
        public enum TraceRecMode
        {
            None,
            FileAll,
            FileSend,
            FileReceive,
            FileMaster,
            FileSlave,
            FileSessionBoth,
            FileSessionMaster,
            FileSessionSlave,
            TelMixSend,
            TelMixReceive,
            TelMixMaster,
            TelMixSlave,
            TelSessBoth,
            TelSessMaster,
            TelSessSlave
        };
    /// <summary>
    /// TraceSessionMember.RecordingOperationMode uses this enum. It is declared at the same nesting
    /// level as the others, inside Wrapper, despite its indentation.
    /// </summary>
    public enum TraceRecOpMode
    {
        None,
        Mixed,
        Master,
        Slave
    };

    /// <summary>
    /// TraceSessionMember.RecordingResult uses this enum: None 0, Ok 1, Failed 2, FailedIgnored 3.
    /// </summary>
    public enum TraceRecResult
    {
        None,
        Ok,
        Failed,
        FailedIgnored
    };

	/// <summary>
	/// TraceSessionMember.TeamsMode uses this enum: None 0, Cloud 1, Sba 2.
	/// </summary>
	public enum TraceTeamsMode
	{
		None,
		Cloud,
		Sba
	}

	/// <summary>
	/// TraceSessionMember.StirAttest uses this enum, with None at 0 and Gateway at 3.
	/// </summary>
	public enum TraceStirAttest
	{
		None,
		Full,
		Partial,
		Gateway
	}

	/// <summary>
	/// The two route-state fields in TraceNode use this enum. Disabled is 0, so a zeroed record
	/// reads as Disabled rather than Down.
	/// </summary>
	public enum TraceRouteState
        {
            Disabled,
            Up,
            Down
        };

        /// <summary>
        /// TraceRouteSupervision.Type uses this enum: Rest 0, Usr 1, Numval 2.
        /// </summary>
        public enum TraceRouteSvType
        {
            Rest,
            Usr,
            Numval
        };

        /// <summary>
        /// TraceRoute.RouteType uses this enum. The trailing comma after ReplaceReject adds no
        /// member, so ReplaceReject is 8.
        /// </summary>
        public enum TraceRouteType
        {
            Unknown,    // not specified
            Accept,     // success
            Invalid,    // malformed dial string
            Ignore,     // no route selected
            Reject,     // service unavailable
            Redirect,
            Fork,
            ReplaceAccept,
            ReplaceReject,
        };

        /// <summary>
        /// TraceRouteSupervision.RoutingType uses this enum, with RequestRoute at 0.
        /// </summary>
        public enum TraceRoutingType
        {
            RequestRoute,
            NotifyAccept,
            NotifyIgnore
        };
        
        /// <summary>
        /// The RTP send and receive profile fields of TraceSessionMember use this enum: Unknown 0,
        /// Rtp 1, SecureRtp 2.
        /// </summary>
        public enum TraceRtpProfile
        {
            Unknown,
            Rtp,
            SecureRtp
        }

        /// <summary>
        /// TraceDialStringDirectory.SearchError uses this enum. The trailing comma after
        /// Unspecified adds no member, so Unspecified is 7.
        /// </summary>
        public enum TraceSearchError
        {
            None,
            DnsFailed,      // Dns lookup failed
            TcpFailed,      // TCP connect failed
            TlsFailed,      // TLS Handshake failed
            HttpFailed,     // HTTP upgrade request failed
            TenantId,
            Privileges,
            Unspecified,
        }
	
		/// <summary>
		/// TraceNode.SipNodeState uses this enum, with NotSet at 0.
		/// </summary>
		public enum TraceSipNodeState
		{
			NotSet,
			Up,
			Down,
			DownCondition
		}

	/// <summary>
	/// The SipTransportState fields of TraceNode and TraceProxySide use this enum. Up is 0, so a
	/// zero-filled field reads as Up.
	/// </summary>
	public enum TraceSipTranspState
	{
		Up,
		Down,
		DownCondition,
		UdpDown,
		TcpDown
	}

	/// <summary>
	/// TraceTagDefinition.Color uses this enum, with ten colors numbered Red 0 through Black 9.
	/// </summary>
	public enum TraceTagColor
	{
		Red,
		Orange,
		Yellow,
		Green,
		Blue,
		Indigo,
		Violet,
		White,
		Grey,
		Black
	}

	/// <summary>
	/// TraceNode.UcmaTransferDirection uses this enum, with two members at 0 and 1.
	/// </summary>
	public enum TraceTransferTo
	{
		Ucma,
		Anynode
	}

        /// <summary>
        /// TraceNode.UcmaApplicationFailureReason uses this enum. Success is 0, and Intern is last
        /// at 10.
        /// </summary>
        public enum TraceUcmaFailure
        {
            Success,
            ApplicationNotFound,
            InvalidConfiguration,
            AccessConfiguration,
            CertificateInvalid,
            EndpointListen,
            InvalidState,
            NoProvisioning,
            Register,
            Other,
            Intern
        };

        /// <summary>
        /// TraceNode.UcmaUserManagerState uses this enum, with NotSet at 0 and Ok at 1.
        /// </summary>
        public enum TraceUcmaMgrState
        {
            NotSet,
            Ok,
            LdapFailed,
            ConnectFailed,
            SocketConnectFailed,
            ServerConnectFailed,
            HttpRequestFailed,
            InvalidTenantName,
            InvalidTenantId,
            InvalidClientId,
            InvalidClientSecret,
            Login,
            UsersFailed
        }

        /// <summary>
        /// TraceUcmaRegisteredEndpoint.Reason uses this enum, with Unspecified at 0.
        /// </summary>
        public enum TraceUcmaUserError
        {
            Unspecified,
            Invalidstate,
            RegFailed,
            UriUnknown,
            Authentication,
            Timeout,
            Protocol,
            TooManyEndpoints,
            EndpointRemoved,
            RefreshFailed
        }

        /// <summary>
        /// TraceNode.UcmaUserManagerMode uses this enum, numbered 0 to 2.
        /// </summary>
        public enum TraceUcmaUserMode
        {
            LdapCache,
            LdapRequest,
            AzureCache
        }
        
        /// <summary>
        /// TraceSystemInfo.VirtualizationType uses this enum. Unknown is 0 and None is 1, so a
        /// zeroed field means "unknown", not "no virtualization".
        /// </summary>
        public enum TraceVmType
	    {
		    Unknown,
		    None,
		    Active
	    };

        /// <summary>
        /// TraceNode.WebRtcAssignMode uses this enum: Number 0, NumberValidate 1, Username 2.
        /// </summary>
        public enum TraceWebRtcAssign
        {
            Number,
            NumberValidate,
            Username
        };

        /// <summary>
        /// TraceNode.WebRtcTransportType uses this enum: WebSocket 0, HttpLongPoll 1.
        /// </summary>
        public enum TraceWebRtcTrsp
        {
            WebSocket,
            HttpLongPoll
        }



        /**********************************
         * Structures
         **********************************/
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct MediaSessionIdentifier
        {
            /// <summary>
            /// StartMedia receives these as an array of blittable 16-byte elements: the two Int32
            /// fields at offsets 0 and 4, and Timestamp at 8. The marshaler can therefore hand
            /// native code the array memory directly, without converting each element.
            /// </summary>
            public Int32 SessionIdentifier;
            public Int32 StreamIdentifier;
            public UInt64 Timestamp;
        }

        /// <summary>
        /// Pack=4 caps alignment at 4 bytes, so the UInt64 fields do not move up to an 8-byte
        /// boundary. The three UInt32 fields fill offsets 0 to 11, StartTimeStamp sits at 12 and
        /// EndTimeStamp at 20, for a 28-byte record. Without Pack=4 the record would be 32 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceCpuInfo
        {
            public UInt32 CpuLoad;
            public UInt32 PeakCpuLoad;
            public UInt32 MemoryLoad;
            public UInt64 StartTimeStamp;
            public UInt64 EndTimeStamp;
        }

        /// <summary>
        /// The layout is Total at 0, MinumumAvailable at 8, PeakLoad at 16 and the 256-byte Path at
        /// 20, for 276 bytes in all. The Ansi default of StructLayout makes each Path slot one
        /// byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceDiskInfo
        {
            public UInt64 Total;
            public UInt64 MinumumAvailable;
            public UInt32 PeakLoad;
            /// <summary>
            /// ByValTStr converts the inline char buffer to a string up to its first zero byte, so
            /// Path can carry at most 255 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_FILE_NAME_LEN)]
            public string Path;
        }

        /// <summary>
        /// One flat record holds the identity, OAuth, search, filter, counters, network, database
        /// and LDAP groups side by side. Type tells which TraceDirectoryType it describes. The
        /// RessourceMonitor-style callback DialStringDirectoryInfo delivers it by ref, and the
        /// marshaler builds a fresh managed copy with new byte arrays for every ByValArray field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceDialStringDirectory
        {
            public TraceDirectoryType Type;
            /// <summary>
            /// Identifier is converted to a string. The name-like fields after it are kept as fixed
            /// 256-byte arrays, copied with no decoding or trimming, so a reader has to pick the
            /// text encoding and find where the text ends inside the buffer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string Identifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   Name;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   ObjectRecordName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   BaseStreamName;
            public Int32    BaseStreamIndex;
            public Int64    BaseStreamTimestamp;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   NumberFieldNames;
            public Int32    CacheDurationUsers;
            public Int32    MaxEnumEntries;
            /// <summary>
            /// A Boolean field in a marshaled struct defaults to a 4-byte value, where any nonzero
            /// value is true. This keeps the following Int32 PageSize on a 4-byte boundary.
            /// </summary>
            public Boolean  OauthAutoRefresh;
            public Int32    PageSize;
            public TraceMsgraphVersion Version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   ApplicationId;
            public Boolean  CacheGroups;
            public Int32    CacheDurationGroups;
            public Boolean  CacheLicenses;
            public Int32    CacheDurationLicenses;
            public TraceOauthState AuthenticationState;
            /// <summary>
            /// The text buffers here use TRACE_MAX_TEXT_LEN, giving 1024 bytes each, where the name
            /// fields get 256. Mixing the two sizes is part of the fixed offsets.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_TEXT_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   OauthErrorDescription;
            public TraceCacheState CacheState;
            public Int32    SearchCount;
            public Int32    SearchErrors;
            /// <summary>
            /// LastSearch is an unsigned 64-bit value placed at a 4-byte boundary because of
            /// Pack=4.
            /// </summary>
            public UInt64   LastSearch;
            public Boolean  UserSearchError;
            public TraceSearchError SearchError;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_TEXT_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   SearchErrorCode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_TEXT_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   SearchErrorMessage;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   ApplicationName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   ClientId;
            public Boolean  ClientSecretSet;
            public TraceOauthGrantType GrantType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   HostName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   ResourceUrl;
            /// <summary>
            /// Filter, FilterState, FilterErrorText and FilterErrorPosition form a group that
            /// reports the directory's filter and its error text and position.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_TEXT_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   Filter;
            public TraceFilterState FilterState;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_TEXT_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   FilterErrorText;
            public Int32    FilterErrorPosition;
            public Int32    TotalUserCount;
            public Int32    DirectoryUserCount;
            public Int32    DirectoryUserWithPhoneNumberCount;
            public TraceAzureDiagMode DiagnosticMode;
            public TraceAzureExtAccess SipAuthAccessMode;
            public TraceAzureExtAccess SipRegAccessMode;
            public TraceAzureExtAccess ProvisioningAccessMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  NetworkController;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  NetworkInterface;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  NetworkDescription;
            /// <summary>
            /// The three address-list strings use TRACE_MAX_ADDR_LIST_LEN, so each occupies 512
            /// bytes and holds up to 511 characters as one string. Any splitting into separate
            /// addresses is up to the reader.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_ADDR_LIST_LEN)]
            public string NetworkLayer2Addresses;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_ADDR_LIST_LEN)]
            public string NetworkLayer3Networks;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_ADDR_LIST_LEN)]
            public string NetworkUnicastAddresses;
            public TraceIpAddrType NetworkCfgIpAddressType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_IP_ADDR_LEN)]
            public string NetworkCfgIpAddress;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_IP_ADDR_LEN)]
            public string NetworkActiveIpAddress;
            public UInt64   NetworkTxLinkSpeed;
            public UInt64   NetworkRxLinkSpeed;
            /// <summary>
            /// Although this field is private, it keeps its 4-byte slot between NetworkRxLinkSpeed
            /// and NetworkUp. Removing it would shift NetworkUp and every later field by 4 bytes.
            /// </summary>
            private TraceDuplex NetworkDuplexState;
            public Boolean  NetworkUp;
            public UInt32   NetworkErrors;
            public TraceDatabaseType DatabaseType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   DatabaseName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   DatabaseLocation;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   DatabaseHostName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   DatabaseUserName;
            public Boolean  DatabaseHasPassword;
            public Boolean  DatabaseOpen;
            public Boolean  DatabaseError;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   DatabaseLastErrorText;
            /// <summary>
            /// From here to the end of the record are the LDAP settings. They are plain fields in
            /// this same record, not a nested TraceLdapConnection.
            /// </summary>
            public TraceLdapDefaults LdapDefaults;
            public TraceLdapScope LdapSeachScope;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   LdapConnectionName;
            public Boolean  LdapConnectionUp;
            public Boolean  LdapLastSearchFailed;
            public Int32    LdapSearchFailedCount;
            public Int32    LdapSearchSuccessCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   LdapBase;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   LdapDialStringAttrName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   LdapDialStringPlaceholder;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   LdapDialStringFilter;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   LdapDisplayNameAttrName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   LdapSipAuthUserPlaceholder;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   LdapSipAuthUserFilter;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   LdapUsernameAttrName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   LdapPasswordAttrName;
            public TraceLdapInfoFmt LdapSipRegistrationInfoFormat;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   LdapSipRegistrationAttrName;
            public TraceLdapInfoFmt LdapProvisioningInfoFormat;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   LdapProvisioningAttrName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   LdapProvisioningPlaceholder;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   LdapProvisioningFilter;
            public Boolean  LdapRewriteQueryAddress;
            public Boolean  LdapRewriteResultAddress;
        }

        /// <summary>
        /// The layout is a 256-character Identifier string and a 256-byte Name array, then three
        /// 4-byte Booleans, for 524 bytes. The FirewallInfo callback delivers it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceFirewallInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string Identifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  Name;
            public Boolean Enabled;
            public Boolean WasDisabled;
            public Boolean WasEnabled;
        }

        /// <summary>
        /// The InFilterFailureInfo callback delivers this record. The two addresses are
        /// 100-character inline strings, and the stream index, timestamp and identifier that follow
        /// point back to a stream in the trace.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceInFilterNotify
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_IP_ADDR_LEN)]
            public string LocalAddress;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_IP_ADDR_LEN)]
            public string FilteredAddress;
            public Boolean Tcp;
            public Int32   StreamIndex;
            public UInt64  StreamCreateTimestamp;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string StreamIdentifier;
            public Int32   StreamPropertyIndex;
        }

		/// <summary>
		/// The six flag fields of TraceHeaderData use this enum. Included is 0, so a zero-filled
		/// header reports every flag as Included.
		/// </summary>
		public enum TraceFlags
		{
			Included,
			Excluded,
			Unknown
		}

        /// <summary>
        /// TraceHeaderInfo receives this record once it is marshaled. All text fields here are
        /// ByValTStr strings, unlike most other records, which keep names as byte arrays.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceHeaderData
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string ProductName;
            public UInt32 VersionMajor;
            public UInt32 VersionMinor;
            public UInt32 Release;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string Variant;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string OperatingSystem;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string OperatingSystemInfo;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string Hardware;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string CpuInfo;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string ComputerName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string ApplicationFriendlyName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string ApplicationIdentifier;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string ApplicationVersionString;
            /// <summary>
            /// The reference block from ReferenceTicks through UtcDiffMilliseconds has the same
            /// nine fields, in the same order, as TraceTimeData, which the TraceTimeSync callback
            /// delivers separately.
            /// </summary>
            public UInt64 StartTimeService;
            public UInt64 ReferenceTicks;
            public UInt64 TicksPerDay;
            public UInt32 ReferenceYear;
            public UInt32 ReferenceMonth;
            public UInt32 ReferenceDay;
            public UInt32 ReferenceHour;
            public UInt32 ReferenceMinute;
            public UInt32 ReferenceSecond;
            public Int32  UtcDiffMilliseconds;
            /// <summary>
            /// These six TraceFlags fields, 4 bytes each, sit between UtcDiffMilliseconds and the
            /// 9-byte TraceVersion string.
            /// </summary>
            public TraceFlags MarkedFlag;
            public TraceFlags HighVolumeFlag;
            public TraceFlags PayloadFlag;
            public TraceFlags ConfigFlag;
            public TraceFlags ConfigDefaultsFlag;
            public TraceFlags ConfigPrivateFlag;
            /// <summary>
            /// TraceVersion is 9 bytes, so the next field starts at a 4-byte boundary only after
            /// padding. Pack=4 permits that padding, and it is why TraceFileIdentifier does not
            /// start immediately after this field.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_VERSION_LEN)]
            public string TraceVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_UUID_LEN)]
            public string TraceFileIdentifier;
            /// <summary>
            /// SupportsUserSettings is followed by StartTimeTrace, the last field. Any field added
            /// after it changes the struct size the marshaler expects from native memory.
            /// </summary>
            public Boolean SupportsUserSettings;
            public UInt64 StartTimeTrace;
	    }

        /// <summary>
        /// The LdapConnectionInfo callback delivers this record. As in the directory record, names
        /// and addresses stay as raw 256-byte arrays, and only Identifier becomes a string.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceLdapConnection
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string     Identifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]     Name;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]     ObjectRecordName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]     BaseStreamName;
            public Int32      BaseStreamIndex;
            public Int64      BaseStreamTimestamp;
            public TraceLdapState State;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]     HostAddress;
            public Int32      HostPort;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]     UserAddress;
            public TraceLdapEncryption EncryptionType;
            public UInt64     EstablishTime;
            public UInt64     LastSearchTime;
            public Int32      CachedItems;
            public Int32      SearchCount;
            public Int32      MaxReconnectInterval;
            public Int32      MaxCacheDuration;
            public Int32      PageSize;
            /// <summary>
            /// Result is a plain Int32, not a TraceResult, and ResultText is a 256-byte raw buffer
            /// beside it.
            /// </summary>
            public Int32      Result;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]     ResultText;
            public Int32      ErrorConditions;
            /// <summary>
            /// The thresholds are configured limits in milliseconds. The Occurences counters and
            /// the two peak fields that follow hold observed values for the same delay and
            /// execution measures.
            /// </summary>
            public Int32      WarningDelayMilliseconds;
            public Int32      CriticalDelayMilliseconds;
            public Int32      WarningExecutionMilliseconds;
            public Int32      CriticalExecutionMilliseconds;
            public Int32      DelayWarningOccurences;
            public Int32      DelayCriticalOccurences;
            public Int32      ExecutionWarningOccurences;
            public Int32      ExecutionCriticalOccurences;
            public Int32      DelayPeakMilliseconds;
            public Int32      ExecutionPeakMilliseconds;
        }

        /// <summary>
        /// The LicenseInfo callback delivers this record. Comment, Product, Application and LodKey
        /// use TRACE_MAX_ROUTE_LEN, which is also 256, so changing that route constant would resize
        /// them too.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceLicense
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string   Identifier;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string   SequenceIdentifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   Comment;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   Product;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   Application;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   LodKey;
            public Boolean  DemoMode;
            public TraceLicenseState State;
            /// <summary>
            /// Each of these UInt32 counts is 4 bytes, and there are fifteen of them in a row. The
            /// four UInt64 time fields follow from an offset that is a multiple of 4.
            /// </summary>
            public UInt32   TelRtSessions;
            public UInt32   TelStiSessions;
            public UInt32   G722DecoderSessions;
            public UInt32   G722EncoderSessions;
            public UInt32   G729DecoderSessions;
            public UInt32   G729EncoderSessions;
            public UInt32   OpusDecoderSessions;
            public UInt32   OpusEncoderSessions;
            public UInt32   TapiUserSessions;
            public UInt32   RecSessions;
            public UInt32   TelteamsSiteSessions;
            public UInt32   WebrtcClients;
            public UInt32   AudioDeviceRxChannels;
            public UInt32   AudioDeviceTxChannels;
            public UInt32   SscaCalls;
            /// <summary>
            /// The four UTC times are unsigned 64-bit values with no conversion applied. Turning
            /// them into DateTime is up to the reader.
            /// </summary>
            public UInt64   UTCValidFrom;
            public UInt64   UTCValidUntil;
            public UInt64   UTCSusValidUntil;
            public UInt64   UTCSequenceTime;
        };

        /// <summary>
        /// MediaFileInfo receives this record. The layout is Int32 at 0, Boolean at 4, and the two
        /// 256-character file names at 8 and 264, for 520 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceMediaFileInfo
        {
            public Int32   MediaSessionId;
            public Boolean Success;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_FILE_NAME_LEN)]
            public string ReceiveFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_FILE_NAME_LEN)]
            public string SendFileName;
        }

        /// <summary>
        /// This enum is numbered from NotSet 0 through Rfc4040 21. For example, G711_ALaw is 3 and
        /// OPUS is 7. The codec fields of TraceSessionMember are plain UInt32, so any mapping to
        /// this enum is a cast the reader performs.
        /// </summary>
        public enum MediaCodec
        {
            NotSet,
            Unknown,
            Pcm,
            G711_ALaw,
            G711_MULaw,
            Linear8,
            Linear16,
            OPUS,
            G722,
            G729,
            G726,
            G726_40,
            G726_32,
            G726_24,
            G726_16,
            AAL2_G726_40,
            AAL2_G726_32,
            AAL2_G726_24,
            AAL2_G726_16,
            Silk,
            T38Udptl,
            Rfc4040
        };

        /// <summary>
        /// This enum is numbered Unknown 0 to Media 4. TraceSessionMember.MediaForwarderMode is a
        /// plain UInt32 and would need a cast to use it.
        /// </summary>
        public enum MediaForwarder
        {
            Unknown,
            Terminate,
            Passthrough,
            Both,
            Media
        };

        /// <summary>
        /// Pack=4 makes this record 12 bytes: StreamIndex at 0 and StreamTimestamp at 4. Default
        /// alignment would place the timestamp at 8 and make the record 16 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct TraceStreamInfo
        {
            public Int32  StreamIndex;
            public UInt64 StreamTimestamp;
        }

        /// <summary>
        /// Names and issuer or subject parts are inline 256-byte arrays. The security profiles and
        /// SANs, though, come as count-and-pointer pairs at the end, because their number varies.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct TraceCertificate
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = TRACE_MAX_NAME_LEN)]
            public string Identifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TRACE_MAX_ADDR_LEN, ArraySubType = UnmanagedType.U1)]
            public byte[] Name;
            public UInt64 UTCValidFrom;
            public UInt64 UTCValidUntil;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TRACE_MAX_ADDR_LEN, ArraySubType = UnmanagedType.U1)]
            public byte[] IssuerCountry;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TRACE_MAX_ADDR_LEN, ArraySubType = UnmanagedType.U1)]
            public byte[] IssuerCommonName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TRACE_MAX_ADDR_LEN, ArraySubType = UnmanagedType.U1)]
            public byte[] IssuerState;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TRACE_MAX_ADDR_LEN, ArraySubType = UnmanagedType.U1)]
            public byte[] IssuerLocality;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TRACE_MAX_ADDR_LEN, ArraySubType = UnmanagedType.U1)]
            public byte[] IssuerOrganization;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TRACE_MAX_ADDR_LEN, ArraySubType = UnmanagedType.U1)]
            public byte[] IssuerOrganizationUnit;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TRACE_MAX_ADDR_LEN, ArraySubType = UnmanagedType.U1)]
            public byte[] SubjectCountry;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TRACE_MAX_ADDR_LEN, ArraySubType = UnmanagedType.U1)]
            public byte[] SubjectCommonName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TRACE_MAX_ADDR_LEN, ArraySubType = UnmanagedType.U1)]
            public byte[] SubjectState;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TRACE_MAX_ADDR_LEN, ArraySubType = UnmanagedType.U1)]
            public byte[] SubjectLocality;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TRACE_MAX_ADDR_LEN, ArraySubType = UnmanagedType.U1)]
            public byte[] SubjectOrganization;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TRACE_MAX_ADDR_LEN, ArraySubType = UnmanagedType.U1)]
            public byte[] SubjectOrganizationUnit;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TRACE_MAX_ADDR_LEN, ArraySubType = UnmanagedType.U1)]
            public byte[] SerialNumber;
            /// <summary>
            /// These four Booleans are 4 bytes each, which places SecurityProfileCount at a 4-byte
            /// boundary.
            /// </summary>
            public Boolean UsedAsDigitalTrust;
            public Boolean UsedAsDigitalIdentity;
            public Boolean AcmeBased;
            public Boolean CertificateAuthority;
            /// <summary>
            /// SecurityProfiles is copied as a bare address with nothing behind it marshaled.
            /// Reading its SecurityProfileCount entries means walking native memory by hand, for
            /// example with Marshal.PtrToStructure.
            /// </summary>
            public UInt32 SecurityProfileCount;
            public IntPtr SecurityProfiles;
            /// <summary>
            /// The same applies to Sans and SansCount. On a 64-bit process each IntPtr is 8 bytes
            /// but is still aligned only to 4 under Pack=4.
            /// </summary>
            public UInt32 SansCount;
            public IntPtr Sans;
        }

        /// <summary>
        /// Pack=4 makes this record 20 bytes: two UInt64 fields at 0 and 8 and PeakLoad at 16.
        /// Natural alignment would pad it to 24. The RessourceMonitorInfo callback delivers it
        /// together with TraceCpuInfo.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceMemoryInfo
        {
            public UInt64 Total;
            public UInt64 MinumumAvailable;
            public UInt32 PeakLoad;
        }

        /// <summary>
        /// MessageWaitingInfo delivers this record. NodeName is raw bytes while the node and record
        /// identifiers and both addresses are strings, so a consumer handles two text forms within
        /// one record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceMessageWaitingNotify
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string NodeIdentifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  NodeName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string Identifier;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_IP_ADDR_LEN)]
            public string DestinationAddress;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_IP_ADDR_LEN)]
            public string SourceAddress;
            public Boolean MessagesWaiting;
			public Int32   ResponseCode;
			public Boolean IsSuccess;
			/// <summary>
			/// StreamIndex and StreamTimestamp identify the trace stream the notification belongs
			/// to, the same pair as TraceStreamInfo carries.
			/// </summary>
			public Int32   StreamIndex;
			public UInt64  StreamTimestamp;
        }

        /// <summary>
        /// NetworkInterfaceInfo delivers this record. The layout matches the network fields of
        /// TraceNode for the descriptions and address lists, but has Mtu and NetworkDownConditions
        /// where those records carry other fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceNetworkInterface
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string Identifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  SystemIdentifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  NetworkDescription;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_ADDR_LIST_LEN)]
            public string NetworkLayer2Addresses;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_ADDR_LIST_LEN)]
            public string NetworkLayer3Networks;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_ADDR_LIST_LEN)]
            public string NetworkUnicastAddresses;
            public UInt64  NetworkTxLinkSpeed;
            public UInt64  NetworkRxLinkSpeed;
            /// <summary>
            /// Mtu, NetworkUp and NetworkDownConditions are each 4 bytes and close the record.
            /// </summary>
            public UInt32  Mtu;
            public Boolean NetworkUp;
            public UInt32  NetworkDownConditions;
        }

        /// <summary>
        /// NodeInfo delivers this record, the largest one here. It holds common identity fields,
        /// then per-protocol groups for SIP, registration, network, registrar, CAPI, UCMA,
        /// teams-stack routing and WebRTC, all in one fixed sequence. Type tells which
        /// TraceNodeType the node is, but every group is present in every record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceNode
        {
            // Trace common
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string TelNodeIdentifier;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string NodeIdentifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] TelNodeName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] NodeName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NODE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UserAgentName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NODE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  SipTransportName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  BaseStreamName;
            public Int32   BaseStreamIndex;
            public Int64   BaseStreamTimestamp;
            /// <summary>
            /// Type, Enabled, Removed and the three session limits are 4 bytes each, right after
            /// the 8-byte BaseStreamTimestamp.
            /// </summary>
            public TraceNodeType Type;
            public Boolean Enabled;
            public Boolean Removed;
            public Int32   MaximumSessions;
            public Int32   MaximumIncomingSessions;
            public Int32   MaximumOutgoingSessions;

            // Protocol specific configurations
            // SIP specific part of trace
            public UInt32  SipUdpPort;
            /// <summary>
            /// The three SIP ports are UInt32 values. Each has a matching enabled flag right after
            /// them.
            /// </summary>
            public UInt32  SipTcpPort;
            public UInt32  SipTlsPort;
            public Boolean SipUdpEnabled;
            public Boolean SipTcpEnabled;
            public Boolean SipTlsEnabled;
            public Boolean SipSrvEnabled;
            public UInt32  SipReceivedOptionsSuccess;
            public UInt32  SipReceivedOptionsFailed;
            public UInt32  SipSendOptionsSuccess;
            public UInt32  SipSendOptionsFailed;
            public Boolean NatTraversalEnabled;
            /// <summary>
            /// This field is the node's transport state, and SipNodeState two fields later is the
            /// node's own state. They use separate enums: Up is 0 in one and NotSet is 0 in the
            /// other.
            /// </summary>
            public TraceSipTranspState SipTransportState;
            public UInt32  SipTransportErrors;
			public TraceSipNodeState SipNodeState;
			public UInt32  SipNodeDownConditions;
            /// <summary>
            /// The five connection counters end the SIP group. Registrations and RegisteredClients
            /// follow directly, with no padding.
            /// </summary>
            public UInt32  SipTransportConnectionsConfigured;
            public UInt32  SipTransportConnectionsNotAllUp;
            public UInt32  SipTransportConnectionsMaxUp;
            public UInt32  SipTransportConnectionsMaxDown;
            public UInt32  SipTransportConnectionsMaxDownCondition;

            // Registration extensions
            public UInt32  Registrations;
            public UInt32  RegisteredClients;

            // Network layer statistics
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  NetworkController;
            /// <summary>
            /// The network group of TraceNode adds UDP and TCP port usage counters after the duplex
            /// slot. TraceDialStringDirectory does not have these counters, so the two network
            /// groups differ in length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  NetworkInterface;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  NetworkDescription;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_ADDR_LIST_LEN)]
            public string NetworkLayer2Addresses;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_ADDR_LIST_LEN)]
            public string NetworkLayer3Networks;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_ADDR_LIST_LEN)]
            public string NetworkUnicastAddresses;
            public TraceIpAddrType NetworkCfgIpAddressType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_IP_ADDR_LEN)]
            public string NetworkCfgIpAddress;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_IP_ADDR_LEN)]
            public string NetworkActiveIpAddress;
            public UInt64   NetworkTxLinkSpeed;
            public UInt64   NetworkRxLinkSpeed;
            /// <summary>
            /// This private slot has to stay in place so that UdpPortCount and the later fields
            /// line up with native memory.
            /// </summary>
            private TraceDuplex NetworkDuplexState;
            public Int32    UdpPortCount;
            public Int32    UdpPortMaxInUse;
            public Int32    TcpPortCount;
            public Int32    TcpPortMaxInUse;
            public Boolean  NetworkUp;
            public UInt32   NetworkErrors;

            // Registrar statistics
            public Boolean  IsRegistrarStackAttached;
            /// <summary>
            /// The registrar flags and RegistrarName lead into the CAPI fields. CapiController is a
            /// number, CapiDevice and CapiManufacturer are raw name buffers, and CapiProtocol is an
            /// enum.
            /// </summary>
            public Boolean  IsRegistrarAttached;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  RegistrarName;
            public UInt32  CapiController;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  CapiDevice;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   CapiManufacturer;
            public TraceCapiProtocol CapiProtocol;

            // UCMA configuration
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string UcmaServiceVersion;
            /// <summary>
            /// UcmaServiceVersion, the line before, is a string, while UcmaPlatformVersion is a
            /// UInt32 and UcmaSfbCoreRuntimeVersion is raw bytes. These are three different
            /// representations for version values.
            /// </summary>
            public UInt32 UcmaPlatformVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaSfbCoreRuntimeVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaApplicationId;
            public Boolean UcmaRegisteredUserStatusOnline;
            public Boolean UcmaDisableNumberMatchByExtension;
            public Boolean UcmaDisableCallingNumberConversion;
            public Boolean UcmaDiscardUnknownDestination;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaAutoAttendantNumber;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaPhoneAttributeNames;
            /// <summary>
            /// UcmaTransferDirection picks one of two members of TraceTransferTo. Each of the two
            /// reroute attribute-name buffers that follow is named after one of those directions.
            /// </summary>
            public TraceTransferTo UcmaTransferDirection;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaTransferToUcmaRerouteAttributeName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaTransferToAnynodeRerouteAttributeName;
            public Boolean UcmaVoicemailDial;
            public Boolean UcmaVoicemailSuppressNotification;
            public Boolean UcmaMwiEnabled;
            public Boolean UcmaMwiFilterByAttributeNames;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaMwiCustomLdapFilter;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaMwiNotifyAttributeNames;
            public UInt32  UcmaActiveDirectoryRefreshInterval;
            /// <summary>
            /// UcmaUserManagerMode is followed by three 256-byte buffers for tenant and client
            /// identity. UcmaAzureClientSecretSet reports only whether a secret is set; no secret
            /// value exists in the record.
            /// </summary>
            public TraceUcmaUserMode UcmaUserManagerMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaAzureTenantName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaAzureTenantId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaAzureClientId;
            public Boolean UcmaAzureClientSecretSet;
            public Boolean UcmaTapiEnabled;

            // UCMA statistics
            public Boolean UcmaApplicationStarted;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaApplicationSipUri;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaApplicationPhoneNumber;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaApplicationDisplayName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaApplicationProxyHost;
            public UInt32  UcmaApplicationProxyPort;
            public UInt32  UcmaApplicationListeningPort;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaApplicationLocalHostName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaApplicationLocalAddresses;
            public UInt32  UcmaApplicationTooManyEndpointsConditions;
            /// <summary>
            /// UcmaApplicationFailureReason is an enum and UcmaApplicationFailureText is a 256-byte
            /// raw buffer, sized by the name constant, not the address constant.
            /// </summary>
            public TraceUcmaFailure UcmaApplicationFailureReason;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] UcmaApplicationFailureText;

            // UCMA IPC class configuration
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_IP_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  UcmaIpcIpAddress;
            /// <summary>
            /// The IPC address just before this uses TRACE_MAX_IP_ADDR_LEN, so it is a 100-byte raw
            /// array. UcmaIpcPort and UcmaIpcTransport follow it.
            /// </summary>
            public UInt32  UcmaIpcPort;
            public TraceIpcTransport  UcmaIpcTransport;

            // UCMA IPC class statistics
            public Boolean UcmaIpcConnected;
            public UInt32  UcmaIpcConnectAttempts;

            // UCMA User manager statistics
            public TraceUcmaMgrState UcmaUserManagerState;
            /// <summary>
            /// The user-manager counters are UInt32 values. The two timestamps among them are
            /// UInt64, aligned to 4 bytes under Pack=4.
            /// </summary>
            public UInt32  UcmaUsersWithRtcAccount;
            public UInt32  UcmaUsersWithRtcAccountPhone;
            public UInt32  UcmaUsersNoRtcAccount;
            public UInt32  UcmaUsersMessageWaiting;
            public UInt32  UcmaUsersMessageWaitingRegistered;
            public UInt32  UcmaContactCommonAreaPhones;
            public UInt64  UcmaUsersLastChangeNotify;
            public UInt64  UcmaUsersLastRefresh;
            public UInt32  UcmaUsersLastRefreshDuration;
            public UInt32  UcmaTapiUserLicensesInUse;
            public UInt32  UcmaEndpointsConfigured;
            public UInt32  UcmaEndpointsActive;

		    // Microsoft Teams configuration
		    public Boolean TelTeamsStackUsed;
		    /// <summary>
		    /// The teams-stack cloud and SBA routes each report a TraceRouteState and a count of
		    /// down conditions.
		    /// </summary>
		    public TraceRouteState TelTeamsStackCloudRouteState;
		    public UInt32  TelTeamsStackCloudRouteDownConditions;
		    public TraceRouteState TelTeamsStackSbaRouteState;
		    public UInt32  TelTeamsStackSbaRouteDownConditions;

            // WRTC configuration
            public TraceWebRtcAssign WebRtcAssignMode;
            /// <summary>
            /// The WebRTC group starts with the assign mode, a user-directory name buffer and its
            /// up flag, then the login timeout in seconds as a signed Int32.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  WebRtcUserDirectory;
            public Boolean WebRtcUserDirectoryUp;
            public Int32   WebRtcClientLoginTimeoutSeconds;

            /// <summary>
            /// WebRtcTransportType chooses between WebSocket and HttpLongPoll. The listen prefix,
            /// query session name and the TCP and TLS ports follow.
            /// </summary>
            public TraceWebRtcTrsp WebRtcTransportType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] WebRtcListenPrefix;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] WebRtcQuerySessionName;
            public Int32 WebRtcTcpListenPort;
            public Int32 WebRtcTlsListenPort;
            /// <summary>
            /// The blank lines do not detach this attribute: it applies to
            /// WebRtcAuthenticationRealm, the next field declared, which is therefore a 256-byte
            /// inline array like its neighbours.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            
            
            public byte[] WebRtcAuthenticationRealm;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  WebRtcUserAuthenticationDirectoryName;
            /// <summary>
            /// The six authentication Booleans end TraceNode. Their order — basic, digest, then the
            /// SHA512, SHA256 and MD5 digest algorithm switches — is fixed by the native layout.
            /// </summary>
            public Boolean WebRtcUserAuthenticationDirectoryUp;
            public Boolean WebRtcEnableBasicAuthentication;
            public Boolean WebRtcEnableDigestAuthentication;
            public Boolean WebRtcEnableDigestAlgorithmSHA512;
            public Boolean WebRtcEnableDigestAlgorithmSHA256;
            public Boolean WebRtcEnableDigestAlgorithmMD5;
        }

        /// <summary>
        /// One side of a proxy. TraceProxy holds two of these inline, so their size counts twice in
        /// the proxy record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceProxySide
        {
            /*********************************
             * Copied Network side (TraceNode)
             *********************************/
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] NetworkController;
            /// <summary>
            /// The network fields here repeat TraceNode's network group, including the UDP and TCP
            /// port counters, in the same order.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] NetworkInterface;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] NetworkDescription;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_ADDR_LIST_LEN)]
            public string NetworkLayer2Addresses;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_ADDR_LIST_LEN)]
            public string NetworkLayer3Networks;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_ADDR_LIST_LEN)]
            public string NetworkUnicastAddresses;
            public TraceIpAddrType NetworkCfgIpAddressType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_IP_ADDR_LEN)]
            public string NetworkCfgIpAddress;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_IP_ADDR_LEN)]
            public string NetworkActiveIpAddress;
            public UInt64   NetworkTxLinkSpeed;
            public UInt64   NetworkRxLinkSpeed;
            /// <summary>
            /// As in the other records, this private slot keeps UdpPortCount and later fields at
            /// their native offsets.
            /// </summary>
            private TraceDuplex NetworkDuplexState;
            public Int32    UdpPortCount;
            public Int32    UdpPortMaxInUse;
            public Int32    TcpPortCount;
            public Int32    TcpPortMaxInUse;
            public Boolean  NetworkUp;
            public UInt32   NetworkErrors;

            // Unique configuration and statistics of side as a whole
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] Name;

            // Copied trace node side
            public UInt32  SipUdpPort;
            public UInt32  SipTcpPort;
            public UInt32  SipTlsPort;
            public Boolean SipUdpEnabled;
            public Boolean SipTcpEnabled;
            public Boolean SipTlsEnabled;
            public Boolean SipSrvEnabled;
            /// <summary>
            /// Here NatTraversalEnabled comes before the four options counters, while in TraceNode
            /// it comes after them. TraceProxySide also has no SipNodeState, so these SIP fields
            /// cannot be copied to or from TraceNode by offset.
            /// </summary>
            public Boolean NatTraversalEnabled;
            public UInt32  SipReceivedOptionsSuccess;
            public UInt32  SipReceivedOptionsFailed;
            public UInt32  SipSendOptionsSuccess;
            public UInt32  SipSendOptionsFailed;
            public TraceSipTranspState SipTransportState;
            public UInt32  SipTransportErrors;
            public UInt32  SipTransportConnectionsConfigured;
            public UInt32  SipTransportConnectionsNotAllUp;
            public UInt32  SipTransportConnectionsMaxUp;
            public UInt32  SipTransportConnectionsMaxDown;
            public UInt32  SipTransportConnectionsMaxDownCondition;
        }

        /// <summary>
        /// This struct has no StructLayout attribute, but C# structs default to sequential layout.
        /// Without Pack=4, the default packing applies to its own fields.
        /// </summary>
        public struct TraceProxy
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string Identifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] Name;
            /// <summary>
            /// Primary and Secondary are full inline TraceProxySide records, not pointers.
            /// ProxyInfo therefore receives both sides in a single marshaled copy.
            /// </summary>
            public TraceProxySide Primary;
            public TraceProxySide Secondary;
        }

        /// <summary>
        /// RegisteredClientInfo delivers this record. Only the registrar identifier and the record
        /// identifier are strings; every other text value is a raw buffer of 256 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceRegisteredClient
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string RegistrarIdentifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  RegistrarName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string Identifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  RegisteredDialString;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  RegisteredDisplayName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  BindingAddressIri;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  BindingAddressName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  CallId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  RequestIpAddress;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  RequestUserAgent;
            /// <summary>
            /// The register, update and expiry times are UInt64 values with no conversion applied.
            /// </summary>
            public UInt64  RegisterTime;
            public UInt64  UpdateTime;
            public UInt64  ExpiresTime;
            /// <summary>
            /// RegistrarRegistrationStreamIndex is followed by the three status Booleans, which end
            /// the record.
            /// </summary>
            public Int32   RegistrarRegistrationStreamIndex;
            public Boolean IsEnded;
            public Boolean IsError;
            public Boolean IsWebRtcClient;
        }

        /// <summary>
        /// RegistrationInfo delivers this record. It describes the node's own registration with a
        /// registrar: the registrar's address, public and contact forms, then status.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceRegistration
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string NodeIdentifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  NodeName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string Identifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  RegistrarAddress;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  RegistrarPublicAddress;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  RegistrarPublicName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  RegistrarContactAddress;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  RegistrarContactName;
            /// <summary>
            /// IsRegistered, RegistrationErrors, SipUaRegistrationStreamIndex and Detached are 4
            /// bytes each.
            /// </summary>
            public Boolean IsRegistered;
            public UInt32  RegistrationErrors;
            public Int32   SipUaRegistrationStreamIndex;
            public Boolean Detached;
        }

        /// <summary>
        /// RouteInfo delivers this record, along with a separate ResetDomains flag. Each record
        /// names its domain by identifier and raw name before the route's own identifier and name.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct TraceRoute
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = TRACE_MAX_NAME_LEN)]
            public string DomainIdentifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TRACE_MAX_NAME_LEN, ArraySubType = UnmanagedType.U1)]
            public byte[] DomainName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = TRACE_MAX_NAME_LEN)]
            public string Identifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = TRACE_MAX_NAME_LEN, ArraySubType = UnmanagedType.U1)]
            public byte[] Name;
            /// <summary>
            /// Enabled and RouteType are 4 bytes each. AcceptStack, the last field, is a 256-byte
            /// raw buffer.
            /// </summary>
            public Boolean Enabled;
            public TraceRouteType RouteType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] AcceptStack;
        }

        /// <summary>
        /// RouteSupervisionInfo delivers this record. Type is its first field, ahead of the
        /// identifier and names, unlike the other records, which start with identifiers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceRouteSupervision
        {
            public TraceRouteSvType Type;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string Identifier;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   Name;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   ObjectRecordName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   BaseStreamName;
            public Int32    BaseStreamIndex;
            public Int64    BaseStreamTimestamp;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   BaseUri;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   Username;
            /// <summary>
            /// HasPassword reports only whether a password exists. The record has no field carrying
            /// the password.
            /// </summary>
            public Boolean  HasPassword;
            public Int32    ValidationInterval;
            public TraceRoutingType RoutingType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   AccessTokenPlaceholder;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   DialStringPlaceholder;
            /// <summary>
            /// Profile, the two filter switches, and the HTTP client state and last response code
            /// come before the network group, which matches TraceDialStringDirectory's network
            /// fields.
            /// </summary>
            public TraceNvRvProfile Profile;
            public Boolean	FilterLineType;
            public Boolean	FilterCarrier;
            public Boolean  HttpClientUp;
            public TraceHttpInState HttpClientInState;
            public Int32    LastQueryResponseCode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  NetworkController;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  NetworkInterface;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  NetworkDescription;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_ADDR_LIST_LEN)]
            public string NetworkLayer2Addresses;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_ADDR_LIST_LEN)]
            public string NetworkLayer3Networks;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_ADDR_LIST_LEN)]
            public string NetworkUnicastAddresses;
            public TraceIpAddrType NetworkCfgIpAddressType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_IP_ADDR_LEN)]
            public string NetworkCfgIpAddress;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_IP_ADDR_LEN)]
            public string NetworkActiveIpAddress;
            public UInt64   NetworkTxLinkSpeed;
            public UInt64   NetworkRxLinkSpeed;
            /// <summary>
            /// This private duplex slot keeps NetworkUp and the user-directory fields after it at
            /// their native offsets.
            /// </summary>
            private TraceDuplex NetworkDuplexState;
            public Boolean  NetworkUp;
            public UInt32   NetworkErrors;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]   UsrDirectoryName;
            public Boolean  UsrDirectoryUp;
        }

        /// <summary>
        /// A single inline 256-byte name. TraceDecodedCertificate embeds 100 of these back to back,
        /// each marshaled as its own struct.
        /// </summary>
        public struct TraceSan
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[]  Name;
        }

        /// <summary>
        /// A single inline 256-byte name, sized by the route constant. It has no attribute, so it
        /// uses default sequential layout.
        /// </summary>
        public struct TraceSecProfile
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] Name;
        }

        /// <summary>
        /// SessionInfo delivers this record. Its fixed fields summarise a session, and Members
        /// points at per-member detail that the marshaler does not follow.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceSession
        {
            public UInt32 MemberCount;
            public UInt32 SessionId;
            /// <summary>
            /// Update is a 4-byte Boolean, so the resource counters after it stay on 4-byte
            /// boundaries.
            /// </summary>
            public Boolean Update;
            public UInt32 CpuUsagePeak;
            public UInt32 CpuUsageAverage;
            public UInt32 MemoryUsagePeak;
            public UInt32 MemoryUsageAverage;
            public UInt32 InUseSessions;
            public Boolean ContainsStart;
            public Int32 SigProposalStreamIndex;
            public UInt64 SigProposalStreamTimestamp;
            public Int32 SigSessionStreamIndex;
            public UInt64 SigSessionStreamTimestamp;
            /// <summary>
            /// ReplacesSession, ReplacedBySessionId and ReplacedFirstSession describe replacement
            /// between sessions by session id.
            /// </summary>
            public Boolean ReplacesSession;
            public UInt32 ReplacedBySessionId;
            public Boolean ReplacedFirstSession;
            public Boolean IsSSCA;
            public Boolean IsSSCAIncoming;
            /// <summary>
            /// RecordingMode is a TraceRecMode, while TelRecordings and FileRecordings are separate
            /// signed counts.
            /// </summary>
            public TraceRecMode RecordingMode;
            public Int32 TelRecordings;
            public Int32 FileRecordings;
            public Boolean ContainsParallelCalls;
            /// <summary>
            /// TagDefinitionSetIdentifier is a 40-character buffer, the same size as
            /// TraceTagDefinitionSet.Identifier. This lets a session be matched to the set
            /// delivered by TagDefinitionSetInfo.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_UUID_LEN)]
            public string TagDefinitionSetIdentifier;
            /// <summary>
            /// Members is a bare address, and MemberCount is the only length given with it. Reading
            /// members means stepping through native memory by hand, for example with
            /// Marshal.PtrToStructure and Marshal.SizeOf.
            /// </summary>
            public IntPtr Members;
        }

        /// <summary>
        /// The three times are UInt64 values, and each has a signed timezone offset in seconds
        /// beside it. Result, CloseStatus and the codec and forwarder fields are plain UInt32, so
        /// any enum view of them is a cast the reader performs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceSessionMember
        {
            public UInt64 StartTime;
            public UInt64 ConnectTime;
            public UInt64 EndTime;
            /// <summary>
            /// These are signed offsets in seconds. For example, an offset of one hour is 3600 and
            /// one of minus five hours is -18000.
            /// </summary>
            public Int32 StartTimezoneSeconds;
            public Int32 ConnectTimezoneSeconds;
            public Int32 EndTimezoneSeconds;
            public UInt32 Duration;
            /// <summary>
            /// Result and CloseStatus are UInt32 here, not TelEndStatus or TelCloseStatus. Casting
            /// is needed to compare them with enum members.
            /// </summary>
            public UInt32 Result;
            public UInt32 CloseStatus;
            public Boolean UsesRouteSupervision;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] Node;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] Route;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] RegistrationClientName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] TransportIri;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] TelLocalNumber;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] TelLocalName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] TelLocalTagSet;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] TelRemoteNumber;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] TelRemoteName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] TelRemoteTagSet;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] SipLocalUri;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] SipLocalName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] SipRemoteUri;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] SipRemoteName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ROUTE_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] SipMovedTempContactIri;
            /// <summary>
            /// SipEndReason, TransportProtocol and SignalingProtocol are plain UInt32 codes, with
            /// no enum declared for them.
            /// </summary>
            public UInt32 SipEndReason;
            public UInt32 TransportProtocol;
            public UInt32 SignalingProtocol;
            public Boolean TerminateByAnynode;
            /// <summary>
            /// MediaSendCodec, MediaReceiveCodec and MediaForwarderMode are UInt32 values. A cast
            /// to MediaCodec or MediaForwarder would read them by the numbering of those enums.
            /// </summary>
            public UInt32 MediaSendCodec;
            public UInt32 MediaReceiveCodec;
            public Boolean UsesRegistration;
            public UInt32 MediaForwarderMode;
            public Int32 SigProposalStreamIndex;
            public UInt64 SigProposalStreamTimestamp;
            public Int32 SigSessionStreamIndex;
            public UInt64 SigSessionStreamTimestamp;
            public Int32 SigSubSessionStreamCount;
            /// <summary>
            /// The RTP loss and jitter counters are signed Int32, four for receive and four for
            /// transmit, each pair giving peak or total and occurrences or average.
            /// </summary>
            public Int32 RtpRxPacketsLost;
            public Int32 RtpRxPacketLossOccurrences;
            public Int32 RtpTxPacketsLost;
            public Int32 RtpTxPacketLossOccurrences;
            public Int32 RtpRxJitterPeak;
            public Int32 RtpRxJitterAverage;
            public Int32 RtpTxJitterPeak;
            public Int32 RtpTxJitterAverage;
            public Boolean Secure;
            /// <summary>
            /// The last nine fields are enums and Booleans of 4 bytes each, so the record ends on a
            /// 4-byte boundary.
            /// </summary>
            public TraceRtpProfile RtpSendProfile;
            public TraceRtpProfile RtpReceiveProfile;
            public TracePriority Priority;
            public TraceRecResult RecordingResult;
            public TraceRecOpMode RecordingOperationMode;
            public TraceTeamsMode TeamsMode;
            public Boolean IsProxy;
            public TraceStirAttest StirAttest;
        }

        /// <summary>
        /// SystemInfo delivers this record. SystemIdentifier and SystemName are strings, while
        /// VirtualizationName is a raw 256-byte buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceSystemInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string SystemIdentifier;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string SystemName;
            public Boolean MaintenanceModeActive;
            public Boolean MaintenanceModeWasActive;
            public Int32 TotalTapiLinesUsed;
            public Int32 TotalTapiLinesLicensed;
            public TraceQosState InQosState;
            public TraceVmType VirtualizationType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] VirtualizationName;
            /// <summary>
            /// FirewallInfoAvailable is the last field. The firewall details themselves arrive in
            /// separate TraceFirewallInfo records through FirewallInfo.
            /// </summary>
            public Boolean FirewallInfoAvailable;
        }

        /// <summary>
        /// The layout is Color at 0 and two 256-byte raw buffers, for 516 bytes. That stride
        /// applies whenever these sit back to back in native memory.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceTagDefinition
        {
            public TraceTagColor Color;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] Tag;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_NAME_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] Comment;
        }

        /// <summary>
        /// TagDefinitionSetInfo delivers this record. Identifier takes 40 bytes, Count sits at 40
        /// and Definitions at 44, so the record is 48 bytes in a 32-bit process and 52 in a 64-bit
        /// one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceTagDefinitionSet
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_UUID_LEN)]
            public string Identifier;
            public UInt32 Count;
            /// <summary>
            /// Definitions is a bare address, and the marshaler copies only the address. Count is
            /// the only length given with it.
            /// </summary>
            public IntPtr Definitions;
        }

        /// <summary>
        /// This is the same nine-field block found inside TraceHeaderData: two UInt64 at 0 and 8,
        /// six UInt32 from 16 to 36, and the signed UTC difference at 40, for 44 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceTimeData
        {
            public UInt64 ReferenceTicks;
            public UInt64 TicksPerDay;
            public UInt32 ReferenceYear;
            public UInt32 ReferenceMonth;
            public UInt32 ReferenceDay;
            public UInt32 ReferenceHour;
            public UInt32 ReferenceMinute;
            public UInt32 ReferenceSecond;
            public Int32 UtcDiffMilliseconds;
        }

        /// <summary>
        /// RegisteredUcmaEndpointInfo delivers this record. Every text field here is a
        /// 256-character string, none raw bytes, and the six status Booleans come before Reason.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceUcmaRegisteredEndpoint
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string NodeIdentifier;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string Identifier;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string UserName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string OrganizationalUnit;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string SipUri;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_NAME_LEN)]
            public string LineUri;
            public Boolean IsCommonAreaPhone;
            public Boolean IsRegistered;
            public Boolean IsError;
            public Boolean IsRemoved;
            public Boolean IsTerminated;
            public Boolean WasTerminated;
            /// <summary>
            /// Reason is a TraceUcmaUserError. Unspecified is 0, so a zeroed record reads as
            /// Unspecified.
            /// </summary>
            public TraceUcmaUserError Reason;
        }

        /// <summary>
        /// The layout is a 256-character Filename, then CreateTimestamp at 256 and the two sizes at
        /// 264 and 268, for 272 bytes. The sizes are signed Int32.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=4)]
        public struct TraceUnzipDirectoryEntry
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=TRACE_MAX_FILE_NAME_LEN)]
            public string Filename;
            public UInt64 CreateTimestamp;
            public Int32  CompressedSize;
            public Int32  UncompressedSize;
        }

        /// <summary>
        /// This struct is passed by ref to the capture and open functions, where each delegate
        /// field becomes a native function pointer in declaration order, so the order is fixed by
        /// the native table. A null field becomes a null pointer. The marshaler does not keep these
        /// delegates alive after the call returns, so the caller must hold the struct or its
        /// delegates for as long as the library can call them, or the garbage collector may reclaim
        /// them.
        /// </summary>
        public struct GUICallbacks
        {
            /// <summary>
            /// The first seven entries concern the trace as a whole: start, header, time sync,
            /// header flags, end, progress and user settings.
            /// </summary>
            public TraceStarted            fnTraceStarted;
            public TraceHeaderInfo         fnTraceHeaderInfo;
            public TraceTimeSync		   fnTraceTimeSync;
            public TraceHeaderFlag         fnTraceHeaderFlag;
            public TraceEnded              fnTraceEnded;
            public TraceProgress           fnTraceProgress;
            public TraceUserSettings	   fnTraceUserSettings;
            /// <summary>
            /// The stream entries report stream lifetime, links, messages and properties, each
            /// keyed by a UInt32 stream ID.
            /// </summary>
            public StreamBegin             fnStreamBegin;
            public StreamEnd               fnStreamEnd;
            public StreamLink              fnStreamLink;
            public StreamLinkDelete        fnStreamLinkDelete;
            public StreamMessage           fnStreamMessage;
            public StreamProperty          fnStreamProperty;
            public StreamClearProperty     fnStreamClearProperty;
            /// <summary>
            /// The rest are status records, each passed by ref as one of the structs above. Adding,
            /// removing or moving an entry changes which native slot each later delegate occupies.
            /// </summary>
            public SessionInfo             fnSessionInfo;
            public SystemInfo              fnSystemInfo;
            public LicenseInfo             fnLicenseInfo;
            public CertificateInfo         fnCertificateInfo;
            public RouteInfo               fnRouteInfo;
            public NodeInfo                fnNodeInfo;
            public ProxyInfo               fnProxyInfo;
            public RegistrationInfo        fnRegistrationInfo;
            public RegisteredClientInfo    fnRegisteredClientInfo;
            public RegisteredUcmaEndpointInfo    fnRegisteredUcmaEndpointInfo;
            public LdapConnectionInfo      fnLdapConnectionInfo;
            public RessourceMonitorInfo    fnRessourceMonitorInfo;
            public RessourceMonitorDiskInfo    fnRessourceMonitorDiskInfo;
            public MessageWaitingInfo      fnMessageWaitingInfo;
            public InFilterFailureInfo     fnInFilterFailureInfo;
            public FirewallInfo            fnFirewallInfo;
            public DialStringDirectoryInfo fnDialStringDirectoryInfo;
            public RouteSupervisionInfo    fnRouteSupervisionInfo;
            public NetworkInterfaceInfo    fnNetworkInterfaceInfo;
            /// <summary>
            /// fnTagDefinitionSetInfo is the last slot. Its index in the table must stay the same
            /// as in the native callback table.
            /// </summary>
            public TagDefinitionSetInfo    fnTagDefinitionSetInfo;
        }

        /// <summary>
        /// These delegates are the managed signatures of the native callbacks. Pointer and size
        /// pairs are not converted, so a handler copies the bytes itself, for example with
        /// Marshal.Copy into an array of the given size.
        /// </summary>
        public delegate void TraceStarted();
        public delegate void TraceHeaderInfo(ref TraceHeaderData HeaderData);
        public delegate void TraceTimeSync(ref TraceTimeData TimeData);
        /// <summary>
        /// The ID and raw stream name come as a pointer and size, while Flag arrives already
        /// marshaled to a string.
        /// </summary>
        public delegate void TraceHeaderFlag(UInt32 ID, IntPtr StreamName, UInt32 StreamNameSize, String Flag);
        /// <summary>
        /// OptionalErrorText and its size follow the same pointer and size pattern. Check for
        /// IntPtr.Zero or a zero size before copying.
        /// </summary>
        public delegate void TraceEnded(TraceResult Result, UInt32 ErrorCode, IntPtr OptionalErrorText, UInt32 OptionalErrorTextSize); 
        public delegate void TraceProgress(Int32 PercentageCompleted);
        /// <summary>
        /// The settings arrive as raw bytes, Data and DataSize, with no conversion.
        /// </summary>
        public delegate void TraceUserSettings(IntPtr Data, UInt32 DataSize);        
        /// <summary>
        /// Name and UniqueId each come as a pointer and length. The UInt32 ID given here is the key
        /// that StreamEnd, StreamMessage and the property callbacks use for the same stream.
        /// </summary>
        public delegate void StreamBegin(UInt64 Timestamp, UInt32 ID, IntPtr Name, UInt32 NameSize, IntPtr UniqueId, UInt32 UniqueIdLength);
		public delegate void StreamEnd(UInt64 Timestamp, UInt32 ID);
        /// <summary>
        /// A link carries two stream IDs and an annotation for each end, each as a pointer and
        /// size, plus a TraceLinkType.
        /// </summary>
        public delegate void StreamLink(UInt64 Timestamp, UInt32 SourceID, UInt32 DestinationID, IntPtr SourceAnnotation, UInt32 SourceAnnotationSize, IntPtr DestinationAnnotation, UInt32 DestinationAnnotationSize, TraceLinkType Type);
        public delegate void StreamLinkDelete(UInt64 Timestamp, UInt32 ID, IntPtr Annotation, UInt32 AnnotationSize);
        /// <summary>
        /// Message and Data are two separate pointer and size pairs. A handler reads Message for
        /// the text and Data for the payload.
        /// </summary>
        public delegate void StreamMessage(UInt64 Timestamp, UInt32 ID, IntPtr Message, UInt32 MessageSize, IntPtr Data, UInt32 DataSize);
        /// <summary>
        /// Type tells how to interpret Value: as String, Store or Buffer, per TracePropertyType.
        /// </summary>
        public delegate void StreamProperty(UInt64 Timestamp, UInt32 ID, IntPtr PropertyName, UInt32 PropertyNameSize, IntPtr Value, UInt32 ValueSize, TracePropertyType Type);
        public delegate void StreamClearProperty(UInt64 Timestamp, UInt32 ID, IntPtr PropertyName, UInt32 PropertyNameSize);
        /// <summary>
        /// Every record callback takes its struct by ref. The marshaler builds a managed copy in
        /// which ByValTStr fields become strings and ByValArray fields become new arrays, while
        /// IntPtr fields stay bare native addresses.
        /// </summary>
        public delegate void SessionInfo(ref TraceSession Session);
        public delegate void SystemInfo(ref TraceSystemInfo Info);
        public delegate void LicenseInfo(ref TraceLicense License);		
        public delegate void CertificateInfo(ref TraceCertificate Certificate);
        /// <summary>
        /// ResetDomains is a separate 4-byte Boolean argument next to the route record.
        /// </summary>
        public delegate void RouteInfo(ref TraceRoute Route, Boolean ResetDomains);
        public delegate void NodeInfo(ref TraceNode Node);
        public delegate void ProxyInfo(ref TraceProxy Proxy);
        public delegate void RegistrationInfo(ref TraceRegistration Registration);
        public delegate void RegisteredClientInfo(ref TraceRegisteredClient Client);
        public delegate void RegisteredUcmaEndpointInfo(ref TraceUcmaRegisteredEndpoint Endpoint);
        public delegate void LdapConnectionInfo(ref TraceLdapConnection Connection);
        /// <summary>
        /// One call carries both a CPU record and a memory record, each by ref.
        /// </summary>
        public delegate void RessourceMonitorInfo(ref TraceCpuInfo CpuInfo, ref TraceMemoryInfo MemInfo);
        public delegate void RessourceMonitorDiskInfo(ref TraceDiskInfo Info);
        public delegate void MessageWaitingInfo(ref TraceMessageWaitingNotify MessageWaitingNotify);
        public delegate void InFilterFailureInfo(ref TraceInFilterNotify MessageWaitingNotify);
        public delegate void FirewallInfo(ref TraceFirewallInfo Firewall);
        public delegate void DialStringDirectoryInfo(ref TraceDialStringDirectory Directory);
        public delegate void RouteSupervisionInfo(ref TraceRouteSupervision Supervison);
        public delegate void NetworkInterfaceInfo(ref TraceNetworkInterface Supervison);
        public delegate void TagDefinitionSetInfo(ref TraceTagDefinitionSet DefinitionSet);

        /// <summary>
        /// MediaFileInfo reports the send and receive file names for a media session id.
        /// MediaFinished takes no arguments.
        /// </summary>
        public delegate void MediaFileInfo(ref TraceMediaFileInfo FileInfo);
        public delegate void MediaFinished();		

        /// <summary>
        /// StartMedia receives this by ref, so the same rules as GUICallbacks apply:
        /// fnMediaFileInfo comes first, and both delegates must stay referenced while media work
        /// can still call them.
        /// </summary>
        public struct MediaCallbacks
        {
            public MediaFileInfo fnMediaFileInfo;
            public MediaFinished fnMediaFinished;
        }



        /********************
         * External Function
         ********************/
        private const String TraceDllName = "anynodetr-ant_trace.dll";

        /// <summary>
        /// Every import uses TraceDllName, so the loader resolves all of them from that single file
        /// name. CharSet.Ansi makes string arguments zero-terminated single-byte strings in the
        /// system code page.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_initialize", CharSet=CharSet.Ansi)]
        public static extern TraceResult Initialize();

        /// <summary>
        /// Shutdown, like Initialize, takes no instance handle.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_shutdown", CharSet=CharSet.Ansi)]
        public static extern TraceResult Shutdown();

        /// <summary>
        /// The returned IntPtr is the instance handle that every instance function takes. An
        /// IntPtr.Zero return gives nothing to pass on.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_create_instance", CharSet=CharSet.Ansi)]
        public static extern IntPtr CreateInstance();

        /// <summary>
        /// ReleaseInstance takes back the handle from CreateInstance and returns nothing, so there
        /// is no result to check.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_release_instance", CharSet=CharSet.Ansi)]
        public static extern void ReleaseInstance(IntPtr hInstance);

        /// <summary>
        /// AccessFile and Url are Ansi strings, Flags is an OR of the TRACE_CAPTURE_FLAG constants,
        /// and CallBacks is passed by ref as a table of function pointers.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_start_capture", CharSet=CharSet.Ansi)]
        public static extern TraceResult StartCapture(IntPtr hInstance, String AccessFile, String Url, Int32 Flags, ref GUICallbacks CallBacks);

        /// <summary>
        /// The WebSocket variant takes a URL and a username and password in place of the access
        /// file and flags. It has no Flags argument, so the capture flags cannot be passed here.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_start_capture_ws", CharSet=CharSet.Ansi)]
        public static extern TraceResult StartCaptureWs(IntPtr hInstance, String Url, String Username, String Password, ref GUICallbacks CallBacks);

        /// <summary>
        /// PrepareRestartCapture, RestartCapture and CanRestartCapture take only the handle and
        /// report through TraceResult. None of them takes a callback table.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_prepare_restart_capture", CharSet=CharSet.Ansi)]
        public static extern TraceResult PrepareRestartCapture(IntPtr hInstance);

        [DllImport(TraceDllName, EntryPoint="ant_trace_restart_capture", CharSet=CharSet.Ansi)]
        public static extern TraceResult RestartCapture(IntPtr hInstance);

        [DllImport(TraceDllName, EntryPoint="ant_trace_can_restart_capture", CharSet=CharSet.Ansi)]
        public static extern TraceResult CanRestartCapture(IntPtr hInstance);

        /// <summary>
        /// StopCapture takes only the handle and reports through TraceResult.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_stop_capture", CharSet=CharSet.Ansi)]
        public static extern TraceResult StopCapture(IntPtr hInstance);

        /// <summary>
        /// OpenFile reads a trace file through the same GUICallbacks table as live capture, so one
        /// set of handlers serves both.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_open_file", CharSet=CharSet.Ansi)]
        public static extern TraceResult OpenFile(IntPtr hInstance, String TraceFile, ref GUICallbacks CallBacks);

        /// <summary>
        /// SelectedFiles is one Ansi string. Any list format inside it is not expressed in this
        /// signature.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_open_zip_file", CharSet=CharSet.Ansi)]
        public static extern TraceResult OpenZipFile(IntPtr hInstance, String ZipFilename, String SelectedFiles, ref GUICallbacks CallBacks);

        /// <summary>
        /// nNewTraceId is a managed Boolean marshaled as a 4-byte value. UserSettings is passed as
        /// an Ansi string.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_save_file", CharSet=CharSet.Ansi)]
        public static extern TraceResult SaveFile(IntPtr hInstance, String DestinationFile, String UserSettings, Boolean nNewTraceId);

        /// <summary>
        /// CloseFile takes only the handle and reports through TraceResult.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_close_file", CharSet=CharSet.Ansi)]
        public static extern TraceResult CloseFile(IntPtr hInstance);

        /// <summary>
        /// FilterName and FilterValue are Ansi strings, such as the public TRACE_FILTER constants.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_set_filter", CharSet=CharSet.Ansi)]
        public static extern TraceResult SetFilter(IntPtr hInstance, String FilterName, String FilterValue);

        /// <summary>
        /// ClearFilter takes only the filter name, with no value.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_clear_filter", CharSet=CharSet.Ansi)]
        public static extern TraceResult ClearFilter(IntPtr hInstance, String FilterName);

        /// <summary>
        /// StreamId is a signed Int32 here, while the stream callbacks report IDs as UInt32.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_set_stream_flag", CharSet=CharSet.Ansi)]
        public static extern TraceResult SetStreamFlag(IntPtr hInstance, Int32 StreamId, String StreamName, String Flag);

        /// <summary>
        /// TerminateIdentifier is passed as an Ansi string.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_control_terminate", CharSet=CharSet.Ansi)]
        public static extern TraceResult ControlTerminate(IntPtr hInstance, String TerminateIdentifier);

        /// <summary>
        /// MediaSessionCount travels apart from the array, so it must not exceed the array's
        /// length. The blittable elements are passed as contiguous memory. The returned IntPtr is
        /// the media instance that CancelMedia takes, and Callbacks must stay referenced while
        /// media work runs.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_start_media", CharSet=CharSet.Ansi)]
        public static extern IntPtr StartMedia(IntPtr hInstance, Int32 MediaSessionCount, MediaSessionIdentifier[] MediaSessionIdentifier, Int32 RtpDelayThreshold, ref MediaCallbacks Callbacks);

        /// <summary>
        /// CancelMedia needs both the trace instance handle and the media instance returned by
        /// StartMedia.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_cancel_media", CharSet=CharSet.Ansi)]
        public static extern TraceResult CancelMedia(IntPtr hInstance, IntPtr MediaInstance);

        /// <summary>
        /// ConfigFile is passed as an Ansi path string.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_save_config_file", CharSet=CharSet.Ansi)]
        public static extern TraceResult SaveConfigFile(IntPtr hInstance, String ConfigFile);

        /// <summary>
        /// Byte arrays are blittable, so they are pinned and passed directly, and the output
        /// written into RtpPacketBuffer is visible afterwards. Pass RtpPacketCapacity no larger
        /// than RtpPacketBuffer.Length. RtpPacketLength is the output length, set through the out
        /// parameter. bReceived is a plain Int32, not a Boolean.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_decrypt_srtp", CharSet=CharSet.Ansi)]
        public static extern TraceResult DecryptRtp(Int32 bReceived, Byte[] SrtpPacket, Int32 SrtpPacketLength, Int32 RolloverCounter, String RtpSetupStore, String RtpSecSetupStore, Byte[] RtpPacketBuffer, Int32 RtpPacketCapacity, out Int32 RtpPacketLength);

        /// <summary>
        /// The marshaler allocates a native buffer sized to the StringBuilder's capacity. Create
        /// the builder with at least BufferCapacity, for example new StringBuilder(256) with 256,
        /// so the native side never writes past it.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_trim_uri", CharSet=CharSet.Ansi)]
        public static extern TraceResult TrimUri(String Uri, System.Text.StringBuilder Buffer, Int32 BufferCapacity);

        /// <summary>
        /// The same StringBuilder capacity rule applies as for TrimUri.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_runtime_res_path", CharSet=CharSet.Ansi)]
        public static extern TraceResult RuntimeResPath(System.Text.StringBuilder Buffer, Int32 BufferCapacity);
        
        /// <summary>
        /// As an out parameter, the struct is filled natively and then copied into managed form,
        /// including the full 100-slot SANs array, whatever the count.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_decode_pem_certificate", CharSet=CharSet.Ansi)]
        public static extern TraceResult DecodePemCertificate(String Pem, out TraceDecodedCertificate Result);

        /// <summary>
        /// This struct has no StructLayout attribute, so it uses default sequential layout. Issuer
        /// and Subject take 1024 bytes each, SerialNumber 256, and the two flag enums 4 bytes each.
        /// </summary>
        public struct TraceDecodedCertificate
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_TEXT_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] Issuer;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_TEXT_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] Subject;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=TRACE_MAX_ADDR_LEN, ArraySubType=UnmanagedType.U1)]
            public byte[] SerialNumber;
            public UInt64 UTCValidFrom;
            public UInt64 UTCValidUntil;
            public TraceKeyUsage KeyUsage;
            public TraceExtKeyUsage ExtendedKeyUsage;
            public Boolean CertificateAuthority;
            public UInt32 SansCount;
            /// <summary>
            /// Sans always has TRACE_DECODE_MAX_SANS slots after marshaling. SansCount is the field
            /// that says how many entries the native side reported.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray,SizeConst=TRACE_DECODE_MAX_SANS, ArraySubType=UnmanagedType.Struct)]
            public TraceSan[] Sans;
        }

        /// <summary>
        /// The values are single bits meant to be combined with OR and tested with &amp;. For
        /// example, 0x005 is DigitalSignature plus KeyEncipherment, and (usage &amp; KeyCertSign)
        /// != 0 tests one bit.
        /// </summary>
        public enum TraceKeyUsage
        {
            None = 0,
            DigitalSignature = 0x001,
            NonRepudiation   = 0x002,
            KeyEncipherment  = 0x004,
            DataEncipherment = 0x008,
            KeyAgreement     = 0x010,
            KeyCertSign      = 0x020,
            CrlSign          = 0x040,
            EncipherOnly     = 0x080,
            DecipherOnly     = 0x100
        }

        /// <summary>
        /// The values are bit flags like TraceKeyUsage. For example, SslServer | SslClient is
        /// 0x003.
        /// </summary>
        public enum TraceExtKeyUsage
        {
            None         = 0,
            SslServer    = 0x001,
            SslClient    = 0x002,
            Smime        = 0x004,
            CodeSign     = 0x008,
            OcspSign     = 0x010,
            Timestamp    = 0x020,
            Dvcs         = 0x040,
            Anyeku       = 0x080,
            MsSgc        = 0x100,
            NsSgc        = 0x200
        }

        /// <summary>
        /// ResultBuffer is a raw unmanaged pointer, not an array, so the caller allocates it, for
        /// example with Marshal.AllocHGlobal(ResultSize), and frees it afterwards. ResultLength is
        /// the length the native side reports back.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_get_zip_directory", CharSet=CharSet.Ansi)]
        public static extern TraceResult GetZipDirectory(String ZipFilename, IntPtr ResultBuffer, Int32 ResultSize, out Int32 ResultLength);

        /// <summary>
        /// ConvertEcallMsd follows the same buffer contract as DecryptRtp: pinned input and output
        /// arrays, a capacity that must not exceed ResultBuffer.Length, and the produced length
        /// returned through ResultLength.
        /// </summary>
        [DllImport(TraceDllName, EntryPoint="ant_trace_convert_ecall_msd", CharSet=CharSet.Ansi)]
        public static extern TraceResult ConvertEcallMsd(Byte[] DataPacket, Int32 DataPacketLength, Byte[] ResultBuffer, Int32 ResultSize, out Int32 ResultLength);
    }
}
