/*
 * Drives the module window through what a user and the main window can reach. Each test builds an
 * MDI container on a separate STA thread, shows one MDIModulAnischt made from a fixed temperature
 * tag, switches a view with the toolbar, and feeds measured values the way the main window does.
 * It then checks the display, chart, table, gauge, saved files or database. The window updates
 * asynchronously, so the helpers pump the message loop with DoEvents, a reflected
 * Application.RaiseIdle and short sleeps. Modal dialogs are answered by a timer that must be
 * started before the click that opens them. Exceptions on the UI thread are captured there and
 * rethrown on the test thread after Join.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using EASYBUSCommands;
using EBS20MGlobals;
using MIDModulChild;
using C1.Win.C1Chart;
using Label = System.Windows.Forms.Label;
using Tag = EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag;

/// <summary>
/// The module window (MIDModulChild MDIModulAnischt hosting ModulAnsicht uc_ModulAnsicht) as the main window will use it:
/// made for a module's tag, an MDI child of a form with IsMdiContainer, fed through UpdateValues.
/// </summary>
public class ModuleWindowTests
{
    /// <summary>
    /// Shared scratch folder for databases, images and CSV files. It is created on demand and its
    /// random file names keep tests apart, but nothing here deletes it.
    /// </summary>
    static readonly string Ordner = Path.Combine(Path.GetTempPath(), "ModuleWindowTests");

    // A temperature module as the navigation panel holds it, registered in record 1 of the database.
    static Tag NeuerTag()
    {
        var tag = new Tag();
        var p = tag.ModuleProperties;
        // The alarm limits 10 and 30 are what the display test crosses: 21.5 stays inside and 31.5
        // lies above MaxAlarm. The display range -20..70 and the alarms come back unchanged as the
        // gauge's MinValue, MaxValue, AlarmMin and AlarmMax. Decimal position 1 is also the second
        // argument every expected value string is formatted with.
        p.IDNumber = 0x00012345; p.Address = 1; p.AnzeigeMessArt = 1; p.AnzeigeMessEinheit = 1; p.AnzeigeDecimalPointPosition = 1;
        p.MinAlarm = 10; p.MaxAlarm = 30; p.MinDisplayRange = -20; p.MaxDisplayRange = 70; p.CycleTime = 1000;
        // Both indices are 1 to match the cl_MeasuredValues(1, 1) that Werte builds and the
        // database rows the label test inserts; any other pair would be filtered out by Zufuehren.
        p.ModuleIndexInDatabase = 1; p.AufzeichnungsIndexInDatabase = 1;
        return tag;
    }

    /// <summary>
    /// Looked up once across public and non-public static methods; Warten invokes it with
    /// EventArgs.Empty as its only argument.
    /// </summary>
    static readonly MethodInfo RaiseIdle = typeof(Application).GetMethod("RaiseIdle", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);

    /// <summary>The message loop for a while: messages, timers and Idle (Mono's DoEvents leaves Idle out).</summary>
    static void Warten(int ms)
    {
        var uhr = Stopwatch.StartNew();
        // Each pass processes pending messages, raises Idle and sleeps 20 ms, so Warten(600) makes
        // at most about 30 passes.
        while (uhr.ElapsedMilliseconds < ms)
        {
            Application.DoEvents();
            RaiseIdle.Invoke(null, new object[] { EventArgs.Empty });
            Thread.Sleep(20);
        }
    }

    static T Warten<T>(Func<T> wert, Func<T, bool> bis)
    {
        // Polls at most 80 times with 100 ms waits, about 8 seconds, and stops as soon as the
        // condition holds. It does not throw on timeout; it returns a fresh read, so the caller's
        // assertion is what fails.
        for (int i = 0; i < 80 && !bis(wert()); i++) Warten(100);
        return wert();
    }

    /// <summary>An MDI main window that holds one module window made for the module's tag, on a UI thread of its own.</summary>
    static void ImModulFenster(Action<Form, MDIModulAnischt> job, string db = null)
    {
        // Created before the thread starts because the database and file tests build paths inside
        // it.
        Directory.CreateDirectory(Ordner);
        ExceptionDispatchInfo error = null;
        var thread = new Thread(() =>
        {
            var main = new Form { IsMdiContainer = true, Size = new Size(900, 700) };
            try
            {
                main.Show();
                // The db path goes straight to the constructor; it is null for every test except
                // the data-label one.
                var window = new MDIModulAnischt(NeuerTag(), db) { MdiParent = main, Size = new Size(600, 450) };
                window.Show();
                // Gives the freshly shown window time to finish loading before the job clicks into
                // it.
                Warten(800);
                job(main, window);
            }
            catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
            finally
            {
                // as the main window closes: its module windows first (they refuse an MDI close)
                foreach (Form f in main.MdiChildren) f.Close();
                main.Close();
                main.Dispose();
            }
        });
        // Windows Forms controls and the common dialogs need a single-threaded apartment.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();
        // Join waits for the UI thread to end; Throw rethrows the captured exception with its
        // original stack trace so xUnit reports the real failure.
        error?.Throw();
    }

    /// <summary>What the main window's measuring timer does with each new value (Form1.2.cs:351-364).</summary>
    static void Zufuehren(Form main, params cl_MeasuredValues[] werte)
    {
        foreach (cl_MeasuredValues v in werte)
        {
            // A value reaches a window only if both its module index and its record index match
            // the window's tag; a value for another record is skipped here without ever reaching
            // UpdateValues.
            foreach (Form F in main.MdiChildren)
                if (F is MDIModulAnischt Anzeige && v.ModulIndex == Anzeige.ModuleTag.ModuleProperties.ModuleIndexInDatabase && v.AufzeichnungsIndex == Anzeige.ModuleTag.ModuleProperties.AufzeichnungsIndexInDatabase)
                    Anzeige.UpdateValues(v);
            // Each value is followed by 600 ms of message processing so the window can redraw, so
            // three values cost nearly two seconds.
            Warten(600);
        }
    }

    /// <summary>
    /// One value per second from start, all for module 1 and record 1; for example Werte(start, 12,
    /// 18, 15) stamps them start, start+1 s and start+2 s.
    /// </summary>
    static cl_MeasuredValues[] Werte(DateTime start, params double[] werte) =>
        werte.Select((w, i) => new cl_MeasuredValues(1, 1) { Time = start.AddSeconds(i), FloatValue = w }).ToArray();

    /// <summary>
    /// Searches all nested controls by name; Single throws on none or several, so each name a test
    /// uses must be unique in the window.
    /// </summary>
    static T Finde<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true).Single();

    /// <summary>
    /// PerformClick raises the item's Click as a user click would, which runs the window's own
    /// toolbar handler.
    /// </summary>
    static void Klicken(Form window, string strip, string button) => ((ToolStrip)Finde<ToolStrip>(window, strip)).Items[button].PerformClick();

    /// <summary>Answers the next dialog of type T that opens, as the user would, and ends it with OK.</summary>
    static void Beantworten<T>(Action<T> antwort, string typ = null) where T : Form
    {
        // Ticks on the calling UI thread, and the modal dialog's own message loop keeps them
        // coming while ShowDialog blocks the test's code.
        var t = new System.Windows.Forms.Timer { Interval = 100 };
        t.Tick += (s, e) =>
        {
            // Takes the first visible modal form of type T, narrowed by runtime type name when typ
            // is given, such as the platform's generic save dialog.
            T dlg = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal && (typ == null || f.GetType().Name == typ));
            if (dlg == null) return;
            // Disposed before answering so the answer runs exactly once, even if the dialog stays
            // open for another tick.
            t.Dispose();
            antwort(dlg);
        };
        t.Start();
    }

    /// <summary>The save dialog (Mono's own form): type the file name and press Save.</summary>
    static void Speichern(string datei) => Beantworten<Form>(dlg =>
    {
        // The file-name box is the editable combo box of exactly type ComboBox; derived combo
        // boxes in the dialog are skipped.
        dlg.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = datei;
        dlg.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
    }, "DialogForm");

    /// <summary>
    /// The module's curve is the first series of the first chart group.
    /// </summary>
    static ChartDataSeries Reihe(C1Chart chart) => chart.ChartGroups[0].ChartData.SeriesList[0];

    [Fact]
    public void GrosseAnzeige_ZeigtWertUndEinheit_UndMarkiertDenAlarm()
    {
        ImModulFenster((main, window) =>
        {
            // The large numeric display sits behind its own toolbar button.
            Klicken(window, "ts_MDIModulAnsichtToolBar", "tbb_DisplayView");
            var anzeige = Finde<cl_ModulAnsicht.GrossAnzeige>(window, "GrossAnzeige");
            var wert = Finde<Label>(anzeige, "lbl_Messwert");

            // 21.5 lies between MinAlarm 10 and MaxAlarm 30, so the value label must not turn red.
            Zufuehren(main, Werte(DateTime.UtcNow, 21.5));
            Assert.Equal(EASYBUSFunctions.Conversions.GetMeasuringValueAsString(21.5, 1), anzeige.DisplayValue);
            Assert.Equal(EASYBUSFunctions.Functions.GetUnitString(1, Sprache.German), anzeige.DisplayUnit);
            Assert.NotEqual(Color.Red, wert.ForeColor);

            // 31.5 is above MaxAlarm 30, so both the value label and the max-alarm label turn red.
            Zufuehren(main, Werte(DateTime.UtcNow, 31.5));
            Assert.Equal(EASYBUSFunctions.Conversions.GetMeasuringValueAsString(31.5, 1), anzeige.DisplayValue);
            Assert.Equal(Color.Red, wert.ForeColor);
            Assert.Equal(Color.Red, Finde<Label>(anzeige, "lbl_MaxAlarm").ForeColor);

            // a value of another record does not reach the display, a module error shows its text
            window.UpdateValues(new cl_MeasuredValues(1, 2) { Time = DateTime.UtcNow, FloatValue = 25 });
            Warten(600);
            // The record-2 value was ignored by the window's own index check, so the display still
            // shows 31.5.
            Assert.Equal(EASYBUSFunctions.Conversions.GetMeasuringValueAsString(31.5, 1), anzeige.DisplayValue);
            // An error code with a zero value makes the display show the German error text in
            // place of a number.
            Zufuehren(main, new cl_MeasuredValues(1, 1) { Time = DateTime.UtcNow, FloatValue = 0, ErrorCode = -23 });
            Assert.Equal(EASYBUSFunctions.Functions.GetErrorMessage(-23, 0, (short)Sprache.German), anzeige.DisplayValue);
            Assert.NotEqual("", anzeige.DisplayValue);
        });
    }

    [Fact]
    public void Graph_ZeichnetDieWerteUeberDerZeit()
    {
        ImModulFenster((main, window) =>
        {
            Klicken(window, "ts_MDIModulAnsichtToolBar", "tbb_DiagrammView");
            var chart = Finde<C1Chart>(window, "c1c_Graph");
            DateTime start = DateTime.UtcNow;
            Zufuehren(main, Werte(start, 12, 18, 15));
            // An error-only value one second after the last measurement.
            Zufuehren(main, new cl_MeasuredValues(1, 1) { Time = start.AddSeconds(3), ErrorCode = -23 });

            // the first value also opens the curve 5 ms before it; a module error leaves a hole
            Assert.Equal(new[] { 12.0, 12, 18, 15, -999999.999999 }, Enumerable.Range(0, 5).Select(i => Convert.ToDouble(Reihe(chart).Y[i])));
            Assert.Equal(new[] { start.AddMilliseconds(-5), start, start.AddSeconds(1), start.AddSeconds(2) }, Enumerable.Range(0, 4).Select(i => (DateTime)Reihe(chart).X[i]));
            // The axis limits are doubles in OLE Automation date units, so they are compared with
            // ToOADate of the first and last value times.
            Assert.True(chart.ChartArea.AxisX.Min <= start.ToOADate() && chart.ChartArea.AxisX.Max >= start.AddSeconds(2).ToOADate());
            Assert.Contains(EASYBUSFunctions.Functions.GetUnitString(1, Sprache.German), chart.ChartArea.AxisY.Text);
        });
    }

    [Fact]
    public void Graph_SkaliertUeberDenSkalierungsdialog()
    {
        ImModulFenster((main, window) =>
        {
            Klicken(window, "ts_MDIModulAnsichtToolBar", "tbb_DiagrammView");
            var chart = Finde<C1Chart>(window, "c1c_Graph");
            Zufuehren(main, Werte(DateTime.UtcNow, 12, 18));

            // Registered before the menu click because that click opens the scaling dialog modally
            // and only returns after OK.
            Beantworten<ModulAnsicht.SkalierungsAuswahl>(dlg =>
            {
                dlg.MinYValue = 5;
                dlg.MaxYValue = 25;
                Finde<Button>(dlg, "b_OK").PerformClick();
            });
            chart.ContextMenuStrip.Items["tsmi_DropDownMenu_Scale"].PerformClick();

            Assert.Equal(new[] { 5.0, 25.0 }, new[] { chart.ChartArea.AxisY.Min, chart.ChartArea.AxisY.Max });
            // what the main window keeps for the window when the program closes
            Assert.Equal(new[] { 5.0, 25.0 }, new[] { window.dblYAchsenSkalierungMin, window.dblYAchsenSkalierungMax });
            // a new value outside no longer rescales the axis the user set
            Zufuehren(main, Werte(DateTime.UtcNow.AddSeconds(2), 40));
            // 40 is above the user's maximum of 25, yet the axis keeps it.
            Assert.Equal(25.0, chart.ChartArea.AxisY.Max);
        });
    }

    [Fact]
    public void Graph_AendertEineLinieUeberDenLayoutdialog()
    {
        ImModulFenster((main, window) =>
        {
            Klicken(window, "ts_MDIModulAnsichtToolBar", "tbb_DiagrammView");
            var chart = Finde<C1Chart>(window, "c1c_Graph");
            Zufuehren(main, Werte(DateTime.UtcNow, 12, 18, 15));

            // a click on the curve marks it, a double click opens the dialog for it
            int x = 0, y = 0;
            // Point index 2 is the second real value, 18, because index 0 is the extra opening
            // point before 12.
            chart.ChartGroups[0].DataIndexToCoord(0, 2, ref x, ref y);
            // OnClick's EventArgs carry no position, so the cursor is put on the point first.
            Cursor.Position = chart.PointToScreen(new Point(x, y));
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(chart, new object[] { EventArgs.Empty });
            // A marked curve is drawn dashed.
            Assert.Equal(LinePatternEnum.Dash, Reihe(chart).LineStyle.Pattern);
            // Registered before the double click, which opens the layout dialog modally.
            Beantworten<ModulAnsicht.GraphLayoutSelector>(dlg =>
            {
                dlg.GraphColor = Color.DarkOrange;
                Finde<TextBox>(dlg, "textBox1").Text = "4";
                Finde<Button>(dlg, "b_OK").PerformClick();
            });
            // The double click is raised with the same point coordinates and a click count of 2.
            typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(chart, new object[] { new MouseEventArgs(MouseButtons.Left, 2, x, y, 0) });

            Assert.Equal(Color.DarkOrange, Reihe(chart).LineStyle.Color);
            // The thickness comes from the text typed into the dialog's text box.
            Assert.Equal(4, Reihe(chart).LineStyle.Thickness);
        });
    }

    [Fact]
    public void Graph_SpeichertEinDatenlabelInDerDatenbank()
    {
        Directory.CreateDirectory(Ordner);
        string db = Path.Combine(Ordner, Path.GetRandomFileName() + ".db3");
        // Cut to whole seconds and set three seconds back, so the three rows lie at start, start+1
        // s and start+2 s, all before now.
        DateTime start = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, DateTime.UtcNow.Hour, DateTime.UtcNow.Minute, DateTime.UtcNow.Second).AddSeconds(-3);
        // the value table as DataCollector/UniversalDataBaseConnection create it, with three values written as DataCollector writes them
        using (var con = new SQLiteConnection("Data Source=" + db + "; Version=3; New=True;"))
        {
            con.Open();
            var cmd = con.CreateCommand();
            // The table has no DataLabel column, so the query further down only works once adding
            // the label has created it.
            cmd.CommandText = "CREATE TABLE IF NOT EXISTS \"Messwerten\" (\"Index\" INTEGER PRIMARY KEY AUTOINCREMENT UNIQUE, \"ModulIndex\" BIGINT, \"Aufzeichnung\" BIGINT NOT NULL, \"Zeit\" DATETIME NOT NULL, \"FehlerCode\" INTEGER, \"FloatValue\" FLOAT, \"SystemStatus\" INTEGER);";
            cmd.ExecuteNonQuery();
            for (int i = 0; i < 3; i++)
            {
                // Values 12, 15 and 18 (12 + 3i), times written as text with four fraction digits.
                cmd.CommandText = "INSERT INTO Messwerten (\"ModulIndex\", \"Aufzeichnung\", \"Zeit\", \"FehlerCode\", \"FloatValue\", \"SystemStatus\") VALUES (1, 1, '" + start.AddSeconds(i).ToString("yyyy-MM-ddTHH:mm:ss.ffff") + "', 0, " + (12 + 3 * i) + ", 0);";
                cmd.ExecuteNonQuery();
            }
        }

        ImModulFenster((main, window) =>
        {
            Klicken(window, "ts_MDIModulAnsichtToolBar", "tbb_DiagrammView");
            var chart = Finde<C1Chart>(window, "c1c_Graph");
            // the values as the main window reads them back from the database (Form1.LastMeasuringValue.cs, DataBaseConnection)
            var werte = new System.Collections.Generic.List<cl_MeasuredValues>();
            using (var con = new SQLiteConnection("Data Source=" + db + "; Version=3; New=True;"))
            {
                con.Open();
                var cmd = con.CreateCommand();
                cmd.CommandText = "SELECT Zeit, FloatValue, FehlerCode, SystemStatus, \"Index\" FROM Messwerten WHERE ( ModulIndex = 1 AND Aufzeichnung = 1);";
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        werte.Add(new cl_MeasuredValues(1, 1) { Time = r.GetDateTime(0), FloatValue = r.GetDouble(1), ErrorCode = r.GetInt32(2), SystemStatus = r.GetInt32(3) });
            }
            Zufuehren(main, werte.ToArray());

            // right click next to the second value, then "add data label"
            int x = 0, y = 0;
            // Point index 2 is the second stored value, 15, after the opening point and 12.
            chart.ChartGroups[0].DataIndexToCoord(0, 2, ref x, ref y);
            // Eight pixels right of and below the point; the label must still attach to the value
            // 15.
            Cursor.Position = chart.PointToScreen(new Point(x + 8, y + 8));
            chart.ContextMenuStrip.Show(Cursor.Position);
            // Lets the menu open before its item is clicked.
            Warten(200);
            chart.ContextMenuStrip.Items["tsmi_DropDownMenuItem_DataLabel_Add"].PerformClick();

            Assert.Equal(1, chart.ChartLabels.LabelsCollection.Count);
            string label = chart.ChartLabels.LabelsCollection[0].Text;
            // The label text holds the value formatted with one decimal, as the display does.
            Assert.Contains(EASYBUSFunctions.Conversions.GetMeasuringValueAsString(15, 1), label);
            using (var con = new SQLiteConnection("Data Source=" + db + "; Version=3;"))
            {
                con.Open();
                var cmd = con.CreateCommand();
                // Exactly one row may carry a label; it must be the row of 15 and hold the chart
                // label's text.
                cmd.CommandText = "SELECT FloatValue, DataLabel FROM Messwerten WHERE DataLabel != '';";
                using (var r = cmd.ExecuteReader())
                {
                    Assert.True(r.Read());
                    Assert.Equal(15.0, r.GetDouble(0));
                    Assert.Equal(label, r.GetString(1));
                    Assert.False(r.Read());
                }
            }
        }, db);
    }

    [Fact]
    public void Graph_SpeichertSichAlsBild()
    {
        ImModulFenster((main, window) =>
        {
            Klicken(window, "ts_MDIModulAnsichtToolBar", "tbb_DiagrammView");
            var chart = Finde<C1Chart>(window, "c1c_Graph");
            Zufuehren(main, Werte(DateTime.UtcNow, 12, 18, 15));

            // No extension is given; the format chosen in the dialog supplies it.
            string datei = Path.Combine(Ordner, Path.GetRandomFileName());
            // Registered before the click because the save button opens the dialog modally.
            Speichern(datei);
            Klicken(window, "ts_GraphEdit", "tbb_SaveGraphViewToPicture");

            // the preselected format is TIF, appended to the name
            using (var bild = new Bitmap(datei + ".TIF"))
            {
                // The image has the chart's own pixel size.
                Assert.Equal(chart.Size, bild.Size);
                int x = 0, y = 0;
                chart.ChartGroups[0].DataIndexToCoord(0, 2, ref x, ref y);
                // The pixel at the second value's coordinates is pure blue, the curve's drawing
                // colour.
                Assert.Equal(Color.Blue.ToArgb(), bild.GetPixel(x, y).ToArgb());
            }
        });
    }

    [Fact]
    public void Tabelle_ListetDieWerte_UndExportiertSieAlsCSV()
    {
        ImModulFenster((main, window) =>
        {
            // The table view lists each fed value as one row.
            Klicken(window, "ts_MDIModulAnsichtToolBar", "tbb_TableView");
            var tabelle = Finde<DataGridView>(window, "dgv_Tabelle");
            DateTime start = DateTime.UtcNow;
            Zufuehren(main, Werte(start, 12, 18.5, 15));

            // Unlike the chart, the table has no extra opening row: three values give three rows.
            Assert.Equal(3, tabelle.RowCount);
            // Values are formatted with one decimal point place, so 12 reads "12.0".
            Assert.Equal(new[] { "12.0", "18.5", "15.0" }, Enumerable.Range(0, 3).Select(i => (string)tabelle.Rows[i].Cells[1].Value));
            Assert.Equal(start, (DateTime)tabelle.Rows[0].Cells[0].Value);

            string datei = Path.Combine(Ordner, Path.GetRandomFileName() + ".csv");
            Speichern(datei);
            Klicken(window, "ts_GraphEdit", "tbb_ExportGraphViewToCSV");
            // Polls for up to about eight seconds until the file exists and has at least six
            // lines.
            string[] zeilen = Warten(() => File.Exists(datei) ? File.ReadAllLines(datei) : new string[0], z => z.Length >= 6);

            // table name, header, then time;value for each point of the curve (the first twice)
            Assert.Equal(6, zeilen.Length);
            // The second field of each data line. Numbers are written without trailing zeros, and
            // the doubled 12 is the curve's opening point.
            Assert.Equal(new[] { "12", "12", "18.5", "15" }, zeilen.Skip(2).Select(z => z.Split(';')[1]));
            Assert.StartsWith("Zeit;", zeilen[1]);
        });
    }

    [Fact]
    public void Tacho_ZeigtDenWert()
    {
        ImModulFenster((main, window) =>
        {
            // its toolbar button is hidden; the main window sets the page it saved for the window
            window.ActiveTabPage = Globals.Pages.TachometerAnzeige;
            var tacho = Finde<AquaControls.AquaGauge>(window, "aquaGauge1");
            Zufuehren(main, Werte(DateTime.UtcNow, 23.5));

            // The gauge value is polled until it is exactly 23.5f.
            Assert.Equal(23.5f, Warten(() => tacho.Value, v => v == 23.5f));
            Assert.False(tacho.FehlerAktiv);
            // The scale and alarm marks come from the tag's display range and alarm limits.
            Assert.Equal(new[] { -20f, 70f, 10f, 30f }, new[] { tacho.MinValue, tacho.MaxValue, tacho.AlarmMin, tacho.AlarmMax });
        });
    }
}
