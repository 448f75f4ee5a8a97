/*
 * Builds a DataSet for CSV export from a SQLite database on a BackgroundWorker thread. For each
 * pair of sensor index and record index, it reads the sensor's description and its stored samples.
 * It merges every timestamp into one scratch table, DummyMesswerte, with one text column per pair,
 * then loads that table sorted by time into out_CSVExportDataSet. StartProcessInBackground stores
 * its inputs in fields that DoWork reads, so they must be set before the worker starts. Optional
 * data reduction drops repeated samples, and faults or status codes can replace the numbers as
 * text. Progress with an estimated finish time goes to ProgressChanged, and result_RowChanged
 * rewrites each row as the final table is filled.
 */
using System;
using System.Data;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using ManagedEASYBus;
using EASYBusFehlerMeldungen = ManagedEASYBus.EASYBusFehlerMeldungen;
using EASYBusStatusFlags = ManagedEASYBus.EASYBusStatusFlags;
using XML_Helper;
using EASYBUSCommands;
using EBS20MGlobals;

namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        public partial class GetSQLiteCSVExportDataSetInBackgound
        {
            #region Background
            public event EventHandler evh_ProcessFinished;
            public event EventHandler evh_ProcessPercentageChanged;
            /// <summary>
            /// Copies the caller's arrays and options into the fields that DoWork reads, clears
            /// both flags and starts the worker. i64_RecordIndex and i64_SensorIndex are read as
            /// parallel arrays under the same counter, so the sensor array must be at least as long
            /// as the record array. RunWorkerAsync throws InvalidOperationException while the
            /// worker is still busy, so check IsBusy before calling again.
            /// </summary>
            public void StartProcessInBackground(Int64[] param_i64_SensorIndex, Int64[] param_i64_RecordIndex, Sprache param_SystemLanguage, bool param_b_DatenReduktion, bool param_b_ShowFullErrorInformation)
            {
                i64_RecordIndex = param_i64_RecordIndex;
                i64_SensorIndex = param_i64_SensorIndex;
                SystemLanguage = param_SystemLanguage;
                b_DatenReduktion = param_b_DatenReduktion;
                b_ShowFullErrorInformation = param_b_ShowFullErrorInformation;
                _b_ProcessFinished = false;
                _b_ProcessRunning = false;
                bgw.RunWorkerAsync();
            }
            /// <summary>
            /// Returns _b_ProcessRunning as last written; StartProcessInBackground sets it to false
            /// before each run.
            /// </summary>
            public Boolean ProcessStillRunning
            {
                get { return _b_ProcessRunning; }
            }
            public Boolean ProcessFinished
            {
                get { return _b_ProcessFinished; }
            }
            /// <summary>
            /// Reports the BackgroundWorker's own state rather than the two flags above, so it
            /// stays true from RunWorkerAsync until the worker's run has completed.
            /// </summary>
            public Boolean IsBusy
            {
                get { return bgw.IsBusy; }
            }
            /// <summary>
            /// Runs on the worker thread. It opens the connection, recreates the scratch table,
            /// then makes one pass per record index: read the header, read the samples, optionally
            /// reduce them, insert the timestamps, add a column and fill it. Finally it loads the
            /// table into the DataSet. Failures inside one pass's steps are logged and the loop
            /// goes on; failures outside them are logged and shown in a message box.
            /// </summary>
            private void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
            {
                // Priority is lowered only on a background thread, such as the pool thread
                // BackgroundWorker uses, so the long export yields CPU time to the UI thread.
                if (System.Threading.Thread.CurrentThread.IsBackground)
                {
                    System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Lowest;
                }
                // start is the reference point for every remaining-time estimate below.
                DateTime start = DateTime.UtcNow;
                // A new DataSet replaces the previous result on each run. Until the table is added
                // at the end, a reader of out_CSVExportDataSet sees an empty set.
                out_CSVExportDataSet = new DataSet();
                DataTable result = new DataTable();
                bool TableCreated = false;
                try
                {
                    // Tab characters in the stored connection string are turned into spaces before
                    // the connection opens.
                    SQLiteConnection = new System.Data.SQLite.SQLiteConnection(ConnectionString.Replace("\t", " "));
                    SQLiteConnection.Open();
                    if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                    {
                        SQLiteCommand = new System.Data.SQLite.SQLiteCommand();
                        SQLiteCommand.Connection = SQLiteConnection;
                        try
                        {
                            if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                            {
                                SQLiteCommand = new System.Data.SQLite.SQLiteCommand();
                                SQLiteCommand.Connection = SQLiteConnection;
                                // Removes the scratch table left by an earlier export. If the
                                // table does not exist, this throws and the empty catch ignores
                                // it; the finally block then recreates the table in either case.
                                string sCommand = "DROP TABLE DummyMesswerte";
                                SQLiteCommand.CommandText = sCommand;
                                SQLiteCommand.ExecuteNonQuery();
                            }
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                            {
                                SQLiteCommand = new System.Data.SQLite.SQLiteCommand();
                                SQLiteCommand.Connection = SQLiteConnection;
                                // The table starts with only the Zeit column; each pass below adds
                                // one column for its sensor.
                                string sCommand = "CREATE TABLE DummyMesswerte ( Zeit DATETIME)";
                                SQLiteCommand.CommandText = sCommand;
                                SQLiteCommand.ExecuteNonQuery();
                                TableCreated = true;
                            }
                        }

                        if (SQLiteConnection.State == System.Data.ConnectionState.Open)
                        {
                            // The counter is a short, so the arrays must hold at most 32767
                            // entries; each pass uses the same index into both arrays.
                            for (short ushort_counter = 0; ushort_counter < i64_RecordIndex.Length; ushort_counter++)
                            {
                                // These arrays start empty on each pass and grow by one element
                                // per row read.
                                double[] messwert = new double[0];
                                DateTime[] zeit = new DateTime[0];
                                short[] fehler = new short[0];
                                short[] status = new short[0];
                                string[] stringColumnHeader = new string[0];
                                SQLiteCommand = new System.Data.SQLite.SQLiteCommand();
                                SQLiteCommand.Connection = SQLiteConnection;
                                // Looks up the sensor's ID, measurement kind and unit by its
                                // Index; the column name is quoted because INDEX is an SQL
                                // keyword.
                                string sCommand = "SELECT IDNummer, MessArt, Einheit FROM SensorListe WHERE \"Index\" = @Index";
                                SQLiteCommand.CommandText = sCommand;
                                SQLiteCommand.Parameters.AddWithValue("@Index", i64_SensorIndex[(int)ushort_counter]);
                                SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                while (SQLiteDataReader.Read())
                                {
                                    try
                                    {
                                        // stringColumnHeader is recreated empty on each pass, so
                                        // it is resized to counter+1 and only the slot at counter
                                        // is filled. If no SensorListe row matches, the array
                                        // stays empty, and the ALTER and UPDATE steps below throw
                                        // on that index and log the error.
                                        Array.Resize(ref stringColumnHeader, ((int)ushort_counter) + 1);
                                        int iIDNummer = Convert.ToInt32(SQLiteDataReader.GetInt64(0));
                                        short sMessArt = SQLiteDataReader.GetInt16(1);
                                        short sEinheit = SQLiteDataReader.GetInt16(2);
                                        // The header is wrapped in double quotes so it can be used
                                        // directly as a quoted SQL column name, despite its
                                        // spaces, brackets and line breaks. Record 3 with sensor
                                        // 12 gives three lines: the ID, then measurement and unit
                                        // in brackets, then the record label followed by "3 - 12".
                                        stringColumnHeader[(int)ushort_counter] = "\"" + EASYBUSFunctions.Conversions.GetIDNumberAsString(iIDNummer) + "\n";
                                        stringColumnHeader[(int)ushort_counter] += EASYBUSFunctions.Functions.GetMeasurmentString(sMessArt, (Sprache)SystemLanguage);
                                        stringColumnHeader[(int)ushort_counter] += " [" + EASYBUSFunctions.Functions.GetUnitString(sEinheit, (Sprache)SystemLanguage) + "]\n";
                                        string sRecord = "";
                                        // Reads the localized label stored under the key
                                        // RecordIndex for the current language name.
                                        XML_Helper.XML_Helper_Functions.GetLabelFromXMLFile(UniversalDataBaseConnection.XMLPathAndFileName, "RecordIndex", SystemLanguage.ToString(), out sRecord);
                                        stringColumnHeader[(int)ushort_counter] += sRecord + " " + i64_RecordIndex[(int)ushort_counter].ToString() + " - " + i64_SensorIndex[(int)ushort_counter].ToString() + "\"";
                                    }
                                    catch (Exception exc)
                                    {
                                        System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace(true);
                                        string sFunction = "Function: " + t.GetFrame(0).GetMethod().ToString() + " in Line: " + t.GetFrame(0).GetFileLineNumber().ToString();
                                        ErrorLogging.EventLogging.WriteEventLog(sFunction + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), exc, System.Diagnostics.EventLogEntryType.Error);
                                    }
                                    // Sleep(0) gives up the rest of the time slice between rows.
                                    System.Threading.Thread.Sleep(0);
                                }
                                SQLiteDataReader.Close();
                                SQLiteCommand = new System.Data.SQLite.SQLiteCommand();
                                SQLiteCommand.Connection = SQLiteConnection;
                                // The query has no ORDER BY, so samples arrive in the order SQLite
                                // returns them, and data reduction compares neighbours in that
                                // order.
                                sCommand = "SELECT Zeit, FloatValue, FehlerCode, SystemStatus FROM Messwerten WHERE ModulIndex = @ModulIndex AND Aufzeichnung = @Aufzeichnung";
                                SQLiteCommand.CommandText = sCommand;
                                SQLiteCommand.Parameters.AddWithValue("@ModulIndex", i64_SensorIndex[(int)ushort_counter]);
                                SQLiteCommand.Parameters.AddWithValue("@Aufzeichnung", i64_RecordIndex[(int)ushort_counter]);
                                SQLiteDataReader = SQLiteCommand.ExecuteReader();
                                short[] data_index = new short[0];
                                DateTime[] dt = new DateTime[0];
                                while (SQLiteDataReader.Read())
                                {
                                    try
                                    {
                                        // Each row grows all four arrays together, so index n in
                                        // each of them describes the same sample. If reading a
                                        // column throws after the resize, that slot keeps its
                                        // default value (0 or DateTime.MinValue).
                                        int iArrayIndex = zeit.Length;
                                        Array.Resize(ref messwert, iArrayIndex + 1);
                                        Array.Resize(ref zeit, iArrayIndex + 1);
                                        Array.Resize(ref fehler, iArrayIndex + 1);
                                        Array.Resize(ref status, iArrayIndex + 1);
                                        zeit[iArrayIndex] = SQLiteDataReader.GetDateTime(0);
                                        messwert[iArrayIndex] = SQLiteDataReader.GetDouble(1);
                                        fehler[iArrayIndex] = SQLiteDataReader.GetInt16(2);
                                        // SystemStatus is read as a 32-bit value and narrowed.
                                        // Convert.ToInt16 throws OverflowException outside the
                                        // short range, and the catch below logs it.
                                        status[iArrayIndex] = Convert.ToInt16(SQLiteDataReader.GetInt32(3));
                                    }
                                    catch (Exception exc)
                                    {
                                        System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace(true);
                                        string sFunction = "Function: " + t.GetFrame(0).GetMethod().ToString() + " in Line: " + t.GetFrame(0).GetFileLineNumber().ToString();
                                        ErrorLogging.EventLogging.WriteEventLog(sFunction + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), exc, System.Diagnostics.EventLogEntryType.Error);
                                    }
                                    System.Threading.Thread.Sleep(0);
                                }
                                SQLiteDataReader.Close();
                                // Data reduction keeps a sample unless it is an inner sample whose
                                // value, status and fault all equal those of both neighbours.
                                if (b_DatenReduktion == true)
                                {
                                    // The raw samples are copied aside, so the keep-or-drop test
                                    // compares against original neighbours, not against the output
                                    // already reduced.
                                    int length = zeit.Length;
                                    double[] temp_messwert = new double[length];
                                    DateTime[] temp_zeit = new DateTime[length];
                                    short[] temp_fehler = new short[length];
                                    short[] temp_status = new short[length];
                                    Array.Copy(zeit, temp_zeit, zeit.Length);
                                    Array.Copy(messwert, temp_messwert, messwert.Length);
                                    Array.Copy(fehler, temp_fehler, fehler.Length);
                                    Array.Copy(status, temp_status, status.Length);
                                    messwert = new double[0];
                                    zeit = new DateTime[0];
                                    fehler = new short[0];
                                    status = new short[0];
                                    for (int ushort_i64_temp_counter = 0; ushort_i64_temp_counter < temp_zeit.Length; ushort_i64_temp_counter++)
                                    {
                                        // Progress covers only this pass's samples and runs from 0
                                        // to 99; sample 250 of 1000 gives 25.
                                        double fPercentage = Convert.ToByte((float)100 * (float)ushort_i64_temp_counter / temp_zeit.Length);
                                        this.ProgressChanged(this, new System.ComponentModel.ProgressChangedEventArgs(Convert.ToInt32(fPercentage), null));
                                        // length is the current output size, so the next kept
                                        // sample is appended at the end.
                                        length = zeit.Length;
                                        bool addValue = true;
                                        // The first and last samples are always kept, so the
                                        // reduced series covers the same time range.
                                        if (ushort_i64_temp_counter == 0)
                                        {
                                        }
                                        else if (ushort_i64_temp_counter + 1 >= temp_zeit.Length)
                                        {
                                        }
                                        else if (temp_messwert[ushort_i64_temp_counter - 1] == temp_messwert[ushort_i64_temp_counter] && temp_messwert[ushort_i64_temp_counter] == temp_messwert[ushort_i64_temp_counter + 1])
                                        {
                                            // Example with equal status and fault and values
                                            // 5,5,5,5,6: samples 1 and 2 are dropped, sample 3 is
                                            // kept because its next value is 6, and the output is
                                            // 5,5,6 at the original times 0, 3 and 4.
                                            if (temp_status[ushort_i64_temp_counter - 1] == temp_status[ushort_i64_temp_counter] && temp_status[ushort_i64_temp_counter] == temp_status[ushort_i64_temp_counter + 1])
                                            {
                                                if (temp_fehler[ushort_i64_temp_counter - 1] == temp_fehler[ushort_i64_temp_counter] && temp_fehler[ushort_i64_temp_counter] == temp_fehler[ushort_i64_temp_counter + 1])
                                                {
                                                    addValue = false;
                                                }
                                            }
                                        }
                                        // A kept sample is appended to all four arrays at the same
                                        // index.
                                        if (addValue == true)
                                        {
                                            Array.Resize(ref messwert, length + 1);
                                            Array.Resize(ref zeit, length + 1);
                                            Array.Resize(ref fehler, length + 1);
                                            Array.Resize(ref status, length + 1);
                                            zeit[length] = temp_zeit[ushort_i64_temp_counter];
                                            messwert[length] = temp_messwert[ushort_i64_temp_counter];
                                            fehler[length] = temp_fehler[ushort_i64_temp_counter];
                                            status[length] = temp_status[ushort_i64_temp_counter];
                                        }
                                    }
                                }
                                try
                                {
                                    SQLiteCommand = new System.Data.SQLite.SQLiteCommand();
                                    // All timestamp inserts of this pass run in one transaction,
                                    // committed after the loop. An exception skips the commit and
                                    // is only logged.
                                    SQLiteCommand.Transaction = SQLiteConnection.BeginTransaction();
                                    SQLiteCommand.Connection = SQLiteConnection;
                                    // A timestamp is inserted only if no row holds it yet.
                                    // DummyMesswerte therefore gathers the union of all passes'
                                    // timestamps, one row per distinct time.
                                    sCommand = "INSERT INTO DummyMesswerte (Zeit)" +
                        " SELECT @Zeit" +
                        " WHERE NOT EXISTS ( " +
                        "    SELECT Zeit FROM DummyMesswerte " +
                        "    WHERE Zeit = @Zeit )";
                                    SQLiteCommand.CommandText = sCommand;
                                    SQLiteCommand.Parameters.Add("@Zeit", System.Data.DbType.DateTime);
                                    for (int i = 0; i < zeit.Length; i++)
                                    {
                                        SQLiteCommand.Parameters[0].Value = zeit[i];
                                        SQLiteCommand.ExecuteNonQuery();
                                        // An estimate is made every 500 inserts, including the
                                        // first one (i = 0).
                                        if (i % 500 == 0)
                                        {
                                            TimeSpan est = DateTime.UtcNow - start;
                                            // This scales the pass's fraction by (counter+1)/N.
                                            // With N=2 on the second pass, i=500 of 1000 gives 50
                                            // × 1 = 50.
                                            double estPercentage = (float)100 * (float)i / (float)zeit.Length;
                                            estPercentage *= (Convert.ToDouble(((float)ushort_counter + (float)1) / (float)i64_RecordIndex.Length));
                                            // At i = 0 the percentage is 0; setting it to 1 keeps
                                            // the division below finite.
                                            if (estPercentage <= 0)
                                            {
                                                estPercentage = 1;
                                            }
                                            // Remaining time equals elapsed / percent × 100 −
                                            // elapsed; 2000 ms elapsed at 20 % gives 10000 − 2000
                                            // = 8000 ms.
                                            double estRemainTime = ((double)est.TotalMilliseconds / (double)estPercentage * (double)100) - (double)est.TotalMilliseconds;
                                            // UserState carries the estimated finish moment as a
                                            // UTC DateTime, not a duration.
                                            this.ProgressChanged(this, new System.ComponentModel.ProgressChangedEventArgs(Convert.ToInt32(estPercentage), DateTime.UtcNow.AddMilliseconds(estRemainTime)));
                                            System.Threading.Thread.Sleep(0);
                                        }
                                    }
                                    SQLiteCommand.Transaction.Commit();
                                }
                                catch (Exception exc)
                                {
                                    System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace(true);
                                    string sFunction = "Function: " + t.GetFrame(0).GetMethod().ToString() + "in File: " + t.GetFrame(0).GetFileName() + " in Line: " + t.GetFrame(0).GetFileLineNumber().ToString();
                                    ErrorLogging.EventLogging.WriteEventLog(sFunction + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), exc, System.Diagnostics.EventLogEntryType.Error);
                                }
                                try
                                {
                                    SQLiteCommand = new System.Data.SQLite.SQLiteCommand();
                                    SQLiteCommand.Connection = SQLiteConnection;
                                    // Adds this pass's column under the quoted header as
                                    // varchar(50). If the same sensor and record pair appears
                                    // twice, the header already exists, so ALTER fails and is
                                    // logged, and the UPDATE below writes into the existing
                                    // column.
                                    sCommand = "ALTER TABLE DummyMesswerte ADD " + stringColumnHeader[(int)ushort_counter] + " varchar(50)";
                                    SQLiteCommand.CommandText = sCommand;
                                    SQLiteCommand.ExecuteNonQuery();
                                }
                                catch (Exception exc)
                                {
                                    System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace(true);
                                    string sFunction = "Function: " + t.GetFrame(0).GetMethod().ToString() + "in File: " + t.GetFrame(0).GetFileName() + " in Line: " + t.GetFrame(0).GetFileLineNumber().ToString();
                                    ErrorLogging.EventLogging.WriteEventLog(sFunction + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), exc, System.Diagnostics.EventLogEntryType.Error);
                                }
                                try
                                {
                                    SQLiteCommand = new System.Data.SQLite.SQLiteCommand();
                                    SQLiteCommand.Transaction = SQLiteConnection.BeginTransaction();
                                    SQLiteCommand.Connection = SQLiteConnection;
                                    sCommand = "UPDATE DummyMesswerte";
                                    // The IS NULL test means only the first value for a timestamp
                                    // is written into a cell. Later samples with the same time are
                                    // ignored, and timestamps that belong only to other passes
                                    // stay NULL in this column.
                                    sCommand += " SET " + stringColumnHeader[(int)ushort_counter] + " = @Messwert WHERE Zeit = @Zeit AND " + stringColumnHeader[(int)ushort_counter] + " IS NULL";
                                    SQLiteCommand.CommandText = sCommand;
                                    SQLiteCommand.Parameters.Add("@Zeit", System.Data.DbType.DateTime);
                                    SQLiteCommand.Parameters.Add("@Messwert", System.Data.DbType.String);
                                    DateTime first = DateTime.UtcNow;
                                    for (int i = 0; i < zeit.Length; i++)
                                    {
                                        SQLiteCommand.Parameters[0].Value = zeit[i];
                                        StringBuilder sbMesswert = new StringBuilder();
                                        // The default text is the measured value, formatted by
                                        // StringBuilder.Append(double) under the thread's current
                                        // culture. The culture switch below happens only after all
                                        // passes.
                                        sbMesswert.Append(messwert[i]);
                                        // Text replaces the number only when the fault is ≤ 0 or
                                        // the status is > 0. Fault 0 with status 0, or a positive
                                        // fault with status 0, keeps the numeric text.
                                        if (fehler[i] <= 0 || status[i] > 0)
                                        {
                                            if (b_ShowFullErrorInformation)
                                            {
                                                // A negative fault takes precedence over any status;
                                                // the fault text is built from the fault code, the
                                                // value and the language number.
                                                if (fehler[i] < 0)
                                                {
                                                    sbMesswert.Clear();
                                                    sbMesswert.Append(EASYBUSFunctions.Functions.GetErrorMessage(fehler[i], messwert[i], (short)SystemLanguage));
                                                }
                                                else if (status[i] > 0)
                                                {
                                                    bool bSuccess = true;
                                                    string sStatus = EASYBUSFunctions.Functions.GetStatusMessage(status[i], out bSuccess, SystemLanguage);
                                                    // The status text is used only when GetStatusMessage
                                                    // reports bSuccess as false; otherwise the numeric
                                                    // value stays.
                                                    if (!bSuccess)
                                                    {
                                                        sbMesswert.Clear();
                                                        sbMesswert.Append(sStatus);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Short forms: fault -3 gives "Er. -3", and status 4
                                                // with an unsuccessful lookup gives "St. 4".
                                                if (fehler[i] < 0)
                                                {
                                                    sbMesswert.Clear();
                                                    sbMesswert.Append("Er. " + fehler[i].ToString());
                                                }
                                                else if (status[i] > 0)
                                                {
                                                    bool bSuccess = true;
                                                    string sStatus = EASYBUSFunctions.Functions.GetStatusMessage(status[i], out bSuccess, SystemLanguage);
                                                    if (!bSuccess)
                                                    {
                                                        sbMesswert.Clear();
                                                        sbMesswert.Append("St. " + status[i].ToString());
                                                    }
                                                }
                                            }
                                        }
                                        SQLiteCommand.Parameters[1].Value = sbMesswert.ToString();
                                        SQLiteCommand.ExecuteNonQuery();
                                        System.Threading.Thread.Sleep(0);
                                        // The two differences add up to the time elapsed since
                                        // start.
                                        TimeSpan est = DateTime.UtcNow - first + (first - start);
                                        // The overall percentage is this pass's share plus the
                                        // share of the finished passes. With N=4, counter=1, i=50
                                        // of 100: 50/4 + 25 = 37.5, which Convert.ToInt32 rounds
                                        // to 38.
                                        double estPercentage = (float)100 * (float)i / (float)zeit.Length;
                                        estPercentage *= Convert.ToDouble(((float)1 / (float)i64_RecordIndex.Length));
                                        estPercentage += (double)((float)100 / (float)i64_RecordIndex.Length) * ushort_counter;
                                        // The percentage is clamped to the range 1 to 100, which
                                        // keeps the remaining-time division finite and never
                                        // negative.
                                        if (estPercentage <= 0)
                                        {
                                            estPercentage = 1;
                                        }
                                        if (estPercentage > 100)
                                        {
                                            estPercentage = 100;
                                        }
                                        double estRemainTime = ((double)est.TotalMilliseconds / (double)estPercentage * (double)100) - (double)est.TotalMilliseconds;
                                        this.ProgressChanged(this, new System.ComponentModel.ProgressChangedEventArgs(Convert.ToInt32(estPercentage), DateTime.UtcNow.AddMilliseconds(estRemainTime)));
                                    }
                                    // Commits all cell updates of this pass together; an exception
                                    // before this point skips the commit and is logged.
                                    SQLiteCommand.Transaction.Commit();
                                }
                                catch (Exception exc)
                                {
                                    System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace(true);
                                    string sFunction = "Function: " + t.GetFrame(0).GetMethod().ToString() + "in File: " + t.GetFrame(0).GetFileName() + " in Line: " + t.GetFrame(0).GetFileLineNumber().ToString();
                                    ErrorLogging.EventLogging.WriteEventLog(sFunction + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), exc, System.Diagnostics.EventLogEntryType.Error);
                                }
                            }
                        }
                        // After all passes, the whole scratch table is read sorted by time. Its
                        // columns are Zeit followed by one column per pass, in pass order.
                        SQLiteDataAdapter = new System.Data.SQLite.SQLiteDataAdapter("SELECT * FROM DummyMesswerte ORDER BY Zeit", SQLiteConnection);
                        // The DataSet is named after the connection string.
                        out_CSVExportDataSet.DataSetName = ConnectionString;
                        // Maps the language to a culture; any language not listed falls back to
                        // en-US.
                        System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.GetCultureInfo("en-US");
                        switch (SystemLanguage)
                        {
                            case Sprache.Czech:
                                {
                                    ci = System.Globalization.CultureInfo.GetCultureInfo("cs-CZ");
                                    break;
                                }
                            case Sprache.English:
                                {
                                    ci = System.Globalization.CultureInfo.GetCultureInfo("en-US");
                                    break;
                                }
                            case Sprache.French:
                                {
                                    ci = System.Globalization.CultureInfo.GetCultureInfo("fr-FR");
                                    break;
                                }
                            case Sprache.German:
                                {
                                    ci = System.Globalization.CultureInfo.GetCultureInfo("de-DE");
                                    break;
                                }
                            case Sprache.Spanish:
                                {
                                    ci = System.Globalization.CultureInfo.GetCultureInfo("es-ES");
                                    break;
                                }
                            default:
                                {
                                    ci = System.Globalization.CultureInfo.GetCultureInfo("en-US");
                                    break;
                                }
                        }
                        // The culture is set on the worker thread before Fill, so
                        // result_RowChanged, which runs during Fill on this thread, works under
                        // this culture, as do the ManagedEASYBus resource lookups.
                        System.Threading.Thread.CurrentThread.CurrentCulture = ci;
                        System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
                        ManagedEASYBus.Properties.Resources.Culture = ci;
                        try
                        {
                            DataTable table = new DataTable();
                            // The schema is loaded first so the Zeit column can be forced to
                            // DateTime before any row arrives and reaches the handler.
                            SQLiteDataAdapter.FillSchema(table, SchemaType.Source);
                            table.Columns["Zeit"].DataType = System.Type.GetType("System.DateTime");
                            // The handler is attached only around Fill, so each loaded row is
                            // rewritten once, and rows added later are left as they are.
                            table.RowChanged += new DataRowChangeEventHandler(result_RowChanged);
                            SQLiteDataAdapter.Fill(table);
                            table.RowChanged -= new DataRowChangeEventHandler(result_RowChanged);
                            out_CSVExportDataSet.Tables.Add(table);
                        }
                        catch (Exception exc)
                        {
                            System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace(true);
                            string sFunction = "Function: " + t.GetFrame(0).GetMethod().ToString() + "in File: " + t.GetFrame(0).GetFileName() + " in Line: " + t.GetFrame(0).GetFileLineNumber().ToString();
                            ErrorLogging.EventLogging.WriteEventLog(sFunction + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), exc, System.Diagnostics.EventLogEntryType.Error);
                            // On failure the table is not added, so out_CSVExportDataSet stays
                            // empty; the error is also shown in a message box raised from the
                            // worker thread.
                            MessageBox.Show(sFunction + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + exc.Message.ToString() + "\n" + exc.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
                catch (Exception exc)
                {
                    System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace(true);
                    string sFunction = "Function: " + t.GetFrame(0).GetMethod().ToString() + "in File: " + t.GetFrame(0).GetFileName() + " in Line: " + t.GetFrame(0).GetFileLineNumber().ToString();
                    ErrorLogging.EventLogging.WriteEventLog(sFunction + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), exc, System.Diagnostics.EventLogEntryType.Error);
                    // This outer handler covers opening the connection, creating the table and any
                    // step outside the per-pass try blocks.
                    MessageBox.Show(sFunction + "\n" + System.Reflection.Assembly.GetExecutingAssembly().ToString() + "\n" + exc.Message.ToString() + "\n" + exc.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                // Closes the connection after both the normal path and a caught failure.
                SQLiteConnection.Close();
            }
            /// <summary>
            /// Rewrites each row as Fill adds it: the time is converted to local time, and coded
            /// values in selected columns are replaced by localized text.
            /// </summary>
            private void result_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
            {
                // Only rows being added are handled; Change events raised by the edits below are
                // ignored both by this test and by the detach that follows.
                if (e.Action == DataRowAction.Add == true)
                {
                    DataTable table = sender as DataTable;
                    try
                    {
                        // The handler detaches itself while it edits the row; the finally block
                        // re-attaches it even when an edit throws.
                        table.RowChanged -= new DataRowChangeEventHandler(result_RowChanged);
                        System.DateTime dt = Convert.ToDateTime(e.Row["Zeit"]);
                        // ToLocalTime treats a value of Unspecified kind as UTC, so stored times
                        // are read as UTC and shown in the machine's time zone.
                        System.DateTime dtLocal = dt.ToLocalTime();
                        e.Row["Zeit"] = dtLocal;
                        // Every second column from index 2 is checked; Zeit at index 0 and the
                        // odd-indexed columns are left unchanged.
                        for (short count = 2; count < e.Row.ItemArray.Length; count += 2)
                        {
                            if (table.Columns[count].DataType != typeof(string) && "" != e.Row[count].ToString())
                            {
                                string localizedValue = "";
                                // Mapping: a negative value gives that error's text, a value of
                                // 1000000 or more gives the RueckgabewertIstFehlercode text with
                                // the number, 0 gives the OK text, and 1 to 999999 gives the
                                // status-flag text.
                                Int64 i64_FaultValue = Convert.ToInt64(e.Row[count]);
                                if (i64_FaultValue < 0)
                                {
                                    localizedValue = ManagedEASYBus.EASYBusFehlerMeldungen.SprachAusgabe.Texte((EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen)i64_FaultValue);
                                }
                                else if (i64_FaultValue >= 1000000)
                                {
                                    localizedValue = Convert.ToString(EASYBusFehlerMeldungen.SprachAusgabe.Texte((EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode), Convert.ToDouble(i64_FaultValue)));
                                }
                                else if (i64_FaultValue == 0)
                                {
                                    localizedValue = Convert.ToString(EASYBusFehlerMeldungen.SprachAusgabe.Texte((EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK)));
                                }
                                else
                                {
                                    localizedValue = EASYBusStatusFlags.SprachAusgabe.Texte(i64_FaultValue);
                                }
                                // An exception anywhere ends the rewrite of this row, leaving its
                                // remaining columns unchanged, and the empty catch hides it.
                                e.Row[count] = localizedValue;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        table.RowChanged += new DataRowChangeEventHandler(result_RowChanged);
                    }
                }
            }
            #endregion Background
        }
    }
    /// <summary>
    /// Backed by ushort and numbered in order from none = 0, which is also the default value;
    /// inserting or reordering members changes the numbers of the ones after it.
    /// </summary>
    public enum DataBaseType : ushort
    {
        none,
        PostgreSQL,
        SQLite,
        MySQL,
        MSSQLServer,
        Oracle,
        MSAccess,
        SQLiteSingleFileVistaSidebar,
    }
}
