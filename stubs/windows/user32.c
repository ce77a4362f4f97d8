/*
 * Stand-in for the few Windows API functions the program calls through P/Invoke (user32.dll, and
 * GetDeviceCaps of gdi32.dll), for running under Mono on Linux with an X server. Built as
 * libuser32.so beside the program: Mono loads it for "user32.dll" before its own mapping, and
 * stubs/windows/mono-config maps gdi32's GetDeviceCaps here.
 *
 * GetForegroundWindow / GetWindowText: the X window that has the input focus and its title.
 * GetAsyncKeyState: the X server's key state for the virtual keys the program's hot keys use.
 * SendMessage / ReleaseCapture (dragging a borderless window): nothing to do here.
 * GetDeviceCaps: the screen height in pixels, for both logical and physical height (no scaling).
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/keysym.h>
#include <string.h>

static Display *display;

static Display *get_display(void)
{
    if (!display)
        display = XOpenDisplay(NULL);
    return display;
}

void *GetForegroundWindow(void)
{
    Display *d = get_display();
    Window focus = 0;
    int revert;
    if (d)
        XGetInputFocus(d, &focus, &revert);
    return (void *)focus;
}

/* Copies the title of the window, or of the nearest ancestor that has one (the focus is often a
 * child of the titled top-level window), and returns its length. */
int GetWindowText(void *hWnd, char *text, int count)
{
    Display *d = get_display();
    Window w = (Window)hWnd, root, parent, *children;
    unsigned int n;
    if (!d || count <= 0 || w == None || w == PointerRoot)
        return 0;
    text[0] = 0;
    while (w) {
        XTextProperty prop;
        if (XGetWMName(d, w, &prop) && prop.value && prop.nitems) {
            int len = prop.nitems < (unsigned long)(count - 1) ? (int)prop.nitems : count - 1;
            memcpy(text, prop.value, len);
            text[len] = 0;
            XFree(prop.value);
            return len;
        }
        if (!XQueryTree(d, w, &root, &parent, &children, &n))
            break;
        if (children)
            XFree(children);
        w = parent == root ? 0 : parent;
    }
    return 0;
}

/* Windows virtual-key code to X keysym, for the keys the program uses. */
static KeySym vk_to_keysym(int vk, KeySym *second)
{
    *second = NoSymbol;
    if ((vk >= 'A' && vk <= 'Z') || (vk >= '0' && vk <= '9'))
        return vk >= 'A' ? XK_a + (vk - 'A') : (KeySym)vk;
    if (vk >= 0x70 && vk <= 0x7B)
        return XK_F1 + (vk - 0x70);
    switch (vk) {
    case 0x10: *second = XK_Shift_R; return XK_Shift_L;      /* VK_SHIFT */
    case 0x11: *second = XK_Control_R; return XK_Control_L;  /* VK_CONTROL */
    case 0x12: *second = XK_Alt_R; return XK_Alt_L;          /* VK_MENU */
    case 0xBA: return XK_semicolon;                          /* VK_OEM_1 */
    case 0xBB: return XK_equal;                              /* VK_OEM_PLUS */
    case 0xBC: return XK_comma;                              /* VK_OEM_COMMA */
    case 0xBD: return XK_minus;                              /* VK_OEM_MINUS */
    case 0xBE: return XK_period;                             /* VK_OEM_PERIOD */
    case 0xBF: return XK_slash;                              /* VK_OEM_2 */
    case 0xC0: return XK_grave;                              /* VK_OEM_3 */
    case 0xDB: return XK_bracketleft;                        /* VK_OEM_4 */
    case 0xDC: return XK_backslash;                          /* VK_OEM_5 */
    case 0xDD: return XK_bracketright;                       /* VK_OEM_6 */
    case 0xDE: return XK_apostrophe;                         /* VK_OEM_7 */
    }
    return NoSymbol;
}

static int key_down(Display *d, const char keys[32], KeySym sym)
{
    KeyCode code = sym == NoSymbol ? 0 : XKeysymToKeycode(d, sym);
    return code && (keys[code / 8] & (1 << (code % 8)));
}

/* The high bit (0x8000) is set while the key is down. */
short GetAsyncKeyState(int vKey)
{
    Display *d = get_display();
    char keys[32];
    KeySym second, first = vk_to_keysym(vKey, &second);
    if (!d || first == NoSymbol)
        return 0;
    XQueryKeymap(d, keys);
    return (key_down(d, keys, first) || key_down(d, keys, second)) ? (short)0x8000 : 0;
}

int SendMessage(void *hWnd, int msg, int wParam, int lParam)
{
    return 0;
}

int ReleaseCapture(void)
{
    return 1;
}

int GetDeviceCaps(void *hdc, int index)
{
    Display *d = get_display();
    /* VERTRES (10) and DESKTOPVERTRES (117): the screen height. */
    if (d && (index == 10 || index == 117))
        return DisplayHeight(d, DefaultScreen(d));
    return 0;
}
