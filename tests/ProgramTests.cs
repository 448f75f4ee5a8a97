using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ProgrammGerüst;

/// <summary>The program as it starts (issue: splash, main window, evaluation check) and the main window's file jobs.</summary>
public class ProgramTests
{
    [Fact]
    public void Start_ZeigtHauptfensterUndCheck_LegtDatenbankAn()
    {
        ProgramHarness.Aufräumen();
        var h = new ProgramHarness();
        bool sichtbar = false; string menü = null;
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
            Assert.True((long)cmd.ExecuteScalar() >= 3);
        }
    }
}
