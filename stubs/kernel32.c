/*
 * Stand-in for the profile (INI file) functions of Windows' kernel32, which Mono does not have.
 * The build compiles it into libkernel32.so beside each program and test assembly that uses
 * IF8OnlineConfigTool.Get; Mono loads it for [DllImport("kernel32")].
 *
 * Arguments come as UTF-16 (CharSet.Unicode). The INI files are UTF-8 text, and a backslash in
 * a file name is read as '/'.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef uint16_t wchar16;

/* UTF-16 to a new UTF-8 string; NULL stays NULL. */
static char *to_utf8(const wchar16 *s)
{
    size_t n = 0, i = 0;
    char *out;
    if (!s)
        return NULL;
    while (s[n])
        n++;
    out = malloc(n * 3 + 1);
    for (size_t k = 0; k < n; k++) {
        uint32_t c = s[k];
        if (c >= 0xd800 && c < 0xdc00 && k + 1 < n && s[k + 1] >= 0xdc00 && s[k + 1] < 0xe000)
            c = 0x10000 + ((c - 0xd800) << 10) + (s[++k] - 0xdc00);
        if (c < 0x80) {
            out[i++] = (char)c;
        } else if (c < 0x800) {
            out[i++] = (char)(0xc0 | c >> 6);
            out[i++] = (char)(0x80 | (c & 0x3f));
        } else if (c < 0x10000) {
            out[i++] = (char)(0xe0 | c >> 12);
            out[i++] = (char)(0x80 | ((c >> 6) & 0x3f));
            out[i++] = (char)(0x80 | (c & 0x3f));
        } else {
            out[i++] = (char)(0xf0 | c >> 18);
            out[i++] = (char)(0x80 | ((c >> 12) & 0x3f));
            out[i++] = (char)(0x80 | ((c >> 6) & 0x3f));
            out[i++] = (char)(0x80 | (c & 0x3f));
        }
    }
    out[i] = 0;
    return out;
}

/* Writes len bytes of UTF-8 as UTF-16 into dst, at most size - 1 units and a NUL; returns the units written. */
static int from_utf8(const char *s, size_t len, wchar16 *dst, int size)
{
    const unsigned char *p = (const unsigned char *)s, *end = p + len;
    int n = 0;
    if (size <= 0)
        return 0;
    while (p < end) {
        uint32_t c = *p++;
        int more = c >= 0xf0 ? 3 : c >= 0xe0 ? 2 : c >= 0xc0 ? 1 : 0;
        if (more)
            c &= 0x3f >> more;
        while (more-- > 0 && p < end)
            c = (c << 6) | (*p++ & 0x3f);
        if (c >= 0x10000) {
            if (n + 2 > size - 1)
                break;
            c -= 0x10000;
            dst[n++] = (wchar16)(0xd800 + (c >> 10));
            dst[n++] = (wchar16)(0xdc00 + (c & 0x3ff));
        } else {
            if (n + 1 > size - 1)
                break;
            dst[n++] = (wchar16)c;
        }
    }
    dst[n] = 0;
    return n;
}

static char *file_name(const wchar16 *name)
{
    char *path = to_utf8(name);
    for (char *c = path; c && *c; c++)
        if (*c == '\\')
            *c = '/';
    return path;
}

/* The whole file as a NUL-terminated string, "" when it can't be read. */
static char *read_file(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    char *text;
    long n = 0;
    if (f && fseek(f, 0, SEEK_END) == 0)
        n = ftell(f);
    text = malloc(n > 0 ? n + 1 : 1);
    if (f) {
        fseek(f, 0, SEEK_SET);
        n = (long)fread(text, 1, n > 0 ? n : 0, f);
        fclose(f);
    }
    text[n] = 0;
    *len = (size_t)n;
    return text;
}

static void trim(const char **s, const char **e)
{
    while (*s < *e && (**s == ' ' || **s == '\t'))
        (*s)++;
    while (*e > *s && ((*e)[-1] == ' ' || (*e)[-1] == '\t' || (*e)[-1] == '\r'))
        (*e)--;
}

static int same(const char *s, const char *e, const char *name)
{
    return strlen(name) == (size_t)(e - s) && strncasecmp(s, name, e - s) == 0;
}

/*
 * Looks for key in section. On a match, *val and *vend frame the trimmed value. *line is set to the
 * start of the key's line, or, when only the section is found, to the line after its last
 * non-empty one (NULL when the section is missing). Returns 1 when the key is found.
 */
