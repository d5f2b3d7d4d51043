/*
 * Replacement for the Windows multimedia file I/O calls (winmm.dll: mmioOpenW, mmioDescend,
 * mmioAscend, mmioCreateChunk, mmioRead, mmioWrite, mmioSeek, mmioClose) that part 003's
 * WaveFile reaches through MMIO.cs. Linux has no winmm, so this small library does the same RIFF
 * work on real files with stdio. Signatures and structure layouts follow MMIO.cs as Mono marshals
 * it on a 64-bit runtime: MMCKINFO is five 32-bit fields, MMIOINFO is only read and written at
 * its explicit offsets (wErrorRet at 12). Mono finds it through the dllmap in
 * Fennorio.CommonComponents.CommonDomain.dll.config beside it; CommonDomain.csproj builds it.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MMIO_WRITE 0x1
#define MMIO_READWRITE 0x2
#define MMIO_CREATE 0x1000
#define MMIO_FINDCHUNK 0x10
#define MMIO_FINDRIFF 0x20
#define MMIO_FINDLIST 0x40
#define MMIO_DIRTY 0x10000000u

#define MMIOERR_CANNOTOPEN 259
#define MMIOERR_CANNOTREAD 261
#define MMIOERR_CANNOTWRITE 262
#define MMIOERR_CANNOTSEEK 263
#define MMIOERR_CHUNKNOTFOUND 265

#define MMIOINFO_ERROR_OFFSET 12

typedef struct {
    uint32_t ckid;
    int32_t ckSize;
    uint32_t fccType;
    int32_t dwDataOffset;
    uint32_t dwFlags;
} MMCKINFO;

static const uint32_t FOURCC_RIFF = 'R' | ('I' << 8) | ('F' << 16) | ((uint32_t)'F' << 24);
static const uint32_t FOURCC_LIST = 'L' | ('I' << 8) | ('S' << 16) | ((uint32_t)'T' << 24);

/* UTF-16 (as Mono passes CharSet.Unicode strings) to UTF-8. */
static char *utf16_to_utf8(const uint16_t *text)
{
    size_t length = 0;
    while (text[length]) length++;
    char *out = malloc(length * 3 + 1), *p = out;
    for (size_t i = 0; i < length; i++) {
        uint32_t c = text[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < length) c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = (char)(0xC0 | (c >> 6)); *p++ = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { *p++ = (char)(0xE0 | (c >> 12)); *p++ = (char)(0x80 | ((c >> 6) & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
        else { *p++ = (char)(0xF0 | (c >> 18)); *p++ = (char)(0x80 | ((c >> 12) & 0x3F)); *p++ = (char)(0x80 | ((c >> 6) & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
    }
    *p = 0;
    return out;
}

void *mmioOpenW(const uint16_t *fileName, unsigned char *info, uint32_t flags)
{
    const char *mode = (flags & MMIO_CREATE) ? ((flags & MMIO_READWRITE) ? "w+b" : "wb")
                     : (flags & (MMIO_WRITE | MMIO_READWRITE)) ? "r+b" : "rb";
    FILE *file = NULL;
    if (fileName) {
        char *name = utf16_to_utf8(fileName);
        file = fopen(name, mode);
        free(name);
    }
    if (info) {
        int32_t error = file ? 0 : MMIOERR_CANNOTOPEN;
        memcpy(info + MMIOINFO_ERROR_OFFSET, &error, sizeof error);
    }
    return file;
}

int32_t mmioClose(void *hmmio, uint32_t flags)
{
    return fclose((FILE *)hmmio) == 0 ? 0 : MMIOERR_CANNOTWRITE;
}

int32_t mmioRead(void *hmmio, void *buffer, int32_t count)
{
    size_t read = fread(buffer, 1, (size_t)count, (FILE *)hmmio);
    return ferror((FILE *)hmmio) ? -1 : (int32_t)read;
}

int32_t mmioWrite(void *hmmio, const void *buffer, int32_t count)
{
    return fwrite(buffer, 1, (size_t)count, (FILE *)hmmio) == (size_t)count ? count : -1;
}

int32_t mmioSeek(void *hmmio, int32_t offset, int32_t origin)
{
    FILE *file = (FILE *)hmmio;
    return fseek(file, offset, origin == 1 ? SEEK_CUR : origin == 2 ? SEEK_END : SEEK_SET) == 0 ? (int32_t)ftell(file) : -1;
}

/* Reads the chunk header at the current position; RIFF and LIST chunks also carry a type. */
static int read_header(FILE *file, MMCKINFO *chunk)
{
    if (fread(&chunk->ckid, 4, 1, file) != 1 || fread(&chunk->ckSize, 4, 1, file) != 1) return 0;
    chunk->dwDataOffset = (int32_t)ftell(file);
    chunk->fccType = 0;
    if ((chunk->ckid == FOURCC_RIFF || chunk->ckid == FOURCC_LIST) && fread(&chunk->fccType, 4, 1, file) != 1) return 0;
    chunk->dwFlags = 0;
    return 1;
}

/* Descends into the next chunk, or searches for one by id (FINDCHUNK), or for a RIFF or LIST
   chunk of the given type (a zero type matches any), without leaving the parent chunk. */
int32_t mmioDescend(void *hmmio, MMCKINFO *chunk, const MMCKINFO *parent, uint32_t flags)
{
    FILE *file = (FILE *)hmmio;
    uint32_t id = (flags & MMIO_FINDRIFF) ? FOURCC_RIFF : (flags & MMIO_FINDLIST) ? FOURCC_LIST : (flags & MMIO_FINDCHUNK) ? chunk->ckid : 0;
    uint32_t type = (flags & (MMIO_FINDRIFF | MMIO_FINDLIST)) ? chunk->fccType : 0;
    long end = parent ? (long)parent->dwDataOffset + parent->ckSize : -1;

    for (;;) {
        long start = ftell(file);
        MMCKINFO found;
        if ((end >= 0 && start + 8 > end) || !read_header(file, &found)) {
            fseek(file, start, SEEK_SET);
            return MMIOERR_CHUNKNOTFOUND;
        }
        if ((!id || found.ckid == id) && (!type || found.fccType == type)) {
            *chunk = found;
            return 0;
        }
        if (fseek(file, (long)found.dwDataOffset + found.ckSize + (found.ckSize & 1), SEEK_SET) != 0) return MMIOERR_CANNOTSEEK;
    }
}

/* Leaves a chunk: a created chunk gets its real size written and is padded to an even length;
   the file position moves past the chunk. */
int32_t mmioAscend(void *hmmio, MMCKINFO *chunk, uint32_t flags)
{
    FILE *file = (FILE *)hmmio;
    if (chunk->dwFlags & MMIO_DIRTY) {
        int32_t size = (int32_t)ftell(file) - chunk->dwDataOffset;
        if (size & 1 && fputc(0, file) == EOF) return MMIOERR_CANNOTWRITE;
        if (size != chunk->ckSize) {
            chunk->ckSize = size;
            if (fseek(file, chunk->dwDataOffset - 4, SEEK_SET) != 0 || fwrite(&size, 4, 1, file) != 1) return MMIOERR_CANNOTWRITE;
        }
        chunk->dwFlags &= ~MMIO_DIRTY;
    }
    return fseek(file, (long)chunk->dwDataOffset + chunk->ckSize + (chunk->ckSize & 1), SEEK_SET) == 0 ? 0 : MMIOERR_CANNOTSEEK;
}

/* Writes a chunk header at the current position (a RIFF or LIST one with its type). */
int32_t mmioCreateChunk(void *hmmio, MMCKINFO *chunk, uint32_t flags)
{
    FILE *file = (FILE *)hmmio;
    if (flags & MMIO_FINDRIFF) chunk->ckid = FOURCC_RIFF;
    if (flags & MMIO_FINDLIST) chunk->ckid = FOURCC_LIST;
    if (fwrite(&chunk->ckid, 4, 1, file) != 1 || fwrite(&chunk->ckSize, 4, 1, file) != 1) return MMIOERR_CANNOTWRITE;
    chunk->dwDataOffset = (int32_t)ftell(file);
    if ((flags & (MMIO_FINDRIFF | MMIO_FINDLIST)) && fwrite(&chunk->fccType, 4, 1, file) != 1) return MMIOERR_CANNOTWRITE;
    chunk->dwFlags = MMIO_DIRTY;
    return 0;
}
