/* LD_PRELOAD shim for Mono: lets System.IO.Ports.SerialPort open a pseudo-terminal.
 * A pty refuses the modem-line ioctls (ENOTTY, "Inappropriate ioctl for device") that
 * SerialPort uses for DTR/RTS (Mono 6.8 issues TIOCMGET and TIOCMSET; TIOCMIWAIT and TIOCGICOUNT
 * are never issued, so they are left alone). This wraps ioctl: when TIOCMGET, TIOCMSET, TIOCMBIS
 * or TIOCMBIC fails with ENOTTY, it reports success instead (TIOCMGET reads all lines as 0).
 * All else passes through unchanged.
 * Build: gcc -shared -fPIC -O2 -o ptyshim.so ptyshim.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (real_ioctl == NULL)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY)
    {
        switch (request)
        {
        case TIOCMGET:
            if (arg != NULL)
                *(int *)arg = 0;
            return 0;
        case TIOCMSET:
        case TIOCMBIS:
        case TIOCMBIC:
            return 0;
        }
    }
    return result;
}
