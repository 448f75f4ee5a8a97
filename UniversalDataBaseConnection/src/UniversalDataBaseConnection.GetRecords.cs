/*
 * Lists the recording sessions stored for one sensor as display strings and returns how many there
 * are. Only the SQLite branch queries anything: it opens a new connection and fills a DataSet from
 * the Aufzeichnungen table, filtered by the sensor index. Each row becomes one string made of a
 * language-specific label, the value of column 2, and the start and stop times. The other database
 * types leave the result empty and return -1. Errors are logged, and most are also shown in a
 * message box; none is thrown to the caller.
 */
#region Using

using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Timers;
using System.Windows.Forms;
using EASYBUSCommands;
using EASYBUSFunctions;
using EBS20MGlobals;
using ErrorLogging;
using NeedfulThings;
using XML_Helper;

#endregion

namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        #region PublicInterface

        public long GetRecords(
		    long param_i64_SensorIndex,
            out string[] out_str_RecordSets
                              )
        {
            // Starts as an empty array so callers get a non-null array even when no query runs,
            // the connection was never initialized, or the query fails.
            out_str_RecordSets = new string[0];
            //*************************************************
        
            DataTable l_ADODataTable = new DataTable();
            // This instance is replaced inside the SQLite branch before it is filled, so it only
            // matters for paths that never query.
            DataSet l_ADOSensorRecordingsDataSet = new DataSet();

            // Stays -1 unless the SQLite loop finishes over every row. If a row throws partway,
            // the method still returns -1, but out_str_RecordSets keeps the rows added before the
            // failure.
            long l_i64_Records = -1;

            try
            {
                //**********************************************************************************************
                // Arbeit
                if (_b_WasDataBaseInitialized)
                {
                    try
                    {
                        // Only the SQLite case produces records. Every other case leaves the
                        // result at -1 with an empty array.
                        switch (db_DataBaseType) 
                        {
                            case DataBaseType.MSAccess:
                                try
                                {
                                    // Only reads the ODBC connection state and queries nothing.
                                    // The catch runs only if reading the state itself throws, for
                                    // example when ODBCConnection is null.
                                    if (ODBCConnection.State == ConnectionState.Open)
                                    { }
                                }
                                catch (Exception ODBCEXC)
                                {
                                    StackTrace stackTrace = new StackTrace(true);
                                    string l_strFunction = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(l_strFunction + " failed...\n", Assembly.GetExecutingAssembly(), ODBCEXC, EventLogEntryType.Error );
                                    MessageBox.Show(l_strFunction + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ODBCEXC.Message.ToString() + "\n" + ODBCEXC.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                break;
                            case DataBaseType.MSSQLServer:
                                try
                                {
                                    // Leaves the switch straight away, so this type returns -1 and
                                    // an empty array.
                                    break;
                                }
                                catch (Exception ODBCEXC)
                                {
                                    StackTrace stackTrace = new StackTrace(true);
                                    string l_strFunction = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(l_strFunction + " failed...\n", Assembly.GetExecutingAssembly(), ODBCEXC, EventLogEntryType.Error);
                                    MessageBox.Show(l_strFunction + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ODBCEXC.Message.ToString() + "\n" + ODBCEXC.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                break;
                            case DataBaseType.MySQL:
                                try
                                {
                                    // Leaves the switch straight away, so this type also returns
                                    // -1 and an empty array.
                                    break;
                                }
                                catch (Exception EXC)
                                {
                                    StackTrace stackTrace = new StackTrace(true);
                                    string l_strFunction = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(l_strFunction + " failed...\n", Assembly.GetExecutingAssembly(), EXC, EventLogEntryType.Error);
                                    MessageBox.Show(l_strFunction + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + EXC.Message.ToString() + "\n" + EXC.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                break;
                            case DataBaseType.PostgreSQL:
                                // No work for this type, so the result stays -1 with an empty
                                // array.
                                break;
                            case DataBaseType.SQLite:	                        
                                try
                                {
                                    // A new connection is built on every call and stored in the
                                    // shared field, replacing the previous object. Tab characters
                                    // in the connection string are turned into spaces before use.
                                    SQLiteConnection = new SQLiteConnection(ConnectionString.Replace("\t", " "));
                                    // All columns are selected, but the rows are read by position
                                    // below: column 2 is printed as-is, column 3 is the start time
                                    // and column 4 the stop time. Changing the table's column
                                    // order changes the output.
                                    SQLiteDataAdapter = new SQLiteDataAdapter("SELECT * FROM Aufzeichnungen WHERE ModulIndex = " + param_i64_SensorIndex.ToString(), SQLiteConnection);

                                    // Hooks the FillError handler onto the adapter just created,
                                    // so conversion errors during Fill are routed to
                                    // SQLiteDataAdapter_FillError.
                                    SQLiteDataAdapter.FillError += new FillErrorEventHandler(SQLiteDataAdapter_FillError);

                                    l_ADOSensorRecordingsDataSet = new DataSet();
                                    l_ADOSensorRecordingsDataSet.DataSetName = "Aufzeichnungen";
                                        try
                                        {
                                            // The finally closes the connection whether or not
                                            // Fill throws. An exception from Open or Fill then
                                            // reaches the catch of this case, so no rows are
                                            // produced and -1 is returned.
                                            SQLiteConnection.Open();
                                            SQLiteDataAdapter.Fill(l_ADOSensorRecordingsDataSet, "Aufzeichnungen");
                                        }
                                        finally
                                        {
                                            SQLiteConnection.Close();
                                        }
                                        // Counts the processed rows. It ends up equal to the final
                                        // length of out_str_RecordSets.
                                        int l_i32_RecordIndex = 0;
                                        // The DataSet is new and filled once under the name
                                        // "Aufzeichnungen", so Tables[0] is the table from the
                                        // query above.
                                        foreach (DataRow l_ADODataRow in l_ADOSensorRecordingsDataSet.Tables[0].Rows)
                                        {
                                            ++l_i32_RecordIndex;
                                            // Grows the array by one slot per row, so index Length
                                            // - 1 is always the current row's slot.
                                            Array.Resize(ref out_str_RecordSets, out_str_RecordSets.Length + 1);
                                                //*****************************
                                                // Sensor Recording Started
                                                String l_ADODateTimeStarted = "---";
                                                // The start time stays "---" when the value is null
                                                // or prints as an empty string, which covers DBNull.
                                                // If the value is not a DateTime, the cast throws.
                                                // The error is logged without a message box, "---"
                                                // is kept and the loop goes on. The ".ffff" part is
                                                // removed from the system format, so a format such
                                                // as "HH:mm:ss.ffff" becomes "HH:mm:ss".
                                                try
                                                { 
                                                    if (l_ADODataRow.ItemArray[3] != null)
                                                    { 
                                                        if (l_ADODataRow.ItemArray[3].ToString() != "")
                                                            l_ADODateTimeStarted = ((DateTime)l_ADODataRow.ItemArray[3]).ToString(SystemInfo.GetDateTimeFormat.Replace(".ffff", "")); 
                                                    }
                                                }
                                                catch ( Exception EXC )
                                                {
                                                    StackTrace stackTrace = new StackTrace(true);
                                                    string l_strFunction = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                                    EventLogging.WriteEventLog(l_strFunction + " failed...\n", Assembly.GetExecutingAssembly(), EXC, EventLogEntryType.Error);
                                                }
                                                //*****************************
                                                // Sensor Recording Stopped
                                                String l_ADODateTimeStopped = "---";
                                                // Same handling as the start time, applied to column
                                                // 4. A missing or unconvertible stop time shows as
                                                // "---".
                                                try 
                                                { 
                                                    if (l_ADODataRow.ItemArray[4] != null)
                                                    {
                                                        if (l_ADODataRow.ItemArray[4].ToString() != "")
                                                            l_ADODateTimeStopped = ((DateTime)l_ADODataRow.ItemArray[4]).ToString(SystemInfo.GetDateTimeFormat.Replace(".ffff", "")); 
                                                    }
                                                }
                                                catch (Exception EXC)
                                                {
                                                    StackTrace stackTrace = new StackTrace(true);
                                                    string l_strFunction = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                                    EventLogging.WriteEventLog(l_strFunction + " failed...\n", Assembly.GetExecutingAssembly(), EXC, EventLogEntryType.Error);
                                                }
                                                //*****************************
                                                // Labels
                                                String l_strLabel = "";
                                                // The label is read from the XML file under the key
                                                // "RecordIndex" for the current system language. The
                                                // lookup is repeated for every row.
                                                XML_Helper_Functions.GetLabelFromXMLFile(XMLPathAndFileName, "RecordIndex", SystemLanguage.ToString(), out l_strLabel);
                                                l_strLabel = l_strLabel + ": ";

                                                // Builds the row's text from the label, column 2 and
                                                // both times. For example, with label "Record",
                                                // column value 7 and a missing stop time, the result
                                                // is "Record: 7: <start> ... ---".
                                                out_str_RecordSets[out_str_RecordSets.Length - 1] = l_strLabel + l_ADODataRow.ItemArray[2].ToString() + ": " + l_ADODateTimeStarted + " ... " + l_ADODateTimeStopped;
                                        }
                                        // Set only after every row has been turned into a string,
                                        // so a positive result always matches the array length.
                                        l_i64_Records = l_i32_RecordIndex;
                                }
                                catch (Exception EXC)
                                {
                                    // Catches failures in connecting, filling, the label lookup or
                                    // reading column 2. The error is logged and shown, and the
                                    // method returns -1.
                                    StackTrace stackTrace = new StackTrace(true);
                                    string l_strFunction = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                    EventLogging.WriteEventLog(l_strFunction + " failed...\n", Assembly.GetExecutingAssembly(), EXC, EventLogEntryType.Error);
                                    MessageBox.Show(l_strFunction + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + EXC.Message.ToString() + "\n" + EXC.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                break;
                        }
                    }
                    catch (Exception EXC)
                    {
                        // Catches any exception thrown outside the per-case handlers while the
                        // switch runs. It logs and shows the error, and the result keeps its
                        // current value.
                        StackTrace stackTrace = new StackTrace(true);
                        string l_strFunction = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                        EventLogging.WriteEventLog(l_strFunction + " failed...\n", Assembly.GetExecutingAssembly(), EXC, EventLogEntryType.Error);
                        MessageBox.Show(l_strFunction + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + EXC.Message.ToString() + "\n" + EXC.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception EXC)
            {
                // Outer guard for the whole method. When the connection was never initialized,
                // nothing runs and the method returns -1 with an empty array, without showing any
                // message.
                StackTrace stackTrace = new StackTrace(true);
                string l_strFunction = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                EventLogging.WriteEventLog(l_strFunction + " failed...\n", Assembly.GetExecutingAssembly(), EXC, EventLogEntryType.Error);
                MessageBox.Show(l_strFunction + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + EXC.Message.ToString() + "\n" + EXC.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            //**********************************************************************************************
            return (long)l_i64_Records;
        }

        #endregion
    }
}
