/*
 * Finds the earliest Zeit value stored in Messwerten for one module, optionally for just one
 * recording, on a BackgroundWorker. The result is handed to subscribers of evh_ProcessFinished
 * together with both indexes. The expected order is: construct with a connection string, subscribe
 * to evh_ProcessFinished, then call StartProcessInBackground. After the start, DoWork runs on the
 * worker thread and fills priv_dt_StartZeit. RunWorkerCompleted then updates the flags and raises
 * the private evh_ProcessHadBeenFinished, whose handler re-raises evh_ProcessFinished. Errors are
 * logged to the event log and shown in a message box instead of being thrown. ProcessStillRunning,
 * ProcessFinished and IsBusy let callers poll progress in place of the event.
 */
using System;

using System.Data;
using System.Data.SQLite;
using System.IO;

using System.Windows.Forms;

using System.Diagnostics;
using System.Reflection;

using System.Threading;
using System.ComponentModel;

namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        public class GetStartZeitInBackgound
        {
            /// <summary>
            /// DoWork opens a new connection from this string on every run.
            /// </summary>
            private String ConnectionString;
            /// <summary>
            /// DoWork assigns the connection, command and reader fields on each run, and its
            /// finally block closes the reader and the connection kept here.
            /// </summary>
            private SQLiteConnection SQLiteConnection;
            private SQLiteCommand SQLiteCommand;
            private SQLiteCommand SQLiteSelectCommand;
            private SQLiteCommand SQLiteUpdateCommand;
            private SQLiteDataReader SQLiteDataReader;
            private SQLiteTransaction SQLiteTransaction;
            private SQLiteDataAdapter SQLiteDataAdapter;

            /// <summary>
            /// StartProcessInBackground sets both indexes and DoWork reads them on the worker
            /// thread.
            /// </summary>
            private long priv_i64_ModuleIndexInDatabase;
            /// <summary>
            /// A value of 0 or below makes the query cover all recordings of the module.
            /// </summary>
            private long priv_i64_RecordIndexInDataBase;
            /// <summary>
            /// The result. It is preset to the current UTC time, so the event still carries a value
            /// when the read fails.
            /// </summary>
            private DateTime priv_dt_StartZeit;

            /// <summary>
            /// Internal relay event, raised from RunWorkerCompleted and handled by
            /// ProcessHadBeenFinished.
            /// </summary>
            private event System.EventHandler evh_ProcessHadBeenFinished;

            /// <summary>
            /// A ManualResetEvent created in the non-signaled state, so a wait on it blocks until
            /// it is set.
            /// </summary>
            public System.Threading.EventWaitHandle IsProcessStillRunning = new System.Threading.ManualResetEvent(false);

            /// <summary>
            /// Builds the worker and subscribes the relay handler before anything can start.
            /// </summary>
            public GetStartZeitInBackgound(String param_str_ConnectionString)
            {
                InitializeComponents();
                evh_ProcessHadBeenFinished += new EventHandler(this.ProcessHadBeenFinished);
                ConnectionString = param_str_ConnectionString;
            }

            private void ProcessHadBeenFinished(object sender, EventArgs e)
            {
                // Sends the start time together with both indexes, so a subscriber that runs
                // queries for several modules can tell which one the result belongs to.
                NeedfulThings.Functions.RaiseEvent(evh_ProcessFinished, this.priv_dt_StartZeit, this.priv_i64_ModuleIndexInDatabase, this.priv_i64_RecordIndexInDataBase);
            }

            private void InitializeComponents()
            {
                InitializeBackgroundWorker();

                this._b_ProcessFinished = false;
                this._b_ProcessRunning = false;
            }

            private void InitializeBackgroundWorker()
            {
                bgw = new BackgroundWorker();

                // configure background operation
                bgw.WorkerReportsProgress = true;
                // Lets CancelAsync be used; a cancelled run still ends in RunWorkerCompleted.
                bgw.WorkerSupportsCancellation = true;
                bgw.DoWork              += new DoWorkEventHandler(DoWork);
                bgw.ProgressChanged     += new ProgressChangedEventHandler(ProgressChanged);
                bgw.RunWorkerCompleted  += new RunWorkerCompletedEventHandler(RunWorkerCompleted);
            }

            /// <summary>
            /// BackgroundWorker raises this on the synchronization context of the thread that
            /// called RunWorkerAsync, which is the UI thread when started from a form. It runs
            /// after DoWork returns, whether or not an error was caught.
            /// </summary>
            private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                if (e.Cancelled)
                {
                    //Vgl. http://msdn.microsoft.com/de-de/library/system.componentmodel.runworkercompletedeventargs.cancelled.aspx
                }
                else
                {
                    //Vgl. http://msdn.microsoft.com/de-de/library/system.componentmodel.runworkercompletedeventargs.error.aspx
                }

                if (e.Result != null)
                {
                }

                // ProcessStillRunning turns false and ProcessFinished turns true before
                // subscribers are notified, so handlers already see the final state.
                this._b_ProcessRunning = false;
                this._b_ProcessFinished = true;

                // Raises the private relay event with a single null argument;
                // ProcessHadBeenFinished ignores it and sends the stored fields instead.
                NeedfulThings.Functions.RaiseEvent(evh_ProcessHadBeenFinished, new object[] { null });
            }

            private void ProgressChanged(object sender, ProgressChangedEventArgs e)
            {
            }

            /// <summary>
            /// Runs on the worker thread. The result is written to priv_dt_StartZeit, not to
            /// e.Result.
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
                        SQLiteCommand = new SQLiteCommand();
                        SQLiteCommand.Connection = SQLiteConnection;

                        //SQLite-Befehl erstellen....
                        String SQLiteCommandString;
                        // Example: module 5 with record 2 gives "SELECT MIN (Zeit) FROM Messwerten
                        // WHERE ModulIndex = 5 AND Aufzeichnung = 2". With record 0, the
                        // Aufzeichnung condition is left out.
                        if (priv_i64_RecordIndexInDataBase > 0)
                            SQLiteCommandString = "SELECT MIN (Zeit) FROM Messwerten WHERE ModulIndex = " + priv_i64_ModuleIndexInDatabase.ToString() +
                            " AND Aufzeichnung = " + priv_i64_RecordIndexInDataBase.ToString();
                        else
                            SQLiteCommandString = "SELECT MIN (Zeit) FROM Messwerten WHERE ModulIndex = " + priv_i64_ModuleIndexInDatabase.ToString();
                        SQLiteCommand.CommandText = SQLiteCommandString;

                        SQLiteDataReader = SQLiteCommand.ExecuteReader();
                        // MIN without GROUP BY yields one row even when nothing matches, and in
                        // that case its value is NULL.
                        if (SQLiteDataReader.Read())
                        {
                            // If the value cannot be read as a DateTime, the failure is only
                            // logged, and priv_dt_StartZeit keeps the UtcNow value preset by
                            // StartProcessInBackground.
                            try
                            {
                                priv_dt_StartZeit = SQLiteDataReader.GetDateTime(0);
                            }
                            catch (Exception ex)
                            {
                                StackTrace st = new StackTrace(true);
                                string str_TraceMessageString = "Function: " + st.GetFrame(0).GetMethod().ToString() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                                ErrorLogging.EventLogging.WriteEventLog(str_TraceMessageString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                            }
                        }
                        SQLiteDataReader.Close();

                        SQLiteConnection.Close();
                    }
                }
                catch (Exception ex)
                {
                    // A failure opening the connection or running the query is logged with the
                    // method, file and line from the stack trace and also shown in a warning box.
                    // Nothing is rethrown, so the worker completes normally and the finish event
                    // still fires.
                    StackTrace st = new StackTrace(true);
                    string str_TraceMessageString = "Function: " + st.GetFrame(0).GetMethod().ToString() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber().ToString();
                    ErrorLogging.EventLogging.WriteEventLog(str_TraceMessageString + " failed...\n", Assembly.GetExecutingAssembly(), ex, EventLogEntryType.Error);
                    MessageBox.Show(str_TraceMessageString + "\n" + Assembly.GetExecutingAssembly().ToString() + "\n" + ex.Message.ToString() + "\n" + ex.StackTrace.ToString(), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    // Closes the reader and the connection after success or failure; the null
                    // checks cover a failure that happens before they are assigned.
                    if (SQLiteDataReader != null) SQLiteDataReader.Close();
                    if (SQLiteConnection != null) SQLiteConnection.Close();
                }
            }

            //****************************************************************
            //****************************************************************
            public event System.EventHandler evh_ProcessFinished;
            /// <summary>
            /// Call this only when IsBusy is false, because RunWorkerAsync throws
            /// InvalidOperationException on a worker that is still running.
            /// </summary>
            public void StartProcessInBackground(long param_i64_ModuleIndexInDatabase, long param_i64_RecordIndexInDataBase)
            {
                // Preset result that is reported if the query gives no readable value.
                this.priv_dt_StartZeit = DateTime.UtcNow;

                this.priv_i64_ModuleIndexInDatabase = param_i64_ModuleIndexInDatabase;
                this.priv_i64_RecordIndexInDataBase = param_i64_RecordIndexInDataBase;

                this._b_ProcessFinished = false;
                // Stays true until RunWorkerCompleted clears it.
                this._b_ProcessRunning = true;

                this.bgw.RunWorkerAsync();
            }

            //****************************************************************
            private BackgroundWorker bgw;
            private bool _b_ProcessFinished;
            private bool _b_ProcessRunning;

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
