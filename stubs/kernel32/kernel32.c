/* Stand-in for the two KERNEL32.DLL functions that IniFile imports (GetPrivateProfileString,
 * WritePrivateProfileString): INI files read and written as Windows does, [section] and key=value
 * lines, names compared without case. Built as libkernel32.so and mapped by PelriRel.exe.config. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = '\0';
    return s;
}

/* Reads the file into memory; returns NULL when it does not exist. */
static char *load(const char *file, long *len)
{
    FILE *f = fopen(file, "rb");
    char *buf;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    *len = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(*len + 1);
    *len = (long)fread(buf, 1, *len, f);
    buf[*len] = '\0';
    fclose(f);
    return buf;
}

unsigned int GetPrivateProfileString(const char *app, const char *key, const char *def,
                                     char *ret, unsigned int size, const char *file)
{
    long len;
    char *buf = load(file, &len), *line, *save = NULL;
    const char *found = def ? def : "";
    int insec = 0;
    if (buf) {
        for (line = strtok_r(buf, "\r\n", &save); line; line = strtok_r(NULL, "\r\n", &save)) {
            char *t = trim(line), *eq;
            if (*t == '[') {
                char *end = strchr(t, ']');
                if (end) *end = '\0';
                insec = strcasecmp(trim(t + 1), app) == 0;
            } else if (insec && (eq = strchr(t, '=')) != NULL) {
                *eq = '\0';
                if (strcasecmp(trim(t), key) == 0) { found = trim(eq + 1); break; }
            }
        }
    }
    if (size == 0) { free(buf); return 0; }
    strncpy(ret, found, size - 1);
    ret[size - 1] = '\0';
    free(buf);
    return (unsigned int)strlen(ret);
}

unsigned int WritePrivateProfileString(const char *app, const char *key, const char *value, const char *file)
{
    long len = 0, pos = 0, secEnd = -1, keyStart = -1, keyEnd = -1;
    char *buf = load(file, &len);
    FILE *f;
    int insec = 0;
    if (!buf) { buf = calloc(1, 1); len = 0; }
    while (pos < len) {
        long end = pos, next;
        char *line, *t, *eq;
        while (end < len && buf[end] != '\n') end++;
        next = end < len ? end + 1 : end;
        line = strndup(buf + pos, end - pos);
        t = trim(line);
        if (*t == '[') {
            char *close = strchr(t, ']');
            if (close) *close = '\0';
            if (insec) { free(line); break; }
            insec = strcasecmp(trim(t + 1), app) == 0;
            if (insec) secEnd = next;
        } else if (insec && (eq = strchr(t, '=')) != NULL) {
            *eq = '\0';
            if (strcasecmp(trim(t), key) == 0) { keyStart = pos; keyEnd = next; }
            if (*t) secEnd = next;
        }
        free(line);
        pos = next;
    }
    f = fopen(file, "wb");
    if (!f) { free(buf); return 0; }
    if (keyStart >= 0) {
        fwrite(buf, 1, keyStart, f);
        fprintf(f, "%s=%s\r\n", key, value);
        fwrite(buf + keyEnd, 1, len - keyEnd, f);
    } else if (secEnd >= 0) {
        fwrite(buf, 1, secEnd, f);
        if (secEnd > 0 && buf[secEnd - 1] != '\n') fputs("\r\n", f);
        fprintf(f, "%s=%s\r\n", key, value);
        fwrite(buf + secEnd, 1, len - secEnd, f);
    } else {
        fwrite(buf, 1, len, f);
        if (len > 0 && buf[len - 1] != '\n') fputs("\r\n", f);
        fprintf(f, "[%s]\r\n%s=%s\r\n", app, key, value);
    }
    fclose(f);
    free(buf);
    return 1;
}
