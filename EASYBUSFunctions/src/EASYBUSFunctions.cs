/*
 * Wraps the EASYBUS serial-bus driver DLL in three classes. Each class runs bus exchanges on its
 * own BackgroundWorker and reports the end of a run through a public evh_ProcessFinished event.
 * The caller first stores port values with PortSettings, then starts a run. DoWork opens the port,
 * issues transmit calls whose replies land in fields, and closes the port again.
 * RunWorkerCompleted then sets the running and finished flags and raises a private event, which a
 * handler subscribed in the constructor forwards to the public one. Results are read afterwards
 * from public fields and properties.
 */
using System;                                       // Zuordnung für EventArgs
using System.IO.Ports;                              // Zuordnung für Funktionen zur Nutzung der Schnittstelle
using System.Text;                                  // Zuordnung für Funktionen Convert für Datenformat Umwandlung
using System.Windows.Forms;
using System.Runtime.InteropServices;               // Zuordnung für Dll Import
using System.ComponentModel;                        // Zuordnung für Backgrundworker
using System.Xml.Serialization;
using EASYBUSCommands;
using static EASYBUSFunctions.ErrorReport;

namespace EASYBUSFunctions
{
    /// <summary>
    /// Reads display kind, unit, decimal point position, both alarm limits, alarm delay and
    /// identification from one bus address in a single background run, calling the DLL imports
    /// directly. The public result fields below are filled only up to the first call that returns a
    /// negative code.
    /// </summary>
    public class GetModuleProperties
    {
        /// <summary>
        /// Created once in the constructor and reused for every run;
        /// BackgroundWorker.RunWorkerAsync throws InvalidOperationException if it is started again
        /// while still busy.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgw;
        private bool   _b_ReadStatusCodeImmediately          = false;
        private bool   _b_ReadIDNumberBeforeStartingAction   = false;
        private bool   _b_ProcessFinished;
        private bool   _b_ProcessRunning;
        private short  _i16_ComPort;
        private short  _i16_BaudRate;
        private short  _i16_PegelWandler;
        private short  _i16_Address;
        private int    _i32_IDNumber            = -1;
        private System.TimeSpan _ts_TotalTime;
        private System.TimeSpan _ts_TransmitTime;

        /// <summary>
        /// _i16_Priority, _dbl_FloatValue and _i32_IntegerValue are passed by reference to every
        /// EBTransmit call in DoWork, so each call receives whatever the previous call left in
        /// them.
        /// </summary>
        private short  _i16_Priority            = 0;
        private double _dbl_FloatValue          = 0.0;
        private int    _i32_IntegerValue        = 0;
        private DateTime _dt_Time;

        private ushort _i16_StausCode           = 0  ;

        public event EventHandler evh_ProcessFinished;
        private event EventHandler evh_ProcessHadBeenFinished;
        /// <summary>
        /// Reset just before the worker starts and Set as the last step of DoWork, so WaitOne
        /// returns once the worker body has ended, which can be before RunWorkerCompleted has run.
        /// </summary>
        public System.Threading.ManualResetEvent IsProcessStillRunning  = new System.Threading.ManualResetEvent(false);      // IsProcessStillRunning.WaitOne(-1); zum Warten auf beendung des Prozeß Threads wird genutzt um in z.B. 
                                                                                                                            // RunWorkerCompletede auf Beendung seines laufenden Prozesses zu Warten

        public short    ErrorCode               = 0       ;

        /// <summary>
        /// Integer replies are cast to short. In the default unchecked context a reply of 70000
        /// becomes 4464.
        /// </summary>
        public short      DisplayMeasuringKind;
        public short      DisplayUnit;
        public short      DisplayDecimalpointPosition;
        public double     MinAlarm;
        public double     MaxAlarm;
        public short      AlarmDelay;
        public string     Identification;

        /// <summary>
        /// Each DoWork treats a negative return from these functions as failure and keeps it as the
        /// error code.
        /// </summary>
        [DllImport("EASYB32E.dll", EntryPoint = "EBOpenCom")]
        private static extern short EBOpenCom(short _i16_ComPortNumber, short _i16_BaudRate, short _i16_PegelWandlerTyp);
        [DllImport("EASYB32E.dll", EntryPoint = "EBCloseCom")]
        private static extern short EBCloseCom();
        [DllImport("EASYB32E.dll", EntryPoint = "GetAdditionalDelay")]
        private static extern int GetAdditionalDelay();
        [DllImport("EASYB32E.dll", EntryPoint = "SetAdditionalDelay")]
        private static extern int SetAdditionalDelay(int _i32_AdditionalDelay);
        [DllImport("EASYB32E.dll", EntryPoint = "EBTransmit")]
        private static extern unsafe short EBTransmit(short _i16_Address, short _i16_CallingCode, short* _i16ptr_Priority, double* _dblptr_Float, int* _i32ptr_Integer);
        [DllImport("EASYB32E.dll", EntryPoint = "EBTransmitString")]
        private static extern unsafe short EBTransmitString(short adr, short code, short* priority, byte* String, short* Stringlaenge);

