using System;
using ManagedEASYBus.EASYBusFehlerMeldungen;

namespace ManagedEASYBus.EASYBusEigenschaften
{
    public abstract class  clEASYBusEigenschaften
    {
        #region C O N S T
        private string privstrSchnittstelle = "";

        private DateTime privdtLetzterSchreibZugriff = DateTime.UtcNow;
        #endregion

        #region A T T R I B U T E - Funktionen
        #region EASYBus Interne Werte
        /// <summary>
        /// Systemstatus.
        /// </summary>
        private clEASYBusIntegerWert SystemStatus = new clEASYBusIntegerWert();

        /// <summary>
        /// Programmkennung (Versionsstand).
        /// </summary>
        private clEASYBusIntegerWert ProgrammKennung = new clEASYBusIntegerWert();

        /// <summary>
        /// Seriennummer.
        /// </summary>
        private clEASYBusIntegerWert SerienNummer = new clEASYBusIntegerWert();

        /// <summary>
        /// Bezeichnern 0 und 1.
        /// </summary>
        private clEASYBusIntegerWert Bezeichner01 = new clEASYBusIntegerWert();

        /// <summary>
        /// Bezeichnern 2 und 3.
        /// </summary>
        private clEASYBusIntegerWert Bezeichner23 = new clEASYBusIntegerWert();

        /// <summary>
        /// Bezeichnern 4 und 5.
        /// </summary>
        private clEASYBusIntegerWert Bezeichner45 = new clEASYBusIntegerWert();

        /// <summary>
        /// Bezeichnern 6 und 7.
        /// </summary>
        private clEASYBusIntegerWert Bezeichner67 = new clEASYBusIntegerWert();

        /// <summary>
        /// Bezeichnern 8 und 9.
        /// </summary>
        private clEASYBusIntegerWert Bezeichner89 = new clEASYBusIntegerWert();

        /// <summary>
        /// Bezeichnern A und B.
        /// </summary>
        private clEASYBusIntegerWert BezeichnerAB = new clEASYBusIntegerWert();

        /// <summary>
        /// Bezeichnern C und D.
        /// </summary>
        private clEASYBusIntegerWert BezeichnerCD = new clEASYBusIntegerWert();

        /// <summary>
        /// Bezeichnern E und F.
        /// </summary>
        private clEASYBusIntegerWert BezeichnerEF = new clEASYBusIntegerWert();
        #endregion

        #region DisPlay-Anzeige
        /// <summary>
        /// Anzeige-Wert
        /// </summary>
        clEASYBusAnzeigeWert AnzeigeWert = new clEASYBusAnzeigeWert();

        /// <summary>
        /// Einheit des Anzeige-Werts.
        /// </summary>
        clEASYBusIntegerWert AnzeigeEinheit = new clEASYBusIntegerWert();

        /// <summary>
        /// Messart des Anzeige-Werts.
        /// </summary>
        clEASYBusIntegerWert AnzeigeMessArt = new clEASYBusIntegerWert();

        /// <summary>
        /// Minimal-Wert des Anzeige-Bereichs.
        /// </summary>
        clEASYBusAnzeigeWert AnzeigeWertMin = new clEASYBusAnzeigeWert();

        /// <summary>
        /// Maximal-Wert des Anzeige-Bereichs.
        /// </summary>
        clEASYBusAnzeigeWert AnzeigeWertMax = new clEASYBusAnzeigeWert();

        /// <summary>
        /// Offset-Wert.
        /// </summary>
        clEASYBusFloatWert Offset = new clEASYBusFloatWert();

        /// <summary>
        /// Steigungswert des Offset-Werts.
        /// </summary>
        clEASYBusFloatWert Scale = new clEASYBusFloatWert();

        /// <summary>
        /// Einheit des Mess-Bereichs.
        /// </summary>
        clEASYBusIntegerWert MessbereichEinheit = new clEASYBusIntegerWert();

        /// <summary>
        /// Messart des Mess-Bereichs.
        /// </summary>
        clEASYBusIntegerWert MessbereichMessArt = new clEASYBusIntegerWert();

        /// <summary>
        /// Minimal-Wert des Mess-Bereichs.
        /// </summary>
        clEASYBusAnzeigeWert MessbereichMin = new clEASYBusAnzeigeWert();

        /// <summary>
        /// Maximal-Wert des Mess-Bereichs.
        /// </summary>
        clEASYBusAnzeigeWert MessbereichMax = new clEASYBusAnzeigeWert();
        #endregion
        #endregion

