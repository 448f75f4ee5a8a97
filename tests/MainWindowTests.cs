/*
 * Drives the main window Form1 through ProgramHarness. Each test starts it with Starte, optionally
 * inside a BusTests.BusStandIn given one string per port, and runs its steps on the window. The
 * helpers reach the form's fields and handlers by name, set up ports and modules in the side
 * panel's navigation tree, and double-click nodes the way the panel handles it. Steps that depend
 * on background searches wait with ProgramHarness.Warten. The checks cover the tree, the module
 * windows and their toolbars, the view menus, settings read back through cl_EBS20MSettings, and
 * the messages the harness collected.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ProgrammGerüst;
using EBS20MGlobals;
using MIDModulChild;
using Tag = EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag;

/// <summary>The main window's navigation, module windows and menus, through Form1 on the bus stand-in, behind the check.</summary>
public class MainWindowTests
{
    /// <summary>
    /// Feld reads the form's field by its name, so renaming sp_NavigationPanel in Form1 breaks
    /// every test here.
    /// </summary>
    static SideNavigationPanel.SidePanel Panel(Form1 f) => (SideNavigationPanel.SidePanel)ProgramHarness.Feld(f, "sp_NavigationPanel");
    /// <summary>
    /// The tree is taken as the panel's first child control; a control added before it would change
    /// what Baum returns.
    /// </summary>
    static EASYBUSNavigationPanel Baum(Form1 f) => (EASYBUSNavigationPanel)Panel(f).Controls[0];
    /// <summary>
    /// Nodes.Find searches all levels by node name, and Single fails if the port is missing or
    /// appears twice.
    /// </summary>
    static TreeNode Port(Form1 f, string name) => Baum(f).Nodes.Find(name, true).Single();
    static string[] Namen(TreeNode n) => n.Nodes.Cast<TreeNode>().Select(x => x.Name).ToArray();

    /// <summary>A double-click on a node of the tree, as the panel handles it.</summary>
    static void Doppelklick(Form1 f, TreeNode n)
    {
        // The handler is called with null sender and arguments, so the node has to be selected
        // first.
        Baum(f).SelectedNode = n;
        ProgramHarness.Aufruf(Panel(f), "easybusNavigationPanel1_NodeMouseDoubleClick", null, null);
    }

    /// <summary>A port of EASYBus devices on an EB3000, as the user sets it in the port's menu.</summary>
    static void EASYBusPort(Form1 f, string port)
    {
        Panel(f).AddComPort(port);
        // The flags, the EB3000 converter and 4800 baud are passed as the port's menu saves them;
        // Module relies on this before it double-clicks the port.
        Baum(f).SaveCOMPortContextMenuSettings(true, false, false, false, 0, (short)EASYBUSCommands.Pegelwandler.EB3000, port, 4800);
    }

    /// <summary>The port's modules as the port's double-click finds them.</summary>
    static TreeNode[] Module(Form1 f, string port, int anzahl)
    {
        EASYBusPort(f, port);
        Doppelklick(f, Port(f, port));
        // First waits until at least anzahl nodes are there. The condition that never holds then
        // makes Warten spend its whole timeout, so late replies can still change the nodes before
        // the array is taken.
        ProgramHarness.Warten(() => Port(f, port).Nodes.Count >= anzahl);
        ProgramHarness.Warten(() => false, 500);
        return Port(f, port).Nodes.Cast<TreeNode>().ToArray();
    }

    /// <summary>
    /// Loads the settings the program saved to its XML file, so a test can check that a click was
    /// stored.
    /// </summary>
    internal static cl_EBS20MSettings Gespeichert()
    {
        var s = new cl_EBS20MSettings();
        s.LoadDataFromXMLFile();
        return s;
    }

    /// <summary>
    /// The current harness. It is static so that a job running inside Starte can read its Meldungen
    /// before Starte has returned it, as Pausieren_DurchsuchtCOM1UndFuelltDenBaum does.
    /// </summary>
    static ProgramHarness H;

    static ProgramHarness Starte(Action<Form1> job, params string[] bus)
    {
        // Clears what earlier runs left behind; DerBaum_KommtBeimNaechstenStartAusModulesLstWieder
        // relies on its second run skipping this.
        ProgramHarness.Aufräumen();
        var h = H = new ProgramHarness();
        // Without bus strings the window runs with no BusStandIn. Otherwise each string gives a
        // port number and, after the colon, that port's modules, one letter each. For example,
        // "1:T,H,E" yields three module nodes under COM1, and "2:" yields an empty COM2.
        if (bus.Length == 0) h.Run(job);
        else using (new BusTests.BusStandIn(bus)) h.Run(job);
        // Every start must have shown the check, whatever the job did.
        Assert.True(h.CheckGezeigt);
        return h;
    }

    [Fact]
    public void DoppelklickAufDenComputer_FuegtDieGefundenenPortsHinzu()
    {
        Starte(f =>
        {
            // Node 0 is the computer node; its double-click lists the two ports that the bus
            // strings name.
            Doppelklick(f, Baum(f).Nodes[0]);
            ProgramHarness.Warten(() => Baum(f).Nodes[0].Nodes.Count == 2);
            Assert.Equal(new[] { "COM1", "COM2" }, Namen(Baum(f).Nodes[0]));
        }, "1:T", "2:");
    }

    [Fact]
    public void EinstellungenCOMPortUndModuleAuswaehlen_SuchenPortsUndDerenModule()
    {
        Starte(f =>
        {
            ProgramHarness.Klick(f, "HM_EinstellungenCOMPort_Click");
            ProgramHarness.Warten(() => Baum(f).Nodes[0].Nodes.Count == 2);
            EASYBusPort(f, "COM1");
            EASYBusPort(f, "COM2");
            // Module selection searches both EASYBus ports, and each one ends up holding its
            // single module.
            ProgramHarness.Klick(f, "HM_EinstellungenModuleAuswaehlen_Click");
            ProgramHarness.Warten(() => Port(f, "COM2").Nodes.Count == 1);
            Assert.Equal(new[] { 1, 1 }, Baum(f).Nodes[0].Nodes.Cast<TreeNode>().Select(p => p.Nodes.Count));
        }, "1:T", "2:H");
    }

    [Fact]
    public void DoppelklickAufDenPort_SetztDieGefundenenModuleMitTypUndEinheitDarunter()
    {
        Starte(f =>
        {
            TreeNode[] m = Module(f, "COM1", 3);
            Assert.Equal(3, m.Length);
            string typ;
            // GetType fills the type text for ID 0x00001001, which one module node's text must
            // start with.
            EASYBUSFunctions.Functions.GetType(0x00001001, out typ);
            // (a reply the busy stand-in gives too late is asked again later: the order of the modules may change)
            Assert.Contains(m, x => x.Text.StartsWith(typ) && x.ToolTipText.Contains(EASYBUSFunctions.Functions.GetUnitString(1, EASYBUSCommands.Sprache.German)));
            var eigenschaften = m.Select(x => ((Tag)x.Tag).ModuleProperties).ToArray();
            // The units are sorted because the node order may change: two modules show unit 1 and
            // the humidity module shows unit 10.
            Assert.Equal(new short[] { 1, 1, 10 }, eigenschaften.Select(x => x.AnzeigeMessEinheit).OrderBy(x => x));
            // the decimals and alarm limits the search read (the humidity module: one decimal, 20 to 40)
            var feuchte = eigenschaften.Single(x => x.AnzeigeMessEinheit == 10);
            Assert.Equal((1, 40.0, 20.0), (feuchte.AnzeigeDecimalPointPosition, feuchte.MaxAlarm, feuchte.MinAlarm));
        }, "1:T,H,E");
    }

    [Fact]
    public void DerBaum_KommtBeimNaechstenStartAusModulesLstWieder()
    {
        Starte(f => Module(f, "COM1", 2), "1:T,H");
        string[] namen = null;
        // A second harness run without Starte skips Aufräumen and the bus, so the two COM1 nodes
        // can only come from what the first run saved.
        new ProgramHarness().Run(f => namen = Namen(Port(f, "COM1")));
        Assert.Equal(2, namen.Length);
    }

    [Fact]
    public void ModuleSuchenAufEinemPortOhneModule_LaesstIhnLeer()
    {
        Starte(f =>
        {
            EASYBusPort(f, "COM2");
            // The menu is taken from the port node and shown on the tree with COM2 selected, so
            // its Module suchen entry acts on COM2.
            ContextMenuStrip menü = Port(f, "COM2").ContextMenuStrip;
            Baum(f).SelectedNode = Port(f, "COM2");
            menü.Show(Baum(f), System.Drawing.Point.Empty);
            Assert.Equal("Module suchen", menü.Items["cms_ModuleSuchen"].Text);
            menü.Items["cms_ModuleSuchen"].PerformClick();
            // An empty port gives nothing to wait for, so the full timeout passes before the test
            // checks that no node appeared.
            ProgramHarness.Warten(() => false, 3000);
            Assert.Empty(Port(f, "COM2").Nodes);
            // the same search on a port with a module finds it
            EASYBusPort(f, "COM1");
            Baum(f).SelectedNode = Port(f, "COM1");
            // The same menu object now acts on COM1, because COM1 is the selected node.
            menü.Show(Baum(f), System.Drawing.Point.Empty);
            menü.Items["cms_ModuleSuchen"].PerformClick();
            ProgramHarness.Warten(() => Port(f, "COM1").Nodes.Count == 1);
            Assert.Single(Port(f, "COM1").Nodes);
        }, "2:", "1:T");
    }

    [Fact]
    public void AngehakteModule_GehenInDieNaechsteAufzeichnung_BisZurModulzahl()
    {
        var h = Starte(f =>
        {
            foreach (TreeNode m in Module(f, "COM1", 6))
            {
                // a right click on the module, then its menu entry
                typeof(TreeView).GetMethod("OnNodeMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(Baum(f), new object[] { new TreeNodeMouseClickEventArgs(m, MouseButtons.Right, 1, m.Bounds.X + 2, m.Bounds.Y + 2) });
                m.ContextMenuStrip.Show(Baum(f), System.Drawing.Point.Empty);
                // Each of the six modules is ticked for recording. Only Globals.ModuleCount of
                // them may be kept, and the harness must have collected at least one message by
                // the end.
                m.ContextMenuStrip.Items["cms_UseInRecording"].PerformClick();
                m.ContextMenuStrip.Close();
            }
            Tag[] tags = ((SideNavigationPanel.SidePanel)ProgramHarness.Feld(f, "sp_NavigationPanel")).GetUsedModuleTags();
            Assert.Equal(Globals.ModuleCount, tags.Length);
            // Only port 1 is kept in the ComPorts settings.
            Assert.Equal(new short[] { 1 }, ((cl_ComPortSettings)ProgramHarness.Feld(f, "ComPorts")).Cast<cl_ComPortSettings.cl_ComPort>().Select(p => p.ComPortNumber));
        }, "1:T,T,T,H,T,T");
        Assert.NotEmpty(h.Meldungen);
    }

    [Fact]
    public void DoppelklickAufEinModul_OeffnetSeinFensterEinmal_DortWoEsStand()
    {
        Starte(f =>
        {
            TreeNode m = Module(f, "COM1", 1)[0];
            Doppelklick(f, m);
            // The second double-click must not open a second window for the same module.
            Doppelklick(f, m);
            var fenster = f.MdiChildren.OfType<MDIModulAnischt>().Single();
            Assert.Equal(((Tag)m.Tag).ModuleProperties.IDNumber, fenster.ModuleTag.ModuleProperties.IDNumber);
            Assert.True(fenster.Visible);
            // where the window stood when the program closed (Form1_FormClosing writes ModuleWindows.lst)
            ProgramHarness.Aufruf(f, "SetMDIModulAnischtWindowPreferences", new System.Drawing.Point(30, 40), new System.Drawing.Size(420, 300), FormWindowState.Normal,
                fenster.ModuleTag.ModuleProperties.ModuleIndexInDatabase, fenster.ActiveTabPage, 0.0, 1.0);
            fenster.Dispose();
            Doppelklick(f, m);
            Assert.Equal(new System.Drawing.Rectangle(30, 40, 420, 300), f.MdiChildren.Single().Bounds);
        }, "1:T");
    }

    [Fact]
    public void Modulfenster_ReichtSeineWerkzeugleistenUnterDasHauptmenue()
    {
        Starte(f =>
        {
            var leisten = (ToolStripPanel)ProgramHarness.Feld(f, "toolStripPanel2");
            TreeNode[] m = Module(f, "COM1", 2);
            Doppelklick(f, m[0]);
            var erstes = f.MdiChildren.OfType<MDIModulAnischt>().Single();
            var ansicht = (ToolStrip)ProgramHarness.Feld(erstes, "ts_MDIModulAnsichtToolBar");
            var graph = (ToolStrip)ProgramHarness.Feld(erstes, "ts_GraphEdit");
            Assert.True(leisten.Controls.Contains(ansicht) && ansicht.Visible);
            Assert.NotNull(ansicht.Items["tbb_DiagrammView"].Image);
            // Each view button sets the window's ActiveTabPage. The loop ends on GrossAnzeige, so
            // the graph toolbar is missing from the panel until the diagram button is clicked
            // again.
            foreach (var seite in new[] { ("tbb_DiagrammView", Globals.Pages.GraphAnzeige), ("tbb_TableView", Globals.Pages.TabellenAnzeige),
                ("tbb_TachoView", Globals.Pages.TachometerAnzeige), ("tbb_DisplayView", Globals.Pages.GrossAnzeige) })
            {
                ansicht.Items[seite.Item1].PerformClick();
                Assert.Equal(seite.Item2, erstes.ActiveTabPage);
            }
            Assert.False(leisten.Controls.Contains(graph));
            ansicht.Items["tbb_DiagrammView"].PerformClick();
            Assert.True(leisten.Controls.Contains(graph) && graph.Visible);

            // Opening a second module window takes the first window's toolbars out of
            // toolStripPanel2 and puts the new window's toolbar in.
            Doppelklick(f, m[1]);
            ProgramHarness.Warten(() => !leisten.Controls.Contains(ansicht));
            var zweites = f.MdiChildren.OfType<MDIModulAnischt>().Single(x => x != erstes);
            Assert.False(leisten.Controls.Contains(ansicht) || leisten.Controls.Contains(graph));
            Assert.True(leisten.Controls.Contains((ToolStrip)ProgramHarness.Feld(zweites, "ts_MDIModulAnsichtToolBar")));
            // the window's close (behind the check's message box Mono's Close leaves the window open)
            ProgramHarness.Aufruf(zweites, "MDIModulAnischt_FormClosing", null, new FormClosingEventArgs(CloseReason.UserClosing, false));
            // Once its closing has run, the second window's toolbar has left the panel too.
            Assert.False(leisten.Controls.Contains((ToolStrip)ProgramHarness.Feld(zweites, "ts_MDIModulAnsichtToolBar")));
        }, "1:T,T");
    }

    [Fact]
    public void EinGefundenesModul_ZeigtGraphUndTachoAufSeinemAnzeigebereich()
    {
        Starte(f =>
        {
            TreeNode m = Module(f, "COM1", 1)[0];
            Doppelklick(f, m);
            var fenster = f.MdiChildren.OfType<MDIModulAnischt>().Single();
            ((ToolStrip)ProgramHarness.Feld(fenster, "ts_MDIModulAnsichtToolBar")).Items["tbb_DiagrammView"].PerformClick();
            var graph = (C1.Win.C1Chart.C1Chart)fenster.Controls.Find("c1c_Graph", true).Single();
            // the graph sets its axis at its first Idle, which the harness leaves out
            ProgramHarness.Aufruf(graph.Parent, "Application_Idle", null, EventArgs.Empty);
            fenster.ActiveTabPage = Globals.Pages.TachometerAnzeige;
            var tacho = (AquaControls.AquaGauge)fenster.Controls.Find("aquaGauge1", true).Single();
            // the temperature module's display range, -25 to 100, as the search read it into the tag
            var p = ((Tag)m.Tag).ModuleProperties;
            // The same range must reach the tag, the graph's Y axis and the gauge: -25 to 100
            // three times.
            Assert.Equal(new[] { -25.0, 100, -25, 100, -25, 100 }, new[] { p.MinDisplayRange, p.MaxDisplayRange,
                graph.ChartArea.AxisY.Min, graph.ChartArea.AxisY.Max, tacho.MinValue, tacho.MaxValue });
        }, "1:T");
    }

    [Fact]
    public void Pausieren_DurchsuchtCOM1UndFuelltDenBaum()
    {
        string log = null;
        var h = Starte(f =>
        {
            // Pausing starts a search of COM1; the wait ends once a collected message mentions
            // Modulanzahl.
            ProgramHarness.Klick(f, "HM_AufzeichnungPausieren_Click");
            ProgramHarness.Warten(() => H.Meldungen.Any(x => x.Contains("Modulanzahl")));
            Assert.Equal(3, Port(f, "COM1").Nodes.Count);
            // Mono names no common desktop (""): the logs go to the working folder (written when closed)
            string datei = Path.Combine(Environment.CurrentDirectory, "SortedSysInitNeu.TXT");
            ProgramHarness.Warten(() => File.Exists(datei) && new FileInfo(datei).Length > 0, 3000);
            log = File.ReadAllText(datei);
        }, "1:T,H,E");
        Assert.Contains("Modulanzahl: 3", log);
        Assert.Contains(h.Meldungen, x => x.Contains("Modulanzahl: 3"));
    }

    [Fact]
    public void AnsichtUndFenster_ZeigenUndVerbergen_UndBehaltenDieWahl()
    {
        Starte(f =>
        {
            Panel panel = (Panel)ProgramHarness.Feld(f, "panel1");
            var menü = (ToolStripMenuItem)ProgramHarness.Feld(f, "HM_AnsichtNavigationsPanelAnzeigen");
            // Hiding the navigation panel is stored at once: a fresh load of the settings already
            // has ModulAnsichtAktiv false.
            menü.PerformClick();
            Assert.False(panel.Visible);
            Assert.False(Gespeichert().GeneralSettings.ModulAnsichtAktiv);
            // Double-clicking the splitter shows the panel again and ticks its menu entry.
            ProgramHarness.Klick(f, "splitter1_DoubleClick");
            Assert.True(panel.Visible && menü.Checked);
            panel.Width = 250;
            // The moved handler stores the panel width, 250 here.
            ProgramHarness.Aufruf(f, "splitter1_SplitterMoved", null, new SplitterEventArgs(0, 0, 250, 0));
            Assert.Equal(250, Gespeichert().GeneralSettings.ModulAnsichtBreite);

            Doppelklick(f, Module(f, "COM1", 2)[0]);
            Doppelklick(f, Port(f, "COM1").Nodes[1]);
            // All module windows are hidden first. Tiling them one below the other must then show
            // both again at the same width, with the first ending where or above where the second
            // begins.
            ProgramHarness.Klick(f, "unsichtbarToolStripMenuItem_Click");
            Assert.All(f.MdiChildren, x => Assert.False(x.Visible));
            ProgramHarness.Klick(f, "untereinanderToolStripMenuItem_Click");
            Form[] fenster = f.MdiChildren.OrderBy(x => x.Top).ToArray();
            Assert.Equal(2, fenster.Length);
            Assert.True(fenster.All(x => x.Visible) && fenster[0].Bottom <= fenster[1].Top && fenster[0].Width == fenster[1].Width);
        }, "1:T,H");
    }

    [Fact]
    public void VerbindungTestenUndHilfe_MeldenIhreAuskunft()
    {
        var h = Starte(f =>
        {
            ProgramHarness.Klick(f, "HM_EinstellungenDatenbankVerbindungTesten_Click");
            ProgramHarness.Klick(f, "HM_HelpQuestionMark_Click");
        });
        // Each of the two menu clicks adds one message. The connection test's message ends with a
        // .db3 file name and e_NoError, and the help message starts with the entry assembly's
        // product name.
        Assert.Equal(2, h.Meldungen.Count);
        Assert.EndsWith(".db3\ne_NoError", h.Meldungen[0]);
        Assert.StartsWith(FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetEntryAssembly().Location).ProductName + " ", h.Meldungen[1]);
    }
}
