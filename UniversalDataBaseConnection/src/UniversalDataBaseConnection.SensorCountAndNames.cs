/*
 * Counts the rows of the measured-value and sensor tables and builds display strings for the
 * sensors. The three public methods share one pattern: they check _b_WasDataBaseInitialized,
 * switch on db_DataBaseType, and issue a query only in the SQLite branch, while every other
 * database type leaves the result at -1. The two count methods first call OpenDataBase and then
 * reuse the class's shared SQLiteConnection, SQLiteTransaction, SQLiteCommand and SQLiteDataReader
 * fields. GetSensorNames opens a separate connection of its own and fills a DataSet through the
 * shared SQLiteDataAdapter field. Exceptions are written to the event log and shown in a message
 * box, and are never rethrown, so callers learn of a failure only through the returned number.
 */
using System;
using EASYBUSFunctions;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using EBS20MGlobals;
using EASYBUSCommands;
using ErrorLogging;
using NeedfulThings;
using System.Data.SQLite;
using Conversions = EASYBUSFunctions.Conversions;

namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        #region public Methodes

        /// <summary>
        /// Returns the number of rows in the Messwerten table when the database type is SQLite. A
        /// result of -1 means no count was obtained, and 0 means either an empty table or a count
        /// that could not be read.
        /// </summary>
        public long GetValueCount()
        {
            // The -1 sentinel survives in each of these cases: the database was not initialized,
            // OpenDataBase reported an error, the type is not SQLite, the shared connection is not
            // open, no row was read, or an exception occurred before the value was assigned.
            long ReturnValue = -1;
            try
            {
                // Without prior initialization the method returns -1 at once, touching no
                // connection and showing no message.
                if (_b_WasDataBaseInitialized)
                {
                    ErrorReport.ProgrammErrors NError;
                    // OpenDataBase runs on every call, so each count request first brings the
                    // shared connection into its opened state. Any result other than e_NoError
                    // skips the whole query block silently and leaves -1.
                    NError = OpenDataBase();
                    if (NError.Equals(ErrorReport.ProgrammErrors.e_NoError))
                    {

                        #region Database Code
                        try
                        {
                            // The switch picks the query code by the configured database type; the
                            // SQLite case is the only one that produces a value.
                            switch (db_DataBaseType)
                            {
                                case DataBaseType.MSAccess:
                                    #region Access ODBC
                                    try
                                    {
                                        // For MSAccess the code only reads the state of
                                        // ODBCConnection and runs no query, so the result stays
                                        // -1. The try keeps an exception thrown while reading that
                                        // state from escaping the case.
                                        if (ODBCConnection.State == ConnectionState.Open)
                                        {
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Frame 0 of a StackTrace built here is this method
                                        // itself, so the message names GetValueCount. Passing true
                                        // requests file and line data; without debug symbols
                                        // GetFileName returns null, which concatenates as empty
                                        // text, and GetFileLineNumber returns 0.
                                        StackTrace Stacktrace = new StackTrace(true);
                                        string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                                           "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                                           " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                                        // The error is logged and then shown in a modal warning
                                        // box that blocks until the user closes it. The exception
                                        // is swallowed, so execution continues to the return with
                                        // -1.
                                        EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                        MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    #endregion
                                    break;
                                case DataBaseType.MSSQLServer:
                                    #region MS SQL Server
                                    // The try block holds no statements, so MSSQLServer returns -1
                                    // without any query.
                                    try
                                    {
                                    }
                                    catch (Exception ex)
                                    {
                                        StackTrace Stacktrace = new StackTrace(true);
                                        string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                                           "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                                           " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                                        EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                        MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    #endregion
                                    break;
                                case DataBaseType.MySQL:
                                    #region MySQL
                                    // Like the SQL Server case, MySQL runs nothing and returns -1.
                                    try
                                    {
                                    }
                                    catch (Exception ex)
                                    {
                                        StackTrace Stacktrace = new StackTrace(true);
                                        string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                                           "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                                           " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                                        EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                        MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    #endregion
                                    break;
                                // PostgreSQL has no handler block in this method and exits the
                                // switch immediately, keeping -1.
                                case DataBaseType.PostgreSQL:
                                    break;
                                case DataBaseType.SQLite:
                                    #region SQLite
                                    try
                                    {
                                        // The count runs only if the shared connection is open
                                        // after OpenDataBase; a closed connection returns -1
                                        // without logging or a message.
                                        if (SQLiteConnection.State == ConnectionState.Open)
                                        {
                                            // Each call replaces the shared SQLiteCommand field
                                            // with a new command, so any command previously held
                                            // in that field is no longer referenced by it.
                                            SQLiteCommand = new SQLiteCommand();
                                            // Binding the command to the shared transaction and
                                            // connection fields makes it run on the same
                                            // connection and inside any transaction the class has
                                            // already begun there.
                                            SQLiteCommand.Transaction = SQLiteTransaction;
                                            SQLiteCommand.Connection = SQLiteConnection;
                                            // COUNT(*) returns exactly one row even for an empty
                                            // table, where the value is 0, so Read normally
                                            // succeeds.
                                            string COM = "SELECT COUNT (*) FROM Messwerten";
                                            SQLiteCommand.CommandText = COM;
                                            // The reader is kept in the shared SQLiteDataReader
                                            // field; it is closed further down, after the single
                                            // row has been read.
                                            SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                            if (SQLiteDataReader.Read())
                                            {
                                                try
                                                {
                                                    // Column 0 of the single result row holds the count
                                                    // as a 64-bit integer, matching the long return
                                                    // type.
                                                    ReturnValue = SQLiteDataReader.GetInt64(0);
                                                }
                                                catch (Exception ex)
                                                {
                                                    // An error while reading the value is only logged,
                                                    // with a shorter text that omits the file name, and
                                                    // shows no message box. The result is set to 0, so
                                                    // the caller cannot tell this case apart from an
                                                    // empty table.
                                                    StackTrace Stacktrace = new StackTrace(true);
                                                    string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() + " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                                                    EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                                    ReturnValue = 0;
                                                }
                                            }
                                            // Close runs whether or not Read found a row,
                                            // releasing the reader held in the shared field on the
                                            // normal path.
                                            SQLiteDataReader.Close();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // This catches failures from building the command, from
                                        // ExecuteReader or from Close, logs them and shows them,
                                        // and leaves -1 unless the value had already been read.
                                        StackTrace Stacktrace = new StackTrace(true);
                                        string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                                            "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                                            " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                                        EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                        MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    #endregion
                                    break;
                                default:
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // This catch covers any exception that escapes the switch itself.
                            // Every case has its own catch, so this one is reached only by
                            // exceptions thrown outside those blocks.
                            StackTrace Stacktrace = new StackTrace(true);
                            string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                               "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                               " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                            EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                            MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // The outermost catch also covers exceptions thrown by OpenDataBase, turning them
                // into a logged, displayed error and a -1 result.
                StackTrace Stacktrace = new StackTrace(true);
                string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                   "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                   " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // The caller receives -1 for every path that did not reach the SQLite read, the table
            // count on success, or 0 when the read itself failed.
            return ReturnValue;
        }
        /// <summary>
        /// Runs the same sequence as GetValueCount but counts rows of the SensorListe table. The
        /// same values apply: -1 when no count was obtained, 0 for an empty table or a failed read.
        /// </summary>
        public long GetSensorCount()
        {
            // -1 stays the result for an uninitialized database, a failed OpenDataBase, a type
            // other than SQLite, a closed connection, or an early exception.
            long ReturnValue = -1;
            try
            {
                // Unlike GetSensorNames, this method opens the shared connection through
                // OpenDataBase before querying, so it depends on the class's connection state.
                if(_b_WasDataBaseInitialized)
                {
                    ErrorReport.ProgrammErrors NError;
                    // An error code from OpenDataBase skips the query silently; nothing is logged
                    // here for that case.
                    NError = OpenDataBase();
                    if (NError.Equals(ErrorReport.ProgrammErrors.e_NoError))
                    {

                        #region Database Code
                        try
                        {
                            // Only the SQLite case queries; the MSAccess, MSSQLServer, MySQL and
                            // PostgreSQL cases all leave -1.
                            switch (db_DataBaseType)
                            {
                                case DataBaseType.MSAccess:
                                    #region Access ODBC
                                    try
                                    {
                                        // For MSAccess only the state of ODBCConnection is read,
                                        // and no row count is requested.
                                        if (ODBCConnection.State == ConnectionState.Open)
                                        {
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        StackTrace Stacktrace = new StackTrace(true);
                                        string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                                           "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                                           " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                                        EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                        MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    #endregion
                                    break;
                                case DataBaseType.MSSQLServer:
                                    #region MS SQL Server
                                    // The try block holds no statements, so MSSQLServer yields -1.
                                    try
                                    {
                                    }
                                    catch (Exception ex)
                                    {
                                        StackTrace Stacktrace = new StackTrace(true);
                                        string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                                           "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                                           " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                                        EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                        MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    #endregion
                                    break;
                                case DataBaseType.MySQL:
                                    #region MySQL
                                    // The MySQL block holds no statements either and yields -1.
                                    try
                                    {
                                    }
                                    catch (Exception ex)
                                    {
                                        StackTrace Stacktrace = new StackTrace(true);
                                        string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                                           "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                                           " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                                        EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                        MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    #endregion
                                    break;
                                case DataBaseType.PostgreSQL:
                                    #region PostgreSQL Database
                                    // Unlike in GetValueCount, PostgreSQL here has a guarded
                                    // block, but it is empty, so the result is still -1.
                                    try
                                    {
                                    }
                                    catch (Exception ex)
                                    {
                                        StackTrace Stacktrace = new StackTrace(true);
                                        string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                                           "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                                           " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                                        EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                        MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    #endregion
                                    break;
                                case DataBaseType.SQLite:
                                    #region SQLite
                                    try
                                    {
                                        // The shared connection must already be open; otherwise
                                        // the method returns -1 without a message.
                                        if (SQLiteConnection.State == ConnectionState.Open)
                                        {
                                                // A new command replaces the shared field and is
                                                // bound to the class's current transaction and
                                                // connection, the same setup GetValueCount uses.
                                                SQLiteCommand = new SQLiteCommand();
                                                SQLiteCommand.Transaction = SQLiteTransaction;
                                                SQLiteCommand.Connection = SQLiteConnection;
                                                // Counts every row of SensorListe, the same table
                                                // GetSensorNames reads, so on the same data both
                                                // return the same number when they succeed.
                                                string COM = "SELECT COUNT (*) FROM SensorListe";
                                                SQLiteCommand.CommandText = COM;
                                                // The reader goes into the shared SQLiteDataReader
                                                // field and is closed after the single count row has
                                                // been read.
                                                SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                                if (SQLiteDataReader.Read())
                                                {
                                                    try
                                                    {
                                                        // The count in column 0 is read as a 64-bit integer.
                                                        ReturnValue = SQLiteDataReader.GetInt64(0);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // A failed read is logged without a message box and
                                                        // the result becomes 0, indistinguishable from an
                                                        // empty SensorListe.
                                                        StackTrace Stacktrace = new StackTrace(true);
                                                        string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() + " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                                                        EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                                        ReturnValue = 0;
                                                    }
                                                }
                                                // The reader is closed whether or not a row was
                                                // read.
                                                SQLiteDataReader.Close();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Errors from command setup, ExecuteReader or Close are
                                        // logged and shown; the result stays -1 unless the count
                                        // had already been stored.
                                        StackTrace Stacktrace = new StackTrace(true);
                                        string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                                            "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                                            " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                                        EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                        MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    #endregion
                                    break;
                                default:
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // This catch only receives exceptions that escape the per-case
                            // handlers.
                            StackTrace Stacktrace = new StackTrace(true);
                            string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                               "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                               " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                            EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                            MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Also catches exceptions from OpenDataBase and from the initialization check, and
                // shows them like the others.
                StackTrace Stacktrace = new StackTrace(true);
                string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                   "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                   " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // The caller receives the sensor count, 0 after a failed read, or -1.
            return ReturnValue;
        }
        /// <summary>
        /// Reads every SensorListe row and turns each one into a display string that combines
        /// localized labels, the row index, an ID number, an address and a type text. It returns
        /// the number of rows processed, or -1. Only the SQLite type fills the array.
        /// </summary>
        public long GetSensorNames(out string[] AvailableSensors)
        {
            // The out array is assigned before any branch, so callers always receive a non-null
            // array; it stays empty on every path that never reaches the row loop.
            AvailableSensors = new string[0];
            DataTable myDataTable = new DataTable();
            DataSet myDataSet = new DataSet();
            // -1 is returned for an uninitialized database, any type other than SQLite, or an
            // exception raised before the loop finished.
            long ReturnValue = -1;
            try
            {
                // Only the initialization flag is checked here; OpenDataBase is not called,
                // because the SQLite branch below opens its own connection.
                if (_b_WasDataBaseInitialized)
                {
                    #region Database Code
                    try
                    {
                        // Only the SQLite case below fills AvailableSensors; every other case
                        // returns -1 with an empty array.
                        switch (db_DataBaseType)
                        {
                            case DataBaseType.MSAccess:
                                #region Access ODBC
                                try
                                {
                                    // For MSAccess only the state of ODBCConnection is read, so
                                    // the result is -1 with an empty array.
                                    if (ODBCConnection.State == ConnectionState.Open)
                                    {
                                    }
                                }
                                catch (Exception ex)
                                {
                                    StackTrace Stacktrace = new StackTrace(true);
                                    string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                                       "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                                       " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                                    EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                    MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                #endregion
                                break;
                            case DataBaseType.MSSQLServer:
                                #region MS SQL Server
                                // The try block holds no statements, so MSSQLServer returns -1 and
                                // an empty array.
                                try
                                {
                                }
                                catch (Exception ex)
                                {
                                    StackTrace Stacktrace = new StackTrace(true);
                                    string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                                       "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                                       " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                                    EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                    MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                #endregion
                                break;
                            case DataBaseType.MySQL:
                                #region MySQL
                                // MySQL likewise returns -1 and an empty array.
                                try
                                {
                                }
                                catch (Exception ex)
                                {
                                    StackTrace Stacktrace = new StackTrace(true);
                                    string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                                       "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                                       " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                                    EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                    MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                #endregion
                                break;
                            // PostgreSQL leaves the switch at once with -1.
                            case DataBaseType.PostgreSQL:
                                break;
                            case DataBaseType.SQLite:
                                #region SQLite
                                try
                                {
                                    // The separate connection is built from ConnectionString with
                                    // every tab character replaced by a space. It is independent
                                    // of the shared SQLiteConnection field, so reading the list
                                    // neither needs that connection open nor joins its
                                    // transaction.
                                    SQLiteConnection SensorConnection = new SQLiteConnection(ConnectionString.Replace("\t", " "));
                                    // The new adapter is stored in the shared SQLiteDataAdapter
                                    // field. Because the query selects all columns, the loop below
                                    // reads the columns by position 0, 1 and 2, so the column
                                    // order of SensorListe matters.
                                    SQLiteDataAdapter = new SQLiteDataAdapter("SELECT * FROM SensorListe", SensorConnection);
                                    // The handler is attached before Fill so that row errors
                                    // raised during filling reach SQLiteDataAdapter_FillError.
                                    // Each call creates a new adapter, so the handler is attached
                                    // once per adapter.
                                    SQLiteDataAdapter.FillError += new System.Data.FillErrorEventHandler(SQLiteDataAdapter_FillError);
                                    myDataSet = new DataSet();
                                    myDataSet.DataSetName = "SensorListe";
                                    // The connection is opened explicitly. A DataAdapter leaves an
                                    // already open connection open after Fill, so the finally
                                    // block below is what closes it.
                                    SensorConnection.Open();
                                    try
                                    {
                                        SQLiteDataAdapter.Fill(myDataSet, "SensorListe");
                                    }
                                    finally
                                    {
                                        // Close runs whether Fill succeeds or throws. An exception
                                        // from Fill then passes to the catch below with
                                        // AvailableSensors still empty and the result at -1.
                                        SensorConnection.Close();
                                    }
                                    // RecordDeleteCount counts the rows processed, one per
                                    // iteration, and so equals AvailableSensors.Length after the
                                    // loop.
                                    int RecordDeleteCount = 0;
                                    // Tables[0] is the table that Fill created under the name
                                    // SensorListe. With zero rows the loop is skipped and the
                                    // method returns 0 with an empty array.
                                    foreach (DataRow myDataRow in myDataSet.Tables[0].Rows)
                                    {
                                        RecordDeleteCount++;
                                        int intHelpValue;
                                        // Column 1 is converted to Int32 and feeds both the type
                                        // text and the ID number text. A DBNull or non-numeric
                                        // value throws, which ends the loop in the catch below;
                                        // entries already built for earlier rows stay in
                                        // AvailableSensors, but the result remains -1.
                                        intHelpValue = Convert.ToInt32(myDataRow.ItemArray[1]);
                                        string sASCIIHelp = "Adresse";
                                        // The address label is looked up in the XML file under the
                                        // key Adresse for the current SystemLanguage. This lookup
                                        // repeats for every row.
                                        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "Adresse", SystemLanguage.ToString(), out sASCIIHelp);
                                        short shortHelpValue;
                                        // Column 2 is converted to Int16. Values outside
                                        // -32768..32767 raise an OverflowException, which aborts
                                        // the loop in the same way as a bad column 1.
                                        shortHelpValue = Convert.ToInt16(myDataRow.ItemArray[2]);
                                        // Each row copies the array into a new one that is one
                                        // element longer, so the new last slot receives this row's
                                        // text.
                                        Array.Resize(ref AvailableSensors, AvailableSensors.Length + 1);
                                        // GetType writes the type text for the column 1 value into
                                        // the new last slot. The statement below reads that slot
                                        // back and puts the text at the end of the full entry.
                                        EASYBUSFunctions.Functions.GetType(intHelpValue, out AvailableSensors[AvailableSensors.Length - 1]);
                                        string sIndex;
                                        // The SensorIndex label is also read from the XML file for
                                        // the current SystemLanguage, once per row, and gets ": "
                                        // appended.
                                        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "SensorIndex", SystemLanguage.ToString(), out sIndex);
                                        sIndex += ": ";
                                        // Example: a row with columns 3, 1234 and 5 becomes the
                                        // index label, then ": 3 ", then
                                        // GetIDNumberAsString(1234), then " - ", the address
                                        // label, ": 5 - ", and finally the type text that GetType
                                        // produced for 1234.
                                        AvailableSensors[AvailableSensors.Length - 1] = sIndex + myDataRow.ItemArray[0].ToString() + " " +
                                            Conversions.GetIDNumberAsString(intHelpValue) + " - " + sASCIIHelp + ": " + shortHelpValue.ToString() + " - " + AvailableSensors[AvailableSensors.Length - 1];
                                    }
                                    // The count is stored only after every row has been converted,
                                    // so a failure in any row leaves -1.
                                    ReturnValue = RecordDeleteCount;
                                }
                                catch (Exception ex)
                                {
                                    // Failures in opening, filling or converting are logged and
                                    // shown. The array keeps whatever entries were built before
                                    // the failure, and the result stays -1.
                                    StackTrace Stacktrace = new StackTrace(true);
                                    string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                                        "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                                        " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                                    EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                    MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                #endregion
                                break;
                            default:
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Reached only by exceptions that escape the per-case handlers of the
                        // switch.
                        StackTrace Stacktrace = new StackTrace(true);
                        string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                           "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                           " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                        EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                        MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // The outermost catch handles anything thrown outside the switch, including by the
                // initialization check.
                StackTrace Stacktrace = new StackTrace(true);
                string FuncName = "Function: " + Stacktrace.GetFrame(0).GetMethod().ToString() +
                   "in File: " + Stacktrace.GetFrame(0).GetFileName() +
                   " in Line: " + Stacktrace.GetFrame(0).GetFileLineNumber().ToString();

                EventLogging.WriteEventLog(FuncName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                MessageBox.Show(FuncName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // The returned row count matches the length of AvailableSensors on success; for -1 the
            // array may be empty or only partly filled.
            return ReturnValue;
        }
#endregion
    }
}
