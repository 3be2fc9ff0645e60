/*
 * Stand-in for the native trace library that src/NativeCode/Wrapper.cs imports (TraceDllName),
 * which can't be had. The build makes it into lib<TraceDllName without .dll>.so beside the
 * program, where Mono finds it for the DllImports.
 *
 * It reads traces from text files in a format of its own (stubs/TRACE_FORMAT.md): one event a
 * line, each line one callback of Wrapper.GUICallbacks with its arguments. OpenFile reads one file
 * or a comma-separated list of them on a worker thread of the instance and delivers what passes the
 * load filters (SetFilter); SaveFile writes what was read back in the same format, with the stream
 * flags and the user settings it is given.
 * media.c, certificate.c, zip.c and ecall.c serve the media, SRTP, certificate, zip and eCall calls;
 * live_capture.c the live capture, which runs its worker on an instance through the hooks below
 * (trace_live_*).
 */

#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <errno.h>
#include <pthread.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#include "trace_library.h"
#include "trace_records.h"

/* Wrapper.TraceFlags */
enum { FlagIncluded, FlagExcluded, FlagUnknown };

/* ------------------------------------------------------------------------------------------------
 * Records and their field tables
 * ------------------------------------------------------------------------------------------------ */

/* A length-counted byte string that a callback gets as pointer and size. */
typedef struct { unsigned char *Data; uint32_t Size; } Buf;
/* A counted list of records that a callback gets behind a pointer. */
typedef struct { unsigned char *Items; uint32_t Count; } List;

typedef enum
{
	FT_U32, FT_I32, FT_U64, FT_I64, FT_BOOL, FT_ENUM, FT_STR, FT_BYTES, FT_PTR,
	FT_SUB,		/* a record inside the record, written Field.SubField */
	FT_INLINE,	/* a record whose fields are written as the outer record's own */
	FT_LIST,	/* a List of records, written Field[i].SubField */
	FT_BUF
} FieldType;

typedef struct FieldDesc
{
	const char *Name;
	FieldType Type;
	size_t Offset;
	size_t Size;			/* bytes of STR/BYTES, size of a SUB/INLINE record or of a LIST item */
	const struct FieldDesc *Sub;
	const char *const *EnumNames;	/* names an ENUM value may be written as, or NULL */
} FieldDesc;

static const char *const TraceFlagsNames[] = { "Included", "Excluded", "Unknown", NULL };
static const char *const LinkTypeNames[] = { "Unknown", "Use", "Manage", "Wrap", NULL };
static const char *const PropertyTypeNames[] = { "String", "Store", "Buffer", NULL };

#define DECL_U32(N, S)		uint32_t N;
#define DECL_I32(N, S)		int32_t N;
#define DECL_U64(N, S)		uint64_t N;
#define DECL_I64(N, S)		int64_t N;
#define DECL_BOOL(N, S)		int32_t N;
#define DECL_ENUM(N, S)		int32_t N;
#define DECL_NENUM(N, S)	int32_t N;
#define DECL_STR(N, S)		char N[S];
#define DECL_BYTES(N, S)	unsigned char N[S];
#define DECL_PTR(N, S)		void *N;
#define DECL_SUB(N, S)		S N;
#define DECL_INLINE(N, S)	S N;
#define DECL_LIST(N, S)		List N;
#define DECL_BUF(N, S)		Buf N;
#define DECL(R, T, N, S)	DECL_##T(N, S)

#define DESC_U32(R, N, S)	{ #N, FT_U32, offsetof(R, N), 4, NULL, NULL },
#define DESC_I32(R, N, S)	{ #N, FT_I32, offsetof(R, N), 4, NULL, NULL },
#define DESC_U64(R, N, S)	{ #N, FT_U64, offsetof(R, N), 8, NULL, NULL },
#define DESC_I64(R, N, S)	{ #N, FT_I64, offsetof(R, N), 8, NULL, NULL },
#define DESC_BOOL(R, N, S)	{ #N, FT_BOOL, offsetof(R, N), 4, NULL, NULL },
#define DESC_ENUM(R, N, S)	{ #N, FT_ENUM, offsetof(R, N), 4, NULL, NULL },
#define DESC_NENUM(R, N, S)	{ #N, FT_ENUM, offsetof(R, N), 4, NULL, S },
#define DESC_STR(R, N, S)	{ #N, FT_STR, offsetof(R, N), S, NULL, NULL },
#define DESC_BYTES(R, N, S)	{ #N, FT_BYTES, offsetof(R, N), S, NULL, NULL },
#define DESC_PTR(R, N, S)	{ #N, FT_PTR, offsetof(R, N), sizeof(void *), NULL, NULL },
#define DESC_SUB(R, N, S)	{ #N, FT_SUB, offsetof(R, N), sizeof(S), S##_Desc, NULL },
#define DESC_INLINE(R, N, S)	{ #N, FT_INLINE, offsetof(R, N), sizeof(S), S##_Desc, NULL },
#define DESC_LIST(R, N, S)	{ #N, FT_LIST, offsetof(R, N), sizeof(S), S##_Desc, NULL },
#define DESC_BUF(R, N, S)	{ #N, FT_BUF, offsetof(R, N), sizeof(Buf), NULL, NULL },
#define DESC(R, T, N, S)	DESC_##T(R, N, S)

