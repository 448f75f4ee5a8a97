/*
 * stubs/easyb32e.c - replacement for the Windows bus driver "EASYB32E.dll" (stubs/, no product
 * code). Built by the program's build into libeasyb32e.so; the dllmap in the program's .config
 * points the DllImports of EASYBUSFunctions and EASYBUSCommands at it.
 *
 * Only the entry points that the program's jobs call, written from their callers: it opens
 * COM<n> (the file of that name in the working folder, as Mono's SerialPort does) as a raw
 * 8N1 line, sends the requests of the bus protocol that ManagedEASYBus implements
 * (3-byte groups with CRC, header with command nibble, length code and reply bit, F-codes,
 * 2- and 4-byte data words, device error codes 16352-16383) and decodes the replies.
 * The text look-ups answer from the code tables named by the project's enums (ManagedEASYBus
 * eEASYBusEinheiten, eEASYBusMessArten, eEASYBusFehlerMeldungen, eGeräteTyp, EASYBUSCommands SystemZustand
 * and EasyBusKonstanten); the language is folded into the code as 0x1000 per language
 * (0 German, any other English). Texts are returned as Latin-1 bytes, the return value is
 * their length. Bus nodes (address 252 with a node number) are only searched for, not driven.
 */
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <math.h>
#include <poll.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <termios.h>
#include <time.h>
#include <unistd.h>

#if defined(__i386__)
#define EBAPI __attribute__((stdcall, visibility("default")))
#define EBCALLBACK __attribute__((stdcall))
#else
#define EBAPI __attribute__((visibility("default")))
#define EBCALLBACK
#endif

/* error codes of the driver (ManagedEASYBus eEASYBusFehlerMeldungen) */
enum {
	OK = 0, PORTNUMMER_UNGUELTIG = -1, PORT_BEREITS_OFFEN = -2, KEINE_SCHNITTSTELLE = -2,
	PORT_NICHT_BEREIT = -3,
	PEGELWANDLER_UNGUELTIG = -6, BAUDRATE_UNGUELTIG = -12, NICHT_INITIALISIERT = -21,
	SENDEN_FEHLGESCHLAGEN = -22, KEINE_ANTWORT = -23, FALSCHE_LAENGE = -24, CRC_FALSCH = -25,
	ADRESSE_FALSCH = -26, CODE_UNGUELTIG = -30, F_FELD_FALSCH = -32, WERT_IST_FEHLERCODE = -36,
	NEGATIVE_QUITTUNG = -38, GESPERRTER_BEREICH = -41, WERT_UNGLEICH = -44, UNERWARTETE_ANTWORT = -48
};

typedef void (EBCALLBACK *ModulGefunden)(unsigned int IDNumber, unsigned short Address);

static pthread_mutex_t sperre = PTHREAD_MUTEX_INITIALIZER;
static int schnittstelle = -1;          /* file descriptor of the open COM<n> */
static short offenerPort = 0;
static int zusatzVerzoegerung = 0;      /* SetAdditionalDelay, milliseconds */
static ModulGefunden modulGefunden;
static unsigned int systemIDs[256];     /* result of the last (node) sysinit, read by EBReadID */
static short systemAdressen[256];
static int systemAnzahl;

/* ------------------------------------------------------------------ frames */

static unsigned char crc(unsigned char b0, unsigned char b1)
{
	unsigned int c = (b0 << 8) | b1;
	for (int i = 0; i < 16; i++)
		c = (c & 0x8000) ? ((c << 1) ^ 0x0700) : (c << 1);
	return (unsigned char)(0xFF - ((c >> 8) & 0xFF));
}

/* a group [0xFF - hoch, tief, check] */
static int gruppe(unsigned char *p, int hoch, int tief)
{
	p[0] = (unsigned char)(0xFF - (hoch & 0xFF));
	p[1] = (unsigned char)(tief & 0xFF);
	p[2] = crc(p[0], p[1]);
	return 3;
}

static int wort(const unsigned char *p)
{
	return ((0xFF - p[0]) << 8) | p[1];
}

/* request to a module: befehl is the wire command (0x000-0xFFF), zahl the data word(s) */
static int anfrage(unsigned char *p, int adresse, int befehl, int woerter, unsigned int zahl)
{
	int dlc = (befehl >= 0xF00) + woerter;
	int n = gruppe(p, adresse, ((befehl >> 4) & 0xF0) | (dlc << 1));
	if (befehl >= 0xF00)
		n += gruppe(p + n, befehl & 0xFF, 0);
	if (woerter == 2)
		n += gruppe(p + n, zahl >> 24, zahl >> 16);
	if (woerter >= 1)
		n += gruppe(p + n, zahl >> 8, zahl);
	return n;
}

static int lesen(unsigned char *p, int n, int ms)
{
	int gelesen = 0;
	while (gelesen < n) {
		struct pollfd pfd = { schnittstelle, POLLIN, 0 };
		if (poll(&pfd, 1, ms) <= 0)
			break;
		ssize_t k = read(schnittstelle, p + gelesen, n - gelesen);
		if (k < 0 && (errno == EAGAIN || errno == EINTR))
			continue;
		if (k <= 0)
			break;
		gelesen += k;
	}
	return gelesen;
}

/* sends a request and reads one reply frame (echoed master frames are skipped);
   returns the reply length or an error code */
static int austausch(const unsigned char *q, int n, unsigned char *a, int mitAntwort)
{
	unsigned char rest[64];
	tcflush(schnittstelle, TCIFLUSH);
	for (int w = 0; w < n; ) {
		ssize_t k = write(schnittstelle, q + w, n - w);
		if (k < 0 && (errno == EAGAIN || errno == EINTR))
			continue;
		if (k <= 0)
			return SENDEN_FEHLGESCHLAGEN;
		w += k;
	}
	tcdrain(schnittstelle);
	if (!mitAntwort)
		return 0;
	for (;;) {
		int k = lesen(a, 3, 100 + zusatzVerzoegerung), laenge, fehler = 0;
		if (k == 0)
			return KEINE_ANTWORT;
		if (k == 3 && a[2] == crc(a[0], a[1])) {
			laenge = 3 * (((a[1] >> 1) & 3) + 1);
			if (lesen(a + 3, laenge - 3, 50 + zusatzVerzoegerung) < laenge - 3)
				fehler = FALSCHE_LAENGE;
			for (int i = 3; !fehler && i < laenge; i += 3)
				if (a[i + 2] != crc(a[i], a[i + 1]))
					fehler = CRC_FALSCH;
		} else
			fehler = k < 3 ? FALSCHE_LAENGE : CRC_FALSCH;
		if (fehler) {
			while (lesen(rest, sizeof rest, 20) > 0)
				;
			return fehler;
		}
		if (a[1] & 1)
			return laenge;
	}
}

