/*
 * Wraps the native EASYB32E.dll bus library in static C# methods: opening and closing the serial
 * port, system initialisation with native callbacks turned into .NET events, sending commands to
 * modules by bus address, string transfers, text lookups for types, units, measurements, status
 * bits and errors, and reading and writing EB3000 channel parameters. Most wrappers pin managed
 * buffers or ref arguments with fixed, call the DLL, and turn a returned byte count into a string.
 * On a negative result they store it in the ErrorCode property, which forwards it to ErrorReport
 * together with the shared Float value. The static Priority, Float and Integer fields also serve
 * as scratch slots for several wrappers, so concurrent calls overwrite each other's values.
 * OpenCom has to succeed before any bus command is sent.
 */
using System;
using System.Collections.Generic;
using EASYBUSCommands;

using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ErrorLogging;

namespace EASYBUSFunctions {
	/// <summary>
	/// Every member is static, so the DLL state, the registered callbacks and the scratch fields
	/// are process-wide.
	/// </summary>
	public class Functions {
		/// <summary>
		/// Scratch priority slot passed by ref to Transmit from SearchEasyBusMaster, KnotenReset,
		/// ModulReset, the EB3000 channel address methods and IsBusValid; each of those calls
		/// overwrites it.
		/// </summary>
		private static Int16 Priority;
		/// <summary>
		/// Scratch integer slot. After a transmit that uses it, it holds what the DLL wrote back,
		/// and SearchEasyBusMaster, EB3000GetChannelAddres and IsBusValid read their results from
		/// here.
		/// </summary>
		private static Int32 Integer;
		/// <summary>
		/// Besides being scratch, it carries the float value that the ErrorCode setter hands to
		/// ErrorReport, so wrappers assign it before they assign ErrorCode.
		/// </summary>
		private static double Float;
		/// <summary>
		/// Backing store for ErrorCode; the setter reports negative values before storing them.
		/// </summary>
		private static Int16 i16_ErrorCode;

		/// <summary>
		/// Ein (De-)Aktiviert das Loggin der DLL
		/// </summary>
		/// <seealso cref="ActivateSysInitProtocolLogging(bool,byte,uint)"/>
		/// <param name="param_b_ActivateSytemLogging">true wenn Loggin aktiviert werden soll, beim deaktivieren muss der Wert egal sein</param>
		/// <param name="param_byte_LoggingMode"> 0 für SysInitOnly oder 1 für normales Logging (Standard)</param>
		/// <param name="param_ui32_Code">Der Code verschlüsselt die Dateien (optional)</param>
		/// <returns></returns>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private static extern bool ActivateSysInitProtocolLogging(bool param_b_ActivateSytemLogging,byte param_byte_LoggingMode, uint param_ui32_Code);

		/// <summary>
		///  Ermittelt den Verllogging Status des DLLs
		/// </summary>
		/// <param name="_bptr_LoggingEnabled">Enthält True wenn Loggin aktiv ist false wenn nicht</param>
		/// <param name="_ui8ptr_LoggingMode">Enthält den Logging Mode 0 sowie 1. Bei Deaktiviertem Logging keine Aussage</param>
		/// <returns></returns>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private unsafe static extern bool GetProtocollLoggingMode(bool *_bptr_LoggingEnabled, byte*_ui8ptr_LoggingMode);
		
		/// <summary>
		/// Schickt einen Sysinit-Befehl aus
		/// </summary>
		/// <param name="_i16_Address"></param>
		/// <returns></returns>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private static extern Int16 EBSysinit(Int16 _i16_Address);

		/// <summary>
		/// Sucht knotenintern nach neuen oder verstellten Modulen bzw. Bediengeräten und vergibt neue Adressen.
		/// </summary>
		/// <returns></returns>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private static extern Int16 EBNodeSysinit();

		/// <summary>
		/// Arbeitet den nächsten Index im SystemAddressArray ab und liefert die Seriennummer des Moduls bzw. OÜ
		/// </summary>
		/// <param name="_i16_Index"></param>
		/// <returns></returns>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		public static extern Int32 EBReadID(Int16 _i16_Index);

		/// <summary>
		/// Sendet Standard-Kommandos an ein Modul am EASYBUS aus (z.B. Laden von Reglerparametern).
		/// </summary>
		/// <param name="_i16_Address"></param>
		/// <param name="_i16_CallingCode"></param>
		/// <param name="_i16ptr_Priority"></param>
		/// <param name="_dblptr_Float"></param>
		/// <param name="_i32ptr_Integer"></param>
		/// <returns></returns>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private unsafe static extern Int16 EBTransmit(Int16 _i16_Address, Int16 _i16_CallingCode, Int16 *_i16ptr_Priority, double *_dblptr_Float, Int32 *_i32ptr_Integer);

		/// <summary>
		/// Arbeitet den nächsten Index im SystemAddressArray ab und liefert die dazugehörige Adresse des Moduls
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private extern static Int16 EBReadAddress(Int16 index);

		/// <summary>
		/// Sucht den langsamsten EASYBUS ab
		/// </summary>
		/// <param name="mode">
		/// 		<h4>Mode = 0</h4>
		/// 		<para>sucht EASYBUS immer bei 1200 bit/s ab, schnellerer EASYBUS wird nicht gesperrt</para>
		/// 		<h4>Mode = 1</h4>		 
		/// 		<para>selbsteinwegemessung für langsamere Leitungen falls der EASYBUS lange ist (Anscheinend ist das Modul noch nicht aufgewacht)</para>		 
		/// </param>
		/// <returns>
		/// ERROR_EASYBUS falls kein Modul am EASYBUS betrieben wird, ERROR_BACK falls Buslaenge grösser 250m (erst bei Mode== 1 einer von beiden), sonst OK
		/// </returns>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private extern static Int16 EBSearchAddresses(Int16 mode);

		/// <summary>
		/// ermittelt für eine Seriennummer die Typbezeichnung
		/// </summary>
		/// <param name="IDNumber"></param>
		/// <param name="TypeString"></param>
		/// <returns></returns>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private unsafe static extern Int16 GetType(UInt32 IDNumber, byte *TypeString);

		/// <summary>
		/// Sendet einen String an ein Modul am EASYBUS (z.B. Laden von Channelnamen).
		/// </summary>
		/// <param name="adr"></param>
		/// <param name="code"></param>
		/// <param name="priority"></param>
		/// <param name="String"></param>
		/// <param name="Stringlaenge"></param>
		/// <returns></returns>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private unsafe static extern Int16 EBTransmitString(Int16 adr, Int16 code, Int16* priority, byte* String, Int16* Stringlaenge);
		
		/// <summary>
		/// ermittelt aus MessGrössenzahl und der Sprache den Text
		/// </summary>
		/// <param name="_i16_MeasureValue"></param>
		/// <param name="_cptr_MeasurementString"></param>
		/// <returns></returns>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private unsafe static extern byte GetMeasurement(Int16 _i16_MeasureValue, byte *_cptr_MeasurementString);
		
		/// <summary>
		/// ermittelt aus Unitzahl und der Sprache den Text
		/// </summary>
		/// <param name="UnitValue"></param>
		/// <param name="UnitString"></param>
		/// <returns></returns>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private unsafe static extern byte GetUnit(Int16 UnitValue, byte *UnitString);
		
		/// <summary>
		/// Raw import; OpenCom wraps it and reports negative results through ErrorCode.
		/// </summary>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private static extern Int16 EBOpenCom(Int16 _i16_ComPortNumber, Int16 _i16_BaudRate, Int16 _i16_PegelWandlerTyp);

        [DllImport("EASYB32E.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern Int16 FastOpenCom(Int16 _i16_ComPortNumber);
	
		/// <summary>
		/// Takes no port number, so CloseCom closes whatever port the DLL currently has open.
		/// </summary>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private static extern Int16 EBCloseCom();
		
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private static extern Int32 GetAdditionalDelay();
		
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private static extern Int32 SetAdditionalDelay(Int32 _i32_AdditionalDelay);
		
		/// <summary>
		/// The DLL writes port numbers into the caller's buffer and the count through ArrayLength;
		/// the managed overload supplies a 1024-entry buffer.
		/// </summary>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private unsafe static extern Int16 SearchForComPorts(Int16 *ComPortArray, Int16 *ArrayLength);

		/// <summary>
		/// The returned char is the number of message bytes written to MessageString, and
		/// GetErrorMessage uses it as the decode length.
		/// </summary>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private unsafe static extern char GetErrorMessageRet(Int16 RetValue, byte *MessageString);

		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private unsafe static extern char GetErrorMessageFL(double FKValue, byte *MessageString);

		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private unsafe static extern Int16 GetStatusMessage(Int32 StatusCode, byte *StatusMessage);

		/// <summary>
		/// The DLL keeps the delegate it is given and invokes it later, so the caller has to keep a
		/// managed reference to it for as long as callbacks can arrive.
		/// </summary>
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		public static extern void SetAdresseGeaendertEventCallback(MulticastDelegate callback);
		
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		private static extern Int16 CompleteSystemInitialisation();
		
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		public static extern void SetDLLProgressEventCallback(MulticastDelegate callback);
		
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		public static extern void SetModuleFoundEventCallback(MulticastDelegate callback);
		
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		public static extern void SetNodeFoundEventCallback(MulticastDelegate callback);
		
		[DllImport("EASYB32E.dll", CallingConvention=CallingConvention.StdCall)]
		public static extern void SetModuleFoundOnNodeEventCallback(MulticastDelegate callback);
		public static String[] _ErrorMessages = new String[5];

		/// <summary>
		/// Parameter order and types must match what the DLL passes when it reports an address
		/// change: port, serial number, new address.
		/// </summary>
		private delegate void SetAdresseGeaendertCallback(Int16 param_i16_ComPortNummer, Int32 param_i32_SerienNummer, Int16 param_i16_Adresse);
		// The DLL calls these back after the call that sets them, so they are held here and not collected.
		private static SetAdresseGeaendertCallback _evAddressChange;
		private static DLLProgressCallback _evProgress;
		private static FoundModuleWhileSysinitCallback _evModule;
		private static FoundNodeWhileSysinitCallback _evNode;
		private static FoundModuleOnNodeWhileSysinitCallback _evOnNode;


		/// <summary>
		/// Runs on whatever thread the DLL calls back on and forwards the three values as an object
		/// array to evh_AdresseGeändert. Every exception is caught and logged so that none escapes
		/// into the native caller.
		/// </summary>
		private static void AdresseGeaendertCallbackFunction(Int16 param_i16_ComPortNummer, Int32 param_i32_SerienNummer, Int16 param_i16_Adresse) {
			try {
				NeedfulThings.Functions.RaiseEvent(evh_AdresseGeändert, new object[] {
				param_i16_ComPortNummer,
				param_i32_SerienNummer,
				param_i16_Adresse});
			} catch (Exception _Exeption) {
				// Frame 0 is this method; true requests file and line information, which is only
				// present when debug symbols are available.
				System.Diagnostics.StackTrace _StackTrace = new System.Diagnostics.StackTrace(true);
				
				string _strMethodNameWhoCalled = "Delegate Callback-Function: " + _StackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + _StackTrace.GetFrame(0).GetFileName() + " in Line: " + _StackTrace.GetFrame(0).GetFileLineNumber().ToString();
				ErrorLogging.EventLogging.WriteEventLog(_strMethodNameWhoCalled + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), _Exeption, System.Diagnostics.EventLogEntryType.Error);
			}
		}

		public static event EventHandler evh_AdresseGeändert;

		/// <summary>
		/// Reads the current logging state into two locals, resets every module through address
		/// 255, blocks the calling thread for 1.2 s, then runs the full initialisation. The reset
		/// result does not stop the sequence.
		/// </summary>
		public static Int16 CompleteSystemInit() {
			Byte _tmpByte = 1;
			bool _tmpBool = true;
			
			

			// Both locals are passed by ref and pinned inside ProtocollLoggingMode, so the DLL
			// replaces the initial true and 1 with the actual logging state.
			ProtocollLoggingMode(ref _tmpBool, ref _tmpByte);

			//Hold's eBus durch einen ModulReset perm.
			Int16 _i16_State = ModulReset();
			// Blocking pause between the reset and initialisation; on a UI thread it freezes the
			// window for that time.
			System.Threading.Thread.Sleep(1200);

			return CompleteSystemInit(255);
		}
		
		/// <summary>
		/// Registers all five native callbacks, keeping each delegate in a static field before
		/// handing it to the DLL so the garbage collector cannot reclaim it while native code still
		/// holds it, then starts the DLL's complete initialisation and returns its code. Found
		/// modules, nodes and progress then arrive as events during that call.
		/// </summary>
		public static Int16 CompleteSystemInit(Int16 param_i16_SearchAddress) {
			try {
				//setzt die Callbacks
				_evModule = new FoundModuleWhileSysinitCallback(FoundModuleWhileSysinitCallbackFunction);
				SetModuleFoundEventCallback((System.MulticastDelegate)_evModule);
				_evNode = new FoundNodeWhileSysinitCallback(FoundNodeWhileSysinitCallbackFunction);
				SetNodeFoundEventCallback((System.MulticastDelegate)_evNode);
				_evOnNode = new FoundModuleOnNodeWhileSysinitCallback(FoundModuleOnNodeWhileSysinit);
				SetModuleFoundOnNodeEventCallback((System.MulticastDelegate)_evOnNode);
				_evProgress = new DLLProgressCallback(DLLProgressCallbackFunction);
				SetDLLProgressEventCallback((System.MulticastDelegate)_evProgress);
				_evAddressChange = new SetAdresseGeaendertCallback(AdresseGeaendertCallbackFunction);
				SetAdresseGeaendertEventCallback((System.MulticastDelegate)_evAddressChange);
				
				//und startet den Sysinit !!
				return CompleteSystemInitialisation();
			} catch (Exception) {
				// Any managed exception during registration or the call, for example a missing
				// DLL, becomes -47, the same failure code Sysinit, NodeSysinit and
				// SearchIDAndAssignAddress return.
				return -47;
			}
		}

		/// <summary>
		/// Matches the DLL's progress report: one status code plus four parameters.
		/// </summary>
		private delegate void DLLProgressCallback(Int32 param_i32_StatusCode, Int32 param_i32_Parameter1, Int32 param_i32_Parameter2, Int32 param_i32_Parameter3, Int32 param_i32_Parameter4);
		
		/// <summary>
		/// Forwards all five progress values unchanged to evh_DllProgress; exceptions are logged
		/// and swallowed so they do not reach native code.
		/// </summary>
		private static void DLLProgressCallbackFunction(Int32 param_i32_StatusCode, Int32 param_i32_Parameter1, Int32 param_i32_Parameter2, Int32 param_i32_Parameter3, Int32 param_i32_Parameter4) {
			try {
				NeedfulThings.Functions.RaiseEvent(evh_DllProgress, new object[] {
				param_i32_StatusCode,
				param_i32_Parameter1,
				param_i32_Parameter2,
				param_i32_Parameter3,
				param_i32_Parameter4});
			} catch (Exception _Exeption) {
				System.Diagnostics.StackTrace _StackTrace = new System.Diagnostics.StackTrace(true);
				
				string _strMethodNameWhoCalled = "Delegate Callback-Function: " + _StackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + _StackTrace.GetFrame(0).GetFileName() + " in Line: " + _StackTrace.GetFrame(0).GetFileLineNumber().ToString();
				ErrorLogging.EventLogging.WriteEventLog(_strMethodNameWhoCalled + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), _Exeption, System.Diagnostics.EventLogEntryType.Error);
			}
		}

