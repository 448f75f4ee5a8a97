using System;
using System.CodeDom;

namespace EASYBUSCommands
{
    public static class GerätespezifischeCodes
    {
        #region EASYLog80L

        /// <summary>
        /// Definition von registerspezifischen Codes, die
        /// sich auf das Gerät beziehen.
        /// Hier werden Adressen geführt, die nur von diesem Gerät
        /// verwendet werden
        /// OBACHT: diese Adressen können auf anderen Steckkarten / Geräten anders
        /// verwendet werden. Obacht beim Adressieren
        /// </summary>
        public enum EASYLog80CL
        {
            OffsetSchreiben = 0x0100, // in Verbindung mit Registeradresse = Adressenadditition für TX
            // Registern
            KonfigurationsWort          = 0x0000
        }
        #endregion

        #region EASYLog2000

        /// <summary>
        /// Definition von registerspezifischen Codes, die
        /// sich auf das Gerät EB2000 beziehen.
        /// Hier werden Adressen geführt, die nur von diesem Gerät
        /// verwendet werden
        /// OBACHT: diese Adressen können auf anderen Steckkarten / Geräten anders
        /// verwendet werden. Obacht beim Adressieren
        /// </summary>
        public enum EB2000
        {
            OffsetSchreiben     = 0x0100,   // in Verbindung mit Registeradresse = Adressenadditition für TX
            // Registern
            KonfigurationsWort  = 0x0001,
            ZyklischeAnzeige    = 0x000A
        }

        #endregion

        #region EASYBus3000

        /// <summary>
        /// Definition von registerspezifischen Codes, die
        /// sich auf das Gerät EB3000 beziehen.
        /// Hier werden Adressen geführt, die nur von diesem Gerät
        /// verwendet werden
        /// OBACHT: diese Adressen können auf anderen Steckkarten / Geräten anders
        ///         verwendet werden. Obacht beim Adressieren
        /// </summary>
        public enum EB3000
        {
            OffsetSchreiben                         = 0x010000, // in Verbindung mit Registeradresse = Adressenadditition für TX-Registern

            KanalSensorAdresseLesen                 = 0x001000,
            KanalSensorAdresseSetzen                = 0x011000,

            KanalEinheitenLEDsLesen                 = 0x001100,
            KanalEinheitenLEDsSetzen                = 0x011100,

            KanalAnzeigeDauerLesen                  = 0x001200,
            KanalAnzeigeDauerSetzen                 = 0x011200,

            KanalTimeoutLesen                       = 0x001300,
            KanalTimeoutSetzen                      = 0x011300,

            KanalHilfsAnzeigeLesen                  = 0x001400,
            KanalHilfsAnzeigeSetzen                 = 0x011400,

            KanalStatusLesen                        = 0x001800,
            KanalStatusSetzen                       = 0x011800,

            KanalIDNummerLowLesen                   = 0x001900,
            KanalIDNummerLowSetzen                  = 0x011900,

            KanalIDNummerHighLesen                  = 0x002000,
            KanalIDNummerHighSetzen                 = 0x012000,

            RepeaterAdresseLesen                    = 0x002400,
            RepeaterAdresseSetzen                   = 0x012400,

            SchaltAusgangKanalzuordnungLesen        = 0x003000,
            SchaltAusgangKanalzuordnungSetzen       = 0x013000,

            VirtuelleKanalFunktionLesen             = 0x005000,
            VirtuelleKanalGruppeLesen               = 0x005100,
            VirtuelleKanalVersionLesen              = 0x005200,
            VirtuelleKanalCodierungLesen            = 0x005300,
            VirtuelleKanalParameterLesen            = 0x005400,
            VirtuelleKanalZulässigeCodierungLesen   = 0x005500,

            VirtuelleKanalLöschenFreigeben          = 0x015600,
            VirtuelleKanalLöschen                   = 0x015700,
            VirtuelleKanalNextWordProgrammieren     = 0x015800,
            VirtuelleKanalFreigabeProgrammieren     = 0x015900,
            VirtuelleKanalLöschenKennung            = 0x055AA
        }

        #endregion

        #region EBHT

        /// <summary>
        /// Definition von registerspezifischen Codes, die
        /// sich auf das Gerät EBHT beziehen.
        /// Hier werden Adressen geführt, die nur von diesem Gerät
        /// verwendet werden
        /// OBACHT: diese Adressen können auf anderen Steckkarten / Geräten anders
        ///         verwendet werden. Obacht beim Adressieren
        /// </summary>
        public enum EBHT
        {
            OffsetSchreiben = 0x0100,   // in Verbindung mit Registeradresse = Adressenadditition für TX
            // Registern