/* checks that a reply answers the request: address, command, F-code, length */
static int pruefen(const unsigned char *a, int laenge, int adresse, int befehl, int erwartet)
{
	if (laenge < 0)
		return laenge;
	if (adresse != 255 && 0xFF - a[0] != adresse)
		return ADRESSE_FALSCH;
	if ((a[1] >> 4) != (befehl >> 8))
		return laenge == 3 && (a[1] >> 4) == 5 ? NEGATIVE_QUITTUNG : UNERWARTETE_ANTWORT;
	if (laenge != erwartet)
		return FALSCHE_LAENGE;
	if (befehl >= 0xF00 && 0xFF - a[3] != (befehl & 0xFF))
		return F_FELD_FALSCH;
	return OK;
}

/* 2-byte value: decimal position in bits 15-14, digits + 2048 below, 16352-16383 error codes */
static int wertDekodieren(int w, double *f, int *dp)
{
	int ziffern = w & 0x3FFF;
	*dp = (w >> 14) & 3;
	if (ziffern >= 16352) {
		*f = ziffern;
		return WERT_IST_FEHLERCODE;
	}
	if (ziffern >= 16049)
		return GESPERRTER_BEREICH;
	*f = (ziffern - 2048) / pow(10, *dp);
	return OK;
}

/* ------------------------------------------------------------------ port */

EBAPI short EBOpenCom(short ComPortNumber, short BaudRate, short PegelWandlerTyp)
{
	static const struct { int baud; speed_t speed; } raten[] = {
		{ 1200, B1200 }, { 2400, B2400 }, { 4800, B4800 }, { 9600, B9600 },
		{ 19200, B19200 }, { 38400, B38400 } };
	speed_t speed = 0;
	char name[16];
	struct termios t;
	int bits = TIOCM_DTR, ret;

	if (ComPortNumber < 1)
		return PORTNUMMER_UNGUELTIG;
	for (unsigned i = 0; i < sizeof raten / sizeof raten[0]; i++)
		if (raten[i].baud == BaudRate)
			speed = raten[i].speed;
	if (!speed)
		return BAUDRATE_UNGUELTIG;
	if (PegelWandlerTyp < 0 || (PegelWandlerTyp > 9 && PegelWandlerTyp != 100))
		return PEGELWANDLER_UNGUELTIG;

	pthread_mutex_lock(&sperre);
	if (schnittstelle >= 0 && offenerPort != ComPortNumber) {
		pthread_mutex_unlock(&sperre);
		return PORT_BEREITS_OFFEN;
	}
	if (schnittstelle >= 0)
		close(schnittstelle);
	snprintf(name, sizeof name, "COM%d", ComPortNumber);
	schnittstelle = open(name, O_RDWR | O_NOCTTY | O_NONBLOCK);
	ret = PegelWandlerTyp;
	if (schnittstelle < 0)
		ret = PORT_NICHT_BEREIT;
	else if (tcgetattr(schnittstelle, &t) != 0) {
		close(schnittstelle);
		schnittstelle = -1;
		ret = NICHT_INITIALISIERT;
	} else {
		cfmakeraw(&t);
		t.c_cflag &= ~(CSTOPB | PARENB | CSIZE | CRTSCTS);
		t.c_cflag |= CS8 | CLOCAL | CREAD | (PegelWandlerTyp == 0 ? CRTSCTS : 0);
		t.c_cc[VMIN] = 0;
		t.c_cc[VTIME] = 0;
		cfsetispeed(&t, speed);
		cfsetospeed(&t, speed);
		tcsetattr(schnittstelle, TCSANOW, &t);
		/* DTR on, RTS off as the converters need; a pseudo-terminal has no modem lines */
		ioctl(schnittstelle, TIOCMBIS, &bits);
		bits = TIOCM_RTS;
		ioctl(schnittstelle, TIOCMBIC, &bits);
		tcflush(schnittstelle, TCIOFLUSH);
		offenerPort = ComPortNumber;
	}
	pthread_mutex_unlock(&sperre);
	return (short)ret;
}

EBAPI short EBCloseCom(void)
{
	pthread_mutex_lock(&sperre);
	if (schnittstelle >= 0)
		close(schnittstelle);
	schnittstelle = -1;
	offenerPort = 0;
	pthread_mutex_unlock(&sperre);
	return OK;
}

EBAPI int GetAdditionalDelay(void)
{
	return zusatzVerzoegerung;
}

EBAPI int SetAdditionalDelay(int AdditionalDelay)
{
	zusatzVerzoegerung = AdditionalDelay;
	return zusatzVerzoegerung;
}

static int vergleich(const void *a, const void *b)
{
	return *(const short *)a - *(const short *)b;
}

/* lists the COM<n> in the working folder whose device exists */
EBAPI short SearchForComPorts(short *ComPortArray, short *ArrayLength)
{
	DIR *d = opendir(".");
	struct dirent *e;
	struct stat st;
	short n = 0;
	int nummer;
	char rest;
	while (d && (e = readdir(d)) && n < 255)
		if (sscanf(e->d_name, "COM%d%c", &nummer, &rest) == 1 && nummer > 0 && nummer < 256
			&& stat(e->d_name, &st) == 0)
			ComPortArray[n++] = (short)nummer;
	if (d)
		closedir(d);
	qsort(ComPortArray, n, sizeof(short), vergleich);
	*ArrayLength = n;
	return OK;
}

