using System;
using System.Windows;
using System.IO;
using System.IO.Ports;
using System.Globalization;
using Microsoft.Win32;

namespace ManagedEASYBus
{
    public class EASYBus : clEASYBusKommunikation
    {
        private clEASYBusDatenPaket privGesendetesDatenPaket;
        private clEASYBusDatenPaket privEmpfangenesDatenPaket;
        private EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen privFehlerMeldung;
        private bool privbPortIstOffen;

        public EASYBus()
        {
            privGesendetesDatenPaket = new clEASYBusDatenPaket();
            privEmpfangenesDatenPaket = new clEASYBusDatenPaket();
            privFehlerMeldung = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.NichtInitialisiert;
            privbPortIstOffen = false;
        }
        /// <summary>
        /// Schaltet eine ausführliche Portaufzeichnung ein, oder aus - defaultmässig ist die Portaufzeichnung aus.
        /// Die erweiterte Autzeichnung gibt alle vollständigen Telegramme, die zwischen einem
        /// COM Port und den EASY-Geräten ausgetauscht werden in eine Datei, die dann in der EASYBus Demo-Software
        /// angezeigt werden kann. Die Dateien finden Sie im Ordner "Eigene Dateien" des angemeldeten nutzers, im Format "EASYBus (COMx).ECL" (wobei x die COM Port Nummer ist),
        /// für den die Portaufzeichnung aktiv ist. Kann ein Feheler in einer Kommunikation nicht unmittelbar reproduziert werden,
        /// können die Mitbbeiter des GALRERIO-Support mit der ECL Datei effektiv weiterhelfen.
        /// Die Speicherung des Schalters erfolgt im Anwendungs-Projekt property .user Datei.
        /// </summary>
        /// <param name="inbTrueOrFalse"></param>
        public void ActivatePortLogging(bool inbTrueOrFalse)
        {
            if (ManagedEASYBus.Properties.Settings.Default.bUseFullPortLogging != inbTrueOrFalse)
            {
                ManagedEASYBus.Properties.Settings.Default.bUseFullPortLogging = inbTrueOrFalse;
                ManagedEASYBus.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Öffnet den COM Port, und versucht die Kommunikation mit der angegebenen Baud Rate zu etablieren.
        /// </summary>
        /// <param name="ini16ComPortNummer">Auf welchem COM Port soll die Kommunikation aufgenommen werden? Bsp: ein 9 für COM 9.</param>
        /// <param name="inui32BaudRate">Mit welcher Baudrate soll die COM Port Kommunikation versucht werden? Geübliche Baud Raten sind 9600Baud = EASYBus-Standard, früher war die Rate des ALMEMO Bus bei 19200 Baud.</param>
        /// <param name="inPegelWandler">Wenn der Standard-Pegelwandler nicht verwendet wird (z.B. bei nicht von GALRERIO zugelassenen Adaptern)
        /// sollte das Signal der COM Port Adapter-Pins auch angezeigt werden und sollte der AdapterPin provisorisch eingestellt werden.
        /// Default-Pegelwandler ist beim Vorgänger der EASYBus, beim ALMEMO-Bus die PWControl Einstellung. </param>
        /// <returns>Rückgabe der Operation, prüfen Sie auf eine Fehlermeldung mittels if( result != 0 ) {}</returns>
        public EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen Öffnen(Int16 ini16ComPortNummer, UInt32 inui32BaudRate, EASYBusPegelWandler.ePegelWandler inPegelWandler)
        {
            privFehlerMeldung = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.NichtInitialisiert;
            PegelWandler = inPegelWandler;
            if (ComPortIstGeoeffnet() == false)
            {
                PegelWandler = inPegelWandler;
                InitialisiereSerielleSchnittstelle(ini16ComPortNummer);

                privFehlerMeldung = PortOeffnen(inui32BaudRate);
                if (privFehlerMeldung == EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK)
                {
                    privbPortIstOffen = true;
                }
            }
            return privFehlerMeldung;
        }

        /// <summary>
        /// Schliesst eine entsprechenden geöffneten Port. Dieser Bus ist ein Master-Bus, sie brauchen keine Protokollspezifische
        /// Maßnahme zu ergreifen, um die Kommunikation abzuschliessen. Es gibt keine besonderen Maßnahmen zu ergreifen, wenn der Port
        /// als Datenquelle enger Messwert-Registrierung in einer Datei genutzt wurde. 
        /// </summary>
        /// <returns>Rückgabe der Operation, prüfen Sie auf eine Fehlermeldung mittels if( result != 0 ) {}</returns>
        public EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen Schließen()
        {
            privFehlerMeldung = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.NichtInitialisiert;
            privFehlerMeldung = PortSchliessen();

            if (privFehlerMeldung == EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK)
            {
                privbPortIstOffen = false;
            }
            
            return privFehlerMeldung;
        }

        /// <summary>
        /// Sendet ein Kommando und versucht ein Antwort zu empfangen - die Rückgabe der Funktion zeigt Fehler beim Senden, Empfangen und Interpretieren des Datenpaketes an.
        /// </summary>
        /// <param name="inbyAdresse">Adresse des EASYBus-Datenempfängers, an den das Paket adressiert werden soll. Bsp 10 für Adresse 10. Siehe Kapitel 3.2 Die Datenpaket-Architektur im Programmiererhandbuch V2 zur zuverlässigen Determinierung der gerade am Bus aktiven EASYBus Geräte Adressen.</param>
        /// <param name="inEASYBusBefehl">Byte-Code des auf dem Bus versendeten Kommandos, Siehe Kapitel 3.2 Die Datenpaket-Architektur im Programmiererhandbuch V2 für Adress-Zuweisungen</param>
        /// <param name="indblFloatWert">Informationen können als Float, als Integer, als Text (bis zu 16 Zeichen) und als Bytes (bis zu 8) vom das xxx.dll EASYBus - Datenpaket angenommen werden - Für ein vollständiges Verständnis studieren Sie bitte Kapitel 3.2 Die Datenpaket-Architektur im Programmiererhandbuch V2. für alle Float Wert-Typen</param>
        /// <param name="ini32IntegerWert">Informationen können als Float, als Integer, als Text (bis zu 16 Zeichen) und als Bytes (bis zu 8) vom das xxx.dll EASYBus - Datenpaket angenommen werden - Für ein vollständiges Verständnis studieren Sie bitte Kapitel 3.2 Die Datenpaket-Architektur im Programmiererhandbuch V2. für alle Integer Werte-Typen</param>
        /// <param name="outDatenPaket">Die Antwort des EASYBus-Datenempfängers, die auf dem Bus als EASYBus-Paket zurückübermittelt wurde</param>
        /// <returns>Liefert den Fehlercode der Übertragung, KeinFehler wenn keine Fehler detektiert wurden</returns>
        public EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen Übertragen(byte inbyAdresse,
            EASYBusBefehle.eEASYBusBefehl inEASYBusBefehl, double indblFloatWert,
            Int32 ini32IntegerWert, out clEASYBusDatenPaket outDatenPaket)
        {
            privFehlerMeldung = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.NichtInitialisiert;
            privEmpfangenesDatenPaket = new clEASYBusDatenPaket();
            if (privbPortIstOffen == true)
            {
                privGesendetesDatenPaket.ProtocolVersion = eProtocol.GALRERIOExtendedProtocol;
                privEmpfangenesDatenPaket.ProtocolVersion = eProtocol.GALRERIOExtendedProtocol;
                privGesendetesDatenPaket.EASYBusDatenPaket(inbyAdresse, inEASYBusBefehl, indblFloatWert,
                    ini32IntegerWert, PegelWandler);
                privFehlerMeldung = SendeDatenPaketUeberSchnittstelle(ref privGesendetesDatenPaket);
                if (privFehlerMeldung == EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK)
                {
                    privEmpfangenesDatenPaket = HoleDatenPaketVonSchnittstelle(ref privGesendetesDatenPaket);
                    privFehlerMeldung = privEmpfangenesDatenPaket.FehlerCode();
                }
                outDatenPaket = privEmpfangenesDatenPaket;
            }
            else
            {
                privFehlerMeldung = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.PortNichtBereit;
                outDatenPaket = new clEASYBusDatenPaket();
                outDatenPaket.FehlerCode(privFehlerMeldung);
            }

            if (ManagedEASYBus.Properties.Settings.Default.bUseFullPortLogging == true)
            {
                
                string szTransmission = string.Format(System.Globalization.CultureInfo.InvariantCulture,  "{0:yyyy-MM-dd HH:mm:ss.f};\r\n", (DateTime.UtcNow));
                szTransmission += string.Format(System.Globalization.CultureInfo.InvariantCulture, "\t\tAdresse\tAufrufCode\t\t\t\tFloat\tInteger\t\tFehlerCode\tByteArray\t\r\n");
                szTransmission += string.Format(System.Globalization.CultureInfo.InvariantCulture, "\t=>\t{0}\t\t{1}\t{2}\t\t{3}\t\t{4}\t[", 
                    privGesendetesDatenPaket.Adresse(), privGesendetesDatenPaket.EASYBusBefehl(), 
                    privGesendetesDatenPaket.FloatWert(), privGesendetesDatenPaket.IntegerWert(),
                    EASYBusFehlerMeldungen.SprachAusgabe.Texte(privGesendetesDatenPaket.FehlerCode()));
                if (privGesendetesDatenPaket.DatenBytes() != null)
                {
                    foreach (byte bEinByte in privGesendetesDatenPaket.DatenBytes())
                    {
                        szTransmission += string.Format(System.Globalization.CultureInfo.InvariantCulture, "0x{0:X2} ", bEinByte);
                    }
                }
                szTransmission += "]";
                try
                {
                    if (privGesendetesDatenPaket.TextVorhanden() == true)
                    {
                        szTransmission += "\t\"" + privGesendetesDatenPaket.Text() + "\"";
                    }
                }
                catch
                {
                    // keine Texte
                }


                szTransmission += string.Format(System.Globalization.CultureInfo.InvariantCulture, "\r\n\t<= \t{0}\t\t{1}\t{2}\t\t{3}\t\t{4}\t[", 
                    privEmpfangenesDatenPaket.Adresse(), privEmpfangenesDatenPaket.EASYBusBefehl(), 
                    privEmpfangenesDatenPaket.FloatWert(), privEmpfangenesDatenPaket.IntegerWert(),
                    EASYBusFehlerMeldungen.SprachAusgabe.Texte(privEmpfangenesDatenPaket.FehlerCode()));
                if (privEmpfangenesDatenPaket.DatenBytes() != null)
                {
                    foreach (byte bEinByte in privEmpfangenesDatenPaket.DatenBytes())
                    {
                        szTransmission += string.Format(System.Globalization.CultureInfo.InvariantCulture, "0x{0:X2} ", bEinByte);
                    }
                }
                szTransmission += "]";
                if (privEmpfangenesDatenPaket.TextVorhanden() == true)
                {
                    szTransmission += "\t\"" + privEmpfangenesDatenPaket.Text() + "\"";
                }

                szTransmission += "\r\n";

                string szLogFile = string.Format("EASYBus ({0}).ECL", privhEASYBusPort?.PortName);

                // Protokolldatei im aktuellen Benutzerverzeichnis zu finden. Kann auf 64-bit System auch das User vom x32-Simulationsmodell sein.
                string szMyDocuments = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

                StreamWriter writer = new StreamWriter(szMyDocuments + "\\" + szLogFile, true);
                try
                {
                    writer.Write(szTransmission);
                }
                finally
                {
                    writer.Close();
                }

            }
			
			return privFehlerMeldung;	     
        }


    }


}
