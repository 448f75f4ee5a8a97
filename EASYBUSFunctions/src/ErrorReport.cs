using System;
using System.Linq;
using System.Windows.Forms;
using EASYBUSCommands;

namespace EASYBUSFunctions
{
  public static class ErrorReport
  {
    public enum ProgramMessages
    {
      //System Initialisation Messages
      ExecuteSysInit = 0,   // "Execute Sysinit function to read module configuration currently on the ouput line?"
      ExecuteEB2000Sysinit = -17000,   // "Execute Sysinit function to read module configuration currently on the ouput line?\r\nWARNING: This will remove all settings for the modules that were previously assigned to channels."
      ModuleAddressCanBeChanged = -17010,   // "The address of this module can be changed?"
      #region  Messages in Case Module Should Be Substituted
      ShouldAddressesBeSwapped = -17009,   // "The both modules should be exchanged?"
      #endregion
      #region Messages for Single Channel Logger
      DoNotInterruptRunningLoggerFlagIsSet = -17100,   // "Warning, stroke data cannot be read out if the logger starts a new one.\r\nHow should the program proceed with this other data series."
      LoggerIsRunning = -17099,   // "Data logging is active!\r\nHow should the program proceed with this data series."
      LoggerHasData = -17098,   // "The logger holds one or more data sets of the previous logger!\r\nThese will be deleted, should the programm proceed."
      DeleteLoggerDataSets = -17097,   // "All data sets recorded by the logger will be deleted!"
      #endregion
      #region Messages for Multiple Channel Logger
      DoNotInterruptRunningLoggerFlagIsSetNotMainChannel = -17096,   // "Another ALMEMO main channel has data logging active!\r\nStroke data cannot be read if the logger starts a new one."
      LoggerIsRunningNotMainChannel = -17095,   // "Another ALMEMO has data logging active!\r\nWhen the programm proceeds there may occur loggging begin diofferences between both loggers."
      LoggerHasDataNotMainChannel = -17094,   // "The main ALMEMO holds one or more data sets on the logger!\r\nThese will be deleted, should the programm proceed."
      DeleteLoggerDataSetsNotMainChannel = -17093,   // "All data sets recorded by the logger ( of all main channel ) will be deleted!"
      #endregion

      EB2000ShouldASysinitBePerformed = -17200,   //	EB2000 couldn´t assign addresses - no more free addresses available!\r\nThe system will not work proper if this cycle continues!\r\nShould a sysinit be performed to check the system configuration?",

      DeleteModuleAndChannel = -17300,   // "Delete module and channel assignments (system address resides at adress zero until syinit or module link closure)?"
      #region Messages For String functions
      KanalZugewiesenesModulExistiertNicht = -17299,   // "Delete module and channel assignments of channel {0} (system address resides at adress zero until syinit or module link closure)?"
      EB3000KanalModulExistiertNicht = -17298,   // The EB3000 series gets an {0} channel with name {1} for the first time assigned!\r\nPlease choose the name {2} !",
      EB3000KanalModulWirklichUeberschreiben = -17297,   // The ALMEMO channel {0} is already occupied! Should this channel be overwritten?
      #endregion
      ModulIstNichtAngeschlossen = -17296,   // "Module is not connected!\r\nThe connection link must be closed over this module plug!"
      AdresseIstFreiÄndern = -25000,   // "This address is is free to use!\r\nShould module be moved to this address?"
      AdresseIstBelegtTauschen = -24999,   // "This address is already occupied!\r\nDo you want to swap addresses?"

      ModulWirdNichtUnterstützt = -30000,   // "Selected ALMEMO module is not supported by programme!"

