/*
 * Fills out_CSVExportDataSet with one table of time-stamped readings for the sensor and record
 * index pairs in i64_SensorIndex and i64_RecordIndex. It does this through two handlers with the
 * BackgroundWorker DoWork signature, which share the class's SQLiteConnection, SQLiteCommand,
 * SQLiteDataReader and SQLiteDataAdapter fields. DoWorkVeryFast builds one joined SELECT, fills
 * the table and renames its value and status columns from prepared headers. DoWorkNewAndFaster
 * rebuilds a scratch table, DummyMesswerte, and gives it one text column per pair filled with
 * rounded timestamps and formatted values, raising ProgressChanged as it goes. It then loads that
 * table sorted by time, and both handlers log failures to the event log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        /// <summary>
        /// Writing a BackgroundWorker class to create a dataset containing the measruring values from bus places
        /// </summary>
        public partial class GetSQLiteCSVExportDataSetInBackgound
        {
            /// <summary>
            /// Calls GenerateTableViews and GetTableHeaders before querying. i64_SensorIndex and
            /// the header list must have at least as many entries as i64_RecordIndex, because all
            /// three are indexed by the same loop counter. The resulting table has Zeit in column
            /// 0, followed by a value column and a status column for each pair.
            /// </summary>
            private void DoWorkVeryFast(object sender, DoWorkEventArgs e)
            {
                // A new DataSet replaces any earlier result, so a failed run leaves a set that
                // holds at most one empty or partly built table.
                out_CSVExportDataSet = new DataSet();
                DataTable myDataTable = new DataTable();
                bool b_worker_WorkCompleted = false;

                //1. Generate a SQL database view in which to wirte the data set to
                GenerateTableViews();

                //2. Get the Header in to be used as table headers
                List<string> in_CSVExportTableHeaders;
                // The header list is read by position further down. Entry i names the value column
                // of pair i, and its lines after the first are reused in the name of that pair's
                // status column.
                GetTableHeaders(out in_CSVExportTableHeaders);

                //3. Generate a SQL Text to read the measuring value with the header label in from the specified connection	 
                string SQLString = "SELECT DISTINCT * FROM\r\n(\r\n" +
"SELECT c.Zeit";
                for (int i = 0; i < this.i64_RecordIndex.Length; i++)
                {
                    // Each pair adds two columns aliased with its sensor and record index, value
                    // first and status second; the renaming loop relies on this column order.
                    SQLString = (SQLString +
String.Format(",\r\nnr{0}_{1}.messwert as messwert{0}_{1}, nr{0}_{1}.statuswert as statuswert{0}_{1}", i64_SensorIndex[i], i64_RecordIndex[i]));
                }
                SQLString = SQLString +
"\r\nFROM messwerten c";
                for (int i = 0; i < this.i64_RecordIndex.Length; i++)
                {
                    // Each subquery limits one per-sensor table to a single record index. The LEFT
                    // JOIN keeps messwerten rows that have no matching time in that table and
                    // leaves the pair's columns null for them.
                    SQLString = (SQLString +
String.Format(
"\r\nLEFT JOIN (SELECT * FROM modulindex{0} WHERE recordindex = {1}) AS nr{0}_{1} ON c.Zeit = nr{0}_{1}.Zeit", i64_SensorIndex[i], i64_RecordIndex[i]));
                }
                SQLString = SQLString +
"\r\nWHERE(";
                for (int i = 0; i < this.i64_RecordIndex.Length; i++)
                {
                    // The OR is placed before every condition except the first, so a single pair
                    // produces a WHERE with one parenthesised condition.
                    if (1 <= i)
                        SQLString = String.Format("{0} OR", SQLString);
                    SQLString = SQLString +
String.Format("\r\n(c.ModulIndex = {0} AND c.Aufzeichnung = {1})", i64_SensorIndex[i], i64_RecordIndex[i]);
                }
                SQLString = SQLString +
"\r\n)\r\n)\r\nORDER BY Zeit;";

                // Tab characters in the stored connection string are turned into spaces before the
                // connection is built.
                SQLiteConnection = new SQLiteConnection(ConnectionString.Replace("\t", " "));
                SQLiteConnection.Open();
                // Open is called outside any try, so an exception from Open leaves this method
                // uncaught. The Close at the end of this block runs only when the connection
                // reports Open.
                if (SQLiteConnection.State == ConnectionState.Open)
                {
                    try
                    {
                        SQLiteDataAdapter = new SQLiteDataAdapter(SQLString, SQLiteConnection);
                        // The dataset is named after the connection string it was read from.
                        out_CSVExportDataSet.DataSetName = ConnectionString;

                        // The empty table is added to the set before it is filled, so every later
                        // step addresses it as Tables[0].
                        out_CSVExportDataSet.Tables.Add(new DataTable());
                        // fill the schema for the current table (PK, Constraints etc..)
                        SQLiteDataAdapter.FillSchema(out_CSVExportDataSet.Tables[0], SchemaType.Source);

                        // For DateTime columns, force to create them as System.DateTime (and not as some string, which would happen otherwise because of the way SQLite work)
                        out_CSVExportDataSet.Tables[0].Columns["Zeit"].DataType = typeof(System.DateTime);
                        // Hook to the RowChanged event of all table (to provide some action when needed)
                        out_CSVExportDataSet.Tables[0].RowChanged += new DataRowChangeEventHandler(result_RowChanged);
                        // Now, really fill the dataset with Sqlite (via the Sqlite this SQLiteDataAdapter)
                        SQLiteDataAdapter.Fill(out_CSVExportDataSet.Tables[0]);
                        // Unhook the RowChanged of all table (no need for more)
                        out_CSVExportDataSet.Tables[0].RowChanged -= new DataRowChangeEventHandler(result_RowChanged);

                        //4. Change the Table Header to meaningful names of the measuring values for example AI1
                        string sMesswertNamePrefix = "Measuring value";
                        string sStatuswertNamePrefix = "System status";
                        // Both prefixes are passed as out arguments, so whatever
                        // GetLabelFromXMLFile assigns replaces the English initial values. The
                        // labels are looked up under the keys Messwert and Status for the current
                        // SystemLanguage.
                        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(UniversalDataBaseConnection.XMLPathAndFileName, "Messwert", SystemLanguage.ToString(), out sMesswertNamePrefix);
                        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(UniversalDataBaseConnection.XMLPathAndFileName, "Status", SystemLanguage.ToString(), out sStatuswertNamePrefix);
                        // The pattern splits header text at CRLF line breaks; the ignore-case
                        // option has no effect on these characters.
                        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("\r\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                        for (int i = 0; i < this.i64_RecordIndex.Length; i++)
                        {
                            // Column 0 is Zeit, so pair i owns column 1+2i for the value and 2+2i
                            // for the status. Pair 0 uses columns 1 and 2, and pair 1 uses columns
                            // 3 and 4.
                            int ColumnIndex = 1 + 2 * i;
                            out_CSVExportDataSet.Tables[0].Columns[ColumnIndex].Caption = in_CSVExportTableHeaders.ToArray()[i];
                            // Example: a header with the two lines "Sensor A" and "record 2"
                            // splits into two parts. The status caption becomes the status prefix
                            // followed by a line break and "record 2", so both columns share every
                            // header line except the first.
                            string[] StringArray = regex.Split(in_CSVExportTableHeaders.ToArray()[i]);
                            string sStatus = sStatuswertNamePrefix;
                            for (int j = 1; j < StringArray.Length; j++)
                            {
                                sStatus = sStatus + "\r\n" + StringArray[j];
                            }
                            out_CSVExportDataSet.Tables[0].Columns[ColumnIndex + 1].Caption = sStatus;

                            // Column names must be unique within a DataTable. Two equal headers,
                            // or a status caption that matches another name, make this assignment
                            // throw, and the renaming ends in the catch below.
                            out_CSVExportDataSet.Tables[0].Columns[ColumnIndex].ColumnName = out_CSVExportDataSet.Tables[0].Columns[ColumnIndex].Caption;
                            out_CSVExportDataSet.Tables[0].Columns[ColumnIndex + 1].ColumnName = out_CSVExportDataSet.Tables[0].Columns[ColumnIndex + 1].Caption;
                        }

                    }
                    catch (Exception ex)
                    {
                        // Frame 0 of a new StackTrace is this method, and file name and line come
                        // from debug symbols when they are present. The error goes to the event
                        // log and to a message box, then execution continues and the connection is
                        // closed.
                        StackTrace stackTrace = new StackTrace(true);
                        string sMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                        ErrorLogging.EventLogging.WriteEventLog(sMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                        MessageBox.Show(sMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                    SQLiteConnection.Close();
                }
            }

            /// <summary>
            /// Builds the export inside the database. DummyMesswerte gets one row per distinct
            /// rounded timestamp across all pairs and one text column per pair, is filled one pair
            /// at a time, and is then read back sorted by Zeit. Progress is reported through
            /// ProgressChanged, with an estimated finish time in UTC passed as the user state.
            /// </summary>
            private void DoWorkNewAndFaster(object sender, DoWorkEventArgs e)
            {
                // The priority is lowered only when the code runs on a background thread, such as
                // a thread-pool thread; a foreground caller keeps its own priority.
                if (Thread.CurrentThread.IsBackground == true)
                {
                    Thread.CurrentThread.Priority = ThreadPriority.Lowest;
                }
                // Start time in UTC; all remaining-time estimates below measure elapsed time from
                // this moment.
                DateTime WorkStart = DateTime.UtcNow;
                out_CSVExportDataSet = new DataSet();
                DataTable myDataTable = new DataTable();
                bool b_worker_WorkCompleted = false;
                try
                {
                    //1. Generate a SQL database table in which to wirte the data set to
                    SQLiteConnection = new SQLiteConnection(ConnectionString.Replace("\t", " "));
                    // Here Open is inside the outer try, so a failing Open is logged and shown by
                    // the outer catch, and the Close at the end of the method still runs.
                    SQLiteConnection.Open();
                    if (SQLiteConnection.State == ConnectionState.Open)
                    {
                        SQLiteCommand = new SQLiteCommand();
                        SQLiteCommand.Connection = this.SQLiteConnection;

                        String SQLiteCommandString;
                        try
                        {
                            //1.1 --> Drop the table if existinng
                            if (SQLiteConnection.State == ConnectionState.Open)
                            {
                                SQLiteCommand = new SQLiteCommand();
                                SQLiteCommand.Connection = this.SQLiteConnection;
                                //Send SQl....
                                SQLiteCommandString = "DROP TABLE DummyMesswerte";
                                SQLiteCommand.CommandText = SQLiteCommandString;
                                // Dropping a table that does not exist throws. The empty catch
                                // swallows that error, so the first run on a database proceeds as
                                // well.
                                SQLiteCommand.ExecuteNonQuery();
                            }
                        }
                        catch (Exception)
                        {
                            // do nothing
                        }
                        finally
                        {
                            //1.2 --> Create a new table
                            if (SQLiteConnection.State == ConnectionState.Open)
                            {
                                // The CREATE runs in finally, so it follows the DROP whether or
                                // not the DROP failed. The table starts with only Zeit, and
                                // columns are added per pair. If the CREATE fails, the outer catch
                                // ends the whole export.
                                SQLiteCommand = new SQLiteCommand();
                                SQLiteCommand.Connection = this.SQLiteConnection;
                                //Send SQl....
                                SQLiteCommandString = "CREATE TABLE DummyMesswerte ( Zeit DATETIME)";
                                SQLiteCommand.CommandText = SQLiteCommandString;
                                SQLiteCommand.ExecuteNonQuery();
                                b_worker_WorkCompleted = true;

                            }
                        }

                        if (SQLiteConnection.State == ConnectionState.Open)
                        {
                            // Pairs are processed one after another. Each pass starts with new
                            // empty arrays, so no reading carries over from an earlier pair.
                            for (short i16_LoopNr = 0; i16_LoopNr < this.i64_RecordIndex.Length; i16_LoopNr++)
                            {
                                Double[] MesswertArray = new Double[0];
                                DateTime[] DateTimeArray = new DateTime[0];
                                Int16[] FehlerCodeArray = new Int16[0];
                                Int16[] SystemStatusArray = new Int16[0];
                                String[] SensorMessArtEinheitArray = new String[0];
                                #region Create a max column named e.g. "Sensor 1 [°C]"
                                SQLiteCommand = new SQLiteCommand();
                                SQLiteCommand.Connection = this.SQLiteConnection;
                                //Send SQl....
                                SQLiteCommandString = "SELECT IDNummer, MessArt, Einheit FROM SensorListe WHERE \"Index\" = " + this.i64_SensorIndex[i16_LoopNr];
                                SQLiteCommand.CommandText = SQLiteCommandString;

                                SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                while (SQLiteDataReader.Read())
                                {
                                    try
                                    {
                                        // The array is created empty for each pass, so resizing it
                                        // to i16_LoopNr+1 creates the slot at i16_LoopNr and
                                        // leaves lower slots null. If several rows match, the last
                                        // one wins. If none match, the array stays empty, indexing
                                        // it for the ALTER throws, and the outer catch ends the
                                        // export.
                                        Array.Resize(ref SensorMessArtEinheitArray, i16_LoopNr + 1);
                                        int IDNummer = (int)SQLiteDataReader.GetInt64(0);
                                        Int16 i16_MessArt= SQLiteDataReader.GetInt16(1);
                                        Int16 i16_Einheit = SQLiteDataReader.GetInt16(2);

                                        // The column name is wrapped in double quotes so spaces,
                                        // brackets and line breaks are allowed in it. It has three
                                        // lines: the ID number; the measurement kind with its unit
                                        // in square brackets; and the record-index label followed
                                        // by record and sensor index, for example "label 2 - 5".
                                        SensorMessArtEinheitArray[i16_LoopNr] = "\"" + EASYBUSFunctions.Conversions.GetIDNumberAsString(IDNummer) + "\n";
                                        SensorMessArtEinheitArray[i16_LoopNr] += EASYBUSFunctions.Functions.GetMeasurmentString(i16_MessArt,  SystemLanguage);
                                        SensorMessArtEinheitArray[i16_LoopNr] += " [" + EASYBUSFunctions.Functions.GetUnitString(i16_Einheit, SystemLanguage) + "]\n";
                                        string recordIndex;
                                        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(UniversalDataBaseConnection.XMLPathAndFileName, "RecordIndex", SystemLanguage.ToString(), out recordIndex);                                        
                                        SensorMessArtEinheitArray[i16_LoopNr] += recordIndex + " " + this.i64_RecordIndex[i16_LoopNr] + " - " + this.i64_SensorIndex[i16_LoopNr] + @"""";
                                    }
                                    catch (Exception ex)
                                    {
                                        StackTrace stackTrace = new StackTrace(true);
                                        string sMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                        ErrorLogging.EventLogging.WriteEventLog(sMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                    }
                                    // Sleep(0) gives up the rest of the time slice to other ready
                                    // threads after each row, which keeps the lowered-priority
                                    // worker from monopolising the CPU.
                                    Thread.Sleep(0);
                                }
                                SQLiteDataReader.Close();
                                #endregion

                                #region Add Column "Sensor 1 [°C]" to DummyData Table
                                SQLiteCommand = new SQLiteCommand();
                                SQLiteCommand.Connection = this.SQLiteConnection;
                                //Send SQl....
                                SQLiteCommandString = "ALTER TABLE DummyMesswerte ADD " + SensorMessArtEinheitArray[i16_LoopNr] + " varchar(50)";
                                SQLiteCommand.CommandText = SQLiteCommandString;
                                SQLiteCommand.ExecuteNonQuery();
                                #endregion

                                #region Read MessDumpData from Table and fill into DataTable
                                SQLiteCommand = new SQLiteCommand();
                                SQLiteCommand.Connection = this.SQLiteConnection;
                                //Send SQl....
                                SQLiteCommandString = "SELECT Zeit, FloatValue, FehlerCode, SystemStatus FROM Messwerten WHERE ModulIndex = " + this.i64_SensorIndex[i16_LoopNr] + " AND Aufzeichnung = " + this.i64_RecordIndex[i16_LoopNr];
                                SQLiteCommand.CommandText = SQLiteCommandString;

                                SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                Int16[] Values = new Int16[0];

                                DateTime[] Timestamps = new DateTime[0];
                                UInt64 points_to_reduce = 0;
                                double value_to_reduce = 0f;
                                Int16 fehlercode_to_reduce = 0;
                                Int16 systemsstatus_to_reduce = 0;
                                DateTime date_to_reduce = DateTime.MinValue;


                                SQLiteCommand = new SQLiteCommand();
                                // A transaction is begun on the connection here and committed once
                                // the reader below has been closed.
                                SQLiteCommand.Transaction = SQLiteConnection.BeginTransaction();
                                SQLiteCommand.Connection = this.SQLiteConnection;
                                SQLiteCommandString = "INSERT INTO DummyMesswerte (Zeit) SELECT @Zeit " +
                                "WHERE NOT EXISTS ( " +
                                "    SELECT Zeit FROM DummyMesswerte " +
                                "    WHERE Zeit = @Zeit " +
                                ")";
                                SQLiteCommand.CommandText = SQLiteCommandString;
                                SQLiteCommand.Parameters.Add("@Zeit", DbType.DateTime);

                                while (SQLiteDataReader.Read())
                                {
                                    try
                                    {
                                        bool bFill = false;
                                        // The ordinals follow the SELECT list: 0 Zeit, 1
                                        // FloatValue, 2 FehlerCode, 3 SystemStatus. SystemStatus
                                        // is read as a 32-bit value and narrowed to 16 bits by the
                                        // cast, which keeps the low 16 bits in the default
                                        // unchecked context.
                                        Double current_value = SQLiteDataReader.GetDouble(1);
                                        Int16 current_fehlercode = SQLiteDataReader.GetInt16(2);
                                        Int16 current_systemstatus = (Int16)SQLiteDataReader.GetInt32(3);
                                        DateTime current_date = SQLiteDataReader.GetDateTime(0);

                                        // Timestamps are rounded to the nearest half second. For
                                        // example, 12:00:00.240 becomes 12:00:00.000, 12:00:00.740
                                        // becomes 12:00:00.500, and 12:00:00.800 becomes
                                        // 12:00:01.000, so readings from different pairs can meet
                                        // on the same row.
                                        if (current_date.Millisecond < 250)
                                        {
                                            current_date = current_date.AddMilliseconds(-current_date.Millisecond);
                                        }
                                        else if (current_date.Millisecond < 750)
                                        {
                                            current_date = current_date.AddMilliseconds(500 - current_date.Millisecond);
                                        }
                                        else
                                        {
                                            current_date = current_date.AddMilliseconds(1000 - current_date.Millisecond);
                                        }

                                        // With b_DatenReduktion set, bFill is true only while
                                        // points_to_reduce is still zero, which happens for the
                                        // first row read for this pair. Every later row only
                                        // increments the counter and overwrites the remembered
                                        // fields, so just that first row reaches the arrays.
                                        if (true == this.b_DatenReduktion)
                                        {
                                            #region //Datenreduktion (Kompression DataCompression) nur beim ersten Wert auffüllen, danach den Counter incremantieren
                                            if (points_to_reduce != 0)
                                            {
                                            }
                                            else
                                            {
                                                bFill = true;
                                            }
                                            points_to_reduce++;
                                            #endregion
                                            #region //remember the last indexed value
                                            value_to_reduce = current_value;
                                            fehlercode_to_reduce = current_fehlercode;
                                            systemsstatus_to_reduce = current_systemstatus;
                                            date_to_reduce = current_date;
                                            #endregion
                                        }
                                        else
                                        {
                                            // Without reduction, every row read is copied into the
                                            // arrays.
                                            bFill = true;
                                        }

                                        if (true == bFill)
                                        {
                                            try
                                            {
                                                // Every kept row grows all four arrays by one, so
                                                // they stay the same length and index k refers to
                                                // the same reading in each. A failure while copying
                                                // is logged and that row is skipped.
                                                int iZaehler = DateTimeArray.Length;
                                                Array.Resize(ref MesswertArray, iZaehler + 1);
                                                Array.Resize(ref DateTimeArray, iZaehler + 1);
                                                Array.Resize(ref FehlerCodeArray, iZaehler + 1);
                                                Array.Resize(ref SystemStatusArray, iZaehler + 1);

                                                DateTimeArray[iZaehler] = current_date;
                                                MesswertArray[iZaehler] = current_value;
                                                FehlerCodeArray[iZaehler] = current_fehlercode;
                                                SystemStatusArray[iZaehler] = current_systemstatus;
                                            }
                                            catch (Exception ex)
                                            {
                                                StackTrace stackTrace = new StackTrace(true);
                                                string sMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                                ErrorLogging.EventLogging.WriteEventLog(sMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                            }

                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        StackTrace stackTrace = new StackTrace(true);
                                        string sMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                        ErrorLogging.EventLogging.WriteEventLog(sMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                    }
                                    Thread.Sleep(0);
                                }
                                SQLiteDataReader.Close(); //Close the MessDump SQLite Reader
                                SQLiteCommand.Transaction.Commit();
                                #endregion

                                #region Add Datareduction

                                if (true == this.b_DatenReduktion)
                                {
                                    // The rows kept so far are copied aside and the four arrays
                                    // restarted empty, so the pass below rebuilds them from the
                                    // copies.
                                    int iZaehler = DateTimeArray.Length;
                                    double[] DataReductionMesswert = new Double[iZaehler];
                                    DateTime[] DataReductionDateTime = new DateTime[iZaehler];
                                    Int16[] DataReductionFehlerCode = new Int16[iZaehler];
                                    Int16[] DataReductionSystemStatus = new Int16[iZaehler];
                                    Array.Copy(DateTimeArray, DataReductionDateTime, DateTimeArray.Length);
                                    Array.Copy(MesswertArray, DataReductionMesswert, MesswertArray.Length);
                                    Array.Copy(FehlerCodeArray, DataReductionFehlerCode, FehlerCodeArray.Length);
                                    Array.Copy(SystemStatusArray, DataReductionSystemStatus, SystemStatusArray.Length);

                                    MesswertArray = new Double[0];
                                    DateTimeArray = new DateTime[0];
                                    FehlerCodeArray = new Int16[0];
                                    SystemStatusArray = new Int16[0];

                                    for (int i16_Index = 0; i16_Index < DataReductionDateTime.Length; i16_Index++)
                                    {
                                        // Reports the share of points examined, from 0 up to just
                                        // below 100, with no user state.
                                        double ProgressValue = 100f * i16_Index / DataReductionDateTime.Length;
                                        ProgressChanged(this, new ProgressChangedEventArgs(System.Convert.ToInt32(ProgressValue), null));
                                        iZaehler = DateTimeArray.Length;
                                        bool bIsDifferent = true;

                                        // The first point is always kept, and so is the last,
                                        // because the neighbour check needs i16_Index + 1 inside
                                        // the array. Neighbours come from the unchanged copies, so
                                        // a dropped point still counts as a neighbour. Example:
                                        // values 5,5,5,5,7 with equal codes keep indices 0, 3 and
                                        // 4.
                                        if (i16_Index == 0)
                                        {
                                            bIsDifferent = true;
                                        }
                                        else if (i16_Index + 1 < DataReductionDateTime.Length) // so kein overrun entsteht, wird 2 stellen vor dem array-ende abgebrochen
                                        {
                                            // An interior point is dropped only when its value,
                                            // system status and error code all equal those of both
                                            // neighbours. The values are compared with exact
                                            // double equality.
                                            if (DataReductionMesswert[i16_Index - 1] == DataReductionMesswert[i16_Index] && DataReductionMesswert[i16_Index] == DataReductionMesswert[i16_Index + 1])
                                            {
                                                if (DataReductionSystemStatus[i16_Index - 1] == DataReductionSystemStatus[i16_Index] &&
                                                    DataReductionSystemStatus[i16_Index] == DataReductionSystemStatus[i16_Index + 1])
                                                {
                                                    if (DataReductionFehlerCode[i16_Index - 1] == DataReductionFehlerCode[i16_Index] && DataReductionFehlerCode[i16_Index] == DataReductionFehlerCode[i16_Index + 1])
                                                    {
                                                        bIsDifferent = false;
                                                    }
                                                }
                                            }
                                        }

                                        if (bIsDifferent == true)
                                        {
                                            Array.Resize(ref MesswertArray, iZaehler + 1);
                                            Array.Resize(ref DateTimeArray, iZaehler + 1);
                                            Array.Resize(ref FehlerCodeArray, iZaehler + 1);
                                            Array.Resize(ref SystemStatusArray, iZaehler + 1);

                                            DateTimeArray[iZaehler] = DataReductionDateTime[i16_Index];
                                            MesswertArray[iZaehler] = DataReductionMesswert[i16_Index];
                                            FehlerCodeArray[iZaehler] = DataReductionFehlerCode[i16_Index];
                                            SystemStatusArray[iZaehler] = DataReductionSystemStatus[i16_Index];
                                        }
                                    }
                                }
                                #endregion

                                #region Write Zeit Column to Table
                                try
                                {
                                    SQLiteCommand = new SQLiteCommand();
                                    SQLiteCommand.Transaction = SQLiteConnection.BeginTransaction();
                                    SQLiteCommand.Connection = this.SQLiteConnection;
                                    // NOT EXISTS keeps one row per timestamp. A time already
                                    // inserted for an earlier pair is reused, so all pairs' values
                                    // line up on shared Zeit rows.
                                    SQLiteCommandString = "INSERT INTO DummyMesswerte (Zeit) SELECT @Zeit " +
                                    "WHERE NOT EXISTS ( " +
                                    "    SELECT Zeit FROM DummyMesswerte " +
                                    "    WHERE Zeit = @Zeit " +
                                    ")";
                                    SQLiteCommand.CommandText = SQLiteCommandString;
                                    SQLiteCommand.Parameters.Add("@Zeit", DbType.DateTime);

                                    for (int i = 0; i < DateTimeArray.Length; i++)
                                    {
                                        // The single parameter is added once and only its value
                                        // changes, so one prepared statement serves every
                                        // timestamp inside the transaction.
                                        SQLiteCommand.Parameters[0].Value = DateTimeArray[i];
                                        //Send SQl....
                                        SQLiteCommand.ExecuteNonQuery();
                                        // The condition is also true for i = 0, so the first
                                        // insert of each pair already reports progress.
                                        if (i % 500 == 0)//reduce traffic to every 500th write...
                                        {
                                            TimeSpan span = DateTime.UtcNow - WorkStart;
                                            // The share of this pair's timestamps already written
                                            // is scaled by (pairs done, including this one)
                                            // divided by the pair count. With two pairs and 500 of
                                            // 1000 written, the first pass gives 50 * 0.5 = 25 and
                                            // the second gives 50 * 1 = 50.
                                            double progress_percentage = 100f * i / DateTimeArray.Length;
                                            progress_percentage *= Convert.ToDouble(((i16_LoopNr + 1f) / this.i64_RecordIndex.Length));
                                            // A zero percentage is raised to 1 so the division in
                                            // the estimate below cannot divide by zero.
                                            if (progress_percentage <= 0)
                                            {
                                                progress_percentage = 1;
                                            }

                                            // Elapsed time divided by the percentage, times 100,
                                            // is the projected total time, and subtracting the
                                            // elapsed time leaves the remainder. For example, 2000
                                            // ms at 25 % gives 8000 - 2000 = 6000 ms, and that
                                            // finish time in UTC is passed as the user state.
                                            double remaining_time = span.TotalMilliseconds / progress_percentage * 100 - span.TotalMilliseconds;
                                            ProgressChanged(this, new ProgressChangedEventArgs(Convert.ToInt32(progress_percentage), DateTime.UtcNow.AddMilliseconds(remaining_time)));
                                            Thread.Sleep(0);
                                        }

                                    }
                                    // If any insert throws, the catch logs the error and this
                                    // commit is not reached.
                                    SQLiteCommand.Transaction.Commit();
                                }
                                catch (Exception ex)
                                {
                                    StackTrace stackTrace = new StackTrace(true);
                                    string sMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                    ErrorLogging.EventLogging.WriteEventLog(sMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                }

                                #endregion
                                
                                #region Add Column "Sensor 1 [°C]" to DummyData Table
                                try
                                {
                                    // This sends the same ALTER for the same column name as
                                    // earlier in this pass. Any failure is only logged, so the
                                    // value update below still runs.
                                    SQLiteCommand = new SQLiteCommand();
                                    SQLiteCommand.Connection = this.SQLiteConnection;
                                    //Send SQl....
                                    SQLiteCommandString = "ALTER TABLE DummyMesswerte ADD " + SensorMessArtEinheitArray[i16_LoopNr] + " varchar(50)";
                                    SQLiteCommand.CommandText = SQLiteCommandString;
                                    SQLiteCommand.ExecuteNonQuery();
                                }
                                catch(Exception ex)
                                {
                                    StackTrace stackTrace = new StackTrace(true);
                                    string sMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                    ErrorLogging.EventLogging.WriteEventLog(sMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                }
                                #endregion
                                
                                #region Write Measuring Values into the Excel Table using previously written Zeit-Column and Behind that the Measuring Value
                                try
                                {
                                    SQLiteCommand = new SQLiteCommand();
                                    SQLiteCommand.Transaction = SQLiteConnection.BeginTransaction();
                                    SQLiteCommand.Connection = this.SQLiteConnection;
                                    // The quoted column name is spliced into the SQL, while time
                                    // and value are passed as parameters. IS NULL lets the first
                                    // reading for a rounded timestamp win: readings at .100 and
                                    // .200 both round to .000, the first update fills the cell,
                                    // and the second matches no row.
                                    SQLiteCommandString = "UPDATE DummyMesswerte SET " + SensorMessArtEinheitArray[i16_LoopNr] + " = @Messwert WHERE Zeit = @Zeit AND " + SensorMessArtEinheitArray[i16_LoopNr] + " IS NULL";
                                    SQLiteCommand.CommandText = SQLiteCommandString;
                                    SQLiteCommand.Parameters.Add("@Zeit", DbType.DateTime);
                                    SQLiteCommand.Parameters.Add("@Messwert", DbType.String);


                                    DateTime t_now = DateTime.UtcNow;//let's measure just for information
                                    for (int i = 0; i < DateTimeArray.Length; i++)
                                    {
                                        SQLiteCommand.Parameters[0].Value = DateTimeArray[i];
                                        // By default the cell holds the value formatted with the
                                        // current culture, so the decimal separator follows the
                                        // thread's culture settings.
                                        String sToWrite = MesswertArray[i].ToString();
                                        // The text branch is entered when the error code is zero
                                        // or below, or the system status is positive. With error
                                        // code 0 and status 0, neither inner branch applies and
                                        // the plain value stays.
                                        if (FehlerCodeArray[i] <= 0 || SystemStatusArray[i] > 0)
                                        {
                                            // A negative error code takes precedence over the
                                            // status. Its message is built from code, value and
                                            // language, while a status text is used only when
                                            // GetStatusMessage reports bIsError as false.
                                            if (true == this.b_ShowFullErrorInformation)
                                            {
                                                if (FehlerCodeArray[i] < 0)
                                                {
                                                    sToWrite = EASYBUSFunctions.Functions.GetErrorMessage(FehlerCodeArray[i], MesswertArray[i], (short)SystemLanguage);
                                                }
                                                else if (SystemStatusArray[i] > 0)
                                                {
                                                    bool bIsError;
                                                    string sNew = EASYBUSFunctions.Functions.GetStatusMessage(SystemStatusArray[i], out bIsError, SystemLanguage);
                                                    if (false == bIsError)
                                                    {
                                                        sToWrite = sNew;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (FehlerCodeArray[i] < 0)
                                                {
                                                    // Short form: an error code of -3 is written as "Er.
                                                    // -3". A status of 4 becomes "St. 4", but only when
                                                    // GetStatusMessage reports no error; its returned
                                                    // text is not written here.
                                                    sToWrite = "Er. " + FehlerCodeArray[i];
                                                }
                                                else if (SystemStatusArray[i] > 0)
                                                {
                                                    bool bIsError;
                                                    string sNew = EASYBUSFunctions.Functions.GetStatusMessage(SystemStatusArray[i], out bIsError, SystemLanguage);
                                                    if (false == bIsError)
                                                    {
                                                        sToWrite = "St. " + SystemStatusArray[i];
                                                    }
                                                }
                                            }
                                        }
                                        SQLiteCommand.Parameters[1].Value = sToWrite;
                                        //Send SQl....
                                        SQLiteCommand.ExecuteNonQuery();
                                        Thread.Sleep(0);
                                        // The two spans add up to the time elapsed since
                                        // WorkStart.
                                        TimeSpan span = DateTime.UtcNow - t_now + (t_now - WorkStart);
                                        // Each pair gets an equal band of the total, and progress
                                        // is reported for every row. Example: with two pairs, on
                                        // the second pass (i16_LoopNr 1) at row 50 of 100, this
                                        // gives 50 / 2 + 50 = 75. The result is then limited to
                                        // the range 1 to 100.
                                        double progress_percentage = 100f * i / DateTimeArray.Length;
                                        progress_percentage *= Convert.ToDouble(1f / this.i64_RecordIndex.Length);
                                        progress_percentage += 100f / this.i64_RecordIndex.Length * i16_LoopNr;
                                        if (progress_percentage <= 0)
                                        {
                                            progress_percentage = 1;
                                        }
                                        if (progress_percentage > 100)
                                        {
                                            progress_percentage = 100;
                                        }
                                        double remaining_time = span.TotalMilliseconds / progress_percentage * 100 - span.TotalMilliseconds;
                                        ProgressChanged(this, new ProgressChangedEventArgs(Convert.ToInt32(progress_percentage), DateTime.UtcNow.AddMilliseconds(remaining_time)));
                                    }
                                    // The whole pair's updates become visible together on commit.
                                    // If an update throws, the catch logs it and the commit is
                                    // skipped.
                                    SQLiteCommand.Transaction.Commit();
                                }
                                catch (Exception ex)
                                {
                                    StackTrace stackTrace = new StackTrace(true);
                                    string sMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                    ErrorLogging.EventLogging.WriteEventLog(sMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                }
                                #endregion
                            }
                        }

                        //5. Load the DummyMesswerte Table in the dataset
                        SQLiteDataAdapter = new SQLiteDataAdapter("SELECT * FROM DummyMesswerte ORDER BY Zeit", SQLiteConnection);
                        out_CSVExportDataSet.DataSetName = ConnectionString;

                        try
                        {
                            DataTable dummyTable = new DataTable();                            
                            // fill the schema for the current table (PK, Constraints etc..)
                            SQLiteDataAdapter.FillSchema(dummyTable, SchemaType.Source);
                            // For DateTime columns, force to create them as System.DateTime (and not as some string, which would happen otherwise because of the way SQLite work)
                            dummyTable.Columns["Zeit"].DataType = typeof(System.DateTime);
                            // Hook to the RowChanged event of all table (to provide some action when needed)
                            dummyTable.RowChanged += new DataRowChangeEventHandler(result_RowChanged);
                            // Now, really fill the dataset with Sqlite (via the Sqlite this SQLiteDataAdapter)
                            SQLiteDataAdapter.Fill(dummyTable);
                            // Unhook the RowChanged of all table (no need for more)
                            dummyTable.RowChanged -= new DataRowChangeEventHandler(result_RowChanged);

                            // The table is added to the dataset only after it has been filled, so
                            // a failure while loading leaves out_CSVExportDataSet with no tables.
                            out_CSVExportDataSet.Tables.Add(dummyTable);
                        }
                        catch (Exception ex)
                        {
                            StackTrace stackTrace = new StackTrace(true);
                            string sMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                            ErrorLogging.EventLogging.WriteEventLog(sMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                            MessageBox.Show(sMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
                catch (Exception ex)
                {
                    StackTrace stackTrace = new StackTrace(true);
                    string sMessage = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                    ErrorLogging.EventLogging.WriteEventLog(sMessage + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                    MessageBox.Show(sMessage + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                // The connection is closed whether or not the outer try completed, because every
                // exception inside it is caught above.
                SQLiteConnection.Close();

            }
        }
    }
}