            Anzeige1Einheit = 0,
            Anzeige2Einheit,
            Anzeige1Messart,    
            Anzeige2Messart,
            Out0High,
            Out0Low,
            Out1High,
            Out1Low,
            KorrekturOffsetKanal1,
            KorrekturOffsetKanal2,
            KorrekturScaleKanal1,
            KorrekturScaleKanal2,
            AdresseKanal1,
            AdresseKanal2,
            Altitude,
            KanalSteuerung
        }

        #endregion

        #region GIA20EB

        /// <summary>
        /// Definition von registerspezifischen Codes, die
        /// sich auf das Gerät GIA20EB beziehen.
        /// Hier werden Adressen geführt, die nur von diesem Gerät
        /// verwendet werden
        /// OBACHT: diese Adressen können auf anderen Steckkarten / Geräten anders
        /// verwendet werden. Obacht beim Adressieren
        /// </summary>
        public enum GIA20EB
        {
            OffsetSchreiben = 0x0100, // in Verbindung mit Registeradresse = Adressenadditition für TX
            // Registern
            Input	= 0,
            Sensor	= 1,
            DisplayUnit = 2,
            InLow	= 3,
            InHigh = 4,
            DecimalPointPosition = 5,
            DisplayLow = 6,
            DisplayHigh = 7,
            Limit = 8,
            Filter = 9,
            Prescaler = 10,
            Output = 11,
            Offset = 13,
            Scale	= 14,
            Out1On = 15,
            Out1Off	= 16,
            Out1Delay = 17,
            Out1Mode = 18,
            Out1PreferredOutputPosition = 19,
            Out2On = 20,
            Out2Off = 21,
            Out2Delay = 22,
            Out2Mode = 23,
            Out2PreferredOutputPosition = 24,
            UserDatenSpeichern = 0x7A,
            EingangsTabellenWertStart = 0x82,
            AusgangsTabellenWert = 0x83,
            EingangsTabellenWertEnde = 0xBC,
            AusgangsTabellenWertEnde = 0xBD,
            TabelleAktivieren = 0xBE,
            TabelleLöschen = 0xF0
        }

        #endregion

        /// <summary>
        /// Enumerationen, die spezifische Gerätecodes darstellen
        /// </summary>
        #region GIR2002 (EB200AI)

        public static class GIR2002
        {
            public enum AllVersions
            {
                OffsetSchreiben = 0x0100, // in Verbindung mit Registeradresse = Adressenadditition für TX
                
                Input = 0,
                Sensor = 1,
                DisplayUnit = 2,
                InLow = 3,
                InHigh = 4,
                Limit = 8,
                Filter = 9,
                Prescaler = 10,
                Output = 11,
                Out1On = 15,
                Out1Off = 16,
                Out1Delay = 17,
                Out1Konfiguration = 18,
                Out1PreferredOutputPosition = 19,
                Out2On = 20,
                Out2Off = 21,
                Out2Delay = 22,
                Out2Konfiguration = 23,
                Out2PreferredOutputPosition = 24,
                AlarmDelay = 27,
                AlarmKonfiguration = 28,
                SP1Low = 30,
                SP1High = 31,
                SP2Low = 32,
                SP2High = 33,
                UserDatenKonfiguration = 35
            }

            #region ab Version 1.0

            public enum AbVersion1_0
            {
                DisplayDecimalPointPosition = 5,
            }

            #endregion

            #region Version 1.0 .. 1.2 (EB200AI)

            public enum Version1_3
            {
                DisplayDecimalPointPosition = 5,
                DALow = 12,
                DAHig = 13,
                DAVorzugslage = 14,
            }

            #endregion

            #region Version 1.4

            public enum Version1_4
            {
                DisplayDecimalPointPosition = 5,
                DALow = 12,
                DAHig = 13,
                DAVorzugslage = 14,
                DAOut = 25,
                DAFilter = 26,
            }

            #endregion 

            #region Version 1.6 (ForRelais)

            public enum Version1_6
            {
                DisplayDecimalPointPosition = 5,
                DALow = 12,
                DAHig = 13,
                DAVorzugslage = 14,
            }

            #endregion 

            #region Version 2.3

