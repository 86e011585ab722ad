/* Stand-in for the one kernel32 entry point the program calls (DllImport "kernel32"):
 * CopyMemory copies Length bytes from Source to Destination. */
#include <string.h>

void CopyMemory(void *Destination, const void *Source, size_t Length)
{
	memcpy(Destination, Source, Length);
}
