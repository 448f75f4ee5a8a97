/*
 * Declares the numeric codes the bus helper exchanges: actor settings and events, special bus
 * addresses, bit masks, bus-master and bus types, and function numbers for nodes, masters, strings
 * and EB3000 channels. It also declares configuration flag numbers, data-value constants and
 * device type IDs. No code runs here; each member's value is the number that is sent or matched,
 * so changing a value changes behaviour. Many members take their number implicitly from the
 * previous member, and several enums give more than one name to the same number. Names such as
 * EB3000 occur in several enums with different values and are not interchangeable.
 */
using System;
using System.Runtime.InteropServices;
using System.IO.Ports;
using System.Windows.Forms;
using System.Timers;


namespace EASYBUSCommands
{
	/// <summary>
	/// Specifies the name of a Measuring Actor.
	/// </summary>
	public enum ActorName : int
	{
		/// <summary> Returns or sets the ModuleName.Length 
		///			configured for actor. If the module name has fewer 
		///			characters than the length, it is padded with spaces.</summary>
		ModuleName,

		/// <summary> Returns or sets the EASYBus module-address.</summary>
		ModuleAddress,

		/// <summary> if this option is selected no EFK-Logger can be stopped via the keypad </summary>
		DoNotInterruptActiveLogger,

		///<summary> Defines a measurement to be shown if device will be detected
		///(first active channel).</summary>
		ModuleDisplayMeasuring,

		///<summary> Defines a unit to be shown if device will be detected
		///(first active channel). Can be the name of a unit or 'None' for none visibilty.</summary>
		ModuleDisplayUnit,

		/// <summary>Defines on how many digits after the point shall be shown.
		///eg.: ModuleDisplayDecimalPoint.set("0") will change module display from 29.22 to 29, and
		/// ModuleDisplayDecimalPoint.set("1") will change module display from 29.22 to 29.2.</summary>
		ModuleDisplayDecimalPoint,

		/// <summary>To activate what you have written in ModuleDisplayValueMin at first you have
		/// to set ModuleDisplayMinMaxSwitch to 'true'.
		/// If your value is greater than ModuleDisplayValueMax or smaller than ModuleDisplayValueMin,
		/// the value will be blinking in display.</summary>
		ModuleDisplayValueMin,

		/// <summary>To activate what you have written in ModuleDisplayValueMax at first you have
		/// to set ModuleDisplayMinMaxSwitch to 'true'.
		/// If your value is greater than ModuleDisplayValueMax or smaller than ModuleDisplayValueMin,
		/// the value will be blinking in display.</summary>
		ModuleDisplayValueMax,

		/// <summary>assumeing the modulchannelmeasurement is below ModuleAlarmValueMin,
		/// the switch relay will switched on after AlarmDelay.</summary>
		ModuleAlarmValueMin,

		/// <summary>assumeing the modulchannelmeasurement is over ModuleAlarmValueMax,
		/// the switch relay will switched after AlarmDelay.</summary>
		ModuleAlarmValueMax,

		/// <summary>Defines the delay to use for alarming, this means that if alarm value is
		/// over/under the needed value, reaction will be after this delay.</summary>
		ModuleAlarmDelay,

		///<summary>By adding eb-UW to list, these functions are available.
		///It is used by the ezxVirtualChannelControl.
		///This checks if eb-UW is added and can fill combo and displays.</summary>
		EBUWModuleAdded,
		/// <summary>
		/// Numbering is implicit, with ModuleName at 0 and each member one higher, so
		/// EBUWModuleRemoved is 12. Inserting a member anywhere shifts every later value.
		/// </summary>
		EBUWModuleRemoved,

		///<summary>By adding a eb3000 to list, these functions are available.
		///It is used by the ezxVirtualChannelControl.
		///This checks if eb3000 is added and can fill combo, buttons and displays.</summary>
		EB3000ModuleAdded,
		/// <summary>
		/// EB3000ModuleRemoved is 14, and the EB3000 change events continue through
		/// EB3000ChannelDisplayTimeChanged at 19.
		/// </summary>
		EB3000ModuleRemoved,
		EB3000VirtualChannelFunctionChanged,
		EB3000ChannelTimeoutChanged,
		EB3000ChannelAuxDisplayChanged,
		EB3000ChannelLEDChanged,
		EB3000ChannelDisplayTimeChanged,

