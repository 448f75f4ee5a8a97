/*
 * Reads newly recorded measurement rows from the SQLite Messwerten table for each module tag
 * flagged for recording. It can do this synchronously, or on a BackgroundWorker with a per-module
 * row limit. Either way it hands back the rows and the highest Index seen, so the next call asks
 * only for rows beyond it. The background reader keeps inputs and results in fields, raises an
 * internal event when the worker completes, and forwards success, rows, index and limit through
 * its public finish event. Two further helpers place named tool strip controls side by side and
 * build a chart on a worker thread, logging the elapsed time.
 */
using System;
using System.ComponentModel;
using ErrorLogging;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using RF1Kommunikation;
using NeedfulThings;
using Functions = NeedfulThings.Functions;
using System.Threading;
using System.Data.SQLite;
using UniversalDataBaseConnection;
using EBS20MGlobals;
using EASYBUSFunctions;

namespace ProgrammGerüst
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Callback signature that receives a single unsigned ID number.
        /// </summary>
        public delegate void CallBackDelegate(uint IDNUmber);

        /// <summary>
        /// Groups the database readers; being private and nested, it can only be reached from Form1
        /// code.
        /// </summary>
        private class DataBaseConnection
        {
            /// <summary>
            /// Runs one query per tag whose module is used in recording and collects every row
            /// whose Index exceeds ref_i64_LastIndex. Rows from all modules go into one array in
            /// tag order, each stamped with its module and recording index, and ref_i64_LastIndex
            /// is raised to the largest Index read. Returns true only when every module query ran.
            /// Returns false when the connection does not open, a query fails or anything else
            /// throws; the error is written to the event log first.
            /// </summary>
            public bool GetLastMeasuringValue(EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] param_ModuleTags, ref EBS20MGlobals.cl_MeasuredValues[] ref_MeasuredValuesToFill, ref long ref_i64_LastIndex, string param_str_DataBaseName)
            {
                try
                {
                    // The database path is concatenated straight into the connection string. The
                    // using block disposes the connection on every exit path, including the early
                    // return inside the loop.
                    using (System.Data.SQLite.SQLiteConnection oSQLite_Conn = new System.Data.SQLite.SQLiteConnection("Data Source=" + param_str_DataBaseName + "; " + "Version=3; " + "New=True;\t" + "Compress=True;"))
                    {
                        using (System.Data.SQLite.SQLiteCommand oSQLite_Cmd = oSQLite_Conn.CreateCommand())
                        {
                            try
                            {
                                // Open throws on failure, which the catch at the end of this try
                                // handles; if the connection returns without being open, execution
                                // falls through to the final return false.
                                oSQLite_Conn.Open();
                                if (oSQLite_Conn.State == System.Data.ConnectionState.Open)
                                {
                                    oSQLite_Cmd.Connection = oSQLite_Conn;
                                    // Index is quoted because INDEX is an SQL keyword. The
                                    // parameters are addressed by position below, so the Add order
                                    // (module, recording, last index) must stay in line with
                                    // Parameters[0], [1] and [2].
                                    oSQLite_Cmd.CommandText = "SELECT Zeit, FloatValue, FehlerCode, SystemStatus, \"Index\" FROM Messwerten WHERE ( ModulIndex = @ModulIndex AND Aufzeichnung = @Aufzeichnung AND \"Index\" > @LetzterIndex);";
                                    oSQLite_Cmd.Parameters.Add("@ModulIndex", System.Data.DbType.Int64);
                                    oSQLite_Cmd.Parameters.Add("@Aufzeichnung", System.Data.DbType.Int64);
                                    oSQLite_Cmd.Parameters.Add("@LetzterIndex", System.Data.DbType.Int64);
                                    // Bound once before the loop, so every module's query filters
                                    // against the index passed in, not the running maximum updated
                                    // below. Example: with an incoming 500, module A may raise the
                                    // maximum to 800, yet module B is still asked for rows above
                                    // 500.
                                    oSQLite_Cmd.Parameters[2].Value = ref_i64_LastIndex;
                                    try
                                    {
                                        // One write position shared by all modules, so later
                                        // modules' rows are appended after earlier ones instead of
                                        // overwriting them.
                                        int i32_ValueCounter = 0;
                                        foreach (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag oTag in param_ModuleTags)
                                        {
                                            // Tags whose module is not used in recording are
                                            // skipped without a query and add no rows.
                                            if (oTag.ModuleProperties.UseModuleInRecording)
                                            {
                                                // Only the module and recording parameters change
                                                // per tag; the same command object is executed
                                                // again.
                                                oSQLite_Cmd.Parameters[0].Value = oTag.ModuleProperties.ModuleIndexInDatabase;
                                                oSQLite_Cmd.Parameters[1].Value = oTag.ModuleProperties.AufzeichnungsIndexInDatabase;
                                                try
                                                {
                                                    System.Data.SQLite.SQLiteDataReader dbReader = oSQLite_Cmd.ExecuteReader();
                                                    while (dbReader.Read())
                                                    {
                                                        //alle Daten in das Array schreiben
                                                        Array.Resize(ref ref_MeasuredValuesToFill, i32_ValueCounter + 1);
                                                        // The resize just above grows the array by one
                                                        // element per row, so after n rows its length is n.
                                                        // A longer array passed in is cut to length 1 by the
                                                        // first row. If no row is read at all, the caller's
                                                        // array is left exactly as passed.
                                                        ref_MeasuredValuesToFill[i32_ValueCounter] = new EBS20MGlobals.cl_MeasuredValues(oTag.ModuleProperties.ModuleIndexInDatabase, oTag.ModuleProperties.AufzeichnungsIndexInDatabase);
                                                        // Columns are read by ordinal in SELECT order: 0
                                                        // Zeit, 1 FloatValue, 2 FehlerCode, 3 SystemStatus,
                                                        // 4 Index. Reordering the SELECT list means changing
                                                        // these ordinals.
                                                        ref_MeasuredValuesToFill[i32_ValueCounter].Time = dbReader.GetDateTime(0);
                                                        ref_MeasuredValuesToFill[i32_ValueCounter].FloatValue = dbReader.GetDouble(1); 
                                                        ref_MeasuredValuesToFill[i32_ValueCounter].ErrorCode = dbReader.GetInt32(2); 
                                                        ref_MeasuredValuesToFill[i32_ValueCounter].SystemStatus = dbReader.GetInt32(3);
                                                        // Keeps the largest Index over all modules for the
                                                        // caller to pass back next time. Example: incoming
                                                        // 500, rows 501..520 from one module and 510..530
                                                        // from another give 530. With no rows the value
                                                        // stays 500.
                                                        ref_i64_LastIndex = Math.Max(ref_i64_LastIndex, dbReader.GetInt64(4));
                                                        i32_ValueCounter += 1;
                                                    }
                                                    // Closes the reader before the command runs again
                                                    // for the next tag; if Read or a getter throws, this
                                                    // is skipped and the catch below ends the method.
                                                    dbReader.Close();
                                                }
                                                catch (Exception ex)
                                                {
                                                    // A StackTrace built here has this method as frame
                                                    // 0. File name and line number are only available
                                                    // when debug symbols are present; otherwise
                                                    // GetFileName yields null and the line is 0.
                                                    StackTrace myStackTrace = new StackTrace(true);
                                                    EventLogging.WriteEventLog("Function: " + myStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + myStackTrace.GetFrame(0).GetFileName() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                                    // A failure in any single module aborts the whole
                                                    // read with false. Because both arrays are ref
                                                    // parameters, the caller still holds the rows and
                                                    // the maximum Index gathered before the failure.
                                                    oSQLite_Conn.Close();
                                                    return false;
                                                }
                                            }
                                        }
                                        // Reached once all tags are done. This includes the case
                                        // where no tag is marked for recording, which returns true
                                        // with no rows.
                                        oSQLite_Cmd.Connection.Close();
                                        return true;
                                    }
                                    catch (Exception ex)
                                    {
                                        // Catches failures outside the per-module try, such as
                                        // reading ModuleProperties of a tag where it is null;
                                        // after logging, execution falls through to return false.
                                        StackTrace myStackTrace = new StackTrace(true);
                                        EventLogging.WriteEventLog("Function: " + myStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + myStackTrace.GetFrame(0).GetFileName() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                        oSQLite_Conn.Close();
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Catches exceptions from Open and from the command setup above.
                                StackTrace myStackTrace = new StackTrace(true);
                                EventLogging.WriteEventLog("Function: " + myStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + myStackTrace.GetFrame(0).GetFileName() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                oSQLite_Conn.Close();
                            }
                        }
                    }
                }               
                catch (Exception ex)
	            {
                    // Catches exceptions raised while constructing or disposing the connection or
                    // command.
                    StackTrace myStackTrace = new StackTrace(true);
                    EventLogging.WriteEventLog("Function: " + myStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + myStackTrace.GetFrame(0).GetFileName() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
	            }               
                // Every path except the two explicit returns ends here with false.
                return false;
            }
            /// <summary>
            /// Runs the limited read on a BackgroundWorker. StartProcessInBackground copies the
            /// inputs into fields, DoWork reads into those same fields on the worker thread, and
            /// completion raises evh_ProcessFinished. The results stay readable afterwards through
            /// MeasuredValuesToFill and LastIndex.
            /// </summary>
            public class GetLastMeasuringValueInBackground
            {
                string DataBaseName;
                BackgroundWorker bgw;
                /// <summary>
                /// Set by StartProcessInBackground, by DoWork on the worker thread and by
                /// RunWorkerCompleted; exposed only through the read-only properties below.
                /// </summary>
                private bool _b_ProcessFinished;
                private bool _b_ProcessRunning;
                /// <summary>
                /// Inputs and outputs of one run. Each StartProcessInBackground call overwrites
                /// them, so results must be taken before starting again.
                /// </summary>
                private EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] param_ModuleTags;
                private EBS20MGlobals.cl_MeasuredValues[] ref_MeasuredValuesToFill;
                private long ref_i64_LastIndex;
                private int ref_i32_RowLimit;


                public System.Threading.EventWaitHandle IsProcessStillRunning = new ManualResetEvent(false);

                /// <summary>
                /// Creates the worker and subscribes the internal completion handler, so the
                /// instance is ready for StartProcessInBackground straight after construction.
                /// </summary>
                public GetLastMeasuringValueInBackground()
                {
                    InitializeComponents();
                    evh_ProcessHadBeenFinished += new EventHandler(ProcessHadBeenFinished);
                }
                private event EventHandler evh_ProcessHadBeenFinished;
                private void ProcessHadBeenFinished(object sender, EventArgs e)
                {
                    // Expects the sender to be an object array whose first element is the worker's
                    // boolean result. It forwards {success, rows, last index, row limit}, where
                    // rows is null when nothing was read.
                    Functions.RaiseEvent(this.evh_ProcessFinished, new object[] { System.Convert.ToBoolean(((object[])sender)[0]), this.ref_MeasuredValuesToFill, this.ref_i64_LastIndex, this.ref_i32_RowLimit });
                }
                private void InitializeComponents()
                {
                    this.InitializeBackgroundWorker();
                    this._b_ProcessFinished = false;
                    this._b_ProcessRunning = false;
                }
                private void InitializeBackgroundWorker()
                {
                    bgw = new BackgroundWorker();
                    bgw.WorkerReportsProgress = true;
                    bgw.WorkerSupportsCancellation = true;
                    bgw.DoWork += new DoWorkEventHandler(DoWork);
                    bgw.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
                    bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted);
                }
                /// <summary>
                /// BackgroundWorker raises this on the synchronization context that started the
                /// worker, which is the UI thread when started from form code, so the finish event
                /// reaches the form without cross-thread calls.
                /// </summary>
                private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
                {
                    bool Cancelled = e.Cancelled;

                    // DoWork always stores a boxed bool, so on a normal run this is non-null and
                    // the event fires for both success and failure.
                    if (e.Result != null)
                    {
                      Functions.RaiseEvent(this.evh_ProcessHadBeenFinished, new object[] { e.Result });
                    }

                    // The flags change only after the event has been raised. Handlers running
                    // inside it still see ProcessFinished as false and ProcessStillRunning as
                    // DoWork left it.
                    this._b_ProcessRunning = false;
                    this._b_ProcessFinished = true;                
                }

                private void ProgressChanged(object sender, ProgressChangedEventArgs e)
                {
                    
                }
                /// <summary>
                /// Performs the same read as the synchronous GetLastMeasuringValue, with three
                /// differences. The parameters come from fields, a LIMIT caps each module query,
                /// and a failing module is logged and skipped instead of ending the read.
                /// </summary>
                private bool GetLastMeasuringValue(int _i32_RowLimit)
                {
                    try
                    {
                        using (SQLiteConnection oSQLite_Conn = new SQLiteConnection("Data Source=" + DataBaseName + "; Version=3; New=True; Compress=True;"))
                        {
                            using (SQLiteCommand oSQLite_Cmd = oSQLite_Conn.CreateCommand())
                            {
                                try
                                {
                                    oSQLite_Conn.Open();
                                    if (oSQLite_Conn.State == System.Data.ConnectionState.Open)
                                    {
                                        oSQLite_Cmd.Connection = oSQLite_Conn;
                                        // The limit is formatted into the SQL text rather than
                                        // bound; as an int it holds only digits and a sign. It
                                        // applies to each module query separately: three recording
                                        // modules with limit 100 can return up to 300 rows. SQLite
                                        // treats a negative LIMIT as no upper bound.
                                        oSQLite_Cmd.CommandText = "SELECT Zeit, FloatValue, FehlerCode, SystemStatus, \"Index\" FROM Messwerten WHERE ( ModulIndex = @ModulIndex AND Aufzeichnung = @Aufzeichnung AND \"Index\" > @LetzterIndex) LIMIT " + _i32_RowLimit.ToString() + ";";
                                        oSQLite_Cmd.Parameters.Add("@ModulIndex", System.Data.DbType.Int64);
                                        oSQLite_Cmd.Parameters.Add("@Aufzeichnung", System.Data.DbType.Int64);
                                        oSQLite_Cmd.Parameters.Add("@LetzterIndex", System.Data.DbType.Int64);
                                        // Bound once from the starting index, so every module is
                                        // filtered against the same value while the field itself
                                        // climbs during reading.
                                        oSQLite_Cmd.Parameters[2].Value = ref_i64_LastIndex;
                                        try
                                        {
                                            int i32_ValueCounter = 0;
                                            foreach (EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag oTag in param_ModuleTags)
                                            {
                                                if (oTag.ModuleProperties.UseModuleInRecording)
                                                {
                                                    oSQLite_Cmd.Parameters[0].Value = oTag.ModuleProperties.ModuleIndexInDatabase;
                                                    oSQLite_Cmd.Parameters[1].Value = oTag.ModuleProperties.AufzeichnungsIndexInDatabase;
                                                    try
                                                    {
                                                        // The using block disposes the reader even when a
                                                        // getter throws, which matters here because the
                                                        // catch below lets the loop go on.
                                                        using (SQLiteDataReader dbReader = oSQLite_Cmd.ExecuteReader())
                                                        {
                                                        while (dbReader.Read())
                                                        {
                                                            // The field is null at the start of each run, so the
                                                            // first Resize allocates one element. If no rows are
                                                            // read, MeasuredValuesToFill stays null.
                                                            Array.Resize(ref ref_MeasuredValuesToFill, i32_ValueCounter + 1);
                                                            ref_MeasuredValuesToFill[i32_ValueCounter] = new EBS20MGlobals.cl_MeasuredValues(oTag.ModuleProperties.ModuleIndexInDatabase, oTag.ModuleProperties.AufzeichnungsIndexInDatabase);
                                                            ref_MeasuredValuesToFill[i32_ValueCounter].Time = dbReader.GetDateTime(0);
                                                            ref_MeasuredValuesToFill[i32_ValueCounter].FloatValue = dbReader.GetDouble(1);
                                                            ref_MeasuredValuesToFill[i32_ValueCounter].ErrorCode = dbReader.GetInt32(2);
                                                            ref_MeasuredValuesToFill[i32_ValueCounter].SystemStatus = dbReader.GetInt32(3);
                                                            // The field climbs to the highest Index read; with
                                                            // no rows it keeps the starting value.
                                                            ref_i64_LastIndex = Math.Max(ref_i64_LastIndex, dbReader.GetInt64(4));
                                                            i32_ValueCounter += 1;
                                                        }
                                                        dbReader.Close();
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // A failing module is only logged. The loop moves on
                                                        // to the next tag and the method can still return
                                                        // true, so true does not mean every module was read.
                                                        // Rows and the maximum gathered so far are kept.
                                                        StackTrace myStackTrace = new StackTrace(true);
                                                        EventLogging.WriteEventLog("Function: " + myStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + myStackTrace.GetFrame(0).GetFileName() + "\tin Line: " + myStackTrace.GetFrame(0).GetFileLineNumber() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                                    }
                                                }
                                            }
                                            // Returns true once all tags have been tried, whatever
                                            // the individual module queries did.
                                            oSQLite_Cmd.Connection.Close();
                                            return true;
                                        }
                                        catch (Exception ex)
                                        {
                                            StackTrace myStackTrace = new StackTrace(true);
                                            EventLogging.WriteEventLog("Function: " + myStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + myStackTrace.GetFrame(0).GetFileName() + "\tin Line: " + myStackTrace.GetFrame(0).GetFileLineNumber() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                            oSQLite_Conn.Close();
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    StackTrace myStackTrace = new StackTrace(true);
                                    EventLogging.WriteEventLog("Function: " + myStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + myStackTrace.GetFrame(0).GetFileName() + "\tin Line: " + myStackTrace.GetFrame(0).GetFileLineNumber() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                    oSQLite_Conn.Close();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        StackTrace myStackTrace = new StackTrace(true);
                        EventLogging.WriteEventLog("Function: " + myStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + myStackTrace.GetFrame(0).GetFileName() + "\tin Line: " + myStackTrace.GetFrame(0).GetFileLineNumber() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                    }
                    return false;
                }
                /// <summary>
                /// Runs on the worker thread. A missing database file is reported as false without
                /// opening any connection, and the result fields keep the values set at start.
                /// </summary>
                private void DoWork(object sender, DoWorkEventArgs e)
                {
                    try
                    {
                        if (File.Exists(DataBaseName))
                        {
                            // The running flag is set only after the file is found, so for a
                            // missing file ProcessStillRunning stays false for the whole run.
                            this._b_ProcessRunning = true;
                            this._b_ProcessFinished = false;

                            // The boxed bool becomes Result, which RunWorkerCompleted forwards;
                            // the rows themselves are written into the instance fields.
                            e.Result = (object)GetLastMeasuringValue(this.ref_i32_RowLimit);
                                                        
                        }
                        else
                        {
                            e.Result = (object)false;
                        }
                    }
                    catch (Exception ex)
                    {
                        StackTrace myStackTrace = new StackTrace(true);
                        EventLogging.WriteEventLog("Function: " + myStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + myStackTrace.GetFrame(0).GetFileName() + "\tin Line: " + myStackTrace.GetFrame(0).GetFileLineNumber() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                        // Any escaping exception still yields a boxed false, so the completion
                        // handler always receives a result.
                        e.Result = (object)false;
                    }
                }
                public event EventHandler evh_ProcessFinished;
                /// <summary>
                /// Resets the flags, stores the inputs, clears the previous rows and starts the
                /// worker. RunWorkerAsync throws InvalidOperationException while an earlier run is
                /// still busy, so callers check IsBusy first.
                /// </summary>
                public void StartProcessInBackground(EBS20MGlobals.EASYBUSNavigationPanel.cl_Tag[] ModuleTags, long LastIndex, string param_str_DataBaseName, int param_i32_RowLimit)
                {
                    this._b_ProcessFinished = false;
                    this._b_ProcessRunning = false;
                    this.param_ModuleTags = ModuleTags;
                    this.ref_i64_LastIndex = LastIndex;
                    // Cleared so that a run reading no rows reports null rather than the previous
                    // run's array.
                    this.ref_MeasuredValuesToFill = null;
                    this.ref_i32_RowLimit = param_i32_RowLimit;
                    this.DataBaseName = param_str_DataBaseName;
                    
                    bgw.RunWorkerAsync();
                }
                public bool ProcessStillRunning
                {
                    get
                    {
                        return this._b_ProcessRunning;
                    }
                }
                public bool ProcessFinished
                {
                    get
                    {
                        return this._b_ProcessFinished;
                    }
                }
                /// <summary>
                /// Reflects the worker itself, which also covers the gap between starting and
                /// DoWork setting the running flag.
                /// </summary>
                public bool IsBusy
                {
                    get
                    {
                        return this.bgw.IsBusy;
                    }
                }
                /// <summary>
                /// Meant to be read after completion; during a run the array is being replaced
                /// element by element on the worker thread.
                /// </summary>
                public EBS20MGlobals.cl_MeasuredValues[] MeasuredValuesToFill
                {
                    get
                    {
                        return this.ref_MeasuredValuesToFill;
                    }
                }
                /// <summary>
                /// After completion this holds the highest Index read, ready to pass as LastIndex
                /// to the next run.
                /// </summary>
                public long LastIndex
                {
                    get
                    {
                        return this.ref_i64_LastIndex;
                    }
                }

            }
        }
        /// <summary>
        /// Keeps an ordered list of named controls with their sizes and lays them out left to
        /// right. Each added control sits 2 units to the right of its predecessor, on the same row.
        /// </summary>
        public class cl_ToolStripPanelSettings
        {
            /// <summary>
            /// Name, index and size are fixed at construction; only the position can change, and it
            /// starts at (-1, -1).
            /// </summary>
            public class cl_Controls
            {
                private int _i32_Index;
                private string _str_Name;
                private double _dbl_Width;
                private double _dbl_Height;
                private int _i32_X_Position;
                private int _i32_Y_Position;
                public cl_Controls(int param_i32_Index, string param_str_Name, double param_dbl_Width, double param_dbl_Height)
                {
                    _i32_Index = param_i32_Index;
                    _dbl_Height = param_dbl_Height;
                    _dbl_Width = param_dbl_Width;
                    _str_Name = param_str_Name;
                    _i32_X_Position = -1; _i32_Y_Position = -1;
                }
                public string Name
                {
                    get
                    {
                        return _str_Name;
                    }
                }
                public int Index
                {
                    get
                    {
                        return _i32_Index;
                    }
                }
                public double Width
                {
                    get
                    {
                        return _dbl_Width;
                    }
                }
                public double Height
                {
                    get
                    {
                        return _dbl_Height;
                    }
                }
                public int X
                {
                    get
                    {
                        return _i32_X_Position; 
                    }
                    set
                    {
                        _i32_X_Position = value;
                    }
                }
                public int Y
                {
                    get
                    {
                        return _i32_Y_Position;
                    }
                    set
                    {
                        _i32_Y_Position = value;
                    }
                }
            }
            /// <summary>
            /// Null until the first Add.
            /// </summary>
            private cl_Controls[] Controls;
            /// <summary>
            /// Returns false and leaves the list unchanged when the name already exists, by exact,
            /// case-sensitive comparison. Otherwise it appends the control with Index equal to its
            /// position and returns true.
            /// </summary>
            public bool Add(string param_str_Name, double param_dbl_Width, double param_dbl_Height)
            {
                bool v_AlradyExist = false;
                if (Controls == null)
                {
                    Controls = new cl_Controls[0];
                }

                foreach (cl_Controls control in Controls)
                {
                    if (param_str_Name == control.Name)
                    {                     
                        v_AlradyExist = true;
                        return false;
                    }
                }
                if (!v_AlradyExist)
                {
                    int v_i32_Last = Controls.Length;
                    Array.Resize(ref Controls, v_i32_Last + 1);
                    Controls[v_i32_Last] = new cl_Controls(v_i32_Last, param_str_Name, param_dbl_Width, param_dbl_Height);
                    // The first control keeps (-1, -1) until a caller sets X and Y.
                    if (v_i32_Last > 0)
                    {
                        // Later controls are placed when added, from the predecessor's current X
                        // plus its width plus a 2-unit gap. Example: X 10 and width 50.5 give
                        // 62.5, which Convert.ToInt32 rounds to even, giving 62. An unplaced first
                        // control of width 100 gives the second X 101. Moving a control later does
                        // not shift the controls added after it.
                        Controls[v_i32_Last].X =(Convert.ToInt32( Controls[v_i32_Last - 1].X + Controls[v_i32_Last - 1].Width + 2.0));
                        Controls[v_i32_Last].Y = Controls[v_i32_Last - 1].Y;
                    }
                }
                return true;
            }

            /// <summary>
            /// Returns null when Index is at or beyond the count. At least one Add must have run,
            /// since Controls is used directly here.
            /// </summary>
            public cl_Controls this[int Index]
            {
                get
                {
                    if (Controls.Length > Index)
                    {
                        return Controls[Index];
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            /// <summary>
            /// Linear search for the name. Because Add rejects duplicates, at most one control
            /// matches. The counter moves in step with the foreach, so Controls[v_i32_Controls] is
            /// the matched control itself.
            /// </summary>
            public cl_Controls this[string Name]
            {
                get
                {
                    if (Controls == null)
                    {
                        return null;
                    }
                    int v_i32_Controls = 0;
                    foreach (cl_Controls control in Controls)
                    {
                        if (control.Name == Name)
                        {
                            return Controls[v_i32_Controls];
                        }
                        v_i32_Controls++;
                    }
                    return null;
                }
            }
        }
        /// <summary>
        /// Builds and renders a chart on a worker thread, logs how long that took and then raises
        /// evh_ProcessFinished with a success flag. The chart stays local to DoWork.
        /// </summary>
        public class Buildc1chartInBackground
        {
            BackgroundWorker bgw;
            private bool _b_ProcessFinished;
            private bool _b_ProcessRunning;
            /// <summary>
            /// Set when the instance is constructed, not when a run starts. The logged time
            /// therefore counts from construction, and a second run on the same instance reports
            /// the total since then.
            /// </summary>
            private DateTime _dt_Started = System.DateTime.UtcNow;
            public Buildc1chartInBackground()
            {
                InitializeComponents();
            }
            private void InitializeComponents()
            {
                this.InitializeBackgroundWorker();
                this._b_ProcessFinished = false;
                this._b_ProcessRunning = false;
            }
            private void InitializeBackgroundWorker()
            {
                bgw = new BackgroundWorker();
                bgw.WorkerReportsProgress = true;
                bgw.WorkerSupportsCancellation = true;
                bgw.DoWork += new DoWorkEventHandler(DoWork);
                bgw.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
                bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted);
            }
            /// <summary>
            /// Success is false unless Result converts to true, and conversion errors are
            /// swallowed. The finally block always raises the event after setting the flags, so
            /// handlers see ProcessFinished as true, the reverse of the order in the reader class.
            /// </summary>
            private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                bool Cancelled = e.Cancelled;
                bool b_Success = false;
                try
                {
                    if (e.Result != null)
                    {
                        b_Success = System.Convert.ToBoolean(e.Result);
                    }
                }
                catch
                { }
                finally
                {
                    this._b_ProcessRunning = false;
                    this._b_ProcessFinished = true;
                    Functions.RaiseEvent(this.evh_ProcessFinished, b_Success);
                }
            }
            private void ProgressChanged(object sender, ProgressChangedEventArgs e)
            {
            }
            /// <summary>
            /// Creates the chart off the UI thread, clears the first group's series and adds a
            /// single time-versus-value series. The series' X and Y data fields are named after the
            /// Zeit and FloatValue columns of the Messwerten query.
            /// </summary>
            private void DoWork(object sender, DoWorkEventArgs e)
            {
                try
                {
                    C1.Win.C1Chart.C1Chart Liveview1 = new C1.Win.C1Chart.C1Chart();

                    C1.Win.C1Chart.ChartDataSeriesCollection Seriescollection = Liveview1.ChartGroups[0].ChartData.SeriesList;
                    Seriescollection.RemoveAll();
                    C1.Win.C1Chart.ChartDataSeries series1 = Seriescollection.AddNewSeries();

                    Liveview1.ChartArea.AxisX.AnnoFormat = C1.Win.C1Chart.FormatEnum.Time;
                    Liveview1.ChartArea.AxisX.Text = "Zeit";
                    Liveview1.ChartArea.AxisY.Text = "Messwert";
                    // The same value is registered as the hole value of both chart groups.
                    Liveview1.ChartGroups[0].ChartData.SetHole(-999999.999999);
                    Liveview1.ChartGroups[1].ChartData.SetHole(-999999.999999);

                    series1.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
                    series1.LineStyle.Color = System.Drawing.Color.Blue;

                    series1.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
                    series1.SymbolStyle.Color = System.Drawing.Color.YellowGreen;
                    Liveview1.Interaction.Enabled = true;

                    series1.X.DataField = "Zeit";
                    series1.Y.DataField = "FloatValue";

                    var img = Liveview1.GetImage();
                    var foo = Liveview1.ChartArea;

                    // Measured against the construction time, then written as a success-audit
                    // entry through the overload that takes no exception.
                    TimeSpan buildTime = System.DateTime.UtcNow - this._dt_Started;
                    var myStackTrace = new StackTrace(true);
                    ErrorLogging.EventLogging.WriteEventLog(("Function: " + myStackTrace.GetFrame(0).GetMethod() + "in File: " + myStackTrace.GetFrame(0).GetFileName()) + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber() + "\n Took " + buildTime.TotalSeconds.ToString() + " Seconds", System.Reflection.Assembly.GetExecutingAssembly(), EventLogEntryType.SuccessAudit);
                    e.Result = (object)true;
                }
                catch (Exception ex)
                {
                    // Any failure, including creating the chart itself, sets Result to false so
                    // the completion handler reports failure.
                    e.Result = (object)false;
                    StackTrace myStackTrace = new StackTrace(true);
                    EventLogging.WriteEventLog("Function: " + myStackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + myStackTrace.GetFrame(0).GetFileName() + " in Line: " + myStackTrace.GetFrame(0).GetFileLineNumber() + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                }
                
            }
            public event EventHandler evh_ProcessFinished;
            /// <summary>
            /// Unlike the reader class, this sets the running flag before the worker starts, so
            /// ProcessRunning is true as soon as this returns. RunWorkerAsync throws if the
            /// previous run is still busy.
            /// </summary>
            public void StartProcessInBackground()
            {
                this._b_ProcessRunning = true;
                this._b_ProcessFinished = false;
                bgw.RunWorkerAsync();
            }
            public bool ProcessFinished
            {
                get
                {
                    return this._b_ProcessFinished;
                }
            }
            public bool ProcessRunning
            {
                get
                {
                    return this._b_ProcessRunning;
                }
            }

        }
    }
}
