/*
 * Stand-in for the Windows DLLs that Mono does not provide (user32, shell32, shlwapi, ole32
 * and the kernel32 entries that Mono does not map), with only the entry points that the suite
 * imports. Each assembly that imports them maps these DLL names to this library with
 * <dllmap> entries in its .config file (Win32Native.config).
 *
 * What each entry can do here:
 * - GetWindowDC / ReleaseDC give and free a real graphics handle for a window through
 *   libgdiplus: under Mono a window handle is an X window, and Graphics.FromHdc accepts the
 *   GpGraphics that GdipCreateFromXDrawable_linux makes for it.
 * - DragQueryFile reads the file names of a DROPFILES block; ReleaseStgMedium frees an
 *   HGLOBAL medium; GlobalUnlock has no lock count to drop.
 * - SendMessage with WM_NCLBUTTONDOWN/HTCAPTION does the caption drag that Windows starts with
 *   it: the window's top-level X window follows the pointer until the left button is released.
 * - Popup menus (CreatePopupMenu, InsertMenu) keep their items' command ids and texts, which the
 *   host that made the menu reads back (GetMenuItemCount, GetMenuItemID, GetMenuString).
 * - There are no foreign windows, carets or native scroll bars here: window queries find
 *   nothing, and messages that no Mono window can receive return 0 and do nothing.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <X11/Xlib.h>

typedef int BOOL;
typedef void *HWND;

/* libgdiplus */
extern int GdipCreateFromXDrawable_linux(Drawable drawable, Display *display, void **graphics);
extern int GdipDeleteGraphics(void *graphics);

static Display *display;

/* The stand-in's own connection to the X display, opened on first use. */
static Display *open_display(void)
{
	if (display == NULL)
		display = XOpenDisplay(NULL);
	return display;
}

/* ---- user32: device contexts ---- */

void *GetWindowDC(HWND hWnd)
{
	void *graphics = NULL;
	if (open_display() == NULL || hWnd == NULL)
		return NULL;
	if (GdipCreateFromXDrawable_linux((Drawable)(uintptr_t)hWnd, display, &graphics) != 0)
		return NULL;
	return graphics;
}

int ReleaseDC(HWND hWnd, void *hDC)
{
	if (hDC == NULL)
		return 0;
	GdipDeleteGraphics(hDC);
	XFlush(display);
	return 1;
}

/* ---- user32: window queries; no foreign window is found ---- */

typedef int (*WNDENUMPROC)(HWND hWnd, int lParam);

BOOL EnumWindows(WNDENUMPROC callback, int lParam) { return 1; }
int GetWindowText(HWND hWnd, char *text, int maxCount) { if (maxCount > 0) text[0] = 0; return 0; }
BOOL IsWindowVisible(HWND hWnd) { return 0; }
HWND GetForegroundWindow(void) { return NULL; }
int GetWindowThreadProcessId(HWND hWnd, void *processId) { return 0; }
BOOL AttachThreadInput(int idAttach, int idAttachTo, BOOL attach) { return 0; }
BOOL SetForegroundWindow(HWND hWnd) { return 0; }
HWND FindWindowEx(HWND parent, HWND childAfter, const char *className, const char *windowName) { return NULL; }

/* ---- user32: messages, carets and scroll bars that Mono windows cannot take ---- */

#define WM_NCLBUTTONDOWN 0xA1
#define HTCAPTION 2

/* Moves the top-level window that holds hWnd with the pointer while the left button is down. */
static void drag_caption(Window w)
{
	Window root, parent, child, *children;
	unsigned int count, mask;
	int startX, startY, x, y, winX, winY;
	XWindowAttributes attr;
	for (;;) {
		if (!XQueryTree(display, w, &root, &parent, &children, &count))
			return;
		if (children != NULL)
			XFree(children);
		if (parent == root)
			break;
		w = parent;
	}
	if (!XGetWindowAttributes(display, w, &attr)
		|| !XQueryPointer(display, root, &root, &child, &startX, &startY, &winX, &winY, &mask))
		return;
	while ((mask & Button1Mask) && XQueryPointer(display, root, &root, &child, &x, &y, &winX, &winY, &mask)) {
		XMoveWindow(display, w, attr.x + x - startX, attr.y + y - startY);
		XFlush(display);
		usleep(10000);
	}
}

intptr_t SendMessage(HWND hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
	if (msg == WM_NCLBUTTONDOWN && (int)wParam == HTCAPTION && hWnd != NULL && open_display() != NULL)
		drag_caption((Window)(uintptr_t)hWnd);
	return 0;
}
intptr_t SendMessageA(HWND hWnd, int msg, intptr_t wParam, intptr_t lParam) { return 0; }
BOOL ReleaseCapture(void) { return 1; }
BOOL SetWindowPos(HWND hWnd, HWND after, int x, int y, int cx, int cy, int flags) { return 0; }
int DestroyCaret(void) { return 0; }
int HideCaret(HWND hWnd) { return 0; }
int SetScrollInfo(HWND hWnd, int bar, void *scrollInfo, BOOL redraw) { return 0; }
int ScrollWindowEx(HWND hWnd, int dx, int dy, void *scroll, void *clip, void *update, void *updateRect, int flags) { return 0; }

/* ---- user32: popup menus, kept as lists of command ids and texts for the host that reads them ---- */

typedef struct {
	int id;
	char *text;
} MenuItem;

typedef struct {
	int count;
	MenuItem *items;
} Menu;

void *CreatePopupMenu(void) { return calloc(1, sizeof(Menu)); }

