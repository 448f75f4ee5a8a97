using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;                                               // für benötigte Standardtypen
using System.ComponentModel;
using System.Threading;
using UniversalDataBaseConnection;                                                  // Um mit einer beliebigen Datenbank verbinden zu können
using EASYBUSFunctions;                                                             // Funktionssammlung zur Kommunikation mit 20M50-LS
using EASYBUSCommands;
using EBS20MGlobals;
using NeedfulThings;
using ErrorLogging;
using Conversions = NeedfulThings.Conversions;
using Functions = EASYBUSFunctions.Functions;

namespace DataCollector
{
    public class Service
    {
        /// <summary>
        /// Ereignis wird ausgelöst wenn ein Messwert empfangen wurde.
        /// Werfen einen Ergebnisparameter mit welcher das entsprechende cl_Measurment - Object erhalten wird
        /// </summary>
        public event EventHandler evh_ReceivedMeasuringValue;

        /// <summary>
        /// Ereignis wird ausgelöst wenn die Messdauer überschritten wurde
        /// </summary>
        public event EventHandler evh_CycleTimeExceeded;

        /// <summary>
        /// Ereignis wird ausgelöst wenn ein Fehler beim Auslesen geeben hat
        /// </summary>
        public event EventHandler evh_ErrorOccured;

        /// <summary>
        /// Ereignis wird ausgelöst wenn die Messung beendet wird
        /// </summary>
        public event EventHandler evh_MeasuringWasStopped;

        /// <summary>
        /// führt die Messung im Hintergrund aus
        /// </summary>
        private BackgroundWorker bgw;

        /// <summary>
        /// EventWaitHandle erlaubt es einen Thread zu pausieren, indem man die Methode WaitOne aufruft
        /// </summary>
        private EventWaitHandle ewh_CancelBackgroundTask = new AutoResetEvent(false);
        private EventWaitHandle ewh_WaitForTimerTick = new ManualResetEvent(false);

        /// <summary>
        /// Variable für die Einstellung der gewünschten ComPort
        /// </summary>
        private short priv_i16_ComPort = -1;

        /// <summary>
        /// wird benötigt für die PortSettings Funktion
        /// </summary>
        private short priv_i16_BaudRate = -1;

        /// <summary>
        /// wird benötigt für die PortSettings Funktion
        /// </summary>
        private short priv_i16_PegelWandler = -1;

        /// <summary>
        /// wird benötigt für die PortSettings Funktion
        /// </summary>
        private short priv_i16_Address = -1;

        /// <summary>
        /// gibt an ob der ComPort geöffnet wurde
        /// </summary>
        private bool _b_IsComPortOpen;

        /// <summary>
        /// gibt an ob der Prozess im Hintergrund beendet wurde
        /// </summary>
        private bool _b_ProcessFinished;

        /// <summary>
        /// gibt an ob der Prozess im Hintergrund ausgeführt wird
        /// </summary>
        private bool _b_ProcessRunning;

        /// <summary>
        /// der empfangene Statuscode
        /// </summary>
        private int priv_i32_StausCode;

        /// <summary>
        /// enthält den maximalen Messfehler
        /// </summary>
        private double _dbl_MaximumTimeDeviation;

        private System.Windows.Forms.Label _lbl_Dummy = new Label();

        /// <summary>
        /// Wird benötigt um den Messablauf toll getimed zu starten.
        /// </summary>
        private System.Windows.Forms.Timer _tmr_Mearuring = new System.Windows.Forms.Timer();

        /// <summary>
        /// den aktuellen Zeitstempel von NOW
        /// </summary>
        private DateTime _dt_Time;

        // gibt an ob die Com-Schnittstelle richtig initialisiert worden ist
        private bool _b_PortIsCorrectlyInitialized;

        /// <summary>
        /// speichert die Konfiguration aller Module
        /// </summary>
        private EASYBUSNavigationPanel.cl_Tag[] priv_ModuleSettings;

