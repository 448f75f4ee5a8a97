using System;

namespace EASYBUSCommands
{
   #region LoggerZustandsenum
    /// <summary>
    /// Loggerzustände setzen bzw. Lesen
    /// </summary>
    public enum LoggerStartCase
    {
        Stop            = 0x00,                // Logger aus ('1' bzw. '0' bei Lansatro Relaisansteuerung
        Alarm           = 0x02,                // Startung des Loggers bei Alarm
        Extern          = 0x04,                // Start des Loggers bei mit "Clear"- oder "Set" - anweisung
        Direct          = 0x06,                // Direktstart des Loggers
        Delete          = 0x07                 // interner Löschungsbefehl nach Programmierung
    }
    #endregion

    #region LoggerZustandsenum
    public enum LoggerState
    {
        Stop    	= 0x00,                        // Logger in Stop
        Active		= 0x01,                        // Logger in Sample
        Alarm		= 0x02,                        // gestartet bei Alarm
        Extern		= 0x04,                        // gestartet bei "clear" / "set" / pin
        Direct		= 0x06,                        // direkt gestartet
        Halt  		= 0x07,                        // in Halt
    }
    #endregion

   #region weitere Enumberationen
    public enum NodeType : ushort
    {
        Modul               = 0x0000,
        ÜbergeordneterKanal = 0x0001,
        UntergeordneterKanal= 0x0010,
        EASYBusKnoten       = 0x0011,
        RF1Modul            = 0x0100,
        RF1AccessPoint      = 0x0101,
        ModubusModul        = 0x1000
    }

    /// <summary>
    /// alle möglichen Konfigurationsflags
    /// als Enumerationen
    /// Achtung: die Offsets der einzelnen Konfigurationsflags beginnen, wie quasi üblich
    /// immer bei Null
    /// </summary>
    public enum KonfigurationsFlags : System.Int16
    {
        AlarmHaltefunktion = 0,                        // 0x01            
        AlarmFunktion = 1,                        // 0x02
        MinMaxAlarm = 2,                        // 0x04
        Alarmhupe = 3,                        // 0x08
        Alarmausgang = 4,                        // 0x010
        CorrectToSeaLevel = 32,                       // 0x0001_0000
        PeakDetection = 33,                       // 0x0002_0000
        FastFiltered = 34,                       // 0x0004_0000
        AktivenLoggerMitTastaturStoppen = 47,     //0x8000
        AktivenLoggerStoppen = 48,                // 0x01_0000
        Ringspeicher = 49,                          // 0x02_0000
        Logger = 50,                          // 0x04_0000
        ZyklischerLogger = 51,                          // 0x08_0000
        StromSparLogger = 52,                  // 0x10_0000
        ErweiterteGrenzen = 60,
        AnzeigeVonFE1Aus = 61,
        AnzeigeVonFE2Aus = 62,
        ZyklischerAnzeigeWechsel = 70,
        Repeaterfunktion = 256,                       // E
        SensorBusZugriff = 257,                       // F
        TimeoutÜberwachung = 258,
        ProgrammierungVirtualChannels = 259//                       // 0 
    }

    /// <summary>
    /// Anzeigenmessarten enumeration
    /// </summary>
    public enum Messart : System.Int16
    {
        Temperatur = 0x0001,        // Temperatur [°C]
        DifferenzTemperatur = 0x0002,         // Temperaturdifferenz [Kelvin]
        RelativeLuftfeuchte = 0x000A         // rel. Luftfeuchte [%]
    }
    #endregion

    #region Systemzustände
    /// <summary>
    /// Definieren von Systemzuständen
    /// </summary>
    public enum SystemZustand : System.UInt32
    {
        MaxAlarm = 0x00u,
        MinAlarm = 0x01u,
        DarstellbarerBereichÜberschirtten = 0x02u,
        DatstellbarerBereichUnterschritten = 0x03u,
        MessbereichÜberschritten = 0x07u,
        MessbereichUnterschritten = 0x08u,
        SensorFehler = 0x09u,
        SystemFehler = 0x0Bu,
        BerechnungNichtMöglich = 0x0Cu,
        LowBat = 0x0Eu
    }
    #endregion
}