		/// <summary>If an error occures while programming, this methode returns the
		/// error as int16.</summary>
		ProgrammErrorCode,
		/// <summary>
		/// ProgrammErrorCode is 20 and SystemErrorCode is 21, the last values of the implicit
		/// sequence.
		/// </summary>
		SystemErrorCode
	}

	/// <summary>
	/// Special EASYBus-Addresses.
	/// </summary>
	public enum Adresse : short
	{
		/// <summary>Address in delivery state.</summary>
		Auslieferungszustand = 0,
		/// <summary>Topmost address for EASYBus-controller with system-clock.</summary>
		Systemuhr = 240,
		/// <summary>From the search-function decoupled modules.</summary>
		VonSuchfunktionAbgekoppelteModule = 251,
		/// <summary>first intelligent Easybus-Node <para>
		/// Remark: The Adress-Byte here Sent with not inverted and
		/// bit 12 high.</para></summary>
		IntelligenteEasybusKnoten = 252,
		/// <summary>Internal programmer-address.</summary>
		InterneProgrammierFunktionen = 253,
		/// <summary>standart-address of the easybus-controllers.</summary>
		Master = 254,
		/// <summary>global-address without confirmation of receive's.</summary>
		GlobalAdresse = 255,
		/// <summary>global-address without confirmation of receive's fpr intelligent nodes.</summary>
		GlobaleKnotenAdresse = 4092
	}

	/// <summary>
	/// Bit-Nummer's.
	/// </summary>
	public enum BIT : int
	{
		/// <summary>BIT0</summary>
		Bit0 = 0001,
		/// <summary>BIT1</summary>
		Bit1 = 0002,
		/// <summary>BIT2</summary>
		Bit2 = 0004,
		/// <summary>BIT3</summary>
		Bit3 = 0008,
		/// <summary>BIT4</summary>
		Bit4 = 0016,
		/// <summary>BIT5</summary>
		Bit5 = 0032,
		/// <summary>BIT6</summary>
		Bit6 = 0064,
		/// <summary>BIT7</summary>
		Bit7 = 0128,
		/// <summary>BIT8</summary>
		Bit8 = 0256,
		/// <summary>BIT9</summary>
		Bit9 = 0512,
		/// <summary>BIT10</summary>
		BitA = 1024,
		/// <summary>BIT11</summary>
		BitB = 2048,
		/// <summary>BIT12</summary>
		BitC = 4096,
		/// <summary>BIT13</summary>
		BitD = 8192,
		/// <summary>BIT14</summary>
		BitE = 16384,
		/// <summary>BIT15</summary>
		BitF = 32768
	}

	/// <summary>
	/// These bus-master kinds are read by the BusMaster constructor to pick its capability table,
	/// and their values are not contiguous.
	/// </summary>
	public enum BusMasterType : short
	{
		/// <summary>
		/// EBUW232 is 0, which is also default(BusMasterType), and EBUW232A follows as 1.
		/// </summary>
		EBUW232,
		EBUW232A,
		/// <summary>
		/// Numbering restarts at 10, so EB2000MC is 11 and EB3000 is 12. Casting any number from 2
		/// to 9 gives an unnamed value, which BusMaster handles in its default branch.
		/// </summary>
		EB2000 = 10,
		EB2000MC,
		EB3000
	}

	/// <summary>
	/// BusTypen.
	/// </summary>
	public enum BusType : ushort
	{
		/// <summary>
		/// GALRERIO directly follows EASYBus at 0x1001, and RF1 lies below both at 0x0100. Because the
		/// enum is ushort, all four values fit without sign issues.
		/// </summary>
		EASYBus = 0x1000,
		GALRERIO = 0x1001,
		RF1 = 0x0100,
		/// <summary>
		/// Modbus is 0, so an uninitialised BusType field or array element reads as Modbus.
		/// </summary>
		Modbus = 0000
	}