        #region C / D E S T R U C T O R
        /// <summary>
        /// Parametrisierter Konstruktor der Basis-EASYBus-Eigenschaften-Klasse
        /// </summary>
        /// <param name="instrSchnittstelle">Schnittstelle am Computer, an der das Gerät angeklemmt ist.</param>
        public clEASYBusEigenschaften(string instrSchnittstelle)
        {
            privstrSchnittstelle = instrSchnittstelle;

            privdtLetzterSchreibZugriff = DateTime.UtcNow;
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Leseschnittstelle an diesem Rechner
        /// </summary>
        public string Schnittstelle { get { return privstrSchnittstelle; } }

        /// <summary>
        /// Zeitpunkt (UTC) des letzten Schreibzugriffs.
        /// </summary>
        public DateTime LetzterSchreibZugriff 
        { 
            get { return privdtLetzterSchreibZugriff; }

            set { privdtLetzterSchreibZugriff = DateTime.UtcNow; }
        }
        #endregion

        #region Funktionen der Basisklasse
        /// <summary>
        /// Setzt alle Bereichswerte auf den nicht initialisierten Zustand.
        /// </summary>
        public void BereicheInitialisieren()
        {
            AnzeigeWert.WertSetzen(eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode, 100000022, 0);
            AnzeigeEinheit.WertSetzen(eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode, 100000022);
            AnzeigeMessArt.WertSetzen(eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode, 100000022);
            AnzeigeWertMin.WertSetzen(eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode, 100000022, 0);
            AnzeigeWertMax.WertSetzen(eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode, 100000022, 0);
            Scale.WertSetzen(eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode, 100000022);
            Offset.WertSetzen(eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode, 100000022);
            MessbereichEinheit.WertSetzen(eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode, 100000022);
            MessbereichMessArt.WertSetzen(eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode, 100000022);
            MessbereichMin.WertSetzen(eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode, 100000022, 0);
            MessbereichMax.WertSetzen(eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode, 100000022, 0);
        }

        /// <summary>
        /// Systemstatus setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="ini32IntegerWert">neuer Wert für Systemstatus.</param>
        public void SystemStatusSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, int ini32IntegerWert)
        {
            SystemStatus.WertSetzen(inFehlerMeldung, ini32IntegerWert);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// Systemstatus lesen.
        /// </summary>
        /// <param name="outi32IntegerWert">aktueller Wert für Systemstatus.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen SystemStatusLesen(out int outi32IntegerWert)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;

            SystemStatus.WertLesen(out enuFehlerMeldung, out outi32IntegerWert);

            return enuFehlerMeldung;
        }

        /// <summary>
        /// Programmkennung setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="ini32IntegerWert">neuer Wert für Programmkennung.</param>
        public void ProgrammKennungSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, int ini32IntegerWert)
        {
            ProgrammKennung.WertSetzen(inFehlerMeldung, ini32IntegerWert);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// Programmkennung lesen.
        /// </summary>
        /// <param name="outi32IntegerWert">aktueller Wert für Programmkennung.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen ProgrammKennungLesen(out int outi32IntegerWert)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;

            ProgrammKennung.WertLesen(out enuFehlerMeldung, out outi32IntegerWert);

            return enuFehlerMeldung;
        }

        /// <summary>
        /// Programmkennung lesen.
        /// </summary>
        /// <param name="outi16GeräteTypenKennung">aktueller Wert für Programmkennung.</param>
        /// <param name="outdblVersion">Wert für Versionsstand.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen ProgrammKennungLesen(out System.Int16 outi16GeräteTypenKennung, out double outdblVersion)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            int i32Version = 0;

            outdblVersion = 0;
            outi16GeräteTypenKennung = 0;

            ProgrammKennung.WertLesen(out enuFehlerMeldung, out i32Version);

            if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
            {
                outi16GeräteTypenKennung = (Int16)(i32Version & 0xFF);
                outdblVersion = outi16GeräteTypenKennung / 10.0;
                outi16GeräteTypenKennung = (Int16)(i32Version >> 16);

            }