/* ------------------------------------------------------------------ transmit */

enum art { WERT, WORT, SERIE, ZUWEISEN, ADRESSE, F_WERT, F_WORT, DEZIMALPUNKT, KANAELE, RESET, PROGRAMM };

/* DLL calling codes and the wire commands they send */
static const struct { short code; short befehl; enum art art; } kommandos[] = {
	{ 0, 0x000, WERT },            /* value: float = value, integer = decimal position */
	{ 3, 0x300, WORT },            /* status word */
	{ 12, 0xC00, SERIE },          /* serial number (ID) of the module at the address */
	{ 13, 0xD00, ZUWEISEN },       /* assign the address to the module with the ID in integer */
	{ 14, 0xE00, ADRESSE },        /* address of the module with the ID in integer */
	{ 22, 0xF02, F_WERT },         /* alarm limit low */
	{ 23, 0xF03, F_WERT },         /* alarm limit high */
	{ 178, 0xFB2, F_WORT },        /* measuring range unit */
	{ 180, 0xFB4, F_WORT },        /* measuring range measurement type */
	{ 199, 0xFC7, F_WORT },        /* display measurement type */
	{ 200, 0xFC8, F_WERT },        /* display range low */
	{ 201, 0xFC9, F_WERT },        /* display range high */
	{ 202, 0xFCA, F_WORT },        /* display unit */
	{ 204, 0x000, DEZIMALPUNKT },  /* decimal position, read with the value as ManagedEASYBus does */
	{ 208, 0xFD0, KANAELE },       /* channels: float = high byte, integer = low byte (signed) */
	{ 214, 0xFD6, F_WERT },        /* slope correction */
	{ 216, 0xFD8, F_WERT },        /* offset correction */
	{ 240, 0xFF0, RESET },         /* module reset, no reply */
	{ 254, 0xFFE, PROGRAMM },      /* program id: integer = program id, float = version x 10 */
};

static int senden(int adresse, int code, short *prio, double *f, int *i)
{
	unsigned char q[12], a[12];
	int k = -1, n, r, dp;
	for (unsigned j = 0; j < sizeof kommandos / sizeof kommandos[0]; j++)
		if (kommandos[j].code == code)
			k = j;
	if (k < 0 || adresse < 0 || adresse > 255)
		return CODE_UNGUELTIG;
	int befehl = kommandos[k].befehl;
	switch (kommandos[k].art) {
	case WERT: case WORT: case SERIE: case DEZIMALPUNKT:
		n = anfrage(q, adresse, befehl, 0, 0);
		break;
	case ZUWEISEN:
		n = anfrage(q, adresse, befehl, 2, (unsigned int)*i);
		break;
	case ADRESSE:
		n = anfrage(q, 255, befehl, 2, (unsigned int)*i);
		break;
	default:
		n = anfrage(q, adresse, befehl, 0, 0);
	}
	r = austausch(q, n, a, kommandos[k].art != RESET);
	if (r < 0 || kommandos[k].art == RESET)
		return r;
	*prio = (a[1] >> 3) & 1;
	switch (kommandos[k].art) {
	case WERT: case DEZIMALPUNKT:
		if ((r = pruefen(a, r, adresse, befehl, 6)) < 0)
			return r;
		r = wertDekodieren(wort(a + 3), f, &dp);
		*i = dp;
		return kommandos[k].art == DEZIMALPUNKT ? OK : r;
	case WORT:
		if ((r = pruefen(a, r, adresse, befehl, 6)) < 0)
			return r;
		*i = wort(a + 3);
		return OK;
	case SERIE: case ZUWEISEN: case ADRESSE: {
		if ((r = pruefen(a, r, kommandos[k].art == ADRESSE ? 255 : adresse, befehl, 9)) < 0)
			return r;
		unsigned int id = ((unsigned int)wort(a + 3) << 16) | wort(a + 6);
		if (kommandos[k].art == SERIE)
			*i = (int)id;
		else if (id != (unsigned int)*i)
			return WERT_UNGLEICH;
		else if (kommandos[k].art == ADRESSE)
			*i = 0xFF - a[0];
		return OK;
	}
	default:
		if ((r = pruefen(a, r, adresse, befehl, 9)) < 0)
			return r;
		if (kommandos[k].art == F_WERT) {
			r = wertDekodieren(wort(a + 6), f, &dp);
			*i = dp;
			return r;
		}
		if (kommandos[k].art == KANAELE) {
			*f = 0xFF - a[6];
			*i = (signed char)a[7];
		} else if (kommandos[k].art == PROGRAMM) {
			*f = 0xFF - a[6];
			*i = a[7];
		} else
			*i = wort(a + 6);
		return OK;
	}
}

EBAPI short EBTransmit(short Address, short CallingCode, short *Priority, double *Float, int *Integer)
{
	short ret;
	pthread_mutex_lock(&sperre);
	ret = schnittstelle < 0 ? KEINE_SCHNITTSTELLE : (short)senden(Address, CallingCode, Priority, Float, Integer);
	pthread_mutex_unlock(&sperre);
	return ret;
}

/* string functions (EASYBUSCommands EBTransmitStringFunktion): 1 reads the 16-character name */
EBAPI short EBTransmitString(short adr, short code, short *priority, unsigned char *String, short *Stringlaenge)
{
	unsigned char q[12], a[12], name[17];
	int r = OK, n = 0;
	if (code != 1)
		return CODE_UNGUELTIG;
	pthread_mutex_lock(&sperre);
	if (schnittstelle < 0)
		r = KEINE_SCHNITTSTELLE;
	for (int j = 0; r == OK && j < 8; j++) {
		int befehl = 0xF90 + j;
		r = austausch(q, anfrage(q, adr, befehl, 0, 0), a, 1);
		if ((r = pruefen(a, r, adr, befehl, 9)) == OK) {
			name[2 * j] = a[7];
			name[2 * j + 1] = 0xFF - a[6];
			*priority = (a[1] >> 3) & 1;
		}
	}
	pthread_mutex_unlock(&sperre);
	if (r < 0)
		return (short)r;
	name[16] = 0;
	while (n < 16 && name[n])
		n++;
	if (n > *Stringlaenge - 1)
		n = *Stringlaenge > 0 ? *Stringlaenge - 1 : 0;
	memcpy(String, name, n);
	String[n] = 0;
	*Stringlaenge = (short)n;
	return (short)n;
}

