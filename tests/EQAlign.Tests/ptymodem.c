/* Test helper, preloaded into the test run (LD_PRELOAD): a pseudo-terminal has no modem lines,
   and Mono's SerialPort sets DTR and RTS when it opens a port, which a pseudo-terminal refuses
   (ENOTTY). This lets those modem-line calls succeed, so the serial drivers can be run against
   socat's pseudo-terminal pairs. Every other ioctl goes through unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real) real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, request, arg);
    if (r == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET && arg) *(int *)arg = 0;
        return 0;
    }
    return r;
}
