/* Stand-in for the modem-control lines of a serial port on a pseudo-terminal. Mono's SerialPort
 * sets DTR and RTS through TIOCMGET/TIOCMSET, which a pty refuses with ENOTTY; loaded with
 * LD_PRELOAD, this answers those calls with success (no lines set) when the real call fails that
 * way, so the port opens. Every other call goes through unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...) = 0;
    va_list args;
    void *argp;
    int result;

    va_start(args, request);
    argp = va_arg(args, void *);
    va_end(args);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, argp);
    if (result < 0 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)argp = 0;
        errno = 0;
        result = 0;
    }
    return result;
}