      AufzeichnungStarten = -40000,   //"Logging should be started!"
      AufzeichnungStoppen = -39999,   //"Logging should be aborted?"
      AufzeichnungLäuftBereits = -39998,   //"Logging is already active??"
      AufzeichnungKannNichtGestartetWerdenZuerstModuleAuswählen = -39997,   //"Logging cannot be started! First select modules for logging!"
      AufzeichnungLäuftNicht = -39996,   //"Logging is not active!"
      AufzeichnungLäuftNichtAlsoGibtEsAuchKeineModuldaten =-39995,   //"Logging is not active - so no data can be read out!"
      ModulIstNichtInAufzeichnungEingeschlossen = -39994,   //"Selected module cannot log since it is not included!"
      AufzeichnungLäuftProgrammWirdNichtGeschlossen = -39993,   //"The Logger is running! Programme will not be ended until the actual logging activity will be stopped!"
      SchnittstelleNichtInitialisiert = -39992,   //"The interface is not initialised: no recording is running!"
    }

    public enum ProgrammErrors
    {
      OK = 0,
      ERROR_NONE = OK,
      NO_ERROR_OCCURRED = OK,
      NO_ERROR = OK,
      NoError = OK,
      No_Error = OK,
      e_NoError = OK,
      KEIN_FEHLER = OK,
      #region EBUW232 Schnittstellen Fehlercodes
      #region IZAC Fehler
      AntwortKannNichtDekodiertWerten = -61,	// IZAC Modem unbekannte Antwort
      ProblemBeiVerbindungsaufbauMitModem = -60,			// IZAC Modem Fehler bei Aufbau Username/Paßwortrückfrage
      PaßworteingabeWarFalsch = -59,				// IZAC Modem gemeldet Paßworteingabe falsch
      ModemFehlerBeiPaßwortEingabe = -58,			// IZAC Modem Fehler bei Eingabe Username/Paßwort
      PaßwortEingeben = -57,				// IZAC Modem Username/Paßwortrückfrage erhalten
      FehlerBeimEmpfangDerPaßwortanforderung = -56,				// IZAC Modem  Username/Paßwortrückfrage kann nicht empfangen werden
      ZustandDerModemVerbindungKannNichtFestgestelltWerten = -55,				//IZAC Modem fehler bei next Kommando verbindungsstatus
      EsKonnteKeineVerbindungAufgebautWerdenTimeoutBeimWählversuch = -54,			//IZAC letzter Wählversuch Timeout
      EsKonnteKeineVerbindungAufgebautWerden = -53,				//IZAC DTU Count exceeded
      ModemantwortFehlerhaft = -52,				//IZAC erste beiden Modem antwortbytes sind nicht 0x0D 0x0A
      ModemAntwortetNicht = -51,				//IZAC Antwort wartet länger als Timeout-Zeit
      #endregion
      UnerwarteteAntwort = -48,
      SysteminitialisierungFehlerhaft = -47,				//EBUW: Initialisierung fehlerhaft (Modul meldet Status nicht Bereit)
      AnzahlDerZuLesendenDatenÜberschreiteMaxWert = -46,				//Buserror: Byteanazahl der anzufordernden Daten größer 200 - EBIO Spezifisch
      MehrAls240SensormoduleVorhanden = -45,				//Buserror: mehr als 240 Module auf dem Bus
      ÜbertragungsfehlerGesendeterWertUngleichEmpfangenemWertCRCOK = -44,				//Buserror: gesendeter Wert stimmt nicht mit empfangenem Echowert überein aber CRC richtig
      KonnteNachrichtNichtSendenCTSWechselt = -43,				//Buserror: CTSholdstatus ändert sich während Nachricht am Senden war - Nachricht nochmals senden wenn RetryCounter nicht abgelaufen ist
      ÜbertragungsfehlerCRCCodeBeiEchodatenFalsch = -42,				//Buserror: CRC falsch bei Echodaten
      EmpfangeneDatenImGesperrtenWertebereich = -41,
      ÜbertragungsfehlerNachrichtenlängenBitsNichtKorrekt = -40,				//antwortdatenanzahl stimmt nicht mit bits Nachrichtenlänge überein
      ÜbertragungsfehlerKontrollcodeF2NichtKorrekt = -39,				//F2 Kontrollcode nicht vorhanden
      NegativeQuittungVomSensormodul = -38,
      KonnteNachrichtNichtSendenCTSTimeout = -37,				//CTS kann sich nicht ändern (IZAC - waiting for disconnect)
      RückgabewertIstFehlercode = -36,				//Buserror: Rückgabewert ist Fehlercode
      EchodatenUnvollständig = -35,				//Buserror: Echodaten unvollständig
      KeineEchodatenEmpfangen = -34,				//xferAdrEcho liefert keine Daten
      WertAußerhalbDesGültigenBereichs = -33,				//Kanalzahl größer 127 : EB3000 Spezifisch
      ÜbertragungsfehlerFFeldNichtKorrekt = -32,				//FF Start Stop Bits bei Non-RW64 NACK-IND Frequenz fehlerhaft
      ÜbertragungsfehlerDezimalpunktinformationUngültig = -31,				//Dezimalpunktposition im Header größer als erlaubt
      ÜbergebenerCodeUngültig = -30,				//Buserror: übergebener Code ist ungültig
      EchodatenNichtIdentisch = -29,				//Buserror: empfangene Echodaten stimmen nicht überein
      Testcode = -28,				//Buserror: Das ist ein Testferrorcode zumm Debuggen
      KonntePortNichtSchließen = -27,				//Buserrorcode: CommPortschließen liefert Fehler
      ÜbertragungsfehlerRückgeleseneAdresseFalsch = -26,				//Buserrorcode: beim einlesen empfangene Adresse stimmt nicht mit Busadresse überein (RWADDR)
      ÜbertragungsfehlerCRCCodeFalsch = -25,				//Buserrorcode: empfangener CRCCode ist falsch
      ÜbertragungsfehlerFalscheNachrichtenlänge = -24,				//Buserrorcode: empfangene Bytezahl stimmt nicht mit Längenangabe im Header überein
      ÜbertragungsfehlerSensormodulAntwortetNicht = -23,				//Buserrorcode: auf Anforderung eines Rückgabewertes (SENDDATA,WAITBYTES) bekommt der PC kein Rückgabebyte
      KonnteNachrichtNichtSenden = -22,				//ferrorcode: WriteFilefunktion liefert Fehlerrückgabewert
      KonnteSchnittstelleNichtInitialisieren = -21,				//Buserrorcode: SINIT kann nicht initialisiert werden
      KonnteDCBNichtBilden = -20,				//Buserrorcode: aus den Standardwerten kann kein DCB generiert werden
      NichtUnterstützeBaudrate = -12,
      UngültigeBytegröße = -11,
      HardwareNichtVorhanden = -10,
      PegelwandlerWirdNichtUnterstütztIstUngültig = -6,
      FehlerInStandardparametern = -5,
      KannKeineWarteschlangeEinrichten = -4,
      PortNichtBereit = -3,
      PortBereitsGeöffnet = -2,
      UngülitgeOderNichtUnterstütztePortnummer = -1,
      #endregion

