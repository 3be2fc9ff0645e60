/*
 * Part of the stand-in for the native trace library (see trace_library.c): StartMedia, CancelMedia
 * and DecryptRtp.
 *
 * DecryptRtp decrypts an SRTP packet (RFC 3711 AES-CM with HMAC-SHA1, RFC 6188 for AES-256) with the
 * SDES inline key in the RTP stream's rtpSecSetupReceiveRtp / rtpSecSetupSendRtp Store:
 *     suite=AES_CM_128_HMAC_SHA1_80
 *     key=inline:<base64 of master key and salt>[|<lifetime>][|<MKI>:<MKI length>]
 * and the rollover counter of rtpRoc. OpenSSL (libssl-dev) does the cipher work. The Store given is
 * already the packet's direction's, so Received and the rtpSetup Store aren't needed.
 *
 * StartMedia copies, from the loaded trace, the packets of the RTP_SEND_STREAM and
 * RTP_RECEIVE_STREAM streams that each MNS_SESSION stream asked for links to, and on a worker
 * thread decodes those of each media session (G.711 A-law and µ-law, SRTP decrypted as above) into
 * two 16-bit PCM WAV files, sent and received audio. A packet that comes more than RtpDelayThreshold
 * milliseconds after the point the audio has reached is preceded by silence up to its time, lost
 * packets by silence of their length; the WAV's "File" chunk marks where (the markers that
 * WaveAudioControl reads). Each session is reported with MediaFileInfo, the run ends with
 * MediaFinished. CancelMedia stops the run and waits for it; no callback follows it. The files are
 * kept in a folder of the process's own under TMPDIR until the process ends.
 */

#define _GNU_SOURCE
#include <dirent.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#include <openssl/evp.h>
#include <openssl/hmac.h>

#include "trace_library.h"

#define TRACE_MAX_FILE_NAME_LEN 256
#define SAMPLE_RATE 8000

/* ------------------------------------------------------------------------------------------------
 * SRTP
 * ------------------------------------------------------------------------------------------------ */

typedef struct
{
	int KeyLength;
	int TagLength;
	int MkiLength;
	unsigned char MasterKey[32];
	unsigned char MasterSalt[14];
} SrtpKey;

static const struct { const char *Name; int KeyLength; int TagLength; } Suites[] =
{
	{ "AES_CM_128_HMAC_SHA1_80", 16, 10 }, { "AES_CM_128_HMAC_SHA1_32", 16, 4 },
	{ "AES_256_CM_HMAC_SHA1_80", 32, 10 }, { "AES_256_CM_HMAC_SHA1_32", 32, 4 }
};

/* The value of Name in a Store of name=value lines. */
static int store_value(const char *Store, const char *Name, char *Value, size_t Size)
{
	size_t NameLength = strlen(Name);

	for (const char *Line = Store; Line && *Line; Line = strchr(Line, '\n') ? strchr(Line, '\n') + 1 : NULL)
	{
		size_t Length = strcspn(Line, "\r\n");
		if (Length > NameLength && Line[NameLength] == '=' && !strncmp(Line, Name, NameLength) && Length - NameLength <= Size)
		{
			memcpy(Value, Line + NameLength + 1, Length - NameLength - 1);
			Value[Length - NameLength - 1] = '\0';
			return 1;
		}
	}
	return 0;
}

