/* Stand-in for the Windows API function GetPrivateProfileStringW of KERNEL32.DLL, for Mono on
   Linux (mapped by a dllmap): reads one value from an ini file. The strings come as UTF-16, as
   the Unicode P/Invoke passes them; the file is read as UTF-8. */
#include <ctype.h>
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

/* Converts a NUL-terminated UTF-16 string to a NUL-terminated UTF-8 string. */
static void to_utf8(const uint16_t *text, char *out, size_t out_size)
{
    size_t length = 0;
    while (text[length])
        length++;
    char *in = (char *)text;
    size_t in_left = length * 2, out_left = out_size - 1;
    iconv_t cd = iconv_open("UTF-8", "UTF-16LE");
    iconv(cd, &in, &in_left, &out, &out_left);
    iconv_close(cd);
    *out = 0;
}

static char *trim(char *text)
{
    char *end = text + strlen(text);
    while (isspace((unsigned char)*text))
        text++;
    while (end > text && isspace((unsigned char)end[-1]))
        end--;
    *end = 0;
    return text;
}

/* Copies the value of key in section, or else the default, into buffer: at most size - 1
   characters and a NUL. Sections and keys match case-insensitively. Returns the characters
   copied. The file name may use '\' as separator, as Windows paths do. */
uint32_t GetPrivateProfileStringW(const uint16_t *section, const uint16_t *key, const uint16_t *def,
                                  uint16_t *buffer, uint32_t size, const uint16_t *file)
{
    char path[4096], wanted_section[1024], wanted_key[1024], line[4096];
    char *value = NULL;
    int in_section = 0;
    uint32_t count = 0;

    to_utf8(file, path, sizeof path);
    for (char *c = path; *c; c++)
        if (*c == '\\')
            *c = '/';
    to_utf8(section, wanted_section, sizeof wanted_section);
    to_utf8(key, wanted_key, sizeof wanted_key);

    FILE *f = fopen(path, "r");
    while (f && !value && fgets(line, sizeof line, f)) {
        char *text = trim(line), *mark;
        if (*text == '[' && (mark = strchr(text, ']'))) {
            *mark = 0;
            in_section = !strcasecmp(trim(text + 1), wanted_section);
        } else if (in_section && (mark = strchr(text, '='))) {
            *mark = 0;
            if (!strcasecmp(trim(text), wanted_key))
                value = trim(mark + 1);
        }
    }

    if (value) {
        char *out = (char *)buffer;
        size_t in_left = strlen(value), out_left = (size - 1) * 2;
        iconv_t cd = iconv_open("UTF-16LE", "UTF-8");
        iconv(cd, &value, &in_left, &out, &out_left);
        iconv_close(cd);
        count = (uint32_t)((out - (char *)buffer) / 2);
    } else {
        while (count + 1 < size && def[count]) {
            buffer[count] = def[count];
            count++;
        }
    }
    buffer[count] = 0;
    if (f)
        fclose(f);
    return count;
}
