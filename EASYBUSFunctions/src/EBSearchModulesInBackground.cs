using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows.Forms;
using System.Xml.Serialization;

using EASYBUSCommands;
using static EASYBUSFunctions.ErrorReport;
using System.Reflection;

namespace EASYBUSFunctions {
    /// <summary>
    /// Search for all EASYBUS-modules
    /// Find all modules on the port and report them
    /// </summary>
    public class EBSearchModulesInBackground {

        /// <summary>
        /// Background Worker that search for modules in the background
        /// </summary>
        BackgroundWorker bgw;

        // Variables
        /// <summary>
        /// Process had been finished
        /// </summary>
        bool _b_ProcessFinished;

        /// <summary>
        /// Process is running
        /// </summary>
        bool _b_ProcessRunning;

        /// <summary>
        /// Offset correction of the scaling
        /// </summary>
        double _dbl_Offset;

        /// <summary>
        /// Multiplicating error of the scaling
        /// </summary>
        double _dbl_Scale;

        /// <summary>
        /// Time which had been taken for the search
        /// </summary>
        TimeSpan _ts_TotalTime;

        /// <summary>
        /// Time which had been needed for transmissions
        /// </summary>
        TimeSpan _ts_TransmitTime;

        /// <summary>
        /// Time of creation of result
        /// </summary>
        DateTime _dt_Time; 

        // Events
        /// <summary>
        /// Search process is done
        /// </summary>
        event EventHandler evh_ProcessHadBeenFinished;

        /// <summary>
        /// Search for modules have finished
        /// </summary>
        public event EventHandler evh_ProcessFinished;

        /// <summary>
        /// Found any module wich is connected to the port
        /// </summary>
        public event EventHandler evh_FoundModule;

        /// <summary>
        /// Found any EB3000 module wich is connected to the port
        /// </summary>
        public event EventHandler evh_FoundEB3000;

        /// <summary>
        /// Found any EB2000 module wich is connected to the port
        /// </summary>
        public event EventHandler evh_FoundEB2000;

        /// <summary>
        /// Found any EBUW232A module wich is connected to the port
        /// </summary>
        public event EventHandler evh_FoundEBUW232A;

        // global Variables
        /// <summary>
        /// Use Event to do process
        /// Set when work is done
        /// </summary>
        public ManualResetEvent IsProcessStillRunning = new System.Threading.ManualResetEvent(false);

        /// <summary>
        /// EB3000 had been found
        /// </summary>
        bool _b_EB3000Found = false;

        /// <summary>
        /// Number of EB3000 module found
        /// </summary>
        short _i16_EB3000Nodes = 0;

        /// <summary>
        /// EB2000 had been found
        /// </summary>
        bool _b_EB2000Found = false;

        /// <summary>
        /// EBUS232A had been found
        /// </summary>
        bool _b_EBUS232AFound = false;

        /// <summary>
        /// Read status code with next read
        /// Status code will not be initialized after using the transmit function of the EASYBus
        /// So the status must beread with next transmit function imediatly after received 
        /// </summary>
        bool _b_ReadStatusCodeImmediately = false;

        /// <summary>
        /// Read ID number before any start action
        /// </summary>
        bool _b_ReadIDNumberBeforeStartingAction = false;

        /// <summary>
        /// Serial Port Settings
        /// </summary>
        short _i16_ComPort = -1;

        /// <summary>
        /// Serial Port Settings
        /// </summary>
        short _i16_BaudRate = -1;

        /// <summary>
        /// Serial Port Settings
        /// </summary>
        short _i16_PegelWandler = -1;

        /// <summary>
        /// 1 Ws RS232
        /// </summary>
        bool _b_Handmessgeräte = false;

        /// <summary>
        /// Transmit parameter
        /// </summary>
        short _i16_Address = -1;

        /// <summary>
        /// Transmit parameter
        /// </summary>
        int _i32_IDNumber = 0;        

        /// <summary>
        /// Number of channels in a module
        /// </summary>
        short _i16_Kanalzahl = 0;

        /// <summary>
        /// Displaysettings
        /// </summary>
        short _i16_AnzeigeDecimalPointPosition = -1;

        /// <summary>
        /// Displaysettings
        /// </summary>
        short _i16_AnzeigeMessArt = -1;

        /// <summary>
        /// Displaysettings
        /// </summary>
        short _i16_AnzeigeMessEinheit = -1;

        /// <summary>
        /// Transmit parameter
        /// </summary>
        short _i16_VersionNumber = -1;

        /// <summary>
        /// Alarmsettings
        /// </summary>
        double _dbl_MaxAlarm = 0;

        /// <summary>
        /// Alarmsettings
        /// </summary>
        double _dbl_MinAlarm = 0;

        /// <summary>
        /// Alarmsettings
        /// </summary>
        short _i16_AlarmDelay = 0;

