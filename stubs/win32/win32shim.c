/* Stand-in for the Win32 API (kernel32, user32, gdi32) that the programs call through P/Invoke: Mono on
   Linux has no such libraries. Built into bin/libwin32shim.so by win32shim.targets and mapped with
   <dllmap dll="i:kernel32.dll" target="libwin32shim.so"/> (user32.dll, gdi32.dll alike) in the .config
   beside each assembly that makes the calls. Only the functions the code calls. */
#include <stdint.h>

int GdipDisposeImage(void *image);

/* kernel32: no Restart Manager here; the registration is accepted (S_OK) and nothing is recorded. */
unsigned int RegisterApplicationRestart(const char *commandLine, int flags) { return 0; }

/* user32: there are no Win32 top-level windows to find by class or title; NULL. */
intptr_t FindWindow(const char *className, const char *windowName) { return 0; }

/* user32: no Win32 window receives the message; 0. */
intptr_t SendMessage(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }

/* user32: there is no Win32 message queue to post to; 0. */
intptr_t PostMessage(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }

/* user32: focus is the window manager's; reported as done (TRUE). */
int SetForegroundWindow(intptr_t hWnd) { return 1; }

/* gdi32: an HBITMAP from Mono's Bitmap.GetHbitmap is a libgdiplus image; it is freed there. */
int DeleteObject(void *hObject) { return GdipDisposeImage(hObject) == 0; }
