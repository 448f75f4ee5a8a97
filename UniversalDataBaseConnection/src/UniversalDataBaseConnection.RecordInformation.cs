/*
 * Reads summary facts about recordings and sensors from the configured database and hands them
 * back through out parameters plus a status code from ErrorReport.ProgrammErrors. Every public
 * method here takes the same path: preset the outputs, require that initialization has happened,
 * call OpenDataBase, then branch on db_DataBaseType, where only the SQLite branch issues queries.
 * Each query replaces the class-level SQLiteCommand and SQLiteDataReader fields, so all the
 * methods share that state instead of using locals. A failure while converting a single result is
 * logged and swallowed. Any other exception is logged, shown in a message box and turned into a
 * failure code specific to the method.
 */
using System;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using ErrorLogging;
using EASYBUSFunctions;

namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        ////////////////////////////////////////////////////////////////////////////////
        // funktionen zum abfragen der datenbank                                      //
        ////////////////////////////////////////////////////////////////////////////////

        public ErrorReport.ProgrammErrors GetAnzahlDerAufzeichnungen(long param_i64_ModuleIndexInDatabase, long param_i64_RecordIndexInDataBase, out long out_i64_AnzahlDerAufzeichnungen)
        {
            // keine aufzeichnung bekannt
            out_i64_AnzahlDerAufzeichnungen = -1;

            // The outer try covers opening the database and running the query; an exception
            // anywhere inside leaves the output at whatever it held when the exception was thrown.
            try
            {
                // Without prior initialization the method skips straight to the failure code at
                // the end, with no logging and no message box.
                if (_b_WasDataBaseInitialized)
                {
                    // OpenDataBase is called on every request; a result other than NoError also
                    // leads to the failure code without any message.
                    ErrorReport.ProgrammErrors err = OpenDataBase();

                    if (err == ErrorReport.ProgrammErrors.NoError)
                    {
                        // Only the SQLite case runs a query; every other database type falls
                        // through to NoError with the output still at -1.
                        switch (db_DataBaseType)
                        {
                            case DataBaseType.MSAccess:
                                // The ODBC connection state is checked but nothing is read, so for
                                // MSAccess the output keeps its preset value.
                                if (ODBCConnection.State == System.Data.ConnectionState.Open)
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
                                // If the SQLite connection is not open, the branch does nothing
                                // and NoError is still returned.
                                if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                {
                                    // wenn der aufzeichnungsindex kleiner 0 ist, dann werden alle aufzeichnungen abgefragt und davon 
                                    // die anzahl ermittelt. Ansonsten ist die aufzeichnung bekannt und muss nicht abgefragt werden.

                                    if (param_i64_RecordIndexInDataBase < 0)
                                    {
                                        // A fresh command is stored in the shared SQLiteCommand
                                        // field, replacing whatever an earlier call left there.
                                        SQLiteCommand = new SQLiteCommand();
                                        SQLiteCommand.Connection = SQLiteConnection;

                                        // Index is wrapped in double quotes so SQLite treats it as
                                        // a column name rather than the INDEX keyword. Example:
                                        // module 7 gives SELECT COUNT ("Index") FROM
                                        // Aufzeichnungen WHERE ModulIndex = 7, and a module
                                        // without recordings yields 0, not -1.
                                        string buf_string = "SELECT COUNT (\"Index\") FROM Aufzeichnungen WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString();

                                        SQLiteCommand.CommandText = buf_string;

                                        // The reader is also kept in a shared field, and the next
                                        // query in this class overwrites it.
                                        SQLiteDataReader = SQLiteCommand.ExecuteReader();

                                        // COUNT returns exactly one row even when no rows match,
                                        // so Read normally succeeds here.
                                        if (SQLiteDataReader.Read())
                                        {
                                            try
                                            {
                                                // The count is read as a 64-bit integer straight
                                                // into the output.
                                                out_i64_AnzahlDerAufzeichnungen = SQLiteDataReader.GetInt64(0);
                                            }
                                            catch (Exception exception)
                                            {
                                                // falls ein fehler auftritt erfolgt eine entsprechende zuweisung
                                                // mit hilfe der stackframes wird die methode ermittelt
                                                StackTrace st_Trace = new StackTrace(true);

                                                // GetFrame(0) is the frame of this method, so the
                                                // log names it; the line number comes from debugging
                                                // symbols and is 0 when they are absent.
                                                string str_Message = "Function: " + st_Trace.GetFrame(0).GetMethod().ToString();
                                                str_Message += " in Line: " + st_Trace.GetFrame(0).GetFileLineNumber();

                                                // This conversion failure is only written to the
                                                // event log. No message box appears, and the method
                                                // still returns NoError with the output at -1.
                                                EventLogging.WriteEventLog(str_Message + " failed...\n", Assembly.GetExecutingAssembly(), exception,
                                                                           EventLogEntryType.Error);
                                            }
                                        }

                                        // The reader is closed after its single row has been
                                        // consumed; an exception earlier in this block jumps to
                                        // the outer catch before this call is reached.
                                        SQLiteDataReader.Close();
                                    }
                                    else
                                    {
                                        // Zero also lands here, so record index 0 reports one
                                        // recording, just like a positive index such as 5.
                                        out_i64_AnzahlDerAufzeichnungen = 1;
                                    }
                                }
                                break;
                        }

                        // Reached for every database type once opening succeeded, whether or not a
                        // value was actually read.
                        return (ErrorReport.ProgrammErrors.NoError);
                    }
                }
            }
            catch (Exception exception)
            {
                // falls ein fehler auftritt erfolgt eine entsprechende zuweisung
                // mit hilfe der stackframes wird die methode ermittelt
                StackTrace st_Trace = new StackTrace(true);

                // The outer report also names the source file; like the line number, this relies
                // on debugging symbols.
                string str_Message = "Function: " + st_Trace.GetFrame(0).GetMethod().ToString();
                str_Message += "in File: " + st_Trace.GetFrame(0).GetFileName();
                str_Message += " in Line: " + st_Trace.GetFrame(0).GetFileLineNumber();

                // The error is logged first and then shown to the user in a blocking message box
                // with the assembly name, message and stack trace.
                EventLogging.WriteEventLog(str_Message + " failed...\n", Assembly.GetExecutingAssembly(), exception, EventLogEntryType.Error);

                MessageBox.Show(str_Message + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + exception.Message.ToString() + "\n" + exception.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // Reached after a caught exception, after a failed OpenDataBase, and when the class
            // was not initialized.
            return (ErrorReport.ProgrammErrors.GetAnzahlDerAufzeichnungenPerRecordIndexFehlgeschlagen);
        } 

        /// <summary>
        /// Counts the rows of Messwerten for a module, optionally restricted to one recording. A
        /// record index must be greater than zero to filter by Aufzeichnung; zero and negative
        /// values both count every measurement of the module. This differs from
        /// GetAnzahlDerAufzeichnungen, where zero counts as a known recording. The output stays -1
        /// when no count is read.
        /// </summary>
        public ErrorReport.ProgrammErrors GetAnzahlDerMesswerte(long param_i64_ModuleIndexInDatabase, long param_i64_RecordIndexInDataBase, out long out_i64_AnzahlDerMesswerte)
        {
            // -1 marks that no count was obtained, since any real count is 0 or more.
            out_i64_AnzahlDerMesswerte = -1;

            try
            {
                if (_b_WasDataBaseInitialized)
                {
                    ErrorReport.ProgrammErrors err = OpenDataBase();

                    if (err == ErrorReport.ProgrammErrors.NoError)
                    {
                        switch (db_DataBaseType)
                        {
                            case DataBaseType.MSAccess:
                                if (ODBCConnection.State == System.Data.ConnectionState.Open)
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
                                // With a closed SQLite connection, no query runs and the preset -1
                                // is returned together with NoError.
                                if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                {
                                    // Unlike the recording count, a query always runs here, so
                                    // every SQLite call replaces the shared command.
                                    SQLiteCommand = new SQLiteCommand();
                                    SQLiteCommand.Connection = SQLiteConnection;

                                    string buf_string;

                                    // die messwerte können auf eine aufzeichnung eingeschränkt werden
                                    if (param_i64_RecordIndexInDataBase > 0)
                                    {
                                        // Example: module 7 and record 3 give SELECT COUNT
                                        // ("Index") FROM Messwerten WHERE ModulIndex = 7 AND
                                        // Aufzeichnung = 3.
                                        buf_string = "SELECT COUNT (\"Index\") FROM Messwerten WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString() + " AND Aufzeichnung = " + param_i64_RecordIndexInDataBase.ToString();                                        
                                    }
                                    else
                                    {
                                        // Module 7 with record index 0 or -1 counts all
                                        // measurements of module 7 across all of its recordings.
                                        buf_string = "SELECT COUNT (\"Index\") FROM Messwerten WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString();                                        
                                    }
                                    
                                    SQLiteCommand.CommandText = buf_string;

                                    SQLiteDataReader = SQLiteCommand.ExecuteReader();

                                    // As with any COUNT, a single row comes back even for a module
                                    // without measurements, giving 0.
                                    if (SQLiteDataReader.Read())
                                    {
                                        try
                                        {
                                            out_i64_AnzahlDerMesswerte = SQLiteDataReader.GetInt64(0);
                                        }
                                        catch (Exception exception)
                                        {
                                            // falls ein fehler auftritt erfolgt eine entsprechende zuweisung
                                            // mit hilfe der stackframes wird die methode ermittelt
                                            StackTrace st_Trace = new StackTrace(true);

                                            string str_Message = "Function: " + st_Trace.GetFrame(0).GetMethod().ToString();
                                            str_Message += " in Line: " + st_Trace.GetFrame(0).GetFileLineNumber();

                                            // Logged without a message box; the method goes on to
                                            // close the reader and return NoError with the output
                                            // at -1.
                                            EventLogging.WriteEventLog(str_Message + " failed...\n", Assembly.GetExecutingAssembly(), exception,
                                                                       EventLogEntryType.Error);
                                        }
                                    }

                                    SQLiteDataReader.Close();
                                }
                                break;
                        }
                        // Returned for every database type once opening succeeded, including the
                        // types that read nothing.
                        return (ErrorReport.ProgrammErrors.NoError);
                    }
                }
            }
            catch (Exception exception)
            {
                // falls ein fehler auftritt erfolgt eine entsprechende zuweisung
                // mit hilfe der stackframes wird die methode ermittelt
                StackTrace st_Trace = new StackTrace(true);

                string str_Message = "Function: " + st_Trace.GetFrame(0).GetMethod().ToString();
                str_Message += "in File: " + st_Trace.GetFrame(0).GetFileName();
                str_Message += " in Line: " + st_Trace.GetFrame(0).GetFileLineNumber();

                EventLogging.WriteEventLog(str_Message + " failed...\n", Assembly.GetExecutingAssembly(), exception,
                                           EventLogEntryType.Error);
                
                MessageBox.Show(str_Message + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + exception.Message.ToString() + "\n" + exception.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // Failure code for this method, returned after an exception, a failed open, or missing
            // initialization.
            return (ErrorReport.ProgrammErrors.GetAnzahlDerMesswerteInRecordingFehlgeschlagen);
        }



        /// <summary>
        /// Finds the earliest Zeit value in Messwerten for a module, restricted to one recording
        /// when the record index is above zero. The result goes into the out DateTime. If nothing
        /// could be read, it holds the UTC time of the call, which looks like an ordinary timestamp
        /// to the caller.
        /// </summary>
        public ErrorReport.ProgrammErrors GetStartZeit(long param_i64_ModuleIndexInDatabase, long param_i64_RecordIndexInDataBase, out DateTime out_dt_ErsterMesswert)
        {
            // The default is the current UTC time instead of a distinct marker value such as
            // DateTime.MinValue.
            out_dt_ErsterMesswert = DateTime.UtcNow;

            try
            {
                if (_b_WasDataBaseInitialized)
                {
                    // As in the counting methods, a failed open returns the failure code without
                    // logging.
                    ErrorReport.ProgrammErrors err = OpenDataBase();

                    if (err == ErrorReport.ProgrammErrors.NoError)
                    {
                        switch (db_DataBaseType)
                        {
                            case DataBaseType.MSAccess:
                                if (ODBCConnection.State == System.Data.ConnectionState.Open)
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
                                if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                {
                                    // Each call builds a new command in the shared field before
                                    // choosing the query text.
                                    SQLiteCommand = new SQLiteCommand();
                                    SQLiteCommand.Connection = SQLiteConnection;

                                    string buf_string;

                                    // wenn der index größer null ist, dann ist die aufzeichnung bekannt und es wird nur auf diese eingegangen
                                    if (param_i64_RecordIndexInDataBase > 0)
                                    {
                                        // Example: module 7 and record 3 give SELECT MIN (Zeit)
                                        // FROM Messwerten WHERE ModulIndex = 7 AND Aufzeichnung =
                                        // 3; record 0 or -1 would drop the Aufzeichnung condition.
                                        buf_string = "SELECT MIN (Zeit) FROM Messwerten WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString() + " AND Aufzeichnung = " + param_i64_RecordIndexInDataBase.ToString();
                                    }
                                    else
                                    {
                                        buf_string = "SELECT MIN (Zeit) FROM Messwerten WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString();
                                    }

                                    SQLiteCommand.CommandText = buf_string;

                                    SQLiteDataReader = SQLiteCommand.ExecuteReader();

                                    // MIN returns one row even when no measurement matches, and
                                    // the value in that row is then NULL.
                                    if (SQLiteDataReader.Read())
                                    {
                                        try
                                        {
                                            // The SQLite provider converts the stored Zeit into a
                                            // DateTime. If that throws, which can happen when the
                                            // aggregate is NULL, the catch logs it and the UTC
                                            // default stays.
                                            out_dt_ErsterMesswert = SQLiteDataReader.GetDateTime(0);
                                        }
                                        catch (Exception exception)
                                        {
                                            // falls ein fehler auftritt erfolgt eine entsprechende zuweisung
                                            // mit hilfe der stackframes wird die methode ermittelt
                                            StackTrace st_Trace = new StackTrace(true);

                                            string str_Message = "Function: " + st_Trace.GetFrame(0).GetMethod().ToString();
                                            str_Message += " in Line: " + st_Trace.GetFrame(0).GetFileLineNumber();

                                            // Only logged; the caller receives NoError and the
                                            // default time.
                                            EventLogging.WriteEventLog(str_Message + " failed...\n", Assembly.GetExecutingAssembly(), exception,
                                                                       EventLogEntryType.Error);
                                        }
                                    }

                                    // Closed on the normal path before the method returns NoError.
                                    SQLiteDataReader.Close();
                                }
                                break;
                        }
                        return (ErrorReport.ProgrammErrors.NoError);
                    }
                }
            }
            catch (Exception exception)
            {
                // falls ein fehler auftritt erfolgt eine entsprechende zuweisung
                // mit hilfe der stackframes wird die methode ermittelt
                StackTrace st_Trace = new StackTrace(true);

                string str_Message = "Function: " + st_Trace.GetFrame(0).GetMethod().ToString();
                str_Message += "in File: " + st_Trace.GetFrame(0).GetFileName();
                str_Message += " in Line: " + st_Trace.GetFrame(0).GetFileLineNumber();

                EventLogging.WriteEventLog(str_Message + " failed...\n", Assembly.GetExecutingAssembly(), exception,
                                           EventLogEntryType.Error);
                
                MessageBox.Show(str_Message + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + exception.Message.ToString() + "\n" + exception.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // Failure code for this method, returned on the same three paths as in the other
            // queries.
            return (ErrorReport.ProgrammErrors.GetStartZeitInRecordingFehlgeschlagen);
        }



        /// <summary>
        /// Works like GetStartZeit but uses MAX, so it yields the latest Zeit of the module or of
        /// one recording. The same UTC default stands in when nothing is read.
        /// </summary>
        public ErrorReport.ProgrammErrors GetStoppZeit(long param_i64_ModuleIndexInDatabase, long param_i64_RecordIndexInDataBase, out DateTime out_dt_LetzterMesswert)
        {
            // Same default as the start time: the moment of the call in UTC.
            out_dt_LetzterMesswert = DateTime.UtcNow;

            try
            {
                if (_b_WasDataBaseInitialized)
                {
                    ErrorReport.ProgrammErrors err = OpenDataBase();

                    if (err == ErrorReport.ProgrammErrors.NoError)
                    {
                        switch (db_DataBaseType)
                        {
                            case DataBaseType.MSAccess:
                                if (ODBCConnection.State == System.Data.ConnectionState.Open)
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
                                if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                {
                                    // A new command replaces the shared field, as in every query
                                    // method of this class.
                                    SQLiteCommand = new SQLiteCommand();
                                    SQLiteCommand.Connection = SQLiteConnection;

                                    string buf_string;
                                    // wenn der index größer null ist, dann ist die aufzeichnung bekannt und es wird nur auf diese eingegangen
                                    if (param_i64_RecordIndexInDataBase > 0)
                                    {
                                        // Example: module 7 and record 3 give SELECT MAX (Zeit)
                                        // FROM Messwerten WHERE ModulIndex = 7 AND Aufzeichnung =
                                        // 3.
                                        buf_string = "SELECT MAX (Zeit) FROM Messwerten WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString() + " AND Aufzeichnung = " + param_i64_RecordIndexInDataBase.ToString();
                                    }
                                    else
                                    {
                                        // Any record index of zero or below takes the latest time
                                        // over all recordings of the module.
                                        buf_string = "SELECT MAX (Zeit) FROM Messwerten WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString();
                                    }

                                    SQLiteCommand.CommandText = buf_string;
                                    SQLiteDataReader = SQLiteCommand.ExecuteReader();

                                    // One row comes back even without matching rows; its value is
                                    // then NULL.
                                    if (SQLiteDataReader.Read())
                                    {
                                        try
                                        {
                                            // A conversion that throws is caught below, and the
                                            // output keeps the UTC default.
                                            out_dt_LetzterMesswert = SQLiteDataReader.GetDateTime(0);
                                        }
                                        catch (Exception exception)
                                        {
                                            // falls ein fehler auftritt erfolgt eine entsprechende zuweisung
                                            // mit hilfe der stackframes wird die methode ermittelt
                                            StackTrace st_Trace = new StackTrace(true);

                                            string str_Message = "Function: " + st_Trace.GetFrame(0).GetMethod().ToString();
                                            str_Message += " in Line: " + st_Trace.GetFrame(0).GetFileLineNumber();

                                            EventLogging.WriteEventLog(str_Message + " failed...\n", Assembly.GetExecutingAssembly(), exception,
                                                                       EventLogEntryType.Error);
                                        }
                                    }

                                    // The reader is released before the method returns.
                                    SQLiteDataReader.Close();
                                }
                                break;
                        }
                        return (ErrorReport.ProgrammErrors.NoError);
                    }
                }
            }
            catch (Exception exception)
            {
                // falls ein fehler auftritt erfolgt eine entsprechende zuweisung
                // mit hilfe der stackframes wird die methode ermittelt
                StackTrace st_Trace = new StackTrace(true);

                string str_Message = "Function: " + st_Trace.GetFrame(0).GetMethod().ToString();
                str_Message += "in File: " + st_Trace.GetFrame(0).GetFileName();
                str_Message += " in Line: " + st_Trace.GetFrame(0).GetFileLineNumber();

                EventLogging.WriteEventLog(str_Message + " failed...\n", Assembly.GetExecutingAssembly(), exception,
                                           EventLogEntryType.Error);
                
                MessageBox.Show(str_Message + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + exception.Message.ToString() + "\n" + exception.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // Failure code for this method, returned after an exception, a failed open, or missing
            // initialization.
            return (ErrorReport.ProgrammErrors.GetStoppZeitInRecordingFehlgeschlagen);
        }



        /// <summary>
        /// Gathers in one call what the four methods above return separately: the recording count,
        /// the measurement count, and the earliest and latest Zeit. It first counts recordings, or
        /// assumes 1 for a known record index. Then, unless that count is 0, it counts
        /// measurements, reads MAX and reads MIN. Filtering follows the same rules as the single
        /// methods, so zero counts as a known recording but does not restrict the measurement
        /// queries.
        /// </summary>
        public ErrorReport.ProgrammErrors GetRecordInformation(long param_i64_ModuleIndexInDatabase, long param_i64_RecordIndexInDataBase, out long out_i64_AnzahlDerAufzeichnungen, out long out_i64_AnzahlDerMesswerte,
                                                               out DateTime out_dt_ErsterMesswert, out DateTime out_dt_LetzterMesswert)
        {
            // keine aufzeichnung bekannt
            out_i64_AnzahlDerAufzeichnungen = -1;
            // -1 for both counts marks values that were never read.
            out_i64_AnzahlDerMesswerte = -1;
            // Both times default to the current UTC time and keep it when their query is skipped
            // or fails to convert.
            out_dt_ErsterMesswert = DateTime.UtcNow;
            out_dt_LetzterMesswert = DateTime.UtcNow;

            // An exception partway through leaves the outputs already filled and the rest at their
            // defaults, but the method returns the failure code.
            try
            {
                if (_b_WasDataBaseInitialized)
                {
                    ErrorReport.ProgrammErrors err = OpenDataBase();

                    if (err == ErrorReport.ProgrammErrors.NoError)
                    {
                        switch (db_DataBaseType)
                        {
                            case DataBaseType.MSAccess:
                                if (ODBCConnection.State == System.Data.ConnectionState.Open)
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
                                if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                {
                                    // One string is reused for all four queries, and each
                                    // assignment replaces the previous text.
                                    string buf_string;
                                    // wenn der aufzeichnungsindex kleiner 0 ist, dann werden alle aufzeichnungen abgefragt und davon 
                                    // die anzahl ermittelt. Ansonsten ist die aufzeichnung bekannt und muss nicht abgefragt werden.
                                    if (param_i64_RecordIndexInDataBase < 0)
                                    {
                                        SQLiteCommand = new SQLiteCommand();
                                        SQLiteCommand.Connection = SQLiteConnection;

                                        // Runs only for a negative record index, counting every
                                        // recording of the module.
                                        buf_string = "SELECT COUNT (\"Index\") FROM Aufzeichnungen WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString();

                                        SQLiteCommand.CommandText = buf_string;

                                        SQLiteDataReader = SQLiteCommand.ExecuteReader();

                                        if (SQLiteDataReader.Read())
                                        {
                                            try
                                            {
                                                // A conversion failure leaves the count at -1 and is
                                                // only logged.
                                                out_i64_AnzahlDerAufzeichnungen = SQLiteDataReader.GetInt64(0); 
                                            }
                                            catch (Exception exception)
                                            {
                                                // falls ein fehler auftritt erfolgt eine entsprechende zuweisung
                                                // mit hilfe der stackframes wird die methode ermittelt
                                                StackTrace st_Trace = new StackTrace(true);

                                                string str_Message = "Function: " + st_Trace.GetFrame(0).GetMethod().ToString();
                                                str_Message += " in Line: " + st_Trace.GetFrame(0).GetFileLineNumber();

                                                EventLogging.WriteEventLog(str_Message + " failed...\n", Assembly.GetExecutingAssembly(), exception,
                                                                           EventLogEntryType.Error);
                                            }
                                        }

                                        SQLiteDataReader.Close();
                                    }
                                    else
                                    {
                                        // A record index of zero or above skips the count query
                                        // and assumes one recording.
                                        out_i64_AnzahlDerAufzeichnungen = 1;
                                    }


                                    // A count of 0 means the module has no recordings, so the
                                    // other three queries are skipped. Example: record -1 on a
                                    // module without recordings gives count 0, measurement count
                                    // -1, and both times at the call's UTC time. The preset -1
                                    // also passes this test, so a count that failed to convert
                                    // does not stop the later queries.
                                    if (out_i64_AnzahlDerAufzeichnungen != 0)
                                    {
                                        // Each query gets its own command, and the previous one in
                                        // the field is simply replaced.
                                        SQLiteCommand = new SQLiteCommand();
                                        SQLiteCommand.Connection = SQLiteConnection;

                                        // die messwerte können auf eine aufzeichnung eingeschränkt werden
                                        if (param_i64_RecordIndexInDataBase > 0)
                                        {
                                            // Example: module 7 and record 3 count only the rows
                                            // of recording 3.
                                            buf_string = "SELECT COUNT (\"Index\") FROM Messwerten WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString() + " AND Aufzeichnung = " + param_i64_RecordIndexInDataBase.ToString();                                           
                                        }
                                        else
                                        {
                                            // Zero or a negative record index counts the
                                            // measurements of every recording of the module.
                                            buf_string = "SELECT COUNT (\"Index\") FROM Messwerten WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString();                                            
                                        }
                                        
                                        SQLiteCommand.CommandText = buf_string;

                                        SQLiteDataReader = SQLiteCommand.ExecuteReader();

                                        if (SQLiteDataReader.Read())
                                        {
                                            try
                                            {
                                                out_i64_AnzahlDerMesswerte = SQLiteDataReader.GetInt64(0); 
                                            }
                                            catch (Exception exception)
                                            {
                                                // falls ein fehler auftritt erfolgt eine entsprechende zuweisung
                                                // mit hilfe der stackframes wird die methode ermittelt
                                                StackTrace st_Trace = new StackTrace(true);

                                                string str_Message = "Function: " + st_Trace.GetFrame(0).GetMethod().ToString();
                                                str_Message += " in Line: " + st_Trace.GetFrame(0).GetFileLineNumber();

                                                EventLogging.WriteEventLog(str_Message + " failed...\n", Assembly.GetExecutingAssembly(), exception,
                                                                           EventLogEntryType.Error);
                                            }
                                        }

                                        // The count reader is closed before the next command runs
                                        // on the same connection.
                                        SQLiteDataReader.Close();

                                        SQLiteCommand = new SQLiteCommand();
                                        SQLiteCommand.Connection = SQLiteConnection;

                                        // wenn der index größer null ist, dann ist die aufzeichnung bekannt und es wird nur auf diese eingegangen
                                        if (param_i64_RecordIndexInDataBase > 0)
                                        {
                                            // The latest time is read before the earliest here,
                                            // the reverse of the single methods; the two results
                                            // do not depend on each other.
                                            buf_string = "SELECT MAX (Zeit) FROM Messwerten WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString() + " AND Aufzeichnung = " + param_i64_RecordIndexInDataBase.ToString();
                                        }
                                        else
                                        {
                                            buf_string = "SELECT MAX (Zeit) FROM Messwerten WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString();
                                        }

                                        SQLiteCommand.CommandText = buf_string;
                                        SQLiteDataReader = SQLiteCommand.ExecuteReader();

                                        if (SQLiteDataReader.Read())
                                        {
                                            try
                                            {
                                                // If converting the MAX result throws, the latest
                                                // time keeps its UTC default.
                                                out_dt_LetzterMesswert = SQLiteDataReader.GetDateTime(0); 
                                            }
                                            catch (Exception exception)
                                            {
                                                // falls ein fehler auftritt erfolgt eine entsprechende zuweisung
                                                // mit hilfe der stackframes wird die methode ermittelt
                                                StackTrace st_Trace = new StackTrace(true);

                                                string str_Message = "Function: " + st_Trace.GetFrame(0).GetMethod().ToString();
                                                str_Message += " in Line: " + st_Trace.GetFrame(0).GetFileLineNumber();

                                                EventLogging.WriteEventLog(str_Message + " failed...\n", Assembly.GetExecutingAssembly(), exception,
                                                                           EventLogEntryType.Error);
                                            }
                                        }

                                        // The MAX reader is closed before the MIN query starts.
                                        SQLiteDataReader.Close();

                                        SQLiteCommand = new SQLiteCommand();
                                        SQLiteCommand.Connection = SQLiteConnection;

                                        // wenn der index größer null ist, dann ist die aufzeichnung bekannt und es wird nur auf diese eingegangen
                                        if (param_i64_RecordIndexInDataBase > 0)
                                        {
                                            // The same filter as the MAX query, so both times come
                                            // from the same set of rows.
                                            buf_string = "SELECT MIN (Zeit) FROM Messwerten WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString() + " AND Aufzeichnung = " + param_i64_RecordIndexInDataBase.ToString();
                                        }
                                        else
                                        {
                                            buf_string = "SELECT MIN (Zeit) FROM Messwerten WHERE ModulIndex = " + param_i64_ModuleIndexInDatabase.ToString();
                                        }

                                        SQLiteCommand.CommandText = buf_string;

                                        SQLiteDataReader = SQLiteCommand.ExecuteReader();

                                        if (SQLiteDataReader.Read())
                                        {
                                            try
                                            {
                                                // If this conversion throws, the earliest time keeps
                                                // its UTC default.
                                                out_dt_ErsterMesswert = SQLiteDataReader.GetDateTime(0);
                                            }
                                            catch (Exception exception)
                                            {
                                                // falls ein fehler auftritt erfolgt eine entsprechende zuweisung
                                                // mit hilfe der stackframes wird die methode ermittelt
                                                StackTrace st_Trace = new StackTrace(true);

                                                string str_Message = "Function: " + st_Trace.GetFrame(0).GetMethod().ToString();
                                                str_Message += " in Line: " + st_Trace.GetFrame(0).GetFileLineNumber();

                                                EventLogging.WriteEventLog(str_Message + " failed...\n", Assembly.GetExecutingAssembly(), exception,
                                                                           EventLogEntryType.Error);
                                            }
                                        }
                                    }

                                    // This closes the reader of the MIN query. When the block was
                                    // skipped because the count was 0, it refers to the
                                    // record-count reader that was already closed above.
                                    SQLiteDataReader.Close();
                                }
                                break;
                        }
                        // NoError is returned even when some outputs remain at their defaults.
                        return (ErrorReport.ProgrammErrors.NoError);
                    }
                }
            }
            catch (Exception exception)
            {
                // falls ein fehler auftritt erfolgt eine entsprechende zuweisung
                // mit hilfe der stackframes wird die methode ermittelt
                StackTrace st_Trace = new StackTrace(true);

                string str_Message = "Function: " + st_Trace.GetFrame(0).GetMethod().ToString();
                str_Message += "in File: " + st_Trace.GetFrame(0).GetFileName();
                str_Message += " in Line: " + st_Trace.GetFrame(0).GetFileLineNumber();

                EventLogging.WriteEventLog(str_Message + " failed...\n", Assembly.GetExecutingAssembly(), exception,
                                           EventLogEntryType.Error);
                
                MessageBox.Show(str_Message + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + exception.Message.ToString() + "\n" + exception.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // Failure code for this method, returned after an exception, a failed open, or missing
            // initialization.
            return (ErrorReport.ProgrammErrors.GetRecordingInfosFehlgeschlagen);
        }



        /// <summary>
        /// Reads the SensorListe row whose Index equals the module index and copies columns 1 to 5
        /// by position into the ID number, address, COM port number, MessArt and MessEinheit. Every
        /// output starts at -1 and keeps that value when no row matches, while the method still
        /// returns NoError. The column reads are not wrapped in their own try, so a conversion
        /// failure reaches the outer catch, shows the message box and returns the failure code.
        /// </summary>
        public ErrorReport.ProgrammErrors GetSensorInformation(long param_i64_ModuleIndexInDatabase, out long out_i64_IDNummer, out int out_i32_Address, out int out_i32_ComPortNumber, out int out_i32_MessArt, out int out_i32_MessEinheit)
        {
            out_i32_Address = -1;
            out_i32_ComPortNumber = -1;
            out_i32_MessArt = -1;
            out_i32_MessEinheit = -1;
            // -1 in every output tells the caller that no sensor row was read.
            out_i64_IDNummer = -1;

            try
            {
                if (_b_WasDataBaseInitialized)
                {
                    ErrorReport.ProgrammErrors err = OpenDataBase();

                    if (err == ErrorReport.ProgrammErrors.NoError)
                    {
                        switch (db_DataBaseType)
                        {
                            case DataBaseType.MSAccess:
                                if (ODBCConnection.State == System.Data.ConnectionState.Open)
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
                                if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                {
                                    SQLiteCommand = new SQLiteCommand();
                                    SQLiteCommand.Connection = SQLiteConnection;

                                    // Because of SELECT *, the ordinals below depend on the column
                                    // order of SensorListe; adding or reordering columns changes
                                    // which value each output receives.
                                    string buf_string = "SELECT * FROM SensorListe WHERE \"Index\" = " + param_i64_ModuleIndexInDatabase.ToString();

                                    SQLiteCommand.CommandText = buf_string;

                                    SQLiteDataReader = SQLiteCommand.ExecuteReader();

                                    // Only the first matching row is used, even if several rows
                                    // share the Index.
                                    if (SQLiteDataReader.Read()) // nur dann, wenn das Modul bekannt ist, erfolgt eine weiterverarbeitung
                                    {
                                        // Column 0 is skipped; the ID number is read as a 64-bit
                                        // integer and the next four columns as 32-bit integers.
                                        out_i64_IDNummer = SQLiteDataReader.GetInt64(1);
                                        out_i32_Address = SQLiteDataReader.GetInt32(2);
                                        out_i32_ComPortNumber = SQLiteDataReader.GetInt32(3);
                                        out_i32_MessArt = SQLiteDataReader.GetInt32(4);
                                        out_i32_MessEinheit = SQLiteDataReader.GetInt32(5);
                                    }

                                    // Closed on the normal path; a failed column read jumps to the
                                    // outer catch before this call.
                                    SQLiteDataReader.Close();
                                }
                                break;
                        }
                        // Returned whether or not the sensor was found, so the caller has to check
                        // the outputs for -1.
                        return (ErrorReport.ProgrammErrors.NoError);
                    }
                }
            }
            catch (Exception exception)
            {
                // falls ein fehler auftritt erfolgt eine entsprechende zuweisung
                // mit hilfe der stackframes wird die methode ermittelt
                StackTrace st_Trace = new StackTrace(true);

                string str_Message = "Function: " + st_Trace.GetFrame(0).GetMethod().ToString();
                str_Message += "in File: " + st_Trace.GetFrame(0).GetFileName();
                str_Message += " in Line: " + st_Trace.GetFrame(0).GetFileLineNumber();

                EventLogging.WriteEventLog(str_Message + " failed...\n", Assembly.GetExecutingAssembly(), exception,
                                           EventLogEntryType.Error);
                
                MessageBox.Show(str_Message + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + exception.Message.ToString() + "\n" + exception.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // Failure code for this method, returned after an exception, a failed open, or missing
            // initialization.
            return (ErrorReport.ProgrammErrors.ReadSensorNameFromSensorInformationDatabaseFehlgeschlagen);
        }
    }
}
