/*
 * Implements a Windows Forms control that opens an SQLite file through DataBase and fills a
 * checkable tree: the file as root, its sensors below it, and each sensor's recordings below
 * those. A read-only text box shows details for the selected node. Setting DataBasePathAndFileName
 * drives the loading: it reloads localized labels from an XML file, writes file and drive details,
 * then rebuilds the tree. Nodes store no numbers of their own, so sensor and recording indices are
 * parsed back from node names after the localized SensorIndex or RecordIndex label is stripped.
 * Check and select handlers keep parent and child states in step and store cl_Tag objects on
 * nodes. Errors are written to the event log and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Reflection;

using NeedfulThings;


using EASYBUSFunctions;
using EBS20MGlobals;
using static EBS20MGlobals.EASYBUSNavigationPanel;
using DataCollector;
using Conversions = EASYBUSFunctions.Conversions;

namespace MIDModulChild
{
    #region class DataBaseTreeViewer
    /// <summary>
    /// Class zur Anzeige der Datenbank
    /// </summary>
    public partial class DataBaseTreeViewer : UserControl
    {

        #region Properties

        #region prop_str_Modul
        /// <summary>
        /// Gibt den Integrierten String für Modul zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_Modul;
        #endregion //prop_str_Modul

        #region prop_str_An
        /// <summary>
        /// Gibt den Integrierten String für an zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_An;
        #endregion //prop_str_An

        #region prop_str_ComSchnittstelle
        /// <summary>
        /// Gibt den Integrierten String für "ComSchnittstelle"  zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_ComSchnittstelle;
        #endregion //prop_str_ComSchnittstelle 

        #region prop_str_Messung
        /// <summary>
        /// Gibt den Integrierten String für Messung  zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_Messung;
        #endregion //prop_str_Messung 

        #region prop_str_AnzahlDerMesswerte
        /// <summary>
        /// Gibt den Integrierten String für AnzahlDerMesswerte   zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_AnzahlDerMesswerte;
        #endregion //prop_str_AnzahlDerMesswerte 

        #region prop_str_ZeitpunktDerErstenMessung
        /// <summary>
        /// Gibt den Integrierten String für ZeitpunktDerErstenMessung    zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_ZeitpunktDerErstenMessung;
        #endregion //prop_str_ZeitpunktDerErstenMessung 

        #region prop_str_ZeitpunktDerLetztenMessung
        /// <summary>
        /// Gibt den Integrierten String für "ZeitpunktDerLetztenMessung" zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_ZeitpunktDerLetztenMessung;
        #endregion //prop_str_ZeitpunktDerLetztenMessung 

        #region prop_str_GewählteLöschen
        /// <summary>
        /// Gibt den Integrierten String für "GewählteLöschen" zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_GewählteLöschen;
        #endregion //prop_str_GewählteLöschen 

        #region prop_str_Informationen
        /// <summary>
        /// Gibt den Integrierten String für "Informationen" zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_Informationen;
        #endregion //prop_str_Informationen

        #region prop_str_LetzterLesezugriff
        /// <summary>
        /// Gibt den Integrierten String für "LetzterLesezugriff" zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_LetzterLesezugriff;
        #endregion //prop_str_LetzterLesezugriff 

        #region prop_str_LetzterSchreibzugriff
        /// <summary>
        /// Gibt den Integrierten String für "LetzterSchreibzugriff" zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_LetzterSchreibzugriff;
        #endregion //prop_str_LetzterSchreibzugriff

        #region prop_str_Dateigrösse
        /// <summary>
        /// Gibt den Integrierten String für "Dateigrösse" zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_Dateigrösse;
        #endregion //prop_str_Dateigrösse 

        #region prop_str_AnzahlVorhandenerSensoren
        /// <summary>
        /// Gibt den Integrierten String für "AnzahlVorhandenerSensoren" zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_AnzahlVorhandenerSensoren;
        #endregion //prop_str_AnzahlVorhandenerSensoren 

        #region prop_str_AnzahlVorhandenerAufzeichnungen
        /// <summary>
        /// Gibt den Integrierten String für "AnzahlVorhandenerAufzeichnungen" zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_AnzahlVorhandenerAufzeichnungen;
        #endregion //prop_str_AnzahlVorhandenerAufzeichnungen 

        #region prop_str_GespeicherteDatensätze
        /// <summary>
        /// Gibt den Integrierten String für "GespeicherteDatensätze" zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_GespeicherteDatensätze;
        #endregion //prop_str_GespeicherteDatensätze

        #region prop_str_Verzeichnis
        /// <summary>
        /// Gibt den Integrierten String für "Verzeichnis" zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_Verzeichnis;
        #endregion //prop_str_Verzeichnis 

        #region prop_str_DateiName
        /// <summary>
        /// Gibt den Integrierten String für "DateiName" zurück, dieser entspricht der gewählten Sprache
        /// </summary>
        string priv_str_DateiName;
        #endregion //prop_str_DateiName
        #endregion //Properties

        #region Fields
        /// <summary>
        /// The sensor fields below are written together by DataBase.GetSensorInformation inside
        /// GetSensorInformationFromTreeNode. They are then read by the text-building code in
        /// treeView1_AfterSelect and the two DataBase event handlers. They hold whatever sensor was
        /// looked up last, so that lookup must run before they are read.
        /// </summary>
        long priv_i64_IDNummer;

        /// <summary>
        /// Filled from GetSensorInformation and copied, narrowed to short, into
        /// ModuleProperties.Address of the sensor's cl_Tag.
        /// </summary>
        int priv_i32_Address; //An
        /// <summary>
        /// Printed after the COM label in the info text and copied, narrowed to short, into
        /// ModuleProperties.ChannelNumber of the sensor's cl_Tag.
        /// </summary>
        int priv_i32_ComPortNumber; //On COM
        /// <summary>
        /// Passed as Int16 to EASYBUSFunctions.Functions.GetMeasurmentString to produce the
        /// measurement name in the info text.
        /// </summary>
        int priv_i32_MessArt;
        /// <summary>
        /// Passed as Int16 to EASYBUSFunctions.Functions.GetUnitString; the result is shown in
        /// square brackets after the measurement name.
        /// </summary>
        int priv_i32_MessEinheit;

        long priv_i64_ValueCount;
        /// <summary>
        /// Printed as the recording count in the text built by the two DataBase event handlers.
        /// </summary>
        long priv_i64_AnzahlDerAufzeichnungen;
        /// <summary>
        /// Set from the first element of the sender array in
        /// DataBase_evh_AnzahlDerMesswerteEingegangen and printed as the value count.
        /// </summary>
        long priv_i64_AnzahlDerMesswerte;

        /// <summary>
        /// Set from the first element of the sender array in DataBase_evh_StartzeitEingegangen and
        /// printed with the fractional-second part of the date format removed.
        /// </summary>
        DateTime priv_dt_ErsterMesswert;
        DateTime priv_dt_LetzterMesswert;
        #endregion //Fields

        #region Eigene Deklarationen

        #region Objekt = PriV_DataBase
        /// <summary>
        /// Objekt = PriV_DataBase; ist die gewählte Datenbank.
        /// </summary>
        DataBase DataBase;
        #endregion //Objekt = PriV_DataBase

        #region Gets and Sets

        /// <summary>
        /// Null means no path has been chosen yet. The getter then substitutes the default, so
        /// after the first read this field is never null again, because the setter only stores
        /// existing paths.
        /// </summary>
        string _XMLPathAndFileName = null;
        /// <summary>
        /// Gibt den Pfad und den Dateinamen der XML-Datei in der die Texte für verschiedene Labels 
        /// in verschiedenen Sprachen gespeichert sind.
        /// </summary>
        public string XMLPathAndFileName
        {
            get
            {
                if (_XMLPathAndFileName == null)
                {
                    // Default label file in the XML subfolder of SystemInfo.CurrentDirectory.
                    // Unlike in the setter, its existence is not checked here.
                    _XMLPathAndFileName = SystemInfo.CurrentDirectory + @"\XML\HauptMenü.XML";
                }

                return _XMLPathAndFileName;
            }
            set
            {
                // A path that does not name an existing file is ignored without logging, and the
                // previous or default path stays in place.
                if (File.Exists(value))
                {
                    _XMLPathAndFileName = value;
                    // Labels are reloaded at once so their texts come from the new file; the tree
                    // and the text box are not rebuilt.
                    NameStaticLabels();
                }
            }
        }

        /// <summary>
        /// When left empty, the root node shows the database file's own name. Any other value is
        /// shown instead, reduced to its file-name part by FileInfo.Name. It is read only when the
        /// tree is rebuilt.
        /// </summary>
        public string priv_str_PrivOriginalFileName = "";

        /// <summary>
        /// Until the setter runs, this holds the enum's default value. Its ToString() is the
        /// language key passed to every XML label lookup in this control.
        /// </summary>
        EASYBUSCommands.Sprache _SystemLanguage;
        /// <summary>
        /// Gibt die Sprache an, in der undifentifizierte Texte dargestellt werden um die globale Programmsprache einzustellen.
        /// </summary>
        public EASYBUSCommands.Sprache SystemLanguage
        {
            get
            {
                return _SystemLanguage;
            }
            set
            {
                _SystemLanguage = value;
                // Every assignment, even of the same value, reloads all label strings. Texts
                // already shown in the tree or text box stay as they are until they are rebuilt.
                NameStaticLabels();
            }
        }

        string _IconPath = null;
        /// <summary>
        /// Gibt den Pfad an unter dem die für bestimmte Anzeigen benötigten Icons zu finden sind.
        /// </summary>
        public string IconPath
        {
            get
            {
                if (_IconPath == null)
                {
                    // Default icon folder under the current directory, filled in on first read.
                    _IconPath = SystemInfo.CurrentDirectory + @"\Icons";
                }
                return _IconPath;
            }
            set
            {
                // A directory that does not exist is ignored, so the property keeps its previous
                // or default value.
                if (Directory.Exists(value))
                {
                    _IconPath = value;
                }
            }
        }

        #endregion 

        #endregion


        #region Constructors

        /// <summary>
        /// Konstruktor ohne Übergabe von einer Datei.
        /// </summary>
        public DataBaseTreeViewer()
            : base()
        {
            // Any failure is logged to the event log and the control is still created.
            try
            {
                // The designer controls must exist first, because InitializeComponents writes
                // ls_SelectedInformation.Text.
                InitializeComponent();
                // At construction DataBasePathAndFileName is still null, so this only loads the
                // labels and skips the file information.
                InitializeComponents();
            }
            catch (Exception exc)
            {
                // Get call stack
                StackTrace stackTrace = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                            + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber()
                                                            + " failed...\n"
                                                            , Assembly.GetExecutingAssembly()
                                                            , exc
                                                            , System.Diagnostics.EventLogEntryType.Error);
            }
        }

        #endregion //Constructors

        /// <summary>
        /// Backing field; the setter assigns it only when it sees an existing file.
        /// </summary>
        string str_DataBasePathAndFileName;
        /// <summary>
        /// Gibt den Dateinamen der Datenbank an aus der die Information gelesen wird und beinhaltet die Information über 
        /// den kompletten Pfad um da Programm rekonstuierbar zu machen.
        /// </summary>
        public string DataBasePathAndFileName
        {
            get
            {
                return str_DataBasePathAndFileName;
            }
            set
            {
                try
                {
                    // A null assignment does nothing and is not logged.
                    if (value != null)
                    {
                        ErrorLogging.EventLogging.WriteEventLog(String.Format("Databaseviewer file {0} selected",value),
                                                               Assembly.GetExecutingAssembly(),
                                                               EventLogEntryType.Information);

                        // A missing file is logged as an error, and the previous path, tree and
                        // text stay as they were.
                        if (File.Exists(value))
                        {
                            str_DataBasePathAndFileName = value;

                            // Rebuilds the whole tree from the file just stored.
                            UpdateTreeView();

                            // Labels and the file and drive text are refreshed after the tree is
                            // rebuilt, so the text reads its sensor and record counts from the
                            // DataBase instance UpdateTreeView opened on the new file.
                            InitializeComponents();

                            ErrorLogging.EventLogging.WriteEventLog(String.Format("Databaseviewer initialized", DataBasePathAndFileName),
                                                                      Assembly.GetExecutingAssembly(),
                                                                      EventLogEntryType.SuccessAudit);
                        }
                        else
                        {
                            ErrorLogging.EventLogging.WriteEventLog(String.Format("Databaseviewer file {0} does not exist!"
                                                                                    , value),
                                                                      Assembly.GetExecutingAssembly(),
                                                                      EventLogEntryType.Error);
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Get call stack
                    StackTrace stackTrace = new StackTrace(true);
                    ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                                + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber()
                                                                + " failed...\n"
                                                                , Assembly.GetExecutingAssembly()
                                                                , exc
                                                                , System.Diagnostics.EventLogEntryType.Error);

                }

            }
        }

        #region Public Functions
        

        #region function GetSelectedModules
        /// <summary>
        /// Shortcut for GetSelectedModules(false), which returns only checked recordings and no
        /// sensor-wide entries.
        /// </summary>
        public cl_Tag[] GetSelectedModules()
        {
            return GetSelectedModules(false);
        }
        /// <summary>
        /// Gibt alle in der Liste der Suchergebnisse ausgewählten Sensoren zurück.
        /// </summary>
        public cl_Tag[] GetSelectedModules(bool param_b_GetAllModules)
        {
            // Starts empty and grows by one element per hit through Array.Resize, so an unchecked
            // tree yields an empty array, never null.
            cl_Tag[] cl_Tag_SelectedModules = new cl_Tag[0];

            // Walks the sensor nodes under the single root. The tree must have been filled first;
            // with no root node, Nodes[0] throws and the exception reaches the caller.
            for(short i = 0;i < tv_DataBaseInfo.Nodes[0].Nodes.Count;i++)
            {
                if (tv_DataBaseInfo.Nodes[0].Nodes[i].Checked)
                {
                    // A checked sensor with recordings gives one entry per checked recording. A
                    // checked sensor without recordings is handled in the else branch and gives an
                    // entry only when param_b_GetAllModules is true.
                    if (tv_DataBaseInfo.Nodes[0].Nodes[i].Nodes.Count > 0)
                    {
                        string str_Sensor;

                        // The label is read from the XML file again for each checked sensor. If
                        // the language or label file changed after the tree was built, the text
                        // that gets stripped changes too.
                        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                            "SensorIndex",
                                                                            SystemLanguage.ToString(),
                                                                            out str_Sensor);

                        str_Sensor += ": ";

                        // The localized label plus ": " is removed, then everything from the first
                        // space on is dropped and the rest is converted. With the label "Sensor",
                        // "Sensor: 17 abc" becomes "17 abc", then 17. A name without a space makes
                        // Remove throw, and that exception is not caught inside this method.
                        string temp = tv_DataBaseInfo.Nodes[0].Nodes[i].Name.Replace(str_Sensor, "");
                        long param_i64_IDNummer = Convert.ToInt64(temp.Remove(temp.IndexOf(" ")));

                        // Stays true only while every recording of this sensor is checked. Any
                        // unchecked recording clears it, and it decides whether a sensor-wide
                        // entry is appended below.
                        bool b_GetAllModules = true;

                        for (short j = 0;j < tv_DataBaseInfo.Nodes[0].Nodes[i].Nodes.Count;j++)
                        {
                            // Each recording is handled in its own try, so a malformed recording
                            // name is logged and skipped while the others are still collected. A
                            // recording that throws does not clear b_GetAllModules.
                            try
                            {
                                if (tv_DataBaseInfo.Nodes[0].Nodes[i].Nodes[j].Checked)
                                {
                                    string str_AufzeichnungsIndex;

                                    XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                                        "RecordIndex",
                                                                                        SystemLanguage.ToString(),
                                                                                        out str_AufzeichnungsIndex);

                                    str_AufzeichnungsIndex += ": ";

                                    string temp1 = tv_DataBaseInfo.Nodes[0].Nodes[i].Nodes[j].Text.Replace(str_AufzeichnungsIndex, "");

                                    // The localized RecordIndex label plus ": " is removed from
                                    // the node text, and the part before the next ": " is
                                    // converted. With the label "Record", "Record: 3: xyz" becomes
                                    // "3: xyz", then 3. Text and Name are the same string here,
                                    // because each recording node is added with identical key and
                                    // text.
                                    long param_i64_AufzeichnungsIndex = Convert.ToInt64(temp1.Remove(temp1.IndexOf(": ")));
                                    
                                    // The slot is added before it is filled; both branches below
                                    // write into the new last element.
                                    Array.Resize(ref cl_Tag_SelectedModules, cl_Tag_SelectedModules.Length + 1);

                                    // A recording without a Tag gets a fresh cl_Tag holding only
                                    // the sensor index and the recording index.
                                    if (tv_DataBaseInfo.Nodes[0].Nodes[i].Nodes[j].Tag == null)
                                    {
                                        cl_Tag_SelectedModules[cl_Tag_SelectedModules.Length - 1] = new cl_Tag();
                                        cl_Tag_SelectedModules[cl_Tag_SelectedModules.Length - 1].ModuleProperties.ModuleIndexInDatabase = param_i64_IDNummer;
                                        cl_Tag_SelectedModules[cl_Tag_SelectedModules.Length - 1].ModuleProperties.AufzeichnungsIndexInDatabase = param_i64_AufzeichnungsIndex;
                                    }
                                    else
                                    {
                                        ((cl_Tag)tv_DataBaseInfo.Nodes[0].Nodes[i].Nodes[j].Tag).ModuleProperties.AufzeichnungsIndexInDatabase = param_i64_AufzeichnungsIndex; 
                                        // A recording that already has a Tag has its recording
                                        // index overwritten with the number parsed from its text,
                                        // and that Tag is placed in the result.
                                        cl_Tag_SelectedModules[cl_Tag_SelectedModules.Length - 1] = (cl_Tag)tv_DataBaseInfo.Nodes[0].Nodes[i].Nodes[j].Tag;
                                    }


                                    // nodeData refers to the entry just stored and is passed by
                                    // ref to DataBase.GetModuleTagFromDatabase.
                                    cl_Tag nodeData = (cl_Tag)cl_Tag_SelectedModules[cl_Tag_SelectedModules.Length - 1];

                                    try
                                    {
                                        // A new DataBase is opened on str_DataBasePathAndFileName
                                        // for each checked recording and replaces the instance
                                        // used by the other methods. A failure here is logged, and
                                        // the entry stays in the result with only the indices set
                                        // above.
                                        DataBase = new DataBase(UniversalDataBaseConnection.DataBaseType.SQLite, str_DataBasePathAndFileName);
                                        DataBase.GetModuleTagFromDatabase(ref nodeData);
                                    }
                                    catch (Exception exc)
                                    {
                                        // Get call stack
                                        StackTrace stackTrace = new StackTrace(true);
                                        ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                                                    + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber()
                                                                                    + " failed...\n"
                                                                                    , Assembly.GetExecutingAssembly()
                                                                                    , exc
                                                                                    , System.Diagnostics.EventLogEntryType.Error);
                                    }
                                }
                                else
                                {
                                    // One unchecked recording is enough to rule out the
                                    // sensor-wide entry for this sensor.
                                    b_GetAllModules = false;
                                }
                            }
                            catch (Exception exc)
                            {
                                // Get call stack
                                StackTrace stackTrace = new StackTrace(true);
                                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                                            + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber()
                                                                            + " failed...\n"
                                                                            , Assembly.GetExecutingAssembly()
                                                                            , exc
                                                                            , System.Diagnostics.EventLogEntryType.Error);
                            }
                        }

                        // With param_b_GetAllModules true and every recording checked, a
                        // sensor-wide entry follows the per-recording entries. Example: a sensor
                        // whose recordings 1 and 2 are both checked yields entries for 1, then 2,
                        // then one with AufzeichnungsIndexInDatabase -1.
                        if (param_b_GetAllModules)
                        {
                            if (b_GetAllModules)
                            {
                                Array.Resize(ref cl_Tag_SelectedModules, cl_Tag_SelectedModules.Length + 1);
                                cl_Tag_SelectedModules[cl_Tag_SelectedModules.Length - 1] = new cl_Tag();
                                cl_Tag_SelectedModules[cl_Tag_SelectedModules.Length - 1].ModuleProperties.ModuleIndexInDatabase = param_i64_IDNummer;
                                // -1 is the recording index used for sensor-level entries here and
                                // for new sensor Tags in GetSensorInformationFromTreeNode.
                                cl_Tag_SelectedModules[cl_Tag_SelectedModules.Length - 1].ModuleProperties.AufzeichnungsIndexInDatabase = -1; 
                            }
                        }




                    }
                    else
                    {
                        // A checked sensor without recordings contributes only in this mode, as a
                        // sensor-wide entry with recording index -1. Its name is parsed by the
                        // same scheme as above, outside any try.
                        if (param_b_GetAllModules)
                        {
                            string str_Sensor;

                            XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                                "SensorIndex",
                                                                                SystemLanguage.ToString(),
                                                                                out str_Sensor);

                            str_Sensor += ": ";

                            string temp = tv_DataBaseInfo.Nodes[0].Nodes[i].Name.Replace(str_Sensor, "");
                            long param_i64_IDNummer = Convert.ToInt64(temp.Remove(temp.IndexOf(" ")));

                            Array.Resize(ref cl_Tag_SelectedModules, cl_Tag_SelectedModules.Length + 1);
                            cl_Tag_SelectedModules[cl_Tag_SelectedModules.Length - 1] = new cl_Tag();
                            cl_Tag_SelectedModules[cl_Tag_SelectedModules.Length - 1].ModuleProperties.ModuleIndexInDatabase = param_i64_IDNummer;
                            cl_Tag_SelectedModules[cl_Tag_SelectedModules.Length - 1].ModuleProperties.AufzeichnungsIndexInDatabase = -1; 
                        }
                    }
                }
            }

            // The order follows the tree: sensors from top to bottom, and within each sensor its
            // checked recordings followed by the optional sensor-wide entry.
            return cl_Tag_SelectedModules;
        }
        #endregion 

        /// <summary>
        /// Eventhandler=EventHandler; ist , wenn aufgerufen, die Methode die aufgerufen wird wenn sich entscheident Parameter, durch die neu hinzugefügten Module verändern.
        /// </summary>
        public event EventHandler evh_RefreshNeeded;
        #endregion //Eigene Funktionen

        #region Event handler which produce selected Sensors


        /// <summary>
        /// Eventhandler=EventHandler; ist , wenn aufgerufen, die Methode die aufgerufen wird wenn sich entscheident Parameter, durch die neu hinzugefügten Module verändern.
        /// </summary>
        public event EventHandler SelectionChanged;

        #endregion //Event handler which produce selected Sensors

        /// <summary>
        /// Public entry point for a rebuild. When the database can be opened, the tree is cleared
        /// and refilled, so check states and Tags set earlier are lost.
        /// </summary>
        public void UpdateTreeView()
        {
            AddModulesFromDataBaseToTreeView();
        }

        #region function InitializeComponents
        /// <summary>
        /// Funktion zum Initialisieren der Benutzeroberfläche.
        /// </summary>
        void InitializeComponents()
        {
            try
            {
                // Labels come first, because AddInfoText builds its text from these label strings.
                NameStaticLabels();

                // File information needs a path. Before the first valid DataBasePathAndFileName
                // assignment, only the labels are loaded.
                if (DataBasePathAndFileName != null)
                {
                    AddInfoText();
                }
            }
            catch (Exception exc)
            {
                // Get call stack
                StackTrace stackTrace = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                            + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber()
                                                            + " failed...\n"
                                                            , Assembly.GetExecutingAssembly()
                                                            , exc
                                                            , System.Diagnostics.EventLogEntryType.Error);
            }
        }
        #endregion //function InitializeComponents

        #region function NameStaticLabels
        /// <summary>
        /// Benennt alle statischen Labels mit den passenden Strings (Übersetzungen entsprechend der gewählten Sprache).
        /// </summary>
        void NameStaticLabels()
        {
            try
            {
                // All lookups share one try block. If one throws, the fields after it keep their
                // previous values and the caption below is not updated.
                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "Modul",
                                                                    SystemLanguage.ToString(),
                                                                    out priv_str_Modul);

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "An",
                                                                    SystemLanguage.ToString(),
                                                                    out priv_str_An);

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "ComSchnittstelle",
                                                                    SystemLanguage.ToString(),
                                                                    out priv_str_ComSchnittstelle);

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "Messung",
                                                                    SystemLanguage.ToString(),
                                                                    out priv_str_Messung);

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "AnzahlDerMesswerte",
                                                                    SystemLanguage.ToString(),
                                                                    out priv_str_AnzahlDerMesswerte);

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "ZeitpunktDerErstenMessung",
                                                                    SystemLanguage.ToString(),
                                                                    out priv_str_ZeitpunktDerErstenMessung);

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "ZeitpunktDerLetztenMessung",
                                                                    SystemLanguage.ToString(),
                                                                    out priv_str_ZeitpunktDerLetztenMessung);

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "Informationen",
                                                                    SystemLanguage.ToString(),
                                                                    out priv_str_Informationen);

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "LetzterLesezugriff",
                                                                    SystemLanguage.ToString(),
                                                                    out priv_str_LetzterLesezugriff);

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "LetzterSchreibzugriff",
                                                                    SystemLanguage.ToString(),
                                                                    out priv_str_LetzterSchreibzugriff);

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "Dateigrösse",
                                                                    SystemLanguage.ToString(),
                                                                    out priv_str_Dateigrösse);

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "AnzahlVorhandenerSensoren",
                                                                    SystemLanguage.ToString(),
                                                                    out priv_str_AnzahlVorhandenerSensoren);

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "AnzahlVorhandenerAufzeichnungen",
                                                                    SystemLanguage.ToString(),
                                                                    out priv_str_AnzahlVorhandenerAufzeichnungen);

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "GespeicherteDatensätze",
                                                                    SystemLanguage.ToString(),
                                                                    out priv_str_GespeicherteDatensätze);

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "Verzeichnis",
                                                                    SystemLanguage.ToString(),
                                                                    out priv_str_Verzeichnis);

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "DateiName",
                                                                    SystemLanguage.ToString(),
                                                                    out priv_str_DateiName);

                // Only this caption is set here; the other strings are used later when the info
                // texts are built.
                ls_SelectedInformation.Text = priv_str_Informationen;
            }
            catch (Exception exc)
            {
                // Get call stack
                StackTrace stackTrace = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                            + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber()
                                                            + " failed...\n"
                                                            , Assembly.GetExecutingAssembly()
                                                            , exc
                                                            , System.Diagnostics.EventLogEntryType.Error);
            }
        }
        #endregion //function NameStaticLabels

        #region function GetInfoText
        /// <summary>
        /// Funktion gibt Info-Text zurück
        /// </summary>
        string GetInfoText()
        {
            // Stays empty unless the drive holding the file is found and every step succeeds;
            // callers then show an empty text.
            string return_value = "";
            try
            {
                // DataBasePathAndFileName must be set. A null path makes FileInfo throw, and the
                // method returns the empty string.
                FileInfo PriV_DatabaseInfo = new FileInfo(DataBasePathAndFileName);

                // The root of the path, for example "C:\" for a file on drive C; it is compared
                // with DriveInfo.Name, which has the same form for local drives.
                string Partition = Directory.GetDirectoryRoot(DataBasePathAndFileName);

                DriveInfo[] di = DriveInfo.GetDrives();

                foreach (DriveInfo info in di)
                {

                    // Text is built only for the matching drive. If no drive name equals the root,
                    // the loop ends and the empty string is returned.
                    if (info.Name == Partition)
                    {

                        double freespace = Math.Round(info.TotalFreeSpace / 1048576.0, 2);

                        double totalspace = Math.Round(info.TotalSize / 1048576.0, 2);

                        double usedfile = Math.Round(PriV_DatabaseInfo.Length / 1048576.0, 2);

                        // Seven lines in all: directory, file name, last read and last write times
                        // in SystemInfo.GetDateTimeFormat, size, sensor count and record count.
                        string tempText = priv_str_Verzeichnis + ": " + PriV_DatabaseInfo.Directory;

                        tempText += "\n" + priv_str_DateiName + ": " + PriV_DatabaseInfo.Name;
                        tempText += "\n" + priv_str_LetzterLesezugriff + ": " + PriV_DatabaseInfo.LastAccessTime.ToString(SystemInfo.GetDateTimeFormat);
                        tempText += "\n" + priv_str_LetzterSchreibzugriff + ": " + PriV_DatabaseInfo.LastWriteTime.ToString(SystemInfo.GetDateTimeFormat);
                        // Bytes are divided by 1048576 and shown with at most one decimal. 3670016
                        // bytes gives 3.5, shown as "3.5 MB"; 1048576 bytes gives "1 MB".
                        tempText += "\n" + priv_str_Dateigrösse + ": " + ((double)(PriV_DatabaseInfo.Length / 1048576.0)).ToString("0.#") + " MB";
                        // The counts come from the connection of whichever DataBase instance is
                        // current at call time. If DataBase is null, this throws and the whole
                        // text is dropped.
                        tempText += "\n" + priv_str_AnzahlVorhandenerSensoren + ": " + DataBase.DataBaseConnection.GetSensorCount().ToString();
                        tempText += "\n" + priv_str_AnzahlVorhandenerAufzeichnungen + ": " + DataBase.DataBaseConnection.GetRecordCount().ToString();

                        return_value = tempText;
                        // Drive names are unique, so the first match ends the search.
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                // Get call stack
                StackTrace stackTrace = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                            + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber()
                                                            + " failed...\n"
                                                            , Assembly.GetExecutingAssembly()
                                                            , exc
                                                            , System.Diagnostics.EventLogEntryType.Error);
            }
            return return_value;
        }
        #endregion //function GetInfoText

        #region function AddInfoText
        /// <summary>
        /// Funktion schreibt den Info-Text in die Anzeige.
        /// </summary>
        void AddInfoText()
        {
            try
            {
                // The previous text is replaced, with an empty string if GetInfoText failed.
                rtb_SelectedInformation.Text = GetInfoText();
            }
            catch (Exception exc)
            {
                // Get call stack
                StackTrace stackTrace = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                            + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber()
                                                            + " failed...\n"
                                                            , Assembly.GetExecutingAssembly()
                                                            , exc
                                                            , System.Diagnostics.EventLogEntryType.Error);
            }
        }
        #endregion //function AddInfoText

        #region function AddModulesFromDataBaseToTreeView
        /// <summary>
        /// Fügt Module von der Datebank dem Searchtreeview hinzu.
        /// </summary>
        void AddModulesFromDataBaseToTreeView()
        {
            try
            {
                ErrorLogging.EventLogging.WriteEventLog(String.Format("Try to open Database {0}", DataBasePathAndFileName),
                                                              Assembly.GetExecutingAssembly(),
                                                              EventLogEntryType.Information);

                // Each rebuild opens a new DataBase on the current path and keeps it in the shared
                // field for later lookups by the handlers.
                DataBase = new DataBase(UniversalDataBaseConnection.DataBaseType.SQLite, DataBasePathAndFileName);

                ErrorLogging.EventLogging.WriteEventLog(String.Format("Opened Database {0} successfully", DataBasePathAndFileName),
                                                              Assembly.GetExecutingAssembly(),
                                                              EventLogEntryType.SuccessAudit);

            }
            catch (Exception exc)
            {
                // Get call stack
                StackTrace stackTrace = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                            + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber()
                                                            + " failed...\n"
                                                            , Assembly.GetExecutingAssembly()
                                                            , exc
                                                            , System.Diagnostics.EventLogEntryType.Error);
            }

            // If opening failed and no earlier instance exists, nothing is built and the error is
            // logged. If an earlier instance exists, the tree is rebuilt from that one.
            if (DataBase != null)
            {

                try
                {
                    // Initial value so the variable is assigned; GetSensorNames overwrites it
                    // through out. If that call throws, this empty array and a count of 0
                    // remain.
                    string[] str_array_Sensoren = new string[0];

                    try
                    {
                        ErrorLogging.EventLogging.WriteEventLog(String.Format("Search for Sensornames in Database {0}"
                                                                                    , DataBasePathAndFileName),
                                                                      Assembly.GetExecutingAssembly(),
                                                                      EventLogEntryType.Information);

                        Int64 i64_AnzahlDerSensoren = 0;
                        try
                        {
                            i64_AnzahlDerSensoren = DataBase.GetSensorNames(out str_array_Sensoren);
                        }
                        catch (Exception exc)
                        {
                            // Get call stack
                            StackTrace stackTrace = new StackTrace(true);
                            ErrorLogging.EventLogging.WriteEventLog("Function: DataBase.GetSensorNames in Line: " +
                                                                      stackTrace.GetFrame(0).GetFileLineNumber()
                                                                      + " failed...\n"
                                                                      , Assembly.GetExecutingAssembly()
                                                                      , exc
                                                                      , System.Diagnostics.EventLogEntryType.Error);
                        }

                            
                        ErrorLogging.EventLogging.WriteEventLog(String.Format("Found {0} sensors in {1}"
                                                                                    , i64_AnzahlDerSensoren,DataBasePathAndFileName),
                                                                      Assembly.GetExecutingAssembly(),
                                                                      EventLogEntryType.SuccessAudit);

                        // The old tree is cleared only after the sensor query, so a failed open
                        // with no earlier instance leaves the previous tree visible.
                        tv_DataBaseInfo.Nodes.Clear();

                        FileInfo fileInfo;

                        // The root caption comes from priv_str_PrivOriginalFileName when it is
                        // set, otherwise from the database file. Its key is always
                        // "NodeDataBaseName".
                        if (priv_str_PrivOriginalFileName == "")
                        {
                            fileInfo = new FileInfo(DataBasePathAndFileName);
                            tv_DataBaseInfo.Nodes.Add("NodeDataBaseName", fileInfo.Name);
                        }
                        else
                        {
                            fileInfo = new FileInfo(priv_str_PrivOriginalFileName);
                            tv_DataBaseInfo.Nodes.Add("NodeDataBaseName", fileInfo.Name);
                        }


                        // Uses the native handles of the tree and of the new root node. Reading
                        // Handle creates the window handle if it does not exist yet.
                        NeedfulThings.Functions.RemoveCheckBoxFromTreeNode(tv_DataBaseInfo.Handle, tv_DataBaseInfo.Nodes[tv_DataBaseInfo.Nodes.Count - 1].Handle);

                            #region for (short i = 0; i < str_array_Sensoren.Length; i++)
                            // A null or empty sensor list leaves the root without children.
                            if (str_array_Sensoren != null && str_array_Sensoren.Length > 0)
                            {
                                if (str_array_Sensoren.Length > 0)
                                {
                                    for (short i = 0; i < str_array_Sensoren.Length; i++)
                                    {
                                        #region if file is not empty

                                        // Sensor nodes use the raw sensor string as both key and
                                        // text; the key is what the later parsing reads back.
                                        tv_DataBaseInfo.Nodes[tv_DataBaseInfo.Nodes.Count - 1].Nodes.Add(str_array_Sensoren[i], str_array_Sensoren[i]);


                                        // If the label cannot be read, str_Sensor stays empty, so
                                        // only ": " is stripped before parsing.
                                        string str_Sensor = "";
                                        
                                        try
                                        {
                                            XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                                                "SensorIndex",
                                                                                                SystemLanguage.ToString(),
                                                                                                out str_Sensor);
                                        }
                                        catch(Exception exc)
                                        {
                                                // Get call stack
                                                StackTrace stackTrace = new StackTrace(true);
                                                ErrorLogging.EventLogging.WriteEventLog("SensorIndex not found in File! Function: "
                                                                                            + stackTrace.GetFrame(0).GetMethod().ToString()
                                                                                            + " in Line: "
                                                                                            + stackTrace.GetFrame(0).GetFileLineNumber()
                                                                                            + " failed...\n"
                                                                                            , Assembly.GetExecutingAssembly()
                                                                                            , exc
                                                                                            , System.Diagnostics.EventLogEntryType.Error);
                                        }

                                        str_Sensor += ": ";

                                        string temp = str_array_Sensoren[i].Replace(str_Sensor, "");
                                        // Parsed by the SensorIndex scheme: label and ": "
                                        // removed, digits up to the first space. A failure here is
                                        // outside the inner try, so it ends the whole loop in the
                                        // outer catch; the tree stays partly filled and is not
                                        // expanded.
                                        long param_i64_IDNummer = Convert.ToInt64(temp.Remove(temp.IndexOf(" ")));

                                        try
                                        {
                                            string[] Aufzeichnungen;

                                            // Recordings for this sensor. If GetRecords throws,
                                            // the sensor node stays without children and the loop
                                            // goes on with the next sensor.
                                            DataBase.GetRecords(param_i64_IDNummer, out Aufzeichnungen);

                                            // Each recording string becomes a child of the sensor
                                            // just added, which is the last child of the single
                                            // root.
                                            for (short j = 0; j < Aufzeichnungen.Length; j++)
                                            {
                                                // The last entry, when it contains "---", is added
                                                // inside its own try, so a failure to add it is
                                                // logged separately. The node it creates is the same
                                                // as for the other entries.
                                                if (Aufzeichnungen[j].Contains("---") && j == Aufzeichnungen.Length - 1)
                                                {
                                                    try
                                                    {
                                                        tv_DataBaseInfo.Nodes[tv_DataBaseInfo.Nodes.Count - 1].Nodes[tv_DataBaseInfo.Nodes[tv_DataBaseInfo.Nodes.Count - 1].Nodes.Count - 1].Nodes.Add(Aufzeichnungen[j], Aufzeichnungen[j]);
                                                    }
                                                    catch (Exception exc)
                                                    {
                                                        // Get call stack
                                                        StackTrace stackTrace = new StackTrace(true);
                                                        ErrorLogging.EventLogging.WriteEventLog("Could Not Add Node! Function: "
                                                                                                    + stackTrace.GetFrame(0).GetMethod().ToString()
                                                                                                    + " in Line: "
                                                                                                    + stackTrace.GetFrame(0).GetFileLineNumber()
                                                                                                    + " failed...\n"
                                                                                                    , Assembly.GetExecutingAssembly()
                                                                                                    , exc
                                                                                                    , System.Diagnostics.EventLogEntryType.Error);
                                                    }

                                                    // Skips the general add below so that this entry is
                                                    // not added twice.
                                                    continue;
                                                }

                                                tv_DataBaseInfo.Nodes[tv_DataBaseInfo.Nodes.Count - 1].Nodes[tv_DataBaseInfo.Nodes[tv_DataBaseInfo.Nodes.Count - 1].Nodes.Count - 1].Nodes.Add(Aufzeichnungen[j], Aufzeichnungen[j]);
                                                }
                                        }
                                        catch (Exception exc)
                                        {
                                            // Get call stack
                                            StackTrace stackTrace = new StackTrace(true);
                                            ErrorLogging.EventLogging.WriteEventLog("Gould not get Record from database Function: "
                                                                                        + stackTrace.GetFrame(0).GetMethod().ToString()
                                                                                        + " in Line: "
                                                                                        + stackTrace.GetFrame(0).GetFileLineNumber()
                                                                                        + " failed...\n"
                                                                                        , Assembly.GetExecutingAssembly()
                                                                                        , exc
                                                                                        , System.Diagnostics.EventLogEntryType.Error);
                                        }

                                        #endregion //if file is not empty
                                    }
                                }
                            }
                            #endregion //for (short i = 0; i < str_array_Sensoren.Length; i++)

                        // All levels are expanded so recordings are visible without clicking.
                        tv_DataBaseInfo.ExpandAll();
                        
                    }
                    catch (Exception exc)
                    {
                        // Get call stack
                        StackTrace stackTrace = new StackTrace(true);
                        ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                                    + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber()
                                                                    + " failed...\n"
                                                                    , Assembly.GetExecutingAssembly()
                                                                    , exc
                                                                    , System.Diagnostics.EventLogEntryType.Error);
                        
                    }

                }
                catch (Exception exc)
                {
                    // Get call stack
                    StackTrace stackTrace = new StackTrace(true);
                    ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                                + " in Line: " 
                                                                + stackTrace.GetFrame(0).GetFileLineNumber()
                                                                + " failed...\n"
                                                                , Assembly.GetExecutingAssembly()
                                                                , exc
                                                                , System.Diagnostics.EventLogEntryType.Error);
                }
            }
            else
            {
                // Reached only when DataBase is still null after the open attempt.
                ErrorLogging.EventLogging.WriteEventLog("No Database Selected!",
                                                              Assembly.GetExecutingAssembly(),
                                                              EventLogEntryType.Error);
            }
        }
        #endregion //function AddModulesFromDataBaseToTreeView

        /// <summary>
        /// Funktion tritt ein wenn ein "check" abgehakt ist.
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Raised at the start of every AfterCheck that reaches this handler. Check changes
            // made inside the handler do not raise it, because the handler is detached first.
            NeedfulThings.Functions.RaiseEvent(evh_RefreshNeeded, new object[] { sender, e });
            try
            {
                // Detached so that setting Checked on the parent or children does not call this
                // handler again recursively. The finally block reattaches it on every path.
                tv_DataBaseInfo.AfterCheck -= treeView1_AfterCheck;

                TreeNode SelectedNode = e.Node;
                // Level 2 and deeper are recording nodes; the root and the sensors at levels 0 and
                // 1 take the else branch.
                if (SelectedNode.Level >= 2)
                {
                    // Refreshes the recording's Tag before its parent's check state is adjusted.
                    GetRecordInformationFromTreeNode(SelectedNode);

                    // The parent is updated only when its state differs. Unchecking a recording
                    // leaves the sensor checked if any sibling is still checked; checking one
                    // always checks the sensor. Example: A and B are checked and A is unchecked,
                    // so the sensor stays checked because of B; then B is unchecked, so the sensor
                    // is unchecked.
                    if (SelectedNode.Parent.Checked != SelectedNode.Checked)
                    {
                        if (SelectedNode.Checked == false)
                        {
                            Boolean TempCheck = false;
                            foreach (TreeNode node in SelectedNode.Parent.Nodes)
                            {
                                if (node.Checked == true)
                                {
                                    TempCheck = true;
                                    break;
                                }
                            }
                            SelectedNode.Parent.Checked = TempCheck;
                        }
                        else
                        {
                            if (SelectedNode.Parent.Checked == false)
                            {
                                SelectedNode.Parent.Checked = true;
                            }
                        }
                    }
                }
                else
                {
                    // The sensor's Tag is refreshed from the database first, because its values
                    // are copied into the children below.
                    GetSensorInformationFromTreeNode(SelectedNode);
                    foreach (TreeNode node in SelectedNode.Nodes)
                    {
                        // Only children whose state differs are touched. Each of them takes the
                        // sensor's state and a new cl_Tag whose values are copied from the
                        // sensor's Tag.
                        if (node.Checked != SelectedNode.Checked)
                        {
                            node.Checked = SelectedNode.Checked;

                            node.Tag = new cl_Tag();
                            ((cl_Tag)node.Tag).ModuleProperties.AufzeichnungsIndexInDatabase = ((cl_Tag)SelectedNode.Tag).ModuleProperties.AufzeichnungsIndexInDatabase;
                            ((cl_Tag)node.Tag).ModuleProperties.ModuleIndexInDatabase = ((cl_Tag)SelectedNode.Tag).ModuleProperties.ModuleIndexInDatabase;
                            ((cl_Tag)node.Tag).ModuleProperties.Address = ((cl_Tag)SelectedNode.Tag).ModuleProperties.Address;
                            ((cl_Tag)node.Tag).ModuleProperties.ChannelNumber = ((cl_Tag)SelectedNode.Tag).ModuleProperties.ChannelNumber;
                            ((cl_Tag)node.Tag).ModuleProperties.AnzeigeMessArt = ((cl_Tag)SelectedNode.Tag).ModuleProperties.AnzeigeMessArt;
                            ((cl_Tag)node.Tag).ModuleProperties.AnzeigeMessEinheit = ((cl_Tag)SelectedNode.Tag).ModuleProperties.AnzeigeMessEinheit;
                            ((cl_Tag)node.Tag).ModuleProperties.IDNumber = ((cl_Tag)SelectedNode.Tag).ModuleProperties.IDNumber;

                            // Afterwards the child's own indices are parsed from its name and
                            // stored as its Tag.
                            GetRecordInformationFromTreeNode(node);
                        }
                    }
                }

                
            }
            catch (Exception exc)
            {
                // Get call stack
                StackTrace stackTrace = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                                + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber()
                                                                + " failed...\n"
                                                                , Assembly.GetExecutingAssembly()
                                                                , exc
                                                                , System.Diagnostics.EventLogEntryType.Error);
            }
            finally
            {
                // Reattached even after an exception, so later user clicks are still handled.
                tv_DataBaseInfo.AfterCheck += treeView1_AfterCheck;
                // Subscribers receive the number of checked recordings as counted by
                // GetSelectedModules(), which has no sensor-wide entries.
                NeedfulThings.Functions.RaiseEvent(SelectionChanged, new object[] { GetSelectedModules().Length });
            }
        }

        /// <summary>
        /// Liest entsprechende Informationen in den TreeNodes.
        /// </summary>
        void GetSensorInformationFromTreeNode(TreeNode param_TreeNode)
        {
            // Any parse or database failure is only logged, leaving the shared fields and the
            // node's Tag as they were before.
            try
            {
                string Sensor;

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "SensorIndex",
                                                                    SystemLanguage.ToString(),
                                                                    out Sensor);

                Sensor += ": ";

                // Parsed as in AddModulesFromDataBaseToTreeView: with the label "Sensor", "Sensor:
                // 5 xyz" gives 5. A name without a space throws at Remove.
                string temp = param_TreeNode.Name.Replace(Sensor, "");
                Int64 IDNummer = Convert.ToInt64(temp.Remove(temp.IndexOf(" ")));

                // Fills priv_i64_IDNummer, the address, the COM port, the measurement kind and the
                // unit; treeView1_AfterSelect prints these next.
                DataBase.GetSensorInformation(IDNummer, out priv_i64_IDNummer, out priv_i32_Address, out priv_i32_ComPortNumber, out priv_i32_MessArt, out priv_i32_MessEinheit);

                // Only nodes at level 1 or deeper get a Tag; the root keeps none. The int values
                // are narrowed to short without overflow checks by default, so 40000 would become
                // -25536.
                if (param_TreeNode.Level >= 1)
                {
                    if (param_TreeNode.Tag == null)
                    {
                        // A new sensor Tag starts with recording index -1. An existing Tag keeps
                        // its recording index, and only the sensor values are overwritten.
                        param_TreeNode.Tag = new cl_Tag();

                        ((cl_Tag)param_TreeNode.Tag).ModuleProperties.AufzeichnungsIndexInDatabase = -1;
                    }

                    ((cl_Tag)param_TreeNode.Tag).ModuleProperties.ModuleIndexInDatabase = IDNummer;
                    ((cl_Tag)param_TreeNode.Tag).ModuleProperties.Address = (short)priv_i32_Address;
                    ((cl_Tag)param_TreeNode.Tag).ModuleProperties.ChannelNumber = (short)priv_i32_ComPortNumber;
                    ((cl_Tag)param_TreeNode.Tag).ModuleProperties.AnzeigeMessArt = (short)priv_i32_MessArt;
                    ((cl_Tag)param_TreeNode.Tag).ModuleProperties.AnzeigeMessEinheit = (short)priv_i32_MessEinheit;
                    ((cl_Tag)param_TreeNode.Tag).ModuleProperties.IDNumber = priv_i64_IDNummer;
                }
            }

            catch (Exception exc)
            {
                // Get call stack
                StackTrace stackTrace = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                                + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber()
                                                                + " failed...\n"
                                                                , Assembly.GetExecutingAssembly()
                                                                , exc
                                                                , System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Event=DataBase_evh_StartzeitEingegangen; tritt ein wenn die Startzeit eingegangen ist.
        /// </summary>
        private void DataBase_evh_StartzeitEingegangen(object sender, EventArgs e)
        {
            // Expects sender to be an object[] whose first element converts to DateTime. Any other
            // sender throws, and the error is only logged.
            try
            {
                DataBase.evh_StartzeitEingegangen -= DataBase_evh_StartzeitEingegangen;

                object[] o = (object[])sender;
                priv_dt_ErsterMesswert = Convert.ToDateTime(o[0]);

                string Sensor;
                // The sensor type text is looked up from the ID narrowed to Int32.
                EASYBUSFunctions.Functions.GetType((Int32)priv_i64_IDNummer, out Sensor);

                // Rebuilds the full six-line text from the shared fields, so it describes the
                // sensor last looked up by GetSensorInformationFromTreeNode.
                string Info = priv_str_Modul + " ID: " + Conversions.GetIDNumberAsString((Int32)priv_i64_IDNummer) + ", " + Sensor + " " + priv_str_An + " " + priv_str_ComSchnittstelle + " " + priv_i32_ComPortNumber.ToString() + "\n";
                Info += priv_str_Messung + ": " + EASYBUSFunctions.Functions.GetMeasurmentString((Int16)priv_i32_MessArt, SystemLanguage) + " [" + EASYBUSFunctions.Functions.GetUnitString((Int16)priv_i32_MessEinheit, SystemLanguage) + "]\n";
                Info += priv_str_AnzahlVorhandenerAufzeichnungen + ": " + priv_i64_AnzahlDerAufzeichnungen.ToString() + "\n";
                Info += priv_str_AnzahlDerMesswerte + ": " + priv_i64_AnzahlDerMesswerte.ToString() + "\n";
                // The date format drops ".ffff" from SystemInfo.GetDateTimeFormat. With a format
                // ending in "HH:mm:ss.ffff", the time is shown to the second.
                Info += priv_str_ZeitpunktDerErstenMessung + ": " + priv_dt_ErsterMesswert.ToString(SystemInfo.GetDateTimeFormat.Replace(".ffff", "")) + "\n";
                Info += priv_str_ZeitpunktDerLetztenMessung + ": " + priv_dt_LetzterMesswert.ToString(SystemInfo.GetDateTimeFormat.Replace(".ffff", "")) + "\n";

                rtb_SelectedInformation.Text = Info;
            }
            catch (Exception exc)
            {
                // Get call stack
                StackTrace stackTrace = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                                + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber()
                                                                + " failed...\n"
                                                                , Assembly.GetExecutingAssembly()
                                                                , exc
                                                                , System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Event=DataBase_evh_AnzahlDerMesswerteEingegangen; tritt ein wenn die Anzahl der Messwerte eingegangen ist.
        /// </summary>
        private void DataBase_evh_AnzahlDerMesswerteEingegangen(object sender, EventArgs e)
        {
            try
            {
                DataBase.evh_AnzahlDerMesswerteEingegangen -= DataBase_evh_AnzahlDerMesswerteEingegangen;

                // Sender must be an object[] with the count at index 0; anything that
                // Convert.ToInt64 rejects is only logged.
                object[] o = (object[])sender;
                priv_i64_AnzahlDerMesswerte = Convert.ToInt64(o[0]);

                string Sensor;
                EASYBUSFunctions.Functions.GetType((Int32)priv_i64_IDNummer, out Sensor);

                // Same layout as in the start-time handler. Whichever of the two runs last sets
                // the box, showing both stored values.
                string Info = priv_str_Modul + " ID: " + Conversions.GetIDNumberAsString((Int32)priv_i64_IDNummer) + ", " + Sensor + " " + priv_str_An + " " + priv_str_ComSchnittstelle + " " + priv_i32_ComPortNumber.ToString() + "\n";
                Info += priv_str_Messung + ": " + EASYBUSFunctions.Functions.GetMeasurmentString((Int16)priv_i32_MessArt, SystemLanguage) + " [" + EASYBUSFunctions.Functions.GetUnitString((Int16)priv_i32_MessEinheit, SystemLanguage) + "]\n";
                Info += priv_str_AnzahlVorhandenerAufzeichnungen + ": " + priv_i64_AnzahlDerAufzeichnungen.ToString() + "\n";
                Info += priv_str_AnzahlDerMesswerte + ": " + priv_i64_AnzahlDerMesswerte.ToString() + "\n";
                Info += priv_str_ZeitpunktDerErstenMessung + ": " + priv_dt_ErsterMesswert.ToString(SystemInfo.GetDateTimeFormat.Replace(".ffff", "")) + "\n";
                Info += priv_str_ZeitpunktDerLetztenMessung + ": " + priv_dt_LetzterMesswert.ToString(SystemInfo.GetDateTimeFormat.Replace(".ffff", "")) + "\n";

                rtb_SelectedInformation.Text = Info;
            }
            catch (Exception exc)
            {
                // Get call stack
                StackTrace stackTrace = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                                + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber()
                                                                + " failed...\n"
                                                                , Assembly.GetExecutingAssembly()
                                                                , exc
                                                                , System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Liest entsprechende Informationen in den TreeNodes.
        /// </summary>
        void GetRecordInformationFromTreeNode(TreeNode param_TreeNode)
        {
            // Reads two numbers from the node: the sensor index from the parent's name and the
            // recording index from its own name.
            try
            {
                string Sensor;

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "SensorIndex",
                                                                    SystemLanguage.ToString(),
                                                                    out Sensor);

                Sensor += ": ";

                // The node must have a parent. For the root, Parent is null, so the call fails and
                // is only logged.
                string temp = param_TreeNode.Parent.Name.Replace(Sensor, "");

                Int64 IDNummer = Convert.ToInt64(temp.Remove(temp.IndexOf(" ")));

                string str_AufzeichnungsZeilenNummer;

                XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName,
                                                                    "RecordIndex",
                                                                    SystemLanguage.ToString(),
                                                                    out str_AufzeichnungsZeilenNummer);

                str_AufzeichnungsZeilenNummer += ": ";

                string temp1 = param_TreeNode.Name.Replace(str_AufzeichnungsZeilenNummer, "");

                // With the label "Record", "Record: 3: xyz" gives 3. A name without a further ": "
                // throws at Remove.
                Int64 AufzeichnungsIndex = Convert.ToInt64(temp1.Remove(temp1.IndexOf(": ")));

                // A new cl_Tag is built each time and replaces any Tag on the node at the end.
                // Earlier values on the node are not carried over.
                cl_Tag Tag = new cl_Tag();

                if (param_TreeNode.Tag == null)
                {
                    // When the node has no Tag but its sensor does, both indices, IDNumber,
                    // Address and PortNumber are taken from the sensor's Tag rather than from the
                    // parsed numbers.
                    if (param_TreeNode.Parent.Tag != null)
                    {
                        Tag.ModuleProperties.AufzeichnungsIndexInDatabase = ((cl_Tag)param_TreeNode.Parent.Tag).ModuleProperties.AufzeichnungsIndexInDatabase;
                        Tag.ModuleProperties.ModuleIndexInDatabase = ((cl_Tag)param_TreeNode.Parent.Tag).ModuleProperties.ModuleIndexInDatabase;
                        Tag.ModuleProperties.IDNumber = ((cl_Tag)param_TreeNode.Parent.Tag).ModuleProperties.IDNumber;
                        Tag.ModuleProperties.Address = ((cl_Tag)param_TreeNode.Parent.Tag).ModuleProperties.Address;
                        Tag.ModuleProperties.PortNumber = ((cl_Tag)param_TreeNode.Parent.Tag).ModuleProperties.PortNumber;
                    }
                    else
                    {
                        // When neither the node nor its parent has a Tag, the parsed numbers are
                        // used.
                        Tag.ModuleProperties.AufzeichnungsIndexInDatabase = AufzeichnungsIndex;
                        Tag.ModuleProperties.ModuleIndexInDatabase = IDNummer;
                    }
                }
                else
                {
                    // An existing Tag is replaced by one holding only the parsed numbers.
                    Tag.ModuleProperties.AufzeichnungsIndexInDatabase = AufzeichnungsIndex;
                    Tag.ModuleProperties.ModuleIndexInDatabase = IDNummer;
                }

                param_TreeNode.Tag = Tag;

                DataBase.GetRecordInformation(IDNummer, AufzeichnungsIndex, out priv_i64_AnzahlDerAufzeichnungen, out priv_i64_AnzahlDerMesswerte, out priv_dt_ErsterMesswert, out priv_dt_LetzterMesswert);
                DataBase.evh_AnzahlDerMesswerteEingegangen += DataBase_evh_AnzahlDerMesswerteEingegangen;
                DataBase.GetAnzahlDerMesswerteInBackground(IDNummer, AufzeichnungsIndex);
                DataBase.evh_StartzeitEingegangen += DataBase_evh_StartzeitEingegangen;
                DataBase.GetStartzeitBackground(IDNummer, AufzeichnungsIndex);
            }
            catch (Exception exc)
            {
                // Get call stack
                StackTrace stackTrace = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                                + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber()
                                                                + " failed...\n"
                                                                , Assembly.GetExecutingAssembly()
                                                                , exc
                                                                , System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Funktion tritt ein wenn die TreeView checkboxen entsprechend angezclickt wird.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Detached during the update so that a selection raised while it runs does not
                // re-enter; it is reattached in finally on every path.
                tv_DataBaseInfo.AfterSelect -= treeView1_AfterSelect;

                TreeNode SelectedNode = e.Node;

                string Info = "";
                // Cleared first, so if a lookup below throws, the box stays empty.
                rtb_SelectedInformation.Clear();

                // The root shows file and drive details; sensors and recordings show the sensor
                // header.
                if (SelectedNode.Level == 0)
                {
                    Info = GetInfoText();
                }
                else if (SelectedNode.Level == 1)
                {
                    // Fills the shared sensor fields that the header reads.
                    GetSensorInformationFromTreeNode(SelectedNode);

                    string Sensor;
                    EASYBUSFunctions.Functions.GetType((Int32)priv_i64_IDNummer, out Sensor);

                    // Chained assignment: the box, cleared above, receives the first line, and
                    // Info gets the same string. The final assignment below replaces it with both
                    // lines: priv_str_Modul, " ID: ", the formatted ID, the sensor type,
                    // priv_str_An, the COM label and the port number.
                    Info = rtb_SelectedInformation.Text += priv_str_Modul + " ID: " + Conversions.GetIDNumberAsString((Int32)priv_i64_IDNummer) + ", " + Sensor + " " + priv_str_An + " " + priv_str_ComSchnittstelle + " " + priv_i32_ComPortNumber.ToString() + "\n";
                    Info += priv_str_Messung + ": " + EASYBUSFunctions.Functions.GetMeasurmentString((Int16)priv_i32_MessArt, SystemLanguage) + " [" + EASYBUSFunctions.Functions.GetUnitString((Int16)priv_i32_MessEinheit, SystemLanguage) + "]\n";
                }
                else if (SelectedNode.Level > 1)
                {
                    // For a recording, the sensor data comes from its parent node and the
                    // recording's own Tag is refreshed, but the text shows only the sensor header.
                    GetSensorInformationFromTreeNode(SelectedNode.Parent);
                    GetRecordInformationFromTreeNode(SelectedNode);

                    string Sensor;
                    EASYBUSFunctions.Functions.GetType((Int32)priv_i64_IDNummer, out Sensor);

                    Info = rtb_SelectedInformation.Text += priv_str_Modul + " ID: " + Conversions.GetIDNumberAsString((Int32)priv_i64_IDNummer) + ", " + Sensor + " " + priv_str_An + " " + priv_str_ComSchnittstelle + " " + priv_i32_ComPortNumber.ToString() + "\n";
                    Info += priv_str_Messung + ": " + EASYBUSFunctions.Functions.GetMeasurmentString((Int16)priv_i32_MessArt, SystemLanguage) + " [" + EASYBUSFunctions.Functions.GetUnitString((Int16)priv_i32_MessEinheit, SystemLanguage) + "]\n";
                }

                // Writes the collected text once, replacing the partial text set above.
                rtb_SelectedInformation.Text = Info;
            }
            catch (Exception exc)
            {
                // Get call stack
                StackTrace stackTrace = new StackTrace(true);
                ErrorLogging.EventLogging.WriteEventLog("Function: " + stackTrace.GetFrame(0).GetMethod().ToString()
                                                                + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber()
                                                                + " failed...\n"
                                                                , Assembly.GetExecutingAssembly()
                                                                , exc
                                                                , System.Diagnostics.EventLogEntryType.Error);
            }
            finally
            {
                // Reattached on every path, including after an exception.
                tv_DataBaseInfo.AfterSelect += treeView1_AfterSelect;
            }
        }

    }
    #endregion //class DataBaseTreeViewer






}
