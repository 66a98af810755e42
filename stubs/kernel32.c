/* Stand-in for the two Windows kernel32 profile (ini file) functions that
   IniHelper imports: GetPrivateProfileString and WritePrivateProfileString.
   src/Updater.csproj builds it into libkernel32.so, which Mono's
   DllImport("kernel32") loads. Names of sections and keys match without case. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *read_all(const char *path)
{
    FILE *f = fopen(path, "rb");
    char *text;
    long n;
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    rewind(f);
    text = malloc(n + 1);
    n = (long)fread(text, 1, n, f);
    text[n] = 0;
    fclose(f);
    return text;
}

static void trim(const char **s, const char **e)
{
    while (*s < *e && isspace((unsigned char)**s))
        (*s)++;
    while (*e > *s && isspace((unsigned char)(*e)[-1]))
        (*e)--;
}

static int same(const char *s, const char *e, const char *name)
{
    size_t n = strlen(name);
    return (size_t)(e - s) == n && strncasecmp(s, name, n) == 0;
}

/* Reads the line at *line: 1 for a [section] header, in *s..*e the name;
   2 for key=value, the key in *s..*e and the value in *vs..*ve; else 0.
   *line moves to the next line, *end is where this one ends. */
static int next_line(const char **line, const char **end, const char **s, const char **e,
                     const char **vs, const char **ve)
{
    const char *nl = strchr(*line, '\n'), *eq;
    *s = *line;
    *end = *e = nl ? nl : *line + strlen(*line);
    *line = nl ? nl + 1 : *e;
    trim(s, e);
    if (*s < *e && **s == '[' && (*e)[-1] == ']') {
        (*s)++, (*e)--;
        trim(s, e);
        return 1;
    }
    eq = memchr(*s, '=', *e - *s);
    if (!eq)
        return 0;
    *vs = eq + 1, *ve = *e, *e = eq;
    trim(s, e);
    trim(vs, ve);
    return 2;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    char *text = read_all(path);
    const char *line = text, *end, *s, *e, *vs, *ve, *value = def ? def : "";
    int kind, in = 0, n = (int)strlen(value);
    while (line && *line) {
        kind = next_line(&line, &end, &s, &e, &vs, &ve);
        if (kind == 1)
            in = same(s, e, section);
        else if (kind == 2 && in && same(s, e, key)) {
            value = vs, n = (int)(ve - vs);
            break;
        }
    }
    if (size <= 0)
        n = 0;
    else {
        if (n > size - 1)
            n = size - 1;
        memcpy(ret, value, n);
        ret[n] = 0;
    }
    free(text);
    return n;
}

/* Sets key=value in [section]; a NULL value deletes the key, a NULL key the
   section, a NULL section everything in the file. */
long WritePrivateProfileString(const char *section, const char *key, const char *value,
                               const char *path)
{
    char *text = read_all(path);
    const char *line = text, *start, *end, *s, *e, *vs, *ve;
    int kind, in = 0, done = !key || !value;
    FILE *f = fopen(path, "w");
    if (!f) {
        free(text);
        return 0;
    }
    while (section && line && *line) {
        start = line;
        kind = next_line(&line, &end, &s, &e, &vs, &ve);
        if (kind == 1) {
            if (in && !done)
                fprintf(f, "%s=%s\n", key, value), done = 1;
            in = same(s, e, section);
        }
        if (in && (!key || (kind == 2 && same(s, e, key)))) {
            if (!done)
                fprintf(f, "%s=%s\n", key, value), done = 1;
            continue;
        }
        fprintf(f, "%.*s\n", (int)(end - start), start);
    }
    if (!done && !in)
        fprintf(f, "[%s]\n", section);
    if (!done)
        fprintf(f, "%s=%s\n", key, value);
    free(text);
    return fclose(f) == 0;
}