static int srtp_key(const char *Store, SrtpKey *Key)
{
	char Suite[64], Params[256], *Part;
	unsigned char Decoded[64];
	size_t Base64;
	int Length = -1;

	memset(Key, 0, sizeof(*Key));
	if (!Store || !store_value(Store, "suite", Suite, sizeof(Suite)) || !store_value(Store, "key", Params, sizeof(Params)) ||
		strncmp(Params, "inline:", 7))
		return 0;
	for (size_t i = 0; i < sizeof(Suites) / sizeof(Suites[0]); i++)
	{
		if (!strcmp(Suite, Suites[i].Name))
		{
			Key->KeyLength = Suites[i].KeyLength;
			Key->TagLength = Suites[i].TagLength;
		}
	}
	Base64 = strcspn(Params + 7, "|");
	if (Key->KeyLength && Base64 % 4 == 0 && Base64 <= 4 * ((sizeof(Decoded) - 1) / 3))
		Length = EVP_DecodeBlock(Decoded, (unsigned char *) Params + 7, (int) Base64);
	for (size_t i = Base64; i > 0 && Params[7 + i - 1] == '='; i--)
		Length--;
	if (Length != Key->KeyLength + (int) sizeof(Key->MasterSalt))
		return 0;
	memcpy(Key->MasterKey, Decoded, (size_t) Key->KeyLength);
	memcpy(Key->MasterSalt, Decoded + Key->KeyLength, sizeof(Key->MasterSalt));
	/* an MKI is written <value>:<length> after the key (and its lifetime) */
	for (Part = strchr(Params + 7, '|'); Part; Part = strchr(Part + 1, '|'))
		if (strchr(Part, ':'))
			Key->MkiLength = atoi(strchr(Part, ':') + 1);
	return Key->MkiLength >= 0 && Key->MkiLength <= 128;
}

/* AES in counter mode from Iv over Length bytes of In (zeros when In is NULL). */
static int aes_ctr(const unsigned char *Key, int KeyLength, const unsigned char Iv[16], const unsigned char *In, unsigned char *Out, int Length)
{
	EVP_CIPHER_CTX *Context = EVP_CIPHER_CTX_new();
	unsigned char *Zeros = In ? NULL : calloc(1, (size_t) Length + 1);
	int Done = 0, Ok;

	Ok = Context && EVP_EncryptInit_ex(Context, KeyLength == 32 ? EVP_aes_256_ctr() : EVP_aes_128_ctr(), NULL, Key, Iv) &&
		EVP_EncryptUpdate(Context, Out, &Done, In ? In : Zeros, Length) && Done == Length;
	EVP_CIPHER_CTX_free(Context);
	free(Zeros);
	return Ok;
}

/* RFC 3711 4.3: a session key (Label 0 encryption, 1 authentication, 2 salt), key derivation rate 0. */
static int srtp_session_key(const SrtpKey *Key, int Label, unsigned char *Out, int Length)
{
	unsigned char Iv[16] = { 0 };

	memcpy(Iv, Key->MasterSalt, sizeof(Key->MasterSalt));
	Iv[7] ^= (unsigned char) Label;
	return aes_ctr(Key->MasterKey, Key->KeyLength, Iv, NULL, Out, Length);
}

