/* Stand-in for the user32.dll entry points the program calls. There is no Windows desktop here:
 * nothing is repainted or flashed, and no window is ever in the foreground. */
#include <stddef.h>

int InvalidateRect(void *hWnd, const void *lpRect, int bErase)
{
	return 1;
}

/* Returns the state before the call: not active, as no window is in the foreground. */
int FlashWindowEx(const void *pfwi)
{
	return 0;
}

void *GetForegroundWindow(void)
{
	return NULL;
}
