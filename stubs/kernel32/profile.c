/* kernel32 stand-in: the ini-file ("private profile") calls. Used by 001's InstallIni.
 *
 * GetPrivateProfileString as Windows' ANSI call does it: the section and key are found without regard
 * to case, a line "key=value" gives the value with the blanks around it and one pair of enclosing
 * quotes removed; lines starting with ';' are comments. A missing file, section or key gives the
 * default (NULL as "", trailing blanks removed). At most nSize - 1 characters are copied and always
 * terminated; the return is the number of characters copied, without the terminating NUL. Mono hands
 * ANSI strings over as UTF-8, so a value is never cut inside a UTF-8 sequence. The forms with a NULL
 * section or key (listing names) are not written: no caller uses them; they copy "" and return 0.
 * A file name is opened as given (there is no Windows directory here). */
#include <ctype.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    char *end;
    while (*s == ' ' || *s == '\t') s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) end--;
    *end = '\0';
    return s;
}

static unsigned int copy_out(const char *value, char *buffer, unsigned int size)
{
    size_t n = strlen(value);
    if (size == 0) return 0;
    if (n > size - 1) {
        n = size - 1;
        while (n > 0 && ((unsigned char)value[n] & 0xC0) == 0x80) n--; /* not inside a UTF-8 sequence */
    }
    memcpy(buffer, value, n);
    buffer[n] = '\0';
    return (unsigned int)n;
}

/* Finds key in [section] of file; copies its value into value (at most valsize bytes). */
static int find_value(const char *section, const char *key, const char *file, char *value, size_t valsize)
{
    char line[4096], *s, *eq, *end;
    int in_section = 0, found = 0;
    FILE *f = fopen(file, "r");
    if (!f) return 0;
    while (!found && fgets(line, sizeof line, f)) {
        s = line;
        if (!strncmp(s, "\xEF\xBB\xBF", 3)) s += 3; /* UTF-8 byte order mark */
        s = trim(s);
        if (*s == '[') {
            end = strchr(s, ']');
            if (end) *end = '\0';
            in_section = !strcasecmp(trim(s + 1), section);
        } else if (in_section && *s != ';' && (eq = strchr(s, '='))) {
            *eq = '\0';
            if (!strcasecmp(trim(s), key)) {
                s = trim(eq + 1);
                end = s + strlen(s);
                if (end - s >= 2 && (*s == '"' || *s == '\'') && end[-1] == *s) {
                    end[-1] = '\0';
                    s++;
                }
                snprintf(value, valsize, "%s", s);
                found = 1;
            }
        }
    }
    fclose(f);
    return found;
}

unsigned int GetPrivateProfileString(const char *lpAppName, const char *lpKeyName, const char *lpDefault,
                                     char *lpReturnedString, unsigned int nSize, const char *lpFileName)
{
    char value[4096], *end;
    if (!lpAppName || !lpKeyName || !lpFileName)
        return copy_out("", lpReturnedString, nSize);
    if (!find_value(lpAppName, lpKeyName, lpFileName, value, sizeof value)) {
        snprintf(value, sizeof value, "%s", lpDefault ? lpDefault : "");
        for (end = value + strlen(value); end > value && end[-1] == ' '; end--)
            end[-1] = '\0';
    }
    return copy_out(value, lpReturnedString, nSize);
}
