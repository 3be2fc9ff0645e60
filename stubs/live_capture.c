/*
 * Part of the stand-in for the native trace library (see trace_library.c): the live capture, which
 * connects to the traced system's live trace service (stubs/live_trace_server.py stands in for it)
 * and delivers the events as they come, in the same text format as a trace file.
 *
 * StartCapture takes an access file (key=value lines: host or address, and port; the service is
 * asked for GET /trace over HTTP) or a URL "ws:host:port/path" / "wss:host:port/path" (a websocket,
 * over TLS for wss). A worker of the instance connects: TraceStarted once the service answers, the
 * events line by line, TraceEnded(Success) when the service closes or StopCapture is called,
 * TraceEnded(ConnectFailed) when nothing answers. RestartCapture starts the same capture again
 * (PrepareRestartCapture stops the running one first, without TraceEnded);
 * ControlTerminate posts a terminate identifier to the same service (POST /terminate).
 * TLS is OpenSSL's; the service's certificate is taken as it comes.
 */

#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <netdb.h>
#include <poll.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

#include <openssl/err.h>
#include <openssl/evp.h>
#include <openssl/rand.h>
#include <openssl/ssl.h>

#include "trace_library.h"

#define TRACE_CAPTURE_FLAG_NO_TEMP_FILE 0x0004
#define CONNECT_TIMEOUT_MS 10000

/* What a capture connects to, kept in the instance for RestartCapture and ControlTerminate. */
typedef struct
{
	char Host[256];
	char Port[16];
	char Target[1024];	/* the request's path and query */
	char Name[1300];	/* how TraceEnded's texts name the service */
	int Tls;
	int Websocket;
	int Flags;
	volatile int Active;	/* a worker runs */
	volatile int Disconnect;	/* StopCapture asked it to end */
} Capture;

typedef struct
{
	int Fd;
	SSL_CTX *Context;
	SSL *Ssl;
	void *Handle;		/* the instance whose stop ends a wait, or NULL */
	Capture *C;
} Connection;

/* ------------------------------------------------------------------------------------------------
 * Connections: non-blocking sockets, each wait cut short by a stop
 * ------------------------------------------------------------------------------------------------ */

enum { IoStopped = -2 };

static int stopped(Connection *N)
{
	return N->Handle && (trace_live_stopping(N->Handle) || N->C->Disconnect);
}

/* 0 once the socket is ready for Events; -1 after the time-out (-1 for none), IoStopped on a stop. */
static int wait_socket(Connection *N, short Events, int TimeoutMs)
{
	for (int Waited = 0;; Waited += 100)
	{
		struct pollfd P = { N->Fd, Events, 0 };
		int R;

		if (stopped(N))
			return IoStopped;
		if (TimeoutMs >= 0 && Waited >= TimeoutMs)
		{
			errno = ETIMEDOUT;
			return -1;
		}
		R = poll(&P, 1, 100);
		if (R > 0)
			return 0;
		if (R < 0 && errno != EINTR)
			return -1;
	}
}

/* Waits for what OpenSSL asks for after a call that answered R; 0 to call again. */
static int wait_ssl(Connection *N, int R, int TimeoutMs)
{
	switch (SSL_get_error(N->Ssl, R))
	{
	case SSL_ERROR_WANT_READ:
		return wait_socket(N, POLLIN, TimeoutMs);
	case SSL_ERROR_WANT_WRITE:
		return wait_socket(N, POLLOUT, TimeoutMs);
	default:
		errno = EPROTO;
		return -1;
	}
}

static void close_connection(Connection *N)
{
	if (N->Ssl)
	{
		SSL_shutdown(N->Ssl);
		SSL_free(N->Ssl);
	}
	if (N->Context)
		SSL_CTX_free(N->Context);
	if (N->Fd >= 0)
		close(N->Fd);
	N->Ssl = NULL;
	N->Context = NULL;
	N->Fd = -1;
}

