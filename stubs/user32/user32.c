/* Part of the stand-in host: a stand-in for the few user32 calls the editor makes. It keeps a
 * small fixed table per window handle and touches no real window: SetWindowLong returns the value
 * it replaces, EnableWindow records the state and returns nonzero when the window was disabled,
 * IsWindowEnabled answers what EnableWindow last set (1 by default), MessageBeep returns 1. */

#define MAX_LONGS 256
#define MAX_WINDOWS 256

struct window_long { int used; int hwnd; int index; int value; };
struct window_state { int used; int hwnd; int disabled; };

static struct window_long longs[MAX_LONGS];
static struct window_state windows[MAX_WINDOWS];

static struct window_long *find_long(int hwnd, int index)
{
	int i;
	for (i = 0; i < MAX_LONGS; i++)
	{
		if (longs[i].used && longs[i].hwnd == hwnd && longs[i].index == index)
		{
			return &longs[i];
		}
	}
	for (i = 0; i < MAX_LONGS; i++)
	{
		if (!longs[i].used)
		{
			longs[i].used = 1;
			longs[i].hwnd = hwnd;
			longs[i].index = index;
			longs[i].value = 0;
			return &longs[i];
		}
	}
	return 0;
}

static struct window_state *find_window(int hwnd, int create)
{
	int i;
	for (i = 0; i < MAX_WINDOWS; i++)
	{
		if (windows[i].used && windows[i].hwnd == hwnd)
		{
			return &windows[i];
		}
	}
	if (!create)
	{
		return 0;
	}
	for (i = 0; i < MAX_WINDOWS; i++)
	{
		if (!windows[i].used)
		{
			windows[i].used = 1;
			windows[i].hwnd = hwnd;
			windows[i].disabled = 0;
			return &windows[i];
		}
	}
	return 0;
}

/* Returns the previous value (0 when none was set); 0 when the table is full, as a failed call. */
int SetWindowLong(int hwnd, int nIndex, int dwNewLong)
{
	struct window_long *entry = find_long(hwnd, nIndex);
	int previous;
	if (!entry)
	{
		return 0;
	}
	previous = entry->value;
	entry->value = dwNewLong;
	return previous;
}

/* Returns nonzero when the window was disabled; 0 when the table is full and nothing is recorded. */
int EnableWindow(int hwnd, int fEnable)
{
	struct window_state *entry = find_window(hwnd, 1);
	int wasDisabled;
	if (!entry)
	{
		return 0;
	}
	wasDisabled = entry->disabled;
	entry->disabled = fEnable ? 0 : 1;
	return wasDisabled;
}

int IsWindowEnabled(int hwnd)
{
	struct window_state *entry = find_window(hwnd, 0);
	return entry && entry->disabled ? 0 : 1;
}

int MessageBeep(unsigned int uType)
{
	return 1;
}