	/// <summary>
	/// Module types of the RF1 radio bus, as the navigation panel shows them (the gateway and its sensors).
	/// </summary>
	public enum SupportedModuleType : short
	{
		RF1_UnknownModuleType = 0,
		RF1_Gateway = 1
	}

	///<summary>
	/// Functions for eb3000 devices.
	/// </summary>
	public enum EB3000GerätespezifischeFunktionen : int
	{
		/// <summary>
		/// Each Setzen member equals its Lesen counterpart plus 0x10000, for example
		/// EB3000AnzeigeKanalLesen 0x1000 and EB3000AnzeigeKanalSetzen 0x11000. Values above 0xFFFF
		/// are why this enum is int rather than short.
		/// </summary>
		EB3000KanalWertLesen = 0000,
		EB3000AnzeigeKanalLesen = 0x1000,
		EB3000AnzeigeKanalSetzen = 0x11000,
		EB3000LEDLesen = 0x1100,
		EB3000LEDSetzen = 0x11100,
		EB3000AnzeigeDauerLesen = 0x1200,
		EB3000AnzeigeDauerSetzen = 0x11200,
		EB3000AnzeigeTimeoutLesen = 0x1300,
		EB3000AnzeigeTimeoutSetzen = 0x11300,
		EB3000HilfsAnzeigeLesen = 0x1400,
		EB3000HilfsAnzeigeSetzen = 0x11400,
		/// <summary>
		/// This member shares 0 with EB3000KanalWertLesen, so Enum.ToString on 0 may return either
		/// name, and a switch may list only one of them as a case label.
		/// </summary>
		EB3000KanalAnzeigeWertLesen = 0000,
		EB3000KanalStatusLesen = 0x1800,
		EB3000KanalStatusSetzen = 0x11800,
		EB3000KanalModulIDNummerLowLesen = 0x1900,
		EB3000KanalModulIDNummerLowSetzen = 0x11900,
		EB3000KanalModulIDNummerHighLesen = 0x2000,
		EB3000KanalModulIDNummerHighSetzen = 0x12000,
		EB3000KanalModulAdresseLesen = 0x2400,
		EB3000KanalModulAdresseSetzen = 0x12400,
		EB3000AusgangsKanalLesen = 0x3000,
		EB3000AusgangsKanalSetzen = 0x13000,
		/// <summary>
		/// The virtual-channel read functions from 0x5000 to 0x5500 have no Setzen partners. The
		/// delete and program functions from 0x15600 to 0x15900 exist only in the set form.
		/// </summary>
		EB3000VirtuellerKanalFunktionLesen = 0x5000,
		EB3000VirtuellerKanalGruppeLesen = 0x5100,
		EB3000VirtuellerKanalVersionLesen = 0x5200,
		EB3000VirtuellerKanalCodierungLesen = 0x5300,
		EB3000VirtuellerKanalParameterEinlesen = 0x5400,
		EB3000VirtuellerKanalZulässigeCodierungLesen = 0x5500,
		EB3000VirtuellerKanalLöschenFreigeben = 0x15600,
		EB3000VirtuellerKanalLöschen = 0x15700,
		EB3000VirtuellerKanalProgrammieren = 0x15800,
		EB3000VirtuellerKanalFreigabeProgrammieren = 0x15900,
		/// <summary>
		/// 0x55AA does not follow the read-and-set offset pattern of the other members.
		/// </summary>
		EB3000VirtuellerKanalLöschenKennung = 0x55AA
	}

