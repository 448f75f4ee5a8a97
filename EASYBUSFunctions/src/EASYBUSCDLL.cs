/*
 * Runs single exchanges with a bus device on a background thread, and fills menus and tool bars
 * with captions, tool tips and images read from an XML language file. EBTransmitInBackgroundII
 * calls a native DLL directly. PortSettings stores the interface settings, and
 * StartProcessInBackground starts the worker. DoWork opens the port, transmits, sometimes reads a
 * status code, and closes the port, and the completion handler then sets the flags and raises
 * evh_ProcessFinished. EBTransmitStringInBackground follows the same order for string exchanges
 * through the Functions helpers, while MenuOperations walks strip items and applies caption
 * lookups by item name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing;

using EASYBUSFunctions;
using EASYBUSCommands;
using static EASYBUSFunctions.ErrorReport;

namespace EASYBUSFunctions
{
    /// <summary>
    /// Runs one transmit job at a time. Results come back in the public fields Priority,
    /// FloatValue, IntegerValue and ErrorCode, which the worker thread writes; read them after
    /// ProcessFinished turns true or evh_ProcessFinished fires. PortSettings must be called first,
    /// otherwise StartProcessInBackground refuses and returns an error naming the first missing
    /// setting.
    /// </summary>
    public class EBTransmitInBackgroundII
    {
        //DLL's
        [System.Runtime.InteropServices.DllImport("EASYB32E.dll")]
        private static extern short EBOpenCom(short _i16_ComPortNumber, short _i16_BaudRate, short _i16_PegelWandlerTyp);
        /// <summary>
        /// Closes the port opened by EBOpenCom. DoWork calls it on both the success and the error
        /// branch once the open has succeeded.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("EASYB32E.dll")]
        private static extern short EBCloseCom();
        /// <summary>
        /// Both delay calls read or write a value kept inside the native DLL. AdditionalDelay and
        /// PortSettings go through them, so this class stores no copy of the delay.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("EASYB32E.dll")]
        private static extern int GetAdditionalDelay();
        [System.Runtime.InteropServices.DllImport("EASYB32E.dll")]
        private static extern int SetAdditionalDelay(int _i32_AdditionalDelay);
        /// <summary>
        /// Native transmit that writes its results through the three pointers. It is reached only
        /// through the managed EBTransmit wrapper, which pins the target variables before the call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("EASYB32E.dll")]
        private static extern unsafe short EBTransmit
                                      (
                                        short _i16_Address,
                                        short _i16_CallingCode,
                                        short* _i16ptr_Priority,
                                        double* _dblptr_Float,
                                        int* _i32ptr_Integer
                                      );

        //Hintergrundprozess
        private BackgroundWorker bgw;

        //Vorgaben
        private short _i16_ComPort = -1;
        /// <summary>
        /// The -1 defaults of these settings mean "not set". The error branch of
        /// StartProcessInBackground reports the first negative one.
        /// </summary>
        private short _i16_BaudRate = -1;
        private short _i16_PegelWandler = -1;
        /// <summary>
        /// Assigned only on a successful start, so it stays -1 until the first run.
        /// </summary>
        private short _i16_Address = -1;
        /// <summary>
        /// Filled by the status read in DoWork only when the first transmit returned a non-zero
        /// Priority; otherwise it keeps its previous value.
        /// </summary>
        private int _i32_StausCode = 0;
        /// <summary>
        /// Written by StartProcessInBackground and RunWorkerCompleted, and exposed for polling
        /// through ProcessFinished and ProcessRunning.
        /// </summary>
        private bool _b_ProcessFinished = false;
        private bool _b_ProcessRunning = false;
        /// <summary>
        /// Set only by PortSettings. This flag alone decides whether StartProcessInBackground
        /// launches the worker.
        /// </summary>
        private bool _b_PortIsCorrectlyInitialized = false;
        /// <summary>
        /// Taken right after the port opens; TotalTime measures from it.
        /// </summary>
        private DateTime _dt_Time;
        /// <summary>
        /// Replaced by the caller's choice on every successful start.
        /// </summary>
        EBTransmitFunktion _EBTC_TransmitCode = EBTransmitFunktion.WertLesen;

        //Rückgaben
        public short Priority = 0;
        /// <summary>
        /// After a failed transmit (other than code -36), or after an exception, DoWork sets this
        /// to -999999.99999999 instead of keeping the previous reading.
        /// </summary>
        public double FloatValue = 0;
        public int IntegerValue = 0;
        /// <summary>
        /// Holds the result of the last open or transmit call, or -67 after a caught exception.
        /// DoWork treats values below 0 as failure.
        /// </summary>
        public short ErrorCode = 0;

        //Prozesse
        //Kontruktor
        public EBTransmitInBackgroundII()
        {
            // The worker is created once here and reused for every run.
            InitializeComponents();
        }


        //Vorgaben
        private void InitializeComponents()
        {
            // Wires up the worker and puts all interface settings into the unset state.
            InitializeBackgroundWorker();
            _b_ProcessFinished = false;
            _b_ProcessRunning = false;
            _i16_ComPort = -1;
            _i16_BaudRate = -1;
            _i16_PegelWandler = -1;
            _i16_Address = -1;
        }
        /// <summary>
        /// ReportProgress in the EBTransmit wrapper throws unless WorkerReportsProgress is true.
        /// </summary>
        private void InitializeBackgroundWorker()
        {
            bgw = new BackgroundWorker();
            bgw.WorkerReportsProgress = true;
            bgw.WorkerSupportsCancellation = true;
            // DoWork runs on a thread-pool thread. ProgressChanged and RunWorkerCompleted run on
            // the context that called RunWorkerAsync, which is the UI thread when a form starts
            // the run.
            bgw.DoWork += new DoWorkEventHandler(DoWork);
            bgw.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
            bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted);
        }
        /// <summary>
        /// Runs after every run, including one whose port failed to open, so the event also fires
        /// then; in that case ErrorCode carries the open result.
        /// </summary>
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //..Cancelled abfragen
            if (e.Cancelled == true)
            {
            }
            else
            {
            }

            // e.Result is a boxed short from DoWork, or null when the port did not open, so the
            // null test has to come before the cast.
            if ((e.Result != null) && (short)e.Result < 0) { }
            // The flags are updated before the event is raised, so a handler that reads
            // ProcessFinished sees true.
            _b_ProcessRunning = false;
            _b_ProcessFinished = true;
            // Subscribers receive this instance as sender and null as the EventArgs.
            RaiseEvent(this.evh_ProcessFinished, this);
        }
        /// <summary>
        /// Receives the 0, 50 and 100 reports posted by the EBTransmit wrapper and takes no action
        /// on them.
        /// </summary>
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }
        /// <summary>
        /// Opens the port, transmits the selected function, reads the status code when Priority
        /// came back non-zero, then closes the port. The port is opened and closed on every run, so
        /// settings changed through PortSettings apply from the next start.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                ErrorCode = EBOpenCom(_i16_ComPort, _i16_BaudRate, _i16_PegelWandler);

                // If the open fails, nothing is transmitted and e.Result stays null; the negative
                // open result stays in ErrorCode.
                if (ErrorCode >= 0)
                {
                    //Startzeir dokumentieren
                    _dt_Time = DateTime.UtcNow;
                    //jetzt die EB Daten übertragen
                    ErrorCode = EBTransmit(_i16_Address, _EBTC_TransmitCode, ref Priority, ref FloatValue, ref IntegerValue);
                    // The call above resolves to the managed wrapper because it passes the enum
                    // and ref fields. The wrapper writes Priority, FloatValue and IntegerValue in
                    // place.
                    if (ErrorCode >= 0)
                    {
                        //es wurde gesetzt dann Statcode holen und danach schliessen
                        if (Priority != 0)
                        {
                            // The status read's float result lands in this local, so FloatValue
                            // keeps the first reading. Priority, however, is overwritten by the
                            // second call.
                            double dbl_default = 0;
                            // Its return value is not used, so a failed status read changes
                            // neither ErrorCode nor e.Result.
                            EBTransmit(_i16_Address, EBTransmitFunktion.StatuscodeLesen, ref Priority, ref dbl_default, ref _i32_StausCode);
                        }
                        //ende aufrufen
                        e.Result = EBCloseCom();
                    }
                    else
                    {
                        // -36 is the only failure code that leaves FloatValue as the DLL wrote it.
                        // Every other negative code replaces it with -999999.99999999.
                        if (ErrorCode != -36)
                        {
                            FloatValue = -999999.99999999;
                        }
                        // The transmit error, not the close result, becomes e.Result; the close
                        // result is dropped.
                        e.Result = ErrorCode;
                        EBCloseCom();
                    }


                }
                else
                {
                }
            }
            catch
            {
                // Any exception from the native calls or the wrapper ends here. ErrorCode and
                // e.Result become -67, and the three result fields are reset. For example,
                // Convert.ToInt16 in the wrapper throws for an enum value outside the short range.
                ErrorCode = -67;
                e.Result = ErrorCode;
                Priority = 0;
                FloatValue = -999999.99999999;
                IntegerValue = 0;
            }

        }

        /// <summary>
        /// Bridges ref arguments to the pointer-based native call. Each fixed statement pins its
        /// target (a public field or a caller's local) so the garbage collector can't move it while
        /// the native code writes through the pointer. The pins are released at the closing brace,
        /// after the call has returned.
        /// </summary>
        unsafe private short EBTransmit(short Adresse, EBTransmitFunktion TransmitCode, ref short Priority, ref double FloatValue, ref int IntegerValue)
        {
            // Posts to ProgressChanged on the starting context and is callable from the worker
            // thread.
            bgw.ReportProgress(0);

            short err = -1;

            fixed (short* p_short = &Priority)
                fixed (double* p_float = &FloatValue)
                    fixed (int* p_int = &IntegerValue)
                    {

                        bgw.ReportProgress(50);
                        // Convert.ToInt16 turns the enum into its numeric value and throws
                        // OverflowException if that value doesn't fit a short.
                        err = EBTransmit(Adresse, System.Convert.ToInt16(TransmitCode), p_short, p_float, p_int);

                    }

            bgw.ReportProgress(100);
            return err;

        }


        //Events
        //*****************************
        //Event Publisher [Methode mit der der Event ausgelöst wird]
        private void RaiseEvent(EventHandler e, object o)
        {
            // The caller passes the delegate by value, so the null test and the call see the same
            // invocation list even if a handler is removed meanwhile.
            EventHandler handler = e;
            if (handler != null)
            {
                handler(o, null);
            }
        }
        //Event Deklaration folgt IMMER diesem MusterBei Aufruf ([Name des Unterelements...]_[Name des Events])
        public event EventHandler evh_ProcessFinished;

        //Events
        //****************************************************





        //Public Functions
        public ProgrammErrors StartProcessInBackground(short param_i16_Address, EBTransmitFunktion param_EBTC_TransmitCode)
        {
            // Only the flag set by PortSettings is tested. On this path the address passed in is
            // stored without any check.
            if (_b_PortIsCorrectlyInitialized)
            {
                _b_ProcessRunning = true;
                _b_ProcessFinished = false;
                _i16_Address = param_i16_Address;
                _EBTC_TransmitCode = param_EBTC_TransmitCode;
                // RunWorkerAsync throws InvalidOperationException while the worker is still busy,
                // so a second start has to wait for ProcessFinished.
                bgw.RunWorkerAsync();
                return ProgrammErrors.OK;

            }
            else
            {
                // Names the first unset value in the order COM port, converter type, baud rate,
                // address. Example: after PortSettings(1, 9600, 0) the flag is false and none of
                // the first three is negative. If no run has started, _i16_Address is still -1, so
                // EinstellungenNichtGesetztGeräteAdresse is returned.
                if (_i16_ComPort < 0)
                {
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztComPort;

                }
                else
                {
                    if (_i16_PegelWandler < 0)
                    {
                        return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztPegelWandler;
                    }
                    else
                    {
                        if (_i16_BaudRate < 0)
                        {
                            return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztBaudRate;

                        }
                        else
                        {
                            if (_i16_Address < 0)
                            {
                                return ProgrammErrors.EinstellungenNichtGesetztGeräteAdresse;

                            }
                            else
                            {
                                // Reached when PortSettings rejected values that are not negative,
                                // such as COM port 0 or a baud rate other than 4800, and an
                                // address from an earlier run is stored. The flags are then set as
                                // if a run had ended.
                                _b_ProcessRunning = false;
                                _b_ProcessFinished = true;
                                return ProgrammErrors.BackgroundTaskKonnteNichtGestartetWerden;
                            }
                        }
                    }
                }

            }


        }
        /// <summary>
        /// Shorthand that also resets the DLL's additional delay to 0.
        /// </summary>
        public void PortSettings(short param_i16_ComPortNumber, short param_i16_BaudRate, short param_i16_ConverterType)
        {
            PortSettings(param_i16_ComPortNumber, param_i16_BaudRate, param_i16_ConverterType, 0);

        }
        /// <summary>
        /// Stores the values even when they are rejected, for the error branch of
        /// StartProcessInBackground to inspect. The delay goes to the DLL at once.
        /// </summary>
        public void PortSettings(short param_i16_ComPortNumber, short param_i16_BaudRate, short param_i16_ConverterType, int param_i32_AdditionalDelay)
        {
            _i16_BaudRate = param_i16_BaudRate;
            _i16_ComPort = param_i16_ComPortNumber;
            _i16_PegelWandler = param_i16_ConverterType;
            SetAdditionalDelay(param_i32_AdditionalDelay);

            // Accepts only a COM port of 1 or more, exactly 4800 baud and a converter type of 0 or
            // more. For example, (3, 4800, 0) sets the flag and (3, 9600, 0) clears it.
            if ((param_i16_ComPortNumber > 0) &&
               (param_i16_BaudRate == 4800) &&
               (param_i16_ConverterType > -1))
            {
                _b_PortIsCorrectlyInitialized = true;
            }
            else
            {
                _b_PortIsCorrectlyInitialized = false;
            }
        }

        //Properties
        public int AdditionalDelay
        {
            // Reads and writes go straight to the DLL, so this is the same value that PortSettings
            // sets.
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
        /// <summary>
        /// Time from the last port open until now. It keeps growing after the run ends, and before
        /// any run it counts from DateTime.MinValue.
        /// </summary>
        public System.TimeSpan TotalTime
        {
            get
            {
                return System.DateTime.UtcNow - _dt_Time;
            }
        }
        /// <summary>
        /// Address of the last successful start, or -1.
        /// </summary>
        public short Address
        {
            get
            {
                return _i16_Address;
            }
        }
        public short ComPort
        {
            get
            {
                return _i16_ComPort;
            }
        }
        /// <summary>
        /// Convert.ToUInt16 throws OverflowException when the stored status is negative or above
        /// 65535.
        /// </summary>
        public UInt16 StatusCode
        {
            get
            {
                return System.Convert.ToUInt16(_i32_StausCode);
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
        /// UTC time at which the port was last opened.
        /// </summary>
        public DateTime Time
        {
            get
            {
                return _dt_Time;
            }
        }

        //Properties
    }

    /// <summary>
    /// Runs open, TransmitString and close through the Functions helpers. It declares no completion
    /// event, so callers poll ProcessFinished. Its settings are checked at start time rather than
    /// in PortSettings.
    /// </summary>
    public class EBTransmitStringInBackground
    {
        //Hintergrundprozess
        private BackgroundWorker bgw;

        //Vorgaben
        private short _i16_ComPort = -1;
        /// <summary>
        /// -1 means unset; StartProcessInBackground checks these values on every start.
        /// </summary>
        private short _i16_BaudRate = -1;
        private short _i16_PegelWandler = -1;
        private short _i16_Address = -1;
        private bool _b_ProcessFinished = false;
        private bool _b_ProcessRunning = false;
        EBTransmitStringFunktion _EBTC_TransmitCode = EBTransmitStringFunktion.String_checken;

        //Rückgaben
        public string StringToTransmit = "";
        /// <summary>
        /// StringToTransmit and StringLength are passed by ref to Functions.TransmitString, so
        /// whatever it assigns to them is visible here after the run.
        /// </summary>
        public Int16 StringLength = 0;
        /// <summary>
        /// Reset to 0 on every start and passed by ref to TransmitString.
        /// </summary>
        public Int16 Priority = 0;
        /// <summary>
        /// Set at construction and replaced by the UTC time once the port opens.
        /// </summary>
        public System.DateTime Time = System.DateTime.UtcNow;
        /// <summary>
        /// Reset to 0 on every start. It then holds the last open or transmit result, or -67 after
        /// an exception.
        /// </summary>
        public short ErrorCode = 0;

        //Prozesse
        //Kontruktor
        public EBTransmitStringInBackground()
        {
            InitializeComponents();
        }


        //Vorgaben
        private void InitializeComponents()
        {
            InitializeBackgroundWorker();
            _b_ProcessFinished = false;
            _b_ProcessRunning = false;
            _i16_ComPort = -1;
            _i16_BaudRate = -1;
            _i16_PegelWandler = -1;
            _i16_Address = -1;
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
        /// Only updates the flags and raises no event, so completion shows only through
        /// ProcessFinished and ProcessRunning.
        /// </summary>
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //..Cancelled abfragen
            if (e.Cancelled == true)
            {
            }
            else
            {
            }

            if ((e.Result != null) && (short)e.Result < 0) { }
            _b_ProcessRunning = false;
            _b_ProcessFinished = true;
        }
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }
        /// <summary>
        /// Same open, transmit and close order as EBTransmitInBackgroundII, but through Functions,
        /// with no status read and no fixed value written on failure.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // A negative open result skips the transmit and leaves e.Result null.
                ErrorCode = Functions.OpenCom(_i16_ComPort, _i16_BaudRate, _i16_PegelWandler);

                if (ErrorCode >= 0)
                {
                    //Startzeir dokumentieren
                    Time = DateTime.UtcNow;
                    //jetzt die EB Daten übertragen
                    ErrorCode = Functions.TransmitString(_i16_Address, _EBTC_TransmitCode, ref Priority, ref StringToTransmit, ref StringLength);
                    // On success e.Result is whatever CloseCom returns.
                    if (ErrorCode >= 0)
                    {
                        //ende aufrufen

                        e.Result = Functions.CloseCom(_i16_ComPort);

                    }
                    else
                    {
                        // The transmit error becomes e.Result, and the close result is dropped.
                        e.Result = ErrorCode;
                        Functions.CloseCom(_i16_ComPort);
                    }
                }
            }
            catch
            {
                // Only ErrorCode and e.Result are set here; Priority, StringToTransmit and
                // StringLength keep whatever values they had.
                ErrorCode = -67;
                e.Result = ErrorCode;
            }

        }

        //Events
        //*****************************
        //Event Publisher [Methode mit der der Event ausgelöst wird]
        private void RaiseEvent(EventHandler e, object o)
        {
            EventHandler handler = e;
            if (handler != null)
            {
                handler(o, null);
            }
        }
        //Events
        //****************************************************





        //Public Functions
        public ProgrammErrors StartProcessInBackground(short param_i16_Address, EBTransmitStringFunktion param_EBTC_TransmitCode, string param_str_StringToTransmit)
        {
            // The address is stored before validation, so a refused start still replaces it.
            _i16_Address = param_i16_Address;

            // Both flags are cleared first, so a refused start reports neither running nor
            // finished.
            _b_ProcessRunning = false;
            _b_ProcessFinished = false;
            // Any baud rate of at least 4800 passes here, for example 9600, and the address is
            // part of the check.
            if ((_i16_PegelWandler > -1) &&
                (_i16_ComPort > 0) &&
                (_i16_BaudRate >= 4800) &&
                (_i16_Address >= 0))
            {
                _b_ProcessRunning = true;
                _b_ProcessFinished = false;
                _EBTC_TransmitCode = param_EBTC_TransmitCode;
                // Priority, ErrorCode and the string are reset before the worker starts;
                // StringLength is not reset.
                Priority = 0;
                StringToTransmit = param_str_StringToTransmit;
                ErrorCode = 0;
                // Throws InvalidOperationException if the previous run is still busy.
                bgw.RunWorkerAsync();
                return ProgrammErrors.OK;

            }
            else
            {
                // Names the first failing setting in the order COM port (below 1), converter
                // (below 0), baud (below 4800), address (below 0). Example: PortSettings(2, 2400,
                // 0) followed by a start for address 5 returns the baud rate error.
                if (_i16_ComPort < 1)
                {
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztComPort;
                }
                else
                {
                    if (_i16_PegelWandler < 0)
                    {
                        return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztPegelWandler;
                    }
                    else
                    {
                        if (_i16_BaudRate < 4800)
                        {
                            return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztBaudRate;
                        }
                        else
                        {
                            if (_i16_Address < 0)
                            {
                                return ProgrammErrors.EinstellungenNichtGesetztGeräteAdresse;
                            }
                            else
                            {
                                return ProgrammErrors.BackgroundTaskKonnteNichtGestartetWerden;
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Only stores the values; nothing is checked until StartProcessInBackground, and the DLL
        /// delay is not touched.
        /// </summary>
        public void PortSettings(short param_i16_ComPortNumber, short param_i16_BaudRate, short param_i16_ConverterType)
        {
            _i16_BaudRate = param_i16_BaudRate;
            _i16_ComPort = param_i16_ComPortNumber;
            _i16_PegelWandler = param_i16_ConverterType;
        }

        //Properties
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
        //Properties
    }

    /// <summary>
    /// Translates WinForms menus and tool bars in place from captions in an XML file, and shows a
    /// message box for each failed lookup it reports.
    /// </summary>
    public static class MenuOperations
    {
        /// <summary>
        /// Walks up to three levels: top-level items, their drop-down entries, and one further
        /// level below exact ToolStripMenuItem entries. A failed lookup shows a message and returns
        /// that error at once, leaving later items untranslated. Returns XMLFileNichtVorhanden when
        /// the strip has no items.
        /// </summary>
        public static ProgrammErrors SetMainMenuNames(ref MenuStrip ref_MenuStrip, string param_str_AbsoluteXMLFilePathAndName, string param_str_AbsoluteImagePath, string param_str_LanguageNameInEnglish, out string out_LanguageNameInSystemLanguage)
        {
            ProgrammErrors err = ProgrammErrors.XMLFileNichtVorhanden;


            string str_FileName = param_str_AbsoluteXMLFilePathAndName;
            // Looks up the language's own name, passing the English name as both key arguments,
            // and assigns the out parameter. Its return value is not checked.
            myXMLFunctions.GetLabelFromXMLFile(param_str_AbsoluteXMLFilePathAndName, param_str_LanguageNameInEnglish, param_str_LanguageNameInEnglish, out out_LanguageNameInSystemLanguage);

            string[] strArr_ComboBox;
            string strResult_MenuText;
            string strResult_MenuBilddatei;
            string strResult_MenuToolTip;
            //anschreiben der Menüs und Buttons
            for (short i = 0; i < ref_MenuStrip.Items.Count; i++)
            {
                try
                {
                    // If a top-level item is not a ToolStripMenuItem, this cast throws; the empty
                    // catch closing this loop body swallows the exception and the item is skipped.
                    ToolStripMenuItem mn_MenuStrip = (ToolStripMenuItem)ref_MenuStrip.Items[i];

                    err = myXMLFunctions.GetMenuCaption(str_FileName,
                                                                    ref_MenuStrip.Items[i].Name.ToString(),
                                                                    param_str_LanguageNameInEnglish,
                                                                    out strResult_MenuText,
                                                                    out strResult_MenuBilddatei,
                                                                    out strResult_MenuToolTip,
                                                                    out strArr_ComboBox);

                    if (err == ProgrammErrors.OK)
                    {

                        ref_MenuStrip.Items[i].Text = strResult_MenuText;
                        ref_MenuStrip.Items[i].ToolTipText = strResult_MenuToolTip;
                        // Only a non-empty image name loads an image, taken from the image folder
                        // joined with a backslash. A missing file throws, and the catch skips the
                        // rest of this top-level item.
                        if (strResult_MenuBilddatei != "")
                        {
                            //hier muss der volle Pfad übergeben weden
                            ref_MenuStrip.Items[i].Image = System.Drawing.Image.FromFile(param_str_AbsoluteImagePath + "\\" + strResult_MenuBilddatei);
                        }

                        Int16 MaxIndex = (Int16)mn_MenuStrip.DropDownItems.Count;



                        for (Int16 j = 0; j < MaxIndex; j++)
                        {
                            // For the item named HM_Fenster only entries 0 to 2 are translated;
                            // the break at j = 3 leaves any later entries as they are.
                            if (ref_MenuStrip.Items[i].Name == "HM_Fenster")
                            {
                                if (j > 2)
                                {
                                    break;
                                }
                            }

                            // The lookup also runs for separators, but its result is checked only
                            // for other item types.
                            err = myXMLFunctions.GetMenuCaption(str_FileName,
                                                                            mn_MenuStrip.DropDownItems[j].Name.ToString(),
                                                                            param_str_LanguageNameInEnglish,
                                                                            out strResult_MenuText,
                                                                            out strResult_MenuBilddatei,
                                                                            out strResult_MenuToolTip,
                                                                            out strArr_ComboBox);

                            // Type names are compared as exact strings, so subclasses of the named
                            // types do not match.
                            if (mn_MenuStrip.DropDownItems[j].GetType().ToString() != "System.Windows.Forms.ToolStripSeparator")
                            {
                                //err muss gleich "AOK" sein
                                if (err == ProgrammErrors.OK)
                                {

                                    mn_MenuStrip.DropDownItems[j].Text = strResult_MenuText;
                                    mn_MenuStrip.DropDownItems[j].ToolTipText = strResult_MenuToolTip;

                                    if (strResult_MenuBilddatei != "")
                                    {
                                        //hier muss der volle Pfad übergeben weden
                                        mn_MenuStrip.DropDownItems[j].Image = System.Drawing.Image.FromFile(param_str_AbsoluteImagePath + "\\" + strResult_MenuBilddatei);
                                    }
                                    // A non-empty list casts the entry to ToolStripComboBox. If
                                    // the entry has another type, the cast throws and the outer
                                    // catch skips the rest of this top-level menu.
                                    if (strArr_ComboBox.Length != 0)
                                    {
                                        Int16 ComboBoxMaxLength = 0;
                                        ((ToolStripComboBox)mn_MenuStrip.DropDownItems[j]).Items.Clear();
                                        ((ToolStripComboBox)mn_MenuStrip.DropDownItems[j]).Items.AddRange(strArr_ComboBox);
                                        // Finds the length, in characters, of the longest list
                                        // entry.
                                        for (Int16 i16_4 = 0; i16_4 < strArr_ComboBox.Length; i16_4++)
                                        {
                                            if (ComboBoxMaxLength < strArr_ComboBox[i16_4].Length)
                                            {
                                                ComboBoxMaxLength = (Int16)strArr_ComboBox[i16_4].Length;
                                            }
                                        }

                                        // Estimates the width as font size in points × 0.75 ×
                                        // longest entry length. Example: 10 pt and 13 characters
                                        // give 7.5 × 13 = 97.5, which becomes 97 after the Int16
                                        // cast.
                                        Double dbl_Value = ((ToolStripComboBox)mn_MenuStrip.DropDownItems[j]).Font.SizeInPoints * 0.75f;
                                        Int16 i16_Value = (Int16)(dbl_Value * ComboBoxMaxLength);

                                        ((ToolStripComboBox)mn_MenuStrip.DropDownItems[j]).DropDownWidth = i16_Value;
                                    }


                                }
                                else
                                {
                                    // The message names the failing entry; returning here leaves
                                    // every later item in all menus unchanged.
                                    ErrorReport.ShowMessageBox(err, mn_MenuStrip.DropDownItems[j].Name);
                                    return err;
                                }

                                // The third level is visited only when both the top-level item and
                                // this entry are exactly ToolStripMenuItem.
                                if (ref_MenuStrip.Items[i].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                                {
                                    if (mn_MenuStrip.DropDownItems[j].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                                    {
                                        // Exceptions in the third level are swallowed here, so a
                                        // bad sub-entry ends only the processing of this entry's
                                        // sub-menu.
                                        try
                                        {
                                            //Nur die ToolStripMenuItems haben diese Eigenschaft
                                            if (((ToolStripMenuItem)mn_MenuStrip.DropDownItems[j]).DropDownItems != null)
                                            {
                                                Int16 MaxIndex_Unterpunkt = (Int16)((ToolStripMenuItem)mn_MenuStrip.DropDownItems[j]).DropDownItems.Count;
                                                for (Int16 i16_3 = 0; i16_3 < MaxIndex_Unterpunkt; i16_3++)
                                                {
                                                    err = myXMLFunctions.GetMenuCaption(str_FileName,
                                                                            ((ToolStripMenuItem)mn_MenuStrip.DropDownItems[j]).DropDownItems[i16_3].Name.ToString(),
                                                                            param_str_LanguageNameInEnglish,
                                                                            out strResult_MenuText,
                                                                            out strResult_MenuBilddatei,
                                                                            out strResult_MenuToolTip,
                                                                            out strArr_ComboBox);


                                                    //err muss gleich "AOK" sein
                                                    if (err == ProgrammErrors.OK)
                                                    {

                                                        ((ToolStripMenuItem)mn_MenuStrip.DropDownItems[j]).DropDownItems[i16_3].Text = strResult_MenuText;
                                                        ((ToolStripMenuItem)mn_MenuStrip.DropDownItems[j]).DropDownItems[i16_3].ToolTipText = strResult_MenuToolTip;

                                                        if (strResult_MenuBilddatei != "")
                                                        {
                                                            //hier muss der volle Pfad übergeben weden
                                                            ((ToolStripMenuItem)mn_MenuStrip.DropDownItems[j]).DropDownItems[i16_3].Image = System.Drawing.Image.FromFile(param_str_AbsoluteImagePath + "\\" + strResult_MenuBilddatei);
                                                        }
                                                        // Same width estimate as for the second level,
                                                        // applied to the sub-entry.
                                                        if (strArr_ComboBox.Length != 0)
                                                        {
                                                            Int16 ComboBoxMaxLength = 0;
                                                            ((ToolStripComboBox)((ToolStripMenuItem)mn_MenuStrip.DropDownItems[j]).DropDownItems[i16_3]).Items.Clear();
                                                            ((ToolStripComboBox)((ToolStripMenuItem)mn_MenuStrip.DropDownItems[j]).DropDownItems[i16_3]).Items.AddRange(strArr_ComboBox);
                                                            for (Int16 i16_4 = 0; i16_4 < strArr_ComboBox.Length; i16_4++)
                                                            {
                                                                if (ComboBoxMaxLength < strArr_ComboBox[i16_4].Length)
                                                                {
                                                                    ComboBoxMaxLength = (Int16)strArr_ComboBox[i16_4].Length;
                                                                }
                                                            }

                                                            Double dbl_Value = ((ToolStripComboBox)((ToolStripMenuItem)mn_MenuStrip.DropDownItems[j]).DropDownItems[i16_3]).Font.SizeInPoints * 0.75f;
                                                            Int16 i16_Value = (Int16)(dbl_Value * ComboBoxMaxLength);

                                                            ((ToolStripComboBox)((ToolStripMenuItem)mn_MenuStrip.DropDownItems[j]).DropDownItems[i16_3]).DropDownWidth = i16_Value;
                                                        }


                                                    }
                                                    else
                                                    {
                                                        // The message names the parent drop-down entry, not
                                                        // the failing sub-entry.
                                                        ErrorReport.ShowMessageBox(err, mn_MenuStrip.DropDownItems[j].Name);
                                                        return err;
                                                    }
                                                }
                                            }


                                        }
                                        catch { }
                                    }
                                }
                            }
                        }



                    }
                    else
                    {
                        // A failed top-level lookup is reported and ends the whole method.
                        ErrorReport.ShowMessageBox(err, ref_MenuStrip.Items[i].Name.ToString());
                        return err;
                    }


                }
                catch { }
            }
            // Result of the last lookup made. Separator lookups also assign err, so this value can
            // come from one of them.
            return err;
        }

        /// <summary>
        /// Handles only items whose exact type is ToolStripButton, and sets their tool tip and
        /// image but not their text. A failed lookup shows a message and the loop continues. Any
        /// exception, including a missing image file, ends the loop and returns
        /// XMLFileHatDasFalscheFormat.
        /// </summary>
        public static ProgrammErrors SetToolBarMenuNames(ref ToolStrip ref_ToolStrip, string param_str_AbsoluteXMLFilePathAndName, string param_str_AbsoluteImagePath, string param_str_LanguageNameInEnglish)
        {
            try
            {
                // Returned unchanged when the strip holds no ToolStripButton.
                ProgrammErrors err = ProgrammErrors.XMLFileNichtVorhanden;


                Int16 maxIndex = (Int16)ref_ToolStrip.Items.Count;
                for (short i = 0; i < maxIndex; i++)
                {
                    if (ref_ToolStrip.Items[i].GetType().ToString() == "System.Windows.Forms.ToolStripButton")
                    {
                        string strResult_MenuText;
                        string strResult_MenuBilddatei;
                        string strResult_MenuToolTip;

                        err = myXMLFunctions.GetToolBarMenuCaption(param_str_AbsoluteXMLFilePathAndName,
                                                                    ref_ToolStrip.Items[i].Name,
                                                                    param_str_LanguageNameInEnglish,
                                                                    out strResult_MenuText,
                                                                    out strResult_MenuBilddatei,
                                                                    out strResult_MenuToolTip);

                        if (err == ProgrammErrors.OK)
                        {

                            ref_ToolStrip.Items[i].ToolTipText = strResult_MenuToolTip;

                            // Replace turns every backslash in the whole path, including those
                            // inside the given image folder, into the platform separator; on
                            // Windows the path stays the same.
                            if (strResult_MenuBilddatei != "")
                            {
                                //hier muss der volle Pfad übergeben weden
                                ref_ToolStrip.Items[i].Image = System.Drawing.Image.FromFile((param_str_AbsoluteImagePath + "\\" + strResult_MenuBilddatei).Replace('\\', System.IO.Path.DirectorySeparatorChar));
                            }
                        }
                        else
                        {
                            ErrorReport.ShowMessageBox(err, ref_ToolStrip.Items[i].Name.ToString());
                        }

                    }
                }

                // Result of the last button's lookup, so an earlier failure shows only in its
                // message box.
                return err;

            }
            catch (Exception)
            {
                return ProgrammErrors.XMLFileHatDasFalscheFormat;
            }

        }

    }

}
