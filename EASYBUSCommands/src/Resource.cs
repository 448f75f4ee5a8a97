using System;
using System.Reflection;

/// <summary>
/// Mehr-Sprachenfähigkeit der DortarenCOMMANDS gewährleisten
/// 
/// </summary>
namespace EASYBUSCommands
{
    public enum MessageBoxTexte
    {
        Hinweis = 1,            // Hinweismeldung
        Warnung = 2,            // Warnmeldung
        Fehler = 3,              // Fehlermeldung
        Hint = 4,            // Hinweismeldung
        Warning = 5,            // Warnmeldung
        FatalError = 6              // Fehlermeldung
    }

    /// <summary>
    /// Mit MessageBoxTyp wird geprüft, welche Art von MessageBox angezeigt werden soll.
    /// ERROR ist ein Programmabbruch
    /// OK ist ein Programmausführung ohne Fehler. Soll aber explizit an die Fehlerroutine zurückgeben
    /// werden, falls diese noch einiges mehr zu tun hat.
    /// WARNING bedeutet, dass es gerade noch mit einem Restfehler das
    /// Programm ausgeführt werden kann. Allerdings sollte vermieden werden, dass
    /// bei WARNING das programm noch einmal aufgerufen werden muss, als bei 
    /// ERROR
    /// </summary>
    public enum Programmfehler
    {
        //  PC-Software Fehler
        XML_File_Ungültig               = -700,
        XML_File_NeuAngelegt               = -699,
        EB3000_VirtuellerKanal_DateiFormatUngültig = -630,// " Ungültiges Format: virtuelle Kanaldatei\n";
        EB3000_VirtuellerKanal_DateiExistiertNicht = -629,// " Angegebene Virtual Channel Datei existiert nicht\n";
        EB3000_VirtuellerKanal_FehlerBeimDateiEinlesen = -628,// " Virtual Channel Datei konnte nicht eingelesen werden\n";
        EB3000_VirtuellerKanal_KeineDateienVorhanden=-627,// " Keine Virtual Channel Datei vorhanden\n";
        EB3000_VirtuellerKanal_KeineDateiEndeKennungVorhanden = -626,// " Dateiende bei Virtual Channel Datei Importieren nicht gefunden\n";
        EB3000_VirtuellerKanal_FehlerBeimProgrammieren = -520,// " Virtual Channel Programmierung fehlerhaft/abgebrochen\n";
        EB3000_VirtuellerKanal_FalscherParameter = -519,// " Falscher Virtual Channel Parameter\n";
        EB3000_VirtuellerKanal_FalscherParameterTyp = -518,// " Falscher Virtual Channel Parameter Type\n";
        EB3000_VirtuellerKanal_ÜbergebeneParameterAnzahlFalsch = -517,//" Falsche Anzahl von Virtual Channel Parametern\n";
        EB3000_VirtuellerKanal_ProgrammierungInFalscherSpeicherstelle = -516,// " Virtual Channel Programmierung fehlerhaft / fehlerhafte Speicheradresse\n";
        EB3000_VirtuellerKanal_ProgrammierteFunktionEntsprichtNichtGepeicherterFunktion = -515,// " Virtual Channel Programmierung fehlerhaft / Programmierte Funktion entspricht\n nicht geladenem Wert\n";
        EB3000_VirtuellerKanal_KeineKanalFunktionVorhanden = -514,// "Virtual Channel - keine Kanalfunktion vorhangen\n";
        EB3000_VirtuellerKanal_KanalKonnteNichtGelöschtWerden = -510,// " Virtual Channel konnte nicht gelöscht werden\n";
        EB3000_VirtuellerKanal_ProgrammierungFehlgeschlagen = -509,// " Virtual Channel Programmierung fehlgeschlagen\n";
        EB3000_KanalÜberschreitetZulässigeKanazlahl = -508,//" Programmierung eines weiteren virtuellen Kanals würde die Anzahl der zulässigen Kanäle verschreiten (max 32).";