/* Decrypts and authenticates an SRTP packet into Out (the RTP packet, without MKI and tag); returns its length or -1. */
static int srtp_decrypt(const SrtpKey *Key, uint32_t Roc, const unsigned char *Packet, int Length, unsigned char *Out, int Capacity)
{
	unsigned char EncryptionKey[32], AuthenticationKey[20], Salt[14], Iv[16] = { 0 }, Tag[EVP_MAX_MD_SIZE], *Authenticated;
	unsigned int TagLength = 0;
	int Header, End = Length - Key->TagLength - Key->MkiLength, Ok;
	uint64_t Index;

	if (Length < 12 || (Packet[0] >> 6) != 2)
		return -1;
	Header = 12 + 4 * (Packet[0] & 0x0f);
	if ((Packet[0] & 0x10) && Header + 4 <= Length)
		Header += 4 + 4 * ((Packet[Header + 2] << 8) | Packet[Header + 3]);
	if (Header > End || End > Capacity)
		return -1;
	if (!srtp_session_key(Key, 0, EncryptionKey, Key->KeyLength) || !srtp_session_key(Key, 1, AuthenticationKey, 20) ||
		!srtp_session_key(Key, 2, Salt, 14))
		return -1;

	/* the tag covers the header, the encrypted payload and the rollover counter */
	Authenticated = malloc((size_t) End + 4);
	memcpy(Authenticated, Packet, (size_t) End);
	Authenticated[End] = (unsigned char) (Roc >> 24);
	Authenticated[End + 1] = (unsigned char) (Roc >> 16);
	Authenticated[End + 2] = (unsigned char) (Roc >> 8);
	Authenticated[End + 3] = (unsigned char) Roc;
	Ok = HMAC(EVP_sha1(), AuthenticationKey, 20, Authenticated, (size_t) End + 4, Tag, &TagLength) != NULL &&
		CRYPTO_memcmp(Tag, Packet + End + Key->MkiLength, (size_t) Key->TagLength) == 0;
	free(Authenticated);
	if (!Ok)
		return -1;

	/* IV = salt * 2^16 XOR SSRC * 2^64 XOR index * 2^16, index = ROC * 2^16 + SEQ */
	Index = ((uint64_t) Roc << 16) | (uint64_t) ((Packet[2] << 8) | Packet[3]);
	memcpy(Iv, Salt, sizeof(Salt));
	for (int i = 0; i < 4; i++)
		Iv[4 + i] ^= Packet[8 + i];
	for (int i = 0; i < 6; i++)
		Iv[8 + i] ^= (unsigned char) (Index >> (40 - 8 * i));
	memcpy(Out, Packet, (size_t) Header);
	if (!aes_ctr(EncryptionKey, Key->KeyLength, Iv, Packet + Header, Out + Header, End - Header))
		return -1;
	return End;
}

EXPORT int32_t ant_trace_decrypt_srtp(int32_t Received, const unsigned char *SrtpPacket, int32_t SrtpPacketLength, int32_t RolloverCounter,
	const char *RtpSetupStore, const char *RtpSecSetupStore, unsigned char *RtpPacketBuffer, int32_t RtpPacketCapacity, int32_t *RtpPacketLength)
{
	SrtpKey Key;
	int Length;

	if (RtpPacketLength)
		*RtpPacketLength = 0;
	if (!SrtpPacket || SrtpPacketLength <= 0 || !RtpPacketBuffer || !RtpPacketLength || !srtp_key(RtpSecSetupStore, &Key))
		return TraceInvalidParameter;
	Length = srtp_decrypt(&Key, (uint32_t) RolloverCounter, SrtpPacket, SrtpPacketLength, RtpPacketBuffer, RtpPacketCapacity);
	if (Length < 0)
		return TraceFailed;
	*RtpPacketLength = Length;
	return TraceSuccess;
}

/* ------------------------------------------------------------------------------------------------
 * Audio
 * ------------------------------------------------------------------------------------------------ */

/* Wrapper.MediaSessionIdentifier, Wrapper.TraceMediaFileInfo (Pack=4), Wrapper.MediaCallbacks */
#pragma pack(push, 4)
typedef struct
{
	int32_t SessionIdentifier;
	int32_t StreamIdentifier;
	uint64_t Timestamp;
} MediaSessionIdentifier;

typedef struct
{
	int32_t MediaSessionId;
	int32_t Success;
	char ReceiveFileName[TRACE_MAX_FILE_NAME_LEN];
	char SendFileName[TRACE_MAX_FILE_NAME_LEN];
} TraceMediaFileInfo;
#pragma pack(pop)

typedef struct
{
	void (*MediaFileInfo)(TraceMediaFileInfo *FileInfo);
	void (*MediaFinished)(void);
} MediaCallbacks;

_Static_assert(sizeof(MediaSessionIdentifier) == 16, "MediaSessionIdentifier");
_Static_assert(sizeof(TraceMediaFileInfo) == 520, "TraceMediaFileInfo");

/* The marker records of WaveAudioControl.WaveMarker: four characters read as a little-endian number */
#define MarkerTimestampStart 0x20555554u
#define MarkerPacketLoss 0x53534F4Cu
#define MarkerRtpDelay 0x594C4544u
#define MarkerAudioCodec 0x20444F44u
#define CodecG711Alaw 2
#define CodecG711Ulaw 3

