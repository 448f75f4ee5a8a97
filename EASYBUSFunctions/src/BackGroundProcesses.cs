using System;
using NeedfulThings;
using EASYBUSCommands;
using System.Windows.Forms;
using ErrorLogging;

namespace EASYBUSFunctions
{
    public static class BackGroundProcesses
    {
        /// <summary>
        /// Progress stages carried from DoWork to ProgressChanged in ProgressReport.Progress and
        /// copied into cl_StatusReport.Progress; related stages share a decade of values. The short
        /// underlying type lets ErrorOccured be cast straight to Int16 and stored as an error code,
        /// as SystemInitialisation.DoWork does in its catch block.
        /// </summary>
        public enum ProgressReportValues : short
        {
            FinishedSysInitInBackGround = 1000,
            StartedSysInitInBackGround = 0,

            OpenedComPort = 10,
            ClosedComPort = 11,

            SearchingEASYBusMaster = 20,
            FoundEASYBusMaster = 21,

            SerchingModules = 30,
            FoundNewModule = 31,
            FoundAllModules = 32,

            SerchingNodes = 40,
            FoundNewNode = 41,
            FoundAllNodes = 42,

            ErrorOccured = -1000
        }


        /// <summary>
        /// Mutable status snapshot that SystemInitialisation.ProgressChanged fills and hands to
        /// evh_ProgressUpdate handlers as the sender; one instance lives per SystemInitialisation,
        /// so every event carries the same object and a handler that wants to keep values must copy
        /// them.
        /// </summary>
        public class cl_StatusReport
        {
            public ProgressBarStyle Style = ProgressBarStyle.Blocks;
            public ProgressReportValues Progress;
            /// <summary>
            /// For module scans EndValue becomes the module count and Percentage the zero-based
            /// index of the last verified module, so with 4 modules Percentage runs 0, 1, 2, 3
            /// against an EndValue of 4 rather than against 100.
            /// </summary>
            public Int16 EndValue;
            public Int16 Percentage;
            public String ProgressText;
            public Int16 ErrorCode;
            public String MessageBoxText;
            public String MessageBoxCaption;

            /// <summary>
            /// After construction Style is Continuous, EndValue is 100 and all text fields are
            /// empty strings rather than null, so handlers can concatenate them without null
            /// checks.
            /// </summary>
            public cl_StatusReport()
            {
                Style = ProgressBarStyle.Blocks;
                Style = ProgressBarStyle.Continuous;
                EndValue = 100;
                Percentage = 0;
                ProgressText = "";
                ErrorCode = 0;
                MessageBoxCaption = "";
                MessageBoxText = "";
            }
        }

        /// <summary>
        /// Private payload passed as UserState from SystemInitialisation.DoWork to ProgressChanged;
        /// which fields matter depends on Progress: MessageText carries the module count as text
        /// for SerchingModules, while ID and Address identify the module for FoundNewModule.
        /// </summary>
        private class ProgressReport
        {
            public ProgressReportValues Progress;
            public TreeNode tn_TreeNode;
            public String MessageText;
            public Int16 ComPortNumber;
            public Int32 ID;
            public Int16 Address;

            public ProgressReport()
            {
                    tn_TreeNode = new TreeNode();
            }
        }

        

        /// <summary>
        /// Runs the whole bus scan as one call to Functions.CompleteSystemInit on a worker thread,
        /// relays the static Functions events through instance events while the run lasts and
        /// raises evh_Finished with the resulting code.
        /// </summary>
        public class CompleteSystemInitialisation
        {
        #region "private Variablen"
            /// <summary>
            /// One worker reused for every run; RunWorkerAsync throws InvalidOperationException
            /// while it is still busy.
            /// </summary>
            System.ComponentModel.BackgroundWorker bgw;

            /// <summary>
            /// Failure code of the current run; DoWork overwrites it with each negative step
            /// result, so when several steps fail the later one wins (a failed close after a failed
            /// init replaces the init code), and DoWork returns it as e.Result.
            /// </summary>
            private Int16 priv_i16_ErrorCode;
        #endregion
        #region "Variablen"
            private Int16 priv_i16_ComPortNumber;
            private Int16 priv_i16_SearchAddress;
            /// <summary>
            /// Default converter type until StartProcessInBackground stores the caller's choice;
            /// DoWork passes it to OpenCom cast to Int16.
            /// </summary>
            EASYBUSCommands.Pegelwandler privPegelwandler = Pegelwandler.RS485_Isolated_IC_ADM485_485F_PM;
            
            /// <summary>
            /// StartProcessInBackground sets these to running/not finished and RunWorkerCompleted
            /// flips them; BackgroundWorker raises RunWorkerCompleted through the
            /// SynchronizationContext of the thread that started it, normally the UI thread.
            /// </summary>
            private Boolean priv_b_ProcessFinished;
            private Boolean priv_b_ProcessRunning;
        #endregion
            public CompleteSystemInitialisation()
            {
                InitializeComponents();
            }

            /// <summary>
            /// These are raised through NeedfulThings.Functions.RaiseEvent with an object array as
            /// payload; the forwarding handlers pass on the sender of the static Functions event
            /// cast to Object[], which becomes null if that sender is not an array.
            /// </summary>
            public event EventHandler evh_ProgressUpdate;
            public event EventHandler evh_FoundModule;
            public event EventHandler evh_FoundNode;
            public event EventHandler evh_FoundModuleOnNode;
            public event EventHandler evh_AdresseGeändert;

            /// <summary>
            /// Each error event carries a two-element array: the Int16 code, then a further array
            /// naming the failed step and the port number.
            /// </summary>
            public event EventHandler evh_FehlerBeimComPortÖffnen;
            public event EventHandler evh_FehlerBeimComPortSchliessen;
            public event EventHandler evh_FehlerInSystemInitialisierung;

            public event EventHandler evh_DLLProgressChanged;
            public event EventHandler evh_Finished;

            private void Functions_evh_FoundNode(object sender, EventArgs e)
            {
                NeedfulThings.Functions.RaiseEvent(evh_FoundNode, sender as Object[]);
            }

            private void Functions_evh_FoundModuleOnNode(object sender,EventArgs e)
            {
                NeedfulThings.Functions.RaiseEvent(evh_FoundModuleOnNode, sender as Object[]);
            }

            private void Functions_evh_FoundModule(object sender, EventArgs e)
            {
                NeedfulThings.Functions.RaiseEvent(evh_FoundModule, sender as Object[]);
            }

