/*
 * Tests a COM port in the background by calling the native EBOpenCom of EASYB32E.dll with the
 * given port and the fixed arguments 4800 and 6, then closing the port again.
 * StartProcessInBackground stores the port number and starts DoWork. EBOpenCom's return value
 * becomes the worker result. RunWorkerCompleted raises evh_ProcessFinished with that short as
 * sender, or with null if DoWork threw.
 */
using System;
using System.Runtime.InteropServices;
using static EASYBUSFunctions.ErrorReport;
using System.IO;
namespace EASYBUSFunctions
{
    public class OpenComPortInBackground
    {
        #region Konstructor
        //#####################################################################################################################
        #region public event System.EventHandler evh_ProcessFinished;
        public event EventHandler evh_ProcessFinished;
        #endregion
        //#####################################################################################################################
        #region private void RaiseEvent(EventHandler param_evh_Handler, object param_obj_Sender)
        private void RaiseEvent(EventHandler param_evh_Handler, object param_obj_Sender)
        {
            // Copying to a local before the null test keeps the call from seeing a handler list
            // emptied in between. Handlers receive null as EventArgs.
            EventHandler handler = param_evh_Handler;
            if (handler != null)
            {
                handler(param_obj_Sender, null);
            }
        }
        #endregion
        //#####################################################################################################################
        #region public ProgrammErrors StartProcessInBackground()
        public ProgrammErrors StartProcessInBackground(short param_i16_ComPortNumber) 
        {
        
            //BackgroundWorkerBool signalisieren
            this._b_ProcessRunning = true;
            // No argument is checked, so any port number is passed on to EBOpenCom. RunWorkerAsync
            // throws InvalidOperationException if the previous check is still running.
            this._b_ProcessFinished = false;
            this.ComPortNumber = param_i16_ComPortNumber;

            //BackgroundWorkerStarten
            this.bgw.RunWorkerAsync();
            return ProgrammErrors.OK;
        }
        #endregion
        //#####################################################################################################################
        #region private System.ComponentModel.BackgroundWorker bgw;
        private System.ComponentModel.BackgroundWorker bgw;
        #endregion
        //#####################################################################################################################
        #region private short ComPortNumber;
        private short ComPortNumber;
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
        #region public OpenComPortInBackground()
        public OpenComPortInBackground()
        {
            
            this.InitializeComponents();
        }
        #endregion
        //#####################################################################################################################
        #region private void InitializeComponents()
        private void InitializeComponents()
        {

            // Initialise Background Worker
            this.InitializeBackgroundWorker();
            this._b_ProcessFinished = false;
            this._b_ProcessRunning = false;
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

            // Reading e.Result while e.Error is set throws, so this guard turns an exception or a
            // cancellation into a null result.
            object result = (e.Error == null && !e.Cancelled) ? e.Result : null;
            if (result != null)
            {
                
            }

            // The flags are updated before the event is raised, so subscribers already see
            // ProcessFinished true.
            this._b_ProcessRunning = false;
            this._b_ProcessFinished = true;
            RaiseEvent(this.evh_ProcessFinished, result);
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
            try 
            {

                // EBOpenCom's return code, held in _i16_PegelWandler, becomes the result. The port
                // is closed right after, so it is not left open by a check.
                short _i16_PegelWandler = EBOpenCom(this.ComPortNumber, 4800, 6);
                EBCloseCom();
                e.Result=_i16_PegelWandler;
                EBCloseCom();

            }
            catch(Exception exc)
            {
                // On failure the port is closed, the error is logged with DoWork as frame 0, and a
                // wrapping exception is thrown. The worker stores it in e.Error, which makes
                // RunWorkerCompleted pass null as sender.
                EBCloseCom();
                e.Result = null;

                // get call stack
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                // write to error log
                string strMethode;
                strMethode = "Function: " + stackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + stackTrace.GetFrame(0).GetFileName() + " in Line: " + stackTrace.GetFrame(0).GetFileLineNumber().ToString();

                ErrorLogging.EventLogging.WriteEventLog
                    (
                        strMethode + " failed...\n",
                        System.Reflection.Assembly.GetExecutingAssembly(),
                        exc,
                        System.Diagnostics.EventLogEntryType.Error
                    );

                // deliver exception
                throw new Exception(strMethode + " failed...\n" + System.Reflection.Assembly.GetExecutingAssembly().FullName.ToString(), exc);
                
            }



        }
        #endregion
        //#####################################################################################################################
        #region [DllImport("EASYB32E.dll", EntryPoint = "EBOpenCom")]
        [DllImport("EASYB32E.dll", EntryPoint = "EBOpenCom")]
        private static extern short EBOpenCom(short _i16_ComPortNumber, short _i16_BaudRate, short _i16_PegelWandlerTyp);
        #endregion
        //#####################################################################################################################
        #region [DllImport("EASYB32E.dll", EntryPoint = "EBCloseCom")]
        [DllImport("EASYB32E.dll", EntryPoint = "EBCloseCom")]
        private static extern short EBCloseCom();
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
        #endregion
        
    }
}
