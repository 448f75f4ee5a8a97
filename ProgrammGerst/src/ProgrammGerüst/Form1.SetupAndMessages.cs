/*
 * Keeps program state and window layout in XML files and handles the main form's menu, settings
 * and closing events. The Broken and FirstStart flags sit under the root element of the program
 * settings file; IsFirstStart and IsBrokenFlagSetInXMLFile read them back, falling back to
 * defaults when the file or the flag is missing. ShowUserBalloonToolTips points the user at the
 * next setup step in the navigation panel, and AddActualModulesToDatabase writes every module
 * chosen for recording into the database and hands each one's primary key back to the panel. On
 * closing, the form clears FirstStart, refuses while a recording runs, and otherwise saves the
 * module tags, each module view's window layout to ModuleWindows.lst (keyed by database index and
 * a count from GetMDIModulAnsichtIndex) and the general settings.
 */
using System;
using System.IO;
using System.Globalization;
using DataCollector;
using EBS20MGlobals;
using ErrorLogging;
using System.Drawing;
using System.Windows.Forms;
using ThreadSafeAccess;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using NeedfulThings;
using XML_Helper;
using EASYBUSFunctions;
using EASYBUSCommands;

using C1.Win.C1Chart;
using C1.Win.C1Chart.Extended;
using System.Security;
using System.Security.Permissions;
using UniversalDataBaseConnection;

//------ Modul Childs ----------//
using MIDModulChild;
//------ Modul Childs ----------//



namespace ProgrammGerüst
{
    public partial class Form1 : Form
    {
        #region helper functions

        /// <summary>
        /// Writes the Broken flag as "True" or "False" into the settings file, creating the file
        /// first if needed. It returns false only when creating, loading or saving the file throws.
        /// A failure to append a missing flag element is logged, but the file is still saved and
        /// true is returned.
        /// </summary>
        private bool SetBrokenFlagInXMLFile(bool param_b_BrokenFlag)
        {
            try
            {
                XmlDocument lxmDocument = new XmlDocument();

                // A missing file is created with just a root element, so the Load below always has
                // a document to read.
                if (!File.Exists(this.ProgrammSettingsPathAndFile))
                {
                    FileStream fs = File.Create(this.ProgrammSettingsPathAndFile);
                    fs.Close();
                    fs.Dispose();
                    // The root name ends in the current UTC file-time count, so it differs between
                    // files. Readers reach the root through FirstChild, never by its name.
                    XmlNode Root_Node_DataStructure = lxmDocument.CreateElement("EBS_20_M_Programm_Settings_" + DateTime.UtcNow.ToFileTimeUtc().ToString());
                    lxmDocument.AppendChild(Root_Node_DataStructure);
                    lxmDocument.Save(this.ProgrammSettingsPathAndFile);
                }

                // Loads from disk even right after creating the file, so both paths edit the same
                // document and flags already stored are kept.
                lxmDocument.Load(this.ProgrammSettingsPathAndFile);

                try
                {
                    // SelectSingleNode gives null when the flag has never been written. The
                    // resulting NullReferenceException is what sends control to the catch, which
                    // appends the element instead.
                    lxmDocument.FirstChild.SelectSingleNode("Broken").InnerXml = param_b_BrokenFlag.ToString();
                }
                catch
                {
                    try
                    {
                        // GenerateXMLElement builds the element in another document, so ImportNode
                        // is needed before it can join this tree.
                        lxmDocument.FirstChild.AppendChild(lxmDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("Broken", param_b_BrokenFlag), true));
                    }
                    catch (Exception ex)
                    {
                        StackTrace st = new StackTrace(true);
                        ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() +
                           " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                    }
                }

                lxmDocument.Save(this.ProgrammSettingsPathAndFile);

                // Saving here persists either the updated text or the newly appended element.
                return true;
            }
            catch (Exception err)
            {
                StackTrace st = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() +
                   " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), err, EventLogEntryType.Error);
            }

            return false;
        }

        /// <summary>
        /// Same create, load, update-or-append and save sequence as SetBrokenFlagInXMLFile, applied
        /// to the FirstStart flag. Form1_FormClosing calls it with false, so the next run no longer
        /// counts as a first start.
        /// </summary>
        private bool SetFirstStartFlagInXMLFile(bool param_b_FirstStartFlag)
        {
            try
            {
                XmlDocument lxmDocument = new XmlDocument();

                if (!File.Exists(this.ProgrammSettingsPathAndFile))
                {
                    FileStream fs = File.Create(this.ProgrammSettingsPathAndFile);
                    fs.Close();
                    fs.Dispose();
                    XmlNode Root_Node_DataStructure = lxmDocument.CreateElement("EBS_20_M_Programm_Settings_" + DateTime.UtcNow.ToFileTimeUtc().ToString());
                    lxmDocument.AppendChild(Root_Node_DataStructure);
                    lxmDocument.Save(this.ProgrammSettingsPathAndFile);
                }

                lxmDocument.Load(this.ProgrammSettingsPathAndFile);

                try
                {
                    // A first write on a file without this element throws here and falls through
                    // to the append below.
                    lxmDocument.FirstChild.SelectSingleNode("FirstStart").InnerXml = param_b_FirstStartFlag.ToString();
                }
                catch
                {
                    try
                    {
                        lxmDocument.FirstChild.AppendChild(lxmDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("FirstStart", param_b_FirstStartFlag), true));
                    }
                    catch (Exception ex)
                    {
                        StackTrace st = new StackTrace(true);
                        ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() +
                           " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                    }
                }

                lxmDocument.Save(this.ProgrammSettingsPathAndFile);

                return true;
            }
            catch (Exception err)
            {
                StackTrace st = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() +
                   " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), err, EventLogEntryType.Error);
            }

            return false;
        }

