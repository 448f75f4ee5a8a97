/*
 * Runs SQL against the backend that db_DataBaseType selects, and reads two values for a module: a
 * stored string from SensorListe and the next number to use in Aufzeichnungen. ExecuteNonQuery
 * sends a statement through ODBC for MSAccess or through System.Data.SQLite, wrapping it in a
 * transaction. The two public readers query through SQLite and call OpenDataBase first;
 * GetModuleHashCode also calls CloseDataBase afterwards. All three methods require
 * _b_WasDataBaseInitialized and share the instance's connection, command, transaction and reader
 * fields, so each call overwrites the objects the previous one left. Every catch writes the
 * exception to the event log, shows it in a modal message box and then falls through to a return
 * value instead of rethrowing.
 */
using System;
using System.Linq;
using System.Text;

using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;

using EASYBUSFunctions;
using ErrorLogging;

using System.Data.Odbc;
using System.Data.SQLite;


namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        /// <summary>
        /// Function to execute a SQL non-select query. (Insert, Update...)
        /// </summary>
        /// <param name="param_str_CommandText">The SQL-Statement.</param>
        /// <returns>0 if successful. ErrorCode if not.</returns>
        private ErrorReport.ProgrammErrors ExecuteNonQuery(String param_str_CommandText)
        {
            // The outer try catches anything thrown outside the per-backend handlers. Such a
            // failure falls through to the final return code below.
            try
            {
                // Without prior initialization nothing is executed, and the method ends at the
                // final return.
                if (_b_WasDataBaseInitialized)
                {
                    // db_DataBaseType picks the provider. The switch has no default, so a value
                    // with no matching case leaves it and reports NO_ERROR_OCCURRED.
                    switch (db_DataBaseType)
                    {
                        case DataBaseType.MSAccess:
                            try
                            {
                                // This method never opens the connection itself, so callers must
                                // have opened it first. When the connection is not open, no
                                // statement runs and the method still returns NO_ERROR_OCCURRED.
                                if (ODBCConnection.State == System.Data.ConnectionState.Open)
                                {
                                    // Wrapping the single statement in a transaction lets the
                                    // catch roll it back, so a statement that fails part way
                                    // leaves the database as it was.
                                    ODBCTransaction = ODBCConnection.BeginTransaction();
                                    // The new command is stored in the shared ODBCCommand field,
                                    // replacing whatever an earlier call left there.
                                    ODBCCommand = new OdbcCommand();
                                    // Attaching the transaction makes the statement part of it, so
                                    // the Commit below and the Rollback in the catch both cover
                                    // it.
                                    ODBCCommand.Transaction = ODBCTransaction;
                                    ODBCCommand.Connection = ODBCConnection;
                                    ODBCCommand.CommandText = param_str_CommandText;
                                    // The affected-row count is discarded. Success is judged only
                                    // by the absence of an exception, so an UPDATE that matches no
                                    // rows still counts as success.
                                    ODBCCommand.ExecuteNonQuery();
                                    // If Commit throws, control goes to the catch, which rolls
                                    // back.
                                    ODBCTransaction.Commit();
                                }
                            }
                            catch (Exception ex)
                            {
                                // Rollback runs only when a transaction object exists and still
                                // reports a connection. The field is then disposed and set to
                                // null, so a later call starts from a clean field.
                                if (ODBCTransaction != null && ODBCTransaction.Connection != null)
                                {
                                    ODBCTransaction.Rollback();
                                    ODBCTransaction.Dispose();
                                    ODBCTransaction = null;
                                }
                                // Passing true makes the StackTrace capture file and line
                                // information where debug symbols are available. Frame 0 is this
                                // method, so the text names ExecuteNonQuery and the line of this
                                // statement, not the line where the exception arose.
                                StackTrace st = new StackTrace(true);
                                String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                //Write Event Log
                                EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                                //Show Message Box
                                MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                // Returning here skips the NO_ERROR_OCCURRED return below. Callers
                                // receive this code for any failure in the ODBC branch, whether it
                                // happened in BeginTransaction, ExecuteNonQuery or Commit.
                                return ErrorReport.ProgrammErrors.UDB_FAILED_TO_SEND_SQL_SELECT_QUERY;
                            }

                            break;

                        case DataBaseType.MSSQLServer:
                            try
                            {
                            }
                            catch (Exception ex)
                            {
                                StackTrace st = new StackTrace(true);
                                String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                //Write Event Log
                                EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                                //Show Message Box
                                MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }

                            break;

                        case DataBaseType.MySQL:
                            try
                            {
                            }
                            catch (Exception ex)
                            {
                                StackTrace st = new StackTrace(true);
                                String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                //Write Event Log
                                EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                                //Show Message Box
                                MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            
                            break;

                        case DataBaseType.PostgreSQL:

                            break;

                        // The SQLite branch follows the same order as the ODBC one: begin, build
                        // and attach the command, execute, commit, and roll back in the catch.
                        case DataBaseType.SQLite:
                            try
                            {
                                // The same precondition applies here: the SQLite connection must
                                // already be open, or the statement is silently skipped.
                                if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                {
                                    SQLiteTransaction = SQLiteConnection.BeginTransaction();
                                    SQLiteCommand = new SQLiteCommand();
                                    SQLiteCommand.Transaction = SQLiteTransaction;
                                    SQLiteCommand.Connection = SQLiteConnection;
                                    SQLiteCommand.CommandText = param_str_CommandText;
                                    // As in the ODBC branch, only an exception marks failure; the
                                    // number of affected rows is ignored.
                                    SQLiteCommand.ExecuteNonQuery();
                                    SQLiteTransaction.Commit();
                                }
                            }
                            catch (Exception ex)
                            {
                                // This cleanup mirrors the ODBC branch. The transaction is rolled
                                // back only while it still reports a connection, and the field is
                                // then cleared.
                                if (SQLiteTransaction != null && SQLiteTransaction.Connection != null)
                                {
                                    SQLiteTransaction.Rollback();
                                    SQLiteTransaction.Dispose();
                                    SQLiteTransaction = null;
                                }
                                StackTrace st = new StackTrace(true);
                                String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                //Write Event Log
                                EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                                //Show Message Box
                                MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                // This is the same code the ODBC branch returns, so callers cannot
                                // tell from the result which backend failed.
                                return ErrorReport.ProgrammErrors.UDB_FAILED_TO_SEND_SQL_SELECT_QUERY;
                            }

                            break;
                    }

                    // Reached after any case that did not return early, including a closed
                    // connection and a backend case with no statement of its own.
                    return ErrorReport.ProgrammErrors.NO_ERROR_OCCURRED;
                }
            }
            catch (Exception ex)
            {
                // This handler catches only exceptions that escape the inner per-backend handlers.
                // After it reports the exception, control continues to the final return.
                StackTrace st = new StackTrace(true);
                String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                //Write Event Log
                EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                //Show Message Box
                MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // Both the uninitialized case and the outer catch end here with
            // UDB_PROC_FAILED_TO_RESET_MODULE_NUMBER.
            return ErrorReport.ProgrammErrors.UDB_PROC_FAILED_TO_RESET_MODULE_NUMBER;
        }

        /// <summary>
        /// Reads column Virtual of the SensorListe row whose "Index" equals the given value into
        /// the out string, and returns an error code. When no row matches, the out string stays
        /// empty and the result is still NO_ERROR_OCCURRED, provided the open and close both
        /// succeed.
        /// </summary>
        public ErrorReport.ProgrammErrors GetModuleHashCode(Int64 param_i64_ModuleIndexInDatabase, out String out_str_ModuleHashCode)
        {
            // An out parameter must be assigned on every path. Starting empty means the caller
            // gets an empty string on any failure and when no row matches.
            out_str_ModuleHashCode = "";
            // This value survives only when the database was not initialized or OpenDataBase
            // throws. Otherwise it is replaced by OpenDataBase's result.
            ErrorReport.ProgrammErrors pe_Return = ErrorReport.ProgrammErrors.UDB_FAILED_TO_GET_ACTUAL_RECORD_INDEX_FROM_DATABASE;

            try
            {
                if (_b_WasDataBaseInitialized)
                {
                    // OpenDataBase opens the connection for this call. When it fails, its error
                    // code is returned as is, and CloseDataBase is not called.
                    pe_Return = OpenDataBase();
                    if (pe_Return == ErrorReport.ProgrammErrors.NO_ERROR_OCCURRED)
                    {
                        try
                        {
                            switch (db_DataBaseType)
                            {
                                case DataBaseType.MSAccess:
                                    try
                                    {

                                        if (ODBCConnection.State == System.Data.ConnectionState.Open)
                                        {
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        StackTrace st = new StackTrace(true);
                                        String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                        //Write Event Log
                                        EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                                        //Show Message Box
                                        MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }

                                    break;

                                case DataBaseType.MSSQLServer:
                                    try
                                    {
                                    }
                                    catch (Exception ex)
                                    {
                                        StackTrace st = new StackTrace(true);
                                        String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                        //Write Event Log
                                        EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                                        //Show Message Box
                                        MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }

                                    break;

                                case DataBaseType.MySQL:
                                    try
                                    {
                                    }
                                    catch (Exception ex)
                                    {
                                        StackTrace st = new StackTrace(true);
                                        String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                        //Write Event Log
                                        EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                                        //Show Message Box
                                        MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }

                                    break;

                                case DataBaseType.PostgreSQL:

                                    break;

                                case DataBaseType.SQLite:
                                    try
                                    {
                                        // The connection checked here is the one OpenDataBase has
                                        // just opened.
                                        if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                        {
                                            SQLiteTransaction = SQLiteConnection.BeginTransaction();
                                            SQLiteTransaction.Commit();
                                            SQLiteCommand = new System.Data.SQLite.SQLiteCommand();
                                            SQLiteCommand.Transaction = SQLiteTransaction;
                                            // The command is bound to the shared SQLiteConnection,
                                            // and the command itself is kept in the shared
                                            // SQLiteCommand field.
                                            SQLiteCommand.Connection = SQLiteConnection;
                                            // The index is an Int64 formatted into the statement
                                            // text. For example, 42 gives SELECT Virtual FROM
                                            // SensorListe WHERE "Index" = 42; The column name is
                                            // double-quoted because INDEX is an SQL keyword.
                                            String str_SQLStatement = "SELECT Virtual FROM SensorListe WHERE \"Index\" = " + param_i64_ModuleIndexInDatabase.ToString() + ";";
                                            SQLiteCommand.CommandText = str_SQLStatement;
                                            try
                                            {
                                                // The reader is stored in the shared
                                                // SQLiteDataReader field. Read moves to the first
                                                // matching row and returns false when there is none,
                                                // which leaves the out string empty.
                                                SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                                if (SQLiteDataReader.Read())
                                                {
                                                    try
                                                    {
                                                        // Only the first row is read. If column 0 cannot be
                                                        // read as a string, the catch below records the
                                                        // failure and the out string keeps its empty value.
                                                        out_str_ModuleHashCode = SQLiteDataReader.GetString(0);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // The select-failure code replaces NO_ERROR_OCCURRED
                                                        // here. Because CloseDataBase only overwrites a
                                                        // success, this code is the one the caller sees.
                                                        pe_Return = ErrorReport.ProgrammErrors.UDB_FAILED_TO_SEND_SQL_SELECT_QUERY;
                                                        StackTrace st = new StackTrace(true);
                                                        String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                        //Write Event Log
                                                        EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                                                        //Show Message Box
                                                        MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                    }
                                                }
                                                // Closing the reader ends the query before
                                                // CloseDataBase runs further down.
                                                SQLiteDataReader.Close();
                                            }
                                            catch (Exception ex)
                                            {
                                                // An exception from ExecuteReader or Read is
                                                // recorded with the same code as a failed GetString,
                                                // so the caller cannot tell the two apart.
                                                pe_Return = ErrorReport.ProgrammErrors.UDB_FAILED_TO_SEND_SQL_SELECT_QUERY;
                                                StackTrace st = new StackTrace(true);
                                                String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                //Write Event Log
                                                EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                                                //Show Message Box
                                                MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // This handler reports failures of the connection check
                                        // and transaction setup for the SQLite branch.
                                        StackTrace st = new StackTrace(true);
                                        String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                        //Write Event Log
                                        EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                                        //Show Message Box
                                        MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            StackTrace st = new StackTrace(true);
                            String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                            //Write Event Log
                            EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                            //Show Message Box
                            MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        // CloseDataBase runs whenever OpenDataBase succeeded, even after a query
                        // failure. The first error wins. For example, if the select fails and the
                        // close also fails, UDB_FAILED_TO_SEND_SQL_SELECT_QUERY is returned; if
                        // the select succeeds and the close fails, the close's code is returned.
                        ErrorReport.ProgrammErrors pe_CloseReturn = CloseDataBase();
                        if (pe_Return == ErrorReport.ProgrammErrors.NO_ERROR_OCCURRED)
                        {
                            pe_Return = pe_CloseReturn;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(true);
                String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                //Write Event Log
                EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                //Show Message Box
                MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // The result is the initial code, OpenDataBase's error, the select-failure code, or
            // the close result, in that order of precedence along the path taken.
            return pe_Return;
        }

        /// <summary>
        /// Gets the actual recording index from the data base.
        /// </summary>
        /// <param name="param_i64_ModulIndexInDatabase">The module's index in the data base.</param>
        /// <returns>-1 in case of failure, 1...x otherwise.</returns>
        public Int64 GetActualRecordIndexFromDatabase(Int64 param_i64_ModulIndexInDatabase)
        {
            // Failure is signalled only through this value. -1 is returned when the database was
            // not initialized, when OpenDataBase fails, or when reading the stored number throws.
            Int64 i64_Return = -1;

            try
            {
                if (_b_WasDataBaseInitialized)
                {
                    // The open result is used only as a gate. Its specific error code is not
                    // passed to the caller, who sees only -1.
                    ErrorReport.ProgrammErrors pe_Returndummy = OpenDataBase();
                    if (pe_Returndummy == ErrorReport.ProgrammErrors.NO_ERROR_OCCURRED)
                    {
                        try
                        {
                            switch (db_DataBaseType)
                            {
                                case DataBaseType.MSAccess:
                                    try
                                    {

                                        if (ODBCConnection.State == System.Data.ConnectionState.Open)
                                        {
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        StackTrace st = new StackTrace(true);
                                        String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                        //Write Event Log
                                        EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                                        //Show Message Box
                                        MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }

                                    break;

                                case DataBaseType.MSSQLServer:
                                    try
                                    {
                                    }
                                    catch (Exception ex)
                                    {
                                        StackTrace st = new StackTrace(true);
                                        String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                        //Write Event Log
                                        EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                                        //Show Message Box
                                        MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }

                                    break;

                                case DataBaseType.MySQL:
                                    try
                                    {
                                    }
                                    catch (Exception ex)
                                    {
                                        StackTrace st = new StackTrace(true);
                                        String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                        //Write Event Log
                                        EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                                        //Show Message Box
                                        MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }

                                    break;

                                case DataBaseType.PostgreSQL:

                                    break;

                                case DataBaseType.SQLite:
                                    try
                                    {
                                        // The connection checked here is the one OpenDataBase has
                                        // just opened.
                                        if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                        {
                                            // No transaction is attached to this command, so the
                                            // SELECT runs directly on the connection.
                                            SQLiteCommand = new System.Data.SQLite.SQLiteCommand();
                                            SQLiteCommand.Connection = this.SQLiteConnection;
                                            // The subquery finds the largest Aufzeichnung for the
                                            // module, and the outer query returns the row that
                                            // holds it. For example, a module 5 with rows 1, 2 and
                                            // 3 yields the row with 3. With no rows, MAX returns
                                            // NULL, and since Aufzeichnung = NULL matches nothing,
                                            // Read returns false.
                                            String str_SQLStatement = "SELECT Aufzeichnung, StoppZeit FROM Aufzeichnungen WHERE ModulIndex = " + param_i64_ModulIndexInDatabase.ToString() + " AND Aufzeichnung = (SELECT MAX (Aufzeichnung) FROM Aufzeichnungen WHERE ModulIndex = " + param_i64_ModulIndexInDatabase.ToString() + " );";
                                            SQLiteCommand.CommandText = str_SQLStatement;

                                            SQLiteDataReader = SQLiteCommand.ExecuteReader();

                                            // When several rows share the maximum, only the first
                                            // row the reader returns is used.
                                            if (SQLiteDataReader.Read())
                                            {
                                                try
                                                {
                                                    // If the value is NULL or cannot be read as an
                                                    // integer, GetInt64 throws before the assignment, so
                                                    // -1 stays the result. Incrementing gives the next
                                                    // number: a stored 3 returns 4. Under C#'s default
                                                    // unchecked arithmetic, a stored Int64.MaxValue
                                                    // would wrap to Int64.MinValue.
                                                    i64_Return = SQLiteDataReader.GetInt64(0);
                                                    i64_Return++;
                                                }
                                                catch (Exception ex)
                                                {
                                                    StackTrace st = new StackTrace(true);
                                                    // Unlike the other handlers, this message leaves out
                                                    // the file name and gives only the method and line.
                                                    String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                    //Write Event Log
                                                    EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                                                    //Show Message Box
                                                    MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                }
                                            }
                                            else
                                            {
                                                // A module with no rows in Aufzeichnungen starts
                                                // numbering at 1.
                                                i64_Return = 1;
                                            }

                                            // The reader is closed after either branch, once the
                                            // value or the default of 1 has been taken.
                                            SQLiteDataReader.Close();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Exceptions from ExecuteReader or Read land here and
                                        // leave the result at -1.
                                        StackTrace st = new StackTrace(true);
                                        String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                        //Write Event Log
                                        EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                                        //Show Message Box
                                        MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }

                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // This handler catches whatever escapes the per-backend handlers. The
                            // result stays at whatever value it held when the exception occurred.
                            StackTrace st = new StackTrace(true);
                            String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                            //Write Event Log
                            EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                            //Show Message Box
                            MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This handler covers failures around the initialization check and OpenDataBase;
                // the result stays -1.
                StackTrace st = new StackTrace(true);
                String str_ExceptionString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                //Write Event Log
                EventLogging.WriteEventLog(str_ExceptionString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);

                //Show Message Box
                MessageBox.Show(str_ExceptionString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // Callers must treat -1 as failure. On success the value is the stored maximum plus
            // one, or 1 when the module has no rows.
            return i64_Return;
        }
    }
}