/* Connects to the capture's service, with TLS for wss. 0, or -1 with errno and Text. */
static int open_connection(Connection *N, char *Text, size_t TextSize)
{
	const Capture *C = N->C;
	struct addrinfo Hints = { 0 }, *List, *A;
	int R;

	N->Fd = -1;
	Hints.ai_family = AF_UNSPEC;
	Hints.ai_socktype = SOCK_STREAM;
	R = getaddrinfo(C->Host, C->Port, &Hints, &List);
	if (R != 0)
	{
		snprintf(Text, TextSize, "%s: %s", C->Name, gai_strerror(R));
		errno = EHOSTUNREACH;
		return -1;
	}
	errno = ECONNREFUSED;
	for (A = List; A && N->Fd < 0; A = A->ai_next)
	{
		int Error = 0;
		socklen_t Length = sizeof(Error);

		N->Fd = socket(A->ai_family, A->ai_socktype | SOCK_NONBLOCK | SOCK_CLOEXEC, A->ai_protocol);
		if (N->Fd < 0)
			continue;
		if (connect(N->Fd, A->ai_addr, A->ai_addrlen) == 0)
			break;
		if (errno == EINPROGRESS)
		{
			R = wait_socket(N, POLLOUT, CONNECT_TIMEOUT_MS);
			if (R == 0 && getsockopt(N->Fd, SOL_SOCKET, SO_ERROR, &Error, &Length) == 0 && Error == 0)
				break;
			if (R == 0)
				errno = Error;
		}
		R = errno;
		close(N->Fd);
		N->Fd = -1;
		errno = R;
		if (stopped(N))
			break;
	}
	freeaddrinfo(List);
	if (N->Fd < 0)
	{
		snprintf(Text, TextSize, "%s: %s", C->Name, strerror(errno));
		return -1;
	}
	if (!C->Tls)
		return 0;

	N->Context = SSL_CTX_new(TLS_client_method());
	if (N->Context)
		SSL_CTX_set_options(N->Context, SSL_OP_IGNORE_UNEXPECTED_EOF);
	N->Ssl = N->Context ? SSL_new(N->Context) : NULL;
	if (!N->Ssl || !SSL_set_fd(N->Ssl, N->Fd))
	{
		snprintf(Text, TextSize, "%s: TLS not available", C->Name);
		close_connection(N);
		errno = EPROTO;
		return -1;
	}
	SSL_set_tlsext_host_name(N->Ssl, C->Host);
	while ((R = SSL_connect(N->Ssl)) != 1)
	{
		int Saved;
		if (wait_ssl(N, R, CONNECT_TIMEOUT_MS) == 0)
			continue;
		Saved = errno;
		snprintf(Text, TextSize, "%s: TLS handshake failed", C->Name);
		close_connection(N);
		errno = Saved;
		return -1;
	}
	return 0;
}

/* Sends all of Data: 0, -1 on an error, IoStopped. */
static int send_all(Connection *N, const void *Data, size_t Length)
{
	const char *P = Data;

	while (Length > 0)
	{
		int R, W;
		if (N->Ssl)
		{
			R = SSL_write(N->Ssl, P, (int) Length);
			if (R <= 0 && (W = wait_ssl(N, R, CONNECT_TIMEOUT_MS)) != 0)
				return W;
		}
		else
		{
			R = (int) send(N->Fd, P, Length, MSG_NOSIGNAL);
			if (R < 0 && (errno != EAGAIN || (W = wait_socket(N, POLLOUT, CONNECT_TIMEOUT_MS)) != 0))
				return R < 0 && errno == EAGAIN ? W : -1;
		}
		if (R > 0)
		{
			P += R;
			Length -= (size_t) R;
		}
	}
	return 0;
}

/* Reads what is there, waiting for it: the byte count, 0 at the end, -1 on an error, IoStopped. */
static int receive(Connection *N, void *Buffer, size_t Size, int TimeoutMs)
{
	for (;;)
	{
		int R, W;
		if (N->Ssl)
		{
			R = SSL_read(N->Ssl, Buffer, (int) Size);
			if (R > 0)
				return R;
			if (SSL_get_error(N->Ssl, R) == SSL_ERROR_ZERO_RETURN)
				return 0;
			if (R == 0 && SSL_get_error(N->Ssl, R) == SSL_ERROR_SYSCALL)
				return 0;	/* the peer closed without a close_notify */
			if ((W = wait_ssl(N, R, TimeoutMs)) != 0)
				return W;
		}
		else
		{
			R = (int) recv(N->Fd, Buffer, Size, 0);
			if (R >= 0)
				return R;
			if (errno != EAGAIN && errno != EINTR)
				return -1;
			if ((W = wait_socket(N, POLLIN, TimeoutMs)) != 0)
				return W;
		}
	}
}

