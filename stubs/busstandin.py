#!/usr/bin/env python3
"""Stand-in for the EASYBus and its measuring modules (stubs/, no product code).

A plain replacement for the serial bus hardware: it opens one pseudo-terminal per port,
links it as COM<n> in the given folder (Mono's SerialPort and stubs/easyb32e.c open
"COM<n>" in the working folder) and answers the bus protocol as ManagedEASYBus
speaks it (frames of 3-byte groups, CRC, data words, F-codes) for a few simulated
modules per port. Python 3, standard library only.

    python3 stubs/busstandin.py FOLDER PORT:MODULES ...
    python3 stubs/busstandin.py /tmp/bus 1:T,H,E 2:

MODULES is a comma-separated list, empty for a port without modules:
  T  temperature module, degrees Celsius, one decimal, value moves with time, display range -25 to 100
  H  humidity module, % r.h., one decimal, value above its high alarm limit (status MaxAlarm), display range 0 to 100
  E  temperature module that reports the device error code 16365 (sensor error), display range -25 to 100
Modules get the bus addresses 1, 2, ... on each port. The line "ready COM1 ..." on stdout
tells that the links exist. SIGTERM or SIGINT stops it and removes the links.
"""
import math
import os
import select
import signal
import sys
import time
import tty

# kind: (device type in the serial number, measurement type, unit, decimals, base value,
#        swing, alarm low, alarm high, program id, name, display range low, display range high)
ARTEN = {
    "T": (0x000, 0x01, 0x01, 1, 21.5, 2.0, 5.0, 35.0, 0x01, "Temperatur", -25.0, 100.0),
    "H": (0x020, 0x0A, 0x0A, 1, 50.0, 5.0, 20.0, 40.0, 0x01, "Feuchte", 0.0, 100.0),
    "E": (0x025, 0x01, 0x01, 1, 0.0, 0.0, 0.0, 50.0, 0x53, "Fehlermodul", -25.0, 100.0),
}
FEHLER_SENSOR = 16365      # device error code "sensor error" (EASYBUSCommands EasyBusKonstanten.Fehler9)
STATUS_MAX, STATUS_MIN, STATUS_SENSOR = 0x0001, 0x0002, 0x0400   # ManagedEASYBus eStatusFlags


def crc(b0, b1):
    """Check byte of a group: 0xFF minus CRC-8 (polynomial 0x07) of the two raw bytes."""
    c = (b0 << 8) | b1
    for _ in range(16):
        c = ((c << 1) ^ 0x0700) if c & 0x8000 else (c << 1)
        c &= 0xFFFF
    return 0xFF - (c >> 8)


def gruppe(hoch, tief):
    """A group [0xFF - hoch, tief, check] for a logical first byte hoch."""
    b0 = 0xFF - (hoch & 0xFF)
    return bytes([b0, tief & 0xFF, crc(b0, tief & 0xFF)])


def wort(w):
    return gruppe(w >> 8, w & 0xFF)


def wert_wort(wert, dp):
    """2-byte value: decimal position in bits 15-14, digits + 2048 in bits 13-0."""
    return (dp << 14) | ((int(round(wert * 10 ** dp)) + 2048) & 0x3FFF)


class Modul:
    def __init__(self, art, port, nummer):
        (self.typ, self.messart, self.einheit, self.dp, self.basis, self.schwung,
         self.alarm_min, self.alarm_max, self.programm, self.name, self.anzeige_min, self.anzeige_max) = ARTEN[art]
        self.art = art
        # serial number: device type in the top 12 bits, then port and module number as
        # decimal digits (the search tries the digits 0-9 per nibble)
        self.serie = (self.typ << 20) | int("%02d%03d" % (port % 100, nummer), 16)
        self.adresse = nummer
        self.abgekoppelt = False      # parked at 251: takes no part in the search

    def wert(self):
        return self.basis + self.schwung * math.sin(time.time() / 20.0)

    def status(self):
        if self.art == "E":
            return STATUS_SENSOR
        w = self.wert()
        return (STATUS_MAX if w > self.alarm_max else 0) | (STATUS_MIN if w < self.alarm_min else 0)

    def wert_wort(self):
        if self.art == "E":
            return (self.dp << 14) | FEHLER_SENSOR
        return wert_wort(self.wert(), self.dp)

    def passt(self, muster):
        """Search pattern: a nibble 0xF matches any digit."""
        for i in range(8):
            n = (muster >> (28 - 4 * i)) & 0xF
            if n != 0xF and n != (self.serie >> (28 - 4 * i)) & 0xF:
                return False
        return True

    def kopf(self, adresse, befehl, dlc):
        prio = 0x08 if self.status() & (STATUS_MAX | STATUS_MIN) else 0
        return gruppe(adresse, (befehl << 4) | prio | (dlc << 1) | 1)

    def antwort(self, adresse, befehl, fcode, zahl):
        """Reply of this module to a request, None when it answers nothing."""
        if befehl == 0x0:                                   # read value
            return self.kopf(adresse, 0x0, 1) + wort(self.wert_wort())
        if befehl == 0x3:                                   # system status
            return self.kopf(adresse, 0x3, 1) + wort(self.status())
        if befehl in (0xC, 0xD, 0xE):                       # serial, assign address, search
            return self.kopf(adresse, befehl, 2) + wort(self.serie >> 16) + wort(self.serie & 0xFFFF)
        if befehl != 0xF:
            return gruppe(adresse, 0x51)                    # no acknowledge
        w = None
        if fcode == 0x02:
            w = wert_wort(self.alarm_min, self.dp)
        elif fcode == 0x03:
            w = wert_wort(self.alarm_max, self.dp)
        elif fcode == 0xC8:
            w = wert_wort(self.anzeige_min, self.dp)
        elif fcode == 0xC9:
            w = wert_wort(self.anzeige_max, self.dp)
        elif fcode in (0xC7, 0xB4):
            w = self.messart
        elif fcode in (0xCA, 0xB2):
            w = self.einheit
        elif fcode == 0xD0:
            w = 0x0101                                      # one channel, consecutive addresses
        elif 0x90 <= fcode <= 0x97:
            text = self.name.encode("latin-1").ljust(16, b"\0")
            i = 2 * (fcode - 0x90)
            w = (text[i + 1] << 8) | text[i]
        elif fcode == 0xFE:
            w = (31 << 8) | self.programm                    # version 3.1, program id
        if w is None:
            return gruppe(adresse, 0x51)
        return self.kopf(adresse, 0xF, 2) + gruppe(fcode, 0) + wort(w)


