using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using DataCollector;
using EASYBUSCommands;
using EBS20MGlobals;
using MIDModulChild;
using DataBaseType = UniversalDataBaseConnection.DataBaseType;

/// <summary>MIDModulChild DataBaseTreeViewer on a database file that DataCollector DataBase wrote as the program writes one.</summary>
public class DatabaseTreeViewerTests
{
    static readonly string XmlFile = Path.Combine(Path.GetDirectoryName(typeof(DatabaseTreeViewerTests).Assembly.Location), "XML", "HauptMenü.XML");
    static readonly DateTime Start = new DateTime(2024, 1, 2, 10, 0, 0, DateTimeKind.Utc);

    /// <summary>Two modules registered, a record of each started, three values stored, the records stopped.</summary>
    static void Aufzeichnen(string datei)
    {
        var db = new DataBase(DataBaseType.SQLite, datei);
        db.EstablishAllNeededTables();
        foreach (short adresse in new short[] { 1, 2 })
        {
            db.AddModuleToDatabase(0x1000 + adresse, adresse, 1, 1, 1, 0, 1);
            long modul = db.GetModuleIndexFromDatabase(0x1000 + adresse, adresse, 1, 1, 1);
            long aufzeichnung = db.GetActualRecordIndexFromDatabase(modul);
            db.StartNewRecordSet(modul, aufzeichnung, Start, "Halle " + adresse, 1, 30, 10, 0, 1000);
            for (int i = 0; i < 3; i++)
            {
                var m = new cl_Measurment(0x1000 + adresse, adresse, 1);
                m.StoreMeasuringResult(0, 0x1000 + adresse, 20 + i, 0, Start.AddSeconds(i));
                while (db.StoreValuesAsBackgroundTask.IsBusy) Thread.Sleep(10);
                db.StoreValuesOfArrayInDataBase(m, modul, aufzeichnung);
            }
            while (db.StoreValuesAsBackgroundTask.IsBusy) Thread.Sleep(10);
            db.StopMeasuringInDataBase(modul, aufzeichnung, Start.AddSeconds(3));
        }
    }

    [Fact]
    public void Baum_ZeigtSensorenAufzeichnungenUndAnzahlen_UndGibtDieAngehaktenModuleZurueck()
    {
        string datei = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db");
        Aufzeichnen(datei);
        ExceptionDispatchInfo error = null;
        var thread = new Thread(() =>
        {
            var host = new Form { Size = new Size(400, 620) };
            try
            {
                // as a host form makes it: labels file and language first, then the database file
                var viewer = new DataBaseTreeViewer { Dock = DockStyle.Fill };
                host.Controls.Add(viewer);
                host.Show();
                viewer.XMLPathAndFileName = XmlFile;
                viewer.SystemLanguage = Sprache.German;
                viewer.DataBasePathAndFileName = datei;
                object[] auswahl = null;
                viewer.SelectionChanged += (s, e) => auswahl = (object[])s;
                Application.DoEvents();

                var tree = (TreeView)viewer.Controls.Find("tv_DataBaseInfo", true).Single();
                var text = (RichTextBox)viewer.Controls.Find("rtb_SelectedInformation", true).Single();
                Assert.Equal(Path.GetFileName(datei), tree.Nodes.Cast<TreeNode>().Single().Text);
                TreeNode[] sensoren = tree.Nodes[0].Nodes.Cast<TreeNode>().ToArray();
                Assert.Equal(new[] { "Sensorindex: 1 000 01001", "Sensorindex: 2 000 01002" }, sensoren.Select(n => n.Text.Remove(24)));
                Assert.All(sensoren, n => Assert.StartsWith("Aufzeichnungsindex: 1: ", n.Nodes.Cast<TreeNode>().Single().Text));
                Assert.Contains("Anzahl vorhandener Sensoren: 2\nAnzahl vorhandener Aufzeichnungen: 2", text.Text);

                tree.SelectedNode = sensoren[1];
                Assert.StartsWith("Modul ID: 000 01002", text.Text);

                // a record shows its counts and times once the background queries come in (under Mono only
                // the process's first UI thread gets posted completions: here a queue takes them, and this
                // thread runs them after the selection, as the program's window thread does)
                var posts = new ProgramHarness.Posts();
                SynchronizationContext.SetSynchronizationContext(posts);
                tree.SelectedNode = sensoren[0].Nodes[0];
                ProgramHarness.Warten(() => { posts.Ausführen(); return text.Text.Contains("Anzahl der Messwerte: 3"); }, 5000);
                string info = text.Text;
                Assert.Contains("Anzahl vorhandener Aufzeichnungen: 1\nAnzahl der Messwerte: 3\n", info);

                // the file node takes no tick; a ticked record and a ticked sensor (with all its records) are returned
                tree.Nodes[0].Checked = true;
                sensoren[0].Nodes[0].Checked = true;
                sensoren[1].Checked = true;
                Assert.False(tree.Nodes[0].Checked);
                Assert.Equal(2, auswahl[0]);
                Assert.Equal(new[] { "4097 1 1 Halle 1", "4098 2 1 Halle 2" }, viewer.GetSelectedModules().Select(t => t.ModuleProperties)
                    .Select(p => p.IDNumber + " " + p.ModuleIndexInDatabase + " " + p.AufzeichnungsIndexInDatabase + " " + p.ModuleName));
            }
            catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
            finally { host.Close(); host.Dispose(); }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();
        File.Delete(datei);
        error?.Throw();
    }
}