        AlarmDelayIstNichtLesbar = -406,//    " \" AlarmDelay\" kann bei Gerät nicht gelesen werden";
        MaxAlarmIstNichtLesbar = -405,//     " \"MaxAlarm\" kann nicht gelesen werden";
        MinAlarmIstNichtLesbar = -404,//     " \"MinAlarm\" kann nicht gelesen werden";
        DezimalpunkPositionIstNichtLesbar = -403,//   " \"DecimalPointPosition\" kann bei Gerät nicht gelesen werden";
        AnzeigeMessartIstNichtLesbar = -402,//     " \"Anzeige-Messart\" kann bei Gerät nicht gelesen werden";
        AnzeigeEinheitIstNichtLesbar = -401,//     " \"Anzeige-Einheit\" kann bei Gerät nicht gelesen werden";
        GeräteBezeichnerIstNichtLesbar = -400,//    " Gerätebezeichner kann bei Gerät nicht gelesen werden";
        StrukturzuewisungFehlgeschlagen = -311,//    " Strukturzuweisung ist fehlgeschlagen bei Initialisierungsbefehl (Adresse=0xFF)" + Environment.NewLine;
        ModulSystemInitialisierungFehlerhaft = -305,// "Modulsystem-Initialisierung ist fehlgeschlagen bei Initialisierungsbefehl (Adresse=0xFF)" + Environment.NewLine;
        KnotenSystemInitialisierungFehlerhaft = -304,//    " Knotensystem-Initialisierung ist fehlgeschlagen bei Initialisierungsbefehl (Adresse=0xFF)" + Environment.NewLine;
        ZuVieleModuleAmEB3000Angeschlossen = -303,//     " zu viele Module am EB3000 angeschlossen";
        ZuVieleKnotenAmBusAngeschlossen= -302,//    " zu viele Knoten am Bus angeschlossen";
        EB3000HängtAnEB2000=-301,//      " EB3000 hängt an EB2000 - Suchvorgang wird abgebrochen";
        ClassenIDUndGeräteIDSindUnterschiedlich=-300,//     " Class-ID und Geräte-ID sind unterschiedlich (unterschiedliche Firmware-Versionen)";
        ComPortExistiertBereits = -285,//    " ComPort-Device ist bereits zugewiesen";
        ComPortNameIstUngültig=-284,//      " ComPortName ist nicht gültig";
        XMLFileWarUngültig=-275,//      " XMLFile war ungültig";
        KnotenExistiertBereits=-270,//      " Knotenadresse ist bereits zugewiesen";
        ModuleExistiertBereits=-269,//      " Moduladresse ist bereits zugewiesen";
        IndexÜbersteigtAnzahlDerAngeschlossenenModule=-268,//      " Index übersteigt Anzahl der angeschlossenen Module";
        ModulIstNichtAngeschlossen=-267,//      " Modul ist nicht angeschlossen";
        IDNummerUngültig=-265,//        " IDNummer is ungültig (zu groß)";
        AdresseUngültig=-264,//         " Adresse ist ungültig";
        NameUngültig=-263,//         " Name ist ungültig (zu lang)";
        UntermodulBereitsZugeordnet=-262,//         " Untermodul ist bereits zugeordnet";
        ComPortNummerUngültig=-255,//        " Comport-Nummer ist nicht gültig";
        UnbekannterUmwandler=-245,//        " Unbekannter Umwandler";
        VersionsNummerUngültig=-244,//        " Versionsnummer ist ungültig";
        ÜberwachungsfunktionNichtUnterstützt=-243,//        " Überwachungsfunktion wird nicht unterstützt";
        ÜberwachungsModulHatKeineAdresse=-242,//        " Überwachungsmodul hat keine Adresse";
        // "In diesem Fall - Module nicht BusMonitoring"
        ÜberwachungsModulKonnteNichtGesetztWerden=-241,//        " Überwachungsmodul konnte nicht gesetzt werden\nIn diesem Fall - Module nicht BusMonitoring";
        UnbekannterPegelwandler=-235,//         " Unbekannter Pegelwandler";
        PegelwandlerNichtUnterstützt=-234,//        " Hier hinterlegten Pegelwandler nicht unterstützt";
        KeinPegelwandlerGewählt=-233,//        " Kein Pegelwandler gewählt";
        UngültigeDelayTime=-232,//          " Unzulässige Verzögerungszeit eingetragen";
        KeineAdresseGehörtZurIDNummer=-221,//     "Bei der angegebenen IDNummer ist keine Adresse bekannt";
        KonnteIDNummerNichtSetzen=-212,//        " IDNummer konnte bei dieser Adresse nicht gesetzt werden";
        KonnteIDNummerNichtEinlesen=-211,//         "Bei Öffnung des Scan-Fensters konnte die Gerätebezeichnung
            //" IDNummer nicht gelesen werden";
        KonnteAdresseNichtSetzen=-202,//        // " Adresse konnte bei der angegebenen IDNummer nicht gesetzt werden";
        KonnteAdresseNichtEinlesen=-201,//        // Ereignis: Adresse konnte bei dieser IDNummer nicht gelesen werden
            //" Adresse konnte nicht gelesen werden";
        InitialisationError = -21,//        " Schnittstelle nicht eingestellt" (wie Schnittstelle nicht initialisiert)
        DetehctedCOMPortIsClosed = -3,//        " Port nicht bereit"
        BlockedLineMEssageForMinusOne = -1,
        OK = 0x0,
        EB3000_VirtuellerKanal_KanalErfolgreichGelöscht = 615,// " Virtueller Kanal erfolgreich gelöscht\n";
        EB3000_VirtuellerKanal_ProgrammierungErfolgreich = 616,// " Virtual Channel Programmierung erfolgreich\n";


    }

    /// <summary>
    /// Rückgabewerte der Umwandlungen und der RF1-Nachrichten: 0 ohne Fehler, sonst negativ
    /// </summary>
    public enum Fehlermeldungen
    {
        KEINE_FEHLER = 0,
        Messages_NothingHappened = KEINE_FEHLER,
        ERROR_MODUL_NICHT_VORHANDEN = -267,      // wie Programmfehler.ModulIstNichtAngeschlossen
        RF1_Datenframe_Serielle_Schnittstelle_Nicht_Offen = -3,     // Port nicht bereit
        RF1_Datenframe_Unvollständig = -24,     // wie ProgrammErrors.ÜbertragungsfehlerFalscheNachrichtenlänge
        RF1_Datenframe_Prüfsumme_Falsch = -25   // wie ProgrammErrors.ÜbertragungsfehlerCRCCodeFalsch
    }



    /// <summary>
    /// Derzeit nur englisch und deutsch
    /// </summary>
    public enum Sprache
    {
        German = 0x0000,
        English = 0x1000,
        Czech = 0x2000,
        Spanish = 0x3000,
        French = 0x4000,
        Italian = 0x5000
   }
}