enum { DirectionNone, DirectionSend, DirectionReceive };

static const char *const PacketMessages[] = { NULL, "[rtp___SendStreamSend()] bytesSent:", "[rtp___ReceiveStreamReceive()] bytesReceived:" };
static const char *const SecSetupProperties[] = { NULL, "rtpSecSetupSendRtp", "rtpSecSetupReceiveRtp" };

typedef struct
{
	uint32_t ID;
	uint64_t Begin;
	int Direction;
	int *Sinks;
	int SinkCount;
} MediaStream;

typedef enum { ItemPacket, ItemSecSetup, ItemSecClear, ItemRoc } ItemKind;

typedef struct
{
	int Stream;
	ItemKind Kind;
	uint64_t Timestamp;
	unsigned char *Data;	/* with a zero byte after its end */
	uint32_t Size;
} MediaItem;

typedef struct
{
	MediaSessionIdentifier *Requests;
	int RequestCount;
	int32_t DelayThreshold;
	MediaCallbacks Callbacks;
	pthread_t Thread;
	volatile int Stop;
	unsigned Number;
	MediaStream *Streams;
	size_t StreamCount;
	MediaItem *Items;
	size_t ItemCount;
} MediaJob;

typedef struct { uint32_t Type, SampleIndex, Value1, Value2; } WaveMarker;

typedef struct
{
	int16_t *Samples;
	size_t Count, Capacity;
	WaveMarker *Markers;
	size_t MarkerCount;
	int Started, Codec;
	uint64_t Start;
	uint32_t Ssrc, RtpTimestamp, LastSamples;
	uint16_t Sequence;
} Wave;

static int bytes_equal(const unsigned char *Data, uint32_t Size, const char *Text)
{
	return Size == strlen(Text) && memcmp(Data, Text, Size) == 0;
}

/* The stream instance that ID names now: the newest begun under it. */
static int media_stream(const MediaJob *J, uint32_t ID)
{
	for (size_t i = J->StreamCount; i-- > 0;)
		if (J->Streams[i].ID == ID)
			return (int) i;
	return -1;
}

static void add_item(MediaJob *J, int Stream, ItemKind Kind, const TraceStreamEvent *E, const unsigned char *Data, uint32_t Size)
{
	MediaItem *Item;

	J->Items = realloc(J->Items, (J->ItemCount + 1) * sizeof(MediaItem));
	Item = &J->Items[J->ItemCount++];
	Item->Stream = Stream;
	Item->Kind = Kind;
	Item->Timestamp = E->Timestamp;
	Item->Size = Size;
	Item->Data = malloc((size_t) Size + 1);
	memcpy(Item->Data, Data, Size);
	Item->Data[Size] = 0;
}