            private void FehlerBeimComPortÖffnen(Int16 param_i16_ErrorCode, Object[] ErrorInformation)
            {
               NeedfulThings.Functions.RaiseEvent(evh_FehlerBeimComPortÖffnen, new object[] { param_i16_ErrorCode,ErrorInformation});
            }

            private void FehlerBeimComPortSchliessen(Int16 param_i16_ErrorCode,Object[] ErrorInformation)
            {
                NeedfulThings.Functions.RaiseEvent(evh_FehlerBeimComPortSchliessen, new object[] { param_i16_ErrorCode, ErrorInformation });
            }

            private void FehlerInSystemInitialisierung(Int16 param_i16_ErrorCode, Object[] ErrorInformation)
            {
                NeedfulThings.Functions.RaiseEvent(evh_FehlerInSystemInitialisierung, new object[] { param_i16_ErrorCode, ErrorInformation });
            }

            /// <summary>
            /// The static Functions.evh_DllProgress is relayed to evh_ProgressUpdate of this
            /// instance.
            /// </summary>
            private void Functions_evh_DLLProgressChanged(object sender, EventArgs e)
            {
                NeedfulThings.Functions.RaiseEvent(evh_ProgressUpdate, sender as Object[]);
            }

            private void Functions_evh_AdresseGeändert(object sender, EventArgs e)
            {
                NeedfulThings.Functions.RaiseEvent(evh_AdresseGeändert,sender as Object[]);
            }
        #region "private Funktionen"
            /// <summary>
            /// Called only from the constructor: builds the worker and zeroes the state so
            /// ProcessRunning and ProcessFinished read false before the first start.
            /// </summary>
            private void InitializeComponents()
            {
                InitializeBackgroundWorker();

                priv_i16_ErrorCode = 0;

                priv_b_ProcessFinished = false;
                priv_b_ProcessRunning = false;
            }

            /// <summary>
            /// WorkerReportsProgress must stay true or any ReportProgress call would throw;
            /// handlers are wired once here, so each restart reuses them instead of adding
            /// duplicates.
            /// </summary>
            private void InitializeBackgroundWorker()
            {
                bgw = new System.ComponentModel.BackgroundWorker();
                bgw.WorkerReportsProgress = true;
                bgw.WorkerSupportsCancellation = true;
                bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(DoWork);
                bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(ProgressChanged);
                bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(RunWorkerCompleted);
            }

            /// <summary>
            /// Only the non-cancelled branch updates state; DoWork never sets e.Cancel, so after
            /// DoWork returns, e.Cancelled is false and the else branch runs.
            /// </summary>
            private void RunWorkerCompleted(Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
            {
                if (e.Cancelled == true)
                {

                }
                else
                {
                    try
                    {
                        // e.Result is the boxed Int16 from DoWork; a negative value is stored as
                        // the error and a non-negative one leaves the current code, e.g. Result -5
                        // sets Error to -5 while Result 0 keeps whatever Error holds.
                        if (e.Result != null && Convert.ToInt16(e.Result) < 0)
                        {
                            priv_i16_ErrorCode = Convert.ToInt16(e.Result);
                        }
                        
                        // Flags are set before evh_Finished so a handler that reads
                        // ProcessFinished already sees true; the surrounding empty catch discards
                        // any exception from the conversion or the raise.
                        priv_b_ProcessRunning = false;
                        priv_b_ProcessFinished = true;
                        NeedfulThings.Functions.RaiseEvent(evh_Finished, new object[] { e.Result });
                    }
                    catch
                    {
                    }
                }
            }

            private void ProgressChanged(Object sender, System.ComponentModel.ProgressChangedEventArgs e)
            {
            }

            /// <summary>
            /// Runs on the worker thread. Opens the port at 4800 baud with the stored converter
            /// type, runs CompleteSystemInit, then closes the port even if init failed; a failed
            /// open skips both init and close and raises the open error instead.
            /// </summary>
            private void DoWork(Object sender, System.ComponentModel.DoWorkEventArgs e)
            {
                try
                {
                    // Static events outlive this instance, so the matching removals in finally are
                    // what keep repeated runs from stacking duplicate forwarders.
                    Functions.evh_FoundModule += Functions_evh_FoundModule;
                    Functions.evh_FoundModuleOnNode += Functions_evh_FoundModuleOnNode;
                    Functions.evh_FoundNode += Functions_evh_FoundNode;
                    Functions.evh_DllProgress += Functions_evh_DLLProgressChanged;
                    Functions.evh_AdresseGeändert += Functions_evh_AdresseGeändert;
                    Int16 i16_ErrorCode;
                    i16_ErrorCode = Functions.OpenCom(priv_i16_ComPortNumber, 4800, (Int16)privPegelwandler);
                    if(i16_ErrorCode >= 0)
                    {
                        i16_ErrorCode = Functions.CompleteSystemInit();
                        if (i16_ErrorCode < 0)
                        {
                            // A failed init does not stop the sequence: the port is still closed
                            // next, and a close error replaces this code in priv_i16_ErrorCode.
                            FehlerInSystemInitialisierung(i16_ErrorCode, new Object[] { "CompleteSysinit", priv_i16_ComPortNumber });
                            priv_i16_ErrorCode = i16_ErrorCode;
                        }

                        i16_ErrorCode = Functions.CloseCom(priv_i16_ComPortNumber);
                        if (i16_ErrorCode < 0)
                        {
                            FehlerBeimComPortSchliessen(i16_ErrorCode, new Object[] { "ComPortSchliessen", priv_i16_ComPortNumber });
                            priv_i16_ErrorCode = i16_ErrorCode;
                        }
                    }
                    else
                    {
                        FehlerBeimComPortÖffnen(i16_ErrorCode, new Object[] { "ComPortÖffnen", priv_i16_ComPortNumber });
                        priv_i16_ErrorCode = i16_ErrorCode;

                    }

                }
                catch (Exception ex)
                {
                    // An exception is logged but leaves priv_i16_ErrorCode as last set, so the
                    // result can be 0 even though a step threw.
                    ErrorLogging.ErrorLogging.ExceptionRaised(ex);
                }
                finally
                {
                    Functions.evh_FoundModule -= Functions_evh_FoundModule;
                    Functions.evh_FoundModuleOnNode -= Functions_evh_FoundModuleOnNode;
                    Functions.evh_FoundNode -= Functions_evh_FoundNode;
                    Functions.evh_DllProgress -= Functions_evh_DLLProgressChanged;
                    Functions.evh_AdresseGeändert -= Functions_evh_AdresseGeändert;
                }
                // Result is assigned after finally, so even after a logged exception
                // RunWorkerCompleted receives a code and evh_Finished is raised.
                e.Result = (Object)priv_i16_ErrorCode;
            }
        #endregion

            /// <summary>
            /// Convenience overload that passes 255 as the search address.
            /// </summary>
            public void StartProcessInBackground(Int16 param_i16_ComPortNumber, EASYBUSCommands.Pegelwandler inPegelwandler)
            {
                StartProcessInBackground(param_i16_ComPortNumber, inPegelwandler, 255);
            }

            /// <summary>
            /// Records the run's parameters in fields that DoWork reads, because RunWorkerAsync is
            /// called without an argument, and switches logging on through Functions before the
            /// worker starts. Calling this while ProcessRunning is true makes RunWorkerAsync throw
            /// after the fields have already been overwritten.
            /// </summary>
            public void StartProcessInBackground(Int16 param_i16_ComPortNumber,EASYBUSCommands.Pegelwandler inPegelwandler,Int16 param_i16_SearchAddress)
            {
                priv_b_ProcessRunning = true;
                priv_b_ProcessFinished = false;
                priv_i16_ErrorCode = 0;
                priv_i16_ComPortNumber = param_i16_ComPortNumber;
                privPegelwandler = inPegelwandler;
                priv_i16_SearchAddress = param_i16_SearchAddress;

                // Passed by ref, so ProtocollLoggingMode may change these locals; their values are
                // not read afterwards.
                Byte b_ErrorLoggingMode = (Byte)1;
                Boolean b_LoggingEnabled = true;
                Functions.ActivateLoggingMode(b_LoggingEnabled, Functions.SystemLoggingMode.Normal);
                Functions.ProtocollLoggingMode(ref b_LoggingEnabled, ref b_ErrorLoggingMode);
                bgw.RunWorkerAsync();
            }

            public Boolean ProcessFinished
            {
                get { return priv_b_ProcessFinished; }
            }

            public Boolean ProcessRunning
            {
                get { return priv_b_ProcessRunning; }
            }

            /// <summary>
            /// Settable so a caller can clear the code between runs; StartProcessInBackground
            /// resets it to 0 on every start.
            /// </summary>
            public Int16 Error
            {
                get { return priv_i16_ErrorCode;  }
                set { priv_i16_ErrorCode = value; }
            }
        }