	/// <summary>
	/// configuration-flags.
	/// </summary>
	public enum EBKonfigFlags : short
	{
		/// <summary>Behoudsfunctie alarm</summary>
		AlarmHalteFunktion = 0,
		/// <summary>alarm functie</summary>
		AlarmFunktion,
		/// <summary>min max alarm</summary>
		MinMaxAlarm,
		/// <summary>alarm horn</summary>
		AlarmHupe,
		/// <summary>Alarmuitgang</summary>
		AlarmAusgang,
		/// <summary>Meetwaarden zowel op luchtdruck toe te passen</summary>
		CorrectToSeaLevel = 32,
		/// <summary>pieken</summary>
		PeakDetection,
		/// <summary>snelle gefilterde meetwaarden (zie EB-T en EB-H)</summary>
		FastFiltered,
		/// <summary>einer aktiven EFK-Loggers Aufzeichnung könnte mittel
		/// Tatstatur gestoppt werden</summary>
		AktivenLoggerMitTastaturStoppen = 47,
		/// <summary>einer aktiven EFK-Loggers Aufzeichnung könnte mittel
		/// der gespeicherten Einschaltbedingung werden</summary>
		AktivenLoggerStoppen = 48,
		/// <summary>ringbuffer functie bij de EFK-Logger of Analog-Speicher</summary>
		Ringspeicher,
		/// <summary>activeert EASYLog-loogfunctie voor groep-device</summary>
		Logger,
		/// <summary>opname functie, om de hele seconde</summary>
		ZyklischerLogger,
		/// <summary>opname functie, om de hele seconde</summary>
		StromsparLogger,
		/// <summary>mogelijkheid tot groter bereik (zie EB-T)</summary>
		ErweiterteGrenzen = 60,
		/// <summary>„Rand“-Anzeige aus</summary>
		AnzeigeVonFE1Aus,
		/// <summary>„Rand“-Anzeige aus</summary>
		AnzeigeVonFE2Aus,
		/// <summary>betekent Meetwaardewisseling, om de hele seconde, vb.wisseling
		/// tussen temperatuur en vochtigheid bij EB-TF</summary>
		ZyklischerAnzeigeWechsel = 70,
		/// <summary>funktie repeater</summary>
		RepeaterFunktion = 0x0100,
		/// <summary>zeigt dat Toegang tot de sensorbus toestaat is </summary>
		SensorBusZugriff,
		/// <summary> moet alarmering via bus EASYBus toegepast worden</summary>
		TimeoutÜberwachung,
		/// <summary>Virtual Channels konnen bei diesem Modul programmiert werden.
		/// Nur im Programmierbetrieb kann dieses Flag abgefragt werden.
		/// In einen anderen Betriebsart wird immer eine Null zurückgegeben.</summary>
		ProgrammierungVirtualChannels
	}

	/// <summary>
	/// Functions for intelligent easybus modules (nodes).
	/// </summary>
	public enum EBTransmitKnotenFunktion : short
	{
		/// <summary>System-Status lesen.</summary>
		SystemStatusLesen = 3,
		/// <summary>Slave-ID lesen.</summary>
		IDNummerLesen = 12,
		/// <summary>Slave-Adresse setzen.</summary>
		AdresseSetzen = 13,
		/// <summary>Slave-Adresse lesen.</summary>
		AdresseLesen = 14,
		/// <summary>Konfigurations-Flags lesen.</summary>
		KonfigurationsFlagLesen = 32,
		/// <summary>
		/// Switch-output functions come in pairs where Setzen is Lesen plus one: 42/43, 44/45,
		/// 50/51 and 52/53.
		/// </summary>
		SchaltausgangEinschaltpunktLesen = 42,
		SchaltausgangEinschaltpunktSetzen = 43,
		SchaltausgangAusschaltpunktLesen = 44,
		SchaltausgangAusschaltpunktSetzen = 45,
		SchaltausgangVerzögerungLesen = 50,
		SchaltausgangVerzögerungSetzen = 51,
		SchaltausgangFunktionLesen = 52,
		SchaltausgangFunktionSetzen = 53,
		/// <summary>Konfigurations-Flags setzen.</summary>
		KonfigurationsFlagSetzen = 160,
		/// <summary>Slave zurücksetzen.</summary>
		KnotenZurücksetzen = 240,
		/// <summary>Transmitter- und EB-Node-spezifische Funktionen.</summary>
		GerätespezifischeFunktion = 248,
		/// <summary>„Slave Transmitter-Serian-Nummer setzen“ für EB-H transmitter.</summary>
		ErweiterteGerätespezifischeFunktion = 249,
		/// <summary>Programm-Version lesen.</summary>
		ProgrammkennungLesen = 254,
		/// <summary>interne funktion für EASYbusmodulen</summary>
		InterneFunktion = 256,
		/// <summary>
		/// InterneFunktion 256 and KontrolladresseSetzen 257 do not fit in one byte, which is one
		/// reason this enum is short. Their values repeat those in EBTransmitInterneFunktion.
		/// </summary>
		KontrolladresseSetzen = 257
	}