        /// <summary>
        /// The worker is wired up first, then the private completion event is chained to the
        /// forwarding handler, so a public subscriber is reached without touching the worker
        /// events.
        /// </summary>
        public GetModuleProperties()
        {
            InitializeComponents();
            evh_ProcessHadBeenFinished += new EventHandler(GetModuleProperties_evh_ProcessHadBeenFinished);
        }
        // Zur Gewährleistung externer Hinzufügung abonnierten Methoden
        //---------------------------------------------------------------------------------------------
        private void GetModuleProperties_evh_ProcessHadBeenFinished(object sender, EventArgs e)
        {
            // Forwards the private event with this instance as sender and null EventArgs, so
            // subscribers read results from the instance.
            RaiseEvent(evh_ProcessFinished, this);
        }
        //---------------------------------------------------------------------------------------------
        private void InitializeComponents() 
        {
            InitializeBackgroundWorker();
            _b_ProcessFinished          = false;
            _b_ProcessRunning           = false;
            // -1 marks port values as unset; StartProcessInBackground refuses to start until
            // PortSettings has replaced them.
            _i16_ComPort                = -1;
            _i16_BaudRate               = -1;
            _i16_PegelWandler           = -1;
            _i16_Address                = -1;
        }

        private void InitializeBackgroundWorker()
        {
            bgw                         = new BackgroundWorker();
            // Must stay true because EBTransmit and DoWork call ReportProgress, which throws
            // InvalidOperationException when progress reporting is off.
            bgw.WorkerReportsProgress   = true;             
            bgw.WorkerSupportsCancellation = true;          
            bgw.DoWork                 += new DoWorkEventHandler(DoWork);
            bgw.ProgressChanged        += new ProgressChangedEventHandler(ProgressChanged);
            bgw.RunWorkerCompleted     += new RunWorkerCompletedEventHandler(RunWorkerCompleted);           
        }

