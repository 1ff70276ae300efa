/* kernel32 stand-in: loading a library and finding its functions (LoadLibraryEx, GetProcAddress,
 * FreeLibrary, SetDllDirectory) over dlopen/dlsym/dlclose. A bare file name is looked for in the
 * folder set by SetDllDirectory first, then where dlopen looks; backslashes in a path become
 * slashes. On failure LoadLibraryEx leaves ERROR_MOD_NOT_FOUND (126) as the last error. */
#include <dlfcn.h>
#include <errno.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

static char dll_directory[PATH_MAX];

int SetDllDirectory(const char *path)
{
    if (path == NULL)
        dll_directory[0] = 0;
    else if (snprintf(dll_directory, sizeof dll_directory, "%s", path) >= (int)sizeof dll_directory)
        return 0;
    for (char *c = dll_directory; *c; c++)
        if (*c == '\\')
            *c = '/';
    return 1;
}

void *LoadLibraryEx(const char *file, void *reserved, uint32_t flags)
{
    char path[PATH_MAX];
    void *handle = NULL;
    (void)reserved;
    (void)flags;
    if (file == NULL || snprintf(path, sizeof path, "%s", file) >= (int)sizeof path)
        return errno = 126, NULL;
    for (char *c = path; *c; c++)
        if (*c == '\\')
            *c = '/';
    if (strchr(path, '/') == NULL && dll_directory[0]) {
        char full[PATH_MAX];
        if (snprintf(full, sizeof full, "%s/%s", dll_directory, path) < (int)sizeof full)
            handle = dlopen(full, RTLD_NOW | RTLD_LOCAL);
    }
    if (handle == NULL)
        handle = dlopen(path, RTLD_NOW | RTLD_LOCAL);
    if (handle == NULL)
        errno = 126;
    return handle;
}

void *GetProcAddress(void *module, const char *name)
{
    return module != NULL && name != NULL ? dlsym(module, name) : NULL;
}

int FreeLibrary(void *module)
{
    return module != NULL && dlclose(module) == 0;
}
