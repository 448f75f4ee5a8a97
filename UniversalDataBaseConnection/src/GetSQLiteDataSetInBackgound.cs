/*
 * Holds the SQLite objects and the result fields for a background load of a DataSet of measured
 * values with start and stop times, and reports completion through a two-step event relay. The
 * constructor builds the BackgroundWorker, which runs DoWork. When the worker ends,
 * RunWorkerCompleted marks the process as finished and raises the private
 * evh_ProcessHadBeenFinished. Its subscriber, ProcessHadBeenFinished, then raises the public
 * evh_ProcessFinished with the start times, stop times, value table and module tags.
 */
using System;

using System.Data;
using System.Data.SQLite;

using System.Windows.Forms;


using System.Threading;
using System.ComponentModel;

namespace UniversalDataBaseConnection
{
    public partial class UniversalDataBaseConnection
    {
        public partial class GetSQLiteDataSetInBackgound
        {
            private String ConnectionString;
            private SQLiteConnection SQLiteConnection;
            private SQLiteCommand SQLiteCommand;
            private SQLiteCommand SQLiteSelectCommand;
            private SQLiteCommand SQLiteUpdateCommand;
            private SQLiteDataReader SQLiteDataReader;
            private SQLiteTransaction SQLiteTransaction;
            private SQLiteDataAdapter SQLiteDataAdapter;

            /// <summary>
            /// Module tags passed to subscribers of evh_ProcessFinished together with the results.
            /// </summary>
            private EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] ref_ModuleTag;
            private DataSet CompleteValueTable;
            /// <summary>
            /// Start and stop time arrays that are delivered with CompleteValueTable when the
            /// process finishes.
            /// </summary>
            private DateTime[] out_dt_StartZeit;
            private DateTime[] out_dt_StoppZeit;

            private BackgroundWorker bgw;
            private bool _b_ProcessFinished;
            private bool _b_ProcessRunning;

            private event System.EventHandler evh_ProcessHadBeenFinished;

            /// <summary>
            /// A ManualResetEvent created in the non-signaled state, so a wait on it blocks until
            /// it is set.
            /// </summary>
            public System.Threading.EventWaitHandle IsProcessStillRunning = new System.Threading.ManualResetEvent(false);
            
            /// <summary>
            /// Stores the connection objects supplied by the owner. The worker is built and the
            /// relay handler subscribed here, before any start, so every completion reaches
            /// evh_ProcessFinished.
            /// </summary>
            public GetSQLiteDataSetInBackgound(String param_str_ConnectionString, SQLiteConnection param_SQLiteConnection, SQLiteCommand param_SQLiteCommand,
            SQLiteCommand param_SQLiteSelectCommand, SQLiteCommand param_SQLiteUpdateCommand, SQLiteDataReader param_SQLiteDataReader, SQLiteTransaction param_SQLiteTransaction,
            SQLiteDataAdapter param_SQLiteDataAdapter)
            {
                InitializeComponents();
                evh_ProcessHadBeenFinished += new EventHandler(this.ProcessHadBeenFinished);
                ConnectionString = param_str_ConnectionString;
                SQLiteConnection = param_SQLiteConnection;
                SQLiteCommand = param_SQLiteCommand;
                SQLiteSelectCommand = param_SQLiteSelectCommand;
                SQLiteUpdateCommand = param_SQLiteUpdateCommand;
                SQLiteDataReader = param_SQLiteDataReader;
                SQLiteTransaction = param_SQLiteTransaction;
                SQLiteDataAdapter = param_SQLiteDataAdapter;
            }

            private void ProcessHadBeenFinished(object sender, EventArgs e)
            {
                // Runs after RunWorkerCompleted has set _b_ProcessFinished to true. It ignores its
                // own arguments and sends the stored result fields instead.
                NeedfulThings.Functions.RaiseEvent(evh_ProcessFinished, this.out_dt_StartZeit, this.out_dt_StoppZeit, this.CompleteValueTable, this.ref_ModuleTag);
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
                // Allows CancelAsync on the worker; a cancelled run still ends in
                // RunWorkerCompleted.
                bgw.WorkerSupportsCancellation = true;
                bgw.DoWork              += new DoWorkEventHandler(DoWork);
                bgw.ProgressChanged     += new ProgressChangedEventHandler(ProgressChanged);
                bgw.RunWorkerCompleted  += new RunWorkerCompletedEventHandler(RunWorkerCompleted);
            }

            /// <summary>
            /// Whether the work ended normally, was cancelled or failed, the flags are updated and
            /// the finish event is raised.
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

                this._b_ProcessRunning = false;
                this._b_ProcessFinished = true;

                // Raises the private relay event with a single null argument, which
                // ProcessHadBeenFinished does not use.
                NeedfulThings.Functions.RaiseEvent(evh_ProcessHadBeenFinished, new object[] { null });
            }

            private void ProgressChanged(object sender, ProgressChangedEventArgs e)
            {
            }
        }
    }
}
