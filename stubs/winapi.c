/*
 * Stand-in for the two Windows calls that Mono does not provide, used off
 * Windows only (src/App.config maps user32 and WinMM.dll to this library):
 *   SetForegroundWindow (user32) - the window manager keeps focus itself.
 *   PlaySound (WinMM, the in-memory form) - stands in for the sound device:
 *     it names the sound's size on standard error instead of playing it.
 */
#include <stdio.h>
#include <string.h>
#include <stdint.h>

int SetForegroundWindow(void *hwnd)
{
	return 1;
}

int PlaySound(const unsigned char *data, void *hmod, int flags)
{
	uint32_t size;

	if (data == NULL || memcmp(data, "RIFF", 4) != 0 || memcmp(data + 8, "WAVE", 4) != 0)
		return 0;
	memcpy(&size, data + 4, 4);
	fprintf(stderr, "PlaySound: %u bytes\n", size + 8);
	return 1;
}