        /// <summary>
        /// Display range (-999999.999999 = unknown, as in the module tag)
        /// </summary>
        double _dbl_MinAnzeigeBereich, _dbl_MaxAnzeigeBereich;

        /// <summary>
        /// Module has settings ascending id numbers
        /// </summary>
        bool _b_SteigendeIDNummern = false;

        /// <summary>
        /// Transmit parameter
        /// </summary>
        short _i16_Priority = 0;

        /// <summary>
        /// Transmit parameter
        /// </summary>
        double _dbl_FloatValue = 0;

        /// <summary>
        /// Transmit parameter
        /// </summary>
        int _i32_IntegerValue = 0;

        /// <summary>
        /// Device status code
        /// </summary>
        UInt16 _i16_StausCode = 0;

        /// <summary>
        /// Counter
        /// Point to module search module
        /// </summary>
        short ModuleCounter = 1;

        /// <summary>
        /// Additional delay during transmit
        /// </summary>
        int priv_i32_AdditionalDelay = 0;

        /// <summary>
        /// Contain error code of communication functions
        /// </summary>
        public short ErrorCode = 0;


        /// <summary>
        /// Constructor
        /// </summary>
        public EBSearchModulesInBackground() {
            // Initialization
            this.InitializeComponents();

            evh_ProcessHadBeenFinished += new EventHandler(EBSearchModulesInBackground_evh_ProcessHadBeenFinished);
        }

        /// <summary>
        /// Rise Event if search will be finished
        /// </summary>
        /// <param name="sender">Object sender</param>
        /// <param name="e">EventArgs with all necessary data</param>
        void EBSearchModulesInBackground_evh_ProcessHadBeenFinished(object sender, EventArgs e) {
            this.RaiseEvent(evh_ProcessFinished, this);
        }

        /// <summary>
        /// Initializing all components and variables
        /// </summary>
        void InitializeComponents() {
            // Initialize Background Worker
            this.InitializeBackgroundWorker();

            this._b_ProcessFinished = false;            // Process had been not finished
            this._b_ProcessRunning = false;             // Process is not running

            this._i16_ComPort = -1;                     // ComPort
            this._i16_BaudRate = -1;                    // BaudRate
            this._i16_PegelWandler = -1;                // PegelWandler
            this._i16_Address = -1;                     // Address of module            
        }

