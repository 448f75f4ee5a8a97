/*
 * Exercises the navigation tree as the main window builds it. Each test creates a SidePanel on its
 * own STA thread, takes the EASYBUSNavigationPanel from its first child control, sets English and
 * the menu XML, and adds this computer as the root node. Tests then drive context menus, events
 * and public methods, and invoke private handlers and protected Control methods by reflection
 * where a real mouse, key press or background search would be needed. Port settings are read back
 * from the node Tag, whose MenuSettings content holds them in its first slot. The last test saves
 * module tags to Modules.lst under a redirected XDG_DATA_HOME and reloads them in a second panel.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using EASYBUSCommands;
using EBS20MGlobals;
using Tag = EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag;
using PortSettings = EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings;

public class NavigationPanelTests
{
    /// <summary>
    /// The menu XML sits in an XML folder beside the test assembly; the refusal test also gives
    /// this path to ErrorReport.
    /// </summary>
    static readonly string XmlFile = Path.Combine(Path.GetDirectoryName(typeof(NavigationPanelTests).Assembly.Location), "XML", "HauptMenü.XML");

    // The panel on a form of its own thread, set up as the main window does, with the computer node as ProcessNode adds it.
    static void WithPanel(Action<SideNavigationPanel.SidePanel, EASYBUSNavigationPanel> job)
    {
        ExceptionDispatchInfo error = null;
        var thread = new Thread(() =>
        {
            var form = new Form();
            var sp = new SideNavigationPanel.SidePanel { Dock = DockStyle.Fill };
            // The navigation panel is the SidePanel's first child; the cast throws if it is not.
            var panel = (EASYBUSNavigationPanel)sp.Controls[0];
            try
            {
                form.Controls.Add(sp);
                sp.SystemLanguage = Sprache.English;
                sp.XMLPathAndFileName = XmlFile;
                // Adds this machine's network identity as the computer node, which becomes
                // panel.Nodes[0] and the parent of every port.
                sp.AddComputer(NeedfulThings.Networking.GetMACAddress(), NeedfulThings.Networking.GetMachineName(),
                    NeedfulThings.Networking.GetIPAddress(), NeedfulThings.Networking.GetDomainName(), NeedfulThings.Networking.GetLoggedInUserName());
                form.Show();
                job(sp, panel);
            }
            catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
            finally
            {
                // The panel's context menus live in private fields and are not part of the form's
                // control tree, so they are disposed here by reflection.
                foreach (FieldInfo f in typeof(EASYBUSNavigationPanel).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(ContextMenuStrip)))
                    ((ContextMenuStrip)f.GetValue(panel)).Dispose();
                form.Dispose();
            }
        });
        // Windows Forms controls and their menus need a single-threaded apartment.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();
        // Rethrows the UI thread's exception with its original stack trace once that thread has
        // ended.
        error?.Throw();
    }

    /// <summary>
    /// The Tag's MenuSettings content is an object array whose first element is the port's
    /// settings; the casts throw for any other node.
    /// </summary>
    static PortSettings SettingsOf(TreeNode port) => (PortSettings)((object[])((Tag)port.Tag).MenuSettings.Content)[0];

    /// <summary>
    /// Finds the first node named after the port anywhere in the tree; its children are the module
    /// nodes, and the lookup throws if the port is absent.
    /// </summary>
    static TreeNode[] ModulesOf(EASYBUSNavigationPanel panel, string port) => panel.Nodes.Find(port, true)[0].Nodes.Cast<TreeNode>().ToArray();

    [Fact]
    public void ComputerMenu_ListsTheFoundPorts_AndTickingOneAddsItToTheTree()
    {
        WithPanel((sp, panel) =>
        {
            TreeNode computer = panel.Nodes[0];
            var ports = (ToolStripMenuItem)computer.ContextMenuStrip.Items["cms_Computer_ComPorts"];
            object[] added = null;
            // The event passes an object array as sender; its first slot is the port name.
            sp.evhComPortAdded += (s, e) => added = (object[])s;

            // What the background search hands to the panel when it has found COM1 and COM4.
            typeof(EASYBUSNavigationPanel).GetMethod("SearchComPortsInBackgroundTask_evh_ProcessFinished", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(panel, new object[] { new short[] { 1, 4 }, null });
            Assert.Equal(new[] { "COM1", "COM4" }, ports.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

            // Ticking a found port puts it under the computer node and raises evhComPortAdded.
            ports.DropDownItems["cms_Computer_ComPorts_COM4"].PerformClick();

            Assert.Equal(new[] { "COM4" }, computer.Nodes.Cast<TreeNode>().Select(n => n.Name));
            Assert.Equal("COM4", added[0]);
            // The submenu heading keeps its English text after the item list is rebuilt.
            Assert.Equal("COM ports", ports.Text);
        });
    }

    [Fact]
    public void PortMenu_SetsDeviceFamilyConverterAndDelay_KeptInThePortTag()
    {
        WithPanel((sp, panel) =>
        {
            sp.AddComPort("COM4");
            TreeNode port = panel.Nodes.Find("COM4", true)[0];
            // The port menu acts on the selected node, so the node is selected before the menu
            // opens.
            panel.SelectedNode = port;
            ContextMenuStrip menu = port.ContextMenuStrip;
            menu.Show(panel, System.Drawing.Point.Empty);

            menu.Items["cms_chb_EASYBusGeräte"].PerformClick();
            var busSettings = (ToolStripMenuItem)menu.Items["cms_BusUndSchnittstellenEinstellungen"];
            busSettings.ShowDropDown();
            ((ToolStripComboBox)busSettings.DropDownItems["cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler"]).SelectedIndex = 2;
            var delay = (EingabeFelder.ExtendedToolStripTextBox)busSettings.DropDownItems["etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay"];
            delay.Text = "150";
            // Enter in the delay box ends the input.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(delay.Control.Controls.OfType<TextBox>().Single(), new object[] { new KeyPressEventArgs('\r') });
            menu.Close();

            PortSettings settings = SettingsOf(port);
            Assert.True(settings.EASYBus);
            Assert.False(settings.GALRERIO);
            Assert.Equal(Pegelwandler.BUS_DAG20B0, settings.ConverterType);
            Assert.Equal(150, settings.AdditionalDelay);
            // The bus type reported for the port follows the ticked device family.
            Assert.Equal(BusType.EASYBus, sp.GetBusType("COM4"));

            menu.Show(panel, System.Drawing.Point.Empty);
            // Ticking the other device family moves the port to GALRERIO.
            menu.Items["cms_chb_GALRERIOHandmessgeräte"].PerformClick();
            menu.Close();
            Assert.True(SettingsOf(port).GALRERIO);
            Assert.Equal(BusType.GALRERIO, sp.GetBusType("COM4"));
        });
    }

    [Fact]
    public void PortMenu_OfANewPort_ShowsItsOwnSettings_AfterAnotherPortsConverterWasChosen()
    {
        WithPanel((sp, panel) =>
        {
            sp.AddComPort("COM1");
            sp.AddComPort("COM2");
            TreeNode com1 = panel.Nodes.Find("COM1", true)[0], com2 = panel.Nodes.Find("COM2", true)[0];
            // The menu is taken from COM1 and then opened for COM2, so it is shared, and what it
            // shows depends on the selected node.
            ContextMenuStrip menu = com1.ContextMenuStrip;
            var converter = (ToolStripComboBox)((ToolStripMenuItem)menu.Items["cms_BusUndSchnittstellenEinstellungen"]).DropDownItems["cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler"];
            panel.SelectedNode = com1;
            menu.Show(panel, System.Drawing.Point.Empty);
            menu.Items["cms_chb_EASYBusGeräte"].PerformClick();
            // Index 3 is EB3000, as the assertion on COM1's settings confirms.
            converter.SelectedIndex = 3;
            menu.Close();

            panel.SelectedNode = com2;
            menu.Show(panel, System.Drawing.Point.Empty);
            // COM2 shows its own untouched settings: unticked and converter index 0, not what was
            // just chosen for COM1.
            Assert.False(((ToolStripMenuItem)menu.Items["cms_chb_EASYBusGeräte"]).Checked);
            Assert.Equal(0, converter.SelectedIndex);
            menu.Close();

            Assert.Equal(Pegelwandler.EB3000, SettingsOf(com1).ConverterType);
            object searched = null;
            sp.evh_SearchModulesOnComPort += (s, e) => searched = s;
            panel.SelectedNode = com1;
            menu.Show(panel, System.Drawing.Point.Empty);
            // Reselecting COM1 brings back its stored converter index 3.
            Assert.Equal(3, converter.SelectedIndex);
            menu.Items["cms_ModuleSuchen"].PerformClick();
            // The search item raises evh_SearchModulesOnComPort with a non-null sender.
            Assert.NotNull(searched);
        });
    }

    [Fact]
    public void PortMenu_SchnittstelleNichtVerwenden_TakesThePortOutOfTheTree()
    {
        WithPanel((sp, panel) =>
        {
            sp.AddComPort("COM1");
            sp.AddComPort("COM2");
            object[] removed = null;
            sp.evh_ComPortRemoved += (s, e) => removed = (object[])s;
            TreeNode com2 = panel.Nodes.Find("COM2", true)[0];
            panel.SelectedNode = com2;
            com2.ContextMenuStrip.Show(panel, System.Drawing.Point.Empty);
            com2.ContextMenuStrip.Items["cms_SchnittstelleNichtVerwenden"].PerformClick();

            // Only COM1 remains under the computer node.
            Assert.Equal(new[] { "COM1" }, panel.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Name));
            // The event's first slot is the removed TreeNode itself.
            Assert.Same(com2, removed[0]);
        });
    }

    [Fact]
    public void ModulesAddedToAPort_ShowTheirTypeAndUnit()
    {
        WithPanel((sp, panel) =>
        {
            // No port was added first, yet the module's port node COM4 is found afterwards, so
            // adding a module also creates its port node.
            sp.AddModule("COM4", BusType.EASYBus, 0x00012345, 1, 10, -1, false, 1, 1);

            TreeNode module = ModulesOf(panel, "COM4").Single();
            string type, unit = EASYBUSFunctions.Functions.GetUnitString(1, Sprache.English);
            EASYBUSFunctions.Functions.GetType(0x00012345, out type);
            Assert.NotEqual("?", type);
            Assert.NotEqual("", unit);
            // The node text is the module type, " - ", and the eight hex digits of the ID split
            // three and five, so 0x00012345 reads "000 12345".
            Assert.Equal(type + " - 000 12345", module.Text);
            Assert.Contains("Module type: " + type, module.ToolTipText);
            Assert.Contains("Display unit: " + unit, module.ToolTipText);
            Assert.Equal(1, ((Tag)module.Tag).ModuleProperties.AnzeigeMessEinheit);
        });
    }

    [Fact]
    public void TickingModulesForTheRecording_IsRefusedPastTheModuleCount()
    {
        // Gives the error report the menu XML and English, so that the refusal box title reads
        // "Too many modules".
        EASYBUSFunctions.ErrorReport.XMLPathAndFileName = XmlFile;
        EASYBUSFunctions.ErrorReport.LanguageNameInEnglish = "English";
        WithPanel((sp, panel) =>
        {
            // Only one module may be ticked for recording.
            sp.MaximumModuleCount = 1;
            sp.AddModule("COM4", BusType.EASYBus, 0x00012345, 1, 10, -1, false, 1, 1);
            sp.AddModule("COM4", BusType.EASYBus, 0x02012346, 2, 10, -1, false, 2, 2);
            string refusal = null;
            // The refusal appears as a modal box that would block the loop; this timer closes
            // every open form except the one hosting the SidePanel and keeps its title.
            var closer = new System.Windows.Forms.Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Controls.Count == 0 || !(f.Controls[0] is SideNavigationPanel.SidePanel)).ToArray())
                {
                    refusal = box.Text;
                    box.Close();
                }
            };
            closer.Start();

            foreach (TreeNode module in ModulesOf(panel, "COM4"))
            {
                // A right click on the module, then its menu entry.
                typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(panel, new object[] { new TreeNodeMouseClickEventArgs(module, MouseButtons.Right, 1, module.Bounds.X + 2, module.Bounds.Y + 2) });
                module.ContextMenuStrip.Show(panel, System.Drawing.Point.Empty);
                module.ContextMenuStrip.Items["cms_UseInRecording"].PerformClick();
                module.ContextMenuStrip.Close();
            }
            closer.Dispose();

            // The first module is accepted and the second refused once the limit of one is
            // reached.
            Assert.Equal(new[] { true, false }, ModulesOf(panel, "COM4").Select(m => ((Tag)m.Tag).ModuleProperties.UseModuleInRecording));
            Assert.Equal("Too many modules", refusal);
            // The count of modules ticked for recording stays at the limit.
            Assert.Equal(1, sp.SelectedModules);
        });
    }

    [Fact]
    public void Serialize_ReportsAStreamThatCannotBeWritten()
    {
        WithPanel((sp, panel) =>
        {
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // A writable stream must receive a non-empty serialized form.
            var gespeichert = new MemoryStream();
            panel.Serialize(gespeichert, formatter);
            Assert.True(gespeichert.Length > 0);
            // A zero-length, non-writable MemoryStream cannot take the data; any exception type
            // counts.
            Assert.ThrowsAny<Exception>(() => panel.Serialize(new MemoryStream(new byte[0], false), formatter));
        });
    }

    [Fact]
    public void ModuleTags_AreSavedToModulesLst_AndReadBack()
    {
        // A random data home under the temp folder, with the old value kept so the finally block
        // can restore it.
        string home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), oldHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        // Redirects the data folder so Modules.lst is written under the temp home in a folder
        // named after Globals.GUID.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
        try
        {
            WithPanel((sp, panel) =>
            {
                sp.AddModule("COM4", BusType.EASYBus, 0x00012345, 1, 10, -1, false, 1, 1);
                sp.AddModule("COM4", BusType.EASYBus, 0x02012346, 2, 10, -1, false, 2, 2);
                // COM4 is set to EASYBus with a delay of 150 and converter BUS_DAG20B0, which the
                // reload must return.
                panel.SaveCOMPortContextMenuSettings(true, false, false, false, 150, (short)Pegelwandler.BUS_DAG20B0, "COM4", 4800);
                // Recording is switched on for the second module only, with a cycle time of 5000.
                sp.ChangeRecordSettingsInDataBase(ModulesOf(panel, "COM4")[1].Name, true, 5000, 0);
                sp.SaveModuleTags();
            });
            Assert.True(File.Exists(Path.Combine(home, Globals.GUID, "Modules.lst")));

            // A second panel on a new thread starts with an empty tree, so everything it holds
            // must come from the file.
            WithPanel((sp, panel) =>
            {
                // The main window adds each module the file names to the tree.
                sp.evh_FoundModule += (s, e) =>
                {
                    object[] m = (object[])s;
                    // Rebuilds AddModule's arguments from the event's object array; the first slot
                    // is the port number, which gives the "COM" name.
                    sp.AddModule("COM" + m[0], sp.GetBusType("COM" + m[0]), (long)m[2], (short)m[1], (short)m[11], (short)m[4], (bool)m[5], (short)m[7], (short)m[6]);
                };
                sp.LoadModuleTags();

                Tag[] tags = sp.GetModuleTags();
                // Tags come back in the order the modules were added and saved.
                Assert.Equal(new long[] { 0x00012345, 0x02012346 }, tags.Select(t => t.ModuleProperties.IDNumber));
                Assert.Equal(new short[] { 1, 2 }, tags.Select(t => t.ModuleProperties.AnzeigeMessEinheit));
                Assert.Equal(new[] { false, true }, tags.Select(t => t.ModuleProperties.UseModuleInRecording));
                Assert.Equal(5000, tags[1].ModuleProperties.CycleTime);
                // The port is asked for by number, 4 for COM4.
                PortSettings port = sp.GetUsedComPortSettings(4);
                Assert.True(port.EASYBus);
                Assert.Equal(Pegelwandler.BUS_DAG20B0, port.ConverterType);
                Assert.Equal(150, port.AdditionalDelay);
            });
        }
        finally
        {
            // Restored and cleaned up even when an assertion fails, so other tests see the usual
            // data folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldHome);
            if (Directory.Exists(home)) Directory.Delete(home, true);
        }
    }
}
