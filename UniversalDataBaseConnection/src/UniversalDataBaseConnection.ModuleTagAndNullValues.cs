/*
 * Loads one module's settings from a SQLite database into a navigation-panel tag, writes a pair of
 * marker rows for each module when an import starts, and deletes everything stored for one module
 * index. The read opens two short-lived connections in turn, first to SensorListe and then to
 * Aufzeichnungen, and keeps them in the shared SQLiteConnection, SQLiteCommand and
 * SQLiteDataReader members. The marker insert uses its own local connection and one transaction.
 * The delete reuses the shared connection, which it expects OpenDataBase to have opened. Each
 * method reports success as a bool, and only its SQLite path can return true.
 */
using System;
using System.Windows.Forms;
using EASYBUSCommands;
using System.Data.Odbc;
using System.Data.SQLite;
using EBS20MGlobals;
using ManagedEASYBus;
using EASYBusFehlerMeldungen = ManagedEASYBus.EASYBusFehlerMeldungen;

namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        /// <summary>
        /// Fills the tag passed by reference with the SensorListe row and then the Aufzeichnungen
        /// row whose index equals ModuleProperties.ModuleIndexInDatabase. The tag is changed in
        /// place, so fields that are set before a later failure keep their new values. The result
        /// is true only when the second connection opened and the second query ran. Errors are
        /// logged and shown in a dialog, never thrown to the caller. When the database was not
        /// initialized, the method does nothing and returns false.
        /// </summary>
        public bool GetModuleTagFromDatabase(ref EASYBUSNavigationPanel.cl_Tag ref_ModuleTag)
        {
            // Catches anything that escapes the inner handlers, including an exception thrown
            // while an error is being reported, so the caller always gets false instead of an
            // exception.
            try
            {
                // Tabelle abfragen
                if (_b_WasDataBaseInitialized == true)
                {
                    // Failures inside the switch are reported here, and control then falls through
                    // to the final return false.
                    try
                    {
                        // Only the SQLite case reads any data. Every other case ends in break, so
                        // the method returns false for those types.
                        switch (db_DataBaseType)
                        {

                            case DataBaseType.MSAccess:

                                #region MS-Access

                                try
                                {
                                    if (ODBCConnection.State == System.Data.ConnectionState.Open)
                                    {
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // StackTrace(true) captures the file and line information.
                                    // Frame 0 is the method that is running now, so the text names
                                    // this method.
                                    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                                    // The file name and line come from debugging symbols. Without
                                    // symbols the file part is empty and the line is reported as
                                    // 0, but the method name is still present.
                                    string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                                    // Writes a log and raises the event log.
                                    ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                                    // The dialog is modal, so this call does not return until the
                                    // user closes it. On a thread without a UI, this blocks the
                                    // caller.
                                    MessageBox.Show(path + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                                #endregion

                                break;



                            case DataBaseType.MSSQLServer:

                                #region MS-SQLServer

                                try
                                {
                                }
                                catch (Exception ex)
                                {
                                    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                                    string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                                    // Writes a log and raises the event log.
                                    ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                                    MessageBox.Show(path + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                                #endregion

                                break;



                            case DataBaseType.MySQL:

                                #region MySQL

                                try
                                {
                                }
                                catch (Exception ex)
                                {
                                    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                                    string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                                    // Writes a log and raises the event log.
                                    ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                                    MessageBox.Show(path + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                                #endregion

                                break;



                            case DataBaseType.PostgreSQL:

                                #region PostgreSQL

                                try
                                {
                                }
                                catch (Exception ex)
                                {
                                    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                                    string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                                    // Writes a log and raises the event log.
                                    ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                                    MessageBox.Show(path + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                                #endregion

                                break;



                            // Runs two phases, each with its own connection. Phase one fills the
                            // sensor fields and phase two fills the recording fields, and only
                            // phase two can return true.
                            case DataBaseType.SQLite:

                                #region SQLite

                                try
                                {
                                    // If phase one throws, for example because the file cannot be
                                    // opened or the query fails, the catch below returns false
                                    // before phase two starts.
                                    try
                                    {
                                        // Tabs in the stored connection string are turned into
                                        // spaces before it is parsed. The new connection replaces
                                        // the shared member, and any object held there before is
                                        // not closed here.
                                        SQLiteConnection = new SQLiteConnection(ConnectionString.Replace("\t", " "));
                                        SQLiteConnection.Open();
                                        // If Open returns without throwing but the state is not
                                        // Open, no query runs and phase two still starts.
                                        if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                        {
                                            SQLiteCommand = new SQLiteCommand();
                                            SQLiteCommand.Connection = SQLiteConnection;
                                            // The index is a number formatted into the SQL text.
                                            // "Index" is double-quoted because INDEX is an SQL
                                            // keyword, and quoting it makes SQLite treat it as a
                                            // column name.
                                            string SQLString = "SELECT IDNummer, Adresse, COMPort, MessArt, Einheit, Offset, Scale FROM SensorListe WHERE \"Index\" = " + ref_ModuleTag.ModuleProperties.ModuleIndexInDatabase.ToString();
                                            SQLiteCommand.CommandText = SQLString;
                                            // Only the first row is used. If several rows share
                                            // the same Index, the rest are ignored. If there is no
                                            // row, the tag keeps all of its earlier values.
                                            SQLiteDataReader = SQLiteCommand.ExecuteReader();

                                            // If a record is read
                                            if (SQLiteDataReader.Read())
                                            {
                                                // Exceptions while the values are read are caught
                                                // here, so the reader and the connection below are
                                                // still closed and phase two still runs.
                                                try
                                                {
                                                    #region Read Sensorliste

                                                    // Every column is checked for NULL first, so a NULL
                                                    // column leaves the matching tag field unchanged.
                                                    // The ordinals 0 to 6 follow the column order in the
                                                    // SELECT, so that list and these indexes must change
                                                    // together.
                                                    if (SQLiteDataReader.IsDBNull(0) == false)
                                                    {
                                                        ref_ModuleTag.ModuleProperties.IDNumber = Convert.ToInt64(SQLiteDataReader.GetInt64(0));
                                                    }
                                                    if (SQLiteDataReader.IsDBNull(1) == false)
                                                    {
                                                        ref_ModuleTag.ModuleProperties.Address = Convert.ToInt16(SQLiteDataReader.GetInt16(1));
                                                    }
                                                    if (SQLiteDataReader.IsDBNull(2) == false)
                                                    {
                                                        ref_ModuleTag.ModuleProperties.PortNumber = Convert.ToInt16(SQLiteDataReader.GetInt16(2));
                                                    }
                                                    if (SQLiteDataReader.IsDBNull(3) == false)
                                                    {
                                                        ref_ModuleTag.ModuleProperties.AnzeigeMessArt = Convert.ToInt16(SQLiteDataReader.GetInt16(3));
                                                    }
                                                    if (SQLiteDataReader.IsDBNull(4) == false)
                                                    {
                                                        ref_ModuleTag.ModuleProperties.AnzeigeMessEinheit = Convert.ToInt16(SQLiteDataReader.GetInt16(4));
                                                    }
                                                    if (SQLiteDataReader.IsDBNull(5) == false)
                                                    {
                                                        // Offset and Scale are read as doubles straight into
                                                        // the underscore fields, so any logic a property
                                                        // would run on assignment is bypassed for these two.
                                                        ref_ModuleTag.ModuleProperties._Offset = Convert.ToDouble(SQLiteDataReader.GetDouble(5));
                                                    }
                                                    if (SQLiteDataReader.IsDBNull(6) == false)
                                                    {
                                                        ref_ModuleTag.ModuleProperties._Scale = Convert.ToDouble(SQLiteDataReader.GetDouble(6));
                                                    }

                                                    #endregion
                                                }
                                                catch (Exception ex)
                                                {
                                                    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                                                    // This report leaves out the file name, unlike the
                                                    // outer handlers, and gives only the method and
                                                    // line.
                                                    string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                                                    // Writes a log and raises the event log.
                                                    ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                                                    // After this dialog closes, execution continues with
                                                    // the reader close below, so the fields read before
                                                    // the failure are kept.
                                                    MessageBox.Show(path + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                }
                                            }

                                            // DataReader schließen
                                            SQLiteDataReader.Close();
                                        }
                                        // Closed whether or not a row was found. When the state
                                        // check failed, this closes a connection that never
                                        // opened.
                                        SQLiteConnection.Close();
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                                        // Reached when opening, querying or closing fails in phase
                                        // one. The return below stops the method before the
                                        // Aufzeichnungen data is read.
                                        string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                                        // Writes a log and raises the event log.
                                        ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                                        MessageBox.Show(path + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        // Returns false, so the caller can tell that the sensor
                                        // data was not loaded. Any tag fields already set keep
                                        // their new values.
                                        return false;
                                    }


                                    // Phase two opens a fresh connection from the same connection
                                    // string and replaces the shared connection, command and
                                    // reader members again.
                                    try
                                    {
                                        SQLiteConnection = new SQLiteConnection(ConnectionString.Replace("\t", " "));
                                        SQLiteConnection.Open();
                                        if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                        {
                                            SQLiteCommand = new SQLiteCommand();
                                            SQLiteCommand.Connection = SQLiteConnection;
                                            // This uses the same module index as phase one, but it
                                            // matches the ModulIndex column of Aufzeichnungen. The
                                            // first matching row wins.
                                            string SQLString = "SELECT Bezeichner, DezimalPunkt, MinAlarm, MaxAlarm, AlarmDelay, CycleTime FROM Aufzeichnungen WHERE ModulIndex = " + ref_ModuleTag.ModuleProperties.ModuleIndexInDatabase.ToString();
                                            SQLiteCommand.CommandText = SQLString;
                                            // If no row matches, the reader is closed and the
                                            // method still returns true, with the recording fields
                                            // left as they were.
                                            SQLiteDataReader = SQLiteCommand.ExecuteReader();

                                            // If a record is read
                                            if (SQLiteDataReader.Read())
                                            {
                                                // Failures while the values are read are shown in a
                                                // dialog but do not stop the close and the return
                                                // true that follow.
                                                try
                                                {
                                                    #region Read Aufzeichnungen

                                                    // Unlike phase one, these five columns are read
                                                    // without a NULL check. A NULL in any of them throws
                                                    // at that field, so the fields before it stay set
                                                    // and the ones after it are skipped.
                                                    ref_ModuleTag.ModuleProperties.ModuleName = Convert.ToString(SQLiteDataReader.GetString(0));
                                                    ref_ModuleTag.ModuleProperties.AnzeigeDecimalPointPosition = Convert.ToInt16(SQLiteDataReader.GetInt16(1));
                                                    ref_ModuleTag.ModuleProperties.MinAlarm = Convert.ToDouble(SQLiteDataReader.GetDouble(2));
                                                    ref_ModuleTag.ModuleProperties.MaxAlarm = Convert.ToDouble(SQLiteDataReader.GetDouble(3));
                                                    // AlarmDelay is read as a double and then narrowed.
                                                    // Convert.ToInt16 rounds to the nearest whole
                                                    // number, with halves going to the even neighbour:
                                                    // 2.6 gives 3, 2.5 gives 2 and 3.5 gives 4. A value
                                                    // outside the Int16 range throws OverflowException,
                                                    // which the catch below reports.
                                                    ref_ModuleTag.ModuleProperties.AlarmDelay = Convert.ToInt16(SQLiteDataReader.GetDouble(4));
                                                    // CycleTime has its own try, so a missing or NULL
                                                    // value only leaves CycleTime unchanged and produces
                                                    // no log entry or dialog.
                                                    try
                                                    {
                                                        ref_ModuleTag.ModuleProperties.CycleTime = Convert.ToDouble(SQLiteDataReader.GetDouble(5));
                                                    }
                                                    catch
                                                    {
                                                        // CycleTime is optional, when it is not existend... we don't need to raise an error message
                                                    }

                                                    #endregion
                                                }
                                                catch (Exception ex)
                                                {
                                                    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                                                    // Like the phase-one handler, this report leaves out
                                                    // the file name.
                                                    string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                                                    // Writes a log and raises the event log.
                                                    ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                                                    // After the dialog closes, the method goes on to
                                                    // close the reader and connection and still reports
                                                    // success.
                                                    MessageBox.Show(path + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                }
                                            }

                                            // DataReader schließen
                                            SQLiteDataReader.Close();
                                            // The shared connection member is closed but not
                                            // cleared, so it still points at this closed
                                            // connection after the method returns.
                                            SQLiteConnection.Close();

                                            // Success means that phase two opened its connection
                                            // and ran its query. It does not mean that a row
                                            // existed or that every field was read.
                                            return true;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Opening, querying or closing failed in phase two. After
                                        // the report, control falls through the break to return
                                        // false.
                                        System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                                        string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                                        // Writes a log and raises the event log.
                                        ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                                        MessageBox.Show(path + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Catches exceptions raised while a phase-one or phase-two
                                    // error was being reported.
                                    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                                    string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                                    // Writes a log and raises the event log.
                                    ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                                    MessageBox.Show(path + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                                #endregion

                                // Reached when phase two could not open its connection or failed.
                                // The method then ends with false.
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                        // Catches exceptions raised inside the switch, including ones thrown by an
                        // inner error report.
                        string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                        // Writes a log and raises the event log.
                        ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                        MessageBox.Show(path + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                // This is the last handler. It logs and shows the error, then the method returns
                // false.
                string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                // Writes a log and raises the event log.
                ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                MessageBox.Show(path + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // Error
            return false;
        }

        private void SQLiteDataAdapter_FillError(object sender, System.Data.FillErrorEventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        // Wird zu Beginn eines Imports aufgerufen. Dabei wird man jeden Sensor mit einem Nullwert ausstatten, um optische Besonderheiten in der Aufzeichnung zu erzeugen.
        public bool AddNullValueInDatabase(EASYBUSNavigationPanel.cl_Tag[] param_ModuleTags)
        {
            #region SQLite
            // Always works on SQLite through ConnectionString, and it checks neither the
            // initialization flag nor the database type. Each module gets two rows: one stamped 1
            // ms after that module's last stored time, and one stamped 1 ms after the moment the
            // call started. All rows are committed together, or none are. An empty array commits
            // nothing and returns true.
            try
            {
                // This local variable hides the shared SQLiteConnection member inside the using
                // block. The using disposes the local connection on every exit path, and the
                // shared member is left untouched.
                using (SQLiteConnection SQLiteConnection = new SQLiteConnection(ConnectionString.Replace("\t", " ")))
                {
                    // The command is created from the local connection before it opens, and it is
                    // disposed together with the connection.
                    using (SQLiteCommand SQLiteCommand = SQLiteConnection.CreateCommand())
                    {
                        // If Open throws, the outer catch logs the error and the method returns
                        // false without showing a dialog.
                        SQLiteConnection.Open();

                        // If the connection does not reach the Open state, nothing is inserted and
                        // the method falls through to return false.
                        if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                        {
                            // From here on, any failure rolls back the transaction, so a partial
                            // import never leaves only some modules marked.
                            try
                            {
                                // starts a transaction
                                SQLiteCommand.Transaction = SQLiteConnection.BeginTransaction();

                                // prepare an insert statement
                                SQLiteCommand.CommandText = "INSERT INTO " +
                                                             "Messwerten (ModulIndex, Aufzeichnung, Zeit, FehlerCode, FloatValue, SystemStatus) " +
                                                             "VALUES (@ModulIndex, @Aufzeichnung, @Zeit, @FehlerCode, @FloatValue, @SystemStatus);";

                                // The parameters are filled below by position 0 to 5, so the order
                                // of these Add calls must match the placeholder roles that the
                                // indexes are used for.
                                SQLiteCommand.Parameters.Add("@ModulIndex", System.Data.DbType.Int64);
                                SQLiteCommand.Parameters.Add("@Aufzeichnung", System.Data.DbType.Int64);
                                SQLiteCommand.Parameters.Add("@Zeit", System.Data.DbType.DateTime);
                                SQLiteCommand.Parameters.Add("@FehlerCode", System.Data.DbType.Int32);
                                SQLiteCommand.Parameters.Add("@FloatValue", System.Data.DbType.Double);
                                SQLiteCommand.Parameters.Add("@SystemStatus", System.Data.DbType.Int32);

                                // Set for each module from that module's last stored time.
                                DateTime dateNowFirstRecord;
                                // Computed once before the loop, so the second row of every module
                                // in this call carries the same time.
                                DateTime dateNowSecondRecord;

                                // get the current time in UTC
                                DateTime dateTimeNow = DateTime.UtcNow;
                                // cut off the fractional component to milliseconds
                                dateTimeNow = DateTime.FromOADate(dateTimeNow.ToOADate());
                                // add 1 millisecond
                                dateNowSecondRecord = dateTimeNow.AddMilliseconds(1);

                                // run through all modules and write a null value into database, keep in mind that the time must be different than the last values of the database
                                foreach (var ModuleTag in param_ModuleTags)
                                {
                                    // GetLastDateTime supplies the time for this module index
                                    // through the out parameter. Its return value is not checked,
                                    // so whatever time it leaves in the variable is used.
                                    GetLastDateTime(ModuleTag.ModuleProperties.ModuleIndexInDatabase, out dateNowFirstRecord);
                                    // Round-tripping through OLE Automation dates reduces the time
                                    // to whole milliseconds. For example, 10:15:30.1234567 becomes
                                    // 10:15:30.123.
                                    dateTimeNow = DateTime.FromOADate(dateNowFirstRecord.ToOADate());
                                    // Adding 1 ms keeps the new row from sharing a time with the
                                    // module's last stored row: 10:15:30.123 becomes 10:15:30.124.
                                    dateNowFirstRecord = dateTimeNow.AddMilliseconds(1);

                                    // ModulIndex and Aufzeichnung tie the row to the module and to
                                    // its recording, using the indexes the tag already holds.
                                    SQLiteCommand.Parameters[0].Value = ModuleTag.ModuleProperties.ModuleIndexInDatabase;
                                    SQLiteCommand.Parameters[1].Value = ModuleTag.ModuleProperties.AufzeichnungsIndexInDatabase;
                                    SQLiteCommand.Parameters[2].Value = dateNowFirstRecord;
                                    // The first row stores these fixed error-code and value
                                    // constants. The second row below stores the recording-started
                                    // code with a value of 0.
                                    SQLiteCommand.Parameters[3].Value = -36;
                                    SQLiteCommand.Parameters[4].Value = 100000016;
                                    SQLiteCommand.Parameters[5].Value = 0;

                                    // Runs inside the open transaction, so nothing becomes visible
                                    // to other connections until the commit.
                                    SQLiteCommand.ExecuteNonQuery();

                                    SQLiteCommand.Parameters[0].Value = ModuleTag.ModuleProperties.ModuleIndexInDatabase;
                                    SQLiteCommand.Parameters[1].Value = ModuleTag.ModuleProperties.AufzeichnungsIndexInDatabase;
                                    // The second row uses the shared time captured at the start of
                                    // the call plus 1 ms.
                                    SQLiteCommand.Parameters[2].Value = dateNowSecondRecord;
                                    // The enum member is cast to int to fit the Int32 parameter
                                    // declared for FehlerCode.
                                    SQLiteCommand.Parameters[3].Value = ((int)EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.DatenAufzeichnungGestartet);
                                    SQLiteCommand.Parameters[4].Value = 0;
                                    SQLiteCommand.Parameters[5].Value = 0;

                                    // The same command object is reused for every insert, and only
                                    // the parameter values change between rows.
                                    SQLiteCommand.ExecuteNonQuery();
                                }

                                // commits all above
                                SQLiteCommand.Transaction.Commit();
                                // Closing before the return is harmless, because the using block
                                // disposes the connection again.
                                SQLiteConnection.Close();

                                // True means every row of every module was written and committed.
                                return true;
                            }
                            catch (Exception ex)
                            {
                                // The error is logged but not shown in a dialog, unlike in the
                                // read method.
                                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                                string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                                // Writes a log and raises the event log.
                                ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                                // Undoes every row inserted during this call, including rows for
                                // modules that had already been handled.
                                SQLiteCommand.Transaction.Rollback();

                                SQLiteConnection.Close();

                                // Returns false after the rollback, so the caller knows that no
                                // marker rows were stored.
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Covers failures outside the transaction block, such as building the connection
                // or opening it. The error is only logged.
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                // Writes a log and raises the event log.
                ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
            }
            #endregion

            // Reached when the connection failed or did not open. No rows were written.
            return false;
        }

        /// <summary>
        /// Deletes the module's SensorListe, Messwerten and Aufzeichnungen rows in one transaction,
        /// so either all three deletions commit or none do. It works only after initialization and
        /// only when OpenDataBase reports NoError. It uses the shared connection and closes it when
        /// done. Returns true only after a successful commit.
        /// </summary>
        public bool DeleteAllModuleValuesInDataBase(long param_i64_ModulIndexInDatabase, bool param_b_MakeABackup)
        {
            try
            {
                // First check ...if a database has been initialized and build the ConnectionString
                if (_b_WasDataBaseInitialized == true)
                {
                    // OpenDataBase is called every time this method runs. Any result other than
                    // NoError skips the delete and returns false.
                    EASYBUSFunctions.ErrorReport.ProgrammErrors enDatabaseOperationResults = OpenDataBase();

                    // The SQLite branch below checks the state of the shared connection again, so
                    // NoError alone does not guarantee that anything is deleted.
                    if (enDatabaseOperationResults == EASYBUSFunctions.ErrorReport.ProgrammErrors.NoError)
                    {
                        try
                        {
                            // Only the SQLite case deletes rows. Every other database type reaches
                            // the final return false.
                            switch (db_DataBaseType)
                            {
                                case DataBaseType.MSAccess:
                                    #region MS-Access
                                    try
                                    {
                                        if (ODBCConnection.State == System.Data.ConnectionState.Open)
                                        {
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                                        string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                                        // Writes a log and raises the event log.
                                        ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                                        MessageBox.Show(path + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                    #endregion
                                    break;



                                case DataBaseType.MSSQLServer:
                                    #region MS-SQLServer
                                    try
                                    {
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                                        string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                                        // Writes a log and raises the event log.
                                        ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                                        MessageBox.Show(path + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                    #endregion
                                    break;



                                case DataBaseType.MySQL:
                                    #region MySQL
                                    try
                                    {
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                                        string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                                        // Writes a log and raises the event log.
                                        ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                                        MessageBox.Show(path + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                    #endregion
                                    break;



                                case DataBaseType.PostgreSQL:
                                    #region PostgreSQL
                                    try
                                    {
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                                        string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                                        // Writes a log and raises the event log.
                                        ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                                        MessageBox.Show(path + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                    #endregion
                                    break;



                                // All three deletions use one transaction on the shared
                                // connection, so a failure in any of them leaves the data as it
                                // was.
                                case DataBaseType.SQLite:
                                    #region SQLite
                                    // Declared outside the try so that the catch can reach it. It
                                    // stays null until the transaction has begun.
                                    SQLiteTransaction deleteTransaction = null;
                                    try
                                    {
                                        // If the shared connection is not open, nothing is
                                        // deleted. The finally block has nothing to close, and the
                                        // method returns false.
                                        if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                        {
                                            // This transaction must be assigned to each command
                                            // below. A command on this connection without it would
                                            // fail while the transaction is open.
                                            deleteTransaction = SQLiteConnection.BeginTransaction();

                                            SQLiteUpdateCommand = new SQLiteCommand();
                                            SQLiteUpdateCommand.Connection = SQLiteConnection;
                                            SQLiteUpdateCommand.Transaction = deleteTransaction;
                                            // Sensor rows match on the double-quoted "Index"
                                            // column, while the other two tables match on
                                            // ModulIndex.
                                            string SQLString = "DELETE FROM Sensorliste WHERE ( \"Index\" = " + param_i64_ModulIndexInDatabase.ToString() + " );";
                                            SQLiteUpdateCommand.CommandText = SQLString;
                                            SQLiteUpdateCommand.ExecuteNonQuery();

                                            // A new command is created for each statement, and
                                            // each replaces the shared SQLiteUpdateCommand member.
                                            SQLiteUpdateCommand = new SQLiteCommand();
                                            SQLiteUpdateCommand.Connection = SQLiteConnection;
                                            SQLiteUpdateCommand.Transaction = deleteTransaction;
                                            // Deletes every measured value of the module. If the
                                            // module has none, this affects zero rows and is not
                                            // an error.
                                            SQLString = "DELETE FROM Messwerten WHERE ( ModulIndex = " + param_i64_ModulIndexInDatabase.ToString() + " );";
                                            SQLiteUpdateCommand.CommandText = SQLString;
                                            SQLiteUpdateCommand.ExecuteNonQuery();

                                            SQLiteUpdateCommand = new SQLiteCommand();
                                            SQLiteUpdateCommand.Connection = SQLiteConnection;
                                            SQLiteUpdateCommand.Transaction = deleteTransaction;
                                            // Deletes the module's recording rows. This is the
                                            // last step before the commit.
                                            SQLString = "DELETE FROM Aufzeichnungen WHERE ( ModulIndex = " + param_i64_ModulIndexInDatabase.ToString() + " );";
                                            SQLiteUpdateCommand.CommandText = SQLString;
                                            SQLiteUpdateCommand.ExecuteNonQuery();

                                            // Makes all three deletions permanent together.
                                            deleteTransaction.Commit();
                                            // Clearing the variable after the commit means the
                                            // catch below can only roll back a transaction that
                                            // has not been committed.
                                            deleteTransaction = null;
                                            // The finally block still runs after this return and
                                            // closes the shared connection.
                                            return true;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The error is only logged, with no dialog. After the
                                        // rollback, the finally block closes the connection and
                                        // the method returns false.
                                        System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                                        string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                                        // Writes a log and raises the event log.
                                        ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                                        // The transaction is null when the failure happened before
                                        // BeginTransaction, so there is nothing to roll back.
                                        if (deleteTransaction != null)
                                        {
                                            deleteTransaction.Rollback();
                                        }
                                    }
                                    finally
                                    {
                                        // Falls die Verbindung noch offen ist, schließen
                                        if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                        {
                                            // Closed on every path out of the SQLite case, whether
                                            // it succeeded, failed or returned early. The caller
                                            // must open the connection again before using it.
                                            SQLiteConnection.Close();
                                        }
                                    }
                                    #endregion
                                    // Reached after a failure or when the connection was not open,
                                    // and the method ends with false.
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                            // Catches exceptions that escape the switch, including ones from the
                            // rollback or close steps. They are logged without a dialog.
                            string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                            // Writes a log and raises the event log.
                            ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The outermost handler covers the initialization check and OpenDataBase. It logs
                // the error and shows a dialog.
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                string path = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();

                // Writes a log and raises the event log.
                ErrorLogging.EventLogging.WriteEventLog(path + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                MessageBox.Show(path + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // Reached when the database was not initialized, when OpenDataBase failed, for any
            // type other than SQLite, or after any failure.
            return false;
        }
    }
}
