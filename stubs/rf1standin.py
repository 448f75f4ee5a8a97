#!/usr/bin/env python3
"""Stand-in for the RF1 radio module and its radio sensors (stubs/, no product code).

A plain replacement for the radio hardware that RF1Kommunikation talks to: it links a
pseudo-terminal as COM<n> in the given folder, as stubs/busstandin.py does (whose port
class it reuses), and answers the RF1 frames the code sends (RF1Message.cs) for a few
radio sensors. Python 3, standard library only.

    python3 stubs/rf1standin.py FOLDER PORT SERIAL=VALUE[,VALUE...] ...
    python3 stubs/rf1standin.py /tmp/rf1 3 1001=23.45,55.2 1002=19.8

Each SERIAL (decimal) is a sensor with one channel per VALUE (0.00 to 655.35, sent as
hundredths). Frame: CC | source (4 bytes, big-endian) | destination (4) | length =
payload + 17 | payload (payload[0] = command) | 16 bytes signal, battery, CPU
temperature, send time (8 bytes), FF... | checksum (two's complement of the byte sum).
Answers: 05 read value -> FA [channel, lo, hi]; 06 write switch parameters -> F9 with
them; 07 read switch parameters -> F8 with those last written. A frame to a serial that
is not here gets no answer. The line "ready COMn" on stdout tells that the link exists;
SIGTERM or SIGINT stops it and removes the link.
"""
import datetime
import os
import select
import signal
import sys

sys.dont_write_bytecode = True      # no __pycache__ beside the stubs
import busstandin

START = 0xCC
MESSWERT_ANFORDERN, PARAMETER_SCHREIBEN, PARAMETER_LESEN = 0x05, 0x06, 0x07
SENSOR_MESSWERT, SENSOR_PARAMETER, SENSOR_PARAMETER_BESTAETIGT = 0xFA, 0xF8, 0xF9
SIGNAL, BATTERIE, TEMPERATUR = 100, 150, 182      # -80 dBm, 3.0 V, 23.7 degrees C


def pruefsumme(daten):
    return (-sum(daten)) & 0xFF


def sendezeit():
    """Send time as the 64-bit DateTime data (ticks, kind UTC), big-endian."""
    jetzt = datetime.datetime.utcnow() - datetime.datetime(1, 1, 1)
    ticks = (jetzt.days * 86400 + jetzt.seconds) * 10 ** 7 + jetzt.microseconds * 10
    return (ticks | 1 << 62).to_bytes(8, "big")


def rahmen(quelle, ziel, nutzdaten):
    anhang = bytes([SIGNAL, BATTERIE, TEMPERATUR]) + sendezeit() + b"\xFF" * 5
    r = (bytes([START]) + quelle.to_bytes(4, "big") + ziel.to_bytes(4, "big")
         + bytes([len(nutzdaten) + 17]) + bytes(nutzdaten) + anhang)
    return r + bytes([pruefsumme(r)])


class Sensor:
    def __init__(self, angabe):
        serie, _, werte = angabe.partition("=")
        self.serie = int(serie)
        self.werte = [int(round(float(w) * 100)) for w in werte.split(",")]
        # switch parameters per channel: the 11 bytes after command and channel, as written
        self.parameter = [bytes(11) for _ in self.werte]

    def antwort(self, nutzdaten):
        kommando, kanal = nutzdaten[0], nutzdaten[1] if len(nutzdaten) > 1 else 0
        if kanal >= len(self.werte):
            return None
        if kommando == MESSWERT_ANFORDERN:
            w = self.werte[kanal]
            return [SENSOR_MESSWERT, kanal, w & 0xFF, w >> 8]
        if kommando == PARAMETER_SCHREIBEN and len(nutzdaten) >= 13:
            self.parameter[kanal] = bytes(nutzdaten[2:13])
            return [SENSOR_PARAMETER_BESTAETIGT, kanal] + list(self.parameter[kanal])
        if kommando == PARAMETER_LESEN:
            return [SENSOR_PARAMETER, kanal] + list(self.parameter[kanal])
        return None


class Funkmodul(busstandin.Port):
    """The radio module on one port: the pty and link of the bus stand-in, RF1 frames."""

    def __init__(self, ordner, nummer, sensoren):
        super().__init__(ordner, nummer, [])
        self.sensoren = {s.serie: s for s in sensoren}

    def lesen(self):
        try:
            self.puffer += os.read(self.master, 256)
        except (BlockingIOError, OSError):
            return
        while True:
            anfang = self.puffer.find(bytes([START]))
            if anfang < 0:
                self.puffer = b""
                return
            b = self.puffer = self.puffer[anfang:]
            if len(b) < 10 or len(b) < 10 + b[9]:
                return
            r, self.puffer = b[:10 + b[9]], b[10 + b[9]:]
            if b[9] < 18 or r[-1] != pruefsumme(r[:-1]):
                self.puffer = r[1:] + self.puffer     # no frame here: look for the next start
                continue
            quelle, ziel = int.from_bytes(r[1:5], "big"), int.from_bytes(r[5:9], "big")
            sensor = self.sensoren.get(ziel)
            antwort = sensor.antwort(r[10:-17]) if sensor else None
            if antwort:
                os.write(self.master, rahmen(ziel, quelle, antwort))


def main():
    if len(sys.argv) < 4:
        sys.exit(__doc__)
    ordner = sys.argv[1]
    os.makedirs(ordner, exist_ok=True)
    modul = Funkmodul(ordner, int(sys.argv[2]), [Sensor(a) for a in sys.argv[3:]])
    laufen = [True]

    def stopp(*_):
        laufen[0] = False
    signal.signal(signal.SIGTERM, stopp)
    signal.signal(signal.SIGINT, stopp)
    print("ready COM%d" % modul.nummer, flush=True)
    try:
        while laufen[0]:
            try:
                bereit, _, _ = select.select([modul.master], [], [], 0.2)
            except InterruptedError:
                continue
            if bereit:
                modul.lesen()
    finally:
        modul.schliessen()


if __name__ == "__main__":
    main()
