/*
 * Part of the stand-in for the native trace library (see trace_library.c): ConvertEcallMsd.
 * No package that this project can have decodes an eCall minimum set of data (the ASN.1 PER
 * encoding of EN 15722), so this stand-in decodes none: it answers UnsupportedFormat with no text,
 * and the SIP details show the MSD part as they show any other binary content.
 */

#include "trace_library.h"

EXPORT int32_t ant_trace_convert_ecall_msd(const unsigned char *DataPacket, int32_t DataPacketLength, unsigned char *ResultBuffer, int32_t ResultSize, int32_t *ResultLength)
{
	if (ResultLength)
		*ResultLength = 0;
	return TraceUnsupportedFormat;
}
