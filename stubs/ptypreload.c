/*
 * stubs/ptypreload.c - LD_PRELOAD helper for the bus stand-in (stubs/, no product code).
 *
 * Mono's SerialPort sets and reads the modem lines (DTR, RTS) when it opens a port. On a
 * pseudo-terminal, which stubs/busstandin.py links as COM<n>, these ioctls (TIOCMGET,
 * TIOCMSET, TIOCMBIS, TIOCMBIC) fail with ENOTTY and the open throws. This library answers
 * those four for such a file as a line with the lines set, so the port opens; every other
 * call goes to the real ioctl. Built by the program's build into libptypreload.so.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

typedef int (*ioctl_t)(int, unsigned long, ...);

int ioctl(int fd, unsigned long request, ...)
{
	static ioctl_t echt;
	static int leitungen = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
	va_list ap;
	void *arg;
	int r;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!echt)
		echt = (ioctl_t)dlsym(RTLD_NEXT, "ioctl");
	r = echt(fd, request, arg);
	if (r == 0 || errno != ENOTTY || !isatty(fd))
		return r;
	switch (request) {
	case TIOCMGET:
		*(int *)arg = leitungen;
		return 0;
	case TIOCMSET:
		leitungen = *(int *)arg;
		return 0;
	case TIOCMBIS:
		leitungen |= *(int *)arg;
		return 0;
	case TIOCMBIC:
		leitungen &= ~*(int *)arg;
		return 0;
	}
	errno = ENOTTY;
	return r;
}
