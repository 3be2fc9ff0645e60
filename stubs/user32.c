/*
 * Stand-in for user32.dll's GetWindowLong, for running the program under Mono on X11. It is not
 * the Windows library. Mono resolves DllImport("user32.dll") to libuser32.so beside the program;
 * src/ralroRel.csproj builds it there with gcc (target BuildUser32Stub).
 *
 * The callers (the list views and SipMessageDetails) ask only for GWL_STYLE and test WS_VSCROLL,
 * to know whether a vertical scroll bar takes width from their columns. Mono draws a control's
 * scroll bars as child windows of the control's X window and maps them only while they are
 * shown, so the style is read from those children: a mapped child at the right edge, no wider
 * than a scroll bar and taller than wide, is a vertical bar (WS_VSCROLL); one at the bottom edge,
 * no taller than a scroll bar and wider than tall, is a horizontal bar (WS_HSCROLL). Any other
 * index, or no X display, answers 0.
 *
 * libX11 is loaded at run time, so building needs no X11 headers.
 */
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>

#define GWL_STYLE (-16)
#define WS_VSCROLL 0x00200000
#define WS_HSCROLL 0x00100000
#define IS_VIEWABLE 2
/* No scroll bar is thicker than this; wider children are content, such as a list's item area. */
#define BAR_MAX 24

typedef unsigned long XWindow;

/* Xlib's XWindowAttributes, in its declared order. */
typedef struct
{
	int x, y, width, height, border_width, depth;
	void *visual;
	XWindow root;
	int c_class, bit_gravity, win_gravity, backing_store;
	unsigned long backing_planes, backing_pixel;
	int save_under;
	unsigned long colormap;
	int map_installed, map_state;
	long all_event_masks, your_event_mask, do_not_propagate_mask;
	int override_redirect;
	void *screen;
} XWindowAttributes;

static void *s_Display;
static void *(*s_XOpenDisplay)(const char *);
static int (*s_XQueryTree)(void *, XWindow, XWindow *, XWindow *, XWindow **, unsigned int *);
static int (*s_XGetWindowAttributes)(void *, XWindow, XWindowAttributes *);
static int (*s_XFree)(void *);
static void *(*s_XSetErrorHandler)(void *);

/* A window that is gone while it is read must not end the program. Mono's own handler is put
   back after each call, since Xlib keeps one handler for all connections. */
static int IgnoreError(void *Display, void *Event)
{
	return 0;
}

static int OpenDisplay(void)
{
	void *Lib;

	if (s_Display)
		return 1;
	Lib = dlopen("libX11.so.6", RTLD_LAZY);
	if (!Lib)
		return 0;
	s_XOpenDisplay = dlsym(Lib, "XOpenDisplay");
	s_XQueryTree = dlsym(Lib, "XQueryTree");
	s_XGetWindowAttributes = dlsym(Lib, "XGetWindowAttributes");
	s_XFree = dlsym(Lib, "XFree");
	s_XSetErrorHandler = dlsym(Lib, "XSetErrorHandler");
	if (!s_XOpenDisplay || !s_XQueryTree || !s_XGetWindowAttributes || !s_XFree || !s_XSetErrorHandler)
		return 0;
	s_Display = s_XOpenDisplay(NULL);
	return s_Display != NULL;
}

/* Adds the scroll bar bits of the mapped children of Window, whose size is Width x Height. */
static int32_t ScrollBarStyle(XWindow Window, int Width, int Height)
{
	XWindow Root, Parent, *Children = NULL;
	unsigned int Count = 0, Index;
	int32_t Style = 0;
	XWindowAttributes Attr;

	if (!s_XQueryTree(s_Display, Window, &Root, &Parent, &Children, &Count))
		return 0;
	for (Index = 0; Index < Count; Index++)
	{
		if (!s_XGetWindowAttributes(s_Display, Children[Index], &Attr) || Attr.map_state != IS_VIEWABLE)
			continue;
		if (Attr.width <= BAR_MAX && Attr.height > Attr.width && Attr.x + Attr.width >= Width - 2)
			Style |= WS_VSCROLL;
		else if (Attr.height <= BAR_MAX && Attr.width > Attr.height && Attr.y + Attr.height >= Height - 2)
			Style |= WS_HSCROLL;
	}
	if (Children)
		s_XFree(Children);
	return Style;
}

int32_t GetWindowLong(intptr_t hWnd, int32_t Index)
{
	XWindowAttributes Attr;
	void *OldHandler;
	int32_t Style = 0;

	if (Index != GWL_STYLE || !hWnd || !OpenDisplay())
		return 0;
	OldHandler = s_XSetErrorHandler((void *)IgnoreError);
	if (s_XGetWindowAttributes(s_Display, (XWindow)hWnd, &Attr))
		Style = ScrollBarStyle((XWindow)hWnd, Attr.width, Attr.height);
	s_XSetErrorHandler(OldHandler);
	return Style;
}
