/*
 * Tests the RF1 radio driver against a Python script that answers on a serial port. FunkModul
 * starts that script, writes an RF1.XML with two sensors, switches the working folder and opens
 * the port, and its Dispose undoes those steps. Most tests then call Sysinit, trigger a request,
 * and block in Warten until one of RF1's events arrives, whose sender carries the message and its
 * value. The frame test writes its own helper script to send hand-made frames, and the last two
 * tests read a minimal RF1.XML without opening any port.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;
using EASYBUSCommands;
using RF1Kommunikation;

public class RF1Tests
{
    /// <summary>
    /// Passed both to the script and to EBOpenCom, and it returns as the first field of each
    /// found-module message.
    /// </summary>
    const short Port = 7;

    // The RF1 radio module of stubs/rf1standin.py on COM7 in a folder of its own, which is the
    // working folder while it runs (SerialPort opens COM7 there), with the RF1.XML the caller
    // hands to RF1: sensor 1001 with a temperature and a humidity channel, sensor 1002 with one.
    sealed class FunkModul : IDisposable
    {
        readonly Process standIn;
        /// <summary>
        /// Taken when the object is built, before the constructor changes the working folder, so
        /// that Dispose can restore it.
        /// </summary>
        readonly string altesVerzeichnis = Environment.CurrentDirectory;
        public readonly string Ordner = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public readonly RF1 RF1;

        public FunkModul()
        {
            string stubs = Path.GetDirectoryName(typeof(RF1Tests).Assembly.Location);
            while (!File.Exists(Path.Combine(stubs, "stubs", "rf1standin.py"))) stubs = Path.GetDirectoryName(stubs);
            // Arguments: the folder, the port, and each sensor with its values; 1001 answers 23.45
            // and 55.2, and 1002 answers 19.8.
            standIn = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(stubs, "stubs", "rf1standin.py")}\" \"{Ordner}\" {Port} 1001=23.45,55.2 1002=19.8")
            { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the script reports ready; only then is RF1.XML written into the folder,
            // which this code does not create itself.
            Assert.StartsWith("ready", standIn.StandardOutput.ReadLine());
            string xml = Path.Combine(Ordner, "RF1.XML");
            // Channel one of 1001 has an alarm maximum of 20, so its value 23.45 later shows up as
            // an alarm.
            File.WriteAllText(xml, "<WELVETOR_RF1_MODULE>" +
                "<RF1_MODUL SerienNummer=\"1001\" Kanahlzahl=\"2\">" + Kanal(1, 20) + Kanal(10, 90) + "</RF1_MODUL>" +
                "<RF1_MODUL SerienNummer=\"1002\" Kanahlzahl=\"1\">" + Kanal(1, 30) + "</RF1_MODUL>" +
                "</WELVETOR_RF1_MODULE>");
            Environment.CurrentDirectory = Ordner;
            RF1 = new RF1(xml);
            // A return of 0 from EBOpenCom counts as a successful open; any other value fails the
            // constructor.
            Assert.Equal(0, RF1.EBOpenCom(Port, 0, 0));
        }

        /// <summary>
        /// The same number is used for both Einheit and Messart; Kanal(1, 20) gives a 0 to 100
        /// channel whose alarm range ends at 20.
        /// </summary>
        static string Kanal(int art, int alarmMax) =>
            $"<KANAL Nummer=\"0\"><MEASURE Min=\"0\" Max=\"100\" Einheit=\"{art}\" Messart=\"{art}\"></MEASURE>" +
            $"<DISPLAY Min=\"0\" Max=\"100\" Einheit=\"{art}\" Messart=\"{art}\"></DISPLAY><ALARM Min=\"0\" Max=\"{alarmMax}\"></ALARM></KANAL>";

        public void Dispose()
        {
            RF1.Dispose();
            RF1.EBCloseCom();
            Environment.CurrentDirectory = altesVerzeichnis;
            // The script is killed and waited for before its folder is deleted, so it no longer
            // holds files in there.
            standIn.Kill();
            standIn.WaitForExit();
            Directory.Delete(Ordner, true);
        }
    }

    // waits for an event of RF1; its sender is object[] { RF1Message, value }
    static object[] Warten(Action<EventHandler> anmelden, Action auslösen)
    {
        object[] empfangen = null;
        var fertig = new ManualResetEventSlim();
        // The handler is added before the trigger so that a fast answer from another thread is not
        // missed; it stays subscribed after the wait.
        anmelden((s, e) => { empfangen = (object[])s; fertig.Set(); });
        auslösen();
        // Waits at most 5 s for the event; returns the sender as object[] of message and value.
        Assert.True(fertig.Wait(5000), "no answer from the radio module");
        return empfangen;
    }

    [Fact]
    public void Sysinit_FindetDieSensorenAusRF1XML()
    {
        using (var funk = new FunkModul())
        {
            var gefunden = new List<object[]>();
            funk.RF1.evh_FoundModule += (s, e) => gefunden.Add((object[])s);

            // Sysinit counts two modules but reports three entries: the second channel of 1001
            // gets address 2 with a negative count, and 1002 starts at address 11.
            Assert.Equal(2, funk.RF1.Sysinit());
            // COM port, address, serial number, channel count (negative for further channels)
            Assert.Equal(new[] { "7 1 1001 2", "7 2 1001 -2", "7 11 1002 1" },
                gefunden.ConvertAll(m => $"{m[0]} {m[1]} {m[2]} {m[4]}"));
        }
    }

    [Fact]
    public void MesswertEinlesenSenden_LiefertDenWertUndEBTransmitGibtIhnInDerFormDesTreibers()
    {
        using (var funk = new FunkModul())
        {
            funk.RF1.Sysinit();
            Thread.Sleep(600);      // values are asked for a while after the port is opened
            // Asks for channel 0 of sensor 1001, whose answer carries the script's first value,
            // 23.45.
            object[] messung = Warten(h => funk.RF1.evh_NeuenMesswertEmpfangen += h, () => funk.RF1.MesswertEinlesenSenden(1001, 0));
            Assert.Equal(23.45, (double)messung[1], 6);

            short prio = 0; double wert = 0; int nachkomma = 0;
            // Polls address 1 for up to 2 s until EBTransmit returns 0, meaning a message is
            // ready.
            Assert.True(SpinWait.SpinUntil(() => funk.RF1.EBTransmit(1, EBTransmitFunktion.TRANSMIT_GET_MESSAGE, ref prio, ref wert, ref nachkomma) == 0, 2000));
            Assert.Equal(23.45, wert, 6);
            // The last ref parameter gives the number of decimals: two, as in 23.45.
            Assert.Equal(2, nachkomma);
            Assert.Equal(1, prio);      // above the alarm maximum 20
            // the status word has the driver's bit for the max alarm (EASYBUSCommands SystemZustand)
            Assert.Equal(0, funk.RF1.EBTransmit(1, EBTransmitFunktion.TRANSMIT_GET_ALARM_TEST, ref prio, ref wert, ref nachkomma));
            Assert.Equal(1 << (int)SystemZustand.MaxAlarm, nachkomma);
        }
    }

    [Fact]
    public void MessUndSchaltParameter_WerdenGesetztUndZurückgelesen()
    {
        using (var funk = new FunkModul())
        {
            funk.RF1.Sysinit();
            // The acknowledgment is awaited before reading back, so the read sees the new values;
            // the last argument, 60000, returns as a measuring cycle of one minute, so it is given
            // in milliseconds.
            Warten(h => funk.RF1.evh_SensorQuitierungen += h,
                () => funk.RF1.MessUndSchaltParameterSetzen(1001, 0, true, 20.5, 0.5, true, false, 1.25, 60000));
            var antwort = (RF1Message)Warten(h => funk.RF1.evh_NeueSchaltParameterEmpfangen += h,
                () => funk.RF1.MessUndSchaltParameterLesen(1001))[0];

            Assert.Equal(1001u, antwort.QuellAdresse);
            Assert.True(antwort.AlarmAktiv);
            Assert.Equal(20.5, antwort.Alarm, 6);
            Assert.Equal(0.5, antwort.Hysterese, 6);
            Assert.True(antwort.AlarmArt);
            Assert.False(antwort.DeltaAktiv);
            Assert.Equal(1.25, antwort.DeltaWert, 6);
            Assert.Equal(TimeSpan.FromMinutes(1), antwort.MessZyklus);
        }
    }

    [Fact]
    public void EineSeriennummerOhneEintragInRF1XML_EndetImFehler()
    {
        using (var funk = new FunkModul())
        {
            funk.RF1.Sysinit();
            short prio = 0; double wert = 0; int serie = 4711;
            // A serial number missing from RF1.XML gives -23 from the address lookup and -1 from
            // the address calculation.
            Assert.Equal(-23, funk.RF1.EBTransmit(255, EBTransmitFunktion.ModuleAdressRecherchieren, ref prio, ref wert, ref serie));
            Assert.Equal(-1, funk.RF1.AdresseAusIDNummerUndKanalBerechnen(4711, 0));
        }
    }

    [Fact]
    public void EinFehlerhafterDatenframe_WirdVerworfen()
    {
        // a pseudo-terminal COM8 of the bus stand-in's port class, which writes the frames the test names:
        // sensor 1001 sends 23.45 (gut), the same with a changed byte (falsch), a header with a length below 17 (kurz),
        // another value that stops before its checksum byte, whose bytes sum to 0 so that the missing checksum reads as right (halb)
        string ordner = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), stubs = Path.GetDirectoryName(typeof(RF1Tests).Assembly.Location);
        while (!File.Exists(Path.Combine(stubs, "stubs", "rf1standin.py"))) stubs = Path.GetDirectoryName(stubs);
        Directory.CreateDirectory(ordner);
        // The script imports the module from the folder given as its first argument, without
        // writing bytecode there, and writes one frame for each line it reads from stdin.
        string skript = "import os, sys\nsys.dont_write_bytecode = True\nsys.path.insert(0, sys.argv[1])\nimport rf1standin as r\n" +
            "p = r.busstandin.Port(sys.argv[2], 8, [])\nprint('ready', flush=True)\nfor z in sys.stdin:\n" +
            "    f = bytearray([0xCC, 0, 0, 3, 0xE9, 0, 0, 0, 0, 21, 0xFA, 0, 0x29, 0x09, 100, 150, 182] + [0] * 8 + [0xFF] * 5)\n" +
            "    f.append(r.pruefsumme(f))\n    f[12] ^= 1 if z.startswith('falsch') else 0\n" +
            "    f[9] = 16 if z.startswith('kurz') else f[9]\n" +
            "    if z.startswith('halb'):\n        f = f[:-1]; f[12] = (f[12] + r.pruefsumme(f)) & 0xFF\n" +
            "    os.write(p.master, bytes(f[:10] if z.startswith('kurz') else f))\n";
        File.WriteAllText(Path.Combine(ordner, "rahmen.py"), skript);
        var helfer = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(ordner, "rahmen.py")}\" \"{Path.Combine(stubs, "stubs")}\" \"{ordner}\"")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true });
        string altesVerzeichnis = Environment.CurrentDirectory;
        var rf1 = new RF1(Path.Combine(ordner, "RF1.XML"));
        try
        {
            // The port only exists once the script prints ready, so the folder switch and
            // EBOpenCom(8) wait for that line.
            Assert.StartsWith("ready", helfer.StandardOutput.ReadLine());
            Environment.CurrentDirectory = ordner;
            Assert.Equal(0, rf1.EBOpenCom(8, 0, 0));
            rf1.MesswertEinlesenSenden(1001, 0);     // the request opens the port; the frames below are the answers
            Thread.Sleep(600);
            var werte = new List<double>();
            // Subscribed only after the opening request and its pause, so only answers to the
            // frames below are counted; the lock guards the list against the reader thread.
            rf1.evh_NeuenMesswertEmpfangen += (s, e) => { lock (werte) werte.Add((double)((object[])s)[1]); };
            foreach (string rahmen in new[] { "falsch", "kurz", "halb", "gut" })
            {
                helfer.StandardInput.WriteLine(rahmen);
                helfer.StandardInput.Flush();
                // The one-second pause gives the driver time to take each frame on its own before
                // the next one arrives.
                Thread.Sleep(1000);
            }
            Assert.True(SpinWait.SpinUntil(() => { lock (werte) return werte.Count > 0; }, 5000));
            // The extra half second would let a late, wrongly accepted value appear; exactly one
            // value, 23.45 from "gut", must be recorded.
            Thread.Sleep(500);
            lock (werte) Assert.Equal(new[] { 23.45 }, werte);
        }
        finally
        {
            rf1.Dispose();
            rf1.EBCloseCom();
            Environment.CurrentDirectory = altesVerzeichnis;
            helfer.Kill();
            helfer.WaitForExit();
            Directory.Delete(ordner, true);
        }
    }

    [Fact]
    public void EineModulnummerAbDerModulzahl_GibtFehler47()
    {
        // GetTempFileName creates an empty file, which is then overwritten with the XML.
        string xml = Path.GetTempFileName();
        try
        {
            File.WriteAllText(xml, "<WELVETOR_RF1_MODULE><RF1_MODUL SerienNummer=\"1001\" Kanahlzahl=\"1\"><KANAL></KANAL></RF1_MODUL></WELVETOR_RF1_MODULE>");
            var übersetzung = new EASYBusTranslation { VerzeichnisPfadUndDateiName = xml };
            // One module is counted; index 0 reads serial 1001, and index 1, equal to the module
            // count, gives -47.
            Assert.Equal(1, übersetzung.EBSysinit(255));
            Assert.Equal(1001, übersetzung.EBReadID(0));
            Assert.Equal(-47, übersetzung.EBReadID(1));
        }
        finally { File.Delete(xml); }
    }

    [Fact]
    public void EinKanalOhneAttribute_WirdÜbersprungen()
    {
        string xml = Path.GetTempFileName();
        try
        {
            File.WriteAllText(xml, "<WELVETOR_RF1_MODULE><RF1_MODUL SerienNummer=\"1001\" Kanahlzahl=\"1\"><KANAL></KANAL></RF1_MODUL></WELVETOR_RF1_MODULE>");
            var rf1 = new RF1(xml);
            short module = 0;
            // Runs on a background thread with a 5 s Join, so a hang while reading the XML fails
            // the test instead of blocking it, and the stuck thread does not keep the process
            // alive.
            var sysinit = new Thread(() => module = rf1.Sysinit()) { IsBackground = true };
            sysinit.Start();
            Assert.True(sysinit.Join(5000), "the reading of RF1.XML does not end");
            // The channel without attributes is skipped, but its module still counts.
            Assert.Equal(1, module);
            rf1.Dispose();
        }
        finally { File.Delete(xml); }
    }
}