      #region Specific Errors
      FirmwareUpgradeNeeded = -65536,        // "Firmware update needed!"
      GeänderterBusSystemAufbauErkannt = -65535,    //	"Changes in terms of module configuration ( ex.: inserting modules ) detected!"
      #endregion
      #region Einstellungen
      SchnittstellenEinstellungenNichtGesetztComPort = 66000, //  "Com Port Einstellung nicht gesetzt - bitte in Hardware Einstellungen erledigen",
      SchnittstellenEinstellungenNichtGesetztBaudRate = 66001, //  "Baudrate Einstellung nicht gesetzt - bitte in Hardware Einstellungen erledigen",
      SchnittstellenEinstellungenNichtGesetztPegelWandler = 66002, //  "Pegel Einstellung nicht gesetzt - bitte in Hardware Einstellungen erledigen",
      SchnittstellenEinstellungenNichtGesetztSonstiges = 66003, //  "Schnittstelleneinstellungen ungültig - bitte in Hardware Einstellungen erledigen",
      EinstellungenNichtGesetztGeräteAdresse = 66010, // "Gerät Wurde noch nicht eingelesen !",
      #endregion

      #region Allgemeine PC Einstellungen -Fehlercodes
      WertNichtGesetztIDNummer = 66030,
      WertNichtGesetztAdresse = 66031,
      WertNichtGesetztAufzeichnung = 66032,
      NichtInitialisiert = 66033,
      BackgroundTaskKonnteNichtGestartetWerden = 66050,

