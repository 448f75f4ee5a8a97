/*
 * Loads recorded measurements from a SQLite database, one module at a time, into a DataSet in the
 * background, and refreshes each module's display properties from the sensor and recording tables
 * along the way. StartProcessInBackground stores the caller's module array and starts the worker,
 * and DoWork then runs through the modules in array order on one open connection. For each module,
 * DoWork rebuilds the scratch table DummyMesswerte, copies that module's rows into it, and adjusts
 * them. It then adds marker rows just before the first and just after the last timestamp, and
 * finally copies the scratch table into its own DataTable inside CompleteValueTable. The
 * per-module start and stop times land in out_dt_StartZeit and out_dt_StoppZeit, and
 * evh_UpdateModuleTag fires once for each module whose loop pass gets that far.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using EASYBUSCommands;
using EBS20MGlobals;
using EASYBUSFunctions;
using ManagedEASYBus;
using ErrorLogging;
using System.Data.SQLite;
using NeedfulThings;
#endregion

namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        #region Class GetSQLiteDataSetInBackgound
        public partial class GetSQLiteDataSetInBackgound
        {
            public event EventHandler evh_ProcessFinished;
            /// <summary>
            /// Raised inside DoWork, once per module, after that module's unit, measurement kind,
            /// ID, alarms, decimal point, name and cycle time have been read. The single argument
            /// is a fresh cl_Tag carrying that module's ModuleProperties, so listeners see the
            /// values as they were read for that module.
            /// </summary>
            public event EventHandler evh_UpdateModuleTag;

            #region Private DoWork

            /// <summary>
            /// Worker body that handles the modules strictly in array order on one connection,
            /// reusing the scratch table DummyMesswerte for each. Any exception that escapes the
            /// inner handlers lands in the outer catch. It is logged and shown there, and the
            /// modules not yet reached are skipped. The DataTables already added to
            /// CompleteValueTable stay in place, and the connection is still closed at the end.
            /// </summary>
            private void DoWork(object sender, DoWorkEventArgs e)
            {
                // Taken at entry so the total run time can be computed just before the method
                // returns.
                DateTime StartZeit = DateTime.UtcNow;
                // ProcessStillRunning reports true from here on for as long as the worker runs.
                _b_ProcessRunning = true;
                _b_ProcessFinished = false;
                // Both time arrays hold one slot per module, indexed the same as ref_ModuleTag.
                // They are reallocated on every run, so values from an earlier run never carry
                // over.
                out_dt_StartZeit = new DateTime[ref_ModuleTag.Length];
                out_dt_StoppZeit = new DateTime[ref_ModuleTag.Length];
                // A new DataSet on each run, so the tables of an earlier run are dropped rather
                // than merged.
                CompleteValueTable = new DataSet();
                bool b_DataTableReady = false;

                try
                {
                    // Tab characters in the connection string are turned into spaces before the
                    // connection is built.
                    SQLiteConnection = new SQLiteConnection(ConnectionString.Replace("\t", " "));
                    SQLiteConnection.Open();
                    if (SQLiteConnection.State == ConnectionState.Open)
                    {
                        SQLiteCommand = new SQLiteCommand();
                        SQLiteCommand.Connection = SQLiteConnection;//Set to connect to the database

                        string query;                                                                        //string to store the sqlite query

                        for (Int16 i = 0; i < ref_ModuleTag.Length; i++)
                        {
                            // Default window ending one minute ago and starting one minute before
                            // that. These values stay only when the recording row for this module
                            // cannot be read at all. For example, at 10:00 UTC the defaults are
                            // 09:58 and 09:59.
                            out_dt_StartZeit[i] = DateTime.UtcNow.AddMinutes(-2);
                            out_dt_StoppZeit[i] = DateTime.UtcNow.AddMinutes(-1);
                            #region delete local copy of the selected measurements from previous read process...
                            // The drop must come before the create so each module starts with an
                            // empty scratch table. On the first pass the table may not exist yet,
                            // so a failing DROP is silently ignored.
                            try
                            {
                                if (SQLiteConnection.State == ConnectionState.Open)
                                {
                                    SQLiteCommand = new SQLiteCommand();
                                    SQLiteCommand.Connection = SQLiteConnection;//Set to connect to the database
                                    query = ("DROP TABLE DummyMesswerte");
                                    SQLiteCommand.CommandText = query;
                                    SQLiteCommand.ExecuteNonQuery();
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                            finally
                            {
                                // Erstelle lokale Tabelle für extrahierte Messewerte...
                                if (SQLiteConnection.State == ConnectionState.Open)
                                {
                                    SQLiteCommand = new SQLiteCommand();
                                    SQLiteCommand.Connection = SQLiteConnection;//Set to connect to the database
                                    // Column order here differs from the SELECT below, but the
                                    // INSERT names its columns explicitly, so values land in the
                                    // right place.
                                    query = ("CREATE TABLE DummyMesswerte ( Zeit DATETIME, Messwert FLOAT, SystemStatus INTEGER, FehlerCode INTEGER )");
                                    SQLiteCommand.CommandText = query;
                                    SQLiteCommand.ExecuteNonQuery();
                                    b_DataTableReady = true;
                                }
                            }
                            #endregion
                            // Copies every stored row of this module and recording into the
                            // scratch table, renaming FloatValue to Messwert. It runs on the
                            // command created for the CREATE statement, which is why the
                            // parameters are added here rather than on a fresh command.
                            query = "INSERT INTO DummyMesswerte ( Zeit, Messwert, FehlerCode, SystemStatus) " +
                                      "SELECT Zeit, FloatValue, FehlerCode, SystemStatus FROM Messwerten " +
                                      "WHERE ModulIndex = @ModulIndex AND " +
                                      "Aufzeichnung = @Aufzeichnung";//Query To insert the date send from the app to dat database
                            SQLiteCommand.CommandText = query;
                            SQLiteCommand.Parameters.AddWithValue("@ModulIndex", ref_ModuleTag[i].ModuleProperties.ModuleIndexInDatabase);
                            SQLiteCommand.Parameters.AddWithValue("@Aufzeichnung", ref_ModuleTag[i].ModuleProperties.AufzeichnungsIndexInDatabase);
                            Int32 i_count;
                            DateTime startTime1 = DateTime.UtcNow;
                            // i_count receives the number of rows copied, and dtp the time the
                            // copy took.
                            i_count = SQLiteCommand.ExecuteNonQuery();
                            TimeSpan dtp = DateTime.UtcNow - startTime1;

                            SQLiteCommand = new SQLiteCommand();
                            SQLiteCommand.Connection = SQLiteConnection;//Set to connect to the database
                            // Must run before the next UPDATE. That update overwrites Messwert for
                            // every negative FehlerCode, including -36, so the value has to be
                            // copied into SystemStatus first or it would be lost.
                            query = "UPDATE DummyMesswerte SET SystemStatus = Messwert WHERE FehlerCode = -36";
                            SQLiteCommand.CommandText = query;
                            SQLiteCommand.ExecuteNonQuery();

                            SQLiteCommand = new SQLiteCommand();
                            SQLiteCommand.Connection = SQLiteConnection;//Set to connect to the database
                            // Every row with a negative FehlerCode gets the fixed value
                            // -999999.999999 in place of its measured value.
                            query = "UPDATE DummyMesswerte SET Messwert = -999999.999999 WHERE FehlerCode < 0";
                            SQLiteCommand.CommandText = query;
                            startTime1 = DateTime.UtcNow;
                            SQLiteCommand.ExecuteNonQuery();
                            dtp = DateTime.UtcNow - startTime1;

                            #region set max time...
                            SQLiteCommand = new SQLiteCommand();
                            // EndZeit defaults to the current time and is only replaced when the
                            // scratch table holds at least one timestamp.
                            DateTime EndZeit = DateTime.UtcNow;
                            SQLiteCommand.Connection = SQLiteConnection;//Set to connect to the database
                            query = "SELECT MAX(Zeit) FROM DummyMesswerte ";
                            SQLiteCommand.CommandText = query;
                            SQLiteDataReader = SQLiteCommand.ExecuteReader();
                            bool b_EndZeitExists = false;
                            if (SQLiteDataReader.Read())
                            {
                                try
                                {
                                    // On an empty table MAX returns NULL, which the reader gives
                                    // back as DBNull. DBNull converts to an empty string, so
                                    // b_EndZeitExists stays false in that case.
                                    if (SQLiteDataReader.GetValue(0).ToString() != "")
                                    {
                                        // Latest timestamp plus five seconds, for example 12:00:00
                                        // becomes 12:00:05. It is used both for the trailing
                                        // marker row and as the fallback stop time.
                                        EndZeit = SQLiteDataReader.GetDateTime(0).AddSeconds(5);
                                        b_EndZeitExists = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    StackTrace st = new StackTrace(true);
                                    string Function = "Function: " + st.GetFrame(0).GetMethod().ToString() + " in Line: " +
                                        st.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(Function + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                    MessageBox.Show(Function + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                                finally
                                {
                                    // Closing the reader in finally frees the connection for the
                                    // next command even when reading the value failed.
                                    SQLiteDataReader.Close();
                                }
                            }
                            #endregion

                            #region set min time...
                            SQLiteCommand = new SQLiteCommand();
                            // Same pattern as the maximum: the current time is kept unless a
                            // minimum timestamp exists.
                            DateTime StartZeit1 = DateTime.UtcNow;
                            SQLiteCommand.Connection = SQLiteConnection;//Set to connect to the database
                            query = "SELECT MIN(Zeit) FROM DummyMesswerte ";
                            SQLiteCommand.CommandText = query;
                            SQLiteDataReader = SQLiteCommand.ExecuteReader();
                            bool b_StartZeitExists = false;
                            if (SQLiteDataReader.Read())
                            {
                                try
                                {
                                    if (SQLiteDataReader.GetValue(0).ToString() != "")
                                    {
                                        // Earliest timestamp minus five seconds, for example
                                        // 08:30:00 becomes 08:29:55.
                                        StartZeit1 = SQLiteDataReader.GetDateTime(0).AddSeconds(-5);
                                        b_StartZeitExists = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    StackTrace st = new StackTrace(true);
                                    string Function = "Function: " + st.GetFrame(0).GetMethod().ToString() + " in Line: " +
                                        st.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(Function + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                    MessageBox.Show(Function + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                                finally
                                {
                                    SQLiteDataReader.Close();
                                }
                            }
                            #endregion

                            // The two marker inserts run inside one transaction on the command
                            // object left over from the MIN query. That command is given new text
                            // and four positional parameters.
                            SQLiteTransaction = SQLiteConnection.BeginTransaction();
                            SQLiteCommand.Connection = SQLiteConnection;//Set to connect to the database

                            query = "INSERT INTO DummyMesswerte (Zeit, Messwert, SystemStatus, FehlerCode) VALUES (@Zeit, @Messwert, @SystemStatus, @FehlerCode);";
                            SQLiteCommand.CommandText = query;
                            SQLiteCommand.Parameters.Add("@Zeit", DbType.DateTime);
                            SQLiteCommand.Parameters.Add("@Messwert", DbType.Double);
                            SQLiteCommand.Parameters.Add("@SystemStatus", DbType.Int32);
                            SQLiteCommand.Parameters.Add("@FehlerCode", DbType.Int32);

                            // Marker rows carry the fixed value -999999.999999 with SystemStatus
                            // and FehlerCode both 0. Parameters are set by index, so indexes 0 to
                            // 3 must match the order in which they were added above.
                            SQLiteCommand.Parameters[0].Value = StartZeit1;
                            SQLiteCommand.Parameters[1].Value = -999999.999999;
                            SQLiteCommand.Parameters[2].Value = Convert.ToInt32(0);
                            SQLiteCommand.Parameters[3].Value = Convert.ToInt32(0);
                            // The leading marker is inserted only when a minimum existed, so an
                            // empty table stays empty. A failed insert is logged but does not stop
                            // the module.
                            if (b_StartZeitExists == true)
                            {
                                try
                                {
                                    startTime1 = DateTime.UtcNow;
                                    SQLiteCommand.ExecuteNonQuery();
                                    dtp = DateTime.UtcNow - startTime1;
                                }
                                catch (Exception ex)
                                {
                                    StackTrace st = new StackTrace(true);
                                    string Function = "Function: " + st.GetFrame(0).GetMethod().ToString() + " in Line: " +
                                        st.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(Function + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                }
                            }
                            // Only the timestamp changes for the trailing marker. The other three
                            // parameter values are reused from the leading one.
                            SQLiteCommand.Parameters[0].Value = EndZeit;
                            if (b_EndZeitExists == true)
                            {
                                try
                                {
                                    startTime1 = DateTime.UtcNow;
                                    SQLiteCommand.ExecuteNonQuery();
                                    dtp = DateTime.UtcNow - startTime1;
                                }
                                catch (Exception ex)
                                {
                                    StackTrace st = new StackTrace(true);
                                    string Function = "Function: " + st.GetFrame(0).GetMethod().ToString() + " in Line: " +
                                        st.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(Function + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                }
                            }

                            // Commits both marker rows together before the metadata queries run.
                            SQLiteTransaction.Commit();

                            SQLiteCommand = new SQLiteCommand();
                            SQLiteCommand.Transaction = SQLiteTransaction;
                            SQLiteCommand.Connection = SQLiteConnection;//Set to connect to the database

                            // The column name Index is quoted because INDEX is an SQL keyword in
                            // SQLite.
                            query = "SELECT Einheit, MessArt, IDNummer FROM SensorListe WHERE \"Index\" = @ModulIndex";//Query
                            SQLiteCommand.CommandText = query;
                            SQLiteCommand.Parameters.AddWithValue("@ModulIndex", ref_ModuleTag[i].ModuleProperties.ModuleIndexInDatabase);

                            startTime1 = DateTime.UtcNow;
                            SQLiteDataReader = SQLiteCommand.ExecuteReader();
                            // When the sensor list has no row for this module index, unit, kind
                            // and ID keep their previous values.
                            if (SQLiteDataReader.Read())
                            {
                                try
                                {
                                    // All three reads share one try block, so a failure on one
                                    // column leaves the columns after it unchanged for this
                                    // module.
                                    ref_ModuleTag[i].ModuleProperties.AnzeigeMessEinheit = SQLiteDataReader.GetInt16(0);
                                    ref_ModuleTag[i].ModuleProperties.AnzeigeMessArt = SQLiteDataReader.GetInt16(1);
                                    ref_ModuleTag[i].ModuleProperties.IDNumber = SQLiteDataReader.GetInt64(2);
                                }
                                catch (Exception ex)
                                {
                                    StackTrace st = new StackTrace(true);
                                    string Function = "Function: " + st.GetFrame(0).GetMethod().ToString() + " in Line: " +
                                        st.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(Function + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                }
                            }
                            SQLiteDataReader.Close();
                            dtp = DateTime.UtcNow - startTime1;

                            startTime1 = DateTime.UtcNow;
                            SQLiteCommand = new SQLiteCommand();
                            SQLiteCommand.Transaction = SQLiteTransaction;
                            SQLiteCommand.Connection = SQLiteConnection;//Set to connect to the database
                            // Reads alarm limits, decimal point, start and stop times, name and
                            // cycle time for this module and recording. Each column below has its
                            // own try block, so one unreadable column does not stop the rest.
                            query = "SELECT MinAlarm, MaxAlarm, DezimalPunkt, StartZeit, StoppZeit, Bezeichner, CycleTime FROM " +
                                    "Aufzeichnungen WHERE ModulIndex = @ModulIndex AND " +
                            "Aufzeichnung = @Aufzeichnung";//Query
                            SQLiteCommand.CommandText = query;
                            SQLiteCommand.Parameters.AddWithValue("@ModulIndex", ref_ModuleTag[i].ModuleProperties.ModuleIndexInDatabase);
                            SQLiteCommand.Parameters.AddWithValue("@Aufzeichnung", ref_ModuleTag[i].ModuleProperties.AufzeichnungsIndexInDatabase);
                            SQLiteDataReader = SQLiteCommand.ExecuteReader();
                            if (SQLiteDataReader.Read())
                            {
                                try
                                {
                                    try
                                    {
                                        ref_ModuleTag[i].ModuleProperties.MinAlarm = SQLiteDataReader.GetDouble(0);
                                    }
                                    catch (Exception e1)
                                    {
                                        StackTrace st1 = new StackTrace(true);
                                        string Function1 = "Function: " + st1.GetFrame(0).GetMethod().ToString() + " in Line: " +
                                            st1.GetFrame(0).GetFileLineNumber().ToString();
                                        EventLogging.WriteEventLog(Function1 + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e1, EventLogEntryType.Error);
                                    }
                                    try
                                    {
                                        ref_ModuleTag[i].ModuleProperties.MaxAlarm = SQLiteDataReader.GetDouble(1);
                                    }
                                    catch (Exception e1)
                                    {
                                        StackTrace st1 = new StackTrace(true);
                                        string Function1 = "Function: " + st1.GetFrame(0).GetMethod().ToString() + " in Line: " +
                                            st1.GetFrame(0).GetFileLineNumber().ToString();
                                        EventLogging.WriteEventLog(Function1 + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e1, EventLogEntryType.Error);
                                    }
                                    try
                                    {
                                        ref_ModuleTag[i].ModuleProperties.AnzeigeDecimalPointPosition = SQLiteDataReader.GetInt16(2);
                                    }
                                    catch (Exception e1)
                                    {
                                        StackTrace st1 = new StackTrace(true);
                                        string Function1 = "Function: " + st1.GetFrame(0).GetMethod().ToString() + " in Line: " +
                                            st1.GetFrame(0).GetFileLineNumber().ToString();
                                        EventLogging.WriteEventLog(Function1 + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e1, EventLogEntryType.Error);
                                    }
                                    try
                                    {
                                        // When the stored start time is missing or unreadable, the
                                        // earliest measurement minus five seconds is used instead.
                                        // If no measurement exists either, that is the time the
                                        // MIN query ran.
                                        out_dt_StartZeit[i] = SQLiteDataReader.GetDateTime(3);
                                    }
                                    catch (Exception)
                                    {
                                        out_dt_StartZeit[i] = StartZeit1;
                                    }
                                    try
                                    {
                                        // Likewise, the stop time falls back to the latest
                                        // measurement plus five seconds, or to the time the MAX
                                        // query ran.
                                        out_dt_StoppZeit[i] = SQLiteDataReader.GetDateTime(4);
                                    }
                                    catch (Exception)
                                    {
                                        out_dt_StoppZeit[i] = EndZeit;
                                    }
                                    try
                                    {
                                        // An unreadable or NULL name becomes an empty string and
                                        // is not logged.
                                        ref_ModuleTag[i].ModuleProperties.ModuleName = SQLiteDataReader.GetString(5);
                                    }
                                    catch (Exception ex)
                                    {
                                        ref_ModuleTag[i].ModuleProperties.ModuleName = "";
                                    }
                                    try
                                    {
                                        ref_ModuleTag[i].ModuleProperties.CycleTime = SQLiteDataReader.GetDouble(6);
                                    }
                                    catch (Exception e1)
                                    {
                                        StackTrace st1 = new StackTrace(true);
                                        string Function1 = "Function: " + st1.GetFrame(0).GetMethod().ToString() + " in Line: " +
                                            st1.GetFrame(0).GetFileLineNumber().ToString();
                                        EventLogging.WriteEventLog(Function1 + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e1, EventLogEntryType.Error);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    StackTrace st = new StackTrace(true);
                                    string Function = "Function: " + st.GetFrame(0).GetMethod().ToString() + " in Line: " +
                                        st.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(Function + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                    MessageBox.Show(Function + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }
                            SQLiteDataReader.Close();
                            dtp = DateTime.UtcNow - startTime1;

                            // A fresh cl_Tag is built for the event rather than passing the array
                            // element itself.
                            EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag CurrentModuleProperties = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag();
                            CurrentModuleProperties.ModuleProperties = ref_ModuleTag[i].ModuleProperties;

                            #region raise update module parameter...
                            // Fires before this module's measurements are copied into
                            // CompleteValueTable.
                            NeedfulThings.Functions.RaiseEvent(evh_UpdateModuleTag, new object[1] { CurrentModuleProperties });
                            #endregion

                            // The SELECT returns the copied rows plus up to two marker rows, in
                            // the state left by the updates above.
                            SQLiteDataAdapter = new SQLiteDataAdapter("SELECT * FROM DummyMesswerte", SQLiteConnection);

                            CompleteValueTable.DataSetName = "Messwerten";

                            // MessArtString is rebuilt in the lines that follow. The final value
                            // names the DataTable and has the form AufzeichnungsIndex, then
                            // ModulIndex, then ID, each on its own line. For example, recording 7,
                            // module 3 and ID 42 give
                            // "AufzeichnungsIndex:7\r\nModulIndex:3\r\nID:42".
                            string MessArtString = EASYBUSFunctions.Functions.GetMeasurmentString(ref_ModuleTag[i].ModuleProperties.AnzeigeMessArt, Sprache.German);
                            MessArtString = "ID:" + ref_ModuleTag[i].ModuleProperties.IDNumber.ToString();
                            MessArtString = "ModulIndex:" + ref_ModuleTag[i].ModuleProperties.ModuleIndexInDatabase.ToString() + "\r\n" + MessArtString;
                            MessArtString = "AufzeichnungsIndex:" + ref_ModuleTag[i].ModuleProperties.AufzeichnungsIndexInDatabase.ToString() + "\r\n" + MessArtString;
                            // Fill creates a DataTable with that name in CompleteValueTable. If
                            // two modules yield the same name, their rows go into the same table.
                            SQLiteDataAdapter.Fill(CompleteValueTable, MessArtString);
                            SQLiteDataAdapter.Dispose();
                        }              // for (Int16 i = 0; i < ref_ModuleTag.Length; i++)
                    }              // if (SQLiteConnection.State == ConnectionState.Open)
                }
                catch (Exception ex)
                {
                    // The outer handler also records the source file name, which the inner
                    // handlers leave out.
                    StackTrace st = new StackTrace(true);
                    string Function = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " +
                        st.GetFrame(0).GetFileName() + " in Line: " +
                        st.GetFrame(0).GetFileLineNumber().ToString();
                    EventLogging.WriteEventLog(Function + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                    MessageBox.Show(Function + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                // Runs whether or not the loop finished, so the connection does not stay open
                // after the worker ends.
                SQLiteConnection.Close();
                // Total elapsed run time of this pass, measured from the moment DoWork was
                // entered.
                TimeSpan Zeit = DateTime.UtcNow - StartZeit;
            }
            #endregion

            /// <summary>
            /// The caller's module array is stored as is, and DoWork writes the loaded properties
            /// into its elements while it runs. RunWorkerAsync throws when the worker is already
            /// busy, so callers can check IsBusy before starting another run.
            /// </summary>
            public void StartProcessInBackground(ref EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] param_ModuleTag)
            {
                _b_ProcessFinished = false;
                // Both flags are cleared before the worker starts; DoWork sets the running flag
                // once it begins.
                _b_ProcessRunning = false;
                ref_ModuleTag = param_ModuleTag;
                param_ModuleTag = ref_ModuleTag;
                bgw.RunWorkerAsync();
            }


            #region class properties

            /// <summary>
            /// Reads the flag that DoWork sets at its start and StartProcessInBackground clears
            /// before each run.
            /// </summary>
            public bool ProcessStillRunning
            {
                get { return this._b_ProcessRunning; }
            }

            public bool ProcessFinished
            {
                get { return this._b_ProcessFinished; }
            }

            /// <summary>
            /// Reports the state of the BackgroundWorker itself, independent of the two flags
            /// above.
            /// </summary>
            public bool IsBusy
            {
                get { return bgw.IsBusy; }
            }
            #endregion
        }
        #endregion

    }              // public partial class UniversalDataBaseConnection
}              // namespace UniversalDataBaseConnection