/* Copies the streams, their links and what the RTP streams hold. */
static int copy_event(void *Context, const TraceStreamEvent *E)
{
	MediaJob *J = Context;
	int Stream = E->Kind == TraceEventBegin ? -1 : media_stream(J, E->ID);
	int Direction = Stream >= 0 ? J->Streams[Stream].Direction : DirectionNone;

	if (E->Kind == TraceEventBegin)
	{
		MediaStream *S;
		J->Streams = realloc(J->Streams, (J->StreamCount + 1) * sizeof(MediaStream));
		S = &J->Streams[J->StreamCount++];
		memset(S, 0, sizeof(*S));
		S->ID = E->ID;
		S->Begin = E->Timestamp;
		S->Direction = bytes_equal(E->Name, E->NameSize, "RTP_SEND_STREAM") ? DirectionSend :
			bytes_equal(E->Name, E->NameSize, "RTP_RECEIVE_STREAM") ? DirectionReceive : DirectionNone;
	}
	else if (E->Kind == TraceEventLink && Stream >= 0 && media_stream(J, E->DestinationID) >= 0)
	{
		MediaStream *S = &J->Streams[Stream];
		S->Sinks = realloc(S->Sinks, (size_t) (S->SinkCount + 1) * sizeof(int));
		S->Sinks[S->SinkCount++] = media_stream(J, E->DestinationID);
	}
	else if (Direction == DirectionNone)
		return 1;
	else if (E->Kind == TraceEventMessage && E->NameSize >= strlen(PacketMessages[Direction]) &&
		!memcmp(E->Name, PacketMessages[Direction], strlen(PacketMessages[Direction])))
		add_item(J, Stream, ItemPacket, E, E->Data, E->DataSize);
	else if (E->Kind == TraceEventProperty && bytes_equal(E->Name, E->NameSize, SecSetupProperties[Direction]))
		add_item(J, Stream, ItemSecSetup, E, E->Data, E->DataSize);
	else if (E->Kind == TraceEventClearProperty && bytes_equal(E->Name, E->NameSize, SecSetupProperties[Direction]))
		add_item(J, Stream, ItemSecClear, E, E->Data, 0);
	else if (E->Kind == TraceEventProperty && bytes_equal(E->Name, E->NameSize, "rtpRoc"))
		add_item(J, Stream, ItemRoc, E, E->Data, E->DataSize);
	return 1;
}

/* Marks the streams that Stream links to, directly or not, that began when it began or later. */
static void hold_sinks(const MediaJob *J, int Stream, char *Held)
{
	if (Held[Stream])
		return;
	Held[Stream] = 1;
	for (int s = 0; s < J->Streams[Stream].SinkCount; s++)
		if (J->Streams[J->Streams[Stream].Sinks[s]].Begin >= J->Streams[Stream].Begin)
			hold_sinks(J, J->Streams[Stream].Sinks[s], Held);
}

static int16_t alaw_sample(uint8_t Value)
{
	int Sample, Segment;

	Value ^= 0x55;
	Sample = (Value & 0x0f) << 4;
	Segment = (Value & 0x70) >> 4;
	Sample += Segment ? 0x108 : 8;
	if (Segment > 1)
		Sample <<= Segment - 1;
	return (int16_t) ((Value & 0x80) ? Sample : -Sample);
}

static int16_t ulaw_sample(uint8_t Value)
{
	int Sample;

	Value = (uint8_t) ~Value;
	Sample = (((Value & 0x0f) << 3) + 0x84) << ((Value & 0x70) >> 4);
	return (int16_t) ((Value & 0x80) ? 0x84 - Sample : Sample - 0x84);
}

static void wave_marker(Wave *W, uint32_t Type, uint32_t Value1, uint32_t Value2)
{
	W->Markers = realloc(W->Markers, (W->MarkerCount + 1) * sizeof(WaveMarker));
	W->Markers[W->MarkerCount++] = (WaveMarker) { Type, (uint32_t) W->Count, Value1, Value2 };
}

static void wave_grow(Wave *W, size_t Count)
{
	if (W->Count + Count > W->Capacity)
	{
		W->Capacity = (W->Count + Count) * 2;
		W->Samples = realloc(W->Samples, W->Capacity * sizeof(int16_t));
	}
}

static void wave_silence(Wave *W, size_t Count)
{
	wave_grow(W, Count);
	memset(W->Samples + W->Count, 0, Count * sizeof(int16_t));
	W->Count += Count;
}

