/*
 * Stand-in for the modem lines of a real serial port (part of the stand-in controller, see
 * README). A pseudo-terminal has no RTS, DTR or CTS lines, so the kernel refuses the modem-line
 * ioctls with ENOTTY, and Mono's SerialPort.Open fails on them. Preloaded into the program
 * (LD_PRELOAD), this passes every ioctl on to the C library and lets only those four succeed
 * on a terminal that has no modem lines, keeping the line bits they set.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*next)(int, unsigned long, ...);
    va_list args;
    va_start(args, request);
    int *arg = va_arg(args, int *);
    va_end(args);
    if (!next)
        next = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = next(fd, request, arg);
    if (result != -1 || errno != ENOTTY)
        return result;
    switch (request) {
    case TIOCMGET: *arg = lines; return 0;
    case TIOCMSET: lines = *arg; return 0;
    case TIOCMBIS: lines |= *arg; return 0;
    case TIOCMBIC: lines &= ~*arg; return 0;
    }
    return result;
}
