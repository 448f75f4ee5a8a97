/*
 * Builds, for each tag in ref_ModuleTag, a DataSet table of measurement rows read from an SQLite
 * database, and updates the tag's module properties from two lookup tables. DoWorkOld opens one
 * connection and handles the tags one at a time. For each tag it rebuilds the scratch table
 * DummyMesswerte, copies that tag's rows into it from Messwerten, rewrites rows that carry
 * negative error codes, and adds two boundary rows five seconds outside the data's time span. It
 * then reads SensorListe and Aufzeichnungen into the tag, raises evh_UpdateModuleTag, and fills
 * CompleteValueTable from the scratch table. out_dt_StartZeit and out_dt_StoppZeit hold each tag's
 * time range at the same index as ref_ModuleTag.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Data.SQLite;
using System.Windows.Forms;
using System.ComponentModel;

namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        public partial class GetSQLiteDataSetInBackgound
        {
            /// <summary>
            /// Has the DoWork handler signature but reads neither sender nor e and sets no Result;
            /// its output is left in CompleteValueTable, the two time arrays and the tag properties
            /// themselves.
            /// </summary>
            private void DoWorkOld(object sender, DoWorkEventArgs e)
            {
                // Marks the work as running and not finished at the start; nothing else in this
                // method changes these two flags.
                _b_ProcessRunning = true;
                _b_ProcessFinished = false;
                // One slot per tag, indexed like ref_ModuleTag, so tag i pairs with
                // out_dt_StartZeit[i] and out_dt_StoppZeit[i].
                out_dt_StartZeit = new DateTime[ref_ModuleTag.Length];
                out_dt_StoppZeit = new DateTime[ref_ModuleTag.Length];

                // A new DataSet for each run, so tables from an earlier run are not carried over;
                // one table is added for each tag processed.
                CompleteValueTable = new DataSet();

                bool LoadTableOK = false;

                
                try
                {
                    // Tab characters in the stored connection string are turned into spaces before
                    // the string is parsed.
                    SQLiteConnection = new SQLiteConnection(ConnectionString.Replace("\t", " "));
                    SQLiteConnection.Open();

                    // Everything below runs only when Open left the connection open; otherwise the
                    // method goes straight to closing it and fills no tables.
                    if (SQLiteConnection.State == ConnectionState.Open)
                    {
                        SQLiteCommand = new SQLiteCommand();
                        SQLiteCommand.Connection = SQLiteConnection;
                        String Command = "";

                        // All tags share the same connection and the same scratch table. An
                        // exception that escapes a step not wrapped in its own try goes to the
                        // outer catch and ends the loop, so later tags get no table.
                        for (short i = 0; i < ref_ModuleTag.Length; i++)
                        {
                           
                            // These defaults remain when no Aufzeichnungen row is found: a range
                            // from two minutes to one minute before the current UTC time. At 12:00
                            // UTC, for example, the pair is 11:58 and 11:59.
                            out_dt_StartZeit[i] = DateTime.UtcNow.AddMinutes(-2);
                            out_dt_StoppZeit[i] = DateTime.UtcNow.AddMinutes(-1);
                            
                            DateTime StoppZeit;
                            Boolean DataAvailable_Stopp;
                            DateTime StartZeit;
                            Boolean DataAvailable_Start;

                            EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag clTag;

                            try
                            {
                                if (SQLiteConnection.State == ConnectionState.Open)
                                {
                                    SQLiteCommand = new SQLiteCommand();
                                    SQLiteCommand.Connection = SQLiteConnection;
                                    // Dropping the scratch table clears the previous tag's rows.
                                    // When the table does not exist yet, as for the first tag on a
                                    // fresh database, the error is only logged and the loop goes
                                    // on.
                                    Command = "DROP TABLE DummyMesswerte";
                                    SQLiteCommand.CommandText = Command;
                                    SQLiteCommand.ExecuteNonQuery();
                                }
                            }
                            catch (Exception error)
                            {
                                // Frame 0 of a new StackTrace is this method itself; the line
                                // number comes from debug symbols and is 0 when none are present.
                                StackTrace myStackTrace = new StackTrace(true);
                                String ErrorMessage = "Function: " + myStackTrace.GetFrame(0).GetMethod() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber();
                                ErrorLogging.EventLogging.WriteEventLog(ErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                            }
                            finally
                            {
                                // The table is created in finally, so it is recreated whether or
                                // not the drop succeeded; if the create itself fails, that
                                // exception leaves the loop through the outer catch.
                                if (SQLiteConnection.State == ConnectionState.Open)
                                {
                                    SQLiteCommand = new SQLiteCommand();
                                    SQLiteCommand.Connection = SQLiteConnection;
                                    Command = "CREATE TABLE DummyMesswerte ( Zeit DATETIME, Messwert FLOAT, SystemStatus INTEGER, FehlerCode INTEGER )";
                                    SQLiteCommand.CommandText = Command;
                                    SQLiteCommand.ExecuteNonQuery();
                                    LoadTableOK = true;
                                }
                            }
                            
                            // Copies only the rows of this tag's module and recording index, with
                            // FloatValue landing in Messwert. The column list names FehlerCode
                            // before SystemStatus to match the SELECT order. The command object
                            // reused here is the one created last above.
                            Command = "INSERT INTO DummyMesswerte ( Zeit, Messwert, FehlerCode, SystemStatus) SELECT Zeit, FloatValue, FehlerCode, SystemStatus FROM Messwerten WHERE ModulIndex = " +
                                      ref_ModuleTag[i].ModuleProperties.ModuleIndexInDatabase.ToString() +
                                      " AND Aufzeichnung = " +
                                      ref_ModuleTag[i].ModuleProperties.AufzeichnungsIndexInDatabase.ToString();
                            SQLiteCommand.CommandText = Command;
                            SQLiteCommand.ExecuteNonQuery();

                            SQLiteCommand = new SQLiteCommand();
                            SQLiteCommand.Connection = SQLiteConnection;
                            // Rows with error code -36 get their Messwert copied into
                            // SystemStatus. This must run before the next update, which overwrites
                            // Messwert for every negative error code, -36 included.
                            Command = "UPDATE DummyMesswerte SET SystemStatus = Messwert WHERE FehlerCode = -36";
                            SQLiteCommand.CommandText = Command;
                            SQLiteCommand.ExecuteNonQuery();

                            SQLiteCommand = new SQLiteCommand();
                            SQLiteCommand.Connection = SQLiteConnection;
                            // Every row with a negative error code gets the fixed value
                            // -999999.999999 in Messwert; the boundary rows inserted below carry
                            // the same value.
                            Command = "UPDATE DummyMesswerte SET Messwert = -999999.999999 WHERE FehlerCode < 0";
                            SQLiteCommand.CommandText = Command;
                            SQLiteCommand.ExecuteNonQuery();

                            SQLiteCommand = new SQLiteCommand();
                            // Fallback stop time, kept if the table is empty or the value cannot
                            // be read.
                            StoppZeit = DateTime.UtcNow;

                            SQLiteCommand.Connection = SQLiteConnection;
                            // MAX over an empty table still returns one row, holding NULL, so Read
                            // below succeeds and the reader is closed in finally.
                            Command = "SELECT MAX(Zeit) FROM DummyMesswerte ";

                            SQLiteCommand.CommandText = Command;
                            SQLiteDataReader = SQLiteCommand.ExecuteReader();
                            DataAvailable_Stopp = false;
                            if (SQLiteDataReader.Read())
                            {
                                try
                                {
                                    // A NULL result comes back as DBNull, whose ToString is empty.
                                    // An empty table therefore leaves StoppZeit at the current
                                    // time and DataAvailable_Stopp false.
                                    if (SQLiteDataReader.GetValue(0).ToString() != "")
                                    {
                                        // The stop time is the newest sample plus five seconds; a
                                        // newest sample at 10:30:00 gives 10:30:05.
                                        StoppZeit = SQLiteDataReader.GetDateTime(0).AddSeconds((double)(5));
                                        DataAvailable_Stopp = true;
                                    }
                                }
                                catch (Exception error)
                                {
                                    StackTrace myStackTrace = new StackTrace(true);
                                    String ErrorMessage = "Function: " + myStackTrace.GetFrame(0).GetMethod() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber();
                                    ErrorLogging.EventLogging.WriteEventLog(ErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                                    MessageBox.Show(ErrorMessage + "\n" +
                                                    Assembly.GetExecutingAssembly().ToString() + "\n" +
                                                    error.Message.ToString() + "\n" +
                                                    error.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                finally
                                {
                                    SQLiteDataReader.Close();
                                }
                            }

                            SQLiteCommand = new SQLiteCommand();
                            // Fallback start time, kept under the same conditions as StoppZeit
                            // above.
                            StartZeit = DateTime.UtcNow;

                            SQLiteCommand.Connection = SQLiteConnection;
                            Command = "SELECT MIN(Zeit) FROM DummyMesswerte ";

                            SQLiteCommand.CommandText = Command;
                            SQLiteDataReader = SQLiteCommand.ExecuteReader();
                            DataAvailable_Start = false;
                            if (SQLiteDataReader.Read())
                            {
                                try
                                {
                                    if (SQLiteDataReader.GetValue(0).ToString() != "")
                                    {
                                        // The start time is the oldest sample minus five seconds;
                                        // an oldest sample at 10:00:00 gives 09:59:55.
                                        StartZeit = SQLiteDataReader.GetDateTime(0).AddSeconds((double)(-5));
                                        DataAvailable_Start = true;
                                    }
                                }
                                catch (Exception error)
                                {
                                    StackTrace myStackTrace = new StackTrace(true);
                                    String ErrorMessage = "Function: " + myStackTrace.GetFrame(0).GetMethod() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber();
                                    ErrorLogging.EventLogging.WriteEventLog(ErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                                    MessageBox.Show(ErrorMessage + "\n" +
                                                    Assembly.GetExecutingAssembly().ToString() + "\n" +
                                                    error.Message.ToString() + "\n" +
                                                    error.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                finally
                                {
                                    SQLiteDataReader.Close();
                                }
                            }

                            // Reuses the command created for the MIN query. The four parameters
                            // are added once and the insert runs twice, first with the start time
                            // and then with the stop time.
                            SQLiteCommand.Connection = SQLiteConnection;
                            Command = "INSERT INTO DummyMesswerte (Zeit, Messwert, SystemStatus, FehlerCode) VALUES (@Zeit, @Messwert, @SystemStatus, @FehlerCode);";
                            SQLiteCommand.CommandText = Command;
                            SQLiteCommand.Parameters.Add("@Zeit", DbType.DateTime);
                            SQLiteCommand.Parameters.Add("@Messwert", DbType.Double);
                            SQLiteCommand.Parameters.Add("@SystemStatus", DbType.Int32);
                            SQLiteCommand.Parameters.Add("@FehlerCode", DbType.Int32);

                            // Both boundary rows carry -999999.999999 as the value, with status 0
                            // and error code 0.
                            SQLiteCommand.Parameters[0].Value = StartZeit;
                            SQLiteCommand.Parameters[1].Value = -999999.999999;
                            SQLiteCommand.Parameters[2].Value = 0;
                            SQLiteCommand.Parameters[3].Value = 0;

                            // Boundary rows are inserted only when the table had data, so an empty
                            // recording stays empty. For example, samples from 10:00:00 to
                            // 10:30:00 gain rows at 09:59:55 and 10:30:05.
                            if (DataAvailable_Start == true)
                            {
                                try
                                {
                                    SQLiteCommand.ExecuteNonQuery();
                                }
                                catch (Exception error)
                                {
                                    StackTrace myStackTrace = new StackTrace(true);
                                    String ErrorMessage = "Function: " + myStackTrace.GetFrame(0).GetMethod() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber();
                                    ErrorLogging.EventLogging.WriteEventLog(ErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                                }
                            }

                            // Only the time changes for the second insert; the other three
                            // parameter values carry over from the first.
                            SQLiteCommand.Parameters[0].Value = StoppZeit;
                            if (DataAvailable_Stopp == true)
                            {
                                try
                                {
                                    SQLiteCommand.ExecuteNonQuery();
                                }
                                catch (Exception error)
                                {
                                    StackTrace myStackTrace = new StackTrace(true);
                                    String ErrorMessage = "Function: " + myStackTrace.GetFrame(0).GetMethod() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber();
                                    ErrorLogging.EventLogging.WriteEventLog(ErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                                }
                            }

                            SQLiteCommand = new SQLiteCommand();
                            // SQLiteTransaction is a field of the class; this method does not
                            // begin or commit it.
                            SQLiteCommand.Transaction = SQLiteTransaction;
                            SQLiteCommand.Connection = SQLiteConnection;
                            // Index is quoted because it is an SQL keyword. The sensor row is
                            // matched by module index alone, not by recording.
                            Command = "SELECT Einheit, MessArt, IDNummer FROM SensorListe WHERE \"Index\" = " + ref_ModuleTag[i].ModuleProperties.ModuleIndexInDatabase.ToString();

                            SQLiteCommand.CommandText = Command;
                            SQLiteDataReader = SQLiteCommand.ExecuteReader();
                            if (SQLiteDataReader.Read())
                            {
                                try
                                {
                                    // These three reads share one try, so if Einheit cannot be
                                    // read as Int16, MessArt and IDNummer are not set either and
                                    // keep their earlier values. If no row matches, nothing is
                                    // changed.
                                    ref_ModuleTag[i].ModuleProperties.AnzeigeMessEinheit = SQLiteDataReader.GetInt16(0);
                                    ref_ModuleTag[i].ModuleProperties.AnzeigeMessArt = SQLiteDataReader.GetInt16(1);
                                    ref_ModuleTag[i].ModuleProperties.IDNumber = SQLiteDataReader.GetInt64(2);
                                }
                                catch (Exception error)
                                {
                                    StackTrace myStackTrace = new StackTrace(true);
                                    String ErrorMessage = "Function: " + myStackTrace.GetFrame(0).GetMethod() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber();
                                    ErrorLogging.EventLogging.WriteEventLog(ErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                                }
                            }
                            // Closed outside any try, so it runs whether or not a row was read.
                            SQLiteDataReader.Close();

                            SQLiteCommand = new SQLiteCommand();
                            SQLiteCommand.Transaction = SQLiteTransaction;
                            SQLiteCommand.Connection = SQLiteConnection;
                            // Recording metadata is matched on both module index and recording
                            // index, the same pair used for the copy into the scratch table.
                            Command = "SELECT MinAlarm, MaxAlarm, DezimalPunkt, StartZeit, StoppZeit, Bezeichner, CycleTime FROM Aufzeichnungen WHERE ModulIndex = " + 
                                                                                                                                                 ref_ModuleTag[i].ModuleProperties.ModuleIndexInDatabase.ToString() + 
                                                                                                                                                 " AND Aufzeichnung = " +
                                                                                                                                                 ref_ModuleTag[i].ModuleProperties.AufzeichnungsIndexInDatabase.ToString();

                            SQLiteCommand.CommandText = Command;
                            SQLiteDataReader = SQLiteCommand.ExecuteReader();
                            if (SQLiteDataReader.Read())
                            {
                                try
                                {
                                    // Each column has its own try, so a NULL or mistyped column
                                    // does not stop the others from loading; a failed numeric
                                    // field keeps its previous value.
                                    try{ref_ModuleTag[i].ModuleProperties.MinAlarm = SQLiteDataReader.GetDouble(0);}
                                    catch(Exception error)
                                    {
                                        StackTrace myStackTrace = new StackTrace(true);
                                        String ErrorMessage = "Function: " + myStackTrace.GetFrame(0).GetMethod() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber();
                                        ErrorLogging.EventLogging.WriteEventLog(ErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                                    }

                                    try{ref_ModuleTag[i].ModuleProperties.MaxAlarm = SQLiteDataReader.GetDouble(1);}
                                    catch(Exception error)
                                    {
                                        StackTrace myStackTrace = new StackTrace(true);
                                        String ErrorMessage = "Function: " + myStackTrace.GetFrame(0).GetMethod() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber();
                                        ErrorLogging.EventLogging.WriteEventLog(ErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                                    }
                                    
                                    try{ref_ModuleTag[i].ModuleProperties.AnzeigeDecimalPointPosition = SQLiteDataReader.GetInt16(2);}
                                    catch(Exception error)
                                    {
                                        StackTrace myStackTrace = new StackTrace(true);
                                        String ErrorMessage = "Function: " + myStackTrace.GetFrame(0).GetMethod() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber();
                                        ErrorLogging.EventLogging.WriteEventLog(ErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                                    }
                                    
                                    // The stored recording start takes priority. If it cannot be
                                    // read, the padded MIN time is used instead, which is the
                                    // current UTC time when the table was empty.
                                    try{out_dt_StartZeit[i] = SQLiteDataReader.GetDateTime(3);}
                                    catch(Exception error)
                                    {
                                        out_dt_StartZeit[i] = StartZeit;
                                        StackTrace myStackTrace = new StackTrace(true);
                                        String ErrorMessage = "Function: " + myStackTrace.GetFrame(0).GetMethod() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber();
                                        ErrorLogging.EventLogging.WriteEventLog(ErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                                    }
                                    
                                    // The stop time follows the same rule, falling back to the
                                    // padded MAX time or, for an empty table, to the current UTC
                                    // time.
                                    try{out_dt_StoppZeit[i] = SQLiteDataReader.GetDateTime(4);}
                                    catch(Exception error)
                                    {
                                        out_dt_StoppZeit[i] = StoppZeit;
                                        StackTrace myStackTrace = new StackTrace(true);
                                        String ErrorMessage = "Function: " + myStackTrace.GetFrame(0).GetMethod() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber();
                                        ErrorLogging.EventLogging.WriteEventLog(ErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);                                    
                                    }

                                    try { ref_ModuleTag[i].ModuleProperties.ModuleName = SQLiteDataReader.GetString(5); }
                                    catch (Exception error)
                                    {
                                        StackTrace myStackTrace = new StackTrace(true);
                                        String ErrorMessage = "Function: " + myStackTrace.GetFrame(0).GetMethod() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber();
                                        ErrorLogging.EventLogging.WriteEventLog(ErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                                        // A name that cannot be read is set to an empty string,
                                        // unlike the numeric fields, which keep their previous
                                        // values.
                                        ref_ModuleTag[i].ModuleProperties.ModuleName = "";
                                    }

                                    try { ref_ModuleTag[i].ModuleProperties.CycleTime = SQLiteDataReader.GetDouble(6); }
                                    catch (Exception error)
                                    {
                                        StackTrace myStackTrace = new StackTrace(true);
                                        String ErrorMessage = "Function: " + myStackTrace.GetFrame(0).GetMethod() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber();
                                        ErrorLogging.EventLogging.WriteEventLog(ErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                                    }

                                }
                                catch (Exception error)
                                {
                                    // This handler only sees errors from outside the per-column
                                    // blocks. It is the one handler in this read that also shows a
                                    // message box.
                                    StackTrace myStackTrace = new StackTrace(true);
                                    String ErrorMessage = "Function: " + myStackTrace.GetFrame(0).GetMethod() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber();
                                    ErrorLogging.EventLogging.WriteEventLog(ErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                                    MessageBox.Show(ErrorMessage + "\n" +
                                                    Assembly.GetExecutingAssembly().ToString() + "\n" +
                                                    error.Message.ToString() + "\n" +
                                                    error.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                            // If no Aufzeichnungen row matched, out_dt_StartZeit[i] and
                            // out_dt_StoppZeit[i] keep the two-minute and one-minute defaults set
                            // at the top of the loop.
                            SQLiteDataReader.Close();


                            //HIER WIRD EREIGNIS RAUSGESCHICKT!!!!
                            clTag = new EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag();
                            // The event is raised after both lookups, so listeners receive a new
                            // tag object holding the module properties just read.
                            clTag.ModuleProperties = ref_ModuleTag[i].ModuleProperties;
                            NeedfulThings.Functions.RaiseEvent(evh_UpdateModuleTag, new Object[] { clTag });

                            // The adapter reads the scratch table as it is now, boundary rows
                            // included. The table is dropped at the start of the next tag, so this
                            // fill has to happen inside the loop.
                            SQLiteDataAdapter = new SQLiteDataAdapter("SELECT * FROM DummyMesswerte", SQLiteConnection);
                            CompleteValueTable.DataSetName = "Messwerten";
                            String tablename = EASYBUSFunctions.Functions.GetMeasurmentString(ref_ModuleTag[i].ModuleProperties.AnzeigeMessArt, EASYBUSCommands.Sprache.English);
                            // The final name is built in steps: ID first, then module index and
                            // recording index are each placed in front with a CRLF. For recording
                            // 3, module 12 and ID 456 this gives
                            // "AufzeichnungsIndex:3\r\nModulIndex:12\r\nID:456".
                            tablename = "ID:" + ref_ModuleTag[i].ModuleProperties.IDNumber.ToString();
                            tablename = "ModulIndex:" + ref_ModuleTag[i].ModuleProperties.ModuleIndexInDatabase.ToString() + "\r\n" + tablename;
                            tablename = "AufzeichnungsIndex:" + ref_ModuleTag[i].ModuleProperties.AufzeichnungsIndexInDatabase.ToString() + "\r\n" + tablename;
                            // If two tags produce the same name, Fill adds rows to the existing
                            // table instead of creating a second one.
                            SQLiteDataAdapter.Fill(CompleteValueTable, tablename);
                        }
                    }
                }
                catch (Exception error)
                {
                    // Errors that reach here end processing for the remaining tags. Unlike the
                    // inner handlers, this message also names the source file.
                    StackTrace myStackTrace = new StackTrace(true);
                    String ErrorMessage = "Function: " + myStackTrace.GetFrame(0).GetMethod() + "in File: " + myStackTrace.GetFrame(0).GetFileName() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber();
                    ErrorLogging.EventLogging.WriteEventLog(ErrorMessage + " failed...\n", Assembly.GetExecutingAssembly(), error, EventLogEntryType.Error);
                    MessageBox.Show(ErrorMessage + "\n" +
                                    Assembly.GetExecutingAssembly().ToString() + "\n" +
                                    error.Message.ToString() + "\n" +
                                    error.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                
                // The connection is closed both after success and after a caught error, since the
                // outer catch does not rethrow.
                SQLiteConnection.Close();
            }
        }

    }
}
