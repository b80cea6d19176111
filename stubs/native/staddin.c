/* Stand-in for the native functions the ST editor add-in (b) calls on its jobs' paths, for
   Mono on Linux; Syritia.dll.config maps each import to its function here:
   - the C runtime's operator new and delete (msvcr90.dll). The add-in keeps pointers in 32-bit
     fields, as the 32-bit program it was built for does, so memory comes from below 4 GB;
   - the host framework's CNetView (MwtNet.dll), which keeps the view's editor frame (a GCHandle,
     as the managed side passes it) in the view object;
   - Windows' PostMessageA and EnableWindow (user32.dll), carried out by the host's window
     procedures, which the host registers with staddin_set_window_procedures;
   - MFC's CView::OnPreparePrinting (mfc90.dll), which accepts the printing as MFC's does. */
#include <stdint.h>
#include <string.h>
#include <sys/mman.h>

/* An allocation starts with its mapped size; the object follows. */
#define HEADER 16

static uintptr_t next_address = 0x10000000;

void *staddin_new(uint32_t size)
{
    size_t length = (size + HEADER + 0xffff) & ~(size_t)0xffff;
    for (; next_address + length < 0x100000000ULL; next_address += length) {
        char *block = mmap((void *)next_address, length, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
        if (block == MAP_FAILED)
            return NULL;
        if ((uintptr_t)block == next_address) {
            next_address += length;
            memcpy(block, &length, sizeof length);
            return block + HEADER;
        }
        munmap(block, length);
    }
    return NULL;
}

void staddin_delete(void *object)
{
    if (object) {
        size_t length;
        memcpy(&length, (char *)object - HEADER, sizeof length);
        munmap((char *)object - HEADER, length);
    }
}

/* CNetView keeps its editor frame at +176. */
void *CNetView_GetNetEditorFrame(void *view)
{
    return *(void **)((char *)view + 176);
}

void CNetView_SetNetEditorFrame(void *view, void *frame)
{
    *(void **)((char *)view + 176) = frame;
}

static void (*post_message)(void *, uint32_t, uint32_t, int32_t);
static int32_t (*enable_window)(void *, int32_t);

void staddin_set_window_procedures(void (*post)(void *, uint32_t, uint32_t, int32_t), int32_t (*enable)(void *, int32_t))
{
    post_message = post;
    enable_window = enable;
}

/* The message is queued for the window's thread; nonzero when there is a host to take it. */
int32_t PostMessageA(void *window, uint32_t message, uint32_t wparam, int32_t lparam)
{
    if (!post_message)
        return 0;
    post_message(window, message, wparam, lparam);
    return 1;
}

/* Nonzero when the window was disabled before. */
int32_t EnableWindow(void *window, int32_t enable)
{
    return enable_window ? enable_window(window, enable) : 0;
}

/* CView's own OnPreparePrinting: a view that does not override it prints (TRUE). */
int32_t CView_OnPreparePrinting(void *view, void *print_info)
{
    return 1;
}
