/* Stand-in for the Windows window manager's user32.dll, a host this machine lacks: it keeps one
   pretend window and prints what it is asked. The build compiles it into user32.dll. */
#include <stdint.h>
#include <stdio.h>

typedef struct { int32_t left, top, right, bottom; } RECT;

static struct { int x, y, width, height, style, show; } window = { 0, 0, 0, 0, 0, 1 };

void *GetActiveWindow(void) { return &window; }

intptr_t SetWindowLong(void *hwnd, int index, int value)
{
    int old = window.style;
    window.style = value;
    printf("[window] style %d set to %d\n", index, value);
    fflush(stdout);
    return old;
}

int SetWindowPos(void *hwnd, int insertAfter, int x, int y, int cx, int cy, unsigned flags)
{
    window.x = x; window.y = y; window.width = cx; window.height = cy;
    printf("[window] at %d,%d size %dx%d\n", x, y, cx, cy);
    fflush(stdout);
    return 1;
}

int ShowWindow(void *hwnd, int cmdShow)
{
    window.show = cmdShow;
    printf("[window] show command %d%s\n", cmdShow, cmdShow == 6 ? " (minimized)" : "");
    fflush(stdout);
    return 1;
}

int GetWindowRect(void *hwnd, RECT *rect)
{
    rect->left = window.x; rect->top = window.y;
    rect->right = window.x + window.width; rect->bottom = window.y + window.height;
    return 1;
}

int IsIconic(void *hwnd) { return window.show == 6; }
