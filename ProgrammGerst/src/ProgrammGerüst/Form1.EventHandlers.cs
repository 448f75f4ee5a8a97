/*
 * Handles the main window's menu commands: switching and inspecting the SQLite database file,
 * opening data viewers and the module overview, program settings, the language choice, the manual
 * and exit. Commands that would disturb a running recording check RecordIsRunning first and show a
 * message instead. The record menu starts a bus scan whose background events add nodes and modules
 * to sp_NavigationPanel, collect module IDs in _i32_ModuleIDNumber and log them through the
 * StreamWriter field; the finish event closes that log and writes a sorted list to a second file.
 * Closing a data viewer queues its database files in the settings and starts a five-second timer
 * that deletes .db3 files from a temp folder. Most handlers catch exceptions and log them through
 * EventLogging with the method name and line.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using DataCollector;
using EASYBUSCommands;
using EASYBUSFunctions;
using EBS20MGlobals;
using ErrorLogging;
using MIDModulChild;
using NeedfulThings;
using NeedfulThings.Sort;
using SideNavigationPanel;
using ThreadSafeAccess;
using UniversalDataBaseConnection;
using XML_Helper;

namespace ProgrammGerüst
{
    public partial class Form1 : Form
    {
        #region --- Methods (private) ---
        #region --- DataBaseFunctions ---
        /// <summary>
        /// Lets the user pick another existing database file and switches the program to it; while
        /// a recording runs, only a message is shown and nothing changes.
        /// </summary>
        private void HM_DateiLaden_Click(object sender, EventArgs e)
        {
                string str;

                if (RecordIsRunning == false)
                {
                    // Select database
                    XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "OpenExistingDatabase", SystemLanguage.ToString(), out str);
                    // The title is the label read from the language XML file for the current
                    // SystemLanguage.
                    OpenFileDialog.Title = str;
                    // Only an existing file in an existing folder can be confirmed, so the dialog
                    // never returns the name of a database that does not exist yet.
                    OpenFileDialog.CheckFileExists = true;
                    OpenFileDialog.CheckPathExists = true;
                    OpenFileDialog.ShowHelp = false;
                    OpenFileDialog.Multiselect = false;
                    OpenFileDialog.ShowReadOnly = false;
                    // With RestoreDirectory false, the process's current directory stays wherever
                    // the user browsed to, which affects any relative path opened afterwards.
                    OpenFileDialog.RestoreDirectory = false;
                    OpenFileDialog.Filter = @"SQLite Database | *.db3";
                    // Preselects the database currently in use, so confirming unchanged reopens
                    // the same file.
                    OpenFileDialog.FileName = this.DataBaseName;

                    // After selecting, check security rights
                    if (OpenFileDialog.ShowDialog() == DialogResult.OK &&
                        SecurityManager.IsGranted(new System.Security.Permissions.FileIOPermission(
                                                    System.Security.Permissions.FileIOPermissionAccess.AllAccess,
                                                    OpenFileDialog.FileName)) == true)
                    {
                            // Order matters: DataBaseName is set before the new DataBase is built
                            // from it, and the new instance takes DataBaseType from the one it
                            // replaces, so DatenSammler must not be null here.
                            DataBaseName = OpenFileDialog.FileName; // set program wide variable
                            this.DatenSammler = new DataBase(this.DatenSammler.DataBaseType, this.DataBaseName); // open selected database
                            // The service array is emptied so no entries from the previous
                            // database are carried over, and only then are the tables created in
                            // the newly opened file.
                            this.DatenDammlerDienst = new Service[0]; // empty service database
                            this.DatenSammler.EstablishAllNeededTables(); // establish needed tables for service database
                    }
                 }
                else
                {
                    // database can't be changed because a record is running
                    ErrorReport.ShowMessageBox("AufzeichnungLäuftDatenbankKannNichtGeändertWerden");
                }
        }

        /// <summary>
        /// Opens the database manager dialog for the current database file; the constructor flag is
        /// true only while a recording runs, and the user is told about the read-only state before
        /// the dialog appears.
        /// </summary>
        private void HM_DateiInformationen_Click(object sender, EventArgs e)
        {
                bool Query_is_not_possible = true;
                if (RecordIsRunning == true)
                {
                    // Set error code
                    ErrorReport.SetErrorCode(ErrorReport.ProgrammErrors.No_Error, 0, "");
                    ErrorReport.ShowMessageBox("ReadOnlyModeKannNichtGeändertWerden");
                }
                else
                {
                    // database query is possible
                    Query_is_not_possible = false;
                }

                DatabaseManager DatenbankInformation = new DatabaseManager(Query_is_not_possible);
                DatenbankInformation.XMLPathAndFileName = this.XMLPathAndFileName;
                DatenbankInformation.SystemLanguage = SystemLanguage;
                DatenbankInformation.DataBasePathAndFileName = DataBaseName;
                // ShowDialog is modal, so the main window is blocked until the manager closes.
                DatenbankInformation.ShowDialog();
        }
        #endregion
        #region --- Tools (Menu MainMenu) ---
        /// <summary>
        /// Opens a non-modal data viewer on priv_str_DataBaseName, passing the language, the XML
        /// label file and the recording state.
        /// </summary>
        private void HM_ToolsDataViewer_Click(object sender, EventArgs e)
        {
            if (priv_b_DataViewerIsOpen == false)
            {
                DataViewer FormDataViewer = new DataViewer(XMLPathAndFileName, SystemLanguage, priv_str_DataBaseName, RecordIsRunning);
                
                FormDataViewer.SystemLanguage = this.SystemLanguage;
                FormDataViewer.Settings = this.Settings;
                // The close event is how the main form learns which database file the viewer used;
                // DataViewer_evh_FormClosed queues that file for deletion.
                FormDataViewer.evh_FormClosed += new EventHandler(DataViewer_evh_FormClosed);
                
                if (FormDataViewer.Visible == true)
                {
                    FormDataViewer.Show();
                    FormDataViewer.Focus();

                    priv_b_DataViewerIsOpen = true;
                }
                
                priv_b_DataViewerIsOpen = false;
            }
        }

        /// <summary>
        /// The sender is an object array whose first element is the full path of the viewer's file.
        /// That path and its SQLite journal name are added to the garbage list and written to the
        /// settings XML file, and the cleanup timer is made sure to run.
        /// </summary>
        void DataViewer_evh_FormClosed(object sender, EventArgs e)
        {
            string priv_str_FullPath = Convert.ToString((sender as object[])[0]);

            // The timer is created and started only on the first viewer close and reused
            // afterwards; a Windows Forms timer ticks on the UI thread, here every 5000 ms.
            if (priv_tmr_GarbageRemoval == null)
            {
                priv_tmr_GarbageRemoval = new System.Windows.Forms.Timer();
                priv_tmr_GarbageRemoval.Interval = 5000;
                priv_tmr_GarbageRemoval.Tick += new EventHandler(priv_tmr_GarbageRemoval_Tick);
                priv_tmr_GarbageRemoval.Start();
            }

            // Removing and re-adding the handler around the list update keeps exactly one Tick
            // subscription: removing a delegate that is not attached does nothing, and on the
            // first close the creation step has already attached it once.
            priv_tmr_GarbageRemoval.Tick -= new EventHandler(priv_tmr_GarbageRemoval_Tick);

            // Duplicates are skipped, so closing several viewers on the same file keeps one entry,
            // and the settings file is rewritten only when something was added.
            if (!priv_ArrayOfFilesToDelete.Contains(priv_str_FullPath))
            {
                priv_ArrayOfFilesToDelete.Add(priv_str_FullPath);

                Settings.GeneralSettings.GarbageFiles = priv_ArrayOfFilesToDelete;
                Settings.StoreDataInXMLFile();
            }
            // SQLite names its rollback journal after the database with "-journal" appended, e.g.
            // data.db3 gives data.db3-journal.
            if (!priv_ArrayOfFilesToDelete.Contains(priv_str_FullPath + "-journal"))
            {
                priv_ArrayOfFilesToDelete.Add(priv_str_FullPath + "-journal");

                Settings.GeneralSettings.GarbageFiles = priv_ArrayOfFilesToDelete;
                Settings.StoreDataInXMLFile();
            }

            priv_tmr_GarbageRemoval.Tick += new EventHandler(priv_tmr_GarbageRemoval_Tick);

            priv_b_DataViewerIsOpen = false;
        }

        /// <summary>
        /// On every tick, lists the db3_Temp folder under My Documents and deletes each file whose
        /// name contains ".db3"; since this is a substring test, journal files like
        /// data.db3-journal match too. A file still in use fails, is logged, and is tried again on
        /// the next tick because the folder is listed anew each time.
        /// </summary>
        private void priv_tmr_GarbageRemoval_Tick(object sender, EventArgs e)
        {
            string priv_str_TempPath = SystemInfo.DirectoryPath.MyDocuments + "\\db3_Temp\\";

            try
            {
                // Directory.GetFiles throws if the folder does not exist; the outer catch logs it
                // and the next tick tries again.
                string[] priv_str_GarbageFiles = Directory.GetFiles(priv_str_TempPath);

                foreach (string FileName in priv_str_GarbageFiles)
                {
                    if (FileName.Contains(@".db3"))
                    {
                        // Each file has its own try so one locked file does not stop the remaining
                        // files from being deleted.
                        try
                        {
                            File.Delete(FileName);
                        }
                        catch (Exception exc)
                        {
                            // call stack of method 
                            StackTrace SaveStackTrace = new StackTrace(true);

                            // GetFrame(0) of a fresh StackTrace is this method itself; file name
                            // and line number come from debug symbols and are empty or 0 when none
                            // are deployed.
                            EventLogging.WriteEventLog("Function: " +
                                                       SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                                       "in File: " + SaveStackTrace.GetFrame(0).GetFileName() +
                                                       " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                                       " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
                        }
                    }
                
                }
            }
            catch (System.Exception exc)
            {
                // call stack of method 
                StackTrace SaveStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " +
                                           SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                           "in File: " + SaveStackTrace.GetFrame(0).GetFileName() +
                                           " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                            " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
            }
        }
        #endregion
        #region --- View (MainMenu) ---
        /// <summary>
        /// Opens the module overview as an MDI child, but only while RecordIsRunning is true;
        /// otherwise a message reports that the interface is not initialized.
        /// </summary>
        private void HM_AnsichtTabellenAnsicht_Click(object sender, System.EventArgs e)
        {
            try
            {
                // if module overview is visible set focus
                if (RecordIsRunning == true)
                {
                    // A new window is built when none exists or the old one is hidden, so a hidden
                    // instance is replaced rather than shown again.
                    if (ModulÜbersicht == null || ModulÜbersicht.Visible == false)
                    {
                        ModulÜbersicht = new ModulÜbersicht2();
                        ModulÜbersicht.MdiParent = this;
                        ModulÜbersicht.SystemLanguage = SystemLanguage;
                        ModulÜbersicht.IconPathAndFileName = IconPath;
                        ModulÜbersicht.XMLPathAndFileName = XMLPathAndFileName;
                        // MyTag gets the tags of the modules used in the navigation panel at
                        // creation time; an overview that is already open is only activated and
                        // does not get them again.
                        ModulÜbersicht.MyTag = sp_NavigationPanel.GetUsedModuleTags();
                        ModulÜbersicht.Show();
                    }
                    else
                    {
                        ModulÜbersicht.Activate();
                    }
                }
                else
                {
                    ErrorReport.ShowMessageBox(ErrorReport.ProgramMessages.SchnittstelleNichtInitialisiert);
                }
            }
            catch (System.Exception exc)
            {
                // call stack of method
                StackTrace SaveStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " +
                                           SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                           "in File: " + SaveStackTrace.GetFrame(0).GetFileName() +
                                           " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                            " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
            }
        }
        private void hMAnsichtNavigationsPanelAnzeigenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            panel1.Visible = HM_AnsichtNavigationsPanelAnzeigen.Checked;
            Settings.GeneralSettings.ModulAnsichtAktiv = HM_AnsichtNavigationsPanelAnzeigen.Checked;
            Settings.StoreDataInXMLFile();
        }

        private void untereinanderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (Form F in MdiChildren)
            {
                F.Visible = true;
            }
            LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void unsichtbarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (Form F in MdiChildren)
            {
                F.Visible = false;
            }
        }

        private void splitter1_DoubleClick(object sender, EventArgs e)
        {
            HM_AnsichtNavigationsPanelAnzeigen.PerformClick();
        }

        /// <summary>
        /// Opens the module window of the double-clicked module (sender { ID, node }) as an MDI child, one per
        /// module, placed where the module's window stood before (ModuleWindows.lst); an open one is shown again.
        /// </summary>
        private void sp_NavigationPanel_evh_ModuleDoubleClicked(object sender, EventArgs e)
        {
            try
            {
                EASYBUSNavigationPanel.cl_Tag Tag = (EASYBUSNavigationPanel.cl_Tag)((sender as object[])[1] as TreeNode).Tag;
                foreach (Form F in MdiChildren)
                {
                    if (F is MDIModulAnischt && ((MDIModulAnischt)F).ModuleTag.ModuleProperties.GetFullIdentification() == Tag.ModuleProperties.GetFullIdentification())
                    {
                        F.Visible = true;
                        F.Activate();
                        return;
                    }
                }
                MDIModulAnischt Anzeige = new MDIModulAnischt(Tag, DataBaseName);
                Anzeige.MdiParent = this;
                Anzeige.XMLPathAndFileName = XMLPathAndFileName;
                Anzeige.IconPathAndFileName = IconPath;
                Anzeige.SystemLanguage = SystemLanguage;
                Anzeige.evh_FormActivated += new EventHandler(Anzeige_evh_ToolStripAnzeigen);
                Anzeige.evh_ShowDiagramMenu += new EventHandler(Anzeige_evh_ToolStripAnzeigen);
                Anzeige.evh_FormDeactivated += new EventHandler(Anzeige_evh_ToolStripEntfernen);
                Anzeige.evh_HideDiagramMenu += new EventHandler(Anzeige_evh_ToolStripEntfernen);
                Anzeige.Settings = Settings;
                Int32 i32_Index;
                GetMDIModulAnsichtIndex(Tag.ModuleProperties.ModuleIndexInDatabase, out i32_Index);
                if (File.Exists(Globals.ApplicationPath + "ModuleWindows.lst"))
                {
                    System.Xml.XmlDocument Fenster = new System.Xml.XmlDocument();
                    Fenster.Load(Globals.ApplicationPath + "ModuleWindows.lst");
                    foreach (System.Xml.XmlNode N in Fenster.SelectNodes("ModuleWindows/Module[@ModuleIndexInDataBase='" + Tag.ModuleProperties.ModuleIndexInDatabase + "' and @ModuleIndexInMDIChildForms='" + i32_Index + "']"))
                    {
                        Anzeige.StartPosition = FormStartPosition.Manual;
                        Anzeige.Location = new System.Drawing.Point(Convert.ToInt32(N.ChildNodes[0].InnerText), Convert.ToInt32(N.ChildNodes[1].InnerText));
                        Anzeige.Size = new System.Drawing.Size(Convert.ToInt32(N.ChildNodes[2].InnerText), Convert.ToInt32(N.ChildNodes[3].InnerText));
                        Anzeige.WindowState = (FormWindowState)Convert.ToInt32(N.ChildNodes[4].InnerText);
                        Anzeige.ActiveTabPage = (Globals.Pages)Convert.ToInt32(N.ChildNodes[5].InnerText);
                    }
                }
                Anzeige.Show();
            }
            catch (Exception exc)
            {
                // call stack of method
                StackTrace SaveStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " +
                                           SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                           " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                            " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Ein Modulfenster reicht seine Werkzeugleiste (erstes Element des Arrays) beim Aktivieren an das Hauptfenster
        /// </summary>
        private void Anzeige_evh_ToolStripAnzeigen(object sender, EventArgs e)
        {
            ToolStrip Leiste = (ToolStrip)((object[])sender)[0];
            toolStripPanel2.Controls.Add(Leiste);
            Leiste.Visible = true;
        }

        private void Anzeige_evh_ToolStripEntfernen(object sender, EventArgs e)
        {
            toolStripPanel2.Controls.Remove((ToolStrip)((object[])sender)[0]);
        }

        private void sp_NavigationPanel_evh_CollapseModuleSelection(object sender, EventArgs e)
        {
            HM_AnsichtNavigationsPanelAnzeigen.PerformClick();
        }

        private void sp_NavigationPanel_Scroll(object sender, ScrollEventArgs e)
        {
            sp_NavigationPanel.Refresh();
        }

        private void splitter1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            Settings.GeneralSettings.ModulAnsichtBreite = panel1.Width;
            Settings.StoreDataInXMLFile();
        }

        /// <summary>
        /// The panel itself searches the computer's ports and adds them (SidePanel); the user is told meanwhile.
        /// </summary>
        private void sp_NavigationPanel_evh_ComputerDoubleClicked(object sender, EventArgs e)
        {
            AddErrorOrStatusMessage(HM_EinstellungenCOMPort.Text + ": " + Convert.ToString((sender as object[])[1]) + "\n");
        }

        private void sp_NavigationPanel_evh_ComPortDoubleClicked(object sender, EventArgs e)
        {
            SearchModulesOnComPort(Convert.ToString((sender as object[])[0]));
        }

        private void sp_NavigationPanel_evh_SearchModulesOnComPort(object sender, EventArgs e)
        {
            SearchModulesOnComPort((sender as TreeNode).Name);
        }

        /// <summary>
        /// Searches the modules of a port ("COM1") with the port's settings in the panel; each module found is put under
        /// the port (SearchModules_evh_FoundModule). Returns the running search, null when it could not start.
        /// </summary>
        private EBSearchModulesInBackground SearchModulesOnComPort(string param_str_ComPort)
        {
            try
            {
                Int16 i16_Port = Convert.ToInt16(param_str_ComPort.Remove(0, 3));
                EASYBUSNavigationPanel.ComPortContextMenuSettings PortSettings = sp_NavigationPanel.GetUsedComPortSettings(i16_Port);
                EBSearchModulesInBackground Suche = new EBSearchModulesInBackground();
                Suche.PortSettings(i16_Port, PortSettings.BaudRate, (Int16)PortSettings.ConverterType, PortSettings.AdditionalDelay);
                Suche.evh_FoundModule += new EventHandler(SearchModules_evh_FoundModule);
                Suche.StartProcessInBackground();
                return Suche;
            }
            catch (Exception exc)
            {
                // call stack of method
                StackTrace SaveStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " +
                                           SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                           " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                            " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
            }
            return null;
        }

        /// <summary>
        /// A module reported by the module search or read back from Modules.lst: { port, address, ID, name, channels,
        /// rising IDs, unit, measuring type, decimals, alarm high, alarm low, ..., display range low, high } (EBSearchModulesInBackground, SidePanel.ProcessNode); the search's
        /// other reports (address tried, end) are shorter.
        /// </summary>
        private void SearchModules_evh_FoundModule(object sender, EventArgs e)
        {
            object[] o = sender as object[];
            if (o.Length == 16)
            {
                string lstr_ComPort = "COM" + o[0];
                BusType luBusType = sp_NavigationPanel.GetBusType(lstr_ComPort);
                sp_NavigationPanel.AddModule(lstr_ComPort, luBusType, Convert.ToInt64(o[2]), Convert.ToInt16(o[1]), Convert.ToInt16(o[11]),
                                             Convert.ToInt16(o[4]), (bool)o[5], Convert.ToInt16(o[7]), Convert.ToInt16(o[6]));
                sp_NavigationPanel.ChangeProperties(EASYBUSNavigationPanel.BuildUniqueNodeName(lstr_ComPort, luBusType, Convert.ToInt64(o[2]), Convert.ToInt16(o[1])),
                                                    Convert.ToInt16(o[6]), Convert.ToInt16(o[7]), Convert.ToInt16(o[8]), Convert.ToDouble(o[9]), Convert.ToDouble(o[10]),
                                                    Convert.ToDouble(o[14]), Convert.ToDouble(o[15]));
            }
        }

        /// <summary>
        /// A module ticked for the recording ({ node, tag }) is among the panel's used modules, which the next recording
        /// takes; its port joins the ports in use. The panel refuses ticks past Globals.ModuleCount.
        /// </summary>
        private void sp_NavigationPanel_evh_IncludeModuleInActualRecord(object sender, EventArgs e)
        {
            EASYBUSNavigationPanel.cl_Tag Tag = (sender as object[])[1] as EASYBUSNavigationPanel.cl_Tag;
            if (Tag.ModuleProperties.UseModuleInRecording)
            {
                ComPorts.AddComPort(Tag.ModuleProperties.PortNumber);
            }
        }

        #endregion
        #region --- Settings(MainMenu) ---
        /// <summary>
        /// Shows the program settings dialog on the shared Settings object; the language is forced
        /// to this.SystemLanguage before and after the dialog, so this dialog never changes the
        /// stored language, which only the language menu does.
        /// </summary>
        private void HM_EinstellungenProgramm_Click(object sender, EventArgs e)
        {
            EBS20MPreRelease.ProgrammSettings frmProgrammSettings = new EBS20MPreRelease.ProgrammSettings();
            frmProgrammSettings.XMLFile = XMLPathAndFileName;
            frmProgrammSettings.SystemLanguage = SystemLanguage;
            // No copy of Settings is made here, so the dialog works on the same instance this form
            // uses; on OK the returned object replaces it and is written to the XML file.
            frmProgrammSettings.Settings = Settings;
            frmProgrammSettings.Settings.GeneralSettings.SystemLanguage = this.SystemLanguage;
            if (frmProgrammSettings.ShowDialog() == DialogResult.OK)
            {
                // store changes in xml file
                Settings = frmProgrammSettings.Settings;
                Settings.GeneralSettings.SystemLanguage = this.SystemLanguage;
                Settings.StoreDataInXMLFile();
            }
        }
        /// <summary>
        /// Searches the computer's COM ports and adds each one found to the navigation panel.
        /// </summary>
        private void HM_EinstellungenCOMPort_Click(object sender, EventArgs e)
        {
            SearchComPortsInBackground Suche = new SearchComPortsInBackground();
            Suche.evh_ProcessFinished += delegate(object o, EventArgs a)
            {
                foreach (Int16 i16 in (Int16[])o ?? new Int16[0])
                {
                    sp_NavigationPanel.AddComPort("COM" + i16.ToString());
                }
            };
            Suche.StartProcessInBackground();
        }

        /// <summary>
        /// Searches the modules of every port in the navigation panel, one port after the other.
        /// </summary>
        private void HM_EinstellungenModuleAuswaehlen_Click(object sender, EventArgs e)
        {
            foreach (Int16 i16_Port in sp_NavigationPanel.GetUsedComPorts())
            {
                EBSearchModulesInBackground Suche = SearchModulesOnComPort("COM" + i16_Port.ToString());
                while (Suche != null && Suche.ProcessRunning)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
            }
        }

        private void HM_EinstellungenDatenbankVerbindungTesten_Click(object sender, EventArgs e)
        {
            MessageBox.Show(DataBaseName + "\n" + DatenSammler.EstablishAllNeededTables().ToString(), HM_EinstellungenDatenbankVerbindungTesten.Text);
        }

        #endregion
        #region --- Help (MainMenu) ---
        /// <summary>
        /// Opens the German manual for Deutsch and the English one for every other language,
        /// Cestina included, from the XMLPath folder. Process.Start uses the program registered for
        /// PDF files; a missing file or viewer is logged and its message shown.
        /// </summary>
        private void HM_UserManual_Click(object sender, EventArgs e)
        {
            try
            {
                if (SystemLanguage == Sprache.German)
                {
                    Process.Start(XMLPath + "\\BDA_DEU.pdf");
                }
                else
                {
                    Process.Start(XMLPath + "\\BDA_ENG.pdf");
                }
            }
            catch (Exception exc)
            {
                // call stack of method 
                StackTrace SaveStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " +
                                           SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                           "in File: " + SaveStackTrace.GetFrame(0).GetFileName() +
                                           " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                           " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
                MessageBox.Show(exc.Message.ToString());
            }
        }
        private void HM_HelpQuestionMark_Click(object sender, EventArgs e)
        {
            FileVersionInfo Info = SystemInfo.GetFileInfoFromMainProgramm();
            MessageBox.Show(Info.ProductName + " " + Info.ProductVersion + "\n" + Info.CompanyName + "\n" + Info.LegalCopyright, Text);
        }

        #endregion
        #region --- CallBack ---
        /// <summary>
        /// CallBackfunction for normal adding
        /// </summary>
        /// <param name="IDNUmber">IDNumber of the module</param>
        private void CallBack(uint IDNUmber)
        {
            // Adds the module to the navigation panel under COM1 on the MID bus as an RF1 gateway;
            // the cast from uint to int turns IDs above 2147483647 into negative numbers in an
            // unchecked context.
            sp_NavigationPanel.AddModule("COM1", BusType.RF1, (int)IDNUmber, (short)SupportedModuleType.RF1_Gateway, -1, -1, false, -1, -1);
            
            // DoEvents lets the form repaint and handle input between module additions, and
            // Sleep(0) hands the rest of the time slice to other ready threads.
            System.Windows.Forms.Application.DoEvents();
            System.Threading.Thread.Sleep(0);
        }
        #endregion
        #region --- Record (MainMenu) ---
        /// <summary>
        /// Starts a full bus scan: the ID list is emptied, the scan log is created, overwriting an
        /// earlier one, and all scan events are hooked before the background process starts, so no
        /// event arrives before its handler or the writer exists.
        /// </summary>
        private void HM_AufzeichnungPausieren_Click(object sender, EventArgs e)
        {
            _i32_ModuleIDNumber = new int[0];
            // This writer stays open in the StreamWriter field for the whole scan and is closed in
            // SysInit_evh_SysInitFinished.
            StreamWriter = new StreamWriter(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory), "SysInitNeu.TXT"), false, Encoding.UTF8);

            // A new CompleteSysInit is made for each scan, so the handlers attached here belong
            // only to this scan's object.
            CompleteSysInit SysInit = new CompleteSysInit();

            SysInit.evh_AssigningModuleAddress += new EventHandler(SysInit_evh_AssigningModuleAddress);
            SysInit.evh_ChangedConverterType += new EventHandler(SysInit_evh_ChangedConverterType);
            SysInit.evh_FoundBusNode += new EventHandler(SysInit_evh_FoundBusNode);
            SysInit.evh_FoundModule += new EventHandler(SysInit_evh_FoundModule);
            SysInit.evh_FoundModuleOnBusNode += new EventHandler(SysInit_evh_FoundModuleOnBusNode);
            SysInit.evh_ProcessFinished += new EventHandler(SysInit_evh_ProcessFinished);
            SysInit.evh_SysInitFinished += new EventHandler(SysInit_evh_SysInitFinished);

            // 4800 fits in a short (maximum 32767), so the cast keeps its value; the bus count is
            // passed by ref, so StartProcessInBackground may change it.
            short i16_SysInitModus = 1;
            uint I_Baudrate = 4800;
            short i16_nrOfBusses = 6;

            SysInit.StartProcessInBackground(i16_SysInitModus, (short)I_Baudrate, ref i16_nrOfBusses);
        }

        /// <summary>
        /// Runs when the scan ends. It closes the scan log, then writes the module count and the
        /// IDs ordered by BubbleSort.SortedList to a second file, one line per module with a
        /// running number, the ID as text and the type name from Functions.GetType. The count is
        /// also shown in a message box.
        /// </summary>
        void SysInit_evh_SysInitFinished(object sender, EventArgs e)
        {
            try
            {
                this.StreamWriter.Close();
                StreamWriter StreamW1 = new StreamWriter(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory), "SortedSysInitNeu.TXT"), false, Encoding.UTF8);

                // Convert.ToInt16 throws OverflowException above 32767 modules, which the catch
                // logs; with 12 modules found the line reads "Modulanzahl: 12".
                StreamW1.Write("Sysinit Beendet\nModulanzahl: " + Convert.ToInt16(_i32_ModuleIDNumber.Length).ToString() + StreamWriter.NewLine);
                MessageBox.Show("Sysinit Beendet\nModulanzahl: " + Convert.ToInt16(_i32_ModuleIDNumber.Length).ToString());

                // call function to sort the recieved idnummers
                int[] _i32_ModuleIdNumberSorted = BubbleSort.SortedList(_i32_ModuleIDNumber);

                // Modulzaehler counts from 1, so the third sorted ID is written as "Modul Nummer
                // 3".
                int Modulzaehler = 0;
                foreach (int i32_ModuleIDNumberSorted in _i32_ModuleIdNumberSorted)
                {
                    Modulzaehler++;

                    String Bez;
                    EASYBUSFunctions.Functions.GetType(i32_ModuleIDNumberSorted, out Bez);
                    StreamW1.Write("Modul Nummer " + Convert.ToInt16(Modulzaehler) + ", IDNummer: " + EASYBUSFunctions.Conversions.GetIDNumberAsString(i32_ModuleIDNumberSorted)
                                  + ", ModulTyp: " + Bez + StreamWriter.NewLine);
                }

                StreamW1.Close();
            }
            catch (Exception exc)
            {
                // call stack of method
                StackTrace SaveStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " +
                                           SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                           " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                            " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
            }
        }

        void SysInit_evh_ProcessFinished(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception exc)
            {
                // call stack of method
                StackTrace SaveStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " +
                                           SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                           " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                            " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Called once for each module found directly on the bus; the sender is an object array
        /// whose first element is the ID. The ID goes to the navigation panel, is appended to
        /// _i32_ModuleIDNumber for the final sorted file, and is logged to the scan file.
        /// </summary>
        void SysInit_evh_FoundModule(object sender, EventArgs e)
        {
            try
            {
                object[] o = sender as object[];

                string br_Name = "COM1";
                // Convert.ToUInt32 then an unchecked cast to int: an ID of 4294967295 becomes -1,
                // and every ID above 2147483647 turns negative.
                int i32_idnr = (int)Convert.ToUInt32(o[0]);

                sp_NavigationPanel.AddModule(br_Name, BusType.RF1, i32_idnr, (short)SupportedModuleType.RF1_Gateway, -1, -1, false, -1, -1);

                // Array.Resize copies the array into one a single slot longer, and the new ID goes
                // into the slot at the old length, e.g. length 3 grows to 4 and the ID lands at
                // index 3.
                short i16_length = (short)_i32_ModuleIDNumber.Length;
                Array.Resize<int>(ref _i32_ModuleIDNumber, i16_length + 1);
                _i32_ModuleIDNumber[i16_length] = i32_idnr;

                StreamWriter.Write("Modul Nummer " + Convert.ToInt16(_i32_ModuleIDNumber.Length + 1).ToString() + " IDNummer: " + EASYBUSFunctions.Conversions.GetIDNumberAsString(i32_idnr) + StreamWriter.NewLine);

                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(0);
            }
            catch (Exception exc)
            {
                // call stack of method
                StackTrace SaveStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " +
                                           SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                           " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                            " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Called for each bus node found; the node number from the first sender element is added
        /// to the panel as a node of unknown module type, and modules found behind it are attached
        /// in SysInit_evh_FoundModuleOnBusNode.
        /// </summary>
        void SysInit_evh_FoundBusNode(object sender, EventArgs e)
        {
            try
            {
                object[] o = sender as object[];

                string br_Name = "COM1";
                int i32_Node = (int)Convert.ToUInt32(o[0]);

                sp_NavigationPanel.AddNode(br_Name, BusType.RF1, i32_Node, (short)SupportedModuleType.RF1_UnknownModuleType);

                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(0);
            }
            catch (Exception exc)
            {
                // call stack of method
                StackTrace SaveStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " +
                                           SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                           " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                            " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Called for a module behind a bus node: the sender array holds the node number at index 0
        /// and the module ID at index 2. These modules go only to the panel; they are neither
        /// logged nor added to _i32_ModuleIDNumber, so the final count and sorted file list only
        /// modules found directly on the bus.
        /// </summary>
        void SysInit_evh_FoundModuleOnBusNode(object sender, EventArgs e)
        {
            try
            {
                object[] o = sender as object[];

                string br_Name = "COM1";
                int i32_Node = (int)Convert.ToUInt32(o[0]);
                int i32_idnr = (int)Convert.ToUInt32(o[2]);

                sp_NavigationPanel.AddModuleToNode(br_Name, BusType.RF1, i32_Node, (short)SupportedModuleType.RF1_UnknownModuleType, i32_idnr, (short)SupportedModuleType.RF1_Gateway);

                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(0);
            }
            catch (Exception exc)
            {
                // call stack of method
                StackTrace SaveStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " +
                                           SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                           " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                            " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
            }
        }

        void SysInit_evh_FoundBusMaster(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception exc)
            {
                // call stack of method
                StackTrace SaveStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " +
                                           SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                           " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                            " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
            }
        }
        void SysInit_evh_ChangedConverterType(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception exc)
            {
                // call stack of method
                StackTrace SaveStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " +
                                           SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                           " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                            " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
            }
        }

        void SysInit_evh_AssigningModuleAddress(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception exc)
            {
                // call stack of method
                StackTrace SaveStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " +
                                           SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                           " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                            " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
            }
        }
        private void HM_AufzeichnungStarten_Click(object sender, EventArgs e)
        {
            NeueAufzeichnungStarten(true);
        }

        /// <summary>
        /// Ends the services, stores each record's stop time and clears the Broken flag.
        /// </summary>
        private void HM_AufzeichnungStoppen_Click(object sender, EventArgs e)
        {
            try
            {
                if (RecordIsRunning == true)
                {
                    foreach (Service lclDienst in DatenDammlerDienst)
                    {
                        lclDienst.StopBackgroundProcess();
                    }
                    foreach (EASYBUSNavigationPanel.cl_Tag lclTag in sp_NavigationPanel.GetUsedModuleTags())
                    {
                        while (DatenSammler.StoreValuesAsBackgroundTask.IsBusy)
                        {
                            Application.DoEvents();
                        }
                        DatenSammler.StopMeasuringInDataBase(lclTag.ModuleProperties.ModuleIndexInDatabase, lclTag.ModuleProperties.AufzeichnungsIndexInDatabase, DateTime.UtcNow);
                    }
                    DatenDammlerDienst = new Service[0];
                    RecordIsRunning = false;
                    RecordWasStoppedGetLastValues = true;
                    SetBrokenFlagInXMLFile(false);
                }
            }
            catch (Exception exc)
            {
                // call stack of method
                StackTrace SaveStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " +
                                           SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                           " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                            " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
            }
        }

        private void tbb_NeueAufzeichnungStarten_Click(object sender, EventArgs e)
        {
            HM_AufzeichnungStarten_Click(sender, e);
        }

        private void tbb_AktuelleAufzeichnungStoppen_Click(object sender, EventArgs e)
        {
            HM_AufzeichnungStoppen_Click(sender, e);
        }

        /// <summary>
        /// Registers the modules chosen for the recording in the database, starts a record for each (a new one; with
        /// param_b_Neu false, after a broken recording, the one the module tag names unless the settings ask for a new
        /// one), sets the Broken flag and starts one service per COM port in use.
        /// </summary>
        private void NeueAufzeichnungStarten(bool param_b_Neu)
        {
            try
            {
                if (RecordIsRunning == false)
                {
                    foreach (short li16_ComPort in sp_NavigationPanel.GetUsedComPorts())
                    {
                        ComPorts.AddComPort(li16_ComPort);
                    }
                    AddActualModulesToDatabase();
                    EASYBUSNavigationPanel.cl_Tag[] lclUsedTags = sp_NavigationPanel.GetUsedModuleTags();
                    DateTime ldt_StartZeit = DateTime.UtcNow;
                    foreach (EASYBUSNavigationPanel.cl_Tag lclTag in lclUsedTags)
                    {
                        // after a broken recording the record goes on unless the settings ask for a new one
                        if (param_b_Neu == true || !Settings.Security.UseSameTableNumberAfterRestart)
                        {
                            while (DatenSammler.StoreValuesAsBackgroundTask.IsBusy)
                            {
                                Application.DoEvents();
                            }
                            lclTag.ModuleProperties.AufzeichnungsIndexInDatabase = DatenSammler.GetActualRecordIndexFromDatabase(lclTag.ModuleProperties.ModuleIndexInDatabase);
                            DatenSammler.StartNewRecordSet(lclTag.ModuleProperties.ModuleIndexInDatabase, lclTag.ModuleProperties.AufzeichnungsIndexInDatabase, ldt_StartZeit,
                                lclTag.ModuleProperties.ModuleName, lclTag.ModuleProperties.AnzeigeDecimalPointPosition, lclTag.ModuleProperties.MaxAlarm,
                                lclTag.ModuleProperties.MinAlarm, lclTag.ModuleProperties.AlarmDelay, lclTag.ModuleProperties.CycleTime);
                        }
                    }
                    SetBrokenFlagInXMLFile(true);
                    sp_NavigationPanel.SaveModuleTags();

                    DatenDammlerDienst = new Service[0];
                    foreach (cl_ComPortSettings.cl_ComPort lclComPort in ComPorts)
                    {
                        EASYBUSNavigationPanel.cl_Tag[] lclTags = Array.FindAll(lclUsedTags, t => t.ModuleProperties.PortNumber == lclComPort.ComPortNumber);
                        if (lclTags.Length > 0)
                        {
                            EASYBUSNavigationPanel.ComPortContextMenuSettings lclSettings = sp_NavigationPanel.GetUsedComPortSettings(lclComPort.ComPortNumber);
                            Service lclDienst = new Service();
                            lclDienst.evh_ReceivedMeasuringValue += new EventHandler(DatenDammlerDienst_evh_ReceivedMeasuringValue);
                            lclDienst.evh_ErrorOccured += new EventHandler(DatenDammlerDienst_evh_ErrorOccured);
                            lclDienst.PortSettings(lclSettings.BaudRate, (short)lclSettings.ConverterType, lclSettings.AdditionalDelay);
                            lclDienst.StartProcessInBackground(lclTags);
                            Array.Resize(ref DatenDammlerDienst, DatenDammlerDienst.Length + 1);
                            DatenDammlerDienst[DatenDammlerDienst.Length - 1] = lclDienst;
                        }
                    }
                    RecordIsRunning = true;
                }
            }
            catch (Exception exc)
            {
                // call stack of method
                StackTrace SaveStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " +
                                           SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                           " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                            " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// A value of a service: stored in the database and kept in the module tag, whose views show it.
        /// </summary>
        void DatenDammlerDienst_evh_ReceivedMeasuringValue(object sender, EventArgs e)
        {
            try
            {
                cl_Measurment lclMessung = (cl_Measurment)((object[])sender)[0];
                EASYBUSNavigationPanel.cl_Tag lclTag = (EASYBUSNavigationPanel.cl_Tag)((object[])sender)[1];
                DatenSammler.StoreValuesOfArrayInDataBase(lclMessung, lclTag.ModuleProperties.ModuleIndexInDatabase, lclTag.ModuleProperties.AufzeichnungsIndexInDatabase);
                lclTag.ModuleProperties.Last_dbl_MeasuringValue = lclMessung.FloatValue;
                lclTag.ModuleProperties.Last_i32_ErrorCode = lclMessung.ErrorCode;
                lclTag.ModuleProperties.Last_i32_SystemStatus = lclMessung.StatusCode;
                lclTag.ModuleProperties.Last_dt_TimeOfValue = lclMessung.QueryTime;
            }
            catch (Exception exc)
            {
                // call stack of method
                StackTrace SaveStackTrace = new StackTrace(true);
                EventLogging.WriteEventLog("Function: " +
                                           SaveStackTrace.GetFrame(0).GetMethod().ToString() +
                                           " in Line: " + SaveStackTrace.GetFrame(0).GetFileLineNumber().ToString() +
                                            " failed...\n", Assembly.GetExecutingAssembly(), exc, EventLogEntryType.Error);
            }
        }

        void DatenDammlerDienst_evh_ErrorOccured(object sender, EventArgs e)
        {
            AddErrorOrStatusMessage(Convert.ToString(sender).Replace("\n", "\t") + "\n", true);
        }

        #endregion
        #region --- File (MainMenu) ---
        /// <summary>
        /// Closes the main form only when no recording runs; otherwise the message gets the window
        /// title from Text as its parameter.
        /// </summary>
        private void HM_DateiBeenden_Click(object sender, EventArgs e)
        {
            if (RecordIsRunning == true)
            {
                ErrorReport.ShowMessageBox(ErrorReport.ProgramMessages.AufzeichnungLäuftProgrammWirdNichtGeschlossen, new string[] { Text });
            }
            else
            {
                Close();
            }
        }

        #endregion
        #region --- Application ---
        private void Application_ApplicationExit(object sender, EventArgs e)
        {
        }

        private void Application_ThreadExit(object sender, EventArgs e)
        {
        }
        #endregion
        #region --- Language ---
        /// <summary>
        /// Attaches or detaches the CheckedChanged handlers of the three language items; each false
        /// call must be followed by exactly one true call, since attaching twice would run a
        /// handler twice per change.
        /// </summary>
        private void EnableLanguageClickEvents(bool param_b_TrueOrFalse)
        {
            if (param_b_TrueOrFalse)
            {
                this.HM_SpracheEnglisch.CheckedChanged += new EventHandler(HM_SpracheEnglisch_Click);
                this.HM_SpracheDeutsch.CheckedChanged += new EventHandler(HM_SpracheDeutsch_Click);
                this.HM_SpracheTschechisch.CheckedChanged += new EventHandler(HM_SpracheTschechisch_Click);
            }
            else
            {
                this.HM_SpracheDeutsch.CheckedChanged -= new EventHandler(HM_SpracheDeutsch_Click);
                this.HM_SpracheEnglisch.CheckedChanged -= new EventHandler(HM_SpracheEnglisch_Click);
                this.HM_SpracheTschechisch.CheckedChanged -= new EventHandler(HM_SpracheTschechisch_Click);
            }
        }

        /// <summary>
        /// Stores English as the language for the next start only; this.SystemLanguage and the
        /// current texts stay as they are. Nothing happens when English is already stored. Handlers
        /// are detached while the three Checked values are set in code, so those changes do not
        /// start the language handlers again.
        /// </summary>
        private void HM_SpracheEnglisch_Click(object sender, EventArgs e)
        {
            if (Settings.GeneralSettings.SystemLanguage != Sprache.English)
            {
                EnableLanguageClickEvents(false);

                Settings.GeneralSettings.SystemLanguage = Sprache.English;
                Settings.StoreDataInXMLFile();

                string priv_str_ErrorMessage;
                // The notice is read in the newly chosen language, not in the current
                // SystemLanguage.
                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "SpracheWirdErstNachNeustartGewechselt", EASYBUSCommands.Sprache.English.ToString(), out priv_str_ErrorMessage);
                MessageBox.Show(priv_str_ErrorMessage);

                HM_SpracheDeutsch.Checked = false;
                HM_SpracheEnglisch.Checked = true;
                HM_SpracheTschechisch.Checked = false;

                EnableLanguageClickEvents(true);
            }
        }

        /// <summary>
        /// Same steps as the English handler, storing Sprache.German and checking only the German
        /// item.
        /// </summary>
        private void HM_SpracheDeutsch_Click(object sender, EventArgs e)
        {
            if (Settings.GeneralSettings.SystemLanguage != Sprache.German)
            {
                EnableLanguageClickEvents(false);

                Settings.GeneralSettings.SystemLanguage = Sprache.German;
                Settings.StoreDataInXMLFile();

                string priv_str_ErrorMessage;
                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "SpracheWirdErstNachNeustartGewechselt", EASYBUSCommands.Sprache.German.ToString(), out priv_str_ErrorMessage);
                MessageBox.Show(priv_str_ErrorMessage);
                
                HM_SpracheDeutsch.Checked = true;
                HM_SpracheEnglisch.Checked = false;
                HM_SpracheTschechisch.Checked = false;

                EnableLanguageClickEvents(true);
            }
        }

        /// <summary>
        /// Same steps as the English handler, storing Sprache.Czech and checking only the Czech
        /// item.
        /// </summary>
        private void HM_SpracheTschechisch_Click(object sender, EventArgs e)
        {
            if (Settings.GeneralSettings.SystemLanguage != Sprache.Czech)
            {
                EnableLanguageClickEvents(false);

                Settings.GeneralSettings.SystemLanguage = Sprache.Czech;
                Settings.StoreDataInXMLFile();

                string priv_str_ErrorMessage;
                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "SpracheWirdErstNachNeustartGewechselt", EASYBUSCommands.Sprache.German.ToString(), out priv_str_ErrorMessage);
                MessageBox.Show(priv_str_ErrorMessage);

                HM_SpracheTschechisch.Checked = true;
                HM_SpracheDeutsch.Checked = false;
                HM_SpracheEnglisch.Checked = false;

                EnableLanguageClickEvents(true);
            } 
        }
        #endregion

        /// <summary>
        /// Repaints the whole form when the main menu closes, so areas the drop-down covered are
        /// redrawn at once.
        /// </summary>
        private void ms_MainMenu_MenuDeactivate(object sender, EventArgs e)
        {
            this.Refresh();
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components and is null when the designer added
            // none, hence the check before disposing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
