/*
 * Lists the COM ports reported by the native SearchForComPorts of EASYB32E.dll, on a
 * BackgroundWorker. StartProcessInBackground sets the flags and starts DoWork, which calls the
 * managed SearchForComPorts wrapper. The wrapper lends a pinned 1024-entry buffer to the native
 * call and copies as many entries as the native side reports into ComPortArray. RunWorkerCompleted
 * then raises evh_ProcessFinished with that array as sender, or with null after an exception, and
 * AvailableComPorts returns the same array.
 */
using System;
using System.Runtime.InteropServices;
using static EASYBUSFunctions.ErrorReport;
using System.IO;
namespace EASYBUSFunctions
{
    public class SearchComPortsInBackground
    {
        #region Konstructor,
        //#####################################################################################################################
        #region public event System.EventHandler evh_ProcessFinished;
        public event EventHandler evh_ProcessFinished;
        #endregion
        //#####################################################################################################################
        #region private void RaiseEvent(EventHandler param_evh_Handler, object param_obj_Sender)
        private void RaiseEvent(EventHandler param_evh_Handler, object param_obj_Sender)
        {
            // The handler is copied to a local before the test, so the call cannot hit a list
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
        public ProgrammErrors StartProcessInBackground() 
        {
        
            //BackgroundWorkerBool signalisieren
            this._b_ProcessRunning = true;
            // There is nothing to validate here. RunWorkerAsync throws InvalidOperationException
            // if a search is still running.
            this._b_ProcessFinished = false;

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
        #region private bool _b_ProcessFinished = false;
        private bool _b_ProcessFinished = false;
        #endregion
        //#####################################################################################################################
        #region private bool _b_ProcessRunning = false;
        private bool _b_ProcessRunning = false;
        #endregion
        //#####################################################################################################################
        #region private short[] ComPortArray;
        private short[] ComPortArray;
        #endregion
        //#####################################################################################################################
        #region public SearchComPortsInBackground()
        public SearchComPortsInBackground()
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

            // All three callbacks are bound once. The search itself runs on a pool thread inside
            // DoWork.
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

            // Reading e.Result while e.Error is set throws, so an exception or a cancellation
            // yields null here instead.
            object result = (e.Error == null && !e.Cancelled) ? e.Result : null;
            if (result != null)
            {
                
            }

            this._b_ProcessRunning = false;
            this._b_ProcessFinished = true;
            // Subscribers get the short[] as sender. An empty array means the native side reported
            // no ports; null means the search threw.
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

                // On return, ArrayLength holds the number of entries copied into the array.
                short ArrayLength = 512;

                // The out argument is the ComPortArray field itself, so AvailableComPorts returns
                // this result once DoWork has finished.
                this.SearchForComPorts(out  ComPortArray, ref ArrayLength);
                e.Result = ComPortArray; 

            }
            catch (Exception exc)
            {
                // get call stack
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                // write to error log
                string strMethode;
                // An exception from the wrapper has already been logged there, so it is logged a
                // second time here, with DoWork as frame 0, before being wrapped again. The worker
                // then stores it in e.Error.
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
        #region private unsafe short SearchForComPorts(out short[] ComPortArray, ref short ArrayLength)
        private unsafe short SearchForComPorts(out short[] ComPortArray, ref short ArrayLength)
        {
            try
            {
                // The length starts at -1, so if the native call leaves it unchanged, the clamp
                // below produces an empty array.
                short _i16_ErrorCode = -1;
                const int ARRAY_MAX_LENGTH = 1024;
                // A fixed 1024-entry scratch buffer that the native call writes into through a
                // pointer.
                short[] _temp_ComPortArray = new short[ARRAY_MAX_LENGTH];
                short ComPortArrayLength = -1;
                
                // fixed pins the buffer so the garbage collector cannot move it while native code
                // writes through the pointer. The pin lasts only for the block.
                fixed (short* _p_i16_ArrayScratch = &_temp_ComPortArray[0])
                {
                   // Pointer arguments make the compiler choose the extern overload rather than
                   // this wrapper.
                   _i16_ErrorCode = SearchForComPorts(_p_i16_ArrayScratch, &ComPortArrayLength); 
                }

                // A negative count is treated as 0. Example: if the native side writes 3, 4 and 9
                // with count 3, the result is a new short[3] holding 3, 4 and 9.
                if (ComPortArrayLength < 0)
                    ComPortArrayLength = 0;
                ComPortArray = new short[ComPortArrayLength];
                // A count above 1024 makes Array.Copy throw ArgumentException, which the catch
                // below logs and rethrows.
                Array.Copy(_temp_ComPortArray, 0, ComPortArray, 0, ComPortArrayLength);
                
                ArrayLength = ComPortArrayLength;
                return _i16_ErrorCode;
            }

            catch (Exception exc)
            {
                // get call stack
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);

                // write to error log
                string strMethode;
                // Frame 0 here is this wrapper; the exception's own origin is carried in exc.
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
        #region [DllImport("EASYB32E.dll", EntryPoint = "SearchForComPorts")]
        [DllImport("EASYB32E.dll", EntryPoint = "SearchForComPorts")]
        static extern unsafe short SearchForComPorts(short* ComPortArray, short* ArrayLength);

        #endregion
        //#####################################################################################################################
        
        #endregion
        //#####################################################################################################################

        #region Properties
        //#####################################################################################################################
        #region public short[] AvailableComPorts;
        public short[] AvailableComPorts
        {
            get
            {
                // Null until a search first assigns the field through the out argument.
                return this.ComPortArray;
            }
        }
        #endregion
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