/* Reads the response head into Head (NUL-terminated); Body and BodyLength get what came after it.
 * The status code, -1 on an error or a head that isn't HTTP, IoStopped. */
static int read_response(Connection *N, char *Head, size_t Size, size_t *BodyStart, size_t *Length)
{
	size_t Have = 0;
	char *End;
	int Status;

	for (;;)
	{
		int R;
		if (Have + 1 >= Size)
			return -1;
		R = receive(N, Head + Have, Size - Have - 1, CONNECT_TIMEOUT_MS);
		if (R <= 0)
			return R == IoStopped ? IoStopped : -1;
		Have += (size_t) R;
		Head[Have] = '\0';
		if ((End = strstr(Head, "\r\n\r\n")) != NULL)
			break;
	}
	*BodyStart = (size_t) (End + 4 - Head);
	*Length = Have - *BodyStart;
	if (sscanf(Head, "HTTP/%*d.%*d %d", &Status) != 1)
		return -1;
	return Status;
}

/* ------------------------------------------------------------------------------------------------
 * The capture's worker
 * ------------------------------------------------------------------------------------------------ */

typedef struct
{
	char *Data;
	size_t Length, Capacity;
	int LineNumber;
} LineBuffer;

/* Takes Length bytes of the text stream and delivers its complete lines: 0, or IllegalFormat with Text. */
static int take_text(void *Handle, Capture *C, LineBuffer *B, const char *Data, size_t Length, char *Text, size_t TextSize)
{
	size_t Start = 0;

	if (B->Length + Length + 1 > B->Capacity)
		B->Data = realloc(B->Data, B->Capacity = (B->Length + Length + 1) * 2);
	memcpy(B->Data + B->Length, Data, Length);
	B->Length += Length;
	for (size_t i = B->Length - Length; i < B->Length; i++)
	{
		char Error[512], *Line = B->Data + Start;
		size_t End = i;

		if (B->Data[i] != '\n')
			continue;
		B->LineNumber++;
		Start = i + 1;
		if (End > (size_t) (Line - B->Data) && B->Data[End - 1] == '\r')
			End--;
		B->Data[End] = '\0';
		if (B->LineNumber == 1 && !strncmp(Line, "\xef\xbb\xbf", 3))
			Line += 3;
		if (strlen(Line) != End - (size_t) (Line - B->Data))
			strcpy(Error, "zero byte in line");
		else if (trace_live_line(Handle, Line, !(C->Flags & TRACE_CAPTURE_FLAG_NO_TEMP_FILE), Error) >= 0)
			continue;
		snprintf(Text, TextSize, "%s:%d: %s", C->Name, B->LineNumber, Error);
		return TraceIllegalFormat;
	}
	memmove(B->Data, B->Data + Start, B->Length - Start);
	B->Length -= Start;
	return 0;
}

/* Sends a websocket frame from the client: masked, as the protocol asks. */
static int send_frame(Connection *N, int Opcode, const void *Payload, size_t Length)
{
	unsigned char Frame[14 + 125], Mask[4];

	if (Length > 125)
		Length = 125;
	RAND_bytes(Mask, sizeof(Mask));
	Frame[0] = (unsigned char) (0x80 | Opcode);
	Frame[1] = (unsigned char) (0x80 | Length);
	memcpy(Frame + 2, Mask, 4);
	for (size_t i = 0; i < Length; i++)
		Frame[6 + i] = ((const unsigned char *) Payload)[i] ^ Mask[i % 4];
	return send_all(N, Frame, 6 + Length);
}

/* Takes what came over the websocket: delivers the text of its data frames, answers a ping, and
 * sets *Closed at a close frame. 0, or IllegalFormat with Text. */