#define RECORD(Name) \
	typedef struct Name { Name##_FIELDS(DECL, Name) } Name; \
	static const FieldDesc Name##_Desc[] = { Name##_FIELDS(DESC, Name) { NULL, 0, 0, 0, NULL, NULL } };

#pragma pack(push, 4)
RECORD(TraceCpuInfo)
RECORD(TraceMemoryInfo)
RECORD(TraceDiskInfo)
RECORD(TraceDialStringDirectory)
RECORD(TraceFirewallInfo)
RECORD(TraceInFilterNotify)
RECORD(TraceHeaderData)
RECORD(TraceTimeData)
RECORD(TraceLdapConnection)
RECORD(TraceLicense)
RECORD(TraceStreamInfo)
RECORD(TraceCertificate)
RECORD(TraceMessageWaitingNotify)
RECORD(TraceNetworkInterface)
RECORD(TraceNode)
RECORD(TraceProxySide)
RECORD(TraceRegisteredClient)
RECORD(TraceRegistration)
RECORD(TraceRoute)
RECORD(TraceRouteSupervision)
RECORD(TraceSession)
RECORD(TraceSessionMember)
RECORD(TraceSystemInfo)
RECORD(TraceTagDefinition)
RECORD(TraceTagDefinitionSet)
RECORD(TraceUcmaRegisteredEndpoint)
#pragma pack(pop)
/* No StructLayout in Wrapper.cs: default packing, which gives the same places here. */
RECORD(TraceProxy)
RECORD(TraceSan)
RECORD(TraceSecProfile)

/* Sizes as Marshal.SizeOf gives them under Mono for Wrapper.cs's declarations. */
_Static_assert(sizeof(TraceCpuInfo) == 28, "TraceCpuInfo");
_Static_assert(sizeof(TraceMemoryInfo) == 20, "TraceMemoryInfo");
_Static_assert(sizeof(TraceDiskInfo) == 276, "TraceDiskInfo");
_Static_assert(sizeof(TraceDialStringDirectory) == 15264, "TraceDialStringDirectory");
_Static_assert(sizeof(TraceFirewallInfo) == 524, "TraceFirewallInfo");
_Static_assert(sizeof(TraceInFilterNotify) == 476, "TraceInFilterNotify");
_Static_assert(sizeof(TraceHeaderData) == 2712, "TraceHeaderData");
_Static_assert(sizeof(TraceTimeData) == 44, "TraceTimeData");
_Static_assert(sizeof(TraceLdapConnection) == 1900, "TraceLdapConnection");
_Static_assert(sizeof(TraceLicense) == 1636, "TraceLicense");
_Static_assert(sizeof(TraceStreamInfo) == 12, "TraceStreamInfo");
_Static_assert(sizeof(TraceCertificate) == 3896, "TraceCertificate");
_Static_assert(sizeof(TraceMessageWaitingNotify) == 992, "TraceMessageWaitingNotify");
_Static_assert(sizeof(TraceNetworkInterface) == 2332, "TraceNetworkInterface");
_Static_assert(sizeof(TraceNode) == 11720, "TraceNode");
_Static_assert(sizeof(TraceProxySide) == 2884, "TraceProxySide");
_Static_assert(sizeof(TraceProxy) == 6280, "TraceProxy");
_Static_assert(sizeof(TraceRegisteredClient) == 2600, "TraceRegisteredClient");
_Static_assert(sizeof(TraceRegistration) == 2064, "TraceRegistration");
_Static_assert(sizeof(TraceRoute) == 1288, "TraceRoute");
_Static_assert(sizeof(TraceRouteSupervision) == 4896, "TraceRouteSupervision");
_Static_assert(sizeof(TraceSan) == 256, "TraceSan");
_Static_assert(sizeof(TraceSecProfile) == 256, "TraceSecProfile");
_Static_assert(sizeof(TraceSession) == 144, "TraceSession");
_Static_assert(sizeof(TraceSessionMember) == 4020, "TraceSessionMember");
_Static_assert(sizeof(TraceSystemInfo) == 796, "TraceSystemInfo");
_Static_assert(sizeof(TraceTagDefinition) == 516, "TraceTagDefinition");
_Static_assert(sizeof(TraceTagDefinitionSet) == 52, "TraceTagDefinitionSet");
_Static_assert(sizeof(TraceUcmaRegisteredEndpoint) == 1564, "TraceUcmaRegisteredEndpoint");

/* The arguments of the callbacks that take more than one record, as records of their own. */
#define EvHeaderFlag_FIELDS(X, R) \
	X(R, U32, ID, 0) X(R, BUF, StreamName, 0) X(R, BUF, Flag, 0)
#define EvUserSettings_FIELDS(X, R) \
	X(R, BUF, Data, 0)
#define EvStreamBegin_FIELDS(X, R) \
	X(R, U64, Timestamp, 0) X(R, U32, ID, 0) X(R, BUF, Name, 0) X(R, BUF, UniqueId, 0)
#define EvStreamEnd_FIELDS(X, R) \
	X(R, U64, Timestamp, 0) X(R, U32, ID, 0)
#define EvStreamLink_FIELDS(X, R) \
	X(R, U64, Timestamp, 0) X(R, U32, SourceID, 0) X(R, U32, DestinationID, 0) \
	X(R, BUF, SourceAnnotation, 0) X(R, BUF, DestinationAnnotation, 0) X(R, NENUM, Type, LinkTypeNames)
#define EvStreamLinkDelete_FIELDS(X, R) \
	X(R, U64, Timestamp, 0) X(R, U32, ID, 0) X(R, BUF, Annotation, 0)
#define EvStreamMessage_FIELDS(X, R) \
	X(R, U64, Timestamp, 0) X(R, U32, ID, 0) X(R, BUF, Message, 0) X(R, BUF, Data, 0)
#define EvStreamProperty_FIELDS(X, R) \
	X(R, U64, Timestamp, 0) X(R, U32, ID, 0) X(R, BUF, PropertyName, 0) X(R, BUF, Value, 0) \
	X(R, NENUM, Type, PropertyTypeNames)
#define EvStreamClearProperty_FIELDS(X, R) \
	X(R, U64, Timestamp, 0) X(R, U32, ID, 0) X(R, BUF, PropertyName, 0)
#define EvRoute_FIELDS(X, R) \
	X(R, SUB, Route, TraceRoute) X(R, BOOL, ResetDomains, 0)
#define EvResource_FIELDS(X, R) \
	X(R, SUB, CpuInfo, TraceCpuInfo) X(R, SUB, MemInfo, TraceMemoryInfo)
/* A session member is followed in memory by its sub-stream infos when it has more than one. */
#define EvMember_FIELDS(X, R) \
	X(R, INLINE, Member, TraceSessionMember) X(R, LIST, SubStreams, TraceStreamInfo)
#define EvSession_FIELDS(X, R) \
	X(R, INLINE, Session, TraceSession) X(R, LIST, Members, EvMember)
#define EvCertificate_FIELDS(X, R) \
	X(R, INLINE, Certificate, TraceCertificate) X(R, LIST, SecurityProfiles, TraceSecProfile) X(R, LIST, Sans, TraceSan)
#define EvTagSet_FIELDS(X, R) \
	X(R, INLINE, Set, TraceTagDefinitionSet) X(R, LIST, Definitions, TraceTagDefinition)

RECORD(EvHeaderFlag)
RECORD(EvUserSettings)
RECORD(EvStreamBegin)
RECORD(EvStreamEnd)
RECORD(EvStreamLink)
RECORD(EvStreamLinkDelete)
RECORD(EvStreamMessage)
RECORD(EvStreamProperty)
RECORD(EvStreamClearProperty)
RECORD(EvRoute)
RECORD(EvResource)
RECORD(EvMember)
RECORD(EvSession)
RECORD(EvCertificate)
RECORD(EvTagSet)

/* ------------------------------------------------------------------------------------------------
 * Events: the callbacks of Wrapper.GUICallbacks, in its order
 * ------------------------------------------------------------------------------------------------ */

enum
{
	CbTraceStarted, CbTraceHeaderInfo, CbTraceTimeSync, CbTraceHeaderFlag, CbTraceEnded, CbTraceProgress,
	CbTraceUserSettings, CbStreamBegin, CbStreamEnd, CbStreamLink, CbStreamLinkDelete, CbStreamMessage,
	CbStreamProperty, CbStreamClearProperty, CbSessionInfo, CbSystemInfo, CbLicenseInfo, CbCertificateInfo,
	CbRouteInfo, CbNodeInfo, CbProxyInfo, CbRegistrationInfo, CbRegisteredClientInfo,
	CbRegisteredUcmaEndpointInfo, CbLdapConnectionInfo, CbRessourceMonitorInfo, CbRessourceMonitorDiskInfo,
	CbMessageWaitingInfo, CbInFilterFailureInfo, CbFirewallInfo, CbDialStringDirectoryInfo,
	CbRouteSupervisionInfo, CbNetworkInterfaceInfo, CbTagDefinitionSetInfo, CbCount
};

typedef struct { void *Fn[CbCount]; } GUICallbacks;
_Static_assert(sizeof(GUICallbacks) == CbCount * sizeof(void *), "GUICallbacks");

typedef void (*TraceStartedFn)(void);
typedef void (*TraceHeaderFlagFn)(uint32_t, const void *, uint32_t, const char *);
typedef void (*TraceEndedFn)(int32_t, uint32_t, const void *, uint32_t);
typedef void (*TraceProgressFn)(int32_t);
typedef void (*TraceUserSettingsFn)(const void *, uint32_t);
typedef void (*StreamBeginFn)(uint64_t, uint32_t, const void *, uint32_t, const void *, uint32_t);
typedef void (*StreamEndFn)(uint64_t, uint32_t);
typedef void (*StreamLinkFn)(uint64_t, uint32_t, uint32_t, const void *, uint32_t, const void *, uint32_t, int32_t);
typedef void (*StreamLinkDeleteFn)(uint64_t, uint32_t, const void *, uint32_t);
typedef void (*StreamMessageFn)(uint64_t, uint32_t, const void *, uint32_t, const void *, uint32_t);
typedef void (*StreamPropertyFn)(uint64_t, uint32_t, const void *, uint32_t, const void *, uint32_t, int32_t);
typedef void (*StreamClearPropertyFn)(uint64_t, uint32_t, const void *, uint32_t);
typedef void (*RecordFn)(void *);
typedef void (*RouteInfoFn)(TraceRoute *, int32_t);
typedef void (*RessourceMonitorInfoFn)(TraceCpuInfo *, TraceMemoryInfo *);

typedef enum
{
	KindHeader, KindTimeSync, KindHeaderFlag, KindUserSettings, KindStreamBegin, KindStreamEnd, KindStreamLink,
	KindStreamLinkDelete, KindStreamMessage, KindStreamProperty, KindStreamClearProperty, KindSession, KindRoute,
	KindResource, KindCertificate, KindTagSet, KindRecord
} EventKind;

typedef struct
{
	const char *Name;	/* the delegate's name in Wrapper.cs, which starts the line */
	EventKind Kind;
	int Callback;
	const FieldDesc *Desc;
	size_t Size;
} EventType;

#define EVENT(Name, Kind, Record) { #Name, Kind, Cb##Name, Record##_Desc, sizeof(Record) }

static const EventType EventTypes[] =
{
	EVENT(TraceHeaderInfo, KindHeader, TraceHeaderData),
	EVENT(TraceTimeSync, KindTimeSync, TraceTimeData),
	EVENT(TraceHeaderFlag, KindHeaderFlag, EvHeaderFlag),
	EVENT(TraceUserSettings, KindUserSettings, EvUserSettings),
	EVENT(StreamBegin, KindStreamBegin, EvStreamBegin),
	EVENT(StreamEnd, KindStreamEnd, EvStreamEnd),
	EVENT(StreamLink, KindStreamLink, EvStreamLink),
	EVENT(StreamLinkDelete, KindStreamLinkDelete, EvStreamLinkDelete),
	EVENT(StreamMessage, KindStreamMessage, EvStreamMessage),
	EVENT(StreamProperty, KindStreamProperty, EvStreamProperty),
	EVENT(StreamClearProperty, KindStreamClearProperty, EvStreamClearProperty),
	EVENT(SessionInfo, KindSession, EvSession),
	EVENT(SystemInfo, KindRecord, TraceSystemInfo),
	EVENT(LicenseInfo, KindRecord, TraceLicense),
	EVENT(CertificateInfo, KindCertificate, EvCertificate),
	EVENT(RouteInfo, KindRoute, EvRoute),
	EVENT(NodeInfo, KindRecord, TraceNode),
	EVENT(ProxyInfo, KindRecord, TraceProxy),
	EVENT(RegistrationInfo, KindRecord, TraceRegistration),
	EVENT(RegisteredClientInfo, KindRecord, TraceRegisteredClient),
	EVENT(RegisteredUcmaEndpointInfo, KindRecord, TraceUcmaRegisteredEndpoint),
	EVENT(LdapConnectionInfo, KindRecord, TraceLdapConnection),
	EVENT(RessourceMonitorInfo, KindResource, EvResource),
	EVENT(RessourceMonitorDiskInfo, KindRecord, TraceDiskInfo),
	EVENT(MessageWaitingInfo, KindRecord, TraceMessageWaitingNotify),
	EVENT(InFilterFailureInfo, KindRecord, TraceInFilterNotify),
	EVENT(FirewallInfo, KindRecord, TraceFirewallInfo),
	EVENT(DialStringDirectoryInfo, KindRecord, TraceDialStringDirectory),
	EVENT(RouteSupervisionInfo, KindRecord, TraceRouteSupervision),
	EVENT(NetworkInterfaceInfo, KindRecord, TraceNetworkInterface),
	EVENT(TagDefinitionSetInfo, KindTagSet, EvTagSet),
};

#define EVENT_TYPE_COUNT (sizeof(EventTypes) / sizeof(EventTypes[0]))

static const EventType *event_type(EventKind Kind)
{
	for (size_t i = 0; i < EVENT_TYPE_COUNT; i++)
		if (EventTypes[i].Kind == Kind)
			return &EventTypes[i];
	return NULL;
}

typedef struct
{
	const EventType *Type;
	void *Rec;
	int Stream;		/* stream instance the event is on (StreamLink: its source), or -1 */
	int Sink;		/* StreamLink: the destination's stream instance, or -1 */
	int Session;		/* SessionInfo: index into the load's sessions */
	int Keep;
} Event;

static unsigned char EmptyBytes[8];	/* handed on for empty buffers: the program copies from every pointer */

/* ------------------------------------------------------------------------------------------------
 * Reading a record from the text format
 * ------------------------------------------------------------------------------------------------ */

static void free_record(const FieldDesc *Desc, unsigned char *Base)
{
	for (const FieldDesc *F = Desc; F->Name; F++)
	{
		unsigned char *P = Base + F->Offset;
		if (F->Type == FT_BUF)
		{
			free(((Buf *) P)->Data);
		}
		else if (F->Type == FT_SUB || F->Type == FT_INLINE)
		{
			free_record(F->Sub, P);
		}
		else if (F->Type == FT_LIST)
		{
			List *L = (List *) P;
			for (uint32_t i = 0; i < L->Count; i++)
				free_record(F->Sub, L->Items + i * F->Size);
			free(L->Items);
		}
	}
}

static void free_event(Event *E)
{
	if (E->Rec)
	{
		free_record(E->Type->Desc, E->Rec);
		free(E->Rec);
	}
	E->Rec = NULL;
}

static int hex_digit(int C)
{
	if (C >= '0' && C <= '9') return C - '0';
	if (C >= 'a' && C <= 'f') return C - 'a' + 10;
	if (C >= 'A' && C <= 'F') return C - 'A' + 10;
	return -1;
}

/*
 * Reads the value at *Text: "quoted with \\ \" \r \n \t \xHH escapes", hex:<digits> for bytes, or a
 * bare word up to the next blank. The value goes to a new buffer with a terminating zero.
 */
static int read_value(const char **Text, unsigned char **Value, size_t *Length, char *Error)
{
	const char *P = *Text;
	size_t Capacity = strlen(P) + 1;
	unsigned char *Out = malloc(Capacity);
	size_t N = 0;

	if (*P == '"')
	{
		for (P++; *P != '"'; P++)
		{
			if (*P == '\0')
			{
				strcpy(Error, "unterminated quoted value");
				free(Out);
				return 0;
			}
			if (*P != '\\')
			{
				Out[N++] = (unsigned char) *P;
				continue;
			}
			P++;
			switch (*P)
			{
			case '\\': Out[N++] = '\\'; break;
			case '"': Out[N++] = '"'; break;
			case 'r': Out[N++] = '\r'; break;
			case 'n': Out[N++] = '\n'; break;
			case 't': Out[N++] = '\t'; break;
			case 'x':
				if (hex_digit(P[1]) < 0 || hex_digit(P[2]) < 0)
				{
					strcpy(Error, "bad \\x escape");
					free(Out);
					return 0;
				}
				Out[N++] = (unsigned char) (hex_digit(P[1]) * 16 + hex_digit(P[2]));
				P += 2;
				break;
			default:
				strcpy(Error, "unknown escape");
				free(Out);
				return 0;
			}
		}
		P++;
		if (*P != '\0' && !isspace((unsigned char) *P))
		{
			strcpy(Error, "text after a quoted value");
			free(Out);
			return 0;
		}
	}
	else if (strncmp(P, "hex:", 4) == 0)
	{
		for (P += 4; *P && !isspace((unsigned char) *P); P += 2)
		{
			if (hex_digit(P[0]) < 0 || hex_digit(P[1]) < 0)
			{
				strcpy(Error, "bad hex value");
				free(Out);
				return 0;
			}
			Out[N++] = (unsigned char) (hex_digit(P[0]) * 16 + hex_digit(P[1]));
		}
	}
	else
	{
		while (*P && !isspace((unsigned char) *P))
			Out[N++] = (unsigned char) *P++;
	}
	Out[N] = 0;
	*Text = P;
	*Value = Out;
	*Length = N;
	return 1;
}

static int parse_number(const unsigned char *Value, size_t Length, int Signed, const char *const *Names, uint64_t *Result)
{
	const char *P = (const char *) Value;
	const char *Digits = P;
	char *End;

	if (Names)
	{
		for (int i = 0; Names[i]; i++)
		{
			if (strcmp(P, Names[i]) == 0)
			{
				*Result = (uint64_t) i;
				return 1;
			}
		}
	}
	errno = 0;
	if (P[0] == '-' && Signed)
	{
		Digits = P + 1;
		*Result = (uint64_t) strtoll(P, &End, 10);
	}
	else if (P[0] == '0' && (P[1] == 'x' || P[1] == 'X'))
	{
		Digits = P + 2;
		*Result = strtoull(Digits, &End, 16);
	}
	else
		*Result = strtoull(P, &End, 10);
	return errno == 0 && isxdigit((unsigned char) *Digits) && End == P + Length;
}

/* Sets a value on the field; Value is zero-terminated. */
static int set_field(const FieldDesc *F, unsigned char *Base, unsigned char *Value, size_t Length, char *Error)
{
	unsigned char *P = Base + F->Offset;
	uint64_t Number;

	switch (F->Type)
	{
	case FT_U32: case FT_I32: case FT_BOOL: case FT_ENUM:
	case FT_U64: case FT_I64:
		if (F->Type == FT_BOOL && (strcmp((char *) Value, "true") == 0 || strcmp((char *) Value, "false") == 0))
			Number = (Value[0] == 't');
		else if (!parse_number(Value, Length, F->Type == FT_I32 || F->Type == FT_I64 || F->Type == FT_ENUM, F->EnumNames, &Number))
		{
			sprintf(Error, "bad number for %s", F->Name);
			return 0;
		}
		if (F->Size == 4)
		{
			uint32_t V = (uint32_t) Number;
			memcpy(P, &V, 4);
		}
		else
			memcpy(P, &Number, 8);
		return 1;
	case FT_STR:
	case FT_BYTES:
		/* ByValTStr keeps at most Size-1 characters, so both keep a terminating zero */
		if (Length >= F->Size)
		{
			sprintf(Error, "value too long for %s (at most %zu bytes)", F->Name, F->Size - 1);
			return 0;
		}
		memset(P, 0, F->Size);
		memcpy(P, Value, Length);
		return 1;
	case FT_BUF:
		free(((Buf *) P)->Data);
		((Buf *) P)->Data = Value;
		((Buf *) P)->Size = (uint32_t) Length;
		return 2;	/* the buffer is kept */
	default:
		sprintf(Error, "%s takes no value", F->Name);
		return 0;
	}
}

/* Finds a field by name, looking into INLINE records too; Base becomes the record that holds it. */
static const FieldDesc *find_field(const FieldDesc *Desc, const char *Name, size_t Length, unsigned char **Base)
{
	for (const FieldDesc *F = Desc; F->Name; F++)
	{
		if (F->Type == FT_INLINE)
		{
			unsigned char *Inner = *Base + F->Offset;
			const FieldDesc *Found = find_field(F->Sub, Name, Length, &Inner);
			if (Found)
			{
				*Base = Inner;
				return Found;
			}
		}
		else if (F->Type != FT_PTR && strlen(F->Name) == Length && memcmp(F->Name, Name, Length) == 0)
		{
			return F;
		}
	}
	return NULL;
}

#define MAX_LIST_ITEMS 4096

/* Sets Key (Field, Field.Sub, Field[i].Sub ...) on the record at Base. */
static int set_key(const FieldDesc *Desc, unsigned char *Base, const char *Key, unsigned char *Value, size_t Length, char *Error)
{
	size_t NameLength = strcspn(Key, ".[");
	const FieldDesc *F = find_field(Desc, Key, NameLength, &Base);
	const char *Rest = Key + NameLength;

	if (!F)
	{
		sprintf(Error, "unknown field %.*s", (int) NameLength, Key);
		return 0;
	}
	if (*Rest == '[')
	{
		char *End;
		unsigned long Index = strtoul(Rest + 1, &End, 10);
		List *L = (List *) (Base + F->Offset);
		if (F->Type != FT_LIST || End == Rest + 1 || *End != ']' || End[1] != '.' || Index >= MAX_LIST_ITEMS)
		{
			sprintf(Error, "bad list field %s", Key);
			return 0;
		}
		if (Index >= L->Count)
		{
			L->Items = realloc(L->Items, (Index + 1) * F->Size);
			memset(L->Items + L->Count * F->Size, 0, (Index + 1 - L->Count) * F->Size);
			L->Count = (uint32_t) Index + 1;
		}
		return set_key(F->Sub, L->Items + Index * F->Size, End + 2, Value, Length, Error);
	}
	if (*Rest == '.')
	{
		if (F->Type != FT_SUB)
		{
			sprintf(Error, "%s has no fields", F->Name);
			return 0;
		}
		return set_key(F->Sub, Base + F->Offset, Rest + 1, Value, Length, Error);
	}
	return set_field(F, Base, Value, Length, Error);
}

/* Reads one line into Event; returns 0 for a blank or comment line, -1 on a malformed one. */
static int parse_line(const char *Line, Event *E, char *Error)
{
	const char *P = Line;
	size_t Length;

	while (isspace((unsigned char) *P))
		P++;
	if (*P == '\0' || *P == '#')
		return 0;
	Length = strcspn(P, " \t");
	E->Type = NULL;
	for (size_t i = 0; i < EVENT_TYPE_COUNT; i++)
	{
		if (strlen(EventTypes[i].Name) == Length && memcmp(EventTypes[i].Name, P, Length) == 0)
			E->Type = &EventTypes[i];
	}
	if (!E->Type)
	{
		sprintf(Error, "unknown event %.*s", (int) (Length < 64 ? Length : 64), P);
		return -1;
	}
	E->Rec = calloc(1, E->Type->Size);
	P += Length;
	for (;;)
	{
		char Key[256];
		unsigned char *Value;
		size_t ValueLength;
		int Set;

		while (isspace((unsigned char) *P))
			P++;
		if (*P == '\0')
			break;
		Length = strcspn(P, "= \t");
		if (P[Length] != '=' || Length == 0 || Length >= sizeof(Key))
		{
			strcpy(Error, "expected key=value");
			free_event(E);
			return -1;
		}
		memcpy(Key, P, Length);
		Key[Length] = '\0';
		P += Length + 1;
		if (!read_value(&P, &Value, &ValueLength, Error))
		{
			free_event(E);
			return -1;
		}
		Set = set_key(E->Type->Desc, E->Rec, Key, Value, ValueLength, Error);
		if (Set != 2)
			free(Value);
		if (!Set)
		{
			free_event(E);
			return -1;
		}
	}
	return 1;
}

/* ------------------------------------------------------------------------------------------------
 * Writing a record in the text format
 * ------------------------------------------------------------------------------------------------ */

static void write_value(FILE *Out, const unsigned char *Value, size_t Length, int Bytes)
{
	int Bare = Length > 0 && !(Length >= 4 && memcmp(Value, "hex:", 4) == 0) && Value[0] != '"';
	int Text = 1;

	for (size_t i = 0; i < Length; i++)
	{
		if (Value[i] <= ' ' || Value[i] == 0x7f)
			Bare = 0;
		if ((Value[i] < ' ' && Value[i] != '\r' && Value[i] != '\n' && Value[i] != '\t') || Value[i] == 0x7f)
			Text = 0;
	}
	if (Bytes && !Text)
	{
		fputs("hex:", Out);
		for (size_t i = 0; i < Length; i++)
			fprintf(Out, "%02x", Value[i]);
	}
	else if (Bare)
	{
		fwrite(Value, 1, Length, Out);
	}
	else
	{
		fputc('"', Out);
		for (size_t i = 0; i < Length; i++)
		{
			switch (Value[i])
			{
			case '\\': fputs("\\\\", Out); break;
			case '"': fputs("\\\"", Out); break;
			case '\r': fputs("\\r", Out); break;
			case '\n': fputs("\\n", Out); break;
			case '\t': fputs("\\t", Out); break;
			default:
				if (Value[i] < ' ' || Value[i] == 0x7f)
					fprintf(Out, "\\x%02x", Value[i]);
				else
					fputc(Value[i], Out);
			}
		}
		fputc('"', Out);
	}
}

static const char *enum_name(const char *const *Names, uint32_t Value)
{
	for (uint32_t i = 0; Names[i]; i++)
		if (i == Value)
			return Names[i];
	return NULL;
}

/* Writes every field that is set as Prefix+Name=value. */
static void write_record(FILE *Out, const FieldDesc *Desc, const unsigned char *Base, const char *Prefix)
{
	for (const FieldDesc *F = Desc; F->Name; F++)
	{
		const unsigned char *P = Base + F->Offset;
		char Key[512];
		uint32_t V32;
		uint64_t V64;
		size_t Length;

		snprintf(Key, sizeof(Key), "%s%s", Prefix, F->Name);
		switch (F->Type)
		{
		case FT_U32: case FT_BOOL:
			memcpy(&V32, P, 4);
			if (V32)
				fprintf(Out, " %s=%u", Key, V32);
			break;
		case FT_I32: case FT_ENUM:
			memcpy(&V32, P, 4);
			if (V32 && F->EnumNames && enum_name(F->EnumNames, V32))
				fprintf(Out, " %s=%s", Key, enum_name(F->EnumNames, V32));
			else if (V32)
				fprintf(Out, " %s=%d", Key, (int32_t) V32);
			break;
		case FT_U64:
			memcpy(&V64, P, 8);
			if (V64)
				fprintf(Out, " %s=%llu", Key, (unsigned long long) V64);
			break;
		case FT_I64:
			memcpy(&V64, P, 8);
			if (V64)
				fprintf(Out, " %s=%lld", Key, (long long) V64);
			break;
		case FT_STR:
		case FT_BYTES:
			/* text up to its terminating zero, unless bytes follow it */
			Length = strnlen((const char *) P, F->Size);
			for (size_t i = Length; i < F->Size; i++)
				if (P[i])
					Length = i + 1;
			if (Length)
			{
				fprintf(Out, " %s=", Key);
				write_value(Out, P, Length, F->Type == FT_BYTES);
			}
			break;
		case FT_BUF:
			if (((const Buf *) P)->Size)
			{
				fprintf(Out, " %s=", Key);
				write_value(Out, ((const Buf *) P)->Data, ((const Buf *) P)->Size, 1);
			}
			break;
		case FT_SUB:
			snprintf(Key, sizeof(Key), "%s%s.", Prefix, F->Name);
			write_record(Out, F->Sub, P, Key);
			break;
		case FT_INLINE:
			write_record(Out, F->Sub, P, Prefix);
			break;
		case FT_LIST:
			for (uint32_t i = 0; i < ((const List *) P)->Count; i++)
			{
				snprintf(Key, sizeof(Key), "%s%s[%u].", Prefix, F->Name, i);
				write_record(Out, F->Sub, ((const List *) P)->Items + i * F->Size, Key);
			}
			break;
		case FT_PTR:
			break;
		}
	}
}

static void write_event(FILE *Out, const EventType *Type, const void *Rec)
{
	fputs(Type->Name, Out);
	write_record(Out, Type->Desc, Rec, "");
	fputc('\n', Out);
}

/* ------------------------------------------------------------------------------------------------
 * Load filters
 * ------------------------------------------------------------------------------------------------ */

/* The values of TRACE_FILTER_RESULT in Wrapper.cs, in the order of their bits in Filter.Results. */
static const char *const ResultFilterNames[] =
{
	"ResultSuccess", "ResultFailed", "ResultBusy", "ResultCancelled", "ResultInvalidDial", "ResultMediaError",
	"ResultNoAnswer", "ResultNoDevice", "ResultNoLicense", "ResultNoPermission", "ResultNoResource",
	"ResultNoRoute", "ResultReject", "ResultTransferred", "ResultUnspecified", "ResultNotSelected", NULL
};
enum
{
	ResSuccess, ResFailed, ResBusy, ResCancelled, ResInvalidDial, ResMediaError, ResNoAnswer, ResNoDevice,
	ResNoLicense, ResNoPermission, ResNoResource, ResNoRoute, ResReject, ResTransferred, ResUnspecified,
	ResNotSelected, ResOpen = -1
};

/* The filter result that each Wrapper.TelEndStatus value falls under (ResOpen: the call goes on). */
static const int EndStatusResult[] =
{
	ResUnspecified, ResSuccess, ResNoRoute, ResNoLicense, ResInvalidDial, ResNoPermission, ResNoResource,
	ResNoDevice, ResBusy, ResNoAnswer, ResReject, ResMediaError, ResUnspecified, ResCancelled, ResTransferred,
	ResNotSelected, ResOpen, ResOpen, ResOpen, ResOpen, ResNoDevice, ResNoDevice, ResSuccess, ResUnspecified,
	ResNoResource, ResNoResource, ResNoDevice, ResReject, ResReject, ResNoRoute, ResMediaError, ResMediaError,
	ResNoRoute, ResNoRoute, ResNoRoute, ResNoLicense, ResNoPermission, ResNoDevice, ResNoDevice,
	ResNoPermission, ResNoDevice, ResUnspecified, ResUnspecified, ResNoRoute, ResUnspecified
};

/* The streams of RTP, for the RTP and payload filter: the session and the streams of its packets. */
static const char *const RtpStreamNames[] = { "RTP_SESSION", "RTP_RECEIVE_STREAM", "RTP_SEND_STREAM", NULL };

enum { RtpKeep, RtpPayload, RtpAll };

typedef struct
{
	int HasFrom, HasUntil;
	int64_t From, Until;	/* UTC milliseconds */
	uint32_t Results;	/* bit i: ResultFilterNames[i] */
	char *Number;
	int NumberInLocal;	/* Number is looked for in the incoming leg's local number only */
	int Rtp;
} Filter;

/*
 * Stream timestamps count ticks, TicksPerDay a day; the header ties ReferenceTicks to a local time
 * of the traced system, which is UtcDiffMilliseconds ahead of UTC.
 */
typedef struct
{
	int Set;
	int64_t ReferenceMs;	/* UTC */
	uint64_t ReferenceTicks;
	uint64_t TicksPerDay;
} TimeBase;

static void time_base_set(TimeBase *T, uint64_t Ticks, uint64_t TicksPerDay, uint32_t Year, uint32_t Month, uint32_t Day,
	uint32_t Hour, uint32_t Minute, uint32_t Second, int32_t UtcDiffMilliseconds)
{
	struct tm Tm = { 0 };

	Tm.tm_year = (int) Year - 1900;
	Tm.tm_mon = (int) Month - 1;
	Tm.tm_mday = (int) Day;
	Tm.tm_hour = (int) Hour;
	Tm.tm_min = (int) Minute;
	Tm.tm_sec = (int) Second;
	T->Set = 1;
	T->ReferenceMs = (int64_t) timegm(&Tm) * 1000 - UtcDiffMilliseconds;
	T->ReferenceTicks = Ticks;
	T->TicksPerDay = TicksPerDay ? TicksPerDay : 86400000ULL;
}

static int64_t time_utc_ms(const TimeBase *T, uint64_t Ticks)
{
	if (!T->Set)
		return (int64_t) Ticks;
	return T->ReferenceMs + (int64_t) ((__int128) (int64_t) (Ticks - T->ReferenceTicks) * 86400000 / (__int128) T->TicksPerDay);
}

/* Reads yyyy-MM-ddTHH:mm[:ss[.fff]][Z] (or with a blank for the T) as UTC milliseconds. */
static int parse_utc(const char *Text, int64_t *Ms)
{
	struct tm Tm = { 0 };
	int Year, Month, Day, Hour, Minute, Consumed = 0;
	double Second = 0;

	if (!Text || sscanf(Text, "%d-%d-%d%*[T ]%d:%d%n", &Year, &Month, &Day, &Hour, &Minute, &Consumed) < 5 || !Consumed)
		return 0;
	Text += Consumed;
	if (*Text == ':')
	{
		char *End;
		Second = strtod(Text + 1, &End);
		Text = End;
	}
	if (*Text == 'Z')
		Text++;
	if (*Text)
		return 0;
	Tm.tm_year = Year - 1900;
	Tm.tm_mon = Month - 1;
	Tm.tm_mday = Day;
	Tm.tm_hour = Hour;
	Tm.tm_min = Minute;
	*Ms = (int64_t) timegm(&Tm) * 1000 + (int64_t) (Second * 1000 + 0.5);
	return 1;
}

typedef struct
{
	uint32_t ID;
	int Rtp;
	uint64_t Begin;
	int64_t BeginMs, EndMs;
	int *Sinks;
	int SinkCount;
	int OwnedPassing, OwnedFailing;
} StreamInstance;

typedef struct
{
	uint32_t SessionId;
	const EvSession *Last;	/* the newest update decides */
	int *Roots;
	int RootCount;
	int Pass;
} SessionState;

typedef struct
{
	StreamInstance *Streams;
	size_t StreamCount;
	SessionState *Sessions;
	size_t SessionCount;
} FilterState;

static void append_int(int **Array, int *Count, int Value)
{
	for (int i = 0; i < *Count; i++)
		if ((*Array)[i] == Value)
			return;
	*Array = realloc(*Array, (size_t) (*Count + 1) * sizeof(int));
	(*Array)[(*Count)++] = Value;
}

/* The stream instance that ID names now: the newest one begun under that ID, ended or not. */
static int active_stream(const FilterState *S, uint32_t ID)
{
	for (size_t i = S->StreamCount; i-- > 0;)
		if (S->Streams[i].ID == ID)
			return (int) i;
	return -1;
}

/* The stream instance that a session names by index and creation timestamp. */
static int session_stream(const FilterState *S, int32_t Index, uint64_t Timestamp)
{
	if (Index == 0)
		return -1;
	for (size_t i = 0; i < S->StreamCount; i++)
		if (S->Streams[i].ID == (uint32_t) Index && S->Streams[i].Begin == Timestamp)
			return (int) i;
	return active_stream(S, (uint32_t) Index);
}

static void add_root(SessionState *Session, int Stream)
{
	if (Stream >= 0)
		append_int(&Session->Roots, &Session->RootCount, Stream);
}

static int bytes_contain(const unsigned char *Field, size_t Size, const char *Text)
{
	char Copy[TRACE_MAX_ADDR_LEN + 1];
	size_t Length = strnlen((const char *) Field, Size);

	memcpy(Copy, Field, Length);
	Copy[Length] = '\0';
	return strstr(Copy, Text) != NULL;
}

/* When the call began: its earliest member's start, UTC milliseconds (INT64_MAX if none is given). */
static int64_t session_start(const EvSession *Session)
{
	int64_t Start = INT64_MAX;

	for (uint32_t i = 0; i < Session->Members.Count; i++)
	{
		uint64_t Time = ((const EvMember *) Session->Members.Items)[i].Member.StartTime;
		if (Time && (int64_t) Time < Start)
			Start = (int64_t) Time;
	}
	return Start;
}

static int session_passes(const Filter *Fl, const EvSession *Session)
{
	const List *Members = &Session->Members;
	int64_t Start = INT64_MAX, End = 0;
	int Open = 0, ResultMatch = 0, NumberMatch = 0;

	for (uint32_t i = 0; i < Members->Count; i++)
	{
		const TraceSessionMember *M = &((const EvMember *) Members->Items)[i].Member;
		int Result = M->Result < sizeof(EndStatusResult) / sizeof(EndStatusResult[0]) ? EndStatusResult[M->Result] : ResUnspecified;

		if (M->StartTime && (int64_t) M->StartTime < Start)
			Start = (int64_t) M->StartTime;
		if (!M->EndTime)
			Open = 1;
		else if ((int64_t) M->EndTime > End)
			End = (int64_t) M->EndTime;
		if (Result != ResOpen && (Fl->Results & (1u << Result)))
			ResultMatch = 1;
		if (Result != ResOpen && Result != ResSuccess && Result != ResTransferred && Result != ResNotSelected && (Fl->Results & (1u << ResFailed)))
			ResultMatch = 1;
		if (Fl->Number && Fl->NumberInLocal && i == 0)
			NumberMatch = bytes_contain(M->TelLocalNumber, sizeof(M->TelLocalNumber), Fl->Number);
		else if (Fl->Number && !Fl->NumberInLocal)
			NumberMatch |= bytes_contain(M->TelLocalNumber, sizeof(M->TelLocalNumber), Fl->Number) ||
				bytes_contain(M->TelRemoteNumber, sizeof(M->TelRemoteNumber), Fl->Number) ||
				bytes_contain(M->SipLocalUri, sizeof(M->SipLocalUri), Fl->Number) ||
				bytes_contain(M->SipRemoteUri, sizeof(M->SipRemoteUri), Fl->Number);
	}
	if (Fl->Results && !ResultMatch)
		return 0;
	if (Fl->Number && !NumberMatch)
		return 0;
	if (Fl->HasUntil && Start != INT64_MAX && Start > Fl->Until)
		return 0;
	if (Fl->HasFrom && !Open && End && End < Fl->From)
		return 0;
	return 1;
}

static int is_rtp_stream(const Buf *Name)
{
	for (int i = 0; RtpStreamNames[i]; i++)
		if (Name->Size == strlen(RtpStreamNames[i]) && memcmp(Name->Data, RtpStreamNames[i], Name->Size) == 0)
			return 1;
	return 0;
}

/*
 * Marks the events that pass the load filters. A call that doesn't pass takes with it its
 * signalling streams and every stream linked from them (source to destination, directly or through
 * such streams) that began when the call began or later, unless a passing call holds it too.
 * Streams of no call pass the date range when their lifetime meets it. The RTP filter drops the RTP
 * streams, or the payload of their packets.
 */
static void apply_filter(const Filter *Fl, Event *Events, size_t Count)
{
	FilterState S = { 0 };
	TimeBase Time = { 0 };
	int Sessions = Fl->HasFrom || Fl->HasUntil || Fl->Results || Fl->Number;
	size_t i;

	for (i = 0; i < Count; i++)
	{
		Event *E = &Events[i];
		E->Keep = 1;
		E->Stream = E->Sink = E->Session = -1;
		switch (E->Type->Kind)
		{
		case KindHeader:
		{
			TraceHeaderData *H = E->Rec;
			time_base_set(&Time, H->ReferenceTicks, H->TicksPerDay, H->ReferenceYear, H->ReferenceMonth, H->ReferenceDay,
				H->ReferenceHour, H->ReferenceMinute, H->ReferenceSecond, H->UtcDiffMilliseconds);
			if (Fl->Rtp != RtpKeep)
				H->PayloadFlag = FlagExcluded;
			break;
		}
		case KindTimeSync:
		{
			TraceTimeData *T = E->Rec;
			time_base_set(&Time, T->ReferenceTicks, T->TicksPerDay, T->ReferenceYear, T->ReferenceMonth, T->ReferenceDay,
				T->ReferenceHour, T->ReferenceMinute, T->ReferenceSecond, T->UtcDiffMilliseconds);
			break;
		}
		case KindStreamBegin:
		{
			EvStreamBegin *B = E->Rec;
			StreamInstance *N;
			S.Streams = realloc(S.Streams, (S.StreamCount + 1) * sizeof(StreamInstance));
			N = &S.Streams[S.StreamCount];
			memset(N, 0, sizeof(*N));
			N->ID = B->ID;
			N->Begin = B->Timestamp;
			N->BeginMs = time_utc_ms(&Time, B->Timestamp);
			N->EndMs = INT64_MAX;
			N->Rtp = is_rtp_stream(&B->Name);
			E->Stream = (int) S.StreamCount++;
			break;
		}
		case KindStreamEnd:
			E->Stream = active_stream(&S, ((EvStreamEnd *) E->Rec)->ID);
			if (E->Stream >= 0)
			{
				S.Streams[E->Stream].EndMs = time_utc_ms(&Time, ((EvStreamEnd *) E->Rec)->Timestamp);
			}
			break;
		case KindStreamLink:
			E->Stream = active_stream(&S, ((EvStreamLink *) E->Rec)->SourceID);
			E->Sink = active_stream(&S, ((EvStreamLink *) E->Rec)->DestinationID);
			if (E->Stream >= 0 && E->Sink >= 0)
				append_int(&S.Streams[E->Stream].Sinks, &S.Streams[E->Stream].SinkCount, E->Sink);
			break;
		case KindStreamLinkDelete:
			E->Stream = active_stream(&S, ((EvStreamLinkDelete *) E->Rec)->ID);
			break;
		case KindStreamMessage:
			E->Stream = active_stream(&S, ((EvStreamMessage *) E->Rec)->ID);
			break;
		case KindStreamProperty:
			E->Stream = active_stream(&S, ((EvStreamProperty *) E->Rec)->ID);
			break;
		case KindStreamClearProperty:
			E->Stream = active_stream(&S, ((EvStreamClearProperty *) E->Rec)->ID);
			break;
		case KindSession:
		{
			EvSession *Rec = E->Rec;
			SessionState *State = NULL;
			for (size_t k = 0; k < S.SessionCount; k++)
				if (S.Sessions[k].SessionId == Rec->Session.SessionId)
					State = &S.Sessions[k];
			if (!State)
			{
				S.Sessions = realloc(S.Sessions, (S.SessionCount + 1) * sizeof(SessionState));
				State = &S.Sessions[S.SessionCount++];
				memset(State, 0, sizeof(*State));
				State->SessionId = Rec->Session.SessionId;
			}
			State->Last = Rec;
			E->Session = (int) (State - S.Sessions);
			add_root(State, session_stream(&S, Rec->Session.SigSessionStreamIndex, Rec->Session.SigSessionStreamTimestamp));
			add_root(State, session_stream(&S, Rec->Session.SigProposalStreamIndex, Rec->Session.SigProposalStreamTimestamp));
			for (uint32_t m = 0; m < Rec->Members.Count; m++)
			{
				const EvMember *M = &((const EvMember *) Rec->Members.Items)[m];
				add_root(State, session_stream(&S, M->Member.SigSessionStreamIndex, M->Member.SigSessionStreamTimestamp));
				add_root(State, session_stream(&S, M->Member.SigProposalStreamIndex, M->Member.SigProposalStreamTimestamp));
				for (uint32_t k = 0; k < M->SubStreams.Count; k++)
				{
					const TraceStreamInfo *Info = &((const TraceStreamInfo *) M->SubStreams.Items)[k];
					add_root(State, session_stream(&S, Info->StreamIndex, Info->StreamTimestamp));
				}
			}
			break;
		}
		default:
			break;
		}
	}

	/* what each call holds */
	for (size_t k = 0; k < S.SessionCount && Sessions; k++)
	{
		SessionState *State = &S.Sessions[k];
		int *Held = NULL, HeldCount = 0;
		int64_t First = session_start(State->Last);

		State->Pass = session_passes(Fl, State->Last);
		for (int r = 0; r < State->RootCount; r++)
		{
			append_int(&Held, &HeldCount, State->Roots[r]);
			if (S.Streams[State->Roots[r]].BeginMs < First)
				First = S.Streams[State->Roots[r]].BeginMs;
		}
		for (int h = 0; h < HeldCount; h++)
		{
			StreamInstance *Stream = &S.Streams[Held[h]];
			for (int s = 0; s < Stream->SinkCount; s++)
				if (S.Streams[Stream->Sinks[s]].BeginMs >= First)
					append_int(&Held, &HeldCount, Stream->Sinks[s]);
		}
		for (int h = 0; h < HeldCount; h++)
		{
			if (State->Pass)
				S.Streams[Held[h]].OwnedPassing = 1;
			else
				S.Streams[Held[h]].OwnedFailing = 1;
		}
		free(Held);
	}

	for (i = 0; i < Count; i++)
	{
		Event *E = &Events[i];
		int Keep = 1;

		for (int End = 0; End < 2; End++)
		{
			int Index = End ? E->Sink : E->Stream;
			StreamInstance *Stream = Index >= 0 ? &S.Streams[Index] : NULL;
			if (!Stream)
				continue;
			if (Stream->OwnedFailing && !Stream->OwnedPassing)
				Keep = 0;
			if (!Stream->OwnedPassing && !Stream->OwnedFailing &&
				((Fl->HasFrom && Stream->EndMs < Fl->From) || (Fl->HasUntil && Stream->BeginMs > Fl->Until)))
				Keep = 0;
			if (Stream->Rtp && Fl->Rtp == RtpAll)
				Keep = 0;
			if (Stream->Rtp && Fl->Rtp == RtpPayload && E->Type->Kind == KindStreamMessage)
			{
				/* a packet keeps its RTP header and CSRC list */
				Buf *Data = &((EvStreamMessage *) E->Rec)->Data;
				uint32_t Header = Data->Size >= 12 ? 12 + 4 * (Data->Data[0] & 0x0f) : 0;
				if (Data->Size > Header)
					Data->Size = Header;
			}
		}
		if (E->Session >= 0 && Sessions)
			Keep = S.Sessions[E->Session].Pass;
		E->Keep = Keep;
	}

	for (i = 0; i < S.StreamCount; i++)
		free(S.Streams[i].Sinks);
	for (i = 0; i < S.SessionCount; i++)
		free(S.Sessions[i].Roots);
	free(S.Streams);
	free(S.Sessions);
}

/* ------------------------------------------------------------------------------------------------
 * Instances and their worker thread
 * ------------------------------------------------------------------------------------------------ */

typedef struct
{
	uint32_t ID;
	char *StreamName;
	char *Flag;
} StreamFlag;

typedef struct
{
	pthread_mutex_t Lock;		/* guards the fields below against the caller's thread */
	pthread_mutex_t Gate;		/* held by OpenFile until it returns, so no callback comes before */
	pthread_t Thread;
	int HasThread;
	volatile int Stop;
	volatile int Running;
	GUICallbacks Callbacks;
	char **Files;
	int FileCount;
	char **Contents;		/* the texts of the sources when they aren't files (zip entries) */
	size_t *Lengths;
	Filter Filter;
	Event *Events;			/* what was read, with Keep set on what was delivered */
	size_t EventCount;
	StreamFlag *Flags;
	size_t FlagCount;
	void *Live;			/* the live capture's parameters (live_capture.c), one block */
} Instance;

static pthread_mutex_t GlobalLock = PTHREAD_MUTEX_INITIALIZER;
static int Initialized;

static void set_flag(Instance *I, uint32_t ID, const char *StreamName, size_t NameLength, const char *Flag)
{
	size_t i;

	for (i = 0; i < I->FlagCount; i++)
		if (I->Flags[i].ID == ID && strlen(I->Flags[i].StreamName) == NameLength && memcmp(I->Flags[i].StreamName, StreamName, NameLength) == 0)
			break;
	if (i == I->FlagCount)
	{
		if (!Flag || !*Flag)
			return;
		I->Flags = realloc(I->Flags, (I->FlagCount + 1) * sizeof(StreamFlag));
		I->Flags[i].ID = ID;
		I->Flags[i].StreamName = strndup(StreamName, NameLength);
		I->Flags[i].Flag = NULL;
		I->FlagCount++;
	}
	free(I->Flags[i].Flag);
	if (Flag && *Flag)
	{
		I->Flags[i].Flag = strdup(Flag);
		return;
	}
	/* an empty flag takes it off */
	free(I->Flags[i].StreamName);
	I->Flags[i] = I->Flags[--I->FlagCount];
}

static const void *bytes(const Buf *B)
{
	return B->Size ? B->Data : EmptyBytes;
}

/* Lays the members out as the program reads them: each followed by its sub-stream infos when it has more than one. */
static unsigned char *build_members(EvSession *Rec)
{
	size_t Size = 0, At = 0;
	unsigned char *Out;

	for (uint32_t m = 0; m < Rec->Members.Count; m++)
	{
		EvMember *M = &((EvMember *) Rec->Members.Items)[m];
		Size += sizeof(TraceSessionMember) + (M->SubStreams.Count > 1 ? M->SubStreams.Count * sizeof(TraceStreamInfo) : 0);
	}
	Out = calloc(1, Size + sizeof(TraceSessionMember));
	for (uint32_t m = 0; m < Rec->Members.Count; m++)
	{
		EvMember *M = &((EvMember *) Rec->Members.Items)[m];
		memcpy(Out + At, &M->Member, sizeof(TraceSessionMember));
		((TraceSessionMember *) (Out + At))->SigSubSessionStreamCount = (int32_t) M->SubStreams.Count;
		At += sizeof(TraceSessionMember);
		if (M->SubStreams.Count > 1)
		{
			memcpy(Out + At, M->SubStreams.Items, M->SubStreams.Count * sizeof(TraceStreamInfo));
			At += M->SubStreams.Count * sizeof(TraceStreamInfo);
		}
	}
	return Out;
}

static void *list_items(const List *L)
{
	return L->Count ? L->Items : EmptyBytes;
}

static void deliver(Instance *I, Event *E)
{
	void *Fn = I->Callbacks.Fn[E->Type->Callback];
	void *R = E->Rec;

	if (!Fn)
		return;
	switch (E->Type->Kind)
	{
	case KindHeaderFlag:
	{
		EvHeaderFlag *F = R;
		char *Flag = strndup(F->Flag.Size ? (char *) F->Flag.Data : "", F->Flag.Size);
		((TraceHeaderFlagFn) Fn)(F->ID, bytes(&F->StreamName), F->StreamName.Size, Flag);
		free(Flag);
		break;
	}
	case KindUserSettings:
		((TraceUserSettingsFn) Fn)(bytes(&((EvUserSettings *) R)->Data), ((EvUserSettings *) R)->Data.Size);
		break;
	case KindStreamBegin:
	{
		EvStreamBegin *B = R;
		((StreamBeginFn) Fn)(B->Timestamp, B->ID, bytes(&B->Name), B->Name.Size, bytes(&B->UniqueId), B->UniqueId.Size);
		break;
	}
	case KindStreamEnd:
		((StreamEndFn) Fn)(((EvStreamEnd *) R)->Timestamp, ((EvStreamEnd *) R)->ID);
		break;
	case KindStreamLink:
	{
		EvStreamLink *L = R;
		((StreamLinkFn) Fn)(L->Timestamp, L->SourceID, L->DestinationID, bytes(&L->SourceAnnotation), L->SourceAnnotation.Size,
			bytes(&L->DestinationAnnotation), L->DestinationAnnotation.Size, L->Type);
		break;
	}
	case KindStreamLinkDelete:
	{
		EvStreamLinkDelete *L = R;
		((StreamLinkDeleteFn) Fn)(L->Timestamp, L->ID, bytes(&L->Annotation), L->Annotation.Size);
		break;
	}
	case KindStreamMessage:
	{
		EvStreamMessage *M = R;
		((StreamMessageFn) Fn)(M->Timestamp, M->ID, bytes(&M->Message), M->Message.Size, bytes(&M->Data), M->Data.Size);
		break;
	}
	case KindStreamProperty:
	{
		EvStreamProperty *P = R;
		((StreamPropertyFn) Fn)(P->Timestamp, P->ID, bytes(&P->PropertyName), P->PropertyName.Size, bytes(&P->Value), P->Value.Size, P->Type);
		break;
	}
	case KindStreamClearProperty:
	{
		EvStreamClearProperty *P = R;
		((StreamClearPropertyFn) Fn)(P->Timestamp, P->ID, bytes(&P->PropertyName), P->PropertyName.Size);
		break;
	}
	case KindSession:
	{
		EvSession *S = R;
		unsigned char *Members = build_members(S);
		S->Session.MemberCount = S->Members.Count;
		S->Session.Members = Members;
		((RecordFn) Fn)(&S->Session);
		S->Session.MemberCount = 0;
		S->Session.Members = NULL;
		free(Members);
		break;
	}
	case KindCertificate:
	{
		EvCertificate *C = R;
		C->Certificate.SecurityProfileCount = C->SecurityProfiles.Count;
		C->Certificate.SecurityProfiles = list_items(&C->SecurityProfiles);
		C->Certificate.SansCount = C->Sans.Count;
		C->Certificate.Sans = list_items(&C->Sans);
		((RecordFn) Fn)(&C->Certificate);
		C->Certificate.SecurityProfileCount = C->Certificate.SansCount = 0;
		C->Certificate.SecurityProfiles = C->Certificate.Sans = NULL;
		break;
	}
	case KindTagSet:
	{
		EvTagSet *T = R;
		T->Set.Count = T->Definitions.Count;
		T->Set.Definitions = list_items(&T->Definitions);
		((RecordFn) Fn)(&T->Set);
		T->Set.Count = 0;
		T->Set.Definitions = NULL;
		break;
	}
	case KindRoute:
		((RouteInfoFn) Fn)(&((EvRoute *) R)->Route, ((EvRoute *) R)->ResetDomains);
		break;
	case KindResource:
		((RessourceMonitorInfoFn) Fn)(&((EvResource *) R)->CpuInfo, &((EvResource *) R)->MemInfo);
		break;
	default:
		((RecordFn) Fn)(R);
		break;
	}
}

static char *read_file(const char *Name, size_t *Length)
{
	FILE *In = fopen(Name, "rb");
	char *Data = NULL;
	size_t Size = 0, Capacity = 0, N;

	if (!In)
		return NULL;
	do
	{
		if (Capacity - Size < 65536)
			Data = realloc(Data, Capacity = Capacity * 2 + 65536);
		N = fread(Data + Size, 1, Capacity - Size - 1, In);
		Size += N;
	} while (N > 0);
	if (ferror(In))
	{
		free(Data);
		Data = NULL;
	}
	else
		Data[Size] = '\0';
	fclose(In);
	*Length = Size;
	return Data;
}

/* A later source's header re-bases the time as a time sync does. */
static void header_to_time_sync(Event *E)
{
	TraceHeaderData *H = E->Rec;
	TraceTimeData *T = calloc(1, sizeof(TraceTimeData));

	T->ReferenceTicks = H->ReferenceTicks;
	T->TicksPerDay = H->TicksPerDay;
	T->ReferenceYear = H->ReferenceYear;
	T->ReferenceMonth = H->ReferenceMonth;
	T->ReferenceDay = H->ReferenceDay;
	T->ReferenceHour = H->ReferenceHour;
	T->ReferenceMinute = H->ReferenceMinute;
	T->ReferenceSecond = H->ReferenceSecond;
	T->UtcDiffMilliseconds = H->UtcDiffMilliseconds;
	free_event(E);
	E->Type = event_type(KindTimeSync);
	E->Rec = T;
}

static void trace_ended(Instance *I, int Result, uint32_t Code, const char *Text)
{
	if (I->Callbacks.Fn[CbTraceEnded])
		((TraceEndedFn) I->Callbacks.Fn[CbTraceEnded])(Result, Code, Text, (uint32_t) strlen(Text));
}

static void *read_trace(void *Argument)
{
	Instance *I = Argument;
	Event *Events = NULL;
	size_t Count = 0, Capacity = 0;
	int Result = TraceSuccess, Progress = -1;
	uint32_t Code = 0;
	char Text[1024] = "";

	pthread_mutex_lock(&I->Gate);
	pthread_mutex_unlock(&I->Gate);
	if (I->Callbacks.Fn[CbTraceStarted])
		((TraceStartedFn) I->Callbacks.Fn[CbTraceStarted])();

	for (int f = 0; f < I->FileCount && Result == TraceSuccess && !I->Stop; f++)
	{
		size_t Length = I->Contents ? I->Lengths[f] : 0;
		char *Data = I->Contents ? I->Contents[f] : read_file(I->Files[f], &Length), *Line, *Next;
		int LineNumber = 0;

		if (I->Contents)
			I->Contents[f] = NULL;

		if (!Data)
		{
			Result = TraceReadFailed;
			snprintf(Text, sizeof(Text), "%s: %s", I->Files[f], strerror(errno));
			break;
		}
		for (Line = Data; Line && !I->Stop; Line = Next)
		{
			char Error[512], *End = memchr(Line, '\n', (size_t) (Data + Length - Line));
			Event E = { 0 };
			int Parsed;

			LineNumber++;
			Next = End ? End + 1 : NULL;
			if (!End)
				End = Data + Length;
			*End = '\0';
			if (End > Line && End[-1] == '\r')
				*--End = '\0';
			if (LineNumber == 1 && !strncmp(Line, "\xef\xbb\xbf", 3))
				Line += 3;
			if (strlen(Line) != (size_t) (End - Line))
			{
				strcpy(Error, "zero byte in line");
				Parsed = -1;
			}
			else
				Parsed = parse_line(Line, &E, Error);
			if (Parsed < 0)
			{
				Result = TraceIllegalFormat;
				Code = (uint32_t) LineNumber;
				snprintf(Text, sizeof(Text), "%s:%d: %s", I->Files[f], LineNumber, Error);
				break;
			}
			if (Parsed == 0)
				continue;
			if (f > 0 && E.Type->Kind == KindHeader)
				header_to_time_sync(&E);
			if (Count == Capacity)
				Events = realloc(Events, (Capacity = Capacity * 2 + 256) * sizeof(Event));
			Events[Count++] = E;
		}
		free(Data);
	}

	apply_filter(&I->Filter, Events, Count);
	for (size_t i = 0; i < Count && !I->Stop; i++)
	{
		int Now = (int) ((i + 1) * 100 / Count);
		if (!Events[i].Keep)
		{
			free_event(&Events[i]);
			continue;
		}
		if (Events[i].Type->Kind == KindHeaderFlag)
		{
			EvHeaderFlag *F = Events[i].Rec;
			char *Flag = strndup(F->Flag.Size ? (char *) F->Flag.Data : "", F->Flag.Size);
			pthread_mutex_lock(&I->Lock);
			set_flag(I, F->ID, F->StreamName.Size ? (char *) F->StreamName.Data : "", F->StreamName.Size, Flag);
			pthread_mutex_unlock(&I->Lock);
			free(Flag);
		}
		deliver(I, &Events[i]);
		if (Now != Progress && I->Callbacks.Fn[CbTraceProgress])
			((TraceProgressFn) I->Callbacks.Fn[CbTraceProgress])(Progress = Now);
	}

	pthread_mutex_lock(&I->Lock);
	I->Events = Events;
	I->EventCount = Count;
	I->Running = 0;		/* what was read can be saved from TraceEnded on */
	pthread_mutex_unlock(&I->Lock);
	if (!I->Stop)
		trace_ended(I, Result, Code, Text);
	return NULL;
}

/* Stops the worker thread and waits for it; no callback follows. */
static void stop_trace(Instance *I)
{
	I->Stop = 1;
	if (I->HasThread)
	{
		if (pthread_equal(I->Thread, pthread_self()))
			pthread_detach(I->Thread);
		else
			pthread_join(I->Thread, NULL);
		I->HasThread = 0;
	}
	I->Running = 0;
}

static void close_trace(Instance *I)
{
	stop_trace(I);
	pthread_mutex_lock(&I->Lock);
	for (size_t i = 0; i < I->EventCount; i++)
		free_event(&I->Events[i]);
	free(I->Events);
	I->Events = NULL;
	I->EventCount = 0;
	while (I->FlagCount)
		set_flag(I, I->Flags[0].ID, I->Flags[0].StreamName, strlen(I->Flags[0].StreamName), NULL);
	free(I->Flags);
	I->Flags = NULL;
	for (int f = 0; f < I->FileCount; f++)
	{
		free(I->Files[f]);
		if (I->Contents)
			free(I->Contents[f]);
	}
	free(I->Files);
	free(I->Contents);
	free(I->Lengths);
	I->Files = I->Contents = NULL;
	I->Lengths = NULL;
	I->FileCount = 0;
	pthread_mutex_unlock(&I->Lock);
}

int32_t trace_visit_stream_events(void *Handle, int (*Visit)(void *Context, const TraceStreamEvent *Event), void *Context)
{
	Instance *I = Handle;
	int Result = TraceSuccess;

	if (!I || !Visit)
		return TraceInvalidParameter;
	pthread_mutex_lock(&I->Lock);
	if (!I->Events)
		Result = TraceInvalidState;
	for (size_t i = 0; i < I->EventCount; i++)
	{
		const Event *E = &I->Events[i];
		TraceStreamEvent V = { 0 };
		const Buf *Name = NULL, *Data = NULL;

		if (!E->Keep)
			continue;
		switch (E->Type->Kind)
		{
		case KindStreamBegin:
			V.Kind = TraceEventBegin;
			V.Timestamp = ((EvStreamBegin *) E->Rec)->Timestamp;
			V.ID = ((EvStreamBegin *) E->Rec)->ID;
			Name = &((EvStreamBegin *) E->Rec)->Name;
			break;
		case KindStreamEnd:
			V.Kind = TraceEventEnd;
			V.Timestamp = ((EvStreamEnd *) E->Rec)->Timestamp;
			V.ID = ((EvStreamEnd *) E->Rec)->ID;
			break;
		case KindStreamLink:
			V.Kind = TraceEventLink;
			V.Timestamp = ((EvStreamLink *) E->Rec)->Timestamp;
			V.ID = ((EvStreamLink *) E->Rec)->SourceID;
			V.DestinationID = ((EvStreamLink *) E->Rec)->DestinationID;
			break;
		case KindStreamMessage:
			V.Kind = TraceEventMessage;
			V.Timestamp = ((EvStreamMessage *) E->Rec)->Timestamp;
			V.ID = ((EvStreamMessage *) E->Rec)->ID;
			Name = &((EvStreamMessage *) E->Rec)->Message;
			Data = &((EvStreamMessage *) E->Rec)->Data;
			break;
		case KindStreamProperty:
			V.Kind = TraceEventProperty;
			V.Timestamp = ((EvStreamProperty *) E->Rec)->Timestamp;
			V.ID = ((EvStreamProperty *) E->Rec)->ID;
			V.PropertyType = ((EvStreamProperty *) E->Rec)->Type;
			Name = &((EvStreamProperty *) E->Rec)->PropertyName;
			Data = &((EvStreamProperty *) E->Rec)->Value;
			break;
		case KindStreamClearProperty:
			V.Kind = TraceEventClearProperty;
			V.Timestamp = ((EvStreamClearProperty *) E->Rec)->Timestamp;
			V.ID = ((EvStreamClearProperty *) E->Rec)->ID;
			Name = &((EvStreamClearProperty *) E->Rec)->PropertyName;
			break;
		default:
			continue;
		}
		if (Name)
		{
			V.Name = bytes(Name);
			V.NameSize = Name->Size;
		}
		if (Data)
		{
			V.Data = bytes(Data);
			V.DataSize = Data->Size;
		}
		if (!Visit(Context, &V))
			break;
	}
	pthread_mutex_unlock(&I->Lock);
	return Result;
}

/* The first event line of a source, if it is a header. */
static int read_header(FILE *In, TraceHeaderData *Header)
{
	char *Line = NULL;
	size_t Capacity = 0;
	int Found = 0;

	if (!In)
		return -1;
	while (getline(&Line, &Capacity, In) > 0)
	{
		char Error[512];
		Event E = { 0 };
		int Parsed;

		Line[strcspn(Line, "\r\n")] = '\0';
		Parsed = parse_line(Line, &E, Error);
		if (Parsed == 0)
			continue;
		if (Parsed > 0 && E.Type->Kind == KindHeader)
		{
			*Header = *(TraceHeaderData *) E.Rec;
			Found = 1;
		}
		if (Parsed > 0)
			free_event(&E);
		break;
	}
	free(Line);
	fclose(In);
	return Found;
}

/* ------------------------------------------------------------------------------------------------
 * Hooks for the live capture (live_capture.c): it runs its own worker on the instance's thread and
 * hands on each line that it receives in the text format.
 * ------------------------------------------------------------------------------------------------ */

/* The capture's parameters, one block that ReleaseInstance frees; kept for RestartCapture. */
void **trace_live_parameters(void *Handle)
{
	return &((Instance *) Handle)->Live;
}

/* Stops what the instance did and runs Worker(Handle) on its thread with the callbacks (NULL: the
 * ones it had); the worker waits in trace_live_gate until the caller has returned. */
int trace_live_start(void *Handle, const void *Callbacks, void *(*Worker)(void *))
{
	Instance *I = Handle;

	close_trace(I);
	I->Stop = 0;
	if (Callbacks)
		I->Callbacks = *(const GUICallbacks *) Callbacks;
	I->Running = 1;
	pthread_mutex_lock(&I->Gate);
	if (pthread_create(&I->Thread, NULL, Worker, I) != 0)
	{
		pthread_mutex_unlock(&I->Gate);
		I->Running = 0;
		return TraceFailed;
	}
	I->HasThread = 1;
	pthread_mutex_unlock(&I->Gate);
	return TraceSuccess;
}

void trace_live_gate(void *Handle)
{
	pthread_mutex_lock(&((Instance *) Handle)->Gate);
	pthread_mutex_unlock(&((Instance *) Handle)->Gate);
}

/* Set once CloseFile, ReleaseInstance or a new start stops the worker: no callback follows. */
int trace_live_stopping(void *Handle)
{
	return ((Instance *) Handle)->Stop;
}

void trace_live_started(void *Handle)
{
	Instance *I = Handle;

	if (I->Callbacks.Fn[CbTraceStarted])
		((TraceStartedFn) I->Callbacks.Fn[CbTraceStarted])();
}

/* Reads one line and delivers its event, kept for SaveFile when Keep is set. Answers 1, 0 for a
 * blank or comment line, -1 with Error for a line that can't be read. */
int trace_live_line(void *Handle, const char *Line, int Keep, char *Error)
{
	Instance *I = Handle;
	Event E = { 0 };
	int Parsed = parse_line(Line, &E, Error);

	if (Parsed <= 0)
		return Parsed;
	if (E.Type->Kind == KindHeaderFlag)
	{
		EvHeaderFlag *F = E.Rec;
		char *Flag = strndup(F->Flag.Size ? (char *) F->Flag.Data : "", F->Flag.Size);
		pthread_mutex_lock(&I->Lock);
		set_flag(I, F->ID, F->StreamName.Size ? (char *) F->StreamName.Data : "", F->StreamName.Size, Flag);
		pthread_mutex_unlock(&I->Lock);
		free(Flag);
	}
	deliver(I, &E);
	if (!Keep)
	{
		free_event(&E);
		return 1;
	}
	E.Keep = 1;
	pthread_mutex_lock(&I->Lock);
	if (I->EventCount % 1024 == 0)
		I->Events = realloc(I->Events, (I->EventCount + 1024) * sizeof(Event));
	I->Events[I->EventCount++] = E;
	pthread_mutex_unlock(&I->Lock);
	return 1;
}

/* The worker's last call: TraceEnded, unless the worker was stopped. */
void trace_live_ended(void *Handle, int Result, uint32_t Code, const char *Text)
{
	Instance *I = Handle;

	I->Running = 0;
	if (!I->Stop)
		trace_ended(I, Result, Code, Text);
}

/* ------------------------------------------------------------------------------------------------
 * Entry points
 * ------------------------------------------------------------------------------------------------ */

EXPORT int32_t ant_trace_initialize(void)
{
	pthread_mutex_lock(&GlobalLock);
	Initialized++;
	pthread_mutex_unlock(&GlobalLock);
	return TraceSuccess;
}

EXPORT int32_t ant_trace_shutdown(void)
{
	int Result;

	pthread_mutex_lock(&GlobalLock);
	Result = Initialized > 0 ? TraceSuccess : TraceInvalidState;
	if (Initialized > 0)
		Initialized--;
	pthread_mutex_unlock(&GlobalLock);
	return Result;
}

EXPORT void *ant_trace_create_instance(void)
{
	Instance *I;

	if (!Initialized)
		return NULL;
	I = calloc(1, sizeof(Instance));
	pthread_mutex_init(&I->Lock, NULL);
	pthread_mutex_init(&I->Gate, NULL);
	return I;
}

static void clear_filter(Filter *Fl)
{
	Fl->HasFrom = 0;
	Fl->HasUntil = 0;
	Fl->Results = 0;
	free(Fl->Number);
	Fl->Number = NULL;
	Fl->Rtp = RtpKeep;
}

EXPORT void ant_trace_release_instance(void *Handle)
{
	Instance *I = Handle;

	if (!I)
		return;
	close_trace(I);
	clear_filter(&I->Filter);
	free(I->Live);
	pthread_mutex_destroy(&I->Lock);
	pthread_mutex_destroy(&I->Gate);
	free(I);
}

int32_t trace_open_sources(void *Handle, int Count, char *const *Names, char **Contents, const size_t *Lengths, const void *Callbacks)
{
	Instance *I = Handle;
	TraceHeaderData First, Header;
	int Result = TraceSuccess, HaveFirst = 0;

	if (!I || Count <= 0 || !Callbacks)
	{
		for (int f = 0; Contents && f < Count; f++)
			free(Contents[f]);
		return TraceInvalidParameter;
	}
	close_trace(I);
	I->Stop = 0;

	I->Files = calloc((size_t) Count, sizeof(char *));
	if (Contents)
	{
		I->Contents = calloc((size_t) Count, sizeof(char *));
		I->Lengths = calloc((size_t) Count, sizeof(size_t));
	}
	for (int f = 0; f < Count; f++)
	{
		FILE *In = Contents ? fmemopen(Contents[f], Lengths[f] + 1, "rb") : fopen(Names[f], "rb");
		int Found = read_header(In, &Header);

		I->Files[I->FileCount++] = strdup(Names[f]);
		if (Contents)
		{
			I->Contents[f] = Contents[f];
			I->Lengths[f] = Lengths[f];
		}
		if (Found < 0 && Result == TraceSuccess)
			Result = TraceOpenFailed;
		/* the parts of a multi-source trace come from the same product */
		if (Found > 0 && HaveFirst && Result == TraceSuccess && (strcmp(First.ProductName, Header.ProductName) ||
			First.VersionMajor != Header.VersionMajor || First.VersionMinor != Header.VersionMinor))
			Result = TraceMultiSourceMismatch;
		if (Found > 0 && !HaveFirst)
		{
			First = Header;
			HaveFirst = 1;
		}
	}
	if (Result != TraceSuccess)
	{
		close_trace(I);
		return Result;
	}

	I->Callbacks = *(const GUICallbacks *) Callbacks;
	I->Running = 1;
	pthread_mutex_lock(&I->Gate);
	if (pthread_create(&I->Thread, NULL, read_trace, I) != 0)
	{
		pthread_mutex_unlock(&I->Gate);
		I->Running = 0;
		close_trace(I);
		return TraceFailed;
	}
	I->HasThread = 1;
	pthread_mutex_unlock(&I->Gate);
	return TraceSuccess;
}

EXPORT int32_t ant_trace_open_file(void *Handle, const char *TraceFile, const GUICallbacks *Callbacks)
{
	char *List, *Name, *Save, **Names = NULL;
	int Count = 0, Result;

	if (!Handle || !TraceFile || !*TraceFile || !Callbacks)
		return TraceInvalidParameter;
	List = strdup(TraceFile);
	for (Name = strtok_r(List, ",", &Save); Name; Name = strtok_r(NULL, ",", &Save))
	{
		while (isspace((unsigned char) *Name))
			Name++;
		for (size_t n = strlen(Name); n > 0 && isspace((unsigned char) Name[n - 1]); n--)
			Name[n - 1] = '\0';
		if (!*Name)
			continue;
		Names = realloc(Names, (size_t) (Count + 1) * sizeof(char *));
		Names[Count++] = Name;
	}
	if (Count == 0)
	{
		close_trace(Handle);
		Result = TraceOpenFailed;
	}
	else
		Result = trace_open_sources(Handle, Count, Names, NULL, NULL, Callbacks);
	free(Names);
	free(List);
	return Result;
}

EXPORT int32_t ant_trace_close_file(void *Handle)
{
	if (!Handle)
		return TraceInvalidParameter;
	close_trace(Handle);
	return TraceSuccess;
}

EXPORT int32_t ant_trace_set_filter(void *Handle, const char *FilterName, const char *FilterValue)
{
	Instance *I = Handle;
	Filter *Fl;

	if (!I || !FilterName || !FilterValue)
		return TraceInvalidParameter;
	Fl = &I->Filter;
	if (!strcmp(FilterName, "StartDateTime") || !strcmp(FilterName, "EndDateTime"))
	{
		int From = !strcmp(FilterName, "StartDateTime");
		if (!parse_utc(FilterValue, From ? &Fl->From : &Fl->Until))
			return TraceInvalidParameter;
		*(From ? &Fl->HasFrom : &Fl->HasUntil) = 1;
		return TraceSuccess;
	}
	if (!strcmp(FilterName, "Result"))
	{
		for (int i = 0; ResultFilterNames[i]; i++)
		{
			if (!strcmp(FilterValue, ResultFilterNames[i]))
			{
				Fl->Results |= 1u << i;
				return TraceSuccess;
			}
		}
		return TraceInvalidParameter;
	}
	if (!strcmp(FilterName, "Number") || !strcmp(FilterName, "Any") || !strcmp(FilterName, "IncomingLocal"))
	{
		/* Number takes Any:<number> or IncomingLocal:<number>; Any and IncomingLocal take the number */
		const char *Number = FilterValue;
		int InLocal = !strcmp(FilterName, "IncomingLocal");
		if (!strcmp(FilterName, "Number"))
		{
			if (!strncmp(FilterValue, "Any:", 4))
				Number += 4;
			else if (!strncmp(FilterValue, "IncomingLocal:", 14))
			{
				Number += 14;
				InLocal = 1;
			}
		}
		if (!*Number)
			return TraceInvalidParameter;
		free(Fl->Number);
		Fl->Number = strdup(Number);
		Fl->NumberInLocal = InLocal;
		return TraceSuccess;
	}
	if (!strcmp(FilterName, "RTP"))
	{
		if (!strcmp(FilterValue, "Payload"))
			Fl->Rtp = Fl->Rtp == RtpAll ? RtpAll : RtpPayload;
		else if (!strcmp(FilterValue, "All"))
			Fl->Rtp = RtpAll;
		else
			return TraceInvalidParameter;
		return TraceSuccess;
	}
	return TraceInvalidParameter;
}

EXPORT int32_t ant_trace_set_stream_flag(void *Handle, int32_t StreamId, const char *StreamName, const char *Flag)
{
	Instance *I = Handle;

	if (!I || !StreamName)
		return TraceInvalidParameter;
	pthread_mutex_lock(&I->Lock);
	set_flag(I, (uint32_t) StreamId, StreamName, strlen(StreamName), Flag);
	pthread_mutex_unlock(&I->Lock);
	return TraceSuccess;
}

static void new_trace_identifier(char *Out, size_t Size)
{
	unsigned char R[16];
	FILE *In = fopen("/dev/urandom", "rb");

	if (!In || fread(R, 1, sizeof(R), In) != sizeof(R))
		for (size_t i = 0; i < sizeof(R); i++)
			R[i] = (unsigned char) (rand() ^ time(NULL) >> (i % 8));
	if (In)
		fclose(In);
	R[6] = (R[6] & 0x0f) | 0x40;
	R[8] = (R[8] & 0x3f) | 0x80;
	snprintf(Out, Size, "%02x%02x%02x%02x-%02x%02x-%02x%02x-%02x%02x-%02x%02x%02x%02x%02x%02x",
		R[0], R[1], R[2], R[3], R[4], R[5], R[6], R[7], R[8], R[9], R[10], R[11], R[12], R[13], R[14], R[15]);
}

/* Writes what was read: the header, the user settings, the stream flags, then every other event. */
EXPORT int32_t ant_trace_save_file(void *Handle, const char *DestinationFile, const char *UserSettings, int32_t NewTraceId)
{
	Instance *I = Handle;
	const Event *Header = NULL, *Settings = NULL;
	FILE *Out;
	int Ok;

	if (!I || !DestinationFile || !*DestinationFile)
		return TraceInvalidParameter;
	if ((I->Running || !I->FileCount) && !(I->Live && I->EventCount))
		return TraceInvalidState;
	Out = fopen(DestinationFile, "wb");
	if (!Out)
		return TraceCopyFailed;
	pthread_mutex_lock(&I->Lock);
	for (size_t i = 0; i < I->EventCount; i++)
	{
		if (!I->Events[i].Keep)
			continue;
		if (!Header && I->Events[i].Type->Kind == KindHeader)
			Header = &I->Events[i];
		if (I->Events[i].Type->Kind == KindUserSettings)
			Settings = &I->Events[i];
	}
	if (Header)
	{
		TraceHeaderData H = *(TraceHeaderData *) Header->Rec;
		if (NewTraceId)
			new_trace_identifier(H.TraceFileIdentifier, sizeof(H.TraceFileIdentifier));
		write_event(Out, Header->Type, &H);
	}
	if (UserSettings && *UserSettings)
	{
		EvUserSettings S = { { (unsigned char *) UserSettings, (uint32_t) strlen(UserSettings) } };
		write_event(Out, event_type(KindUserSettings), &S);
	}
	else if (Settings)
		write_event(Out, Settings->Type, Settings->Rec);
	for (size_t i = 0; i < I->FlagCount; i++)
	{
		EvHeaderFlag F = { I->Flags[i].ID, { (unsigned char *) I->Flags[i].StreamName, (uint32_t) strlen(I->Flags[i].StreamName) },
			{ (unsigned char *) I->Flags[i].Flag, (uint32_t) strlen(I->Flags[i].Flag) } };
		write_event(Out, event_type(KindHeaderFlag), &F);
	}
	for (size_t i = 0; i < I->EventCount; i++)
	{
		const Event *E = &I->Events[i];
		if (E->Keep && E != Header && E->Type->Kind != KindUserSettings && E->Type->Kind != KindHeaderFlag)
			write_event(Out, E->Type, E->Rec);
	}
	pthread_mutex_unlock(&I->Lock);
	Ok = !ferror(Out);
	Ok = fclose(Out) == 0 && Ok;
	return Ok ? TraceSuccess : TraceCopyFailed;
}

/* The folder this library was loaded from. */
EXPORT int32_t ant_trace_runtime_res_path(char *Buffer, int32_t BufferCapacity)
{
	Dl_info Info;
	const char *Slash;
	size_t Length;

	if (!Buffer || BufferCapacity <= 0)
		return TraceInvalidParameter;
	if (!dladdr((void *) ant_trace_runtime_res_path, &Info) || !Info.dli_fname || !(Slash = strrchr(Info.dli_fname, '/')))
		return TraceFailed;
	Length = (size_t) (Slash - Info.dli_fname);
	if (Length + 1 > (size_t) BufferCapacity)
		return TraceInvalidParameter;
	memcpy(Buffer, Info.dli_fname, Length);
	Buffer[Length] = '\0';
	return TraceSuccess;
}