        // Wird ausgeführt bei Beendigung des Hintergundprozess
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // BackgroundWorker runs this on the synchronization context that started the worker
            // (the UI thread when started from a form), so the flags change and the event is
            // raised on that thread.
            _b_ProcessRunning = false;
            _b_ProcessFinished = true;
            RaiseEvent(evh_ProcessHadBeenFinished, this);
        }
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }
        // Datenabfrage im Hintergrund 
        private void DoWork(object sender,DoWorkEventArgs e)
        { // e.result muß in funktion gesetzt werden
            // Start time for TotalTime and, after an exception, for _dt_Time.
            DateTime StartTimeOfProcess = System.DateTime.UtcNow;

            try 
            {
                // Every later step runs only while ErrorCode is non-negative. The first failing
                // call therefore stops the chain, its code stays in ErrorCode, and the result
                // fields after it keep their values from an earlier run.
                ErrorCode = EBOpenCom(_i16_ComPort, _i16_BaudRate, _i16_PegelWandler);           // Öffnen der Schnittstelle

                if (ErrorCode >= 0)
                {
                    // The enum transmit code and the ref arguments select the managed EBTransmit
                    // wrapper below rather than the pointer-based import.
                    ErrorCode = EBTransmit(_i16_Address, EBTransmitFunktion.Displayart_Lesen, ref _i16_Priority, ref _dbl_FloatValue, ref _i32_IntegerValue);
                    if (ErrorCode >= 0)
                    {
                        DisplayMeasuringKind = (short)_i32_IntegerValue;
                        ErrorCode = EBTransmit(_i16_Address, EBTransmitFunktion.Einheitenart_Lesen, ref _i16_Priority, ref _dbl_FloatValue, ref _i32_IntegerValue);
                    }
                    if (ErrorCode >= 0)
                    {
                        DisplayUnit = (short)_i32_IntegerValue;
                        ErrorCode = EBTransmit(_i16_Address, EBTransmitFunktion.Dezimalpunkt_Lesen, ref _i16_Priority, ref _dbl_FloatValue, ref _i32_IntegerValue);
                    }
                    if (ErrorCode >= 0)
                    {
                        DisplayDecimalpointPosition = (short)_i32_IntegerValue;
                        ErrorCode = EBTransmit(_i16_Address, EBTransmitFunktion.Tiefen_Grenzwert_Lesen, ref _i16_Priority, ref _dbl_FloatValue, ref _i32_IntegerValue);
                    }
                    if (ErrorCode >= 0)
                    {
                        // The alarm limits come from the float slot of the reply, unlike the
                        // integer values above.
                        MinAlarm = _dbl_FloatValue;
                        ErrorCode = EBTransmit(_i16_Address, EBTransmitFunktion.Hohen_Grenzwert_lesen, ref _i16_Priority, ref _dbl_FloatValue, ref _i32_IntegerValue);
                    }
                    if (ErrorCode >= 0)
                    {
                        MaxAlarm = _dbl_FloatValue;
                        ErrorCode = EBTransmit(_i16_Address, EBTransmitFunktion.Grenzwert_Verzoegerung_Lesen, ref _i16_Priority, ref _dbl_FloatValue, ref _i32_IntegerValue);
                    }
                    if (ErrorCode >= 0)
                    {
                        AlarmDelay = (short)_i32_IntegerValue;
                        // These are only starting values; for the identification code the wrapper
                        // overwrites the length with 1024, so 255 is never sent.
                        string s = "";
                        short i = 255;
                        // The wrapper returns 0 with decoded text when the DLL returned a positive
                        // value. A DLL return of 0 yields 0 with s set to null, so Identification
                        // becomes null.
                        ErrorCode = EBTransmitString(_i16_Address, EBTransmitStringFunktion.Kennung_Lesen, ref _i16_Priority, ref s, ref i);
                        if (ErrorCode >= 0)
                            Identification = s;
                    }
                }
            }
            catch
            {
                // Any exception from the chain becomes the fixed code -47, and that code is stored
                // in e.Result directly.
                ErrorCode = -47;
                _dt_Time = StartTimeOfProcess;
                e.Result = ErrorCode;
            }

            // The port is closed after the try/catch on every path, including a failed open or an
            // exception. The close result replaces ErrorCode only when no error occurred earlier:
            // a transmit returning -5 followed by a close returning 0 leaves ErrorCode at -5.
            short i16CloseRetVal = EBCloseCom();
            if (ErrorCode >= 0)
                ErrorCode = i16CloseRetVal;

            // e.Result is set only for a negative code and is otherwise left null;
            // RunWorkerCompleted does not read it.
            if (ErrorCode < 0)
                e.Result = ErrorCode;

            _ts_TotalTime = System.DateTime.UtcNow - StartTimeOfProcess;

            // Reports 100 percent with the COM port as user state; the ProgressChanged handler in
            // this class does nothing with it.
            bgw.ReportProgress(100, new object[] { _i16_ComPort });

            // Set after TotalTime is stored, so a thread waiting on IsProcessStillRunning sees the
            // final timing and result fields.
            IsProcessStillRunning.Set();
        }
        private void RaiseEvent(EventHandler e, object o)
        {
            EventHandler handler = e;
            if (handler != null)
                handler(o, null);
        }
        // Start des Hintergrundprozess
        public ProgrammErrors StartProcessInBackground(short param_i16_Address)
        {
            // A run needs a converter type of at least 0, a COM port of at least 1 and a baud rate
            // of at least 4800. The first failing check, in the order port, converter, baud, picks
            // the returned error: port 0 with baud 2400 returns the COM port error.
            if (_i16_PegelWandler <= -1 || _i16_ComPort <= 0 || _i16_BaudRate < 4800 )
            {
                if(_i16_ComPort < 1)
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztComPort;
                if(_i16_PegelWandler < 0)
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztPegelWandler;
                if (_i16_BaudRate < 4800)
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztBaudRate;
            }
            else
            {
                 // The address is stored before the worker starts because DoWork reads it on the
                 // worker thread.
                 _i16_Address = param_i16_Address;  
                _b_ProcessRunning = true;
                _b_ProcessFinished = false;
                ErrorCode = 0;
                // Reset before RunWorkerAsync so a waiter cannot pass on the Set left over from
                // the previous run.
                IsProcessStillRunning.Reset();
                bgw.RunWorkerAsync();
                return ProgrammErrors.OK;
            }
            
            _b_ProcessRunning = false;
            _b_ProcessFinished = true;
            return ProgrammErrors.BackgroundTaskKonnteNichtGestartetWerden;
            
        }
        /// <summary>
        /// Builds a byte buffer from the transmit code and caller string, pins it with priority and
        /// length, calls the string import, and decodes the buffer back into StringToTransmit on a
        /// positive result.
        /// </summary>
        private unsafe short EBTransmitString(short Address, EBTransmitStringFunktion TransmitCode, ref short Priority, ref string StringToTransmit, ref short StringLength)                           
        {
            short i16RetVal = -1;            
                        
            byte[] bya_DataToTransmit;
            if(TransmitCode == EBTransmitStringFunktion.Kennung_Lesen)
            {
                // For the identification read, the buffer and the length handed to the DLL are
                // 1024 bytes, whatever length the caller passed.
                StringLength = 1024;
                bya_DataToTransmit = new byte[StringLength];
            }
            else
            {
                // For other codes, a length below 1 is raised to 1 and the buffer holds a single
                // zero byte.
                if (StringLength < 1)
                {
                    StringLength = 1;
                    bya_DataToTransmit = new byte[StringLength];
                    bya_DataToTransmit[0] = 0x00;
                }
                else
                {
                    bya_DataToTransmit = new byte[StringLength];
                    // Copies StringLength - 1 characters and leaves the last byte zero: "AB" with
                    // length 3 gives 0x41, 0x42, 0x00. Convert.ToByte throws OverflowException for
                    // characters above U+00FF, and Substring throws if the string is shorter than
                    // StringLength - 1.
                    for (short i = 0; i < StringLength - 1; i++)
                    {
                        bya_DataToTransmit[i] = Convert.ToByte(Convert.ToChar(StringToTransmit.Substring(i, 1)));
                    }
                }
            }
            // Pinning keeps the garbage collector from moving these values during the native call.
            // The DLL can write through the pointers, and those writes reach the caller's ref
            // variables.
            fixed(short* Prio = &Priority)
            fixed(short* StrLength = &StringLength)
            fixed(byte* indata = &bya_DataToTransmit[0])
            { 
                i16RetVal = EBTransmitString(Address, (short)TransmitCode, Prio, indata, StrLength);
            
                UTF7Encoding mycoder = new UTF7Encoding();
                // Only a positive return is decoded; a return of 0 or below sets the string to
                // null.
                if (i16RetVal > 0)
                {
                    // The length comes from the array size, not from anything the DLL reports, and
                    // is capped at 17. The 1024-byte identification buffer therefore always
                    // decodes 17 bytes, while a 3-byte buffer decodes 3.
                    short shLength = (short)bya_DataToTransmit.GetLength(0);                // Länge bestimmen
                    if (shLength > 17)
                    {
                        shLength = 17;
                    }
                    StringToTransmit = mycoder.GetString(bya_DataToTransmit, 0, shLength);
                    // A positive DLL result is normalised to 0 before it is returned.
                    i16RetVal = 0;
                }
                else
                    StringToTransmit = null;
                
            }
            

            // A negative result is also written to the instance's ErrorCode, besides being
            // returned.
            if (i16RetVal < 0)
            {
                ErrorCode = i16RetVal;
            }

            return i16RetVal;
        
        }
        /// <summary>
        /// Reports progress 0 on each call. Convert.ToInt16 converts the enum's underlying value
        /// and throws OverflowException if that value lies outside the short range.
        /// </summary>
        private unsafe short EBTransmit(short Adresse, EBTransmitFunktion TransmitCode, ref short Priority, ref double FloatValue, ref int IntegerValue)
        {
            short i16RetVal = -1;

            bgw.ReportProgress(0);
            // Pinning the ref parameters lets the native function write straight into the caller's
            // fields, which is how DoWork receives the replies.
            fixed (short* FunkPrio = &Priority)
            fixed (double* dbl_FunkFloatValue = &FloatValue)
            fixed (int* i32_FunkIntegerValue = &IntegerValue)
            {
                i16RetVal = EBTransmit(Convert.ToInt16(Adresse), Convert.ToInt16(TransmitCode), FunkPrio, dbl_FunkFloatValue, i32_FunkIntegerValue);                      // Übertragung an FUnktionn               
            }
           return i16RetVal;
        }

        // ##### Eigenschaften

        public int AdditionalDelay
        {            
            get
            {
               // Not stored in this object: every get and set goes to the DLL.
               return GetAdditionalDelay();
            }
            set
            {
                SetAdditionalDelay(value);
            }
        }

        public bool ProcessFinished
        {
            get
            {
                return _b_ProcessFinished;
            }
        }

        public bool ProcessRunning
        {
            get
            {
                return _b_ProcessRunning;
            }
        }

         public TimeSpan TransmitTime
        {
            get
            {
                return _ts_TransmitTime;
            }
        }
        public TimeSpan TotalTime
        {
            get
            {
                return _ts_TotalTime;
            }
        }

        /// <summary>
        /// Returns the number of the COM port that is connected to the EASYBUS
        /// </summary>
        public short ComPort
        {
            get
            {
                return _i16_ComPort;
            }
        }
        public DateTime Time
        {
            get
            {
                return _dt_Time;
            }
        }
        public void PortSettings(short param_i16_ComPortNumber, short param_i16_BaudRate, short param_i16_ConverterType)
        {
            // The three-argument overload passes 0, so calling it also sets the DLL's additional
            // delay to 0.
            PortSettings(param_i16_ComPortNumber, param_i16_BaudRate, param_i16_ConverterType, 0);
        }
        public void PortSettings(short param_i16_ComPortNumber, short param_i16_BaudRate, short param_i16_ConverterType, int param_i32_AdditionalDelay)
        {
            // Values are only stored here and checked later by StartProcessInBackground; the
            // return value of SetAdditionalDelay is ignored.
            _i16_BaudRate = param_i16_BaudRate;
            _i16_ComPort = param_i16_ComPortNumber;
            _i16_PegelWandler = param_i16_ConverterType;
            SetAdditionalDelay(param_i32_AdditionalDelay);
        }
            
        
    }

    /// <summary>
    /// Methode um zu prüfen ob ein Gerät mit der Seriennummer im Bus vorhanden ist
    /// </summary>
    public class CheckModuleInBackground
    {
        /// <summary>
        /// One worker per instance, reused for every run.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgw;
        private bool   _b_ProcessFinished;
        private bool   _b_ProcessRunning;
        /// <summary>
        /// -23 is what ErrorCode returns before any run has stored a result.
        /// </summary>
        private short  _i16_ErrorCode           = -23;
        private short  _i16_ComPort             = -1;
        private short  _i16_BaudRate            = -1;
        private short  _i16_PegelWandler        = -1;
        /// <summary>
        /// 255 is the address used for the search-by-serial-number call. DoWork overwrites it with
        /// the address found, so StartProcessInBackground sets it back to 255 for each run.
        /// </summary>
        private short  _i16_Adresse             = -1;
        private int    _i32_SerienNummer        = 0 ;

        private double _dbl_FloatValue;
        private double _dbl_AnzeigeWert;
        private short  _i16_Priority;
        private short  _i16_DecimalPointPosition;
        private int    _i32_IntegerValue;
        /// <summary>
        /// Written only when DoWork reads the status word; otherwise it keeps its earlier value.
        /// </summary>
        private int    _i32_StatusCode;


        private DateTime _dt_ZeitpunktStart;
        private DateTime _dt_ZeitpunktEnde;
        private event EventHandler evh_ProcessHadBeenFinished;
        public event EventHandler evh_ProcessFinished;

        public CheckModuleInBackground()
        {
            InitializeComponents();
            evh_ProcessHadBeenFinished += new EventHandler(EBTransmitInBackground_evh_ProcessHadBeenFinished);
        }

        private void EBTransmitInBackground_evh_ProcessHadBeenFinished(object sender, EventArgs e)
        {
            // The public event's sender is an object array of six entries: serial number (int),
            // COM port (short), display value (double), status code (int), error code (short) and
            // duration (TimeSpan). EventArgs is null, so subscribers must cast by position.
            RaiseEvent(evh_ProcessFinished, new object[] { _i32_SerienNummer, _i16_ComPort, _dbl_AnzeigeWert, _i32_StatusCode, _i16_ErrorCode, ÜbertragungsDauer });            
        }

        /// <summary>
        /// Fehlercode der Abfrage
        /// </summary>
        public short ErrorCode
        {
            get
            {
                return _i16_ErrorCode;
            }
        }
        /// <summary>
        /// Anzeigewert des Fühlers
        /// </summary>
        public double AnzeigeWert
        {
            get
            {
                return _dbl_AnzeigeWert;
            }
        }
        /// <summary>
        /// Statuscode des Fühlers
        /// </summary>
        public int StatusCode
        {
            get
            {
                return _i32_StatusCode;
            }
        }
        /// <summary>
        /// Zeit die benötigt wird um auf den Fühler zugreifen zu können
        /// </summary>
        public TimeSpan ÜbertragungsDauer
        {
            get
            {
                // Spans from the start of DoWork to RunWorkerCompleted on the completion thread,
                // so it also includes the time taken to deliver the completion.
                return (_dt_ZeitpunktEnde - _dt_ZeitpunktStart);
            }
        }  
        private void InitializeComponents()
        {
            InitializeBackgroundWorker();           
            _b_ProcessFinished           = false;
            _b_ProcessRunning            = false;
            _i16_ComPort                 = -1;
            _i16_BaudRate                = -1;
            _i16_PegelWandler            = -1;
            // Starts at the search address, as StartProcessInBackground also does for each run.
            _i16_Adresse                 = 255;
        }

        private void InitializeBackgroundWorker()
        {
            bgw = new BackgroundWorker();
            bgw.WorkerReportsProgress   = true;
            bgw.WorkerSupportsCancellation = true;
            bgw.DoWork                 += new DoWorkEventHandler(DoWork);
            bgw.ProgressChanged        += new ProgressChangedEventHandler(ProgressChanged);
            bgw.RunWorkerCompleted     += new RunWorkerCompletedEventHandler(RunWorkerCompleted);
        }

        // Wird ausgeführt bei Beendigung des Hintergundprozess
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Messung Ende protokollieren
            _dt_ZeitpunktEnde = DateTime.UtcNow.ToUniversalTime();

            // Flags are updated before the event is raised, so handlers already see
            // ProcessFinished as true.
            _b_ProcessRunning = false;
            _b_ProcessFinished = true;
            // The worker result is passed as sender of the private event, but the forwarding
            // handler ignores it and builds its own array.
            RaiseEvent(evh_ProcessHadBeenFinished, (object)e.Result);
        }

        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        // Datenabfrage im Hintergrund 
        private void DoWork(object sender, DoWorkEventArgs e)
        { // e.result muß in funktion gesetzt werden
            // Holds the last call's return value; at the end, a negative value in it decides
            // _i16_ErrorCode.
            short i16RetVal = 0;
            _dt_ZeitpunktStart = DateTime.UtcNow;                                                           // Messung STart protokollieren
            try
            {
                
                // Uses the Functions helper class rather than DLL imports of its own.
                i16RetVal = Functions.OpenCom(_i16_ComPort, _i16_BaudRate, _i16_PegelWandler);           // Öffnen der Schnittstelle
                
                if(i16RetVal >=0)
                {
                    //Adresse vom Sensor ermitteln
                    _i32_IntegerValue = _i32_SerienNummer;                                                                                   
                    // The serial number is put in the integer slot as input, and on success the
                    // same slot carries the found address back.
                    i16RetVal = Functions.Transmit(_i16_Adresse, EBTransmitFunktion.Adresse_suchen_anhand_der_Seriennummer, ref _i16_Priority, ref _dbl_FloatValue, ref _i32_IntegerValue);
                    if (i16RetVal >= 0)
                    {
                        // Convert.ToInt16 throws OverflowException for a reply outside the short
                        // range, which the catch below turns into -67.
                        _i16_Adresse = Convert.ToInt16(_i32_IntegerValue);
                        _dbl_FloatValue  = 0.0;
                        _i32_IntegerValue = 0;
                        // Aktuellen Messwert vom Fühler einlesen
                        i16RetVal = Functions.Transmit(_i16_Adresse, EBTransmitFunktion.Aktueller_Mebwert_Lesen, ref _i16_Priority, ref _dbl_AnzeigeWert, ref _i32_IntegerValue);
                        
                        // The status word is read only when the value call left a non-zero
                        // priority; otherwise _i32_StatusCode keeps what it held before.
                        if (i16RetVal >= 0)
                        {                            
                            // Wenn Wert übermittelt kan statuscode ausgelesen werden
                            if (_i16_Priority != 0)
                            {
                                _dbl_FloatValue = 0.0;
                                _i32_IntegerValue = 0;
                                // The status word is written directly into _i32_StatusCode through
                                // the integer slot.
                                i16RetVal = Functions.Transmit(_i16_Adresse, EBTransmitFunktion.Statuswort, ref _i16_Priority, ref _dbl_FloatValue, ref _i32_StatusCode);
                            }                            
                        }
                    }
                    // Closed only when the open succeeded, and the close result becomes the error
                    // code. A negative earlier result then overrides it: a value read returning -3
                    // followed by a close returning 0 ends with -3.
                    _i16_ErrorCode = Functions.CloseCom(_i16_ComPort);
                }

                // After a failed open, this replaces whatever code remained from an earlier run.
                if (i16RetVal < 0)
                    _i16_ErrorCode = i16RetVal;
                
                // On this path e.Result always receives the final error code.
                e.Result = _i16_ErrorCode;
            }
            catch
            {
                // Any exception becomes the fixed code -67.
                _i16_ErrorCode = -67;
                e.Result = _i16_ErrorCode;
            }
        }

        private void RaiseEvent(EventHandler e, object o)
        {
            EventHandler handler = e;
            if (handler != null)
                handler(o, null);
        }
        #region Public-Members

        // Start des Hintergrundprozess
        public bool StartProcessInBackground(int in_i32_SerienNummer)
        {
            // Same port checks as the other classes, but the outcome is only a bool, and no
            // address is checked because the address comes from the serial search.
            if(_i16_PegelWandler <= -1 || _i16_ComPort <= 0 || _i16_BaudRate < 4800 )
            {
                _b_ProcessRunning = false;
                _b_ProcessFinished = true;
                return false;
            }
            else
            {            
                _b_ProcessRunning = true;
                _b_ProcessFinished = false;
                _i16_Adresse = 255;
                _i32_SerienNummer = in_i32_SerienNummer;                
                bgw.RunWorkerAsync();
                return true;
            }                        
        }
        /// <summary>
        /// Unlike the other classes, this does not touch the DLL's additional delay.
        /// </summary>
        public void PortSettings(short param_i16_ComPortNumber, short param_i16_BaudRate, short param_i16_ConverterType)
        {
            _i16_BaudRate = param_i16_BaudRate;
            _i16_ComPort = param_i16_ComPortNumber;
            _i16_PegelWandler = param_i16_ConverterType;
        }
            
        /// <summary>
        /// Indiziert wenn der Hintergrundprozess beendet ist
        /// </summary>
        public bool ProcessFinished
        {
            get
            {
                return _b_ProcessFinished;
            }
        }
        /// <summary>
        /// Indiziert ob der Hintergrundprozess ausgeführt wird
        /// </summary>
        public bool ProcessRunning
        {
            get
            {
                return _b_ProcessRunning;
            }
        }
        #endregion
    }

    /// <summary>
    /// Runs one caller-chosen transmit code against one address in the background. It can first
    /// read the serial number and afterwards the status word. Priority, FloatValue, IntegerValue
    /// and ErrorCode are public fields written by the worker.
    /// </summary>
    public class EBTransmitInBackground
    {
        private System.ComponentModel.BackgroundWorker bgw;
        /// <summary>
        /// Both flags are set by each call to StartProcessInBackground and read by DoWork.
        /// </summary>
        private bool   _b_ReadStatusCodeImmediately         = false ;
        private bool   _b_ReadIDNumberBeforeStartingAction  = false ;
        private bool   _b_ProcessFinished;
        private bool   _b_ProcessRunning;

        private short  _i16_ComPort                         = -1 ;
        private short  _i16_BaudRate                        = -1 ;
        private short  _i16_PegelWandler                    = -1 ;
        private short  _i16_Address                         = -1 ;
        /// <summary>
        /// 0 means no serial number is cached; once a non-zero number is stored, this instance
        /// never reads it again.
        /// </summary>
        private int    _i32_IDNumber                        =  0 ; 
        private System.TimeSpan _ts_TotalTime;
        private System.TimeSpan _ts_TransmitTime;

        /// <summary>
        /// Filled only by a successful status word read.
        /// </summary>
        private ushort _i16_StausCode                       = 0  ;
        /// <summary>
        /// Transmit code for the main call, set at each start.
        /// </summary>
        private EBTransmitFunktion _EBTC_TransmitCode;

        /// <summary>
        /// These public fields are reset to 0 at each start, then pinned and written by the DLL on
        /// the worker thread. Read them after evh_ProcessFinished or after IsProcessStillRunning
        /// has been set.
        /// </summary>
        public short Priority                               = 0 ;
        public double FloatValue                            = 0.0 ;
        public int IntegerValue                             = 0 ;
        public short ErrorCode                              = 0 ;
        private DateTime _dt_Time;
        /// <summary>
        /// Reset at each start and Set as the last step of DoWork.
        /// </summary>
        public System.Threading.ManualResetEvent IsProcessStillRunning  = new System.Threading.ManualResetEvent(false);      // IsProcessStillRunning.WaitOne(-1); zum Warten auf beendung des Prozeß Threads wird genutzt um in z.B. 
                                                                                                                            // RunWorkerCompletede auf Beendung seines laufenden Prozesses zu Warten
        
        public event EventHandler evh_ProcessFinished;
        private event EventHandler evh_ProcessHadBeenFinished;

        /// <summary>
        /// Same imports as GetModuleProperties except the string transmit.
        /// </summary>
        [DllImport("EASYB32E.dll", EntryPoint = "EBOpenCom")]
        private static extern short EBOpenCom(short _i16_ComPortNumber, short _i16_BaudRate, short _i16_PegelWandlerTyp);
        [DllImport("EASYB32E.dll", EntryPoint = "EBCloseCom")]
        private static extern short EBCloseCom();
        [DllImport("EASYB32E.dll", EntryPoint = "GetAdditionalDelay")]
        private static extern int GetAdditionalDelay();
        [DllImport("EASYB32E.dll", EntryPoint = "SetAdditionalDelay")]
        private static extern int SetAdditionalDelay(int _i32_AdditionalDelay);
        [DllImport("EASYB32E.dll", EntryPoint = "EBTransmit")]
        private static extern unsafe short EBTransmit(short _i16_Address, short _i16_CallingCode, short* _i16ptr_Priority, double* _dblptr_Float, int* _i32ptr_Integer);

        public EBTransmitInBackground()
        {
            InitializeComponents();
            evh_ProcessHadBeenFinished += new EventHandler(EBTransmitInBackground_evh_ProcessHadBeenFinished);
        }
        // Zur Gewährleistung externer Hinzufügung abonnierten Methoden
        //---------------------------------------------------------------------------------------------
        private void EBTransmitInBackground_evh_ProcessHadBeenFinished(object sender, EventArgs e)
        {
            // Forwards with this instance as sender, so public subscribers never receive the
            // worker's e.Result.
            RaiseEvent(evh_ProcessFinished, this);
        }
        //---------------------------------------------------------------------------------------------
        private void InitializeComponents() 
        {
            InitializeBackgroundWorker();
            _b_ProcessFinished          = false;
            _b_ProcessRunning           = false;
            _i16_ComPort                = -1;
            _i16_BaudRate               = -1;
            _i16_PegelWandler           = -1;
            _i16_Address                = -1;
        }

        private void InitializeBackgroundWorker()
        {
            bgw                           = new BackgroundWorker();
            bgw.WorkerReportsProgress     = true;             
            bgw.WorkerSupportsCancellation= true;          
            bgw.DoWork                    += new DoWorkEventHandler(DoWork);
            bgw.ProgressChanged           += new ProgressChangedEventHandler(ProgressChanged);
            bgw.RunWorkerCompleted        += new RunWorkerCompletedEventHandler(RunWorkerCompleted);           
        }

        // Wird ausgeführt bei Beendigung des Hintergundprozess
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Flags change before the event, so handlers already see ProcessFinished as true.
            _b_ProcessRunning = false;
            _b_ProcessFinished = true;
            // The worker result is passed on, but the forwarding handler ignores the sender.
            RaiseEvent(evh_ProcessHadBeenFinished, e.Result);
        }
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        // Datenabfrage im Hintergrund 
        private void DoWork(object sender,DoWorkEventArgs e)
        { // e.result muß in funktion gesetzt werden
            
            // Start time for TotalTime and, when the open fails or an exception occurs, for
            // _dt_Time.
            DateTime StartTimeOfProcess = System.DateTime.UtcNow;
            try 
            {
                // When the open fails, no transmit or close happens and e.Result stays null.
                ErrorCode = EBOpenCom(_i16_ComPort, _i16_BaudRate, _i16_PegelWandler);           // Öffnen der Schnittstelle

                if (ErrorCode >= 0)
                {
                    // The serial number is read only when requested and nothing is cached yet. It
                    // is read into IntegerValue, which is then passed unchanged as input to the
                    // main call.
                    if (_b_ReadIDNumberBeforeStartingAction && _i32_IDNumber == 0)                                           // Wenn Seriennummer gelesen wird und noch keine Seriennummer abgespeichert ist dann
                    {
                        // Marks the serial read; it is overwritten before the main call if the
                        // serial read succeeds.
                        _dt_Time = DateTime.UtcNow;
                        ErrorCode = EBTransmit(_i16_Address, EBTransmitFunktion.Seriennummer_lesen, ref Priority, ref FloatValue, ref IntegerValue);   // Seriennummer lesen
                        if (ErrorCode >= 0)
                        {
                            
                            _i32_IDNumber = IntegerValue;
                        }
                    }

                    if (ErrorCode >= 0)
                    {

                        // _dt_Time marks the start of the main call, and TransmitTime measures
                        // that call alone.
                        _dt_Time = DateTime.UtcNow; 
                        ErrorCode = EBTransmit(_i16_Address, _EBTC_TransmitCode, ref Priority, ref FloatValue, ref IntegerValue);                                                    // Übertragung an FUnktionn
                        _ts_TransmitTime = System.DateTime.UtcNow - _dt_Time;
                        if (ErrorCode >= 0)
                        {
                            // The status word is read only when the main call left a non-zero
                            // priority and the caller asked for it. It uses local slots, so
                            // FloatValue and IntegerValue keep the main result, but Priority is
                            // overwritten by the status call.
                            if (Priority != 0 && _b_ReadStatusCodeImmediately)                        // Wenn Value Empfangen und auf statuscode prüfen dann
                            {
                                double ptr = 0.0;                                                                     // Statuscodeabfrage
                                int ptr2 = 0;
                                ErrorCode = EBTransmit(_i16_Address, EBTransmitFunktion.Statuswort, ref Priority, ref ptr, ref ptr2);                       // Übertragung an FUnktionn
                                // Convert.ToUInt16 throws OverflowException for a negative or
                                // too-large reply, which the catch turns into -67.
                                if (ErrorCode >= 0)
                                    _i16_StausCode = Convert.ToUInt16(ptr2);                                    // Mögliche Status-Codes siehe dokumentation Easybus protokoll
                            }
                            // On this path e.Result holds the close result even when the status
                            // read failed: a status read returning -2 followed by a close
                            // returning 0 gives e.Result 0 with ErrorCode -2.
                            e.Result = EBCloseCom();
                        }
                        else
                        {
                            // A failed main call writes the -999999.99999999 marker into
                            // FloatValue, except for code -36, where the value from the DLL is
                            // kept.
                            if (ErrorCode != -36)
                                FloatValue = -999999.99999999;
                            // e.Result carries the transmit failure, and the close result is not
                            // used.
                            e.Result = ErrorCode;
                            EBCloseCom();
                        }
                    }
                    else
                    {
                        // A failed serial read skips the main call and always writes the marker.
                        FloatValue = -999999.99999999;
                        e.Result=ErrorCode;
                        EBCloseCom();
                    }

                }
                else 
                    _dt_Time = StartTimeOfProcess;
            }
            catch
            {
                // Any exception becomes -67.
                ErrorCode = -67;
                _dt_Time = StartTimeOfProcess;
                e.Result = ErrorCode;
            }
            // Stored on every path, including a failed open and an exception.
            _ts_TotalTime = System.DateTime.UtcNow - StartTimeOfProcess;
            // Last step, so a waiter sees all fields and timings final.
            IsProcessStillRunning.Set();
        }
        
        private unsafe short EBTransmit(short Adresse, EBTransmitFunktion TransmitCode, ref short Priority, ref double FloatValue, ref int IntegerValue)
        {
            short i16RetVal = -1;


            // Reports 0, 50 and 100 around each call; the ProgressChanged handler here ignores
            // them.
            bgw.ReportProgress(0);
            fixed (short* FunkPrio = &Priority)
            fixed (double* dbl_FunkFloatValue = &FloatValue)
            fixed (int* i32_FunkIntegerValue = &IntegerValue)
            {
                bgw.ReportProgress(50);
                i16RetVal = EBTransmit(Convert.ToInt16(Adresse), Convert.ToInt16(TransmitCode), FunkPrio, dbl_FunkFloatValue, i32_FunkIntegerValue);                      // Übertragung an FUnktionn               
            }
            bgw.ReportProgress(100);
            return i16RetVal;
        }
        private void RaiseEvent(EventHandler e, object o)
        {
            EventHandler handler = e;
            if (handler != null)
                handler(o, null);
        }
        // Start des Hintergrundprozess
        public ProgrammErrors StartProcessInBackground(short param_i16_Address, EBTransmitFunktion param_EBTC_TransmitCode)
        {
            // Defaults: no status read and no serial read.
            return StartProcessInBackground(param_i16_Address, param_EBTC_TransmitCode, false);
        }

        public ProgrammErrors StartProcessInBackground(short param_i16_Address, EBTransmitFunktion param_EBTC_TransmitCode, bool param_b_ReadStatusCodeImmedeately)
        {
            return StartProcessInBackground(param_i16_Address, param_EBTC_TransmitCode, param_b_ReadStatusCodeImmedeately, false);
        }
        public ProgrammErrors StartProcessInBackground(short param_i16_Address, EBTransmitFunktion param_EBTC_TransmitCode, bool param_b_ReadStatusCodeImmedeately, bool param_b_ReadIDNumberBeforeStartingAction)
        {
            // The flags are stored before validation, so a rejected call still changes them for
            // the next run.
            _b_ReadStatusCodeImmediately = param_b_ReadStatusCodeImmedeately;
            _b_ReadIDNumberBeforeStartingAction = param_b_ReadIDNumberBeforeStartingAction;
            // Also requires a non-negative address and checks in the order port, converter, baud,
            // address. Port 3, converter 0, baud 9600 and address -1 return the address error.
            if (_i16_PegelWandler <= -1 || _i16_ComPort <= 0 || _i16_BaudRate < 4800 || param_i16_Address < 0)
            {
                if (_i16_ComPort < 1)
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztComPort;
                if(_i16_PegelWandler < 0)
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztPegelWandler;
                if (_i16_BaudRate < 4800)
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztBaudRate;
                if (param_i16_Address < 0)
                    return ProgrammErrors.EinstellungenNichtGesetztGeräteAdresse;
            }
            else
            {
                _b_ProcessRunning = true;
                _b_ProcessFinished = false;
                _i16_Address = param_i16_Address;
                _EBTC_TransmitCode = param_EBTC_TransmitCode;
                // The reply fields are zeroed because they are also inputs to the DLL call.
                Priority = 0;
                FloatValue = 0.0;
                IntegerValue = 0;
                ErrorCode = 0;
                // Reset before RunWorkerAsync so a waiter cannot pass on the previous run's Set.
                IsProcessStillRunning.Reset();
                bgw.RunWorkerAsync();
                return ProgrammErrors.OK;
            }
            _b_ProcessRunning = false;
            _b_ProcessFinished = true;
            return ProgrammErrors.BackgroundTaskKonnteNichtGestartetWerden;
        }

        public void PortSettings(short param_i16_ComPortNumber, short param_i16_BaudRate, short param_i16_ConverterType)
        {
            // Passing 0 resets the DLL's additional delay.
            PortSettings(param_i16_ComPortNumber, param_i16_BaudRate, param_i16_ConverterType, 0);
        }
        public void PortSettings(short param_i16_ComPortNumber, short param_i16_BaudRate, short param_i16_ConverterType, int param_i32_AdditionalDelay)
        {
            _i16_BaudRate = param_i16_BaudRate;
            _i16_ComPort = param_i16_ComPortNumber;
            _i16_PegelWandler = param_i16_ConverterType;
            SetAdditionalDelay(param_i32_AdditionalDelay);
        }
            
		// ##### Eigenschaften

        public int AdditionalDelay
        {            
            get
            {
               return GetAdditionalDelay();
            }
            set
            {
               SetAdditionalDelay(value);
            }
        }

        public bool ProcessFinished
        {
            get
            {
                return _b_ProcessFinished;
            }
        }

        public bool ProcessRunning
        {
            get
            {
                return _b_ProcessRunning;
            }
        }

        public TimeSpan TransmitTime
        {
            get
            {
                return _ts_TransmitTime;
            }
        }
        public TimeSpan TotalTime
        {
            get
            {
                return _ts_TotalTime;
            }
        }
        /// <summary>
        /// Cached serial number, 0 until a requested serial read succeeds.
        /// </summary>
        public int IDNumber
        {
            get
            {
                return _i32_IDNumber;
            }
        }
        /// <summary>
        /// Address of the last started run, or -1 before any start.
        /// </summary>
        public short Address
        {
            get
            {
                return _i16_Address;
            }
        }

        /// <summary>
        /// Returns the number of the COM port that is connected to the EASYBUS
        /// </summary>
        public short ComPort
        {
            get
            {
                return _i16_ComPort;
            }
        }

        public UInt16 StatusCode
        {
            get
            {
                return _i16_StausCode;
            }
        }

        public EBTransmitFunktion TransmitCode
        {
            get
            {
                return _EBTC_TransmitCode;
            }
        }

        /// <summary>
        /// Start of the last DLL call made by DoWork (serial or main call), or the run's start time
        /// when the open failed or an exception occurred.
        /// </summary>
        public DateTime Time
        {
            get
            {
                return _dt_Time;
            }
        }
    }
}