        private bool FirstRun = true;

        /// <summary>
        /// kleinste Zeit der Erfassung: 0.5s
        /// </summary>
        private double priv_dbl_MinimalQueryingTime = 0.5;

        /// <summary>
        /// gibt an ob der Identifikator neu abgerufen werden muss
        /// </summary>
        private bool _b_ReadInIDNumber;

        // gibt an ob ein Handmessgerät verwendet wird
        private bool priv_b_Handmessgerät;

        // gibt an der wievielte Messwert gemessen wird
        private short _i16_MeasuringCounter;

        //Fehlerausgaben
        public short Priority;
        public double FloatValue;               // Es können zwei Messwerte gemeldet werden --> Messwert und ggf. Korrekturfaktor, z.B. Temperatur bei Durchflussrechnung
        public int IntegerValue;
        public short ErrorCode;


        public Service()
        {
            InitializeComponents();
        }


        /// <summary>
        /// Komponenten mit Wert belegen
        /// </summary>
        private void InitializeComponents()
        {
            InitializeBackgroundWorker();

            _b_ProcessFinished = false;
            _b_ProcessRunning = false;

            priv_i16_ComPort = -1;
            priv_i16_BaudRate = -1;
            priv_i16_PegelWandler = -1;
            priv_i16_Address = -1;

        }


        #region Background Worker
        /// <summary>
        /// Hintergrundkomponenten intialisieren
        /// </summary>
        private void InitializeBackgroundWorker()
        {
            //Neuen Instanz von BackgroundWorker anlegen
            bgw = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };

