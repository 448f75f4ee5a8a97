/*
 * Keeps one set of connection settings per instance and runs schema changes, inserts, batches of
 * statements and reads against the provider chosen in InitializeDataBase. InitializeDataBase must
 * be called first: every operation except CreateDatabase checks _b_WasDataBaseInitialized and
 * returns KonnteDatenbankNichtÖffnen when it is false. The write methods call OpenDataBase, run
 * their statements and then call CloseDataBase. The read methods instead build a fresh connection
 * from ConnectionString and let a data adapter fill the result. In the switches shown here, only
 * the MSAccess (ODBC) and SQLite cases issue any commands; two static properties hold the UI
 * culture and the default XML path.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using ErrorLogging;
using EASYBUSCommands;
using System.Threading;
using System.Globalization;
using EASYBUSFunctions;
using System.Diagnostics;
using System.Windows.Forms;
using ManagedEASYBus.Properties;
using System.Reflection;



namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        /// <summary>
        /// Backing store for XMLPathAndFileName. Being static, it is shared by every instance, and
        /// it stays null until the first read fills in the default.
        /// </summary>
        private static string _XMLPathAndFileName;
        /// <summary>
        /// The ODBC and SQLite fields come in pairs, one per provider. The methods below replace
        /// the command, adapter and transaction objects with new ones on each use, so these fields
        /// hold only the objects of the latest operation.
        /// </summary>
        private OdbcConnection ODBCConnection;
        private SQLiteConnection SQLiteConnection;
        private OdbcCommand ODBCCommand;
        private SQLiteCommand SQLiteCommand;
        private OdbcCommand ODBCSelectCommand;
        private SQLiteCommand SQLiteSelectCommand;
        private OdbcCommand ODBCUpdateCommand;
        private SQLiteCommand SQLiteUpdateCommand;
        private OdbcDataReader ODBCDataReader;
        private SQLiteDataReader SQLiteDataReader;
        private OdbcTransaction ODBCTransaction;
        private SQLiteTransaction SQLiteTransaction;
        private OdbcDataAdapter ODBCDataAdapter;
        private SQLiteDataAdapter SQLiteDataAdapter;
        /// <summary>
        /// Provider selector. It is none until InitializeDataBase runs, and every switch in this
        /// class branches on it.
        /// </summary>
        private DataBaseType db_DataBaseType;
        /// <summary>
        /// Connection parameters are stored exactly as InitializeDataBase receives them, with no
        /// checks on format or range.
        /// </summary>
        private string str_IPNumber;
        private string str_DataBase;
        private string str_UserName;
        private string str_PassWord;
        private Int16 i16_PortNumber;
        /// <summary>
        /// Set to true only by InitializeDataBase. While it is false, every operation returns
        /// KonnteDatenbankNichtÖffnen without touching any database, and the read methods also
        /// return a null output.
        /// </summary>
        private bool _b_WasDataBaseInitialized;

        /// <summary>
        /// Static, so one language is shared by all instances. Setting it changes the cultures of
        /// the calling thread only; other threads keep their own.
        /// </summary>
        public static Sprache SystemLanguage
        {
            get
            {
                return UniversalDataBaseConnection.ecs_Language;
            }
            set
            {
                // The comparison only skips storing an unchanged value. The culture switch below
                // still runs on every set, even when the value is the same.
                if (UniversalDataBaseConnection.ecs_Language != value)
                {
                    UniversalDataBaseConnection.ecs_Language = value;
                }
                // The de-DE start value never survives, because every path of the switch assigns a
                // culture. The default label shares the English branch.
                CultureInfo ci_Culture = CultureInfo.GetCultureInfo("de-DE");
                switch (value)
                {
                    case Sprache.Czech:
                        ci_Culture = CultureInfo.GetCultureInfo("cs-CZ");
                        break;
                    // Any Sprache value without its own case falls through to default, so it gets
                    // en-GB rather than the de-DE start value.
                    case Sprache.English:
                    default:
                        ci_Culture = CultureInfo.GetCultureInfo("en-GB");
                        break;
                    case Sprache.French:
                        ci_Culture = CultureInfo.GetCultureInfo("fr-FR");
                        break;
                    case Sprache.German:
                        ci_Culture = CultureInfo.GetCultureInfo("de-DE");
                        break;
                    case Sprache.Italian:
                        ci_Culture = CultureInfo.GetCultureInfo("it-IT");
                        break;
                }
                Thread.CurrentThread.CurrentCulture = ci_Culture;
                Thread.CurrentThread.CurrentUICulture = ci_Culture;
                // Sets the culture used for lookups on the generated resource class, so resource
                // strings follow the chosen language even when read from another thread.
                ManagedEASYBus.Properties.Resources.Culture = ci_Culture;
            }
        }

        /// <summary>
        /// Getter: builds a default path lazily from the current directory plus XML\HauptMenü.XML.
        /// Setter: accepts only paths of files that exist. Any other value is ignored silently, and
        /// the previous or default path stays in place.
        /// </summary>
        public static string XMLPathAndFileName
        {
            get
            {
                if (UniversalDataBaseConnection._XMLPathAndFileName == null)
                {
                    // The default is computed once and cached. Changing the current directory
                    // later does not move it.
                    UniversalDataBaseConnection._XMLPathAndFileName = NeedfulThings.SystemInfo.CurrentDirectory + "\\XML\\HauptMenü.XML";
                }

                return UniversalDataBaseConnection._XMLPathAndFileName;
            }
            set
            {
                // File.Exists returns false for null, empty and missing paths, so all of these
                // leave the stored path unchanged.
                if (File.Exists(value))
                {
                    UniversalDataBaseConnection._XMLPathAndFileName = value;
                }
            }
        }


        /// <summary>
        /// Starts with no provider and empty settings. Every operation reports
        /// KonnteDatenbankNichtÖffnen until InitializeDataBase is called.
        /// </summary>
        public UniversalDataBaseConnection()
        {
            this.db_DataBaseType = DataBaseType.none;
            this.str_IPNumber = "";
            this.str_DataBase = "";
            this.str_UserName = "";
            this.str_PassWord = "";
            this.i16_PortNumber = 0;
            this._b_WasDataBaseInitialized = false;
        }

        /// <summary>
        /// Read-only view of the provider; only InitializeDataBase changes it.
        /// </summary>
        public DataBaseType DataBaseType
        {
            get
            {
                return this.db_DataBaseType;
            }
        }

        /// <summary>
        /// Overload for a database reached by name alone: user, password and address are empty, and
        /// the port is 0.
        /// </summary>
        public void InitializeDataBase(DataBaseType param_dbt_DataBaseType, string param_str_DataBaseName)
        {
            this.InitializeDataBase(param_dbt_DataBaseType, param_str_DataBaseName, "", "", "", 0);
        }

        /// <summary>
        /// Overload with credentials but no server address; the port is 0.
        /// </summary>
        public void InitializeDataBase(DataBaseType param_dbt_DataBaseType, string param_str_DataBaseName, string param_str_UserName, string param_str_Password)
        {
            this.InitializeDataBase(param_dbt_DataBaseType, param_str_DataBaseName, param_str_UserName, param_str_Password, "", 0);
        }

        /// <summary>
        /// Only stores the values and marks the instance as initialized; it opens no connection and
        /// checks nothing. Calling it again replaces all settings, including the provider.
        /// </summary>
        public void InitializeDataBase(DataBaseType param_dbt_DataBaseType, string param_str_DataBaseName, string param_str_UserName, string param_str_Password, string param_str_IPAddress, Int16 param_i16_PortNumber)
        {
            try
            {
                this.db_DataBaseType = param_dbt_DataBaseType;
                this.str_IPNumber = param_str_IPAddress;
                this.str_DataBase = param_str_DataBaseName;
                this.str_UserName = param_str_UserName;
                this.str_PassWord = param_str_Password;
                this.i16_PortNumber = param_i16_PortNumber;
                this._b_WasDataBaseInitialized = true;
            }
            catch (Exception ERROR)
            {
                // The message is built from frame 0 of a stack trace with file information. File
                // name and line are only filled in when debug symbols are available; otherwise
                // they come out empty and 0.
                StackTrace stackTrace = new StackTrace(true);
                string str_stackTrace = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                EventLogging.WriteEventLog(str_stackTrace + " failed...\n", Assembly.GetExecutingAssembly(), ERROR, EventLogEntryType.Error);
                // The error is both written to the event log and shown in a modal box. The call
                // blocks until the user dismisses the box, and no exception reaches the caller.
                MessageBox.Show(str_stackTrace + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ERROR.Message.ToString() + "\n" + ERROR.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
        }

        /// <summary>
        /// Every case leaves PERReturn at its start value, so the result is
        /// KonnteDatenbankNichtÖffnen for any provider. The parameters are not stored.
        /// </summary>
        public ErrorReport.ProgrammErrors CreateDatabase(DataBaseType param_dbt_DataBaseType, string param_str_DataBaseName)
        {
            ErrorReport.ProgrammErrors PERReturn = ErrorReport.ProgrammErrors.KonnteDatenbankNichtÖffnen;

            switch (param_dbt_DataBaseType)
            {
                case DataBaseType.MSAccess:
                    break;
                case DataBaseType.MSSQLServer:
                    break;
                case DataBaseType.MySQL:
                    break;
                case DataBaseType.PostgreSQL:
                    break;
                case DataBaseType.SQLite:
                    break;
                default:
                    break;
            }

            return PERReturn;
        }

        /// <summary>
        /// Adds the columns Offset, Scale and CycleTime to existing SQLite tables when they are
        /// missing. Each column is probed with a SELECT that fails if the column is absent. The
        /// method returns the result of CloseDataBase when opening worked, the result of
        /// OpenDataBase when it did not, and KonnteDatenbankNichtÖffnen when the instance is not
        /// initialized.
        /// </summary>
        public ErrorReport.ProgrammErrors UpdateTablesFromBetaVersion()
        {
            if (this._b_WasDataBaseInitialized)
            {
                ErrorReport.ProgrammErrors PERReturn = OpenDataBase();
                if (PERReturn == ErrorReport.ProgrammErrors.ERROR_NONE)
                {
                    switch (this.db_DataBaseType)
                    {
                        case DataBaseType.MSAccess:
                            if (this.ODBCConnection.State == ConnectionState.Open)
                            {
                            }
                            break;
                        case DataBaseType.MSSQLServer:
                            break;
                        case DataBaseType.MySQL:
                            break;
                        case DataBaseType.PostgreSQL:
                            break;
                        case DataBaseType.SQLite:
                            if (SQLiteConnection.State == ConnectionState.Open)
                            {
                                SQLiteCommand = new SQLiteCommand();
                                SQLiteCommand.Connection = this.SQLiteConnection;
                                // ExecuteNonQuery runs the SELECT without reading rows. It
                                // succeeds only when the column exists, so reaching the catch
                                // means the table still lacks Offset.
                                SQLiteCommand.CommandText = "SELECT Offset FROM SensorListe";
                                try
                                {
                                    SQLiteCommand.ExecuteNonQuery();
                                }
                                catch
                                {
                                    try
                                    {
                                        SQLiteCommand = new SQLiteCommand();
                                        SQLiteCommand.Connection = this.SQLiteConnection;
                                        // Offset and Scale are added together, and only when
                                        // Offset is missing. Each ALTER has its own empty catch,
                                        // so if one fails, for example because Scale already
                                        // exists, the other still runs. Existing rows get 0.
                                        SQLiteCommand.CommandText = "ALTER TABLE SensorListe ADD COLUMN Offset FLOAT DEFAULT 0";
                                        SQLiteCommand.ExecuteNonQuery();
                                    }
                                    catch { }

                                    try
                                    {
                                        SQLiteCommand = new SQLiteCommand();
                                        SQLiteCommand.Connection = this.SQLiteConnection;
                                        SQLiteCommand.CommandText = "ALTER TABLE SensorListe ADD COLUMN Scale FLOAT DEFAULT 0";
                                        SQLiteCommand.ExecuteNonQuery();
                                    }
                                    catch { }
                                }

                                SQLiteCommand = new SQLiteCommand();
                                SQLiteCommand.Connection = this.SQLiteConnection;
                                // Same probe for CycleTime. When the column is added, existing
                                // rows take the default of 500.
                                SQLiteCommand.CommandText = "SELECT CycleTime FROM Aufzeichnungen";
                                try
                                {
                                    SQLiteCommand.ExecuteNonQuery();
                                }
                                catch
                                {

                                    try
                                    {
                                        SQLiteCommand = new SQLiteCommand();
                                        SQLiteCommand.Connection = this.SQLiteConnection;
                                        SQLiteCommand.CommandText = "ALTER TABLE Aufzeichnungen ADD COLUMN CycleTime FLOAT DEFAULT 500";
                                        SQLiteCommand.ExecuteNonQuery();
                                    }
                                    catch { }
                                }

                            }
                            break;
                    }
                    // All probe and ALTER errors are swallowed above, so the database is closed on
                    // this path whatever the outcome of the SQL.
                    PERReturn = CloseDataBase();
                    return PERReturn;
                }
                return PERReturn;
            }
            return ErrorReport.ProgrammErrors.KonnteDatenbankNichtÖffnen;
        }

        /// <summary>
        /// Builds a CREATE TABLE statement from a prefix plus one quoted column per name and type,
        /// adjusts type names per provider, and runs it for MSAccess or SQLite. The caller's type
        /// array must be at least as long as the name array; otherwise indexing throws.
        /// </summary>
        public ErrorReport.ProgrammErrors CreateTableInDataBase(string param_str_TableName, string[] param_str_RowNames, string[] param_str_RowTypes)
        {
            if (this._b_WasDataBaseInitialized)
            {
                ErrorReport.ProgrammErrors PERReturn = OpenDataBase();
                if (PERReturn == ErrorReport.ProgrammErrors.ERROR_NONE)
                {
                    // The column list starts with BuildIndexString. The SQLite branch below
                    // rewrites the Index BIGINT fragment wherever this prefix contains it.
                    String Cmd = BuildIndexString;
                    for (Int16 i16_LoopIndex = 0; i16_LoopIndex < param_str_RowNames.Length; i16_LoopIndex++)
                    {
                        string str_RowTypeCommandString = param_str_RowTypes[i16_LoopIndex];
                        switch (this.db_DataBaseType)
                        {
                            case DataBaseType.MSAccess:
                                // Replace changes every BIGINT in the type text, e.g. "BIGINT NOT
                                // NULL" becomes "INTEGER NOT NULL".
                                if (str_RowTypeCommandString.Contains("BIGINT"))
                                {
                                    str_RowTypeCommandString = str_RowTypeCommandString.Replace("BIGINT", "INTEGER");
                                }
                                break;
                            case DataBaseType.MSSQLServer:
                                break;
                            case DataBaseType.MySQL:
                                break;
                            case DataBaseType.PostgreSQL:
                                if (str_RowTypeCommandString.Contains("DATETIME"))
                                {
                                    // Example of the PostgreSQL mapping: "DATETIME" becomes
                                    // "TIMESTAMP WITHOUT TIME ZONE". No statement is sent for
                                    // PostgreSQL further down.
                                    str_RowTypeCommandString = str_RowTypeCommandString.Replace("DATETIME", "TIMESTAMP WITHOUT TIME ZONE");
                                }
                                break;
                            case DataBaseType.SQLite:
                                break;
                        }
                        // The mapped type is written back into the caller's array, so the caller
                        // sees the adjusted types after the call.
                        param_str_RowTypes[i16_LoopIndex] = str_RowTypeCommandString;
                        // Example: names {"A","B"} and types {"TEXT","REAL"} append "\"A\" TEXT,
                        // \"B\" REAL, " to the prefix.
                        Cmd = Cmd + "\"" + param_str_RowNames[i16_LoopIndex] + "\" " + param_str_RowTypes[i16_LoopIndex] + ", ";
                    }
                    // Cuts the trailing ", ", so the example ends in "\"B\" REAL". With no
                    // columns, the last two characters of the prefix are cut instead.
                    Cmd = Cmd.Remove(Cmd.Length - 2);
                    switch (this.db_DataBaseType)
                    {
                        case DataBaseType.MSAccess:
                            if (ODBCConnection.State == ConnectionState.Open)
                            {
                                ODBCTransaction = ODBCConnection.BeginTransaction();
                                ODBCTransaction.Commit();
                                ODBCCommand = new OdbcCommand();
                                ODBCCommand.Transaction = ODBCTransaction;
                                ODBCCommand.Connection = ODBCConnection;
                                // No IF NOT EXISTS is used here, so creating an existing table
                                // raises an error that is handled below.
                                ODBCCommand.CommandText = "CREATE TABLE \"" + param_str_TableName + "\" (" + Cmd + ");";
                                try
                                {
                                    ODBCCommand.ExecuteNonQuery();
                                }
                                catch (Exception ERROR)
                                {
                                    // An error whose message contains "42P07" is neither logged
                                    // nor shown. Any other error is reported, and in both cases
                                    // the method goes on to close the database.
                                    if (!ERROR.Message.Contains("42P07"))
                                    {
                                        StackTrace stackTrace = new StackTrace(true);
                                        string str_stackTrace = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                        EventLogging.WriteEventLog(str_stackTrace + " failed...\n", Assembly.GetExecutingAssembly(), ERROR, EventLogEntryType.Error);
                                        MessageBox.Show(str_stackTrace + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ERROR.Message.ToString() + "\n" + ERROR.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                }
                            }
                            break;
                        case DataBaseType.MSSQLServer:
                            break;
                        case DataBaseType.MySQL:
                            break;
                        case DataBaseType.PostgreSQL:
                            break;
                        case DataBaseType.SQLite:
                            if (SQLiteConnection.State == ConnectionState.Open)
                            {
                                SQLiteTransaction = SQLiteConnection.BeginTransaction();
                                SQLiteTransaction.Commit();
                                SQLiteCommand = new SQLiteCommand();
                                SQLiteCommand.Transaction = SQLiteTransaction;
                                SQLiteCommand.Connection = this.SQLiteConnection;
                                // IF NOT EXISTS makes a repeated call do nothing. The Index column
                                // is rewritten to INTEGER because SQLite allows AUTOINCREMENT only
                                // on an INTEGER PRIMARY KEY column.
                                SQLiteCommand.CommandText = "CREATE TABLE IF NOT EXISTS \"" + param_str_TableName + "\" (" + Cmd.Replace("\"Index\" BIGINT PRIMARY KEY AUTOINCREMENT UNIQUE,", "\"Index\" INTEGER PRIMARY KEY AUTOINCREMENT UNIQUE,") + ");";
                                // This branch has no catch of its own. An SQLite error propagates
                                // to the caller, and CloseDataBase below is skipped.
                                SQLiteCommand.ExecuteNonQuery();
                            }
                            break;
                    }
                    PERReturn = CloseDataBase();
                    return PERReturn;
                }
                return PERReturn;
            }
            return ErrorReport.ProgrammErrors.KonnteDatenbankNichtÖffnen;
        }

        /// <summary>
        /// Fills a new DataSet through a data adapter on a connection built from ConnectionString;
        /// OpenDataBase is not used. The adapter opens and closes a closed connection by itself.
        /// For an initialized instance the result is always ERROR_NONE. For MSSQLServer, MySQL and
        /// PostgreSQL the DataSet stays empty, and a failed SQLite fill is only logged.
        /// </summary>
        public ErrorReport.ProgrammErrors GetDataSourceFromDataBase(string param_str_TableName, string param_str_SelectCommand, string[] param_str_arr_RowNames, out System.Data.DataSet out_DS_DataSet)
        {
            System.Data.DataSet dsDataSet = new DataSet();
            // The column mappings are built before the initialization check, so this runs even
            // when the method then reports failure.
            DataColumnMapping[] dcmReturn = GetDataColumns(param_str_arr_RowNames);
            if (this._b_WasDataBaseInitialized)
            {
                switch (this.db_DataBaseType)
                {
                    case DataBaseType.MSAccess:
                        ODBCConnection = new OdbcConnection(ConnectionString);
                        ODBCSelectCommand = new OdbcCommand();
                        ODBCDataAdapter = new OdbcDataAdapter();
                        ODBCSelectCommand.CommandText = param_str_SelectCommand;
                        ODBCSelectCommand.Connection = ODBCConnection;
                        ODBCDataAdapter.SelectCommand = ODBCSelectCommand;
                        // "Table" is the name an adapter gives to the first result set. The
                        // mapping renames it to the requested table and applies the column
                        // mappings. This branch has no try, so ODBC errors reach the caller.
                        ODBCDataAdapter.TableMappings.Add(new DataTableMapping("Table", param_str_TableName, dcmReturn));
                        ODBCDataAdapter.Fill(dsDataSet);
                        break;
                    case DataBaseType.MSSQLServer:
                        break;
                    case DataBaseType.MySQL:
                        break;
                    case DataBaseType.PostgreSQL:
                        break;
                    case DataBaseType.SQLite:
                        try
                        {
                            this.SQLiteConnection = new SQLiteConnection(this.ConnectionString);
                            this.SQLiteSelectCommand = new SQLiteCommand();
                            this.SQLiteDataAdapter = new SQLiteDataAdapter();
                            this.SQLiteSelectCommand.CommandText = param_str_SelectCommand;
                            this.SQLiteSelectCommand.Connection = this.SQLiteConnection;
                            this.SQLiteDataAdapter.SelectCommand = this.SQLiteSelectCommand;
                            this.SQLiteDataAdapter.TableMappings.Add(new DataTableMapping("Table", param_str_TableName, dcmReturn));
                            this.SQLiteDataAdapter.Fill(dsDataSet);
                        }
                        catch (Exception ERROR)
                        {
                            StackTrace stackTrace = new StackTrace(true);
                            // Unlike the write methods, a read failure is only written to the
                            // event log, with no message box. The return value does not show the
                            // failure.
                            string str_stackTrace = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                            EventLogging.WriteEventLog(str_stackTrace + " failed...\n", Assembly.GetExecutingAssembly(), ERROR, EventLogEntryType.Error);
                        }
                        break;
                }
                // The output is assigned even after a failed fill, so the caller may receive an
                // empty or partly filled DataSet.
                out_DS_DataSet = dsDataSet;
                return ErrorReport.ProgrammErrors.ERROR_NONE;
            }
            else
            {
                out_DS_DataSet = null;
                return ErrorReport.ProgrammErrors.KonnteDatenbankNichtÖffnen;
            }
        }

        /// <summary>
        /// Same flow as GetDataSourceFromDataBase, but fills a single DataTable. The ref argument
        /// is replaced by a new table rather than filled, so rows already in the caller's table are
        /// not reused.
        /// </summary>
        public ErrorReport.ProgrammErrors GetDataTableFromDataBase(string param_str_TableName, string param_str_SelectCommand, string[] param_str_arr_RowNames, ref System.Data.DataTable out_DT_DataTable)
        {
            System.Data.DataTable dtDataTable = new DataTable();
            DataColumnMapping[] dcmReturn = GetDataColumns(param_str_arr_RowNames);

            if (this._b_WasDataBaseInitialized)
            {
                switch (this.db_DataBaseType)
                {
                    case DataBaseType.MSAccess:
                        ODBCConnection = new OdbcConnection(ConnectionString);
                        ODBCSelectCommand = new OdbcCommand();
                        ODBCDataAdapter = new OdbcDataAdapter();
                        ODBCSelectCommand.CommandText = param_str_SelectCommand;
                        ODBCSelectCommand.Connection = ODBCConnection;
                        ODBCDataAdapter.SelectCommand = ODBCSelectCommand;
                        ODBCDataAdapter.TableMappings.Add(new DataTableMapping("Table", param_str_TableName, dcmReturn));
                        ODBCDataAdapter.Fill(dtDataTable);
                        break;
                    case DataBaseType.MSSQLServer:
                        break;
                    case DataBaseType.MySQL:
                        break;
                    case DataBaseType.PostgreSQL:
                        break;
                    case DataBaseType.SQLite:
                        try
                        {
                            this.SQLiteConnection = new SQLiteConnection(this.ConnectionString);
                            this.SQLiteSelectCommand = new SQLiteCommand();
                            this.SQLiteDataAdapter = new SQLiteDataAdapter();
                            this.SQLiteSelectCommand.CommandText = param_str_SelectCommand;
                            this.SQLiteSelectCommand.Connection = this.SQLiteConnection;
                            this.SQLiteDataAdapter.SelectCommand = this.SQLiteSelectCommand;
                            this.SQLiteDataAdapter.TableMappings.Add(new DataTableMapping("Table", param_str_TableName, dcmReturn));
                            int rowCount = this.SQLiteDataAdapter.Fill(dtDataTable);
                        }
                        catch (Exception ERROR)
                        {
                            StackTrace stackTrace = new StackTrace(true);
                            string str_stackTrace = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                            EventLogging.WriteEventLog(str_stackTrace + " failed...\n", Assembly.GetExecutingAssembly(), ERROR, EventLogEntryType.Error);
                        }
                        break;
                }
                // The caller's variable now points to the new table, even if the SQLite fill
                // failed and the table is empty.
                out_DT_DataTable = dtDataTable;
                return ErrorReport.ProgrammErrors.ERROR_NONE;
            }
            else
            {
                out_DT_DataTable = null;
                return ErrorReport.ProgrammErrors.KonnteDatenbankNichtÖffnen;
            }
        }

        /// <summary>
        /// Turns each value into an SQL literal, builds one INSERT statement and runs it for SQLite
        /// only. Both formatting and execution failures are logged and shown in a message box.
        /// </summary>
        public ErrorReport.ProgrammErrors StoreValuesInDataBase(string param_str_TableName, string param_str_TabledRowNames, object[] param_obj_CellValues)
        {
            try
            {
                if (this._b_WasDataBaseInitialized)
                {
                    string TabledValues = "";
                    string Cmd;

                    // Strings are quoted with single quotes, and embedded quotes are doubled.
                    // Double and Single values use the current culture and then swap commas for
                    // dots. All other values use invariant-culture text. Examples: "O'Neil"
                    // becomes 'O''Neil', 1.5 under de-DE gives "1,5" and then 1.5, and the integer
                    // 42 stays 42. A null element makes GetType throw, which lands in the outer
                    // catch.
                    for (Int16 i16_LoopIndex = 0; i16_LoopIndex < param_obj_CellValues.Length; i16_LoopIndex++)
                    {
                        if ((param_obj_CellValues[i16_LoopIndex].GetType().ToString() == "System.String") || (param_obj_CellValues[i16_LoopIndex].GetType().ToString() == "System.object"))
                        {
                            TabledValues = TabledValues + "'" + param_obj_CellValues[i16_LoopIndex].ToString().Replace("'", "''") + "', ";
                        }
                        else
                            if ((param_obj_CellValues[i16_LoopIndex].GetType().ToString() == "System.Double") || (param_obj_CellValues[i16_LoopIndex].GetType().ToString() == "System.Single"))
                        {
                            // The comma swap makes decimal-comma cultures yield a dot, e.g. fr-FR
                            // "2,25" becomes 2.25.
                            TabledValues = TabledValues + param_obj_CellValues[i16_LoopIndex].ToString().Replace(",", ".") + ", ";
                        }
                        else
                        {
                            // Values of other types are not quoted. For example, a bool becomes
                            // True or False and an integer becomes its digits.
                            TabledValues = TabledValues + Convert.ToString(param_obj_CellValues[i16_LoopIndex], CultureInfo.InvariantCulture) + ", ";
                        }
                    }

                    // Drops the trailing ", ". With an empty value array, Remove gets -2 and
                    // throws, which the outer catch reports.
                    TabledValues = TabledValues.Remove(TabledValues.Length - 2);

                    // The column list is inserted verbatim, so the caller must pass it already
                    // quoted and comma-separated, in the same order and count as the values.
                    // Example: "\"A\", \"B\"" with {"x", 2} gives INSERT INTO "T" ("A", "B")
                    // VALUES ('x', 2);
                    Cmd = "INSERT INTO \"" + param_str_TableName + "\" (" + param_str_TabledRowNames + ") VALUES (" + TabledValues + ");";

                    // The database is opened only after the statement text is complete, so a
                    // formatting error never happens while it is open.
                    ErrorReport.ProgrammErrors PERReturn = OpenDataBase();
                    if (PERReturn == ErrorReport.ProgrammErrors.ERROR_NONE)
                    {
                        try
                        {
                            switch (this.db_DataBaseType)
                            {
                                case DataBaseType.MSAccess:
                                    break;
                                case DataBaseType.MSSQLServer:
                                    break;
                                case DataBaseType.MySQL:
                                    break;
                                case DataBaseType.PostgreSQL:
                                    break;
                                case DataBaseType.SQLite:
                                    if (this.SQLiteConnection.State == ConnectionState.Open)
                                    {
                                        SQLiteTransaction = SQLiteConnection.BeginTransaction();
                                        SQLiteTransaction.Commit();
                                        SQLiteCommand = new SQLiteCommand();
                                        SQLiteCommand.Transaction = SQLiteTransaction;
                                        SQLiteCommand.Connection = this.SQLiteConnection;
                                        SQLiteCommand.CommandText = Cmd;
                                        SQLiteCommand.ExecuteNonQuery();
                                    }
                                    break;
                            }
                            // Close runs for every provider. For the ones without a branch, the
                            // call only opens and closes the database.
                            PERReturn = CloseDataBase();
                            return PERReturn;
                        }
                        catch (Exception ERROR)
                        {
                            // After this catch, execution reaches the return below with PERReturn
                            // still holding the result of OpenDataBase. CloseDataBase is not
                            // called on this path.
                            StackTrace stackTrace = new StackTrace(true);
                            string str_stackTrace = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                            EventLogging.WriteEventLog(str_stackTrace + " failed...\n", Assembly.GetExecutingAssembly(), ERROR, EventLogEntryType.Error);
                            MessageBox.Show(str_stackTrace + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ERROR.Message.ToString() + "\n" + ERROR.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    // Reached with the OpenDataBase result when opening failed, or after the inner
                    // catch.
                    return PERReturn;
                }
            }
            catch (Exception ERROR)
            {
                StackTrace stackTrace = new StackTrace(true);
                string str_stackTrace = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                EventLogging.WriteEventLog(str_stackTrace + " failed...\n", Assembly.GetExecutingAssembly(), ERROR, EventLogEntryType.Error);
                MessageBox.Show(str_stackTrace + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ERROR.Message.ToString() + "\n" + ERROR.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // Reached when the instance is not initialized or when the outer catch handled an
            // exception.
            return ErrorReport.ProgrammErrors.KonnteDatenbankNichtÖffnen;
        }

        /// <summary>
        /// Runs all statements of the array in one SQLite transaction. Either all of them are
        /// committed, or on the first error all are rolled back, the database is closed and
        /// ERROR_DATABASE_EXECUTENONQUERY is returned. The result of OpenDataBase is not checked.
        /// If the connection is not open afterwards, nothing runs and the result of CloseDataBase
        /// is returned.
        /// </summary>
        public ErrorReport.ProgrammErrors ExecuteNonQuery(string[] param_str_CommandTexts)
        {
            if (_b_WasDataBaseInitialized)
            {
                this.OpenDataBase();
                switch (this.db_DataBaseType)
                {
                    case DataBaseType.MSAccess:
                        break;
                    case DataBaseType.MSSQLServer:
                        break;
                    case DataBaseType.MySQL:
                        break;
                    case DataBaseType.PostgreSQL:
                        break;
                    case DataBaseType.SQLite:
                        Int16 i16_CommandNumber = 0;
                        try
                        {
                            if (this.SQLiteConnection.State == ConnectionState.Open)
                            {
                                // Until Commit, none of the statements is made permanent, so the
                                // rollback below undoes every earlier statement of the batch. An
                                // empty array begins and commits with no work.
                                SQLiteTransaction = SQLiteConnection.BeginTransaction();
                                foreach (string str_OneCommand in param_str_CommandTexts)
                                {
                                    i16_CommandNumber++;
                                    this.SQLiteCommand = new SQLiteCommand();
                                    this.SQLiteCommand.Transaction = this.SQLiteTransaction;
                                    this.SQLiteCommand.Connection = this.SQLiteConnection;
                                    this.SQLiteCommand.CommandText = str_OneCommand;
                                    this.SQLiteCommand.ExecuteNonQuery();
                                }
                                this.SQLiteTransaction.Commit();
                            }
                        }
                        catch (Exception ERROR)
                        {
                            StackTrace stackTrace = new StackTrace(true);
                            string str_stackTrace = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                            EventLogging.WriteEventLog(str_stackTrace + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ERROR, EventLogEntryType.Error);
                            MessageBox.Show(str_stackTrace + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ERROR.Message.ToString() + "\n" + ERROR.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            // The null check covers an exception thrown before any transaction has
                            // been assigned to the field.
                            if (this.SQLiteTransaction != null)
                            {
                                this.SQLiteTransaction.Rollback();
                            }
                            this.CloseDataBase();
                            return ErrorReport.ProgrammErrors.ERROR_DATABASE_EXECUTENONQUERY;
                        }
                        break;
                }
                // Returns the result of CloseDataBase after a successful batch, and also for
                // providers that execute nothing.
                return this.CloseDataBase();
            }
            return ErrorReport.ProgrammErrors.KonnteDatenbankNichtÖffnen;
        }
    }
}
