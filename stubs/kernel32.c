/* Stand-in for the speaker behind kernel32's Beep, which only Windows has: no speaker or kernel32
   is on this machine. It writes the tone it would sound to standard error, waits for its duration
   as the real call does, and reports success. The build makes it into libkernel32.so. */
#include <stdio.h>
#include <time.h>

int Beep(unsigned int freq, unsigned int duration)
{
    struct timespec wait = { duration / 1000, (long)(duration % 1000) * 1000000L };
    fprintf(stderr, "Beep %u Hz %u ms\n", freq, duration);
    nanosleep(&wait, NULL);
    return 1;
}
