/*
 * A stand-in for Windows' profile-string API (kernel32's WritePrivateProfileString and
 * GetPrivateProfileString), for where kernel32 is missing. The build compiles it into
 * libkernel32.so beside the library, where Mono finds it for [DllImport("kernel32")].
 * Only the calls that IniHelper makes are here; strings are UTF-8.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Reads the whole file; a missing file reads as empty. */
static char *load(const char *file)
{
    FILE *in = fopen(file, "rb");
    long length = 0;
    char *text;
    if (in != NULL && fseek(in, 0, SEEK_END) == 0)
    {
        length = ftell(in);
        rewind(in);
    }
    text = calloc(length + 1, 1);
    if (in != NULL)
    {
        length = (long)fread(text, 1, length, in);
        text[length] = '\0';
        fclose(in);
    }
    return text;
}

/* Drops the spaces around text, in place. */
static char *trim(char *text)
{
    char *end = text + strlen(text);
    while (isspace((unsigned char)*text))
    {
        text++;
    }
    while (end > text && isspace((unsigned char)end[-1]))
    {
        end--;
    }
    *end = '\0';
    return text;
}

/*
 * Looks for key under section. Where it is found, *start and *end hold its line, *value its value,
 * and 1 is returned; else both hold the end of the section's last non-blank line, or -1 where the
 * section is missing. scratch holds a copy of a line, so it is as long as text.
 */
static int find(const char *text, const char *section, const char *key, long *start, long *end, char *scratch, const char **value)
{
    const char *line = text;
    int inSection = 0;
    *start = *end = -1;
    while (*line != '\0')
    {
        const char *stop = strchr(line, '\n');
        const char *next = stop != NULL ? stop + 1 : line + strlen(line);
        char *name, *equals;
        int blank;
        memcpy(scratch, line, next - line);
        scratch[next - line] = '\0';
        name = trim(scratch);
        blank = *name == '\0';
        if (*name == '[')
        {
            char *close = strchr(name, ']');
            if (close != NULL)
            {
                *close = '\0';
            }
            inSection = strcasecmp(trim(name + 1), section) == 0;
        }
        else if (inSection && (equals = strchr(name, '=')) != NULL)
        {
            *equals = '\0';
            if (strcasecmp(trim(name), key) == 0)
            {
                *start = line - text;
                *end = next - text;
                *value = trim(equals + 1);
                return 1;
            }
        }
        if (inSection && !blank)
        {
            *start = *end = next - text;
        }
        line = next;
    }
    return 0;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    char *text = load(file);
    char *scratch = malloc(strlen(text) + 1);
    const char *old;
    long start, end, written = 0;
    FILE *out;
    int missing;
    find(text, section, key, &start, &end, scratch, &old);
    missing = start < 0;
    out = fopen(file, "wb");
    if (out != NULL)
    {
        if (missing)
        {
            start = end = (long)strlen(text);
        }
        fwrite(text, 1, start, out);
        if (start > 0 && text[start - 1] != '\n')
        {
            fputc('\n', out);
        }
        if (missing)
        {
            fprintf(out, "[%s]\n", section);
        }
        fprintf(out, "%s=%s\n", key, value);
        fputs(text + end, out);
        written = fclose(out) == 0;
    }
    free(scratch);
    free(text);
    return written;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buffer, int size, const char *file)
{
    char *text = load(file);
    char *scratch = malloc(strlen(text) + 1);
    const char *value = def != NULL ? def : "";
    long start, end;
    size_t length;
    find(text, section, key, &start, &end, scratch, &value);
    length = strlen(value);
    if (length > (size_t)size - 1)
    {
        length = size - 1;
    }
    memcpy(buffer, value, length);
    buffer[length] = '\0';
    free(scratch);
    free(text);
    return (int)length;
}
