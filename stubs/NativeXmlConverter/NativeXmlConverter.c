/*
 * Stand-in for the instrument maker's native record converter (NativeXmlConverter32/64.dll), which
 * turns the instrument's binary record files (.REC) into the intermediate record XML. The maker's
 * binary format can't be had, so this stand-in reads record files of its own plain layout:
 *
 *   Int32 (little endian)  file version (what 016 BinaryFileInfo reads to pick the converter folder)
 *   one text line          the record info the instrument keeps in the record header, in the form of
 *                          an instrument directory line after name and size: TYPE 'start' 'stop' ...
 *   the rest               the record's intermediate XML (<Project> with FILE_HEADER, UIF_PARAMS, ...)
 *
 * It exports the functions 016 Native/Types.cs NativeXmlWrapperV2 looks up by name. Build: build.sh.
 */
#include <stdio.h>
#include <string.h>

#define INFO_MAX 259

typedef int (*progress_fn)(float value);

/* Opens the record and moves past the version and the info line; the info line goes to info. */
static FILE *open_record(const char *file_name, char *info)
{
    FILE *f = fopen(file_name, "rb");
    int c, n = 0;
    if (f == NULL) return NULL;
    if (fseek(f, 4, SEEK_SET) != 0) { fclose(f); return NULL; }
    while ((c = fgetc(f)) != EOF && c != '\n')
        if (c != '\r' && info != NULL && n < INFO_MAX) info[n++] = (char)c;
    if (info != NULL) info[n] = '\0';
    return f;
}

void NativeXmlConverterGetRecordInfo(const char *file_name, char *info)
{
    FILE *f = open_record(file_name, info);
    if (f == NULL) { info[0] = '\0'; return; }
    fclose(f);
}

/* Writes the record's XML to target; progress gets the fraction done and stops the copy when it returns non-zero. */
void NativeXmlConverterConvert(const char *file_name, const char *target, progress_fn progress)
{
    char buffer[65536];
    size_t n;
    long start, end;
    FILE *out;
    FILE *in = open_record(file_name, NULL);
    if (in == NULL) return;
    start = ftell(in);
    fseek(in, 0, SEEK_END);
    end = ftell(in);
    fseek(in, start, SEEK_SET);
    out = fopen(target, "wb");
    if (out == NULL) { fclose(in); return; }
    if (progress == NULL || progress(0.0f) == 0)
        while ((n = fread(buffer, 1, sizeof buffer, in)) > 0)
        {
            fwrite(buffer, 1, n, out);
            if (progress != NULL && progress(end > start ? (float)(ftell(in) - start) / (float)(end - start) : 1.0f) != 0)
                break;
        }
    fclose(out);
    fclose(in);
}

/* The record range selects records inside the instrument's binary; the stand-in's records are already XML and are written whole. */
void NativeXmlConverterConvertPerPartes(const char *file_name, const char *target, unsigned int first_record,
                                        unsigned int last_record, progress_fn progress)
{
    (void)first_record;
    (void)last_record;
    NativeXmlConverterConvert(file_name, target, progress);
}

/* The number of intervals (RECORD_RESULTS) the record holds. */
unsigned int NativeXmlConverterGetNumberOfRecords(const char *file_name)
{
    static const char tag[] = "<RECORD_RESULTS";
    unsigned int count = 0;
    size_t matched = 0;
    int c;
    FILE *f = open_record(file_name, NULL);
    if (f == NULL) return 0;
    while ((c = fgetc(f)) != EOF)
    {
        if (c == tag[matched]) { if (++matched == sizeof tag - 1) { count++; matched = 0; } }
        else matched = (c == tag[0]) ? 1 : 0;
    }
    fclose(f);
    return count;
}
