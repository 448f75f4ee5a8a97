/*
 * Tests DataCollector's DataBase on a SQLite file that is new for each test, since xunit makes a
 * fresh instance per test and Dispose deletes the file. NeueDatenbank creates the tables;
 * Aufzeichnen registers one module and records four values through the background store worker,
 * waiting for the worker before each value; the read, count and export tests check those values.
 * EreignisAbwarten subscribes to a background job's event before starting the job and waits for
 * it, and Deutsch runs a job under the German language setting. The last test polls the bus script
 * through Service on its own STA thread, where a ProgramHarness.Posts context runs the work that
 * Service posts.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using DataCollector;
using EASYBUSCommands;
using EBS20MGlobals;
using ProgrammErrors = EASYBUSFunctions.ErrorReport.ProgrammErrors;
using Tag = EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag;
using DataBaseType = UniversalDataBaseConnection.DataBaseType;
using Verbindung = UniversalDataBaseConnection.UniversalDataBaseConnection;

/// <summary>The database jobs of DataCollector DataBase over UniversalDataBaseConnection on a SQLite file, and DataCollector Service on the bus stand-in.</summary>
public class DatabaseTests : IDisposable
{
    const long ID = 0x00001001;
    /// <summary>
    /// A fixed UTC start time; every timestamp is Start plus whole seconds, so the asserts can
    /// expect exact times.
    /// </summary>
    static readonly DateTime Start = new DateTime(2024, 1, 2, 10, 0, 0, DateTimeKind.Utc);
    /// <summary>
    /// Only a path; the file is created by DataBase.
    /// </summary>
    readonly string datei = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db");

    public void Dispose() => File.Delete(datei);

    /// <summary>A new database file with all tables, as the program makes it.</summary>
    DataBase NeueDatenbank()
    {
        var db = new DataBase(DataBaseType.SQLite, datei);
        Assert.Equal(ProgrammErrors.OK, db.EstablishAllNeededTables());
        return db;
    }

    static void Warten(DataBase db)
    {
        // Polls every 10 ms until the store worker is idle, with no time limit.
        while (db.StoreValuesAsBackgroundTask.IsBusy)
            Thread.Sleep(10);
    }

    static cl_Measurment Messwert(int sekunde, short fehler, double wert)
    {
        var m = new cl_Measurment(ID, 1, 1);
        // The second argument to Messwert becomes the offset from Start, so the four values of
        // Aufzeichnen are one second apart.
        m.StoreMeasuringResult(fehler, 1, wert, 0, Start.AddSeconds(sekunde));
        return m;
    }

    /// <summary>Registers the module and records 21.5, 22.0, an error value (-36: the float holds the code) and 22.5; returns module and record index.</summary>
    static long[] Aufzeichnen(DataBase db)
    {
        db.AddModuleToDatabase(ID, 1, 1, 1, 1, 0, 1);
        long modul = db.GetModuleIndexFromDatabase(ID, 1, 1, 1, 1);
        // For a module with no records this gives 1, the index the new record uses.
        long aufzeichnung = db.GetActualRecordIndexFromDatabase(modul);
        // Record named "Halle" with 1 decimal place, maximum 30.25, minimum 10.5 and cycle 0.5, as
        // the GetDataSet test reads them back.
        Assert.Equal(ProgrammErrors.OK, db.StartNewRecordSet(modul, aufzeichnung, Start, "Halle", 1, 30.25, 10.5, 0, 0.5));
        foreach (var m in new[] { Messwert(0, 0, 21.5), Messwert(1, 0, 22.0), Messwert(2, -36, 100000016), Messwert(3, 0, 22.5) })
        {
            // Each value goes to the background worker; waiting first means each value is stored
            // before the next is given.
            Warten(db);
            db.StoreValuesOfArrayInDataBase(m, modul, aufzeichnung);
        }
        // All four values are stored before the record is stopped at Start + 4 s, the stop time
        // the read tests expect.
        Warten(db);
        db.StopMeasuringInDataBase(modul, aufzeichnung, Start.AddSeconds(4));
        return new[] { modul, aufzeichnung };
    }

    static Tag ModulTag(long modul, long aufzeichnung)
    {
        var tag = new Tag();
        tag.ModuleProperties.ModuleIndexInDatabase = modul;
        // A tag with only the two database indexes set is enough for the background read and the
        // restart marker.
        tag.ModuleProperties.AufzeichnungsIndexInDatabase = aufzeichnung;
        return tag;
    }

    /// <summary>Runs a job in the program's German setting (Sprache.German: de-DE culture and German bus texts) and restores the settings after it.</summary>
    static void Deutsch(Action job)
    {
        // Both cultures are saved first, since setting SystemLanguage to German changes them.
        CultureInfo kultur = Thread.CurrentThread.CurrentCulture, oberflaeche = Thread.CurrentThread.CurrentUICulture;
        Verbindung.SystemLanguage = Sprache.German;
        try { job(); }
        finally
        {
            Thread.CurrentThread.CurrentCulture = kultur;
            Thread.CurrentThread.CurrentUICulture = oberflaeche;
            // Null makes ManagedEASYBus's resources follow the thread's UI culture again.
            ManagedEASYBus.Properties.Resources.Culture = null;
        }
    }

    static object[] EreignisAbwarten(Action<EventHandler> abonnieren, Action starten)
    {
        object[] ergebnis = null;
        var fertig = new ManualResetEvent(false);
        // Subscribed before starting, so an event raised at once is not missed; the sender is the
        // job's object[] of results.
        abonnieren((s, e) => { ergebnis = (object[])s; fertig.Set(); });
        starten();
        // The event comes from the job; WaitOne fails the test after 20 s without it.
        Assert.True(fertig.WaitOne(20000));
        return ergebnis;
    }

    [Fact]
    public void EstablishAllNeededTables_CreatesEveryTableInANewFile()
    {
        var db = NeueDatenbank();
        using (var c = new SQLiteConnection("Data Source=" + datei))
        {
            c.Open();
            var tabellen = new SQLiteCommand("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name IN ('SensorListe', 'Aufzeichnungen', 'Messwerten', 'Aktion', 'Quittierung', 'Benutzer')", c);
            // COUNT(*) comes back as a long, hence 6L: all six named tables exist.
            Assert.Equal(6L, tabellen.ExecuteScalar());
        }
        Assert.Equal(0, db.GetSensorCount());
        Assert.Equal(0, db.GetValueCount());
    }

    [Fact]
    public void AddModuleToDatabase_RegistersAModuleOnce()
    {
        var db = NeueDatenbank();
        Assert.Equal(ProgrammErrors.OK, db.AddModuleToDatabase(ID, 1, 1, 1, 1, 0, 1));
        // A second add with the same keys returns ModulIstBereitsVorhanden and leaves the sensor
        // count at 1.
        Assert.Equal(ProgrammErrors.ModulIstBereitsVorhanden, db.AddModuleToDatabase(ID, 1, 1, 1, 1, 0, 1));
        Assert.Equal(1, db.GetSensorCount());
        Assert.Equal(1, db.GetModuleIndexFromDatabase(ID, 1, 1, 1, 1));
        // Another address is another module, which is not registered, so the index is -1.
        Assert.Equal(-1, db.GetModuleIndexFromDatabase(ID, 2, 1, 1, 1));
        db.GetSensorInformation(1, out long id, out int adresse, out int port, out int messart, out int einheit);
        Assert.Equal(new long[] { ID, 1, 1 }, new long[] { id, adresse, port });
    }

    [Fact]
    public void Recording_StoresTheValuesOfARecord_AndTheNextRecordFollows()
    {
        var db = NeueDatenbank();
        long[] r = Aufzeichnen(db);
        // Module and record indexes both start at 1 in a new file.
        Assert.Equal(new long[] { 1, 1 }, r);
        Assert.Equal(4, db.GetValueCount(r[0], r[1]));
        // After the stop the next record index is 2.
        Assert.Equal(2, db.GetActualRecordIndexFromDatabase(r[0]));

        // the last value of the module's ID number
        Assert.Equal(ProgrammErrors.NoError, db.GetActualValue((int)ID, out long aufzeichnung, out short fehler, out DateTime zeit, out double wert, out int status));
        Assert.Equal(1, aufzeichnung);
        Assert.Equal(0, fehler);
        Assert.Equal(22.5, wert);
        Assert.Equal(Start.AddSeconds(3), zeit);

        // values that come while the store worker is busy are stored after it, none is left behind
        Assert.Equal(ProgrammErrors.OK, db.StartNewRecordSet(r[0], 2, Start.AddSeconds(10), "Halle", 1, 30.25, 10.5, 0, 0.5));
        for (int i = 0; i < 5; i++)
            db.StoreValuesOfArrayInDataBase(Messwert(10 + i, 0, 20 + i), r[0], 2);
        Assert.True(SpinWait.SpinUntil(() => !db.StoreValuesAsBackgroundTask.IsBusy && db.GetValueCount(r[0], 2) == 5, 10000));
    }

    [Fact]
    public void GetDataSet_ReadsTheRecordWithItsSettings_AndTheErrorValueAsTheCodeMarksIt()
    {
        var db = NeueDatenbank();
        long[] r = Aufzeichnen(db);
        Assert.True(db.GetDataSet(new[] { r[0] }, new[] { r[1] }, out DataSet ds, out double[] min, out double[] max, out short[] einheit, out short[] messart,
            out short[] dp, out long[] id, out DateTime[] start, out DateTime[] stopp, out string[] name, out double[] scale, out double[] offset, out double[] zyklus));
        DataRow[] zeilen = ds.Tables[0].Rows.Cast<DataRow>().ToArray();
        // The row of the error value reads -999999.999999 in Messwert, while SystemStatus holds
        // the float recorded with it, 100000016.
        Assert.Equal(new[] { 21.5, 22.0, -999999.999999, 22.5 }, zeilen.Select(z => Convert.ToDouble(z["Messwert"])));
        Assert.Equal(100000016, Convert.ToInt64(zeilen[2]["SystemStatus"]));
        // Minimum, maximum, decimal places, ID, name and cycle as StartNewRecordSet wrote them.
        Assert.Equal(new object[] { 10.5, 30.25, (short)1, ID, "Halle", 0.5 }, new object[] { min[0], max[0], dp[0], id[0], name[0], zyklus[0] });
        Assert.Equal(new[] { Start.Ticks, Start.AddSeconds(4).Ticks }, new[] { start[0].Ticks, stopp[0].Ticks });
    }

    [Fact]
    public void GetSQLiteDataInBackground_ReportsTheModuleTagAndTheValues()
    {
        var db = NeueDatenbank();
        long[] r = Aufzeichnen(db);
        Tag gemeldet = null;
        // evh_UpdateModuleTag fills a tag from the database; it is checked after evh_GotDataSet
        // has come.
        db.evh_UpdateModuleTag += (s, e) => gemeldet = (Tag)((object[])s)[0];
        object[] ergebnis = EreignisAbwarten(h => db.evh_GotDataSet += h, () => db.GetSQLiteDataInBackground(new[] { ModulTag(r[0], r[1]) }));

        Assert.Equal(new object[] { ID, "Halle", 0.5, 30.25 }, new object[] { gemeldet.ModuleProperties.IDNumber, gemeldet.ModuleProperties.ModuleName, gemeldet.ModuleProperties.CycleTime, gemeldet.ModuleProperties.MaxAlarm });
        Assert.Equal(Start.AddSeconds(4).Ticks, ((DateTime[])ergebnis[1])[0].Ticks);
        DataTable werte = ((DataSet)ergebnis[2]).Tables[0];
        // Six rows by time: a -999999.999999 row before 21.5 and one after 22.5 besides the error
        // value's row, so four values give six rows.
        Assert.Equal(new[] { -999999.999999, 21.5, 22.0, -999999.999999, 22.5, -999999.999999 },
            werte.Rows.Cast<DataRow>().OrderBy(z => (DateTime)z["Zeit"]).Select(z => Convert.ToDouble(z["Messwert"])));
    }

    [Fact]
    public void GetExportDataSet_GivesOneColumnPerRecord_WithTheErrorAsText()
    {
        var db = NeueDatenbank();
        long[] r = Aufzeichnen(db);
        Assert.True(db.GetExportDataSet(new[] { r[0] }, new[] { r[1] }, out DataSet ds, Sprache.English, false, false));
        DataTable t = ds.Tables[0];
        // One column besides the first, for the single record.
        Assert.Equal(2, t.Columns.Count);
        // The decimal comma is replaced so the check does not depend on the culture; the error
        // reads "Er. -36".
        Assert.Equal(new[] { "21.5", "22", "Er. -36", "22.5" }, t.Rows.Cast<DataRow>().Select(z => z[1].ToString().Replace(",", ".")));

        // a file that is no database: the export shows its error (the test closes the box) and fails
        File.WriteAllText(datei, new string('x', 4096));
        bool? exportiert = null;
        // The export runs on its own thread because its error message box blocks until closed.
        var export = new Thread(() => exportiert = new DataBase(DataBaseType.SQLite, datei).GetExportDataSet(new[] { r[0] }, new[] { r[1] }, out DataSet leer, Sprache.English, false, false));
        export.Start();
        // Every 200 ms until the export thread ends, each open form is closed through BeginInvoke
        // on its own thread; exportiert stays null if the export never sets it, which also fails
        // Assert.False.
        while (!export.Join(200))
            foreach (Form box in Application.OpenForms.Cast<Form>().ToArray())
                box.BeginInvoke(new Action(box.Close));
        Assert.False(exportiert);
    }

    [Fact]
    public void GetExportDataSetInBackground_GivesValueAndStatusColumns_WithTheErrorText()
    {
        var db = NeueDatenbank();
        long[] r = Aufzeichnen(db);
        Deutsch(() =>
        {
            // Run inside Deutsch with Sprache.German, so the status column gets German text.
            object[] ergebnis = EreignisAbwarten(h => db.evh_GotSQLiteCSVExportDataSet += h,
                () => db.GetExportDataSetInBackground(new[] { r[0] }, new[] { r[1] }, Sprache.German, false, true));
            DataRow[] zeilen = ((DataSet)ergebnis[0]).Tables[0].Rows.Cast<DataRow>().ToArray();
            Assert.Equal(4, zeilen.Length);
            // A normal value has its number in column 1 and DBNull as status.
            Assert.Equal(new object[] { 21.5, DBNull.Value }, new[] { zeilen[0][1], zeilen[0][2] });
            // The error value's row has no value, only the status text "Aufzeichnungsfehler:
            // Systemneustart".
            Assert.Equal(new object[] { DBNull.Value, "Aufzeichnungsfehler: Systemneustart" }, new[] { zeilen[2][1], zeilen[2][2] });
        });
    }

    [Fact]
    public void Counts_AndStartTimeOfARecord()
    {
        var db = NeueDatenbank();
        long[] r = Aufzeichnen(db);
        // A second module at address 2 with no record.
        db.AddModuleToDatabase(ID, 2, 1, 1, 1, 0, 1);
        // Sensors 2, records 1, values 4 in all and 4 for the first module, 1 record for the
        // module/record pair.
        Assert.Equal(new long[] { 2, 1, 4, 4, 1 }, new[] { db.GetSensorCount(), db.GetRecordCount(), db.GetValueCount(), db.GetValueCount(r[0]), db.GetRecordCount(r[0], r[1]) });

        Assert.Equal(ProgrammErrors.OK, db.GetRecordInformation(r[0], r[1], out long aufzeichnungen, out long werte, out DateTime erster, out DateTime letzter));
        Assert.Equal(new long[] { 1, 4 }, new[] { aufzeichnungen, werte });
        // First and last value times, Start and Start + 3 s: the last value, not the stop time at
        // Start + 4 s.
        Assert.Equal(new[] { Start.Ticks, Start.AddSeconds(3).Ticks }, new[] { erster.Ticks, letzter.Ticks });
        // the file is free afterwards: another connection (as the recording's) writes at once
        using (var c = new SQLiteConnection("Data Source=" + datei + ";Default Timeout=1"))
        {
            c.Open();
            // BEGIN EXCLUSIVE needs no other connection to hold the file; with Default Timeout=1 a
            // lock still held by db would make it fail after about a second.
            new SQLiteCommand("BEGIN EXCLUSIVE; COMMIT;", c).ExecuteNonQuery();
        }

        object[] anzahl = EreignisAbwarten(h => db.evh_AnzahlDerMesswerteEingegangen += h, () => db.GetAnzahlDerMesswerteInBackground(r[0], r[1]));
        // The event gives the count as long, then the module and record index it was asked for.
        Assert.Equal(new object[] { 4L, r[0], r[1] }, anzahl);
        object[] startzeit = EreignisAbwarten(h => db.evh_StartzeitEingegangen += h, () => db.GetStartzeitBackground(r[0], r[1]));
        Assert.Equal(Start.Ticks, ((DateTime)startzeit[0]).Ticks);
    }

    [Fact]
    public void ModuleWithoutValues_CountsNone_HasNoLastValue_AndTakesTheRestartMarker()
    {
        var db = NeueDatenbank();
        db.AddModuleToDatabase(ID, 1, 1, 1, 1, 0, 1);
        // A module without records counts no values, and GetActualValue returns GET_VALUE_ERROR.
        Assert.Equal(0, db.GetValueCount(1));
        Assert.Equal(ProgrammErrors.GET_VALUE_ERROR, db.GetActualValue((int)ID, out long a, out short f, out DateTime z, out double w, out int s));
        Assert.True(db.GetDataSet(new long[] { 1 }, new long[] { 1 }, out DataSet ds, out double[] min, out double[] max, out short[] einheit, out short[] messart,
            out short[] dp, out long[] id, out DateTime[] start, out DateTime[] stopp, out string[] name, out double[] scale, out double[] offset, out double[] zyklus));
        // GetDataSet still returns true, with an empty table.
        Assert.Equal(0, ds.Tables[0].Rows.Count);

        // the marker the program writes after a crash: "system restart" after the last value, "recording started" now
        Assert.True(db.AddNullValueInDatabase(new[] { ModulTag(1, 1) }));
        // The marker adds two rows to record 1.
        Assert.Equal(2, db.GetValueCount(1, 1));
    }

    [Fact]
    public void GermanNumberFormat_ValuesAndCycleTimeAreStoredAndReadBackRight()
    {
        var db = NeueDatenbank();
        Deutsch(() =>
        {
            // Confirms the decimal comma is in effect before the values are stored, so the
            // read-back checks run under it.
            Assert.Equal("0,5", 0.5.ToString());
            long[] r = Aufzeichnen(db);
            db.GetDataSet(new[] { r[0] }, new[] { r[1] }, out DataSet ds, out double[] min, out double[] max, out short[] einheit, out short[] messart,
                out short[] dp, out long[] id, out DateTime[] start, out DateTime[] stopp, out string[] name, out double[] scale, out double[] offset, out double[] zyklus);
            Assert.Equal(new[] { 10.5, 30.25, 0.5 }, new[] { min[0], max[0], zyklus[0] });
            Assert.Equal(21.5, Convert.ToDouble(ds.Tables[0].Rows[0]["Messwert"]));
        });
    }

    [Fact]
    public void Service_PollsAModuleOfTheBus_AndReportsItsValue()
    {
        // a module with a device error first: its error must not carry over to the module after it
        using (new BusTests.BusStandIn("1:E,T"))
        {
            cl_Measurment messung = null;
            Tag gemeldet = null;
            var fehlerhaft = new Tag();
            fehlerhaft.ModuleProperties.Address = 1;
            fehlerhaft.ModuleProperties.PortNumber = 1;
            fehlerhaft.ModuleProperties.CycleTime = 200;
            fehlerhaft.ModuleProperties.UseModuleInRecording = true;
            var tag = new Tag();
            tag.ModuleProperties.IDNumber = ID;
            tag.ModuleProperties.Address = 2;
            tag.ModuleProperties.PortNumber = 1;
            tag.ModuleProperties.CycleTime = 200;
            tag.ModuleProperties.UseModuleInRecording = true;
            // An exception on the worker thread is captured here and rethrown with its stack on
            // the test thread.
            ExceptionDispatchInfo fehler = null;
            int gezählt = 0;
            var thread = new Thread(() =>
            {
                try
                {
                    // under Mono only the process's first UI thread gets the completions that WinForms' context posts:
                    // a queue takes them and this thread runs them, as the program's window thread does
                    WindowsFormsSynchronizationContext.AutoInstall = false;
                    var posts = new ProgramHarness.Posts();
                    SynchronizationContext.SetSynchronizationContext(posts);
                    var dienst = new Service();
                    var beendet = new ManualResetEvent(false);
                    // Only reports for tag, compared by reference, are kept and counted; those for
                    // fehlerhaft are ignored.
                    dienst.evh_ReceivedMeasuringValue += (s, e) => { if (((object[])s)[1] == tag) { messung = (cl_Measurment)((object[])s)[0]; gemeldet = tag; gezählt++; } };
                    dienst.evh_ProcessFinished += (s, e) => beendet.Set();
                    dienst.PortSettings(4800, 6);
                    Application.DoEvents();     // the thread gets its message queue first, as the program's window thread has one: Mono starts no timer on a thread without
                    Assert.Equal(Programmfehler.OK, dienst.StartProcessInBackground(new[] { fehlerhaft, tag }));
                    // Runs the posted work until the first measurement of tag arrives, for at most
                    // 10 s.
                    ProgramHarness.Warten(() => { posts.Ausführen(); return messung != null; }, 10000);
                    // started again after a stop, the Service polls the modules as often as before
                    var anzahl = new int[2];
                    // Two runs of 3 s each: count the reports, stop, wait until
                    // evh_ProcessFinished; the second run starts again after the first stop.
                    for (int lauf = 0; lauf < 2; lauf++)
                    {
                        if (lauf == 1)
                        {
                            beendet.Reset();
                            Assert.Equal(Programmfehler.OK, dienst.StartProcessInBackground(new[] { fehlerhaft, tag }));
                        }
                        int vorher = gezählt;
                        ProgramHarness.Warten(() => { posts.Ausführen(); return false; }, 3000);
                        anzahl[lauf] = gezählt - vorher;
                        dienst.StopBackgroundProcess();
                        ProgramHarness.Warten(() => { posts.Ausführen(); return beendet.WaitOne(0); }, 5000);
                    }
                    // The second run must poll at least once and at most about 1.5 times the
                    // first: with 10 reports first, 1 to 16 pass.
                    Assert.InRange(anzahl[1], 1, anzahl[0] + anzahl[0] / 2 + 1);
                }
                catch (Exception e) { fehler = ExceptionDispatchInfo.Capture(e); }
            });
            // STA, as the program's window thread is.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            fehler?.Throw();
            Assert.Same(tag, gemeldet);
            // Error code 0 for tag shows the E module's error did not carry over to the module
            // after it.
            Assert.Equal(0, messung.ErrorCode);
            Assert.InRange(messung.FloatValue, 19.5, 23.5);
        }
    }
}
