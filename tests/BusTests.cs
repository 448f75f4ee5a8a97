/*
 * Runs the bus jobs against busstandin.py, a Python script started per test by BusStandIn with one
 * argument per COM port; the number before the colon is the port and the list after it gives its
 * modules, so "2:" is a port with none. BusStandIn waits for the script's "ready" line, then makes
 * a new temp folder, which it also hands to the script, the working folder until Dispose. Each bus
 * test opens its port through Functions, CompleteSysInit, SearchComPortsInBackground, Commando or
 * ManagedEASYBus's EASYBus, and closes it in a finally even when an assertion fails. The
 * VirtualChannel_Parameter and BusMaster tests need no bus.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;
using EASYBUSCommands;
using EASYBUSFunctions;
using ManagedEASYBus;
using ManagedEASYBus.EASYBusBefehle;
using ManagedEASYBus.EASYBusFehlerMeldungen;
using ManagedEASYBus.EASYBusPegelWandler;

/// <summary>The bus jobs of EASYBUSFunctions (through the driver) and ManagedEASYBus (own serial stack) on stubs/busstandin.py.</summary>
public class BusTests
{
    /// <summary>Runs the bus stand-in in a temp folder that is the working folder meanwhile.</summary>
    internal sealed class BusStandIn : IDisposable
    {
        /// <summary>
        /// Dispose sends signal 15 (SIGTERM) to the script's process id through libc, rather than
        /// killing it outright.
        /// </summary>
        [DllImport("libc")] static extern int kill(int pid, int sig);
        readonly Process prozess;
        /// <summary>
        /// ordner is only a random path here; Dispose deletes it recursively. vorher keeps the
        /// working folder from before the switch so Dispose can restore it.
        /// </summary>
        readonly string ordner = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), vorher = Environment.CurrentDirectory;

        public BusStandIn(params string[] ports)
        {
            // Starts at the test assembly's folder and walks up one level per pass until a folder
            // holding stubs/busstandin.py; at the file-system root GetDirectoryName gives null and
            // the next Path.Combine throws.
            string dir = Path.GetDirectoryName(typeof(BusTests).Assembly.Location);
            while (!File.Exists(Path.Combine(dir, "stubs", "busstandin.py")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            // Script path and folder are quoted, but the port specs are joined with spaces
            // unquoted, so a spec must not contain a space. Standard output is redirected so the
            // next line can read the script's first line.
            prozess = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(dir, "stubs", "busstandin.py")}\" \"{ordner}\" {string.Join(" ", ports)}")
                { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the script prints its first line, so no test opens a port before it
            // exists; if the script ends without output, ReadLine gives null and the assertion
            // fails.
            Assert.StartsWith("ready", prozess.StandardOutput.ReadLine());
            Environment.CurrentDirectory = ordner;
        }

        public void Dispose()
        {
            // The working folder is put back before the temp folder is deleted, so the folder
            // being removed is no longer current.
            Environment.CurrentDirectory = vorher;
            kill(prozess.Id, 15);
            // Waits at most 5 s for the script to end; the folder is deleted either way.
            prozess.WaitForExit(5000);
            Directory.Delete(ordner, true);
        }
    }

    [Fact]
    public void SearchComPortsInBackground_ListsTheComPortsOfTheBus()
    {
        // Port 1 has one module and port 2 none; the expected list holds both, so a port is listed
        // whether or not modules answer on it.
        using (new BusStandIn("1:T", "2:"))
        {
            var suche = new SearchComPortsInBackground();
            var fertig = new ManualResetEvent(false);
            suche.evh_ProcessFinished += (s, e) => fertig.Set();
            suche.StartProcessInBackground();
            // WaitOne returns false after 10 s without evh_ProcessFinished, which fails the test
            // instead of hanging it.
            Assert.True(fertig.WaitOne(10000));
            Assert.Equal(new short[] { 1, 2 }, suche.AvailableComPorts);

            // the same search through Functions gives the driver's result with the list
            short länge = 0;
            Assert.Equal(0, Functions.SearchForComPorts(out short[] ports, ref länge));
            Assert.Equal(new short[] { 1, 2 }, ports);
        }
    }

    [Fact]
    public void Functions_ReadValueUnitMeasurementTypeAndStatusOfModules()
    {
        using (new BusStandIn("1:T,H"))
        {
            short prio = 0;
            double wert = 0;
            int dp = 0, einheit = 0, messart = 0, status = 0;
            // Port 1 at 4800 baud; the 6 is the same value CompleteSysInit gets as pegelWandler.
            // Any non-negative result counts as opened.
            Assert.True(Functions.OpenCom(1, 4800, 6) >= 0);
            try
            {
                Assert.Equal(0, Functions.Transmit(1, EBTransmitFunktion.WertLesen, ref prio, ref wert, ref dp));
                Assert.InRange(wert, 19.5, 23.5);
                Assert.Equal(1, dp);
                Assert.Equal(0, Functions.Transmit(1, EBTransmitFunktion.Einheitenart_Lesen, ref prio, ref wert, ref einheit));
                Assert.Equal("°C", Functions.GetUnitString((short)einheit, Sprache.German));
                Assert.Equal(0, Functions.Transmit(1, EBTransmitFunktion.Displayart_Lesen, ref prio, ref wert, ref messart));
                Assert.Equal("Temperature", Functions.GetMeasurmentString((short)messart, Sprache.English));

                // the humidity module is above its high alarm limit: status bit 0 and priority
                Assert.Equal(0, Functions.Transmit(2, EBTransmitFunktion.StatuscodeLesen, ref prio, ref wert, ref status));
                // Module 2 is the H module; the alarm shows both in the priority set to 1 and in
                // the status code that GetStatusMessage turns into "Max-Alarm".
                Assert.Equal(1, prio);
                Functions.GetStatusMessage(status, (short)Sprache.German, out string text);
                Assert.Equal("Max-Alarm", text);
            }
            finally { Functions.CloseCom(1); }
        }
    }

    [Fact]
    public void CompleteSysInit_ReportsTheModulesWithTheirIDs()
    {
        using (new BusStandIn("1:T,H,E"))
        {
            var ids = new List<uint>();
            object ergebnis = null;
            var fertig = new ManualResetEvent(false);
            var scan = new CompleteSysInit();
            // The sender is an object[] whose first element is the found module's ID as uint; ids
            // is locked here and sorted only after the finished event, so the order of the reports
            // does not matter.
            scan.evh_FoundModule += (s, e) => { lock (ids) ids.Add((uint)((object[])s)[0]); };
            scan.evh_SysInitFinished += (s, e) => { ergebnis = ((object[])s)[0]; fertig.Set(); };
            short pegelWandler = 6;
            // Returns OK at once; the results come only through the two events.
            Assert.Equal(ErrorReport.ProgrammErrors.OK, scan.StartProcessInBackground(1, 4800, ref pegelWandler));
            Assert.True(fertig.WaitOne(20000));
            Assert.Equal((short)0, ergebnis);
            ids.Sort();
            // The three serial numbers of the modules T, H and E on port 1, compared after
            // sorting.
            Assert.Equal(new uint[] { 0x00001001, 0x02001002, 0x02501003 }, ids);
        }
    }

    [Fact]
    public void PortWithoutModules_SysinitFindsNoneAndTransmitGetsNoAnswer()
    {
        using (new BusStandIn("2:"))
        {
            short prio = 0;
            double wert = 0;
            int dp = 0;
            Assert.True(Functions.OpenCom(2, 4800, 6) >= 0);
            try
            {
                // On a port without modules the scan from -1 returns 0.
                Assert.Equal(0, Functions.Sysinit(-1));
                // -23 at address 1: no module answers, and GetErrorMessage gives its German text.
                Assert.Equal(-23, Functions.Transmit(1, EBTransmitFunktion.WertLesen, ref prio, ref wert, ref dp));
                Assert.Equal("Sensormodul antwortet nicht", Functions.GetErrorMessage(-23, (short)Sprache.German));
                // a logger status query that fails gives its error, not a logger state
                Assert.True(Functions.LoggerState(1) < 0);
            }
            finally { Functions.CloseCom(2); }
        }
    }

    [Fact]
    public void ModuleWithDeviceError_GivesErrorMinus36TheCodeAndItsText()
    {
        using (new BusStandIn("1:T,H,E"))
        {
            short prio = 0;
            double wert = 0;
            int dp = 0;
            Assert.True(Functions.OpenCom(1, 4800, 6) >= 0);
            try
            {
                // Address 3 is the E module: Transmit returns -36 and leaves 16365 in wert. That
                // wert is then passed to GetErrorMessage, and ErrorReport.GetErrorCode keeps -36
                // as its last error.
                Assert.Equal(-36, Functions.Transmit(3, EBTransmitFunktion.WertLesen, ref prio, ref wert, ref dp));
                Assert.Equal(16365, wert);
                Assert.Equal(-36, ErrorReport.GetErrorCode);
                Assert.Equal("Sensor defekt", Functions.GetErrorMessage(-36, wert, (short)Sprache.German));
                Assert.Equal("Sensor defective", Functions.GetErrorMessage(-36, wert, (short)Sprache.English));
            }
            finally { Functions.CloseCom(1); }
        }
    }

    [Fact]
    public void Commando_WithItsOwnComPort_WritesThroughThatPort()
    {
        using (new BusStandIn("1:T"))
        {
            // The last three arguments give the Commando its own port 1, baud rate and the 6 used
            // elsewhere; ShowErrorMessageBox false keeps a failure from opening a dialog that
            // would block the test.
            var kommando = new ParsedTransmitFunctions.cl_sub_Commando(0x00001001, 1, 0, "Adresse", 1, 4800, 6) { ShowErrorMessageBox = false };
            double wert = 0;
            int serie = 0x00001001;
            // Assigns address 1 to the module with serial 0x00001001; the Get after it reads a
            // value over that same port and must return 0.
            Assert.Equal(0, kommando.Set(EBTransmitFunktion.AdressZuweisen, ref wert, ref serie));
            Assert.Equal(0, kommando.Get(EBTransmitFunktion.WertLesen, 0, 0));
        }
    }

    [Fact]
    public void VirtualChannelParameter_AChannelReadsBackAsItWasSet()
    {
        var parameter = new EB3000_SpecialFunctions.VirtualChannel_Parameter { Type = EB3000_SpecialFunctions.VirtualChannel_ParameterTypes.Type_Channel };
        parameter.Value = 5;
        Assert.Equal(5, Convert.ToInt32(parameter.Value));
        parameter.GetWordValues(out ushort[] worte);
        // Setting 5 gives word 4, matching the module's count from 0.
        Assert.Equal(4, worte[0]);      // the module counts channels from 0
    }

    [Fact]
    public void EASYBus_SysInitFindsTheModulesOfAPort_AlsoASingleOne()
    {
        using (new BusStandIn("1:T,H,E", "3:T"))
        {
            var bus = new EASYBus();
            Assert.Equal(eEASYBusFehlerMeldungen.OK, bus.Öffnen(1, 4800, ePegelWandler.EB3000));
            // SysInit returns the number of modules found: 3 on port 1, then 1 on port 3 after the
            // same EASYBus object is closed and reopened, so the first scan's count does not carry
            // over.
            Assert.Equal(3, bus.SysInit());
            bus.Schließen();
            Assert.Equal(eEASYBusFehlerMeldungen.OK, bus.Öffnen(3, 4800, ePegelWandler.EB3000));
            Assert.Equal(1, bus.SysInit());
            bus.Schließen();
        }
    }

    [Fact]
    public void EASYBus_DataPacketReadsAValue()
    {
        using (new BusStandIn("1:T"))
        {
            var bus = new EASYBus();
            Assert.Equal(eEASYBusFehlerMeldungen.OK, bus.Öffnen(1, 4800, ePegelWandler.EB3000));
            try
            {
                Assert.Equal(eEASYBusFehlerMeldungen.OK, bus.Übertragen(1, eEASYBusBefehl.AnzeigeWertLesen, 0, 0, out clEASYBusDatenPaket paket));
                // FloatWert reads the value out of the returned packet; any value in the range is
                // accepted.
                Assert.InRange(paket.FloatWert(), 19.5, 23.5);
            }
            finally { bus.Schließen(); }
        }
    }

    // a module type of ManagedEASYBus's device base, as a module's class would derive it
    sealed class Gerät : ManagedEASYBus.EASYBusEigenschaften.StandardEASYBusGerätAbstrahierung
    {
        /// <summary>
        /// Passes only the port number; the base class does all the bus work.
        /// </summary>
        public Gerät(short port) : base(port) { }
    }

    [Fact]
    public void EASYBus_DeviceReadTellsEveryHandlerOfItsTransfers()
    {
        using (new BusStandIn("1:T"))
        {
            var gerät = new Gerät(1);
            int erster = 0, zweiter = 0;
            gerät.onEASYBusDatenÜbertragungBeendet += (s, e) => erster++;
            gerät.onEASYBusDatenÜbertragungBeendet += (s, e) => zweiter++;
            // Reads the module at address 1 over the bus; SerienNummer afterwards gives OK and the
            // serial number read.
            gerät.LeseDatenÜberEASYBus(1);
            Assert.Equal(eEASYBusFehlerMeldungen.OK, gerät.SerienNummer(out uint serie));
            Assert.Equal(0x00001001u, serie);
            // More than one transfer for a single read, and equal counts, mean each transfer event
            // reached both handlers.
            Assert.True(erster > 1);
            Assert.Equal(erster, zweiter);
        }
    }

    [Fact]
    public void BusMaster_KeepsItsOwnTypeWhenAnotherIsMade()
    {
        var eb2000 = new BusMaster(BusMasterType.EB2000);
        eb2000.ProductRevision = 1.5;
        var ebuw = new BusMaster(BusMasterType.EBUW232);
        // eb2000 keeps its name, with "V" and the revision set above, and its converter type after
        // the EBUW232 master is made, so type data is held per instance; EBUW232 has an
        // AdditionalDelay of 20.
        Assert.Equal("EB2000 V1.5", eb2000.Name);
        Assert.Equal(Pegelwandler.EB2000, eb2000.ConverterType);
        Assert.Equal("EBUW232", ebuw.Name);
        Assert.Equal(20, ebuw.AdditionalDelay);
    }
}
