/*
 * Part of the stand-in for the native trace library (see trace_library.c): what its parts share.
 * trace_library.c reads and delivers the traces; media.c, certificate.c, zip.c and ecall.c serve
 * the library's other calls and reach the loaded trace only through the two calls below;
 * live_capture.c serves the live capture through the trace_live_* calls at the end.
 */

#include <stddef.h>
#include <stdint.h>

#define EXPORT __attribute__((visibility("default")))

/* Wrapper.TraceResult */
enum
{
	TraceSuccess, TraceFailed, TraceInvalidParameter, TraceInvalidState, TraceOpenFailed, TraceReadFailed,
	TraceIllegalFormat, TraceUnsupportedFormat, TraceConnectFailed, TraceCopyFailed, TraceMultiSourceMismatch,
	TraceReadDirectoryFailed, TraceCancelled
};

/* Wrapper.StreamPropertyType */
enum { TracePropertyString, TracePropertyStore, TracePropertyBuffer };

typedef enum
{
	TraceEventBegin, TraceEventEnd, TraceEventLink, TraceEventMessage, TraceEventProperty, TraceEventClearProperty
} TraceEventKind;

/* A stream event of the loaded trace, as the callbacks got it. */
typedef struct
{
	TraceEventKind Kind;
	uint64_t Timestamp;
	uint32_t ID;			/* the stream; of a link its source */
	uint32_t DestinationID;		/* of a link */
	const unsigned char *Name;	/* the stream's name, the message, the property's name */
	uint32_t NameSize;
	const unsigned char *Data;	/* the message's data, the property's value */
	uint32_t DataSize;
	int32_t PropertyType;
} TraceStreamEvent;

/*
 * Hands each stream event that the instance delivered to Visit, in trace order, while holding the
 * instance's lock; Visit returns 0 to stop. Returns TraceInvalidState while nothing is loaded.
 */
int32_t trace_visit_stream_events(void *Handle, int (*Visit)(void *Context, const TraceStreamEvent *Event), void *Context);

/*
 * Opens Count sources as one trace, as OpenFile does a comma-separated list: files, or, when
 * Contents is given, the texts Contents[i] of Lengths[i] bytes under the names Names[i] (the
 * instance takes them over, each with a zero byte after its end).
 */
int32_t trace_open_sources(void *Handle, int Count, char *const *Names, char **Contents, const size_t *Lengths, const void *Callbacks);

/*
 * For the live capture (live_capture.c), which runs its worker on the instance's thread and hands
 * on each line that it receives in the text format (trace_library.c says more at each).
 */
void **trace_live_parameters(void *Handle);
int trace_live_start(void *Handle, const void *Callbacks, void *(*Worker)(void *));
void trace_live_gate(void *Handle);
int trace_live_stopping(void *Handle);
void trace_live_started(void *Handle);
int trace_live_line(void *Handle, const char *Line, int Keep, char *Error);
void trace_live_ended(void *Handle, int Result, uint32_t Code, const char *Text);