      #region Programm Fehlercodes
      XMLFileNichtVorhanden = -67000,
      KonnteXMLFileNichtÖffnen = -66999,
      XMLFileHatDasFalscheFormat = -66998,
      XMLFileScheintManipuliertWordenZuSein = -66997,
      KonnteXMLFileNichtWiederherstellenTrotzdemWeitermachen = -66996,
      KonnteMenüEintragNichtFinden = -66995,
      DLLVersionZuAlt = -66994,
      DLLNichtExistent = -66993,
      FileUngueltig = -66992,
      EB2000AndEB3000Detected = -67010,	//IDS_EB2000_AND_EB3000_MODULES_FOUND
      EBUW232AAndEB3000Detected = -67009,	//IDS_EBUW232A_AND_EB3000_MODULES_FOUND
      FoundNothingOnBus = -67008,	//IDS_NOTHING_ON_EBUS
      FoundModuleOnAddressZero = -67007,	//IDS_MODULE_ON_ZERO
      EinlesenNachSysinitModulAntwortetNichtMehr = -67006,	//IDS_MODULE_NOT_RESPONDING_AFTER_SYSINIT

      #endregion

      DeviceHasNotRespondToQuery = -67020,	//IDS_MODULE_DOESN_T_RESPONSE
      AddressCollision = -67019,	//IDS_ADDRESS_ALREADY_IN_USE
      EB2000SysteminintialisierungZuVieleModuleAngeschlossen = -67030,	//IDS_EB2000_TOO_MANY_MODULES
      EB2000SysteminitialisierungDurchBenutzerAbgebrochen = -67029,	//IDS_EB2000_SYSINIT_ABORTED
      ComPortIsInUse = -67050, // "Gewählter Com Port ist belegt"
      Adresse0SetzenNichterlaubt = -68000,	//IDS_ADRESS0_NOT_ALLOWED
      SystemNichtKorrektModuleAufAdresseNullGefunden = -68100,	//IDS_ADRESS0_COLLISION
      SystemNichtKorrektAdressenNichtAufsteigend = -68099,	//IDS_ADDRESSES_NOT_ASCENDING
      SystemNichtKorrektAdressKollision = -68098,	//IDS_ADDRESS_COLLISION
      SystemNichtKorrektKonnteAdresseNichtZuweisen = -68097,	//IDS_ADDRESS0_NOT_CLEARED
      SystemNichtKorrektKonnteIDNummerNichtZurücklesen = -68096,	//IDS_IDNR_CANT_READ
      DatenbankNichtInitialisiert = -70000,	//IDS_DATABASE_NOT_INITIALIZED
      KonnteDatenbankNichtÖffnen = -69999,	//IDS_COUND_NOT_OPEN_DATABASE
      DatenbankVerbindungFehlgeschlagenPasswortFalsch = -69998,	//IDS_DATABASE_CONNECTION_FAILED_PASSWORD_FALSE
      DatenbankVerbindungFehlgeschlagenUserExistiertNicht = -69997, //IDS_DATABASE_CONNECTION_FAILED_USER_IS_NOT_EXISTING
      DatenbenkVerbindungFehlgeschlagenUserHatKeinenZugriff = -69996, //IDS_DATABASE_CONNECTION_FAILED_USER_IS_NOT_QUALIFIED
      DatenbankVerbindungFehlgeschlagenDatenbankIstBereitsGeöffnet = -69995, //IDS_DATABASE_CONNECTION_FAILED_DATABASE_IS_ALREADY_OPENED
      DatenbankIsNichtGeöffnet = -69994,//IDS_DATABASE_IS_NOT_OPEN
      ModulIstBereitsVorhanden = -71000,	//IDS_MODULE_IS_ALREADY_INCLUDED
      ZuVieleModuleAusgewählt = -70999,	//IDS_TOO_MANY_MODULES_SELECTED
      DATENBANK_FEHLER = -69993,
      ERROR_DATABASE_EXECUTENONQUERY = -69992,
      GET_VALUE_ERROR = -69991,
      UDB_FAILED_TO_SEND_SQL_SELECT_QUERY = -69990,
      UDB_PROC_FAILED_TO_RESET_MODULE_NUMBER = -69989,
      UDB_FAILED_TO_GET_ACTUAL_RECORD_INDEX_FROM_DATABASE = -69988,
      GetAnzahlDerAufzeichnungenPerRecordIndexFehlgeschlagen = -69987,
      GetAnzahlDerMesswerteInRecordingFehlgeschlagen = -69986,
      GetStartZeitInRecordingFehlgeschlagen = -69985,
      GetStoppZeitInRecordingFehlgeschlagen = -69984,
      GetRecordingInfosFehlgeschlagen = -69983,
      ReadSensorNameFromSensorInformationDatabaseFehlgeschlagen = -69982,
      #endregion
      SystemExceptionOccured = -999999
    }