static int take_frames(void *Handle, Capture *C, Connection *N, LineBuffer *Lines, LineBuffer *Frames,
	const char *Data, size_t Length, int *Closed, char *Text, size_t TextSize)
{
	if (Frames->Length + Length > Frames->Capacity)
		Frames->Data = realloc(Frames->Data, Frames->Capacity = (Frames->Length + Length) * 2);
	memcpy(Frames->Data + Frames->Length, Data, Length);
	Frames->Length += Length;
	while (Frames->Length >= 2 && !*Closed)
	{
		unsigned char *F = (unsigned char *) Frames->Data;
		int Opcode = F[0] & 0x0f, Masked = F[1] & 0x80;
		uint64_t Size = F[1] & 0x7f;
		size_t Head = 2;
		unsigned char *Payload;

		if (Size == 126)
		{
			if (Frames->Length < 4)
				break;
			Size = (uint64_t) F[2] << 8 | F[3];
			Head = 4;
		}
		else if (Size == 127)
		{
			if (Frames->Length < 10)
				break;
			Size = 0;
			for (int k = 0; k < 8; k++)
				Size = Size << 8 | F[2 + k];
			Head = 10;
		}
		if (Masked)
			Head += 4;
		if (Frames->Length < Head + Size)
			break;
		Payload = F + Head;
		if (Masked)
			for (uint64_t k = 0; k < Size; k++)
				Payload[k] ^= F[Head - 4 + k % 4];
		if (Opcode == 0 || Opcode == 1 || Opcode == 2)
		{
			int R = take_text(Handle, C, Lines, (char *) Payload, (size_t) Size, Text, TextSize);
			if (R)
				return R;
		}
		else if (Opcode == 8)
		{
			send_frame(N, 8, Payload, Size >= 2 ? 2 : 0);
			*Closed = 1;
		}
		else if (Opcode == 9)
			send_frame(N, 10, Payload, (size_t) Size);
		memmove(Frames->Data, Frames->Data + Head + Size, Frames->Length - Head - (size_t) Size);
		Frames->Length -= Head + (size_t) Size;
	}
	return 0;
}

/* Asks the service for the trace: GET with the capture flags, or the websocket upgrade. */
static int request_trace(Connection *N, char *Request, size_t Size)
{
	const Capture *C = N->C;

	if (C->Websocket)
	{
		unsigned char Nonce[16];
		char Key[32];
		RAND_bytes(Nonce, sizeof(Nonce));
		EVP_EncodeBlock((unsigned char *) Key, Nonce, sizeof(Nonce));
		snprintf(Request, Size, "GET %s HTTP/1.1\r\nHost: %s:%s\r\nUpgrade: websocket\r\nConnection: Upgrade\r\n"
			"Sec-WebSocket-Key: %s\r\nSec-WebSocket-Version: 13\r\n\r\n", C->Target, C->Host, C->Port, Key);
	}
	else
		snprintf(Request, Size, "GET %s%cflags=%d HTTP/1.1\r\nHost: %s:%s\r\nConnection: close\r\n\r\n",
			C->Target, strchr(C->Target, '?') ? '&' : '?', C->Flags, C->Host, C->Port);
	return send_all(N, Request, strlen(Request));
}

static void *capture(void *Handle)
{
	Capture *C = *trace_live_parameters(Handle);
	Connection N = { -1, NULL, NULL, Handle, C };
	LineBuffer Lines = { 0 }, Frames = { 0 };
	char Head[16384], Text[1400] = "";
	size_t BodyStart = 0, Length = 0;
	int Result = TraceSuccess, Status, Closed = 0;
	uint32_t Code = 0;

	trace_live_gate(Handle);
	if (open_connection(&N, Text, sizeof(Text)) != 0)
	{
		Result = stopped(&N) ? TraceSuccess : TraceConnectFailed;
		Code = stopped(&N) ? 0 : (uint32_t) errno;
		goto End;
	}
	Status = request_trace(&N, Head, sizeof(Head));
	if (Status == 0)
		Status = read_response(&N, Head, sizeof(Head), &BodyStart, &Length);
	if (Status == IoStopped)
		goto End;
	if (Status != (C->Websocket ? 101 : 200))
	{
		Result = TraceConnectFailed;
		Code = Status > 0 ? (uint32_t) Status : 0;
		if (Status > 0)
			snprintf(Text, sizeof(Text), "%s: %.*s", C->Name, (int) strcspn(Head, "\r\n"), Head);
		else
			snprintf(Text, sizeof(Text), "%s: no answer from the trace service", C->Name);
		goto End;
	}

	trace_live_started(Handle);
	Status = (int) Length;
	memmove(Head, Head + BodyStart, Length);
	while (!Closed)
	{
		if (Status > 0)
			Result = C->Websocket ? take_frames(Handle, C, &N, &Lines, &Frames, Head, (size_t) Status, &Closed, Text, sizeof(Text))
				: take_text(Handle, C, &Lines, Head, (size_t) Status, Text, sizeof(Text));
		if (Result != TraceSuccess)
			break;
		if (Closed)
			break;
		Status = receive(&N, Head, sizeof(Head), -1);
		if (Status == IoStopped)
		{
			if (C->Websocket && !trace_live_stopping(Handle))
				send_frame(&N, 8, "\x03\xe8", 2);
			break;
		}
		if (Status == 0)
			break;
		if (Status < 0)
		{
			Result = TraceReadFailed;
			Code = (uint32_t) errno;
			snprintf(Text, sizeof(Text), "%s: %s", C->Name, strerror(errno));
			break;
		}
	}
	if (Result == TraceIllegalFormat)
		Code = (uint32_t) Lines.LineNumber;
	else if (Result == TraceSuccess && Lines.Length > 0)
	{
		/* the last line without its line end */
		Result = take_text(Handle, C, &Lines, "\n", 1, Text, sizeof(Text));
		Code = Result ? (uint32_t) Lines.LineNumber : 0;
	}

End:
	close_connection(&N);
	free(Lines.Data);
	free(Frames.Data);
	if (Result == TraceSuccess)
		Text[0] = '\0';
	C->Active = 0;
	trace_live_ended(Handle, Result, Code, Text);
	return NULL;
}

