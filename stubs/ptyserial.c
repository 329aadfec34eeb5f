/*
 * Stand-in for a serial driver: lets Mono open a pseudo-terminal as a serial port.
 * Loaded with LD_PRELOAD (stubs/serial.sh builds and loads it). On a pty the modem-line and
 * serial-info ioctls fail with ENOTTY; only then are TIOCMGET and TIOCGSERIAL answered with
 * zeros, and TIOCMSET, TIOCMBIS, TIOCMBIC and TIOCSSERIAL with success. Every other call, and
 * every call that the real ioctl answers, is left as it is.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <linux/serial.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result != -1 || errno != ENOTTY)
        return result;

    switch (request) {
    case TIOCMGET:
        *(int *)arg = 0;
        return 0;
    case TIOCGSERIAL:
        memset(arg, 0, sizeof(struct serial_struct));
        return 0;
    case TIOCMSET:
    case TIOCMBIS:
    case TIOCMBIC:
    case TIOCSSERIAL:
        return 0;
    }
    return result;
}