        /// <summary>
        /// True until the FirstStart flag of the program settings file says otherwise (no file or no flag: first start).
        /// </summary>
        private bool IsFirstStart
        {
            get { return GetFlagFromXMLFile("FirstStart", true); }
        }

        /// <summary>
        /// True while the Broken flag of the program settings file is set: a recording was running when the program ended.
        /// </summary>
        private bool IsBrokenFlagSetInXMLFile
        {
            get { return GetFlagFromXMLFile("Broken", false); }
        }

        /// <summary>
        /// Any failure returns param_b_Default: a missing file, a missing flag node (null InnerText
        /// dereference), or text Convert.ToBoolean cannot parse. For example, "True" or "false"
        /// parse, while "1" or "yes" give the default.
        /// </summary>
        private bool GetFlagFromXMLFile(string param_str_Flag, bool param_b_Default)
        {
            try
            {
                XmlDocument lxmDocument = new XmlDocument();
                lxmDocument.Load(this.ProgrammSettingsPathAndFile);
                // FirstChild is the root element written by the two Set methods; the flag is
                // looked up as a direct child of it.
                return Convert.ToBoolean(lxmDocument.FirstChild.SelectSingleNode(param_str_Flag).InnerText);
            }
            catch (Exception)
            {
                return param_b_Default;
            }
        }

        /// <summary>
        /// Names the menu items in the system language (their designer text is the caption's key in the XML file),
        /// offers the database types, and fills the navigation panel: the module tree of the last run (Modules.lst,
        /// deleted at a first start) and this computer.
        /// </summary>
        private void InitializeComponents()
        {
            // The XML path must be set before LoadModuleTags, and the found-module handler
            // attached before it, so modules restored from the last run are reported.
            sp_NavigationPanel.XMLPathAndFileName = XMLPathAndFileName;
            sp_NavigationPanel.evh_FoundModule += SearchModules_evh_FoundModule;
            sp_NavigationPanel.LoadModuleTags();
            sp_NavigationPanel.AddComputer(priv_str_MACAddress, Networking.GetMachineName(), Networking.GetIPAddress(),
                                           Networking.GetDomainName(), Networking.GetLoggedInUserName());
            // Runs once on the designer texts. A second pass would use the already translated
            // captions as lookup keys.
            NameMenuItems(ms_MainMenu.Items);
            cb_EinstellungenDatenbankTypAuswählen.Items.Add("SQLite");
            // The handler is detached while index 0 is selected, so this initial selection does
            // not build a DataBase. It is reattached so later user choices do.
            cb_EinstellungenDatenbankTypAuswählen.SelectedIndexChanged -= cb_EinstellungenDatenbankTypAuswählen_SelectedIndexChanged;
            cb_EinstellungenDatenbankTypAuswählen.SelectedIndex = 0;
            cb_EinstellungenDatenbankTypAuswählen.SelectedIndexChanged += cb_EinstellungenDatenbankTypAuswählen_SelectedIndexChanged;
        }

        /// <summary>
        /// Walks the menu tree depth-first. Each item's current Text is the lookup key for the
        /// caption in the system language, and an item without a match keeps its text.
        /// </summary>
        private void NameMenuItems(ToolStripItemCollection param_Items)
        {
            foreach (ToolStripItem lItem in param_Items)
            {
                string lstr_Caption;
                if (XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName, lItem.Text, SystemLanguage.ToString(), out lstr_Caption))
                {
                    lItem.Text = lstr_Caption;
                }
                // Only ToolStripMenuItem has DropDownItems; separators and other items end the
                // recursion.
                if (lItem is ToolStripMenuItem)
                {
                    NameMenuItems(((ToolStripMenuItem)lItem).DropDownItems);
                }
            }
        }

        /// <summary>
        /// Short form for status lines; it forwards with the error flag set to false.
        /// </summary>
        private void AddErrorOrStatusMessage(string param_str_Message)
        {
            this.AddErrorOrStatusMessage(param_str_Message, false);
        }

        /// <summary>
        /// ThreadSafeAccess.AppendText is used so worker threads can also post messages to the rich
        /// text box.
        /// </summary>
        private void AddErrorOrStatusMessage(string param_str_Message, bool param_b_Error)
        {
            ThreadSafeAccess.ThreadSafeAccess.AppendText(this.rtb_ErrorAndStatusMessages, param_str_Message);
        }

