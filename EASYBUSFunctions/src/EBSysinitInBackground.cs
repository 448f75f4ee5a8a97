/*
 * Runs a single Sysinit(255) on the EASYBUS through a BackgroundWorker. PortSettings stores the
 * port, baud rate, converter type and an optional delay. StartProcessInBackground checks these
 * together with the device address and starts DoWork. DoWork opens the port with those settings,
 * applies the delay, runs Sysinit while forwarding Functions.evh_FoundModule to evh_FoundModule,
 * and keeps the outcome in ErrorCode. RunWorkerCompleted updates the flags and raises
 * evh_ProcessFinished with this instance as sender; IsProcessStillRunning is reset at start and
 * set when DoWork ends.
 */
using System;
using static EASYBUSFunctions.ErrorReport;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using NeedfulThings;
using EASYBUSCommands;
using System.Reflection;
using ErrorLogging;
using System.IO;

namespace EASYBUSFunctions
{
    /// <summary>
    /// PortSettings must be called before StartProcessInBackground, because every setting starts at
    /// -1 and fails the start checks.
    /// </summary>
    public class EBSysInitInBackground
    {
        #region Konstructor
        //#####################################################################################################################
        #region public event System.EventHandler evh_ProcessFinished;
        public event EventHandler evh_ProcessFinished;
        #endregion
        //#####################################################################################################################
        #region public event System.EventHandler evh_FoundModule;
        public event EventHandler evh_FoundModule;
        #endregion
        #region private void Functions_evh_FoundModule(object sender, EventArgs e)
        /// <summary>
        /// Re-raises the first item of the sender array, unboxed as uint, on evh_FoundModule. A
        /// sender of the wrong shape or type throws here, and the exception is logged instead of
        /// reaching Sysinit.
        /// </summary>
        private void Functions_evh_FoundModule(object sender, EventArgs e)
        {
            try
            {
                object[] objects = sender as object[];
                NeedfulThings.Functions.RaiseEvent(this.evh_FoundModule, new object[] { (uint)objects[0] });
            }
            catch(Exception exc)
            {
                StackTrace stackTrace = new StackTrace(true);
                // write to error log
                string strMethode;
                // Frame 0 of a StackTrace built in the catch is this handler itself; the place
                // where the exception was thrown is carried in exc.
                strMethode = "Functions_evh_FoundModule: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();
                EventLogging.WriteEventLog
                    (
                        strMethode + " failed...\n",
                        Assembly.GetExecutingAssembly(),
                        exc,
                        EventLogEntryType.Error
                    );

            }
        }
        #endregion
        //#####################################################################################################################
        #region private void RaiseEvent(EventHandler param_evh_Handler, object param_obj_Sender)
        private void RaiseEvent(EventHandler param_evh_Handler, object param_obj_Sender)
        {
            // The delegate is copied into a local before the null test, so a handler removed on
            // another thread between the test and the call cannot cause a null call. Handlers
            // receive null as EventArgs.
            EventHandler handler = param_evh_Handler;
            if (handler != null)
            {
                handler(param_obj_Sender, null);
            }
        }
        #endregion
        //#####################################################################################################################
        #region public ManualResetEvent IsProcessStillRunning = new ManualResetEvent(false);
        public ManualResetEvent IsProcessStillRunning = new ManualResetEvent(false);
        #endregion
        //#####################################################################################################################
        #region private event System.EventHandler evh_ProcessHadBeenFinished;
        private event EventHandler evh_ProcessHadBeenFinished;
        #endregion
        //#####################################################################################################################
        #region public ProgrammErrors StartProcessInBackground()
        public ProgrammErrors StartProcessInBackground(short param_i16_Address, EBTransmitFunktion param_EBTC_TransmitCode, bool param_b_ReadStatusCodeImmedeately, bool param_b_ReadIDNumberBeforeStartingAction) 
        {
            // The arguments are stored before the checks. Of these, only _i16_Address takes part
            // in the start test below.
            this._b_ReadStatusCodeImmediately = param_b_ReadStatusCodeImmedeately;
            this._b_ReadIDNumberBeforeStartingAction = param_b_ReadIDNumberBeforeStartingAction;
            this._i16_Address = param_i16_Address;

            // Example: COM 2, baud 9600, converter 0 and address 5 start the worker. The same
            // settings with address -1 return EinstellungenNichtGesetztGeräteAdresse.
            if (this._i16_PegelWandler > -1 && this._i16_ComPort > 0 && this._i16_BaudRate >= 4800 && param_i16_Address >= 0)
            {
                
                //BackgroundWorkerBool signalisieren
                this._b_ProcessRunning = true;
                this._b_ProcessFinished = false;
                this.ErrorCode = 0;
                // Reset before RunWorkerAsync, so a waiter does not see the signal left by the
                // previous run.
                this.IsProcessStillRunning.Reset();

                //BackgroundWorkerStarten
                this.bgw.RunWorkerAsync();
                return ProgrammErrors.OK;
            }
            else
            {
                // The checks run in the order port, converter, baud rate, address, and only the
                // first failing setting is reported.
                if (this._i16_ComPort < 1)
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztComPort;
                else if (this._i16_PegelWandler < 0)
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztPegelWandler;
                else if (this._i16_BaudRate < 4800)
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztBaudRate;
                else if (this._i16_Address < 0)
                    return ProgrammErrors.EinstellungenNichtGesetztGeräteAdresse;
                else
                {
                    this._b_ProcessRunning = false;
                    this._b_ProcessFinished = true;
                    return ProgrammErrors.BackgroundTaskKonnteNichtGestartetWerden;
                }
            }
        }
        #endregion
        //#####################################################################################################################
        #region private System.ComponentModel.BackgroundWorker bgw;
        private System.ComponentModel.BackgroundWorker bgw;
        #endregion
        //#####################################################################################################################
        #region private short _i16_ComPort = -1;
        private short _i16_ComPort = -1;
        #endregion
        //#####################################################################################################################
        #region private bool _b_ReadStatusCodeImmediately = false;
        private bool _b_ReadStatusCodeImmediately = false;
        #endregion
        //#####################################################################################################################
        #region private bool _b_ReadIDNumberBeforeStartingAction = false;
        private bool _b_ReadIDNumberBeforeStartingAction = false;
        #endregion
        //#####################################################################################################################
        #region private short _i16_BaudRate = -1;
        private short _i16_BaudRate = -1;
        #endregion
        //#####################################################################################################################
        #region private short _i16_PegelWandler = -1;
        private short _i16_PegelWandler = -1;
        #endregion
        //#####################################################################################################################
        #region private short _i16_Address = -1;
        private short _i16_Address = -1;
        #endregion
        //#####################################################################################################################
        #region private int _i32_IDNumber = 0;
        private  int _i32_IDNumber = 0;
        #endregion
        //#####################################################################################################################
        #region private int _i32_AdditionalDelay = 0;
        private int _i32_AdditionalDelay = 0;
        #endregion
        //#####################################################################################################################
        #region private ushort _i16_StausCode = 0;
        private ushort _i16_StausCode = 0;
        #endregion
        //#####################################################################################################################
        #region public short ErrorCode = 0;
        public short ErrorCode = 0;
        #endregion
        //#####################################################################################################################
        #region private bool _b_ProcessFinished = false;
        private bool _b_ProcessFinished = false;
        #endregion
        //#####################################################################################################################
        #region private bool _b_ProcessRunning = false;
        private bool _b_ProcessRunning = false;
        #endregion
        //#####################################################################################################################
        #region private TimeSpan _ts_TotalTime;
        private TimeSpan _ts_TotalTime;
        #endregion
        private TimeSpan _ts_TransmitTime;
        //#####################################################################################################################
        #region private DateTime _dt_Time;
        private DateTime _dt_Time;
        #endregion
        //#####################################################################################################################
        #region public EBSysInitInBackground()
        public EBSysInitInBackground()
        {
            // The worker is built first; the private finished event then forwards to
            // evh_ProcessFinished.
            this.InitializeComponents();
            //Wenn Prozess beendet wurde, wird evh_ProcessFinished ausgelöst
            this.evh_ProcessHadBeenFinished += new EventHandler(EBSysInitInBackground_evh_ProcessHadBeenFinished);
        }
        #endregion
        #region private void EBSysInitInBackground_evh_ProcessHadBeenFinished(object sender, EventArgs e)
        /// <summary>
        /// Replaces the result that arrived as sender with this instance, so subscribers read the
        /// outcome from ErrorCode and the properties.
        /// </summary>
        private void EBSysInitInBackground_evh_ProcessHadBeenFinished(object sender, EventArgs e)
        {
            RaiseEvent(this.evh_ProcessFinished, this);
        }
        #endregion
        //#####################################################################################################################
        #region private void InitializeComponents()
        private void InitializeComponents()
        {
            
            // Initialise Background Worker
            this.InitializeBackgroundWorker();
            // These go back to -1, so a fresh instance fails StartProcessInBackground until
            // PortSettings has been called.
            this._b_ProcessFinished = false;
            this._b_ProcessRunning = false;
            this._i16_ComPort = -1;
            this._i16_BaudRate = -1;
            this._i16_PegelWandler = -1;
            this._i16_Address = -1;
        }
        #endregion
        //#####################################################################################################################
        #region private void InitializeBackgroundWorker()
        private void InitializeBackgroundWorker()
        {

            bgw = new System.ComponentModel.BackgroundWorker();

            bgw.WorkerReportsProgress = true;
            bgw.WorkerSupportsCancellation = true;
            bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DoWork);
            bgw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.ProgressChanged);
            bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.RunWorkerCompleted);
        }
        #endregion
        //#####################################################################################################################
        #region private void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        private void RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled == true)//just in case we cancel
            {
                
            }
            else//DoWorkout 
            {
                
            }

            // Result is a boxed short when it was set, or null when OpenCom failed; the null test
            // covers that case.
            if (e.Result != null)
            {
                if ((short)e.Result < 0)
                {
                }
            }

            // The flags change before the event is raised, so handlers already see the run as
            // finished.
            this._b_ProcessRunning = false;
            this._b_ProcessFinished = true;
            // The status goes to the private event as sender, but that event's handler raises
            // evh_ProcessFinished with this instance instead.
            RaiseEvent(this.evh_ProcessHadBeenFinished, e.Result);
        }
        #endregion
        //#####################################################################################################################
        #region private void ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        private void ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            
        }
        #endregion
        //#####################################################################################################################
        #region private void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        private void DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            
            DateTime StartTime = DateTime.UtcNow;
            try 
            {
                // The stored baud rate and converter type are used here. ErrorCode first holds the
                // OpenCom code.
                this.ErrorCode = Functions.OpenCom(this._i16_ComPort, this._i16_BaudRate, this._i16_PegelWandler);

                // The delay is set only when it is positive. It is set before the OpenCom result
                // is checked.
                if (this._i32_AdditionalDelay > 0)
                {
                    Functions.SetAdditionalDelayTime(this._i32_AdditionalDelay);
                }
                
                if (this.ErrorCode >= 0)
                {
                    // The try/finally detaches the forwarder even if Sysinit throws, so a later
                    // search elsewhere is not also reported through this instance.
                    Functions.evh_FoundModule += new EventHandler(Functions_evh_FoundModule);
                    try
                    {
                        // ErrorCode now holds the Sysinit return, which replaces the OpenCom code.
                        this.ErrorCode = Functions.Sysinit(255);
                    }
                    finally
                    {
                        Functions.evh_FoundModule -= new EventHandler(Functions_evh_FoundModule);
                    }
                    // A result that is not negative becomes the worker result, and the port is
                    // left open; nothing in this class closes it afterwards. A negative result is
                    // stored too, and the port is closed.
                    if (this.ErrorCode >= 0)
                    {
                        e.Result = this.ErrorCode;
                    }
                    else
                    {
                        e.Result = this.ErrorCode;
                        Functions.CloseCom(this._i16_ComPort);
                    }
                }
                else
                {
                    // OpenCom failed: e.Result is never set and stays null, and StartTime is kept
                    // for the Time property.
                    this._dt_Time = StartTime;
                }
            }
            catch
            {

                // Any exception becomes -47, with StartTime kept for the Time property.
                this.ErrorCode = -47;
                this._dt_Time = StartTime;
                e.Result = this.ErrorCode;
            }
            // TotalTime is measured on every path. The wait handle is set afterwards, while still
            // inside DoWork.
            this._ts_TotalTime = DateTime.UtcNow - StartTime;
            this.IsProcessStillRunning.Set();
        }
        #endregion
        #endregion

        #region Properties
        //#####################################################################################################################
        #region public bool ProcessFinished
        public bool ProcessFinished 
        {
            get 
            {
                return this._b_ProcessFinished;
            }
        }
        #endregion
        //#####################################################################################################################
        #region public bool ProcessRunning
        public bool ProcessRunning
        {
            get
            {
                return this._b_ProcessRunning;
            }
        }
        #endregion
        //#####################################################################################################################
        #region public TimeSpan TransmitTime
        public TimeSpan TransmitTime
        {
            get
            {
                return this._ts_TransmitTime;
            }
        }
        #endregion
        //#####################################################################################################################
        #region public TimeSpan TotalTime
        public TimeSpan TotalTime
        {
            get
            {
                return this._ts_TotalTime;
            }
        }
        #endregion
        //#####################################################################################################################
        #region public void PortSettings()
        public void PortSettings(short param_i16_ComPortNumber, short param_i16_BaudRate, short param_i16_ConverterType)
        {
            // This overload forwards 0 as the delay, which DoWork treats as no extra delay.
            PortSettings(param_i16_ComPortNumber, param_i16_BaudRate, param_i16_ConverterType, 0);
        }
        #endregion
        public void PortSettings(short param_i16_ComPortNumber, short param_i16_BaudRate, short param_i16_ConverterType, int param_i32_AdditionalDelay)
        {
            // Only stores the values. Nothing is checked until StartProcessInBackground is called.
            this._i16_BaudRate = param_i16_BaudRate;
            this._i16_ComPort = param_i16_ComPortNumber;
            this._i16_PegelWandler = param_i16_ConverterType;
            this._i32_AdditionalDelay = param_i32_AdditionalDelay;
        }
        //#####################################################################################################################
        #region public short ComPort
        public short ComPort
        {
            get
            {
                return this._i16_ComPort;
            }
        }
        #endregion
        //#####################################################################################################################
        #region public DateTime Time
        public DateTime Time
        {
            get
            {
                // Holds the StartTime of a run that failed to open the port or threw, and is
                // unchanged by successful runs.
                return this._dt_Time;
            }
        }
        #endregion


        #endregion

    }
}