BOOL DestroyMenu(void *hMenu)
{
	Menu *menu = (Menu *)hMenu;
	if (menu == NULL)
		return 0;
	for (int i = 0; i < menu->count; i++)
		free(menu->items[i].text);
	free(menu->items);
	free(menu);
	return 1;
}

/* The suite inserts by position (MF_BYPOSITION); a position past the end appends. */
BOOL InsertMenu(void *hMenu, int position, int flags, int idNewItem, const char *newItem)
{
	Menu *menu = (Menu *)hMenu;
	MenuItem *items;
	if (menu == NULL || (items = realloc(menu->items, (menu->count + 1) * sizeof(MenuItem))) == NULL)
		return 0;
	menu->items = items;
	if (position < 0 || position > menu->count)
		position = menu->count;
	memmove(items + position + 1, items + position, (menu->count - position) * sizeof(MenuItem));
	items[position].id = idNewItem;
	items[position].text = strdup(newItem != NULL ? newItem : "");
	menu->count++;
	return 1;
}

int GetMenuItemCount(void *hMenu) { return hMenu != NULL ? ((Menu *)hMenu)->count : -1; }

unsigned int GetMenuItemID(void *hMenu, int position)
{
	Menu *menu = (Menu *)hMenu;
	return menu != NULL && position >= 0 && position < menu->count ? (unsigned int)menu->items[position].id : 0xFFFFFFFFu;
}

/* Copies the text of the item at that position (MF_BYPOSITION); returns its length. */
int GetMenuString(void *hMenu, unsigned int position, char *text, int maxCount, unsigned int flags)
{
	Menu *menu = (Menu *)hMenu;
	if (menu == NULL || position >= (unsigned int)menu->count)
		return 0;
	const char *item = menu->items[position].text;
	int length = (int)strlen(item);
	if (text != NULL && maxCount > 0) {
		int n = length < maxCount - 1 ? length : maxCount - 1;
		memcpy(text, item, n);
		text[n] = 0;
		return n;
	}
	return length;
}

/* ---- shlwapi ---- */

int SHAutoComplete(HWND hWndEdit, unsigned int flags) { return 0; }

/* ---- shell32 ---- */

typedef struct {
	uint32_t pFiles;
	int32_t x, y;
	BOOL fNC;
	BOOL fWide;
} DROPFILES;

/* Copies one name of the list (UTF-16 or narrow) as UTF-8 into out; returns its length. */
static int copy_name(const unsigned char *name, BOOL wide, char *out, int cch, const unsigned char **next)
{
	int len = 0;
	if (!wide) {
		const char *s = (const char *)name;
		size_t n = strlen(s);
		*next = name + n + 1;
		len = (int)n;
		if (out != NULL && cch > 0) {
			int k = len < cch - 1 ? len : cch - 1;
			memcpy(out, s, k);
			out[k] = 0;
		}
		return len;
	}
	const uint16_t *w = (const uint16_t *)name;
	char buf[4];
	int pos = 0;
	for (; *w; w++) {
		uint32_t c = *w;
		int n;
		if (c >= 0xD800 && c < 0xDC00 && w[1] >= 0xDC00 && w[1] < 0xE000) {
			c = 0x10000 + ((c - 0xD800) << 10) + (w[1] - 0xDC00);
			w++;
		}
		if (c < 0x80) { buf[0] = c; n = 1; }
		else if (c < 0x800) { buf[0] = 0xC0 | c >> 6; buf[1] = 0x80 | (c & 0x3F); n = 2; }
		else if (c < 0x10000) { buf[0] = 0xE0 | c >> 12; buf[1] = 0x80 | (c >> 6 & 0x3F); buf[2] = 0x80 | (c & 0x3F); n = 3; }
		else { buf[0] = 0xF0 | c >> 18; buf[1] = 0x80 | (c >> 12 & 0x3F); buf[2] = 0x80 | (c >> 6 & 0x3F); buf[3] = 0x80 | (c & 0x3F); n = 4; }
		if (out != NULL && pos + n < cch) {
			memcpy(out + pos, buf, n);
			pos += n;
		}
		len += n;
	}
	if (out != NULL && cch > 0)
		out[pos] = 0;
	*next = (const unsigned char *)(w + 1);
	return len;
}

/* Returns the number of files for index 0xFFFFFFFF, else copies the name of that file. */
unsigned int DragQueryFile(void *hDrop, unsigned int index, char *file, int cch)
{
	const DROPFILES *drop = (const DROPFILES *)hDrop;
	const unsigned char *p = (const unsigned char *)hDrop + drop->pFiles;
	const unsigned char *next;
	unsigned int i = 0;
	while (drop->fWide ? *(const uint16_t *)p != 0 : *p != 0) {
		if (i == index)
			return copy_name(p, drop->fWide, file, cch, &next);
		copy_name(p, drop->fWide, NULL, 0, &next);
		p = next;
		i++;
	}
	return index == 0xFFFFFFFFu ? i : 0;
}

int SHGetPathFromIDList(void *pidl, char *path) { if (path) path[0] = 0; return 0; }
void SHChangeNotify(int eventId, unsigned int flags, void *item1, void *item2) {}

/* ---- ole32 / kernel32 ---- */

typedef struct {
	uint32_t tymed;
	void *hGlobal;
	uint32_t pUnkForRelease;
} STGMEDIUM;

#define TYMED_HGLOBAL 1

void ReleaseStgMedium(STGMEDIUM *medium)
{
	if (medium->tymed == TYMED_HGLOBAL && medium->pUnkForRelease == 0)
		free(medium->hGlobal);
	medium->hGlobal = NULL;
}

BOOL GlobalUnlock(void *hMem) { return 0; }