        /// <summary>
        /// Holds the balloon currently shown. ShowUserBalloonToolTips disposes it before making a
        /// new one, so repeated calls leave only one tooltip alive.
        /// </summary>
        private ToolTip priv_tt_BalloonToolTip = null;

        /// <summary>
        /// Picks the first unmet setup step, in this order: no COM port, then a COM port with no
        /// modules, then modules with none used in recording. It shows a balloon with a localized
        /// title and text at the matching node of the navigation panel. When every step is met, it
        /// shows nothing and assisted mode is switched off.
        /// </summary>
        public void ShowUserBalloonToolTips()
        {
            if (this.priv_tt_BalloonToolTip != null)
                this.priv_tt_BalloonToolTip.Dispose();

            ToolTip tt = new ToolTip();
            this.priv_tt_BalloonToolTip = tt;

            tt.IsBalloon = true;
            tt.UseAnimation = true;
            tt.UseFading = true;
            tt.ToolTipIcon = ToolTipIcon.Info;
            tt.ToolTipTitle = "";
            tt.ShowAlways = true;

            Boolean lb_Check = false;
            string str_HelpText = "";
            string str_HelpTitle = "";

            int lpLocationX = 0;
            int lpLocationY = 0;
            // Display time in milliseconds, so the balloon stays for 7.5 seconds.
            int lpShowDuration = 7500;

            // Only this branch and the final else write bAssistedMode. The two middle cases leave
            // it at its previous value.
            if (!this.sp_NavigationPanel.HasComPortsAttached)
            {
                this.bAssistedMode = true;

                //--- Keine COM-Ports ------
                Point lpLocation = this.sp_NavigationPanel.PositionOfFirstComputer;
                lpLocationX = lpLocation.X;
                lpLocationY = lpLocation.Y;

                XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName,
                    "EBS_20_M_BalloonToolTip_KeinComPort", this.SystemLanguage.ToString(), out str_HelpText);

                XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName,
                    "KeinComPort", this.SystemLanguage.ToString(), out str_HelpTitle);

