/* Stand-in for the one Windows call AutoStepsC makes; Mono loads a user32.dll import as libuser32.so. */
#include <stdio.h>

int SetForegroundWindow(void *hWnd)
{
    printf("SetForegroundWindow(%p)\n", hWnd);
    fflush(stdout);
    return 1;
}
