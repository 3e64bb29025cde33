/* Replacement for kernel32's GetPrivateProfileString and WritePrivateProfileString, which Mono
   looks up as libkernel32.so off Windows. It reads and writes INI files as Windows does: '\' is
   a path separator, names match whatever their case, spaces around names and values don't count,
   lines end in CR LF or LF. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Where a section and a key stand in a file's text: sec, the section's header (-1 where it is
   missing); end, just past its last line; vb and ve, the key's value (vb -1 where it is missing). */
struct spot { long sec, end, vb, ve; };

static void fixpath(char *path, size_t size, const char *file)
{
    char *c;

    snprintf(path, size, "%s", file);
    for (c = path; *c; c++)
        if (*c == '\\')
            *c = '/';
}

/* The whole file as a string, or "" where it can't be read. */
static char *load(const char *path, long *n)
{
    FILE *f = fopen(path, "rb");
    char *text;

    *n = 0;
    if (f && fseek(f, 0, SEEK_END) == 0 && ftell(f) > 0) {
        *n = ftell(f);
        rewind(f);
    }
    text = malloc(*n + 1);
    if (f) {
        *n = fread(text, 1, *n, f);
        fclose(f);
    }
    text[*n] = 0;
    return text;
}

static void trim(const char *t, long *b, long *e)
{
    while (*b < *e && isspace((unsigned char)t[*b]))
        (*b)++;
    while (*e > *b && isspace((unsigned char)t[*e - 1]))
        (*e)--;
}

/* Whether t[b..e) is name, leaving out spaces around either and whatever their case. */
static int same(const char *t, long b, long e, const char *name)
{
    long nb = 0, ne = (long)strlen(name);

    trim(t, &b, &e);
    trim(name, &nb, &ne);
    return e - b == ne - nb && strncasecmp(t + b, name + nb, ne - nb) == 0;
}

static void find(const char *t, long n, const char *section, const char *key, struct spot *p)
{
    long b, e, x, y;
    const char *c;
    int in = 0;

    p->sec = p->vb = -1;
    for (b = 0; b < n; b = e + 1) {
        for (e = b; e < n && t[e] != '\n'; e++)
            ;
        x = b;
        y = e;
        trim(t, &x, &y);
        if (x < y && t[x] == '[') {
            c = memchr(t + x, ']', y - x);
            in = c && p->sec < 0 && same(t, x + 1, c - t, section);
            if (in)
                p->sec = b;
        } else if (in && x < y) {
            c = memchr(t + x, '=', y - x);
            if (c && p->vb < 0 && same(t, x, c - t, key)) {
                p->vb = c - t + 1;
                p->ve = y;
                trim(t, &p->vb, &p->ve);
            }
        }
        if (in && x < y)
            p->end = e < n ? e + 1 : n;
    }
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *file)
{
    char path[4096];
    struct spot p;
    const char *value = def ? def : "";
    long n, len;
    char *t;

    fixpath(path, sizeof path, file);
    t = load(path, &n);
    find(t, n, section, key, &p);
    if (p.vb >= 0) {
        value = t + p.vb;
        len = p.ve - p.vb;
    } else
        len = (long)strlen(value);
    if (len > size - 1)
        len = size > 0 ? size - 1 : 0;
    if (size > 0) {
        memcpy(ret, value, len);
        ret[len] = 0;
    }
    free(t);
    return (int)len;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    char path[4096];
    struct spot p;
    long n, at, cut;
    char *t;
    FILE *f;
    int ok;

    fixpath(path, sizeof path, file);
    t = load(path, &n);
    find(t, n, section, key, &p);
    at = p.vb >= 0 ? p.vb : p.sec >= 0 ? p.end : n;
    cut = p.vb >= 0 ? p.ve : at;
    f = fopen(path, "wb");
    if (!f) {
        free(t);
        return 0;
    }
    fwrite(t, 1, at, f);
    if (p.vb >= 0)
        fputs(val, f);
    else {
        if (at == n && n > 0 && t[n - 1] != '\n')
            fputs("\r\n", f);
        if (p.sec < 0)
            fprintf(f, "[%s]\r\n", section);
        fprintf(f, "%s=%s\r\n", key, val);
    }
    fwrite(t + cut, 1, n - cut, f);
    ok = !ferror(f);
    ok = fclose(f) == 0 && ok;
    free(t);
    return ok;
}
