/* Stand-in for the Win32 API (kernel32, user32, gdi32) that the programs call through P/Invoke: Mono on
   Linux has no such libraries. Built into bin/libwin32shim.so by win32shim.targets and mapped with
   <dllmap dll="i:kernel32.dll" target="libwin32shim.so"/> (user32.dll, gdi32.dll alike) in the .config
   beside each assembly that makes the calls. Only the functions the code calls.
   user32's windows are the X windows of the display ($DISPLAY), reached over a connection of its own
   (XCB: an error there is answered per request and ends no process). Mono's X11 driver
   (System.Windows.Forms) makes each form two X windows: the outer one carries the title (WM_NAME), the
   inner one, its only child, is the handle the form is known by (Form.Handle), so an HWND here is that
   inner window. Mono reads a ClientMessage of type _SWF_PostMessageAtom with the handle, message,
   wParam and lParam in data32[0..3] as a posted message and hands it to the window's WndProc. */
#include <poll.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <xcb/xcb.h>

int GdipDisposeImage(void *image);

/* kernel32: no Restart Manager here; the registration is accepted (S_OK) and nothing is recorded. */
unsigned int RegisterApplicationRestart(const char *commandLine, int flags) { return 0; }

static xcb_atom_t atom(xcb_connection_t *c, const char *name)
{
    xcb_intern_atom_reply_t *r = xcb_intern_atom_reply(c, xcb_intern_atom(c, 0, strlen(name), name), NULL);
    xcb_atom_t a = r ? r->atom : XCB_NONE;
    free(r);
    return a;
}

/* The property's value, or NULL when the window has none (or is gone); free() it. */
static xcb_get_property_reply_t *property(xcb_connection_t *c, xcb_window_t w, xcb_atom_t prop)
{
    xcb_get_property_reply_t *r = xcb_get_property_reply(c, xcb_get_property(c, 0, w, prop, XCB_GET_PROPERTY_TYPE_ANY, 0, 1024), NULL);
    if (r && r->type == XCB_NONE)
    {
        free(r);
        r = NULL;
    }
    return r;
}

static xcb_query_tree_reply_t *tree(xcb_connection_t *c, xcb_window_t w)
{
    return xcb_query_tree_reply(c, xcb_query_tree(c, w), NULL);
}

/* Windows compares class names without case; WM_CLASS holds the instance and the class name. */
static int matches(xcb_connection_t *c, xcb_window_t w, const char *className, const char *windowName, int *named)
{
    xcb_get_property_reply_t *name = property(c, w, XCB_ATOM_WM_NAME);
    int ok = !windowName || (name && xcb_get_property_value_length(name) == (int)strlen(windowName)
        && memcmp(xcb_get_property_value(name), windowName, strlen(windowName)) == 0);
    *named = name != NULL;
    free(name);
    if (ok && className)
    {
        xcb_get_property_reply_t *cls = property(c, w, XCB_ATOM_WM_CLASS);
        char v[256] = { 0 };
        if (cls)
            memcpy(v, xcb_get_property_value(cls), xcb_get_property_value_length(cls) < 254 ? xcb_get_property_value_length(cls) : 254);
        ok = cls && (strcasecmp(v, className) == 0 || strcasecmp(v + strlen(v) + 1, className) == 0);
        free(cls);
    }
    return ok;
}

/* A top-level window: a child of the root, or of a window manager's frame (a child without a name),
   topmost first. */
static xcb_window_t find(xcb_connection_t *c, xcb_window_t parent, const char *className, const char *windowName, int depth)
{
    xcb_query_tree_reply_t *t = tree(c, parent);
    xcb_window_t found = 0;
    if (!t)
        return 0;
    xcb_window_t *w = xcb_query_tree_children(t);
    for (int i = xcb_query_tree_children_length(t) - 1; i >= 0 && !found; i--)
    {
        int named;
        if (matches(c, w[i], className, windowName, &named))
            found = w[i];
        else if (!named && depth == 0)
            found = find(c, w[i], className, windowName, 1);
    }
    free(t);
    return found;
}

static xcb_connection_t *display(xcb_window_t *root)
{
    int screen;
    xcb_connection_t *c = xcb_connect(NULL, &screen);
    if (xcb_connection_has_error(c))
    {
        xcb_disconnect(c);
        return NULL;
    }
    xcb_screen_iterator_t s = xcb_setup_roots_iterator(xcb_get_setup(c));
    for (; screen > 0; screen--)
        xcb_screen_next(&s);
    *root = s.data->root;
    return c;
}

/* user32: the topmost top-level window with that class (WM_CLASS) and title (WM_NAME), NULL for
   either matching any; its handle (the form's inner window under Mono), or NULL when none has them.
   The callers take the handle as an int. */
int FindWindow(const char *className, const char *windowName)
{
    xcb_window_t root, w;
    xcb_connection_t *c = display(&root);
    if (!c)
        return 0;
    w = find(c, root, className, windowName, 0);
    xcb_query_tree_reply_t *t = w ? tree(c, w) : NULL;
    if (t && xcb_query_tree_children_length(t) == 1)
        w = xcb_query_tree_children(t)[0];
    free(t);
    xcb_disconnect(c);
    return (int)w;
}

/* The message as Mono's PostMessage queues it; FALSE when there is no such window. */
static int post(xcb_connection_t *c, int hWnd, int msg, int wParam, int lParam)
{
    xcb_client_message_event_t e;
    memset(&e, 0, sizeof e);
    e.response_type = XCB_CLIENT_MESSAGE;
    e.format = 32;
    e.window = hWnd;
    e.type = atom(c, "_SWF_PostMessageAtom");
    e.data.data32[0] = hWnd;
    e.data.data32[1] = msg;
    e.data.data32[2] = wParam;
    e.data.data32[3] = lParam;
    xcb_generic_error_t *err = xcb_request_check(c, xcb_send_event_checked(c, 0, hWnd, XCB_EVENT_MASK_NO_EVENT, (const char *)&e));
    int ok = hWnd != 0 && err == NULL;
    free(err);
    return ok;
}