        /// <summary>
        /// Step-by-step system initialisation on a worker thread: finds the bus master, adapts
        /// delay and converter type to it, triggers a system init and then either assigns and
        /// verifies addresses from this side or lets a remote device enumerate, reporting each
        /// module through evh_FoundNewModule and progress through evh_ProgressUpdate.
        /// </summary>
        public class SystemInitialisation
        {
            System.ComponentModel.BackgroundWorker bgw;

            /// <summary>
            /// Single report object that every ProgressChanged call mutates and passes on.
            /// </summary>
            cl_StatusReport StatusReport;

            /// <summary>
            /// ErrorCode is written by the Error setter during DoWork and by RunWorkerCompleted;
            /// _i16_LastError latches the most recent negative value until LastError is read.
            /// </summary>
            private Int16 ErrorCode;
            
            private Boolean _b_ProcessFinished = false;
            private Boolean _b_ProcessRunning = false;

            private Int16 _i16_LastError;

            /// <summary>
            /// Extra delay handed to Functions.SetAdditionalDelayTime before the first OpenCom; a
            /// bus master that reports its own delay may replace it later in the same run.
            /// </summary>
            public Int16 AdditionalDelay = 0;


            ///<Summary>
            ///forwards a found module
            ///</Summary>
            ///<param name="sender">Object array describing the found module</param>
            private void Functions_evh_FoundModule(Object sender, EventArgs e)
            {
                // Subscribed only around Functions.Sysinit in DoWork; exceptions from
                // evh_FoundModule handlers are written to the event log instead of propagating
                // back into Sysinit.
                try
                {
                    Object[] o_Types = sender as Object[];
                    NeedfulThings.Functions.RaiseEvent(evh_FoundModule, o_Types);
                }
                catch (Exception ex)
                {
                    // Frame 0 is this handler itself, so the logged text names this method and,
                    // when debug symbols are present, its file and line.
                    System.Diagnostics.StackTrace StackTrace = new System.Diagnostics.StackTrace(true);
                    String strError = "Functions_evh_FoundModule: " + StackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + StackTrace.GetFrame(0).GetFileName() + " in Line: " + StackTrace.GetFrame(0).GetFileLineNumber().ToString();
                    ErrorLogging.EventLogging.WriteEventLog(strError + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                }
            }

            /// <summary>
            /// Scratch buffers for Functions.Transmit, which takes priority, float and integer
            /// values by ref; DoWork resets them before each call because Transmit can write back
            /// into them, as the EB2FUNK_ID request does with the ID.
            /// </summary>
            Boolean _b_LoggingEnabled = false;
            /// <summary>
            /// Logging settings stored by StartProcessInBackground; the mode byte is mapped onto
            /// Functions.SystemLoggingMode with NumToEnum just before the local Sysinit.
            /// </summary>
            Byte _b_LoggingMode = 0;
            Int16 _i16_Priority = 0;
            double _dbl_FloatValue = (double)0;
            Int32 _i32_IntegerValue = 0;

            /// <summary>
            /// Converter type for the first OpenCom; DoWork copies it into a local that the bus
            /// master or an error fallback may change, so this field keeps the caller's choice for
            /// later runs.
            /// </summary>
            EASYBUSCommands.Pegelwandler privPegelwandler = Pegelwandler.RS485_Isolated_IC_ADM485_485F_PM;

        #region "Ereignisse"
            /// <summary>
            /// evh_ProgressUpdate passes the shared cl_StatusReport as sender and
            /// evh_FoundNewModule passes a cl_ModuleFound, both with null EventArgs from the local
            /// RaiseEvent; evh_FoundModule relays the object array of Functions.evh_FoundModule.
            /// </summary>
            public event EventHandler evh_ProgressUpdate;
            public event EventHandler evh_FoundNewModule;
            public event EventHandler evh_FoundModule;
        #endregion
            public SystemInitialisation()
            {
                InitializeComponents();
            }

            /// <summary>
            /// Builds the worker, zeroes the state and creates the one cl_StatusReport that all
            /// progress events share.
            /// </summary>
            private void InitializeComponents()
            {
                InitializeBackgroundWorker();

                ErrorCode = 0;
                _b_ProcessFinished = false;
                _b_ProcessRunning = false;
                
                StatusReport = new cl_StatusReport();
            }

            private void InitializeBackgroundWorker()
            {
                bgw = new System.ComponentModel.BackgroundWorker();
                bgw.WorkerReportsProgress = true;
                bgw.WorkerSupportsCancellation = true;
                bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(DoWork);
                bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(ProgressChanged);
                bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(RunWorkerCompleted);
            }

            /// <summary>
            /// Only the else branch does work, since DoWork never sets e.Cancel, even where it
            /// calls CancelAsync. No completion event is raised here, so callers learn that the run
            /// ended from ProcessFinished.
            /// </summary>
            private void RunWorkerCompleted(Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
            {
                if (e.Cancelled == true)
                {

                }
                else 
                {
                    try
                    {
                        // Assigning ErrorCode directly rather than through Error means this does
                        // not latch LastError; Convert.ToInt16 accepts both the boxed Int16
                        // results and the plain int results (-47, 0) that DoWork can store.
                        if (e.Result != null && Convert.ToInt16(e.Result) < 0) 
                        {
                            ErrorCode = Convert.ToInt16(e.Result);  
                        } 

                        _b_ProcessRunning = false;
                        _b_ProcessFinished = true;
                    }
                    catch
                    {
                    }
                }
            }

            /// <summary>
            /// Runs on the thread that started the worker and turns ProgressReport payloads into
            /// the shared StatusReport; stages other than the four handled here are ignored, and
            /// ErrorOccured updates the report without raising evh_ProgressUpdate.
            /// </summary>
            private void ProgressChanged(Object sender, System.ComponentModel.ProgressChangedEventArgs e)
            {
                BackGroundProcesses.ProgressReport pr = (BackGroundProcesses.ProgressReport)e.UserState;
                switch ((ProgressReportValues)pr.Progress)
                {
                    case ProgressReportValues.ErrorOccured:
                        {
                            StatusReport.Percentage = 100;
                            StatusReport.ProgressText = "-47";
                            break;
                        }

                    case ProgressReportValues.StartedSysInitInBackGround:
                        {
                            // Marquee is used while no module count exists yet; the
                            // SerchingModules case switches back to Continuous once it does.
                            StatusReport.Style = ProgressBarStyle.Marquee;
                            RaiseEvent(evh_ProgressUpdate, StatusReport);
                            break;
                        }

                    case ProgressReportValues.SerchingModules:
                        {
                            StatusReport.Style = ProgressBarStyle.Continuous;
                            // MessageText holds the module count as decimal text set by DoWork,
                            // e.g. "4" gives EndValue 4, and Percentage restarts at 0 for the
                            // FoundNewModule reports that follow.
                            StatusReport.EndValue = Convert.ToInt16(pr.MessageText);
                            StatusReport.Percentage = 0;
                            RaiseEvent(evh_ProgressUpdate, StatusReport);
                            break;
                        }

                    case ProgressReportValues.FoundNewModule:
                        {
                            // Text is the ID formatted by Conversions.GetIDNumberAsString followed
                            // by the address in parentheses, with tabs turned into spaces;
                            // Percentage is the loop index DoWork passed to ReportProgress, so the
                            // third module reports 2.
                            StatusReport.ProgressText = Conversions.GetIDNumberAsString(pr.ID) + " (" + pr.Address.ToString() + ")";
                            StatusReport.ProgressText = StatusReport.ProgressText.Replace("\t", " ");
                            StatusReport.Percentage = (Int16)e.ProgressPercentage;
                            StatusReport.Progress = pr.Progress;
                            RaiseEvent(evh_ProgressUpdate, StatusReport);
                            break;
                        }

                }
            }

            /// <summary>
            /// Runs on the worker thread with the port number, boxed as Int16, in e.Argument. Each
            /// step stores its code through Error, so negative codes are latched for LastError;
            /// e.Result is set only on specific exits and otherwise stays null, which
            /// RunWorkerCompleted treats as success. The port is opened and closed several times:
            /// for the master search, the system init, the address assignment and the remote path.
            /// </summary>
            private void DoWork(Object sender, System.ComponentModel.DoWorkEventArgs e)
            {
                try
                {
                    Int16 i16_ComPort = Convert.ToInt16(e.Argument);
                    Int16 i16_ModuleCount = 0;
                    BackGroundProcesses.ProgressReport pr = new BackGroundProcesses.ProgressReport();
                    pr.ComPortNumber = i16_ComPort;
                    pr.Progress = ProgressReportValues.StartedSysInitInBackGround;

                    
                    // Only pr.Progress matters for this stage; ProgressChanged ignores the
                    // percentage value 1.
                    bgw.ReportProgress(1, pr);

                    Int16 i16_Baudrate = 4800;
                    Int16 i16_Pegelwandler = (Int16)privPegelwandler;

                    // StartProcessInBackground resets ErrorCode to 0, so this is false only if a
                    // caller set Error negative between start and this check; then nothing runs
                    // except the final CloseCom, and e.Result stays null.
                    if (Error >= 0)
                    {
                        Functions.SetAdditionalDelayTime(AdditionalDelay);
                        Error = Functions.OpenCom(i16_ComPort, i16_Baudrate, i16_Pegelwandler);
                        // On code -2 the port is closed and opened once more; any other negative
                        // code skips the rest of the run, and the final CloseCom still executes.
                        if (Error == -2)
                        {
                            Error = Functions.CloseCom(i16_ComPort);
                            if (Error >= 0)
                            {

                                Error = Functions.OpenCom(i16_ComPort, i16_Baudrate, i16_Pegelwandler);
                            }
                        }

                        if (Error >= (Int16)0)
                        {
                            EASYBUSCommands.BusMaster EasyBusMas;

                            // Only the out value EasyBusMas steers the following steps; the
                            // returned code stored in Error is replaced by the reopen below.
                            Error = Functions.SearchEasyBusMaster(out EasyBusMas);
                            //Bei WIndows8 mit EBUW232A.. geht der 1. Zugriff auf den COMPort ins Leere
                            Functions.CloseCom(i16_ComPort);

                            if (EasyBusMas != null)
                            {
                                // Adaptations apply only when the master reports a delay or asks
                                // to override the converter type; the delay is forwarded only for
                                // a master whose Name contains the literal tested below, and an
                                // overriding converter type replaces the local i16_Pegelwandler,
                                // which later decides between the local and remote branches.
                                if (EasyBusMas.AdditionalDelay != 0 || EasyBusMas.OverwriteConverterType)
                                {
                                    if (EasyBusMas.Name.Contains("EBUW232A"))
                                    {
                                        Error = (Int16)Functions.SetAdditionalDelayTime(EasyBusMas.AdditionalDelay);
                                    }
                                    if (EasyBusMas.OverwriteConverterType)
                                    {
                                        i16_Pegelwandler = (Int16)EasyBusMas.ConverterType;
                                    }
                                }
                            }

                            // Reopens with the possibly changed converter type; if this fails, the
                            // run ends with e.Result null and Error already negative.
                            Error = Functions.OpenCom(i16_ComPort, i16_Baudrate, i16_Pegelwandler);
                            if (Error >= 0)
                            {
                                _i16_Priority = 0;
                                _dbl_FloatValue = (double)0;
                                _i32_IntegerValue = -1; // alle angeschlossenen Module starten die Suche nach Adressen
                                // Broadcast to address 255 with the integer value prepared above.
                                Error = Functions.Transmit(255, EASYBUSCommands.EBTransmitFunktion.EB2FUNK_SYSINIT, ref _i16_Priority, ref _dbl_FloatValue, ref _i32_IntegerValue);

                                // On code -34 or -29 the port is reopened with
                                // RS485_Isolated_IC_ADM485_485F_PM; the result of that OpenCom is
                                // not checked, and Error keeps the Transmit code.
                                if (Error == -34 || Error == -29)
                                {
                                    Functions.CloseCom(i16_ComPort);
                                    i16_Pegelwandler = (Int16)EASYBUSCommands.Pegelwandler.RS485_Isolated_IC_ADM485_485F_PM;
                                    Functions.OpenCom(i16_ComPort, i16_Baudrate, i16_Pegelwandler);

                                }

                                // A converter value of 0 selects the remote branch below; any
                                // other value runs Sysinit and assigns addresses from this side.
                                if (i16_Pegelwandler != 0) //Nicht beim EB2Funk
                                {
                                    Functions.ActivateLoggingMode(_b_LoggingEnabled, (Functions.SystemLoggingMode)NeedfulThings.Conversions.NumToEnum<Functions.SystemLoggingMode>(_b_LoggingMode));
                                    DateTime t1 = System.DateTime.UtcNow;

                                    // The forwarder is attached only while Sysinit runs and
                                    // removed right after, so repeated runs do not stack handlers
                                    // on the static event.
                                    Functions.evh_FoundModule += Functions_evh_FoundModule;
                                    // Sysinit returns the number of modules found, or a negative
                                    // code.
                                    i16_ModuleCount = Functions.Sysinit(255);
                                    Functions.evh_FoundModule -= Functions_evh_FoundModule;

                                    DateTime t2 = System.DateTime.UtcNow;
                                    TimeSpan spanTime = new TimeSpan(t2.Ticks - t1.Ticks);
                                    // Elapsed time is logged as whole seconds, a comma and
                                    // three-digit milliseconds, e.g. 2.045 s gives "SysInit:
                                    // 2,045[Sec]".
                                    EventLogging.WriteEventLog("SysInit: " + ((Int32)spanTime.TotalSeconds).ToString() + "," + spanTime.Milliseconds.ToString("000") + "[Sec]", System.Diagnostics.EventLogEntryType.SuccessAudit);

                                    Functions.CloseCom(i16_ComPort);

                                    // A negative count becomes both Error and e.Result;
                                    // CancelAsync only sets CancellationPending, which nothing
                                    // here reads, so the method goes on to the final CloseCom.
                                    if (i16_ModuleCount < 0)
                                    {
                                        pr.Progress = ProgressReportValues.ErrorOccured;
                                        pr.MessageText = i16_ModuleCount.ToString();
                                        Error = i16_ModuleCount;
                                        e.Result = i16_ModuleCount;
                                        bgw.CancelAsync();
                                    }
                                    else
                                    {
                                        pr.Progress = ProgressReportValues.SerchingModules;
                                        pr.MessageText = i16_ModuleCount.ToString();
                                        // Reports the count so that ProgressChanged sets EndValue
                                        // before any FoundNewModule report; with 0 modules nothing
                                        // else happens and e.Result stays null, which
                                        // RunWorkerCompleted reads as success.
                                        bgw.ReportProgress(1, pr);

                                        if (i16_ModuleCount > 0)
                                        {
                                            try
                                            {
                                                Error = EASYBUSFunctions.Functions.OpenCom(i16_ComPort, i16_Baudrate, i16_Pegelwandler);

                                                t1 = System.DateTime.UtcNow;

                                                // First pass: for each index i, the ID from
                                                // Functions.ReadID(i) is sent with EB2FUNK_SET_ADR
                                                // to address i+1, so index 0 becomes address 1;
                                                // codes from this pass go into Error but do not stop
                                                // the loop.
                                                for (Int16 i = 0; i < i16_ModuleCount; i++)
                                                {
                                                    _i16_Priority = 0;
                                                    _dbl_FloatValue = (double)0;
                                                    _i32_IntegerValue = Functions.ReadID(i); // Die IDNummer im 1. DWORD
                                                    Error = Functions.Transmit((Int16)(i + 1), EASYBUSCommands.EBTransmitFunktion.EB2FUNK_SET_ADR, ref _i16_Priority, ref _dbl_FloatValue, ref _i32_IntegerValue);
                                                    System.Threading.Thread.Sleep(0);

                                                }

                                                // A bus with at most 5 modules gets a fixed 500 ms
                                                // pause before read-back, while larger buses start
                                                // reading back at once; e.g. 3 modules wait 500 ms
                                                // and 6 modules wait none.
                                                if (i16_ModuleCount <= 5) System.Threading.Thread.Sleep(500);


                                                // Second pass reads each assigned address back and
                                                // raises evh_FoundNewModule directly on the worker
                                                // thread, so handlers that touch controls must
                                                // marshal to the UI themselves.
                                                for (Int16 i = 0; i < i16_ModuleCount; i++)
                                                {
                                                    System.Threading.Thread.Sleep(0);
                                                    Int16 i16_OldModuleAddress = (Int16)(i + 1);
                                                    Int32 i32_ReadID = 0;

                                                    _i16_Priority = 0;
                                                    _dbl_FloatValue = (double)0;
                                                    _i32_IntegerValue = Functions.ReadID(i); // Die IDNummer im 1. DWORD
                                                    Error = Functions.Transmit(i16_OldModuleAddress, EASYBUSCommands.EBTransmitFunktion.EB2FUNK_ID, ref _i16_Priority, ref _dbl_FloatValue, ref i32_ReadID);
                                                    // A module counts as verified when the code is
                                                    // non-negative or -38 and the ID read from address
                                                    // i+1 equals ReadID(i); the first failed check ends
                                                    // the loop.
                                                    if ((Error >= 0 || Error == -38) && _i32_IntegerValue == i32_ReadID)
                                                    {
                                                        //IDnummer zweiter Vergleich ist  "Read Back Check"

                                                        String moduleName = String.Empty;

                                                        Functions.GetDeviceDesignator(i16_OldModuleAddress, out moduleName);

                                                        // NewModule.Error carries this module's read-back
                                                        // code, which may be -38 for an accepted module.
                                                        cl_ModuleFound NewModule = new cl_ModuleFound();

                                                        NewModule.Address = i16_OldModuleAddress;
                                                        NewModule.IDNumber = i32_ReadID;
                                                        NewModule.Error = Error;
                                                        NewModule.IsModule = true;
                                                        NewModule.ComPortNumber = i16_ComPort;
                                                        NewModule.ModuleName = moduleName;

                                                        try
                                                        {
                                                            // Handler exceptions are logged and swallowed here,
                                                            // so one failing subscriber does not stop
                                                            // verification of the remaining modules.
                                                            RaiseEvent(evh_FoundNewModule, NewModule);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            System.Diagnostics.StackTrace StackTrace = new System.Diagnostics.StackTrace(true);
                                                            String strError = "Raise Event Sysinit Function: " + StackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + StackTrace.GetFrame(0).GetFileName() + " in Line: " + StackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                                            ErrorLogging.EventLogging.WriteEventLog(strError + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);

                                                        }

                                                        // A new ProgressReport per module keeps a queued
                                                        // ProgressChanged call from seeing the fields of a
                                                        // later module; the loop index becomes the reported
                                                        // percentage.
                                                        pr = new BackGroundProcesses.ProgressReport();
                                                        pr.ComPortNumber = i16_ComPort;
                                                        pr.Progress = ProgressReportValues.FoundNewModule;
                                                        pr.ID = i32_ReadID;
                                                        pr.Address = i16_OldModuleAddress;
                                                        bgw.ReportProgress((Int32)i, pr);
                                                    }
                                                    else
                                                    {
                                                        // On a failed check e.Result takes the current code,
                                                        // so the count is not assigned after the loop: with
                                                        // 4 modules, code 0 and an ID mismatch at the
                                                        // second, only the first module is raised and
                                                        // e.Result is 0.
                                                        i16_ModuleCount = 0;

                                                        e.Result = Error;
                                                        break;
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                System.Diagnostics.StackTrace StackTrace = new System.Diagnostics.StackTrace(true);
                                                String strError = "Function: " + StackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + StackTrace.GetFrame(0).GetFileName() + " in Line: " + StackTrace.GetFrame(0).GetFileLineNumber().ToString();
                                                ErrorLogging.EventLogging.WriteEventLog(strError + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), ex, System.Diagnostics.EventLogEntryType.Error);
                                            }
                                            finally
                                            {
                                                // The port is closed whether the passes finished,
                                                // broke off or threw.
                                                Functions.CloseCom(i16_ComPort);
                                            }

                                            t2 = System.DateTime.UtcNow;
                                            spanTime = new TimeSpan(t2.Ticks - t1.Ticks);
                                            ErrorLogging.EventLogging.WriteEventLog("Assigning Addresses: " + ((Int32)spanTime.TotalSeconds).ToString() + "," + spanTime.Milliseconds.ToString("000") + "[Sec]", System.Diagnostics.EventLogEntryType.SuccessAudit);
                                            // Only a run in which every module was verified
                                            // reaches this with e.Result still null, and then
                                            // returns the module count.
                                            if (e.Result == null) e.Result = i16_ModuleCount;
                                        }
                                    }
                                }
                                else // Anmeldung am EB2Funk
                                {
                                    // Remote enumeration needs a master that was found and that
                                    // reports both SupportsRemoteInquiry and IsBusCapable;
                                    // otherwise the run ends with result 0 and no modules.
                                    if (EasyBusMas != null && EasyBusMas.SupportsRemoteInquiry && EasyBusMas.IsBusCapable)
                                    {
                                        DateTime t1 = System.DateTime.UtcNow;
                                        DateTime t2 = System.DateTime.UtcNow;
                                        TimeSpan spanTime = new TimeSpan(t2.Ticks - t1.Ticks);
                                        // This first value is near zero and is replaced inside the
                                        // loop before the loop condition reads it.
                                        Int32 i32_BusClss = (Int32)spanTime.Seconds * (Int32)1000 + (Int32)spanTime.Milliseconds;
                                        Int32 longValue = 0;
                                        Int16 i16_Error = 0;
                                        Int16 i16_Priority = 0;
                                        Double floatValue = 0;

                                        // Address 254 is used for every remote command in this
                                        // branch.
                                        i16_Error = Functions.Transmit(254, EASYBUSCommands.EBTransmitFunktion.EB2FUNK_REMOTE_SYSINIT, ref i16_Priority, ref floatValue, ref longValue);

                                        // Polls the module count every 500 ms until Transmit
                                        // returns 0 or 120000 ms have passed since t1, so a device
                                        // that never answers with 0 stops being polled after about
                                        // two minutes; the count is requested again after the
                                        // status check.
                                        do
                                        {
                                            System.Threading.Thread.Sleep(500);
                                            i16_Error = Functions.Transmit(254, EASYBUSCommands.EBTransmitFunktion.EB2FUNK_MOD_COUNT, ref i16_Priority, ref floatValue, ref longValue);
                                            t2 = System.DateTime.UtcNow;
                                            spanTime = new TimeSpan(t2.Ticks - t1.Ticks);
                                            i32_BusClss = (Int32)spanTime.TotalMilliseconds;
                                        }
                                        while (i16_Error != 0 && i32_BusClss < 120000);

                                        // A failed close ends the run with that code; otherwise
                                        // the port is reopened for the status query.
                                        i16_Error = Functions.CloseCom(i16_ComPort);

                                        if (i16_Error < 0)
                                        {
                                            Error = i16_Error;
                                            e.Result = Error;
                                            bgw.CancelAsync();
                                        }
                                        else
                                        {
                                            Error = Functions.OpenCom(i16_ComPort, i16_Baudrate, i16_Pegelwandler);
                                            if (Error < 0)
                                            {
                                                e.Result = Error;
                                                bgw.CancelAsync();
                                                // The early return skips the final CloseCom, since
                                                // the port did not open.
                                                return;
                                            }

                                            Error = Functions.Transmit(254, EASYBUSCommands.EBTransmitFunktion.EB2FUNK_DEVICE_STATUS, ref i16_Priority, ref floatValue, ref longValue);
                                            if (Error < 0)
                                            {
                                                e.Result = Error;
                                                bgw.CancelAsync();
                                            }
                                            else
                                            {


                                                // The low 16 bits of longValue are masked with
                                                // 49152; any set bit ends the run with -47 and the
                                                // ErrorReport message box, shown from the worker
                                                // thread, before any module is listed.
                                                if (((Int16)longValue & 49152) > 0)
                                                {
                                                    e.Result = -47;
                                                    ErrorReport.ShowMessageBox(ErrorReport.ProgrammErrors.EB2000SysteminintialisierungZuVieleModuleAngeschlossen);
                                                    bgw.CancelAsync();
                                                }
                                                else
                                                {

                                                    // Both i16_ModuleCount and e.Result take the
                                                    // requested count, so a successful remote run
                                                    // returns the module count; this Transmit code goes
                                                    // only into Error and into each NewModule.Error.
                                                    Error = Functions.Transmit(254, EASYBUSCommands.EBTransmitFunktion.EB2FUNK_MOD_COUNT, ref i16_Priority, ref floatValue, ref longValue);
                                                    i16_ModuleCount = (Int16)longValue;
                                                    e.Result = (object)(Int16)longValue;

                                                    if (i16_ModuleCount > 0)
                                                    {
                                                        // Addresses run from 1 to the count, and ID and
                                                        // designator are fetched per address without a
                                                        // read-back check; unlike the local branch,
                                                        // exceptions from evh_FoundNewModule handlers are
                                                        // not caught here but reach the outer catch, which
                                                        // ends the run with -1000.
                                                        for (Int16 i = 0; i < i16_ModuleCount; i++)
                                                        {
                                                            Int16 i16_Address = (Int16)(i + 1);
                                                            String moduleName = String.Empty;
                                                            Int32 i32_ModuleID = Functions.GetIDNumber(i16_Address);

                                                            Int16 i16_EB2FunkResponse = Functions.GetDeviceDesignator(i16_Address, out moduleName);

                                                            cl_ModuleFound NewModule = new cl_ModuleFound();

                                                            NewModule.Address = i16_Address;
                                                            NewModule.IDNumber = i32_ModuleID;
                                                            NewModule.Error = Error;
                                                            NewModule.IsModule = true;
                                                            NewModule.ComPortNumber = i16_ComPort;
                                                            NewModule.ModuleName = moduleName;

                                                            RaiseEvent(evh_FoundNewModule, NewModule);

                                                            pr.Progress = ProgressReportValues.FoundNewModule;
                                                            pr.ID = i32_ModuleID;
                                                            pr.Address = i16_Address;

                                                            bgw.ReportProgress(i, pr);

                                                        }
                                                    }

                                                    // A failed close replaces the count in e.Result with
                                                    // the negative code.
                                                    i16_Error = Functions.CloseCom(i16_ComPort);

                                                    if (i16_Error < 0)
                                                    {
                                                        Error = i16_Error;
                                                        e.Result = Error;
                                                        bgw.CancelAsync();
                                                    }
                                                }
                                            }

                                        }
                                    }
                                    else
                                    {
                                        e.Result = 0;
                                        i16_ModuleCount = 0;
                                    }

                                }

                            }
                        }
                    }

                    // Final close on every path that neither returned early nor threw; its code is
                    // ignored.
                    Functions.CloseCom(i16_ComPort);

                }
                catch (Exception ex)
                {
                    // Any exception ends the run with ErrorOccured's value -1000 in both Error and
                    // e.Result, and the port taken from e.Argument is closed.
                    ErrorLogging.ErrorLogging.ExceptionRaised(ex);
                    Error = (Int16)ProgressReportValues.ErrorOccured;
                    e.Result = Error;
                    Functions.CloseCom(Convert.ToInt16(e.Argument));
                }


            }
        
            /// <summary>
            /// The delegate is copied before the null check, so an unsubscribe on another thread
            /// between check and call cannot cause a NullReferenceException; the payload goes in as
            /// sender with null EventArgs, and handlers run synchronously on the calling thread.
            /// </summary>
            private void RaiseEvent(EventHandler e,Object o)
            {
                EventHandler tmp = e;
                if (tmp != null)
                {
                    tmp(o, null);
                } 
            }

            /// <summary>
            /// Stores the settings that DoWork reads and passes the port as the worker argument,
            /// which DoWork converts with Convert.ToInt16. Calling this while ProcessRunning is
            /// true makes RunWorkerAsync throw after the fields have already been overwritten.
            /// </summary>
            public void StartProcessInBackground(Int16 param_i16_ComPortNumber, EASYBUSCommands.Pegelwandler inPegelwandler, Boolean param_b_LoggingEnabled, Byte param_b_LoggingMode, Int16 inAdditionalDelay)
            {
                AdditionalDelay = inAdditionalDelay;
                privPegelwandler = inPegelwandler;
                _b_LoggingEnabled = param_b_LoggingEnabled;
                _b_LoggingMode = param_b_LoggingMode;
                ErrorCode = 0;
                _b_ProcessRunning = true;
                _b_ProcessFinished = false;
                bgw.RunWorkerAsync(param_i16_ComPortNumber);
            }

            public Boolean ProcessFinished
            {
                get { return _b_ProcessFinished; }
            }

            public Boolean ProcessRunning
            {
                get { return _b_ProcessRunning; }
            }
            /// <summary>
            /// Read-and-clear: returns the latched negative code once and resets the latch to 0,
            /// otherwise falling back to ErrorCode. Example: Error = -2 followed by Error = 0 makes
            /// the first LastError read return -2 and the next one return 0.
            /// </summary>
            public Int16 LastError  
            {
                get 
                {
                    Int16 i16_tmp = _i16_LastError;
                    _i16_LastError = 0;
                    if (i16_tmp < 0)
                    {
                        return i16_tmp;
                    }
                    else
                    {
                        return ErrorCode;
                    }
                }
                // Storing 0 or a positive value clears the latch, so the getter then falls back to
                // ErrorCode.
                set
                {
                    _i16_LastError = value;
                }
            } 

            /// <summary>
            /// Every assignment updates ErrorCode, and negative ones also latch into LastError, so
            /// a later success overwrites Error but not the latched failure.
            /// </summary>
            public Int16 Error 
            {
                get { return ErrorCode; }
                set 
                {
                    ErrorCode = value;
                    if( value < 0)
                    {
                        LastError = value;
                    }
                }
            }
        }

        /// <summary>
        /// Checks one bus address on a worker thread: opens the port with the given settings, sends
        /// EB2FUNK_ID to the address and closes again, leaving the Transmit code in Error once the
        /// worker completes.
        /// </summary>
        public class QueryModule
        {
            private Int16 i16_Error;

            private Boolean _b_ProcessFinished = false;
            private Boolean _b_ProcessRunning = false;

            System.ComponentModel.BackgroundWorker bgw;

            public QueryModule()
            {
                InitializeComponents();
            }

            private void InitializeComponents()
            {
                InitializeBackgroundWorker();

                i16_Error = 0;
                _b_ProcessFinished = false;
                _b_ProcessRunning = false;
            }

            private void InitializeBackgroundWorker()
            {
                bgw = new System.ComponentModel.BackgroundWorker();
                bgw.WorkerReportsProgress = true;
                bgw.WorkerSupportsCancellation = true;
                bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(DoWork);
                bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(RunWorkerCompleted);
            }

            /// <summary>
            /// Error ends as the DoWork result, which is the Transmit or open code, replacing the
            /// close code DoWork stored; Convert.ToInt16 turns a null result into 0.
            /// </summary>
            private void RunWorkerCompleted(Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
            {
                i16_Error = Convert.ToInt16(e.Result);

                _b_ProcessRunning = false;
                _b_ProcessFinished = true;
            }

            private void DoWork(Object sender, System.ComponentModel.DoWorkEventArgs e)
            {
                // Argument layout set by StartProcessInBackground is port, baud rate, converter
                // type, address; each value is read by index through Convert.ToInt16, so the order
                // there and here must match.
                Object[] obj = (Object[])e.Argument;

                Int16 i16_ComPortNumber = Convert.ToInt16(obj[0]);
                Int16 i16_Baudrate = Convert.ToInt16(obj[1]);
                Int16 i16_Pegelwandler = Convert.ToInt16(obj[2]);
                Int16 i16_Address = Convert.ToInt16(obj[3]);

                
                Error = Functions.OpenCom(i16_ComPortNumber, i16_Baudrate, i16_Pegelwandler);
                // A -2 from the first open leads to a close, and the port is opened again only if
                // that close succeeded.
                if (Error == -2)
                {
                    Error = Functions.CloseCom(i16_ComPortNumber);
                    if (Error >= 0)
                    {

                        Error = Functions.OpenCom(i16_ComPortNumber, i16_Baudrate, i16_Pegelwandler);
                    }
                }
                
                if (Error >= (Int16)0)
                {
                    Int16 i16_Priority = 0;
                    double flt_Value = (double)0;
                    Int32 i32_Value = 0;

                    // Only the return code of the ID request becomes the result; the ID written
                    // into i32_Value is discarded.
                    e.Result = Functions.Transmit(i16_Address, EASYBUSCommands.EBTransmitFunktion.EB2FUNK_ID, ref i16_Priority, ref flt_Value, ref i32_Value);
                    Error = Functions.CloseCom(i16_ComPortNumber);
                }
                else
                {
                    // The port did not open, so no close is attempted and the open code is the
                    // result.
                    e.Result = Error;
                }
            }


            public Int16 Error 
            {
                get { return i16_Error; }
                set { i16_Error = value; }
            }

            public Boolean ProcessFinished
            {
                get { return _b_ProcessFinished; }
            }
            
            public Boolean ProcessRunning
            {
                get { return _b_ProcessRunning; }
            }
           
            /// <summary>
            /// Packs the parameters into the argument array that DoWork reads by index; calling
            /// this while ProcessRunning is true makes RunWorkerAsync throw.
            /// </summary>
            public void StartProcessInBackground(Int16 param_i16_ComPortNumber, Int16 param_i16_Baudrate, Int16 param_i16_Pegelwandler, Int16 param_i16_Address)
            {
                _b_ProcessRunning = true;

                _b_ProcessFinished = false;
                Object[] o_parameter = new Object[4];
                o_parameter[0] = param_i16_ComPortNumber;
                o_parameter[1] = param_i16_Baudrate;
                o_parameter[2] = param_i16_Pegelwandler;
                o_parameter[3] = param_i16_Address;
                

                bgw.RunWorkerAsync(o_parameter);
            }

        }

        /// <summary>
        /// Worker wrapper with the same start, flag and Error pattern as QueryModule, taking the
        /// same four-value argument array.
        /// </summary>
        public class AssignModulesOnAddressZero
        {
            private Int16 i16_Error;

            private Boolean _b_ProcessFinished = false;
            private Boolean _b_ProcessRunning = false;

            System.ComponentModel.BackgroundWorker bgw;

            public AssignModulesOnAddressZero()
            {
                InitializeComponents();
            }

            private void InitializeComponents()
            {
                InitializeBackgroundWorker();

                i16_Error = 0;
                _b_ProcessFinished = false;
                _b_ProcessRunning = false;
            }

            private void InitializeBackgroundWorker()
            {
                bgw = new System.ComponentModel.BackgroundWorker();
                bgw.WorkerReportsProgress = true;
                bgw.WorkerSupportsCancellation = true;
                bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(DoWork);
                bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(RunWorkerCompleted);
            }

            /// <summary>
            /// Convert.ToInt16 maps a null e.Result to 0, so a run that stores no result finishes
            /// with Error 0.
            /// </summary>
            private void RunWorkerCompleted(Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
            {
                i16_Error = Convert.ToInt16(e.Result);

                _b_ProcessRunning = false;
                _b_ProcessFinished = true;
            }

            private void DoWork(Object sender, System.ComponentModel.DoWorkEventArgs e)
            {
            }


            public Int16 Error
            {
                get { return i16_Error; }
                set { i16_Error = value; }
            }

            public Boolean ProcessFinished
            {
                get { return _b_ProcessFinished; }
            }

            public Boolean ProcessRunning
            {
                get { return _b_ProcessRunning; }
            }

            /// <summary>
            /// The argument array keeps QueryModule's order: port, baud rate, converter type,
            /// address.
            /// </summary>
            public void StartProcessInBackground(Int16 param_i16_ComPortNumber, Int16 param_i16_Baudrate, Int16 param_i16_Pegelwandler, Int16 param_i16_Address)
            {
                _b_ProcessRunning = true;

                _b_ProcessFinished = false;

                Object[] arguments = new Object[4];
                arguments[0] = param_i16_ComPortNumber;
                arguments[1] = param_i16_Baudrate;
                arguments[2] = param_i16_Pegelwandler;
                arguments[3] = param_i16_Address;

                bgw.RunWorkerAsync(arguments);
            }

            private void Check()
            {
            }
        }
    }
}