/* ------------------------------------------------------------------ system scan */

EBAPI void SetModuleFoundEventCallback(ModulGefunden callback)
{
	modulGefunden = callback;
}

/* search with a pattern (nibble 0xF = any digit); a clean reply is one device, a garbled
   one several, which are then told apart digit by digit */
static int suchen(int knoten, int tiefe, unsigned int muster)
{
	unsigned char q[12], a[12];
	int n, r;
	if (knoten) {
		n = gruppe(q, 252, 0xF0 | (3 << 1));
		n += gruppe(q + n, 0x7E, 1);
		n += gruppe(q + n, muster >> 24, muster >> 16);
		n += gruppe(q + n, muster >> 8, muster);
	} else
		n = anfrage(q, 255, 0xE00, 2, muster);
	r = austausch(q, n, a, 1);
	if (r == KEINE_ANTWORT || r == SENDEN_FEHLGESCHLAGEN)
		return r;
	if (r > 0 && (r = knoten ? (r == 12 && 0xFF - a[3] == 0x7E ? OK : UNERWARTETE_ANTWORT)
	                         : pruefen(a, r, 255, 0xE00, 9)) == OK) {
		if (systemAnzahl < 240) {
			systemIDs[systemAnzahl] = ((unsigned int)wort(a + 3 + 3 * knoten) << 16) | wort(a + 6 + 3 * knoten);
			systemAdressen[systemAnzahl++] = knoten ? 252 : 0xFF - a[0];
		}
		return OK;
	}
	for (int z = 0; tiefe < 8 && z < 10; z++)
		if (suchen(knoten, tiefe + 1, (muster & ~(0xFu << (28 - 4 * tiefe))) | ((unsigned int)z << (28 - 4 * tiefe))) == SENDEN_FEHLGESCHLAGEN)
			return SENDEN_FEHLGESCHLAGEN;
	return OK;
}

static int adresseFrei(int adresse, int bis)
{
	for (int j = 0; j < bis; j++)
		if (systemAdressen[j] == adresse)
			return 0;
	return adresse >= 1 && adresse <= 240;
}

static short sysinit(int knoten)
{
	unsigned char q[12], a[12];
	short anzahl;
	pthread_mutex_lock(&sperre);
	if (schnittstelle < 0) {
		pthread_mutex_unlock(&sperre);
		return KEINE_SCHNITTSTELLE;
	}
	systemAnzahl = 0;
	if (!knoten) {
		/* reset: modules parked by an earlier search take part again */
		austausch(q, anfrage(q, 255, 0xFF0, 0, 0), a, 0);
		usleep(200000);
	}
	suchen(knoten, 0, 0xFFFFFFFFu);
	/* modules keep a valid address of their own that no other found module has; the others
	   get the lowest free one */
	for (int j = 0; !knoten && j < systemAnzahl; j++) {
		int eigene = systemAdressen[j], frei = 1, ziel = eigene;
		short prio;
		double f;
		int id = (int)systemIDs[j];
		systemAdressen[j] = 0;
		if (!adresseFrei(eigene, systemAnzahl)) {
			while (!adresseFrei(frei, systemAnzahl))
				frei++;
			ziel = frei;
		}
		systemAdressen[j] = (short)ziel;
		senden(ziel, 13, &prio, &f, &id);
	}
	anzahl = (short)systemAnzahl;
	pthread_mutex_unlock(&sperre);
	for (int j = 0; modulGefunden && j < anzahl; j++)
		modulGefunden(systemIDs[j], (unsigned short)systemAdressen[j]);
	return anzahl;
}

/* sysinit of the modules on the open port; returns their number, EBReadID gives their IDs */
EBAPI short EBSysinit(short Address)
{
	(void)Address;
	return sysinit(0);
}

EBAPI short EBNodeSysinit(void)
{
	return sysinit(1);
}

EBAPI int EBReadID(short Index)
{
	if (schnittstelle < 0)
		return KEINE_SCHNITTSTELLE;
	if (Index < 0 || Index >= systemAnzahl)
		return KEINE_ANTWORT;
	return (int)systemIDs[Index];
}

/* ------------------------------------------------------------------ texts */

struct text { int code; const char *deutsch; const char *englisch; };