            public enum Version2_3
            {
                DALow = 12,
                DAHig = 13,
                DAVorzugslage = 14,
                Out1IntegralZeit = 15,
                Out1VorhalteZeit = 16,
                Out1ZyklusZeit = 17,
                Out1Regelart = 19,
                Out1Hysterese = 21,
                Out1Threshold = 22,
                Out1Laufzeit = 24,
                DAOut = 25,
                DAFilter = 26,
                WerksdatenKonfiguration1 = 38,
                WerksdatenKonfiguration2 = 39,
                SensorWert1 = 40,
                SensorWert2 = 41,
                NormWert1 = 42,

            }
            #endregion

            #region allgemeine Einstellposibilitäten auf den Eingangskarten

            /// <summary>
            /// Mögliche Einstellungen. Felder die hier nicht angegeben sind,
            /// sind intern berechnet oder gerätespezifisch (Kanal 1)
            /// </summary>
            /// 
            public static class Einstellungen
            {
                #region allgemeine Art der Ausgangskonfiguration
                /// <summary>
                /// Ausgang 1 und Ausgang 2 am Gerät.
                /// </summary>
                public enum AusgangsArt
                {
                    Ausgang_Kein = 0,               // kein Ausgang vorhanden
                    Ausgang_2_Punkt = 1,            // für 2 -Punkt-Funktion bei Relaiskarten
                    Ausgang_3_Punkt = 2,            // für 3-Punkt-Funktion bei Relaiskarten
                    Ausgang_2_Punkt_MitAlarm = 3,   //für 2-Punkt-Funktion bei Ausgang 1 und Alarmrelais bei Ausgang 2
                    Alarm_Gemeinsam = 4,            // Beim EB500 o.ä. wird mit dieser Einstellung ein gemeinsamer Alarm signalisiert
                    // erscheint im DataSheet nicht mehr
                    Alarm_Gemeinsam_NurEinRelais = 2,// bei EBE3 o.ä.
                    Alarm_Getrennt = 5,             // bei z.B. einem EB500

                }
                #endregion

                #region Ausgangssignale

                public enum Input
                {
                    Spannung = 0,
                    Strom = 1,
                    Widerstand = 2,
                    Thermoelement = 3,
                    Frequenz = 4,
                    Drehzahl = 5,
                    ZählerAufwärts = 6,
                    ZählerAbwärts = 7,
                    Schnittstelle = 8
                }

                /// <summary>
                /// Für die Eingangskarten EB212AI, CVS5120. DAD130 belegen die Allgemeingültigen
                /// Register wie gewohnt
                /// </summary>
                public enum Sens 
                {
                    Spannung_0_10_V = 0,
                    Spannung_0_2_V = 1,
                    Spannung_0_1_V = 2,
                    Spannung_0_50_mV = 3,
                    Strom_4_20_mA = 0,
                    Strom_0_20_mA = 1,
                    Pt100 = 0,
                    Pt1000 = 1,
                    TypK = 0,
                    TypS = 1,
                    TypN = 2,
                    TypJ = 3,
                    TypT = 4,
                    TTL = 0,
                    NPN = 1,
                    PNP = 2,
                }
                #endregion

                #region Ausgangsspezifische Einstellungen
                /// <summary>
                /// Die Alarmabschlatung im Ausschaltpfad bewirkt, dass der eventuell vorhandene
                /// AlarmDelay erst nach dem Ausschalten als Ausschalteverzögerung wirksam wird
                /// Die Alarmabschaltung im Einschaltpfad bewirkt im Gegensatz, dass der
                /// Alarmdelay schon vor dem Einschalten als Einschalteverzögerung wirksam wird.
                /// DIe Einschaltung bleibt aber trotzdem von der Hysterese abhängig.
                /// Sonderfall: Im two-Setpoint-Mode wird der Ausgang0 niemals abgeschaltet, auch
                /// wenn im Eingangspfad kein Messwert am Ausgang anliegt (*?)
                /// </summary>
                public enum FilterOderFlanke
                {
                    Positiv = 0,
                    Negativ = 1
                }

                public enum Limit
                {
                    Off = 0,
                    OnError = 1,
                    OnRange = 2,
                }

                /// <summary>
                /// Ausgangs-Modus (voreingestellt ist 
                /// NPN 10..33V 5mA und PNP 2,9V 5 mA)
                /// </summary>
                public enum AusgangsMode
                {
                    NPN = 0,
                    PNP = 1,
                    PushPull = 2
                }

