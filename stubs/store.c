/* Stand-in for the phone's native store plug-in (the "__Internal" library CRBinding imports): it finds nothing to restore. */
#include <stdio.h>

void restoreFunction(int index)
{
    printf("store stand-in: nothing to restore for item %d\n", index);
    fflush(stdout);
}