    public enum ProgrammFunctions
    {
      UnbekannteAufruffunktion = 0,
      ComPortÖffnen = 10,
      ComPortSchliessen = 11,
      AdresseÄndern = 50,
      BezeichnerÄndern = 51,
      MinAnzeigeWertLesen = 60,
      MinAnzeigeWertSetzen = 61,
      MaxAnzeigeWertLesen = 62,
      MaxAnzeigeWertSetzen = 63,
      MinAlarmGrenzeLesen = 65,
      MinAlarmGrenzeSetzen = 66,
      MaxAlarmGrenzeLesen = 67,
      MaxAlarmGrenzeSetzen = 68,
      MinMessbereichLesen = 70,
      MinMessbereichSetzen = 71,
      MaxMessbereichLesen = 72,
      MaxMessbereichSetzen = 73,
      Sysinit = 100,
      EBUWEinlesen = 110,
      EB2000Einlesen = 111,
      EB3000Einlesen = 112,
      ModulEinlesen = 113,
      EBBOutEinlesen = 114,
      ModuleUndKnotenEinlesen = 1000,
      KnotenAdresseSetzen = 2000,
      KnotenRepeaterFunktionEinschalten = 2001,
      KnotenRepeaterFunktionAusschalten = 2002,
      KnotenÜberwachungsFunktionEinschalten = 2003,
      KnotenÜberwachungsFunktionAusschalten = 2004
    }

    private static ProgrammErrors ProgrammError;
    private static double FloatValue;
    private static string ErrorInFunction;
    private static string _LanguageNameInEnglish;
    private static string _XMLPathAndFileName;
    
    public static ProgrammFunctions ErrorInFunctionCall { set { ErrorInFunction = value.ToString(); } }
    
    public static void SetErrorCode(ProgrammErrors param_ProgrammError, double param_dbl_FloatValue, string param_str_InFunction)
    {
      ProgrammError = param_ProgrammError;
      FloatValue = param_dbl_FloatValue;      
      ErrorInFunction = param_str_InFunction;
    }
    public static int GetErrorCode
    {
      get { return (int)ProgrammError; }
    }
    public static ProgrammErrors GetDLLInfo()
    {
      return myXMLFunctions.CheckDLLVersions();
    }
    public static string LanguageNameInEnglish { set { _LanguageNameInEnglish = value; } }
    public static string XMLPathAndFileName
    {
      set
      {
        if (value.Contains("HauptMenü.XML"))
          _XMLPathAndFileName = value;
        else
          _XMLPathAndFileName = value + "HauptMenü.XML";
      }
    }



