/* Stand-in for CoreDll.DLL, the handheld's system library: only PlaySound, which Sound.Play calls.
   It plays nothing: it opens the file that the program names by its handheld path (backslashes)
   and returns 1 when the file can be read, else 0. */
#include <stdio.h>
#include <string.h>

int PlaySound(const char *sound, void *module, int flags)
{
	char path[4096];
	size_t i;
	FILE *file;

	strncpy(path, sound, sizeof path - 1);
	path[sizeof path - 1] = '\0';
	for (i = 0; path[i] != '\0'; i++)
		if (path[i] == '\\')
			path[i] = '/';
	file = fopen(path, "rb");
	if (file == NULL)
		return 0;
	fclose(file);
	return 1;
}
