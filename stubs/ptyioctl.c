/*
 * Stand-in for a serial device's modem-control lines, for running on a pseudo-terminal.
 * Loaded with LD_PRELOAD, it wraps ioctl: when the real call fails with ENOTTY for
 * TIOCMGET, TIOCMSET, TIOCMBIS or TIOCMBIC (a pty has no DTR/RTS lines), it answers success,
 * TIOCMGET reporting no lines set. Every other call goes to the real ioctl unchanged.
 * Build: gcc -shared -fPIC -o stubs/libptyioctl.so stubs/ptyioctl.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return rc;
}
