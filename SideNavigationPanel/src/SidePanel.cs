/*
 * Hosts an inner tree control whose first root node is the computer, whose children are COM port
 * nodes and whose grandchildren are module nodes. Container modules hold their channel modules one
 * level deeper. Most public members forward straight to that inner control, and the Add methods
 * first move onto the UI thread with Invoke so background search code can call them. Tree events
 * are raised again as this control's own events, with the payload carried in the sender argument.
 * SaveModuleTags writes port settings and module tags into Modules.lst, and LoadModuleTags clears
 * the tree and rebuilds it from that file through the recursive ProcessNode, with
 * ComputerAlreadyAdded as the only tree-related state kept here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.IO.Ports;

namespace SideNavigationPanel
{
    public partial class SidePanel : UserControl
    {
        /// <summary>
        /// The inner tree control that every read and write of nodes goes through. Nodes[0] is
        /// taken to be the computer node by almost every method below, so code that clears or
        /// reorders root nodes changes what they all see.
        /// </summary>
        private EBS20MGlobals.EASYBUSNavigationPanel easybusNavigationPanel1;

        /// <summary>
        /// Backing field for XMLPathAndFileName; it stays null until a caller sets the property,
        /// and the designer also sets null on the inner panel, so both start out the same.
        /// </summary>
        string priv_XMLPathAndFileName = null;

        /// <summary>
        /// get count of selected modules
        /// </summary>
        public Int16 SelectedModules
        {
            // Read live from the inner panel each time, so the count reflects the inner panel's
            // current selection state and no copy is kept here.
            get { return easybusNavigationPanel1.SelectedModules; }
        }

        /// <summary>
        /// set or get Filename of internal XML File that contain actual Language strings
        /// </summary>
        public string XMLPathAndFileName
        {
            get { return priv_XMLPathAndFileName; }
            set 
            { 
                // The value must be stored before the next step, because the inner panel is given
                // the property's getter, which reads this field back.
                priv_XMLPathAndFileName = value;
                // Keeps the inner panel's language file in step with this control, so both look up
                // strings from the same file.
                easybusNavigationPanel1.XMLPathAndFileName = XMLPathAndFileName;
                NameStaticLabels();
            }
        }

        /// <summary>
        /// Starts as English, the same value the designer gives the inner panel, so the two agree
        /// before any caller sets a language.
        /// </summary>
        EASYBUSCommands.Sprache priv_SystenLanguage = EASYBUSCommands.Sprache.English;

        /// <summary>
        /// set or get system language
        /// </summary>
        public EASYBUSCommands.Sprache SystemLanguage
        {
            get 
            {
                return priv_SystenLanguage; 
            }
            
            set 
            { 
                // Stored first because the following line passes the property getter, and so this
                // field, on to the inner panel.
                priv_SystenLanguage = value;
                easybusNavigationPanel1.SystemLanguage = SystemLanguage;
                NameStaticLabels();
            }
        }

        /// <summary>
        /// When true, the double-click handler and the port-search handler write extra Information
        /// and SuccessAudit entries to the event log; when false only their warnings and errors are
        /// written.
        /// </summary>
        bool priv_EnhancedErrorLogging = false;

        private void NameStaticLabels()
        {
            string strAktLanguage = XMLPathAndFileName;            
        }

        /// <summary>
        /// notify event that searching modules
        /// </summary>
        public event EventHandler evh_SearchModulesOnComPort;

        /// <summary>
        /// raise notification event evh_SearchModulesOnComPort
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void RaiseEvent(EventHandler e, object o)
        {
            // An event with no subscribers is null, and invoking it would throw
            // NullReferenceException, so the check is required. The payload is passed as the
            // sender and EventArgs is always null, so handlers must read their data from the
            // sender, for example an object[] array.
            if (e != null)
            {
                e(o, null);
            }
        }

        /// <summary>
        /// Returns whatever position the inner panel computes for the node with this name; the
        /// Position properties below use the same call.
        /// </summary>
        public Point GetNodePosition(string param_str_NodeName)
        {
            return easybusNavigationPanel1.GetNodePosition(param_str_NodeName);
        }

        /// <summary>
        /// path to image files
        /// </summary>
        private string str_ImagePath;
        /// <summary>
        /// path to image files
        /// </summary>
        public string ImagePath
        {
            get
            {
                // Directory.Exists returns false for null or an empty string rather than throwing,
                // so on first use, or after the folder is removed, the stored path is replaced by
                // the relative "\\Icons". The fallback itself is not checked, and any exception
                // yields an empty string.
                try
                {
                    if (!System.IO.Directory.Exists(str_ImagePath))
                    {
                        str_ImagePath = "\\Icons";
                    }
                    return str_ImagePath;
                }
                catch
                {
                    return "";
                }
            }
            set
            {
                // A new value is accepted only when it names an existing folder; otherwise both
                // this control and the inner panel keep their old path. Reading ImagePath here
                // runs the getter, which can itself replace the stored path with "\\Icons" as a
                // side effect.
                if ((ImagePath != "") && (System.IO.Directory.Exists(value)))
                {
                    str_ImagePath = value;
                    easybusNavigationPanel1.ImagePath = value;
                }
            }
        }

        /// <summary>
        /// creates new instance of SidePanel class
        /// </summary>
        public SidePanel(Int16 param_i16_MaximumModuleCount)
        {
            // Created before InitializeComponent, which assigns the field a fresh instance and
            // adds that one to Controls, so the instance that is shown is the designer's.
            easybusNavigationPanel1 = new EBS20MGlobals.EASYBUSNavigationPanel();

            InitializeComponent();
            // Must run after InitializeComponent so the event subscriptions attach to the inner
            // panel that is actually placed on this control.
            InitializeComponents();

            // Applied after InitializeComponent because the designer sets the count to 20; setting
            // it earlier would be overwritten.
            easybusNavigationPanel1.MaximumModuleCount = param_i16_MaximumModuleCount;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SidePanel"/> class.
        /// </summary>
        public SidePanel()
        {
            easybusNavigationPanel1 = new EBS20MGlobals.EASYBUSNavigationPanel();

            InitializeComponent();
            // Same order as the other constructor: the designer first builds the inner panel, then
            // this control's handlers are attached to it.
            InitializeComponents();

            // if nothing is defined maximum count of attached modules is 20
            easybusNavigationPanel1.MaximumModuleCount = 20;
        }

        /// <summary>
        /// set or get maximum module count of selection panel
        /// </summary>
        public Int16 MaximumModuleCount
        {
            get
            {
                // No copy is kept here, so the constructors and any later setter all act on the
                // inner panel's own value.
                return easybusNavigationPanel1.MaximumModuleCount;
            }
            set
            {
                easybusNavigationPanel1.MaximumModuleCount = value;
            }
        }

        /// <summary>
        /// init components of class, conects necessary event handler
        /// </summary>
        private void InitializeComponents()
        {
            InitializeContextMenu();

            // These five subscriptions connect the inner panel's own events; AfterSelect and
            // NodeMouseDoubleClick are connected by the designer instead. Each handler below
            // raises this control's matching event so outside code never subscribes to the inner
            // panel directly.
            easybusNavigationPanel1.evh_SearchModulesOnComPort += new EventHandler(easybusNavigationPanel1_evh_SearchModulesOnComPort);
            easybusNavigationPanel1.evh_IncludeModuleInActualRecord += new EventHandler(easybusNavigationPanel1_evh_IncludeModuleInActualRecord);
            easybusNavigationPanel1.evh_ModuleClicked += new EventHandler(easybusNavigationPanel1_evh_ModuleClicked);
            easybusNavigationPanel1.evh_ComPortRemoved += new EventHandler(easybusNavigationPanel1_evh_ComPortRemoved);
            easybusNavigationPanel1.evhComPortAdded += new EventHandler(easybusNavigationPanel1_evh_ComPortAdded);
        }

        public event EventHandler evh_ComPortRemoved;
        void easybusNavigationPanel1_evh_ComPortRemoved(object sender, EventArgs e)
        {
            // The cast requires the inner panel to pass an object[] (or null) as the sender; any
            // other sender type throws InvalidCastException inside this handler.
            NeedfulThings.Functions.RaiseEvent(evh_ComPortRemoved, (object[])sender);
        }

        public event EventHandler evhComPortAdded;
        void easybusNavigationPanel1_evh_ComPortAdded(object sender, EventArgs e)
        {
            // Same pattern as the removal handler: the sender must be an object[] or null, and it
            // is handed on as the payload of evhComPortAdded.
            NeedfulThings.Functions.RaiseEvent(evhComPortAdded, (object[])sender);
        }

        /// <summary>
        /// handles event evh_ModuleClicked from class EASYBUSNavigationPanel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void easybusNavigationPanel1_evh_ModuleClicked(object sender, EventArgs e)
        {
            // A single module click is treated like a double-click. The handler called reads only
            // the tree's SelectedNode, never its sender or event arguments, so passing null for
            // both is enough.
            easybusNavigationPanel1_NodeMouseDoubleClick(null, null);
        }

        /// <summary>
        /// handles event evh_IncludeModuleInActualRecord from class EASYBUSNavigationPanel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void easybusNavigationPanel1_evh_IncludeModuleInActualRecord(object sender, EventArgs e)
        {
            // The sender from the inner panel is handed on unchanged as the payload of this
            // control's evh_IncludeModuleInActualRecord event.
            EBS20MGlobals.Globals.RaiseEvent(evh_IncludeModuleInActualRecord, sender);
        }

        /// <summary>
        /// handles event evh_SearchModulesOnComPort from class EASYBUSNavigationPanel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void easybusNavigationPanel1_evh_SearchModulesOnComPort(object sender, EventArgs e)
        {
            // The inner panel's sender becomes the payload of evh_SearchModulesOnComPort; its
            // EventArgs are dropped because RaiseEvent always passes null.
            RaiseEvent(evh_SearchModulesOnComPort, sender);
        }

        /// <summary>
        /// delegate for thread safe call of AddComputer
        /// </summary>
        delegate Int16 AddComputerThreadHandleCallBack(string param_str_MACAddress,
                                                       string param_str_ComputerName,
                                                       string param_str_IPAdress,
                                                       string param_str_DomainName,
                                                       string param_str_UserName);
        /// <summary>
        /// Becomes true only after the inner panel reports a result above zero for AddComputer, so
        /// later AddComputer calls skip the inner panel; ClearAll resets it. ProcessNode calls the
        /// inner panel directly and does not consult or change it.
        /// </summary>
        bool ComputerAlreadyAdded = false;
        /// <summary>
        /// adds the computer to tree view
        /// </summary>
        /// <param name="param_str_MACAddress"></param>
        /// <param name="param_str_ComputerName"></param>
        /// <param name="param_str_IPAdress"></param>
        /// <param name="param_str_DomainName"></param>
        /// <param name="param_str_UserName"></param>
        /// <returns></returns>
        public Int16 AddComputer(string param_str_MACAddress,
                                 string param_str_ComputerName,
                                 string param_str_IPAdress,
                                 string param_str_DomainName,
                                 string param_str_UserName)
        {
            // Invoke blocks the calling thread until the UI thread has run the delegate; the
            // delegate points back at this method, which then takes the non-Invoke path because
            // InvokeRequired is false on the UI thread.
            if (this.InvokeRequired)
            {
                // The array order must match the delegate's parameter order exactly, because
                // Invoke binds arguments by position.
                object[] Arguments = { param_str_MACAddress, 
                                       param_str_ComputerName, 
                                       param_str_IPAdress, 
                                       param_str_DomainName, 
                                       param_str_UserName };

                AddComputerThreadHandleCallBack MyDelegate = new AddComputerThreadHandleCallBack(AddComputer);
                return (Int16)this.Invoke(MyDelegate, Arguments);
            }
            // A result of zero or below leaves the flag false, so the next call tries the inner
            // panel again.
            Int16 rt = -1;
            if (!ComputerAlreadyAdded)
            {
                rt = easybusNavigationPanel1.AddComputer(param_str_MACAddress,
                                                        param_str_ComputerName,
                                                        param_str_IPAdress,
                                                        param_str_DomainName,
                                                        param_str_UserName);
                if (rt > 0)
                {
                    ComputerAlreadyAdded = true;
                }
            }
            return rt;
        }

        /// <summary>
        /// Function adds a module to tree view  
        /// </summary>
        delegate Int16 AddModuleThreadHandleCallBack(string ComPortNameAndNumber, EASYBUSCommands.BusType BusType, Int64 ModuleIDNumber, Int16 ModuleAddress,Int16 VersionNumber, Int16 ChannelCount, bool SteigendeIDNummern, Int16 AnzeigeMessArt, Int16 AnzeigeMessEinheit);

        public Int16 AddModule(string ComPortNameAndNumber, EASYBUSCommands.BusType BusType, Int64 ModuleIDNumber, Int16 ModuleAddress, Int16 VersionNumber, Int16 ChannelCount, bool SteigendeIDNummern, Int16 AnzeigeMessArt, Int16 AnzeigeMessEinheit)
        {
            // Same marshalling pattern as AddComputer: off the UI thread the call is repeated
            // there through Invoke, and the boxed Int16 result is unboxed with the cast.
            if (InvokeRequired)
            {
                // Nine arguments in delegate order; a mismatch in count or type makes Invoke throw
                // when the delegate is called.
                object[] Arguments = { ComPortNameAndNumber, BusType, ModuleIDNumber, ModuleAddress, VersionNumber, ChannelCount, SteigendeIDNummern, AnzeigeMessArt, AnzeigeMessEinheit };

                AddModuleThreadHandleCallBack MyDelegate = new AddModuleThreadHandleCallBack(this.AddModule);
                // Unboxing only succeeds for a boxed Int16, which this method's own return type
                // guarantees.
                return (Int16)(this.Invoke(MyDelegate, Arguments));
            }
            // On the UI thread the inner panel does the work, and its return value is passed back
            // through Invoke to any worker-thread caller.
            return easybusNavigationPanel1.AddModule(ComPortNameAndNumber, BusType, ModuleIDNumber, ModuleAddress, VersionNumber, ChannelCount, SteigendeIDNummern, AnzeigeMessArt, AnzeigeMessEinheit);
        }
        delegate Int16 AddContainerModuleThreadHandleCallBack(string ComPortNameAndNumber, 
                                                                 EASYBUSCommands.BusType BusType, 
                                                                 Int64 ModuleIDNumber, 
                                                                 Int16 ModuleAddress,
                                                                 Int16 VersionNumber, 
                                                                 Int16 ChannelCount, 
                                                                 bool SteigendeIDNummern, 
                                                                 Int16 AnzeigeMessArt, 
                                                                 Int16 AnzeigeMessEinheit);
        public Int16 AddContainerModule(string ComPortNameAndNumber, 
                                        EASYBUSCommands.BusType BusType, 
                                        Int64 ModuleIDNumber, 
                                        Int16 ModuleAddress, 
                                        Int16 VersionNumber, 
                                        Int16 ChannelCount, 
                                        bool SteigendeIDNummern, 
                                        Int16 AnzeigeMessArt, 
                                        Int16 AnzeigeMessEinheit)
        {
            // Marshals container module creation to the UI thread the same way as AddModule, so
            // channel modules can later be added under the node it creates.
            if (this.InvokeRequired)
            {
                object[] Arguments = { ComPortNameAndNumber,
                                       BusType,
                                       ModuleIDNumber,
                                       ModuleAddress,
                                       VersionNumber,
                                       ChannelCount,
                                       SteigendeIDNummern,
                                       AnzeigeMessArt,
                                       AnzeigeMessEinheit };

                AddContainerModuleThreadHandleCallBack MyDelegate = new AddContainerModuleThreadHandleCallBack(this.AddContainerModule);
                return (Int16)this.Invoke(MyDelegate, Arguments);
            }

            // The container node created here is the parent that AddModuleToContainerModule later
            // fills, found again by ContainerModuleID.
            return easybusNavigationPanel1.AddContainerModule(ComPortNameAndNumber, 
                                                                BusType, 
                                                                ModuleIDNumber, 
                                                                ModuleAddress, 
                                                                VersionNumber, 
                                                                ChannelCount, 
                                                                SteigendeIDNummern, 
                                                                AnzeigeMessArt, 
                                                                AnzeigeMessEinheit);
        }
        delegate Int16 AddModuleToContainerModuleThreadHandleCallBack( string ComPortNameAndNumber, EASYBUSCommands.BusType BusType, Int64 ContainerModuleID, Int64 ModuleIDNumber, Int16 ChannelNumber);
        public Int16 AddModuleToContainerModule(string ComPortNameAndNumber, EASYBUSCommands.BusType BusType, Int64 ContainerModuleID, Int64 ModuleIDNumber, Int16 ChannelNumber)
        {
            // Thread marshalling as above; the channel is placed under the container module
            // identified by ContainerModuleID on the given port.
            if (this.InvokeRequired)
            {
                object[] Arguments = { ComPortNameAndNumber, BusType, ContainerModuleID, ModuleIDNumber, ChannelNumber };

                AddModuleToContainerModuleThreadHandleCallBack MyDelegate = new AddModuleToContainerModuleThreadHandleCallBack(this.AddModuleToContainerModule);
                return (Int16)this.Invoke(MyDelegate, Arguments);
            }
            return easybusNavigationPanel1.AddModuleToContainerModule(ComPortNameAndNumber, BusType, ContainerModuleID, ModuleIDNumber, ChannelNumber);
        }

        delegate Int16 AddNodeThreadHandleCallBack(string ComPortNameAndNumber, EASYBUSCommands.BusType BusType, Int64 ModuleIDNumber, Int16 ModuleAddress);
        public Int16 AddNode(string ComPortNameAndNumber, EASYBUSCommands.BusType BusType, Int64 ModuleIDNumber, Int16 ModuleAddress)
        {
            // Same UI-thread marshalling for AddNode; the port name, bus type, ID number and
            // address are passed through unchanged.
            if (this.InvokeRequired)
            {
                object[] Arguments = { ComPortNameAndNumber, BusType, ModuleIDNumber, ModuleAddress };

                AddNodeThreadHandleCallBack MyDelegate = new AddNodeThreadHandleCallBack(this.AddNode);
                return (Int16)this.Invoke(MyDelegate, Arguments);
            }
            return easybusNavigationPanel1.AddNode(ComPortNameAndNumber, BusType, ModuleIDNumber, ModuleAddress);
        }
        delegate Int16 AddModuleToNodeThreadHandleCallBack(string param_str_ComPortNameAndNumber,
                EASYBUSCommands.BusType param_bt_BusType, Int32 NodeID, Int16 NodeAddress, Int32 ModuleIDNumber, Int16 ModuleAddress);
        public Int16 AddModuleToNode(string param_str_ComPortNameAndNumber,
                                     EASYBUSCommands.BusType param_bt_BusType,
                                     Int32 NodeID,
                                     Int16 NodeAddress,
                                     Int32 ModuleIDNumber,
                                     Int16 ModuleAddress)
        {
            Int16 rt = 0;
            // Off the UI thread, Invoke re-enters this method on the UI thread, where the else
            // branch calls the inner panel.
            if (this.InvokeRequired)
            {
                object[] Arguments = { param_str_ComPortNameAndNumber,
                                       param_bt_BusType,
                                       NodeID,
                                       NodeAddress,
                                       ModuleIDNumber,
                                       ModuleAddress };

                AddModuleToNodeThreadHandleCallBack MyDelegate = new AddModuleToNodeThreadHandleCallBack(this.AddModuleToNode);
                rt = (Int16)this.Invoke(MyDelegate, Arguments);
            }
            else
            {
                rt = easybusNavigationPanel1.AddModuleToNode(param_str_ComPortNameAndNumber,
                                                             param_bt_BusType,
                                                             NodeID,
                                                             NodeAddress,
                                                             ModuleIDNumber,
                                                             ModuleAddress);
            }

            return rt;
        }
        /// <summary>
        /// Adds a com port to tree view
        /// </summary>
        /// <param name="ComPortNameAndNumber"></param>
        /// <returns></returns>
        delegate Int16 AddComPortThreadHandleCallBack(string ComPortNameAndNumber);
        public Int16 AddComPort(string ComPortNameAndNumber)
        {
            if (this.InvokeRequired)
            {
                AddComPortThreadHandleCallBack MyDelegate = new AddComPortThreadHandleCallBack(AddComPort);
                // The single argument still has to be wrapped in an object[] because Invoke takes
                // its arguments as an array.
                return (Int16)this.Invoke(MyDelegate, new object[] { ComPortNameAndNumber });
            }
            // Port names take the form "COM" plus a number, as built by the port-search handler
            // and ProcessNode, for example "COM3".
            return easybusNavigationPanel1.AddComPort(ComPortNameAndNumber);
        }

        /// <summary>
        /// init context menu
        /// </summary>
        private void InitializeContextMenu()
        {
        }

        /// <summary>
        /// raises event evh_CollapseModuleSelection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmsNavigationsFeldAnzeigenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes this control as the payload so subscribers can tell which panel asked for the
            // collapse.
            RaiseEvent(evh_CollapseModuleSelection, this);
        }

        /// <summary>
        /// selects a node, which represents a module (module tag)
        /// </summary>
        /// <param name="param_Tag">complete tag of module</param>
        public bool HighlightModule(EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag param_Tag)
        {
            // The tag passed in identifies the module node; the result is the inner panel's answer
            // from SelectModule.
            return easybusNavigationPanel1.SelectModule(param_Tag);
        }

        /// <summary>
        /// selects a node, which represents a module, computer or comport (module tag)
        /// </summary>
        /// <param name="param_str_NodeName">name of node to select</param>
        public bool SelectNode(string param_str_NodeName)
        {
            // Node names are the keys used throughout, such as "COM3" for a port, so the same
            // strings work here.
            return easybusNavigationPanel1.SelectNode(param_str_NodeName);
        }

        /// <summary>
        /// selects a node, which represents a module, computer or comport (module tag)
        /// </summary>
        /// <param name="param_TreeNode">TreeNode to select</param>
        public bool SelectNode(TreeNode param_TreeNode)
        {
            return easybusNavigationPanel1.SelectNode(param_TreeNode);
        }

        /// <summary>
        /// function to show or hide the progress bar from outside the user control
        /// </summary>
        /// <param name="param_b_ShowProgressBar"></param>
        public void ProgressBar(bool param_b_ShowProgressBar, string param_str_ComPortNameAndNumber)
        {
            if (param_b_ShowProgressBar)
            {
                // Shows or hides the bar for one port only, so progress bars on different ports
                // are independent.
                ShowProgressBar(param_str_ComPortNameAndNumber);
            }
            else
            {
                HideProgressBar(param_str_ComPortNameAndNumber);
            }
        }

        /// <summary>
        /// function to show progress bar
        /// </summary>
        public void ShowProgressBar(string param_str_ComPortNameAndNumber)
        {
            // Keyed by the same port string as the port nodes, for example "COM3".
            easybusNavigationPanel1.AddProgressBar(param_str_ComPortNameAndNumber);
        }

        /// <summary>
        /// function to hide progress bar
        /// </summary>
        public void HideProgressBar(string param_str_ComPortNameAndNumber)
        {
            easybusNavigationPanel1.RemoveProgressBar(param_str_ComPortNameAndNumber);
        }

        /// <summary>
        /// shows the panel
        /// </summary>
        public void ShowPanel()
        {
            // Hiding keeps all nodes and state, so ShowPanel restores the tree exactly as it was.
            Visible = true;
        }

        /// <summary>
        /// hides the panel
        /// </summary>
        public void HidePanel()
        {
            Visible = false;
        }

        /// <summary>
        /// handle AfterSelect-event of Tree View (easybusNavigationPanel1)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void easybusNavigationPanel1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Reads the tree's SelectedNode rather than e.Node, so it also works when called with
            // null arguments.
            TreeNode node = easybusNavigationPanel1.SelectedNode;

            // Nodes without a tag raise nothing; any tag that is not a cl_Tag makes the cast throw
            // InvalidCastException out of this handler.
            if (node.Tag != null)
            {
                EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag tnod = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)node.Tag;
                // The payload is { level, tag }, where level 0 is the computer, 1 a port and 2 or
                // more a module or channel.
                RaiseEvent(evh_ModuleSelected, new object[] { node.Level, tnod });
            }

            // Repaints this control and its children at once so the new selection is drawn
            // immediately.
            this.Refresh();
        }

        /// <summary>
        /// handle NodeMouseDoubleClick-event of Tree View (easybusNavigationPanel1)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void easybusNavigationPanel1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Every exception is logged and swallowed, so nothing thrown here reaches the tree's
            // event dispatch or the module-click path that also calls this handler.
            try
            {
                if (priv_EnhancedErrorLogging)
                {
                    ErrorLogging.EventLogging.WriteEventLog("private void easybusNavigationPanel1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) function started ...\n",
                        System.Reflection.Assembly.GetExecutingAssembly(),
                        System.Diagnostics.EventLogEntryType.Information);
                }

                // With no selection only a warning is logged and no event is raised.
                if (easybusNavigationPanel1.SelectedNode != null)
                {
                    TreeNode node = easybusNavigationPanel1.SelectedNode;

                    if (priv_EnhancedErrorLogging)
                    {
                        ErrorLogging.EventLogging.WriteEventLog("private void easybusNavigationPanel1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)\n" +
                            "Selected Node:" + easybusNavigationPanel1.SelectedNode.Name.ToString(),
                            System.Reflection.Assembly.GetExecutingAssembly(),
                            System.Diagnostics.EventLogEntryType.Information);
                    }

                    // The branch is chosen by depth: level 2 or more is a module or channel, level
                    // 0 the computer, level 1 a port.
                    if (node != null)
                    {
                        // path from module
                        if (node.Level >= 2)
                        {
                            // Get module Data from Tag
                            if (node.Tag != null)
                            {
                                // A non-cl_Tag tag makes this cast throw, and the catch below logs
                                // it as an error.
                                EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag tnod = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)node.Tag;

                                if (tnod != null)
                                {
                                    if (priv_EnhancedErrorLogging)
                                    {
                                        ErrorLogging.EventLogging.WriteEventLog("private void easybusNavigationPanel1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)\n" +
                                            "Raising Event: evh_ModuleDoubleClicked\n" +
                                            "ID: " + tnod.ModuleProperties.IDNumber.ToString(),
                                            System.Reflection.Assembly.GetExecutingAssembly(),
                                            System.Diagnostics.EventLogEntryType.Information);
                                    }
                                    // Contains() is used to find child items of ContainerModule
                                    if (node.Name.Contains(" ContainerModule"))
                                    {
                                        // Find all childs of containermodule
                                        foreach (TreeNode containertreenode in node.Nodes)
                                        {
                                            // Children of a container are read one by one; each
                                            // child's Tag is cast without a null check, so a child
                                            // without a tag makes the next step throw into the
                                            // catch.
                                            tnod = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)containertreenode.Tag;

                                            // Only channels marked for recording are reported, one
                                            // evh_ModuleDoubleClicked per channel with { IDNumber,
                                            // child node }; a container with none marked raises
                                            // nothing.
                                            if (tnod.ModuleProperties.UseModuleInRecording)
                                            {
                                                RaiseEvent(evh_ModuleDoubleClicked, new object[] { tnod.ModuleProperties.IDNumber, containertreenode });
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A plain module raises one event with { IDNumber, node };
                                        // the Contains test matches any node name containing "
                                        // ContainerModule", leading space included.
                                        RaiseEvent(evh_ModuleDoubleClicked, new object[] { tnod.ModuleProperties.IDNumber, node });
                                    }
                                    // Returning here skips the warning written after the level
                                    // checks, so a handled module click leaves only the optional
                                    // Information entries in the log.
                                    return;
                                }
                            }
                        }

                        // path from computer
                        else if (node.Level == 0) // Volle Suche
                        {
                            // Only a computer with no port children starts a search; once ports
                            // exist, double-clicking the computer does nothing.
                            if (node.Nodes.Count <= 0)
                            {
                                EASYBUSFunctions.SearchComPortsInBackground searchComPortsInBackgroundTask = new EASYBUSFunctions.SearchComPortsInBackground();
                                // The handler must be attached before the start call so a search
                                // that finishes quickly cannot complete before anyone listens.
                                searchComPortsInBackgroundTask.evh_ProcessFinished += new EventHandler(SearchComPortsInBackgroundAndAddToComputerTask_evh_ProcessFinished);
                                searchComPortsInBackgroundTask.StartProcessInBackground();

                                // Raised right after starting the background search, not after it
                                // finishes, so subscribers see no ports yet; the payload is {
                                // Name, Text, Tag }.
                                RaiseEvent(evh_ComputerDoubleClicked, new object[] { node.Name, node.Text, node.Tag });
                            }
                        }
                        else if (node.Level == 1)
                        {
                            if (node.Nodes.Count <= 0)
                            {
                                // Only a port with no modules reacts: the inner panel is asked to
                                // raise its own click for that node before
                                // evh_ComPortDoubleClicked is raised with { Name, Text, Tag }.
                                easybusNavigationPanel1.RaiseNodeMouseClickEvent(node);
                                RaiseEvent(evh_ComPortDoubleClicked, new object[] { node.Name, node.Text, node.Tag });
                            }
                        }
                    }

                    ErrorLogging.EventLogging.WriteEventLog("private void easybusNavigationPanel1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) " +
                        "sender == null ...\n", System.Reflection.Assembly.GetExecutingAssembly(), System.Diagnostics.EventLogEntryType.Warning);
                }
                else
                {
                    ErrorLogging.EventLogging.WriteEventLog("private void easybusNavigationPanel1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)\n" +
                        "No Node Selected! ...\n", System.Reflection.Assembly.GetExecutingAssembly(), System.Diagnostics.EventLogEntryType.Warning);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + 
                    "in File: " + stackTrace.GetFrame(0).GetFileName() + 
                    " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n",
                    System.Reflection.Assembly.GetExecutingAssembly(),
                    ex,
                    System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// handle event evh_ProcessFinished from class SearchComPortsInBackground and add all finded ComPorts to easybusNavigationPanel1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SearchComPortsInBackgroundAndAddToComputerTask_evh_ProcessFinished(object sender, EventArgs e)
        {
            // The found port numbers arrive as the sender; any sender that is not an Int16[] is
            // ignored without a log entry.
            if ((sender != null) && (sender is Int16[]))
            {
                Int16[] computerPortArray = (Int16[])sender;

                if (priv_EnhancedErrorLogging)
                {
                    ErrorLogging.EventLogging.WriteEventLog("Searching Computer's ComPorts done...\n" +
                        "found: " + computerPortArray.Length + "ComPorts\n",
                        System.Reflection.Assembly.GetExecutingAssembly(),
                        System.Diagnostics.EventLogEntryType.SuccessAudit);
                }

                // Each number becomes a port node name, for example 3 becomes "COM3"; an empty
                // array adds nothing. The inner panel is called directly, not through the
                // AddComPort wrapper.
                foreach (Int16 i16 in computerPortArray)
                {
                    easybusNavigationPanel1.AddComPort("COM" + i16.ToString());
                }
            }
        }

        /// <summary>
        /// returns selected ID number 
        /// </summary>
        /// <returns></returns>
        private Int32 GetSelectedIDNumber()
        {
            try
            {
                // Remove(9) keeps the first nine characters of the node text, for example
                // "123456789 Sensor" becomes "123456789". Text shorter than ten characters throws
                // ArgumentOutOfRangeException, and no selection throws NullReferenceException; the
                // catch turns both into 0.
                return (EASYBUSFunctions.Conversions.GetIDNumberFromString(easybusNavigationPanel1.SelectedNode.Text.Remove(9)));
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// function returns a list of used comports
        /// </summary>
        /// <returns></returns>
        public Int16[] GetUsedComPorts()
        {
            // Returns the port numbers as the inner panel knows them; SaveModuleTags turns each
            // one into "COM_n" for the file and "COMn" for the node key.
            return easybusNavigationPanel1.GetUsedComPorts();
        }

        /// <summary>
        /// function returns a list of used computer port settings
        /// </summary>
        /// <returns></returns>
        public EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings[] GetUsedComPortSettings()
        {
            return easybusNavigationPanel1.GetUsedComPortSettings();
        }

        /// <summary>
        /// function returns a list of used computer port settings of selected com port
        /// </summary>
        /// <param name="param_i16_ComPortNumber">number of com port</param>
        /// <returns></returns>
        public EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings GetUsedComPortSettings(Int16 param_i16_ComPortNumber)
        {
            // Looks up the settings for one port by its number rather than its name.
            return easybusNavigationPanel1.GetUsedComPortSettings(param_i16_ComPortNumber);
        }

        /// <summary>
        /// Function returns the BusType of desired ComPort
        /// </summary>
        /// <param name="param_str_ComPortNameAndNumber">Name of ComPort (Example: "COM1")</param>
        /// <returns>BusType</returns>
        public EASYBUSCommands.BusType GetBusType(string param_str_ComPortNameAndNumber)
        {
            // Find matches node Name keys and, with the second argument true, searches the whole
            // tree, not only the root level.
            TreeNode[] nodeCollection = easybusNavigationPanel1.Nodes.Find(param_str_ComPortNameAndNumber, true);

            // Exactly one match is required; no match or a duplicate name falls through to the
            // EasyBus default at the end.
            if (nodeCollection.Length == 1)
            {
                EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag InitTag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)nodeCollection[0].Tag;

                // Only port tags whose menu settings carry this name are read; any other tag gives
                // EasyBus.
                if (InitTag.MenuSettings.Name == "COMPortContextMenuSettings")
                {
                    try
                    {
                        // The port settings object is the first element of the Content array; a
                        // cast failure is caught and the EasyBus default is returned.
                        EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings comPortSetting = (EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings)((object[])InitTag.MenuSettings.Content)[0];

                        // Flags are tested in a fixed order and the first true one decides, so a
                        // port with both GALRERIO and RF1 set reports ModuleBus.
                        if (comPortSetting.TLogg == true)
                        {
                            return EASYBUSCommands.BusType.GALRERIO;
                        }

                        if (comPortSetting.GALRERIO == true)
                        {
                            return EASYBUSCommands.BusType.GALRERIO;
                        }

                        if (comPortSetting.RF1 == true)
                        {
                            return EASYBUSCommands.BusType.RF1;
                        }

                        return EASYBUSCommands.BusType.EASYBus;
                    }
                    catch { /* Defaultreturn*/ }
                }
            }

            return EASYBUSCommands.BusType.EASYBus;
        }

        /// <summary>
        /// Function changes displayed name and bus specific name of a module
        /// </summary>
        /// <param name="param_str_UniqueNodeName">unique node name of modul to change (access to module by its unique name)</param>
        /// <param name="param_str_ModuleIdentification">new name of module</param>
        /// <returns>true if name sucessfull changed</returns>
        public bool ChangeModuleName(string param_str_UniqueNodeName, string param_str_ModuleIdentification)
        {
            // The unique node name is the key the inner panel uses to find the module to rename.
            return easybusNavigationPanel1.ChangeName(param_str_UniqueNodeName, param_str_ModuleIdentification);
        }
        
        /// <summary>
        /// Function changes address of a module
        /// </summary>
        /// <param name="param_str_UniqueNodeName">unique node name of modul to change (access to module by its unique name)</param>
        /// <param name="param_i16_NewModuleAddress">new address of module</param>
        /// <returns>true if address sucessfull changed</returns>
        public bool ChangeModuleAddress(string param_str_UniqueNodeName, Int16 param_i16_NewModuleAddress)
        {
            // Looks up the module by its unique node name and returns the inner panel's result.
            return easybusNavigationPanel1.ChangeAddress(param_str_UniqueNodeName, param_i16_NewModuleAddress);
        }
        /// <summary>
        /// Function changes address of a module identified by its serial number and com port number
        /// </summary>
        /// <param name="param_i16_ComPortNummer">number of used com port to access the bus on wich module is connected</param>
        /// <param name="param_i32_SerienNummer">serial number of module</param>
        /// <param name="param_i16_NeueAdresse">new address of module</param>
        /// <returns>true if address sucessfull changed</returns>
        public bool ChangeModuleAddress(Int16 param_i16_ComPortNummer,
                                        Int32 param_i32_SerienNummer,
                                        Int16 param_i16_NeueAdresse)
        {
            // This overload finds the module by port number and serial number instead of by node
            // name.
            return easybusNavigationPanel1.ChangeAddress(param_i16_ComPortNummer, param_i32_SerienNummer, param_i16_NeueAdresse);
        }
        
        /// <summary>
        /// Function changes displayed measuring unit of a module
        /// </summary>
        /// <param name="param_str_UniqueNodeName">unique node name of modul to change (access to module by its unique name)</param>
        /// <param name="param_i16_DisplayUnitCode">new unit code to display</param>
        /// <returns>true if unit code sucessfull changed</returns>
        public bool ChangeModuleDisplayUnit(string param_str_UniqueNodeName, Int16 param_i16_DisplayUnitCode)
        {
            // The unit code is stored by the inner panel against the node found by the unique
            // name.
            return easybusNavigationPanel1.ChangeDisplayUnit(param_str_UniqueNodeName, param_i16_DisplayUnitCode);
        }

        /// <summary>
        /// Function changes properties of a module
        /// </summary>
        /// <param name="param_str_UniqueNodeName">unique node name of modul to change (access to module by its unique name)</param>
        /// <param name="param_i16_MeasuringUnitCode">unit code to display, 0 = not used</param>
        /// <param name="param_i16_MeasuringCode">measuring type code, 0 = not used</param>
        /// <param name="param_i16_DecimalPointPosition">position of decimal point</param>
        /// <param name="param_dbl_MaxAlarm">not used yet, reserved for future use</param>
        /// <param name="param_dbl_MinAlarm">not used yet, reserved for future use</param>
        /// <param name="param_dbl_MinDisplayRange">display range low</param>
        /// <param name="param_dbl_MaxDisplayRange">display range high</param>
        /// <returns>true if message sucessfull changed</returns>
        public bool ChangeProperties(string param_str_UniqueNodeName,
                                     Int16  param_i16_MeasuringUnitCode,
                                       Int16 param_i16_MeasuringCode,
                                       Int16 param_i16_DecimalPointPosition,
                                       double param_dbl_MaxAlarm,
                                      double param_dbl_MinAlarm,
                                      double param_dbl_MinDisplayRange,
                                      double param_dbl_MaxDisplayRange)
        {
            // All eight values go to the inner panel unchanged; the caller's documented 0 means not
            // used is handled there, not here.
            return easybusNavigationPanel1.ChangeProperties(param_str_UniqueNodeName,
                                                                 param_i16_MeasuringUnitCode,
                                                                param_i16_MeasuringCode,
                                                                param_i16_DecimalPointPosition,
                                                                param_dbl_MaxAlarm,
                                                                param_dbl_MinAlarm,
                                                                param_dbl_MinDisplayRange,
                                                                param_dbl_MaxDisplayRange);
        }

        /// <summary>
        /// Function changes displayed icon of a module
        /// </summary>
        /// <param name="param_str_UniqueNodeName">unique node name of modul to change (access to module by its unique name)</param>
        /// <param name="param_str_ImageKey">image key of icon to display, like "Icon_1709"</param>
        /// <returns>true if icon sucessfull changed</returns>
        public bool ChangeModuleIcon(string param_str_UniqueNodeName, string param_str_ImageKey)
        {
            // The image key names the icon; PrintDocument_PrintPage builds a file name from the
            // same key plus ".png".
            return easybusNavigationPanel1.ChangeIcon(param_str_UniqueNodeName, param_str_ImageKey);
        }


        /// <summary>
        /// Function changes ModuleIndexInDataBase of a module
        /// </summary>
        /// <param name="param_str_UniqueNodeName">unique node name of modul to change (access to module by its unique name)</param>
        /// <param name="param_i64_ModuleIndexInDataBase">ModuleIndexInDataBase</param>
        /// <returns>true if ModuleIndexInDataBase sucessfull changed</returns>
        public bool ChangeModuleIndexInDataBase(string param_str_UniqueNodeName, Int64 param_i64_ModuleIndexInDataBase)
        {
            // Stores the index on the module found by unique name; this control does not read it
            // back.
            return easybusNavigationPanel1.ChangeModuleIndexInDataBase(param_str_UniqueNodeName, param_i64_ModuleIndexInDataBase);
        }

        /// <summary>
        /// Function changes AufzeichnungsIndexInDataBase of a module
        /// </summary>
        /// <param name="param_str_UniqueNodeName">unique node name of modul to change (access to module by its unique name)</param>
        /// <param name="param_i64_AufzeichnungsIndexInDataBase">param_i64_AufzeichnungsIndexInDataBase</param>
        /// <returns>true if AufzeichnungsIndexInDataBase sucessfull changed</returns>
        public bool ChangeAufzeichnungsIndexInDataBase(string param_str_UniqueNodeName, Int64 param_i64_AufzeichnungsIndexInDataBase)
        {
            // Passed straight to the inner panel for the module found by unique name.
            return easybusNavigationPanel1.ChangeAufzeichnungsIndexInDataBase(param_str_UniqueNodeName, param_i64_AufzeichnungsIndexInDataBase);
        }

        /// <summary>
        /// Function changes record settings of a module
        /// </summary>
        /// <param name="param_str_UniqueNodeName">unique node name of modul to change (access to module by its unique name)</param>
        /// <param name="param_b_UseModuleInRecording">true, if this module is used in a record process, otherwise false</param>
        /// <param name="param_dbl_CycleTime">cycle time between requesting values, set to 1000.0 if module is not used in a record process</param>
        /// <param name="param_i16_ShowMDIWindow">shows MDIWindow for present value displaying, set to 0 if module is not used in a record process</param>
        /// <returns>true if record settings sucessfull changed</returns>
        public bool ChangeRecordSettingsInDataBase(string param_str_UniqueNodeName, bool param_b_UseModuleInRecording, double param_dbl_CycleTime, Int16 param_i16_ShowMDIWindow)
        {
            // All record settings are handed over together, so the inner panel receives them in
            // one call.
            return easybusNavigationPanel1.ChangeRecordSettingsInDataBase(param_str_UniqueNodeName, param_b_UseModuleInRecording, param_dbl_CycleTime, param_i16_ShowMDIWindow);
        }

        /// <summary>
        /// Function changes a module tag completly - dataset, menu and content
        /// </summary>
        /// <param name="param_Tag">new module tag</param>
        /// <returns>true if module tag sucessfull changed</returns>
        public bool ChangeModuleTag(EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag param_Tag)
        {
            // ProcessNode calls this for every imported module, so loading from the file depends
            // on it matching a tag to its tree node.
            return easybusNavigationPanel1.ChangeModuleTag(param_Tag);
        }

        /// <summary>
        /// adss module tag to tag array
        /// </summary>
        /// <param name="ref_ModuleTags"></param>
        /// <param name="param_ModuleTagAdd"></param>
        /// <param name="param_b_UsedModulesOnly"></param>
        void AddModulTag(ref EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] ref_ModuleTags,
            object param_ModuleTagAdd,
            bool param_b_UsedModulesOnly)
        {
            // Null or non-cl_Tag objects are skipped, so nodes with other tag types never reach
            // the list.
            if ((param_ModuleTagAdd != null) && (param_ModuleTagAdd is EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag))
            {
                bool b_AddModule = true;

                // With the filter on, a module is added only when UseModuleInRecording is true;
                // otherwise every cl_Tag is added.
                if (param_b_UsedModulesOnly == true)
                {
                    b_AddModule = ((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)(param_ModuleTagAdd)).ModuleProperties.UseModuleInRecording;
                }

                if (b_AddModule == true)
                {
                    // Array.Resize allocates a new array one element longer and copies the old
                    // items; the parameter is ref so the caller sees the new array.
                    Array.Resize<EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag>(ref ref_ModuleTags, ref_ModuleTags.Length + 1);
                    ref_ModuleTags[ref_ModuleTags.Length - 1] = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag();

                    ref_ModuleTags[ref_ModuleTags.Length - 1] = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)param_ModuleTagAdd;
                }
            }
        }

        /// <summary>
        /// gets all module tags
        /// </summary>
        /// <param name="param_b_UsedModulesOnly">param_b_AllTags == false: gets actual used modules only, true - all</param>
        /// <returns></returns>
        EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] GetModuleTags(bool param_b_UsedModulesOnly)
        {
            // Starts with an empty array so a tree with no nodes returns zero elements rather than
            // null.
            EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] ModuleTags = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[0];

            try
            {
                if (easybusNavigationPanel1.Nodes.Count > 0)
                {
                    // Only the first computer node is walked: its ports, then each port's modules.
                    foreach (TreeNode tnodeComPort in easybusNavigationPanel1.Nodes[0].Nodes)
                    {
                        foreach (TreeNode tnodeModul in tnodeComPort.Nodes)
                        {
                            // A module without children adds its own tag; a module with children
                            // adds only its children's tags, so a container's own tag is never in
                            // the result.
                            if (tnodeModul.Nodes.Count == 0)
                            {
                                AddModulTag(ref ModuleTags, tnodeModul.Tag, param_b_UsedModulesOnly);
                            }
                            else
                            {
                                foreach (TreeNode tnodeContainerModul in tnodeModul.Nodes)
                                {
                                    AddModulTag(ref ModuleTags, tnodeContainerModul.Tag, param_b_UsedModulesOnly);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Frame 0 of a trace taken here is this method, so the message names
                // GetModuleTags, with file and line only when debug symbols exist.
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
                string FunctionFailed = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() +
                                        "in File: " + stackTrace.GetFrame(0).GetFileName() +
                                        " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(FunctionFailed + " failed...\n",
                                                                    System.Reflection.Assembly.GetExecutingAssembly(),
                                                                    Ex,
                                                                    System.Diagnostics.EventLogEntryType.Error);

                // The failure is logged and then rethrown wrapped, so callers see an exception
                // carrying the original as InnerException.
                throw new Exception(FunctionFailed + " failed...\n" +
                                    System.Reflection.Assembly.GetExecutingAssembly().FullName.ToString(), Ex);
            }


            return ModuleTags;
        }
        /// <summary>
        /// returns a list of used module tags
        /// </summary>
        /// <returns></returns>
        public EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] GetUsedModuleTags()
        {
            return GetModuleTags(true);
        }

        /// <summary>
        /// returns a list of module tags
        /// </summary>
        /// <returns></returns>
        public EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] GetModuleTags()
        {
            return GetModuleTags(false);
        }

        /// <summary>
        /// returns a list of module tags
        /// </summary>
        /// <returns></returns>
        public EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] GetModuleTags(string param_str_PortNameAndNumber)
        {
            // Empty start so that a port node with no modules yields a zero-length array, which
            // differs from the null returned when the port is not found.
            EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] ModuleTags = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[0];

            // find com port node by PortNameAndAddress
            TreeNode[] nodes = easybusNavigationPanel1.Nodes.Find(param_str_PortNameAndNumber, true);

            // Exactly one node must match the name; no match or duplicate names return null.
            if (nodes.Length == 1)
            {
                // search modules under comport node
                foreach (TreeNode tnod in nodes[0].Nodes)
                {
                    // Each child's tags are collected recursively and appended. For a port with
                    // leaf module A and container B holding B1 and B2, the result is [A, B1, B2],
                    // provided each leaf's ModuleProperties.Name is "Modul".
                    EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] rt_ModuleTags = GetModuleTags(tnod);

                    int OldLength = ModuleTags.Length;
                    
                    // Grows the array by the child's count and copies that child's tags to the
                    // end, so the port's module order is preserved.
                    Array.Resize<EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag>(ref ModuleTags , ModuleTags.Length + rt_ModuleTags.Length);
                    Array.Copy(rt_ModuleTags, 0, ModuleTags, OldLength, rt_ModuleTags.Length);
                }
                
                return ModuleTags;
            }
            return null;
        }
        /// <summary>
        /// gets module tags recursive
        /// </summary>
        /// <param name="param_TreeNode"></param>
        /// <returns></returns>
        EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] GetModuleTags(TreeNode param_TreeNode)
        {
            // Recursive: a node with children returns only the tags of its leaf descendants, and a
            // leaf returns either its own tag or nothing.
            EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] ModuleTags = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[0];

            // search further in modul tree
            if (param_TreeNode.Nodes.Count > 0)
            {
                foreach (TreeNode trN in param_TreeNode.Nodes)
                {
                    EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] rt_ModuleTags = GetModuleTags(trN);
                    // Children that returned no tags are skipped, so the array only grows when
                    // there is something to append.
                    if ((rt_ModuleTags != null) && (rt_ModuleTags.Length > 0))
                    {
                        int OldLength = ModuleTags.Length;

                        Array.Resize<EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag>(ref ModuleTags, ModuleTags.Length + rt_ModuleTags.Length);
                        Array.Copy(rt_ModuleTags, 0, ModuleTags, OldLength, rt_ModuleTags.Length);
                    }
                }
            }
            // module founded, check type of tag
            else if (param_TreeNode.Tag != null)
            {
                // A leaf whose Tag is not a cl_Tag makes this cast throw; a null Tag never reaches
                // it.
                EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag param_NodeTag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)param_TreeNode.Tag;

                // add module to taglist
                if ((param_NodeTag.ModuleProperties != null) && (param_NodeTag.ModuleProperties.Name == "Modul"))
                {
                    // Only leaves whose ModuleProperties.Name equals "Modul" are returned; other
                    // leaves contribute an empty array.
                    ModuleTags = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[1];
                    ModuleTags[0] = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)param_TreeNode.Tag;    
                }
            }

            return ModuleTags;
        }

        /// <summary>
        /// Raised by ProcessNode for each MODUL_ element with a sixteen-element object[] of module
        /// properties in a fixed order.
        /// </summary>
        public event EventHandler evh_FoundModule;

        /// <summary>
        /// processes an imported tree node
        /// </summary>
        /// <param name="XMLNodes"></param>
        public void ProcessNode(XmlNodeList XMLNodes)
        {
            // Any exception ends the loop at this level and is swallowed, so the rest of that
            // level is skipped and LoadModuleTags never sees the error.
            try
            {
                // id numbers are usually rising
                bool SteigendeIDNummern = true;
                // These defaults are overwritten by each COM_ element before use.
                bool TLogg = false;
                bool GALRERIO = false;
                Boolean RF1 = false;
                Int16 AdditionalDelay = 0;
                Int16 DataBits = 8;
                Int16 ComPortNumber = 1;
                Int16 BaudRate = 4800;

                foreach (XmlNode nod in XMLNodes)
                {
                    if (nod.Name.StartsWith("COM_"))
                    {
                        // The port number is the element name after "COM_", for example "COM_3"
                        // gives 3; a non-numeric rest throws FormatException into the outer catch.
                        ComPortNumber = Convert.ToInt16(nod.Name.Replace("COM_", ""));

                        // Settings are read by position, not by element name, so the order of
                        // children in the file decides which value lands where.
                        SteigendeIDNummern = Convert.ToBoolean(nod.ChildNodes[0].InnerText);
                        TLogg = Convert.ToBoolean(nod.ChildNodes[1].InnerText);
                        GALRERIO = Convert.ToBoolean(nod.ChildNodes[2].InnerText);

                        try
                        {
                            // With fewer than seven children the indexer returns null and
                            // InnerText throws; the catch leaves RF1 at its current value, false
                            // for the first port.
                            RF1 = Convert.ToBoolean(nod.ChildNodes[6].InnerText);
                        }
                        catch (Exception)
                        { }

                        AdditionalDelay = Convert.ToInt16(nod.ChildNodes[3].InnerText);
                        DataBits = Convert.ToInt16(nod.ChildNodes[4].InnerText);

                        // Int16 holds at most 32767, so a stored rate such as 38400 makes
                        // Convert.ToInt16 throw OverflowException and the outer catch ends
                        // processing at this level.
                        BaudRate = Convert.ToInt16(nod.ChildNodes[5].InnerText);

                        // Adds the computer node from the local machine's details for every COM_
                        // element, bypassing the AddComputer wrapper and its ComputerAlreadyAdded
                        // flag.
                        easybusNavigationPanel1.AddComputer(NeedfulThings.Networking.GetMACAddress(),
                                                      NeedfulThings.Networking.GetMachineName(),
                                                      NeedfulThings.Networking.GetIPAddress(),
                                                      NeedfulThings.Networking.GetDomainName(),
                                                      NeedfulThings.Networking.GetLoggedInUserName());

                        // The port node must exist before its settings are stored, because the
                        // settings are saved against the port named "COM" plus the number.
                        easybusNavigationPanel1.AddComPort("COM" + ComPortNumber.ToString());

                        easybusNavigationPanel1.SaveCOMPortContextMenuSettings(SteigendeIDNummern,
                                                                               TLogg,
                                                                               GALRERIO,
                                                                               RF1,
                                                                               AdditionalDelay,
                                                                               DataBits,
                                                                               "COM" + ComPortNumber.ToString(),
                                                                               BaudRate);

                        Int16 Counter = 5; // 5 is startindex of Modul XML Tags

                        Counter = 5;

                        // Searches children from index 5 up for the AttachedModules element. For
                        // example, if it is the eighth child, the loop stops with Counter 7; an
                        // index past the last child returns null and the Name read throws into the
                        // outer catch.
                        while (Counter < 51)
                        {
                            if (nod.ChildNodes[Counter].Name == "AttachedModules")
                            {
                                break;
                            }

                            Counter++;
                        }

                        // If no AttachedModules child is found by index 50, the file is rejected
                        // with an exception, which the outer catch swallows.
                        if (Counter >= 50)
                        {
                            throw new Exception("Modules.lst invalid!");
                        }

                        // Recursing into AttachedModules sends each MODUL_ element to the branch
                        // below, with this port already in the tree.
                        ProcessNode(nod.ChildNodes[Counter].ChildNodes);


                    }
                    else if (nod.Name.StartsWith("MODUL_"))
                    {
                        // FromXMLText builds a complete cl_Tag from the module element; a failure
                        // here also ends the loop at this level.
                        EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag ImportTag = EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag.FromXMLText(nod);

                        // The order of these sixteen values is the contract with evh_FoundModule
                        // subscribers, who read them by index.
                        object[] parameter = 
                        { 
                            ImportTag.ModuleProperties.PortNumber,  
                            ImportTag.ModuleProperties.Address,  
                            ImportTag.ModuleProperties.IDNumber,
                            ImportTag.ModuleProperties.ModuleName,
                            ImportTag.ModuleProperties.ChannelCount,
                            ImportTag.ModuleProperties.RisingIDNumbers,
                            ImportTag.ModuleProperties.AnzeigeMessEinheit,
                            ImportTag.ModuleProperties.AnzeigeMessArt,
                            ImportTag.ModuleProperties.AnzeigeDecimalPointPosition,
                            ImportTag.ModuleProperties.MaxAlarm,
                            ImportTag.ModuleProperties.MinAlarm,
                            ImportTag.ModuleProperties.VersionNumber,
                            ImportTag.ModuleProperties._Offset,
                            ImportTag.ModuleProperties._Scale,
                            ImportTag.ModuleProperties.MinDisplayRange,
                            ImportTag.ModuleProperties.MaxDisplayRange
                        };

                        // Subscribers are told about the module before ChangeModuleTag replaces
                        // its tag in the tree.
                        NeedfulThings.Functions.RaiseEvent(evh_FoundModule, parameter);
                        ChangeModuleTag(ImportTag);
                    }
                    else
                    {
                        // Any other element, including the document root whose name starts with
                        // "TreeView", is simply descended into, so the root name is never checked.
                        if (nod.HasChildNodes)
                        {
                            ProcessNode(nod.ChildNodes);
                        }
                    }
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// function loads module tag information from xml file
        /// </summary>
        public void LoadModuleTags()
        {
            try
            {
                // A missing file leaves the current tree untouched; only an existing file clears
                // it first.
                if (System.IO.File.Exists(StoragePathAndFileName)) 
                {
                    // Clearing also resets ComputerAlreadyAdded, so the tree is rebuilt from the
                    // file alone.
                    ClearAll();

                    XmlDocument xmlDoc = new XmlDocument();
                    // A malformed file makes Load throw XmlException, which is logged and rethrown
                    // below; errors inside ProcessNode are swallowed there instead.
                    xmlDoc.Load(StoragePathAndFileName);
                    ProcessNode(xmlDoc.ChildNodes);
                }
            }
            catch (Exception Ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
                string FunctionFailed = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() +
                                        "in File: " + stackTrace.GetFrame(0).GetFileName() +
                                        " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(FunctionFailed + " failed...\n",
                                                                    System.Reflection.Assembly.GetExecutingAssembly(),
                                                                    Ex,
                                                                    System.Diagnostics.EventLogEntryType.Error);

                throw new Exception(FunctionFailed + " failed...\n" +
                                    System.Reflection.Assembly.GetExecutingAssembly().FullName.ToString(), Ex);
            }
        }

        private string StoragePathAndFileName
        {
            get 
            {
                // ApplicationPath is joined by plain concatenation, so it must already end with a
                // path separator.
                return EBS20MGlobals.Globals.ApplicationPath + "Modules.lst";
            }
        }

        /// <summary>
        /// function saves module tag information to xml file
        /// </summary>
        public void SaveModuleTags()
        {
            try
            {
                // The folder is created if absent so the Save call at the end has somewhere to
                // write.
                if (!System.IO.Directory.Exists(EBS20MGlobals.Globals.ApplicationPath))
                {
                    System.IO.Directory.CreateDirectory(EBS20MGlobals.Globals.ApplicationPath);
                }

                XmlDocument xmlDoc = new XmlDocument();

                // The root name carries the current UTC file time as digits, so each save writes a
                // different root name; loading ignores it because ProcessNode only tests name
                // prefixes.
                XmlNode RootNode = xmlDoc.CreateElement("TreeView" + DateTime.UtcNow.ToFileTimeUtc().ToString());

                Int16[] ComPorts = GetUsedComPorts();
                foreach (Int16 ComPort in ComPorts)
                {
                    string NodeName = "COM_" + ComPort.ToString();

                    // Nodes[0] must exist here; with an empty tree the indexer throws
                    // ArgumentOutOfRangeException, which is logged and rethrown.
                    if (easybusNavigationPanel1.Nodes[0].Nodes != null)
                    {
                        // Port nodes are keyed "COM" plus the number; if no node has that key the
                        // result is null and the Tag read throws into the catch.
                        TreeNode comPortNode = easybusNavigationPanel1.Nodes[0].Nodes["COM" + ComPort.ToString()];

                        if (comPortNode.Tag != null)
                        {
                            // The settings object is the first element of the tag's Content array,
                            // the same layout GetBusType reads.
                            EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings contextSettings = (EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings)
                                ((object[])((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)comPortNode.Tag).MenuSettings.Content)[0];

                            XmlNode nodeContext = null;
                            // The element built must be named NodeName, because the
                            // AttachedModules step below finds it with SelectSingleNode(NodeName).
                            contextSettings.TextForSaveFile(out nodeContext, NodeName);

                            if (nodeContext != null)
                            {
                                // ImportNode copies the node into this document; appending a node
                                // owned by another XmlDocument would throw ArgumentException.
                                RootNode.AppendChild(xmlDoc.ImportNode(nodeContext, true));
                            }
                        }
                        else
                        {
                            // A port without a tag is still saved, with default settings: no added
                            // delay, the EASYBus flag set and the converter type shown.
                            EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag ComPortTag = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag();

                            EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings comPortContextMenuSettings = new EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings();

                            comPortContextMenuSettings.AdditionalDelay = 0;
                            comPortContextMenuSettings.ConverterType = EASYBUSCommands.Pegelwandler.EASYBus_RaspberryPi_Level;
                            comPortContextMenuSettings.EASYBus = true;

                            XmlNode node;
                            comPortContextMenuSettings.TextForSaveFile(out node, NodeName);

                            if (node != null)
                            {
                                RootNode.AppendChild(xmlDoc.ImportNode(node, true));
                            }
                        }
                    }

                    // If no element named NodeName was appended, SelectSingleNode returns null and
                    // this throws into the catch.
                    RootNode.SelectSingleNode(NodeName).AppendChild(xmlDoc.CreateElement("AttachedModules"));

                    // Removing the underscore turns the element name back into the node key, for
                    // example "COM_3" into "COM3".
                    EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] moduleTags = GetModuleTags(NodeName.Replace("_",""));

                    // The per-port lookup returns null when the port node is not found exactly
                    // once, and foreach over null throws NullReferenceException into the catch.
                    foreach (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag moduleTag in moduleTags)
                    {
                        XmlNode moduleNode;
                        moduleTag.ModuleProperties.TextForSaveFile(out moduleNode);

                        // One Information entry is written per saved module, whatever the logging
                        // flag says.
                        ErrorLogging.EventLogging.WriteEventLog("Save TreeNode " + moduleNode.Name,
                            System.Reflection.Assembly.GetExecutingAssembly(),
                            System.Diagnostics.EventLogEntryType.Information);

                        // Modules go under AttachedModules, which is where ProcessNode later
                        // searches for them.
                        RootNode.SelectSingleNode(NodeName).SelectSingleNode("AttachedModules").AppendChild(xmlDoc.ImportNode(moduleNode, true));
                    }
                }
                
                // The root is attached only after all children are built, and Save overwrites any
                // existing file of that name.
                xmlDoc.AppendChild(RootNode);
                xmlDoc.Save(StoragePathAndFileName);
            }
            catch (Exception Ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
                string FunctionFailed = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() +
                                        "in File: " + stackTrace.GetFrame(0).GetFileName() +
                                        " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(FunctionFailed + " failed...\n",
                                                                    System.Reflection.Assembly.GetExecutingAssembly(),
                                                                    Ex,
                                                                    System.Diagnostics.EventLogEntryType.Error);

                throw new Exception(FunctionFailed + " failed...\n" +
                                    System.Reflection.Assembly.GetExecutingAssembly().FullName.ToString(), Ex);
            }
        }

        System.Drawing.Printing.PrintDocument PrintDocument;

        public void PrintModuleTags()
        {
            // A fresh document with one handler is made for every call; the handler never sets
            // HasMorePages, so exactly one page is printed.
            PrintDocument = new System.Drawing.Printing.PrintDocument();
            PrintDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(PrintDocument_PrintPage);
            PrintDocument.Print();
        }


        /// <summary>
        /// Any exception, such as a missing image file or a tree with fewer nodes, is logged and
        /// swallowed, so the page is still sent but shows only what was drawn before the failure.
        /// </summary>
        void PrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            System.Drawing.Image img = null;
            try
            {
                // Print example first module
                img = System.Drawing.Image.FromFile(NeedfulThings.SystemInfo.CurrentDirectory + ImagePath + "\\" +
                    easybusNavigationPanel1.Nodes[0].Nodes[0].Nodes[7].ImageKey + ".png");

                // The image file name is the current directory, then ImagePath, then the node's
                // ImageKey plus ".png", for example "...\\Icons\\Icon_1709.png".
                e.Graphics.DrawImage(img, 20, 20);

                string ModuleText = "";

                EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag Modul = easybusNavigationPanel1.Nodes[0].Nodes[0].Nodes[7].Tag as EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag;

                // The label depends on the bus: EasyBus shows the ID string and the module name,
                // ModuleBus the ID string and the address, other buses the raw ID number.
                switch (Modul.ModuleProperties.BusType)
                {
                    // EasyBUS
                    case EASYBUSCommands.BusType.EASYBus:
                        ModuleText = EASYBUSFunctions.Conversions.GetIDNumberAsString((int)Modul.ModuleProperties.IDNumber);
                        ModuleText = ModuleText + "\n" + Modul.ModuleProperties.ModuleName;
                        break;

                    case EASYBUSCommands.BusType.GALRERIO:

                        ModuleText = EASYBUSFunctions.Conversions.GetIDNumberAsString((int)Modul.ModuleProperties.IDNumber);
                        ModuleText = ModuleText + "\n" + Modul.ModuleProperties.Address.ToString();

                        break;

                    default:
                        ModuleText = Modul.ModuleProperties.IDNumber.ToString();
                        break;
                }

                float x = 20;
                float y = 20;

                // Calculate the size of the text.
                Size textSize = TextRenderer.MeasureText(ModuleText, this.Font);

                // Image and text heights are integers, so the subtraction and halving use integer
                // division before the float conversion. For an image 63 high and text 26 high, (63
                // - 26) / 2 is 18, so yPoint is 18 + 20 + 5 = 43.
                float yPoint = (img.Height - textSize.Height) / 2 + y + 5;
                // Places the text 15 pixels right of the image, for example an image 64 wide gives
                // 64 + 15 + 20 = 99.
                float xPoint = img.Width + 15 + x;

                e.Graphics.DrawImage(img, x, y);
                // The "\n" in the label makes DrawString break it into two lines next to the
                // image, in this control's font.
                e.Graphics.DrawString(ModuleText, Font, System.Drawing.Brushes.Black, xPoint, yPoint);
            }
            catch (Exception Ex)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString() +
                    "in File: " + stackTrace.GetFrame(0).GetFileName() +
                    " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n",
                    System.Reflection.Assembly.GetExecutingAssembly(),
                    Ex,
                    System.Diagnostics.EventLogEntryType.Error);
            }
            finally
            {
                if (img != null)
                {
                    img.Dispose();
                }
            }
        }

        /// <summary>
        /// Hides Control.Update; the inner panel is updated first, then Refresh repaints this
        /// control and its children. A caller holding only a Control reference gets the base Update
        /// instead.
        /// </summary>
        public new void Update()
        {
            easybusNavigationPanel1.Update();
            Refresh();
        }

        /// <summary>
        /// notification event
        /// </summary>
        public event EventHandler evh_ComputerDoubleClicked;

        /// <summary>
        /// notification event
        /// </summary>
        public event EventHandler evh_ComPortDoubleClicked;

        /// <summary>
        /// notification event
        /// </summary>
        public event EventHandler evh_ModuleDoubleClicked;

        /// <summary>
        /// notification event
        /// </summary>
        public event EventHandler evh_ModuleSelected;
        
        /// <summary>
        /// notification event
        /// </summary>
        public event EventHandler evh_IncludeModuleInActualRecord;

        /// <summary>
        /// notification event
        /// </summary>
        public event EventHandler evh_CollapseModuleSelection;
        
        /// <summary>
        /// Local copy of the record state; the inner panel receives the same value whenever the
        /// property is set.
        /// </summary>
        bool _b_RecordIsRunning = false;

        /// <summary>
        /// returns true, if a module is used for recording
        /// </summary>
        public bool IsModuleUsedForRecording
        {
            get 
            {
                try
                {
                    // With an empty tree the Nodes[0] read inside HasModulesAttached throws
                    // ArgumentOutOfRangeException, which the catch below turns into false.
                    if (this.HasModulesAttached && (easybusNavigationPanel1.Nodes[0] != null))
                    {
                        foreach (TreeNode comPortNode in easybusNavigationPanel1.Nodes[0].Nodes)
                        {
                            foreach (TreeNode moduleNode in comPortNode.Nodes)
                            {
                                if (moduleNode.Tag is EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)
                                {
                                    EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag tagOfModuleInTree = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)moduleNode.Tag;

                                    // Single module
                                    if (tagOfModuleInTree.ModuleProperties.ChannelCount == 0)
                                    {
                                        if (tagOfModuleInTree.ModuleProperties.UseModuleInRecording == true)
                                        {
                                            return true;
                                        }
                                    }
                                    // container module
                                    else if (tagOfModuleInTree.ModuleProperties.ChannelCount != 1)
                                    {
                                        foreach (TreeNode containerModuleNode in moduleNode.Nodes)
                                        {
                                            if (containerModuleNode.Tag is EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)
                                            {
                                                EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag tagOfContainerModuleInTree = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)containerModuleNode.Tag;

                                                if (tagOfContainerModuleInTree.ModuleProperties.UseModuleInRecording == true)
                                                {
                                                    return true;
                                                }
                                            }
                                        }
                                    }
                                    // single scale channel
                                    else if (tagOfModuleInTree.ModuleProperties.ChannelCount == 1)
                                    {
                                        if (tagOfModuleInTree.ModuleProperties.UseModuleInRecording == true)
                                        {
                                            return true;

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                { }
                // Reached when nothing is marked for recording or any exception occurred while
                // walking the tree.
                return false;
            }
        }


        public bool IsRecordRunning
        {
            get
            {
                return _b_RecordIsRunning;
            }

            set
            {
                // Stored here and passed to the inner panel, so the getter only matches the inner
                // panel while changes go through this property.
                _b_RecordIsRunning = value;
                easybusNavigationPanel1.IsRecordRunning = value;
            }
        }

        public Point PositionOfFirstComputer
        {
            get
            {
                // The first computer node's Name is the key handed to GetNodePosition; with no
                // root nodes the Nodes[0] read throws ArgumentOutOfRangeException out of this
                // getter.
                if (easybusNavigationPanel1.Nodes[0] != null)
                {
                    return (easybusNavigationPanel1.GetNodePosition(easybusNavigationPanel1.Nodes[0].Name));
                }
                else
                    return new Point(0, 0);
            }

        }

        public Point PositionOfFirstCOMPort
        {
            get
            {
                if (HasComPortsAttached && (easybusNavigationPanel1.Nodes[0] != null))
                {
                    // The loop returns on its first pass, so this yields the position of the first
                    // port under the first computer.
                    foreach (TreeNode comPortNode in easybusNavigationPanel1.Nodes[0].Nodes)
                    {
                        return (easybusNavigationPanel1.GetNodePosition(comPortNode.Name));
                    }
                }
                return new Point(0, 0);
            }

        }

        public Point PositionOfFirstModule
        {
            get
            {
                if (HasModulesAttached && (easybusNavigationPanel1.Nodes[0] != null))
                {
                    // Ports without modules are passed over, so the result is the first module of
                    // the first port that has any.
                    foreach (TreeNode comPortNode in easybusNavigationPanel1.Nodes[0].Nodes)
                    {
                        foreach (TreeNode moduleNode in comPortNode.Nodes)
                        {
                            return (easybusNavigationPanel1.GetNodePosition(moduleNode.Name));
                        }
                    }
                }
                return new Point(0, 0);
            }
        }

        public bool DisableComPortContextMenu(bool param_b_TrueOrFalse)
        {
            // The inner panel's result is returned unchanged to the caller.
            return easybusNavigationPanel1.DisableComPortContextMenu(param_b_TrueOrFalse);
        }

        public bool DisableComputerContextMenu(bool param_b_TrueOrFalse)
        {
            return easybusNavigationPanel1.DisableComputerContextMenu(param_b_TrueOrFalse);
        }
        public bool HasComPortsAttached
        {
            get
            {
                bool b_ComPortsAttached = false;

                // True when the first computer node has at least one port child; an empty tree
                // throws here because Nodes[0] does not exist.
                if (easybusNavigationPanel1.Nodes[0].Nodes.Count > 0)
                {
                    b_ComPortsAttached = true;
                }

                return b_ComPortsAttached;
            }
        }

        public bool HasModulesAttached
        {
            get
            {
                bool b_ModulesAttached = false;

                if (easybusNavigationPanel1.Nodes[0].Nodes.Count > 0)
                {
                    // Stops at the first port that has any child node, so only one port needs a
                    // module for the result to be true.
                    foreach (TreeNode comPortNode in easybusNavigationPanel1.Nodes[0].Nodes)
                    {
                        if (comPortNode.Nodes.Count > 0)
                        {
                            b_ModulesAttached = true;
                            break;
                        }
                    }
                }

                return b_ModulesAttached;
            }
        }


        public bool ClearAll()
        {
            // Removes every node, computers included, and resets ComputerAlreadyAdded so the next
            // AddComputer call adds a computer again; the result is always true.
            easybusNavigationPanel1.Nodes.Clear();
            ComputerAlreadyAdded = false;
            return true;
        }
    }
}
