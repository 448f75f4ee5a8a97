/*
 * Main MDI window that keeps the program-wide settings, the display language, the location of the
 * XML label file and the database path, and copies each of these to the open module windows,
 * overview windows and data viewers whenever one of them is assigned. The constructor starts the
 * global time-stamp timer, loads the settings, checks the stored database file, restores the
 * window geometry and hooks the application events. The CPU-load property slows down or speeds up
 * the refresh interval of the module windows. The timer tick rounds the current UTC time to a grid
 * chosen from the minimal cycle time and publishes it as ServiceTest.ServiceTest.GlobalTimeStamp.
 * XMLPath must be set before XMLName, because the name is accepted only if the file exists under
 * the current path.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;

using System.Collections;
using System.Globalization;

using System.Diagnostics;
using System.Reflection;

using Microsoft.Win32.SafeHandles;

using ThreadSafeAccess;
using EBS20MGlobals;
using EASYBUSCommands;
using ErrorLogging;
using EASYBUSFunctions;
using ServiceTest;
using XML_Helper;
using DataCollector;
using MIDModulChild;
using UniversalDataBaseConnection;
using NeedfulThings;
using Functions = NeedfulThings.Functions;
using Conversions = NeedfulThings.Conversions;

namespace ProgrammGerüst
{
    /// <summary>
    /// The Main Window which is used to program ins Settings, display the Navigation
    /// panel and the MdiChilds which will contain the modules.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Raised through Functions.RaiseEvent with the form and the new flag, and only when
        /// Initialized actually changes value.
        /// </summary>
        public event EventHandler evh_InitializingFinished;

        #region MainProgrammInitialisation
        /// <summary>
        /// Contains the full qualified path and the name of the RF1 configuration XML file.
        /// </summary>
        private String priv_str_RF1VerzeichnisPfadUndDateiName;
        private Boolean bAssistedMode = false;
        private Boolean b_Initialized = false;
        public Boolean Initialized
        {
            set 
            {
                // Assigning the current value again raises nothing, so subscribers see each
                // transition once.
                if (b_Initialized != value)
                {
                    b_Initialized = value;
                    Functions.RaiseEvent(evh_InitializingFinished, new object[] { this, b_Initialized });
                }
            }
            get { return b_Initialized; }
        }
        #endregion MainProgrammInitialisation

        #region Controls and helper objects
        /// <summary>
        /// Win32 values for WM_APPCOMMAND messages sent through SendMessageW; the command values
        /// already sit in the high word of lParam.
        /// </summary>
        private const int APPCOMMAND_VOLUME_MUTE = 0x80000;
        private const int APPCOMMAND_VOLUME_FULL = 0xA0000;
        private const int WM_APPCOMMAND = 0x319;

        [DllImport("user32.dll", EntryPoint = "SendMessageW")]
        public static extern IntPtr SendMessageW(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Path of ProgramSettings.XML in the application directory, set in the constructor.
        /// </summary>
        private String priv_str_ProgramSettingsPathAndFile;
        private Boolean priv_EnhancedErrorLogging;
        private EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] ModuleTags;
        private cl_ComPortSettings ComPorts;
        private ServiceTest.ServiceTest _st;
        private DataCollector.DataBase DatenSammler;
        private DataCollector.Service[] DatenDammlerDienst;
        private String str_XMLPath;
        private String str_XMLName;
        private String str_IconPath;
        private Sprache ecs_Language;
        private Boolean RecordWasStoppedGetLastValues;
        /// <summary>
        /// Timer field declared here; no code in this file creates or starts it.
        /// </summary>
        private System.Windows.Forms.Timer priv_tmr_GarbageRemoval;
        private Boolean priv_b_DataViewerIsOpen;
        private ModulÜbersicht2 ModulÜbersicht;
        private int[] _i32_ModuleIDNumber;
        private System.IO.StreamWriter StreamWriter;
        /// <summary>
        /// Refresh interval factor passed to every MDIModulAnischt window. CPULastInProzent keeps
        /// it between 1 and 50.
        /// </summary>
        private Int16 UpdateIntervalIncreaseCounter = 1;
        private int RowLimit = 500;
        private ArrayList priv_ArrayOfFilesToDelete = new ArrayList();

        private System.ComponentModel.IContainer components;
        private MenuStrip ms_MainMenu;
        private ToolStripMenuItem HM_Aufzeichnung;
        private ToolStripMenuItem HM_AufzeichnungStarten;
        private ToolStripMenuItem HM_AufzeichnungStoppen;
        private ToolStripMenuItem HM_AufzeichnungPausieren;
        private ToolStripMenuItem HM_Einstellungen;
        private ToolStripMenuItem HM_EinstellungenCOMPort;
        private ToolStripMenuItem HM_EinstellungenModuleAuswaehlen;
        private ToolStripMenuItem HM_EinstellungenDatenbank;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel tssl_Info;
        private ToolStripProgressBar tssp_ProgressBar;
        private ToolStripStatusLabel tssl_DataBaseInfo;
        private ToolStripMenuItem HM_EinstellungenDatenbankVerbindungTesten;
        private ToolStripMenuItem HM_EinstellungenDatenbankDatenbankLöschen;
        private ToolStripMenuItem HM_EinstellungenDatenbankDatenbankLeeren;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripComboBox cb_EinstellungenSprache;
        private ToolStripMenuItem HM_EinstellungenDrucker;
        private ToolStripMenuItem HM_EinstellungenFehlerliste;
        private ToolStripMenuItem HM_EinstellungenFehlerlisteAnzeigen;
        private ToolStripMenuItem HM_EinstellungenFehlerlisteLeeren;
        private ToolStripMenuItem HM_EinstellungenBericht;
        private ToolStripMenuItem HM_EinstellungenBerichtDiagramm;
        private ToolStripMenuItem HM_EinstellungenBerichtTabelle;
        private ToolStripMenuItem HM_EinstellungenBerichtFehlerliste;
        private ToolStripMenuItem HM_EinstellungenBerichtKommentare;
        private ToolStripMenuItem HM_Datei;
        private ToolStripMenuItem HM_DatenBankNeu;
        private ToolStripMenuItem HM_DatenBankAuswählen;
        private ToolStripMenuItem HM_DateiFehlerlisteDrucken;
        private ToolStripMenuItem HM_DatenBankInformationen;
        private ToolStripMenuItem HM_Hilfe;
        private ToolStripMenuItem HM_HelpSystemInformation;
        private ToolStripMenuItem HM_HelpQuestionMark;
        private ToolStripMenuItem HM_HelpShortReference;
        private ToolStripMenuItem HM_Ansicht;
        private ToolStripMenuItem HM_AnsichtNavigationsPanelAnzeigen;
        private ToolStripMenuItem HM_Fenster;
        private ToolStrip ts_ToolBar;
        private ToolStripButton tbb_NeueAufzeichnungStarten;
        private ToolStripButton tbb_AktuelleAufzeichnungUnterbrechen;
        private ToolStripButton tbb_AktuelleAufzeichnungStoppen;
        private ToolStripMenuItem HM_FensterUntereinander;
        private ToolStripMenuItem HM_FensterUnsichtbar;
        private ToolStripPanel toolStripPanel2;
        private SideNavigationPanel.SidePanel sp_NavigationPanel;
        private RichTextBox rtb_ErrorAndStatusMessages;
        private ToolStripComboBox cb_EinstellungenDatenbankTypAuswählen;
        private ToolStripSeparator toolStripSeparator1;
        private Button b_PopulateChart;
        private Button b_PopulateDataGrid;
        private ToolStripMenuItem HM_ReportABugViaFile;
        private ToolStripMenuItem HM_ReportABugViaInternet;
        private Button button1;
        private OpenFileDialog OpenFileDialog;
        private SaveFileDialog SaveFileDialog;
        private ToolStripMenuItem HM_Tools;
        private ToolStripMenuItem HM_ToolsDataViewer;
        private ToolStripMenuItem HM_EinstellungenProgramm;
        private ToolStripMenuItem HM_UserManual;
        private ToolStripMenuItem HM_AnsichtTabellenAnsicht;
        private Panel panel1;
        private Splitter splitter1;
        private ToolStripMenuItem HM_DateiBeenden;
        private ToolStripMenuItem HM_Sprache;
        private ToolStripMenuItem HM_SpracheEnglisch;
        private ToolStripMenuItem HM_SpracheDeutsch;
        private ToolStripProgressBar tssp_CPULoad;
        private ToolStripStatusLabel tssl_CPULastUndUpdateZyklus;
        private ToolStripStatusLabel tssl_DataBaseValues;
        private Splitter splitter2;
        private ToolStripMenuItem HM_SpracheTschechisch;
        #endregion Controls and helper objects

        #region Public Property Routine
        /// <summary>
        /// Returns the RF1 configuration file. As long as no existing file is known,
        /// the user is asked to select one.
        /// </summary>
        public String VerzeichnisPfadUndDateiName
        {
            // Accepts only the path of a file that exists; any other value is dropped and the
            // stored path stays unchanged.
            set
            {
                if (File.Exists(value) == true)
                {
                    if (priv_str_RF1VerzeichnisPfadUndDateiName != value)
                    {
                        priv_str_RF1VerzeichnisPfadUndDateiName = value;
                    }
                    // ServiceTest receives the path on every valid assignment, even when it equals
                    // the stored one.
                    if (_st != null)
                    {
                        _st.RF1VerzeichnisPfadUndDateiName = priv_str_RF1VerzeichnisPfadUndDateiName;
                    }
                }
            }
            get
            {
                // Loops until a path to an existing file is known, so reading this property can
                // show the file dialog again and again. Cancelling leaves the field unchanged, and
                // the next pass opens a new dialog.
                while (true)
                {
                    if ((priv_str_RF1VerzeichnisPfadUndDateiName != null) &&
                        (File.Exists(priv_str_RF1VerzeichnisPfadUndDateiName) == true))
                    {
                        return priv_str_RF1VerzeichnisPfadUndDateiName;
                    }
                    OpenFileDialog ofd_RF1Konfiguration = new OpenFileDialog();
                    ofd_RF1Konfiguration.CheckFileExists = true;
                    ofd_RF1Konfiguration.CheckPathExists = true;
                    // The dialog starts in the user's personal folder and only lists .XML files.
                    ofd_RF1Konfiguration.InitialDirectory = SystemInfo.DirectoryPath.Personal;
                    ofd_RF1Konfiguration.Filter = "RF1-Konfiguration (*.XML)|*.XML";
                    ofd_RF1Konfiguration.Title = "Welvetor RF1";
                    if (ofd_RF1Konfiguration.ShowDialog() == DialogResult.OK)
                    {
                        priv_str_RF1VerzeichnisPfadUndDateiName = ofd_RF1Konfiguration.FileName;
                    }
                }
            }
        }

        private Boolean priv_b_ShowCPUWarning = false;
        /// <summary>
        /// Each assignment of true hides the main window and shows the localized warning modally.
        /// The field is reset to false afterwards, so the next true shows the warning again.
        /// </summary>
        private Boolean ShowCPUWarning
        {
            set
            {
                if (this.priv_b_ShowCPUWarning != value)
                {
                    if (value == true)
                    {
                        this.Visible = false;
                        String str_ShowingLabel = "";
                        XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "CPULoadCriticalCloseWindowsOrLowerCycleTime", SystemLanguage.ToString(), out str_ShowingLabel);
                        MessageBox.Show(str_ShowingLabel, "EBS 20M", MessageBoxButtons.OK);

                        priv_b_ShowCPUWarning = false;
                        this.Visible = true;
                    }
                }
            }
        }
        private Int16 LetzteCPULastInProzent = 0;
        /// <summary>
        /// The value becomes the progress bar value, so it must lie within the bar's
        /// Minimum..Maximum; otherwise the bar throws ArgumentOutOfRangeException.
        /// </summary>
        public Int16 CPULastInProzent
        {
            set
            {
                String str_ShowingLabel;

                // The interval is adjusted only when the load differs from the bar's current
                // value. The label below is refreshed on every call.
                if (this.tssp_CPULoad.Value != value)
                {
                    this.tssp_CPULoad.Value = value;
                    // Above 75 % and rising, the factor grows by one per call. Example: last 80,
                    // new 90, factor 3 becomes 4, and each module window gets UpdateInterval 4.
                    if (value > 75)
                    {
                        if (this.LetzteCPULastInProzent < value)
                        {
                            this.UpdateIntervalIncreaseCounter++;
                            // The factor is capped at 50. The warning needs the cap to have been
                            // reached plus two consecutive very high readings, at least 95 % and
                            // then at least 97 %.
                            if (UpdateIntervalIncreaseCounter >= 50)
                            {
                                UpdateIntervalIncreaseCounter = 50;
                                if ((this.LetzteCPULastInProzent >= 95) &&
                                    (value >= 97))
                                {
                                    this.ShowCPUWarning = true;
                                 }
                            }

                            foreach (Form MDIChildBuffer in MdiChildren)
                            {
                                if (MDIChildBuffer is MDIModulAnischt)
                                {
                                    ((MDIModulAnischt)MDIChildBuffer).UpdateInterval = (int)this.UpdateIntervalIncreaseCounter;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Only at 55 % or below and falling does the factor shrink, never below 1.
                        // Loads from 56 to 75 % leave it unchanged, which gives a dead band
                        // between speeding up and slowing down.
                        if ((value <= 55) && (value < this.LetzteCPULastInProzent))
                        {
                            this.UpdateIntervalIncreaseCounter--;
                            if (this.UpdateIntervalIncreaseCounter <= 0)
                            {
                                this.UpdateIntervalIncreaseCounter = 1;
                            }
                            foreach (Form MDIChildBuffer in MdiChildren)
                            {
                                if (MDIChildBuffer is MDIModulAnischt)
                                {
                                    ((MDIModulAnischt)MDIChildBuffer).UpdateInterval = (int)this.UpdateIntervalIncreaseCounter;
                                }
                            }
                        }
                    }
                }
                // Stored on every call, so the next rising or falling comparison uses this
                // reading.
                this.LetzteCPULastInProzent = value;
                // The localized format string is filled with the load as {0} and the current
                // factor as {1}.
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "CPULastDisplay", SystemLanguage.ToString(), out str_ShowingLabel);
                tssl_CPULastUndUpdateZyklus.Text = String.Format(str_ShowingLabel, value, this.UpdateIntervalIncreaseCounter);
            }
        }

        /// <summary>
        /// Assigning any value retitles the window with the assembly name and hands
        /// Globals.ModuleCount, which the getter also returns, to the navigation panel.
        /// </summary>
        public short MaximumModuleCount
        {
            set
            {
                this.Text = Assembly.GetExecutingAssembly().GetName().Name;
                // A non-zero private part of the main program's file version marks the build as
                // beta in the title.
                if (SystemInfo.GetFileInfoFromMainProgramm().FilePrivatePart > 0)
                {
                    Text = Text + " Beta Version!";
                }
                if (sp_NavigationPanel != null)
                {
                    sp_NavigationPanel.MaximumModuleCount = EBS20MGlobals.Globals.ModuleCount;
                }
            }
            get
            {
                return EBS20MGlobals.Globals.ModuleCount;
            }
        }

        /// <summary>
        /// Shows or hides the control box of the window and enables or disables
        /// the close button accordingly.
        /// </summary>
        private bool priv_b_ShowCloseButton
        {
            set
            {
                // Reading Handle forces the window handle to be created if it does not exist yet.
                this.ControlBox = value;
                if (value == true)
                {
                    NeedfulThings.Functions.EnableXButton(this.Handle);
                }
                else
                {
                    NeedfulThings.Functions.DisableXButton(this.Handle);
                }
            }
        }

        public String XMLPath
        {
            set
            {
                // The value must not be empty. The last character is compared with a backslash,
                // and a backslash is added if missing, so "C:\App\XML" becomes "C:\App\XML\".
                if (value.Remove(0, value.Length - 1) != "\\")
                {
                    value += "\\";
                }
                str_XMLPath = value;
                // XMLPathAndFileName joins the new path with the current name, so until XMLName is
                // set the children receive only the directory.
                sp_NavigationPanel.XMLPathAndFileName = XMLPathAndFileName;
                foreach (Form MDIChildBuffer in MdiChildren)
                {
                    if (MDIChildBuffer is MDIModulAnischt)
                    {
                        MDIModulAnischt ModulAnsicht = (MDIModulAnischt)MDIChildBuffer;
                        ModulAnsicht.XMLPathAndFileName = XMLPathAndFileName;
                        ModulAnsicht.SystemLanguage = SystemLanguage;
                        ModulAnsicht.Settings = Settings;
                    }
                    else if (MDIChildBuffer is ModulÜbersicht2)
                    {
                        ModulÜbersicht2 Uebersicht = (ModulÜbersicht2)MDIChildBuffer;
                        Uebersicht.XMLPathAndFileName = XMLPathAndFileName;
                        Uebersicht.SystemLanguage = SystemLanguage;
                    }
                    else if (MDIChildBuffer is DataViewer)
                    {
                        DataViewer Viewer = (DataViewer)MDIChildBuffer;
                        Viewer.XMLPathAndFileName = XMLPathAndFileName;
                        Viewer.SystemLanguage = SystemLanguage;
                        Viewer.Settings = Settings;
                    }
                }
                // The database connection library also reads its labels from this file.
                UniversalDataBaseConnection.UniversalDataBaseConnection.XMLPathAndFileName = XMLPathAndFileName;
            }
            get { return str_XMLPath; }
        }

        public String XMLName
        {
            set
            {
                // The name is checked against the current XMLPath, so the path must be assigned
                // first. A name whose file does not exist is ignored, and nothing is propagated.
                if (File.Exists(XMLPath + value) == true)
                {
                    str_XMLName = value;
                    sp_NavigationPanel.XMLPathAndFileName = XMLPathAndFileName;
                    foreach (Form MDIChildBuffer in MdiChildren)
                    {
                        if (MDIChildBuffer is MDIModulAnischt)
                        {
                            MDIModulAnischt ModulAnsicht = (MDIModulAnischt)MDIChildBuffer;
                            ModulAnsicht.XMLPathAndFileName = XMLPathAndFileName;
                            ModulAnsicht.SystemLanguage = SystemLanguage;
                            ModulAnsicht.Settings = Settings;
                        }
                        else if (MDIChildBuffer is ModulÜbersicht2)
                        {
                            ModulÜbersicht2 Uebersicht = (ModulÜbersicht2)MDIChildBuffer;
                            Uebersicht.XMLPathAndFileName = XMLPathAndFileName;
                            Uebersicht.SystemLanguage = SystemLanguage;
                        }
                        else if (MDIChildBuffer is DataViewer)
                        {
                            DataViewer Viewer = (DataViewer)MDIChildBuffer;
                            Viewer.XMLPathAndFileName = XMLPathAndFileName;
                            Viewer.SystemLanguage = SystemLanguage;
                            Viewer.Settings = Settings;
                        }
                    }
                }
            }
            get { return str_XMLName; }
        }

        public String IconPath
        {
            set
            {
                // Same trailing-backslash rule as XMLPath; an empty value is not allowed.
                if (value.Remove(0, value.Length - 1) != "\\")
                {
                    value += "\\";
                }
                str_IconPath = value;
            }
            get { return str_IconPath; }
        }

        public Sprache SystemLanguage
        {
            set
            {
                // The language is pushed into the static settings of the database, command and
                // error-report libraries before the menu is updated.
                UniversalDataBaseConnection.UniversalDataBaseConnection.SystemLanguage = value;
                EASYBUSCommands.SystemInformation.SystemLanguage = value;
                EASYBUSFunctions.ErrorReport.LanguageNameInEnglish = value.ToString();
                ecs_Language = value;
                // The CheckedChanged handlers are detached while the checkmarks are set, so
                // changing Checked here does not call the language handlers back.
                HM_SpracheDeutsch.CheckedChanged -= new EventHandler(HM_SpracheDeutsch_Click);
                HM_SpracheEnglisch.CheckedChanged -= new EventHandler(HM_SpracheEnglisch_Click);
                HM_SpracheDeutsch.Checked = (value == Sprache.German);
                HM_SpracheEnglisch.Checked = (value == Sprache.English);
                HM_SpracheDeutsch.CheckedChanged += new EventHandler(HM_SpracheDeutsch_Click);
                HM_SpracheEnglisch.CheckedChanged += new EventHandler(HM_SpracheEnglisch_Click);
                // SystemLanguage is read back through the getter, which already returns the new
                // value stored above.
                sp_NavigationPanel.SystemLanguage = SystemLanguage;

                // Maps the language to a culture. English and any language not listed fall back to
                // en-GB.
                CultureInfo ci_Culture = CultureInfo.GetCultureInfo("de-DE");
                switch (SystemLanguage)
                {
                    case Sprache.German:
                        ci_Culture = CultureInfo.GetCultureInfo("de-DE");
                        break;
                    case Sprache.Czech:
                        ci_Culture = CultureInfo.GetCultureInfo("cs-CZ");
                        break;
                    case Sprache.Italian:
                        ci_Culture = CultureInfo.GetCultureInfo("it-IT");
                        break;
                    case Sprache.French:
                        ci_Culture = CultureInfo.GetCultureInfo("fr-FR");
                        break;
                    case Sprache.English:
                    default:
                        ci_Culture = CultureInfo.GetCultureInfo("en-GB");
                        break;
                }
                // Sets the culture only for the calling thread, normally the UI thread, which
                // affects how later number and date strings are formatted there.
                Thread.CurrentThread.CurrentCulture = ci_Culture;
                Thread.CurrentThread.CurrentUICulture = ci_Culture;
            }
            get { return ecs_Language; }
        }
        #endregion Public properties routine

        #region Private property routine

        /// <summary>
        /// This property returns the MAC address of the machine or a zero address if it can't be read.
        /// </summary>
        private static String priv_str_MACAddress
        {
            // Any exception from Networking.GetMACAddress is written to the event log with the
            // method, file and line of stack frame 0. The all-zero address is then returned
            // instead.
            get
            {
                String str_MACAddress = "";

                try
                {
                    str_MACAddress = Networking.GetMACAddress();
                }
                catch (Exception ex)
                {
                    StackTrace ST = new StackTrace(true);
                    EventLogging.WriteEventLog("Function: " + ST.GetFrame(0).GetMethod().ToString() + "in File: " + ST.GetFrame(0).GetFileName() + " in Line: " + ST.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n",
                                               Assembly.GetExecutingAssembly(),
                                               ex,
                                               EventLogEntryType.Error);
                    str_MACAddress = "00-00-00-00-00-00";
                }

                return str_MACAddress;
            }
        }
        private String ProgrammSettingsPathAndFile
        {
            set { priv_str_ProgramSettingsPathAndFile = value; }
            get { return priv_str_ProgramSettingsPathAndFile; }
        }

        private String priv_str_DataBaseName = null;
        private String DataBaseName
        {
            // Accepted only for an existing file that the code has full file access to. A file
            // that exists but lacks permission leaves everything unchanged.
            set 
            {
                if (File.Exists(value) == true)
                {
                   if (SecurityManager.IsGranted(new FileIOPermission(FileIOPermissionAccess.AllAccess, value)) == true)
                    {
                        priv_str_DataBaseName = value;
                        // The settings XML is rewritten only when the path really changes, so
                        // re-assigning the stored path does not save again.
                        if (Settings.GeneralSettings.DataBaseNameAndPath != value)
                        {
                            Settings.GeneralSettings.DataBaseNameAndPath = value;
                            Settings.StoreDataInXMLFile();
                        }
                        // The status label is null until the controls exist, so this part is
                        // skipped when the setter runs before they are created. The label shows
                        // the database type, when a collector exists, followed by the path.
                        if (tssl_DataBaseInfo != null)
                        {
                            tssl_DataBaseInfo.Text = "";
                            if (DatenSammler != null)
                            {
                                tssl_DataBaseInfo.Text += DatenSammler.DataBaseType.ToString() + " ";
                            }
                            tssl_DataBaseInfo.Text = tssl_DataBaseInfo.Text + priv_str_DataBaseName;
                            tssl_DataBaseInfo.Visible = true;
                        }
                    }
                }
                else
                {
                    // A missing file is passed on to HM_DateiNeu_Click only once initialization is
                    // finished; earlier it is silently ignored.
                    if (Initialized == true)
                    {
                        HM_DateiNeu_Click(null, null);
                    }
                }
            }
            get
            {
                return priv_str_DataBaseName;
            }
        }

        private cl_EBS20MSettings priv_Settings = null;
        private cl_EBS20MSettings Settings
        {
            set 
            {
                // The field is stored first because the lines below read the new object back
                // through the getter.
                this.priv_Settings = value;
                if (tssl_CPULastUndUpdateZyklus != null)
                {
                    // The CPU load label and bar are shown only when ShowCPULoad is set; the null
                    // check skips this while the controls do not exist yet.
                    if (Settings.GeneralSettings.ShowCPULoad == false)
                    {
                        tssl_CPULastUndUpdateZyklus.Visible = false;
                        tssp_CPULoad.Visible = false;
                    }
                    else
                    {
                        tssl_CPULastUndUpdateZyklus.Visible = true;
                        tssp_CPULoad.Visible = true;
                    }
                }
            
                foreach (Form MDIChildBuffer in MdiChildren)
                {
                    if (MDIChildBuffer is MDIModulAnischt)
                    {
                        ((MDIModulAnischt)MDIChildBuffer).Settings = value;
                    }
                    else if (MDIChildBuffer is DataViewer)
                    {
                        ((DataViewer)MDIChildBuffer).Settings = value;
                    }
                }
                // Re-applies the stored database path through DataBaseName, which saves nothing
                // because the path is unchanged. A missing file clears the name without asking the
                // user.
                if (File.Exists(this.priv_Settings.GeneralSettings.DataBaseNameAndPath) == true)
                {
                    if (SecurityManager.IsGranted(new FileIOPermission(FileIOPermissionAccess.AllAccess,
                    this.priv_Settings.GeneralSettings.DataBaseNameAndPath)) == true)
                    {
                        this.DataBaseName = this.priv_Settings.GeneralSettings.DataBaseNameAndPath;
                    }
                }
                else
                {
                    this.priv_str_DataBaseName = null;
                }
                if (_st != null)
                {
                    _st.EnableEBBOutSupport = this.priv_Settings.GeneralSettings.EBBOutSupport;
                }
            }
            get { return this.priv_Settings; }
        }

        /// <summary>
        /// Contains the full path and the filename of the programms XML file
        /// </summary>
        private String XMLPathAndFileName
        {
            // Plain concatenation, which is why XMLPath always ends in a backslash.
            get { return str_XMLPath + str_XMLName; }
        }
        private cl_MeasuredValues[] MeasuredValues = null;
        private cl_MeasuredValues[] LastMeasuredValue = null;
        private long MesswertenTabellenIndex = 0;
        private Boolean ZeitBegrenzungAktiv = false;
        private Boolean Expired = false;
        private Boolean WillExpireSoon = false;
        private Boolean SoundAlarm = false;
        private DateTime privdtLastAlarmCheck = DateTime.UtcNow;

        /// <summary>
        /// Default is zero until assigned. The timer tick uses it for both the rounding grid and
        /// its own interval, with at least 500 ms.
        /// </summary>
        private TimeSpan privtsMinimalCycleTime;

        Boolean b_Debug = false;
        public System.Windows.Forms.Timer AssemblyLoadTimer;
        private DateTime ExpirationDate = new DateTime(2010, 9, 1, 0, 0, 0);
        private System.Windows.Forms.Timer _MeasuringTimer = new System.Windows.Forms.Timer();
        public System.Windows.Forms.Timer GlobalTimeStampTimer;

        private Boolean priv_RecordingIsRunning = false;
        private Boolean RecordIsRunning 
        {
            set 
            {
                priv_RecordingIsRunning = value;
                sp_NavigationPanel.IsRecordRunning = value;
            }
            get 
            {
                return priv_RecordingIsRunning;
            }
        }

        private bool b_C1ChartInitialized = false;
        private DataBaseConnection.GetLastMeasuringValueInBackground GetLastMeasuringValueBackgroundWorker;
        /// <summary>
        /// Auto-reset and initially unsignaled, so each Set releases exactly one waiting thread.
        /// </summary>
        private EventWaitHandle wh_WaitUntilValuesAreUpdated = new AutoResetEvent(false);
        private String[] TextMessages = new String[0];
        #endregion Private property routine
        #region Public Routines
        public Form1()
        {
            // The first tick comes after 100 ms; the tick handler then sets the interval to the
            // cycle time.
            GlobalTimeStampTimer = new System.Windows.Forms.Timer();
            GlobalTimeStampTimer.Interval = 100;
            GlobalTimeStampTimer.Tick += new EventHandler(GlobalTimeStampTimer_Tick);
            GlobalTimeStampTimer.Start();

            // Default database file in the personal folder, named after the entry assembly with
            // the .db3 extension. It is replaced when the settings name an accessible file.
            priv_str_DataBaseName = SystemInfo.DirectoryPath.Personal.ToString() + "\\" + Assembly.GetEntryAssembly().GetName().Name + ".db3";
            priv_str_ProgramSettingsPathAndFile = EBS20MGlobals.Globals.ApplicationPath + "ProgramSettings.XML";
            EventLogging.RegisterApplication();
            Size = new Size(834, 718);
            // The Settings setter already runs here, before LoadDataFromXMLFile, so the database
            // check is repeated after loading.
            Settings = new cl_EBS20MSettings();
            // Processes pending window messages between the slower start-up steps.
            Application.DoEvents();
            Settings.LoadDataFromXMLFile();
            if (File.Exists(Settings.GeneralSettings.DataBaseNameAndPath) == true)
            {
                if (SecurityManager.IsGranted(new FileIOPermission(FileIOPermissionAccess.AllAccess,
                    Settings.GeneralSettings.DataBaseNameAndPath)) == true)
                {
                    DataBaseName = Settings.GeneralSettings.DataBaseNameAndPath;
                }
            }
            else
            {
                priv_str_DataBaseName = null;
            }
            Application.DoEvents();
            // Window size, position and state come from the loaded settings and override the fixed
            // size set above.
            Size = Settings.WindowPreferences.Size;
            Location = Settings.WindowPreferences.Location;
            WindowState = Settings.WindowPreferences.FormWindowState;
            Application.Idle += new EventHandler(Application_Idle);
            Application.ThreadExit += new EventHandler(Application_ThreadExit);
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
            Application.DoEvents();
        }

        private String GetXMLPath()
        {
            // Goes through the XMLPath setter, which adds the backslash and pushes the path to the
            // navigation panel, so the panel must already exist.
            XMLPath = SystemInfo.CurrentDirectory + "\\XML";
            return XMLPath;
        }

        private String GetIconPath()
        {
            // Stored through IconPath, which adds the trailing backslash.
            IconPath = SystemInfo.CurrentDirectory + "\\Icons";
            return IconPath;
        }

        private void GlobalTimeStampTimer_Tick(object sender, EventArgs e)
        {
            // This 500 ms rounding is the fallback value if the selection below throws.
            DateTime dtLocalTime = Conversions.RoundTo500MilliSecondsInterval(DateTime.UtcNow);
            int CycleTimeToSet = (int)this.privtsMinimalCycleTime.TotalMilliseconds;
            // The interval never drops below 500 ms. A zero or 300 ms cycle still ticks every 500
            // ms.
            if (CycleTimeToSet < 500)
            {
                CycleTimeToSet = 500;
            }
            // Stopping and restarting the timer makes the new interval take effect from now.
            this.GlobalTimeStampTimer.Stop();

            try
            {
                // A cycle with a fractional second rounds to 500 ms. Example: 2.5 s has remainder
                // 0.5 and uses the 500 ms grid, while 3 s has remainder 0.
                if (((this.privtsMinimalCycleTime.TotalSeconds % 1) < 1.0) &&
                    ((this.privtsMinimalCycleTime.TotalSeconds % 1) != 0.0))
                {
                    dtLocalTime = Conversions.RoundTo500MilliSecondsInterval(DateTime.UtcNow);
                }
                else
                {
                    // Whole-second cycles pick a coarser grid: under 5 s rounds to seconds (3 s),
                    // under 10 s to five seconds (7 s), under 60 s to ten seconds (30 s), and
                    // anything longer to minutes (120 s). The zero default rounds to seconds.
                    if (this.privtsMinimalCycleTime.TotalSeconds < 5.0)
                    {
                        dtLocalTime = Conversions.RoundToSecondsInterval(DateTime.UtcNow);
                    }
                    else
                    {
                        if (this.privtsMinimalCycleTime.TotalSeconds < 10.0)
                        {
                            dtLocalTime = Conversions.RoundToFiveSecondsInterval(DateTime.UtcNow);
                        }
                        else
                        {
                            if (this.privtsMinimalCycleTime.TotalSeconds < 60.0)
                            {
                                dtLocalTime = Conversions.RoundTo10SecondsInterval(DateTime.UtcNow);
                            }
                            else
                            {
                                dtLocalTime = Conversions.RoundToMinutesInterval(DateTime.UtcNow);
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            // Published as a static value so every consumer of ServiceTest reads the same rounded
            // time stamp.
            ServiceTest.ServiceTest.GlobalTimeStamp = dtLocalTime;
            this.GlobalTimeStampTimer.Interval = CycleTimeToSet;
            this.GlobalTimeStampTimer.Start();

        }

        #endregion Public Routines
        }
    }
