/*
 * Reads stored measurements for an array of module tags into one DataSet, one DataTable per tag,
 * and also fills in each tag's display and alarm settings and its start and stop times. Only the
 * SQLite branch reads data: for each tag it rebuilds a scratch table DummyMesswerte from
 * Messwerten, rewrites times and error rows in it, adds marker rows just outside the data range,
 * reads metadata from SensorListe and Aufzeichnungen, and then copies the scratch table into the
 * DataSet. The connection, command, reader and adapter are class fields that are re-created as the
 * steps go, so each step depends on what the previous step left in them. Errors go to the event
 * log, often also to a message box, and are mostly swallowed. The method returns true only when
 * the whole SQLite loop completes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.Odbc;
using ErrorLogging;
using System.Reflection;
using NeedfulThings;
using System.Diagnostics;
using System.IO;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        /// <summary>
        /// The tag array is changed in place, and the two out arrays are indexed in parallel with
        /// it. The method returns true only from the SQLite success path; every other path ends in
        /// the final return false. Tables already filled before a failure stay in out_DataSet.
        /// </summary>
        public Boolean GetDataSet(ref EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] ref_ModuleTag, out DataSet out_DataSet, out DateTime[] out_dt_StartZeit, out DateTime[] out_dt_StoppZeit)           
        {
            // These out values are assigned before any try, so every exit path has them set. A
            // null tag array throws here, and the exception reaches the caller. Entries the SQLite
            // loop never reaches keep default(DateTime).
            out_dt_StartZeit = new DateTime[ref_ModuleTag.Length];
            out_dt_StoppZeit = new DateTime[ref_ModuleTag.Length];
            out_DataSet = new DataSet();
            try
            {
                // When the database was not initialized, nothing below runs and the caller gets
                // false, an empty DataSet and default times.
                if (_b_WasDataBaseInitialized)
                {
                    try
                    {
                        // A database type with no case here skips the switch and returns false.
                        switch (db_DataBaseType)
                        {
                            case DataBaseType.MSAccess:
                                #region MS Access Code
                                try
                                {
                                    // This branch only checks the ODBC connection state and reads
                                    // no rows, so it ends at the final return false with an empty
                                    // DataSet.
                                    if (ODBCConnection.State == ConnectionState.Open)
                                    {
                                    }
                                }
                                catch (Exception ExceptionResult)
                                {
                                    // Frame 0 of a new StackTrace is GetDataSet itself. The
                                    // message therefore names this method and the line where the
                                    // StackTrace is built, not the line that threw. The file name
                                    // and line number come out empty or 0 when no debug symbols
                                    // are present. Every catch block below builds its message the
                                    // same way.
                                    StackTrace st = new StackTrace(true);
                                    string s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                        "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                    MessageBox.Show(s + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" +
                                        ExceptionResult.Message + "\n" + ExceptionResult.StackTrace, "Error Message",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
#endregion
                                break;
                            // The try blocks of this branch, MySQL and PostgreSQL hold no
                            // statements, so each one reaches break and the method returns false
                            // with an empty DataSet.
                            case DataBaseType.MSSQLServer:
                                #region MSSQLServer
                                try
                                {

                                }
                                catch (Exception ExceptionResult)
                                {
                                    StackTrace st = new StackTrace(true);
                                    string s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                        "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                    MessageBox.Show(s + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" +
                                        ExceptionResult.Message + "\n" + ExceptionResult.StackTrace, "Error Message",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                #endregion
                                break;
                            // Like the MSSQLServer case, this case reads nothing and leads to
                            // return false.
                            case DataBaseType.MySQL:
                                #region MySQL
                                try
                                {

                                }
                                catch (Exception ExceptionResult)
                                {
                                    StackTrace st = new StackTrace(true);
                                    string s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                        "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                    MessageBox.Show(s + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" +
                                        ExceptionResult.Message + "\n" + ExceptionResult.StackTrace, "Error Message",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                #endregion
                                break;
                            // Like the MSSQLServer case, this case reads nothing and leads to
                            // return false.
                            case DataBaseType.PostgreSQL:
                                #region PostgreSQL
                                try
                                {
                                    
                                }
                                catch (Exception ExceptionResult)
                                {
                                    StackTrace st = new StackTrace(true);
                                    string s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                        "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                    MessageBox.Show(s + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" +
                                        ExceptionResult.Message + "\n" + ExceptionResult.StackTrace, "Error Message",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
#endregion
                                break;
                            case DataBaseType.SQLite:
                                #region SQLite
                                try
                                {
                                    try
                                    {

                                        // Tabs in the connection string are turned into spaces
                                        // before it is parsed. A fresh connection is made on every
                                        // call and closed on both exits of the inner try. If the
                                        // constructor or Open throws, the outer SQLite catch
                                        // reports it without closing, and the method returns
                                        // false.
                                        SQLiteConnection = new SQLiteConnection(ConnectionString.Replace("\t", " "));
                                        SQLiteConnection.Open();
                                        // If Open returns without the state being Open, the loop
                                        // is skipped and the connection is closed. The method then
                                        // returns true with an empty DataSet.
                                        if (SQLiteConnection.State == ConnectionState.Open)
                                        {
                                            SQLiteCommand = new SQLiteCommand();
                                            SQLiteCommand.Connection = SQLiteConnection;

                                            #region Querry for Channels with individual Start/Stopp Time
                                            String s;
                                            // Each pass handles one tag from start to finish,
                                            // including its own scratch table. The counter is a
                                            // short, so past 32767 tags it wraps negative. The
                                            // array access then throws, and the inner catch turns
                                            // that into false.
                                            for (short i = 0; i < ref_ModuleTag.Length; i++)
                                            {
                                                // These placeholder times survive only when
                                                // Aufzeichnungen has no row for the tag. For a call
                                                // at 12:00 UTC they are 11:58 and 11:59.
                                                out_dt_StartZeit[i] = DateTime.UtcNow.AddMinutes(-2);
                                                out_dt_StoppZeit[i] = DateTime.UtcNow.AddMinutes(-1);
                                                DateTime dt_LastZeit;
                                                Boolean b_LastZeitFound;
                                                DateTime dt_FirstZeit;
                                                Boolean b_FirstZeitFound;
                                                string s_TableName;

                                                #region Create DummyMesswerte
                                                // The scratch table is dropped and then recreated so
                                                // that each tag starts with an empty table and never
                                                // sees the rows of the previous tag. A failed DROP,
                                                // such as when the table does not exist yet, is only
                                                // logged. The CREATE in finally runs either way. If
                                                // the CREATE throws, the inner catch ends the method
                                                // with false.
                                                try
                                                {
                                                    try
                                                    {
                                                        if (SQLiteConnection.State == ConnectionState.Open)
                                                        {
                                                            SQLiteCommand = new SQLiteCommand();
                                                            SQLiteCommand.Connection = SQLiteConnection;
                                                            s = "DROP TABLE DummyMesswerte";
                                                            SQLiteCommand.CommandText = s;
                                                            SQLiteCommand.ExecuteNonQuery();
                                                        }
                                                    }
                                                    catch (Exception ExceptionResult)
                                                    {
                                                        StackTrace st = new StackTrace(true);
                                                        s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                                            " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                        EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                                    }
                                                }
                                                finally
                                                {
                                                    if (SQLiteConnection.State == ConnectionState.Open)
                                                    {
                                                        SQLiteCommand = new SQLiteCommand();
                                                        SQLiteCommand.Connection = SQLiteConnection;
                                                        // SELECT * is used for the adapter further down, so
                                                        // this column order becomes the column order of
                                                        // every DataTable produced.
                                                        s = "CREATE TABLE DummyMesswerte ( Zeit DATETIME, Messwert FLOAT, SystemStatus INTEGER, FehlerCode INTEGER )";
                                                        SQLiteCommand.CommandText = s;
                                                        SQLiteCommand.ExecuteNonQuery();
                                                    }
                                                }
                                                #endregion

                                                // This runs on the command built for CREATE TABLE.
                                                // It copies only the rows of this tag's module and
                                                // recording index, with FloatValue stored as
                                                // Messwert. If nothing matches, the scratch table
                                                // stays empty.
                                                s = "INSERT INTO DummyMesswerte ( Zeit, Messwert, FehlerCode, SystemStatus) SELECT Zeit, FloatValue, FehlerCode, SystemStatus FROM Messwerten "
                                                            + "WHERE ModulIndex = @ModulIndex AND Aufzeichnung = @Aufzeichnung";
                                                SQLiteCommand.CommandText = s;
                                                SQLiteCommand.Parameters.AddWithValue("@ModulIndex", ref_ModuleTag[i].ModuleProperties.ModuleIndexInDatabase);
                                                SQLiteCommand.Parameters.AddWithValue("@Aufzeichnung", ref_ModuleTag[i].ModuleProperties.AufzeichnungsIndexInDatabase);
                                                SQLiteCommand.ExecuteNonQuery();

                                                try
                                                {
                                                    // SQLite's datetime() reads Zeit as UTC. With
                                                    // 'localtime' it gives the local clock time. REPLACE
                                                    // swaps the "YYYY-MM-DD HH:MM:SS" part of the stored
                                                    // text for its local form and keeps any trailing
                                                    // fraction. In a zone one hour ahead, "…
                                                    // 12:00:00.250" becomes "… 13:00:00.250". Text
                                                    // stored in another layout does not contain the
                                                    // datetime() output, so it stays unchanged.
                                                    s = "UPDATE DummyMesswerte SET Zeit = REPLACE(CAST(Zeit AS varchar), CAST(datetime(Zeit) AS varchar), CAST(datetime(Zeit, 'localtime') AS varchar))";
                                                    SQLiteCommand.CommandText = s;
                                                    SQLiteCommand.ExecuteNonQuery();
                                                }
                                                catch (Exception ExceptionResult)
                                                {
                                                    StackTrace st = new StackTrace(true);
                                                    s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                                        " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                    EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                                    MessageBox.Show(s + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" +
                                                        ExceptionResult.Message + "\n" + ExceptionResult.StackTrace, "Error Message",
                                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                }

                                                // A new command is made here, so the parameters
                                                // bound for the INSERT above are not carried along.
                                                SQLiteCommand = new SQLiteCommand();
                                                SQLiteCommand.Connection = SQLiteConnection;
                                                // This must run before the next UPDATE. It saves the
                                                // real Messwert of rows with FehlerCode -36 into
                                                // SystemStatus. If the order were swapped, those
                                                // rows would store the fill value instead.
                                                s = "UPDATE DummyMesswerte SET SystemStatus = Messwert WHERE FehlerCode = -36";
                                                SQLiteCommand.CommandText = s;
                                                SQLiteCommand.ExecuteNonQuery();

                                                SQLiteCommand = new SQLiteCommand();
                                                SQLiteCommand.Connection = SQLiteConnection;
                                                // Every row with a negative FehlerCode has its
                                                // measured value replaced by -999999.999999, the
                                                // same value the marker rows below carry.
                                                s = "UPDATE DummyMesswerte SET Messwert = -999999.999999 WHERE FehlerCode < 0";
                                                SQLiteCommand.CommandText = s;
                                                SQLiteCommand.ExecuteNonQuery();

                                                SQLiteCommand = new SQLiteCommand();
                                                // UtcNow stays as the last time when no maximum can
                                                // be read.
                                                dt_LastZeit = DateTime.UtcNow;
                                                SQLiteCommand.Connection = SQLiteConnection;
                                                s = "SELECT MAX(Zeit) FROM DummyMesswerte ";
                                                SQLiteCommand.CommandText = s;
                                                SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                                b_LastZeitFound = false;
                                                // MAX over an empty table still returns one row
                                                // holding NULL. Its DBNull value gives an empty
                                                // string, so the found flag stays false.
                                                if (SQLiteDataReader.Read())
                                                {
                                                    try
                                                    {
                                                        try
                                                        {
                                                            // GetDateTime parses the stored value. If parsing
                                                            // fails, a box is shown, the flag stays false and
                                                            // dt_LastZeit keeps UtcNow.
                                                            if (SQLiteDataReader.GetValue(0).ToString() != "")
                                                            {
                                                                // The last marker sits 5 seconds after the newest
                                                                // row: a maximum of 10:30:00 gives 10:30:05.
                                                                dt_LastZeit = SQLiteDataReader.GetDateTime(0).AddSeconds(5);
                                                                b_LastZeitFound = true;
                                                            }
                                                        }
                                                        catch (Exception ExceptionResult)
                                                        {
                                                            StackTrace st = new StackTrace(true);
                                                            s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                                                " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                            EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                                            MessageBox.Show(s + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" +
                                                                ExceptionResult.Message + "\n" + ExceptionResult.StackTrace, "Error Message",
                                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        // The reader is closed before the next ExecuteReader
                                                        // on the same connection.
                                                        SQLiteDataReader.Close();
                                                    }
                                                }

                                                SQLiteCommand = new SQLiteCommand();
                                                // UtcNow stays as the first time when no minimum can
                                                // be read.
                                                dt_FirstZeit = DateTime.UtcNow;
                                                SQLiteCommand.Connection = SQLiteConnection;
                                                s = "SELECT MIN(Zeit) FROM DummyMesswerte ";
                                                SQLiteCommand.CommandText = s;
                                                SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                                b_FirstZeitFound = false;
                                                // The checks work as for MAX: NULL from an empty
                                                // table or a failed parse leaves the flag false.
                                                if (SQLiteDataReader.Read())
                                                {
                                                    try
                                                    {
                                                        try
                                                        {
                                                            if (SQLiteDataReader.GetValue(0).ToString() != "")
                                                            {
                                                                // The first marker sits 5 seconds before the oldest
                                                                // row: a minimum of 10:00:00 gives 09:59:55.
                                                                dt_FirstZeit = SQLiteDataReader.GetDateTime(0).AddSeconds(-5);
                                                                b_FirstZeitFound = true;
                                                            }
                                                        }
                                                        catch (Exception ExceptionResult)
                                                        {
                                                            StackTrace st = new StackTrace(true);
                                                            s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                                                " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                            EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                                            MessageBox.Show(s + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" +
                                                                ExceptionResult.Message + "\n" + ExceptionResult.StackTrace, "Error Message",
                                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        SQLiteDataReader.Close();
                                                    }
                                                }

                                                #region add first and last Data-Point
                                                /* Marker points 5 seconds before the first and after the last measurement */
                                                SQLiteCommand.Connection = SQLiteConnection;
                                                SQLiteCommand.CommandText = "INSERT INTO DummyMesswerte (Zeit, Messwert, SystemStatus, FehlerCode) VALUES (@Zeit, @Messwert, @SystemStatus, @FehlerCode);";
                                                SQLiteCommand.Parameters.Add("@Zeit", DbType.DateTime);
                                                SQLiteCommand.Parameters.Add("@Messwert", DbType.Double);
                                                SQLiteCommand.Parameters.Add("@SystemStatus", DbType.Int32);
                                                SQLiteCommand.Parameters.Add("@FehlerCode", DbType.Int32);

                                                // Both marker rows carry the fill value and 0 for
                                                // status and error code. Only Zeit differs between
                                                // them.
                                                SQLiteCommand.Parameters[0].Value = dt_FirstZeit;
                                                SQLiteCommand.Parameters[1].Value = -999999.999999;
                                                SQLiteCommand.Parameters[2].Value = 0;
                                                SQLiteCommand.Parameters[3].Value = 0;
                                                // A marker is inserted only when the matching bound
                                                // was read. An empty scratch table therefore stays
                                                // empty. A failed insert is only logged.
                                                if (b_FirstZeitFound)
                                                {
                                                    try
                                                    {
                                                        SQLiteCommand.ExecuteNonQuery();
                                                    }
                                                    catch (Exception ExceptionResult)
                                                    {
                                                        StackTrace st = new StackTrace(true);
                                                        s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                                            " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                        EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                                    }
                                                }

                                                // Only Zeit changes for the second marker. The other
                                                // three parameter values set above are reused.
                                                SQLiteCommand.Parameters[0].Value = dt_LastZeit;
                                                if (b_LastZeitFound)
                                                {
                                                    try
                                                    {
                                                        SQLiteCommand.ExecuteNonQuery();
                                                    }
                                                    catch (Exception ExceptionResult)
                                                    {
                                                        StackTrace st = new StackTrace(true);
                                                        s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                                            " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                        EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                                    }
                                                }
                                                #endregion add first and last Data-Point

                                                #region Get Display Info
                                                // A new command is used so that the marker
                                                // parameters do not carry over into the lookup
                                                // queries.
                                                SQLiteCommand = new SQLiteCommand();
                                                SQLiteCommand.Transaction = SQLiteTransaction;
                                                SQLiteCommand.Connection = SQLiteConnection;

                                                // Index is quoted because INDEX is an SQL keyword.
                                                // If several rows match, only the first one is used.
                                                s = "SELECT Einheit, MessArt, IDNummer FROM SensorListe WHERE \"Index\" = @ModulIndex";

                                                SQLiteCommand.CommandText = s;
                                                SQLiteCommand.Parameters.AddWithValue("@ModulIndex", ref_ModuleTag[i].ModuleProperties.ModuleIndexInDatabase);
                                                SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                                // If SensorListe has no row for the module, the
                                                // tag's unit, kind and IDNumber keep their previous
                                                // values. IDNumber then still goes into the table
                                                // name below.
                                                if (SQLiteDataReader.Read())
                                                {
                                                    try
                                                    {
                                                        // All three reads share one try. If one fails, the
                                                        // ones after it are skipped and keep their old
                                                        // values, and the failure is only logged.
                                                        ref_ModuleTag[i].ModuleProperties.AnzeigeMessEinheit = SQLiteDataReader.GetInt16(0);
                                                        ref_ModuleTag[i].ModuleProperties.AnzeigeMessArt = SQLiteDataReader.GetInt16(1);
                                                        ref_ModuleTag[i].ModuleProperties.IDNumber = SQLiteDataReader.GetInt64(2);
                                                    }
                                                    catch (Exception ExceptionResult)
                                                    {
                                                        StackTrace st = new StackTrace(true);
                                                        s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                                            " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                        EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                                    }
                                                }
                                                // The reader is closed whether or not a row was
                                                // read, so the next query can open its own reader.
                                                SQLiteDataReader.Close();

                                                SQLiteCommand = new SQLiteCommand();
                                                SQLiteCommand.Transaction = SQLiteTransaction;
                                                SQLiteCommand.Connection = SQLiteConnection;

                                                // If there is no row here, every field below keeps
                                                // its earlier value, and the start and stop times
                                                // keep the placeholders from the top of the loop.
                                                s = "SELECT MinAlarm, MaxAlarm, DezimalPunkt, StartZeit, StoppZeit, Bezeichner, CycleTime FROM Aufzeichnungen "
                                                            + "WHERE ModulIndex = @ModulIndex AND Aufzeichnung = @Aufzeichnung";

                                                SQLiteCommand.CommandText = s;
                                                SQLiteCommand.Parameters.AddWithValue("@ModulIndex", ref_ModuleTag[i].ModuleProperties.ModuleIndexInDatabase);
                                                SQLiteCommand.Parameters.AddWithValue("@Aufzeichnung", ref_ModuleTag[i].ModuleProperties.AufzeichnungsIndexInDatabase);
                                                SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                                if (SQLiteDataReader.Read())
                                                {
                                                    try
                                                    {
                                                        // Each column is read in its own try, so a NULL or a
                                                        // wrongly typed column loses only its own value, and
                                                        // the columns after it are still read.
                                                        try
                                                        {
                                                            ref_ModuleTag[i].ModuleProperties.MinAlarm = SQLiteDataReader.GetDouble(0);
                                                        }
                                                        catch (Exception ExceptionResult)
                                                        {
                                                            StackTrace st = new StackTrace(true);
                                                            s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                                            " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                            EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                                        }
                                                        try
                                                        {
                                                            ref_ModuleTag[i].ModuleProperties.MaxAlarm = SQLiteDataReader.GetDouble(1);
                                                        }
                                                        catch (Exception ExceptionResult)
                                                        {
                                                            StackTrace st = new StackTrace(true);
                                                            s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                                            " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                            EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                                        }
                                                        try
                                                        {
                                                            ref_ModuleTag[i].ModuleProperties.AnzeigeDecimalPointPosition = SQLiteDataReader.GetInt16(2);
                                                        }
                                                        catch (Exception ExceptionResult)
                                                        {
                                                            StackTrace st = new StackTrace(true);
                                                            s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                                            " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                            EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);                                                        
                                                        }
                                                        try
                                                        {
                                                            // The stored StartZeit replaces the placeholder when
                                                            // it can be read as a date.
                                                            out_dt_StartZeit[i] = SQLiteDataReader.GetDateTime(3);
                                                        }
                                                        catch (Exception ExceptionResult)
                                                        {
                                                            // On failure the start time becomes the first-marker
                                                            // time: the oldest row minus 5 seconds, or UtcNow
                                                            // when the scratch table is empty.
                                                            out_dt_StartZeit[i] = dt_FirstZeit;
                                                            StackTrace st = new StackTrace(true);
                                                            s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                                            " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                            EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                                        }
                                                        try
                                                        {
                                                            out_dt_StoppZeit[i] = SQLiteDataReader.GetDateTime(4);
                                                        }
                                                        catch (Exception ExceptionResult)
                                                        {
                                                            // On failure the stop time becomes the last-marker
                                                            // time: the newest row plus 5 seconds, or UtcNow
                                                            // when the scratch table is empty.
                                                            out_dt_StoppZeit[i] = dt_LastZeit;
                                                            StackTrace st = new StackTrace(true);
                                                            s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                                            " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                            EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                                        }
                                                        try
                                                        {
                                                            ref_ModuleTag[i].ModuleProperties.ModuleName = SQLiteDataReader.GetString(5);
                                                        }
                                                        catch (Exception ExceptionResult)
                                                        {
                                                            StackTrace st = new StackTrace(true);
                                                            s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                                            " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                            EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                                            // An unreadable name is set to an empty string
                                                            // rather than keeping the tag's earlier name.
                                                            ref_ModuleTag[i].ModuleProperties.ModuleName = "";
                                                        }
                                                        try
                                                        {
                                                            ref_ModuleTag[i].ModuleProperties.CycleTime = SQLiteDataReader.GetDouble(6);
                                                        }
                                                        catch (Exception ExceptionResult)
                                                        {
                                                            StackTrace st = new StackTrace(true);
                                                            s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                                            " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                            EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                                            // An unreadable cycle time is replaced by 2500.0.
                                                            ref_ModuleTag[i].ModuleProperties.CycleTime = 2500.0;
                                                        }
                                                    }
                                                    catch (Exception ExceptionResult)
                                                    {
                                                        StackTrace st = new StackTrace(true);
                                                        s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                                            " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                                        EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                                        MessageBox.Show(s + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" +
                                                            ExceptionResult.Message + "\n" + ExceptionResult.StackTrace, "Error Message",
                                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                    }
                                                }
                                                // The reader is closed whether or not a row was
                                                // read, before the adapter runs its own query.
                                                SQLiteDataReader.Close();
                                                #endregion

                                                // A new adapter is built on each pass, and the
                                                // FillError handler is attached to it. The
                                                // connection is already open, so Fill leaves it open
                                                // for the next tag.
                                                SQLiteDataAdapter = new SQLiteDataAdapter("SELECT * FROM DummyMesswerte", SQLiteConnection);
                                                SQLiteDataAdapter.FillError += new FillErrorEventHandler(SQLiteDataAdapter_FillError);
                                                // Every pass sets the same DataSet name.
                                                out_DataSet.DataSetName = "Messwerten";
                                                // The table name is built by prepending. Recording
                                                // index 3, module index 7 and ID 12345 give
                                                // "AufzeichnungsIndex:3\r\nModulIndex:7\r\nID:12345".
                                                // Two tags with the same three values get the same
                                                // name, and Fill then adds the second tag's rows to
                                                // the existing DataTable.
                                                s_TableName = "ID:" + ref_ModuleTag[i].ModuleProperties.IDNumber.ToString();
                                                s_TableName = "ModulIndex:" + ref_ModuleTag[i].ModuleProperties.ModuleIndexInDatabase.ToString() + "\r\n" + s_TableName;
                                                s_TableName = "AufzeichnungsIndex:" + ref_ModuleTag[i].ModuleProperties.AufzeichnungsIndexInDatabase.ToString() + "\r\n" + s_TableName;

                                                // The rows are copied into the DataSet now. Dropping
                                                // the scratch table on the next pass therefore does
                                                // not affect them.
                                                SQLiteDataAdapter.Fill(out_DataSet, s_TableName);
                                            }
                                            #endregion Querry for Channels with individual Start/Stopp Time
                                        }
                                    }
                                    catch (Exception ExceptionResult)
                                    {
                                        // Any failure in the loop that is not caught earlier ends
                                        // here. The connection is closed and false is returned,
                                        // but tables filled for earlier tags stay in out_DataSet.
                                        StackTrace st = new StackTrace(true);
                                        string s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                            "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                        EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                        MessageBox.Show(s + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" +
                                            ExceptionResult.Message + "\n" + ExceptionResult.StackTrace, "Error Message",
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        SQLiteConnection.Close();
                                        return false;
                                    }
                                    // This is the only success exit: every tag was processed and
                                    // the connection is closed.
                                    SQLiteConnection.Close();
                                    return true;
                                }
                                catch (Exception ExceptionResult)
                                {
                                    // This catch covers a failed connection setup. It reports the
                                    // failure without closing the connection. The break that
                                    // follows leads to return false.
                                    StackTrace st = new StackTrace(true);
                                    string s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                                        "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                                    MessageBox.Show(s + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" +
                                        ExceptionResult.Message + "\n" + ExceptionResult.StackTrace, "Error Message",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                #endregion
                                break;
                        }
                    }
                    catch (Exception ExceptionResult)
                    {
                        // This catches failures that escape the database branches, reports them,
                        // and lets the method fall through to return false.
                        StackTrace st = new StackTrace(true);
                        string s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                            "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                        EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                        MessageBox.Show(s + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" +
                            ExceptionResult.Message + "\n" + ExceptionResult.StackTrace, "Error Message",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ExceptionResult)
            {
                // This outermost catch reports anything still uncaught, and the method then
                // returns false.
                StackTrace st = new StackTrace(true);
                string s = "Function: " + st.GetFrame(0).GetMethod().ToString() +
                    "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                EventLogging.WriteEventLog(s + " failed...\n", Assembly.GetExecutingAssembly(), ExceptionResult, EventLogEntryType.Error);
                MessageBox.Show(s + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" +
                    ExceptionResult.Message + "\n" + ExceptionResult.StackTrace, "Error Message",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Every path except the completed SQLite loop arrives here.
            return false;
        }
    }

}