/* user32: queues the message for the window's thread and returns; FALSE when there is no such window.
   The callers pass handle, wParam and lParam as ints. */
intptr_t PostMessage(int hWnd, int msg, int wParam, int lParam)
{
    xcb_window_t root;
    xcb_connection_t *c = display(&root);
    if (!c)
        return 0;
    int ok = post(c, hWnd, msg, wParam, lParam);
    xcb_disconnect(c);
    return ok;
}

/* A sent message travels as a posted one with this bit (Windows' messages end at 0xFFFF). The
   receiving process's message loop runs the WndProc and answers through ReplySentMessage (the
   Win32.SentMessages filter, stubs/win32/SentMessages.cs); the answer is the _WIN32SHIM_RESULT
   property it sets on the window. */
#define SENT 0x10000

/* user32: the window's WndProc runs in its own process and the result comes back. A process without
   the receiving half never answers: after 5 s, and when the window is gone, the result is 0. */
intptr_t SendMessage(int hWnd, int msg, int wParam, int lParam)
{
    xcb_window_t root;
    xcb_connection_t *c = display(&root);
    intptr_t result = 0;
    int done = 0;
    if (!c)
        return 0;
    xcb_atom_t answer = atom(c, "_WIN32SHIM_RESULT");
    uint32_t mask = XCB_EVENT_MASK_PROPERTY_CHANGE | XCB_EVENT_MASK_STRUCTURE_NOTIFY;
    xcb_change_window_attributes(c, hWnd, XCB_CW_EVENT_MASK, &mask);
    if (!post(c, hWnd, msg | SENT, wParam, lParam))
        done = 1;
    struct pollfd p = { xcb_get_file_descriptor(c), POLLIN, 0 };
    while (!done)
    {
        xcb_generic_event_t *e = xcb_poll_for_event(c);
        if (!e)
        {
            done = xcb_connection_has_error(c) || poll(&p, 1, 5000) <= 0;
            continue;
        }
        if ((e->response_type & 0x7f) == XCB_DESTROY_NOTIFY)
            done = 1;
        else if ((e->response_type & 0x7f) == XCB_PROPERTY_NOTIFY && ((xcb_property_notify_event_t *)e)->atom == answer
            && ((xcb_property_notify_event_t *)e)->state == XCB_PROPERTY_NEW_VALUE)
        {
            xcb_get_property_reply_t *r = xcb_get_property_reply(c, xcb_get_property(c, 1, hWnd, answer, XCB_ATOM_CARDINAL, 0, 2), NULL);
            if (r && xcb_get_property_value_length(r) == 8)
                memcpy(&result, xcb_get_property_value(r), sizeof result);
            free(r);
            done = 1;
        }
        free(e);
    }
    xcb_disconnect(c);
    return result;
}

/* The receiving half's answer to a message sent to hWnd (see SendMessage). */
int ReplySentMessage(int hWnd, intptr_t result)
{
    xcb_window_t root;
    xcb_connection_t *c = display(&root);
    if (!c)
        return 0;
    int64_t value = result;
    xcb_change_property(c, XCB_PROP_MODE_REPLACE, hWnd, atom(c, "_WIN32SHIM_RESULT"), XCB_ATOM_CARDINAL, 32, 2, &value);
    xcb_flush(c);
    xcb_disconnect(c);
    return 1;
}

/* user32: raises the window's top-level window and gives it the keyboard focus (asking a window
   manager through _NET_ACTIVE_WINDOW); FALSE when there is no such window. */
int SetForegroundWindow(intptr_t hWnd)
{
    xcb_window_t root, w = hWnd, top = 0, app = 0;
    xcb_connection_t *c = display(&root);
    if (!c)
        return 0;
    for (xcb_query_tree_reply_t *t; w != root && (t = tree(c, w)) != NULL; w = t->parent, free(t))
    {
        xcb_get_property_reply_t *name = property(c, w, XCB_ATOM_WM_NAME);
        if (name && !app)
            app = w;
        free(name);
        top = w;
    }
    if (w == root && app)
    {
        uint32_t above = XCB_STACK_MODE_ABOVE;
        xcb_configure_window(c, top, XCB_CONFIG_WINDOW_STACK_MODE, &above);
        xcb_client_message_event_t e;
        memset(&e, 0, sizeof e);
        e.response_type = XCB_CLIENT_MESSAGE;
        e.format = 32;
        e.window = app;
        e.type = atom(c, "_NET_ACTIVE_WINDOW");
        e.data.data32[0] = 2;
        xcb_send_event(c, 0, root, XCB_EVENT_MASK_SUBSTRUCTURE_REDIRECT | XCB_EVENT_MASK_SUBSTRUCTURE_NOTIFY, (const char *)&e);
        xcb_get_window_attributes_reply_t *a = xcb_get_window_attributes_reply(c, xcb_get_window_attributes(c, app), NULL);
        if (a && a->map_state == XCB_MAP_STATE_VIEWABLE)
            xcb_set_input_focus(c, XCB_INPUT_FOCUS_PARENT, app, XCB_CURRENT_TIME);
        free(a);
        xcb_flush(c);
    }
    xcb_disconnect(c);
    return w == root && app;
}

/* gdi32: an HBITMAP from Mono's Bitmap.GetHbitmap is a libgdiplus image; it is freed there. */
int DeleteObject(void *hObject) { return GdipDisposeImage(hObject) == 0; }
