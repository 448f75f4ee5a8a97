/*
 * Reads the stored measurements from an SQLite database for each pair of sensor index and record
 * index. Each pair becomes one DataTable in a shared DataSet, and the pair's metadata from
 * SensorListe and Aufzeichnungen goes into parallel out arrays. Each pair passes through the
 * scratch table DummyMesswerte: the table is dropped, recreated, filled from Messwerten and
 * adjusted for error codes and local time, then copied into the DataSet by a data adapter. The
 * connection, command, reader and adapter are shared class fields, so these steps must run in this
 * order on one open connection. Only the SQLite branch reads data and can return true; failures go
 * to the event log, and most are also shown in a message box.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        /// <summary>
        /// Returns true only when the SQLite path has handled every pair and closed the connection.
        /// The two index arrays are read in parallel with one counter. The loop length comes from
        /// the record array, but the out arrays are sized from the sensor array, so the record
        /// array must not be longer. Slot i of every out array belongs to pair i and to the
        /// DataTable added for it.
        /// </summary>
        public bool GetDataSet(Int64[] param_i64_SensorIndex, Int64[] param_i64_RecordIndex, out DataSet out_DataSet,
            out double[] out_dbl_MinAlarm, out double[] out_dbl_MaxAlarm, out Int16[] out_i16_AnzeigeEinheit,
            out Int16[] out_i16_AnzeigeMessart, out Int16[] out_i16_DezimalPunktPosition, out Int64[] out_i64_IDNumber,
            out DateTime[] out_dt_StartZeit, out DateTime[] out_dt_StoppZeit, out string[] out_str_Bezeichner, out double[] out_dbl_Scale,
            out double[] out_dbl_Offset, out double[] out_dbl_CycleTime)
        {
            // Every out array gets one slot per sensor index before anything can fail, so callers
            // always receive allocated arrays even when false is returned. Slots not reached by
            // the loop keep 0, DateTime.MinValue or null.
            out_i16_DezimalPunktPosition = new short[param_i64_SensorIndex.Length];
            out_i16_AnzeigeEinheit = new short[param_i64_SensorIndex.Length];
            out_i16_AnzeigeMessart = new short[param_i64_SensorIndex.Length];
            out_dbl_MaxAlarm = new double[param_i64_SensorIndex.Length];
            out_dbl_MinAlarm = new double[param_i64_SensorIndex.Length];
            out_i64_IDNumber = new Int64[param_i64_SensorIndex.Length];
            out_dt_StartZeit = new DateTime[param_i64_SensorIndex.Length];
            out_dt_StoppZeit = new DateTime[param_i64_SensorIndex.Length];
            out_str_Bezeichner = new string[param_i64_SensorIndex.Length];
            out_dbl_CycleTime = new double[param_i64_SensorIndex.Length];
            out_dbl_Offset = new double[param_i64_SensorIndex.Length];
            out_dbl_Scale = new double[param_i64_SensorIndex.Length];
            // One DataSet collects a table for every pair, so a caller gets as many tables as
            // pairs that were filled before any failure.
            out_DataSet = new System.Data.DataSet();
            
            try
            {
                // When the database was never initialized, no branch runs and the method returns
                // false with the empty results allocated above.
                if (_b_WasDataBaseInitialized)
                {
                    try
                    {
                        switch (db_DataBaseType)
                        {
                            case DataBaseType.MSAccess:
                                try
                                {
                                    if (ODBCConnection.State == ConnectionState.Open)
                                    {
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Frame 0 of a stack trace built here is this method itself,
                                    // so the log text names GetDataSet. File name and line number
                                    // are known only when debug symbols are present; otherwise
                                    // they come back as null and 0.
                                    System.Diagnostics.StackTrace stackTracer_ = new System.Diagnostics.StackTrace(true);
                                    string functionName = "Function: " + stackTracer_.GetFrame(0).GetMethod().ToString() + "in File: " + stackTracer_.GetFrame(0).GetFileName() + " in Line: " + stackTracer_.GetFrame(0).GetFileLineNumber();
                                    ErrorLogging.EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                    MessageBox.Show(functionName + "\n"
+ System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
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
                                    DateTime UTCTimeStart = DateTime.UtcNow; //Timestamp on function entering...
                                    bool canstartincommand = false;
                                    try
                                    {
                                        // Tabs in the stored connection string are turned into
                                        // spaces before opening. Each call creates a new
                                        // connection and stores it in the shared field, replacing
                                        // the earlier one.
                                        SQLiteConnection = new SQLiteConnection(ConnectionString.Replace("\t", " "));
                                        (SQLiteConnection as SQLiteConnection).Open();
                                        if (SQLiteConnection.State == ConnectionState.Open)
                                        {
                                            SQLiteCommand = new SQLiteCommand();
                                            SQLiteCommand.Connection = SQLiteConnection;
                                            string querry;
                                            // One pass per pair: stage its readings in
                                            // DummyMesswerte, read its metadata, then fill one
                                            // DataTable. The scratch table is rebuilt on every
                                            // pass, so the table filled at the end of a pass holds
                                            // only that pair's rows.
                                            for (int counter = 0; counter < param_i64_RecordIndex.Length; counter++)
                                            {
                                                // Metadata slots are reset first. A pair without a
                                                // matching SensorListe or Aufzeichnungen row
                                                // therefore reports zeros, an empty name, and the
                                                // current UTC time as both start and stop.
                                                out_dbl_MaxAlarm[counter] = 0;
                                                out_dbl_MinAlarm[counter] = 0;
                                                out_i16_DezimalPunktPosition[counter] = 0;
                                                out_i16_AnzeigeEinheit[counter] = 0;
                                                out_i16_AnzeigeMessart[counter] = 0;
                                                out_i64_IDNumber[counter] = 0;
                                                out_dt_StartZeit[counter] = DateTime.UtcNow;
                                                out_dt_StoppZeit[counter] = DateTime.UtcNow;
                                                out_str_Bezeichner[counter] = "";
                                                // Dropping the scratch table fails when it does not
                                                // exist yet, for example on the first use of a
                                                // database. That error is only logged, and the
                                                // finally block recreates the table either way.
                                                try
                                                {
                                                    if (SQLiteConnection.State == ConnectionState.Open)
                                                    {
                                                        SQLiteCommand = new SQLiteCommand();
                                                        SQLiteCommand.Connection = SQLiteConnection;
                                                        querry = "DROP TABLE DummyMesswerte";
                                                        SQLiteCommand.CommandText = querry;
                                                        SQLiteCommand.ExecuteNonQuery();
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    System.Diagnostics.StackTrace stackTracer_ = new System.Diagnostics.StackTrace(true);
                                                    string functionName = "Function: " + stackTracer_.GetFrame(0).GetMethod().ToString() + " in Line: " + stackTracer_.GetFrame(0).GetFileLineNumber();
                                                    ErrorLogging.EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                                }
                                                finally
                                                {
                                                    if (SQLiteConnection.State == ConnectionState.Open)
                                                    {
                                                        SQLiteCommand = new SQLiteCommand();
                                                        SQLiteCommand.Connection = SQLiteConnection;
                                                        // The columns are listed in a different order than
                                                        // in the INSERT below; that INSERT names its columns
                                                        // explicitly, so the values still land in the right
                                                        // places.
                                                        querry = "CREATE TABLE DummyMesswerte ( Zeit DATETIME, Messwert FLOAT, SystemStatus INTEGER, FehlerCode INTEGER )";
                                                        SQLiteCommand.CommandText = querry;
                                                        SQLiteCommand.ExecuteNonQuery();
                                                        canstartincommand = true;
                                                    }
                                                }

                                                // Copies this pair's raw readings, with FloatValue
                                                // becoming Messwert. Both indices are numbers turned
                                                // into text and concatenated into the query.
                                                querry = "INSERT INTO DummyMesswerte ( Zeit, Messwert, FehlerCode, SystemStatus) SELECT Zeit, FloatValue, FehlerCode, SystemStatus FROM Messwerten WHERE ModulIndex = " + param_i64_SensorIndex[counter].ToString() + " AND Aufzeichnung = " + param_i64_RecordIndex[counter].ToString();
                                                SQLiteCommand.CommandText = querry;
                                                SQLiteCommand.ExecuteNonQuery();
                                                SQLiteCommand = new SQLiteCommand();
                                                SQLiteCommand.Connection = SQLiteConnection;
                                                // For error code -36 the reading is kept as the
                                                // system status. This must run before the next
                                                // update, which overwrites Messwert in every row
                                                // with a negative error code; the other order would
                                                // copy the marker value instead.
                                                querry = "UPDATE DummyMesswerte SET SystemStatus = Messwert WHERE FehlerCode = -36";
                                                SQLiteCommand.CommandText = querry;
                                                SQLiteCommand.ExecuteNonQuery();
                                                SQLiteCommand.Connection = SQLiteConnection;
                                                // Every row with a negative error code gets the
                                                // marker -999999.999999 in place of its reading. For
                                                // example, FehlerCode -36 with Messwert 12 ends with
                                                // SystemStatus 12 and Messwert -999999.999999.
                                                querry = "UPDATE DummyMesswerte SET Messwert = -999999.999999 WHERE FehlerCode < 0";
                                                SQLiteCommand.CommandText = querry;
                                                SQLiteCommand.ExecuteNonQuery();
                                                try
                                                {
                                                    // Rewrites each time stamp from UTC into local time
                                                    // by replacing, inside the stored text, the form
                                                    // produced by datetime(Zeit) with datetime(Zeit,
                                                    // 'localtime'). A stored value whose text does not
                                                    // contain that form stays unchanged. A failure here
                                                    // is reported but does not stop the pair.
                                                    querry = "UPDATE DummyMesswerte SET Zeit = REPLACE(CAST(Zeit AS varchar), CAST(datetime(Zeit) AS varchar), CAST(datetime(Zeit, 'localtime') AS varchar))";
                                                    SQLiteCommand.CommandText = querry;
                                                    SQLiteCommand.ExecuteNonQuery();
                                                }
                                                catch (Exception ex)
                                                {
                                                    System.Diagnostics.StackTrace stackTracer_ = new System.Diagnostics.StackTrace(true);
                                                    string functionName ="Function: " + stackTracer_.GetFrame(0).GetMethod().ToString() + " in Line: " + stackTracer_.GetFrame(0).GetFileLineNumber();
                                                    ErrorLogging.EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                                    MessageBox.Show(functionName + "\n"
    + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                }
                                                SQLiteCommand = new SQLiteCommand();
                                                SQLiteCommand.Transaction = SQLiteTransaction;
                                                SQLiteCommand.Connection = SQLiteConnection;
                                                // Reads sensor metadata by sensor index; Index is
                                                // quoted because it is an SQL keyword. Only the
                                                // first matching row is used.
                                                querry = "SELECT Einheit, MessArt, IDNummer, Offset, Scale FROM SensorListe WHERE \"Index\" = " + param_i64_SensorIndex[counter].ToString();
                                                SQLiteCommand.CommandText = querry;
                                                SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                                if (SQLiteDataReader.Read())
                                                {
                                                    try
                                                    {
                                                        // The reads stop at the first column that cannot be
                                                        // converted. Fields read before it keep their
                                                        // values, and the remaining fields keep the reset
                                                        // values.
                                                        out_i16_AnzeigeEinheit[counter] = SQLiteDataReader.GetInt16(0);
                                                        out_i16_AnzeigeMessart[counter] = SQLiteDataReader.GetInt16(1);
                                                        out_i64_IDNumber[counter] = SQLiteDataReader.GetInt64(2);
                                                        out_dbl_Offset[counter] = SQLiteDataReader.GetDouble(3);
                                                        out_dbl_Scale[counter] = SQLiteDataReader.GetDouble(4);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        System.Diagnostics.StackTrace stackTracer_ = new System.Diagnostics.StackTrace(true);
                                                        string functionName ="Function: " + stackTracer_.GetFrame(0).GetMethod().ToString() + " in Line: " + stackTracer_.GetFrame(0).GetFileLineNumber();
                                                        ErrorLogging.EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                                        MessageBox.Show(functionName + "\n"
+ System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                    }
                                                }
                                                // The reader must be closed before the next command
                                                // runs on the shared connection and reader field.
                                                SQLiteDataReader.Close();
                                                SQLiteCommand = new SQLiteCommand();
                                                SQLiteCommand.Transaction = SQLiteTransaction;
                                                SQLiteCommand.Connection = SQLiteConnection;
                                                // Reads recording metadata for the exact
                                                // sensor/record pair; only the first matching row is
                                                // used.
                                                querry = "SELECT MinAlarm, MaxAlarm, DezimalPunkt, StartZeit, StoppZeit, Bezeichner, CycleTime FROM Aufzeichnungen WHERE ModulIndex = " + param_i64_SensorIndex[counter].ToString() + " AND Aufzeichnung = " + param_i64_RecordIndex[counter].ToString();
                                                SQLiteCommand.CommandText = querry;
                                                SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                                if (SQLiteDataReader.Read())
                                                {
                                                    try
                                                    {
                                                        out_dbl_MinAlarm[counter] = SQLiteDataReader.GetDouble(0);
                                                        out_dbl_MaxAlarm[counter] = SQLiteDataReader.GetDouble(1);
                                                        out_i16_DezimalPunktPosition[counter] = SQLiteDataReader.GetInt16(2);
                                                        // Start time, stop time and cycle time each have
                                                        // their own empty catch. An unreadable value leaves
                                                        // only that slot at its reset value (UTC now for the
                                                        // times, 0 for the cycle time) and does not abort
                                                        // the other fields.
                                                        try
                                                        {
                                                            out_dt_StartZeit[counter] = SQLiteDataReader.GetDateTime(3);
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        try
                                                        {
                                                            out_dt_StoppZeit[counter] = SQLiteDataReader.GetDateTime(4);
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        // Unlike the fields around it, a failure here goes
                                                        // to the enclosing catch, which skips the cycle time
                                                        // and shows a message.
                                                        out_str_Bezeichner[counter] = SQLiteDataReader.GetString(5);
                                                        try
                                                        {
                                                            out_dbl_CycleTime[counter] = SQLiteDataReader.GetDouble(6);
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        System.Diagnostics.StackTrace stackTracer_ = new System.Diagnostics.StackTrace(true);
                                                        string functionName ="Function: " + stackTracer_.GetFrame(0).GetMethod().ToString() + " in Line: " + stackTracer_.GetFrame(0).GetFileLineNumber();
                                                        ErrorLogging.EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                                        MessageBox.Show(functionName + "\n"
    + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                    }
                                                }
                                                SQLiteDataReader.Close();
                                                // The adapter copies the current content of the
                                                // scratch table after the updates above, which is
                                                // only this pair's rows.
                                                SQLiteDataAdapter = new SQLiteDataAdapter("SELECT * FROM DummyMesswerte", SQLiteConnection);
                                                SQLiteDataAdapter.FillError += new FillErrorEventHandler(SQLiteDataAdapter_FillError);
                                                out_DataSet.DataSetName = "Messwerten";

                                                string sMessartString = EASYBUSFunctions.Functions.GetMeasurmentString(out_i16_AnzeigeMessart[counter], EASYBUSCommands.Sprache.German);
                                                // The table name stacks three lines joined by CR LF.
                                                // For example, record 2, sensor 4 and ID 1001 give
                                                // AufzeichnungsIndex:2, then ModulIndex:4, then
                                                // ID:1001.
                                                string sTableName = "ID:" + out_i64_IDNumber[counter].ToString();
                                                sTableName = "ModulIndex:" + param_i64_SensorIndex[counter].ToString() + "\r\n" + sTableName;
                                                sTableName = "AufzeichnungsIndex:" + param_i64_RecordIndex[counter].ToString() + "\r\n" + sTableName;

                                                // If two pairs produce the same table name, Fill
                                                // targets the existing table and adds the second
                                                // pair's rows to it.
                                                SQLiteDataAdapter.Fill(out_DataSet, sTableName);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Diagnostics.StackTrace stackTracer_ = new System.Diagnostics.StackTrace(true);
                                        string functionName = "Function: " + stackTracer_.GetFrame(0).GetMethod().ToString() + "in File: " + stackTracer_.GetFrame(0).GetFileName() + " in Line: " + stackTracer_.GetFrame(0).GetFileLineNumber();
                                        ErrorLogging.EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                        MessageBox.Show(functionName + "\n"
+ System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        // Any exception in the loop closes the connection and
                                        // returns false. The out arrays and the DataSet keep
                                        // whatever earlier pairs already produced.
                                        SQLiteConnection.Close();
                                        return false;
                                    }
                                    // Reached only when every pair went through; the connection is
                                    // closed before returning true.
                                    SQLiteConnection.Close();
                                    TimeSpan tsExecutingTime = DateTime.UtcNow - UTCTimeStart; //How long
                                    return true;
                                }
                                catch (Exception ex)
                                {
                                    System.Diagnostics.StackTrace stackTracer_ = new System.Diagnostics.StackTrace(true);
                                    string functionName = "Function: " + stackTracer_.GetFrame(0).GetMethod().ToString() + "in File: " + stackTracer_.GetFrame(0).GetFileName() + " in Line: " + stackTracer_.GetFrame(0).GetFileLineNumber();
                                    ErrorLogging.EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                    MessageBox.Show(functionName + "\n"
+ System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }

                                break;
                            default:
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.StackTrace stackTracer_ = new System.Diagnostics.StackTrace(true);
                        string functionName = "Function: " + stackTracer_.GetFrame(0).GetMethod().ToString() + "in File: " + stackTracer_.GetFrame(0).GetFileName() + " in Line: " + stackTracer_.GetFrame(0).GetFileLineNumber();
                        ErrorLogging.EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                        MessageBox.Show(functionName + "\n"
+ System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.StackTrace stackTracer_ = new System.Diagnostics.StackTrace(true);
                string functionName = "Function: " + stackTracer_.GetFrame(0).GetMethod().ToString() + "in File: " + stackTracer_.GetFrame(0).GetFileName() + " in Line: " + stackTracer_.GetFrame(0).GetFileLineNumber();
                ErrorLogging.EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                MessageBox.Show(functionName + "\n"
+ System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Reached for the other database types, an uninitialized database, and errors caught
            // by the outer handlers.
            return false;
        }
    }
}
