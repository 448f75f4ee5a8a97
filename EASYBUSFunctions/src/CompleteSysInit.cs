/*
 * Runs an EASYBUS system initialisation on a BackgroundWorker. StartProcessInBackground checks the
 * stored port settings and starts DoWork. DoWork opens the COM port, calls NodeSysinit and reads
 * one ID per counted node, calls Sysinit for the main level, then selects each node in turn, runs
 * Sysinit again behind it, and closes the port. While each search runs, one of the private
 * Functions_evh_* handlers is attached to the shared Functions.evh_FoundModule event and re-raises
 * what it receives on the matching public event. IsProcessStillRunning is reset at start and set
 * when DoWork ends, and RunWorkerCompleted raises the finishing events with DoWork's short status.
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
    /// One instance drives one run at a time. Its fields carry the port settings into DoWork and
    /// carry the flags and timing back out to the properties.
    /// </summary>
    public class CompleteSysInit
    {
        #region Konstructor
        //#####################################################################################################################
        //#####################################################################################################################
        #region public event System.EventHandler evh_ProcessFinished;
        public event EventHandler evh_ProcessFinished;
        #endregion
        //#####################################################################################################################
        #region public event System.EventHandler evh_FoundModule;
        public event EventHandler evh_FoundModule;
        #endregion
        //#####################################################################################################################
        #region public event System.EventHandler evh_FoundBusNode;
        public event EventHandler evh_FoundBusNode;
        #endregion
        //#####################################################################################################################
        #region public event System.EventHandler evh_FoundModuleOnBusNode;
        public event EventHandler evh_FoundModuleOnBusNode;
        #endregion
        //#####################################################################################################################
        #region public event System.EventHandler evh_SearchingNodes;
        public event EventHandler evh_SearchingNodes;
        #endregion
        //#####################################################################################################################
        #region public event System.EventHandler evh_SearchingMainLevelModules;
        public event EventHandler evh_SearchingMainLevelModules;
        #endregion
        //#####################################################################################################################
        #region public event System.EventHandler evh_SearchingModulesOnNode;
        public event EventHandler evh_SearchingModulesOnNode;
        #endregion
        //#####################################################################################################################
        #region public event System.EventHandler evh_SysInitFinished;
        public event EventHandler evh_SysInitFinished;
        #endregion
        //#####################################################################################################################
        #region public event System.EventHandler evh_ChangedConverterType;
        public event EventHandler evh_ChangedConverterType;
        #endregion
        //#####################################################################################################################
        #region public event System.EventHandler evh_AssigningNodeAddress;
        public event EventHandler evh_AssigningNodeAddress;
        #endregion
        //#####################################################################################################################
        #region public event System.EventHandler evh_AssigningModuleAddress;
        public event EventHandler evh_AssigningModuleAddress;
        #endregion
        /// <summary>
        /// Forwards a module found during the main-level Sysinit. The sender is expected to be an
        /// object array whose first item is a boxed uint, which is re-raised on evh_FoundModule. A
        /// sender that is not an object array gives a null array and a NullReferenceException, and
        /// a first item of any other type fails the uint unboxing. Both cases are caught and logged
        /// here, so they never reach the running search.
        /// </summary>
        private void Functions_evh_FoundModule(object sender, EventArgs e)
        {
            try
            {
                object[] objects = sender as object[];
                NeedfulThings.Functions.RaiseEvent(this.evh_FoundModule, new object[] { (uint)objects[0] });
            }
            catch (Exception exc)
            {
                StackTrace stackTrace = new StackTrace(true);
                // write to error log
                string strMethode;
                // The StackTrace is built inside the catch, so frame 0 names this handler, not the
                // method that threw; the thrown location travels in exc, which is passed to the
                // log.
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
        /// <summary>
        /// Same forwarding as Functions_evh_FoundModule, but this handler is attached only around
        /// NodeSysinit, so each node found there is reported on evh_FoundBusNode instead of
        /// evh_FoundModule.
        /// </summary>
        private void Functions_evh_FoundBusNode(object sender, EventArgs e)
        {
            try
            {
                object[] objects = sender as object[];
                NeedfulThings.Functions.RaiseEvent(this.evh_FoundBusNode, new object[] { (uint)objects[0] });
            }
            catch (Exception exc)
            {
                StackTrace stackTrace = new StackTrace(true);
                // write to error log
                string strMethode;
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

        /// <summary>
        /// Attached only around the per-node Sysinit. Each module is reported together with
        /// priv_i32_ActualNodeIDNumber, followed by the fixed values 4092 and the module number
        /// from the sender, then 251. DoWork sets priv_i32_ActualNodeIDNumber to the selected
        /// node's ID before starting that search.
        /// </summary>
        private void Functions_evh_FoundModuleOnBusNode(object sender, EventArgs e)
        {
            try
            {
                object[] objects = sender as object[];
                NeedfulThings.Functions.RaiseEvent(this.evh_FoundModuleOnBusNode, new object[] { this.priv_i32_ActualNodeIDNumber, 4092, (uint)objects[0], 251 });
            }
            catch (Exception exc)
            {
                StackTrace stackTrace = new StackTrace(true);
                // write to error log
                string strMethode;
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
        public ProgrammErrors StartProcessInBackground(short param_i16_ComPortNumber, short param_i16_BaudRate,  ref short ref_i16_PegelWandler)
        {
            // The settings are copied before the checks, so ComPort reports the requested port
            // even when the start is refused. The converter type arrives by ref but is only read.
            // Example: port 3, baud 9600 and converter 0 pass; baud 2400 returns the baud-rate
            // error.
            priv_i16_BaudRate = param_i16_BaudRate;
            priv_i16_ComPort = param_i16_ComPortNumber;
            priv_i16_PegelWandler = ref_i16_PegelWandler;
            // All three must be set: converter type not negative, port at least 1, baud rate at
            // least 4800. DoWork opens the port with the fixed arguments 4800 and 6, so the stored
            // baud rate and converter type only take part in this check.
            if (priv_i16_PegelWandler > -1 && priv_i16_ComPort > 0 && priv_i16_BaudRate >= 4800)
            {
                

                //BackgroundWorkerBool signalisieren
                this.priv_b_ProcessRunning = true;
                // The flags and ErrorCode are set before the worker starts, so a caller polling
                // ProcessRunning right after this call already sees true.
                this.priv_b_ProcessFinished = false;
                this.ErrorCode = 0;

                //BackgroundWorkerStarten
                this.IsProcessStillRunning.Reset();
                // The wait handle was reset just above, before the worker starts, so a waiter
                // cannot see the signal left by an earlier run. RunWorkerAsync throws
                // InvalidOperationException while the worker is still busy, so a second start must
                // wait for evh_ProcessFinished or IsProcessStillRunning.
                this.bgw.RunWorkerAsync();
                return ProgrammErrors.OK;
            }
            else
            {
                // The checks run in the order port, converter, baud rate, so with several bad
                // settings only the first is reported. Example: port 0 together with baud 0
                // returns the COM-port error.
                if (priv_i16_ComPort < 1)
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztComPort;
                else if (priv_i16_PegelWandler < 0)
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztPegelWandler;
                else if (priv_i16_BaudRate < 4800)
                    return ProgrammErrors.SchnittstellenEinstellungenNichtGesetztBaudRate;
                else
                {
                    this.priv_b_ProcessRunning = false;
                    this.priv_b_ProcessFinished = true;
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
        #region private short priv_i16_ComPort = -1;
        private short priv_i16_ComPort = -1;
        #endregion
        //#####################################################################################################################
        #region private short priv_i16_BaudRate = -1;
        private short priv_i16_BaudRate = -1;
        #endregion
        //#####################################################################################################################
        #region private short priv_i16_PegelWandler = -1;
        private short priv_i16_PegelWandler = -1;
        #endregion
        //#####################################################################################################################
        #region private int priv_i32_ActualNodeIDNumber = 0;
        private int priv_i32_ActualNodeIDNumber = 0;
        #endregion
        //#####################################################################################################################
        #region public short ErrorCode = 0;
        public short ErrorCode = 0;
        #endregion
        //#####################################################################################################################
        #region private bool priv_b_ProcessFinished = false;
        private bool priv_b_ProcessFinished = false;
        #endregion
        //#####################################################################################################################
        #region private bool priv_b_ProcessRunning = false;
        private bool priv_b_ProcessRunning = false;
        #endregion
        //#####################################################################################################################
        #region private TimeSpan priv_ts_TotalTime;
        private TimeSpan priv_ts_TotalTime;
        #endregion
        private TimeSpan priv_ts_TransmitTime;
        //#####################################################################################################################
        #region private DateTime priv_dt_Time;
        private DateTime priv_dt_Time;
        #endregion
        //#####################################################################################################################
        #region public CompleteSysInit()
        public CompleteSysInit()
        {
            // The worker must exist before StartProcessInBackground can be called. The private
            // finished event is then wired so that it re-raises the public evh_ProcessFinished.
            this.InitializeComponents();
            //Wenn Prozess beendet wurde, wird evh_ProcessFinished ausgelöst
            this.evh_ProcessHadBeenFinished += new EventHandler(EBSysInitInBackground_evh_ProcessHadBeenFinished);
        }
        #endregion
        #region private void EBSysInitInBackground_evh_ProcessHadBeenFinished(object sender, EventArgs e)
        /// <summary>
        /// Re-raises evh_ProcessFinished with this instance in the array. Subscribers therefore get
        /// the object whose properties hold the flags and timing of the run, not the raw status.
        /// </summary>
        private void EBSysInitInBackground_evh_ProcessHadBeenFinished(object sender, EventArgs e)
        {
            NeedfulThings.Functions.RaiseEvent(this.evh_ProcessFinished, new object[] { this });
        }
        #endregion
        //#####################################################################################################################
        #region private void InitializeComponents()
        private void InitializeComponents()
        {
            
            // Initialise Background Worker
            this.InitializeBackgroundWorker();
            // The settings go back to -1, which StartProcessInBackground treats as not set.
            this.priv_b_ProcessFinished = false;
            this.priv_b_ProcessRunning = false;
            this.priv_i16_ComPort = -1;
            this.priv_i16_BaudRate = -1;
            this.priv_i16_PegelWandler = -1;
        }
        #endregion
        //#####################################################################################################################
        #region private void InitializeBackgroundWorker()
        private void InitializeBackgroundWorker()
        {

            // All three worker callbacks are bound once, here. DoWork runs on a pool thread. When
            // the worker is started from a WinForms thread, RunWorkerCompleted is raised back on
            // that thread.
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

            // DoWork stores only short values in Result, so this unboxing cast matches the boxed
            // type.
            if (e.Result != null)
            {
                if ((short)e.Result < 0)
                {
                }
            }

            // The flags change before the events are raised, so handlers already see
            // ProcessFinished true and ProcessRunning false.
            this.priv_b_ProcessRunning = false;
            this.priv_b_ProcessFinished = true;
            // The private event leads to evh_ProcessFinished, which carries this instance.
            // evh_SysInitFinished then carries DoWork's status, which is 0 or a negative code.
            NeedfulThings.Functions.RaiseEvent(this.evh_ProcessHadBeenFinished, new object[] { e.Result });
            NeedfulThings.Functions.RaiseEvent(this.evh_SysInitFinished, new object[] { e.Result });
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

            //Function Chain Error
            short FunctionChain_i16_ErrorCode = 0;

            // Result starts at 0 and is only ever overwritten with negative codes. Those come from
            // a failed node selection, OpenCom, the catch and the final CloseCom. The other
            // Transmit returns are replaced by the next call before anything reads them.
            e.Result = FunctionChain_i16_ErrorCode;

            //Weist den Messsystemen ihre EASYBUS adressen zu und erkennt dabei auch gleich alle Module im EASYBUS
            DateTime StartTime = DateTime.UtcNow;

            // Tells finally whether the port needs closing. It follows the success of every
            // OpenCom and CloseCom below, including the close and reopen.
            bool b_IsComPortOpen = false;
            try
            {
                //Parameteressen 
                int TransmitValue = 0;
                // Dimension, Setpoint and TransmitValue are passed by ref to every Transmit, so
                // each block sets all three again before its call instead of relying on the values
                // left behind.
                short Dimension = 0;
                double Setpoint = 0;
                //Hier wird die gefundene Geräte-IDs eingesetzt (Alle Geräte mit 32-Bit)
                int[] RootLevelModuleSerialNumbers = new int[0];

                //Initialisiere COM-Port mit Pegelwandler
                FunctionChain_i16_ErrorCode = Functions.OpenCom(this.priv_i16_ComPort, 4800, 6);

                //Wenn COM-Port geöffnet werden konnte
                if (FunctionChain_i16_ErrorCode >= 0)
                {
                    // From here on, finally closes the port even if a later step throws.
                    b_IsComPortOpen = true;
                    // Each phase event carries the port number and the time elapsed since
                    // StartTime, so a listener can show how long each phase took.
                    NeedfulThings.Functions.RaiseEvent(this.evh_SearchingNodes, new Object[] { this.priv_i16_ComPort, DateTime.UtcNow - StartTime });
                    //Suche alle verfügbaren Bus-Teilnehmer
                    Functions.evh_FoundModule += new EventHandler(Functions_evh_FoundBusNode);
                    // The bus-node forwarder is attached only for the length of NodeSysinit, so
                    // whatever it reports arrives on evh_FoundBusNode. The return value is used as
                    // the node count.
                    short BusNodesCount = Functions.NodeSysinit();
                    // Removing a newly created delegate works because two delegates for the same
                    // method on the same instance compare equal.
                    Functions.evh_FoundModule -= new EventHandler(Functions_evh_FoundBusNode);
                    int[] BusNodeSerialNumbers = new int[0];
                    if (BusNodesCount > 0)
                    {
                        // For each node index the loop reads the ID, selects the node with
                        // AssignAddress to 3836, and sends SetDimension for Setpoint 256 and 257
                        // with value 0. It then sends ParameterSetzenToParameterRAM to 255, sends
                        // 256 and 257 again with value 1, and deselects through 4092. Example: two
                        // nodes fill indices 0 and 1 of BusNodeSerialNumbers.
                        for (ushort UshortZaehler = 0; UshortZaehler < BusNodesCount; UshortZaehler++)
                        {
                            int i32_IdentifikationsNummer = Functions.ReadID((short)UshortZaehler);
                            // The array grows by one on each pass, so index UshortZaehler is
                            // always its new last slot.
                            Array.Resize(ref BusNodeSerialNumbers, BusNodeSerialNumbers.Length + 1);

                            TransmitValue = i32_IdentifikationsNummer;
                            BusNodeSerialNumbers[(int)UshortZaehler] = i32_IdentifikationsNummer;

                            //Zuweisung der Adresse 0 zu den Bus-Teilnehmern

                            Dimension = 0;
                            Setpoint = 0;

                            // The node's ID goes out as TransmitValue. The remaining steps for
                            // this node run only if this call returns a code that is not negative.
                            FunctionChain_i16_ErrorCode = Functions.Transmit(3836, EBTransmitFunktion.AssignAddress, ref Dimension, ref Setpoint, ref TransmitValue);

                            if (FunctionChain_i16_ErrorCode >= 0)
                            {
                                // Pumps pending messages and yields the thread before the next
                                // commands are sent.
                                Application.DoEvents();
                                Thread.Sleep(0);
                                //Hauptebene-Systemanbindung

                                //Alle Module auf der Hauptebene die noch nicht zugewisen wurden (Adresse = 255) wird nun die Adresse 0 zugewiesen

                                TransmitValue = 0;
                                Dimension = 0;
                                Setpoint = 256;
                                FunctionChain_i16_ErrorCode = Functions.Transmit(3836, EBTransmitFunktion.SetDimension, ref Dimension, ref Setpoint, ref TransmitValue);

                                TransmitValue = 0;
                                Dimension = 0;
                                Setpoint = 257;
                                FunctionChain_i16_ErrorCode = Functions.Transmit(3836, EBTransmitFunktion.SetDimension, ref Dimension, ref Setpoint, ref TransmitValue);

                                // This call to 255 reuses Dimension, Setpoint and TransmitValue
                                // exactly as the previous Transmit left them, because none of them
                                // is reset before it.
                                FunctionChain_i16_ErrorCode = Functions.Transmit(255, EBTransmitFunktion.ParameterSetzenToParameterRAM, ref Dimension, ref Setpoint, ref TransmitValue);

                                TransmitValue = 1;
                                Dimension = 0;
                                Setpoint = 256;
                                FunctionChain_i16_ErrorCode = Functions.Transmit(3836, EBTransmitFunktion.SetDimension, ref Dimension, ref Setpoint, ref TransmitValue);

                                TransmitValue = 1;
                                Dimension = 0;
                                Setpoint = 257;
                                FunctionChain_i16_ErrorCode = Functions.Transmit(3836, EBTransmitFunktion.SetDimension, ref Dimension, ref Setpoint, ref TransmitValue);


                                
                                //Bus-Teilnehmer wird abgewählt
                                TransmitValue = BusNodeSerialNumbers[(int)UshortZaehler];
                                Dimension = 0;
                                Setpoint = 0;
                                // Deselecting uses 4092 with the same ID, so this node is released
                                // before the next index is selected.
                                FunctionChain_i16_ErrorCode = Functions.Transmit(4092, EBTransmitFunktion.AssignAddress, ref Dimension, ref Setpoint, ref TransmitValue);
                            }
                            else
                            {
                                // A failed selection records its code, but the loop carries on
                                // with the next node. The ID stays in BusNodeSerialNumbers and is
                                // used again in the later passes.
                                e.Result = FunctionChain_i16_ErrorCode;
                            }
                        }
                    }

                    // Main-level search: with the module forwarder attached, the return of
                    // Sysinit(-1) is used as the count, and ReadID by index collects the IDs.
                    NeedfulThings.Functions.RaiseEvent(this.evh_SearchingMainLevelModules, new Object[] { this.priv_i16_ComPort, DateTime.UtcNow - StartTime });
                    Functions.evh_FoundModule += new EventHandler(this.Functions_evh_FoundModule);
                    short RootLevelSysinitCount = Functions.Sysinit(-1);
                    // This removal uses the method group, which builds a delegate equal to the one
                    // added above.
                    Functions.evh_FoundModule -= this.Functions_evh_FoundModule;
                    if (RootLevelSysinitCount > 0)
                    {
                        for (ushort UshortZaehler = 0; UshortZaehler < RootLevelSysinitCount; UshortZaehler++)
                        {
                            int i32_IdentifikationsNummer = Functions.ReadID((short)UshortZaehler);
                            // The main-level IDs fill indices 0 to count-1. The modules behind
                            // each node are appended after them further down.
                            Array.Resize(ref RootLevelModuleSerialNumbers, RootLevelModuleSerialNumbers.Length + 1);
                            RootLevelModuleSerialNumbers[(int)UshortZaehler] = i32_IdentifikationsNummer;
                        }
                    }

                    // The port is closed and reopened with 1 as its last argument only when at
                    // least one node was found. With no nodes, the per-node loops below do nothing
                    // and the port stays opened with 6.
                    if (BusNodeSerialNumbers.Length != 0)
                    {
                        // b_IsComPortOpen follows the success of each call, so finally closes the
                        // port only if it was last seen open.
                        FunctionChain_i16_ErrorCode = Functions.CloseCom(this.priv_i16_ComPort);
                        if (FunctionChain_i16_ErrorCode >= 0)
                        {
                            b_IsComPortOpen = false;
                        }

                        FunctionChain_i16_ErrorCode = Functions.OpenCom(this.priv_i16_ComPort, 4800, 1);
                        if (FunctionChain_i16_ErrorCode >= 0)
                        {
                            b_IsComPortOpen = true;
                        }
                    }
                    
                    // Per-node module search: select the node, send 256 and 257 with 0, search,
                    // send them with 1, then deselect. Unlike the first loop, the search and the
                    // later steps run even when the selection failed.
                    for (ushort UshortZaehler = 0; UshortZaehler < BusNodeSerialNumbers.Length; UshortZaehler++)
                    {

                        //Bus-Teilnehmer wird angewählt
                        TransmitValue = BusNodeSerialNumbers[(int)UshortZaehler];
                        Dimension = 0;
                        Setpoint = 0;
                        FunctionChain_i16_ErrorCode = Functions.Transmit(3836, EBTransmitFunktion.AssignAddress, ref Dimension, ref Setpoint, ref TransmitValue);

                        if (FunctionChain_i16_ErrorCode >= 0)
                        {
                            //Alle Module die noch nicht zugewisen wurden (Adresse = 255) wird nun die Adresse 0 zugewiesen

                            TransmitValue = 0;
                            Dimension = 0;
                            Setpoint = 256;
                            FunctionChain_i16_ErrorCode = Functions.Transmit(3836, EBTransmitFunktion.SetDimension, ref Dimension, ref Setpoint, ref TransmitValue);

                            TransmitValue = 0;
                            Dimension = 0;
                            Setpoint = 257;
                            FunctionChain_i16_ErrorCode = Functions.Transmit(3836, EBTransmitFunktion.SetDimension, ref Dimension, ref Setpoint, ref TransmitValue);

                        }
                        else
                        {
                            e.Result = FunctionChain_i16_ErrorCode;
                        }
                        // This is set before the search starts, so
                        // Functions_evh_FoundModuleOnBusNode tags every module it reports with
                        // this node's ID.
                        this.priv_i32_ActualNodeIDNumber = BusNodeSerialNumbers[(int)UshortZaehler];
                        NeedfulThings.Functions.RaiseEvent(this.evh_SearchingModulesOnNode, new Object[] { this.priv_i16_ComPort, DateTime.UtcNow - StartTime, BusNodeSerialNumbers[(int)UshortZaehler]});
                        
                        Functions.evh_FoundModule += new EventHandler(Functions_evh_FoundModuleOnBusNode);
                        // Sysinit(-1) runs again, now with the node-aware forwarder attached, so
                        // the modules found here are reported on evh_FoundModuleOnBusNode.
                        short ModuleCountOnBusNode = Functions.Sysinit(-1);
                        Functions.evh_FoundModule -= new EventHandler(Functions_evh_FoundModuleOnBusNode);
                        if (ModuleCountOnBusNode > 0)
                        {
                            // The IDs are appended at the end. Example: 2 main-level modules plus
                            // 3 on the first node give a length-5 array, with that node's modules
                            // at indices 2, 3 and 4.
                            for (ushort UshortZaehler2 = 0; UshortZaehler2 < ModuleCountOnBusNode; UshortZaehler2++)
                            {
                                int i32_IdentifikationsNummer = Functions.ReadID((short)UshortZaehler2);
                                Array.Resize(ref RootLevelModuleSerialNumbers, RootLevelModuleSerialNumbers.Length + 1);
                                RootLevelModuleSerialNumbers[RootLevelModuleSerialNumbers.Length - 1] = i32_IdentifikationsNummer;
                            }
                        }
                        
                        //Clears Everything
                        TransmitValue = 1;
                        Dimension = 0;
                        Setpoint = 256;
                        FunctionChain_i16_ErrorCode = Functions.Transmit(3836, EBTransmitFunktion.SetDimension, ref Dimension, ref Setpoint, ref TransmitValue);

                        TransmitValue = 1;
                        Dimension = 0;
                        Setpoint = 257;
                        FunctionChain_i16_ErrorCode = Functions.Transmit(3836, EBTransmitFunktion.SetDimension, ref Dimension, ref Setpoint, ref TransmitValue);

                        //Bus-Teilnehmer wird abgewählt
                        TransmitValue = BusNodeSerialNumbers[(int)UshortZaehler];
                        Dimension = 0;
                        Setpoint = 0;
                        // In this loop the deselect is sent for every node, whatever the selection
                        // returned.
                        FunctionChain_i16_ErrorCode = Functions.Transmit(4092, EBTransmitFunktion.AssignAddress, ref Dimension, ref Setpoint, ref TransmitValue);

                        Application.DoEvents();
                        Thread.Sleep(0);
                    }
                    
                    // Final pass over the nodes: select the node, send 256 and 257 with 0, then
                    // deselect. A node whose selection fails is skipped. The last values sent here
                    // for 256 and 257 are therefore 0.
                    if (BusNodesCount > 0)
                    {
                        for (ushort UshortZaehler = 0; UshortZaehler < BusNodeSerialNumbers.Length; UshortZaehler++)
                        {
                            //Bus-Teilnehmer wird angewählt
                            TransmitValue = BusNodeSerialNumbers[(int)UshortZaehler];
                            Dimension = 0;
                            Setpoint = 0;
                            FunctionChain_i16_ErrorCode = Functions.Transmit(3836, EBTransmitFunktion.AssignAddress, ref Dimension, ref Setpoint, ref TransmitValue);
                            if (FunctionChain_i16_ErrorCode >= 0)
                            {
                                //Alle Module auf der Hauptebene die noch nicht zugewisen wurden (Adresse = 255) wird nun die Adresse 0 zugewiesen

                                TransmitValue = 0;
                                Dimension = 0;
                                Setpoint = 256;
                                FunctionChain_i16_ErrorCode = Functions.Transmit(3836, EBTransmitFunktion.SetDimension, ref Dimension, ref Setpoint, ref TransmitValue);

                                TransmitValue = 0;
                                Dimension = 0;
                                Setpoint = 257;
                                FunctionChain_i16_ErrorCode = Functions.Transmit(3836, EBTransmitFunktion.SetDimension, ref Dimension, ref Setpoint, ref TransmitValue);

                                //Bus-Teilnehmer wird abgewählt
                                TransmitValue = BusNodeSerialNumbers[(int)UshortZaehler];
                                Dimension = 0;
                                Setpoint = 0;
                                FunctionChain_i16_ErrorCode = Functions.Transmit(4092, EBTransmitFunktion.AssignAddress, ref Dimension, ref Setpoint, ref TransmitValue);

                            }
                        }
                    }
                }
                else
                {
                    // OpenCom failed. Its negative code becomes the result, and because the port
                    // was never marked open, finally skips CloseCom.
                    e.Result = FunctionChain_i16_ErrorCode;
                }
            }
            catch
            {
                // Any exception in the sequence becomes -47, and StartTime is saved for the Time
                // property. The port is still closed in finally.
                FunctionChain_i16_ErrorCode = -47;
                e.Result = FunctionChain_i16_ErrorCode;
                this.priv_dt_Time = StartTime;
            }
            finally
            {
                // finally runs after success, after an error code and after an exception alike. A
                // failing CloseCom here replaces the result with its own code.
                if (b_IsComPortOpen)
                {
                    FunctionChain_i16_ErrorCode = Functions.CloseCom(this.priv_i16_ComPort);
                    if (FunctionChain_i16_ErrorCode >= 0)
                    {
                        b_IsComPortOpen = false;
                    }
                    else
                    {
                        e.Result = FunctionChain_i16_ErrorCode;
                    }
                }
            }

            // TotalTime covers the whole run, including the final close. IsProcessStillRunning is
            // set last, while still inside DoWork, so it is signalled before RunWorkerCompleted
            // runs.
            this.priv_ts_TotalTime = DateTime.UtcNow - StartTime;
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
                // True from the end of a run until the next successful start.
                return this.priv_b_ProcessFinished;
            }
        }
        #endregion
        //#####################################################################################################################
        #region public bool ProcessRunning
        public bool ProcessRunning
        {
            get
            {
                return this.priv_b_ProcessRunning;
            }
        }
        #endregion
        //#####################################################################################################################
        #region public TimeSpan TransmitTime
        public TimeSpan TransmitTime
        {
            get
            {
                return this.priv_ts_TransmitTime;
            }
        }
        #endregion
        //#####################################################################################################################
        #region public TimeSpan TotalTime
        public TimeSpan TotalTime
        {
            get
            {
                // Zero until a run has reached the end of DoWork.
                return this.priv_ts_TotalTime;
            }
        }
        #endregion
        //#####################################################################################################################
        #region public int AdditionalDelay
        public int AdditionalDelay
        {
            get 
            {
                return 0;
            }
            set
            {
            }
        }
        #endregion
        //#####################################################################################################################
        #region public short ComPort
        public short ComPort
        {
            get
            {
                // Returns the port stored by the last StartProcessInBackground call, even a
                // refused one, or -1 before any call.
                return this.priv_i16_ComPort;
            }
        }
        #endregion
        //#####################################################################################################################
        #region public DateTime Time
        public DateTime Time
        {
            get
            {
                // Holds the StartTime of a run that ended in the catch block; otherwise it keeps
                // the value from an earlier failure, or default(DateTime) if there was none.
                return this.priv_dt_Time;
            }
        }
        #endregion


        #endregion

    }
}
