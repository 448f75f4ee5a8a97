/*
 * Drives Form1 through ProgramHarness to start, stop and resume recordings while a BusStandIn
 * instance is alive, then checks the results both on screen and in the SQLite database the program
 * writes. ModuleInDenBaum must run first in each callback, since it puts the modules into the
 * navigation tree and marks them for recording. Abfrage reads the database only after Run has
 * returned. Values seen inside the Run callback are copied into locals and asserted afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using EASYBUSCommands;
using ProgrammGerüst;
using Tag = EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag;

/// <summary>Recording through Form1 (Aufzeichnung → Starten / Stoppen) on the bus stand-in, behind the evaluation check.</summary>
public class RecordingTests
{
    /// <summary>
    /// Both tests query this file: the entry assembly's name plus ".db3", under
    /// ProgramHarness.Home.
    /// </summary>
    static string Datenbank => Path.Combine(ProgramHarness.Home, System.Reflection.Assembly.GetEntryAssembly().GetName().Name + ".db3");

    /// <summary>The stand-in's modules in the tree, ticked for the recording with a 500 ms cycle, on a converter the driver takes.</summary>
    static void ModuleInDenBaum(Form1 f, params (short port, short adresse, long id)[] module)
    {
        // The navigation panel is a private field of Form1, fetched by name.
        var sp = (SideNavigationPanel.SidePanel)ProgramHarness.Feld(f, "sp_NavigationPanel");
        foreach (var m in module)
        {
            // The module is registered on "COM" plus the port number, with its id and address.
            sp.AddModule("COM" + m.port, BusType.EASYBus, m.id, m.adresse, 10, -1, false, 1, 1);
            ((EBS20MGlobals.EASYBUSNavigationPanel)sp.Controls[0]).SaveCOMPortContextMenuSettings(true, false, false, false, 0, (short)Pegelwandler.BUS_DAG20B0, "COM" + m.port, 4800);
            // The node name is built from the same port, bus type, id and address passed to
            // AddModule, so the recording settings reach the node just added.
            sp.ChangeRecordSettingsInDataBase(EBS20MGlobals.EASYBUSNavigationPanel.BuildUniqueNodeName("COM" + m.port, BusType.EASYBus, m.id, m.adresse), true, 500, 0);
        }
    }

    static void Klick(Form1 f, string handler) => ProgramHarness.Klick(f, handler);

    static List<object[]> Abfrage(string sql)
    {
        var zeilen = new List<object[]>();
        using (var c = new SQLiteConnection("Data Source=" + Datenbank))
        {
            c.Open();
            using (var r = new SQLiteCommand(sql, c).ExecuteReader())
                while (r.Read())
                {
                    // One new array per row, because GetValues fills the array it is given and the
                    // list keeps a reference to each.
                    var z = new object[r.FieldCount];
                    r.GetValues(z);
                    zeilen.Add(z);
                }
        }
        return zeilen;
    }

    [Fact]
    public void Aufzeichnung_SpeichertDieWerteJeModul_ZeigtSieInDerÜbersicht_UndStopptMitStoppzeit()
    {
        ProgramHarness.Aufräumen();
        var h = new ProgramHarness();
        // Filled inside the Run callback and asserted only after Run returns.
        string[][] übersicht = null;
        string titel = null, fensterTitel = null;
        string status = null;
        bool läuft = false;
        double[] fenster = null;
        // The BusStandIn is disposed only after the whole Run has finished.
        using (new BusTests.BusStandIn("1:T,E", "2:T"))
            h.Run(f =>
            {
                // Two modules on COM1 (addresses 1 and 2) and one on COM2. COM1 address 2 is the
                // one later expected to store only error codes.
                ModuleInDenBaum(f, (1, 1, 0x01001), (1, 2, 0x02501002), (2, 1, 0x02001));
                // COM2's module window, opened from the tree by a double-click
                var sp = (SideNavigationPanel.SidePanel)ProgramHarness.Feld(f, "sp_NavigationPanel");
                ((TreeView)sp.Controls[0]).SelectedNode = ((TreeView)sp.Controls[0]).Nodes.Find("COM2", true).Single().Nodes[0];
                // The handler is called directly with null sender and arguments; it opens the
                // window for the node selected just above.
                ProgramHarness.Aufruf(sp, "easybusNavigationPanel1_NodeMouseDoubleClick", null, null);
                Klick(f, "HM_AufzeichnungStarten_Click");
                // Read at once after the Start click, before any waiting.
                läuft = (bool)ProgramHarness.Feld(f, "RecordIsRunning");
                // The predicate is never true, so this waits the full 5000 ms. At a 500 ms cycle
                // that gives room for about ten reads, while the checks ask for at least two.
                ProgramHarness.Warten(() => false, 5000);
                // Column 1 of the module window's table is parsed with the invariant culture.
                fenster = ((DataGridView)f.MdiChildren.Single().Controls.Find("dgv_Tabelle", true).Single()).Rows.Cast<DataGridViewRow>()
                    .Select(r => Convert.ToDouble(r.Cells[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                // While recording, these two clicks must show exactly the two messages and two
                // titles asserted below, in this order.
                Klick(f, "HM_DateiNeu_Click");
                Klick(f, "HM_DateiBeenden_Click");
                Klick(f, "HM_AnsichtTabellenAnsicht_Click");
                var liste = (ListView)((Form)ProgramHarness.Feld(f, "ModulÜbersicht")).Controls[0];
                übersicht = liste.Items.Cast<ListViewItem>().Select(i => new[] { i.SubItems[0].Text, i.SubItems[1].Text }).ToArray();
                titel = ((Form)ProgramHarness.Feld(f, "ModulÜbersicht")).Text;
                fensterTitel = f.MdiChildren.OfType<MIDModulChild.MDIModulAnischt>().Single().Text;
                status = ((ToolStripStatusLabel)ProgramHarness.Feld(f, "tssl_DataBaseValues")).Text;
                // Stops through the toolbar handler, not the menu, so the record should get its
                // stop time.
                Klick(f, "tbb_AktuelleAufzeichnungStoppen_Click");
                ProgramHarness.Warten(() => false, 500);
            });
        Assert.True(läuft);
        Assert.Equal(new[] { "Während einer Aufzeichnung kann die Datenbank nicht gewechselt werden.",
            "Eine Aufzeichnung läuft! Das Programm wird erst beendet, wenn die Aufzeichnung gestoppt ist." }, h.Meldungen);
        Assert.Equal(new[] { "Aufzeichnung läuft", "Aufzeichnung läuft" }, h.Titel);

        // values per module with their times; the error module's value is stored as the code stores errors
        var werte = Abfrage("SELECT s.COMPort, s.Adresse, m.FehlerCode, m.FloatValue, m.Zeit FROM Messwerten m JOIN SensorListe s ON s.\"Index\" = m.ModulIndex");
        foreach (var modul in new[] { (1L, 1L), (2L, 1L) })
        {
            var gute = werte.Where(w => Convert.ToInt64(w[0]) == modul.Item1 && Convert.ToInt64(w[1]) == modul.Item2 && Convert.ToInt64(w[2]) == 0).ToList();
            Assert.True(gute.Count >= 2, $"COM{modul.Item1} module {modul.Item2}: {gute.Count} values");
            Assert.All(gute, w => Assert.InRange(Convert.ToDouble(w[3]), 19.5, 23.5));
            // No two good values of a module share a time.
            Assert.Equal(gute.Count, gute.Select(w => w[4]).Distinct().Count());
        }
        // COM1 address 2 is checked apart from the other two modules.
        var fehler = werte.Where(w => Convert.ToInt64(w[0]) == 1 && Convert.ToInt64(w[1]) == 2).ToList();
        Assert.True(fehler.Count >= 2);
        // (a read the busy stand-in answers too late is stored the same way, as "no answer", -23)
        Assert.All(fehler, w => Assert.Equal(-999999.999999, Convert.ToDouble(w[3])));
        // Each stored code is -36 or -23, and at least one is -36.
        Assert.All(fehler, w => Assert.Contains(Convert.ToInt64(w[2]), new[] { -36L, -23L }));
        Assert.Contains(fehler, w => Convert.ToInt64(w[2]) == -36);

        // one record per module with start and stop time
        var aufzeichnungen = Abfrage("SELECT ModulIndex, Aufzeichnung, StartZeit, StoppZeit FROM Aufzeichnungen");
        // Three records, one per module, and after the stop none may lack a StoppZeit.
        Assert.Equal(3, aufzeichnungen.Count);
        Assert.All(aufzeichnungen, a => Assert.False(a[3] is DBNull));

        // the module window follows its module (no decimals given: whole numbers)
        Assert.True(fenster.Length >= 2, fenster.Length + " values in the window");
        Assert.All(fenster, w => Assert.InRange(w, 19, 24));
        // the overview: titled, each module named as its window names it (the found modules have no designator), with its last value
        Assert.Equal("Tabellenansicht", titel);
        // Three distinct names in the overview, one of them the title of the open module window.
        Assert.Equal(3, übersicht.Select(z => z[0]).Distinct().Count());
        Assert.Contains(fensterTitel, übersicht.Select(z => z[0]));
        Assert.All(übersicht, z => Assert.NotEqual("0", z[1]));
        Assert.StartsWith("Received", status);
    }

    [Fact]
    public void Start_NachAbgebrochenerAufzeichnung_MarkiertDieLücke_UndZeichnetWeiterAuf()
    {
        ProgramHarness.Aufräumen();
        bool läuft = false;
        using (new BusTests.BusStandIn("1:T"))
        {
            new ProgramHarness().Run(f =>
            {
                ModuleInDenBaum(f, (1, 1, 0x01001));
                Klick(f, "HM_AufzeichnungStarten_Click");
                ProgramHarness.Warten(() => false, 2500);
                Klick(f, "HM_AufzeichnungStoppen_Click");
            });
            // the program ended while recording: the Broken flag stayed set
            string einstellungen = ProgramHarness.AppPath + "ProgramSettings.XML";
            // The settings file is edited as text, so the next start sees a recording that never
            // stopped.
            File.WriteAllText(einstellungen, File.ReadAllText(einstellungen).Replace(">False</Broken>", ">True</Broken>"));
            new ProgramHarness().Run(f =>
            {
                // Read without any Start click: the second program must resume recording on its
                // own at startup.
                läuft = (bool)ProgramHarness.Feld(f, "RecordIsRunning");
                ProgramHarness.Warten(() => false, 2500);
                Klick(f, "HM_AufzeichnungStoppen_Click");
            });
            // The stop in the second run must write False back.
            Assert.Contains(">False</Broken>", File.ReadAllText(einstellungen));
        }
        Assert.True(läuft);
        // the gap: "system restart" after the last value, "recording started" at the new start, then the values go on in the record
        var werte = Abfrage("SELECT Aufzeichnung, FehlerCode, FloatValue FROM Messwerten ORDER BY \"Index\"");
        // The gap row is the first row with code -36 and FloatValue 100000016. It must not be the
        // first row, so values from the first run come before it.
        int lücke = werte.FindIndex(w => Convert.ToInt64(w[1]) == -36 && Convert.ToDouble(w[2]) == 100000016);
        Assert.True(lücke > 0);
        // The row right after the gap carries a nonzero code, and real values with code 0 come
        // later.
        Assert.NotEqual(0L, Convert.ToInt64(werte[lücke + 1][1]));
        Assert.Contains(werte.Skip(lücke + 2), w => Convert.ToInt64(w[1]) == 0);
        // Every row, before and after the gap, belongs to record 1, and only one record row
        // exists.
        Assert.All(werte, w => Assert.Equal(1L, Convert.ToInt64(w[0])));
        Assert.Single(Abfrage("SELECT StoppZeit FROM Aufzeichnungen"));
    }
}