	/// <summary>
	/// Functions for easybus internal use.
	/// </summary>
	public enum EBTransmitInterneFunktion : short
	{
		/// <summary>Spezielle Adressen (z.B. zum Suchen aller EASYBus-Slaves).</summary>
		InterneFunktion = 256,
		/// <summary>
		/// These are the same numbers as the last two members of EBTransmitKnotenFunktion. Moving a
		/// value between the two enums requires a cast through the number.
		/// </summary>
		KontrolladresseSetzen = 257
	}

	/// <summary>
	/// Functions of the master modul.
	/// </summary>
	public enum EBTransmitMasterFunktion : short
	{
		/// <summary>System-Status lesen.</summary>
		SystemStatusLesen = 3,
		/// <summary>Konfigurations-Flags lesen.</summary>
		KonfigurationsFlagLesen = 32,
		/// <summary>Konfigurations-Flags setzen.</summary>
		KonfigurationsFlagSetzen = 160,
		/// <summary>Sets value, which is read within tx-frames.
		/// Set to zero polling-tx-frames are disabled.</summary>
		AnzahlDerSlavesLesen = 208,
		/// <summary>
		/// Here too the set code is the read code plus one: 208/209 for the slave count, 210/211
		/// for the display cycle and 212/213 for the alarm-output address.
		/// </summary>
		AnzahlDerSlavesSetzen = 209,
		AnzeigezyklusLesen = 210,
		AnzeigezyklusSetzen = 211,
		/// <summary>adres specified in slave used to output alarm.
		/// Only modules supporting bus connected alarms will be recognised.</summary>
		AdresseDesAlarmAusgabeModulsLesen = 212,
		AdresseDesAlarmAusgabeModulsSetzen = 213,
		/// <summary>eb-w1, let memories programmed.</summary>
		MasterInitialisieren = 240,
		/// <summary>
		/// ProgrammkennungLesen is 254, as in the node enum. The master's InterneFunktion, however,
		/// is 255, not the node's 256.
		/// </summary>
		ProgrammkennungLesen = 254,
		/// <summary>interne functies.</summary>
		InterneFunktion = 255
	}

	/// <summary>
	/// Functions to handle strings with null-terminating.
	/// </summary>
	public enum EBTransmitStringFunktion : short
	{
		/// <summary>
		/// The string functions pair read as 1 with set as 2.
		/// </summary>
		BezeichnungLesen = 1,
		BezeichnungSetzen = 2,
		KanalnamenAbholen = BezeichnungLesen,
		Kennung_Lesen = BezeichnungLesen,
		EBReadString = BezeichnungLesen,
		String_checken = BezeichnungLesen,
		KanalnamenSenden = BezeichnungSetzen
	}

