/*
 * Stand-in for the three kernel32 functions 016 Native/Kernel32Methods.cs imports to load the
 * record converter (LoadLibrary, GetProcAddress, FreeLibrary), so that the program's own loading
 * code runs under Mono on this machine: they hand on to dlopen, dlsym and dlclose. Build: build.sh.
 */
#include <dlfcn.h>

void *LoadLibrary(const char *path) { return dlopen(path, RTLD_NOW | RTLD_LOCAL); }

void *GetProcAddress(void *module, const char *name) { return dlsym(module, name); }

int FreeLibrary(void *module) { return dlclose(module) == 0; }
