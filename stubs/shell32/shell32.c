/* Stand-in for Windows' shell32.dll under Mono: SHGetFileInfo answers that it has no icon,
   so that ZalviVo.Function.AssemblyIcon falls back to SystemIcons.Application as written. */
#include <stdint.h>

intptr_t SHGetFileInfo(const void *path, uint32_t attributes, void *info, uint32_t size, uint32_t flags)
{
    (void)path; (void)attributes; (void)info; (void)size; (void)flags;
    return 0;
}