    #region Error message box
    private static string _str_MessageBoxErrorMessage;
    private static string _str_MessageBoxErrorMessageCaption;
    private static MessageBoxIcon _MBI_MessageBoxIcon;
    private static MessageBoxButtons _MBB_MessageBoxButtons;



    public static string ErrorMessageBoxMessage { get { return _str_MessageBoxErrorMessage; } }
    public static string ErrorMessageBoxCaption { get { return _str_MessageBoxErrorMessageCaption; } }
    public static MessageBoxIcon ErrorMessageBoxIcon { get { return _MBI_MessageBoxIcon; } }
    public static MessageBoxButtons ErrorMessageBoxButtons { get { return _MBB_MessageBoxButtons; } }
    /// <summary>
    /// Shows a message box with the already set error code
    /// </summary>
    public static DialogResult ShowMessageBox()
    {
      string[] str_DynamicStringValues = null;
      return ShowMessageBox(str_DynamicStringValues);
    }
    public static DialogResult ShowMessageBox( string[] DynamicStringValues )
    {
      if (ProgrammError != ProgrammErrors.OK)
      {

        GetErrorMessage(DynamicStringValues);
        return MessageBox.Show(_str_MessageBoxErrorMessage,
                                  _str_MessageBoxErrorMessageCaption,
                                  _MBB_MessageBoxButtons,
                                  _MBI_MessageBoxIcon);
      }
      return DialogResult.Ignore;
    }
    /// <summary>
    /// MessageBox with static message and defined caption and sets caption and text in object
    /// </summary>
    public static DialogResult ShowMessageBox(ProgramMessages Message)
    {
      return ShowMessageBox(Message, (string[])null);
    }
    /// <summary>
    /// MessageBox with static message, the string fills %/String1/%
    /// </summary>
    public static DialogResult ShowMessageBox(ProgramMessages Message, string DynamicStringValue)
    {
      return ShowMessageBox(Message, new string[] { DynamicStringValue });
    }
    /// <summary>
    /// MessageBox with static message and defined caption and sets caption and text in object
    /// </summary>
    public static DialogResult ShowMessageBox(ProgramMessages Message, string[] DynamicStringValues)
    {
      string str_MessageBoxErrorMessage;
      string str_Messagebox_Caption;
      MessageBoxIcon MBI_MessageBoxIcon;
      MessageBoxButtons MBB_MessageBoxButtons;

      myXMLFunctions.GetProgramMessageText(_XMLPathAndFileName, 
                                            Message, 
                                            _LanguageNameInEnglish,
                                            out str_MessageBoxErrorMessage,
                                            out str_Messagebox_Caption,
                                            out MBI_MessageBoxIcon,
                                            out MBB_MessageBoxButtons,
                                            DynamicStringValues);

      return MessageBox.Show(str_MessageBoxErrorMessage,
                              str_Messagebox_Caption,
                              MBB_MessageBoxButtons,
                              MBI_MessageBoxIcon);
    }
    /// <summary>
    /// MessageBox with system Error message ( defined in xml Programm_Error section
    /// </summary>
    public static DialogResult ShowMessageBox(ProgrammErrors Error)
    {
      return ShowMessageBox(Error, (string[])null);
    }
    /// <summary>
    /// MessageBox with system Error message ( defined in xml Programm_Error section ), the string fills %/String1/%
    /// </summary>
    public static DialogResult ShowMessageBox(ProgrammErrors Error, string DynamicStringValue)
    {
      return ShowMessageBox(Error, new string[] { DynamicStringValue });
    }
    /// <summary>
    /// MessageBox with system Error message ( defined in xml Programm_Error section
    /// </summary>
    public static DialogResult ShowMessageBox(ProgrammErrors Error, string[] DynamicStringValues)
    {
      ProgrammError = Error;
      if (ProgrammError != ProgrammErrors.OK)
      {
        string str_MessageBoxErrorMessage;
        string str_Messagebox_Caption;
        MessageBoxIcon MBI_MessageBoxIcon;
        MessageBoxButtons MBB_MessageBoxButtons;

        myXMLFunctions.GetProgramErrorMessageText( _XMLPathAndFileName,
                                            Error,
                                            "",
                                            _LanguageNameInEnglish,
                                            out str_MessageBoxErrorMessage,
                                            out str_Messagebox_Caption,
                                            out MBI_MessageBoxIcon,
                                            out MBB_MessageBoxButtons,
                                            DynamicStringValues);

        return MessageBox.Show(str_MessageBoxErrorMessage,
                                str_Messagebox_Caption,
                                MBB_MessageBoxButtons,
                                MBI_MessageBoxIcon);
      }
      return DialogResult.Ignore;
    }
    /// <summary>
    /// MessageBox for System elements ( defined in xml ElementeSystem section )
    /// </summary>
    public static DialogResult ShowMessageBox(string str_MessageOrError)
    {
      string str_text = null;
      string str_caption = null;
      MessageBoxIcon MBI;
      MessageBoxButtons MBB;

      myXMLFunctions.GetMessageText(_XMLPathAndFileName, str_MessageOrError, _LanguageNameInEnglish, out str_text
                                                                                                      , out str_caption
                                                                                                      , out MBI
                                                                                                      , out MBB);
      return MessageBox.Show(str_text
                           , str_caption
                           , MBB
                           , MBI);
    }
    /// <summary>
    /// MessageBox for System elements ( defined in xml ElementeSystem section )
    /// </summary>
    public static DialogResult ShowMessageBox(string str_MessageOrError, string[] DynamicStringValues)
    {
      string str_text = null;
      string str_caption = null;
      MessageBoxIcon MBI;
      MessageBoxButtons MBB;

      myXMLFunctions.GetMessageText(_XMLPathAndFileName, str_MessageOrError, _LanguageNameInEnglish, out str_text
                                                                                                      , out str_caption
                                                                                                      , out MBI
                                                                                                      , out MBB
                                                                                                      , DynamicStringValues);
      return MessageBox.Show(str_text
                           , str_caption
                           , MBB
                           , MBI);
    }
    /// <summary>
    /// Display an Error message that is defined in the OLD DLL... should be use at the moment when no recent DLL is to be delivered to customer.
    /// </summary>
    /// <param name="param_i16_ErrorCode">The old ErrorCode</param>
    /// <param name="param_dlb_FloatValue">An float value</param>
    /// <param name="param_str_Caption">Caption for the Messagebox</param>
    /// <param name="param_Language">Language</param>
    public static DialogResult ShowMessageBox(short param_i16_ErrorCode, double param_dlb_FloatValue, string param_str_Caption, Sprache param_Language)
    {
      string str_MessageText = Functions.GetErrorMessage(param_i16_ErrorCode, param_dlb_FloatValue, (short)param_Language);

      return MessageBox.Show(  str_MessageText,
                               param_str_Caption,
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Asterisk,
                               MessageBoxDefaultButton.Button1);
    }

    #endregion



    public static string GetErrorMessage()
    {
      return GetErrorMessage(null);
    }
    public static string GetErrorMessage(string[] DynamicStringValues)
    {
      if (ProgrammError != ProgrammErrors.OK)
      {
        myXMLFunctions.GetProgramErrorMessageText(_XMLPathAndFileName,
                                            ProgrammError,
                                            ErrorInFunction,
                                            _LanguageNameInEnglish,
                                            out _str_MessageBoxErrorMessage,
                                            out _str_MessageBoxErrorMessageCaption,
                                            out _MBI_MessageBoxIcon,
                                            out _MBB_MessageBoxButtons,
                                            DynamicStringValues);
      }

      return _str_MessageBoxErrorMessage;
    }
  }
}
