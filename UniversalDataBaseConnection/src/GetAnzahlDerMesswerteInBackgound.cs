/*
 * Counts the stored measurement rows in table Messwerten for one module, optionally narrowed to
 * one recording, on a BackgroundWorker so the caller's thread keeps running.
 * StartProcessInBackground stores both indexes in fields, resets the count to -1 and starts the
 * worker. Its DoWork handler reads those fields on the worker thread, opens its own connection
 * from ConnectionString, runs a COUNT query and writes the result into
 * priv_i64_AnzahlDerMesswerte. Failures are written to the event log and are not thrown.
 */
using System;

using System.Data;
using System.Data.SQLite;
using System.IO;

using System.Windows.Forms;

using System.Diagnostics;
using System.Reflection;

using System.ComponentModel;

namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        public partial class GetAnzahlDerMesswerteInBackgound
        {
            /// <summary>
            /// Runs on the worker thread. The count is stored in priv_i64_AnzahlDerMesswerte rather
            /// than in e.Result.
            /// </summary>
            private void DoWork(object sender, DoWorkEventArgs e)
            {
                try
                {
                    SQLiteConnection = new SQLiteConnection(ConnectionString);
                    SQLiteConnection.Open();

                    if (SQLiteConnection.State == ConnectionState.Open)
                    {
                        //***************************************************

                        if (SQLiteConnection.State == ConnectionState.Open)
                        {
                            SQLiteCommand = new SQLiteCommand();
                            SQLiteCommand.Connection = SQLiteConnection;

                            //SQLite-Befehl erstellen....
                            String SQLiteCommandString;
                            // A record index of 0 or below means all recordings. For example,
                            // module 3 with record 0 gives "SELECT COUNT ("Index") FROM Messwerten
                            // WHERE ModulIndex = 3", and module 3 with record 2 also appends " AND
                            // Aufzeichnung = 2".
                            if (this.priv_i64_RecordIndexInDataBase > 0)
                                SQLiteCommandString = "SELECT COUNT (\"Index\") FROM Messwerten WHERE ModulIndex = " + priv_i64_ModuleIndexInDatabase.ToString() +
                                " AND Aufzeichnung = " + priv_i64_RecordIndexInDataBase.ToString();
                            else
                                SQLiteCommandString = "SELECT COUNT (\"Index\") FROM Messwerten WHERE ModulIndex = " + priv_i64_ModuleIndexInDatabase.ToString();
                            SQLiteCommand.CommandText = SQLiteCommandString;

                            // COUNT without GROUP BY yields exactly one row even when nothing
                            // matches, so in that case Read succeeds and the count is 0.
                            SQLiteDataReader = SQLiteCommand.ExecuteReader();
                            if (SQLiteDataReader.Read())
                            {
                                // A failed read is only logged, so the count keeps the -1 set by
                                // StartProcessInBackground.
                                try
                                {
                                    priv_i64_AnzahlDerMesswerte = SQLiteDataReader.GetInt64(0);
                                }
                                catch (Exception ex)
                                {
                                    StackTrace st = new StackTrace(true);
                                    string str_TraceMessageString = "Function: " + st.GetFrame(0).GetMethod().ToString() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                    ErrorLogging.EventLogging.WriteEventLog(str_TraceMessageString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                                }

                                SQLiteDataReader.Close();
                            }

                            SQLiteConnection.Close();
                        }
                    }
                }
                catch(Exception ex)
                {
                    // A failure while opening the connection or running the query is logged with
                    // the method, file and line taken from the stack trace, and it is also shown
                    // in a warning box. Nothing is rethrown, so the worker ends normally.
                    StackTrace st = new StackTrace(true);
                    string str_TraceMessageString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                    ErrorLogging.EventLogging.WriteEventLog(str_TraceMessageString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                    MessageBox.Show(str_TraceMessageString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    // Disposes whatever was created, whether the query finished or threw.
                    if (SQLiteDataReader != null)
                        SQLiteDataReader.Dispose();
                    if (SQLiteCommand != null)
                        SQLiteCommand.Dispose();
                    if (SQLiteConnection != null)
                        SQLiteConnection.Dispose();
                }
            }

            //****************************************************************
            //****************************************************************
            public event System.EventHandler evh_ProcessFinished;
            /// <summary>
            /// Both index fields are set before RunWorkerAsync because DoWork reads them from the
            /// worker thread. RunWorkerAsync throws InvalidOperationException while the worker is
            /// still busy, so check IsBusy before starting again.
            /// </summary>
            public void StartProcessInBackground(long param_i64_ModuleIndexInDatabase, long param_i64_RecordIndexInDataBase)
            {
                // -1 marks that no count has been read yet.
                priv_i64_AnzahlDerMesswerte = -1;

                this.priv_i64_ModuleIndexInDatabase = param_i64_ModuleIndexInDatabase;
                this.priv_i64_RecordIndexInDataBase = param_i64_RecordIndexInDataBase;

                this._b_ProcessFinished = false;
                this._b_ProcessRunning = false;

                this.bgw.RunWorkerAsync();
            }
            
            //****************************************************************
            public bool ProcessStillRunning
            {
                get { return this._b_ProcessRunning; }
            }
            public bool ProcessFinished
            {
                get { return this._b_ProcessFinished; }
            }
            public bool IsBusy
            {
                // Reflects the BackgroundWorker's own state, separately from the two flag fields.
                get { return this.bgw.IsBusy; }
            }
        }
    }
}