/* Adds an RTP packet that came at Timestamp (milliseconds of the trace) to the wave. */
static void wave_packet(Wave *W, uint64_t Timestamp, const unsigned char *P, int Size, int32_t DelayThreshold)
{
	int Header, End = Size, Codec;
	uint16_t Sequence;
	uint32_t RtpTimestamp, Ssrc;
	uint64_t Reached;

	if (Size < 12 || (P[0] >> 6) != 2)
		return;
	Header = 12 + 4 * (P[0] & 0x0f);
	if ((P[0] & 0x10) && Header + 4 <= Size)
		Header += 4 + 4 * ((P[Header + 2] << 8) | P[Header + 3]);
	if ((P[0] & 0x20) && Size > Header)
		End -= P[Size - 1];
	Codec = (P[1] & 0x7f) == 0 ? CodecG711Ulaw : (P[1] & 0x7f) == 8 ? CodecG711Alaw : 0;
	if (Header >= End || !Codec)
		return;
	Sequence = (uint16_t) ((P[2] << 8) | P[3]);
	RtpTimestamp = ((uint32_t) P[4] << 24) | ((uint32_t) P[5] << 16) | ((uint32_t) P[6] << 8) | P[7];
	Ssrc = ((uint32_t) P[8] << 24) | ((uint32_t) P[9] << 16) | ((uint32_t) P[10] << 8) | P[11];

	if (!W->Started)
	{
		W->Started = 1;
		W->Start = Timestamp;
		wave_marker(W, MarkerTimestampStart, (uint32_t) (Timestamp >> 32), (uint32_t) Timestamp);
	}
	else if (Ssrc == W->Ssrc)
	{
		uint16_t Ahead = (uint16_t) (Sequence - W->Sequence);
		if (Ahead == 0 || Ahead >= 0x8000)
			return;		/* repeated or late */
		if (Ahead > 1)
		{
			uint32_t Missing = RtpTimestamp - W->RtpTimestamp - W->LastSamples;
			if (Missing > 10 * SAMPLE_RATE)
				Missing = (uint32_t) (Ahead - 1) * W->LastSamples;
			wave_marker(W, MarkerPacketLoss, Ahead - 1u, 0);
			wave_silence(W, Missing);
		}
	}
	Reached = W->Start + W->Count * 1000 / SAMPLE_RATE;
	if (Timestamp > Reached + (uint64_t) (DelayThreshold > 0 ? DelayThreshold : 0))
	{
		wave_marker(W, MarkerRtpDelay, (uint32_t) (Timestamp - Reached), 0);
		wave_silence(W, (size_t) (Timestamp - Reached) * SAMPLE_RATE / 1000);
	}
	if (Codec != W->Codec)
		wave_marker(W, MarkerAudioCodec, (uint32_t) Codec, SAMPLE_RATE);

	wave_grow(W, (size_t) (End - Header));
	for (int i = Header; i < End; i++)
		W->Samples[W->Count++] = Codec == CodecG711Alaw ? alaw_sample(P[i]) : ulaw_sample(P[i]);
	W->Codec = Codec;
	W->Ssrc = Ssrc;
	W->Sequence = Sequence;
	W->RtpTimestamp = RtpTimestamp;
	W->LastSamples = (uint32_t) (End - Header);
}

static void put32(FILE *Out, uint32_t Value)
{
	unsigned char B[4] = { (unsigned char) Value, (unsigned char) (Value >> 8), (unsigned char) (Value >> 16), (unsigned char) (Value >> 24) };
	fwrite(B, 1, 4, Out);
}

static void put16(FILE *Out, uint16_t Value)
{
	unsigned char B[2] = { (unsigned char) Value, (unsigned char) (Value >> 8) };
	fwrite(B, 1, 2, Out);
}

/* RIFF WAVE: fmt (16-bit PCM, mono, 8 kHz), data, then the markers in a "File" chunk. */
static int wave_write(const Wave *W, const char *Name)
{
	FILE *Out = fopen(Name, "wb");
	uint32_t Data = (uint32_t) (W->Count * 2), Markers = (uint32_t) (W->MarkerCount * sizeof(WaveMarker));
	int Ok;

	if (!Out)
		return 0;
	fwrite("RIFF", 1, 4, Out);
	put32(Out, 4 + 8 + 16 + 8 + Data + 8 + Markers);
	fwrite("WAVEfmt ", 1, 8, Out);
	put32(Out, 16);
	put16(Out, 1);
	put16(Out, 1);
	put32(Out, SAMPLE_RATE);
	put32(Out, SAMPLE_RATE * 2);
	put16(Out, 2);
	put16(Out, 16);
	fwrite("data", 1, 4, Out);
	put32(Out, Data);
	for (size_t i = 0; i < W->Count; i++)
		put16(Out, (uint16_t) W->Samples[i]);
	fwrite("File", 1, 4, Out);
	put32(Out, Markers);
	for (size_t i = 0; i < W->MarkerCount; i++)
	{
		put32(Out, W->Markers[i].Type);
		put32(Out, W->Markers[i].SampleIndex);
		put32(Out, W->Markers[i].Value1);
		put32(Out, W->Markers[i].Value2);
	}
	Ok = !ferror(Out);
	return (fclose(Out) == 0) && Ok;
}