	/// <summary>
	/// Functions for easybus modules: the calling codes of EBTransmit. Codes below 16 are the
	/// command nibble of the telegram, codes from 32 on the second byte of the F-command; the
	/// alarm limits are 22/23. Several names stand for one code.
	/// </summary>
	public enum EBTransmitFunktion : short
	{
		/// <summary>Messwert lesen.</summary>
		WertLesen = 0,
		Aktueller_Mebwert_Lesen = WertLesen,
		LETZTEN_WERT_LESEN = WertLesen,
		GetIdentifier = WertLesen,
		TRANSMIT_GET_MESSAGE = WertLesen,
		/// <summary>Messwert setzen.</summary>
		Schreiben = 1,
		TRANSMIT_CHANGE_SENSOR = Schreiben,
		/// <summary>System-Status lesen.</summary>
		StatuscodeLesen = 3,
		Statuswort = StatuscodeLesen,
		GetStatus = StatuscodeLesen,
		TRANSMIT_GET_ALARM_TEST = StatuscodeLesen,
		EB2FUNK_DEVICE_STATUS = StatuscodeLesen,
		/// <summary>Seriennummer (ID-Nummer) lesen.</summary>
		Seriennummer_lesen = 12,
		Seriennummer = Seriennummer_lesen,
		EBSendS = Seriennummer_lesen,
		EB2FUNK_ID = Seriennummer_lesen,
		TRANSMIT_CH_ADDRO = Seriennummer_lesen,
		/// <summary>Adresse zuweisen, die ID-Nummer steht im Integer.</summary>
		AdressZuweisen = 13,
		AssignAddress = AdressZuweisen,
		EB2FUNK_SET_ADR = AdressZuweisen,
		/// <summary>Adresse anhand der Seriennummer im Integer suchen (-1: alle Module).</summary>
		Adresse_suchen_anhand_der_Seriennummer = 14,
		AdressAbfragen = Adresse_suchen_anhand_der_Seriennummer,
		ModuleAdressRecherchieren = Adresse_suchen_anhand_der_Seriennummer,
		TRANSMIT_FIRSTADDRESS = Adresse_suchen_anhand_der_Seriennummer,
		EB2FUNK_SYSINIT = Adresse_suchen_anhand_der_Seriennummer,
		/// <summary>Alarmgrenzen und Alarmverzögerung lesen.</summary>
		Tiefen_Grenzwert_Lesen = 22,
		transmitKommandaMinAlarm = Tiefen_Grenzwert_Lesen,
		EBUWert = Tiefen_Grenzwert_Lesen,
		TRANSMIT_ALARM_LOW = Tiefen_Grenzwert_Lesen,
		Hohen_Grenzwert_lesen = 23,
		transmitKommandaMaxAlarm = Hohen_Grenzwert_lesen,
		EBDWert = Hohen_Grenzwert_lesen,
		TRANSMIT_ALARM_HIGH = Hohen_Grenzwert_lesen,
		Grenzwert_Verzoegerung_Lesen = 24,
		/// <summary>Alarmgrenzen setzen, der Wert steht im Float.</summary>
		transmitKommandaSetMinAlarm = 130,
		transmitKommandaSetMaxAlarm = 131,
		/// <summary>Messbereich: Einheit und Messart.</summary>
		TRANSMIT_MODE = 178,
		TRANSMIT_UNIT = 180,
		/// <summary>Anzeige: Grenzen und Dezimalpunkt setzen.</summary>
		transmitKommandaSetMinAnzgrenze = 192,
		transmitKommandaSetMaxAnzgrenze = 193,
		SetzteNachkommastelle = 195,
		/// <summary>Anzeige: Messart, Grenzen, Einheit und Dezimalpunkt lesen.</summary>
		Displayart_Lesen = 199,
		MesswerteinheitAbfragen = Displayart_Lesen,
		EBReadDisplayDigitalFormat = Displayart_Lesen,
		TRANSMIT_DISPLAY_MODE = Displayart_Lesen,
		transmitKommandaMinAnzgrenze = 200,
		TRANSMIT_DISPLAY_LOW = transmitKommandaMinAnzgrenze,
		transmitKommandaMaxAnzgrenze = 201,
		TRANSMIT_DISPLAY_HIGH = transmitKommandaMaxAnzgrenze,
		Einheitenart_Lesen = 202,
		EinheitAbfragen = Einheitenart_Lesen,
		EBReadUnit = Einheitenart_Lesen,
		TRANSMIT_DISPLAY_EH = Einheitenart_Lesen,
		Dezimalpunkt_Lesen = 204,
		Nachkommastelle = Dezimalpunkt_Lesen,
		MesswerteinheitnachkommastelleAbfragen = Dezimalpunkt_Lesen,
		EBReadNumberFractionalDigits = Dezimalpunkt_Lesen,
		transmitKommandaVarible = Dezimalpunkt_Lesen,
		TRANSMIT_NOBLOCKERRORCOUNT = Dezimalpunkt_Lesen,
		/// <summary>Kanalzahl: Integer = angeschlossene Kanäle, Float = Kanäle je Modul.</summary>
		KanalzahlAbfragen = 208,
		EBReadLogCount = KanalzahlAbfragen,
		EB2FUNK_MOD_COUNT = KanalzahlAbfragen,
		TRANSMIT_SEARCHED_CODE = KanalzahlAbfragen,
		/// <summary>Steigungs- und Offsetkorrektur.</summary>
		EBReadScaleFactor = 214,
		EBReadOffset = 216,
		transmitKommandaSetOffset = 217,
		/// <summary>Logger starten bzw. stoppen (Startfall im Integer) und Loggerzustand lesen.</summary>
		LogGeraetStart = 227,
		LogGeraetStatus = 229,
		/// <summary>Modul zurücksetzen bzw. Master initialisieren.</summary>
		Module_Reset = 240,
		EB2FUNK_REMOTE_SYSINIT = Module_Reset,
		/// <summary>Gerätespezifische Funktion, die Unterfunktion steht im Float (setzen: + 0x100).</summary>
		Module_Parameterabfrage = 248,
		transmitKommandiIndirekt = Module_Parameterabfrage,
		Unknown = Module_Parameterabfrage,
		EBGetModuleAdr = Module_Parameterabfrage,
		SetDimension = Module_Parameterabfrage,
		ParameterSetzenToParameterRAM = Module_Parameterabfrage,
		/// <summary>Programmkennung lesen: Integer = Kennung, Float = Version * 10.</summary>
		VersionsAbfrage = 254,
		EBGetSoftwareNumber = VersionsAbfrage
	}