                lb_Check = true;

            }
            else if (!this.sp_NavigationPanel.HasModulesAttached)
            {
                //-- COM-Port vorhanden, aber keine Module ---- 
                this.sp_NavigationPanel.GetUsedComPorts();
                // The balloon is anchored at the first COM port node, since a port exists but no
                // module has been found on it yet.
                Point lpLocation = this.sp_NavigationPanel.PositionOfFirstCOMPort;
                lpLocationX = lpLocation.X;
                lpLocationY = lpLocation.Y;
                XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName,
                    "EBS_20_M_BalloonToolTip_KeineModule", this.SystemLanguage.ToString(),
                    out str_HelpText);

                XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName,
                    "KeineModule", this.SystemLanguage.ToString(),
                    out str_HelpTitle);


                lb_Check = true;
            }
            else if (this.sp_NavigationPanel.GetUsedModuleTags().Length == 0)
            {
                //-- COM-Port vorhanden, aber keine Module in der Aufzeichnung ---- 
                this.sp_NavigationPanel.GetUsedComPorts();
                Point lpLocation = this.sp_NavigationPanel.PositionOfFirstModule;
                lpLocationX = lpLocation.X;
                lpLocationY = lpLocation.Y;
                XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName,
                    "EBS_20_M_BalloonToolTip_KeineModuleInAufzeichnung", this.SystemLanguage.ToString(),
                    out str_HelpText);

                XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName,
                    "KeineModuleInAufzeichnung", this.SystemLanguage.ToString(),
                     out str_HelpTitle);

                lb_Check = true;
            }
            else
            {
                // Reached only when COM ports, modules and at least one recorded module tag all
                // exist.
                this.bAssistedMode = false;
            }

            // lb_Check is set by each of the three problem branches, so the balloon is shown
            // exactly when one of them matched.
            if (lb_Check)
            {
                tt.ToolTipTitle = str_HelpTitle;

                // SetToolTip keeps the help text as the hover tip of the navigation panel after
                // the timed balloon from Show has faded.
                tt.SetToolTip(this.sp_NavigationPanel, str_HelpText);
                tt.Show(str_HelpText, this.sp_NavigationPanel, lpLocationX, lpLocationY, lpShowDuration);
            }

        }

        /// <summary>
        /// Shows the product name, a pre-beta marker and the product version, with the form title
        /// as caption.
        /// </summary>
        private void HM_HelpSystemInformation_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this.ProductName.ToString() + "\n!!Pre-Beta Release!!!\n" + this.ProductVersion.ToString(), this.Text);
        }

        /// <summary>
        /// For every COM port in ComPorts and every module tag the navigation panel lists for that
        /// port, a module used in recording is added to the database and its primary key is read
        /// back. The key is then stored in the panel node found by the port, bus type, ID and
        /// address. Everything runs in one try block, so an exception stops the remaining modules
        /// and is only logged.
        /// </summary>
        private void AddActualModulesToDatabase()
        {
            try
            {
                foreach (EBS20MGlobals.cl_ComPortSettings.cl_ComPort lclComPort in ComPorts)
                {
                    foreach (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag lclTag in sp_NavigationPanel.GetModuleTags(lclComPort.ComPortName))
                    {
                        // Modules not marked for recording get no database row, and their panel
                        // node keeps whatever index it had.
                        if (lclTag.ModuleProperties.UseModuleInRecording)
                        {

                            Int64 l_i64_PrimaryKey = -1;

                            // Measurement kind and unit are stored only as a pair. If either is
                            // zero or negative, both are written as 0. For example, kind 3 with
                            // unit 0 is stored as 0/0.
                            if (lclTag.ModuleProperties.AnzeigeMessArt > 0 && lclTag.ModuleProperties.AnzeigeMessEinheit > 0)
                            {
                                DatenSammler.AddModuleToDatabase(lclTag.ModuleProperties.IDNumber, lclTag.ModuleProperties.Address,
                                    lclComPort.ComPortNumber,
                                    lclTag.ModuleProperties.AnzeigeMessArt, lclTag.ModuleProperties.AnzeigeMessEinheit,
                                    lclTag.ModuleProperties._Offset, lclTag.ModuleProperties._Scale);

                                // The key is looked up with the same five values just inserted, so
                                // the lookup must use the same zeroed kind and unit as the insert
                                // in each branch.
                                l_i64_PrimaryKey = DatenSammler.GetModuleIndexFromDatabase(lclTag.ModuleProperties.IDNumber, lclTag.ModuleProperties.Address,
                                    lclComPort.ComPortNumber,
                                    lclTag.ModuleProperties.AnzeigeMessArt, lclTag.ModuleProperties.AnzeigeMessEinheit);
                            }
                            else
                            {
                                DatenSammler.AddModuleToDatabase(lclTag.ModuleProperties.IDNumber, lclTag.ModuleProperties.Address,
                                    lclComPort.ComPortNumber,
                                    (Int16)0, (Int16)0,
                                    lclTag.ModuleProperties._Offset, lclTag.ModuleProperties._Scale);

                                l_i64_PrimaryKey = DatenSammler.GetModuleIndexFromDatabase(lclTag.ModuleProperties.IDNumber, lclTag.ModuleProperties.Address,
                                    lclComPort.ComPortNumber,
                                    (Int16)0, (Int16)0);
                            }

                            // The unique node name includes the bus type, so the port's bus type
                            // is read from the panel before the name is built.
                            BusType luBusType = sp_NavigationPanel.GetBusType(lclComPort.ComPortName);
                            string str = EBS20MGlobals.EASYBUSNavigationPanel.BuildUniqueNodeName(lclComPort.ComPortName, luBusType,
                                (Int64)lclTag.ModuleProperties.IDNumber, lclTag.ModuleProperties.Address);

                            sp_NavigationPanel.ChangeModuleIndexInDataBase(str, l_i64_PrimaryKey);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                StackTrace st = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() +
                   " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), err, EventLogEntryType.Error);
            }
        }

        #endregion

        #region EventHandler

        /// <summary>
        /// Points UniversalDataBaseConnection at the XML file, then rebuilds DatenSammler only when
        /// none exists yet or the selected type name differs from the current one (compared
        /// case-insensitively). A rebuild opens DataBaseName with the chosen type, shows it in the
        /// status bar, empties the service array and makes sure all tables exist. HM_DateiNeu_Click
        /// also calls this, passing the combo box as sender and a null event argument.
        /// </summary>
        private void cb_EinstellungenDatenbankTypAuswählen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set before any DataBase is created here, since it is a static setting on the
            // connection class.
            UniversalDataBaseConnection.UniversalDataBaseConnection.XMLPathAndFileName = this.XMLPathAndFileName;

            DataBaseType ldbType = DataBaseType.SQLite;

            // The sender is cast to ToolStripComboBox, so any caller must pass that control.
            string lstr_Control = ((ToolStripComboBox)sender).SelectedItem.ToString();

            if (this.DatenSammler == null || !string.Equals(DatenSammler.DataBaseType.ToString(), lstr_Control, StringComparison.OrdinalIgnoreCase))
            {
                // Only "PostGreSQL" maps to PostgreSQL. Every other text, including unknown ones,
                // gives SQLite, and InitializeComponents lists only "SQLite".
                switch (lstr_Control)
                {
                    case "PostGreSQL":
                        ldbType = DataBaseType.PostgreSQL;
                        break;
                    case "SQLite":
                        ldbType = DataBaseType.SQLite;
                        break;
                    default:
                        ldbType = DataBaseType.SQLite;
                        break;
                }
                string lStrDir = SystemInfo.CurrentDirectory;
                this.DatenSammler = new DataBase(ldbType, this.DataBaseName);
                this.tssl_DataBaseInfo.Visible = true;
                this.tssl_DataBaseInfo.Text = ldbType.ToString() + " " + this.DataBaseName;
                // The previous services belong to the replaced DataBase, so the array is reset to
                // empty along with it.
                this.DatenDammlerDienst = new Service[0];
                this.DatenSammler.EstablishAllNeededTables();
            }
        }

        private void HM_HelpShortReference_Click(object sender, EventArgs e)
        {
        }

        private void hMReportABugViaInternetToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hands a fixed path on a network share to the shell, which opens the document with its
        /// associated program.
        /// </summary>
        private void hMReportABugToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("\\\\fileserver.example\\Entwicklung\\Projekte\\G37_0_XX__EBS20M\\G37_0_XX__EBS 20 M - Verbesserungen.doc");
        }

        /// <summary>
        /// Gives each tool strip added to the panel a size entry in the settings object kept in the
        /// panel's Tag, or in a fresh one when Tag is empty. It then places the strip at the X/Y
        /// position that object holds for the strip's name.
        /// </summary>
        private void toolStripPanel2_ControlAdded(object sender, ControlEventArgs e)
        {
            cl_ToolStripPanelSettings lcl_ToolStripPanelSettings = null;

            if (this.toolStripPanel2.Tag != null)
                lcl_ToolStripPanelSettings = (cl_ToolStripPanelSettings)this.toolStripPanel2.Tag;
            else
                lcl_ToolStripPanelSettings = new cl_ToolStripPanelSettings();

            if (sender is ToolStripPanel)
                if (e.Control is ToolStrip)
                {
                    ToolStrip lcl_ToolStrip = (ToolStrip)e.Control;

                    // The entry is keyed by the strip's Name, and the indexer below reads the
                    // position back under the same name.
                    lcl_ToolStripPanelSettings.Add(lcl_ToolStrip.Name, lcl_ToolStrip.Width, lcl_ToolStrip.Height);
                    lcl_ToolStrip.Left = lcl_ToolStripPanelSettings[lcl_ToolStrip.Name].X;
                    lcl_ToolStrip.Top = lcl_ToolStripPanelSettings[lcl_ToolStrip.Name].Y;
                }
        }

        #endregion

        #region SetMDIModulAnischtWindowPreferences

        /// <summary>
        /// Counts the open module views whose tag has the given database index; for example, two
        /// open views of module key 5 give 2. Returns false, with the count left at 0, only when
        /// walking the MDI children throws.
        /// </summary>
        public bool GetMDIModulAnsichtIndex(Int64 param_i64_ModuleIndexInDatabase, out Int32 out_i32_NumberOfModulesAlreadyAdded)
        {
            out_i32_NumberOfModulesAlreadyAdded = 0;

            try
            {
                foreach (Form myForm in this.MdiChildren)
                {
                    // The type test comes first, so the cast and the ModuleTag access run only for
                    // module views.
                    if (myForm is MDIModulAnischt && ((MDIModulAnischt)myForm).ModuleTag.ModuleProperties.ModuleIndexInDatabase == param_i64_ModuleIndexInDatabase)
                        out_i32_NumberOfModulesAlreadyAdded++;
                }

                return true;
            }
            catch (Exception err)
            {
                StackTrace st = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() +
                   " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), err, EventLogEntryType.Error);
            }

            return false;
        }

        /// <summary>
        /// Stores one module view's position, size, window state, active tab and Y-axis range in
        /// ModuleWindows.lst under the local application data folder. A record is keyed by the
        /// module's database index together with the number of its views counted by
        /// GetMDIModulAnsichtIndex. A matching record is overwritten, and any other key gets a new
        /// Module element. Returns true once the file has been saved, and false when creating,
        /// reading or saving fails.
        /// </summary>
        private bool SetMDIModulAnischtWindowPreferences(Point param_Location, Size param_Size, FormWindowState param_WindowState,
            Int64 param_i64_ModuleIndexInDataBase, EBS20MGlobals.Globals.Pages param_ActiveTabPage,
            double dblYAchsenSkalierungMin, double dblYAchsenSkalierungMax)
        {
            try
            {
                string str = NeedfulThings.SystemInfo.DirectoryPath.LocalApplicationData + @"\" + EBS20MGlobals.Globals.GUID + @"\" + "ModuleWindows.lst";
                XmlDocument lxmlDocument = new XmlDocument();

                Int32 li32_ModuleIndex;

                // The return value is ignored. If counting fails, li32_ModuleIndex stays 0 and
                // becomes part of the record key.
                this.GetMDIModulAnsichtIndex(param_i64_ModuleIndexInDataBase, out li32_ModuleIndex);

                #region if file not available
                // A new file gets a ModuleWindows root holding just this module, written in the
                // same shape as the append branch below.
                if (!File.Exists(str))
                {
                    try
                    {
                        // Dispose releases the empty file at once, so the later Save can open it
                        // again.
                        File.Create(str).Dispose();

                        XmlNode lxmlnModuleWindows = lxmlDocument.CreateElement("ModuleWindows");

                        #region create new module
                        XmlNode lxmlnModule = lxmlDocument.CreateElement("Module");
                        XmlAttribute lxmlaModuleIndex = lxmlDocument.CreateAttribute("ModuleIndexInDataBase");
                        lxmlaModuleIndex.InnerText = param_i64_ModuleIndexInDataBase.ToString();
                        lxmlnModule.Attributes.Append(lxmlaModuleIndex);
                        lxmlaModuleIndex = lxmlDocument.CreateAttribute("ModuleIndexInMDIChildForms");
                        lxmlaModuleIndex.InnerText = li32_ModuleIndex.ToString();
                        lxmlnModule.Attributes.Append(lxmlaModuleIndex);
                        // Child order matters: X, Y, Width, Height, FormWindowState,
                        // ActiveTabPage, MinYSkalierung, MaxYSkalierung. The update branch below
                        // writes by position 0 to 7, not by name.
                        lxmlnModule.AppendChild(lxmlDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.X", param_Location.X), true));
                        lxmlnModule.AppendChild(lxmlDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.Y", param_Location.Y), true));
                        lxmlnModule.AppendChild(lxmlDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.Width", param_Size.Width), true));
                        lxmlnModule.AppendChild(lxmlDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.Height", param_Size.Height), true));
                        // Enums are stored as integers, so FormWindowState.Maximized is written as
                        // 2.
                        lxmlnModule.AppendChild(lxmlDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.FormWindowState", Convert.ToInt32(param_WindowState)), true));
                        lxmlnModule.AppendChild(lxmlDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.ActiveTabPage", Convert.ToInt32(param_ActiveTabPage)), true));

                        // The Y-axis limits use the invariant culture, so 1.5 is written as "1.5"
                        // and not "1,5" on a German system.
                        try
                        {
                            lxmlnModule.AppendChild(lxmlDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.MinYSkalierung", dblYAchsenSkalierungMin.ToString(CultureInfo.InvariantCulture)), true));
                            lxmlnModule.AppendChild(lxmlDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.MaxYSkalierung", dblYAchsenSkalierungMax.ToString(CultureInfo.InvariantCulture)), true));
                        }
                        catch (Exception err)
                        {
                            StackTrace st = new StackTrace(true);
                            ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() +
                               " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), err, EventLogEntryType.Error);
                        }

                        lxmlnModuleWindows.AppendChild(lxmlnModule);
                        #endregion

                        lxmlDocument.AppendChild(lxmlnModuleWindows);
                        lxmlDocument.Save(str);

                        return true;
                    }
                    catch (Exception err)
                    {
                        StackTrace st = new StackTrace(true);
                        ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() +
                           " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), err, EventLogEntryType.Error);
                        return false;
                    }
                }
                #endregion
                #region file is there
                // The existing file is loaded and searched for a record with the same database
                // index and view count.
                try
                {
                    lxmlDocument.Load(str);
                    // A file whose root is not ModuleWindows gives null here. The loop then
                    // throws, and the method returns false without saving.
                    XmlNode lxmlnModuleWindows = lxmlDocument.SelectSingleNode("ModuleWindows");

                    bool lb_Check = false;
                    foreach (XmlNode Module_nodes in lxmlnModuleWindows.SelectNodes("Module"))
                    {
                        if (Module_nodes != null)
                        {
                            // Both attributes must match. A missing attribute or non-numeric text
                            // throws and ends the method with false.
                            if (param_i64_ModuleIndexInDataBase == Convert.ToInt64((Module_nodes.Attributes["ModuleIndexInDataBase"].InnerText)))
                                if (li32_ModuleIndex == Convert.ToInt32((Module_nodes.Attributes["ModuleIndexInMDIChildForms"].InnerText)))
                                {
                                    // Overwrites by child position, relying on the order written
                                    // when the record was created.
                                    Module_nodes.ChildNodes[0].InnerXml = param_Location.X.ToString();
                                    Module_nodes.ChildNodes[1].InnerXml = param_Location.Y.ToString();
                                    Module_nodes.ChildNodes[2].InnerXml = param_Size.Width.ToString();
                                    Module_nodes.ChildNodes[3].InnerXml = param_Size.Height.ToString();
                                    Module_nodes.ChildNodes[4].InnerXml = Convert.ToInt32(param_WindowState).ToString();
                                    Module_nodes.ChildNodes[5].InnerXml = Convert.ToInt32(param_ActiveTabPage).ToString();
                                    // A record with fewer than eight children throws here. The
                                    // error is logged, and the six values already written are
                                    // still saved.
                                    try
                                    {
                                        Module_nodes.ChildNodes[6].InnerXml = dblYAchsenSkalierungMin.ToString(CultureInfo.InvariantCulture);
                                        Module_nodes.ChildNodes[7].InnerXml = dblYAchsenSkalierungMax.ToString(CultureInfo.InvariantCulture);
                                    }
                                    catch (Exception err)
                                    {
                                        StackTrace st = new StackTrace(true);
                                        ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() +
                                           " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), err, EventLogEntryType.Error);
                                    }
                                    lb_Check = true;
                                    break;
                                }
                        }
                    }
                    // No record had this key pair, so a new Module element in the same eight-child
                    // layout is added to the existing root.
                    if (!lb_Check)
                    {
                        #region create new module
                        XmlNode lxmlnModule = lxmlDocument.CreateElement("Module");
                        XmlAttribute lxmlaModuleIndex = lxmlDocument.CreateAttribute("ModuleIndexInDataBase");
                        lxmlaModuleIndex.InnerText = param_i64_ModuleIndexInDataBase.ToString();
                        lxmlnModule.Attributes.Append(lxmlaModuleIndex);
                        lxmlaModuleIndex = lxmlDocument.CreateAttribute("ModuleIndexInMDIChildForms");
                        lxmlaModuleIndex.InnerText = li32_ModuleIndex.ToString();
                        lxmlnModule.Attributes.Append(lxmlaModuleIndex);
                        lxmlnModule.AppendChild(lxmlDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.X", param_Location.X), true));
                        lxmlnModule.AppendChild(lxmlDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.Y", param_Location.Y), true));
                        lxmlnModule.AppendChild(lxmlDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.Width", param_Size.Width), true));
                        lxmlnModule.AppendChild(lxmlDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.Height", param_Size.Height), true));
                        lxmlnModule.AppendChild(lxmlDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.FormWindowState", Convert.ToInt32(param_WindowState)), true));
                        lxmlnModule.AppendChild(lxmlDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.ActiveTabPage", Convert.ToInt32(param_ActiveTabPage)), true));
                        try
                        {
                            lxmlnModule.AppendChild(lxmlDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.MinYSkalierung", dblYAchsenSkalierungMin.ToString(CultureInfo.InvariantCulture)), true));
                            lxmlnModule.AppendChild(lxmlDocument.ImportNode(XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.MaxYSkalierung", dblYAchsenSkalierungMax.ToString(CultureInfo.InvariantCulture)), true));
                        }
                        catch (Exception err)
                        {
                            StackTrace st = new StackTrace(true);
                            ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() +
                               " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), err, EventLogEntryType.Error);
                        }
                        lxmlnModuleWindows.AppendChild(lxmlnModule);
                        #endregion
                        lxmlDocument.AppendChild(lxmlnModuleWindows);
                    }
                    // Both the update and the append paths reach this single save.
                    lxmlDocument.Save(str);
                    return true;
                }
                catch (Exception err)
                {
                    StackTrace st = new StackTrace(true);
                    ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() +
                       " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), err, EventLogEntryType.Error);
                }
                #endregion
            }
            catch (Exception err)
            {
                StackTrace st = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() +
                   " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), err, EventLogEntryType.Error);
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Clears FirstStart first, so this happens even when closing is then refused. While a
        /// recording runs, closing is cancelled with a message. Otherwise module tags are saved,
        /// each module view's layout is stored and every MDI child is closed, and the main window
        /// and general settings are written. Any exception cancels closing, so the form stays open.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                //--- Wir sind erfolgreich durchgelaufen.
                //--- Ab jetzt, muss das Programm nicht mehr
                //--- im FirstStart-/Assisted-Mode laufen.
                this.SetFirstStartFlagInXMLFile(false);

                // Cancel is the default, and it is cleared only in the branch that actually saves
                // and closes.
                e.Cancel = true;
                if (this.RecordIsRunning)
                {
                    e.Cancel = true;
                    ErrorReport.ShowMessageBox(ErrorReport.ProgramMessages.AufzeichnungLäuftProgrammWirdNichtGeschlossen, this.Text);
                }
                else
                {
                    e.Cancel = false;

                    //--- Save all module tags ------
                    this.sp_NavigationPanel.SaveModuleTags();

                    //--- Registration of MDIClients -------
                    foreach (Form myForm in this.MdiChildren)
                    {
                        if (myForm is MDIModulAnischt)
                        {
                            MDIModulAnischt lclmyForm = (MDIModulAnischt)myForm;

                            Int64 li64_ModuleIndexInDatabase = lclmyForm.ModuleTag.ModuleProperties.ModuleIndexInDatabase;
                            // Each view is saved before it is closed. The count read for it
                            // therefore includes itself and any views of the same module not yet
                            // closed.
                            SetMDIModulAnischtWindowPreferences(myForm.Location, myForm.Size, myForm.WindowState,li64_ModuleIndexInDatabase,lclmyForm.ActiveTabPage, lclmyForm.dblYAchsenSkalierungMin, lclmyForm.dblYAchsenSkalierungMax);
                        }
                        else if (myForm is ModulÜbersicht2)
                        {
                            ModulÜbersicht2 lclmyForm = (ModulÜbersicht2)myForm;
                        }
                        myForm.Close();
                    }

                    // The main form's own layout, pending garbage files, navigation panel
                    // visibility and panel width go into Settings, and StoreDataInXMLFile writes
                    // them out together.
                    Settings.WindowPreferences.Location = Location;
                    Settings.WindowPreferences.Size = Size;
                    Settings.WindowPreferences.FormWindowState = WindowState;
                    Settings.GeneralSettings.GarbageFiles = this.priv_ArrayOfFilesToDelete;
                    Settings.GeneralSettings.ModulAnsichtAktiv = this.HM_AnsichtNavigationsPanelAnzeigen.Checked;
                    Settings.GeneralSettings.ModulAnsichtBreite = this.panel1.Width;
                    Settings.StoreDataInXMLFile();

                    e.Cancel = false;
                }
            }
            catch (Exception err)
            {
                StackTrace st = new StackTrace(true);

                ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() +
                    " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), err, EventLogEntryType.Error);

                // A failed save keeps the form open instead of dropping the unsaved state.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Raises UpdateInterval by one on every module view. The full type name is compared as a
        /// string, so only views of exactly MIDModulChild.MDIModulAnischt match.
        /// </summary>
        private void b_PopulateDataGrid_Click(object sender, EventArgs e)
        {
            foreach (Form lclMDIForm in this.MdiChildren)
            {
                if (lclMDIForm.GetType().ToString() == "MIDModulChild.MDIModulAnischt")
                {
                    ((MIDModulChild.MDIModulAnischt)(lclMDIForm)).UpdateInterval++;
                }
            }
        }

        /// <summary>
        /// Counterpart of b_PopulateDataGrid_Click: lowers UpdateInterval by one on every module
        /// view, matched by the same type-name comparison.
        /// </summary>
        private void b_PopulateChart_Click(object sender, EventArgs e)
        {
            foreach (Form lclMDIForm in this.MdiChildren)
            {
                if (lclMDIForm.GetType().ToString() == "MIDModulChild.MDIModulAnischt")
                {
                    ((MIDModulChild.MDIModulAnischt)(lclMDIForm)).UpdateInterval--;
                }
            }
        }

        /// <summary>
        /// Opens a DataViewer on the current database file, passing the XML path, the language and
        /// whether a recording is running. It is set TopMost so it stays above the main window.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            DataViewer kl =  new DataViewer(this.XMLPathAndFileName, this.SystemLanguage, this.priv_str_DataBaseName,this.RecordIsRunning);
            kl.Focus();
            kl.TopMost = true;
            kl.Show();
        }

        /// <summary>
        /// Only while no recording runs, asks for a .db3 file and makes it the working database: a
        /// DataBase is created on it, its tables are established and DataBaseName is updated.
        /// Cancelling the dialog leaves everything unchanged, and any exception is logged.
        /// </summary>
        private void HM_DateiNeu_Click(object sender, EventArgs e)
        {
            if (!this.RecordIsRunning)
            {
                try
                {
                    string ls_CreateNewDatabase = "";
                    XML_Helper_Functions.GetLabelFromXMLFile(this.XMLPathAndFileName,
                        "CreateNewDatabase", this.SystemLanguage.ToString(),
                        out ls_CreateNewDatabase);

                    this.SaveFileDialog.Title = ls_CreateNewDatabase;


                    // File and path checks are off so a name that does not exist yet can be
                    // chosen. OverwritePrompt asks before an existing file is reused.
                    this.SaveFileDialog.CheckFileExists = false;
                    this.SaveFileDialog.CheckPathExists = false;
                    this.SaveFileDialog.ShowHelp = false;
                    this.SaveFileDialog.OverwritePrompt = true;

                    // When the current database file is missing, the dialog suggests the entry
                    // assembly name plus ".db3" in the personal folder. For example, an assembly
                    // named "Foo" gives "Foo.db3".
                    if (!File.Exists(this.DataBaseName))
                    {
                        this.SaveFileDialog.InitialDirectory = SystemInfo.DirectoryPath.Personal;
                        string lstr_File = Assembly.GetEntryAssembly().GetName().Name + ".db3";
                        this.SaveFileDialog.FileName = lstr_File;
                    }
                    else
                    {
                        this.SaveFileDialog.FileName = this.DataBaseName;
                    }
                    this.SaveFileDialog.RestoreDirectory = false;

                    this.SaveFileDialog.Filter = "SQLite Database | *.db3";

                    // The new database is used only when the user confirmed and full file access
                    // to the chosen path is granted.
                    DialogResult result = this.SaveFileDialog.ShowDialog();
                    // Process input if the user clicked OK.
                    if (result == DialogResult.OK && System.Security.SecurityManager.IsGranted(new FileIOPermission(FileIOPermissionAccess.AllAccess, SaveFileDialog.FileName)))
                    {
                        this.priv_str_DataBaseName = SaveFileDialog.FileName;
                        // The handler call guarantees DatenSammler is not null, which the next
                        // statement needs to read the current database type.
                        this.cb_EinstellungenDatenbankTypAuswählen_SelectedIndexChanged(this.cb_EinstellungenDatenbankTypAuswählen, null);
                        string lStrDir = SystemInfo.CurrentDirectory;
                        // The chosen file name is passed directly, so the new DataBase uses the
                        // selected file with the type already in use.
                        this.DatenSammler = new DataBase(this.DatenSammler.DataBaseType, this.SaveFileDialog.FileName);
                        this.DatenDammlerDienst = new Service[0];
                        this.DatenSammler.EstablishAllNeededTables();
                        this.DataBaseName = this.SaveFileDialog.FileName;
                    }

                }
                catch (Exception err)
                {
                    StackTrace st = new StackTrace(true);

                    ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() +
                        " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", Assembly.GetExecutingAssembly(), err, EventLogEntryType.Error);
                }
            }
            else
            {
                // Switching databases during a recording is refused with a message.
                ErrorReport.ShowMessageBox("AufzeichnungLäuftDatenbankKannNichtGeändertWerden");
            }
        }

    }
}