                /// <summary>
                /// Für den Standardeinsatz am GIR2002 ist diese Einstellung wirkungslos. Bei Elektronikkarten,
                /// die innerhalb des Lansatro-Systems und nur über den Bus angesteuert werden, ist
                /// diese Einstellung wirksam, und gibt vor, wie das Gerät arbeiten soll, wenn das
                /// dazugehörige Bus-Gerät ausfällt.
                /// </summary>
                public enum AusgangsVorzugslage {
                    Aus = 0,    // Ausgang schaltet sich aus
                    An = 1      //     Ausgang schaltet sich an
                }
                #endregion Ausgangsspezifische Einstellungen
            }
            #endregion

            #region Konfigurations-Einstellungen
            /// <summary>
            /// Konfigurationsparameter, die im GIR2002 als Register hinterlegt sind.
            /// Die Register lassen sich individuell über Programmierung einzeln nach
            /// Anspruch ein und ausschalten (OR-UND-Verknüpfung macht programmiertechnisch
            /// in der App bei dieser Gerätegröße keinen Sinn
            /// </summary>

            public static class Konfigurationen
            {
                public enum Output
                {
                    EinstellungenNichtVeränderbar = 0,
                    SchaltpunktUndHysterese = 1,
                    SollwertEinstellungenBegrenzt = 2,
                    NurSchaltpunktAnzeigen = 4,
                    PIDRegler = 8,
                    StetigAusgang = 16
                }

                public enum Alarm
                {
                    EinstellungenNichtVeränderbar = 0,
                    Speichernd = 1,
                    Quittierbar = 2,
                    RelativZuSollwert = 4,
                    AusgangNichtInvertiert = 8,
                    BeiNeustartUnterdrückt = 16,
                    VerzögerungNichtAufsummierend = 32
                }

                public enum User
                {
                    RelaisVertauschen = 0,
                    TaraFunktion = 1,
                    TaraFunktionSpeichernd = 2,
                    VersorgungMit60Hz = 4,
                    KonfigurationMitTastenFreischaltenFürAusgang = 8,
                    KonfigurationMitTastenFreischaltenFürEingang = 16,
                    KonfigurationMitTastenFreischaltenFürOffsetUndScale = 32,
                    KonfigurationMitTastenFreischaltenFürAnalogAusgang = 64,
                }

                public enum Werksdaten1
                {
                    Versorgung_DC = 0,
                    Versorgung_AC = 1,
                    AnalogausgangVorhanden = 2,
                    AuswahlGesperrt_Input = 4,
                    AuswahlGesperrt_Sens = 8,
                    NurEinRelaisVorhanden = 16,
                    EingangNichtVorhanden_Spannung = 32,
                    EingangNichtVorhanden_Strom = 64,
                    EingangNichtVorhanden_Widerstand = 128,
                    EingangNichtVorhanden_Thermoelement = 256,
                    EingangNichtVorhanden_Frequenz = 512,
                    EingangNichtVorhanden_Schnittstelle = 1024,
                    RS485Schnittstelle = 2048, /* im Gerät ist RS-485-Schnittstelle, statt RS-232 Standard */
                    SignalNichtVorhanden_Spannung_0_2V = 4096, 
                    SignalNichtVorhanden_Spannung_0_50_mV = 8192, 
                    AnalogAusgangSpannung = 16384, /* Analogausgang von 0 - 10 V */
                }
                public enum Werksdaten2
                {
                    SignalNichtVorhanden_Drehzahl = 0,
                    SignalNichtVorhanden_Zähler = 1,
                    EingangNichtVorhanden__Spannung_0_1V = 2,
                    SignalNichtVorhanden_Durchfluss_Puls = 4,
                    SignalNichtVorhanden_Durchfluss_Cal = 8,
                    ErweiterteRegelfunktion = 16, 
                }
            }
            #endregion
        }
        #endregion

        #region BELVIVAN HandMessgeräte

        public static class BELVIVAN_Handmessgeräte
        {
            #region GALRERIO32XX

            public static class GALRERIO32XX
            {
                public enum Version2_5
                {
                    Kanal1Offset    = 0x0C,
                    Kanal2Offset    = 0x0D,
                    Scale           = 0x0E,
                    AlarmMode       = 0x48,
                    AlarmInput      = 0x49,
                    AlarmMin        = 0x4A,
                    AlarmMax        = 0x4B         
                }
            }

            #endregion
        }

        #endregion
    }
}