		public static event EventHandler evh_DllProgress;

		/// <summary>
		/// Delegate signature the DLL uses to report a module found during initialisation: serial
		/// number and bus address.
		/// </summary>
		private delegate void FoundModuleWhileSysinitCallback(UInt32 IDNumber, UInt16 Address);
		
		/// <summary>
		/// Resolves the type text with a further DLL call inside the callback, then raises
		/// evh_FoundModule with ID, address and type text. The uint-to-int cast keeps the bit
		/// pattern and GetType casts back to uint, so an ID above Int32.MaxValue reaches the DLL
		/// unchanged.
		/// </summary>
		private static void FoundModuleWhileSysinitCallbackFunction(UInt32 IDNumber, UInt16 Address) {
			try {
				string _str_Type;
				EASYBUSFunctions.Functions.GetType((int)IDNumber, out _str_Type);
				NeedfulThings.Functions.RaiseEvent(evh_FoundModule, new object[] {
				IDNumber,
				Address,
			_str_Type});
			} catch (Exception _Exeption) {
				System.Diagnostics.StackTrace _StackTrace = new System.Diagnostics.StackTrace(true);
				
				string _strMethodNameWhoCalled = "Delegate Callback-Function: " + _StackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + _StackTrace.GetFrame(0).GetFileName() + " in Line: " + _StackTrace.GetFrame(0).GetFileLineNumber().ToString();
				ErrorLogging.EventLogging.WriteEventLog(_strMethodNameWhoCalled + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), _Exeption, System.Diagnostics.EventLogEntryType.Error);
			}
		}

		public static event EventHandler evh_FoundModule;

		/// <summary>
		/// Same shape as the module delegate, but registered through SetNodeFoundEventCallback.
		/// </summary>
		private delegate void FoundNodeWhileSysinitCallback(UInt32 IDNumber, UInt16 Address);
		
