/*
 * Shows a tree of the computer, its serial ports and the modules found on them, and keeps each
 * node's settings in a cl_Tag object stored in TreeNode.Tag. The computer node is the single root,
 * port nodes sit at level one and modules or container modules below them; every node gets a Name
 * from BuildUniqueNodeName or from fixed prefixes, and later lookups find nodes by that Name with
 * Nodes.Find. Three context menus (computer, port, module) edit those tags: each menu's Opening
 * handler loads the clicked node's settings into the menu controls, and the click or focus-loss
 * handlers write them back. Owner drawing replaces module texts and marks modules chosen for
 * recording. The class also serializes its root nodes through ISerializable.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.ComponentModel;

namespace EBS20MGlobals
{
    [Serializable]
    public partial class EASYBUSNavigationPanel : TreeView, ISerializable
    {
        #region Enumerations

        /// <summary>
        /// Values 0 to 2 run in a row while UserDefined is 10, so any code that turns a stored
        /// number back into this type must use 10 for the user-defined level, not 3.
        /// </summary>
        public enum ViewSettings : short              //[Einstellungen der Ansicht]
        {
            Minimal = 0,                              //[Minimale]
            Recommended = 1,                          //[Empfohlene]
            Detailed = 2,                             //[Detailierte]
            UserDefined = 10                          //[Benutzerdefinierte]
        }
        #endregion Enumerations

        #region Variables

        #region Private Variables

        /// <summary>
        /// Read only when InitializeCOMPortContextMenuStrip builds the port menu. The constructor
        /// sets it to false before that build, so the TLogg item is added only if this is true at
        /// build time.
        /// </summary>
        private bool _b_UseTLogg = false;               //[Soll eine E/A-Webbox und ein WELVETOR-TLogg verwendet werden]
        /// <summary>
        /// Same rule as the TLogg flag above: it decides once, during the menu build, whether the
        /// RF1 item joins the port menu.
        /// </summary>
        private bool _b_UseRF1 = false;                 //[Soll ein WELVETOR-RF1 verwendet werden]
        /// <summary>
        /// Count of modules flagged UseModuleInRecording. IsModuleCountExceeded recounts it from
        /// the tree, and SaveModuleContextMenuSettings raises or lowers it by one per changed node;
        /// between recounts it holds the running total of those changes.
        /// </summary>
        private short priv_i16_SelectedModules = 0;                           //[Ausgewählte Module]
        /// <summary>
        /// Limit that the count is compared with; reaching it, not only passing it, counts as
        /// exceeded. Changed through MaximumModuleCount.
        /// </summary>
        private short priv_i16_MaximumModuleCount = 20;                       //[Maximale Modulanzahl]
        /// <summary>
        /// Path of the XML label file used for every translated text. While it is null,
        /// NameStaticLabels does nothing and the menus keep their Name strings as text.
        /// </summary>
        private string priv_XMLPathAndFileName = null;                         //[XML Pfad inklusive dem Dateinamen]
        private EASYBUSCommands.Sprache priv_SystenLanguage;                  //[Sprache mit der auf UI-Health gearbeitet wird]
        /// <summary>
        /// Set through IsRecordRunning. While true, the module menu locks its inputs, the
        /// cycle-time label is painted gray and DrawNode draws red dots instead of check images.
        /// </summary>
        private bool _b_RecordIsRunning;                                      //[Zeigt an, dass noch eine Aufzeichnung läuft]
        /// <summary>
        /// When true, context-menu setup and the port search write extra progress entries to the
        /// event log; it does not change behavior.
        /// </summary>
        private bool priv_EnhancedErrorLogging;

        private System.Windows.Forms.ContextMenuStrip cms_Computer;
        private System.Windows.Forms.ToolStripMenuItem cms_Computer_ComPorts;
        /// <summary>
        /// One menu item per port reported by the last background search; the array is replaced
        /// with an empty one and refilled each time a search finishes.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem[] cms_Computer_ComPorts_COMX;
        private System.Windows.Forms.ContextMenuStrip cms_COMEinstellungen;
        private System.Windows.Forms.ToolStripMenuItem cms_chb_EASYBusGeräte;
        private System.Windows.Forms.ToolStripMenuItem cms_chb_GALRERIOHandmessgeräte;
        private System.Windows.Forms.ToolStripMenuItem cms_chb_TLogg;
        private System.Windows.Forms.ToolStripMenuItem cms_chb_WelvetorRF1;
        private System.Windows.Forms.ToolStripMenuItem cms_BusUndSchnittstellenEinstellungen;
        private System.Windows.Forms.ToolStripComboBox cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler;
        private System.Windows.Forms.ToolStripMenuItem cms_ModuleSuchen;
        private System.Windows.Forms.ToolStripMenuItem cms_SchnittstelleNichtVerwenden;
        private System.Windows.Forms.ToolStripSeparator cms_Trennlinie1;
        private System.Windows.Forms.ToolStripSeparator cms_Trennlinie2;
        /// <summary>
        /// One box holds the additional delay for whichever port menu is open; the value belongs to
        /// the port node's settings and is loaded into the box on each opening.
        /// </summary>
        private EingabeFelder.ExtendedToolStripTextBox etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay;
        private System.Windows.Forms.ContextMenuStrip cms_Modul;
        private System.Windows.Forms.ToolStripMenuItem cms_UseInRecording;
        private System.Windows.Forms.ToolStripMenuItem cms_AddModuleView;
        /// <summary>
        /// Free-text cycle time such as "2,5 s"; it is parsed and rounded in
        /// cmtb_ModuleCycleTime_LostFocus and shown again by LoadModuleContextMenuSettings.
        /// </summary>
        private System.Windows.Forms.ToolStripTextBox cmtb_ModuleCycleTime;
        public System.Windows.Forms.ImageList StrukturImageList;
        /// <summary>
        /// Checked by cms_COMEinstellungen_Opening, which cancels the port menu while this is true;
        /// set through DisableComPortContextMenu.
        /// </summary>
        private bool b_DisableComPortContextMenu;
        /// <summary>
        /// Checked by cms_Computer_Opening, which cancels the computer menu and skips the port
        /// search while this is true.
        /// </summary>
        private bool b_DisableComputerContextMenu;
        /// <summary>
        /// Starts empty; RemoveProgressBar shrinks it through SystemArrayRemove, which returns
        /// without change when the index is outside the array.
        /// </summary>
        private System.Windows.Forms.ProgressBar[] pbArray = new System.Windows.Forms.ProgressBar[0];

        #endregion Private Variables

        #region Public Variables

        #region cl_EASYBUSNavigationPanelViewSettings

        /// <summary>
        /// Display switches read by BuildNodeText when a node's Text is built. Marked Serializable
        /// so it can travel inside serialized data.
        /// </summary>
        [Serializable]
        public class cl_EASYBUSNavigationPanelViewSettings  //[Einstellungen zur Ansicht des Navigationsbereiches]
        {
            public bool ShowIDNumber;
            public bool ShowAddress;
            public bool ShowType;
            public bool ShowName;
            public bool ShowLargeIcons;

            /// <summary>
            /// Defaults show type and ID number, hide address and name, and ask for large icons;
            /// BuildNodeText thus gives texts such as type plus " - " plus ID for bus modules.
            /// </summary>
            public cl_EASYBUSNavigationPanelViewSettings()
            {
                ShowAddress = false;
                ShowIDNumber = true;
                ShowLargeIcons = true;
                ShowName = false;
                ShowType = true;
            }
        }

        /// <summary>
        /// The only instance BuildNodeText reads; changing its fields affects nodes added
        /// afterwards, not texts already built.
        /// </summary>
        private cl_EASYBUSNavigationPanelViewSettings EASYBUSNavigationPanelViewSettings = new EASYBUSNavigationPanel.cl_EASYBUSNavigationPanelViewSettings();
        #endregion cl_EASYBUSNavigationPanelViewSettings

        #region cl_TreeViewSettings

        /// <summary>
        /// Second set of display switches. Of these, only LargeIcons is read in this class, by
        /// InitializeComponents and the ImagePath setter, to choose the icon size.
        /// </summary>
        [Serializable]
        public class cl_TreeViewSettings : object    //[Einstellungen wie die TreeView dargestellt wird]
        {
            /// <summary>
            /// All switches start on and the separator is " - ".
            /// </summary>
            public cl_TreeViewSettings()
            {
                b_ShowIDNumbers = true;
                b_ShowAddresses = true;
                b_ShowDesignator = true;
                b_ShowType = true;
                b_LargeIcons = true;
                str_Seperator = " - ";
            }

            #region Variablen

            private bool b_ShowIDNumbers;                                    //[IDNummern zeigen]
            private bool b_ShowAddresses;                                    //[Adresse der Module zeigen]
            private bool b_ShowDesignator;                                   //[Bezeichner der Module zeigen]
            private bool b_ShowType;                                         //[Typ der Module zeigen]
            private bool b_LargeIcons;                                       //[Große Icons verwenden]
            private string str_Seperator;                                    //[Trennzeichen zwischen den einzelnen Einstellungen]

            #endregion Variablen

            #region Eigenschaften

            public bool ShowIDNumbers
            {
                get
                {
                    return b_ShowIDNumbers;
                }

                set
                {
                    b_ShowIDNumbers = value;
                }
            }

            public bool ShowAddresses
            {
                get
                {
                    return b_ShowAddresses;
                }

                set
                {
                    b_ShowAddresses = value;
                }
            }

            public bool ShowDesignator
            {
                get
                {
                    return b_ShowDesignator;
                }

                set
                {
                    b_ShowDesignator = value;
                }
            }

            public bool ShowType
            {
                get
                {
                    return b_ShowType;
                }

                set
                {
                    b_ShowType = value;
                }
            }

            public bool LargeIcons
            {
                get
                {
                    return b_LargeIcons;
                }

                set
                {
                    b_LargeIcons = value;
                }
            }


            /// <summary>
            /// The setter ignores null, so Seperator keeps a string once the constructor has set
            /// one.
            /// </summary>
            public string Seperator
            {
                get
                {
                    return str_Seperator;
                }

                set
                {
                    if (value != null)
                    {
                        str_Seperator = value;
                    }
                }
            }
            #endregion Eigenschaften

        }

        /// <summary>
        /// Static, so every instance of the panel shares it. OnNodeMouseClick stores the clicked
        /// node here, and the module menu handlers and the cycle-time handler use it as the node to
        /// edit.
        /// </summary>
        private static TreeNode SelectedTreeNode = null;
        /// <summary>
        /// Holds the clicked node's FullPath after the first click; the start value is only a
        /// placeholder.
        /// </summary>
        private static string SelectedTreeNodeFullPath = "Test";

        private cl_TreeViewSettings TreeViewSettings = new EASYBUSNavigationPanel.cl_TreeViewSettings();
        #endregion cl_TreeViewSettings

        #endregion Public Variables

        #endregion Variables

        #region Constants

        private string _str_AllowedChars = "";

        /// <summary>
        /// Pixel offset that cms_Opened uses to place a menu's top-left corner up and left of the
        /// pointer.
        /// </summary>
        const short _i16_Distance = 8;

        /// <summary>
        /// Suffix appended to container node names. Because containers differ from their inner
        /// module by exactly this text, Contains checks on it are how the class tells a container
        /// from a plain module.
        /// </summary>
        private string str_ContainerModule = " ContainerModule";
        private string str_ImagePath = "Icons";

        /// <summary>
        /// Icon edge in pixels used when LargeIcons is false.
        /// </summary>
        private int NormalIcons = 20;
        /// <summary>
        /// Icon edge in pixels used when LargeIcons is true.
        /// </summary>
        private int LargeIcons = 30;

        #endregion Constants

        #region Structures

        #endregion Structures


        #region Collections

        #endregion Collections

        #region Universal and Help-Type Methods

        /// <summary>
        /// Recounts the recording flags and reports whether the limit is reached. It walks the port
        /// nodes under the root, counts each flagged module, and for a container counts its flagged
        /// children instead of the container itself. With the default limit of 20, nineteen flagged
        /// modules return false and twenty return true. Every module and container child must carry
        /// a cl_Tag; a node without one makes the cast yield null and the property access throw.
        /// </summary>
        private bool IsModuleCountExceeded()
        {

            bool im_return = false;
            // The count is rebuilt from zero on each call, which also discards any drift from the
            // one-step changes made in SaveModuleContextMenuSettings.
            priv_i16_SelectedModules = 0;
            // Nodes[0] is the computer node, so this needs the root to exist; with an empty tree
            // the indexer throws.
            foreach (System.Windows.Forms.TreeNode tn in this.Nodes[0].Nodes)
            {
                foreach (TreeNode tn2 in tn.Nodes)
                {
                    // Container names carry str_ContainerModule, so only their children are
                    // counted at this level.
                    if (tn2.Name.Contains(str_ContainerModule))
                    {
                        foreach (TreeNode tn3 in tn2.Nodes)
                        {
                            if (((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tn3.Tag).ModuleProperties.UseModuleInRecording)
                            {
                                priv_i16_SelectedModules++;
                            }
                        }
                    }
                    else
                    {
                        if (((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tn2.Tag).ModuleProperties.UseModuleInRecording)
                        {
                            priv_i16_SelectedModules++;
                        }
                    }
                }
            }
            // Uses >= so the call already reports true when the count equals the limit;
            // cms_UseInRecording_Click then refuses one more module.
            if (priv_i16_SelectedModules >= priv_i16_MaximumModuleCount)
            {
                im_return = true;
            }
            return im_return;
        }

        /// <summary>
        /// Each read recounts the whole tree through IsModuleCountExceeded, so the value matches
        /// the current flags.
        /// </summary>
        public short SelectedModules
        {
            get
            {
                IsModuleCountExceeded();
                return priv_i16_SelectedModules;
            }
        }

        public short MaximumModuleCount
        {
            get
            {
                return priv_i16_MaximumModuleCount;
            }
            set
            {
                priv_i16_MaximumModuleCount = value;
            }
        }
        /// <summary>
        /// Setting the path relabels the menus at once through NameStaticLabels, using whatever
        /// language is set at that moment.
        /// </summary>
        public string XMLPathAndFileName
        {
            get
            {
                return priv_XMLPathAndFileName;
            }
            set
            {
                priv_XMLPathAndFileName = value;
                NameStaticLabels();
            }
        }
        /// <summary>
        /// Setting the language also relabels at once; the labels need both this and a non-null
        /// path, so the second of the two settings decides the shown language.
        /// </summary>
        public EASYBUSCommands.Sprache SystemLanguage
        {
            get
            {
                return priv_SystenLanguage;
            }
            set
            {
                priv_SystenLanguage = value;
                NameStaticLabels();
            }
        }

        /// <summary>
        /// Fetches each menu label from the XML file, using the control's Name, or a fixed key,
        /// plus the language name as lookup keys. The menus must already exist, which the
        /// constructor ensures through InitializeComponents.
        /// </summary>
        private void NameStaticLabels()
        {
            if (XMLPathAndFileName != null)
            {
                string text_return = "";
                // Each lookup writes its result to text_return, which is reused for the next
                // control.
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, cms_BusUndSchnittstellenEinstellungen.Name, SystemLanguage.ToString(), out text_return);
                cms_BusUndSchnittstellenEinstellungen.Text = text_return;

                // The company name in the entry assembly's file version info decides which label
                // keys are used for the bus and handheld items; one fixed company name selects an
                // alternative pair of keys.
                string Company = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetEntryAssembly().GetModules()[0].FullyQualifiedName).CompanyName;
                if (Company.Contains("Nordwind Sensorik AG"))
                {
                    XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "cms_chb_KOBUSGeräte", SystemLanguage.ToString(), out text_return);
                    cms_chb_EASYBusGeräte.Text = text_return;
                    XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "cms_chb_KOBOLDHandmessgeräte", SystemLanguage.ToString(), out text_return);
                    cms_chb_GALRERIOHandmessgeräte.Text = text_return;
                }
                else
                {
                    XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, cms_chb_EASYBusGeräte.Name, SystemLanguage.ToString(), out text_return);
                    cms_chb_EASYBusGeräte.Text = text_return;
                    XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, cms_chb_GALRERIOHandmessgeräte.Name, SystemLanguage.ToString(), out text_return);
                    cms_chb_GALRERIOHandmessgeräte.Text = text_return;
                }

                // The strip's own Text is set too, although a ContextMenuStrip shows its items
                // rather than a title.
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, cms_COMEinstellungen.Name, SystemLanguage.ToString(), out text_return);
                cms_COMEinstellungen.Text = text_return;


                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, cms_Computer_ComPorts.Name, SystemLanguage.ToString(), out text_return);
                cms_Computer_ComPorts.Text = text_return;

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, cms_Computer.Name, SystemLanguage.ToString(), out text_return);
                cms_Computer.Text = text_return;

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, cms_Modul.Name, SystemLanguage.ToString(), out text_return);
                cms_Modul.Text = text_return;

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "SeekModules", SystemLanguage.ToString(), out text_return);
                cms_ModuleSuchen.Text = text_return;

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, cms_SchnittstelleNichtVerwenden.Name, SystemLanguage.ToString(), out text_return);
                cms_SchnittstelleNichtVerwenden.Text = text_return;

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, cms_UseInRecording.Name, SystemLanguage.ToString(), out text_return);
                cms_UseInRecording.Text = text_return;

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "cms_ModulAnsichtHinzufügenNeueModulAnsicht", SystemLanguage.ToString(), out text_return);
                cms_AddModuleView.Text = text_return;
                

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "AdditionalDelay", SystemLanguage.ToString(), out text_return);
                // The description gets " [ms]" appended, so the unit shows next to the delay box
                // in every language.
                this.etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.Description = text_return + " [ms]";
                // Relabeling also resets the shared delay box to "0"; the stored value stays on
                // the port node and returns when LoadCOMPortContextMenuSettings runs at the next
                // opening.
                etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.Text = "0";
                // The tooltip text comes from its own key, so it can be translated apart from the
                // description.
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "AdditionalDelayToolTip", SystemLanguage.ToString(), out text_return);
                etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.ToolTipText = text_return;
            }
        }

        /// <summary>
        /// Plain flag; callers must set it when a recording starts or stops, since the module menu
        /// and drawing read it on each use.
        /// </summary>
        public bool IsRecordRunning
        {
            get
            {
                return this._b_RecordIsRunning;
            }
            set
            {
                this._b_RecordIsRunning = value;
            }
        }

        #endregion Universal and Help-Type Methods

        #region Main Methods

        #region Public

        /// <summary>
        /// Raised by cms_UseInRecording_Click with an object[] holding the node and its cl_Tag as
        /// sender and null event data.
        /// </summary>
        public event EventHandler evh_IncludeModuleInActualRecord;

        /// <summary>
        /// Shows the node's own strip at the pointer; the node must have a ContextMenuStrip, or the
        /// call throws.
        /// </summary>
        public void RaiseNodeMouseClickEvent(TreeNode param_TreeNode)
        {
            param_TreeNode.ContextMenuStrip.Show(Control.MousePosition.X, Control.MousePosition.Y);
        }

        /// <summary>
        /// Selects the node under the pointer, remembers it in the static fields, and decides
        /// whether a port node shows its menu. Any failure is logged and rethrown wrapped, so a
        /// click error reaches the caller.
        /// </summary>
        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // GetNodeAt uses the click coordinates; when no node lies under them, the node
                // from the event arguments is used instead.
                TreeNode tn = this.GetNodeAt(e.X, e.Y);
                if (tn != null)
                {
                    this.SelectNode(tn);
                }
                else
                {
                    this.SelectNode(e.Node);
                    tn = e.Node;
                }

                // Both static fields are shared by all instances, so the last click in any panel
                // wins.
                SelectedTreeNode = tn;
                SelectedTreeNodeFullPath = tn.FullPath;

                //Hier kommt die Prüfung ob der ProgressBar zur Anzeige kommen soll oder ob der ContextMenue zur Anzeige kommen soll 
                //wenn es ein COMPort ist und darunter ist kein ProgressBar dann wird der Menu zugelassen
                if ((tn.Name.Remove(3, (tn.Name.Length - 3)) == "COM") && (tn.Name.Length <= 6))
                {
                    // The condition above keeps the first three characters of the Name, so it
                    // matches names that start with COM and have at most six characters, such as
                    // COM12. Module names built from a port, such as port plus "_" plus ID in
                    // AddModuleToContainerModule, also start with COM but are longer and are left
                    // out. A Name shorter than three characters makes Remove throw, and the catch
                    // below logs and rethrows. Bars are realigned first so their positions match
                    // the current layout.
                    this.RealignProgressBars();
                    bool pb_visible = false;
                    foreach (Control con in this.Controls)
                    {
                        if (con.Name == ("ProgressBar" + tn.Name))
                        {
                            if ((con.GetType().ToString() == "System.Windows.Forms.ProgressBar") && (((ProgressBar)con).Visible == true))
                            {
                                pb_visible = true;
                            }
                        }
                    }

                    // While the port's progress bar is visible, the node gets no menu at all;
                    // otherwise the port menu is attached again, so a finished bar brings the menu
                    // back.
                    if (pb_visible == true)
                    {
                        tn.ContextMenuStrip = null;
                    }
                    else
                    {
                        tn.ContextMenuStrip = cms_COMEinstellungen;
                    }
                }
                // The base call raises NodeMouseClick after the selection above is in place.
                base.OnNodeMouseClick(e);
            }
            catch (Exception ex)
            {
                // Frame 0 of a new StackTrace is this method; file name and line number are only
                // filled when debug symbols are present.
                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex, EventLogEntryType.Error);

                // The wrapped exception keeps the original as InnerException and adds the
                // assembly's full name to the message.
                throw new Exception(ErrorWhere + " failed...\n" + this.GetType().Assembly.FullName.ToString(), ex);
            }
        }

        /// <summary>
        /// Calls the handler only when at least one is attached, passing the object as sender and
        /// null instead of EventArgs, so handlers must not read the event arguments.
        /// </summary>
        public static void RaiseEvent(EventHandler e, object o)
        {
            if (e != null)
                e(o, null);
        }

        #region cms_Methods
        /// <summary>
        /// Builds the three menus and then hooks their close and open handlers. The handlers
        /// reference the new fields, so the three builder calls must come first.
        /// InitializeComponents calls this on each initialization, so every call creates new strip
        /// objects.
        /// </summary>
        private void InitializeContextMenues() //[Alle ContextMenuStrip´s werden hier initalisiert]
        {
            // This subscription is added on every call of this method.
            this.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.EASYBUSNavigationPanel_NodeMouseClick);

            if (priv_EnhancedErrorLogging == true)
            {
                ErrorLogging.EventLogging.WriteEventLog("Initializing Context Menues", System.Reflection.Assembly.GetExecutingAssembly(), EventLogEntryType.Information);
            }

            try
            {
                #region Initializing Context Menues
                // Order among the three builders does not matter, but all must finish before the
                // hookups below.
                InitializeComputerContextMenuStrip();

                InitializeCOMPortContextMenuStrip();

                InitializeModuleContextMenuStrip();

                #region Closing Events
                // When the pointer leaves a menu or submenu, MouseLeave closes the chain unless
                // the pointer is still over some part of it.
                cms_COMEinstellungen.MouseLeave += MouseLeave;
                cms_Modul.MouseLeave += MouseLeave;
                cms_Computer_ComPorts.MouseLeave += MouseLeave;
                cms_Computer_ComPorts.DropDown.MouseLeave += MouseLeave;
                cms_BusUndSchnittstellenEinstellungen.DropDown.MouseLeave += MouseLeave;

                // Closing handlers keep menus open after an item click, so several settings can be
                // changed in one opening.
                cms_Computer_ComPorts.DropDown.Closing += evf_ContextMenue_Closing;
                cms_COMEinstellungen.Closing += evf_ContextMenue_Closing;
                cms_Modul.Closing += evf_ContextMenue_Closing;
                cms_Computer.Closing += evf_ContextMenue_Closing;
                cms_BusUndSchnittstellenEinstellungen.DropDown.Closing += evf_ContextMenue_Closing;

                // Opened handlers move each strip under the pointer after it has been shown.
                cms_Modul.Opened += new EventHandler(cms_Opened);
                cms_Computer.Opened += new EventHandler(cms_Opened);
                cms_COMEinstellungen.Opened += new EventHandler(cms_Opened);

                #endregion Closing Events
                #endregion Initializing Context Menues
                if (priv_EnhancedErrorLogging == true)
                {
                    ErrorLogging.EventLogging.WriteEventLog("Initializing Context Menues Done", System.Reflection.Assembly.GetExecutingAssembly(), EventLogEntryType.Information);
                }
            }
            catch (Exception ex)
            {
                // Same logging and wrapping as in OnNodeMouseClick: setup failures are rethrown to
                // the constructor path.
                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex, EventLogEntryType.Error);

                throw new Exception(ErrorWhere + " failed...\n" + this.GetType().Assembly.FullName.ToString(), ex);
            }

        }//END InitializeContextMenues

        private void EASYBUSNavigationPanel_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.SelectedNode = this.SelectedNode;
        }

        /// <summary>
        /// Moves the opened strip so its top-left corner is _i16_Distance pixels up and left of the
        /// pointer, placing the pointer inside the strip. Example: pointer at (500, 300) gives Left
        /// 492 and Top 292. It runs after any Opening handler, so a position set there is
        /// overwritten.
        /// </summary>
        private void cms_Opened(object sender, EventArgs e)
        {
            Point Mousepos = new Point(Control.MousePosition.X, Control.MousePosition.Y);
            ((ContextMenuStrip)sender).Left = Mousepos.X - _i16_Distance;
            ((ContextMenuStrip)sender).Top = Mousepos.Y - _i16_Distance;
        }

        /// <summary>
        /// Hit test used by MouseLeave: returns true when the pointer lies over the object or any
        /// visible menu reached from it. It builds a 1x1 rectangle at the pointer and tests it
        /// against bounds, recursing into items and submenus. Invisible objects and types other
        /// than those listed return false.
        /// </summary>
        private bool IsObjectSelected(object param_o_Object, Point param_pt_MousePosition)
        {
            bool b_return = false;
            System.Windows.Forms.ContextMenuStrip cms;
            Rectangle oRect;

            if (param_o_Object is System.Windows.Forms.ContextMenuStrip)
            {
	            cms = (ContextMenuStrip) param_o_Object;

	            if (cms.Visible == true)
	            {
		            // The strip's Bounds are in screen coordinates, matching
		            // Control.MousePosition.
		            oRect = cms.Bounds;

		            if (oRect.IntersectsWith(new Rectangle(param_pt_MousePosition.X, param_pt_MousePosition.Y, 1, 1)) == false)
		            {
			            foreach (object o in cms.Items)
			            {
                            // The check sits at the top of the loop, so a hit from the previous
                            // item ends the scan before the next item is tested.
                            if (b_return == true)
                            {
                                break;
                            }
                            b_return = IsObjectSelected(o, param_pt_MousePosition);
			            }
		            }
		            else
		            {
			            b_return = true;
		            }

                }
			
            }
            else if (param_o_Object is System.Windows.Forms.ToolStripMenuItem)
            {
                // For a menu item the test uses its owner's bounds, the whole strip holding the
                // item, not only the item's own row.
                ToolStripMenuItem tsmi = (ToolStripMenuItem)param_o_Object;

                if (tsmi.Visible == true)
                {
                    oRect = tsmi.Owner.Bounds;
                    if (oRect.IntersectsWith(new Rectangle(param_pt_MousePosition.X, param_pt_MousePosition.Y, 1, 1)) == false)
                    {

                        // Recursing into the item's drop-down entries reaches the open submenu,
                        // because those entries' owner is the submenu; a pointer over an open
                        // submenu therefore counts as inside.
                        if (tsmi.DropDownItems.Count > 0)
                        {
                            foreach (object o in tsmi.DropDownItems)
                            {
                                if (b_return == true)
                                {
                                    break;
                                }
                                b_return = IsObjectSelected(o, param_pt_MousePosition);
                            }
                        }
                    }
                    else
                    {
                        b_return = true;
                    }
                }
            }
            else if (param_o_Object is System.Windows.Forms.ToolStripDropDownMenu)
            {
                // Drop-down menus are tested like context strips: own bounds first, then each
                // item.
                ToolStripDropDownMenu tsddm = (ToolStripDropDownMenu)param_o_Object;

                if (tsddm.Visible == true)
                {
                    oRect = tsddm.Bounds;

                    if (oRect.IntersectsWith(new Rectangle(param_pt_MousePosition.X, param_pt_MousePosition.Y, 1, 1)) == false)
                    {
                        if (tsddm.Items.Count > 0)
                        {
                            foreach (object o in tsddm.Items)
                            {
                                if (b_return == true)
                                {
                                    break;
                                }
                                b_return = IsObjectSelected(o, param_pt_MousePosition);
                            }
                        }
                    }
                    else
                    {
                        b_return = true;
                    }
                }
            }
            else if (param_o_Object is System.Windows.Forms.ToolStripSeparator)
            {
            
            }
            else if (param_o_Object is System.Windows.Forms.ToolStripComboBox)
            {
                // The combo box is judged by its parent strip's bounds, without recursing further.
                ToolStripComboBox tscb = (ToolStripComboBox)param_o_Object;

                if (tscb.Visible == true)
                {
                    oRect = tscb.GetCurrentParent().Bounds;

                    if (oRect.IntersectsWith(new Rectangle(param_pt_MousePosition.X, param_pt_MousePosition.Y, 1, 1)) == true)
                    {
                        b_return = true;
                    }
                }
            }

            return b_return;
        }

        /// <summary>
        /// Closes a menu and walks up its owners until the root ContextMenuStrip is reached. A
        /// drop-down closes and passes on to its owner item, an item passes on to the strip it sits
        /// in, and the root strip closes with CloseCalled. Returns true only when a root strip was
        /// closed; a null or other object ends the walk with false.
        /// </summary>
        private bool CloseMenu(Object param_o_MenuItem)
        {
            bool b_return = false;
            if (param_o_MenuItem is ContextMenuStrip)
            {
                ((ContextMenuStrip)param_o_MenuItem).Close(ToolStripDropDownCloseReason.CloseCalled);
                b_return = true;
            }
            else if (param_o_MenuItem is ToolStripDropDownMenu)
            {
                ToolStripDropDownMenu tsddm = (ToolStripDropDownMenu)param_o_MenuItem;
                tsddm.Close();
                b_return = CloseMenu(tsddm.OwnerItem);
            }
            else if (param_o_MenuItem is ToolStripDropDownItem)
            {
                ToolStripDropDownItem tsddi = (ToolStripDropDownItem)param_o_MenuItem;
                b_return = CloseMenu(tsddi.GetCurrentParent());
            }
            return b_return;

        }

        /// <summary>
        /// Closes the menu chain when the pointer has left every part of it; a move from a strip
        /// into its open submenu is not treated as leaving.
        /// </summary>
        private void MouseLeave(object sender, EventArgs e)
        {
            Point mousePos = new Point(Control.MousePosition.X, Control.MousePosition.Y);
            if (!(IsObjectSelected(sender, mousePos) == true))
            {
                CloseMenu(sender);
            }
        }

        /// <summary>
        /// Cancels closes caused by item clicks, so check items can be toggled several times
        /// without the menu vanishing, and lets clicks outside the application's menus close it.
        /// Other reasons, such as keyboard or CloseCalled, keep their default behavior.
        /// </summary>
        private void evf_ContextMenue_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            Point mousePos = new Point(Control.MousePosition.X, Control.MousePosition.Y);
            switch (e.CloseReason)
            {
                case ToolStripDropDownCloseReason.ItemClicked:
                    e.Cancel = true;
                    break;
                // AppClicked is also what cms_ModuleSuchen_Click uses to close the port menu on
                // purpose.
                case ToolStripDropDownCloseReason.AppClicked:
                    e.Cancel = false;
                    break;
                default:
                    break;
            }
        }

        #region cms_Computer_ComPorts_COMX
        /// <summary>
        /// Adds or removes a port node when a port item is toggled. CheckOnClick has already
        /// flipped Checked before Click runs, so an unchecked item means the user turned the port
        /// off.
        /// </summary>
        private void Clicked_cms_Computer_ComPorts_COMX(object sender, EventArgs e)
        {
            //Bei Einstellungen des ComPorts muss das EVENT
            //evhComPortAdded bzw. evh_ComPortRemoved geworfen werden !!!
            ToolStripMenuItem cms_Computer_ComPorts_COMX = (ToolStripMenuItem)sender;
            TreeNode[] tn = null;
            if (!cms_Computer_ComPorts_COMX.Checked)
            {
                // The item's text, such as "COM3", is also the port node's Name, so Find locates
                // the node; tn[0] needs that node to exist.
                tn = this.Nodes.Find(cms_Computer_ComPorts_COMX.Text, true);
                // The bar goes before the node, because RealignProgressBars looks up the node for
                // each bar and would find none for a bar left behind.
                RemoveProgressBar(cms_Computer_ComPorts_COMX.Text);
                tn[0].Remove();
            }
            else
            {
                // AddComPort does nothing when the node already exists; evhComPortAdded gets an
                // object[] with the port text as sender.
                tn = this.Nodes.Find(cms_Computer_ComPorts_COMX.Text, true);
                if (tn != null)
                {
                    this.AddComPort(cms_Computer_ComPorts_COMX.Text);
                    NeedfulThings.Functions.RaiseEvent(evhComPortAdded, (new object[] { cms_Computer_ComPorts_COMX.Text }));
                }
            }
          
        }
        #endregion cms_Computer_ComPorts_COMX

        #region initializing cms_Computer_Methods

        /// <summary>
        /// Builds the computer menu with one ComPorts item; its drop-down entries are created only
        /// after a background port search finishes.
        /// </summary>
        private void InitializeComputerContextMenuStrip()
        {
            this.cms_Computer = new System.Windows.Forms.ContextMenuStrip();
            this.cms_Computer_ComPorts = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_Computer_ComPorts_COMX = new System.Windows.Forms.ToolStripMenuItem[0];

            // 
            // cms_Computer
            // 
            this.cms_Computer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.cms_Computer_ComPorts });
            this.cms_Computer.Name = "cms_Computer";
            // Sizes here only seed the layout; the strip resizes to its items when shown.
            this.cms_Computer.Size = new System.Drawing.Size(153, 48);
            this.cms_Computer.Opening += new System.ComponentModel.CancelEventHandler(this.cms_Computer_Opening);
            // 
            // cms_Computer_ComPorts
            // 
            this.cms_Computer_ComPorts.Name = "cms_Computer_ComPorts";
            this.cms_Computer_ComPorts.Size = new System.Drawing.Size(152, 22);
            this.cms_Computer_ComPorts.Text = "ComPorts"; 
        }

        /// <summary>
        /// Appends one port item named "cms_Computer_ComPorts_" plus the port text, e.g.
        /// "cms_Computer_ComPorts_COM3". The array grows by one element per call, copying all
        /// earlier items each time. The items are only placed into the drop-down by the search
        /// result handler.
        /// </summary>
        private void AddComputerMenuStrip(string ComPortNameAndNumber)
        {
            Array.Resize<ToolStripMenuItem>(ref this.cms_Computer_ComPorts_COMX, this.cms_Computer_ComPorts_COMX.Length + 1);
            this.cms_Computer_ComPorts_COMX[this.cms_Computer_ComPorts_COMX.Length - 1] = new ToolStripMenuItem(ComPortNameAndNumber);
            this.cms_Computer_ComPorts_COMX[this.cms_Computer_ComPorts_COMX.Length - 1].Click += new System.EventHandler(this.Clicked_cms_Computer_ComPorts_COMX);
            // CheckOnClick lets a click flip the check before Clicked_cms_Computer_ComPorts_COMX
            // reads it.
            this.cms_Computer_ComPorts_COMX[this.cms_Computer_ComPorts_COMX.Length - 1].CheckOnClick = true;
            this.cms_Computer_ComPorts_COMX[this.cms_Computer_ComPorts_COMX.Length - 1].Name = "cms_Computer_ComPorts_" + ComPortNameAndNumber;
            this.cms_Computer_ComPorts_COMX[this.cms_Computer_ComPorts_COMX.Length - 1].Size = new System.Drawing.Size(152, 22);
        }
        #endregion initializing cms_Computer_Methods

        /// <summary>
        /// Cancels the computer menu when disabled; otherwise starts a background port search. The
        /// drop-down keeps its previous entries until
        /// SearchComPortsInBackgroundTask_evh_ProcessFinished rebuilds them.
        /// </summary>
        private void cms_Computer_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {

                if (b_DisableComputerContextMenu == true)
                {
                    e.Cancel = true;
                }
                else
                {
                    
                    if (priv_EnhancedErrorLogging == true)
                    {
                        ErrorLogging.EventLogging.WriteEventLog("Searching ComPorts In Background", System.Reflection.Assembly.GetExecutingAssembly(), EventLogEntryType.Information);
                    }
                    EASYBUSFunctions.SearchComPortsInBackground myBackgroundTask = new EASYBUSFunctions.SearchComPortsInBackground();

                    // The handler is attached before the task starts, so a search that finishes
                    // quickly still reaches it.
                    myBackgroundTask.evh_ProcessFinished += new EventHandler(this.SearchComPortsInBackgroundTask_evh_ProcessFinished);
                    if (priv_EnhancedErrorLogging == true)
                    {
                        ErrorLogging.EventLogging.WriteEventLog("Starting Background Task", System.Reflection.Assembly.GetExecutingAssembly(), EventLogEntryType.Information);
                    }
                    myBackgroundTask.StartProcessInBackground();
                    if (priv_EnhancedErrorLogging == true)
                    {
                        ErrorLogging.EventLogging.WriteEventLog("Searching ComPorts In Background done", System.Reflection.Assembly.GetExecutingAssembly(), EventLogEntryType.Information);
                    }
                }

            }
            catch (Exception ex)
            {



                // This catch logs without the stack-frame details used elsewhere, then rethrows
                // wrapped.
                ErrorLogging.EventLogging.WriteEventLog("Opening Computer's ComPorts failed...", System.Reflection.Assembly.GetExecutingAssembly(),
                                                         ex, EventLogEntryType.Error);

                throw new Exception("Opening Computer's ComPorts failed...", ex);
            }
        }

        #region cms_ComPortSettings_Methods

        #region cms_ModuleSuchen
        /// <summary>
        /// Closes the port menu and asks listeners to search the port. The close uses AppClicked
        /// because evf_ContextMenue_Closing cancels closes caused by item clicks.
        /// </summary>
        private void cms_ModuleSuchen_Click(object sender, EventArgs e)
        {
            TreeNode param_TreeNode = null;

            if (sender is ToolStripMenuItem)
            {
                ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
                if (tsmi.GetCurrentParent() is ContextMenuStrip)
                {
                    ((ContextMenuStrip)tsmi.GetCurrentParent()).Close(ToolStripDropDownCloseReason.AppClicked);
                }
            }
            // The port node was stored in the strip's Tag by cms_COMEinstellungen_Opening; when it
            // is null, no event is raised.
            param_TreeNode = (TreeNode)cms_COMEinstellungen.Tag;

            if (param_TreeNode != null)
            {
                // evh_SearchModulesOnComPort gets the port node as sender and null event data.
                RaiseEvent(evh_SearchModulesOnComPort, param_TreeNode);
            }
        }
        #endregion cms_ModuleSuchen

        #region cms_chb_EmbedUSGeräte
        /// <summary>
        /// Marks the port as a bus port: the four type items act like radio buttons, so this one is
        /// checked and the others cleared. Searching and the bus settings submenu are enabled and
        /// the converter list is shown, since only this type uses a converter. The new state is
        /// then written to the port node in the strip's Tag.
        /// </summary>
        public void cms_chb_EASYBusGeräte_Click(object sender, System.EventArgs e)
        {
            TreeNode param_TreeNode = (TreeNode)cms_COMEinstellungen.Tag;
            this.cms_chb_TLogg.Checked = false;
            this.cms_chb_WelvetorRF1.Checked = false;
            this.cms_chb_GALRERIOHandmessgeräte.Checked = false;
            this.cms_chb_EASYBusGeräte.Checked = true;
            this.cms_ModuleSuchen.Enabled = true;
            this.cms_BusUndSchnittstellenEinstellungen.Enabled = true;
            this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.Visible = true;
            SaveCOMPortContextMenuSettings(ref param_TreeNode);
        }
        #endregion cms_chb_EmbedUSGeräte

        #region cms_chb_GALRERIOHandmessgeräte
        /// <summary>
        /// Handheld type: same exclusive check as the bus item; searching and bus settings stay
        /// enabled but the converter list is hidden.
        /// </summary>
        private void cms_chb_GALRERIOHandmessgeräte_Click(object sender, System.EventArgs e)
        {
            TreeNode param_TreeNode = (TreeNode)cms_COMEinstellungen.Tag;
            this.cms_chb_TLogg.Checked = false;
            this.cms_chb_WelvetorRF1.Checked = false;
            this.cms_chb_GALRERIOHandmessgeräte.Checked = true;
            this.cms_chb_EASYBusGeräte.Checked = false;
            this.cms_ModuleSuchen.Enabled = true;
            this.cms_BusUndSchnittstellenEinstellungen.Enabled = true;
            this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.Visible = false;
            SaveCOMPortContextMenuSettings(ref param_TreeNode);
        }
        #endregion cms_chb_GALRERIOHandmessgeräte

        #region cms_chb_WelvetorRF1
        /// <summary>
        /// RF1 type: searching stays enabled, while the bus settings submenu and converter list are
        /// switched off.
        /// </summary>
        private void cms_chb_WelvetorRF1_Click(object sender, System.EventArgs e)
        {
            TreeNode param_TreeNode = (TreeNode)cms_COMEinstellungen.Tag;
            this.cms_chb_TLogg.Checked = false;
            this.cms_chb_WelvetorRF1.Checked = true;
            this.cms_chb_GALRERIOHandmessgeräte.Checked = false;
            this.cms_chb_EASYBusGeräte.Checked = false;
            this.cms_ModuleSuchen.Enabled = true;
            this.cms_BusUndSchnittstellenEinstellungen.Enabled = false;
            this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.Visible = false;
            SaveCOMPortContextMenuSettings(ref param_TreeNode);
        }
        #endregion cms_chb_WelvetorRF1

        #region cms_chb_TLogg
        /// <summary>
        /// TLogg type: same control states as the RF1 item, only the checked item differs.
        /// </summary>
        private void cms_chb_TLogg_Click(object sender, System.EventArgs e)
        {
            TreeNode param_TreeNode = (TreeNode)cms_COMEinstellungen.Tag;
            this.cms_chb_TLogg.Checked = true;
            this.cms_chb_WelvetorRF1.Checked = false;
            this.cms_chb_GALRERIOHandmessgeräte.Checked = false;
            this.cms_chb_EASYBusGeräte.Checked = false;
            this.cms_ModuleSuchen.Enabled = true;
            this.cms_BusUndSchnittstellenEinstellungen.Enabled = false;
            this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.Visible = false;
            SaveCOMPortContextMenuSettings(ref param_TreeNode);
        }
        #endregion cms_chb_TLogg

        #region cms_combobox_Pegelwandlertyp
        /// <summary>
        /// Writes the chosen converter into the port's stored settings, then saves.
        /// SaveCOMPortContextMenuSettings rebuilds the settings from the controls and reads the
        /// same combo index, so the stored converter ends up the same either way. The port node's
        /// tag must already hold settings, or the casts here throw.
        /// </summary>
        private void cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler_SelectedIndexChanged(object sender, EventArgs e)
        {
            ToolStripComboBox tscb = (sender as ToolStripComboBox);
            TreeNode param_TreeNode = (TreeNode)cms_COMEinstellungen.Tag;
            (((object[])(param_TreeNode.Tag as EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag).MenuSettings.Content)[0] as EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings).ConverterType = GetConverterTypeFromSelectedIndex(tscb.SelectedIndex);
            SaveCOMPortContextMenuSettings(ref param_TreeNode);
        }
        #endregion cms_combobox_Pegelwandlertyp

        #region cms__BusUndSchnittstellenEinstellungen_AdditionalDelay
        /// <summary>
        /// Saves the delay when the box loses input focus, then closes the drop-down holding the
        /// box; the box's parent must be a ToolStripDropDownMenu at that time.
        /// </summary>
        private void etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay_TextBoxLeave(object sender, System.EventArgs e)
        {
            TreeNode param_TreeNode = (TreeNode)cms_COMEinstellungen.Tag;
            SaveCOMPortContextMenuSettings(ref param_TreeNode);
            (this.etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.GetCurrentParent() as ToolStripDropDownMenu).Close();
        #endregion cms__BusUndSchnittstellenEinstellungen_AdditionalDelay
        }

        #region cms_SchnittstelleNichtVerwenden
        /// <summary>
        /// Removes the port node from the tree and raises evh_ComPortRemoved with an object[]
        /// holding the node. The node is detached before handlers run, so they receive a node with
        /// no parent.
        /// </summary>
        private void cms_SchnittstelleNichtVerwenden_Click(object sender, EventArgs e)
        {
            TreeNode param_TreeNode = (TreeNode)cms_COMEinstellungen.Tag;
            param_TreeNode.Remove();
            NeedfulThings.Functions.RaiseEvent(evh_ComPortRemoved, (new object[] { param_TreeNode }));
        }
        #endregion cms_SchnittstelleNichtVerwenden


        #endregion cms_ComPortSettings

        #region Events
        /// <summary>
        /// Raised by cms_SchnittstelleNichtVerwenden_Click with the removed node inside an object[]
        /// sender.
        /// </summary>
        public event EventHandler evh_ComPortRemoved;
        /// <summary>
        /// Raised by Clicked_cms_Computer_ComPorts_COMX with the port text inside an object[]
        /// sender.
        /// </summary>
        public event EventHandler evhComPortAdded;
        #endregion Events

        #region initializing cms_COMEnistellungen_Methods

        /// <summary>
        /// Builds the port menu and its bus settings submenu and hooks every handler. The item list
        /// and the converter names depend on the flags and the company name read first.
        /// </summary>
        private void InitializeCOMPortContextMenuStrip()
        {
            string Company = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetEntryAssembly().GetModules()[0].FullyQualifiedName).CompanyName;

            this.cms_COMEinstellungen = new System.Windows.Forms.ContextMenuStrip();
            this.cms_BusUndSchnittstellenEinstellungen = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler = new ToolStripComboBox();
            this.cms_chb_GALRERIOHandmessgeräte = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_chb_EASYBusGeräte = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_chb_TLogg = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_chb_WelvetorRF1 = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_ModuleSuchen = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_SchnittstelleNichtVerwenden = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_Trennlinie1 = new System.Windows.Forms.ToolStripSeparator();
            this.cms_Trennlinie2 = new System.Windows.Forms.ToolStripSeparator();
            this.etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay = new EingabeFelder.ExtendedToolStripTextBox();
            // The Opening handler loads the clicked port's settings before the menu shows.
            this.cms_COMEinstellungen.Opening += new System.ComponentModel.CancelEventHandler(cms_COMEinstellungen_Opening);
            // 
            // cms_COMEinstellungen
            // 
            this.cms_COMEinstellungen.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { cms_chb_EASYBusGeräte, cms_chb_GALRERIOHandmessgeräte });
            // With both flags false, as the constructor leaves them, only the bus and handheld
            // items are added.
            if (this._b_UseTLogg == true)
            {
                this.cms_COMEinstellungen.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { cms_chb_TLogg });
            }
            if (this._b_UseRF1 == true)
            {
                this.cms_COMEinstellungen.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { cms_chb_WelvetorRF1 });
            }

            // Items follow in this order: type items, separator, bus settings, do-not-use,
            // separator, search.
            this.cms_COMEinstellungen.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {cms_Trennlinie1, cms_BusUndSchnittstellenEinstellungen, cms_SchnittstelleNichtVerwenden, cms_Trennlinie2,  cms_ModuleSuchen });
            this.cms_COMEinstellungen.Name = "cms_COMEinstellungen";
            this.cms_COMEinstellungen.Size = new System.Drawing.Size(227, 136);
            // 
            // cms_BusUndSchnittstellenEinstellungen
            // 
            this.cms_BusUndSchnittstellenEinstellungen.DropDownItems.AddRange(new ToolStripItem[] { this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler,this.etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay });
            this.cms_BusUndSchnittstellenEinstellungen.Name = "cms_BusUndSchnittstellenEinstellungen";
            this.cms_BusUndSchnittstellenEinstellungen.Size = new System.Drawing.Size(226, 22);
            this.cms_BusUndSchnittstellenEinstellungen.Text = "cms_BusUndSchnittstellenEinstellungen";
            this.cms_BusUndSchnittstellenEinstellungen.Enabled = true;
            // The converter list starts hidden; only choosing the bus type or loading a bus port
            // shows it.
            this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.Visible = false;

            // 
            // cms_chb_GALRERIOHandmessgeräte
            // 
            this.cms_chb_GALRERIOHandmessgeräte.Checked = false;
            this.cms_chb_GALRERIOHandmessgeräte.Name = "cms_chb_GALRERIOHandmessgeräte";
            this.cms_chb_GALRERIOHandmessgeräte.Size = new System.Drawing.Size(226, 22);
            this.cms_chb_GALRERIOHandmessgeräte.Text = "cms_chb_GALRERIOHandmessgeräte";
            this.cms_chb_GALRERIOHandmessgeräte.Click += new System.EventHandler(this.cms_chb_GALRERIOHandmessgeräte_Click);
            // 
            // cms_chb_EASYBusGeräte
            // 
            this.cms_chb_EASYBusGeräte.Checked = false;
            this.cms_chb_EASYBusGeräte.Name = "cms_chb_EASYBusGeräte";
            this.cms_chb_EASYBusGeräte.Size = new System.Drawing.Size(226, 22);
            this.cms_chb_EASYBusGeräte.Text = "cms_chb_EASYBusGeräte";
            this.cms_chb_EASYBusGeräte.Click += new System.EventHandler(this.cms_chb_EASYBusGeräte_Click);
            // 
            // cms_chb_TLogg
            // 
            this.cms_chb_TLogg.Checked = false;
            this.cms_chb_TLogg.Name = "cms_chb_TLogg";
            this.cms_chb_TLogg.Size = new System.Drawing.Size(226, 22);
            this.cms_chb_TLogg.Text = "cms_chb_TLogg";
            this.cms_chb_TLogg.Click += new System.EventHandler(this.cms_chb_TLogg_Click);
            // 
            // cms_chb_WelvetorRF1
            // 
            this.cms_chb_WelvetorRF1.Checked = false;
            this.cms_chb_WelvetorRF1.Name = "cms_chb_WelvetorRF1";
            this.cms_chb_WelvetorRF1.Size = new System.Drawing.Size(226, 22);
            this.cms_chb_WelvetorRF1.Text = "cms_chb_WelvetorRF1";
            this.cms_chb_WelvetorRF1.Click += new System.EventHandler(this.cms_chb_WelvetorRF1_Click); 

            //ComboBox
            this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.Name = "cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler";
            this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.Size = new System.Drawing.Size(162, 22);
            // The converter names depend on the company name, but both lists share the same index
            // mapping in the two converter functions, so index 1 maps to BUS_DAG30B0 whichever
            // list is shown.
            if (Company.Contains("Nordwind Sensorik AG"))
            {
                this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.Items.AddRange(new object[] {
            "BUS-W",
            "BUS-DAG 30B0",
            "BUS-DAG 20B0"});
            }
            else
            {
                this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.Items.AddRange(new object[] {
            "EBW 1, 3, 64, 240",
            "EB 3000",
            "EB 2000",
            "EBW 64 E"});
            }
            // The first entry is selected before the handler is attached, so this start value does
            // not trigger a save while the strip's Tag holds no node.
            this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.SelectedIndex = 0;
            this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.SelectedIndexChanged += new System.EventHandler(this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler_SelectedIndexChanged);

            //TextBox
            etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.Name = "etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay";
            etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.Size = new System.Drawing.Size(150, 21);
            // The visibility switches are set off and then on; the last value set is the one that
            // holds.
            etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.TextBoxVisible = false;
            etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.CheckBoxVisible = false;
            etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.DescriptionTextVisible = false;
            etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.TextBoxVisible = true;
            etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.DescriptionTextVisible = true;
            etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.Visible = true;
            // Only digits are accepted, which keeps the text parseable by Convert.ToInt16 in
            // SaveCOMPortContextMenuSettings.
            etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.AllowedCharacters = "0123456789";
            etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.TextBoxLeave += new System.EventHandler(this.etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay_TextBoxLeave);
            // 
            // cms_ModuleSuchen
            // 
            this.cms_ModuleSuchen.Name = "cms_ModuleSuchen";
            this.cms_ModuleSuchen.Size = new System.Drawing.Size(226, 22);
            this.cms_ModuleSuchen.Text = "cms_ModuleSuchen";
            this.cms_ModuleSuchen.Enabled = true;
            this.cms_ModuleSuchen.Click += new System.EventHandler(this.cms_ModuleSuchen_Click);
            // 
            // cms_SchnittstelleNichtVerwenden
            // 
            this.cms_SchnittstelleNichtVerwenden.Name = "cms_SchnittstelleNichtVerwenden";
            this.cms_SchnittstelleNichtVerwenden.Size = new System.Drawing.Size(226, 22);
            this.cms_SchnittstelleNichtVerwenden.Text = "cms_SchnittstelleNichtVerwenden";
            this.cms_SchnittstelleNichtVerwenden.Click += new System.EventHandler(this.cms_SchnittstelleNichtVerwenden_Click);
        }

        /// <summary>
        /// Turns a stored converter into a combo index. Round trips: BUS_DAG30B0 gives 1,
        /// BUS_DAG20B0 gives 2, EB3000 gives 3. EBW1, EBW64E and any other value give 0.
        /// </summary>
        private int GetSelectedIndexFromConverterType(EASYBUSCommands.Pegelwandler param_Pegelwandler)
        {
            int returnValue = 0;
            switch (param_Pegelwandler)
            {
                case EASYBUSCommands.Pegelwandler.BUS_DAG20B0:
                    returnValue = 2;
                    break;
                case EASYBUSCommands.Pegelwandler.BUS_DAG30B0:
                    returnValue = 1;
                    break;
                case EASYBUSCommands.Pegelwandler.EBW1:
                    returnValue = 0;
                    break;
                case EASYBUSCommands.Pegelwandler.EBW64E:
                    returnValue = 0;
                    break;
                case EASYBUSCommands.Pegelwandler.EB3000:
                    returnValue = 3;
                    break;
                case EASYBUSCommands.Pegelwandler.BUS_W:
                    returnValue = 4;
                    break;
                default:
                    returnValue = 0;
                    break;
            }
            return returnValue;
        }


        /// <summary>
        /// Turns a combo index back into a converter, the inverse of
        /// GetSelectedIndexFromConverterType. Index 0 and any index not listed give Unbekannt, so a
        /// port saved at index 0 stores Unbekannt and reloads at index 0.
        /// </summary>
        private EASYBUSCommands.Pegelwandler GetConverterTypeFromSelectedIndex(int param_i32_SelectedIndex)
        {
            EASYBUSCommands.Pegelwandler returnValue = EASYBUSCommands.Pegelwandler.Unbekannt;
            switch (param_i32_SelectedIndex)
            {
                case 4:
                    returnValue = EASYBUSCommands.Pegelwandler.BUS_W;
                    break;
                case 2:
                    returnValue = EASYBUSCommands.Pegelwandler.BUS_DAG20B0;
                    break;
                case 1:
                    returnValue = EASYBUSCommands.Pegelwandler.BUS_DAG30B0;
                    break;
                case 3:
                    returnValue = EASYBUSCommands.Pegelwandler.EB3000;
                    break;
                default:
                    returnValue = EASYBUSCommands.Pegelwandler.Unbekannt;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Builds the port tooltip from the stored settings: a one-element array holding the
        /// translated name of the chosen device group, or a fixed message when none is chosen. The
        /// node's tag must hold settings in MenuSettings.Content[0].
        /// </summary>
        private void UpdateToolTipForCOMPortContextMenuSettings(ref TreeNode ref_TreeNode)
        {
            EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag tag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)ref_TreeNode.Tag;
            EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings settings = (EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings)(((object[])tag.MenuSettings.Content))[0];
            tag.ToolTip.Name = "COMPort";
            // Each call replaces the tooltip content, so nothing from an earlier call is kept.
            tag.ToolTip.Content = new object[1];
            string EASYBus = "";
            string GALRERIO = "";

            // Same company check as NameStaticLabels, choosing between the two pairs of label
            // keys.
            string Company = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetEntryAssembly().GetModules()[0].FullyQualifiedName).CompanyName;
            if (Company.Contains("Nordwind Sensorik AG"))
            {
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "cms_chb_KOBUSGeräte", SystemLanguage.ToString(), out EASYBus);
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "cms_chb_KOBOLDHandmessgeräte", SystemLanguage.ToString(), out GALRERIO);
            }
            else
            {
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "cms_chb_EASYBusGeräte", SystemLanguage.ToString(), out EASYBus);
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "cms_chb_GALRERIOHandmessgeräte", SystemLanguage.ToString(), out GALRERIO);

            }

            // The handheld flag is checked first, so it wins if both flags are set; TLogg and RF1
            // ports get the fixed message.
            if(settings.GALRERIO == true)
            {
                ((object[])tag.ToolTip.Content)[0] = GALRERIO;
            }
            else if(settings.EASYBus == true)
            {
                ((object[])tag.ToolTip.Content)[0] = EASYBus;
            }
            else
            {
                ((object[])tag.ToolTip.Content)[0] = "Noch keine Einstellung vorgenommen!";
            }

        }

        /// <summary>
        /// Puts given port settings onto the port node and into the menu controls, creating the
        /// port node first if needed. It sets the controls, builds a settings object from the
        /// arguments, then lets the private Save and Load overloads rewrite the node from the
        /// controls. Errors are logged and rethrown wrapped.
        /// </summary>
        public void SaveCOMPortContextMenuSettings(bool param_b_EASYBus, bool param_b_GALRERIO, bool param_b_TLogg, bool param_b_RF1, short param_i16_AdditionalDelay, short param_i16_ConverterType, string param_str_ComPortNameAndNumber, short param_i16_BaudRate)
        {
            try
            {
                //Zur Sicherheit wird schon mal der Knoten angelegt, falls es diesen noch nicht geben sollte.
                this.AddComPort(param_str_ComPortNameAndNumber);

                // Find searches the whole tree and must return exactly one node; otherwise nothing
                // is stored.
                TreeNode[] tn = this.Nodes.Find(param_str_ComPortNameAndNumber, true);
                if (tn.Length == 1)
                {
                    etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.Text = param_i16_AdditionalDelay.ToString();
                    // The converter code arrives as a short and is turned into the enum before
                    // use.
                    EASYBUSCommands.Pegelwandler Pegelwandler = NeedfulThings.Conversions.NumToEnum<EASYBUSCommands.Pegelwandler>(param_i16_ConverterType);
                    // The handler is detached while the index is set, so no save fires for
                    // whatever node sits in cms_COMEinstellungen.Tag at that moment.
                    cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.SelectedIndexChanged -= new System.EventHandler(this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler_SelectedIndexChanged);
                    cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.SelectedIndex = GetSelectedIndexFromConverterType(Pegelwandler);
                    cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.SelectedIndexChanged += new System.EventHandler(this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler_SelectedIndexChanged);
               
                    cms_chb_EASYBusGeräte.Checked = param_b_EASYBus;
                    cms_chb_GALRERIOHandmessgeräte.Checked = param_b_GALRERIO;
                    cms_chb_TLogg.Checked = param_b_TLogg;

                    EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag CurrentTag = null;

                    // An existing tag is reused, so module data stored in it is kept.
                    if (tn[0].Tag != null)
                    {
                        CurrentTag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tn[0].Tag;
                        
                    }

                    // A new tag gets its MenuSettings name and a one-element content array ready
                    // for the settings.
                    if (CurrentTag == null)
                    {
                        CurrentTag = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag();
                        CurrentTag.MenuSettings.Name = "COMPortContextMenuSettings";
                        CurrentTag.MenuSettings.Content = new object[1];
                    }

                    // Only this object carries BaudRate; the menu has no control for it.
                    EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings Settings = new EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings();
                    Settings.EASYBus = param_b_EASYBus;
                    Settings.GALRERIO = param_b_GALRERIO;
                    Settings.TLogg = param_b_TLogg;
                    Settings.RF1 = param_b_RF1;
                    Settings.AdditionalDelay = param_i16_AdditionalDelay;
                    Settings.ConverterType = Pegelwandler;
                    Settings.BaudRate = param_i16_BaudRate;

                    ((object[])CurrentTag.MenuSettings.Content)[0] = Settings;
                    tn[0].Tag = CurrentTag;
            
                    // The private overload replaces this object with one read back from the menu
                    // controls, so the node ends up with the control states set above; values the
                    // controls do not hold take that new object's defaults.
                    this.SaveCOMPortContextMenuSettings(ref tn[0]);

                    // Loading again syncs every control and the tooltip with what was just stored.
                    this.LoadCOMPortContextMenuSettings(ref tn[0]);
                    
                }
            }
            catch (Exception ex)
            {


                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex, EventLogEntryType.Error);

                throw new Exception(ErrorWhere + " failed...\n" + this.GetType().Assembly.FullName.ToString(), ex);
            }
        }

        /// <summary>
        /// Reads the port menu controls into a new settings object and stores it on the node,
        /// creating a tag when the node has none. When the tag is null, the controls are first
        /// reset to defaults, so a new port starts with nothing chosen rather than with the last
        /// opened port's values.
        /// </summary>
        private void SaveCOMPortContextMenuSettings(ref TreeNode ref_TreeNode)
        {
            if (ref_TreeNode.Tag == null)
            {
                cms_ModuleSuchen.Enabled = false;
                cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.Visible = false;
                cms_chb_EASYBusGeräte.Checked = false;
                cms_chb_GALRERIOHandmessgeräte.Checked = false;
                cms_chb_TLogg.Checked = false;
                cms_chb_WelvetorRF1.Checked = false;
                // The handler is detached around the index reset so it cannot start a second save
                // for this node.
                cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.SelectedIndexChanged -= new System.EventHandler(this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler_SelectedIndexChanged);
                cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.SelectedIndex = 0;
                cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.SelectedIndexChanged += new System.EventHandler(this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler_SelectedIndexChanged);
                etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.Text = "0";
            }

            EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings Settings = new EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings();
            Settings.EASYBus = this.cms_chb_EASYBusGeräte.Checked;
            Settings.GALRERIO = this.cms_chb_GALRERIOHandmessgeräte.Checked;
            Settings.TLogg = this.cms_chb_TLogg.Checked;
            Settings.RF1 = this.cms_chb_WelvetorRF1.Checked;
            // The converter comes from the combo index through GetConverterTypeFromSelectedIndex,
            // so index 0 stores Unbekannt.
            Settings.ConverterType = GetConverterTypeFromSelectedIndex(this.cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.SelectedIndex);
            // The delay text must hold a whole number from 0 to 32767; empty text makes
            // Convert.ToInt16 throw a FormatException and larger numbers an OverflowException.
            Settings.AdditionalDelay = Convert.ToInt16(etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.Text);

            EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag CurrentTag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)ref_TreeNode.Tag;
            if (CurrentTag == null)
            {
                CurrentTag = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag();

            }
            // Name and content are set on every save, so whatever MenuSettings held before is
            // replaced by this one-element array.
            CurrentTag.MenuSettings.Name = "COMPortContextMenuSettings";
            CurrentTag.MenuSettings.Content = new object[1];

            ((object[])CurrentTag.MenuSettings.Content)[0] = Settings;
            ref_TreeNode.Tag = CurrentTag;
            // The tooltip is rebuilt right away so hovering shows the new choice.
            UpdateToolTipForCOMPortContextMenuSettings(ref ref_TreeNode);

        }

        /// <summary>
        /// Copies a port node's stored settings into the menu controls. Controls are reset first,
        /// so values from a previously opened port never remain. A node with no tag gets default
        /// settings stored through SaveCOMPortContextMenuSettings, and the tooltip is rebuilt at
        /// the end. Errors are logged and rethrown wrapped.
        /// </summary>
        private void LoadCOMPortContextMenuSettings(ref TreeNode ref_TreeNode)
        {
            try
            {
                cms_ModuleSuchen.Enabled = false;
                cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.Visible = false;
                cms_chb_EASYBusGeräte.Checked = false;
                cms_chb_GALRERIOHandmessgeräte.Checked = false;
                cms_chb_TLogg.Checked = false;
                etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.Text = "0";
                if (ref_TreeNode != null)
                {
                    if (ref_TreeNode.Tag != null)
                    {
                        // The tag must be a cl_Tag whose MenuSettings.Content is an object[]
                        // holding port settings at index 0; other tags make the casts throw.
                        EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings Settings = (EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings)(((object[])((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)ref_TreeNode.Tag).MenuSettings.Content))[0];
                        cms_chb_EASYBusGeräte.Checked = Settings.EASYBus;
                        if (cms_chb_EASYBusGeräte.Checked == true)
                        {
                            cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.Visible = true;
                            // The converter index is applied only for bus ports, the only type
                            // with a visible converter list.
                            cms_cb_BusUndSchnittstellenEinstellungen_Pegelwandler.SelectedIndex = GetSelectedIndexFromConverterType(Settings.ConverterType);
                        }
                        cms_chb_GALRERIOHandmessgeräte.Checked = Settings.GALRERIO;
                        // Searching is enabled as soon as any type is checked; each type check
                        // below can enable it on its own.
                        if ((cms_chb_EASYBusGeräte.Checked == true) || (cms_chb_GALRERIOHandmessgeräte.Checked == true))
                        {
                            cms_ModuleSuchen.Enabled = true;
                        }
                        cms_chb_TLogg.Checked = Settings.TLogg;
                        if (cms_chb_TLogg.Checked == true)
                        {
                            cms_ModuleSuchen.Enabled = true;
                        }
                        cms_chb_WelvetorRF1.Checked = Settings.RF1;
                        if (cms_chb_WelvetorRF1.Checked == true)
                        {
                            cms_ModuleSuchen.Enabled = true;
                        }
                        etstb_BusUndSchnittstellenEinstellungen_AdditionalDelay.Text = Settings.AdditionalDelay.ToString();

                    }
                    else
                    {
                        // With no tag, the private Save reads the just-reset controls, so the node
                        // receives default settings.
                        this.SaveCOMPortContextMenuSettings(ref ref_TreeNode);
                    }
                }
                // Runs for both branches; with a null node it would fail on the tag access and be
                // reported by the catch.
                UpdateToolTipForCOMPortContextMenuSettings(ref ref_TreeNode);
            }
            catch (Exception ex)
            {


                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex,  EventLogEntryType.Error);

                throw new Exception(ErrorWhere + " failed...\n" + this.GetType().Assembly.FullName.ToString(), ex);
            }
        }

        /// <summary>
        /// Cancels the port menu when disabled. Otherwise it takes the selected node, which
        /// OnNodeMouseClick has set just before, stores it in the strip's Tag for every item
        /// handler, and loads its settings into the controls.
        /// </summary>
        private void cms_COMEinstellungen_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (b_DisableComPortContextMenu == true)
            {
                e.Cancel = true;
            }
            else
            {

                TreeNode param_TreeNode = (TreeNode)this.SelectedNode;




                ((ContextMenuStrip)sender).Tag = param_TreeNode;
                LoadCOMPortContextMenuSettings(ref param_TreeNode);
            }
        }
        #endregion initializing cms_COMEnistellungen_Methods

        #endregion cms_Methods
        #region cms_Modul_Methods

        #region cms_UseInRecording
        /// <summary>
        /// Toggles a module's recording flag after a limit check. CheckOnClick has flipped the item
        /// before Click, so b_Enabled is the new state. Example with the default limit of 20: with
        /// nineteen modules flagged, checking a twentieth passes and is saved; with twenty flagged,
        /// checking one more shows the too-many-modules message and nothing is saved. Errors are
        /// logged without being rethrown.
        /// </summary>
        private void cms_UseInRecording_Click(object sender, System.EventArgs e)
        {
            try
            {

                bool b_Enabled = false;
                // The node comes from the static field set by OnNodeMouseClick, not from the
                // strip's Tag.
                TreeNode param_TreeNode = (TreeNode)SelectedTreeNode;

                ToolStripMenuItem tscmi = sender as ToolStripMenuItem;
                if (tscmi != null)
                {
                    b_Enabled = tscmi.Checked;
                }
                // The single & evaluates both sides, so IsModuleCountExceeded recounts the tree on
                // every click, also when unchecking.
                if (this.IsModuleCountExceeded() & b_Enabled == true)
                {
                    EASYBUSFunctions.ErrorReport.ShowMessageBox(EASYBUSFunctions.ErrorReport.ProgrammErrors.ZuVieleModuleAusgewählt, new string[] { this.priv_i16_MaximumModuleCount.ToString() });

                }
                else
                {
                    if (param_TreeNode != null)
                    {
                        // Save first, so the event handlers see the updated flag in the node's
                        // tag.
                        this.SaveModuleContextMenuSettings(ref param_TreeNode);

                        // Listeners receive the node and its cl_Tag inside an object[] sender.
                        EBS20MGlobals.Globals.RaiseEvent(evh_IncludeModuleInActualRecord, (new object[] { param_TreeNode, (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)param_TreeNode.Tag }));

                    }
                }
            }
            catch (Exception ex)
            {

                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();


                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex, EventLogEntryType.Error);

            }

            // Adding a module view is only offered during a recording and only for a module that
            // is part of it.
            if (_b_RecordIsRunning)
            {
                if (this.cms_UseInRecording.Checked)
                {
                    this.cms_AddModuleView.Enabled = true;
                }
                else
                {
                    this.cms_AddModuleView.Enabled = false;
                }
            }
            else
            {
                this.cms_AddModuleView.Enabled = false;
            }
            // Refresh repaints the tree so DrawNode updates the recording markers at once.
            this.Refresh();
        }
        #endregion cms_UseInRecording

        #region cms_AddModuleView
        /// <summary>
        /// Raises evh_ModuleClicked with a null sender, so handlers get no node from this call.
        /// </summary>
        private void cms_AddModuleView_Click(Object sender, EventArgs e)
        {

            NeedfulThings.Functions.RaiseEvent(evh_ModuleClicked, (object[])null);



        }

        #region Events
        public event EventHandler evh_ModuleClicked;
        #endregion Events
        
        #endregion cms_AddModuleView

        #region initializing cms_Modul_Methods
        /// <summary>
        /// Builds the module menu: recording check item, cycle-time box and add-view item, plus the
        /// handlers for painting and for the box.
        /// </summary>
        private void InitializeModuleContextMenuStrip()
        {

            //ContextMenu cms_Modul 
            this.cms_Modul = new System.Windows.Forms.ContextMenuStrip();
            this.cms_UseInRecording = new System.Windows.Forms.ToolStripMenuItem();
            this.cms_AddModuleView = new System.Windows.Forms.ToolStripMenuItem();
            this.cmtb_ModuleCycleTime = new System.Windows.Forms.ToolStripTextBox();
            //
            //cms_Modul
            //
            this.cms_Modul.Items.AddRange(new ToolStripItem[] { this.cms_UseInRecording, this.cmtb_ModuleCycleTime, this.cms_AddModuleView });
            this.cms_Modul.Name = "cms_Modul";
            this.cms_Modul.Size = new System.Drawing.Size(221, 71);
            //
            //cms_UseInRecording 
            //
            this.cms_UseInRecording.Name = "cms_UseInRecording";
            this.cms_UseInRecording.Size = new System.Drawing.Size(185, 22);
            this.cms_UseInRecording.Text = "cms_UseInRecording";
            // CheckOnClick makes the check flip before cms_UseInRecording_Click runs, which that
            // handler relies on.
            this.cms_UseInRecording.CheckOnClick = true;
            this.cms_UseInRecording.Checked = false;
            this.cms_UseInRecording.Click += new EventHandler(cms_UseInRecording_Click);
            //
            //cms_AddModuleView 
            //
            this.cms_AddModuleView.Name = "cms_AddModuleView";
            this.cms_AddModuleView.Size = new System.Drawing.Size(185, 22);
            this.cms_AddModuleView.Text = "cms_AddModuleView";
            this.cms_AddModuleView.CheckOnClick = false;
            this.cms_AddModuleView.Checked = false;
            this.cms_AddModuleView.Click += new EventHandler(cms_AddModuleView_Click);
            //
            //cmtb_ModuleCycleTime
            //
            this.cmtb_ModuleCycleTime.Name = "cmtb_ModuleCycleTime";
            this.cmtb_ModuleCycleTime.Size = new System.Drawing.Size(50, 21);
            // "2500" has no unit, so cmtb_ModuleCycleTime_LostFocus reads it as milliseconds and
            // appends " ms".
            this.cmtb_ModuleCycleTime.Text = "2500";

            //
            //cms_Modul
            //
            this.cms_Modul.Opening += new CancelEventHandler(cms_Modul_Opening);
            // The strip's Paint draws the translated cycle-time label beside the box, since a
            // ToolStripTextBox has no label of its own.
            this.cms_Modul.Paint += new PaintEventHandler(cms_Modul_Paint);
            //
            //cmtb_ModuleCycleTime
            //
            this.cmtb_ModuleCycleTime.TextChanged += new EventHandler(cmtb_ModuleCycleTime_TextChanged);
            // Leave and TextChanged have empty handlers; all parsing happens in LostFocus.
            this.cmtb_ModuleCycleTime.Leave += new EventHandler(cmtb_ModuleCycleTime_Leave);
            this.cmtb_ModuleCycleTime.LostFocus += new EventHandler(cmtb_ModuleCycleTime_LostFocus);
            this.cmtb_ModuleCycleTime.KeyPress += new KeyPressEventHandler(cmtb_ModuleCycleTime_KeyPress);
            
        }

        /// <summary>
        /// Draws the cycle-time label 3 pixels right of the text box, centered on the box height.
        /// Example: box top 30 and height 21 with a font height of 13 gives y = 30 + (21 - 13) / 2
        /// = 34. The label is looked up in the XML file on every paint.
        /// </summary>
        private void cms_Modul_Paint(object sender, PaintEventArgs e)
        {
            string label_text = "";
            XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "Zykluszeit", SystemLanguage.ToString(), out label_text);
            int ytr = cmtb_ModuleCycleTime.Bounds.Top;
            int ytrH = cmtb_ModuleCycleTime.Bounds.Height;
            float xtr = cmtb_ModuleCycleTime.Bounds.Left + cmtb_ModuleCycleTime.Width + 3;
            Font stringFont = new Font(cmtb_ModuleCycleTime.Font, FontStyle.Regular);
            Brush textcolor = new SolidBrush(Color.FromKnownColor(KnownColor.Black));
            // While recording, the box is disabled by LoadModuleContextMenuSettings, and the gray
            // label matches that.
            if (this._b_RecordIsRunning)
            {
                textcolor = new SolidBrush(Color.FromKnownColor(KnownColor.GrayText));
            }
            float stringLength = e.Graphics.MeasureString(label_text, stringFont).Width;

            e.Graphics.DrawString(label_text, stringFont, textcolor, new PointF(xtr, ytr + ((ytrH - stringFont.Height) / 2)));

            

        }

        /// <summary>
        /// Shapes typing so that number and unit end up separated by one space, which the parser in
        /// LostFocus splits on. Digits and backspace pass unchanged; the first other character
        /// appends a space before it is inserted.
        /// </summary>
        private void cmtb_ModuleCycleTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Plus and minus are replaced with a line-feed character, which then runs through the
            // non-digit rules below.
            if (e.KeyChar == Convert.ToChar("-") || e.KeyChar == Convert.ToChar("+"))
            {
                e.KeyChar = Convert.ToChar("\n");
            }
            // Enter is marked handled so it is not inserted into the box.
            if (e.KeyChar == '\r') // enter
            {
                e.Handled = true;
            }
            else
            {
                if (e.KeyChar != '\b')
                {
                    ToolStripTextBox tsmi = sender as ToolStripTextBox;
                    // First non-digit key: when the text has no space yet, a space is appended and
                    // the caret moved to the end, so typing "m" after "2500" gives "2500 m".
                    if (!"0123456789".Contains(e.KeyChar.ToString()))
                    {
                        if (tsmi.Text.Contains(" ") == false)
                        {
                            if (! (e.KeyChar.ToString() == " "))
                            {
                                // The system decimal separator does not start the unit, so "2,5"
                                // stays one number.
                                if (! (e.KeyChar.ToString() == NeedfulThings.SystemInfo.DecimalPointSeperator))
                                {
                                    tsmi.Text = tsmi.Text + " ";
                                    tsmi.SelectionStart = tsmi.Text.Length;
                                }
                            }
                        }
                        else
                        {
                            // Once the text has a space, a further space key is replaced with a
                            // line-feed character.
                            if (e.KeyChar.ToString() == " ") e.KeyChar = Convert.ToChar("\n");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Kept so each focus loss can dispose the previous balloon tooltip before creating a new
        /// one.
        /// </summary>
        private ToolTip priv_tt_CycleTimeToolTip = null;

        /// <summary>
        /// Parses, rounds and stores the module's cycle time when the box loses focus. Steps: trim
        /// the text, split number and unit, turn the unit into a millisecond factor, convert, round
        /// to whole seconds with a 500 ms floor, store on the tag, and report any change with a
        /// message and a balloon. Invalid or overflowing input falls back to 2.5 s. Errors inside
        /// the try are logged and the method continues with the tooltip part.
        /// </summary>
        private void cmtb_ModuleCycleTime_LostFocus(object sender, EventArgs e)
        {
            ToolStripTextBox tsmi = (ToolStripTextBox)sender;
            TimeSpan tspan;
            TimeSpan tspan_InModuleSingleton;
            TreeNode param_TreeNode = SelectedTreeNode;
            // These two lines run before the try, so a null SelectedTreeNode or a node without a
            // cl_Tag throws out of the handler.
            EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag tag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)(param_TreeNode.Tag);
            string actual_StringID = "";
            try
            {
                tsmi.Text = tsmi.Text.Trim();

                string temp = ((System.Windows.Forms.ToolStripTextBox)sender).Text;

                // Empty input is replaced by 2.5 s, written with the system decimal separator, and
                // a message tells the user.
                if ((temp == null) || (temp == ""))
                {
                    ((System.Windows.Forms.ToolStripTextBox)sender).Text = "2" + NeedfulThings.SystemInfo.DecimalPointSeperator + "5 s";
                    temp = ((System.Windows.Forms.ToolStripTextBox)sender).Text;
                    EASYBUSFunctions.ErrorReport.ShowMessageBox("ZyklusZeitWurdeGeändert", new string[] { "0 ms", "2,5 ms" });
                }
                actual_StringID = tsmi.Text;

                // When no space exists, one is inserted before the first character that is neither
                // a digit nor the decimal separator. Example: "2500ms" becomes "2500 ms"; an
                // all-digit text is left unchanged.
                if (actual_StringID.Contains(" ") == false)
                {
                    for (int i = 0; i < actual_StringID.Length; i++)
                    {
                        string ac = actual_StringID[i].ToString();
                        if (ac != NeedfulThings.SystemInfo.DecimalPointSeperator)
                        {
                            bool seperated = false;
                            try
                            {
                                // Convert.ToInt32 on a single character throws for a non-digit,
                                // and that exception marks where the unit starts.
                                Convert.ToInt32(ac);
                            }
                            catch
                            {
                                actual_StringID = actual_StringID.Insert(i, " ");
                                seperated = true;
                            }
                            if (seperated == true)
                            {
                                break;
                            }
                        }
                    }
                    tsmi.Text = actual_StringID;
                }

                double faktor = 1;
                // The first matching unit wins, so order matters: "ms" is tested before "m", and
                // "h" before "m", so "min" lands on minutes. Factors in milliseconds are 1 for ms,
                // 3,600,000 for hours, 60,000 for minutes, 86,400,000 for days and 1000 for
                // seconds.
                if (actual_StringID.Contains("ms") || actual_StringID.Contains("MS") || actual_StringID.Contains("msek") || actual_StringID.Contains("MSek")
                    || actual_StringID.Contains("mSekunde") || actual_StringID.Contains("msec") || actual_StringID.Contains("MSec") || actual_StringID.Contains("mSecond"))
                {
                    faktor = 1;
                }
                else if (actual_StringID.Contains("h") || actual_StringID.Contains("std")
                    || actual_StringID.Contains("Stunde") || actual_StringID.Contains("hour"))
                {
                    faktor = 1000 * 3600;
                }
                else if (actual_StringID.Contains("m") || actual_StringID.Contains("M") || actual_StringID.Contains("min")
                    || actual_StringID.Contains("Min") || actual_StringID.Contains("minute") || actual_StringID.Contains("Minute"))
                {
                    faktor = 60 * 1000;
                }
                else if (actual_StringID.Contains("d") || actual_StringID.Contains("D") ||
                    actual_StringID.Contains("t") || actual_StringID.Contains("T")
                    || actual_StringID.Contains("Tag") || actual_StringID.Contains("tag") || actual_StringID.Contains("day") || actual_StringID.Contains("Day"))
                {
                    faktor = 24 * 60 * 60 * 1000;
                }
                else if (actual_StringID.Contains("s") || actual_StringID.Contains("S") || actual_StringID.Contains("sek") || actual_StringID.Contains("Sek")
                    || actual_StringID.Contains("Sekunde") || actual_StringID.Contains("sec") || actual_StringID.Contains("Sec") || actual_StringID.Contains("Second"))
                {
                    faktor = 1000;
                }
                else
                {
                    // No unit found: anything after a space is dropped and " ms" appended, so
                    // "2500" becomes "2500 ms" with factor 1.
                    if(tsmi.Text.Contains(" "))
                    {
                        tsmi.Text = tsmi.Text.Remove(tsmi.Text.IndexOf(" "));
                    }

                    tsmi.Text = tsmi.Text + " ms";
                    faktor = 1;

                }


                string mystring;
                try
                {
                    // The number is the text before the first space; with no space IndexOf gives
                    // -1, Remove throws, and the default of 2500 is used.
                    mystring = tsmi.Text.Remove(tsmi.Text.IndexOf(" "));
                }
                catch
                {
                    EASYBUSFunctions.ErrorReport.ShowMessageBox("ZyklusZeitWurdeGeändert", new string[] { ((System.Windows.Forms.ToolStripTextBox)sender).Text, "2,5 s" }); 
                    ((System.Windows.Forms.ToolStripTextBox)sender).Text = "2" + NeedfulThings.SystemInfo.DecimalPointSeperator + "5 s";
                    temp = ((System.Windows.Forms.ToolStripTextBox)sender).Text;
                    mystring = "2500";
                }
                // Both '.' and ',' become the system separator, so "2.5" and "2,5" parse alike.
                mystring = mystring.Replace(".", NeedfulThings.SystemInfo.DecimalPointSeperator);
                mystring = mystring.Replace(",", NeedfulThings.SystemInfo.DecimalPointSeperator);
                // Example: "1,5 min" gives 1.5 × 60,000 = 90,000 ms. Text that is not a number
                // throws here and is reported by the outer catch.
                double x_double = Convert.ToDouble(mystring) * faktor;
                try
                {
                    // Convert.ToInt32 throws an OverflowException past Int32.MaxValue
                    // milliseconds, about 24.8 days; the value then falls back to 2500.
                    Convert.ToInt32(x_double);
                }
                catch (Exception)
                {
                    EASYBUSFunctions.ErrorReport.ShowMessageBox("ZyklusZeitWurdeGeändert", new string[] { ((System.Windows.Forms.ToolStripTextBox)sender).Text, "2,5 s" }); 
                    ((System.Windows.Forms.ToolStripTextBox)sender).Text = "2" + NeedfulThings.SystemInfo.DecimalPointSeperator + "5 s";  
                    temp = ((System.Windows.Forms.ToolStripTextBox)sender).Text;
                    x_double = 2500;
                    mystring = "2500"; 

                }
                tspan = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(x_double));
                double x_rounded = tspan.TotalMilliseconds;
                // Rounds by the milliseconds part of the span: exactly 500 is kept, less is
                // dropped, more rounds up to the next second. Examples: 1200 gives 1000, 1700
                // gives 2000, 2500 stays 2500, and 300 drops to 0 and is lifted to the 500 floor.
                if (tspan.Milliseconds != 500)
                {
                    if (tspan.Milliseconds < 500)
                    {
                        x_rounded = x_rounded - tspan.Milliseconds;
                        if (x_rounded < 500)
                        {
                            x_rounded = 500;
                        }

                    }
                    else
                    {
                        x_rounded = x_rounded + 1000 - tspan.Milliseconds;
                    }
                }
                // Rounding up can cross the Int32 range again, so it is checked once more.
                try
                {
                    Convert.ToInt32(x_rounded);
                }
                catch (Exception)
                {
                    EASYBUSFunctions.ErrorReport.ShowMessageBox("ZyklusZeitWurdeGeändert", new string[] { ((System.Windows.Forms.ToolStripTextBox)sender).Text, "2,5 ms" }); 
                    ((System.Windows.Forms.ToolStripTextBox)sender).Text = "2" + NeedfulThings.SystemInfo.DecimalPointSeperator + "5 ms" ; 
                    temp = ((System.Windows.Forms.ToolStripTextBox)sender).Text;
                    x_double = 2500;
                    mystring = "2500";
                    

                }
                tspan_InModuleSingleton = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(x_rounded));


                // The stored cycle time is the rounded value in whole milliseconds.
                tag.ModuleProperties.CycleTime = Convert.ToInt32(tspan_InModuleSingleton.TotalMilliseconds);
                // Saving also applies the recording check and passes the cycle time to child nodes
                // of a container.
                SaveModuleContextMenuSettings(ref param_TreeNode);



                // Formats the entered and the rounded value with the largest unit whose total
                // exceeds 1. Example: 1200 ms gives 1.2 s for the entry, while the rounded 1000 ms
                // has exactly 1 second, not more, so it is shown as "1000 ms"; the texts differ
                // and the user is told.
                actual_StringID = "";
                if (tspan.TotalDays > 1)
                {
                    actual_StringID = Math.Round(tspan.TotalDays, 2) + " d";
                }
                else
                {
                    if (tspan.TotalHours > 1)
                    {
                        actual_StringID = Math.Round(tspan.TotalHours, 2) + " h";
                    }
                    else
                    {
                        if (tspan.TotalMinutes > 1)
                        {
                            actual_StringID = Math.Round(tspan.TotalMinutes, 2) + " min";
                        }
                        else
                        {
                            if (tspan.TotalSeconds > 1)
                            {
                                actual_StringID = Math.Round(tspan.TotalSeconds, 2) + " s";
                            }
                            else
                            {
                                if (tspan.TotalMilliseconds > 1)
                                {
                                    actual_StringID = Math.Round(tspan.TotalMilliseconds, 2) + " ms";
                                }
                            }
                        }
                    }

                }
                string new_text = "";
                if (tspan_InModuleSingleton.TotalDays > 1)
                {

                    new_text = Math.Round(tspan_InModuleSingleton.TotalDays, 2) + " d";
                }
                else
                {
                    if (tspan_InModuleSingleton.TotalHours > 1)
                    {

                        new_text = Math.Round(tspan_InModuleSingleton.TotalHours, 2) + " h";
                    }
                    else
                    {
                        if (tspan_InModuleSingleton.TotalMinutes > 1)
                        {

                            new_text = Math.Round(tspan_InModuleSingleton.TotalMinutes, 2) + " min";
                        }
                        else
                        {
                            if (tspan_InModuleSingleton.TotalSeconds > 1)
                            {

                                new_text = Math.Round(tspan_InModuleSingleton.TotalSeconds, 2) + " s";
                            }
                            else
                            {
                                if (tspan_InModuleSingleton.TotalMilliseconds > 1)
                                {

                                    // Whole milliseconds here, while the other two formattings
                                    // keep two decimals.
                                    new_text = Math.Round(tspan_InModuleSingleton.TotalMilliseconds, 0) + " ms";
                                }
                            }
                        }
                    }
                }
                // The message shows the box text and the rounded text; actual_StringID then takes
                // the rounded text for the comparison further down.
                if (actual_StringID != new_text)
                {
                    EASYBUSFunctions.ErrorReport.ShowMessageBox("ZyklusZeitWurdeGeändert", new string[] { ((System.Windows.Forms.ToolStripTextBox)sender).Text, new_text }); 
                    actual_StringID = new_text;
                    tspan = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(tag.ModuleProperties.CycleTime));
                }

            }
            catch (Exception ex)
            {

                // Parse errors are logged but not rethrown, so the tooltip part below still runs
                // with whatever is stored on the tag.
                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();
                


                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex, EventLogEntryType.Error);

            }


            // Only one balloon tooltip object is alive at a time.
            if (this.priv_tt_CycleTimeToolTip != null)
                this.priv_tt_CycleTimeToolTip.Dispose();

            ToolTip myToolTipwithCursor = new ToolTip();
            this.priv_tt_CycleTimeToolTip = myToolTipwithCursor;
            myToolTipwithCursor.IsBalloon = true;
            myToolTipwithCursor.UseAnimation = true;
            myToolTipwithCursor.UseFading = true;
            myToolTipwithCursor.ToolTipIcon = ToolTipIcon.Info;
            myToolTipwithCursor.ToolTipTitle = "";
            myToolTipwithCursor.ShowAlways = true;

            string translated = "";
            XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "Zykluszeit", SystemLanguage.ToString(), out translated);
            string new_text_real = "";

            // The final text is formatted from the stored CycleTime, so it reflects what the tag
            // really holds.
            TimeSpan tspan_finalResult = new TimeSpan(0, 0, 0, 0, (int)tag.ModuleProperties.CycleTime);
            if (tspan_finalResult.TotalDays > 1)
            {

                new_text_real = Math.Round(tspan_finalResult.TotalDays, 2).ToString() + " d";
            }
            else
            {
                if (tspan_finalResult.TotalHours > 1)
                {

                    new_text_real = Math.Round(tspan_finalResult.TotalHours, 2).ToString() + " h";
                }
                else
                {
                    if (tspan_finalResult.TotalMinutes > 1)
                    {

                        new_text_real = Math.Round(tspan_finalResult.TotalMinutes, 2).ToString() + " min";
                    }
                    else
                    {
                        if (tspan_finalResult.TotalSeconds > 1)
                        {

                            new_text_real = Math.Round(tspan_finalResult.TotalSeconds, 2).ToString() + " s";
                        }
                        else
                        {
                            if (tspan_finalResult.TotalMilliseconds > 1)
                            {
                                new_text_real = Math.Round(tspan_finalResult.TotalMilliseconds, 2).ToString() + " ms";
                            }
                        }
                    }
                }
            }

            // After the earlier comparison actual_StringID normally already equals this text, so
            // the balloon appears only when the two formattings of the stored value disagree or
            // the parse stopped early.
            if (new_text_real != actual_StringID)
            {
                EASYBUSFunctions.ErrorReport.ShowMessageBox("ZyklusZeitWurdeGeändert", new string[] { actual_StringID, new_text_real }); 

                actual_StringID = new_text_real;

                string titlePosition_text = translated + ": " + tag.ModuleProperties.CycleTime + " ms";

                // The balloon is placed at the top-left of the strip holding the box, converted
                // into this tree's client coordinates, and shown on the parent control for 1500
                // ms.
                int titlePosition_X = tsmi.Owner.Left;
                int titlePosition_Y = tsmi.Owner.Top;

                Point newMousePosition = this.PointToClient(new Point(titlePosition_X, titlePosition_Y));

                int titleDuration = 1500;
                myToolTipwithCursor.ToolTipTitle = translated;
                myToolTipwithCursor.SetToolTip(this.Parent, titlePosition_text);
                myToolTipwithCursor.Show(titlePosition_text, (IWin32Window)this.Parent, newMousePosition, titleDuration);
            }
            // A container passes its cycle time to every child, then saves again so child flags
            // follow as well.
            if (param_TreeNode.Nodes.Count > 0)
            {
                foreach (TreeNode tn in param_TreeNode.Nodes)
                {
                    (tn.Tag as EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag).ModuleProperties.CycleTime = tag.ModuleProperties.CycleTime;
                }
                this.SaveModuleContextMenuSettings(ref param_TreeNode);
            }

        }

        private void cmtb_ModuleCycleTime_Leave(object sender, EventArgs e)
        {

        }

        private void cmtb_ModuleCycleTime_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Picks the node the module menu edits: the current selection, or the last clicked node
        /// when nothing is selected. It stores the node in the strip's Tag and loads its settings
        /// into the controls. The position set here is overwritten by cms_Opened, which runs after
        /// the strip has opened.
        /// </summary>
        private void cms_Modul_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Point mousepos = Control.MousePosition;
            TreeNode param_TreeNode = this.SelectedNode;
            if (param_TreeNode == null)
            {
                param_TreeNode = SelectedTreeNode;
            }
            if (param_TreeNode != null)
            {
                ((ContextMenuStrip)sender).Tag = param_TreeNode;
                LoadModuleContextMenuSettings(ref param_TreeNode);
                ((ContextMenuStrip)sender).Left = mousepos.X + 150;
                ((ContextMenuStrip)sender).Top = mousepos.Y + 150;
            }

        }

        #endregion initializing cms_Modul_Methods

        private void UpdateToolTipForModuleContextMenuSettings(ref TreeNode ref_TreeNode)
        {

        }

        /// <summary>
        /// Writes the recording check and cycle time from the module menu onto a node, its children
        /// and its container. A node without a cl_Tag is left untouched. Children are flagged only
        /// while the running count is below the limit, but cleared always. Example with limit 20
        /// and a count of 18: checking a container with three children flags two of them, raising
        /// the count to 20, and skips the third. The count never goes below zero.
        /// </summary>
        private void SaveModuleContextMenuSettings(ref TreeNode ref_TreeNode)
        {
            EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag CurrentTag = ref_TreeNode.Tag as EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag;
            if (CurrentTag != null)
            {
                if (CurrentTag.ModuleProperties == null)
                {
                    CurrentTag.ModuleProperties = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag.cl_ModuleProperties();
                }
                CurrentTag.ModuleProperties.UseModuleInRecording = this.cms_UseInRecording.Checked;
                // The parent's cycle time is copied to each child it changes.
                double cycleTime = CurrentTag.ModuleProperties.CycleTime;
                if (ref_TreeNode.Nodes.Count > 0)
                {
                    foreach (TreeNode tn in ref_TreeNode.Nodes)
                    {
                        // Checking needs room below the limit; unchecking always passes.
                        if ((priv_i16_SelectedModules < priv_i16_MaximumModuleCount && this.cms_UseInRecording.Checked == true) || this.cms_UseInRecording.Checked == false)
                        {
                            ((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tn.Tag).ModuleProperties.UseModuleInRecording = this.cms_UseInRecording.Checked;
                            ((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tn.Tag).ModuleProperties.CycleTime = cycleTime;
                            if (this.cms_UseInRecording.Checked == true)
                            {
                                priv_i16_SelectedModules++;
                            }
                            else
                            {
                                priv_i16_SelectedModules--;
                                if (priv_i16_SelectedModules < 0)
                                {
                                    priv_i16_SelectedModules = 0;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (this.cms_UseInRecording.Checked == true)
                    {
                        priv_i16_SelectedModules++;
                    }
                    else
                    {
                        priv_i16_SelectedModules--;
                        if (priv_i16_SelectedModules < 0)
                        {
                            priv_i16_SelectedModules = 0;
                        }
                    }
                }

                // The node must have a parent, which every module under a port has. When the
                // parent is a container, its flag becomes true if at least one child is flagged
                // and false otherwise.
                if (ref_TreeNode.Parent.Name.Contains(str_ContainerModule))
                {
                    bool tempStatus = false;
                    foreach (TreeNode tn in ref_TreeNode.Parent.Nodes)
                    {
                        if (((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tn.Tag).ModuleProperties.UseModuleInRecording == true)
                        {
                            tempStatus = true;
                            break;
                        }
                        else
                        {
                            tempStatus = false;
                        }
                    }
                    ((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)ref_TreeNode.Parent.Tag).ModuleProperties.UseModuleInRecording = tempStatus;
                }
            }

        }

        /// <summary>
        /// Fills the module menu from a node's tag. For a container, the cycle-time box shows a
        /// value only when all tagged children share the same cycle time; otherwise it stays empty.
        /// During a recording the check and the box are locked and adding a view is offered for
        /// flagged modules. Errors are logged without rethrowing.
        /// </summary>
        private void LoadModuleContextMenuSettings(ref TreeNode ref_TreeNode)
        {
            try
            {
                if (ref_TreeNode.Tag != null)
                {
                    EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag tag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)ref_TreeNode.Tag;
                    bool uniformCycleTime = true;
                    double cycleTime = tag.ModuleProperties.CycleTime;
                    if (ref_TreeNode.Nodes.Count > 0)
                    {
                        // The first child's cycle time is the reference; each tagged child is
                        // compared to it.
                        cycleTime = ((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)ref_TreeNode.Nodes[0].Tag).ModuleProperties.CycleTime;

                        foreach (TreeNode tn in ref_TreeNode.Nodes)
                        {
                            EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag tag2 = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tn.Tag;
                            if ((tag2 != null) && (tag2.ModuleProperties.CycleTime != cycleTime))
                            {
                                uniformCycleTime = false;

                            }
                            
                        }



                    }
                    if (uniformCycleTime == true)
                    {
                        TimeSpan tspan = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(cycleTime));
                        string x_text = "";
                        string y_text = "";

                        // Uses the largest unit with at least one whole unit, writing minutes as
                        // "m", which the parser in LostFocus also reads as minutes. Examples: 2500
                        // ms shows "2.5 s" and 90,000 ms shows "1.5 m", with the decimal mark of
                        // the current culture.
                        if (tspan.TotalDays >= 1)
                        {
                            x_text = Convert.ToString(Math.Round((tspan.TotalDays), 2));
                            y_text = "d";
                        }
                        else
                        {
                            if (tspan.TotalHours >= 1)
                            {
                                x_text = Convert.ToString(Math.Round((tspan.TotalHours), 2));
                                y_text = "h";

                            }
                            else
                            {
                                if (tspan.TotalMinutes >= 1)
                                {

                                    x_text = Convert.ToString(Math.Round((tspan.TotalMinutes), 2));
                                    y_text = "m";
                                }
                                else
                                {
                                    if (tspan.TotalSeconds >= 1)
                                    {

                                        x_text = Convert.ToString(Math.Round((tspan.TotalSeconds), 2));
                                        y_text = "s";
                                    }
                                    else
                                    {
                                        if (tspan.TotalMilliseconds >= 1)
                                        {
                                            x_text = Convert.ToString(Math.Round((tspan.TotalMilliseconds), 2));
                                            y_text = "ms";
                                        }

                                    }
                                }
                            }
                        }
                        this.cmtb_ModuleCycleTime.Text = x_text + " " + y_text;
                    }
                    else
                    {
                        // Mixed child cycle times leave the box empty, so nothing is applied until
                        // a new value is typed.
                        this.cmtb_ModuleCycleTime.Text = "";
                    }

                    this.cms_UseInRecording.Checked = tag.ModuleProperties.UseModuleInRecording;

                    // A running recording locks recording choice and cycle time, so neither can
                    // change mid-recording from this menu.
                    if (this._b_RecordIsRunning)
                    {
                        this.cms_UseInRecording.Enabled = false;
                        this.cmtb_ModuleCycleTime.Enabled = false;
                        if (this.cms_UseInRecording.Checked)
                        {
                            this.cms_AddModuleView.Enabled = true;
                        }
                        else
                        {
                            this.cms_AddModuleView.Enabled = false;
                        }
                    }
                    else
                    {
                        this.cms_UseInRecording.Enabled = true;
                        this.cmtb_ModuleCycleTime.Enabled = true;
                        this.cms_AddModuleView.Enabled = false;
                    }


                }
                else
                {
                    // SaveModuleContextMenuSettings returns without change when the tag is null,
                    // so a node without a tag stays without one.
                    this.SaveModuleContextMenuSettings(ref ref_TreeNode);
                }
            }
            catch (Exception ex)
            {

                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex, EventLogEntryType.Error);

            }

        }

        #endregion cms_Modul_Methods
        #endregion cms_Methods

        public event EventHandler evh_SearchModulesOnComPort;
        #endregion Main_Methods

        #region Initialisation and construction

        /// <summary>
        /// Sets up the tree: both extra device flags off, scrolling and node tooltips on, then
        /// InitializeComponents, whose duration is written to the event log. Exceptions are logged
        /// and swallowed, so the constructor does not throw from this code.
        /// </summary>
        public EASYBUSNavigationPanel()
        {
            
                
                try
                {
                    // These flags must be set before InitializeComponents, because the port menu
                    // reads them while it is built.
                    this._b_UseTLogg = false;
                    this._b_UseRF1 = false;

                    this.Scrollable = true;
                    this.ShowNodeToolTips = true;
                    DateTime dt = System.DateTime.UtcNow;
                    InitializeComponents();
                    // Measures InitializeComponents in UTC, so clock changes for local time do not
                    // affect the measurement.
                    TimeSpan ts = System.DateTime.UtcNow - dt;

                    StackTrace st = new StackTrace(true);
                    ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                        st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString()
                        + " Time was:" + ts.TotalMilliseconds.ToString() + " mSec\n", System.Reflection.Assembly.GetExecutingAssembly(),
                         EventLogEntryType.SuccessAudit);

                // The field gets a new, empty list; the ImageList property keeps whatever
                // AddImagesToImageList assigned during InitializeComponents.
                this.StrukturImageList = new ImageList();
                // With OwnerDrawAll, EASYBUSNavigationPanel_DrawNode paints each node completely,
                // including the background.
                this.DrawMode = TreeViewDrawMode.OwnerDrawAll;
                this.DrawNode += new DrawTreeNodeEventHandler(this.EASYBUSNavigationPanel_DrawNode);
                this.IsRecordRunning = false;

                
            }
            catch (Exception ex)
            {


                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex,  EventLogEntryType.Error);

            }
                

        }



        #region Serializable

        /// <summary>
        /// Rebuilds a panel from serialized data. The chained this() call first builds menus and
        /// images, so the nodes added here can be given menus. Each serialized value that is a
        /// TreeNode becomes a root node; then menus are attached by depth. Errors, including data
        /// with no nodes, are logged and swallowed.
        /// </summary>
        public EASYBUSNavigationPanel(SerializationInfo info, StreamingContext context)
            : this()
        {
            try
            {

                System.Runtime.Serialization.SerializationInfoEnumerator e = info.GetEnumerator();

                while (e.MoveNext())
                {
                    TreeNode tn = info.GetValue(e.Name, e.ObjectType) as TreeNode;
                    if (tn != null)
                    {
                        this.Nodes.Add(tn);
                    }
                }


                // Needs at least one restored root node; the first gets the computer menu.
                this.Nodes[0].ContextMenuStrip = this.cms_Computer;

                // Through these nested loops each port node gets the port menu, and each child of
                // a port and each child of those children gets the module menu.
                foreach (TreeNode tn in this.Nodes[0].Nodes)
                {
                    tn.ContextMenuStrip = this.cms_COMEinstellungen;
                    foreach (TreeNode tn2 in tn.Nodes)
                    {
                        tn2.ContextMenuStrip = this.cms_Modul;
                        foreach (TreeNode tn3 in tn.Nodes)
                        {
                            tn3.ContextMenuStrip = this.cms_Modul;
                            foreach (TreeNode tn4 in tn3.Nodes)
                            {
                                tn4.ContextMenuStrip = this.cms_Modul;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex, EventLogEntryType.Error);

            }
        }

        /// <summary>
        /// Stores every root node as one value, keyed by its FullPath; TreeNode is serializable, so
        /// its subtree and Tag go along. Two roots with the same FullPath would make AddValue
        /// throw, which is logged and swallowed here.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            try
            {
                foreach (TreeNode tn in this.Nodes)
                {
                    info.AddValue(tn.FullPath, tn);
                }
            }
            catch (Exception ex)
            {

                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex, EventLogEntryType.Error);

            }

        }

        /// <summary>
        /// Writes this panel to the stream with the given formatter; because the class implements
        /// ISerializable, the formatter calls GetObjectData. Failures are logged and rethrown
        /// wrapped.
        /// </summary>
        public void Serialize(System.IO.Stream stream, System.Runtime.Serialization.IFormatter formatter)
        {
            try
            {
                formatter.Serialize(stream, this);
            }
            catch (Exception ex)
            {

                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex, EventLogEntryType.Error);
                throw new Exception(ErrorWhere + " failed...\n" + this.GetType().Assembly.FullName.ToString(), ex);

            }
        }

        /// <summary>
        /// Reads a panel from the stream and appends clones of its root nodes to this tree;
        /// existing nodes are not removed first. Failures are logged and rethrown wrapped.
        /// </summary>
        public void Deserialize(System.IO.Stream stream, System.Runtime.Serialization.IFormatter formatter)
        {
            try
            {
                EASYBUSNavigationPanel TempPNA = formatter.Deserialize(stream) as EASYBUSNavigationPanel;
                if (TempPNA != null)
                {
                    foreach (TreeNode tn in TempPNA.Nodes)
                    {
                        // Clones are added because a TreeNode already inside another tree cannot
                        // be added again.
                        this.Nodes.Add(tn.Clone() as TreeNode);
                    }
                }
            }
            catch (Exception ex)
            {

                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex, EventLogEntryType.Error);
                throw new Exception(ErrorWhere + " failed...\n" + this.GetType().Assembly.FullName.ToString(), ex);
            }
        }

        #endregion Serializable

        #region Subroutines and Methods

        #region ovr_ Methods

        #region OnNodeMouseHover
        #endregion OnNodeMouseHover

        #region DrawNode

        /// <summary>
        /// Paints one node: shows or hides progress bars for port nodes, replaces the text of
        /// tagged module nodes, draws recording markers, then fills the background and draws the
        /// text in a state color. Errors are logged and drawing carries on with the next node.
        /// </summary>
        private void EASYBUSNavigationPanel_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // While this runs the handler is detached, so any DrawNode raised during it, for
            // example by the bar repositioning, does not reach it; the handler is attached again
            // at the end.
            this.DrawNode -= new DrawTreeNodeEventHandler(this.EASYBUSNavigationPanel_DrawNode);

            try
            {

                Brush nodetextcolor = new SolidBrush(Color.Black);
                Font myTreeNodeFont = this.Font;
                string nodetext = e.Node.Text;

                // Node names must have at least three characters; shorter ones throw here and are
                // logged by the catch.
                if (e.Node.Name.Remove(3, (e.Node.Name.Length - 3)) == "COM")
                {
                    foreach (Control con in this.Controls)
                    {
                        // The bar of this port follows the node: shown and realigned when the node
                        // is visible, hidden otherwise.
                        if (con.Name.Contains("ProgressBar" + e.Node.Name))
                        {
                            if (e.Node.IsVisible == true)
                            {
                                con.Visible = true;
                                this.RealignProgressBars();
                            }
                            else
                            {
                                if (con.Visible == true)
                                {
                                    con.Visible = false;
                                }
                            }
                        }
                        else if (con.Name.Contains("ProgressBar"))
                        {
                            // Other bars are checked too, by turning the bar name back into the
                            // node name; each such node must still exist.
                            TreeNode[] tn = this.Nodes.Find(con.Name.Replace("ProgressBar", ""), true);
                            if (tn[0].IsVisible == true)
                            {
                                if (con.Visible == false)
                                {
                                    con.Visible = true;
                                    this.RealignProgressBars();
                                }
                            }
                            else
                            {
                                if (con.Visible == true)
                                {
                                    con.Visible = false;
                                }
                            }
                        }
                    }
                }



                // Level 0 is the computer and level 1 the ports, so only modules and containers
                // get the special text below.
                if ((e.Node.Level >= 2) && (e.Node.Tag != null) && (e.Node.Tag is EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag))
                {

                    EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag tag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)e.Node.Tag;
                    if (e.Node.Name.Contains(str_ContainerModule))
                    {
                        // Containers show type and child count, e.g. "EB3000 (3)" for a container
                        // with three children.
                        nodetext = tag.ModuleProperties.ModuleType + " (" + e.Node.Nodes.Count.ToString() + ")";
                    }
                    else
                    {
                        
                        // Bus modules show the ID string with the module name on a second line.
                        if (tag.ModuleProperties.BusType == EASYBUSCommands.BusType.EASYBus)
                        {
                            nodetext = EASYBUSFunctions.Conversions.GetIDNumberAsString((int)tag.ModuleProperties.IDNumber);
                            nodetext = nodetext + "\n" + tag.ModuleProperties.ModuleName;
                        }
                        else
                        {
                            if (tag.ModuleProperties.BusType == EASYBUSCommands.BusType.GALRERIO)
                            {
                                //Kanal
                                nodetext = EASYBUSFunctions.Conversions.GetIDNumberAsString((int)tag.ModuleProperties.IDNumber);
                                nodetext = nodetext + "\n" + tag.ModuleProperties.Address;
                            }
                            else
                            {
                                // RF1 nodes below level 2 show ID and address; at level 2 they
                                // show type, then ID and address on a second line.
                                if (tag.ModuleProperties.BusType == EASYBUSCommands.BusType.RF1)
                                {
                                    if (e.Node.Level >= 3)
                                    {
                                        nodetext = EASYBUSFunctions.Conversions.GetIDNumberAsString((int)tag.ModuleProperties.IDNumber);
                                        nodetext = nodetext + "\n" + tag.ModuleProperties.Address;
                                    }
                                    else
                                    {
                                        nodetext = tag.ModuleProperties.ModuleType;
                                        nodetext = nodetext + "\n" + EASYBUSFunctions.Conversions.GetIDNumberAsString((int)tag.ModuleProperties.IDNumber) + " " + tag.ModuleProperties.Address;
                                    }
                                }
                                else
                                {
                                    // Other bus types show the raw ID number.
                                    nodetext = tag.ModuleProperties.IDNumber.ToString();
                                }
                            }
                        }
                    }

                    if (this._b_RecordIsRunning)
                    {
                        if (tag.ModuleProperties.UseModuleInRecording == true)
                        {
                            // The red dot is a third of the row height and sits left of the text,
                            // near the bottom of the row. Example: row height 30 gives a 10 by 10
                            // dot at x = left − 15 and y = top + 15.
                            e.Graphics.FillEllipse(Brushes.Red,
                                new Rectangle(e.Bounds.Left - (e.Bounds.Height / 3) - 2 - 3,
                                    e.Bounds.Top + e.Bounds.Height - (e.Bounds.Height / 3) - 2 - 3, (e.Bounds.Height / 3), (e.Bounds.Height / 3)));
                        }
                    
                    }
                    else
                    {
                        if (tag.ModuleProperties.UseModuleInRecording == true)
                        {
                            Pen myPen = new Pen(Brushes.Red, 2);
                            // The check image is read from disk on every paint of a flagged node
                            // and drawn 30 by 30 pixels left of the text; the path's backslashes
                            // are turned into the platform separator.
                            using (Image test = Image.FromFile((NeedfulThings.SystemInfo.CurrentDirectory + "\\" + ImagePath + "\\checked.png").Replace('\\', System.IO.Path.DirectorySeparatorChar)))
                                e.Graphics.DrawImage(test, new Rectangle(e.Bounds.Left - 30, e.Bounds.Top, 30, 30));
                        }
                    }

                } // END if

                // Cases compare the whole state value, so only these exact combinations get their
                // color; any other combination falls through to blue.
                switch (e.State)
                {
                    case TreeNodeStates.Checked:

                        nodetextcolor = new SolidBrush(Color.Turquoise);
                        break;
                    case TreeNodeStates.Focused | TreeNodeStates.Selected:
                        nodetextcolor = new SolidBrush(Color.White);
                        break;
                    case TreeNodeStates.Grayed:

                        nodetextcolor = new SolidBrush(Color.WhiteSmoke);
                        break;
                    case TreeNodeStates.Marked:

                        nodetextcolor = new SolidBrush(Color.White);
                        break;
                    case TreeNodeStates.Selected:

                        nodetextcolor = new SolidBrush(Color.White);
                        break;
                    case TreeNodeStates.Default:
                    default:

                        nodetextcolor = new SolidBrush(Color.Blue);
                        break;

                }

                // we create the label size so it fits the text size properly
                SizeF textSize = e.Graphics.MeasureString(nodetext, myTreeNodeFont);
                // Nodes without a layout yet have empty bounds and are not painted.
                if (e.Node.Bounds != new Rectangle(0, 0, 0, 0)) // ignore if true
                {
                    // The half height is an integer division before the conversion. Example: top
                    // 40, height 30, text height 13 gives 40 + 15 − 6.5 = 48.5, which
                    // Convert.ToInt32 rounds to the even 48.
                    int IconHeigt = Convert.ToInt32(e.Node.Bounds.Top + (double)(e.Node.Bounds.Height / 2) - (textSize.Height / 2));
                    if (e.Node.IsSelected == true)
                    {
                        // The highlight is at least as large as the measured text, so the
                        // replaced, possibly two-line text is fully covered.
                        int width = e.Node.Bounds.Width;
                        if (width < textSize.Width)
                        {
                            width = (int)textSize.Width;
                        }
                        int height = e.Node.Bounds.Height;
                        if (height < textSize.Height)
                        {
                            height = (int)textSize.Height;
                        }

                        Rectangle rectangle = new Rectangle(e.Node.Bounds.X, e.Node.Bounds.Y, width, height);
                        e.Graphics.FillRectangle(new SolidBrush(Color.DarkBlue), rectangle);
                    }
                    else
                    {
                        
                        // Unselected rows are cleared over the full event bounds, which also
                        // removes earlier highlights.
                        e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds); 
                    }
                    e.Graphics.DrawString(nodetext, myTreeNodeFont, nodetextcolor, e.Node.Bounds.X, IconHeigt);
                }
            }
            catch (Exception ex)
            {

                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex, EventLogEntryType.Error);
            }

            this.DrawNode += new DrawTreeNodeEventHandler(this.EASYBUSNavigationPanel_DrawNode);
        } //END 

        #endregion DrawNode 
        #endregion ovr_ Methods

        /// <summary>
        /// Clears every node, loads icons when the icon directory exists, and builds the context
        /// menus. DeleteAll calls this too, so each call leaves an empty tree with new menu
        /// objects. Failures are logged and rethrown wrapped.
        /// </summary>
        private void InitializeComponents()
        {
           
                try
                {

                this.Nodes.Clear();
                this.ReleaseEventHandlers();

                this.StrukturImageList = new ImageList();
                // Without the icon directory the list stays empty and nodes are drawn without
                // images.
                if (System.IO.Directory.Exists(this.ImagePath))
                {
                    if (this.TreeViewSettings.LargeIcons)
                    {
                        AddImagesToImageList(this.LargeIcons, this.LargeIcons);
                    }
                    else
                    {
                        AddImagesToImageList(this.NormalIcons, this.NormalIcons);
                    }
                }
                this.AllowDrop = true;
                this.AddEventHandlers();
                InitializeContextMenues();
            }
            catch (Exception ex)
            {

                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex, EventLogEntryType.Error);

                throw new Exception(ErrorWhere + " failed...\n" + this.GetType().Assembly.FullName.ToString(), ex);
            }
            
        }

        #region cl_TreeViewSettings

        #endregion cl_TreeViewSettings

        #region Setting and getting methods
        #region ImagePath
        /// <summary>
        /// Returns the icon directory, switching to "\Icons" when the stored one does not exist;
        /// the getter itself therefore changes str_ImagePath. Returns an empty string only when the
        /// check throws.
        /// </summary>
        public string ImagePath
        {
            get
            {
                
                    try
                    {
                        if (System.IO.Directory.Exists(this.str_ImagePath) == false)
                        {
                            this.str_ImagePath = @"\Icons";
                        }

                        return this.str_ImagePath;
                    }
                    catch (Exception ex)
                    {

                        StackTrace st = new StackTrace(true);
                        string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                            st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                        ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                                ex, EventLogEntryType.Error);

                        return "";
                    }
                
            }
           
            // Accepts only an existing directory, then loads the icons again at the size chosen by
            // LargeIcons. The call to the getter in the condition may first reset the stored path.
            set
            {
                
                    try
                    {
                        if ((this.ImagePath != "") && System.IO.Directory.Exists(value))
                        {
                            this.str_ImagePath = value;
                            if (this.TreeViewSettings.LargeIcons)
                            {
                                AddImagesToImageList(this.LargeIcons, this.LargeIcons);
                            }
                            else
                            {
                                AddImagesToImageList(this.NormalIcons, this.NormalIcons);
                            }
                        }
                    }
                    catch (Exception ex)
                    {


                        StackTrace st = new StackTrace(true);
                        string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                            st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                        ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                                ex, EventLogEntryType.Error);
                    }
                
            }
        }
        #endregion ImagePath
        #endregion Setting and getting methods

        #region Node Functions

        #region ExpandAllNodes
        /// <summary>
        /// Expands every node; failures are logged and swallowed.
        /// </summary>
        public void ExpandAllNodes()
        {
            try
            {


                this.ExpandAll();
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex, EventLogEntryType.Error);

            }
        }
	    #endregion ExpandAllNodes


        #region Expand
        /// <summary>
        /// Expands the computer node and returns true when no node carries the given name; when
        /// such a node exists, it returns false and changes nothing.
        /// </summary>
        public bool Expand(string ComPortNameAndNumber)
        {
            try
            {


                bool b_return = false;
                if (this.Nodes.Find(ComPortNameAndNumber, true).Length == 0)
                {

                    this.Nodes[0].Expand();

                    b_return = true;
                }
                return b_return;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex,  EventLogEntryType.Error);


                return false;
            }
        }
	    #endregion Expand
     
        #region AddComPort
        /// <summary>
        /// Adds a port node under the computer node when no node with that name exists yet, giving
        /// it the COMPORT image and the port menu, and expands the tree. Returns the number of root
        /// nodes, 1 with a single computer node, or -1 when the port already exists or adding
        /// fails. Needs the computer node as Nodes[0].
        /// </summary>
        public short AddComPort(string ComPortNameAndNumber)
        {
            try
            {


                if (this.Nodes.Find(ComPortNameAndNumber, true).Length == 0)
                {
                    try
                    {

                        string comport_name = "COMPORT";
                        // The port name is both Name and Text, which is what
                        // Clicked_cms_Computer_ComPorts_COMX searches for.
                        this.Nodes[0].Nodes.Add(ComPortNameAndNumber, ComPortNameAndNumber, comport_name, comport_name);
                        this.ExpandAll();
                        this.Nodes.Find(ComPortNameAndNumber, true)[0].ContextMenuStrip = this.cms_COMEinstellungen;
                        return (short)this.Nodes.Count;
                    }
                    catch (Exception ex)
                    {
                        StackTrace st = new StackTrace(true);
                        string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                            st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                        ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                                ex, EventLogEntryType.Error);

                        throw new Exception(ErrorWhere + " failed...\n" + this.GetType().Assembly.FullName.ToString(), ex);
                    }
                }
            }
            catch (Exception ex)
            {

                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex,  EventLogEntryType.Error);

            }
            return -1;
        }

        #endregion AddComPort

        #region AddModule

        /// <summary>
        /// Adds a module under its port, creating the port first. The node is added only if no node
        /// with the same unique name exists below the port. Its tag records bus type, port number,
        /// ID, address and display codes, its icon comes from that tag, and its tooltip is built at
        /// once. Returns the port's child count, or -1 when nothing was added.
        /// </summary>
        public short AddModule(string ComPortNameAndNumber, EASYBUSCommands.BusType BusType, long ModuleIDNumber, short ModuleAddress,
                                short VersionNumber, short ChannelCount, bool SteigendeIDNummern, short AnzeigeMessArt, short AnzeigeMessEinheit)
        {
            this.AddComPort(ComPortNameAndNumber);
            string name = EBS20MGlobals.EASYBUSNavigationPanel.BuildUniqueNodeName(ComPortNameAndNumber, BusType, ModuleIDNumber, ModuleAddress);
            System.Windows.Forms.TreeNode[] tn = this.Nodes.Find(ComPortNameAndNumber, true);
            if ((tn.Length == 1) && (tn[0].Nodes.Find(name, true).Length == 0))
            {
                string ImageName;
                string moduleType;
                EASYBUSFunctions.Functions.GetType((int)ModuleIDNumber, out moduleType);
                // Channel -1 marks a plain module in BuildNodeText.
                string moduleText = this.BuildNodeText(BusType, ModuleIDNumber, ModuleAddress, -1);
                ImageName = EBS20MGlobals.Globals.GetImageKey(BusType, ModuleIDNumber, -1);
                tn[0].Nodes.Add(name, moduleText, ImageName, ImageName);
                System.Windows.Forms.TreeNode[] tn2 = tn[0].Nodes.Find(name, true);
                if (tn2.Length == 1)
                {
                    EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag CurrentTag = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag();
                    CurrentTag.ToolTip.Name = "Module";
                    CurrentTag.ToolTip.Content = new object[] { (object)ModuleIDNumber, (object)moduleType, (object)ModuleAddress };
                    CurrentTag.ModuleProperties.BusType = BusType;
                    // The port number comes from the port name: "COM3" gives 3. A name whose rest
                    // is not a number throws a FormatException, which this method does not catch.
                    CurrentTag.ModuleProperties.PortNumber = Convert.ToInt16(ComPortNameAndNumber.Replace("COM", ""));
                    CurrentTag.ModuleProperties.IDNumber = ModuleIDNumber;
                    CurrentTag.ModuleProperties.Address = ModuleAddress;
                    CurrentTag.ModuleProperties.VersionNumber = VersionNumber;
                    CurrentTag.ModuleProperties.AnzeigeMessArt = AnzeigeMessArt;
                    CurrentTag.ModuleProperties.AnzeigeMessEinheit = AnzeigeMessEinheit;
                    CurrentTag.ModuleProperties.RisingIDNumbers = SteigendeIDNummern;
                    CurrentTag.ModuleProperties.PortNumber = Convert.ToInt16(ComPortNameAndNumber.Replace("COM", ""));
                    CurrentTag.ModuleProperties.ChannelCount = ChannelCount;
                    // The key from the full tag replaces the first guess based on bus type and ID
                    // alone.
                    ImageName = EBS20MGlobals.Globals.GetImageKey(CurrentTag);
                    this.ChangeIcon(name, ImageName);
                    tn2[0].Tag = (object)CurrentTag;
                    tn2[0].ContextMenuStrip = this.cms_Modul;
                    tn[0].ExpandAll();
                    this.BuildToolTipTextForNodes(ref tn2[0]);
                    return (short)tn[0].Nodes.Count;
                }
            }
            return -1;
        }
	    #endregion AddModule

        /// <summary>
        /// Shortcut for a node text of a non-container module.
        /// </summary>
        private string BuildNodeText(EASYBUSCommands.BusType param_bt_BusType, long param_i64_ModuleIDNumber, short param_i16_ModuleAddress, short param_i16_ChannelNumber)
        {
            return BuildNodeText(param_bt_BusType, param_i64_ModuleIDNumber, param_i16_ModuleAddress, param_i16_ChannelNumber, false);
        }

        /// <summary>
        /// Builds a node's Text from bus type, ID, address and channel, following
        /// EASYBUSNavigationPanelViewSettings. With the defaults, a bus module with channel -1 gets
        /// its type, " - " and its ID string; a GALRERIO channel 1 gets only "(address)"; a
        /// GALRERIO channel 0 gets type, " - " and "(address)". DrawNode paints its own text for
        /// tagged nodes at level two and deeper, while this Text still sets the node's Bounds.
        /// </summary>
        private string BuildNodeText(EASYBUSCommands.BusType param_bt_BusType, long param_i64_ModuleIDNumber, short param_i16_ModuleAddress, short param_i16_ChannelNumber, bool param_b_IsContainer)
        {
            string strNodeText = "";
            if (param_b_IsContainer == false)
            {
                if ((param_bt_BusType == EASYBUSCommands.BusType.EASYBus) || (param_bt_BusType == EASYBUSCommands.BusType.GALRERIO))
                {
                    // The type is shown only for channel 0 or less, and only when GetType returns
                    // 0 or more.
                    if (EASYBUSNavigationPanelViewSettings.ShowType && ((param_i16_ChannelNumber <= 0)))
                    {
                        if ((param_bt_BusType == EASYBUSCommands.BusType.EASYBus) || (param_bt_BusType == EASYBUSCommands.BusType.GALRERIO))
                        {
                            string returnValue_ModuleType = "";
                            if (EASYBUSFunctions.Functions.GetType((int)param_i64_ModuleIDNumber, out returnValue_ModuleType) >= 0)
                            {
                                strNodeText += returnValue_ModuleType;
                            }
                        }
                    }
                    // Bus modules always show their ID, whatever ShowIDNumber says; handheld
                    // channels with a number of 0 or more never do.
                    if (EASYBUSNavigationPanelViewSettings.ShowIDNumber || (param_bt_BusType == EASYBUSCommands.BusType.EASYBus))
                    {
                        if (!((param_bt_BusType == EASYBUSCommands.BusType.GALRERIO) && (param_i16_ChannelNumber >= 0)))
                        {
                            if ((param_bt_BusType == EASYBUSCommands.BusType.EASYBus) || (param_bt_BusType == EASYBUSCommands.BusType.GALRERIO))
                            {
                                if (strNodeText != "") strNodeText += " - ";
                                strNodeText += EASYBUSFunctions.Conversions.GetIDNumberAsString((int)param_i64_ModuleIDNumber);
                            }
                        }
                    }
                    // The address is forced for handheld channels, otherwise it depends on
                    // ShowAddress.
                    if ((EASYBUSNavigationPanelViewSettings.ShowAddress ||
                        ((param_bt_BusType == EASYBUSCommands.BusType.GALRERIO) && (param_i16_ChannelNumber >= 0))) &&
                        (param_bt_BusType == EASYBUSCommands.BusType.EASYBus || param_bt_BusType == EASYBUSCommands.BusType.GALRERIO))
                    {
                        if (strNodeText != "") strNodeText += " - ";
                        strNodeText = strNodeText + "(" + param_i16_ModuleAddress + ")";
                    }
                }
                else
                {
                    if (EASYBUSNavigationPanelViewSettings.ShowIDNumber)
                    {
                        if (!((param_bt_BusType == EASYBUSCommands.BusType.RF1) && (param_i16_ChannelNumber >= 0)))
                        {
                            if (param_bt_BusType == EASYBUSCommands.BusType.RF1)
                            {
                                // RF1 text is a fixed prefix plus the ID string, only when IDs are
                                // shown and no channel is given.
                                strNodeText = "Welvetor RF1 - " + EASYBUSFunctions.Conversions.GetIDNumberAsString((int)param_i64_ModuleIDNumber);
                            }
                        }
                    }
                    if ((EASYBUSNavigationPanelViewSettings.ShowAddress ||
                            ((param_bt_BusType == EASYBUSCommands.BusType.RF1) && (param_i16_ChannelNumber >= 0))) &&
                            (param_bt_BusType == EASYBUSCommands.BusType.RF1))
                    {
                        // For RF1 the address text replaces everything built before it.
                        strNodeText = "RF1 (" + param_i16_ModuleAddress + ")";
                    }
                }
            }
            else
            {
                // Containers ignore the view settings: handheld containers show type and ID, bus
                // containers only the type, RF1 containers the fixed prefix and ID.
                string returnValue_ModuleType = "";
                EASYBUSFunctions.Functions.GetType((int)param_i64_ModuleIDNumber, out returnValue_ModuleType);
                if ((param_bt_BusType == EASYBUSCommands.BusType.GALRERIO))
                {
                    strNodeText = strNodeText + returnValue_ModuleType + " - " + EASYBUSFunctions.Conversions.GetIDNumberAsString((int)param_i64_ModuleIDNumber);
                }
                else
                {
                    if (param_bt_BusType == EASYBUSCommands.BusType.EASYBus)
                    {
                        strNodeText += returnValue_ModuleType;
                    }
                    else
                    {
                        if (param_bt_BusType == EASYBUSCommands.BusType.RF1)
                        {
                            strNodeText = "Welvetor RF1 - " +
                                EASYBUSFunctions.Conversions.GetIDNumberAsString((int)param_i64_ModuleIDNumber);
                        }
                    }
                }
            }
            return strNodeText;
        }

        #region AddModuleToContainerModule
        /// <summary>
        /// Moves a module node from directly under its port into its container and redraws its icon
        /// and text. For handheld and RF1, ModuleIDNumber is used as an address: the container is
        /// found by the address of its first channel, the module by the last one. Returns the
        /// port's child count, or -1 when the port is missing or not unique.
        /// </summary>
        public short AddModuleToContainerModule(string ComPortNameAndNumber, EASYBUSCommands.BusType BusType, long ContainerModuleID, long ModuleIDNumber, short ChannelNumber)
        {
            System.Windows.Forms.TreeNode[] tn = this.Nodes.Find(ComPortNameAndNumber, true);
            if (tn.Length == 1)
            {
                TreeNode[] tn_ContainerParent = null;
                TreeNode[] tn_Module = null;

                if (BusType == EASYBUSCommands.BusType.EASYBus)
                {
                    // Bus containers are found by port name, "_", ID and the container suffix, the
                    // module by port name, "_" and its ID.
                    tn_ContainerParent = tn[0].Nodes.Find(ComPortNameAndNumber + "_" + ContainerModuleID.ToString() + str_ContainerModule, true);
                    tn_Module = tn[0].Nodes.Find(ComPortNameAndNumber + "_" + ModuleIDNumber.ToString(), true);
                }
                else if (BusType == EASYBUSCommands.BusType.GALRERIO)
                {
                    // Example: address 12 with channel 3 gives first 10 and last 12, so the
                    // container is looked up under address 10 and the module under address 12.
                    short firstModuleInContainerAddress = (short)(ModuleIDNumber - (ChannelNumber - 1));
                    short lastModuleInContainerAddress = (short)(firstModuleInContainerAddress + (ChannelNumber - 1));
                    string name = EBS20MGlobals.EASYBUSNavigationPanel.BuildUniqueNodeName(ComPortNameAndNumber, BusType, ContainerModuleID, firstModuleInContainerAddress);
                    tn_ContainerParent = tn[0].Nodes.Find(name + str_ContainerModule, true);
                    name = EBS20MGlobals.EASYBUSNavigationPanel.BuildUniqueNodeName(ComPortNameAndNumber, BusType, ContainerModuleID, lastModuleInContainerAddress);
                    tn_Module = tn[0].Nodes.Find(name, true);
                }
                else if (BusType == EASYBUSCommands.BusType.RF1)
                {
                    short firstModuleInContainerAddress = (short)(ModuleIDNumber - (ChannelNumber - 1));
                    short lastModuleInContainerAddress = (short)(firstModuleInContainerAddress + (ChannelNumber - 1));
                    string name = EBS20MGlobals.EASYBUSNavigationPanel.BuildUniqueNodeName(ComPortNameAndNumber, BusType, ContainerModuleID, firstModuleInContainerAddress);
                    tn_ContainerParent = tn[0].Nodes.Find(name + str_ContainerModule, true);
                    name = EBS20MGlobals.EASYBUSNavigationPanel.BuildUniqueNodeName(ComPortNameAndNumber, BusType, ContainerModuleID, lastModuleInContainerAddress);
                    tn_Module = tn[0].Nodes.Find(name, true);
                }

                // Only the three bus types above fill these lookups, and both must have found a
                // node; the module must be a direct child of the port node.
                tn[0].Nodes.Remove(tn_Module[0]);
                tn_ContainerParent[0].Nodes.Add(tn_Module[0]);
                string ImageName = EBS20MGlobals.Globals.GetImageKey(BusType, ContainerModuleID, ChannelNumber);

                tn_Module[0].SelectedImageKey = ImageName;

                tn_Module[0].ImageKey = ImageName;
                // ChannelNumber is passed as both address and channel, so a handheld channel 1
                // shows "(1)".
                tn_Module[0].Text = BuildNodeText(BusType, ModuleIDNumber, ChannelNumber, ChannelNumber);

                this.ExpandAll();
                return (short)tn[0].Nodes.Count;
            }



            return -1;

        }
        #endregion AddModuleToContainerModule


        #region Container
        /// <summary>
        /// Adds a container under its port, with its own tag and icon, then adds the first inner
        /// module and moves it into the container. The icon falls back to one chosen by the display
        /// unit when bus type and ID give none. The method returns -1 on every path, so callers
        /// cannot read success from it.
        /// </summary>
        public short AddContainerModule(string ComPortNameAndNumber, EASYBUSCommands.BusType BusType, long ModuleIDNumber, short ModuleAddress, 
                    short VersionNumber, short ChannelCount, bool SteigendeIDNummern, short AnzeigeMessArt, short AnzeigeMessEinheit)
        {
            this.AddComPort(ComPortNameAndNumber);
            string name = EBS20MGlobals.EASYBUSNavigationPanel.BuildUniqueNodeName(ComPortNameAndNumber , BusType, ModuleIDNumber, ModuleAddress);
            System.Windows.Forms.TreeNode[] tn = this.Nodes.Find(ComPortNameAndNumber, true);
            // The container's Name is the unique name plus str_ContainerModule, so the inner
            // module can carry the bare unique name.
            if ((tn.Length == 1) && (tn[0].Nodes.Find(name + str_ContainerModule, true).Length == 0))
            {
                string ImageName;
                string moduleType;

                string moduleText = this.BuildNodeText(BusType, ModuleIDNumber, ModuleAddress, ChannelCount, true);
                EASYBUSFunctions.Functions.GetType((int)ModuleIDNumber, out moduleType);
                ImageName = EBS20MGlobals.Globals.GetImageKey(BusType , ModuleIDNumber , -1);

                if (ImageName == "")
                {
                    ImageName = EASYBUSFunctions.Conversions.GetImageKeyFromUnitCode(AnzeigeMessEinheit);
                }

                tn[0].Nodes.Add(name + str_ContainerModule, moduleText, ImageName, ImageName);
                System.Windows.Forms.TreeNode[] tn2 = tn[0].Nodes.Find(name + str_ContainerModule, true);
                if (tn2.Length == 1)
                {
                    EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag CurrentTag = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag();
                    CurrentTag.ToolTip.Name = "Module";
                    CurrentTag.ToolTip.Content = new object[] { ModuleIDNumber, moduleType , ModuleAddress };
                    CurrentTag.ModuleProperties.BusType = BusType;
                    CurrentTag.ModuleProperties.IDNumber = ModuleIDNumber;

                    CurrentTag.ModuleProperties.Address = ModuleAddress;
                    CurrentTag.ModuleProperties.AnzeigeMessArt = AnzeigeMessArt;
                    CurrentTag.ModuleProperties.AnzeigeMessEinheit = AnzeigeMessEinheit;
                    CurrentTag.ModuleProperties.RisingIDNumbers = SteigendeIDNummern;
                    CurrentTag.ModuleProperties.ChannelCount = ChannelCount;
                    CurrentTag.ModuleProperties.PortNumber = Convert.ToInt16(ComPortNameAndNumber.Replace("COM", ""));

                    tn2[0].Tag = CurrentTag;
                    tn2[0].ContextMenuStrip = this.cms_Modul;

                    ImageName = EBS20MGlobals.Globals.GetImageKey(CurrentTag);
                    this.ChangeIcon(name + str_ContainerModule, ImageName);

                }

                EASYBUSFunctions.Functions.GetType((int)ModuleIDNumber, out moduleType);
                //hier muss jetzt das Module dieses Containers angelegt werden... 
                this.AddModule(ComPortNameAndNumber, BusType, ModuleIDNumber, ModuleAddress, VersionNumber, ChannelCount, SteigendeIDNummern, AnzeigeMessArt, AnzeigeMessEinheit);
                if (BusType == EASYBUSCommands.BusType.EASYBus)
                {
                    // With channel 1, first and last address are the same, so
                    // AddModuleToContainerModule finds the container under name plus suffix and
                    // the module under the bare name, then moves the module in.
                    this.AddModuleToContainerModule(ComPortNameAndNumber, BusType, ModuleIDNumber, ModuleIDNumber, 1);
                }
                else if (BusType == EASYBUSCommands.BusType.GALRERIO)
                {
                    this.AddModuleToContainerModule(ComPortNameAndNumber, BusType, ModuleIDNumber, ModuleAddress, 1);
                }
                else if (BusType == EASYBUSCommands.BusType.RF1)
                {
                    this.AddModuleToContainerModule(ComPortNameAndNumber, BusType, ModuleIDNumber, ModuleAddress, 1);
                }


                tn[0].ExpandAll();

            }
            return -1;
        }
	    #endregion Container

        #region AddNode
        /// <summary>
        /// Adds a bare module node under an existing port: no tag, no menu and no tooltip, unlike
        /// AddModule. Returns the number of root nodes, or -1 when the port is missing or the name
        /// exists.
        /// </summary>
        public short AddNode(string ComPortNameAndNumber, EASYBUSCommands.BusType BusType, long ModuleIDNumber, short ModuleAddress)
        {
            
            string name = EBS20MGlobals.EASYBUSNavigationPanel.BuildUniqueNodeName(ComPortNameAndNumber, BusType, ModuleIDNumber, ModuleAddress);
            System.Windows.Forms.TreeNode[] tn = this.Nodes.Find(ComPortNameAndNumber , true);
            if ((tn.Length == 1) && (tn[0].Nodes.Find(name, true).Length == 0))
            {
                string ImageName;
                string moduleType;
                EASYBUSFunctions.Functions.GetType((int)ModuleIDNumber, out moduleType);
                ImageName = EBS20MGlobals.Globals.GetImageKey(BusType, ModuleIDNumber , -1);
                string moduleText = this.BuildNodeText(BusType, ModuleIDNumber, ModuleAddress ,-1);
                tn[0].Nodes.Add(name, moduleText, ImageName, ImageName);

                tn[0].ExpandAll();

                return (short)this.Nodes.Count;


            }
            return -1;

        }
	    #endregion AddNode

        #region AddComputer

        /// <summary>
        /// Adds the computer node, but only into an empty tree, so there is at most one root. Its
        /// Name is a fixed prefix plus the MAC address, its tag holds the five given strings for
        /// the tooltip, and it gets the computer menu. Returns 1 on success and -1 otherwise.
        /// </summary>
        public short AddComputer(string param_str_MACAddress, string param_str_ComputerName, string param_str_IPAdress, string param_str_DomainName, string param_str_UserName)
        {
            if ((this.Nodes.Count <= 0) && (this.Nodes.Find(param_str_MACAddress, true).Length == 0))
            {
                string comport_name = "COMPUTER";
                this.Nodes.Add("Computer_MAC_Address" + param_str_MACAddress, param_str_ComputerName , comport_name, comport_name);
                System.Windows.Forms.TreeNode[] tn = this.Nodes.Find("Computer_MAC_Address" + param_str_MACAddress, true);
                EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag CurrentTag = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag();
                CurrentTag.ToolTip.Name = "Computer";
                CurrentTag.ToolTip.Content = new object[] { param_str_MACAddress, param_str_ComputerName, param_str_IPAdress, param_str_DomainName, param_str_UserName };
                tn[0].Tag = CurrentTag;
                this.BuildToolTipTextForNodes(ref tn[0]);
                tn[0].ContextMenuStrip = this.cms_Computer;


                return (short)this.Nodes.Count;
            }

            return -1;
        }

        #endregion AddComputer

        #region GetNodePosition
        /// <summary>
        /// Returns a point half an image left of a node's left edge and half an image below its
        /// top. Example: 30-pixel images and a node at (40, 100) give (25, 115). Returns an empty
        /// point when no image list is set or the name does not match exactly one node.
        /// </summary>
        public System.Drawing.Point GetNodePosition(string param_str_NodeName)
        {
            if (this.ImageList != null)
            {
                System.Drawing.Point param_return =new Point();
                TreeNode[] tn = this.Nodes.Find(param_str_NodeName, true);
                if (tn.Length == 1)
                {
                    TreeNode tn2 = this.GetNodeAt(new Point(tn[0].Bounds.X, tn[0].Bounds.Y));
                    int new_y = tn[0].Bounds.Y + Convert.ToInt32((double)(this.ImageList.ImageSize.Height / 2));
                    int new_x = tn[0].Bounds.X - Convert.ToInt32((double)(this.ImageList.ImageSize.Width / 2));
                    param_return = new Point(new_x, new_y);
                }
                return param_return;
            }
            else
            {
                return (new Point());
            }
        }
        #endregion

        #region SelectNode
        /// <summary>
        /// Receives the background port search result as sender, an array of port numbers. It
        /// rebuilds the ComPorts drop-down with one item per port and checks the items whose port
        /// already has a node. A null sender or a missing menu is logged and thrown; every failure
        /// ends in a wrapped rethrow.
        /// </summary>
        private void SearchComPortsInBackgroundTask_evh_ProcessFinished(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    if (priv_EnhancedErrorLogging == true)
                    {
                        ErrorLogging.EventLogging.WriteEventLog("Searching Computer's ComPorts done...\nGot following object:\n" + sender.ToString(), System.Reflection.Assembly.GetExecutingAssembly(), EventLogEntryType.SuccessAudit);

                    }
                    if (this.cms_Computer_ComPorts != null)
                    {
                        this.cms_Computer_ComPorts.DropDownItems.Clear();
                        this.cms_Computer_ComPorts_COMX = new ToolStripMenuItem[0];
                        // The sender must be a short[]; any other type makes the cast throw.
                        short[] ComPorts = (short[])sender;
                        if (priv_EnhancedErrorLogging == true)
                        {
                            ErrorLogging.EventLogging.WriteEventLog("Searching Computer's ComPorts done...\nfound: " + ComPorts.Length  + "ComPorts\n", System.Reflection.Assembly.GetExecutingAssembly(), EventLogEntryType.SuccessAudit);
                        }
                        foreach (short Port in ComPorts)
                        {
                            if (priv_EnhancedErrorLogging == true)
                            {
                                ErrorLogging.EventLogging.WriteEventLog("Adding ComPorts to menue: " + Port + "ComPorts\n", System.Reflection.Assembly.GetExecutingAssembly(), EventLogEntryType.SuccessAudit);
                            }
                            this.AddComputerMenuStrip("COM" + Port.ToString());
                        }
                        this.cms_Computer_ComPorts.DropDownItems.AddRange(this.cms_Computer_ComPorts_COMX);
                        // Items are checked by their text, so a port already in the tree shows as
                        // checked and unchecking it removes the node.
                        foreach (object item in this.cms_Computer_ComPorts.DropDownItems)
                        {
                            if (item is ToolStripMenuItem)
                            {
                                ToolStripMenuItem tsmi = (ToolStripMenuItem)item;
                                if (this.Nodes.Find(tsmi.Text, true).Length != 0)
                                {
                                    tsmi.Checked = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        ErrorLogging.EventLogging.WriteEventLog("Searching Computer's ComPorts failed...\nMenue is not existing\n", System.Reflection.Assembly.GetExecutingAssembly(), EventLogEntryType.Error);

                        throw new Exception("Searching Computer's ComPorts failed...\nMenue is not existing\n" + System.Reflection.Assembly.GetExecutingAssembly());
                    }
                }
                else
                {
                    ErrorLogging.EventLogging.WriteEventLog("Searching Computer's ComPorts failed...\nNo ComPorts existing\n", System.Reflection.Assembly.GetExecutingAssembly(), EventLogEntryType.Error);

                    throw new Exception("Searching Computer's ComPorts failed...\nNo ComPorts existing\n" + System.Reflection.Assembly.GetExecutingAssembly());
                }
            }
            catch (Exception ex)
            {

                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();


                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex, EventLogEntryType.Error);

                throw new Exception(ErrorWhere + " failed...\n" + this.GetType().Assembly.FullName.ToString(), ex);
            }
        }

        /// <summary>
        /// Rebuilds a node's tooltip text each time the pointer rests on it, so it reflects the
        /// current tag and labels. Update is called around the base call to paint pending changes.
        /// </summary>
        protected override void OnNodeMouseHover(TreeNodeMouseHoverEventArgs e)
        {
            TreeNode tn = e.Node;



            this.BuildToolTipTextForNodes(ref tn);
            this.Update();
            base.OnNodeMouseHover(e);
            this.Update();
        }

        /// <summary>
        /// Builds the tooltip text for one node from its tag. Computer nodes list their stored
        /// strings, port nodes show child count and device group, containers show type, port and
        /// channel count, and single modules show ID, type, name, port, display codes and database
        /// indices. Errors are logged and swallowed, and the tree is refreshed in every case.
        /// </summary>
        private void BuildToolTipTextForNodes(ref TreeNode tn)
        {
            if (tn != null)
            {
                try
                {
                    string AnzeigeMessarträume_be = "";
                    string Kanalräume_be = "";

                    string Company = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetEntryAssembly().GetModules()[0].FullyQualifiedName).CompanyName;
                    if (Company.Contains("Nordwind Sensorik AG"))
                    {
                        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "cms_chb_KOBUSGeräte", SystemLanguage.ToString(), out Kanalräume_be);
                        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "cms_chb_KOBOLDHandmessgeräte", SystemLanguage.ToString(), out AnzeigeMessarträume_be);
                    }
                    else
                    {
                        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "cms_chb_EASYBusGeräte", SystemLanguage.ToString(), out Kanalräume_be);
                        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "cms_chb_GALRERIOHandmessgeräte", SystemLanguage.ToString(), out AnzeigeMessarträume_be);

                    }


                    // A port node without a tag gets default settings, because the Save overload
                    // resets the menu controls first when the tag is null. Texts shorter than
                    // three characters make Remove throw, which the catch logs.
                    if ((tn.Text.Remove(3, (tn.Text.Length - 3)) == "COM") && (tn.Tag == null))
                    {
                        
                        SaveCOMPortContextMenuSettings(ref tn);
                    }
                    tn.ToolTipText = "";
                    
                    if (tn.Tag != null)
                    {
                        if (tn.Tag is EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)
                        {
                            EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag my_Tag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tn.Tag;

                            if (my_Tag.ToolTip != null)
                            {
                                
                                int tempcount = 0;
                                switch (my_Tag.ToolTip.Name)
                                {
                                    
                                    case "Computer":
                                        object[] j_Computer = my_Tag.ToolTip.Content;
                                        tn.ToolTipText = my_Tag.ToolTip.Name;
                                        NeedfulThings.Networking.GetIPAddress();
                                        NeedfulThings.Networking.GetMACAddress();
                                        foreach (object i_Computer in j_Computer)
                                        {
                                            tn.ToolTipText = tn.ToolTipText + "\n" + Convert.ToString(i_Computer);
                                            tempcount++;
                                        }
                                        break;
                                    case "COMPort":
                                        // Port text is the child count, a space and the group
                                        // label of the first child's bus type, e.g. "3 " plus the
                                        // bus label.
                                        tn.ToolTipText = tn.Nodes.Count.ToString() + " ";
                                        if (tn.Nodes.Count > 0)
                                        {
                                            my_Tag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tn.Nodes[0].Tag;
                                            if (my_Tag != null)
                                            {
                                                switch (my_Tag.ModuleProperties.BusType)
                                                {
                                                    case EASYBUSCommands.BusType.EASYBus:
                                                        tn.ToolTipText = tn.ToolTipText + Kanalräume_be;
                                                        break;
                                                    case EASYBUSCommands.BusType.GALRERIO:
                                                        tn.ToolTipText = tn.ToolTipText + AnzeigeMessarträume_be;
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                        }
                                        break;
                                    case "Module":
                                    default:
                                        // Nodes with children are treated as containers and show
                                        // type, port and channel count, the channel count being
                                        // the number of child nodes.
                                        if (tn.Nodes.Count > 0)
                                        {
                                            string moduleTyp;
                                        
                                            XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ModulTyp", SystemLanguage.ToString(), out moduleTyp);
                                            tn.ToolTipText = moduleTyp + ": " + my_Tag.ModuleProperties.ModuleType + "\r\n";
                                            tn.ToolTipText = tn.ToolTipText + my_Tag.ModuleProperties.PortName + " " + my_Tag.ModuleProperties.PortNumber + "\r\n";
                                            string kanalcount;
                                            XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ChannelCount", SystemLanguage.ToString(), out kanalcount); 
                                            tn.ToolTipText = tn.ToolTipText + kanalcount + " " + tn.Nodes.Count;
                                        }
                                        else
                                        {

                                            string be;
                                            switch (my_Tag.ModuleProperties.BusType)
                                            {
                                                case EASYBUSCommands.BusType.EASYBus:
                                                    XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "IDNummer", SystemLanguage.ToString(), out be);
                                                    tn.ToolTipText = be + ": " + EASYBUSFunctions.Conversions.GetIDNumberAsString((int)my_Tag.ModuleProperties.IDNumber) + "\r\n";
                                                    XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ModulTyp", SystemLanguage.ToString(), out be);
                                                    tn.ToolTipText = tn.ToolTipText + be + ": " + my_Tag.ModuleProperties.ModuleType + "\r\n";
                                                    XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ModulBezeichner", SystemLanguage.ToString(), out be);
                                                    tn.ToolTipText = tn.ToolTipText + be + ": " + my_Tag.ModuleProperties.ModuleName + "\r\n";
                                                    tn.ToolTipText = tn.ToolTipText + my_Tag.ModuleProperties.PortName + " " + my_Tag.ModuleProperties.PortNumber;
                                                    break;
                                                case EASYBUSCommands.BusType.GALRERIO:
                                                    XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "IDNummer", SystemLanguage.ToString(), out be);
                                                    tn.ToolTipText = be + ": " + EASYBUSFunctions.Conversions.GetIDNumberAsString((int)my_Tag.ModuleProperties.IDNumber) + "\r\n";
                                                    XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "ModulTyp", SystemLanguage.ToString(), out be);
                                                    tn.ToolTipText = tn.ToolTipText + be + ": " + my_Tag.ModuleProperties.ModuleType + "\r\n";
                                                    tn.ToolTipText = tn.ToolTipText + my_Tag.ModuleProperties.PortName + " " + my_Tag.ModuleProperties.PortNumber;
                                                    break;
                                                default:
                                                    break;
                                            }

                                        
                                            // Both checks together accept only positive codes.
                                            if (my_Tag.ModuleProperties.AnzeigeMessArt != 0 && (my_Tag.ModuleProperties.AnzeigeMessArt > 0))
                                            {
                                                string anzeigemessart;
                                                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "AnzeigeMessart", SystemLanguage.ToString(), out anzeigemessart);
                                                tn.ToolTipText = tn.ToolTipText + "\r\n" + anzeigemessart + ": ";
                                                anzeigemessart = EASYBUSFunctions.Functions.GetMeasurmentString(my_Tag.ModuleProperties.AnzeigeMessArt, SystemLanguage);
                                                tn.ToolTipText = tn.ToolTipText + anzeigemessart;
                                            }
                                            if (my_Tag.ModuleProperties.AnzeigeMessEinheit != 0 && (my_Tag.ModuleProperties.AnzeigeMessEinheit > 0))
                                            {
                                                string anzeigeein;
                                                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "AnzeigeEinheit", SystemLanguage.ToString(), out anzeigeein);
                                                tn.ToolTipText = tn.ToolTipText + "\r\n" + anzeigeein + ": ";
                                                anzeigeein = EASYBUSFunctions.Functions.GetUnitString(my_Tag.ModuleProperties.AnzeigeMessEinheit, SystemLanguage);
                                                tn.ToolTipText = tn.ToolTipText + anzeigeein ;
                                            }


                                            // Database indices are shown only when both are 0 or
                                            // more.
                                            if ((my_Tag.ModuleProperties.AufzeichnungsIndexInDatabase >= 0) &&
                                                (my_Tag.ModuleProperties.ModuleIndexInDatabase >= 0))
                                            {
                                                string aufzeichnungsindex;
                                                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "RecordIndex", SystemLanguage.ToString(), out aufzeichnungsindex);
                                                tn.ToolTipText = tn.ToolTipText + "\r\n" + aufzeichnungsindex + ": " + my_Tag.ModuleProperties.AufzeichnungsIndexInDatabase.ToString() + "\r\n";
                                                string sensorindex;
                                                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "SensorIndex", SystemLanguage.ToString(), out sensorindex);
                                                tn.ToolTipText = tn.ToolTipText + sensorindex + ": " + my_Tag.ModuleProperties.ModuleIndexInDatabase.ToString();
                                            }
                                        }
                                        break;
                                    
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(true);
                    string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                        st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();


                    ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                            ex,  EventLogEntryType.Error);

                }
            }
            // Refresh runs even for a null node.
            this.Refresh();
        }

        /// <summary>
        /// Moves a module under another node, both found by unique names; when the module name is
        /// not found, a node named by the bare ID number is tried. Returns the number of root
        /// nodes, or -1 after logging an error such as a missing parent.
        /// </summary>
        public short AddModuleToNode(string param_str_ComPortNameAndNumber, EASYBUSCommands.BusType param_bt_BusType , int NodeID, short NodeAddress, int ModuleIDNumber, short ModuleAddress)
        {
            try
            {
                string parentname = EBS20MGlobals.EASYBUSNavigationPanel.BuildUniqueNodeName(param_str_ComPortNameAndNumber, param_bt_BusType, NodeID, NodeAddress);
                string name = EBS20MGlobals.EASYBUSNavigationPanel.BuildUniqueNodeName(param_str_ComPortNameAndNumber, param_bt_BusType, ModuleIDNumber, ModuleAddress);

                System.Windows.Forms.TreeNode[] parentNode = this.Nodes.Find(parentname, true);
                System.Windows.Forms.TreeNode[] tns = this.Nodes.Find(name, true);
                if (tns.Length == 0)
                {
                    tns = this.Nodes.Find(ModuleIDNumber.ToString(), true);
                }


                if (tns.Length != 0)
                {
                    // Removing through the root collection detaches the node from wherever it
                    // sits.
                    this.Nodes.Remove(tns[0]);

                    parentNode[0].Nodes.Add(tns[0]);
                    this.ExpandAll();
                }

                return (short)this.Nodes.Count;
            }
            catch (Exception ex)
            {


                StackTrace st = new StackTrace(true);
                string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                    st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                        ex, EventLogEntryType.Error);

                return -1;
            } 
        }
	    #endregion AddModuleToNode

        #region Recommended 
        /// <summary>
        /// Sets the TreeViewSettings for the recommended view. The port name is not used, and
        /// BuildNodeText reads EASYBUSNavigationPanelViewSettings instead, so of these values only
        /// LargeIcons takes effect, on the next icon load.
        /// </summary>
        public void ViewSettingsRecommended(string param_str_ComPortName)
        {
            this.TreeViewSettings.LargeIcons = true;
            this.TreeViewSettings.Seperator = " - ";
            this.TreeViewSettings.ShowAddresses = false;
            this.TreeViewSettings.ShowDesignator = true;
            this.TreeViewSettings.ShowIDNumbers = true;
            this.TreeViewSettings.ShowType = false;
        }
	    #endregion Recommended

        #region Detailed
        /// <summary>
        /// Sets the detailed view in TreeViewSettings, with the same reach as the recommended view:
        /// only LargeIcons is read later.
        /// </summary>
        public void ViewSettingsDetailed(string param_str_ComPortName)
        {
            this.TreeViewSettings.LargeIcons = false;
            this.TreeViewSettings.Seperator = " - ";
            this.TreeViewSettings.ShowAddresses = true;
            this.TreeViewSettings.ShowDesignator = true;
            this.TreeViewSettings.ShowIDNumbers = true;
            this.TreeViewSettings.ShowType = true;
        }
	    #endregion Detailed

        #endregion Node Functions

        #region Eventhandling

        private void AddEventHandlers()
        {
        }

        private void ReleaseEventHandlers()
        {
        }

        #endregion Eventhandling

        #region Images
        /// <summary>
        /// Loads every icon from the icon directory into StrukturImageList under fixed keys, with a
        /// plain and a "Selected" variant of most, then hands the list to the tree. A missing file
        /// makes Image.FromFile throw, which is logged and rethrown wrapped.
        /// </summary>
        private void AddImagesToImageList(int param_int_ImageWidth, int param_int_ImageHeight)
        {
            if (System.IO.Directory.Exists(this.ImagePath))
            {
                try
                {
                    // Color depth and size are set before the first image is added, so every image
                    // is stored at the requested size.
                    this.StrukturImageList.ColorDepth = ColorDepth.Depth32Bit;
                    this.StrukturImageList.ImageSize = new System.Drawing.Size(param_int_ImageWidth, param_int_ImageHeight);

                    this.StrukturImageList.Images.Add("?", Image.FromFile(System.IO.Path.Combine(ImagePath, "Unknown.PNG")));
                    this.StrukturImageList.Images.Add("T", Image.FromFile(System.IO.Path.Combine(ImagePath, "T.png")));
                    this.StrukturImageList.Images.Add("F", Image.FromFile(System.IO.Path.Combine(ImagePath, "F.png")));
                    this.StrukturImageList.Images.Add("D", Image.FromFile(System.IO.Path.Combine(ImagePath, "D.png")));
                    this.StrukturImageList.Images.Add("TF", Image.FromFile(System.IO.Path.Combine(ImagePath, "TF.png")));
                    this.StrukturImageList.Images.Add("TFD", Image.FromFile(System.IO.Path.Combine(ImagePath, "TFD.png")));
                    this.StrukturImageList.Images.Add("NORMSIGNAL", Image.FromFile(System.IO.Path.Combine(ImagePath, "Normsignal.png")));
                    this.StrukturImageList.Images.Add("REDOX", Image.FromFile(System.IO.Path.Combine(ImagePath, "Leitfähigkeit.png")));

                    this.StrukturImageList.Images.Add("COMPUTER", Image.FromFile(System.IO.Path.Combine(ImagePath, "Computer.png")));
                    this.StrukturImageList.Images.Add("EB2000", Image.FromFile(System.IO.Path.Combine(ImagePath, "EB2000.png")));
                    this.StrukturImageList.Images.Add("COMPORT", Image.FromFile(System.IO.Path.Combine(ImagePath, "ComPort.png")));
                    this.StrukturImageList.Images.Add("CONVERTER", Image.FromFile(System.IO.Path.Combine(ImagePath, "PegelWandler.png")));
                    this.StrukturImageList.Images.Add("SWITCH", Image.FromFile(System.IO.Path.Combine(ImagePath, "SchaltModul.png")));
                    this.StrukturImageList.Images.Add("REGLER", Image.FromFile(System.IO.Path.Combine(ImagePath, "Regler.png")));
                    this.StrukturImageList.Images.Add("EB3000", Image.FromFile(System.IO.Path.Combine(ImagePath, "EB3000.png")));
                    this.StrukturImageList.Images.Add("EBUW", Image.FromFile(System.IO.Path.Combine(ImagePath, "EBUW.png")));

                    this.StrukturImageList.Images.Add("Gewicht", Image.FromFile(System.IO.Path.Combine(ImagePath, "GEWICHT.png")));
                    this.StrukturImageList.Images.Add("Impuls", Image.FromFile(System.IO.Path.Combine(ImagePath, "Impuls.png")));
                    this.StrukturImageList.Images.Add("Leitfähigkeit", Image.FromFile(System.IO.Path.Combine(ImagePath, "Leitfähigkeit.png")));
                    this.StrukturImageList.Images.Add("O2Flüssig", Image.FromFile(System.IO.Path.Combine(ImagePath, "O2Flüssig.png")));
                    this.StrukturImageList.Images.Add("O2Gas", Image.FromFile(System.IO.Path.Combine(ImagePath, "O2Gas.png")));
                    this.StrukturImageList.Images.Add("ph", Image.FromFile(System.IO.Path.Combine(ImagePath, "ph.png")));
                    this.StrukturImageList.Images.Add("PPM", Image.FromFile(System.IO.Path.Combine(ImagePath, "PPM.png")));
                    this.StrukturImageList.Images.Add("Selected?", Image.FromFile(System.IO.Path.Combine(ImagePath, "Unknown.PNG")));
                    this.StrukturImageList.Images.Add("SelectedT", Image.FromFile(System.IO.Path.Combine(ImagePath, "T.png")));
                    this.StrukturImageList.Images.Add("SelectedF", Image.FromFile(System.IO.Path.Combine(ImagePath, "F.png")));
                    this.StrukturImageList.Images.Add("SelectedD", Image.FromFile(System.IO.Path.Combine(ImagePath, "D.png")));
                    this.StrukturImageList.Images.Add("SelectedTF", Image.FromFile(System.IO.Path.Combine(ImagePath, "TF.png")));
                    this.StrukturImageList.Images.Add("SelectedTFD", Image.FromFile(System.IO.Path.Combine(ImagePath, "TFD.png")));
                    this.StrukturImageList.Images.Add("SelectedNORMSIGNAL", Image.FromFile(System.IO.Path.Combine(ImagePath, "Normsignal.png")));
                    this.StrukturImageList.Images.Add("SelectedREDOX", Image.FromFile(System.IO.Path.Combine(ImagePath, "Leitfähigkeit.png")));

                    this.StrukturImageList.Images.Add("SelectedEB2000", Image.FromFile(System.IO.Path.Combine(ImagePath, "EB2000.png")));
                    this.StrukturImageList.Images.Add("SelectedCOMPORT", Image.FromFile(System.IO.Path.Combine(ImagePath, "ComPort.png")));
                    this.StrukturImageList.Images.Add("SelectedCONVERTER", Image.FromFile(System.IO.Path.Combine(ImagePath, "PegelWandler.png")));
                    this.StrukturImageList.Images.Add("SelectedSWITCH", Image.FromFile(System.IO.Path.Combine(ImagePath, "SchaltModul.png")));
                    this.StrukturImageList.Images.Add("SelectedREGLER", Image.FromFile(System.IO.Path.Combine(ImagePath, "Regler.png")));
                    this.StrukturImageList.Images.Add("SelectedEB3000", Image.FromFile(System.IO.Path.Combine(ImagePath, "EB3000.png")));
                    this.StrukturImageList.Images.Add("SelectedEBUW", Image.FromFile(System.IO.Path.Combine(ImagePath, "EBUW.png")));

                    this.StrukturImageList.Images.Add("SelectedGewicht", Image.FromFile(System.IO.Path.Combine(ImagePath, "GEWICHT.png")));
                    this.StrukturImageList.Images.Add("SelectedImpuls", Image.FromFile(System.IO.Path.Combine(ImagePath, "Impuls.png")));
                    this.StrukturImageList.Images.Add("SelectedLeitfähigkeit", Image.FromFile(System.IO.Path.Combine(ImagePath, "Leitfähigkeit.png")));
                    this.StrukturImageList.Images.Add("SelectedO2Flüssig", Image.FromFile(System.IO.Path.Combine(ImagePath, "O2Flüssig.png")));
                    this.StrukturImageList.Images.Add("SelectedO2Gas", Image.FromFile(System.IO.Path.Combine(ImagePath, "O2Gas.png")));
                    this.StrukturImageList.Images.Add("Selectedph", Image.FromFile(System.IO.Path.Combine(ImagePath, "ph.png")));
                    this.StrukturImageList.Images.Add("SelectedPPM", Image.FromFile(System.IO.Path.Combine(ImagePath, "PPM.png")));
                    this.StrukturImageList.Images.Add("CheckedItem", Image.FromFile(System.IO.Path.Combine(ImagePath, "checked.png")));

                    // Only after all images are in is the list assigned, so the tree does not use
                    // a partly filled list.
                    this.ImageList = this.StrukturImageList;
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(true);
                    string ErrorWhere = "Function: " + st.GetFrame((int)0).GetMethod().ToString() + "in File: " +
                        st.GetFrame((int)0).GetFileName() + " in Line: " + st.GetFrame((int)0).GetFileLineNumber().ToString();


                    ErrorLogging.EventLogging.WriteEventLog(ErrorWhere + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(),
                                                            ex, EventLogEntryType.Error);

                    throw new Exception(ErrorWhere + " failed...\n" + this.GetType().Assembly.FullName.ToString(), ex);
                }
            }
        }
        #endregion Images

        #region System and Managemant methods

        #region DeleteAll

        /// <summary>
        /// Clears the tree and rebuilds images and menus through InitializeComponents.
        /// </summary>
        public void DeleteAll()
        {

            this.InitializeComponents();
           

        }
        #endregion DeleteAll

        #region ChangeName
        /// <summary>
        /// Sets the module name in the tag of the one node with this name. Returns false when the
        /// name does not match exactly one node, the node has no tag, or the tag is not a cl_Tag. A
        /// null name leaves the stored name unchanged but still returns true.
        /// </summary>
        public bool ChangeName(string param_str_UniqueNodeName, string param_str_ModuleIdentification)
        {
            System.Windows.Forms.TreeNode[] tns = this.Nodes.Find(param_str_UniqueNodeName, true);
            if ((tns.Length == 1) && (tns[0].Tag != null))
            {
                try
                {
                    EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag tag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tns[0].Tag;
                    if (param_str_ModuleIdentification != null)
                    {
                        tag.ModuleProperties.ModuleName = param_str_ModuleIdentification;
                    }
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
                
        }
	    #endregion ChangeName


        #region ChangeDisplayUnit
        /// <summary>
        /// Sets the display unit code in the tag of the one node with this name; false when the
        /// node is missing, not unique, untagged or holds another tag type.
        /// </summary>
        public bool ChangeDisplayUnit(string param_str_UniqueNodeName , short param_i16_DisplayUnitCode)
        {
            System.Windows.Forms.TreeNode[] tns = this.Nodes.Find(param_str_UniqueNodeName, true);
            if ((tns.Length == 1) && (tns[0].Tag != null))
            {
                try
                {
                    ((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tns[0].Tag).ModuleProperties.AnzeigeMessEinheit = param_i16_DisplayUnitCode;
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
	    #endregion ChangeDisplayUnit

        /// <summary>
        /// Sets display unit, measuring type, decimal position, alarm limits and display range in
        /// one step; same lookup and false cases as ChangeDisplayUnit.
        /// </summary>
        public bool ChangeProperties(string param_str_UniqueNodeName, short param_i16_MeasuringUnitCode, short param_i16_MeasuringCode, short param_i16_DecimalPointPosition, double param_dbl_MaxAlarm, double param_dbl_MinAlarm, double param_dbl_MinDisplayRange, double param_dbl_MaxDisplayRange)
        {
            System.Windows.Forms.TreeNode[] tns = this.Nodes.Find(param_str_UniqueNodeName, true);
            if ((tns.Length == 1) && (tns[0].Tag != null))
            {
                try
                {
                    EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag tag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tns[0].Tag;
                    tag.ModuleProperties.AnzeigeMessEinheit = param_i16_MeasuringUnitCode;
                    tag.ModuleProperties.AnzeigeMessArt = param_i16_MeasuringCode;
                    tag.ModuleProperties.AnzeigeDecimalPointPosition = param_i16_DecimalPointPosition;
                    tag.ModuleProperties.MaxAlarm = param_dbl_MaxAlarm;
                    tag.ModuleProperties.MinAlarm = param_dbl_MinAlarm;
                    tag.ModuleProperties.MinDisplayRange = param_dbl_MinDisplayRange;
                    tag.ModuleProperties.MaxDisplayRange = param_dbl_MaxDisplayRange;
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        #region ChangeAddress

        /// <summary>
        /// Builds the node name from "COM" plus the port number, the bus type EASYBus and the
        /// serial number, then changes the address through the string overload.
        /// </summary>
        public bool ChangeAddress(short param_i16_ComPortNummer, int param_i32_SerienNummer, short param_i16_NeueAdresse)
        {
            string param_str_UniqueNodeName = EBS20MGlobals.EASYBUSNavigationPanel.BuildUniqueNodeName("COM" + param_i16_ComPortNummer.ToString(), EASYBUSCommands.BusType.EASYBus , (long)param_i32_SerienNummer);
            return this.ChangeAddress(param_str_UniqueNodeName, param_i16_NeueAdresse);
        }

        /// <summary>
        /// Sets the address in the tag of the one node with this name; false when the node is
        /// missing, not unique, untagged or holds another tag type.
        /// </summary>
        public bool ChangeAddress(string param_str_UniqueNodeName, short param_i16_NewAddress)
        {
            System.Windows.Forms.TreeNode[] tns = this.Nodes.Find(param_str_UniqueNodeName, true);
            if ((tns.Length == 1) && (tns[0].Tag != null))
            {
                try
                {
                    ((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tns[0].Tag).ModuleProperties.Address = param_i16_NewAddress;
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion ChangeAddress

        #region ChangeIcon
        /// <summary>
        /// Sets both image keys so the icon stays the same whether the node is selected or not;
        /// false unless exactly one node has this name.
        /// </summary>
        public bool ChangeIcon(string param_str_UniqueNodeName, string param_str_ImageKey)
        {
            System.Windows.Forms.TreeNode[] tns = this.Nodes.Find(param_str_UniqueNodeName, true);
            if (tns.Length == 1)
            {
                tns[0].SelectedImageKey = param_str_ImageKey;
                tns[0].ImageKey = param_str_ImageKey;

                return true;
            }
            return false;
        }
        #endregion ChangeIcon

        #region ChangeModuleIndexInDataBase
        /// <summary>
        /// Stores the module's database index in its tag; same false cases as the other Change
        /// methods.
        /// </summary>
        public bool ChangeModuleIndexInDataBase(string param_str_UniqueNodeName, long param_i64_ModuleIndexInDataBase)
        {
            System.Windows.Forms.TreeNode[] tns = this.Nodes.Find(param_str_UniqueNodeName, true);
            if ((tns.Length == 1) && (tns[0].Tag != null))
            {
                try
                {
                    ((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tns[0].Tag).ModuleProperties.ModuleIndexInDatabase = param_i64_ModuleIndexInDataBase;
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion ChangeModuleIndexInDataBase

        #region ChangeAufzeichnungsIndexInDataBase
        /// <summary>
        /// Stores the recording's database index in the module tag; same false cases as the other
        /// Change methods.
        /// </summary>
        public bool ChangeAufzeichnungsIndexInDataBase(string param_str_UniqueNodeName, long param_i64_AufzeichnungsIndexInDataBase)
        {
            System.Windows.Forms.TreeNode[] tns = this.Nodes.Find(param_str_UniqueNodeName, true);
            if ((tns.Length == 1) && (tns[0].Tag != null))
            {
                try
                {
                    ((EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tns[0].Tag).ModuleProperties.AufzeichnungsIndexInDatabase = param_i64_AufzeichnungsIndexInDataBase;
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the recording flag, cycle time and window setting into the tag; same false cases
        /// as the other Change methods.
        /// </summary>
        public bool ChangeRecordSettingsInDataBase(string param_str_UniqueNodeName, bool param_b_UseModuleInRecording, double param_dbl_CycleTime, short param_i16_ShowMDIWindow)
        {

            System.Windows.Forms.TreeNode[] tns = this.Nodes.Find(param_str_UniqueNodeName, true);

            if ((tns.Length == 1) && (tns[0].Tag != null))
            {
                try
                {
                    EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag tag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tns[0].Tag;
                    tag.ModuleProperties.UseModuleInRecording = param_b_UseModuleInRecording;
                    tag.ModuleProperties.CycleTime = param_dbl_CycleTime;
                    tag.ModuleProperties.ShowMDIWindow = param_i16_ShowMDIWindow;
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces a module's tag with the given one, finding the node by the name built from the
        /// tag's own port, bus type, ID and address. When the module has channels and is flagged
        /// for recording, its parent's tag is flagged as well. A parent without a cl_Tag makes the
        /// cast fail, and the method returns false.
        /// </summary>
        public bool ChangeModuleTag(EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag param_Tag)
        {
            string UI_Name = EBS20MGlobals.EASYBUSNavigationPanel.BuildUniqueNodeName(param_Tag.ModuleProperties.GetPortNameAndNumber(), param_Tag.ModuleProperties.BusType, param_Tag.ModuleProperties.IDNumber, param_Tag.ModuleProperties.Address);
            System.Windows.Forms.TreeNode[] tns = this.Nodes.Find(UI_Name, true);
            if ((tns.Length == 1) && (tns[0].Tag != null))
            {
                try
                {
                    tns[0].Tag = param_Tag;
                    if ((param_Tag.ModuleProperties.ChannelCount > 0) && (param_Tag.ModuleProperties.UseModuleInRecording == true))
                    {
                        EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag PTag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tns[0].Parent.Tag;
                        if (PTag.ModuleProperties.UseModuleInRecording != true)
                        {
                            PTag.ModuleProperties.UseModuleInRecording = true;
                        }
                    }

                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion ChangeAufzeichnungsIndexInDataBase

        #region SelectModule
        /// <summary>
        /// Selects the node whose unique name is built from the tag's port, bus type, ID and
        /// address; true only when exactly one node matches.
        /// </summary>
        public bool SelectModule(EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag param_Tag)
        {
            string name = EBS20MGlobals.EASYBUSNavigationPanel.BuildUniqueNodeName(param_Tag.ModuleProperties.GetPortNameAndNumber(), param_Tag.ModuleProperties.BusType, param_Tag.ModuleProperties.IDNumber, param_Tag.ModuleProperties.Address);
            return this.SelectNode(name);
        }
	    #endregion SelectModule
        
        #region SelectNode
        /// <summary>
        /// Selects a node by name; false unless exactly one node carries it.
        /// </summary>
        public bool SelectNode(string param_string_NodeName)
        {
            bool param_return = false;
            System.Windows.Forms.TreeNode[] tns = this.Nodes.Find(param_string_NodeName, true);
            if (tns.Length == 1)
            {
                param_return = this.SelectNode(tns[0]);
            }
            return param_return;
        }
        #endregion SelectNode

        #region SelectNode (Overloaded)
        /// <summary>
        /// Find returns an array, empty when nothing matches, so this test passes for any node
        /// passed in. HideSelection is turned off so the highlight stays when the tree loses focus.
        /// </summary>
        public bool SelectNode(System.Windows.Forms.TreeNode param_TreeNode)
        {
            bool param_return = false;
            if (this.Nodes.Find(param_TreeNode.Name, true) != null)
            {
                this.SelectedNode = param_TreeNode;
                this.HideSelection = false;
                param_return = true;
            }
            return param_return;
        }
        #endregion SelectNode (Overloaded)
        #endregion System and Managemant methods

        #region Progress Bar Overview
        /// <summary>
        /// Adds one marquee progress bar per port, named "ProgressBar" plus the port name, and
        /// places it right of the port node. A second call for the same port does nothing.
        /// </summary>
        public void AddProgressBar(string ComPortNameAndNumber)
        {
            bool ControlExisting = false;
            foreach (object objCotrols in this.Controls)
            {
                if (((Control)objCotrols).Name == "ProgressBar" + ComPortNameAndNumber)
                {
                    ControlExisting = true;
                }
            }
            if (ControlExisting == false)
            {
                ProgressBar ProgBar = new ProgressBar();
                ProgBar.Style = ProgressBarStyle.Marquee;
                ProgBar.Name = "ProgressBar" + ComPortNameAndNumber;
                
                ProgBar.Height = 15;
                ProgBar.Width = 100;
                this.Controls.Add(ProgBar);
                this.RealignProgressBars();
            }
            


        }

        /// <summary>
        /// Removes the port's bar from the controls and then removes the element at the counted
        /// position from pbArray; SystemArrayRemove does nothing when that position lies outside
        /// the array.
        /// </summary>
        public void RemoveProgressBar(string ComPortNameAndNumber)
        {
            int i = 0;
            foreach (System.Windows.Forms.Control my_Control in this.Controls)
            {
                if (my_Control.Name == ("ProgressBar" + ComPortNameAndNumber))
                {
                    this.Controls.Remove(my_Control);
                    break;
                }
                i++;
            }
            if (this.Controls.Count > 0)
            {
                this.SystemArrayRemove<ProgressBar>(ref pbArray, i);
            }
        }

        /// <summary>
        /// Returns a copy of the array without one element. Example: four elements and index 1 copy
        /// element 0, then elements 2 and 3, into a new array of three. An index below 0 or past
        /// the end leaves the array unchanged.
        /// </summary>
        public void SystemArrayRemove<T>(ref T[] ref_o_Source, int param_i32_Index)
        {
            if ((param_i32_Index < 0) || (param_i32_Index >= ref_o_Source.Length))
                return;
            T[] o_Target = new T[ref_o_Source.Length - 1];
            Array.Copy(ref_o_Source, 0, o_Target, 0, param_i32_Index);
            Array.Copy(ref_o_Source, param_i32_Index + 1, o_Target, param_i32_Index, o_Target.Length - param_i32_Index);
            ref_o_Source = o_Target;
        }

        /// <summary>
        /// Returns a copy of the array without the given bar, compared by reference. Exactly one
        /// element must match; with none, the copy is one slot too small and the loop fails on the
        /// last element.
        /// </summary>
        public void Remove(ref ProgressBar[] ref_o_Source, ProgressBar param_o_Value)
        {
            ProgressBar[] o_Target = new ProgressBar[0];
            Array.Resize(ref o_Target, ref_o_Source.Length - 1);
            
            short j = 0;
            short k = 0;
            foreach (System.Windows.Forms.ProgressBar my_Value in ref_o_Source)
            {
                
                if ((object)my_Value != (object)param_o_Value)
                {
                    o_Target[j] = ref_o_Source[k];
                    j++;

                }
                k++;
            }
            ref_o_Source = o_Target;
        }

        /// <summary>
        /// Places every progress bar vertically centered on its port node and 8 pixels right of it.
        /// Example: node at y 60 with height 30 and a bar of height 15 give top 60 + 15 − 7 = 68.
        /// Each bar's port node must still exist.
        /// </summary>
        public void RealignProgressBars()
        {
            foreach (Control cont in this.Controls)
            {

                if (cont.Name.Contains("ProgressBar"))
                {
                    string cont_temp = cont.Name.Replace("ProgressBar", "");
                    TreeNode[] tns = this.Nodes.Find(cont_temp, true);
                    int PBarHigh = cont.Bounds.Height / 2;
                    int NodeHigh = tns[0].Bounds.Height / 2;
                    cont.Top = tns[0].Bounds.Y + NodeHigh - PBarHigh;
                    cont.Left = tns[0].Bounds.Right + 8;
                    
                   
                        
                }
            }
        }



        #endregion Progress Bar Overview

        #region Events

        /// <summary>
        /// Collapsing the computer node hides every port bar, because the port nodes are no longer
        /// visible and DrawNode does not run for them to hide the bars.
        /// </summary>
        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            if ((e.Action == TreeViewAction.Collapse) )
            {
                if(e.Node.Name.Contains("Computer_MAC_Address"))
                {
                    foreach (Control con in this.Controls)
                    {
                        if (con.Name.Contains("ProgressBarCOM"))
                        {
                            con.Visible = false;
                        }
                    }
                }
            }
        }

        #endregion Events
	    #region Disable ContextMenues
        /// <summary>
        /// Sets whether the port menu is blocked and returns the new value;
        /// cms_COMEinstellungen_Opening checks it on each opening.
        /// </summary>
        public bool DisableComPortContextMenu(bool param_b_TrueOrFalse)
        {
            this.b_DisableComPortContextMenu = param_b_TrueOrFalse;
            return this.b_DisableComPortContextMenu;
        }

        /// <summary>
        /// Sets whether the computer menu and its port search are blocked and returns the new
        /// value.
        /// </summary>
        public bool DisableComputerContextMenu(bool param_b_TrueOrFalse)
        {
            this.b_DisableComputerContextMenu = param_b_TrueOrFalse;
            return this.b_DisableComputerContextMenu;
        }
        #endregion Disable ContextMenues

        #region GetUsedComPortSettings
        /// <summary>
        /// Collects the settings of every port node under the computer node, one slot per port;
        /// ports without a tag leave their slot null. The settings of the port with the given
        /// number are also returned through out_ComPortSetting, null when no such port exists.
        /// Needs the computer node; with an empty tree Nodes[0] throws.
        /// </summary>
        public EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings[] GetUsedComPortSettings(short param_i16_ComPortNumber, out EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings out_ComPortSetting)
        {
            EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings[] ret_val = new EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings[0];
            out_ComPortSetting = null;
            if ((this.Nodes[0] != null) && (this.Nodes[0].Nodes != null))
            {
                foreach (System.Windows.Forms.TreeNode tn in this.Nodes[0].Nodes)
                {
                    if (tn.Name.Remove(3, (tn.Name.Length - 3)) == "COM")
                    {
                        Array.Resize<EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings>(ref ret_val, ret_val.Length + 1);
                        EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag Tag = (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag)tn.Tag;
                        if (Tag != null)
                        {
                            // Each port tag must hold its settings at MenuSettings.Content[0], as
                            // the Save methods store them.
                            ret_val[ret_val.Length - 1] = (EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings)(((object[])Tag.MenuSettings.Content))[0];

                            if (tn.Name == ("COM" + param_i16_ComPortNumber.ToString()))
                            {
                                out_ComPortSetting = ret_val[ret_val.Length - 1];
                            }
                        }
                    }
                }
            }
            return ret_val;
        }

        /// <summary>
        /// Returns only the settings of one port, or null when it has none.
        /// </summary>
        public EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings GetUsedComPortSettings(short param_i16_ComPortNumber)
        {
            EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings ret_val;
            this.GetUsedComPortSettings(param_i16_ComPortNumber, out ret_val);
            return ret_val;
        }

        /// <summary>
        /// Port number -1 matches no port name, so only the array is of use here.
        /// </summary>
        public EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings[] GetUsedComPortSettings()
        {
            EBS20MGlobals.EASYBUSNavigationPanel.ComPortContextMenuSettings ret_val;
            return this.GetUsedComPortSettings((short)-1, out ret_val);
        }
	    #endregion GetUsedComPortSettings

        #region GetUsedComPorts
        /// <summary>
        /// Returns the numbers of all port nodes, e.g. 3 for "COM3", in tree order; an empty tree
        /// yields an empty array.
        /// </summary>
        public short[] GetUsedComPorts()
        {
            short[] ret_val = new short[0];
            if ((this.Nodes.Count > 0) && (this.Nodes[0] != null) && (this.Nodes[0].Nodes != null))
            {
                foreach (System.Windows.Forms.TreeNode tn in this.Nodes[0].Nodes)
                {
                    if (tn.Name.Remove(3, (tn.Name.Length - 3)) == "COM")
                    {
                        Array.Resize<short>(ref ret_val, ret_val.Length + 1);
                        // Removing "COM" leaves the digits, which Convert.ToInt16 turns into the
                        // port number.
                        ret_val[ret_val.Length - 1] = Convert.ToInt16(tn.Name.Replace("COM", ""));
                    }
                     
                 }
            }
            return ret_val;
        }


        #endregion GetUsedComPorts

        #endregion Subroutines and Methods

        #region private static voids
        #endregion private static voids
        #region Variables and Initialisation
        #endregion Variables and Initialisation

        #region Properties
        #endregion Properties

        #region Sub, Functions, Methods
        #endregion Sub, Functions, Methods 

        #region Events
        #endregion Events

        #region OverloadedMethods


        #endregion OverloadedMethods
        #endregion Initialisation and construction
    }
}
