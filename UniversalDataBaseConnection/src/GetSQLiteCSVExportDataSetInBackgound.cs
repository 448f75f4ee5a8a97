/*
 * Builds column headers and database views for a CSV export from an SQLite measurement database,
 * and runs that work on a BackgroundWorker. The constructor stores the connection objects it is
 * given and links the worker's completion, through an internal finished event, to a second
 * finished event that carries out_CSVExportDataSet. Progress reports are forwarded as a percentage
 * plus a DateTime. GenerateTableViews and GetTableHeaders each replace the shared SQLiteConnection
 * field with a fresh connection built from ConnectionString. GetTableHeaders also needs
 * i64_SensorIndex and i64_RecordIndex to be set before it is called.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Threading;
using NeedfulThings;
using XML_Helper;
using EASYBUSCommands;
using EASYBUSFunctions;
#endregion

namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        #region Class GetSQLiteCSVExportDataSetInBackgound
        public partial class GetSQLiteCSVExportDataSetInBackgound
        {
            #region Private Objects of Class GetSQLiteCSVExportDataSetInBackgound
            /// <summary>
            /// Tab characters are replaced with spaces before every connection is built from this
            /// string.
            /// </summary>
            private string ConnectionString;
            /// <summary>
            /// GenerateTableViews and GetTableHeaders each overwrite this field with a new
            /// connection, so the connection passed to the constructor is dropped once either of
            /// them runs.
            /// </summary>
            private SQLiteConnection SQLiteConnection;
            private SQLiteCommand SQLiteCommand;
            private SQLiteCommand SQLiteSelectCommand;
            private SQLiteCommand SQLiteUpdateCommand;
            private SQLiteDataReader SQLiteDataReader;
            private SQLiteTransaction SQLiteTransaction;
            private SQLiteDataAdapter SQLiteDataAdapter;
            /// <summary>
            /// Passed as the only argument when both finished events are raised.
            /// </summary>
            private DataSet out_CSVExportDataSet;
            /// <summary>
            /// Parallel to i64_RecordIndex. GetTableHeaders loops up to i64_RecordIndex.Length and
            /// reads this array at the same position, so it must be at least that long or an
            /// IndexOutOfRangeException is thrown.
            /// </summary>
            private Int64[] i64_SensorIndex;
            private Int64[] i64_RecordIndex;
            /// <summary>
            /// Its name is used as the language key for XML label lookups, and its value is passed
            /// when building measurement and unit strings.
            /// </summary>
            private EASYBUSCommands.Sprache SystemLanguage;
            private Boolean b_DatenReduktion;
            private Boolean b_ShowFullErrorInformation;
            private BackgroundWorker bgw;
            /// <summary>
            /// Set to false when the worker is created and to true in RunWorkerCompleted.
            /// </summary>
            private bool _b_ProcessFinished;
            private bool _b_ProcessRunning;
            #endregion

            /// <summary>
            /// Raised by ProcessHadBeenFinished after the internal completion event fires.
            /// </summary>
            private event EventHandler evh_GetSQLiteCSVExportDataSetInBackgoundFinished;

            /// <summary>
            /// Created unsignaled, so any wait on it blocks until some code calls Set.
            /// </summary>
            public EventWaitHandle IsProcessStillRunning = new ManualResetEvent(false);

            /// <summary>
            /// Only stores the database objects and opens nothing; each worker method opens its own
            /// connection later.
            /// </summary>
            public GetSQLiteCSVExportDataSetInBackgound(string param_str_ConnectionString,
                SQLiteConnection param_SQLiteConnection,
                SQLiteCommand param_SQLiteCommand,
                SQLiteCommand param_SQLiteSelectCommand,
                SQLiteCommand param_SQLiteUpdateCommand,
                SQLiteDataReader param_SQLiteDataReader,
                SQLiteTransaction param_SQLiteTransaction,
                SQLiteDataAdapter param_SQLiteDataAdapter)
            {
                InitializeComponents();
                // Routes the internal completion event to the relay that raises
                // evh_GetSQLiteCSVExportDataSetInBackgoundFinished.
                evh_ProcessFinished += new EventHandler(this.ProcessHadBeenFinished);

                this.ConnectionString = param_str_ConnectionString;
                this.SQLiteConnection = param_SQLiteConnection;
                this.SQLiteCommand = param_SQLiteCommand;
                this.SQLiteSelectCommand = param_SQLiteSelectCommand;
                this.SQLiteUpdateCommand = param_SQLiteUpdateCommand;
                this.SQLiteDataReader = param_SQLiteDataReader;
                this.SQLiteTransaction = param_SQLiteTransaction;
                this.SQLiteDataAdapter = param_SQLiteDataAdapter;

            }   // GetSQLiteCSVExportDataSetInBackgound(...)

            private void ProcessHadBeenFinished(Object sender, EventArgs e)
            {
                #region raise evh_GetSQLiteCSVExportDataSetInBackgoundFinished...
                NeedfulThings.Functions.RaiseEvent(evh_GetSQLiteCSVExportDataSetInBackgoundFinished,
                                         new object[1] { out_CSVExportDataSet });
                #endregion
            }

            /// <summary>
            /// Creates a new worker and resets both status flags, so a new instance starts neither
            /// running nor finished.
            /// </summary>
            private void InitializeComponents()
            {
                InitializeBackgroundWorker();

                _b_ProcessFinished = false;
                _b_ProcessRunning = false;

            }

            // bgw properties
            private void InitializeBackgroundWorker()
            {
                // Progress reporting and cancellation are enabled here; DoWorkVeryFast does the
                // background work.
                bgw = new BackgroundWorker();
                bgw.WorkerReportsProgress = true;
                bgw.WorkerSupportsCancellation = true;

                // events
                bgw.DoWork += new DoWorkEventHandler(this.DoWorkVeryFast);
                bgw.ProgressChanged += new ProgressChangedEventHandler(this.ProgressChanged);
                bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.RunWorkerCompleted);
            }

            /// <summary>
            /// A cancelled run and a normal run are handled the same way, and e.Result is not read,
            /// so callers learn the outcome only from the flags and out_CSVExportDataSet.
            /// </summary>
            private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                if (e.Cancelled)
                {
                }
                else
                {
                }

                if (e.Result != null)
                {
                }

                // The flags are updated before the event is raised, so handlers already see
                // running false and finished true.
                _b_ProcessRunning = false;
                _b_ProcessFinished = true;

                NeedfulThings.Functions.RaiseEvent(evh_ProcessFinished, new object[1] { out_CSVExportDataSet });

            }   //RunWorkerCompleted(...)

            private void ProgressChanged(object sender, ProgressChangedEventArgs e)
            {
                #region raise evh_ProcessPercentageChanged...
                // UserState goes through Convert.ToDateTime, so the worker must report a value
                // that converts to a DateTime; null gives DateTime.MinValue.
                NeedfulThings.Functions.RaiseEvent(evh_ProcessPercentageChanged, new object[2] { e.ProgressPercentage,
                                                                                    Convert.ToDateTime(e.UserState)});
                #endregion

            }   //ProgressChanged(...)

            /// <summary>
            /// Prepares the database for export by adding a DataLabel column, one view per sensor,
            /// and a view of all distinct timestamps.
            /// </summary>
            private void GenerateTableViews()
            {
                string SensorQuery1 = "SELECT DISTINCT \"Index\" FROM SensorListe;";
                SQLiteConnection = new SQLiteConnection(ConnectionString.Replace("\t", " "));
                SQLiteConnection.Open();
                try
                {
                if (SQLiteConnection.State == ConnectionState.Open)
                {
                    SQLiteCommand tmpSQLiteCommand = new SQLiteCommand(SQLiteConnection);
                    // If the column already exists the ALTER fails and the exception is swallowed,
                    // so the method can be run again on the same database.
                    tmpSQLiteCommand.CommandText = @"ALTER TABLE Messwerten ADD COLUMN DataLabel TEXT;";
                    try
                    {
                        tmpSQLiteCommand.ExecuteNonQuery();
                    }
                    catch { }

                    // The same command object is reused to list the distinct sensor indexes from
                    // SensorListe.
                    tmpSQLiteCommand.CommandText = SensorQuery1;

                    SQLiteDataReader Sensor1 = tmpSQLiteCommand.ExecuteReader();
                    try
                    {
                    // Creates a view for each sensor index. A failure, such as the view already
                    // existing, is swallowed for that sensor only, and the loop moves on to the
                    // next one.
                    while (Sensor1.Read())
                    {
                        try
                        {
                            Int64 index = Sensor1.GetInt64(0);
                            // The view is named after the index. For example, index 3 gives view
                            // modulindex3, which keeps messwerten rows with modulindex = 3 ordered
                            // by zeit. messwert is FloatValue only when FehlerCode is 0. When
                            // FehlerCode is 0, statuswert is SystemStatus, or NULL if SystemStatus
                            // is 0. When FehlerCode is -36, statuswert is FloatValue; for any
                            // other code it is the code itself, so FehlerCode 5 gives messwert
                            // NULL and statuswert 5.
                            SensorQuery1 = string.Format("CREATE VIEW modulindex{0} AS\r\n" +
    "SELECT DISTINCT nr1.zeit AS Zeit,\r\n" +
    "\"Index\" as rowindex,\r\n" +
    "Aufzeichnung as recordindex,\r\n" +
    "CASE WHEN nr1.FehlerCode = 0\r\n" +
    "     THEN nr1.FloatValue\r\n" +
    "     ELSE null \r\n" +
    "END AS messwert,\r\n" +
    "CASE WHEN nr1.FehlerCode = 0\r\n" +
    "     THEN CASE WHEN nr1.SystemStatus = 0\r\n" +
    "               THEN NULL\r\n" +
    "               ELSE nr1.SystemStatus\r\n" +
    "          END\r\n" +
    "     ELSE CASE WHEN nr1.FehlerCode = -36\r\n" +
    "               THEN nr1.FloatValue\r\n" +
    "               ELSE nr1.FehlerCode\r\n" +
    "          END\r\n" +
    "END AS statuswert,\r\n" +
    "DataLabel as datalabel\r\n" +
    "FROM messwerten nr1\r\n" +
    "WHERE modulindex = {0}\r\n" +
    "ORDER BY zeit;", index);
                            // The CREATE VIEW runs on the same connection while reader Sensor1 is
                            // still open.
                            SQLiteCommand command = new SQLiteCommand(SensorQuery1, SQLiteConnection);
                            command.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    }
                    finally
                    {
                        // Closed in finally so that an error while reading still releases the
                        // reader before the connection is closed.
                        Sensor1.Close();
                    }
                    // A view of every distinct timestamp across all sensors. If creating it fails,
                    // the error is swallowed just like the per-sensor views.
                    SensorQuery1 = "CREATE VIEW gesamtzeit AS\r\nSELECT DISTINCT nr1.zeit AS Zeit\r\nFROM messwerten nr1;";
                    try
                    {
                        tmpSQLiteCommand.CommandText = SensorQuery1;
                        tmpSQLiteCommand.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                    }
                    SQLiteConnection.Close();
                }
                }
                finally
                {
                    // The finally block closes the connection even when an exception escapes the
                    // inner code.
                    SQLiteConnection.Close();
                }
            }   //private void GenerateTableViews()

            /// <summary>
            /// Builds one multi-line header string for each SensorListe row found for each selected
            /// sensor, in the order of the index arrays.
            /// </summary>
            private void GetTableHeaders(out List<string> outHeader)
            {
                outHeader = new List<string>();
                SQLiteConnection = new SQLiteConnection(ConnectionString.Replace("\t", " "));
                SQLiteConnection.Open();
                try
                {
                if (SQLiteConnection.State == ConnectionState.Open)
                {
                    for (Int32 i = 0; i < i64_RecordIndex.Length; i++)
                    {
                        // The sensor index is bound as a parameter rather than formatted into the
                        // SQL text.
                        string NextHeaderItem = "SELECT IDnummer, MessArt, Einheit, Adresse\r\n" +
    "FROM SensorListe\r\n" +
    "WHERE \"Index\" = @SensorIndex;";
                        SQLiteCommand command = new SQLiteCommand(NextHeaderItem, SQLiteConnection);
                        command.Parameters.AddWithValue("@SensorIndex", i64_SensorIndex[i]);
                        SQLiteDataReader reader = command.ExecuteReader();
                        try
                        {
                        // Each returned row adds one header. A sensor index with no row adds
                        // nothing, so outHeader can end up shorter than i64_RecordIndex.
                        while (reader.Read())
                        {
                            string Header = "";
                            try
                            {
                                // IDnummer is read as a 64-bit value and narrowed to Int32.
                                // MessArt, Einheit and Adresse are read as Int16, so a value
                                // outside these ranges ends in the catch block.
                                Int32 IDNummer = (Int32)reader.GetInt64(0);
                                Int16 MessArt = reader.GetInt16(1);
                                Int16 Einheit = reader.GetInt16(2);
                                Int16 Adresse = reader.GetInt16(3);
                                string Type;
                                Type = String.Empty;
                                EASYBUSFunctions.Functions.GetType(IDNummer, out Type);
                                string RecordIndex, Address;
                                RecordIndex = "Record index";
                                Address = "Address";
                                // Labels are looked up in the XML file under the keys
                                // "RecordIndex" and "Adresse" for the current language name.
                                XML_Helper_Functions.GetLabelFromXMLFile(UniversalDataBaseConnection.XMLPathAndFileName, "RecordIndex", SystemLanguage.ToString(), out RecordIndex);
                                XML_Helper_Functions.GetLabelFromXMLFile(UniversalDataBaseConnection.XMLPathAndFileName, "Adresse", SystemLanguage.ToString(), out Address);
                                // The header has four lines: "measurement [unit]", then "ID
                                // (address label: Adresse)", then the type text, then "record
                                // index label, record index". For example, Adresse 2 and record
                                // index 7 give a second line ending "(Address: 2)" and a last line
                                // ending " 7".
                                Header = string.Format("{1} [{2}]\r\n" +
    "{0} ({8}: {7})\r\n" +
    "{6}\r\n" +
    "{3} {5}",
    EASYBUSFunctions.Conversions.GetIDNumberAsString(IDNummer),
    EASYBUSFunctions.Functions.GetMeasurmentString(MessArt, SystemLanguage),
    EASYBUSFunctions.Functions.GetUnitString(Einheit, SystemLanguage),
    RecordIndex,
    i64_SensorIndex[i],
    i64_RecordIndex[i],
    Type,
    Adresse,
    Address);

                            }
                            catch (Exception ex)
                            {
                            }
                            // Added even if building the header failed, in which case it is an
                            // empty string, so every row read still produces exactly one entry.
                            outHeader.Add(Header);
                        }
                        }
                        finally
                        {
                            // The reader is closed in finally so that the next loop iteration and
                            // the final Close work on a connection with no open reader.
                            reader.Close();
                        }

                    }
                    SQLiteConnection.Close();
                }
                }
                finally
                {
                    SQLiteConnection.Close();
                }
            }   //GetTableHeaders(out List<string> outHeader)

        }   //public class GetSQLiteCSVExportDataSetInBackgound
        #endregion
    }
}