static const struct text einheiten[] = {  /* ManagedEASYBus eEASYBusEinheiten */
	{ 0x01, "°C", "°C" }, { 0x02, "°F", "°F" }, { 0x03, "K", "K" }, { 0x0A, "%r.F.", "%RH" },
	{ 0x12, "inHg (0°C)", "inHg (0°C)" }, { 0x13, "inHg (60°F)", "inHg (60°F)" },
	{ 0x14, "bar", "bar" }, { 0x15, "mbar", "mbar" }, { 0x16, "Pa", "Pa" }, { 0x17, "hPa", "hPa" },
	{ 0x18, "kPa", "kPa" }, { 0x19, "MPa", "MPa" }, { 0x1A, "kg/cm²", "kg/cm²" },
	{ 0x1B, "mmHg", "mmHg" }, { 0x1C, "PSI", "PSI" }, { 0x1D, "mmWS", "mmH2O" },
	{ 0x1E, "S/cm", "S/cm" }, { 0x1F, "mS/cm", "mS/cm" }, { 0x20, "µS/cm", "µS/cm" },
	{ 0x28, "pH", "pH" }, { 0x2A, "rH", "rH" }, { 0x2D, "mg/l", "mg/l" },
	{ 0x2E, "% Sätt.", "% sat." }, { 0x2F, "% O2", "% O2" }, { 0x32, "U/min", "rpm" },
	{ 0x35, "Hz", "Hz" }, { 0x37, "Imp", "pulses" }, { 0x3C, "m/s", "m/s" }, { 0x3D, "km/h", "km/h" },
	{ 0x46, "mm", "mm" }, { 0x47, "m", "m" }, { 0x48, "inch", "inch" }, { 0x49, "ft", "ft" },
	{ 0x4A, "cm", "cm" }, { 0x4B, "km", "km" }, { 0x4F, "l/s", "l/s" }, { 0x50, "l/h", "l/h" },
	{ 0x51, "l/min", "l/min" }, { 0x52, "m³/h", "m³/h" }, { 0x53, "m³/min", "m³/min" },
	{ 0x54, "Nm³/h", "Nm³/h" }, { 0x55, "ml/s", "ml/s" }, { 0x56, "ml/min", "ml/min" },
	{ 0x57, "ml/h", "ml/h" }, { 0x58, "m³/s", "m³/s" }, { 0x5A, "g", "g" }, { 0x5B, "kg", "kg" },
	{ 0x5C, "N", "N" }, { 0x5D, "Nm", "Nm" }, { 0x5E, "t", "t" }, { 0x64, "A", "A" },
	{ 0x65, "mA", "mA" }, { 0x66, "µA", "µA" }, { 0x69, "V", "V" }, { 0x6A, "mV", "mV" },
	{ 0x6B, "µV", "µV" }, { 0x6F, "W", "W" }, { 0x70, "kW", "kW" }, { 0x73, "Wh", "Wh" },
	{ 0x74, "kWh", "kWh" }, { 0x77, "Wh/m²", "Wh/m²" }, { 0x78, "mOhm", "mOhm" },
	{ 0x79, "Ohm", "Ohm" }, { 0x7A, "kOhm", "kOhm" }, { 0x7B, "MOhm", "MOhm" },
	{ 0x7C, "kOhm*cm", "kOhm*cm" }, { 0x7D, "MOhm*cm", "MOhm*cm" }, { 130, "cd", "cd" },
	{ 131, "lx", "lx" }, { 132, "lm", "lm" }, { 0x96, "%", "%" }, { 0x97, "°", "°" },
	{ 0x98, "ppm", "ppm" }, { 0x99, "ppb", "ppb" }, { 0xA0, "g/kg", "g/kg" }, { 0xA1, "g/m³", "g/m³" },
	{ 0xA2, "mg/m³", "mg/m³" }, { 0xA3, "µg/m³", "µg/m³" }, { 0xAA, "kJ/kg", "kJ/kg" },
	{ 0xAB, "kcal/kg", "kcal/kg" }, { 0xAC, "mg/l", "mg/l" }, { 0xAD, "g/l", "g/l" },
	{ 0xAF, "dB", "dB" }, { 0xB0, "dBm", "dBm" }, { 0xB1, "dBA", "dBA" }, { 190, "sone", "sone" },
	{ 191, "phon", "phon" }, { 192, "µPa", "µPa" }, { 193, "dB SPL", "dB SPL" },
	{ 0xC8, "µs", "µs" }, { 0xC9, "ms", "ms" }, { 0xCA, "s", "s" }, { 0xCB, "min", "min" },
	{ 0xCC, "h", "h" }, { 0xCD, "Tage", "days" }, { 0xCE, "Monate", "months" }, { 0xCF, "Jahre", "years" },
	{ -1, 0, 0 } };

static const struct text messarten[] = {  /* ManagedEASYBus eEASYBusMessArten */
	{ 0x01, "Temperatur", "Temperature" }, { 0x02, "Differenztemperatur", "Temperature difference" },
	{ 0x0A, "Relative Feuchte", "Relative humidity" }, { 0x0B, "Feuchtegehalt", "Moisture content" },
	{ 0x0C, "Enthalpie", "Enthalpy" }, { 0x0D, "Taupunkt", "Dew point" },
	{ 0x0E, "Taupunktabstand", "Dew point distance" }, { 0x0F, "Feuchtkugeltemperatur", "Wet bulb temperature" },
	{ 0x10, "Materialfeuchte", "Material moisture" }, { 0x11, "Absolute Feuchte", "Absolute humidity" },
	{ 0x12, "Wassergehalt", "Water content" }, { 0x14, "Absolutdruck", "Absolute pressure" },
	{ 0x15, "Relativdruck", "Relative pressure" }, { 0x16, "Min. Absolutdruck", "Min. absolute pressure" },
	{ 0x17, "Max. Absolutdruck", "Max. absolute pressure" }, { 0x18, "Min. Relativdruck", "Min. relative pressure" },
	{ 0x19, "Max. Relativdruck", "Max. relative pressure" }, { 0x1A, "Differenzdruck", "Differential pressure" },
	{ 0x1B, "Min. Differenzdruck", "Min. differential pressure" },
	{ 0x1C, "Max. Differenzdruck", "Max. differential pressure" },
	{ 0x1E, "Leitfähigkeit (Flüssigkeit)", "Conductivity (liquid)" },
	{ 0x1F, "Widerstand (Flüssigkeit)", "Resistivity (liquid)" }, { 0x20, "Salinität", "Salinity" },
	{ 0x21, "Filtrattrockenrückstand", "Total dissolved solids" },
	{ 0x22, "Leitwert (Flüssigkeit)", "Conductance (liquid)" },
	{ 0x23, "Spezifischer Widerstand", "Specific resistance" }, { 0x28, "pH-Wert", "pH value" },
	{ 0x29, "Redoxpotential", "Redox potential" },
	{ 0x2A, "Redoxpotential (Wasserstoffelektrode)", "Redox potential (hydrogen electrode)" },
	{ 0x2B, "rH-Wert", "rH value" }, { 0x32, "O2-Partialdruck gelöst", "Dissolved O2 partial pressure" },
	{ 0x33, "O2-Konzentration gelöst", "Dissolved O2 concentration" },
	{ 0x34, "O2-Sättigung gelöst", "Dissolved O2 saturation" },
	{ 0x35, "O2-Partialdruck gasförmig", "Gaseous O2 partial pressure" },
	{ 0x36, "O2-Konzentration gasförmig", "Gaseous O2 concentration" },
	{ 0x3C, "CO-Konzentration", "CO concentration" }, { 0x3D, "CO2-Konzentration", "CO2 concentration" },
	{ 0x46, "Abstand", "Distance" }, { 0x47, "Höhe", "Height" }, { 0x48, "Füllstand", "Level" },
	{ 0x64, "Frequenz", "Frequency" }, { 0x65, "Drehzahl", "Speed" }, { 0x66, "Zähler", "Counter" },
	{ 0x67, "Impulse", "Pulses" }, { 0x68, "Leistung", "Power" }, { 0x69, "Gewicht", "Weight" },
	{ 0x6E, "Mittelwert Absolutdruck", "Mean absolute pressure" },
	{ 0x6F, "Mittelwert Relativdruck", "Mean relative pressure" }, { 0x78, "Geschwindigkeit", "Velocity" },
	{ 130, "Lichtstrom", "Luminous flux" }, { 133, "Lichtstärke", "Luminous intensity" },
	{ 0x8C, "Strömung", "Flow" }, { 0xA0, "Strom", "Current" }, { 0xB4, "Spannung", "Voltage" },
	{ 0xBF, "Lautstärkepegel", "Sound level" }, { 0xC2, "Kraft", "Force" },
	{ 0xC8, "Widerstand", "Resistance" }, { 0xDC, "Leitwert", "Conductance" },
	{ 0xDD, "Leitfähigkeit", "Conductivity" }, { 0xDF, "Windrichtung", "Wind direction" },
	{ 0xE1, "Kohlenoxyhämoglobin", "Carboxyhaemoglobin" },
	{ 239, "Schnittstellenbetrieb", "Interface mode" }, { 1000, "Zeit", "Time" },
	{ -1, 0, 0 } };