	/// <summary>
	/// Its values repeat the master's slave-count and alarm-address numbers 208, 209, 212 and 213
	/// under other names. This type is int rather than short, so a cast is needed when a value is
	/// passed on as a master function.
	/// </summary>
	public enum EBUW232Functions : int
	{
		/// <summary>Sets value, which is read within tx-frames.
		/// Set to zero polling-tx-frames are disabled.</summary>
		SlaveAnzahlLesen = 208,
		SlaveAnzahlSetzen = 209,
		/// <summary>adres specified in slave used to output alarm.
		/// Only modules supporting bus connected alarms will be recognised.</summary>
		AdresseDesAlarmAusgabeModulsLesen = 212,
		AdresseDesAlarmAusgabeModulsSetzen = 213
	}

	/// <summary>
	/// easybu-konstantes.
	/// </summary>
	public enum EasyBusKonstanten : int
	{
		/// <summary>2048</summary>
		Offset = 2048,
		/// <summary>16352</summary>
		DatenwertMinFehlercode = 16352,
		/// <summary>-2048</summary>
		DigitWertMin = -2048,
		/// <summary>13057</summary>
		DigitWertMax = 13057,
		/// <summary>16049</summary>
		GesperrterBereichMin = 16049,
		/// <summary>16383</summary>
		GesperrterBereichMax = 16383,
		/// <summary>16352</summary>
		Fehler1 = 16352, //  const measurement_range_error
		/// <summary>16353</summary>
		Fehler2 = 16353, //  const busy
		/// <summary>16362</summary>
		Fehler11 = 16362, //   const no_valid_value
		/// <summary>16363</summary>
		Fehler7 = 16363, //   const measurement_failure
		/// <summary>16364</summary>
		Fehler8 = 16364, //   const battery_alarm
		/// <summary>16365</summary>
		Fehler9 = 16365, // const sensor_error
		/// <summary>16366</summary>
		FehlerEEPROM = 16366, //   const EEPROM-error
		/// <summary>16383</summary>
		Fehler6 = 16383, //   const system_false_start
		/// <summary>16352</summary>
		Error1 = 16352, //  const runtime_error_real
		/// <summary>16353</summary>
		Error2 = 16353,
		/// <summary>16362</summary>
		Error11 = 16362, //   const no_valid_value
		/// <summary>16363</summary>
		Error7 = 16363, //   const measurement_failure
		/// <summary>16364</summary>
		Error8 = 16364, //   const battery_alarm
		/// <summary>16365</summary>
		Error9 = 16365, //   const sensor_error
		/// <summary>16366</summary>
		ErrorEEPROM = 16366, //   const memory_read_error
		/// <summary>16367</summary>
		ErrorEEPROMCS = 16367, //  const EEPROM-checksum-error
		/// <summary>16383</summary>
		Error6 = 16383, //     const system_false_start
		/// <summary>16352</summary>
		MessbereichsÜberschreitung = 16352, //  measurement range overshot
		/// <summary>16353</summary>
		MessbereichsUnterschreitung = 16353, //  underpin measurement range
		/// <summary>16362</summary>
		WertKonnteNichtBerechnetWerden = 16362,
		/// <summary>16363</summary>
		MessgerätDefekt = 16363,
		/// <summary>16364</summary>
		LowBatAbschaltgrenzeUnterschritten = 16364,
		/// <summary>16365</summary>
		SensorDefekt = 16365,
		/// <summary>16366</summary>
		AufzeichnungsFehler = 16366,
		/// <summary>16367</summary>
		EEPROMChecksummeFlasch = 16367,
		/// <summary>16383</summary>
		SystemNeustart = 16383,