            return enuFehlerMeldung;
        }

        /// <summary>
        /// Serien-Nummer setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="in32SerienNummer">die Seriennummer des Gerätes.</param>
        public void SerienNummerSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, int in32SerienNummer)
        {
            SerienNummer.WertSetzen(inFehlerMeldung, in32SerienNummer);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// Serien-Nummer lesen.
        /// </summary>
        /// <param name="outi32SerienNummer">die Seriennummer des Gerätes.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen SerienNummerLesen(out int outi32SerienNummer)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            outi32SerienNummer = 0;

            SerienNummer.WertLesen(out enuFehlerMeldung, out outi32SerienNummer);

            return enuFehlerMeldung;
        }

        /// <summary>
        /// Bezeichner01 setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="ini32IntegerWert">neuer Wert für Bezeichner01.</param>
        public void Bezeichner01Setzen(eEASYBusFehlerMeldungen inFehlerMeldung, int ini32IntegerWert)
        {
            Bezeichner01.WertSetzen(inFehlerMeldung, ini32IntegerWert);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// Bezeichner01 lesen.
        /// </summary>
        /// <param name="outstrBezeichner01">aktueller Wert für Bezeichner01.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen Bezeichner01Lesen(out string outstrBezeichner01)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            int iWert = 0x00;

            outstrBezeichner01 = "";

            Bezeichner01.WertLesen(out enuFehlerMeldung, out iWert);

            if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
            {
                outstrBezeichner01 = string.Format("{0}{1}", char.ToString((char)(iWert & 0xFF)), (char)(iWert >> 8 & 0xFF));
            }

            return enuFehlerMeldung;
        }

        /// <summary>
        /// Bezeichner23 setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="ini32IntegerWert">neuer Wert für Bezeichner23.</param>
        public void Bezeichner23Setzen(eEASYBusFehlerMeldungen inFehlerMeldung, int ini32IntegerWert)
        {
            Bezeichner23.WertSetzen(inFehlerMeldung, ini32IntegerWert);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// Bezeichner23 lesen.
        /// </summary>
        /// <param name="outstrBezeichner23">aktueller Wert für Bezeichner23.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen Bezeichner23Lesen(out string outstrBezeichner23)
        {
            int iWert = 0x00;
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;

            outstrBezeichner23 = "";

            Bezeichner23.WertLesen(out enuFehlerMeldung, out iWert);

            if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
            {
                outstrBezeichner23 = string.Format("{0}{1}", char.ToString((char)(iWert & 0xFF)), (char)(iWert >> 8 & 0xFF));
            }

            return enuFehlerMeldung;
        }

        /// <summary>
        /// Bezeichner45 setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="ini32IntegerWert">neuer Wert für Bezeichner45.</param>
        public void Bezeichner45Setzen(eEASYBusFehlerMeldungen inFehlerMeldung, int ini32IntegerWert)
        {
            Bezeichner45.WertSetzen(inFehlerMeldung, ini32IntegerWert);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// Bezeichner45 lesen.
        /// </summary>
        /// <param name="outstrBezeichner45">aktueller Wert für Bezeichner45.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen Bezeichner45Lesen(out string outstrBezeichner45)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            int iWert = 0x00;

            outstrBezeichner45 = "";

            Bezeichner45.WertLesen(out enuFehlerMeldung, out iWert);

            if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
            {
                outstrBezeichner45 = string.Format("{0}{1}", char.ToString((char)(iWert & 0xFF)), (char)(iWert >> 8 & 0xFF));
            }

            return enuFehlerMeldung;
        }

        /// <summary>
        /// Bezeichner67 setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="ini32IntegerWert">neuer Wert für Bezeichner67.</param>
        public void Bezeichner67Setzen(eEASYBusFehlerMeldungen inFehlerMeldung, int ini32IntegerWert)
        {
            Bezeichner67.WertSetzen(inFehlerMeldung, ini32IntegerWert);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// Bezeichner67 lesen.
        /// </summary>
        /// <param name="outstrBezeichner67">aktueller Wert für Bezeichner67.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen Bezeichner67Lesen(out string outstrBezeichner67)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            int iWert = 0x00;

            outstrBezeichner67 = "";

            Bezeichner67.WertLesen(out enuFehlerMeldung, out iWert);

            if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
            {
                outstrBezeichner67 = string.Format("{0}{1}", char.ToString((char)(iWert & 0xFF)), (char)(iWert >> 8 & 0xFF));
            }

            return enuFehlerMeldung;
        }

        /// <summary>
        /// Bezeichner89 setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="ini32IntegerWert">neuer Wert für Bezeichner89.</param>
        public void Bezeichner89Setzen(eEASYBusFehlerMeldungen inFehlerMeldung, int ini32IntegerWert)
        {
            Bezeichner89.WertSetzen(inFehlerMeldung, ini32IntegerWert);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// Bezeichner89 lesen.
        /// </summary>
        /// <param name="outstrBezeichner89">aktueller Wert für Bezeichner89.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen Bezeichner89Lesen(out string outstrBezeichner89)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            int iWert = 0x00;

            outstrBezeichner89 = "";

            Bezeichner89.WertLesen(out enuFehlerMeldung, out iWert);

            if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
            {
                outstrBezeichner89 = string.Format("{0}{1}", char.ToString((char)(iWert & 0xFF)), (char)(iWert >> 8 & 0xFF));
            }

            return enuFehlerMeldung;
        }

        /// <summary>
        /// BezeichnerAB setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="ini32IntegerWert">neuer Wert für BezeichnerAB.</param>
        public void BezeichnerABSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, int ini32IntegerWert)
        {
            BezeichnerAB.WertSetzen(inFehlerMeldung, ini32IntegerWert);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// BezeichnerAB lesen.
        /// </summary>
        /// <param name="outstrBezeichnerAB">aktueller Wert für BezeichnerAB.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen BezeichnerABLesen(out string outstrBezeichnerAB)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            int iWert = 0x00;

            outstrBezeichnerAB = "";

            BezeichnerAB.WertLesen(out enuFehlerMeldung, out iWert);

            if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
            {
                outstrBezeichnerAB = string.Format("{0}{1}", char.ToString((char)(iWert & 0xFF)), (char)(iWert >> 8 & 0xFF));
            }

            return enuFehlerMeldung;
        }

        /// <summary>
        /// BezeichnerCD setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="ini32IntegerWert">neuer Wert für BezeichnerCD.</param>
        public void BezeichnerCDSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, int ini32IntegerWert)
        {
            BezeichnerCD.WertSetzen(inFehlerMeldung, ini32IntegerWert);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// BezeichnerCD lesen.
        /// </summary>
        /// <param name="outstrBezeichnerCD">aktueller Wert für BezeichnerCD.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen BezeichnerCDLesen(out string outstrBezeichnerCD)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            int iWert = 0x00;

            outstrBezeichnerCD = "";

            BezeichnerCD.WertLesen(out enuFehlerMeldung, out iWert);

            if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
            {
                outstrBezeichnerCD = string.Format("{0}{1}", char.ToString((char)(iWert & 0xFF)), (char)(iWert >> 8 & 0xFF));
            }

            return enuFehlerMeldung;
        }

        /// <summary>
        /// BezeichnerEF setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="ini32IntegerWert">neuer Wert für BezeichnerEF.</param>
        public void BezeichnerEFSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, int ini32IntegerWert)
        {
            BezeichnerEF.WertSetzen(inFehlerMeldung, ini32IntegerWert);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// BezeichnerEF lesen.
        /// </summary>
        /// <param name="outstrBezeichnerEF">aktueller Wert für BezeichnerEF.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen BezeichnerEFLesen(out string outstrBezeichnerEF)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            int iWert = 0x00;

            outstrBezeichnerEF = "";

            BezeichnerEF.WertLesen(out enuFehlerMeldung, out iWert);

            if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
            {
                outstrBezeichnerEF = string.Format("{0}{1}", char.ToString((char)(iWert & 0xFF)), (char)(iWert >> 8 & 0xFF));
            }

            return enuFehlerMeldung;
        }


        /// <summary>
        /// Bezeichner lesen.
        /// </summary>
        /// <param name="outstrBezeichner">liefert den aktuellen Wert aller Bezeichneter.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen BezeichnerLesen(out string outstrBezeichner)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.OK;
            string strBezeichner = "";

            outstrBezeichner = "";

            if (Bezeichner01Lesen(out strBezeichner) == eEASYBusFehlerMeldungen.OK)
            {
                outstrBezeichner += strBezeichner;
            }
            else
            {
                enuFehlerMeldung = Bezeichner01Lesen(out strBezeichner);

                outstrBezeichner += "  ";
            }

            if (Bezeichner23Lesen(out strBezeichner) == eEASYBusFehlerMeldungen.OK)
            {
                outstrBezeichner += strBezeichner;
            }
            else
            {
                enuFehlerMeldung = Bezeichner23Lesen(out strBezeichner);

                outstrBezeichner += "  ";
            }

            if (Bezeichner45Lesen(out strBezeichner) == eEASYBusFehlerMeldungen.OK)
            {
                outstrBezeichner += strBezeichner;
            }
            else
            {
                enuFehlerMeldung = Bezeichner45Lesen(out strBezeichner);

                outstrBezeichner += "  ";
            }

            if (Bezeichner67Lesen(out strBezeichner) == eEASYBusFehlerMeldungen.OK)
            {
                outstrBezeichner += strBezeichner;
            }
            else
            {
                enuFehlerMeldung = Bezeichner67Lesen(out strBezeichner);

                outstrBezeichner += "  ";
            }

            if (Bezeichner89Lesen(out strBezeichner) == eEASYBusFehlerMeldungen.OK)
            {
                outstrBezeichner += strBezeichner;
            }
            else
            {
                enuFehlerMeldung = Bezeichner89Lesen(out strBezeichner);

                outstrBezeichner += "  ";
            }

            if (BezeichnerABLesen(out strBezeichner) == eEASYBusFehlerMeldungen.OK)
            {
                outstrBezeichner += strBezeichner;
            }
            else
            {
                enuFehlerMeldung = BezeichnerABLesen(out strBezeichner);

                outstrBezeichner += "  ";
            }

            if (BezeichnerCDLesen(out strBezeichner) == eEASYBusFehlerMeldungen.OK)
            {
                outstrBezeichner += strBezeichner;
            }
            else
            {
                enuFehlerMeldung = BezeichnerCDLesen(out strBezeichner);

                outstrBezeichner += "  ";
            }

            if (BezeichnerEFLesen(out strBezeichner) == eEASYBusFehlerMeldungen.OK)
            {
                outstrBezeichner += strBezeichner;
            }
            else
            {
                enuFehlerMeldung = BezeichnerEFLesen(out strBezeichner);

                outstrBezeichner += "  ";
            }

            return enuFehlerMeldung;
        }

        #region D i s p l a y - F u n k t i o n e n
        /// <summary>
        /// AnzeigeWert setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="indblAnzeigeWert">Wert, der im Display angezeigt wird.</param>
        /// <param name="ini32DezimalPunktPosition">Dezimalpunkt-Position des Wertes, der im Display angezeigt wird.</param>
        public void AnzeigeWertSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, double indblAnzeigeWert, int ini32DezimalPunktPosition)
        {
            if (AnzeigeWert != null)
            {
                AnzeigeWert.WertSetzen(inFehlerMeldung, indblAnzeigeWert, ini32DezimalPunktPosition);
            }

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// AnzeigeWert lesen.
        /// </summary>
        /// <param name="outdblAnzeigeWert">aktueller Wert des Anzeige-Wertes.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen AnzeigeWertLesen(out double outdblAnzeigeWert)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;

            int i32AnzeigeDezimalpunktPosition = 0;

            AnzeigeWert.WertLesen(out enuFehlerMeldung, out outdblAnzeigeWert, out i32AnzeigeDezimalpunktPosition);

            return enuFehlerMeldung;
        }

        /// <summary>
        /// AnzeigeWert lesen.
        /// </summary>
        /// <param name="outdblAnzeigeWert">aktueller Wert des Anzeige-Wertes.</param>
        /// <param name="outi32DezimalPunktPosition">aktuelle Dezimalpunkt-Postion.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen AnzeigeWertLesen(out double outdblAnzeigeWert, out int outi32DezimalPunktPosition)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;

            AnzeigeWert.WertLesen(out enuFehlerMeldung, out outdblAnzeigeWert, out outi32DezimalPunktPosition);

            return enuFehlerMeldung;
        }

        /// <summary>
        /// Anzeige-Dezimalpunkt-Position lesen.
        /// </summary>
        /// <param name="outi32DezimalPunktPosition">liefert die Dezimalpunkt-Position der Anzeige.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen AnzeigeDezimalpunktPositon(out int outi32DezimalPunktPosition)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;

            double dblWert = 0;

            AnzeigeWert.WertLesen(out enuFehlerMeldung, out dblWert, out outi32DezimalPunktPosition);

            return enuFehlerMeldung;
        }

        /// <summary>
        /// Anzeige-Dezimalpunkt-Position lesen.
        /// </summary>
        /// <param name="outi16DezimalPunktPosition">liefert die Dezimalpunkt-Position der Anzeige.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen AnzeigeDezimalpunktPositon(out short outi16DezimalPunktPosition)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;

            double dblWert = 0;
            int i32AnzeigeDezimalpunktPosition;

            AnzeigeWert.WertLesen(out enuFehlerMeldung, out dblWert, out i32AnzeigeDezimalpunktPosition);

            outi16DezimalPunktPosition = (short)i32AnzeigeDezimalpunktPosition;

            return enuFehlerMeldung;
        }

        /// <summary>
        /// AnzeigeEinheit setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="ini32IntegerWert">die dazgehörende Einheit des angezeigten Wertes.</param>
        public void AnzeigeEinheitSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, int ini32IntegerWert)
        {
            AnzeigeEinheit.WertSetzen(inFehlerMeldung, ini32IntegerWert);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// AnzeigeEinheit lesen.
        /// </summary>
        /// <param name="outEinheit">die dazgehörende Einheit des angezeigten Wertes.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen AnzeigeEinheitLesen(out EASYBusEinheiten.eEASYBusEinheiten outEinheit)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            outEinheit = EASYBusEinheiten.eEASYBusEinheiten.Unbekannt;
            int i32EnumWert = 0;

            AnzeigeEinheit.WertLesen(out enuFehlerMeldung, out i32EnumWert);

            if (Enum.IsDefined(typeof(EASYBusEinheiten.eEASYBusEinheiten), i32EnumWert))
            {
                outEinheit = (EASYBusEinheiten.eEASYBusEinheiten)i32EnumWert;
            }

            return enuFehlerMeldung;
        }

        /// <summary>
        /// AnzeigeMessArt setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="ini32IntegerWert">die Messart des angezeigten Wertes.</param>
        public void AnzeigeMessArtSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, int ini32IntegerWert)
        {
            AnzeigeMessArt.WertSetzen(inFehlerMeldung, ini32IntegerWert);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// AnzeigeMessArt lesen.
        /// </summary>
        /// <param name="outMessArt">die Messart des angezeigten Wertes.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen AnzeigeMessArtLesen(out EASYBusMessArten.eEASYBusMessArten outMessArt)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            outMessArt = EASYBusMessArten.eEASYBusMessArten.Unbekannt;
            int i32EnumWert = 0;

            AnzeigeMessArt.WertLesen(out enuFehlerMeldung, out i32EnumWert);

            if (Enum.IsDefined(typeof(EASYBusMessArten.eEASYBusMessArten), i32EnumWert))
            {
                outMessArt = (EASYBusMessArten.eEASYBusMessArten)i32EnumWert;
            }

            return enuFehlerMeldung;
        }

        /// <summary>
        /// AnzeigeWertMin setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="indblFloatWert">der Minimal-Wert des Anzeige-Bereichs.</param>
        /// <param name="ini32DezimalPunktPosition">Dezimalpunktpostion des Minimal-Wertes.</param>
        public void AnzeigeWertMinSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, double indblFloatWert, int ini32DezimalPunktPosition)
        {
            AnzeigeWertMin.WertSetzen(inFehlerMeldung, indblFloatWert, ini32DezimalPunktPosition);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// AnzeigeWertMin lesen.
        /// </summary>
        /// <param name="outdblAnzeigeWertMin">liefert den Minimal-Wert des Anzeige-Bereichs.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen AnzeigeWertMinLesen(out double outdblAnzeigeWertMin)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            outdblAnzeigeWertMin = 0;
            int i32DezimalPunktPosition = 0;

            AnzeigeWertMin.WertLesen(out enuFehlerMeldung, out outdblAnzeigeWertMin, out i32DezimalPunktPosition);

            return enuFehlerMeldung;
        }

        /// <summary>
        /// AnzeigeWertMin lesen.
        /// </summary>
        /// <param name="outdblAnzeigeWertMin">liefert den Minimal-Wert des Anzeige-Bereichs.</param>
        /// <param name="outi32DezimalPunktPosition">liefert die Dezimalpunktpostion des Minimal-Wertes.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen AnzeigeWertMinLesen(out double outdblAnzeigeWertMin, out int outi32DezimalPunktPosition)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            outdblAnzeigeWertMin = 0;
            outi32DezimalPunktPosition = 0;

            AnzeigeWertMin.WertLesen(out enuFehlerMeldung, out outdblAnzeigeWertMin, out outi32DezimalPunktPosition);

            return enuFehlerMeldung;
        }

        /// <summary>
        /// AnzeigeWertMax setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="indblFloatWert">der Maximal-Wert des Anzeige-Bereichs.</param>
        /// <param name="ini32DezimalPunktPosition">Dezimalpunktpostion des Maximal-Wertes.</param>
        public void AnzeigeWertMaxSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, double indblFloatWert, int ini32DezimalPunktPosition)
        {
            AnzeigeWertMax.WertSetzen(inFehlerMeldung, indblFloatWert, ini32DezimalPunktPosition);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// AnzeigeWertMax lesen.
        /// </summary>
        /// <param name="outdblAnzeigeWertMax">liefert den Maximal-Wert des Anzeige-Bereichs.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen AnzeigeWertMaxLesen(out double outdblAnzeigeWertMax)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            outdblAnzeigeWertMax = 0;
            int i32DezimalPunktPosition = 0;

            AnzeigeWertMax.WertLesen(out enuFehlerMeldung, out outdblAnzeigeWertMax, out i32DezimalPunktPosition);

            return enuFehlerMeldung;
        }

        /// <summary>
        /// AnzeigeWertMax lesen.
        /// </summary>
        /// <param name="outdblAnzeigeWertMax">liefert den Maximal-Wert des Anzeige-Bereichs.</param>
        /// <param name="outi32DezimalPunktPositio">liefert die Dezimalpunktpostion des Maximal-Wertes.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen AnzeigeWertMaxLesen(out double outdblAnzeigeWertMax, out int outi32DezimalPunktPositio)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            outdblAnzeigeWertMax = 0;
            outi32DezimalPunktPositio = 0;

            AnzeigeWertMax.WertLesen(out enuFehlerMeldung, out outdblAnzeigeWertMax, out outi32DezimalPunktPositio);

            return enuFehlerMeldung;
        }

        /// <summary>
        /// Offset setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="indblFloatWert">Offset-Wert zur Berechnung des Anzeige-Werts aus dem gemessen Wert.</param>
        public void OffsetSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, double indblFloatWert)
        {
            Offset.WertSetzen(inFehlerMeldung, indblFloatWert);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// Offset lesen.
        /// </summary>
        /// <param name="outdblOffset">Offset-Wert zur Berechnung des Anzeige-Werts aus dem gemessen Wert.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen OffsetLesen(out double outdblOffset)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            outdblOffset = 0;

            Offset.WertLesen(out enuFehlerMeldung, out outdblOffset);

            return enuFehlerMeldung;
        }

        /// <summary>
        /// Scale setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="indblFloatWert">Steigungswert zur Berechnung des Anzeige-Werts aus dem gemessen Wert.</param>
        public void ScaleSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, double indblFloatWert)
        {
            Scale.WertSetzen(inFehlerMeldung, indblFloatWert);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// Scale lesen.
        /// </summary>
        /// <param name="outdblScale">liefert Steigungswert zur Berechnung des Anzeige-Werts aus dem gemessen Wert.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen ScaleLesen(out double outdblScale)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            outdblScale = 0;

            Scale.WertLesen(out enuFehlerMeldung, out outdblScale);

            return enuFehlerMeldung;
        }

        /// <summary>
        /// MessbereichEinheit setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="ini32IntegerWert">Einheit des gemessenen Wertes.</param>
        public void MessbereichEinheitSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, int ini32IntegerWert)
        {
            MessbereichEinheit.WertSetzen(inFehlerMeldung, ini32IntegerWert);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// MessbereichEinheit lesen.
        /// </summary>
        /// <param name="outEinheit">die dazgehörende Einheit des gemessenen Wertes.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen MessbereichEinheitLesen(out EASYBusEinheiten.eEASYBusEinheiten outEinheit)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            outEinheit = EASYBusEinheiten.eEASYBusEinheiten.Unbekannt;
            int i32EnumWert = 0;

            MessbereichEinheit.WertLesen(out enuFehlerMeldung, out i32EnumWert);

            if (Enum.IsDefined(typeof(EASYBusEinheiten.eEASYBusEinheiten), i32EnumWert))
            {
                outEinheit = (EASYBusEinheiten.eEASYBusEinheiten)i32EnumWert;
            }

            return enuFehlerMeldung;
        }

        /// <summary>
        /// MessbereichMessArt setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="ini32IntegerWert">Messart des gemessenen Wertes.</param>
        public void MessbereichMessArtSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, int ini32IntegerWert)
        {
            MessbereichMessArt.WertSetzen(inFehlerMeldung, ini32IntegerWert);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// MessbereichMessArt lesen.
        /// </summary>
        /// <param name="outMessArt">die Messart des gemessenen Wertes.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen MessbereichMessArtLesen(out EASYBusMessArten.eEASYBusMessArten outMessArt)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            outMessArt = EASYBusMessArten.eEASYBusMessArten.Unbekannt;
            int i32EnumWert = 0;

            MessbereichMessArt.WertLesen(out enuFehlerMeldung, out i32EnumWert);

            if (Enum.IsDefined(typeof(EASYBusMessArten.eEASYBusMessArten), i32EnumWert))
            {
                outMessArt = (EASYBusMessArten.eEASYBusMessArten)i32EnumWert;
            }

            return enuFehlerMeldung;
        }

        /// <summary>
        /// MessbereichMin setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="indblFloatWert">der Minimal-Wert des Mess-Bereichs.</param>
        /// <param name="ini32DezimalPunktPosition">Dezimalpunktpostion des Minimal-Wertes.</param>
        public void MessbereichMinSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, double indblFloatWert, int ini32DezimalPunktPosition)
        {
            MessbereichMin.WertSetzen(inFehlerMeldung, indblFloatWert, ini32DezimalPunktPosition);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// MessbereichMin lesen.
        /// </summary>
        /// <param name="outdblMessbereichMin">Minimal-Wert des Mess-Bereichs.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen MessbereichMinLesen(out double outdblMessbereichMin)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            outdblMessbereichMin = 0;
            int i32DezimalPunktPosition = 0;

            MessbereichMin.WertLesen(out enuFehlerMeldung, out outdblMessbereichMin, out i32DezimalPunktPosition);

            return enuFehlerMeldung;
        }

        /// <summary>
        /// MessbereichMin lesen.
        /// </summary>
        /// <param name="outdblMessbereichMin">liefert den Minimal-Wert des Mess-Bereichs.</param>
        /// <param name="outi32DezimalPunktPosition">aktuelle Dezimalpunkt-Postion.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen MessbereichMinLesen(out double outdblMessbereichMin, out int outi32DezimalPunktPosition)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            outdblMessbereichMin = 0;
            outi32DezimalPunktPosition = 0;

            MessbereichMin.WertLesen(out enuFehlerMeldung, out outdblMessbereichMin, out outi32DezimalPunktPosition);

            return enuFehlerMeldung;
        }

        /// <summary>
        /// MessbereichMax setzen.
        /// </summary>
        /// <param name="inFehlerMeldung">Fehlermeldung, die bei diesem Wert zurückgegeben werden soll.</param>
        /// <param name="indblFloatWert">der Maximal-Wert des Mess-Bereichs.</param>
        /// <param name="ini32DezimalPunktPosition">Dezimalpunktpostion des Maximal-Wertes.</param>
        public void MessbereichMaxSetzen(eEASYBusFehlerMeldungen inFehlerMeldung, double indblFloatWert, int ini32DezimalPunktPosition)
        {
            MessbereichMax.WertSetzen(inFehlerMeldung, indblFloatWert, ini32DezimalPunktPosition);

            LetzterSchreibZugriff = DateTime.UtcNow;
        }

        /// <summary>
        /// MessbereichMax lesen.
        /// </summary>
        /// <param name="outdblMessbereichMax">der Maximal-Wert des Mess-Bereichs.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen MessbereichMaxLesen(out double outdblMessbereichMax)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            outdblMessbereichMax = 0;
            int i32DezimalPunktPosition = 0;

            MessbereichMax.WertLesen(out enuFehlerMeldung, out outdblMessbereichMax, out i32DezimalPunktPosition);

            return enuFehlerMeldung;
        }

        /// <summary>
        /// MessbereichMax lesen.
        /// </summary>
        /// <param name="outdblMessbereichMax">liefert den Maximal-Wert des Mess-Bereichs.</param>
        /// <param name="outi32DezimalPunktPositio">liefert die Dezimalpunktpostion des Maximal-Wertes.</param>
        /// <returns>liefert Fehlermeldung, wenn die Aktion fehlschlägt.</returns>
        public eEASYBusFehlerMeldungen MessbereichMaxLesen(out double outdblMessbereichMax, out int outi32DezimalPunktPositio)
        {
            eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
            outdblMessbereichMax = 0;
            outi32DezimalPunktPositio = 0;

            MessbereichMax.WertLesen(out enuFehlerMeldung, out outdblMessbereichMax, out outi32DezimalPunktPositio);

            return enuFehlerMeldung;
        }

        #endregion

        #region Allgemeine Funktionen
        /// <summary>
        /// Liefert ein JSON-Objekt.
        /// </summary>
        public string JSON
        {
            get
            {
                string JSON = "";
                int i32Wert = 0;
                double dblMyValue = 0;
                string outstrBezeichner = "";

                EASYBusEinheiten.eEASYBusEinheiten outEASYBusEinheit = EASYBusEinheiten.eEASYBusEinheiten.Unbekannt;
                EASYBusMessArten.eEASYBusMessArten outEASYBusMessArt = EASYBusMessArten.eEASYBusMessArten.Unbekannt;
                eEASYBusFehlerMeldungen enuFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;

                JSON += string.Format("\"LetzterSchreibZugriff\": \"{0:yyyy-MM-dd HH:mm:ss}\",\r\n", privdtLetzterSchreibZugriff);

                enuFehlerMeldung = SystemStatusLesen(out i32Wert);
                if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
                {
                    JSON += string.Format("\"SystemZustand\": {0},\r\n", i32Wert);
                }
                else
                {
                    JSON += "\"SystemZustand\": null,\r\n";
                }

                enuFehlerMeldung = ProgrammKennungLesen(out i32Wert);
                if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
                {
                    JSON += string.Format("\"Version\": {0},\r\n", i32Wert);
                }
                else
                {
                    JSON += "\"Version\": null,\r\n";
                }

                enuFehlerMeldung = SerienNummerLesen(out i32Wert);
                if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
                {
                    JSON += string.Format("\"SerienNummer\": \"{0}\",\r\n", ManagedEASYBus.EASYBusSerienNummern.clEASYBusSerienNummern.ToEASYBusSerialNumber(i32Wert));
                }
                else
                {
                    JSON += "\"SerienNummer\": null,\r\n";
                }

                JSON += "\"Bezeichner\": { \"Value\": ";
                enuFehlerMeldung = BezeichnerLesen(out outstrBezeichner);
                if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
                {
                    JSON += string.Format("\"{0}\", \"ErrorCode\": 0", outstrBezeichner);
                }
                else
                {
                    JSON += string.Format("null, \"ErrorCode\": {0}", (int)enuFehlerMeldung);
                }
                JSON += "},\r\n";

                JSON += "\"AnzeigeBereich\":\r\n{\r\n";
                enuFehlerMeldung = AnzeigeEinheitLesen(out outEASYBusEinheit);
                JSON += "\t\"Einheit\": { \"Value\": ";
                if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
                {
                    JSON += string.Format("\"{0}\", \"ErrorCode\": 0", (int)outEASYBusEinheit);
                }
                else
                {
                    JSON += string.Format("null, \"ErrorCode\": {0}", (int)enuFehlerMeldung);
                }
                JSON += "},\r\n";

                enuFehlerMeldung = AnzeigeMessArtLesen(out outEASYBusMessArt);
                JSON += "\t\"MessArt\": { \"Value\": ";
                if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
                {
                    JSON += string.Format("\"{0}\", \"ErrorCode\": 0", (int)outEASYBusMessArt);
                }
                else
                {
                    JSON += string.Format("null, \"ErrorCode\": {0}", (int)enuFehlerMeldung);
                }
                JSON += "},\r\n";


                enuFehlerMeldung = AnzeigeWertMinLesen(out dblMyValue);
                JSON += "\t\"Min\": { \"Value\": ";
                if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
                {
                    JSON += string.Format(System.Globalization.CultureInfo.InvariantCulture, "\"{0}\", \"ErrorCode\": 0", dblMyValue);
                }
                else
                {
                    JSON += string.Format("null, \"ErrorCode\": {0}", (int)enuFehlerMeldung);
                }
                JSON += "},\r\n";

                enuFehlerMeldung = AnzeigeWertMaxLesen(out dblMyValue);
                JSON += "\t\"Max\": { \"Value\": ";
                if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
                {
                    JSON += string.Format(System.Globalization.CultureInfo.InvariantCulture, "\"{0}\", \"ErrorCode\": 0", dblMyValue);
                }
                else
                {
                    JSON += string.Format("null, \"ErrorCode\": {0}", (int)enuFehlerMeldung);
                }
                JSON += "}\r\n";
                JSON += "},\r\n";

                enuFehlerMeldung = OffsetLesen(out dblMyValue);
                JSON += "\"Offset\": { \"Value\": ";
                if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
                {
                    JSON += string.Format(System.Globalization.CultureInfo.InvariantCulture, "\"{0}\", \"ErrorCode\": 0", dblMyValue);
                }
                else
                {
                    JSON += string.Format("null, \"ErrorCode\": {0}", (int)enuFehlerMeldung);
                }
                JSON += "},\r\n";

                enuFehlerMeldung = ScaleLesen(out dblMyValue);
                JSON += "\"Scale\": { \"Value\": ";
                if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
                {
                    JSON += string.Format(System.Globalization.CultureInfo.InvariantCulture, "\"{0}\", \"ErrorCode\": 0", dblMyValue);
                }
                else
                {
                    JSON += string.Format("null, \"ErrorCode\": {0}", (int)enuFehlerMeldung);
                }
                JSON += "},\r\n";

                JSON += "\"MessBereich\":\r\n{\r\n";
                enuFehlerMeldung = MessbereichEinheitLesen(out outEASYBusEinheit);
                JSON += "\t\"Einheit\": { \"Value\": ";
                if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
                {
                    JSON += string.Format(System.Globalization.CultureInfo.InvariantCulture, "\"{0}\", \"ErrorCode\": 0", (int)outEASYBusEinheit);
                }
                else
                {
                    JSON += string.Format("null, \"ErrorCode\": {0}", (int)enuFehlerMeldung);
                }
                JSON += "},\r\n";

                enuFehlerMeldung = MessbereichMessArtLesen(out outEASYBusMessArt);
                JSON += "\t\"Messart\": { \"Value\": ";
                if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
                {
                    JSON += string.Format(System.Globalization.CultureInfo.InvariantCulture, "\"{0}\", \"ErrorCode\": 0", (int)outEASYBusMessArt);
                }
                else
                {
                    JSON += string.Format("null, \"ErrorCode\": {0}", (int)enuFehlerMeldung);
                }
                JSON += "},\r\n";
                

                enuFehlerMeldung = MessbereichMinLesen(out dblMyValue);
                JSON += "\t\"Min\": { \"Value\": ";
                if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
                {
                    JSON += string.Format(System.Globalization.CultureInfo.InvariantCulture, "\"{0}\", \"ErrorCode\": 0", dblMyValue);
                }
                else
                {
                    JSON += string.Format("null, \"ErrorCode\": {0}", (int)enuFehlerMeldung);
                }
                JSON += "},\r\n";

                enuFehlerMeldung = MessbereichMaxLesen(out dblMyValue);
                JSON += "\t\"Max\": { \"Value\": ";
                if (enuFehlerMeldung == eEASYBusFehlerMeldungen.OK)
                {
                    JSON += string.Format(System.Globalization.CultureInfo.InvariantCulture, "\"{0}\", \"ErrorCode\": 0", dblMyValue);
                }
                else
                {
                    JSON += string.Format("null, \"ErrorCode\": {0}", (int)enuFehlerMeldung);
                }
                JSON += "}\r\n";
                JSON += "},\r\n";

                return JSON;
            }
        }
        #endregion
        #endregion
    }
}