static const struct text statusmeldungen[] = {  /* bit numbers of EASYBUSCommands SystemZustand */
	{ 0, "Max-Alarm", "Max alarm" }, { 1, "Min-Alarm", "Min alarm" },
	{ 2, "Darstellbarer Bereich überschritten", "Display range exceeded" },
	{ 3, "Darstellbarer Bereich unterschritten", "Below display range" },
	{ 7, "Messbereich überschritten", "Measuring range exceeded" },
	{ 8, "Messbereich unterschritten", "Below measuring range" },
	{ 9, "Sensorfehler", "Sensor error" }, { 11, "Systemfehler", "System error" },
	{ 12, "Berechnung nicht möglich", "Calculation not possible" },
	{ 14, "Batterie schwach", "Low battery" },
	{ -1, 0, 0 } };

static const struct text fehlermeldungen[] = {  /* ManagedEASYBus eEASYBusFehlerMeldungen */
	{ 0, "Kein Fehler", "No error" },
	{ -1, "Ungültige oder nicht unterstützte Portnummer", "Invalid or unsupported port number" },
	{ -2, "Port bereits geöffnet", "Port already open" }, { -3, "Port nicht bereit", "Port not ready" },
	{ -4, "Kann keine Warteschlangen einrichten", "Cannot set up queues" },
	{ -5, "Fehler in Standardparametern", "Error in default parameters" },
	{ -6, "Pegelwandler wird nicht unterstützt oder ist ungültig", "Level converter not supported or invalid" },
	{ -10, "Hardware nicht vorhanden", "Hardware not present" },
	{ -11, "Ungültige Bytegröße", "Invalid byte size" },
	{ -12, "Nicht unterstützte Baudrate", "Unsupported baud rate" },
	{ -13, "Break-Zustand erkannt", "Break detected" }, { -14, "Rahmenfehler erkannt", "Framing error detected" },
	{ -15, "Zeichenpuffer-Überlauf", "Character buffer overflow" },
	{ -16, "Eingangspuffer-Überlauf", "Input buffer overflow" },
	{ -17, "Paritätsfehler erkannt", "Parity error detected" },
	{ -20, "Konnte DCB nicht bilden", "Could not build the DCB" },
	{ -21, "Konnte Schnittstelle nicht initialisieren", "Could not initialise the interface" },
	{ -22, "Konnte Nachricht nicht senden", "Could not send the message" },
	{ -23, "Sensormodul antwortet nicht", "Sensor module does not answer" },
	{ -24, "Falsche Nachrichtenlänge", "Wrong message length" }, { -25, "CRC-Code falsch", "Wrong CRC code" },
	{ -26, "Rückgelesene Adresse falsch", "Address read back is wrong" },
	{ -27, "Konnte Port nicht schließen", "Could not close the port" }, { -28, "Testcode", "Test code" },
	{ -29, "Echodaten nicht identisch", "Echo data not identical" },
	{ -30, "Übergebener Code ungültig", "Code passed is invalid" },
	{ -31, "Übertragungsfehler: Dezimalpunkt-Information ungültig", "Transmission error: decimal point information invalid" },
	{ -32, "Übertragungsfehler: F-Feld nicht korrekt", "Transmission error: F field not correct" },
	{ -33, "Wert außerhalb des gültigen Bereichs", "Value out of the valid range" },
	{ -34, "Keine Echodaten empfangen", "No echo data received" },
	{ -35, "Echodaten unvollständig", "Echo data incomplete" },
	{ -36, "Rückgabewert ist Fehlercode", "Return value is an error code" },
	{ -37, "Konnte Nachricht nicht senden (CTS-Timeout)", "Could not send the message (CTS timeout)" },
	{ -38, "Negative Quittung vom Sensormodul", "Negative acknowledge from the sensor module" },
	{ -39, "Kontrollcode F2 nicht korrekt", "Control code F2 not correct" },
	{ -40, "Nachrichtenlängen-Bits nicht korrekt", "Message length bits not correct" },
	{ -41, "Empfangene Daten im gesperrten Wertebereich", "Received data in the blocked value range" },
	{ -42, "Übertragungsfehler: CRC-Code bei Echodaten falsch", "Transmission error: wrong CRC code in echo data" },
	{ -43, "Konnte Nachricht nicht senden (CTS wechselt)", "Could not send the message (CTS changes)" },
	{ -44, "Gesendeter Wert ungleich empfangenem Wert, CRC ist OK", "Value sent differs from value received, CRC is OK" },
	{ -45, "Mehr als 240 Sensormodule vorhanden", "More than 240 sensor modules present" },
	{ -46, "Anzahl der zu lesenden Daten überschreitet den Maximalwert", "Number of data to read exceeds the maximum" },
	{ -47, "Systeminitialisierung fehlerhaft", "System initialisation failed" },
	{ -48, "Unerwartete Antwort", "Unexpected answer" }, { -51, "Modem antwortet nicht", "Modem does not answer" },
	{ -52, "Modemantwort fehlerhaft", "Faulty modem answer" },
	{ -53, "Es konnte keine Verbindung aufgebaut werden", "No connection could be made" },
	{ -54, "Es konnte keine Verbindung aufgebaut werden, Timeout beim Wählversuch", "No connection could be made, timeout while dialling" },
	{ -55, "Zustand der Modemverbindung kann nicht festgestellt werden", "State of the modem connection cannot be determined" },
	{ -56, "Fehler beim Empfang der Passwortanforderung", "Error receiving the password request" },
	{ -57, "Passwort eingeben", "Enter the password" },
	{ -58, "Modemfehler bei Passworteingabe", "Modem error at password entry" },
	{ -59, "Passworteingabe war falsch", "Password entry was wrong" },
	{ -60, "Problem beim Verbindungsaufbau mit dem Modem", "Problem connecting to the modem" },
	{ -61, "Antwort kann nicht dekodiert werden", "Answer cannot be decoded" },
	{ -62, "DLL-Initialisierungsfehler: ungültiger Zugriff auf Speicherstelle", "DLL initialisation error: invalid memory access" },
	{ -70, "EBW240: Break oder Überlast erkannt", "EBW240: break or overload detected" },
	{ -71, "Pegelwandler: Überlast erkannt", "Level converter: overload detected" },
	{ -72, "Antwort sind Echodaten", "Answer is echo data" }, { -253, "Nicht initialisiert", "Not initialised" },
	{ -254, "Fehlermeldung ohne Text", "Error message without text" },
	{ -255, "Unbekannter Fehlercode", "Unknown error code" },
	{ 1000, "Datenaufzeichnung gestartet", "Data recording started" },
	{ 1001, "Datenaufzeichnung gestoppt", "Data recording stopped" },
	{ 1100, "Programm gestartet", "Program started" }, { 1101, "Programm beendet", "Program ended" },
	{ 2000, "Keine Daten vorhanden", "No data available" },
	{ 2001, "Daten noch nicht eingelesen", "Data not read yet" },
	{ 2002, "Zykluszeit wurde nicht eingehalten", "Cycle time was not kept" },
	{ 2003, "Befehlsüberlauf", "Command overflow" },
	{ -1000, 0, 0 } };

