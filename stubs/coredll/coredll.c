/* Stand-in for the handheld system's coredll.dll, which cannot be had here: its keybd_event
   injects no key, it prints each call on standard output so that the keys sent can be seen.
   Mono loads it as libcoredll.so from beside SoftkeysWM.exe. */
#include <stdio.h>

void keybd_event(unsigned char bVk, unsigned char bScan, unsigned int dwFlags, unsigned int dwExtraInfo)
{
    printf("keybd_event: vk 0x%02X, scan %u, flags 0x%X, extra %u\n", bVk, bScan, dwFlags, dwExtraInfo);
    fflush(stdout);
}