static pthread_once_t FolderOnce = PTHREAD_ONCE_INIT;
static char Folder[TRACE_MAX_FILE_NAME_LEN - 48];	/* room for the file names after it */

static void make_folder(void)
{
	const char *Base = getenv("TMPDIR");

	snprintf(Folder, sizeof(Folder), "%s/trace-media-XXXXXX", Base && *Base ? Base : "/tmp");
	if (!mkdtemp(Folder))
		Folder[0] = '\0';
}

/* The process's media folder goes with it. */
__attribute__((destructor)) static void remove_folder(void)
{
	DIR *Dir = Folder[0] ? opendir(Folder) : NULL;
	struct dirent *Entry;
	char Name[sizeof(Folder) + 256];

	if (!Dir)
		return;
	while ((Entry = readdir(Dir)))
	{
		if (Entry->d_name[0] == '.')
			continue;
		snprintf(Name, sizeof(Name), "%s/%s", Folder, Entry->d_name);
		unlink(Name);
	}
	closedir(Dir);
	rmdir(Folder);
}

/* Decodes one direction of the held streams into a wave. */
static void decode_direction(const MediaJob *J, const char *Held, int Direction, Wave *W)
{
	const char **SecSetup = calloc(J->StreamCount, sizeof(char *));
	uint32_t *Roc = calloc(J->StreamCount, sizeof(uint32_t));

	for (size_t i = 0; i < J->ItemCount && !J->Stop; i++)
	{
		const MediaItem *Item = &J->Items[i];
		if (!Held[Item->Stream] || J->Streams[Item->Stream].Direction != Direction)
			continue;
		if (Item->Kind == ItemSecSetup || Item->Kind == ItemSecClear)
			SecSetup[Item->Stream] = Item->Kind == ItemSecSetup ? (const char *) Item->Data : NULL;
		else if (Item->Kind == ItemRoc)
			Roc[Item->Stream] = (uint32_t) strtoul((const char *) Item->Data, NULL, 10);
		else if (!SecSetup[Item->Stream])
			wave_packet(W, Item->Timestamp, Item->Data, (int) Item->Size, J->DelayThreshold);
		else
		{
			SrtpKey Key;
			unsigned char *Plain = malloc(Item->Size);
			int Length = srtp_key(SecSetup[Item->Stream], &Key) ?
				srtp_decrypt(&Key, Roc[Item->Stream], Item->Data, (int) Item->Size, Plain, (int) Item->Size) : -1;
			if (Length > 0)
				wave_packet(W, Item->Timestamp, Plain, Length, J->DelayThreshold);
			free(Plain);
		}
	}
	free(SecSetup);
	free(Roc);
}