            //Ereignishandler zuweisen
            bgw.DoWork += new DoWorkEventHandler(DoWork);
            bgw.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
            bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted);

        }

        /// <summary>
        /// Ereignis wird ausgelöst wenn die Methode DoWork beendet wurde.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _b_ProcessRunning = false;
            _b_ProcessFinished = true;
            RaiseEvent(evh_ProcessFinished, this);
        }

        /// <summary>
        /// wird aufgerufen wenn sich der Fortschritt des Hintergrundprozesses ändert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // nothing so far
        }
        #endregion

        #region COM Port Init and Forced Processes
        /// <summary>
        /// Öffnen des ausgewählten Com Ports
        /// </summary>
        /// <returns>flag wether an error occured</returns>
        private short OpenCom()
        {
            short i16_RetVal = 0;
            if (priv_i16_PegelWandler == 8)
            {
                i16_RetVal = Functions.OpenCom(priv_i16_ComPort, 3840, 7);
                priv_b_Handmessgerät = true;
            }
            else
            {
                i16_RetVal = Functions.OpenCom(priv_i16_ComPort, priv_i16_BaudRate, priv_i16_PegelWandler);
                priv_b_Handmessgerät = false;
            }
            if (i16_RetVal >= 0)
            {
                _b_IsComPortOpen = true;
            }
            else
            {
                _b_IsComPortOpen = false;
            }

            return i16_RetVal;

        }


        /// <summary>
        /// Schließen des verwendeten Com Ports
        /// </summary>        
        /// <returns>flag whether an error occured</returns>
        private short CloseCom()
        {
            short i16_RetVal = Functions.CloseCom(priv_i16_ComPort);
            if (i16_RetVal >= 0)
            {
                _b_IsComPortOpen = false;
            }
            return i16_RetVal;
        }


        #endregion

        /// <summary>
        /// Tick Ereignis
        /// </summary>
        private void _tmr_Mearuring_Tick(object sender, EventArgs e)
        {
            ewh_WaitForTimerTick.Set(); // sendet einen signal
            short l_i16_OpenError = 0;

            if (_b_IsComPortOpen == false)
            {
                l_i16_OpenError = OpenCom();
            }

            try
            {
                DateTime l_dt_StartTime = Conversions.Make500MilliSecondsInterval(DateTime.UtcNow);
                foreach (var module in priv_ModuleSettings)
                {
                    TimeSpan l_ts_Time = Conversions.Make500MilliSecondsInterval(DateTime.UtcNow) - l_dt_StartTime;
                    module.ModuleProperties.UpdateQueryTime(_tmr_Mearuring.Interval + l_ts_Time.TotalMilliseconds); //ms

                    if (module.ModuleProperties.TimeToQuery <= 0)
                    {
                        // each module starts from the port's state, not from the module before it
                        short l_i16_Error = l_i16_OpenError;
                        //Queryresult
                        short l_i16_StatusCode = 0;
                        double l_dbl_MeasuringValue = 0;
                        int l_i32_ModuleId = 0;
                        int l_i32_SystemStatus = 0;

                        // measurment holder
                        cl_Measurment l_cl_Measuring = new cl_Measurment((int)module.ModuleProperties.IDNumber, module.ModuleProperties.Address,
                                                                              priv_i16_ComPort);

                        DateTime l_dt_Start = DateTime.UtcNow;
                        if (l_i16_Error >= 0)
                        {
                            l_i16_Error = Functions.Transmit(module.ModuleProperties.Address, EBTransmitFunktion.GetIdentifier,
                                                                  ref l_i16_StatusCode, ref l_dbl_MeasuringValue, ref l_i32_ModuleId);

                            // Condition for not having accepted the right baudrate anymore
                            if (priv_b_Handmessgerät == true)
                            {
                                if (l_i16_Error == (short)Programmfehler.DetehctedCOMPortIsClosed)
                                {
                                    l_i16_Error = Functions.CloseCom(priv_i16_ComPort);
                                    l_i16_Error = Functions.OpenCom(priv_i16_ComPort, priv_i16_BaudRate, priv_i16_PegelWandler);
                                    l_i16_Error = Functions.Transmit(module.ModuleProperties.Address, EBTransmitFunktion.GetIdentifier,
                                                                      ref l_i16_StatusCode, ref l_dbl_MeasuringValue, ref l_i32_ModuleId);
                                }
                                else if (l_i16_Error == (short)Programmfehler.OK)
                                {
                                    priv_i16_BaudRate = 3840;
                                    priv_i16_PegelWandler = 7;
                                }
                            }



                            if (l_i16_Error >= 0)
                            {
                                // wenn kein Fehler auslesen, wenn doch Fehlermeldung vorbereiten.
                                if (l_i16_StatusCode >= 0)
                                {
                                    double l_Dummy2 = 0;
                                    l_i16_Error = Functions.Transmit(module.ModuleProperties.Address, EBTransmitFunktion.GetStatus,
                                                                      ref l_i16_StatusCode, ref l_Dummy2, ref l_i32_SystemStatus);
                                }
                            }
                            else
                            {
                                if (l_i16_Error != (short)Programmfehler.BlockedLineMEssageForMinusOne)
                                {
                                    l_dbl_MeasuringValue = -999999.999999;
                                }

                                // Error related message was prepared                                
                                string _errorString = module.ModuleProperties.GetFullIdentification();
                                _errorString += "\n" + module.ModuleProperties.GetPortNameAndNumber();
                                _errorString += "\n" + module.ModuleProperties.Address.ToString();
                                _errorString += "\n" + (module.ModuleProperties.CycleTime * 1000d).ToString();
                                _errorString += "\n" + l_i16_Error.ToString();
                                _errorString += "\n" + l_dbl_MeasuringValue.ToString();
                                _errorString += "\n" + l_i32_SystemStatus.ToString();
                                RaiseEvent(evh_ErrorOccured, _errorString);

                            }

                        } // end condition error occured while opening port.
                        else
                        {
                            l_dbl_MeasuringValue = -999999.999999;
                            l_i32_ModuleId = 0;
                            l_i32_SystemStatus = 0;

                        }

                        // store datas
                        l_cl_Measuring.StoreMeasuringResult(l_i16_Error, l_i32_ModuleId, l_dbl_MeasuringValue, (ushort)l_i32_SystemStatus, Conversions.Make500MilliSecondsInterval(DateTime.UtcNow));
                        module.ModuleProperties.ResetQueryTime(DateTime.UtcNow);

                        // raise results
                        try
                        {
                            var param = new object[] { l_cl_Measuring, module };

                            RaiseEvent(evh_ReceivedMeasuringValue, param);
                        }
                        catch (Exception e1)
                        {
                            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                            string message = "Function: " + st.GetFrame(0).GetMethod() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                            ErrorLogging.EventLogging.WriteEventLog(message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), e1, System.Diagnostics.EventLogEntryType.Error);
                            throw new Exception(message + " failed...\n" + System.Reflection.Assembly.GetExecutingAssembly().FullName.ToString(), e1);
                        }
                    }
                }
            }
            catch (Exception a)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                string message = "Function: " + st.GetFrame(0).GetMethod() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                ErrorLogging.EventLogging.WriteEventLog(message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), a, System.Diagnostics.EventLogEntryType.Error);
                throw new Exception(message + " failed...\n" + System.Reflection.Assembly.GetExecutingAssembly().FullName.ToString(), a);
            }
            if (_b_IsComPortOpen == true)
            {
                CloseCom();
            }

        }

        /// <summary>
        /// Ereignis welches im Hintergrund die Datenverarbeitung durchführt. 
        /// </summary>        
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                priv_i16_ComPort = priv_ModuleSettings[0].ModuleProperties.PortNumber;
                Functions.OpenCom(priv_i16_ComPort, priv_i16_BaudRate, priv_i16_PegelWandler);
                    
                // Function that mainly transmits a measurement
                _tmr_Mearuring.Start();

                ewh_WaitForTimerTick.Reset();
                // wait till timer stops
                ewh_CancelBackgroundTask.WaitOne();

                _tmr_Mearuring.Stop();
                _tmr_Mearuring.Enabled = false;

                // dummy because else loop will not work with CancelAsync - Command. 
                e.Result = 0;

                Functions.CloseCom(priv_i16_ComPort);
            }
            catch (Exception a)
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                string message = "Function: " + st.GetFrame(0).GetMethod() + "in File: " + st.GetFrame(0).GetFileName() + " in Line: " + st.GetFrame(0).GetFileLineNumber();
                ErrorLogging.EventLogging.WriteEventLog(message + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), a, System.Diagnostics.EventLogEntryType.Error);
                throw new Exception(message + " failed...\n" + System.Reflection.Assembly.GetExecutingAssembly().FullName.ToString(), a);
            }
            ErrorCode = Functions.CloseCom(priv_i16_ComPort);
        }



        #region Valid and Suitable Measuring Results
        /// <summary>
        /// Prüft ob in den nächsten 10 Messaufnahme die Messstelle initialisiert werden muss.
        /// </summary>
        /// <returns>-> gibt an ob es notwendig ist den Identifikator neu abzurufen.</returns>
        private bool DoIHaveToReadID()
        {
            _i16_MeasuringCounter += 1;
            if (_i16_MeasuringCounter > 10)
            {
                _i16_MeasuringCounter = 0;
                _b_ReadInIDNumber = true;
            }
            else
            {
                _b_ReadInIDNumber = false;
            }

            return _b_ReadInIDNumber;

        }
        #endregion

        #region Eventhandler
        private void RaiseEvent(EventHandler e, object o)
        {
            if (e != null) // If there is an event subscribed
            {
                e(o, null);
            }
        }
        #endregion


        #region Public Methods
        /// <summary>
        /// Das Ereignis wird ausgelöst wenn der Hintergrundprozess beendet wird
        /// </summary>
        public event EventHandler evh_ProcessFinished;

        /// <summary>
        /// startet den Hintergrundprozess
        /// </summary>
        public Programmfehler StartProcessInBackground(EASYBUSNavigationPanel.cl_Tag[] param_ModuleSettings)
        {
            if (_b_PortIsCorrectlyInitialized == true)
            {
                priv_ModuleSettings = param_ModuleSettings;

                foreach (var module in param_ModuleSettings)
                {
                    module.evh_MesauringWasStopped += new EventHandler(ModuleProperties_evh_MesauringWasStopped);
                }
                _b_ProcessRunning = true;
                _b_ProcessFinished = false;

                // Parameter eines jeden einzelnen Timertick Setzen
                _tmr_Mearuring.Tick -= new EventHandler(_tmr_Mearuring_Tick);
                _tmr_Mearuring.Tick += new EventHandler(_tmr_Mearuring_Tick);
                _tmr_Mearuring.Interval = 10;
                _tmr_Mearuring.Enabled = true;

                bgw.RunWorkerAsync();
                return (Programmfehler.OK);
            }
            else
            {
                if (priv_i16_ComPort < 0)
                {
                    return (Programmfehler.InitialisationError);
                }
                if (priv_i16_PegelWandler < 0)
                {
                    return (Programmfehler.KeinPegelwandlerGewählt);
                }
                if (priv_i16_BaudRate < 0)
                {
                    return (Programmfehler.InitialisationError);
                }
                if (priv_i16_Address < 0)
                {
                    return (Programmfehler.AdresseUngültig);
                }
                _b_ProcessRunning = false;
                _b_ProcessFinished = true;
                return (Programmfehler.InitialisationError);
            }
        }

        /// <summary>
        /// wird aufgerufen, wenn die Messung gestoppt wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModuleProperties_evh_MesauringWasStopped(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Hintergrundprozess beenden
        /// </summary>
        public void StopBackgroundProcess()
        {
            bgw.CancelAsync();
            if (bgw.CancellationPending == true) ewh_CancelBackgroundTask.Set();
        }

        /// <summary>
        /// Enthält System-Setting der COM-Schnittstelle
        /// </summary>
        /// <param name="param_i16_BaudRate">voreingestellte Baudrate / voreingestellter Pegelwandlereinstellung</param>
        /// <param name="param_i16_ConverterType">der verwendete Pegelwandler</param>
        public void PortSettings(short param_i16_BaudRate, short param_i16_ConverterType)
        {
            PortSettings(param_i16_BaudRate, param_i16_ConverterType, 0);

        }

        public void PortSettings(short param_i16_BaudRate, short param_i16_ConverterType, int param_i32_AdditionalDelay)
        {
            priv_i16_BaudRate = param_i16_BaudRate;
            priv_i16_PegelWandler = param_i16_ConverterType;

            Functions.SetAdditionalDelayTime(param_i32_AdditionalDelay);

            // Die Address sowie der ComPort müssen nicht überprüft werden, da diese in einer anderen Funkion stattfindet.
            if (param_i16_BaudRate == 4800 && param_i16_ConverterType > -1)
            {
                _b_PortIsCorrectlyInitialized = true;
            }
            else
            {
                _b_PortIsCorrectlyInitialized = false;
            }

        }
        #endregion

        #region Properties

        /// <summary>
        /// Getter/Setter um den durch Windows verursachten Delay-Zeiten zu berücksichtigen.
        /// </summary>
        public int AdditionalDelay
        {
            get { return Functions.GetAdditionalDelayTime(); }
            set { Functions.SetAdditionalDelayTime(value); }
        }


        /// <summary>
        /// Getter für Flag-Wert
        /// </summary>
        public bool ProcessFinished
        {
            get { return _b_ProcessFinished; }
        }

        /// <summary>
        /// Getter für Flag wether thread process is running
        /// </summary>
        public bool ProcessRunning
        {
            get { return _b_ProcessRunning; }
        }

        /// <summary>
        /// Getter/Setter für MaximalesTiming.
        /// </summary>
        public double MaximumTimeDeviation
        {
            set { _dbl_MaximumTimeDeviation = value; }
            get { return _dbl_MaximumTimeDeviation; }
        }
        #endregion
    }
}