		/// <summary>
		/// The members above give up to four names to one value, for example 16352, so
		/// Enum.ToString returns one of them unpredictably and a switch may list each value only
		/// once. These three members continue past 16383 and share their values with no other name.
		/// </summary>
		DatenzeigerFehler = 16384,
		MarkierungsFehlerDatenUngültig = 16385,
		DatenUngültig = 16386
	}

	/// <summary>
	/// device types.
	/// </summary>
	public enum GeräteTypen : short
	{
		/// <summary>
		/// These are device type IDs, and EBT is 0, so default(GeräteTypen) reads as EBT. A number
		/// not listed here casts to an unnamed value for which Enum.IsDefined returns false.
		/// </summary>
		EBT = 0,
		EASYLog40k = 2,
		EBT_Pt100_4Leiter = 4,
		EBT_NiCrNi = 5,
		MiniLog = 18,
		EBH = 32,
		EBH_HC1000 = 33,
		EASYLog40RF = 34,
		EASYLog80 = 35,
		EBHT = 37,
		EBF = 48,
		EASYLog40IMP = 50,
		EASYLogx33 = 51,
		EBG_CO2 = 55,
		EBD = 64,
		EASYLog_Druck = 66,
		EASYLogx43 = 67,
		EASYLog24RFT = 82,
		EASYLogx53 = 83,
		/// <summary>
		/// GeräteTypen.EB3000 is 88, which is unrelated to BusMasterType.EB3000 at 12 and to the
		/// EB3000 members of other enums.
		/// </summary>
		EB3000 = 88,
		EBN = 96,
		EASYLogNS = 98,
		EASYLogx63 = 99,
		BUS_AUF = 100,
		GIR230 = 113,
		EASYLog20k = 114,
		EASYLogx73 = 115,
		GIA2000 = 118,
		GIR2000Pt = 119,
		GIR2002 = 120,
		GIA20EB = 121,
		EBB_IN = 122,
		EASYLog40B_In = 130,
		EASYLogx83 = 131,
		EBB_Out = 144,
		EASYLog = 146,
		EASYLogx93 = 147,
		/// <summary>
		/// The last three IDs are 150, 152 and 153, and 151 has no name.
		/// </summary>
		Sonderanfertigung = 150,
		WährendDerFertigung = 152,
		TestMuster = 153
	}

	/// <summary>
	/// Parameters of the parameter modules (firmware type 0x07900000), read through the
	/// device-specific function with the number in the float and set with the number + 0x100.
	/// Stand-in numbering (the device's list is not in the sources): channel n adds n * 10.
	/// </summary>
	public enum EBParameterModul : int
	{
		ParameterModulOffset = 0,
		ParameterModulMinAnzeigeWert = 1,
		ParameterModulMaxAnzeigeWert = 2,
		ParameterModulMinAlarmWert1 = 3,
		ParameterModulMaxAlarmWert1 = 4,
		ParameterModulMinAlarmWert2 = 13,
		ParameterModulMaxAlarmWert2 = 14
	}
}
