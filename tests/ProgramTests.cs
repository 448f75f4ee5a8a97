/*
 * Drives the whole program through ProgramHarness. Each test first calls Aufräumen so that the run
 * is a first start, then hands Run a job that reaches the main window's private fields and menu
 * handlers by reflection, and asserts afterwards on what the job stored in captured locals. The
 * harness answers the dialogs the job opens, through a test's own Dialog action or through file
 * names queued in Dateien, and notes message texts in Meldungen and Titel. Tests of stored
 * settings run a second harness without cleaning up, so that second start reads what the first one
 * saved.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ProgrammGerüst;
using EASYBUSCommands;
using EBS20MGlobals;

/// <summary>The program as it starts (splash, main window, evaluation check) and the main window's file jobs.</summary>
public class ProgramTests
{
    [Fact]
    public void Start_ZeigtHauptfensterUndCheck_LegtDatenbankAn()
    {
        ProgramHarness.Aufräumen();
        var h = new ProgramHarness();
        bool sichtbar = false; string menü = null;
        // The job runs while the expiry message is open, so the main window is already shown, and
        // its first menu item is German because the harness thread uses the de-DE culture.
        h.Run(f => { sichtbar = f.Visible; menü = ((MenuStrip)ProgramHarness.Feld(f, "ms_MainMenu")).Items[0].Text; });
        Assert.True(h.CheckGezeigt);
        Assert.True(sichtbar);
        Assert.Equal("Datei", menü);
        // the default place: My Documents, named after the program (here the test host)
        string db = Path.Combine(ProgramHarness.Home, System.Reflection.Assembly.GetEntryAssembly().GetName().Name + ".db3");
        Assert.True(File.Exists(db));
        using (var c = new SQLiteConnection("Data Source=" + db))
        {
            c.Open();
            var cmd = c.CreateCommand();
            cmd.CommandText = "SELECT count(*) FROM sqlite_master WHERE type='table'";
            // The first start must have created the database's schema: sqlite_master lists at
            // least three tables, and count(*) comes back as a long.
            Assert.True((long)cmd.ExecuteScalar() >= 3);
        }
    }

    /// <summary>
    /// Feld reads a field or a property of that name and gives null if there is neither, so a
    /// missing name fails the later Assert.Equal instead of throwing.
    /// </summary>
    static string Db(Form1 f) => (string)ProgramHarness.Feld(f, "DataBaseName");

    [Fact]
    public void DateiNeuUndAuswählen_WechselnDieDatenbank()
    {
        ProgramHarness.Aufräumen();
        var h = new ProgramHarness();
        string neu = Path.Combine(ProgramHarness.Home, "Neu.db3"), alt = null, nachNeu = null, nachAuswahl = null;
        h.Run(f =>
        {
            alt = Db(f);
            // The name is queued before the click because the handler opens its file dialog
            // modally, and the harness's timer types the next queued name into that dialog while
            // it is open.
            h.Dateien.Enqueue(neu);
            ProgramHarness.Klick(f, "HM_DateiNeu_Click");
            nachNeu = Db(f);
            // Loading the old name through the open dialog must switch back, so DataBaseName
            // returns to the value read before Neu.
            h.Dateien.Enqueue(alt);
            ProgramHarness.Klick(f, "HM_DateiLaden_Click");
            nachAuswahl = Db(f);
        });
        Assert.Equal(neu, nachNeu);
        Assert.True(File.Exists(neu));
        Assert.Equal(alt, nachAuswahl);
    }

    [Fact]
    public void Einstellungen_BehaltenDenDatenbanknamenMitUndZeichen()
    {
        ProgramHarness.Aufräumen();
        // No program window here: the settings are written to XML and read back through
        // MainWindowTests.Gespeichert, and a path containing '&' must come back unchanged.
        var s = new cl_EBS20MSettings();
        s.GeneralSettings.DataBaseNameAndPath = Path.Combine(ProgramHarness.Home, "Mess & Co.db3");
        s.StoreDataInXMLFile();
        Assert.Equal(s.GeneralSettings.DataBaseNameAndPath, MainWindowTests.Gespeichert().GeneralSettings.DataBaseNameAndPath);
    }

    [Fact]
    public void DateiInformationen_ZeigtDieDatenbankImDatabaseManager()
    {
        ProgramHarness.Aufräumen();
        var h = new ProgramHarness();
        string gezeigt = null, db = null;
        // Any dialog other than DatabaseManager leaves gezeigt null, and the final Assert.Equal
        // then fails.
        h.Dialog = d => { gezeigt = (d as DatabaseManager)?.DataBasePathAndFileName; d.Close(); };
        h.Run(f => { db = Db(f); ProgramHarness.Klick(f, "HM_DateiInformationen_Click"); });
        Assert.NotNull(db);
        Assert.Equal(db, gezeigt);
    }

    [Fact]
    public void DataViewer_ArbeitetAufKopie_DieNachDemSchließenGelöschtWird()
    {
        ProgramHarness.Aufräumen();
        var h = new ProgramHarness();
        string kopie = null; bool nachSchließen = true;
        h.Run(f =>
        {
            ProgramHarness.Klick(f, "HM_ToolsDataViewer_Click");
            var viewer = Application.OpenForms.OfType<DataViewer>().Single();
            // The viewer's copy lies in db3_Temp under HOME, and Single throws unless that folder
            // holds exactly one file.
            kopie = Directory.GetFiles(Path.Combine(ProgramHarness.Home, "db3_Temp")).Single();
            viewer.Close();
            var uhr = Stopwatch.StartNew();
            // The job runs inside a timer tick on the UI thread, so DoEvents lets the close be
            // processed; the loop polls for up to 8 s for the copy to go.
            while (File.Exists(kopie) && uhr.ElapsedMilliseconds < 8000) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
            nachSchließen = File.Exists(kopie);
        });
        Assert.NotNull(kopie);
        Assert.False(nachSchließen);
    }

    /// <summary>The dialog's title, its tabs' captions and the labels of its boxes and fields.</summary>
    static string[] Beschriftungen(Form d) =>
        Alle(d).Where(x => x is TabPage || x is CheckBox || x.Name.StartsWith("ls_")).Select(x => x.Text).Prepend(d.Text).ToArray();

    /// <summary>
    /// Flattens the control tree depth-first, each control before its children: a form holding a
    /// TabControl with a TabPage holding a CheckBox yields TabControl, TabPage, CheckBox.
    /// </summary>
    static System.Collections.Generic.IEnumerable<Control> Alle(Control c) => c.Controls.Cast<Control>().SelectMany(x => Alle(x).Prepend(x));

    [Fact]
    public void EinstellungenProgramm_ZeigtSeineTexte_UndSprache_WerdenGespeichertUndBeimNächstenStartGelesen()
    {
        ProgramHarness.Aufräumen();
        var h = new ProgramHarness();
        bool vorher = false;
        string[] deutsch = null, englisch = null;
        h.Dialog = d =>
        {
            deutsch = Beschriftungen(d);
            var cb = (CheckBox)ProgramHarness.Feld(d, "cb_UseAlarmHorn");
            cb.Checked = !cb.Checked;
            ((Button)ProgramHarness.Feld(d, "b_OK")).PerformClick();
        };
        h.Run(f =>
        {
            vorher = ((cl_EBS20MSettings)ProgramHarness.Feld(f, "Settings")).GeneralSettings.UseAlarmHorn;
            ProgramHarness.Klick(f, "HM_EinstellungenProgramm_Click");
            ProgramHarness.Klick(f, "HM_SpracheEnglisch_Click");
        });
        // Switching to English is expected to note exactly one message with this text.
        Assert.Single(h.Meldungen, "The language changes after a restart.");
        bool nachher = vorher; Sprache sprache = Sprache.German; string menü = null;
        // A fresh harness with no Aufräumen starts from the first run's stored settings; this time
        // the dialog is only read and closed.
        new ProgramHarness { Dialog = d => { englisch = Beschriftungen(d); d.Close(); } }.Run(f =>
        {
            nachher = ((cl_EBS20MSettings)ProgramHarness.Feld(f, "Settings")).GeneralSettings.UseAlarmHorn;
            sprache = f.SystemLanguage;
            menü = ((MenuStrip)ProgramHarness.Feld(f, "ms_MainMenu")).Items[0].Text;
            ProgramHarness.Klick(f, "HM_EinstellungenProgramm_Click");
        });
        Assert.NotEqual(vorher, nachher);
        Assert.Equal(Sprache.English, sprache);
        Assert.Equal("File", menü);
        // the dialog's words: title, two tabs, eight boxes, two field labels; in English after the new start
        Assert.Equal(13, deutsch.Length);
        Assert.Equal(("Programmeinstellungen", "Program settings"), (deutsch[0], englisch[0]));
        // Zip pairs the German and English labels by position; each pair must be non-empty and
        // differ.
        Assert.All(deutsch.Zip(englisch, (de, en) => (de, en)), t => Assert.True(t.de != "" && t.en != "" && t.de != t.en, t.ToString()));
    }

    /// <summary>The status bar's load fields once the watcher has read the program's load: (visible, text, bar).</summary>
    static (bool, string, int) Prozesslast(Form1 f, bool warten)
    {
        var text = (ToolStripStatusLabel)ProgramHarness.Feld(f, "tssl_CPULastUndUpdateZyklus");
        var balken = (ToolStripProgressBar)ProgramHarness.Feld(f, "tssp_CPULoad");
        // A label starting with "Prozesslast" shows that the watcher has written at least once;
        // Warten gives up after 20 s, and the caller's checks then fail.
        if (warten) ProgramHarness.Warten(() => text.Text.StartsWith("Prozesslast"));
        // The text and the bar are shown or hidden together.
        Assert.Equal(text.Available, balken.Available);
        return (text.Available, text.Text, balken.Value);
    }

    [Fact]
    public void ProzesslastAnzeigen_ZeigtDieLastDesProgramms_GleichUndBeimNächstenStart()
    {
        ProgramHarness.Aufräumen();
        var h = new ProgramHarness();
        // The dialog turns the process load on and confirms with OK.
        h.Dialog = d => { ((CheckBox)ProgramHarness.Feld(d, "cb_ShowProcessLoad")).Checked = true; ((Button)ProgramHarness.Feld(d, "b_OK")).PerformClick(); };
        (bool, string, int) aus = default, an = default, neustart = default;
        h.Run(f =>
        {
            // Read before the settings change and without waiting: the fields must be hidden on a
            // first start.
            aus = Prozesslast(f, false);
            ProgramHarness.Klick(f, "HM_EinstellungenProgramm_Click");
            an = Prozesslast(f, true);
        });
        // A new start with the stored setting must show the load without opening the dialog.
        new ProgramHarness().Run(f => neustart = Prozesslast(f, true));
        Assert.False(aus.Item1);
        Assert.Empty(h.Meldungen);
        foreach (var (sichtbar, text, balken) in new[] { an, neustart })
        {
            Assert.True(sichtbar);
            // For the text "Prozesslast: 3 %, Anzeigezyklus: x2", group 1 is "3", and the bar must
            // then hold 3.
            var m = System.Text.RegularExpressions.Regex.Match(text, @"^Prozesslast: (\d+) %, Anzeigezyklus: x\d+$");
            Assert.True(m.Success, text);
            Assert.Equal(int.Parse(m.Groups[1].Value), balken);
        }
    }

    [Fact]
    public void SpracheTschechisch_NachDemNeustartTschechisch_AuchDieAblaufmeldung()
    {
        ProgramHarness.Aufräumen();
        // The first run only switches to Czech; the second run starts in that language.
        new ProgramHarness().Run(f => ProgramHarness.Klick(f, "HM_SpracheTschechisch_Click"));
        string ablauf = null, menü = null, panel = null, dialog = null;
        var h = new ProgramHarness { Dialog = d => { dialog = d.Text; d.Close(); } };
        h.Run(f =>
        {
            // The job runs behind the expiry message, so that box is open and can be read; the
            // harness recognises it by the Czech word in its regex.
            Form box = Application.OpenForms.Cast<Form>().First(x => x.GetType().Name == "MessageBoxForm");
            ablauf = ProgramHarness.Feld(box, "msgbox_text") + " | " + box.Text;
            menü = ((MenuStrip)ProgramHarness.Feld(f, "ms_MainMenu")).Items[0].Text;
            var baum = ((SideNavigationPanel.SidePanel)ProgramHarness.Feld(f, "sp_NavigationPanel")).Controls[0];
            panel = ((ContextMenuStrip)ProgramHarness.Feld(baum, "cms_Computer")).Items[0].Text;
            ProgramHarness.Klick(f, "HM_EinstellungenProgramm_Click");
            // This click is expected to give the one message that the harness notes in this run,
            // together with its caption.
            ProgramHarness.Klick(f, "HM_AnsichtTabellenAnsicht_Click");
        });
        Assert.Equal("Zkušební doba této verze vypršela. Program bude ukončen. | Zkušební doba vypršela", ablauf);
        Assert.Equal(("Soubor", "Rozhraní COM", "Nastavení programu"), (menü, panel, dialog));
        Assert.Equal(("Rozhraní není inicializováno: neprobíhá žádný záznam.", "Žádný záznam"), (h.Meldungen.Single(), h.Titel.Single()));
    }
}