/* ------------------------------------------------------------------------------------------------
 * What to connect to
 * ------------------------------------------------------------------------------------------------ */

/* "ws:host:port/path?query" or "wss:..." (with or without "//" after the colon). */
static int parse_url(const char *Url, Capture *C)
{
	const char *P, *Slash;
	size_t Length;

	if (!strncmp(Url, "wss:", 4))
		C->Tls = 1, P = Url + 4;
	else if (!strncmp(Url, "ws:", 3))
		P = Url + 3;
	else
		return 0;
	C->Websocket = 1;
	if (!strncmp(P, "//", 2))
		P += 2;
	Slash = P + strcspn(P, "/?");
	strcpy(C->Port, C->Tls ? "443" : "80");
	if (*P == '[')
	{
		const char *Close = memchr(P, ']', (size_t) (Slash - P));
		if (!Close)
			return 0;
		Length = (size_t) (Close - P - 1);
		if (Length >= sizeof(C->Host))
			return 0;
		memcpy(C->Host, P + 1, Length);
		C->Host[Length] = '\0';
		P = Close + 1;
	}
	else
	{
		Length = strcspn(P, ":/?");
		if (Length >= sizeof(C->Host))
			return 0;
		memcpy(C->Host, P, Length);
		C->Host[Length] = '\0';
		P += Length;
	}
	if (*P == ':')
	{
		Length = (size_t) (Slash - P - 1);
		if (Length == 0 || Length >= sizeof(C->Port))
			return 0;
		memcpy(C->Port, P + 1, Length);
		C->Port[Length] = '\0';
	}
	if (strlen(Slash) + 2 > sizeof(C->Target))
		return 0;
	snprintf(C->Target, sizeof(C->Target), "%s%s", *Slash == '/' ? "" : "/", Slash);
	snprintf(C->Name, sizeof(C->Name), "%s", Url);
	return C->Host[0] != '\0';
}

/* The access file: key=value lines; host (which wins) or address, and port. Other keys are left. */
static int read_access_file(const char *Name, Capture *C)
{
	FILE *In = fopen(Name, "rb");
	char Line[1024], Address[256] = "";

	if (!In)
		return TraceOpenFailed;
	while (fgets(Line, sizeof(Line), In))
	{
		char *Value = strchr(Line, '=');
		if (!Value)
			continue;
		*Value++ = '\0';
		Value[strcspn(Value, "\r\n")] = '\0';
		if (!strcmp(Line, "host") && strlen(Value) < sizeof(C->Host))
			strcpy(C->Host, Value);
		else if (!strcmp(Line, "address") && strlen(Value) < sizeof(Address))
			strcpy(Address, Value);
		else if (!strcmp(Line, "port") && strlen(Value) < sizeof(C->Port))
			strcpy(C->Port, Value);
	}
	fclose(In);
	if (!C->Host[0])
		strcpy(C->Host, Address);
	if (!C->Host[0] || !C->Port[0])
		return TraceIllegalFormat;
	strcpy(C->Target, "/trace");
	snprintf(C->Name, sizeof(C->Name), "%s:%s", C->Host, C->Port);
	return TraceSuccess;
}