		/// <summary>
		/// Same flow as the module callback, but raises evh_FoundNode; the type lookup happens
		/// before the event, so handlers receive the text directly.
		/// </summary>
		private static void FoundNodeWhileSysinitCallbackFunction(UInt32 IDNumber, UInt16 Address) {
			try {
				string _str_Type;
				EASYBUSFunctions.Functions.GetType((int)IDNumber, out _str_Type);
				NeedfulThings.Functions.RaiseEvent(evh_FoundNode, new object[] {
				IDNumber,
				Address,
			_str_Type});
			} catch (Exception _Exeption) {
				System.Diagnostics.StackTrace _StackTrace = new System.Diagnostics.StackTrace(true);
				
				string _strMethodNameWhoCalled = "Delegate Callback-Function: " + _StackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + _StackTrace.GetFrame(0).GetFileName() + " in Line: " + _StackTrace.GetFrame(0).GetFileLineNumber().ToString();
				ErrorLogging.EventLogging.WriteEventLog(_strMethodNameWhoCalled + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), _Exeption, System.Diagnostics.EventLogEntryType.Error);
			}
		}

		public static event EventHandler evh_FoundNode;

		/// <summary>
		/// Reports a module found behind a node as node ID, node address, module ID and module
		/// address.
		/// </summary>
		private delegate void FoundModuleOnNodeWhileSysinitCallback(UInt32 NodeIDNumber, UInt16 NodeAddress, UInt32 ModuleIDNumber, UInt16 ModuleAddress);
		
		/// <summary>
		/// Raises evh_FoundModuleOnNode with the four values and does no type lookup, unlike the
		/// module and node callbacks.
		/// </summary>
		private static void FoundModuleOnNodeWhileSysinit(UInt32 NodeIDNumber, UInt16 NodeAddress, UInt32 ModuleIDNumber, UInt16 ModuleAddress) {
			try {
				NeedfulThings.Functions.RaiseEvent(evh_FoundModuleOnNode, new object[] {
				NodeIDNumber,
				NodeAddress,
				ModuleIDNumber,
				ModuleAddress});
			} catch (Exception _Exeption) {
				System.Diagnostics.StackTrace _StackTrace = new System.Diagnostics.StackTrace(true);
				
				string _strMethodNameWhoCalled = "Delegate Callback-Function: " + _StackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + _StackTrace.GetFrame(0).GetFileName() + " in Line: " + _StackTrace.GetFrame(0).GetFileLineNumber().ToString();
				ErrorLogging.EventLogging.WriteEventLog(_strMethodNameWhoCalled + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), _Exeption, System.Diagnostics.EventLogEntryType.Error);
			}
		}

		public static event EventHandler evh_FoundModuleOnNode;
		
		/// <summary>
		/// Schaltet das Protokoll ein, ACHTUNG: ruft einmal SYSINIT auf
		/// </summary>
		/// <param name="param_b_ActivateLogging"></param>
		/// <param name="param_SystemLoggingMode"></param>
		/// <returns></returns>
		public static bool ActivateLoggingMode(bool param_b_ActivateLogging, Functions.SystemLoggingMode param_SystemLoggingMode) {
			return ActivateSysInitProtocolLogging(param_b_ActivateLogging, (byte)param_SystemLoggingMode, 719254907);
		}
		
		/// <summary>
		/// Pins the caller's two ref variables so the DLL writes the enabled flag and the mode
		/// straight into them, and returns the DLL's bool. Exceptions are logged and give false, in
		/// which case the ref values are left untouched.
		/// </summary>
		public static bool ProtocollLoggingMode(ref bool ref_b_ActivateLogging, ref byte ref_b_LoggingMode) {
			try {
				bool _tmpb_Enabled = false;
				byte _tmpb_Mode = 0;

				unsafe
				{
					fixed (bool* p_EnabledFlag = &ref_b_ActivateLogging)
					{
						fixed (byte* p_LoggingMode = &ref_b_LoggingMode)
						{
							_tmpb_Enabled = GetProtocollLoggingMode(p_EnabledFlag, p_LoggingMode);
						}
					}
				}

				return _tmpb_Enabled;
			} catch (System.Exception _Exeption) {
				System.Diagnostics.StackTrace _StackTrace = new System.Diagnostics.StackTrace(true);
				
				string _strMethodNameWhoCalled = "Function: " + _StackTrace.GetFrame(0).GetMethod().ToString() + " in Line: " + _StackTrace.GetFrame(0).GetFileLineNumber().ToString();
				ErrorLogging.EventLogging.WriteEventLog(_strMethodNameWhoCalled + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), _Exeption, System.Diagnostics.EventLogEntryType.Error);
				return false;
			}
		}

		public enum SystemLoggingMode : int {
			/// <summary>
			/// Schreibt immer nur ins logfile beim nächsten Systemstart, systemstart muß mit CompleteSytstemInit initialisiert werden
			/// </summary>
			SysInitOnly = 0,
			/// <summary>
			/// Value 1 matches the normal logging mode the DLL expects in its mode byte.
			/// </summary>
			Normal = 1,
		}

		/// <summary>
		/// Every wrapper that fails sets this property. Negative values are converted to
		/// ErrorReport.ProgrammErrors and reported together with the current Float, so Float has to
		/// be set before ErrorCode. Zero and positive values are only stored.
		/// </summary>
		private static Int16   ErrorCode {
			get { return i16_ErrorCode; }
			set {
				if (value < 0) {
					ErrorReport.SetErrorCode(NeedfulThings.Conversions.NumToEnum<ErrorReport.ProgrammErrors>((int)value), Float, "");
				}
				i16_ErrorCode = value;
			}
		}

		/// <summary>
		/// Values handed out through IsBusValid's out parameter to explain a false result.
		/// </summary>
		public enum ErrorMessages : int {
			OK = 0,
			ComPortCouldNotBeOpened = -3,
			EB2000AndEB3000Detected = -2000,
		}
		
		/// <summary>
		/// Error -36 is looked up by its float value plus the language code through
		/// GetErrorMessageFL; -36 is also what EASYBusFloatAusIntErzeugen returns for its special
		/// window, with the raw value in the float. Any other code has the language subtracted and
		/// goes to GetErrorMessageRet; for example error -23 with LanguageCode 4096 becomes
		/// (Int16)(-4119). The text is decoded from a 1024-byte buffer using the length the DLL
		/// returns.
		/// </summary>
		public unsafe static String GetErrorMessage(Int16 _error, double _Float, Int16 LanguageCode) {
			String TmpString;
			byte[] Message = new byte[1024];

			if (_error == -36) {
				fixed (byte *p_TmpString = &Message[0])
				{
					Char Length = GetErrorMessageFL(_Float + (Int16)LanguageCode, p_TmpString);
					UTF7Encoding Convert = new UTF7Encoding();
					// The char length converts implicitly to int, so at most the number of bytes
					// the DLL reported is decoded.
					TmpString = Convert.GetString(Message, 0, Length);
				}
			} else {
				fixed (byte *p_TmpString = &Message[0])
				{
					Char Length = GetErrorMessageRet((Int16)(_error - (Int16)LanguageCode), p_TmpString);
					UTF7Encoding Convert = new UTF7Encoding();
					TmpString = Convert.GetString(Message, 0, Length);
				}
			}

			return TmpString;
		}
		
		/// <summary>
		/// Always uses the return-code table; the -36 float lookup is only available in the
		/// three-argument overload.
		/// </summary>
		public unsafe static String GetErrorMessage(Int16 _error, Int16 LanguageCode) {
			String TmpString;
			byte[] Message = new byte[1024];
			fixed (byte *p_TmpString = &Message[0])
			{
				Char Length = GetErrorMessageRet((Int16)(_error - (Int16)LanguageCode), p_TmpString);
				UTF7Encoding Convert = new UTF7Encoding();
				TmpString = Convert.GetString(Message, 0, Length);
			}
			return TmpString;
		}
		
		/// <summary>
		/// The DLL fills a 1024-entry scratch array and writes the count into ArrayLength1, which
		/// starts at -1. A count left negative is treated as zero and gives an empty array. The
		/// caller's input ArrayLength is ignored, and on return it holds the count; for example a
		/// reported 3 copies three port numbers.
		/// </summary>
		public static unsafe Int16 SearchForComPorts(out Int16[] ComPortArray, ref Int16 ArrayLength) {
			Int16 Ret = -1;

			Int16[] ComPortArray1 = new Int16[1024];
			Int16 ArrayLength1 = -1;

			fixed (Int16 *p_ComPortArray1 = &ComPortArray1[0])
			{
				Ret = SearchForComPorts(p_ComPortArray1, &ArrayLength1);
			}

			if (ArrayLength1 < 0)
				ArrayLength1 = 0;
			ComPortArray = new Int16[ArrayLength1];
			Array.Copy(ComPortArray1, 0, ComPortArray, 0, ArrayLength1);
			ArrayLength = ArrayLength1;

			return Ret;
		}

		/// <summary>
		/// Searches EasyBus master by sending a specific command and decides if it is the right modul
		/// </summary>
		/// <param name="out_BusMaster"></param>
		/// <returns>Fehlercode aus der DLL</returns>
		public static Int16 SearchEasyBusMaster(out BusMaster out_BusMaster) {
			out_BusMaster = null;
			Int16 Ret = Transmit(254, (Int16)EBTransmitFunktion.VersionsAbfrage, ref Priority, ref Float, ref Integer);

			if (Ret == 0 || Ret == -38) {
				// Casting to Int16 truncates, so Float 31.7 gives tens 3 and units (Int16)1.7 = 1,
				// which leads to a revision of 3.1.
				Int16 SystemTPrecale = (Int16)(Float / 10);
				Int16 SystemCPrecale = (Int16)(Float - (Int16)((Int16)(Float / 10) * 10));
				double SystemOPrecale = SystemCPrecale;

				while (SystemOPrecale >= 1) SystemOPrecale /= 10;

				SystemOPrecale += SystemTPrecale;

				switch (Integer) {
					case 176:
						if (Float < 31) {
							out_BusMaster = new BusMaster(BusMasterType.EB2000);
							out_BusMaster.ProductRevision = SystemOPrecale;
						} else {
							out_BusMaster = new BusMaster(BusMasterType.EB2000MC);
							out_BusMaster.ProductRevision = SystemOPrecale;
						}

						break;
					case 52:
						if (Ret == -38) {
							out_BusMaster = new BusMaster(BusMasterType.EBUW232);
							out_BusMaster.ProductRevision = SystemOPrecale;
						} else {
							out_BusMaster = new BusMaster(BusMasterType.EBUW232A);
							out_BusMaster.ProductRevision = SystemOPrecale;
						}

						break;
					default:
						if (Ret == -38) {
							out_BusMaster = new BusMaster(BusMasterType.EB2000);
							out_BusMaster.ProductRevision = SystemOPrecale;
						}

						break;
				}
			}

			// -23, -38 and any non-negative result are all returned as 0, so a caller has to test
			// out_BusMaster for null to learn whether a master was recognised. Transmit has
			// already reported -23 and -38 through ErrorCode before this mapping.
			if (Ret == -23 || Ret == -38 || Ret >= 0) Ret = 0;

			return Ret;
		}
		
		public static Int32 GetAdditionalDelayTime() {
			return GetAdditionalDelay();
		}
		
		/// <summary>
		/// Setzt die zusätzliche Verzögerung
		/// </summary>
		/// <param name="param_i32_AdditionalDelay">Verzögerung in Milisekunden</param>
		/// <returns>Gibt die aktuell eingestellte Verzögerung zurück</returns>
		public static Int32 SetAdditionalDelayTime(Int32 param_i32_AdditionalDelay) {
			if (param_i32_AdditionalDelay > 0) {
				return SetAdditionalDelay(param_i32_AdditionalDelay);
			} else {
				return param_i32_AdditionalDelay;
			}
		}
		
		/// <summary>
		/// Resets all modules on EASYBUS!!/KNOTEN BUS
		/// </summary>
		/// <returns>Fehlercode aus der DLL</returns>
		public static Int16 KnotenReset() {
			// Uses 4092, which the Transmit documentation lists as the node address, with the
			// shared scratch fields.
			return Transmit(4092, (Int16)EBTransmitFunktion.Module_Reset, ref Priority, ref Float, ref Integer);
		}
		
		/// <summary>
		/// Reset Modules on EASYBUS
		/// </summary>
		/// <returns>Fehlercode aus der DLL</returns>
		public static Int16 ModulReset() {
			// 255 is the universal address per the Transmit documentation.
			return ModulReset(255);
		}
		
		/// <summary>
		/// Reset module via EASYBUS, all devices are reseted, address has no effect on it
		/// </summary>
		/// <param name="ModuleIDNumber">MODULE ID NUMBER !!  (not the easybus address)</param>
		/// <returns>Fehlercode aus der DLL</returns>
		public static Int16 ModulReset(Int16 ModuleIDNumber) {
			// The argument is sent as the bus address parameter of EBTransmit, whatever its name
			// says.
			return Transmit(ModuleIDNumber, (Int16)EBTransmitFunktion.Module_Reset, ref Priority, ref Float, ref Integer);
		}

		/// <summary>
		/// Transmits a given Code to a given address over easybus 
		/// </summary>
		/// <param name="Adresse">Address of module or 4092 for node or 255 for universal addressing</param>
		/// <param name="TransmitCode">the code you want to transmit</param>
		/// <param name="Priority">priority of the command 0=std, 100=interrupt</param>
		/// <param name="FloatValue">value no decimals</param>
		/// <param name="IntegerValue">predecimal value </param>
		/// <returns>every value less than 0 is an error (check GetErrorMessage(long error) for further details)</returns>
		public static Int16 Transmit(Int16 Adresse, EBTransmitFunktion TransmitCode, ref Int16 Priority, ref double FloatValue, ref Int32 IntegerValue) {
			// Only casts the enum to its Int16 code, so the core Transmit does all the work and
			// the error reporting.
			return Transmit(Adresse, (Int16)TransmitCode, ref Priority, ref FloatValue, ref IntegerValue);
		}
		
		/// <summary>
		/// Transmits a given Code to a given address over easybus 
		/// </summary>
		/// <param name="Adresse">Address of module or 4092 for node or 255 for universal addressing</param>
		/// <param name="TransmitCode">the code you want to transmit</param>
		/// <param name="Priority">priority of the command 0=std, 100=interrupt</param>
		/// <param name="FloatValue">value no decimals</param>
		/// <param name="IntegerValue">predecimal value </param>
		/// <returns>every value less than 0 is an error (check GetErrorMessage(long error) for further details)</returns>
		public static Int16 Transmit(Int16 Adresse, EBTransmitFunktion TransmitCode, ref Int16 Priority, ref double[] FloatValue, ref Int32 IntegerValue) {
			return Transmit(Adresse, (Int16)TransmitCode, ref Priority, ref FloatValue, ref IntegerValue);
		}

		/// <summary>
		/// Transmits a given Code to a given address over easybus 
		/// </summary>
		/// <param name="Adresse">Address of module or 4092 for node or 255 for universal addressing</param>
		/// <param name="TransmitCode">the code you want to transmit</param>
		/// <param name="Priority">priority of the command 0=std, 100=interrupt</param>
		/// <param name="FloatValue">value no decimals</param>
		/// <param name="IntegerValue">predecimal value </param>
		/// <returns>every value less than 0 is an error (check GetErrorMessage(long error) for further details)</returns>
		public unsafe static Int16 Transmit(Int16 Adresse, Int16 TransmitCode, ref Int16 Priority, ref double FloatValue, ref Int32 IntegerValue) {
			Int16 Ret = -1;
			
			fixed(Int16 * p_Priority = &Priority)
			{
				fixed(double * p_FloatValue = &FloatValue)
				{
					fixed(Int32 * p_IntegerValue = &IntegerValue)
					{
						Ret = EBTransmit(Adresse, TransmitCode, p_Priority, p_FloatValue, p_IntegerValue);
					}
				}
			}

			if (Ret < 0) {
				Float = FloatValue;
				ErrorCode = Ret;
			}
			return Ret;
		}

		/// <summary>
		/// Transmits a given Code to a given address over easybus 
		/// </summary>
		/// <param name="Adresse">Address of module or 4092 for node or 255 for universal addressing</param>
		/// <param name="TransmitCode">the code you want to transmit</param>
		/// <param name="Priority">priority of the command 0=std, 100=interrupt</param>
		/// <param name="FloatValue">value no decimals</param>
		/// <param name="IntegerValue">predecimal value </param>
		/// <returns>every value less than 0 is an error (check GetErrorMessage(long error) for further details)</returns>
		public unsafe static Int16 Transmit(Int16 Adresse, Int16 TransmitCode, ref Int16 Priority, ref double[] FloatValue, ref Int32 IntegerValue) {
			Int16 Ret = -1;
			fixed(Int16 * p_Priority = &Priority)
			{
				fixed (Double * p_FloatValue = FloatValue)
				{
					fixed (Int32 * p_IntegerValue = &IntegerValue)
					{
						Ret = EBTransmit(Adresse, TransmitCode, p_Priority, p_FloatValue, p_IntegerValue);
					}
				}
			}

			if (Ret < 0) {
				Float = FloatValue[0];
				ErrorCode = Ret;
			}
			return Ret;
		}

		/// <summary>
		/// Dev Doku
		/// </summary>
		/// <param name="Address"></param>
		/// <param name="TransmitCode"></param>
		/// <param name="Priority"></param>
		/// <param name="StringToTransmit"></param>
		/// <param name="StringLength"></param>
		/// <returns></returns>
		public static unsafe Int16 TransmitString(Int16 Address, EBTransmitStringFunktion TransmitCode, ref Int16 Priority, ref string StringToTransmit, ref Int16 StringLength) {
			Int16 Ret = -1;
			byte[] Namen;

			if (TransmitCode == EBTransmitStringFunktion.KanalnamenAbholen) {
				StringLength = 1024;
				Namen = new byte[1024];
			} else {
				if (StringLength < 1) {
					StringLength = 1;
					Namen = new byte[StringLength];
					Namen[0] = 0;
				} else {
					Namen = new byte[StringLength];

					for (Int16 cntChars = 0; cntChars < (StringLength - 1); cntChars++) {
						// Each character is narrowed to its low byte, so characters above 255 lose
						// their high bits.
						Namen[cntChars] = (byte)System.Convert.ToChar(StringToTransmit.Substring(cntChars, 1));
					}
				}
			}
			
			fixed (Int16* p_Priority = &Priority)
			{
				// StringLength is pinned as well, so the DLL can overwrite the caller's length;
				// GetDeviceDesignator returns that value.
				fixed (Int16* p_StringLength = &StringLength)
				{
					fixed (byte* p_Namen = &Namen[0])
					{
						Int16 error = 0;
						error = (Int16)TransmitCode;
						Ret = EBTransmitString(Address, (Int16)TransmitCode, p_Priority, p_Namen, p_StringLength);
						UTF7Encoding Convert = new UTF7Encoding();
				
						// On a positive result the decoded length is the buffer size capped at 17,
						// not a length reported by the DLL: a fetch decodes 17 bytes, and a send
						// with length 5 decodes 5. A zero result still sets the string to null but
						// returns 0.
						if (Ret > 0) {
							Int16 Size = (Int16)Namen.GetLength(0);
							if (Size > 17) Size = 17;
							StringToTransmit = Convert.GetString(Namen, 0, Size);
							Ret = 0;
						} else {
							StringToTransmit = null;
						}
					}
				}
			}

			if (Ret < 0) {
				Float = 0;
				ErrorCode = Ret;
			}
			
			return Ret;
		}
		
		/// <summary>
		/// Dev Doku
		/// </summary>
		/// <param name="IDNummer"></param>
		/// <param name="TypeString"></param>
		/// <returns></returns>
		public unsafe static Int16 GetType(Int32 IDNummer, out string TypeString) {
			Int16 Ret;
			byte[] Type = new byte[1024];
			fixed (byte *p_Type = &Type[0])
			{
				Ret = GetType((uint)IDNummer, p_Type);
				UTF7Encoding Convert = new UTF7Encoding();
			
				if (Ret >= 0) {
					TypeString = Convert.GetString(Type, 0, Ret);
					Ret = 0;
				
					if (TypeString.Length <= 0) {
						TypeString = "OEM " + Conversions.GetIDNumberAsString(IDNummer).Remove(3, 6) + " XXXXX";
					}
				} else {
					TypeString = "?";
				}
			}
			
			if (Ret < 0) {
				Float = 0;
				ErrorCode = Ret;
			}
			return Ret;
		}
		
		/// <summary>
		/// Dev Doku
		/// </summary>
		/// <param name="UnitValue"></param>
		/// <param name="UnitString"></param>
		/// <returns></returns>
		public unsafe static Int16 GetUnit(Int16 UnitValue, out string UnitString) {
			Int16 Ret;
			byte[] Type = new byte[1024];
			
			fixed(byte *p_Type = &Type[0])
			{
				Ret = GetUnit(UnitValue, p_Type);
				UTF7Encoding Convert = new UTF7Encoding();
			
				if (Ret > 0) {
					UnitString = Convert.GetString(Type, 0, Ret);
					Ret = 0;
				} else {
					UnitString = "";
				}
			}
			
			if (Ret < 0) {
				Float = 0;
				ErrorCode = Ret;
			}
			return Ret;
		}
		
		/// <summary>
		/// Reverse lookup by linear scan: asks the DLL for the text of every code from 0 to 12599
		/// and returns the first one whose text matches exactly, both in UnitValue and as the
		/// result. No match returns -33 after 12600 calls, and each failing code along the way also
		/// goes through ErrorCode.
		/// </summary>
		public static Int16 GetUnit(out Int16 UnitValue, string UnitString) {
			UnitValue = 0;

			for (Int16 cntUnit = 0; cntUnit < 12600; cntUnit++) {
				string Unit;
				GetUnit(cntUnit, out Unit);

				if (Unit == UnitString) {
					UnitValue = cntUnit;

					return cntUnit;
				}
			}

			return -33;
		}
		
		/// <summary>
		/// For each set bit among the low 16 bits of StatusCode, asks the DLL for the text numbered
		/// LanguageCode plus the bit index and appends it, with "\r\n" between texts. Example:
		/// StatusCode 0x0005 gives texts LanguageCode+0 and LanguageCode+2 on two lines. The
		/// returned code reflects the last bit looked up, since a success resets it to 0.
		/// </summary>
		public static unsafe Int16 GetStatusMessage(Int32 StatusCode, Int16 LanguageCode, out string out_StatusMessage) {
			Int16 error = 0;
			out_StatusMessage = "";

			for (Int16 i = 0; i < 16; i++) {
				UInt16 bit = Convert.ToUInt16(1 << i);
				
				if (NeedfulThings.Conversions.IsBitSet(StatusCode, i)) {
					if (out_StatusMessage != "") out_StatusMessage += "\r\n";

					byte[] p_StatusMessage = new byte[1024];
					
					fixed (byte *p_StatusMessage1 = &p_StatusMessage[0])
					{
						error = GetStatusMessage(LanguageCode + i, p_StatusMessage1);
						UTF7Encoding Convert = new UTF7Encoding();
						
						if (error > 0) {
							out_StatusMessage += Convert.GetString(p_StatusMessage, 0, error);
							error = 0;
						}
					}

					if (error < 0) {
						Float = 0;
						ErrorCode = error;
					}
				}
			}
			return error;
		}
		
		/// <summary>
		/// Widens to Int32 and delegates, so only the low 16 bits matter in either overload.
		/// </summary>
		public static Int16 GetStatusMessage(UInt16 StatusCode, Int16 LanguageCode, out string out_StatusMessage) {
			return GetStatusMessage((int)StatusCode, LanguageCode, out out_StatusMessage);
		}
		
		/// <summary>
		/// Looks only at bits 12, 2, 3, 14, 0, 1, 7, 8, 9 and 11, in that order, and appends each
		/// set bit's text with a trailing "\r\n". Bits 2, 3, 14, 0 and 1 also set
		/// ValidDisplayValue. Example: 0x1004 gives the bit 12 text, then the bit 2 text, with
		/// ValidDisplayValue true. Each lookup passes a single-bit mask through the UInt16
		/// overload, so the text number becomes language plus bit index.
		/// </summary>
		public static string GetStatusMessage(Int16 SystemStatus, out bool ValidDisplayValue, Sprache SystemLanguage) {
			string ret = "";
			ValidDisplayValue = false;

			if (NeedfulThings.Conversions.IsBitSet(SystemStatus, (Int16)12)) {
				string TempString = "";

				if (!(GetStatusMessage((UInt16)(1 << 12), (Int16) SystemLanguage, out TempString) < 0))
					ret += TempString + "\r\n";
			}

			if (NeedfulThings.Conversions.IsBitSet(SystemStatus, (Int16)2)) {
				ValidDisplayValue = true;

				string TempString = "";

				if (!(GetStatusMessage((UInt16)(1 << 2), (Int16) SystemLanguage, out TempString) < 0))
					ret += TempString + "\r\n";
			}

			if (NeedfulThings.Conversions.IsBitSet(SystemStatus, (Int16)3)) {
				ValidDisplayValue = true;

				string TempString = "";

				if (!(GetStatusMessage((UInt16)(1 << 3), (Int16) SystemLanguage, out TempString) < 0))
					ret += TempString + "\r\n";
			}

			if (NeedfulThings.Conversions.IsBitSet(SystemStatus, (Int16)14)) {
				ValidDisplayValue = true;

				string TempString = "";

				if (!(GetStatusMessage((UInt16)(1 << 14), (Int16) SystemLanguage, out TempString) < 0))
					ret += TempString + "\r\n";
			}

			if (NeedfulThings.Conversions.IsBitSet(SystemStatus, (Int16)0)) {
				ValidDisplayValue = true;

				string TempString = "";

				if (!(GetStatusMessage((UInt16)(1 << 0), (Int16) SystemLanguage, out TempString) < 0))
					ret += TempString + "\r\n";
			}

			if (NeedfulThings.Conversions.IsBitSet(SystemStatus, (Int16)1)) {
				ValidDisplayValue = true;

				string TempString = "";

				if (!(GetStatusMessage((UInt16)(1 << 1), (Int16) SystemLanguage, out TempString) < 0))
					ret += TempString + "\r\n";
			}

			if (NeedfulThings.Conversions.IsBitSet(SystemStatus, (Int16)7)) {
				string TempString = "";

				if (!(GetStatusMessage((UInt16)(1 << 7), (Int16) SystemLanguage, out TempString) < 0))
					ret += TempString + "\r\n";
			}

			if (NeedfulThings.Conversions.IsBitSet(SystemStatus, (Int16)8)) {
				string TempString = "";

				if (!(GetStatusMessage((UInt16)(1 << 8), (Int16) SystemLanguage, out TempString) < 0))
					ret += TempString + "\r\n";
			}

			if (NeedfulThings.Conversions.IsBitSet(SystemStatus, (Int16)9)) {
				string TempString = "";

				if (!(GetStatusMessage((UInt16)(1 << 9), (Int16) SystemLanguage, out TempString) < 0))
					ret += TempString + "\r\n";
			}

			if (NeedfulThings.Conversions.IsBitSet(SystemStatus, (Int16)11)) {
				string TempString = "";

				if (!(GetStatusMessage((UInt16)(1 << 11), (Int16) SystemLanguage, out TempString) < 0))
					ret += TempString + "\r\n";
			}

			return ret;
		}
		
		/// <summary>
		/// Same decoding rules as the unit lookup: a positive count is decoded, zero gives an empty
		/// string without an error, and a negative result gives an empty string and goes through
		/// ErrorCode.
		/// </summary>
		public static unsafe Int16 GetMeasurement(Int16 MeasureValue, out string MeasurmentString) {
			Int16 Ret;
			byte[] Type = new byte[1024];
			fixed (byte *p_Type = &Type[0])
			{
				Ret = GetMeasurement(MeasureValue, p_Type);

				UTF7Encoding Convert = new UTF7Encoding();
			
				if (Ret > 0) {
					MeasurmentString = Convert.GetString(Type, 0, Ret);
					Ret = 0;
				} else {
					MeasurmentString = "";
				}
			}
			if (Ret < 0) {
				Float = 0;
				ErrorCode = Ret;
			}
			return Ret;
		}

		/// <summary>
		/// Linear reverse scan over codes 0 to 12599 with one DLL call each; returns the first
		/// exact match or -33.
		/// </summary>
		public static Int16 GetMeasurement(out Int16 out_param_i16_MeasureValue, string param_str_MeasurmentString) {
			out_param_i16_MeasureValue = 0;
			
			for (Int16 i16_cnt = 0; i16_cnt < 12600; i16_cnt++) {
				string str_Measurment;
				GetMeasurement(i16_cnt, out str_Measurment);

				if (str_Measurment == param_str_MeasurmentString) {
					out_param_i16_MeasureValue = i16_cnt;
					return i16_cnt;
				}
			}

			return -33;
		}
		
		/// <summary>
		/// Formats the version with the pattern "000.0" in the current culture, then removes up to
		/// three leading '0' characters. The inner test looks at the first character again, so it
		/// passes whenever the outer one does: 12.3 gives "012.3" and then "12.3", and 0.5 gives
		/// "000.5" and then ".5". On failure the string stays empty and the error is reported.
		/// </summary>
		public static Int16 GetVersionNumber(Int32 IDNumber, out string VersionNumber) {
			double VersionNumberDouble;
			string FinalVersionNumber = "";
			
			Int16 Ret = GetVersionNumber(IDNumber, out VersionNumberDouble);

			if (Ret >= 0) {
				FinalVersionNumber = VersionNumberDouble.ToString("000.0");
				for (Int16 cnt = 0; cnt < 3; cnt++) {
					if (FinalVersionNumber.Remove(1) == "0") {
						if ((!(FinalVersionNumber.Remove(2).Remove(1) == ","))||FinalVersionNumber.Remove(2).Remove(1) == ".") {
							FinalVersionNumber = FinalVersionNumber.Remove(0, 1);
						}
					}
				}

			}
			VersionNumber = FinalVersionNumber;
			if (Ret < 0) {
				Float = 0;
				ErrorCode = Ret;
			}
			return Ret;
		}
		
		/// <summary>
		/// Resolves the bus address from the ID first, then sends code 254 with the ID in the
		/// integer slot. On success the float reply divided by 10 is the version (23 becomes 2.3),
		/// and the return value is the resolved address, not the DLL result. A negative address or
		/// a DLL error is returned as is, with VersionNumber left at 0.
		/// </summary>
		public unsafe static Int16 GetVersionNumber(Int32 IDNumber, out double VersionNumber) {
			VersionNumber = 0;

			Int16 Priority;
			Int16 Address = GetAddress(IDNumber);
			Int16 Ret = -1;
			Int16 CallingCode = 254;
			Int32 Integer;
			
			if (Address >= 0) {
				Integer = IDNumber;

				double Float;
				Ret = EBTransmit(Address, CallingCode, &Priority, &Float, &Integer);

				if (Ret < 0) {
					return Ret;
				} else {
					VersionNumber = Float / 10.0;
				}
			}
			return Address;
		}
		
		public static Int16 SearchAddresses(Int16 Mode) {
			return EBSearchAddresses(Mode);
		}
		
		public static Int16 ReadAddress(Int16 Index) {
			return EBReadAddress(Index);
		}
		
		/// <summary>
		/// Read the module ID number and module type.
		/// </summary>
		/// <param name="Index"></param>
		/// <returns>Module ID number on success.<br>otherwise:</br><pre>
		/// Err_Ret  -2L  //Aktive Schnittstelle nicht gefunden
		/// Err_Index -23L  //Index nicht gefunden
		/// </pre></returns>
		public static Int32 ReadID(Int16 Index) {
		return EBReadID(Index);
		}
		
		/// <summary>
		/// Dev Doku
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		public static Int16 Sysinit(Int16 Index) {
			try {
				_evModule = new FoundModuleWhileSysinitCallback(FoundModuleWhileSysinitCallbackFunction);
				SetModuleFoundEventCallback((System.MulticastDelegate)_evModule);
				return EBSysinit(Index);
			} catch (Exception _Exception) {
				System.Diagnostics.StackTrace _StackTrace = new System.Diagnostics.StackTrace(true);
				
				string _strMethodNameWhoCalled = "EBSysinit-Function: " + _StackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + _StackTrace.GetFrame(0).GetFileName() + " in Line: " + _StackTrace.GetFrame(0).GetFileLineNumber().ToString();
				ErrorLogging.EventLogging.WriteEventLog(_strMethodNameWhoCalled + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), _Exception, System.Diagnostics.EventLogEntryType.Error);
				return -47;
			}
		}
		
		/// <summary>
		/// Dev Doku
		/// </summary>
		/// <returns></returns>
		public static Int16 NodeSysinit() {
			try {
				_evModule = new FoundModuleWhileSysinitCallback(FoundModuleWhileSysinitCallbackFunction);
				SetModuleFoundEventCallback((System.MulticastDelegate)_evModule);
				return EBNodeSysinit();
			} catch (Exception _Exception) {
				System.Diagnostics.StackTrace _StackTrace = new System.Diagnostics.StackTrace(true);
				
				string _strMethodNameWhoCalled = "NodeSysinit-Function: " + _StackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + _StackTrace.GetFrame(0).GetFileName() + " in Line: " + _StackTrace.GetFrame(0).GetFileLineNumber().ToString();
				ErrorLogging.EventLogging.WriteEventLog(_strMethodNameWhoCalled + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), _Exception, System.Diagnostics.EventLogEntryType.Error);
				return -47;
			}
		}
		
		/// <summary>
		/// Gets device address form ID number
		/// </summary>
		/// <param name="param_i32_IDNumber"></param>
		/// <returns>device address is bigger than 0</returns>
		public static unsafe Int16 GetAddress(Int32 param_i32_IDNumber) {
			Int16 Priority;
			Int16 Address = 255;
			Int16 Ret = -1;
			Int16 CallingCode = (Int16)EBTransmitFunktion.AdressAbfragen;
			Int32 Integer;

			if ((0x0FF00000 & param_i32_IDNumber) == 0x05800000)//Knoten
			{
				Address = 4092;
				CallingCode = (Int16)EBTransmitFunktion.AdressAbfragen;
			} else {
				Address = 255;
				CallingCode = (Int16)EBTransmitFunktion.AdressAbfragen;
			}
			Integer = param_i32_IDNumber;
			double Float;
			Ret = EBTransmit(Address, CallingCode, &Priority, &Float, &Integer);

			if (Ret == -23) { //probiert es ein zweites mahl (für die wenigen Module wo Adresse 255 ohne Knoten existiert)
				Address = 4092;
				CallingCode = (Int16)EBTransmitFunktion.AdressAbfragen;
				Integer = param_i32_IDNumber;
				Ret = EBTransmit(Address, CallingCode, &Priority, &Float, &Integer);
			}

			if (Ret < 0) {
				return Ret;
			} else {
				return (Int16)Integer;
			}
		}

		/// <summary>
		/// Sets the given Device Address in a given Module
		/// </summary>
		/// <param name="param_i32_IDNumber">IDNumber of module to search</param>
		/// <param name="param_i16_Address">Address to set in module</param>
		/// <returns>Fehlercode aus der DLL</returns>
		public unsafe static Int16 SetAddress(Int32 param_i32_IDNumber, Int16 param_i16_Address) {
			Int16 Priority;
			Int16 Address = param_i16_Address;
			Int16 Ret = -1;
			Int16 CallingCode = (Int16)EBTransmitFunktion.AdressZuweisen;
			Int32 Integer;
			Integer = param_i32_IDNumber;
			double Float;
			Ret = EBTransmit(Address, CallingCode, &Priority, &Float, &Integer);

			if (Ret < 0) {
				return Ret;
			} else {
				return Address;
			}
		}
		
		/// <summary>
		/// Get the ID Number from a given module with its module address
		/// </summary>
		/// <param name="param_i16_Address">module address</param>
		/// <returns>IDNumber or fehler code bigger than 0 </returns>
		public unsafe static Int32 GetIDNumber(Int16 param_i16_Address) {
			Int16 Priority;
			Int16 Address = param_i16_Address;
			Int16 Ret = -1;
			Int16 CallingCode = (Int16)EBTransmitFunktion.Seriennummer;
			Int32 Integer = 0;
			double Float;
			Ret = EBTransmit(Address, CallingCode, &Priority, &Float, &Integer);

			if (Ret < 0) {
				ErrorReport.SetErrorCode(NeedfulThings.Conversions.NumToEnum<ErrorReport.ProgrammErrors>((int)Ret), Float, NeedfulThings.Conversions.NumToEnum<EBTransmitFunktion>((int)CallingCode).ToString());
				return Ret;
			} else {
				return Integer;
			}
		}

		/// <summary>
		/// Fetches the name through TransmitString and returns the length slot, not 0, on success.
		/// TransmitString sets that slot to 1024 before the DLL call, so the result is whatever the
		/// DLL leaves there.
		/// </summary>
		public static Int16 GetDeviceDesignator(Int16 param_i16_Address, out String param_str_DeviceDesignator) {
			Int16 Priority = 0;
			Int16 Address = param_i16_Address;
			Int16 Ret = -1;
			Int16 pStringLength = 0;
			string StringToTransmit = "";
			
			Ret = TransmitString(Address, EBTransmitStringFunktion.KanalnamenAbholen, ref Priority, ref StringToTransmit, ref pStringLength);

			if (Ret >= 0) {
				param_str_DeviceDesignator = StringToTransmit;
				return pStringLength;
			} else {
				param_str_DeviceDesignator = "";
				return Ret;
			}
		}

		/// <summary>
		/// Reads the current name first and sends only when it differs, with a length of characters
		/// plus one for the zero terminator. If sending fails, the name actually stored in the
		/// module is read back into the ref parameter. When nothing has to be sent, the result is
		/// GetDeviceDesignator's length.
		/// </summary>
		public static Int16 SetDeviceDesignator(Int16 param_i16_Address, ref String param_str_DeviceDesignator) {
			Int16 Ret = -1;
			Int16 Priority = 0;
			Int16 Address = param_i16_Address;
			Int16 StringLaenge = (Int16)(param_str_DeviceDesignator.Length + 1);
			string StringToTransmit = "";
			//ueberprüfung ob geräte designator änderung
			Ret = GetDeviceDesignator(Address, out StringToTransmit);

			if (Ret >= 0) {

				if (StringToTransmit != param_str_DeviceDesignator) {
					Ret = TransmitString(Address, EBTransmitStringFunktion.KanalnamenSenden, ref Priority, ref param_str_DeviceDesignator, ref StringLaenge);
					if (Ret < 0) {
						Int16 Test = GetDeviceDesignator(Address, out StringToTransmit);
						if (Test >= 0)
							param_str_DeviceDesignator = StringToTransmit;
					}
				}
			}
			return Ret;
		}

		/// <summary>
		/// On success the integer reply is the number of attached channels and the float reply,
		/// truncated, is the number of channels per module; both stay -1 on failure.
		/// </summary>
		public unsafe static Int16 GetChannelCount(Int16 param_i16_Address, out Int16 param_i16_ChannelsPerModule, out Int16 param_i16_AttachedChannels) {
			Int16 Priority = 0;
			Int16 Address = param_i16_Address;
			Int16 Ret = -1;
			Int16 CallingCode = (Int16)EBTransmitFunktion.KanalzahlAbfragen;
			Int32 Integer = 0;
			
			param_i16_ChannelsPerModule = -1;
			param_i16_AttachedChannels = -1;
			
			double Float;
			Ret = EBTransmit(Address, CallingCode, &Priority, &Float, &Integer);

			if (Ret >= 0) {
				param_i16_AttachedChannels = (Int16)Integer;
				param_i16_ChannelsPerModule = (Int16)Float;
			}

			return Ret;
		}
		
		/// <summary>
		/// Resolves the address from the ID, asks for the unit code with the ID in the integer
		/// slot, then converts the code to text with the Int16 overload. Overload choice depends on
		/// the argument type: an Int32 selects this bus query, and an Int16 selects the text table.
		/// A negative address is returned directly.
		/// </summary>
		public unsafe static Int16 GetUnit(Int32 param_i32_IDNumber, out string UnitString) {
			Int16 Priority;
			Int16 Address = GetAddress(param_i32_IDNumber);
			Int16 Ret = -1;
			Int16 CallingCode = (Int16)EBTransmitFunktion.EinheitAbfragen;
			Int32 Integer;
			Integer = param_i32_IDNumber;
			Int16 UnitValue = -1;
			string TmpString = "";
			UnitString = "";
			if (Address >= 0) {
				double Float;
				Ret = EBTransmit(Address, CallingCode, &Priority, &Float, &Integer);

				if (Ret < 0) {
					return Ret;
				} else {
					UnitValue = (Int16)Integer;
					Ret = GetUnit(UnitValue, out TmpString);

					if (Ret >= 0) {
						UnitString = TmpString;
					}
					return Ret;
				}
			} else {
				return Address;
			}
		}
		
		/// <summary>
		/// Same three steps as the unit query: resolve the address, ask for the measurement code,
		/// then translate the code with the Int16 text overload.
		/// </summary>
		public unsafe static Int16 GetMeasurement(Int32 param_i32_IDNumber, out string MeasurementString) {
			Int16 Priority;
			Int16 Address = GetAddress(param_i32_IDNumber);
			Int16 Ret = -1;
			Int16 CallingCode = (Int16)EBTransmitFunktion.MesswerteinheitAbfragen;
			Int32 Integer;
			Integer = param_i32_IDNumber;
			Int16 MeasurementValue = -1;
			string TmpString = "";
			MeasurementString = "";
			
			if (Address >= 0) {
				double Float;
				Ret = EBTransmit(Address, CallingCode, &Priority, &Float, &Integer);

				if (Ret < 0) {
					return Ret;
				} else {
					MeasurementValue = (Int16)Integer;
					Ret = GetMeasurement(MeasurementValue, out TmpString);

					if (Ret >= 0) {
						MeasurementString = TmpString;
					}

					return Ret;
				}
			} else {
				return Address;
			}
		}
		
		/// <summary>
		/// Versucht einen Bus am Angegebenen COM - Port zu öffnen.
		/// </summary>
		/// <param name="ComPortNumber">PortNummer bei 0 Beginnend</param>
		/// <param name="BaudRate">Baudrate, momentan nur 4800</param>
		/// <param name="PegelWandlerTyp">
		/// <code>
		/// <c>0</c> = EBG-Pegelwandler
		/// <c>1</c> = EB2000/3000-Pegelwandler
		/// </code>
		/// </param>
		/// <returns>Gibt den Return-Wert der DLL zurück, wenn < 0 dann Fehlercode</returns>
		/// <example>
		/// <code>
		/// // Versucht am COM1 einen Bus an einem EBG-Pegelwandler zu öffnen
		/// Ret = OpenCom(0,4800,0);
		/// </code>
		/// </example>
		/// <remarks></remarks>
		public static Int16 OpenCom(Int16 ComPortNumber, Int16 BaudRate, Int16 PegelWandlerTyp) {
			try {
				
				Int16 Ret = EBOpenCom(ComPortNumber, BaudRate, PegelWandlerTyp);

				if (Ret < 0) {
					Float = 0;
					ErrorCode = Ret;
				}
				return Ret;
			} catch (System.Exception _Exeption) {
				System.Diagnostics.StackTrace _StackTrace = new System.Diagnostics.StackTrace(true);
				
				string _strMethodNameWhoCalled = "Function: " + _StackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + _StackTrace.GetFrame(0).GetFileName() + " in Line: " + _StackTrace.GetFrame(0).GetFileLineNumber().ToString();
				ErrorLogging.EventLogging.WriteEventLog(_strMethodNameWhoCalled + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), _Exeption, System.Diagnostics.EventLogEntryType.Error);
				throw new Exception(_strMethodNameWhoCalled + " failed...\n" + System.Reflection.Assembly.GetExecutingAssembly().FullName.ToString(), _Exeption);
			}
		}
		
		/// <summary>
		/// Schließt den COM - Port
		/// </summary>
		/// <param name="ComPortNumber">Port-Nummer bei 0 beginnend</param>
		/// <returns>Gibt den Return-Wert der DLL zurück, wenn < 0 dann Fehlercode</returns>
		/// <example>
		/// <code>
		/// // Versucht am COM1 einen Bus an einem EBG-Pegelwandler zu öffnen
		/// Ret = OpenCom(0,4800,0); 
		/// // Schliesst COM1 
		/// Ret = CloseCom(0);
		/// </code>
		/// </example>
		/// <remarks></remarks>
		public static Int16 CloseCom(Int16 ComPortNumber) {
			try {
				Int16 Ret = EBCloseCom();

				if (Ret < 0) {
					Float = 0;
					ErrorCode = Ret;
				}
				return Ret;
			} catch (System.Exception _Exeption) {
				System.Diagnostics.StackTrace _StackTrace = new System.Diagnostics.StackTrace(true);
				
				string _strMethodNameWhoCalled = "Function: " + _StackTrace.GetFrame(0).GetMethod().ToString() + "in File: " + _StackTrace.GetFrame(0).GetFileName() + " in Line: " + _StackTrace.GetFrame(0).GetFileLineNumber().ToString();
				ErrorLogging.EventLogging.WriteEventLog(_strMethodNameWhoCalled + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), _Exeption, System.Diagnostics.EventLogEntryType.Error);
				throw new Exception(_strMethodNameWhoCalled + " failed...\n" + System.Reflection.Assembly.GetExecutingAssembly().FullName.ToString(), _Exeption);
			}
		}
		
		/// <summary>
		/// Liest TimeOut eines Kanals aus
		/// </summary>
		/// <param name="param_i16_Address">Adresse des EB3000</param>
		/// <param name="param_i16_Channel">Kanalnummer am EB3000 Anfangen bei 0</param>
		/// <param name="out_dbl_TimeOut">Wert des Timeouts in Sekunden</param>
		/// <returns></returns>
		public static Int16 EB3000GetChannelTimeOut(Int16 param_i16_Address, Int16 param_i16_Channel, out double out_dbl_TimeOut) {
			out_dbl_TimeOut = 0;
			
			Int16 Priority = 0;
			int TmpVariable = 0;
			double Float = 4864 + param_i16_Channel;
			Int16 Ret = Transmit(param_i16_Address, (Int16)EBTransmitFunktion.Module_Parameterabfrage, ref Priority, ref Float, ref TmpVariable);

			if (Ret >= 0) {
				Ret = EASYBusFloatAusIntErzeugen((Int16)TmpVariable, ref Float, ref Priority);
				
				if (Ret >= 0) {
					out_dbl_TimeOut = Float;
				}
			}
			
			return Ret;
		}
		
		/// <summary>
		/// Liest den Hilfsanzeigewert eines Kanals aus
		/// </summary>
		/// <param name="param_i16_Address">Adresse des EB3000</param>
		/// <param name="param_i16_Channel">Kanalnummer am EB3000 Anfangen bei 0</param>
		/// <param name="out_str_AuxDisplay">Hilfsanzeigewert</param>
		/// <returns></returns>
		public static Int16 EB3000GetChannelAuxDisplay(Int16 param_i16_Address, Int16 param_i16_Channel, out string out_str_AuxDisplay) {
			out_str_AuxDisplay = "";
			
			Int16 Priority = 0;
			int TmpVariable = 0;
			double Float = 5120 + param_i16_Channel;
			// Getter request numbers are 4352 (LED), 4608 (display time), 4864 (timeout), 5120
			// (aux) and 9216 (address); each setter uses its getter's number plus 65536.
			Int16 Ret = Transmit(param_i16_Address, (Int16)EBTransmitFunktion.Module_Parameterabfrage, ref Priority, ref Float, ref TmpVariable);

			if (Ret >= 0) {
				// The integer reply is rendered as a hex string by Conversions.
				out_str_AuxDisplay = Conversions.ConvertDecimalToHexNumber((Int16)TmpVariable);
			}

			return Ret;
		}
		
		/// <summary>
		/// Liest den LED-Wert eines Kanals aus
		/// </summary>
		/// <param name="param_i16_Address">Adresse des EB3000</param>
		/// <param name="param_i16_Channel">Kanalnummer am EB3000 Anfangen bei 0</param>
		/// <param name="out_i16_LED">Dezimaler Wert der LED</param>
		/// <returns></returns>
		public static Int16 EB3000GetChannelLED(Int16 param_i16_Address, Int16 param_i16_Channel, out Int16 out_i16_LED) {
			out_i16_LED = 0;
			
			Int16 Priority = 0;
			int TmpVariable = 0;
			double Float = 4352 + param_i16_Channel;
			Int16 Ret = Transmit(param_i16_Address, (Int16)EBTransmitFunktion.Module_Parameterabfrage, ref Priority, ref Float, ref TmpVariable);

			if (Ret >= 0) {
				out_i16_LED = (Int16)TmpVariable;
			}
			return Ret;
		}
		
		/// <summary>
		/// Liest die Anzeigedauer eines Kanals aus
		/// </summary>
		/// <param name="param_i16_Address">Adresse des EB3000</param>
		/// <param name="param_i16_Channel">modulkanal vom EB3000 0 bis 25</param>
		/// <param name="out_dbl_DisplayTime"></param>
		/// <returns></returns>
		public static Int16 EB3000GetChannelDisplayTime(Int16 param_i16_Address, Int16 param_i16_Channel, out double out_dbl_DisplayTime) {
			out_dbl_DisplayTime = 0;
			
			Int16 Priority = 0;
			int TmpVariable = 0;
			double Float = 4608 + param_i16_Channel;

			Int16 Ret = Transmit(param_i16_Address, (Int16)EBTransmitFunktion.Module_Parameterabfrage, ref Priority, ref Float, ref TmpVariable);

			if (Ret >= 0) {
				// The decoder's code is not used here, so Ret stays the transmit result and Float
				// is taken whatever the decoder returned.
				EASYBusFloatAusIntErzeugen(TmpVariable, ref Float, ref Priority);
				out_dbl_DisplayTime = Float;
			}
			
			return Ret;
		}

		/// <summary>
		/// Setzt die TimeOut-Zeit der MeldeFunktion eines Kanal
		/// </summary>
		/// <remarks>
		/// Die DLL bekommt den Wert im tacho 10 Format übergeben
		/// Diese Funktion rechnet den Wert um
		/// </remarks>
		/// <param name="param_i16_Address">Adresse des EB3000</param>
		/// <param name="param_i16_Channel">Kanalnummer am EB3000 Anfang bei 0</param>
		/// <param name="ref_dbl_TimeOut">Hilfsanzeigewert</param>
		/// <returns></returns>
		public static Int16 EB3000SetChannelTimeOut(Int16 param_i16_Address, Int16 param_i16_Channel, ref double ref_dbl_TimeOut) {
			Int16 DecimalPointPosition = 1;
			Int16 Priority = 0;
			Int16 Dummy = (Int16)ref_dbl_TimeOut;

			int TmpVariable = EASYBusFloatInIntKodieren(ref_dbl_TimeOut, DecimalPointPosition);
			double Float = 70400 + param_i16_Channel;
			
			Int16 Ret = Transmit(param_i16_Address, (Int16)EBTransmitFunktion.Module_Parameterabfrage, ref Priority, ref Float, ref TmpVariable);

			if (Ret >= 0) {
				EASYBusFloatAusIntErzeugen((Int16)TmpVariable, ref Float, ref Priority);
				Ret = EB3000GetChannelTimeOut(param_i16_Address, param_i16_Channel, out Float);
				ref_dbl_TimeOut = Float;
			}
			
			return Ret;
		}
		
		/// <summary>
		/// Setzt den Hilfsanzeigewert eines Kanals
		/// </summary>
		/// <param name="param_i16_Address">Adresse des EB3000</param>
		/// <param name="param_i16_Channel">Kanalnummer am EB3000 Anfangen bei 0</param>
		/// <param name="ref_str_AuxDisplay">Hilfsanzeigewert</param>
		/// <returns></returns>
		public static Int16 EB3000SetChannelAuxDisplay(Int16 param_i16_Address, Int16 param_i16_Channel, ref string ref_str_AuxDisplay) {
			Int16 Priority = 0;
			
			int TmpVariable = Conversions.ConvertHexToDecimalNumber(ref_str_AuxDisplay);
			double Float = 70656 + param_i16_Channel;

			Int16 Ret = Transmit(param_i16_Address, (Int16)EBTransmitFunktion.Module_Parameterabfrage, ref Priority, ref Float, ref TmpVariable);

			if (Ret >= 0) {
				EASYBusFloatAusIntErzeugen((Int16)TmpVariable, ref Float, ref Priority);
				Ret = EB3000GetChannelAuxDisplay(param_i16_Address, param_i16_Channel, out ref_str_AuxDisplay);
			}

			return Ret;
		}
		
		/// <summary>
		/// Setzt den LED-Wert eines Kanals
		/// </summary>
		/// <param name="param_i16_Address">Adresse des EB3000</param>
		/// <param name="param_i16_Channel">Kanalnummer am EB3000 Anfangen bei 0</param>
		/// <param name="ref_i16_LED">LED-Wert</param>
		/// <returns></returns>
		public static Int16 EB3000SetChannelLED(Int16 param_i16_Address, Int16 param_i16_Channel, ref Int16 ref_i16_LED) {
			Int16 Priority = 0;
			
			int TmpVariable = ref_i16_LED;
			double Float = 69888 + param_i16_Channel;

			Int16 Ret = Transmit(param_i16_Address, (Int16)EBTransmitFunktion.Module_Parameterabfrage, ref Priority, ref Float, ref TmpVariable);

			if (Ret >= 0) {
				EASYBusFloatAusIntErzeugen((Int16)TmpVariable, ref Float, ref Priority);
				Int16 TmpReturnValue = 0;
				Ret = EB3000GetChannelLED(param_i16_Address, param_i16_Channel, out TmpReturnValue);
				ref_i16_LED = TmpReturnValue;
			}
			
			return Ret;
		}
		
		/// <summary>
		/// Setzt die Anzeigedauer des EB3000
		/// </summary>
		/// <remarks>
		/// Die DLL bekommt den Wert im tacho 10 Format übergeben
		/// Diese Funktion rechnet den Wert um
		/// </remarks>
		/// <param name="param_i16_Address">Die Adresse des EB3000</param>
		/// <param name="param_i16_Channel">Modulkanal 0-25</param>
		/// <param name="ref_dbl_DisplayTime">Zeit in Sekunden</param>
		/// <returns></returns>
		public static Int16 EB3000SetChannelDisplayTime(Int16 param_i16_Address, Int16 param_i16_Channel, ref double ref_dbl_DisplayTime) {
			Int16 Priority = 0;
			
			int TmpVariable = EASYBusFloatInIntKodieren(ref_dbl_DisplayTime, 1);
			double Float = 70144 + param_i16_Channel;

			Int16 Ret = Transmit(param_i16_Address, (Int16)EBTransmitFunktion.Module_Parameterabfrage, ref Priority, ref Float, ref TmpVariable);

			// EB-3rd amcht Probleme beim setzen wenn zu viele Kanaele angelegt sind
			if (Ret >= 0 || Ret == -44) {
				EASYBusFloatAusIntErzeugen((Int16)TmpVariable, ref Float, ref Priority);
				Ret = EB3000GetChannelDisplayTime(param_i16_Address, param_i16_Channel, out Float);
				ref_dbl_DisplayTime = Float;
			}
			
			return Ret;
		}
		
		/// <summary>
		/// Uses the shared static Float, Priority and Integer, so the value in Integer is taken as
		/// the address even when the transmit failed.
		/// </summary>
		public static Int16 EB3000GetChannelAddres(Int16 EB3000Address, out Int16 out_i16_Address, Int16 param_i16_Channel) {
			Float = 9216 + param_i16_Channel;
			Int16 Err = Transmit(EB3000Address, (Int16)EBTransmitFunktion.Module_Parameterabfrage, ref Priority, ref Float, ref Integer);
			out_i16_Address = (Int16)Integer;
			return Err;
		}
		
		/// <summary>
		/// Also writes the shared static fields, which other callers of those fields then see.
		/// </summary>
		public static Int16 EB3000SetChannelAddres(Int16 EB3000Address, Int16 param_i16_Address, Int16 param_i16_Channel) {
			Integer = param_i16_Address;
			Float = 74752 + param_i16_Channel;
			Int16 Err = Transmit(EB3000Address, (Int16)EBTransmitFunktion.Module_Parameterabfrage, ref Priority, ref Float, ref Integer);
			return Err;
		}
		
		/// <summary>
		/// Scans channels 0 to 25, stops at the first read error, and reports the first channel
		/// whose stored address matches. When nothing matches, the location is -1.
		/// </summary>
		public static bool EB3000IsModuleRegistered(Int16 EB3000Address, Int16 ModuleAddress, out Int16 out_MemoryLocation) {
			for (Int16 i = 0; i < 26; i++) {
				Int16 AddressHelperVariable;
				Int16 Err = EB3000GetChannelAddres(EB3000Address, out AddressHelperVariable, i);
				
				if (Err >= 0) {
					if (ModuleAddress == AddressHelperVariable) {
						out_MemoryLocation = i;
						return true;
					}
				} else {
					break;
				}
			}
			out_MemoryLocation = -1;
			return false;
		}
		
		/// <summary>
		/// Packs a value and a decimal position into one integer: the value plus 2048 fills the low
		/// 14 bits and the position goes into bits 14 and 15. Example: 125 with position 1 gives
		/// 2173 | 16384 = 18557. Values from -2048 to 14335 fit, and positions above 3 spill into
		/// bits above 15.
		/// </summary>
		public static Int32 EASYBusFloatInIntKodieren(Int32 param_i32_Value, Int16 param_i16_DecimalPointPosition) {
			//unteren 14 bit für die NaKommaStelle belegen
			int ErgebnisVar = 0;
			int HelperVariable = 0;
			ErgebnisVar = param_i32_Value + 2048; //+2048 aus Protokollvorgabe
			ErgebnisVar &= 16383; //maximeller Wert bei Komma
			HelperVariable = param_i16_DecimalPointPosition * 16384;
			ErgebnisVar |= HelperVariable;
			return ErgebnisVar;
		}
		
		/// <summary>
		/// Multiplies by 10 until the value's ToString shows neither '.' nor ',' and uses the
		/// number of steps as the decimal position: 1.25 becomes 12.5 and then 125, with position
		/// 2. The result depends on the string form, and the Int16 cast truncates.
		/// </summary>
		public static Int32 EASYBusFloatInIntKodieren(double param_dbl_FloatValue) {
			double Halper = param_dbl_FloatValue;
			
			Int16 Cnt = 0;
			string HalperString = Halper.ToString();
			
			while (HalperString.Contains(".") || HalperString.Contains(",")) {
				Halper = Halper * 10.0;
				Cnt += 1;
				HalperString = Halper.ToString();
			}

			Int16 Int = (Int16)Halper;
			
			return EASYBusFloatInIntKodieren((Int32)Int, Cnt);
		}
		
		/// <summary>
		/// Scales by ten once per decimal position, truncates to Int16, and packs the result: 12.5
		/// with position 1 gives 125, which encodes to 18557.
		/// </summary>
		public static Int32 EASYBusFloatInIntKodieren(double param_dbl_FloatValue, Int16 param_i16_DecimalPointPosition) {
			Int16 Ret = 0;
			double Tmp = param_dbl_FloatValue;
			Int16 i = param_i16_DecimalPointPosition;
			
			while (i > 0) {
				i -= 1;
				Tmp = Tmp * 10;
			}

			Ret = (Int16)Tmp;

			return EASYBusFloatInIntKodieren((Int32)Ret, param_i16_DecimalPointPosition);
		}
		
		/// <summary>
		/// Inverse of the packing: the low 14 bits hold the value plus 2048 and bits 14 and 15 hold
		/// the decimal position. Example: 18557 has low bits 2173 and position 1, so (2173 - 2048)
		/// / 10 = 12.5 with result 0. Raw values from 16049 to 16383 are a special window: the
		/// listed ones return -36 with the raw value in the float, and the rest return -41 with the
		/// outputs untouched.
		/// </summary>
		public static Int16 EASYBusFloatAusIntErzeugen(Int32 param_i32_Integer, ref double ref_param_Float, ref Int16 ref_param_i16_DecimalPointPosition) {
			//unteren 14 bit lesen für die Nachkommastelle
			Int16 ret = -61;
			double tmpVar1 = param_i32_Integer & 16383;
			
			//Nachkommastelle ist gesetzt, d.h. erste zwei bits sind 11
			Int16 tmpVar3 = 0;
			double tmpVar2 = param_i32_Integer & 49152;
			
			// The mask leaves only two bits, so the position read here is 0 to 3.
			tmpVar3 = (Int16)(((Int16)tmpVar2 & 49152) >> 14);
			
			//ein Sonderfenster ausklammern
			if (tmpVar1 >= 16049 && tmpVar1 <= 16383) {
				switch ((Int16)tmpVar1) {
					case 16352:
					case 16353:
					case 16362:
					case 16363:
					case 16364:
					case 16365:
					case 16366:
					case 16367:
					case 16383:
						ref_param_Float = tmpVar1;
						ref_param_i16_DecimalPointPosition = tmpVar3;
						ret = -36;
						break;
					default:
						ret = -41;
						break;
				}
			} else {
				Int32 tmpInt = (Int32)tmpVar1 - 2048;
				double tmpIntConvertedToDouble = tmpInt;
				
				if (tmpVar3 > 3) {
					ret = -31; //= Nachkommastelle über 3 keine gültige Annahme mehr möglich!!
				} else {
					tmpIntConvertedToDouble = (double)(tmpIntConvertedToDouble / System.Math.Pow(10, tmpVar3));
					ret = 0;
				}
				
				ref_param_Float = tmpIntConvertedToDouble;
				ref_param_i16_DecimalPointPosition = tmpVar3;
			}
			
			return ret;
		}
		
		/// <summary>
		/// Returns the value of the first substring that matches, so order matters: "EBHT" is
		/// tested before "EBH" and "BUS-LT0" before "BUS-LT0F". Unmatched types keep the default of
		/// 2. The "EBG -" pattern contains a tab character.
		/// </summary>
		public static double GetBusPowerFromType(string param_str_Type) {
			double ret = 2;
			if (param_str_Type.Contains("EASYLog")) {
				ret = 2;
			} else if (param_str_Type.Contains("EBG -\tCO")) {
				ret = 1;
			} else if (param_str_Type.Contains("EBHT")) {
				ret = 1.5;
			} else if (param_str_Type.Contains("EBH")) {
				ret = 1.5;
			} else if (param_str_Type.Contains("EBT")) {
				ret = 1.5;
			} else if (param_str_Type.Contains("EBN")) {
				ret = 2;
			} else if (param_str_Type.Contains("Mini")) {
				ret = 2;
			} else if (param_str_Type.Contains("GIA")) {
				ret = 1.5;
			} else if (param_str_Type.Contains("GIR")) {
				ret = 1;
			} else if (param_str_Type.Contains("EB 2")) {
				ret = 1;
			} else if (param_str_Type.Contains("EB 3")) {
				ret = 1;
			} else if (param_str_Type.Contains("EBB")) {
				if (param_str_Type.Contains("Out") || param_str_Type.Contains("OUT")) {
					ret = 2;
				}
			} else if (param_str_Type.Contains("BUS-T0")) {
				ret = 1.5;
			} else if (param_str_Type.Contains("BUS-LT0")) {
				ret = 2;
			} else if (param_str_Type.Contains("BUS-LT0F")) {
				ret = 2;
			} else if (param_str_Type.Contains("BUS-TF")) {
				ret = 1.5;
			} else if (param_str_Type.Contains("BUS-LTF")) {
				ret = 2;
			} else if (param_str_Type.Contains("BUS-ADG 20B0")) {
				ret = 1;
			} else if (param_str_Type.Contains("BUS-ADG 30B0")) {
				ret = 1;
			} else if (param_str_Type.Contains("BUS-AUF")) {
				ret = 2;
			} else if (param_str_Type.Contains("BUS-L0/2")) {
				ret = 2;
			}
			return ret;
		}

		/// <summary>
		/// On success the position is returned both as the result and through the out parameter, so
		/// a non-negative result is the position itself and not 0.
		/// </summary>
		public static Int16 GetDecimalPointPosition(Int16 param_i16_Address, out Int16 out_i16_DecimalPointPosition) {
			Int16 ret = 0;
			
			//holen
			Int16 Priority = 0;
			int TmpVariable = 0;
			double Float = 0;
			out_i16_DecimalPointPosition = -1;
			ret = Transmit(param_i16_Address, (Int16)EBTransmitFunktion.Nachkommastelle, ref Priority, ref Float, ref TmpVariable);
			
			if (ret >= 0) {
				out_i16_DecimalPointPosition = (Int16)TmpVariable;
				return (Int16)TmpVariable;
			} else return ret;
		}

		/// <summary>
		/// Sends the new position in the integer slot and returns the DLL result unchanged.
		/// </summary>
		public static Int16 SetDecimalPointPosition(Int16 param_i16_Address, Int16 param_i16_DecimalPointPosition) {
			Int16 ret = 0;
			
			//starten
			Int16 Priority = 0;
			int TmpVariable = param_i16_DecimalPointPosition;
			double Float = 0;
			
			ret = Transmit(param_i16_Address, (Int16)EBTransmitFunktion.SetzteNachkommastelle, ref Priority, ref Float, ref TmpVariable);
			
			return ret;
		}
		
		/// <summary>
		/// The language value is added to the code and the Int16 text overload is used; errors are
		/// swallowed and give an empty string.
		/// </summary>
		public static String GetMeasurmentString(Int16 param_i16_MeasurementCode, Sprache param_ebcs_Language) {
			String out_str_MeasurmentString = "";
			GetMeasurement((Int16)(param_i16_MeasurementCode + (Int16)param_ebcs_Language), out out_str_MeasurmentString);
			return out_str_MeasurmentString;
		}
		
		/// <summary>
		/// Tries codes 0 to 254 combined with 0x0000, 0x1000, 0x3000 and 0x2000, in that order, and
		/// returns the code without those bits. For codes below 0x1000, the OR equals the addition
		/// used in GetMeasurmentString. No match returns 0, the same as a match on code 0, after up
		/// to 1020 DLL calls.
		/// </summary>
		public static Int16 GetMeasurmentCode(String param_str_MeasurementString) {
			string str_Measurment;
			for (Int16 i16_cnt = 0; i16_cnt < 255; i16_cnt++) {
				if (GetMeasurement((Int16)(i16_cnt | 0x0000), out str_Measurment) >= 0) {
					if (param_str_MeasurementString == str_Measurment) {
						return i16_cnt;
					}
				}
			}
			for (Int16 i16_cnt = 0; i16_cnt < 255; i16_cnt++) {
				if (GetMeasurement((Int16)(i16_cnt | 0x1000), out str_Measurment) >= 0) {
					if (param_str_MeasurementString == str_Measurment) {
						return i16_cnt;
					}
				}
			}
			for (Int16 i16_cnt = 0; i16_cnt < 255; i16_cnt++) {
				if (GetMeasurement((Int16)(i16_cnt | 0x3000), out str_Measurment) >= 0) {
					if (param_str_MeasurementString == str_Measurment) {
						return i16_cnt;
					}
				}
			}
			for (Int16 i16_cnt = 0; i16_cnt < 255; i16_cnt++) {
				if (GetMeasurement((Int16)(i16_cnt | 0x2000), out str_Measurment) >= 0) {
					if (param_str_MeasurementString == str_Measurment) {
						return i16_cnt;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Mirror of GetMeasurmentString for units: language added to the code, errors give an
		/// empty string.
		/// </summary>
		public static String GetUnitString(Int16 param_i16_UnitCode, Sprache param_ebcs_Language) {
			String out_str_UnitString = "";
			GetUnit((Int16)(param_i16_UnitCode + (Int16)param_ebcs_Language), out out_str_UnitString);
			return out_str_UnitString;
		}

		/// <summary>
		/// Same four-block scan as GetMeasurmentCode, but over unit texts; 0 means no match or code
		/// 0.
		/// </summary>
		public static Int16 GetUnitCode(String param_str_UnitString) {
			string str_Unit;
			for (Int16 i16_cnt = 0; i16_cnt < 255; i16_cnt++) {
				if (EASYBUSFunctions.Functions.GetUnit((Int16)(i16_cnt | 0x0000),
					out str_Unit) >= 0) {
					if (param_str_UnitString == str_Unit) {
						return i16_cnt;
					}
				}
			}
			for (Int16 i16_cnt = 0; i16_cnt < 255; i16_cnt++) {
				if (EASYBUSFunctions.Functions.GetUnit((Int16)(i16_cnt | 0x1000),
				out str_Unit) >= 0) {
					if (param_str_UnitString == str_Unit) {
						return i16_cnt;
					}
				}
			}
			for (Int16 i16_cnt = 0; i16_cnt < 255; i16_cnt++) {
				if (EASYBUSFunctions.Functions.GetUnit((Int16)(i16_cnt | 0x3000),
				out str_Unit) >= 0) {
					if (param_str_UnitString == str_Unit) {
						return i16_cnt;
					}
				}
			}
			for (Int16 i16_cnt = 0; i16_cnt < 255; i16_cnt++) {
				if (EASYBUSFunctions.Functions.GetUnit((Int16)(i16_cnt | 0x2000),
				out str_Unit) >= 0) {
					if (param_str_UnitString == str_Unit) {
						return i16_cnt;
					}
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Starts directly with no delay.
		/// </summary>
		public static Int16 StartLogger(Int16 param_i16_Address) {
			return StartLogger(param_i16_Address, LoggerStartCase.Direct, 0);
		}
		
		public static Int16 StartLogger(Int16 param_i16_Address, LoggerStartCase param_lsc_StartCaseMatch) {
			return StartLogger(param_i16_Address, param_lsc_StartCaseMatch, 0);
		}
		
		/// <summary>
		/// The start case goes in the integer slot and the delay in the float slot of the
		/// LogGeraetStart command.
		/// </summary>
		public static Int16 StartLogger(Int16 param_i16_Address, LoggerStartCase param_lsc_StartCaseMatch, Int16 param_i16_StartDelay) {
			Int32 Integer = (Int16)param_lsc_StartCaseMatch;
			Int16 Priority = 0;
			double Float = param_i16_StartDelay;

			return EASYBUSFunctions.Functions.Transmit(param_i16_Address, EBTransmitFunktion.LogGeraetStart, ref Priority, ref Float, ref Integer);
		}
		
		/// <summary>
		/// Sends LogGeraetStart again, with 0 in both the integer and the float slot.
		/// </summary>
		public static Int16 StoppLogger(Int16 param_i16_Address) {
			Int32 Integer = 0;
			Int16 Priority = 0;
			double Float = 0;

			return EASYBUSFunctions.Functions.Transmit(param_i16_Address, EBTransmitFunktion.LogGeraetStart, ref Priority, ref Float, ref Integer);
		}
		
		/// <summary>
		/// A negative transmit result is cast to LoggerState as is, a zero result is converted from
		/// the integer reply, and any positive result means Active.
		/// </summary>
		public static EASYBUSCommands.LoggerState LoggerState(Int16 param_i16_Address) {
			Int32 Integer = 0;
			Int16 Priority = 0;
			double Float = 0;
			Int16 Ret = EASYBUSFunctions.Functions.Transmit(param_i16_Address, EBTransmitFunktion.LogGeraetStatus, ref Priority, ref Float, ref Integer);
			
			if (Ret <= 0)
				return (EASYBUSCommands.LoggerState)(Ret < 0 ? Ret : (Int16)Integer);
			
			return EASYBUSCommands.LoggerState.Active;
		}
		
		/// <summary>
		/// Reads the ID at the given index, then makes index + 1 the new address, but only for
		/// indices up to 238. For node IDs (bits 20 to 27 equal 0x58) address n becomes (n &lt;&lt;
		/// 8) + 252, so index 3 gives 4 and then 1276. It assigns the address, resets the module
		/// there, and reads the ID back. A failure at either step shows a message box and returns
		/// -47, and on success the new address is returned and left in the ref argument.
		/// </summary>
		public static Int16 SearchIDAndAssignAddress(ref Int16 ref_i16_Address, out Int32 out_i32_IDNumber) {
			out_i32_IDNumber = ReadID(ref_i16_Address);
			
			if (ref_i16_Address <= 238) {
				ref_i16_Address += 1;
				
				if ((out_i32_IDNumber & 0x0FF00000) == 0x05800000) //Knoten
				{
					if (ref_i16_Address < 508)
						ref_i16_Address = (Int16)((ref_i16_Address << 8) + 252);
				}
				
				Int16 tmpRet = SetAddress(out_i32_IDNumber, ref_i16_Address);
				
				// SetAddress returns the address on success, so 0 or below counts as failure here.
				if (tmpRet <= 0) {
					string[] strParam = {
						ref_i16_Address.ToString(),
						Conversions.GetIDNumberAsString(out_i32_IDNumber),
					};
					ErrorReport.ShowMessageBox(ErrorReport.ProgrammErrors.SystemNichtKorrektKonnteAdresseNichtZuweisen , strParam);
					return -47;
				}
				// The reset result is not checked; the following ID read decides success.
				tmpRet = ModulReset(ref_i16_Address);
				
				int IDNumberVar = GetIDNumber(ref_i16_Address);
				
				// Only results from -511 to -1 count as read failures; values at or below -512 are
				// taken as valid IDs.
				if (((IDNumberVar < 0) && (IDNumberVar > -512))) {
					string[] strParam = {
						ref_i16_Address.ToString(),
						Conversions.GetIDNumberAsString(out_i32_IDNumber),
					};
					ErrorReport.ShowMessageBox(ErrorReport.ProgrammErrors.SystemNichtKorrektKonnteIDNummerNichtZurücklesen , strParam);
					
					return -47;
				}
				return ref_i16_Address;
			} else
				return -47;
		}
		
		/// <summary>
		/// Uses the shared static fields, and a negative result is reported twice: once inside
		/// Transmit and again by the ErrorCode assignment here.
		/// </summary>
		public static Int16 GetMeasurmentDecimalPointPosition(Int16 param_i16_Address, out Int16 out_i16_DecimalPointPosition) {
			Priority = 0;
			Integer = 0;
			Float = 0;
			
			ErrorCode = EASYBUSFunctions.Functions.Transmit(param_i16_Address, EBTransmitFunktion.MesswerteinheitnachkommastelleAbfragen, ref Priority, ref Float, ref Integer);
			out_i16_DecimalPointPosition = (Int16)Integer;
			return ErrorCode;
		}
		
		/// <summary>
		/// Opens the port at 4800 baud with converter type 0, closing and reopening once on -2;
		/// only a result above 0 counts as opened. It then looks for the bus master, and for an
		/// EB2000 converter it queries node address 4092: a successful reply with a non-negative
		/// address means both kinds are present, and the method returns false. The port is closed
		/// again on every path after a successful open. Any exception returns false with Message
		/// still OK.
		/// </summary>
		public static bool IsBusValid(Int16 param_i16_ComPortNumber, Sprache param_ecs_Language,out ErrorMessages Message ) {
			Message = ErrorMessages.OK;
			try {

                ErrorCode = EASYBUSFunctions.Functions.OpenCom(param_i16_ComPortNumber, 4800, 0);

				if (ErrorCode == -2) {
					ErrorCode = EASYBUSFunctions.Functions.CloseCom(param_i16_ComPortNumber);
                    ErrorCode = EASYBUSFunctions.Functions.OpenCom(param_i16_ComPortNumber, 4800, 0);
                }
	
				if (ErrorCode > 0 ) {
					EASYBUSCommands.BusMaster busMaster;
					ErrorCode = EASYBUSFunctions.Functions.SearchEasyBusMaster(out busMaster);
					
					if ((busMaster != null)  && (busMaster.ConverterType == Pegelwandler.EB2000)) {						
						Integer = -1;
						Float = 0;
						//Check if EB2000 or EB3000 found
						ErrorCode = EASYBUSFunctions.Functions.Transmit(4092, (Int16)EASYBUSCommands.EBTransmitFunktion.AdressAbfragen, ref Priority, ref Float, ref Integer);
						EASYBUSFunctions.Functions.CloseCom(param_i16_ComPortNumber);
						if ((ErrorCode >= 0 ) && (Integer >= 0)) {
							Message = ErrorMessages.EB2000AndEB3000Detected;
							return false;
						}
					}
					EASYBUSFunctions.Functions.CloseCom(param_i16_ComPortNumber);
					return true;
				}
				Message = ErrorMessages.ComPortCouldNotBeOpened;
				return false;
			} catch {
				return false;
			}
		}
	}
}
