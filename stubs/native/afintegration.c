/* Stand-in for the two functions of the product's native UI libraries that Syritia.AFIntegration imports, for
   Mono on Linux (mapped by the dllmap of Syritia.dll.config): SafeMessageBox of MfcUtl.dll and
   prdGetProductName of Mwtutl.dll. The console program has no windows: the message box is shown
   on standard output and answered with OK. */
#include <stdio.h>
#include <string.h>

#define IDOK 1

/* The product's name: the running program's file name without its extension. Mono runs a
   program as "mono [options] <program>.exe", so the first argument ending in ".exe" names it.
   The text stays owned here, as the caller never frees it. */
const char *prdGetProductName(void)
{
    static char name[256];
    char arguments[4096];
    FILE *file = fopen("/proc/self/cmdline", "rb");
    size_t length = file ? fread(arguments, 1, sizeof arguments - 1, file) : 0;
    if (file)
        fclose(file);
    arguments[length] = 0;
    name[0] = 0;
    for (char *argument = arguments; argument < arguments + length; argument += strlen(argument) + 1) {
        size_t size = strlen(argument);
        if (size > 4 && strcmp(argument + size - 4, ".exe") == 0) {
            char *start = strrchr(argument, '/') ? strrchr(argument, '/') + 1 : argument;
            snprintf(name, sizeof name, "%.*s", (int)(argument + size - 4 - start), start);
            break;
        }
    }
    return name;
}

/* Shows "[title] text" with the kind of its icon (MB_ICONHAND, MB_ICONQUESTION,
   MB_ICONEXCLAMATION, MB_ICONASTERISK) and returns IDOK, the answer of its only button. */
int SafeMessageBox(void *owner, const char *text, const char *title, unsigned int flags)
{
    static const char *const icons[] = { "", "Error", "Question", "Warning", "Information" };
    unsigned int icon = (flags >> 4) & 0xF;
    printf("[%s] %s%s%s\n", title, icon < 5 ? icons[icon] : "", icon && icon < 5 ? ": " : "", text);
    fflush(stdout);
    return IDOK;
}