        /// <summary>
        /// Initializing BackgroundWorker
        /// </summary>
        void InitializeBackgroundWorker() {
            // Create Background Worker
            this.bgw = new BackgroundWorker();

            // Configure Background Worker
            this.bgw.WorkerReportsProgress = true;          // Report progress
            this.bgw.WorkerSupportsCancellation = true;     // Allow cancellation

            // Register event handlers 
            this.bgw.DoWork += new DoWorkEventHandler(DoWork);                                      // Do the work
            this.bgw.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);           // Progress changed
            this.bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted);  // Task completed
        }

        /// <summary>
        /// Task completed - check reason for work end
        /// </summary>
        /// <param name="sender">Background Worker Object</param>
        /// <param name="e">RunWorkerCompleted object</param>
        void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // Cancelled
            if (e.Cancelled) {
            }
            // Completed
            else {
            }
            // Check for error code
            object result = (e.Error == null && !e.Cancelled) ? e.Result : null;
            if (result != null && (short)result < 0) {
            }
            // Reset flags
            this._b_ProcessRunning = false;
            this._b_ProcessFinished = true;
            // Raise event that process have had finished
            this.RaiseEvent(evh_ProcessHadBeenFinished, result);
        }

        /// <summary>
        /// Report progress of background worker
        /// </summary>
        /// <param name="sender">Background Worker Object</param>
        /// <param name="e">ProgressChanged object</param>
        void ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // Event has data
            if (e.UserState != null) {
                // Raise event
                this.RaiseEvent(this.evh_FoundModule, e.UserState);
            }
        }

        /// <summary>
        /// Compound transmittest
        /// Open port without communication options
        /// Open port with options
        /// </summary>
        void CheckForMasterModules() {
            // First close port, necessary for re-connection
            this.ErrorCode = Functions.CloseCom(this._i16_ComPort);
            // First access without any paramters to the port 
            this.ErrorCode = Functions.OpenCom(this._i16_ComPort, this._i16_BaudRate, 1);
            if (this.priv_i32_AdditionalDelay > 0) {
                Functions.SetAdditionalDelayTime(this.priv_i32_AdditionalDelay);
            }
            // First close port, because of changing the communication type
            this.ErrorCode = Functions.CloseCom(this._i16_ComPort);
            // Openport for seaching modules
            this.ErrorCode = Functions.OpenCom(this._i16_ComPort, this._i16_BaudRate, (short)this._i16_PegelWandler);
            if (this.priv_i32_AdditionalDelay > 0) {
                Functions.SetAdditionalDelayTime(this.priv_i32_AdditionalDelay);
            }
        }

        /// <summary>
        /// Function to disable/reset the EB3000
        /// Check for every Node ...if true disable node
        /// If disable command was successful reset address interface to 0x01_fc  ... equals EB3000, 
        /// To disable the EB3000 the node address must be 0xnn_fd, so write 1 into the EEPROM of the EB3000
        /// If the command has not been successful it means, that there is no interface on this address
        /// To reset node address to ...fc
        ///                     writes 0xfc into the eeprom
        ///                     address still equals 0xnn_fd
        /// </summary>
        /// <param name="param_b_SearchAllNodes">Bool: True search for all posible nodes false end search after first node not found</param>
        /// <returns>Number of EB3000 nodes found</returns>
        short DisableEB3000Function(bool param_b_SearchAllNodes) {
            // First access without any paramters to the port, to initialize the port
            ErrorCode = Functions.CloseCom(this._i16_ComPort);
            ErrorCode = Functions.OpenCom(this._i16_ComPort, this._i16_BaudRate, 1);
            for(short node_id = 1; node_id <= 14; node_id++) {
                // Refresh transmit parameters
                this._i16_Priority = 0;
                this._i32_IntegerValue = 0;
                this._dbl_FloatValue = 257;                
                // Refresh address parameters
                Int16 i16_send_address = (Int16)((node_id << 8) | 0xfc);
                // Check interface for existing EB3000
                this.ErrorCode = Functions.Transmit(i16_send_address, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBSendS, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                // If Error Code is not lower than 0      
                if (this.ErrorCode >= 0) {
                    // Refresh transmit parameters
                    this._i16_Priority = 0;
                    this._i32_IntegerValue = 1;
                    this._dbl_FloatValue = 256;
                    // Now write the "Disable" value in the EEPROM
                    this.ErrorCode = Functions.Transmit(i16_send_address, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBSendS, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                    // EB3000 Found
                    this._b_EB3000Found = true;
                    // Count how many Nodes ... Address are found
                    this._i16_EB3000Nodes++;
                }
                // If flag is not set stop at the first node without answer
                if (param_b_SearchAllNodes == false && this.ErrorCode < 0) {
                    break;
                }
            }
            this.ErrorCode = Functions.CloseCom(this._i16_ComPort);
            this.ErrorCode = Functions.OpenCom(this._i16_ComPort, this._i16_BaudRate, this._i16_PegelWandler);
            // Finished return Number of nodes found
            return this._i16_EB3000Nodes;
        }

        /// <summary>
        /// With this function it is possible to enable the EB3000
        /// In the past it could only been detected by waiting some seconds to search any node addresses
        /// Later on it was possible to reconfigure the EB3000 to a normal EB21xx Interface
        /// Therefore it can be searched for any other module after transmittion of this function
        /// Enable EB3000 works only, if the changed from 0xnn_fc to 0xnn_fd has been took pace!!!
        /// </summary>
        /// <param name="param_b_SearchAllNodes">Bool: True search for all posible nodes false end search after first node not found</param>
        /// <returns>Number of EB3000 nodes found</returns>
        short EnableEB3000Function(bool param_b_SearchAllNodes) {
            // First open port without any communication parameters
            this.ErrorCode = Functions.CloseCom(this._i16_ComPort);
            this.ErrorCode = Functions.OpenCom(this._i16_ComPort, this._i16_BaudRate, 1);
            if (this.priv_i32_AdditionalDelay > 0) {
                Functions.SetAdditionalDelayTime(this.priv_i32_AdditionalDelay);
            }
            // Search all posible nodes
            for (short node_id = 1; node_id <= 14; node_id++) {
                // Resetting all value            
                this._i16_Priority = 0;
                this._i32_IntegerValue = 1;
                this._dbl_FloatValue = 257;
                
                // Refresh address parameters
                Int16 i16_send_address = (Int16)((node_id << 8) | 0xfc);

                // Check interface for existing EB3000
                this.ErrorCode = Functions.Transmit(i16_send_address, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBSendS, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                // If Error Code is not lower than 0                
                if (this.ErrorCode >= 0) {
                    // Refresh transmit parameters
                    this._i16_Priority = 0;
                    this._i32_IntegerValue = 1;
                    this._dbl_FloatValue = 256;
                    // Now write the "Enable" value in the EEPROM
                    this.ErrorCode = Functions.Transmit(i16_send_address, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBSendS, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                    // EB3000 Found
                    this._b_EB3000Found = true;
                    // Count how many Nodes ... Address are found
                    this._i16_EB3000Nodes++;
                }
                // If flag is not set stop at the first node without answer
                if (param_b_SearchAllNodes == false && this.ErrorCode < 0) {
                    break;
                }
            }
            this.ErrorCode = Functions.CloseCom(this._i16_ComPort);
            this.ErrorCode = Functions.OpenCom(this._i16_ComPort, this._i16_BaudRate, this._i16_PegelWandler);
            // Return number of nodes found
            return this._i16_EB3000Nodes;
        }

        /// <summary>
        /// Checks for EB3000 nodes
        /// If EB 3000 was found, report it
        /// add number of nodes
        /// </summary>
        /// <returns>Number of EB3000 nodes found</returns>
        short CheckForEB3000Nodes() {

            this.ErrorCode = Functions.OpenCom(this._i16_ComPort, this._i16_BaudRate, 1);
            if (this.priv_i32_AdditionalDelay > 0) {
                Functions.SetAdditionalDelayTime(this.priv_i32_AdditionalDelay);
            }
            Int32 i32_temp_string = 0;
            short TempId = 1;                           // Start with first EB3000-Node
            Int32[] i32_Range_Begin = new Int32[20];
            // Search all posible nodes

            while (TempId <= 14) {
                Int16 i16_Address = (Int16)((TempId << 8) | 0xfc);

                this.ErrorCode = Functions.Transmit(i16_Address, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBSendS, ref this._i16_Priority, ref this._dbl_FloatValue, ref i32_temp_string);
                // EB3000 found
                if (this.ErrorCode >= 0) {
                    this._b_EB3000Found = true;
                    this._i16_EB3000Nodes++;

                    // Report every found EB3000
                    bgw.ReportProgress((int)TempId, new object[] { this._i16_ComPort, i16_Address });

                    // Send EB3000 Name and Type
                    String ReadString;
                    // Read string value
                    short i16_count = (short)17;
                    ReadString = "";

                    this.ErrorCode = Functions.TransmitString(i16_Address, (EASYBUSCommands.EBTransmitStringFunktion)EBTransmitStringFunktion.EBReadString, ref this._i16_Priority, ref ReadString, ref i16_count);
                    // Something was wrong
                    if (ReadString != null) {
                        // Delete \0 from string
                        ReadString = ReadString.Replace("\0", "").Replace("\t", "");
                    }

                    this._i16_Kanalzahl = 0;
                    for (short sensor_data_count = 0; sensor_data_count < 20; sensor_data_count++) {
                        i32_Range_Begin[sensor_data_count] = 0;
                        // Query for module
                        i32_Range_Begin[sensor_data_count] = 0;
                        // EASYBUS command
                        this._dbl_FloatValue = 9216 + sensor_data_count;
                        Int32 i32_read_value = 0;
                        this.ErrorCode = Functions.Transmit(i16_Address, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBGetModuleAdr, ref this._i16_Priority, ref this._dbl_FloatValue, ref i32_read_value);
                        // Module Found
                        if (this.ErrorCode >= 0 && i32_read_value != 0xff) {
                            this._i16_Kanalzahl++;                            
                            // Read sensor id
                            this.ErrorCode = Functions.Transmit((Int16)i32_read_value, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBSendS, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                            // Read fromular correct                                    
                            if (this.ErrorCode >= 0) {
                                i32_Range_Begin[sensor_data_count] = this._i32_IntegerValue;
                            }
                        }
                    }
                    bgw.ReportProgress((int)TempId, new object[] { this._i16_ComPort, i16_Address, i32_temp_string, ReadString, this._i16_Kanalzahl, i32_Range_Begin });
                }
                TempId += 1;
            }
            this.ErrorCode = Functions.CloseCom(this._i16_ComPort);

            return this._i16_EB3000Nodes;
        }

        /// <summary>
        /// Do the work
        /// </summary>
        /// <param name="sender">Background Worker Object</param>
        /// <param name="e">DoWork object</param>
        void DoWork(object sender, DoWorkEventArgs e) {
            // Get current time, save it to time of creation of the result
            DateTime Start = DateTime.UtcNow;
            // At least one module answered
            bool b_ModuleFound = false;

            Assembly ass;
            Module[] modules;
            System.Diagnostics.FileVersionInfo versionInfo;

            ass = System.Reflection.Assembly.GetEntryAssembly();
            modules = ass.GetModules();
            versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(modules[0].FullyQualifiedName);

            try {
                System.Threading.Thread.Sleep(0);

                // Open communication port with distinct settings
                // old handheld devices
                // communication is only RS-232 ( 3840 Baud ) and serial W1
                if ((this._b_Handmessgeräte == true) && (this._i16_PegelWandler == 8)) {
                    this.ErrorCode = Functions.OpenCom(this._i16_ComPort, 3840, 7);
                } else {
                    this.ErrorCode = Functions.OpenCom(this._i16_ComPort, this._i16_BaudRate, this._i16_PegelWandler);
                }
                if (this.priv_i32_AdditionalDelay > 0) {
                    Functions.SetAdditionalDelayTime(this.priv_i32_AdditionalDelay);
                }

                // No errors
                if (this.ErrorCode >= 0) {

                    // Search for all normal Modules
                    this.ModuleCounter = 1;

                    while (ErrorCode >= 0 && !e.Cancel) {
                        // Request to GUI - edit form elements with new information message etc.
                        bgw.ReportProgress((int)this.ModuleCounter, new object[] { this._i16_ComPort, this.ModuleCounter });

                        // Some devices do not answer correctly at once, so up to 2 retries are made
                        int retries = 0;
                        // Error code is reset after the module had been handled
                        bool b_ResetErrorCode = false;
                        // Search has to be stopped
                        bool b_StopSearch = false;

                        // retry communications
                        while (true) {
                            // Send read command to actual address
                            this.ErrorCode = Functions.Transmit((Int16)this.ModuleCounter, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBSendS, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IDNumber);
                            if (this._b_Handmessgeräte) {
                                // Old handheld modules after changing produkt, there is no
                                // signal anymore on com port
                                // error -34 means no port found
                                if (this.ErrorCode == (short)ProgrammErrors.KeineEchodatenEmpfangen) {
                                    // Close communications
                                    Functions.CloseCom(this._i16_ComPort);
                                    this.ErrorCode = Functions.OpenCom(this._i16_ComPort, this._i16_BaudRate, this._i16_PegelWandler);
                                    // Wait some time for the sensor to change
                                    Thread.Sleep(2500);
                                    // try to get signal from sensor
                                    this.ErrorCode = Functions.Transmit((Int16)this.ModuleCounter, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBSendS, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IDNumber);
                                } else if (this.ErrorCode == 0) {
                                    // Save actual RS-485 settings
                                    this._i16_BaudRate = 3840;
                                    this._i16_PegelWandler = 7;
                                }
                            }
                            // Only accept ids of the expected module families
                            if (versionInfo.CompanyName.Contains("KOBOLD")) {
                                if (((0x60000000 != (0xF0000000 & this._i32_IDNumber)) && (0x50000000 != (0xF0000000 & this._i32_IDNumber)))) {
                                    this.ErrorCode = -23;
                                }
                            }

                            // No module on this address
                            if (this.ErrorCode < 0) {
                                break;
                            }

                            b_ModuleFound = true;

                            String StrTemp;
                            Int16 count = (short)17;
                            // read type..
                            StrTemp = "";

                            this.ErrorCode = Functions.TransmitString((Int16)this.ModuleCounter, (EASYBUSCommands.EBTransmitStringFunktion)EBTransmitStringFunktion.EBReadString, ref this._i16_Priority, ref StrTemp, ref count);

                            // Something was wrong
                            if (StrTemp != null) {
                                // Delete \0 from string
                                StrTemp = StrTemp.Replace("\0", "").Replace("\t", "");
                            }

                            this.ErrorCode = Functions.Transmit((Int16)this.ModuleCounter, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBReadLogCount, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                            this._i16_Kanalzahl = (short)this._i32_IntegerValue;
                            this._b_SteigendeIDNummern = true;
                            this._dbl_MinAnzeigeBereich = this._dbl_MaxAnzeigeBereich = -999999.999999;

                            // Command not supported (-38) or module with consecutive channel addresses
                            if (this.ErrorCode == -38 || (this._dbl_FloatValue == 1.0 && this.ErrorCode >= 0)) {
                                // Die Kanalzahl konnte nicht gelesen werden.
                                if (this.ErrorCode < 0) {
                                    this._b_SteigendeIDNummern = false;
                                    this._i16_Kanalzahl = 0;
                                }

                                // Wait for names of channels ...
                                StrTemp = "";

                                // Read the display appearance informaation
                                this._i16_AnzeigeMessEinheit = 0;
                                this._i16_AnzeigeMessArt = 0;
                                this._i16_AnzeigeDecimalPointPosition = 0;
                                this._dbl_MaxAlarm = 0;
                                this._dbl_MinAlarm = 0;
                                this._i16_VersionNumber = 0;
                                this._dbl_Offset = 0;
                                this._dbl_Scale = 0;                                            
                                // Read display appearance information - measuring unit
                                this.ErrorCode = Functions.Transmit((Int16)this.ModuleCounter, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBReadUnit, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                                if (this.ErrorCode >= 0) {
                                    this._i16_AnzeigeMessEinheit = (Int16)System.Convert.ToUInt16(this._i32_IntegerValue);
                                }
                                // Read format information - unit of measurement
                                this.ErrorCode = Functions.Transmit((Int16)this.ModuleCounter, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBReadDisplayDigitalFormat, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                                if (this.ErrorCode >= 0) {
                                    this._i16_AnzeigeMessArt = System.Convert.ToInt16(this._i32_IntegerValue);
                                }
                                // Read display appearance information - unit of decimal digits
                                this.ErrorCode = Functions.Transmit((Int16)this.ModuleCounter, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBReadNumberFractionalDigits, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                                if (this.ErrorCode >= 0) {
                                    this._i16_AnzeigeDecimalPointPosition = System.Convert.ToInt16(this._i32_IntegerValue);
                                }
                                // Read display appearance information - Alarm high
                                this.ErrorCode = Functions.Transmit((Int16)this.ModuleCounter, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBDWert, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                                if (this.ErrorCode >= 0) {
                                    this._dbl_MaxAlarm = this._dbl_FloatValue;
                                }
                                // Read display appearance information - Alarm low
                                this.ErrorCode = Functions.Transmit((Int16)this.ModuleCounter, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBUWert, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                                if (this.ErrorCode >= 0) {
                                    this._dbl_MinAlarm = this._dbl_FloatValue;
                                }
                                // Read display appearance information - display range low and high
                                this.ErrorCode = Functions.Transmit((Int16)this.ModuleCounter, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.transmitKommandaMinAnzgrenze, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                                if (this.ErrorCode >= 0) {
                                    this._dbl_MinAnzeigeBereich = this._dbl_FloatValue;
                                }
                                this.ErrorCode = Functions.Transmit((Int16)this.ModuleCounter, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.transmitKommandaMaxAnzgrenze, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                                if (this.ErrorCode >= 0) {
                                    this._dbl_MaxAnzeigeBereich = this._dbl_FloatValue;
                                }
                                // Read the softwareversion number
                                this.ErrorCode = Functions.Transmit((Int16)this.ModuleCounter, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBGetSoftwareNumber, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                                if (this.ErrorCode >= 0) {
                                    this._i16_VersionNumber = (Int16)this._dbl_FloatValue;
                                }
                                // ...and more...
                                this.ErrorCode = Functions.Transmit((Int16)this.ModuleCounter, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBReadOffset, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                                if (this.ErrorCode >= 0) {
                                    this._dbl_Offset = this._dbl_FloatValue;
                                }
                                this.ErrorCode = Functions.Transmit((Int16)this.ModuleCounter, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBReadScaleFactor, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                                if (this.ErrorCode >= 0) {
                                    this._dbl_Scale = this._dbl_FloatValue;
                                }
                                // At this point the sensor informations are complete
                                // Hand measuring devices keep the name read before
                                if (this._b_Handmessgeräte == false) {
                                    // Read the full name of the device
                                    short len = 512;
                                    String n = "";
                                    this.ErrorCode = Functions.TransmitString((Int16)this.ModuleCounter, (EASYBUSCommands.EBTransmitStringFunktion)EBTransmitStringFunktion.EBReadString, ref this._i16_Priority, ref n, ref len);
                                    if (this.ErrorCode == 0 && len >= 1) {
                                        StrTemp = n.Remove(len);
                                    }
                                }

                                // Report every found module
                                bgw.ReportProgress((int)this.ModuleCounter, new object[] { 
                                        this._i16_ComPort,                              // 0 com port
                                        this.ModuleCounter,                             // 1 module address
                                        this._i32_IDNumber,                             // 2 unique module identification -> module ID
                                        StrTemp,                                        // 3 name of device
                                        this._i16_Kanalzahl,                            // 4 number of channels for the device
                                        this._b_SteigendeIDNummern,                     // 5 signal channels addresses consecutive
                                        this._i16_AnzeigeMessEinheit,                   // 6 measuring unit
                                        this._i16_AnzeigeMessArt,                       // 7 measuring type
                                        this._i16_AnzeigeDecimalPointPosition,          // 8 decimal places after comma
                                        this._dbl_MaxAlarm,                             // 9 alarm high value
                                        this._dbl_MinAlarm,                             //10 alarm low value
                                        this._i16_VersionNumber,                        //11 version number
                                        this._dbl_Offset,                               //12 offset
                                        this._dbl_Scale,                                //13 gain
                                        this._dbl_MinAnzeigeBereich,                    //14 display range low
                                        this._dbl_MaxAnzeigeBereich                     //15 display range high
                                });
                                b_ResetErrorCode = true;
                                break;
                            }

                            // Channel count had been read
                            if (this.ErrorCode >= 0) {
                                // Every channel has its own settings
                                if (this._dbl_FloatValue == 0) {
                                    this._b_SteigendeIDNummern = false;
                                    for (short channel = 0; channel < this._i16_Kanalzahl; channel++) {
                                        // First channel carries the channel count, further channels their negative index
                                        short i16_ChannelCount = this._i16_Kanalzahl;
                                        Int16 i16_ChannelAddress = (Int16)(this.ModuleCounter + channel);
                                        // Read format information - unit of measurement
                                        this.ErrorCode = Functions.Transmit(i16_ChannelAddress, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBReadDisplayDigitalFormat, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                                        if (this.ErrorCode >= 0) {
                                            this._i16_AnzeigeMessArt = System.Convert.ToInt16(this._i32_IntegerValue);
                                        }
                                        // Read display appearance information - measuring unit
                                        this.ErrorCode = Functions.Transmit(i16_ChannelAddress, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBReadUnit, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                                        if (this.ErrorCode >= 0) {
                                            this._i16_AnzeigeMessEinheit = System.Convert.ToInt16(this._i32_IntegerValue);
                                        }
                                        // Read display appearance information - unit of decimal digits
                                        this.ErrorCode = Functions.Transmit(i16_ChannelAddress, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBReadNumberFractionalDigits, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                                        if (this.ErrorCode >= 0) {
                                            this._i16_AnzeigeDecimalPointPosition = System.Convert.ToInt16(this._i32_IntegerValue);
                                        }
                                        if (channel != 0) {
                                            i16_ChannelCount = (short)(-1 * channel);
                                        }
                                        // Read the softwareversion number
                                        this.ErrorCode = Functions.Transmit((Int16)this.ModuleCounter, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBGetSoftwareNumber, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);
                                        if (this.ErrorCode >= 0) {
                                            this._i16_VersionNumber = (Int16)this._dbl_FloatValue;
                                        }
                                        // Report every found channel
                                        bgw.ReportProgress((int)i16_ChannelAddress, new object[] {
                                                this._i16_ComPort,
                                                i16_ChannelAddress,
                                                this._i32_IDNumber,
                                                StrTemp,
                                                i16_ChannelCount,
                                                this._b_SteigendeIDNummern,
                                                this._i16_AnzeigeMessEinheit,
                                                this._i16_AnzeigeMessArt,
                                                this._i16_AnzeigeDecimalPointPosition,
                                                this._dbl_MaxAlarm,
                                                this._dbl_MinAlarm,
                                                this._i16_VersionNumber,
                                                this._dbl_Offset,
                                                this._dbl_Scale,
                                                this._dbl_MinAnzeigeBereich,
                                                this._dbl_MaxAnzeigeBereich
                                        });
                                    }
                                }
                                b_ResetErrorCode = true;
                                break;
                            }

                            // Error occoured in reading channel count
                            if (this.ErrorCode != -23 && this.ErrorCode != -24 && this.ErrorCode != -25 && this.ErrorCode != -26) {
                                // Unhandled error occoured
                                throw new Exception("An unhandled Error occured\nIn serching modules in Background\nRead Channel Count\nEASYBus Error-Code: " + this.ErrorCode.ToString());
                            }

                            // No more retries
                            if (retries >= 2) {
                                b_StopSearch = true;
                                break;
                            }

                            // Send command to address 508
                            this.ErrorCode = Functions.Transmit((Int16)508, (EASYBUSCommands.EBTransmitFunktion)EBTransmitFunktion.EBSendS, ref this._i16_Priority, ref this._dbl_FloatValue, ref this._i32_IntegerValue);                                    
                            if (this.ErrorCode < 0) {
                                b_ResetErrorCode = true;
                                break;
                            }
                            // Close communication port
                            this.ErrorCode = Functions.CloseCom(this._i16_ComPort);
                            // Open Communication port with "default" options
                            this.ErrorCode = Functions.OpenCom(this._i16_ComPort, this._i16_BaudRate, 1);
                            if (this.priv_i32_AdditionalDelay > 0) {
                                Functions.SetAdditionalDelayTime(this.priv_i32_AdditionalDelay);
                            }
                            retries++;
                        }

                        if (b_StopSearch) {
                            break;
                        }

                        // Reset ErrorCode
                        if (b_ResetErrorCode) {
                            this.ErrorCode = (short)ProgrammErrors.OK;
                        }

                        // Hand made transducers next Index is posible 10 higher
                        if (this._b_Handmessgeräte == true) {
                            this.ModuleCounter += 10;
                            if (this.ModuleCounter <= 91) {
                                // some "old" devices terminate communication at a special index
                                if (this.ErrorCode == -23) {
                                    this.ErrorCode = (short)ProgrammErrors.OK;
                                }
                            }
                        } else {
                            // Normal Index is incrementation by one
                            this.ModuleCounter += 1;
                        }
                    }
                } else {
                    // Timestamp
                    this._dt_Time = Start;
                }
            } catch {
                // Program error
                this.ErrorCode = -47;
                // Save time of creation for results
                this._dt_Time = Start;
                // return error code
                e.Result = ErrorCode;
            }
 
            // Check the error code to evaluate any errors
            if (this.ErrorCode < 0) {
                // Search ended after modules had been found
                if (b_ModuleFound && this.ErrorCode == -23) {
                    this.ErrorCode = (short)ProgrammErrors.OK;
                }
                // Set result
                e.Result = ErrorCode;

                // Close communication port
                Functions.CloseCom(this._i16_ComPort);
            } else {
                // No errors - terminate/close communication port
                this.ErrorCode = Functions.CloseCom(this._i16_ComPort);
                // return error code
                e.Result = ErrorCode;
            }
            // Calc total time
            this._ts_TotalTime = DateTime.UtcNow - Start;
            // Request to GUI - edit form elements with new information message etc.
            bgw.ReportProgress(100, new object[] { this._i16_ComPort, (short)(this.ModuleCounter - 2), this.ErrorCode, this._ts_TotalTime });
            // Process search modules is finished
            this.IsProcessStillRunning.Set();            
        }

        /// <summary>
        /// Raise Event
        /// </summary>
        void RaiseEvent(EventHandler e, object o) {
            EventHandler current_event = e;
            if (current_event != null) {
                current_event(o, null);
            }
        }

        /// <summary>
        /// Start process in background
        /// </summary>
        /// <returns>Enum ProgrammErrors</returns>
        public ProgrammErrors StartProcessInBackground() {
            if (this.bgw.IsBusy) {
                return ProgrammErrors.BackgroundTaskKonnteNichtGestartetWerden;
            }
            // Check if port settings are setted
            if (this._i16_PegelWandler > -1 && this._i16_ComPort > 0 && this._i16_BaudRate >= 4800) {
                // Set flags
                this._b_ProcessRunning = true;
                this._b_ProcessFinished = false;
                ErrorCode = 0;

                // Start search for modules
                this.IsProcessStillRunning.Reset();
                this.bgw.RunWorkerAsync();

                // Return no error
                return ProgrammErrors.OK;
            } else {
                // Return error for not setted port settings
                if(this._i16_ComPort < 1) {
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztComPort;
                } else if(this._i16_PegelWandler < 0) {
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztPegelWandler;
                } else if(this._i16_BaudRate < 4800) {
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztBaudRate;
                } else {

                // Reset flags
                this._b_ProcessRunning = false;
                this._b_ProcessFinished = true;

                // Return error - background worker cannot be started
                return ProgrammErrors.BackgroundTaskKonnteNichtGestartetWerden;
                }
            }            
        }

        /// <summary>
        /// Set the serial port settings which will be used for searching modules
        /// </summary>
        /// <param name="param_i16_ComPortNumber">Com-Port: with number</param>
        /// <param name="param_i16_BaudRate">BaudRate of transmission</param>
        /// <param name="param_i16_ConverterType">Serial wire type</param>
        public void PortSettings(Int16 param_i16_ComPortNumber, Int16 param_i16_BaudRate, Int16 param_i16_ConverterType) {
            PortSettings(param_i16_ComPortNumber, param_i16_BaudRate, param_i16_ConverterType, 0);
        }

        /// <summary>
        /// Set the serial port settings and some additional time for waiting on the port
        /// </summary>
        /// <param name="param_i16_ComPortNumber">Com-Port: with number</param>
        /// <param name="param_i16_BaudRate">BaudRate of transmission</param>
        /// <param name="param_i16_ConverterType">Serial wire type</param>
        /// <param name="param_i32_AdditionalDelay">Additional delay during transmit</param>
        public void PortSettings(Int16 param_i16_ComPortNumber, Int16 param_i16_BaudRate, Int16 param_i16_ConverterType, Int32 param_i32_AdditionalDelay) {
            // Set serial port settings
            this._i16_BaudRate = param_i16_BaudRate;
            this._i16_ComPort = param_i16_ComPortNumber;
            this._i16_PegelWandler = param_i16_ConverterType;
            // Settings for old handheld devices
            if (param_i16_ConverterType == 8) {
                _b_Handmessgeräte = true;
            } else {
                _b_Handmessgeräte = false;
            }
            this.priv_i32_AdditionalDelay = param_i32_AdditionalDelay;
        }        

        #region Properties
        /// <summary>
        /// Process had been finished
        /// </summary>
        public bool ProcessFinished {
            get { return _b_ProcessFinished; }
        }

        /// <summary>
        /// Process is running
        /// </summary>
        public bool ProcessRunning {
            get { return _b_ProcessRunning; }
        }

        /// <summary>
        /// Time for transmission of modules
        /// </summary>
        public TimeSpan TransmitTime {
            get { return this._ts_TransmitTime; }
        }

        /// <summary>
        /// Total time of searching process
        /// </summary>
        public TimeSpan TotalTime {
            get { return _ts_TotalTime; }
        }

        /// <summary>
        /// Com-Port
        /// </summary>
        public Int16 ComPort {
            get { return _i16_ComPort; }
        }

        /// <summary>
        /// Time of creation of results
        /// </summary>
        public DateTime Time {
            get { return _dt_Time; }
        }

        #endregion
    }
}
