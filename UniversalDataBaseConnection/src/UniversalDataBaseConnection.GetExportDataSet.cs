/*
 * Builds a DataSet shaped like a wide export table. It has one Zeit column holding the union of
 * time stamps from all requested sensor/record pairs, plus one text column per pair with that
 * pair's reading, error text or status text at each time. The work happens in the SQLite scratch
 * table DummyMesswerte, which is dropped and recreated with only Zeit. For each pair, the readings
 * are loaded into parallel arrays, optionally thinned, merged in by time stamp, and written to a
 * newly added column. Finally a data adapter copies the table, sorted by time, into the result;
 * only the SQLite branch produces data.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

// 3rdParty
using System.Data;
using System.Data.Odbc;
using System.Data.SQLite;
using ErrorLogging;
using XML_Helper;

using NeedfulThings;
using EASYBUSCommands;
using EASYBUSFunctions;
using Conversions = EASYBUSFunctions.Conversions;
using Functions = EASYBUSFunctions.Functions;

namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        /// <summary>
        /// Get a DataSet the has the same struckture like a ASCII export data query at the EASYBUS Control software.
        /// </summary>
        /// <param name="param_i64_SensorIndex">Array with the sensorindex to get for export.</param>
        /// <param name="param_i64_RecordIndex">Array with the recordindex to get for export.</param>
        /// <param name="out_DataSet">The resulting System.Data.DataSet.</param>
        /// <param name="param_SystemLanguage">The system language.</param>
        /// <param name="param_b_DatenReduktion">The switch for the data reduction.</param>
        /// <param name="param_b_ShowFullErrorMessage">The switch for output full error message instead of short error messaage.</param>
        /// <param name="param_b_ShowStatusColumn">The switch for show status column in outher system language.</param>
        /// <returns>True if no errors.</returns>
        public bool GetExportDataSet(Int64[] param_i64_SensorIndex, Int64[] param_i64_RecordIndex, out DataSet out_DataSet, Sprache param_SystemLanguage, bool param_b_DatenReduktion, bool param_b_ShowFullErrorMessage, bool param_b_ShowStatusColumn)
        {
            // The result is allocated first, so the caller always gets a DataSet, empty when
            // nothing could be read.
            out_DataSet = new DataSet();
            try
            {
                if (_b_WasDataBaseInitialized)
                {
                    try
                    {
                        // The database type chosen at initialization selects the branch; only
                        // SQLite reads anything, and the other branches fall through to the final
                        // return false.
                        switch (db_DataBaseType)
                        {
                            case DataBaseType.MSAccess:
                                try
                                {
                                    if (ODBCConnection.State == System.Data.ConnectionState.Open)
                                    {

                                    }
                                }
                                catch (Exception e)
                                {
                                    // Builds the log header from frame 0, which is this method.
                                    // File and line are null and 0 without debug symbols. The same
                                    // pattern repeats in every handler below.
                                    StackTrace st = new StackTrace(true);
                                    string functionName = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                                    EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e, System.Diagnostics.EventLogEntryType.Error);
                                    MessageBox.Show(functionName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + e.Message.ToString() + "\n" + e.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                break;
                            case DataBaseType.MSSQLServer:
                                try
                                {
                                }
                                catch (Exception e)
                                {
                                    StackTrace st = new StackTrace(true);
                                    string functionName = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                                    EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e, System.Diagnostics.EventLogEntryType.Error);
                                    MessageBox.Show(functionName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + e.Message.ToString() + "\n" + e.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                break;
                            case DataBaseType.MySQL:
                                try
                                {
                                }
                                catch (Exception e)
                                {
                                    StackTrace st = new StackTrace(true);
                                    string functionName = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                                    EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e, System.Diagnostics.EventLogEntryType.Error);
                                    MessageBox.Show(functionName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + e.Message.ToString() + "\n" + e.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                break;
                            case DataBaseType.PostgreSQL:
                                try
                                {
                                }
                                catch (Exception e)
                                {
                                    StackTrace st = new StackTrace(true);
                                    string functionName = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                                    EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e, System.Diagnostics.EventLogEntryType.Error);
                                    MessageBox.Show(functionName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + e.Message.ToString() + "\n" + e.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                break;
                            case DataBaseType.SQLite:
                                try
                                {
                                    // b becomes true only once the scratch table has been created,
                                    // and it is the return value. Errors inside a single pair are
                                    // logged but leave it true; an exception reaching the catch
                                    // below sets it false.
                                    bool b = false;
                                    try
                                    {
                                        //Open Connection
                                        SQLiteConnection = new SQLiteConnection(this.ConnectionString.Replace("\t", " "));
                                        // Each call opens a new connection kept in the shared
                                        // field; tabs in the connection string become spaces.
                                        SQLiteConnection.Open();
                                        if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                        {
                                            //Creat dummy table
                                            SQLiteCommand = new SQLiteCommand();
                                            SQLiteCommand.Connection = SQLiteConnection;
                                            string str_Command = "";
                                            // Dropping fails when the scratch table does not exist
                                            // yet. That error is only logged, and the finally
                                            // block recreates the table either way.
                                            try
                                            {
                                                //try to delete an olde dummy table
                                                if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                                {
                                                    SQLiteCommand = new SQLiteCommand();
                                                    SQLiteCommand.Connection = SQLiteConnection;
                                                    str_Command = "DROP TABLE DummyMesswerte";
                                                    SQLiteCommand.CommandText = str_Command;
                                                    SQLiteCommand.ExecuteNonQuery();
                                                }
                                            }
                                            catch (Exception e)
                                            {
                                                StackTrace st = new StackTrace(true);
                                                string functionName = "Function: " + st.GetFrame(0).GetMethod().ToString() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                                                EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e, System.Diagnostics.EventLogEntryType.Error);
                                            }
                                            finally
                                            {
                                                //Create new dummy table
                                                if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                                {
                                                    SQLiteCommand = new SQLiteCommand();
                                                    SQLiteCommand.Connection = SQLiteConnection;
                                                    // At first only the time column exists. Each pair
                                                    // adds its own column later, so pairs handled later
                                                    // see the time stamps already merged by earlier
                                                    // ones.
                                                    str_Command = "CREATE TABLE DummyMesswerte ( Zeit DATETIME)";
                                                    SQLiteCommand.CommandText = str_Command;
                                                    SQLiteCommand.ExecuteNonQuery();
                                                    b = true;
                                                }
                                            }
                                            if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                                            {
                                                //create dummy messwerten
                                                for (Int16 i16_RecordIndexCounter = 0; i16_RecordIndexCounter < param_i64_RecordIndex.Length; i16_RecordIndexCounter++)
                                                {
                                                    // These arrays are recreated for every pair, so
                                                    // nothing from an earlier pair carries into the
                                                    // next.
                                                    Double[] dbl_Messwerte = new double[0];
                                                    DateTime[] dt_Zeit = new DateTime[0];
                                                    Int16[] i16_FehlerCode = new Int16[0];
                                                    Int16[] i16_SystemStatus = new Int16[0];
                                                    string[] str_ColumnName = new string[0];
                                                    SQLiteCommand = new SQLiteCommand();
                                                    SQLiteCommand.Connection = SQLiteConnection;
                                                    str_Command = "SELECT IDNummer, MessArt, Einheit FROM SensorListe WHERE \"Index\" = @Index";
                                                    SQLiteCommand.CommandText = str_Command;
                                                    // The index is bound as a parameter value instead of
                                                    // being pasted into the SQL text. A fresh command is
                                                    // used for each query, so parameters never pile up.
                                                    SQLiteCommand.Parameters.AddWithValue("@Index", param_i64_SensorIndex[i16_RecordIndexCounter]);
                                                    SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                                    while (SQLiteDataReader.Read())
                                                    {
                                                        try
                                                        {
                                                            // str_ColumnName is new for every pair, so it is
                                                            // grown to counter + 1 and only its last slot is
                                                            // set. A sensor without a SensorListe row leaves it
                                                            // empty; the ALTER and UPDATE for this pair then
                                                            // fail with an index error that is only logged, so
                                                            // the pair adds time stamps but no column.
                                                            Array.Resize(ref str_ColumnName, i16_RecordIndexCounter + 1);

                                                            Int32 i32_IDNummer = (Int32)this.SQLiteDataReader.GetInt64(0);
                                                            Int16 i16_Messart = (Int16)this.SQLiteDataReader.GetInt16(1);
                                                            Int16 i16_Einheit = (Int16)this.SQLiteDataReader.GetInt16(2);

                                                            // The column name is a double-quoted identifier made
                                                            // of the ID text, a line break, the measurement
                                                            // text, a space, the unit text, " - " and the record
                                                            // index. The quotes let it carry spaces and the line
                                                            // break, and it is pasted unchanged into the ALTER
                                                            // and UPDATE below. The same sensor and record
                                                            // always yield the same name.
                                                            str_ColumnName[i16_RecordIndexCounter] = "\"" + Conversions.GetIDNumberAsString(i32_IDNummer) + "\n";
                                                            str_ColumnName[i16_RecordIndexCounter] += Functions.GetMeasurmentString(i16_Messart, param_SystemLanguage);
                                                            str_ColumnName[i16_RecordIndexCounter] += " " + Functions.GetUnitString(i16_Einheit, param_SystemLanguage);
                                                            str_ColumnName[i16_RecordIndexCounter] += " - " + param_i64_RecordIndex[i16_RecordIndexCounter].ToString() + "\"";

                                                        }
                                                        catch (Exception e)
                                                        {
                                                            StackTrace st = new StackTrace(true);
                                                            string functionName = "Function: " + st.GetFrame(0).GetMethod().ToString() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                                                            EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e, System.Diagnostics.EventLogEntryType.Error);
                                                        }
                                                    }
                                                    // The reader must be closed before the readings
                                                    // query runs on the shared connection and reader
                                                    // field.
                                                    SQLiteDataReader.Close();
                                                    SQLiteCommand = new SQLiteCommand();
                                                    SQLiteCommand.Connection = SQLiteConnection;
                                                    str_Command = "SELECT Zeit, FloatValue, FehlerCode, SystemStatus FROM Messwerten WHERE ModulIndex = @ModulIndex AND Aufzeichnung = @Aufzeichnung";
                                                    SQLiteCommand.CommandText = str_Command;
                                                    SQLiteCommand.Parameters.AddWithValue("@ModulIndex", param_i64_SensorIndex[i16_RecordIndexCounter]);
                                                    SQLiteCommand.Parameters.AddWithValue("@Aufzeichnung", param_i64_RecordIndex[i16_RecordIndexCounter]);
                                                    SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                                    Int16[] i16_TempFehlerCode = new Int16[0];
                                                    DateTime[] dt_TempTime = new DateTime[0];

                                                    while (SQLiteDataReader.Read())
                                                    {
                                                        try
                                                        {
                                                            // Each row grows the four parallel arrays by one
                                                            // before reading. A row whose columns fail to
                                                            // convert still keeps its slot, with default values
                                                            // (DateTime.MinValue, 0) for fields not yet read,
                                                            // after the error is logged.
                                                            int i32_arrayLength = dt_Zeit.Length;
                                                            Array.Resize(ref dbl_Messwerte, i32_arrayLength + 1);
                                                            Array.Resize(ref dt_Zeit, i32_arrayLength + 1);
                                                            Array.Resize(ref i16_FehlerCode, i32_arrayLength + 1);
                                                            Array.Resize(ref i16_SystemStatus, i32_arrayLength + 1);

                                                            dt_Zeit[i32_arrayLength] = (DateTime)this.SQLiteDataReader.GetDateTime(0);
                                                            dbl_Messwerte[i32_arrayLength] = (Double)this.SQLiteDataReader.GetDouble(1);
                                                            i16_FehlerCode[i32_arrayLength] = (Int16)this.SQLiteDataReader.GetInt16(2);
                                                            i16_SystemStatus[i32_arrayLength] = (Int16)this.SQLiteDataReader.GetInt32(3);
                                                        }
                                                        catch (Exception e)
                                                        {
                                                            StackTrace st = new StackTrace(true);
                                                            string functionName = "Function: " + st.GetFrame(0).GetMethod().ToString() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                                                            EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e, System.Diagnostics.EventLogEntryType.Error);
                                                        }
                                                    }

                                                    // All four arrays now have equal length, one entry
                                                    // per reading in the order the query returned them.
                                                    SQLiteDataReader.Close();

                                                    // Data reduction drops a sample only when its value,
                                                    // system status and error code all equal those of
                                                    // both the previous and the next sample in the
                                                    // unreduced buffer. For example, values 5, 5, 5, 5,
                                                    // 7 with equal status and code keep indices 0, 3 and
                                                    // 4, so a flat run shrinks to its two ends.
                                                    if (param_b_DatenReduktion)
                                                    {
                                                        int onelength = dt_Zeit.Length;
                                                        Double[] dbl_BufMesswerte = new double[onelength];
                                                        DateTime[] dt_BufZeit = new DateTime[onelength];
                                                        Int16[] i16_BufFehlerCode = new Int16[onelength];
                                                        Int16[] i16_BufSystemStatus = new Int16[onelength];

                                                        // The buffers hold the full series, so the neighbour
                                                        // checks compare against the original samples rather
                                                        // than the thinned list being rebuilt.
                                                        Array.Copy(dt_Zeit, dt_BufZeit, dt_Zeit.Length);
                                                        Array.Copy(dbl_Messwerte, dbl_BufMesswerte, dbl_Messwerte.Length);
                                                        Array.Copy(i16_FehlerCode, i16_BufFehlerCode, i16_FehlerCode.Length);
                                                        Array.Copy(i16_SystemStatus, i16_BufSystemStatus, i16_SystemStatus.Length);

                                                        dbl_Messwerte = new double[0];
                                                        dt_Zeit = new DateTime[0];
                                                        i16_FehlerCode = new Int16[0];
                                                        i16_SystemStatus = new Int16[0];

                                                        for (Int32 i16_DRCounter = 0; i16_DRCounter < dt_BufZeit.Length; i16_DRCounter++)
                                                        {
                                                            onelength = dt_Zeit.Length;
                                                            Boolean readd = true;
                                                            // The nested ifs act as one AND. Index 0 and the
                                                            // last index never pass the first two checks, so the
                                                            // first and last samples are always kept.
                                                            if (i16_DRCounter != 0)
                                                                if (i16_DRCounter + 1 < dt_BufZeit.Length)
                                                                    if (dbl_BufMesswerte[i16_DRCounter - 1] == dbl_BufMesswerte[i16_DRCounter] && dbl_BufMesswerte[i16_DRCounter] == dbl_BufMesswerte[i16_DRCounter + 1])
                                                                        if (i16_BufSystemStatus[i16_DRCounter - 1] == i16_BufSystemStatus[i16_DRCounter] && i16_BufSystemStatus[i16_DRCounter] == i16_BufSystemStatus[i16_DRCounter + 1])
                                                                            if (i16_BufFehlerCode[i16_DRCounter - 1] == i16_BufFehlerCode[i16_DRCounter] && i16_BufFehlerCode[i16_DRCounter] == i16_BufFehlerCode[i16_DRCounter + 1])
                                                                                readd = false;
                                                            if (readd)
                                                            {
                                                                Array.Resize(ref dbl_Messwerte, onelength + 1);
                                                                Array.Resize(ref dt_Zeit, onelength + 1);
                                                                Array.Resize(ref i16_FehlerCode, onelength + 1);
                                                                Array.Resize(ref i16_SystemStatus, onelength + 1);

                                                                dt_Zeit[onelength] = dt_BufZeit[i16_DRCounter];
                                                                dbl_Messwerte[onelength] = dbl_BufMesswerte[i16_DRCounter];
                                                                i16_FehlerCode[onelength] = i16_BufFehlerCode[i16_DRCounter];
                                                                i16_SystemStatus[onelength] = i16_BufSystemStatus[i16_DRCounter];
                                                            }
                                                        }
                                                    }
                                                    try
                                                    {

                                                        //initiate dummy messwerten
                                                        SQLiteCommand = new SQLiteCommand();
                                                        // All time stamp inserts of one pair run in one
                                                        // transaction, committed after the loop.
                                                        SQLiteCommand.Transaction = SQLiteConnection.BeginTransaction();
                                                        SQLiteCommand.Connection = SQLiteConnection;
                                                        // Adds the time stamp only when no row with that
                                                        // Zeit exists yet, so the table ends with one row
                                                        // per distinct time across all pairs. For example,
                                                        // pair A at t1 and t2 and pair B at t2 and t3 give
                                                        // rows t1, t2 and t3.
                                                        str_Command = "INSERT INTO DummyMesswerte (Zeit) SELECT @Zeit WHERE NOT EXISTS (     SELECT Zeit FROM DummyMesswerte     WHERE Zeit = @Zeit )";
                                                        SQLiteCommand.CommandText = str_Command;
                                                        // The parameter is declared once, and only its value
                                                        // changes for each row.
                                                        SQLiteCommand.Parameters.Add("@Zeit", DbType.DateTime);

                                                        for (int i32_CommandArray = 0; i32_CommandArray < dt_Zeit.Length; i32_CommandArray++)
                                                        {
                                                            SQLiteCommand.Parameters[0].Value = dt_Zeit[i32_CommandArray];
                                                            SQLiteCommand.ExecuteNonQuery();
                                                        }
                                                        SQLiteCommand.Transaction.Commit();
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        StackTrace st = new StackTrace(true);
                                                        string functionName = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                                                        EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e, System.Diagnostics.EventLogEntryType.Error);
                                                    }
                                                    try
                                                    {

                                                        //creat new collum in dummy
                                                        SQLiteCommand = new SQLiteCommand();
                                                        SQLiteCommand.Connection = SQLiteConnection;
                                                        // Each pair's column is varchar(50), so readings are
                                                        // stored as text, and rows whose time this pair
                                                        // never recorded stay NULL in its column. If the
                                                        // name already exists, the ALTER fails and is
                                                        // logged, and the update below writes into the
                                                        // existing column.
                                                        str_Command = "ALTER TABLE DummyMesswerte ADD " + str_ColumnName[i16_RecordIndexCounter] + " varchar(50)";
                                                        SQLiteCommand.CommandText = str_Command;
                                                        SQLiteCommand.ExecuteNonQuery();
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        StackTrace st = new StackTrace(true);
                                                        string functionName = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                                                        EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e, System.Diagnostics.EventLogEntryType.Error);
                                                    }
                                                    //update dummy messwerten
                                                    try
                                                    {
                                                        SQLiteCommand = new SQLiteCommand();
                                                        SQLiteCommand.Transaction = SQLiteConnection.BeginTransaction();
                                                        SQLiteCommand.Connection = SQLiteConnection;
                                                        // IS NULL limits each cell to the first value
                                                        // written. With two readings at the same time, the
                                                        // first fills the cell and the second matches no
                                                        // row. When a repeated pair shares a column, the
                                                        // earlier pair's values stay.
                                                        str_Command = "UPDATE DummyMesswerte SET " + str_ColumnName[i16_RecordIndexCounter] + " = @Messwert WHERE Zeit = @Zeit AND " + str_ColumnName[i16_RecordIndexCounter] + " IS NULL";
                                                        SQLiteCommand.CommandText = str_Command;
                                                        SQLiteCommand.Parameters.Add("@Zeit", DbType.DateTime);
                                                        SQLiteCommand.Parameters.Add("@Messwert", DbType.String);
                                                        for (Int32 i32_CommandArray = 0; i32_CommandArray < dt_Zeit.Length; i32_CommandArray++)
                                                        {
                                                            SQLiteCommand.Parameters[0].Value = dt_Zeit[i32_CommandArray];
                                                            // The default text is the reading formatted by
                                                            // ToString, which follows the current culture; for
                                                            // example, 12.5 may appear as 12,5.
                                                            string str_Value = dbl_Messwerte[i32_CommandArray].ToString();
                                                            // Error or status text replaces the reading only
                                                            // when the error code is zero or negative, or the
                                                            // status is positive. Within that, a negative code
                                                            // takes precedence over the status, and code 0 with
                                                            // status 0 keeps the number.
                                                            if (i16_FehlerCode[i32_CommandArray] <= 0 || i16_SystemStatus[i32_CommandArray] > 0)
                                                            {
                                                                if (param_b_ShowFullErrorMessage)
                                                                {
                                                                    // In full mode, GetErrorMessage receives the code,
                                                                    // the reading and the language cast to Int16. A
                                                                    // positive status uses GetStatusMessage, and its
                                                                    // text is applied only when it is reported as
                                                                    // non-empty.
                                                                    if (i16_FehlerCode[i32_CommandArray] < 0)
                                                                        str_Value = Functions.GetErrorMessage(i16_FehlerCode[i32_CommandArray], dbl_Messwerte[i32_CommandArray], (Int16)param_SystemLanguage);
                                                                    else
                                                                        if (i16_SystemStatus[i32_CommandArray] > 0)
                                                                        {
                                                                            Boolean isempty = true;
                                                                            string strerrmessg = Functions.GetStatusMessage(i16_SystemStatus[i32_CommandArray], out isempty, param_SystemLanguage);
                                                                            if (!isempty)
                                                                                str_Value = strerrmessg;
                                                                        }
                                                                }
                                                                else
                                                                {
                                                                    // Short form shows just the numbers: code -36 gives
                                                                    // "Er. -36", and status 3 with a known message gives
                                                                    // "St. 3". A status whose message comes back empty
                                                                    // keeps the reading.
                                                                    if (i16_FehlerCode[i32_CommandArray] < 0)
                                                                        str_Value = "Er. " + i16_FehlerCode[i32_CommandArray].ToString();
                                                                    else
                                                                        if (i16_SystemStatus[i32_CommandArray] > 0)
                                                                        {
                                                                            Boolean isempty = true;
                                                                            string strerrmessg = Functions.GetStatusMessage(i16_SystemStatus[i32_CommandArray], out isempty, param_SystemLanguage);
                                                                            if (!isempty)
                                                                                str_Value = "St. " + i16_SystemStatus[i32_CommandArray].ToString();
                                                                        }
                                                                }
                                                            }
                                                            // Parameter 0 picks the row by time and parameter 1
                                                            // carries the chosen text, in the order they were
                                                            // added above.
                                                            SQLiteCommand.Parameters[1].Value = str_Value;
                                                            SQLiteCommand.ExecuteNonQuery();

                                                        }
                                                        // The updates of one pair are committed together
                                                        // after the loop.
                                                        SQLiteCommand.Transaction.Commit();
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        StackTrace st = new StackTrace(true);
                                                        string functionName = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                                                        EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e, System.Diagnostics.EventLogEntryType.Error);
                                                    }
                                                }
                                            }
                                            //select data in result dataset
                                            SQLiteDataAdapter = new SQLiteDataAdapter("SELECT * FROM DummyMesswerte ORDER BY Zeit", SQLiteConnection);
                                            this.SQLiteDataAdapter.FillError += new FillErrorEventHandler(SQLiteDataAdapter_FillError);
                                            // Both the DataSet and its single table take the name
                                            // held in str_DataBase.
                                            out_DataSet.DataSetName = str_DataBase;
                                            SQLiteDataAdapter.Fill(out_DataSet, str_DataBase);
                                        }

                                    }
                                    catch (Exception e)
                                    {
                                        StackTrace st = new StackTrace(true);
                                        string functionName = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                                        EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e, System.Diagnostics.EventLogEntryType.Error);
                                        MessageBox.Show(functionName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + e.Message.ToString() + "\n" + e.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        b = false;
                                    }
                                    // The connection is closed after both success and a caught
                                    // failure; b decides the result.
                                    SQLiteConnection.Close();
                                    return b;
                                }
                                catch (Exception e)
                                {
                                    StackTrace st = new StackTrace(true);
                                    string functionName = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                                    EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e, System.Diagnostics.EventLogEntryType.Error);
                                    MessageBox.Show(functionName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + e.Message.ToString() + "\n" + e.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        StackTrace st = new StackTrace(true);
                        string functionName = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                        EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e, System.Diagnostics.EventLogEntryType.Error);
                        MessageBox.Show(functionName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + e.Message.ToString() + "\n" + e.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace(true);
                string functionName = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                EventLogging.WriteEventLog(functionName + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e, System.Diagnostics.EventLogEntryType.Error);
                MessageBox.Show(functionName + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + e.Message.ToString() + "\n" + e.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Reached for the non-SQLite types, an uninitialized database, and exceptions caught
            // by the outer handlers.
            return false;
        }
    }
}