static void *media_run(void *Argument)
{
	MediaJob *J = Argument;
	char *Held = malloc(J->StreamCount + 1);

	pthread_once(&FolderOnce, make_folder);
	for (int r = 0; r < J->RequestCount && !J->Stop; r++)
	{
		int32_t Session = J->Requests[r].SessionIdentifier;
		TraceMediaFileInfo Info = { 0 };
		Wave Send = { 0 }, Receive = { 0 };
		int Done = 0;

		/* each session once, with all the streams asked for under it */
		for (int k = 0; k < r; k++)
			Done |= J->Requests[k].SessionIdentifier == Session;
		if (Done)
			continue;
		memset(Held, 0, J->StreamCount + 1);
		for (int k = r; k < J->RequestCount; k++)
		{
			int Stream = -1;
			if (J->Requests[k].SessionIdentifier != Session)
				continue;
			for (size_t s = 0; s < J->StreamCount && Stream < 0; s++)
				if (J->Streams[s].ID == (uint32_t) J->Requests[k].StreamIdentifier && J->Streams[s].Begin == J->Requests[k].Timestamp)
					Stream = (int) s;
			if (Stream < 0)
				Stream = media_stream(J, (uint32_t) J->Requests[k].StreamIdentifier);
			if (Stream >= 0)
				hold_sinks(J, Stream, Held);
		}
		decode_direction(J, Held, DirectionSend, &Send);
		decode_direction(J, Held, DirectionReceive, &Receive);

		Info.MediaSessionId = Session;
		snprintf(Info.SendFileName, sizeof(Info.SendFileName), "%s/%u-%d-send.wav", Folder, J->Number, Session);
		snprintf(Info.ReceiveFileName, sizeof(Info.ReceiveFileName), "%s/%u-%d-receive.wav", Folder, J->Number, Session);
		Info.Success = Folder[0] && (Send.Count || Receive.Count) &&
			wave_write(&Send, Info.SendFileName) && wave_write(&Receive, Info.ReceiveFileName);
		free(Send.Samples);
		free(Send.Markers);
		free(Receive.Samples);
		free(Receive.Markers);
		if (!J->Stop && J->Callbacks.MediaFileInfo)
			J->Callbacks.MediaFileInfo(&Info);
	}
	free(Held);
	if (!J->Stop && J->Callbacks.MediaFinished)
		J->Callbacks.MediaFinished();
	return NULL;
}

static void free_job(MediaJob *J)
{
	for (size_t i = 0; i < J->StreamCount; i++)
		free(J->Streams[i].Sinks);
	for (size_t i = 0; i < J->ItemCount; i++)
		free(J->Items[i].Data);
	free(J->Streams);
	free(J->Items);
	free(J->Requests);
	free(J);
}

EXPORT void *ant_trace_start_media(void *Handle, int32_t MediaSessionCount, const MediaSessionIdentifier *MediaSessionIdentifiers,
	int32_t RtpDelayThreshold, const MediaCallbacks *Callbacks)
{
	static unsigned Jobs;
	MediaJob *J;

	if (!Handle || MediaSessionCount <= 0 || !MediaSessionIdentifiers || !Callbacks)
		return NULL;
	J = calloc(1, sizeof(MediaJob));
	J->Requests = malloc((size_t) MediaSessionCount * sizeof(MediaSessionIdentifier));
	memcpy(J->Requests, MediaSessionIdentifiers, (size_t) MediaSessionCount * sizeof(MediaSessionIdentifier));
	J->RequestCount = MediaSessionCount;
	J->DelayThreshold = RtpDelayThreshold;
	J->Callbacks = *Callbacks;
	J->Number = __atomic_add_fetch(&Jobs, 1, __ATOMIC_SEQ_CST);
	if (trace_visit_stream_events(Handle, copy_event, J) != TraceSuccess || pthread_create(&J->Thread, NULL, media_run, J) != 0)
	{
		free_job(J);
		return NULL;
	}
	return J;
}

EXPORT int32_t ant_trace_cancel_media(void *Handle, void *MediaInstance)
{
	MediaJob *J = MediaInstance;

	if (!J)
		return TraceInvalidParameter;
	J->Stop = 1;
	if (pthread_equal(J->Thread, pthread_self()))
	{
		/* cancelled from one of its own callbacks: the thread frees nothing and ends by itself */
		pthread_detach(J->Thread);
		return TraceSuccess;
	}
	pthread_join(J->Thread, NULL);
	free_job(J);
	return TraceSuccess;
}