class Port:
    def __init__(self, ordner, nummer, arten):
        self.nummer = nummer
        self.module = [Modul(a, nummer, i + 1) for i, a in enumerate(arten)]
        self.master, self.slave = os.openpty()
        tty.setraw(self.slave)                 # no echo of the replies before a client sets it
        os.set_blocking(self.master, False)
        self.link = os.path.join(ordner, "COM%d" % nummer)
        if os.path.lexists(self.link):
            os.remove(self.link)
        os.symlink(os.ttyname(self.slave), self.link)
        self.puffer = b""
        self.zeit = 0.0

    def schliessen(self):
        if os.path.islink(self.link):
            os.remove(self.link)
        os.close(self.master)
        os.close(self.slave)

    def lesen(self):
        try:
            daten = os.read(self.master, 256)
        except (BlockingIOError, OSError):
            return
        if time.time() - self.zeit > 0.2:      # a torn frame is dropped after a pause
            self.puffer = b""
        self.zeit = time.time()
        self.puffer += daten
        while len(self.puffer) >= 3:
            b = self.puffer
            if b[2] != crc(b[0], b[1]):
                self.puffer = b[1:]
                continue
            laenge = 3 * (((b[1] >> 1) & 3) + 1)
            if len(b) < laenge:
                return
            rahmen, self.puffer = b[:laenge], b[laenge:]
            if rahmen[1] & 1 == 0:             # a request of the master
                antwort = self.anfrage(rahmen)
                if antwort:
                    os.write(self.master, antwort)

    def anfrage(self, r):
        adresse = 0xFF - r[0]
        befehl = r[1] >> 4
        fcode = 0xFF - r[3] if befehl == 0xF and len(r) >= 6 else None
        zahl = None
        if len(r) >= 9:
            zahl = ((0xFF - r[3]) << 24) | (r[4] << 16) | ((0xFF - r[6]) << 8) | r[7]
        if adresse in (252, 253, 254):         # nodes, programmer, master: none here
            return None
        if befehl == 0xF and fcode == 0xF0:    # reset: parked modules rejoin the search
            for m in self.module:
                if adresse == 255 or m.adresse == adresse:
                    m.abgekoppelt = False
            return None
        if befehl == 0xD:                      # assign address, the module is chosen by serial
            for m in self.module:
                if m.serie == zahl:
                    if adresse == 251:
                        m.abgekoppelt = True
                    else:
                        m.adresse, m.abgekoppelt = adresse, False
                    return m.antwort(adresse, befehl, fcode, zahl)
            return None
        if adresse == 255:
            if befehl != 0xE:
                return None
            antworten = [m.antwort(m.adresse, befehl, fcode, zahl)
                         for m in self.module if not m.abgekoppelt and m.passt(zahl)]
        else:
            antworten = [m.antwort(adresse, befehl, fcode, zahl)
                         for m in self.module if m.adresse == adresse]
        antworten = [a for a in antworten if a]
        if len(antworten) <= 1:
            return antworten[0] if antworten else None
        # several modules talk at once: the line carries the AND of their bytes
        laenge = min(len(a) for a in antworten)
        mix = bytearray(laenge)
        for i in range(laenge):
            mix[i] = 0xFF
            for a in antworten:
                mix[i] &= a[i]
        if all(mix[i + 2] == crc(mix[i], mix[i + 1]) for i in range(0, laenge, 3)):
            mix[-1] ^= 0xFF                    # the collision always shows as a check error
        return bytes(mix)


def main():
    if len(sys.argv) < 3:
        sys.exit(__doc__)
    ordner = sys.argv[1]
    os.makedirs(ordner, exist_ok=True)
    ports = []
    for angabe in sys.argv[2:]:
        nummer, _, arten = angabe.partition(":")
        ports.append(Port(ordner, int(nummer), [a for a in arten.split(",") if a]))
    laufen = [True]

    def stopp(*_):
        laufen[0] = False
    signal.signal(signal.SIGTERM, stopp)
    signal.signal(signal.SIGINT, stopp)
    print("ready " + " ".join("COM%d" % p.nummer for p in ports), flush=True)
    try:
        while laufen[0]:
            try:
                bereit, _, _ = select.select([p.master for p in ports], [], [], 0.2)
            except InterruptedError:
                continue
            for p in ports:
                if p.master in bereit:
                    p.lesen()
    finally:
        for p in ports:
            p.schliessen()


if __name__ == "__main__":
    main()