static int find(const char *text, const char *section, const char *key,
                const char **val, const char **vend, const char **line)
{
    const char *p = text;
    int in_section = 0;
    *line = NULL;
    if (strncmp(p, "\xef\xbb\xbf", 3) == 0)
        p += 3;
    while (*p) {
        const char *eol = strchr(p, '\n'), *s = p, *e;
        if (!eol)
            eol = p + strlen(p);
        e = eol;
        trim(&s, &e);
        if (s < e && *s == '[') {
            const char *close = memchr(s, ']', e - s);
            if (close) {
                const char *ns = s + 1, *ne = close;
                trim(&ns, &ne);
                in_section = same(ns, ne, section);
                if (in_section)
                    *line = *eol ? eol + 1 : eol;
            }
        } else if (in_section && s < e && *s != ';') {
            const char *eq = memchr(s, '=', e - s);
            *line = *eol ? eol + 1 : eol;
            if (eq) {
                const char *ke = eq, *vs = eq + 1, *ve = e;
                trim(&s, &ke);
                trim(&vs, &ve);
                if (same(s, ke, key)) {
                    *val = vs;
                    *vend = ve;
                    *line = p;
                    return 1;
                }
            }
        }
        p = *eol ? eol + 1 : eol;
    }
    return 0;
}

int GetPrivateProfileString(const wchar16 *lpAppName, const wchar16 *lpKeyName, const wchar16 *lpDefault,
                            wchar16 *lpReturnedString, int nSize, const wchar16 *lpFileName)
{
    char *path = file_name(lpFileName), *section = to_utf8(lpAppName), *key = to_utf8(lpKeyName);
    char *def = to_utf8(lpDefault);
    size_t len;
    char *text = read_file(path, &len);
    const char *val, *vend, *line;
    int n;
    if (section && key && find(text, section, key, &val, &vend, &line))
        n = from_utf8(val, vend - val, lpReturnedString, nSize);
    else
        n = from_utf8(def ? def : "", def ? strlen(def) : 0, lpReturnedString, nSize);
    free(text);
    free(def);
    free(key);
    free(section);
    free(path);
    return n;
}

/* As Windows reads an integer: leading blanks, a sign, then decimal digits, or hex after 0x. */
int GetPrivateProfileInt(const wchar16 *lpAppName, const wchar16 *lpKeyName, int nDefault, const wchar16 *lpFileName)
{
    wchar16 buf[64];
    const wchar16 *p = buf;
    int sign = 1, base = 10;
    long value = 0;
    static const wchar16 empty[] = {0};
    if (GetPrivateProfileString(lpAppName, lpKeyName, empty, buf, 64, lpFileName) == 0)
        return nDefault;
    if (*p == '-' || *p == '+')
        sign = *p++ == '-' ? -1 : 1;
    if (p[0] == '0' && (p[1] == 'x' || p[1] == 'X')) {
        base = 16;
        p += 2;
    }
    for (;; p++) {
        int d = *p >= '0' && *p <= '9' ? *p - '0'
              : base == 16 && *p >= 'a' && *p <= 'f' ? *p - 'a' + 10
              : base == 16 && *p >= 'A' && *p <= 'F' ? *p - 'A' + 10 : -1;
        if (d < 0)
            break;
        value = value * base + d;
    }
    return (int)(sign * value);
}

/* Adds or replaces key in section, creating the file or the section when they are missing. */
int WritePrivateProfileString(const wchar16 *lpAppName, const wchar16 *lpKeyName, const wchar16 *lpString,
                              const wchar16 *lpFileName)
{
    char *path = file_name(lpFileName), *section = to_utf8(lpAppName), *key = to_utf8(lpKeyName);
    char *value = to_utf8(lpString);
    size_t len;
    char *text = read_file(path, &len);
    const char *nl = strchr(text, '\r') ? "\r\n" : "\n";
    const char *val, *vend, *line, *rest;
    FILE *f;
    int ok = 0;
    if (section && key && value && (f = fopen(path, "wb"))) {
        if (find(text, section, key, &val, &vend, &line)) {
            rest = strchr(line, '\n');
            fwrite(text, 1, line - text, f);
            fprintf(f, "%s=%s%s", key, value, rest ? nl : "");
            fputs(rest ? rest + 1 : "", f);
        } else if (line) {
            fwrite(text, 1, line - text, f);
            fprintf(f, "%s%s=%s%s", line > text && line[-1] != '\n' ? nl : "", key, value, nl);
            fputs(line, f);
        } else {
            fputs(text, f);
            fprintf(f, "%s[%s]%s%s=%s%s", len && text[len - 1] != '\n' ? nl : "", section, nl, key, value, nl);
        }
        ok = fclose(f) == 0;
    }
    free(text);
    free(value);
    free(key);
    free(section);
    free(path);
    return ok;
}