static const struct text geraetefehler[] = {  /* EASYBUSCommands EasyBusKonstanten, device error codes */
	{ 16352, "Messbereich überschritten", "Measuring range exceeded" },
	{ 16353, "Messbereich unterschritten", "Below measuring range" },
	{ 16362, "Wert konnte nicht berechnet werden", "Value could not be calculated" },
	{ 16363, "Messgerät defekt", "Measuring device defective" },
	{ 16364, "Batterie leer", "Battery empty" }, { 16365, "Sensor defekt", "Sensor defective" },
	{ 16366, "Aufzeichnungsfehler (EEPROM)", "Recording error (EEPROM)" },
	{ 16367, "EEPROM-Checksumme falsch", "EEPROM checksum wrong" },
	{ 16383, "Systemneustart", "System restart" }, { 16384, "Datenzeiger-Fehler", "Data pointer error" },
	{ 16385, "Markierungsfehler, Daten ungültig", "Marking error, data invalid" },
	{ 16386, "Daten ungültig", "Data invalid" },
	{ -1, 0, 0 } };

static const struct { int typ; const char *name; } typen[] = {  /* ManagedEASYBus eGeräteTyp, ID >> 20 */
	{ 0x000, "EBT" }, { 0x002, "EASYLog 40k" }, { 0x012, "MINILOG" }, { 0x020, "EBH" },
	{ 0x021, "EBH HC1000" }, { 0x022, "EASYLog 24RF" }, { 0x023, "EASYLog 80CL" }, { 0x025, "EBHT" },
	{ 0x030, "EBF" }, { 0x032, "EASYLog 40IMP" }, { 0x037, "EBG CO2" }, { 0x038, "EBG CO" },
	{ 0x052, "EASYLog 24RFT" }, { 0x058, "EB 3000" }, { 0x060, "EBN" }, { 0x062, "EASYLog NS" },
	{ 0x071, "GIR 230" }, { 0x072, "EASYLog 20K" }, { 0x076, "GIA 2000" }, { 0x077, "GIR 2000 Pt" },
	{ 0x078, "GIR 2002" }, { 0x079, "GIA 20EB" }, { 0x080, "EBB IN" }, { 0x082, "EASYLog 40B IN" },
	{ 0x090, "EBB OUT" }, { 0x092, "EASYLog" }, { 0x500, "BUS-T0" }, { 0x502, "BUS-LT0" },
	{ 0x522, "BUS-L0F" }, { 0x525, "BUS-TF" }, { 0x552, "BUS-LTF" }, { 0x558, "BUS-DAG 30B0" },
	{ 0x562, "BUS-L0 2" }, { 0x564, "BUS-AUF" }, { 0x592, "BUS-L" }, { 0x601, "HND P105" },
	{ 0x602, "HND P12x" }, { 0x603, "HND T115" }, { 0x605, "HND F115" }, { 0x606, "HND C105" },
	{ 0x607, "HND C110" }, { 0x609, "HND R105" }, { 0x614, "HND T215" }, { 0x615, "HND F215" },
	{ 0x616, "HND P210" }, { 0x617, "HND P23x" }, { 0x622, "HND P215" }, { 0x623, "HND T110" },
	{ 0x624, "HND T105" }, { 0x625, "HND T205" }, { 0x627, "HND F105" }, { 0x628, "HND F205" },
	{ 0x629, "HND P210 v2" }, { 0x630, "HND P215 v2" }, { 0x631, "HND P105 v2" }, { 0x632, "HND P12x v2" },
	{ 0x633, "HND P23x v2" }, { 0x414, "CTH 6450" }, { 0x416, "CPH 6200" }, { 0x422, "CPH 6200 D" },
	{ 0x425, "CTH 6200" }, { 0x426, "CTH 6200 D" }, { 0x429, "CPH 6200 S1" }, { 0x430, "CPH 6200 S2" },
	{ 0x441, "CPH 6300 S1" }, { 0x442, "CPH 6300 S2" }, { 0x480, "CPA 2500" }, { 0x301, "GALRERIO 3110" },
	{ 0x302, "GALRERIO 3160" }, { 0x303, "GALRERIO 3230" }, { 0x304, "GALRERIO 3310" }, { 0x305, "GALRERIO 3330" },
	{ 0x306, "GALRERIO 3410" }, { 0x307, "GALRERIO 3430" }, { 0x308, "GALRERIO 3510" }, { 0x309, "GALRERIO 3520" },
	{ 0x310, "GALRERIO 3610" }, { 0x311, "GALRERIO 3630" }, { 0x312, "GALRERIO 3690" }, { 0x313, "GALRERIO 3691" },
	{ 0x314, "GALRERIO 3250" }, { 0x315, "GALRERIO 3350" }, { 0x316, "GALRERIO 3150" }, { 0x317, "GALRERIO 3180" },
	{ 0x318, "GALRERIO 3450" }, { 0x319, "GALRERIO 3550" }, { 0x320, "GALRERIO 3650" }, { 0x321, "GALRERIO 3695" },
	{ 0x322, "GALRERIO 3155" }, { 0x323, "GALRERIO 3210" }, { 0x324, "GALRERIO 3710" }, { 0x325, "GALRERIO 3750" },
	{ 0x326, "GALRERIO 3755" }, { 0x327, "GALRERIO 3830" }, { 0x328, "GALRERIO 3850" }, { 0x329, "GALRERIO 3151" },
	{ 0x330, "GALRERIO 3156" }, { 0x331, "GALRERIO 3111" }, { 0x332, "GALRERIO 3161" }, { 0x333, "GALRERIO 3181" },
	{ 0x334, "GALRERIO 3531" }, { 0x335, "GALRERIO 3551" }, { 0x336, "GALRERIO 2710" }, { 0x337, "GALRERIO 5530" },
	{ 0x338, "GALRERIO 5550" }, { 0x339, "GALRERIO 3851" }, { 0x340, "GALRERIO 5130" }, { 0x341, "GALRERIO 5150" },
	{ 0x342, "GALRERIO 5155" }, { 0x344, "GALRERIO 5430" }, { 0x345, "GALRERIO 5450" }, { 0x346, "GALRERIO 3431" },
	{ 0x347, "GALRERIO 3451" }, { 0x349, "GFTB 200" }, { 0x350, "GFTB 100" }, { 0x351, "GCO 100" },
	{ 0x352, "GLF 100" }, { 0x353, "GLF 100RW" }, { 0x370, "SL pH" }, { 0x371, "SL PTeco" },
	{ 0x372, "SL P" }, { 0x373, "SL C" }, { 0x380, "GDUSB 1000" }, { 0x381, "T Logg" },
	{ -1, 0 } };

