/*
 * Keeps the program's settings in four nested groups plus a list of garbage file names, and saves
 * them to or reads them from the XML file EBS20M.set in Globals.ApplicationPath. The constructor
 * creates the groups with their defaults. LoadDataFromXMLFile copies file values over those
 * defaults, with a fallback for each optional element, and rewrites the file from the current
 * values whenever it is missing or cannot be read. StoreDataInXMLFile writes every group under a
 * root element whose name carries a time stamp. Both methods must use the same element names and
 * section order. Failures go to ErrorLogging.EventLogging.WriteEventLog; saving rethrows them,
 * loading does not.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace EBS20MGlobals
{
    public class cl_EBS20MSettings
    {
        /// <summary>
        /// The groups must exist before either load or store runs, because both dereference CSV,
        /// Security, WindowPreferences and GeneralSettings without null checks.
        /// </summary>
        public cl_EBS20MSettings()
        {
            InitializeComponents();
        }

        /// <summary>
        /// The file name is appended to Globals.ApplicationPath with no separator inserted, so the
        /// two are joined exactly as written.
        /// </summary>
        private string StoragePathAndFileName
        {
            get
            {
                return Globals.ApplicationPath + "EBS20M.set";
            }
        }

        public cl_CSVSettings CSV;
        public cl_SecuritySettings Security;
        public cl_WindowPreferences WindowPreferences;
        public cl_GeneralSettings GeneralSettings;

        /// <summary>
        /// Each call replaces all four groups with fresh instances, so any values loaded earlier
        /// are discarded.
        /// </summary>
        private void InitializeComponents()
        {
            CSV = new cl_CSVSettings();
            Security = new cl_SecuritySettings();
            WindowPreferences = new cl_WindowPreferences();
            GeneralSettings = new cl_GeneralSettings();
        }

        /// <summary>
        /// Returns true on success; on any failure it logs and throws a wrapping exception, so it
        /// never returns false.
        /// </summary>
        public bool StoreDataInXMLFile()
        {
            try
            {
                // An empty file is created first, along with the directory if needed; a failure
                // here is only logged, and the Save further down still runs.
                if(!File.Exists(StoragePathAndFileName))
                {
                    try
                    {
                        if(!Directory.Exists(Globals.ApplicationPath))
                        {
                            Directory.CreateDirectory(Globals.ApplicationPath);
                        }
                        FileStream CreateFile = File.Create(StoragePathAndFileName);
                        CreateFile.Close();
                        CreateFile.Dispose();
                    }
                    catch (Exception BLA)
                    {
                        // With file information on, frame 0 of the new trace is this method, so
                        // the log names the method and line that failed.
                        StackTrace st = new StackTrace(true);
                        ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() +
            " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), BLA, EventLogEntryType.Error);
                    }
                }
                // Den Inhalt der Einstellungen in eine XML Datei speichern
                XmlDocument _XMLDoc = new XmlDocument();
                // The root name is a fixed prefix plus the current UTC file time, so every save
                // gives a different root name; the loader matches only the prefix.
                XmlNode _RootNode = _XMLDoc.CreateElement(("EBS_20_M_Settings_" + DateTime.UtcNow.ToFileTimeUtc().ToString()));
                //CSV
                _RootNode.AppendChild(_XMLDoc.CreateElement("CSV"));
                // Sections are later reached by position: CSV is child 0, Security 1,
                // WindowPreferences 2, General 3 and GarbageFiles 4, so inserting or reordering a
                // section shifts these indices. ImportNode with deep copy makes each generated
                // element belong to _XMLDoc, which AppendChild requires.
                _RootNode.ChildNodes[0].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("CSV.SeperatorString", CSV.SeperatorString), true));
                _RootNode.ChildNodes[0].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("CSV.TextSeperator", CSV.TextSeperator), true));
                _RootNode.ChildNodes[0].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("CSV.DataReduction", CSV.DataReduction), true));
                _RootNode.ChildNodes[0].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("CSV.UseWindowsTimeFormat", CSV.UseWindowsTimeFormat), true));
                //Security
                _RootNode.AppendChild(_XMLDoc.CreateElement("Security"));
                _RootNode.ChildNodes[1].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("Security.StoreUserActionsInDatabase", Security.StoreUserActionsInDatabase), true));
                _RootNode.ChildNodes[1].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("Security.UseAuthentification", Security.UseAuthentification), true));
                _RootNode.ChildNodes[1].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("Security.UseSameTableNumberAfterRestart", Security.UseSameTableNumberAfterRestart), true));
                //Window Preferences
                _RootNode.AppendChild(_XMLDoc.CreateElement("WindowPreferences"));
                _RootNode.ChildNodes[2].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.X", WindowPreferences.X), true));
                _RootNode.ChildNodes[2].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.Y", WindowPreferences.Y), true));
                _RootNode.ChildNodes[2].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.Width", WindowPreferences.Width), true));
                _RootNode.ChildNodes[2].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.Height", WindowPreferences.Height), true));                
                // The window state enum is written as its integer value, and the loader turns that
                // integer back into the enum.
                _RootNode.ChildNodes[2].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("WindowPreferences.FormWindowState", Convert.ToInt32(WindowPreferences.FormWindowState)), true));
                // General
                _RootNode.AppendChild(_XMLDoc.CreateElement("General"));
                _RootNode.ChildNodes[3].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("General.UseAlarmHorn", GeneralSettings.UseAlarmHorn), true));
                _RootNode.ChildNodes[3].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("General.TimeDeviation", GeneralSettings.TimeDeviation), true));
                _RootNode.ChildNodes[3].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("General.DataBaseNameAndPath", GeneralSettings.DataBaseNameAndPath), true));
                _RootNode.ChildNodes[3].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("General.ShowCPULoad", GeneralSettings.ShowCPULoad), true));
                // The language is also stored as an integer, under the name General.Language
                // rather than the field name SystemLanguage.
                _RootNode.ChildNodes[3].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("General.Language", Convert.ToInt32(GeneralSettings.SystemLanguage)), true));
                _RootNode.ChildNodes[3].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("General.EnableEBBOutSupport", GeneralSettings.EnableEBBOutSupport), true));
                _RootNode.ChildNodes[3].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("General.EBBOutSupport", GeneralSettings.EBBOutSupport), true));                
                _RootNode.ChildNodes[3].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("General.ModulAnsichtAktiv", GeneralSettings.ModulAnsichtAktiv), true));
                _RootNode.ChildNodes[3].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("General.ModulAnsichtBreite", GeneralSettings.ModulAnsichtBreite), true));
                _RootNode.ChildNodes[3].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("General.UseExactTimeStamp", GeneralSettings.UseExactTimeStamp), true));
                // Each entry becomes its own element named GarbageFiles inside a section of the
                // same name, which is the layout the loader's SelectNodes expects.
                _RootNode.AppendChild(_XMLDoc.CreateElement("GarbageFiles"));
                foreach(Object O in GeneralSettings.GarbageFiles)
                {
                    _RootNode.ChildNodes[4].AppendChild(_XMLDoc.ImportNode(XML_Helper.XML_Helper_Functions.TreeViewSaver.GenerateXMLElement("GarbageFiles", Convert.ToString(O)), true));
                }
                // The root is attached only after all children are built; Save then overwrites the
                // whole file.
                _XMLDoc.AppendChild(_RootNode);
                _XMLDoc.Save(StoragePathAndFileName);
                return true;
            }
            catch (Exception BLA)
            {
                StackTrace st = new StackTrace(true);
                string ReportString = "Function, StoragePathAndFileName: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                ErrorLogging.EventLogging.WriteEventLog(ReportString + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), BLA, EventLogEntryType.Error);
                // The wrapped exception carries the executing assembly's full name, and the
                // original exception is kept as the inner exception.
                throw new Exception(ReportString + " failed...\n" + System.Reflection.Assembly.GetExecutingAssembly().FullName.ToString(), BLA);
            }
        }

        /// <summary>
        /// Returns true only when the file exists and parses as XML, even if the root name does not
        /// match or some sections fail. In every other case it writes the current values to the
        /// file and returns false.
        /// </summary>
        public bool LoadDataFromXMLFile()
        {
            if(File.Exists(StoragePathAndFileName))
            {
                XmlDocument _XMLDoc;
                try
                {
                    _XMLDoc = new XmlDocument();
                    _XMLDoc.Load(StoragePathAndFileName);
                    // If the first child is not an element with the expected prefix, no values are
                    // read, but the method still returns true.
                    if(_XMLDoc.ChildNodes[0].Name.StartsWith("EBS_20_M_Settings_"))
                    {
                        foreach(XmlNode node in _XMLDoc.ChildNodes[0].ChildNodes)
                        {
                            // Each section has its own try block. A missing element makes
                            // SelectSingleNode return null and throws here, which skips the rest
                            // of that section. Values already assigned in that section are kept.
                            try
                            {
                                if(node.Name == "CSV")
                                {
                                    CSV.SeperatorString = Convert.ToString(node.SelectSingleNode("CSV.SeperatorString").InnerText);
                                    CSV.TextSeperator = Convert.ToString(node.SelectSingleNode("CSV.TextSeperator").InnerText);
                                    // Convert.ToBoolean accepts "True" or "False" in any letter
                                    // case, which matches how bool values print.
                                    CSV.DataReduction = Convert.ToBoolean(node.SelectSingleNode("CSV.DataReduction").InnerXml);
                                    try
                                    {
                                        CSV.UseWindowsTimeFormat = Convert.ToBoolean(node.SelectSingleNode("CSV.UseWindowsTimeFormat").InnerXml);
                                    }
                                    catch (Exception BLA)
                                    {
                                        StackTrace st = new StackTrace(true);
                                        ErrorLogging.EventLogging.WriteEventLog("Function, _XMLDoc.ChildNodes[0].ChildNodes, StoragePathAndFileName: " + this.StoragePathAndFileName.ToString() + " " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() +
                                            " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), BLA, EventLogEntryType.Error);
                                        // A missing or bad element yields true here, while a new
                                        // object that never loaded starts with the field default
                                        // false.
                                        CSV.UseWindowsTimeFormat = true;
                                    }
                                }
                                else if(node.Name == "Security")
                                {
                                    // These three reads share a single guard, so if the first
                                    // element is missing, none of the three is updated.
                                    Security.StoreUserActionsInDatabase = Convert.ToBoolean(node.SelectSingleNode("Security.StoreUserActionsInDatabase").InnerXml);
                                    Security.UseAuthentification = Convert.ToBoolean(node.SelectSingleNode("Security.UseAuthentification").InnerXml);
                                    Security.UseSameTableNumberAfterRestart = Convert.ToBoolean(node.SelectSingleNode("Security.UseSameTableNumberAfterRestart").InnerXml);
                                }
                                else if(node.Name == "WindowPreferences")
                                {
                                    WindowPreferences.X = Convert.ToInt32(node.SelectSingleNode("WindowPreferences.X").InnerXml);
                                    WindowPreferences.Y = Convert.ToInt32(node.SelectSingleNode("WindowPreferences.Y").InnerXml);
                                    WindowPreferences.Width = Convert.ToInt32(node.SelectSingleNode("WindowPreferences.Width").InnerXml);
                                    WindowPreferences.Height = Convert.ToInt32(node.SelectSingleNode("WindowPreferences.Height").InnerXml);
                                    // The stored integer is turned back into FormWindowState by a
                                    // NeedfulThings helper.
                                    WindowPreferences.FormWindowState = NeedfulThings.Conversions.NumToEnum<System.Windows.Forms.FormWindowState>(Convert.ToInt32(node.SelectSingleNode("WindowPreferences.FormWindowState").InnerXml));
                                }
                                else if (node.Name == "General")
                                {
                                    GeneralSettings.UseAlarmHorn = Convert.ToBoolean(node.SelectSingleNode("General.UseAlarmHorn").InnerXml);
                                    GeneralSettings.TimeDeviation = Convert.ToInt32(node.SelectSingleNode("General.TimeDeviation").InnerXml);
                                    try
                                    {
                                        // A missing path is only logged, and the default database
                                        // path built in cl_GeneralSettings stays in place.
                                        GeneralSettings.DataBaseNameAndPath = Convert.ToString(node.SelectSingleNode("General.DataBaseNameAndPath").InnerText);
                                    }
                                    catch (Exception BLA)
                                    {
                                        StackTrace st = new StackTrace(true);
                                        ErrorLogging.EventLogging.WriteEventLog("Function: " + st.GetFrame(0).GetMethod().ToString() + " in Line: "
                                            + st.GetFrame(0).GetFileLineNumber().ToString() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), BLA, EventLogEntryType.Error);
                                    }
                                    try
                                    {
                                        GeneralSettings.ShowCPULoad = Convert.ToBoolean(node.SelectSingleNode("General.ShowCPULoad").InnerXml);
                                    }
                                    catch (Exception)
                                    {
                                        GeneralSettings.ShowCPULoad = false;
                                    }
                                    try
                                    {
                                        GeneralSettings.EnableEBBOutSupport = Convert.ToBoolean(node.SelectSingleNode("General.EnableEBBOutSupport").InnerXml);
                                    }
                                    catch (Exception)
                                    {
                                        GeneralSettings.EnableEBBOutSupport = false;
                                    }
                                    // EBBOutSupport is read only when EnableEBBOutSupport is true;
                                    // otherwise it is forced to false, whatever the file holds.
                                    if(GeneralSettings.EnableEBBOutSupport)
                                    {
                                        try
                                        {
                                            GeneralSettings.EBBOutSupport = Convert.ToBoolean(node.SelectSingleNode("General.EBBOutSupport").InnerXml);
                                        }
                                        catch (Exception)
                                        {
                                            GeneralSettings.EBBOutSupport = false;
                                        }
                                    }
                                    else
                                    {
                                        GeneralSettings.EBBOutSupport = false;
                                    }
                                    try
                                    {
                                        int code = Convert.ToInt32(node.SelectSingleNode("General.Language").InnerXml);
                                        GeneralSettings.SystemLanguage = NeedfulThings.Conversions.NumToEnum<EASYBUSCommands.Sprache>(code);
                                    }
                                    catch (Exception )
                                    {
                                        // With no valid language stored, the current culture
                                        // decides: an English culture name containing "German",
                                        // such as "German (Germany)", gives German, and any other
                                        // culture gives Italian.
                                        if(System.Globalization.CultureInfo.CurrentCulture.EnglishName.ToString().Contains("German"))
                                        {
                                            GeneralSettings.SystemLanguage = EASYBUSCommands.Sprache.German;
                                        }
                                        else
                                        {
                                            GeneralSettings.SystemLanguage = EASYBUSCommands.Sprache.Italian;
                                        }
                                    }
                                    try
                                    {
                                        GeneralSettings.ModulAnsichtAktiv = Convert.ToBoolean(node.SelectSingleNode("General.ModulAnsichtAktiv").InnerXml);
                                    }
                                    catch (Exception)
                                    {
                                        GeneralSettings.ModulAnsichtAktiv = true;
                                    }
                                    try
                                    {
                                        GeneralSettings.ModulAnsichtBreite = Convert.ToInt32(node.SelectSingleNode("General.ModulAnsichtBreite").InnerXml);
                                    }
                                    catch (Exception)
                                    {
                                        // The fallback of 300 matches the field default in
                                        // cl_GeneralSettings.
                                        GeneralSettings.ModulAnsichtBreite = 300;
                                    }
                                    try
                                    {
                                        GeneralSettings.UseExactTimeStamp = Convert.ToBoolean(node.SelectSingleNode("General.UseExactTimeStamp").InnerXml);
                                    }
                                    catch (Exception)
                                    {
                                        GeneralSettings.UseExactTimeStamp = false;
                                    }
                                }
                                else if(node.Name == "GarbageFiles")
                                {
                                    // Loaded names are added to the existing list, which is not
                                    // cleared first. The Contains check prevents duplicates, so
                                    // loading twice adds nothing new.
                                    foreach(Object O in node.SelectNodes("GarbageFiles"))
                                    {
                                        string _GarbageFileName = Convert.ToString(((XmlNode)O).InnerText);
                                        if(!GeneralSettings.GarbageFiles.Contains(_GarbageFileName))
                                        GeneralSettings.GarbageFiles.Add(_GarbageFileName);
                                    }
                                }
                            }
                            catch (Exception BLA)
                            {
                                // A failed section is logged and the loop moves on to the next
                                // section, so one bad section does not stop the others.
                                StackTrace st = new StackTrace(true);
                                ErrorLogging.EventLogging.WriteEventLog("Function, _XMLDoc.ChildNodes[0].ChildNodes, StoragePathAndFileName: " + this.StoragePathAndFileName.ToString() + " " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() +
                                    " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), BLA, EventLogEntryType.Error);
                            }
                        }
                    }
                    return true;
                }
                catch (Exception BLA)
                {
                    StackTrace st = new StackTrace(true);
                    ErrorLogging.EventLogging.WriteEventLog("Function, StoragePathAndFileName: " + StoragePathAndFileName.ToString() + " " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString() +
                        " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), BLA, EventLogEntryType.Error);
                }
            }
            // Reached when the file is missing or the outer catch ran. Current values, which are
            // defaults unless set before, replace the file. An exception thrown by
            // StoreDataInXMLFile escapes from this method.
            StoreDataInXMLFile();
            return false;
        }

        #region Classes (for sorting)
        /// <summary>
        /// Holds the CSV export options; the defaults are a semicolon field separator and a
        /// double-quote text delimiter.
        /// </summary>
        public class cl_CSVSettings
        {
            public string TextSeperator = "\"";
            public string SeperatorString = ";";
            public bool DataReduction;
            public bool UseAlarmHorn;
            
            public bool UseWindowsTimeFormat;
        }
        /// <summary>
        /// Security flags; UseSameTableNumberAfterRestart defaults to true and the other two to
        /// false.
        /// </summary>
        public class cl_SecuritySettings
        {
            public bool UseAuthentification;
            public bool StoreUserActionsInDatabase;
            public bool UseSameTableNumberAfterRestart = true;
        }

        /// <summary>
        /// Window geometry kept in private fields; Location and Size are views over the same fields
        /// as X, Y, Width and Height.
        /// </summary>
        public class cl_WindowPreferences
        {
            private int priv_Height = 718;
            private int priv_Width = 834;

            private int priv_X_Position;
            private int priv_Y_Position;

            /// <summary>
            /// Location and X/Y read and write the same two fields, so setting either one changes
            /// the other.
            /// </summary>
            public System.Drawing.Point Location
            {
                get
                {
                    return new System.Drawing.Point(priv_X_Position, priv_Y_Position);
                }
                set
                {
                    priv_X_Position = value.X;
                    priv_Y_Position = value.Y;
                }
            }

            /// <summary>
            /// The Size setter has no minimum check. For example, setting Size to (20, 20) stores
            /// 20, and the next read of Width or Height replaces it with 50.
            /// </summary>
            public System.Drawing.Size Size
            {
                get
                {
                    return new System.Drawing.Size(priv_Width, priv_Height);
                }
                set
                {
                    priv_Width = value.Width;
                    priv_Height = value.Height;
                }
            }

            public int X { get { return priv_X_Position; } set { priv_X_Position = value; } }
            public int Y { get { return priv_Y_Position; } set { priv_Y_Position = value; } }

            /// <summary>
            /// The getter repairs values below 30 by setting them to 50 and returning that; it can
            /// change state even though it only reads.
            /// </summary>
            public int Height
            {
                get
                {
                    if(priv_Height < 30)
                    {
                        priv_Height = 50;
                    }
                    return priv_Height;
                }
                set
                {
                    // Values of 30 or less are ignored and the previous height stays. For example,
                    // loading Height 25 from the file leaves the default 718.
                    if(value > 30)
                        priv_Height = value;
                }
            }

            /// <summary>
            /// Same rules as Height: the getter repairs values below 30 to 50, and the setter
            /// ignores values of 30 or less.
            /// </summary>
            public int Width
            {
                get
                {
                    if(priv_Width < 30)
                    {
                        priv_Width = 50;
                    }
                    return priv_Width;
                }
                set
                {
                    if(value > 30)
                        priv_Width = value;
                }
            }
            /// <summary>
            /// The backing field is public, so the state can be written directly as well as through
            /// the property.
            /// </summary>
            public System.Windows.Forms.FormWindowState priv_FormWindowState;
            public System.Windows.Forms.FormWindowState FormWindowState { get { return priv_FormWindowState; } set { priv_FormWindowState = value; } }
        }

        /// <summary>
        /// General options; all fields are initialised when the object is created in
        /// InitializeComponents.
        /// </summary>
        public class cl_GeneralSettings
        {
            public bool ShowCPULoad;
            public bool UseAlarmHorn;
            public bool EBBOutSupport;
            public bool EnableEBBOutSupport;
            public bool UseExactTimeStamp;

            /// <summary>
            /// Default time deviation used when no file has been loaded; the loader has no fallback
            /// for it.
            /// </summary>
            public int TimeDeviation = 25;
            public EASYBUSCommands.Sprache SystemLanguage = EASYBUSCommands.Sprache.German;
            /// <summary>
            /// Built from the Personal directory given by NeedfulThings, a backslash, the entry
            /// assembly's name and ".db3", and computed once per new instance.
            /// </summary>
            public string DataBaseNameAndPath = NeedfulThings.SystemInfo.DirectoryPath.Personal.ToString() + "\\" + System.Reflection.Assembly.GetEntryAssembly().GetName().Name + ".db3";
            /// <summary>
            /// The untyped list holds file names as strings; StoreDataInXMLFile writes each entry
            /// through Convert.ToString.
            /// </summary>
            public ArrayList GarbageFiles = new ArrayList();
            public bool ModulAnsichtAktiv = true;
            /// <summary>
            /// Default width, which is also the fallback the loader uses when the element is
            /// missing or unreadable.
            /// </summary>
            public int ModulAnsichtBreite = 300;
        }
        #endregion
    }
}