EXPORT int32_t ant_trace_close_file(void *Handle);

/* Stops the instance's worker, then starts the capture that it holds. */
static int start(void *Handle, const void *Callbacks)
{
	Capture *C = *trace_live_parameters(Handle);
	int Result;

	ant_trace_close_file(Handle);
	C->Disconnect = 0;
	C->Active = 1;
	Result = trace_live_start(Handle, Callbacks, capture);
	if (Result != TraceSuccess)
		C->Active = 0;
	return Result;
}

/* ------------------------------------------------------------------------------------------------
 * Entry points
 * ------------------------------------------------------------------------------------------------ */

/* AccessFile is read before this returns: the program deletes it then. */
EXPORT int32_t ant_trace_start_capture(void *Handle, const char *AccessFile, const char *Url, int32_t Flags, const void *Callbacks)
{
	Capture *C, **Live;
	int Result;

	if (!Handle || !Callbacks || ((!AccessFile || !*AccessFile) && (!Url || !*Url)))
		return TraceInvalidParameter;
	C = calloc(1, sizeof(Capture));
	C->Flags = Flags;
	if (Url && *Url)
		Result = parse_url(Url, C) ? TraceSuccess : TraceInvalidParameter;
	else
		Result = read_access_file(AccessFile, C);
	if (Result != TraceSuccess)
	{
		free(C);
		return Result;
	}
	ant_trace_close_file(Handle);
	Live = (Capture **) trace_live_parameters(Handle);
	free(*Live);
	*Live = C;
	return start(Handle, Callbacks);
}

EXPORT int32_t ant_trace_can_restart_capture(void *Handle)
{
	if (!Handle)
		return TraceInvalidParameter;
	return *trace_live_parameters(Handle) ? TraceSuccess : TraceInvalidState;
}

/* Stops a running capture and waits for it, without TraceEnded, so that RestartCapture follows. */
EXPORT int32_t ant_trace_prepare_restart_capture(void *Handle)
{
	int Result = ant_trace_can_restart_capture(Handle);

	if (Result == TraceSuccess)
		ant_trace_close_file(Handle);
	return Result;
}

/* Starts the last capture again, with its callbacks; a running one stops first, without TraceEnded. */
EXPORT int32_t ant_trace_restart_capture(void *Handle)
{
	int Result = ant_trace_can_restart_capture(Handle);

	return Result == TraceSuccess ? start(Handle, NULL) : Result;
}

/* The worker ends the capture with TraceEnded(Success). */
EXPORT int32_t ant_trace_stop_capture(void *Handle)
{
	Capture *C;

	if (!Handle)
		return TraceInvalidParameter;
	C = *trace_live_parameters(Handle);
	if (!C || !C->Active)
		return TraceInvalidState;
	C->Disconnect = 1;
	return TraceSuccess;
}

/* Posts the identifier to the capture's service: Success when it terminated it, InvalidParameter
 * when it doesn't know it, ConnectFailed when it doesn't answer. */
EXPORT int32_t ant_trace_control_terminate(void *Handle, const char *TerminateIdentifier)
{
	Capture *C;
	Connection N = { -1, NULL, NULL, NULL, NULL };
	char Head[4096], Text[1400];
	size_t BodyStart, Length;
	int Status;

	if (!Handle || !TerminateIdentifier || !*TerminateIdentifier)
		return TraceInvalidParameter;
	C = *trace_live_parameters(Handle);
	if (!C)
		return TraceInvalidState;
	N.C = C;
	if (open_connection(&N, Text, sizeof(Text)) != 0)
		return TraceConnectFailed;
	snprintf(Head, sizeof(Head), "POST /terminate HTTP/1.1\r\nHost: %s:%s\r\nContent-Type: text/plain; charset=utf-8\r\n"
		"Content-Length: %zu\r\nConnection: close\r\n\r\n", C->Host, C->Port, strlen(TerminateIdentifier));
	Status = send_all(&N, Head, strlen(Head));
	if (Status == 0)
		Status = send_all(&N, TerminateIdentifier, strlen(TerminateIdentifier));
	if (Status == 0)
		Status = read_response(&N, Head, sizeof(Head), &BodyStart, &Length);
	close_connection(&N);
	if (Status < 0)
		return TraceConnectFailed;
	return Status == 200 ? TraceSuccess : Status == 404 ? TraceInvalidParameter : TraceFailed;
}
