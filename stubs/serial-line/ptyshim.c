/*
 * Stand-in for a serial cable's modem lines: an LD_PRELOAD shim. Mono's SerialPort.Open sets
 * RTS and DTR with ioctl TIOCMGET/TIOCMSET, which a pty refuses with ENOTTY. When the descriptor
 * refuses exactly TIOCMGET, TIOCMSET, TIOCMBIS or TIOCMBIC, this answers from a kept set of line
 * bits; every other call goes through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int line_bits;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int ret = real_ioctl(fd, request, arg);
    if (ret == -1 && errno == ENOTTY && arg != 0) {
        int *bits = (int *)arg;
        switch (request) {
        case TIOCMGET: *bits = line_bits; return 0;
        case TIOCMSET: line_bits = *bits; return 0;
        case TIOCMBIS: line_bits |= *bits; return 0;
        case TIOCMBIC: line_bits &= ~*bits; return 0;
        }
    }
    return ret;
}
