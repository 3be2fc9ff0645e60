/*
 * Part of the stand-in for the native trace library (see trace_library.c): GetZipDirectory and
 * OpenZipFile for a zip of rolling trace files. libzip (libzip-dev) reads the zip; the selected
 * files are read as one multi-source trace, in the order given, as OpenFile reads a list of files.
 */

#define _GNU_SOURCE
#include <stdlib.h>
#include <string.h>

#include <zip.h>

#include "trace_library.h"

#define TRACE_MAX_FILE_NAME_LEN 256

/* Wrapper.TraceUnzipDirectoryEntry (Pack=4) */
#pragma pack(push, 4)
typedef struct
{
	char Filename[TRACE_MAX_FILE_NAME_LEN];
	uint64_t CreateTimestamp;	/* UTC seconds since 1970 */
	int32_t CompressedSize;
	int32_t UncompressedSize;
} TraceUnzipDirectoryEntry;
#pragma pack(pop)

_Static_assert(sizeof(TraceUnzipDirectoryEntry) == 272, "TraceUnzipDirectoryEntry");

static int32_t size32(zip_uint64_t Size)
{
	return Size > INT32_MAX ? INT32_MAX : (int32_t) Size;
}

/* Lists the files (not the folders) of the zip: at most ResultSize entries into ResultBuffer, their count into ResultLength. */
EXPORT int32_t ant_trace_get_zip_directory(const char *ZipFilename, TraceUnzipDirectoryEntry *ResultBuffer, int32_t ResultSize, int32_t *ResultLength)
{
	zip_t *Zip;
	zip_int64_t Entries;
	int32_t Count = 0;

	if (ResultLength)
		*ResultLength = 0;
	if (!ZipFilename || !ResultLength || ResultSize < 0)
		return TraceInvalidParameter;
	Zip = zip_open(ZipFilename, ZIP_RDONLY, NULL);
	if (!Zip)
		return TraceReadDirectoryFailed;
	Entries = zip_get_num_entries(Zip, 0);
	for (zip_int64_t i = 0; i < Entries; i++)
	{
		zip_stat_t Stat;
		size_t Length;

		if (zip_stat_index(Zip, (zip_uint64_t) i, 0, &Stat) != 0 || !(Stat.valid & ZIP_STAT_NAME))
			continue;
		Length = strlen(Stat.name);
		if (Length == 0 || Stat.name[Length - 1] == '/')
			continue;
		if (ResultBuffer && Count < ResultSize)
		{
			TraceUnzipDirectoryEntry *Entry = &ResultBuffer[Count];
			memset(Entry, 0, sizeof(*Entry));
			strncpy(Entry->Filename, Stat.name, sizeof(Entry->Filename) - 1);
			Entry->CreateTimestamp = (Stat.valid & ZIP_STAT_MTIME) ? (uint64_t) Stat.mtime : 0;
			Entry->CompressedSize = size32(Stat.comp_size);
			Entry->UncompressedSize = size32(Stat.size);
		}
		Count++;
	}
	zip_close(Zip);
	*ResultLength = Count;
	return TraceSuccess;
}

/* The whole entry, with a zero byte after its end. */
static char *read_entry(zip_t *Zip, const char *Name, size_t *Length)
{
	zip_int64_t Index = zip_name_locate(Zip, Name, 0);
	zip_stat_t Stat;
	zip_file_t *File;
	char *Data;
	zip_int64_t Read;

	if (Index < 0 || zip_stat_index(Zip, (zip_uint64_t) Index, 0, &Stat) != 0 || !(Stat.valid & ZIP_STAT_SIZE))
		return NULL;
	File = zip_fopen_index(Zip, (zip_uint64_t) Index, 0);
	if (!File)
		return NULL;
	Data = malloc(Stat.size + 1);
	Read = Data ? zip_fread(File, Data, Stat.size) : -1;
	zip_fclose(File);
	if (Read < 0 || (zip_uint64_t) Read != Stat.size)
	{
		free(Data);
		return NULL;
	}
	Data[Read] = '\0';
	*Length = (size_t) Read;
	return Data;
}

/* Reads the comma-separated SelectedFiles of the zip as one trace. */
EXPORT int32_t ant_trace_open_zip_file(void *Handle, const char *ZipFilename, const char *SelectedFiles, const void *Callbacks)
{
	zip_t *Zip;
	char *List, *Name, *Save, **Names = NULL, **Contents = NULL;
	size_t *Lengths = NULL;
	int Count = 0, Result = TraceSuccess;

	if (!Handle || !ZipFilename || !SelectedFiles || !*SelectedFiles || !Callbacks)
		return TraceInvalidParameter;
	Zip = zip_open(ZipFilename, ZIP_RDONLY, NULL);
	if (!Zip)
		return TraceOpenFailed;
	List = strdup(SelectedFiles);
	for (Name = strtok_r(List, ",", &Save); Name && Result == TraceSuccess; Name = strtok_r(NULL, ",", &Save))
	{
		Names = realloc(Names, (size_t) (Count + 1) * sizeof(char *));
		Contents = realloc(Contents, (size_t) (Count + 1) * sizeof(char *));
		Lengths = realloc(Lengths, (size_t) (Count + 1) * sizeof(size_t));
		if (asprintf(&Names[Count], "%s/%s", ZipFilename, Name) < 0)
			Names[Count] = NULL;
		Contents[Count] = read_entry(Zip, Name, &Lengths[Count]);
		if (!Names[Count] || !Contents[Count])
			Result = TraceOpenFailed;
		Count++;
	}
	zip_close(Zip);
	if (Result == TraceSuccess)
		Result = trace_open_sources(Handle, Count, Names, Contents, Lengths, Callbacks);
	else
		for (int i = 0; i < Count; i++)
			free(Contents[i]);
	for (int i = 0; i < Count; i++)
		free(Names[i]);
	free(Names);
	free(Contents);
	free(Lengths);
	free(List);
	return Result;
}