/* copies the text of a code as Latin-1 (the source is UTF-8) and returns its length */
static int ausgeben(const struct text *t, int code, int sprache, int ende, unsigned char *ziel)
{
	for (; t->code != ende; t++)
		if (t->code == code) {
			const unsigned char *s = (const unsigned char *)(sprache ? t->englisch : t->deutsch);
			int n = 0;
			for (; *s; s++)
				if (*s == 0xC2 || *s == 0xC3)
					ziel[n] = (unsigned char)((*s == 0xC3 ? 0xC0 : 0x80) | (s[1] & 0x3F)), s++, n++;
				else
					ziel[n++] = *s;
			ziel[n] = 0;
			return n;
		}
	ziel[0] = 0;
	return 0;
}

EBAPI short GetType(unsigned int IDNumber, unsigned char *TypeString)
{
	for (int j = 0; typen[j].name; j++)
		if ((unsigned int)typen[j].typ == IDNumber >> 20) {
			strcpy((char *)TypeString, typen[j].name);
			return (short)strlen(typen[j].name);
		}
	TypeString[0] = 0;
	return 0;
}

EBAPI unsigned char GetUnit(short UnitValue, unsigned char *UnitString)
{
	return (unsigned char)ausgeben(einheiten, UnitValue & 0xFFF, (UnitValue >> 12) & 0xF, -1, UnitString);
}

EBAPI unsigned char GetMeasurement(short MeasureValue, unsigned char *MeasurementString)
{
	return (unsigned char)ausgeben(messarten, MeasureValue & 0xFFF, (MeasureValue >> 12) & 0xF, -1, MeasurementString);
}

EBAPI short GetStatusMessage(int StatusCode, unsigned char *StatusMessage)
{
	return (short)ausgeben(statusmeldungen, StatusCode & 0xFFF, (StatusCode >> 12) & 0xF, -1, StatusMessage);
}

/* the language may be added (EASYBUSFunctions) or subtracted (EASYBUSCommands): the nearest multiple of 0x1000 */
EBAPI unsigned char GetErrorMessageRet(short RetValue, unsigned char *MessageString)
{
	int sprache = (int)lround(RetValue / 4096.0), code = RetValue - sprache * 4096;
	int n = ausgeben(fehlermeldungen, code, abs(sprache), -1000, MessageString);
	return (unsigned char)(n ? n : ausgeben(fehlermeldungen, -255, abs(sprache), -1000, MessageString));
}

EBAPI unsigned char GetErrorMessageFL(double FKValue, unsigned char *MessageString)
{
	int wert = (int)lround(FKValue), sprache = wert >= 16352 ? (wert - 16352) / 4096 : 0;
	int n = ausgeben(geraetefehler, wert - sprache * 4096, sprache, -1, MessageString);
	return (unsigned char)(n ? n : ausgeben(fehlermeldungen, -255, sprache, -1000, MessageString));
}
