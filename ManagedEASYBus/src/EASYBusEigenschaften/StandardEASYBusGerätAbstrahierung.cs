/*
 * Wraps one EASYBus sensor module behind a serial interface. The constructor builds a
 * communication object and a set of value registers. LeseDatenÜberEASYBus fills those registers by
 * sending one read command per value and storing each reply's error code together with its value.
 * ÄndereWertÜberEASYBus sends a single command and mirrors the reply into the matching register.
 * The outgoing and incoming packet fields are shared by every exchange and overwritten each time.
 * The accessor methods SerienNummer, SystemStatus and Bezeichner only decode what earlier reads
 * stored, and they call nothing on the communication object.
 */
using System;
using System.Threading;
using ManagedEASYBus.EASYBusFehlerMeldungen;
using ManagedEASYBus.EASYBusBefehle;
using ManagedEASYBus.EASYBusPegelWandler;
using ManagedEASYBus.EASYBusEigenschaften;
using ManagedEASYBus.EASYBusStatusFlags;
using ManagedEASYBus.EASYBusSerienNummern;

namespace ManagedEASYBus.EASYBusEigenschaften
{
    /// <summary>
    /// Basisklasse für EASYBus Sensormodule/-geräte
    /// </summary>
    public abstract class StandardEASYBusGerätAbstrahierung
    {
        // Eigenschaften
        public clGeräteVersion Version;

        // Private Felder
        EASYBusEventArgsEventHandler ßEASYBusInformationenEmpfangen;

        /// <summary>
        /// Created in the constructor and shared by every bus operation of this instance; each
        /// operation opens the port with PortOeffnen and closes it again itself.
        /// </summary>
        protected clEASYBusKommunikation privKommunikation;
        /// <summary>
        /// Reused for every command: each exchange rebuilds it with EASYBusDatenPaket before
        /// sending, so its content always reflects the most recent command.
        /// </summary>
        protected clEASYBusDatenPaket privAusgehendesDatenPaket;
        /// <summary>
        /// Replaced by the reply of each HoleDatenPaketVonSchnittstelle call; the registers below
        /// are filled from it right after each exchange, before the next command overwrites it.
        /// </summary>
        protected clEASYBusDatenPaket privEingehendesDatenPaket;
        /// <summary>
        /// Each register stores a pair of error code and value via WertSetzen, so a failed read is
        /// kept as an error state instead of aborting the sequence; accessors later read both back
        /// with WertLesen.
        /// </summary>
        protected clEASYBusIntegerWert privSerienNummer;
        protected clEASYBusIntegerWert privSystemStatus;
        /// <summary>
        /// Eight identifier registers, 01 through EF, each holding two characters in the low 16
        /// bits of its integer value; Bezeichner joins them in this order into a 16-character
        /// string.
        /// </summary>
        protected clEASYBusIntegerWert privBezeichner01;
        protected clEASYBusIntegerWert privBezeichner23;
        protected clEASYBusIntegerWert privBezeichner45;
        protected clEASYBusIntegerWert privBezeichner67;
        protected clEASYBusIntegerWert privBezeichner89;
        protected clEASYBusIntegerWert privBezeichnerAB;
        protected clEASYBusIntegerWert privBezeichnerCD;
        protected clEASYBusIntegerWert privBezeichnerEF;

        /// <summary>
        /// Display and measuring range settings are public and filled by LeseDatenÜberEASYBus;
        /// ÄndereWertÜberEASYBus updates the display-range ones, Offset and Scale after a set
        /// command.
        /// </summary>
        public clEASYBusEinheit AnzeigeBereichEinheit;
        public clEASYBusMessart AnzeigeBereichMessArt;
        public clEASYBusAnzeigeWert AnzeigeBereichMin;
        public clEASYBusAnzeigeWert AnzeigeBereichMax;
        public clEASYBusEinheit MessBereichEinheit;
        public clEASYBusMessart MessBereichMessArt;
        public clEASYBusAnzeigeWert MessBereichMin;
        public clEASYBusAnzeigeWert MessBereichMax;
        public clEASYBusAnzeigeWert Offset;
        public clEASYBusAnzeigeWert Scale;

        /// <summary>
        /// Handlers receive null as sender; the device identity travels in EASYBusEventArgs as COM
        /// port number, bus address and the sent and received packets.
        /// </summary>
        public delegate void EASYBusEventArgsEventHandler(object sender, EASYBusEventArgs e);
        /// <summary>
        /// Custom accessors around the private delegate field, so add and remove stay consistent
        /// when several threads subscribe at the same time.
        /// </summary>
        public event EASYBusEventArgsEventHandler onEASYBusDatenÜbertragungBeendet
        {
            add
            {
                // Lock-free add: read the current delegate, build a combined copy, and publish it
                // only if the field still holds the value that was read.
                StandardEASYBusGerätAbstrahierung.EASYBusEventArgsEventHandler eASYBusEventArgsEventHandler = this.ßEASYBusInformationenEmpfangen;
                StandardEASYBusGerätAbstrahierung.EASYBusEventArgsEventHandler eASYBusEventArgsEventHandler2;
                do
                {
                    eASYBusEventArgsEventHandler2 = eASYBusEventArgsEventHandler;
                    StandardEASYBusGerätAbstrahierung.EASYBusEventArgsEventHandler value2 = (StandardEASYBusGerätAbstrahierung.EASYBusEventArgsEventHandler)Delegate.Combine(eASYBusEventArgsEventHandler2, value);
                    // CompareExchange returns the field's value before the exchange; if another
                    // thread changed it meanwhile, that value differs from the snapshot and the
                    // loop retries with it.
                    eASYBusEventArgsEventHandler = Interlocked.CompareExchange<StandardEASYBusGerätAbstrahierung.EASYBusEventArgsEventHandler>(ref this.ßEASYBusInformationenEmpfangen, value2, eASYBusEventArgsEventHandler2);
                }
                while (eASYBusEventArgsEventHandler != eASYBusEventArgsEventHandler2);
            }
            remove
            {
                // Same retry loop as add, with Delegate.Remove; removing a handler that is not
                // subscribed leaves the list as it was.
                StandardEASYBusGerätAbstrahierung.EASYBusEventArgsEventHandler eASYBusEventArgsEventHandler = this.ßEASYBusInformationenEmpfangen;
                StandardEASYBusGerätAbstrahierung.EASYBusEventArgsEventHandler eASYBusEventArgsEventHandler2;
                do
                {
                    eASYBusEventArgsEventHandler2 = eASYBusEventArgsEventHandler;
                    StandardEASYBusGerätAbstrahierung.EASYBusEventArgsEventHandler value2 = (StandardEASYBusGerätAbstrahierung.EASYBusEventArgsEventHandler)Delegate.Remove(eASYBusEventArgsEventHandler2, value);
                    eASYBusEventArgsEventHandler = Interlocked.CompareExchange<StandardEASYBusGerätAbstrahierung.EASYBusEventArgsEventHandler>(ref this.ßEASYBusInformationenEmpfangen, value2, eASYBusEventArgsEventHandler2);
                }
                while (eASYBusEventArgsEventHandler != eASYBusEventArgsEventHandler2);
            }
        }


        /// <summary>
        /// Konstruktor der abstrakten Klasse
        /// </summary>
        /// <param name="ini16ComPortNummer">Die COM-Port-Nummer, die die Schnittstelle besitzt</param>
        public StandardEASYBusGerätAbstrahierung(short ini16ComPortNummer)
        {
            // All registers are created up front so that the accessors and the read sequence never
            // meet a null register, even before the first bus exchange.
            Version = new clGeräteVersion();
            privSerienNummer = new clEASYBusIntegerWert();
            privSystemStatus = new clEASYBusIntegerWert();
            privBezeichner01 = new clEASYBusIntegerWert();
            privBezeichner23 = new clEASYBusIntegerWert();
            privBezeichner45 = new clEASYBusIntegerWert();
            privBezeichner67 = new clEASYBusIntegerWert();
            privBezeichner89 = new clEASYBusIntegerWert();
            privBezeichnerAB = new clEASYBusIntegerWert();
            privBezeichnerCD = new clEASYBusIntegerWert();
            privBezeichnerEF = new clEASYBusIntegerWert();
            MessBereichEinheit = new clEASYBusEinheit();
            MessBereichMessArt = new clEASYBusMessart();
            MessBereichMin = new clEASYBusAnzeigeWert();
            MessBereichMax = new clEASYBusAnzeigeWert();
            AnzeigeBereichEinheit = new clEASYBusEinheit();
            AnzeigeBereichMessArt = new clEASYBusMessart();
            AnzeigeBereichMin = new clEASYBusAnzeigeWert();
            AnzeigeBereichMax = new clEASYBusAnzeigeWert();
            Offset = new clEASYBusAnzeigeWert();
            Scale = new clEASYBusAnzeigeWert();

            // The port number goes to the communication object here; the port is opened only
            // later, per operation, via PortOeffnen.
            privKommunikation = new clEASYBusKommunikation();
            privKommunikation.InitialisiereSerielleSchnittstelle(ini16ComPortNummer);

            // The two packet objects are reused across all exchanges and only replaced by the
            // reply objects returned from HoleDatenPaketVonSchnittstelle.
            privAusgehendesDatenPaket = new clEASYBusDatenPaket();
            privEingehendesDatenPaket = new clEASYBusDatenPaket();            
        }


        /// <summary>
        /// Lese die Daten aus dem EASYBus-Gerät aus.
        /// </summary>
        public virtual void LeseDatenÜberEASYBus(Byte inui8Adresse)
        {
            // If the port cannot be opened, the whole method does nothing: no command is sent, no
            // register changes and no event fires.
            eEASYBusFehlerMeldungen eResult = privKommunikation.PortOeffnen(4800);

            if (eResult == eEASYBusFehlerMeldungen.OK)
            {
                // Clears stale bytes in the buffer before the reset so that the first reply read
                // is not mixed with earlier traffic.
                privKommunikation.PufferLeeren();


                /// Das Sensormodul auf die festgelegte Startkonduite bringen.
                privAusgehendesDatenPaket.EASYBusDatenPaket(255, eEASYBusBefehl.SensorModulZuruecksetzen, ePegelWandler.GDUSB);
                // The reset command goes to address 255 rather than to inui8Adresse; its reply is
                // fetched and then discarded by clearing the buffer, and its error code is not
                // checked.
                privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                // The 500 passed to Schlafen gives the module time after the reset before its
                // reply is fetched and the buffer cleared.
                privKommunikation.Schlafen(500);
                privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                privKommunikation.PufferLeeren();

                /// Wenn kein Fehler vorliegt mit den zu erwartenden Daten beginnen.
                short i = 5;
                // Forces at least one pass of the loop, since the open result OK from above would
                // otherwise skip the serial-number read entirely.
                eResult = eEASYBusFehlerMeldungen.NichtInitialisiert;
                // Retries the serial-number read until it succeeds. With i starting at 5 the
                // attempts run at i = 5, 4, 3, 2, 1 and 0, so at most six tries; after the sixth,
                // i is -1 and the next pass breaks.
                while ((eResult != eEASYBusFehlerMeldungen.OK))
                {
                    // The counter is checked before sending, so reaching -1 ends the loop with
                    // eResult still holding the last failed error code.
                    if (i < 0)
                    {
                        break;
                    }
                    else
                    {
                        /// Die Seriennummer kann nur gelesen werden, wenn eine Kommunikation möglich ist.
                        privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.SerienNummerLesen, ePegelWandler.GDUSB);
                        // The serial-number read doubles as the test of whether the module at
                        // inui8Adresse answers at all; every later read depends on its success.
                        privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                        privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                        // Each attempt overwrites the serial-number register, so after six
                        // failures it holds the error code of the last attempt.
                        privSerienNummer.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.IntegerWert());
                        eResult = privEingehendesDatenPaket.FehlerCode();
                    }
                    // Decrement happens after every attempt, including the successful one, which
                    // the while condition then ends.
                    i--; // Um Endlosläufer zu unterbinden.
                }

                /// Wenn diese GUI registriert wurde, informieren.
                if (ßEASYBusInformationenEmpfangen != null)
                {
                    // This event fires whether or not the serial number was read, so subscribers
                    // also see the last failed attempt's packets.
                    EASYBusEventArgs e = new EASYBusEventArgs(privKommunikation.ComPortNummer(), inui8Adresse, privAusgehendesDatenPaket, privEingehendesDatenPaket);

                    // The handler runs synchronously; e is disposed as soon as it returns, so a
                    // handler must not keep e for later use.
                    this.ßEASYBusInformationenEmpfangen(null, e);
                    e.Dispose();
                }

                /// Wenn vorher keine Fehler auftraten fortfahren.
                if (eResult == eEASYBusFehlerMeldungen.OK)
                {
                    /// Die Version, der Status, Ober- und Untergrenzen des Anzeigebereiches, sowie der Einheit und der Messart sowie 
                    /// der Offset und der der Scale werden gelesen.
                    privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.ProgrammKennungLesen, ePegelWandler.GDUSB);
                    // From here on each value uses the same pattern: build the read command, send
                    // it, fetch the reply, store error code and value in the register, then notify
                    // subscribers. A failed read does not stop the sequence; it is just stored as
                    // that register's error state.
                    privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                    privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                    // Version and the integer registers take only the integer part of the reply;
                    // the range and correction values below take both the float and the integer
                    // part.
                    Version.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.IntegerWert());
                    if (ßEASYBusInformationenEmpfangen != null)
                    {
                        EASYBusEventArgs e = new EASYBusEventArgs(privKommunikation.ComPortNummer(), inui8Adresse, privAusgehendesDatenPaket, privEingehendesDatenPaket);

                        this.ßEASYBusInformationenEmpfangen(null, e);
                        e.Dispose();
                    }

                    // The system status is stored as a raw integer here; SystemStatus later splits
                    // it into individual flags.
                    privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.SystemStatusLesen, ePegelWandler.GDUSB);
                    privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                    privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                    privSystemStatus.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.IntegerWert());
                    if (ßEASYBusInformationenEmpfangen != null)
                    {
                        EASYBusEventArgs e = new EASYBusEventArgs(privKommunikation.ComPortNummer(), inui8Adresse, privAusgehendesDatenPaket, privEingehendesDatenPaket);

                        this.ßEASYBusInformationenEmpfangen(null, e);
                        e.Dispose();
                    }


                    // The display range limits use the three-argument WertSetzen that keeps the
                    // float value next to the integer one.
                    privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.AnzeigeBereichMinLesen, ePegelWandler.GDUSB);
                    privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                    privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                    AnzeigeBereichMin.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.FloatWert(),
                                          privEingehendesDatenPaket.IntegerWert());
                    if (ßEASYBusInformationenEmpfangen != null)
                    {
                        EASYBusEventArgs e = new EASYBusEventArgs(privKommunikation.ComPortNummer(), inui8Adresse, privAusgehendesDatenPaket, privEingehendesDatenPaket);

                        this.ßEASYBusInformationenEmpfangen(null, e);
                        e.Dispose();
                    }

                    privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.AnzeigeBereichMaxLesen, ePegelWandler.GDUSB);
                    privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                    privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                    AnzeigeBereichMax.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.FloatWert(),
                                          privEingehendesDatenPaket.IntegerWert());
                    if (ßEASYBusInformationenEmpfangen != null)
                    {
                        EASYBusEventArgs e = new EASYBusEventArgs(privKommunikation.ComPortNummer(), inui8Adresse, privAusgehendesDatenPaket, privEingehendesDatenPaket);

                        this.ßEASYBusInformationenEmpfangen(null, e);
                        e.Dispose();
                    }

                    // Unit and measurement type are stored as integer codes; the register types
                    // decode them.
                    privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.AnzeigeEinheitLesen, ePegelWandler.GDUSB);
                    privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                    privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                    AnzeigeBereichEinheit.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.IntegerWert());
                    if (ßEASYBusInformationenEmpfangen != null)
                    {
                        EASYBusEventArgs e = new EASYBusEventArgs(privKommunikation.ComPortNummer(), inui8Adresse, privAusgehendesDatenPaket, privEingehendesDatenPaket);

                        this.ßEASYBusInformationenEmpfangen(null, e);
                        e.Dispose();
                    }

                    privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.AnzeigeMessArtLesen, ePegelWandler.GDUSB);
                    privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                    privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                    AnzeigeBereichMessArt.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.IntegerWert());
                    if (ßEASYBusInformationenEmpfangen != null)
                    {
                        // From this read onward subscribers receive two freshly built packets
                        // filled from the shared packets' data bytes and byte counts, and both are
                        // disposed right after the handler returns.
                        clEASYBusDatenPaket loAusgesandt = new clEASYBusDatenPaket();
                        clEASYBusDatenPaket loEmpfangen = new clEASYBusDatenPaket();

                        // The byte count is cast to sbyte, so these calls assume fewer than 128
                        // data bytes per packet.
                        loAusgesandt.BytesHinzufuegen(privAusgehendesDatenPaket.DatenBytes(),
                                                (sbyte)privAusgehendesDatenPaket.AnzahlDerVorhandeneDatenBytes());
                        // The received copy is built through the EASYBusDatenPaket overload while
                        // the sent copy uses BytesHinzufuegen.
                        loEmpfangen.EASYBusDatenPaket(privEingehendesDatenPaket.DatenBytes(),
                                                (sbyte)privEingehendesDatenPaket.AnzahlDerVorhandeneDatenBytes());

                        EASYBusEventArgs e = new EASYBusEventArgs(privKommunikation.ComPortNummer(), inui8Adresse, loAusgesandt, loEmpfangen);

                        this.ßEASYBusInformationenEmpfangen(null, e);
                        e.Dispose();
                        // The shared packet fields are left alone here; only the two packets built
                        // for this notification are disposed.
                        loAusgesandt.Dispose();
                        loEmpfangen.Dispose();
                    }

                    // Measuring range reads follow the display range reads and notify subscribers
                    // the same way.
                    privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.MessBereichMinLesen, ePegelWandler.GDUSB);
                    privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                    privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                    MessBereichMin.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.FloatWert(),
                                          privEingehendesDatenPaket.IntegerWert());
                    if (ßEASYBusInformationenEmpfangen != null)
                    {
                        clEASYBusDatenPaket loAusgesandt = new clEASYBusDatenPaket();
                        clEASYBusDatenPaket loEmpfangen = new clEASYBusDatenPaket();

                        loAusgesandt.BytesHinzufuegen(privAusgehendesDatenPaket.DatenBytes(),
                                                (sbyte)privAusgehendesDatenPaket.AnzahlDerVorhandeneDatenBytes());
                        loEmpfangen.EASYBusDatenPaket(privEingehendesDatenPaket.DatenBytes(),
                                                (sbyte)privEingehendesDatenPaket.AnzahlDerVorhandeneDatenBytes());

                        EASYBusEventArgs e = new EASYBusEventArgs(privKommunikation.ComPortNummer(), inui8Adresse, loAusgesandt, loEmpfangen);

                        this.ßEASYBusInformationenEmpfangen(null, e);
                        e.Dispose();
                        loAusgesandt.Dispose();
                        loEmpfangen.Dispose();
                    }

                    // Upper limit of the measuring range, stored with float and integer part like
                    // the lower limit.
                    privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.MessBereichMaxLesen, ePegelWandler.GDUSB);
                    privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                    privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                    MessBereichMax.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.FloatWert(),
                                          privEingehendesDatenPaket.IntegerWert());
                    if (ßEASYBusInformationenEmpfangen != null)
                    {
                        clEASYBusDatenPaket loAusgesandt = new clEASYBusDatenPaket();
                        clEASYBusDatenPaket loEmpfangen = new clEASYBusDatenPaket();

                        loAusgesandt.BytesHinzufuegen(privAusgehendesDatenPaket.DatenBytes(),
                                                (sbyte)privAusgehendesDatenPaket.AnzahlDerVorhandeneDatenBytes());
                        loEmpfangen.EASYBusDatenPaket(privEingehendesDatenPaket.DatenBytes(),
                                                (sbyte)privEingehendesDatenPaket.AnzahlDerVorhandeneDatenBytes());

                        EASYBusEventArgs e = new EASYBusEventArgs(privKommunikation.ComPortNummer(), inui8Adresse, loAusgesandt, loEmpfangen);

                        this.ßEASYBusInformationenEmpfangen(null, e);
                        e.Dispose();
                        loAusgesandt.Dispose();
                        loEmpfangen.Dispose();
                    }
           
                    // Measuring range unit, stored as an integer code.
                    privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.MessBereichEinheitLesen, ePegelWandler.GDUSB);
                    privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                    privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                    MessBereichEinheit.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.IntegerWert());
                    if (ßEASYBusInformationenEmpfangen != null)
                    {
                        clEASYBusDatenPaket loAusgesandt = new clEASYBusDatenPaket();
                        clEASYBusDatenPaket loEmpfangen = new clEASYBusDatenPaket();

                        loAusgesandt.BytesHinzufuegen(privAusgehendesDatenPaket.DatenBytes(),
                                                (sbyte)privAusgehendesDatenPaket.AnzahlDerVorhandeneDatenBytes());
                        loEmpfangen.EASYBusDatenPaket(privEingehendesDatenPaket.DatenBytes(),
                                                (sbyte)privEingehendesDatenPaket.AnzahlDerVorhandeneDatenBytes());

                        EASYBusEventArgs e = new EASYBusEventArgs(privKommunikation.ComPortNummer(), inui8Adresse, loAusgesandt, loEmpfangen);

                        this.ßEASYBusInformationenEmpfangen(null, e);
    
                        e.Dispose();
                        loAusgesandt.Dispose();
                        loEmpfangen.Dispose();
                    }

                    // Measuring range measurement type, stored as an integer code.
                    privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.MessBereichMessartLesen, ePegelWandler.GDUSB);
                    privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                    privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                    MessBereichMessArt.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.IntegerWert());
                    if (ßEASYBusInformationenEmpfangen != null)
                    {
                        clEASYBusDatenPaket loAusgesandt = new clEASYBusDatenPaket();
                        clEASYBusDatenPaket loEmpfangen = new clEASYBusDatenPaket();

                        loAusgesandt.BytesHinzufuegen(privAusgehendesDatenPaket.DatenBytes(),
                                                (sbyte)privAusgehendesDatenPaket.AnzahlDerVorhandeneDatenBytes());
                        loEmpfangen.EASYBusDatenPaket(privEingehendesDatenPaket.DatenBytes(),
                                                (sbyte)privEingehendesDatenPaket.AnzahlDerVorhandeneDatenBytes());

                        EASYBusEventArgs e = new EASYBusEventArgs(privKommunikation.ComPortNummer(), inui8Adresse, loAusgesandt, loEmpfangen);

                        this.ßEASYBusInformationenEmpfangen(null, e);

                        e.Dispose();
                        loAusgesandt.Dispose();
                        loEmpfangen.Dispose();
                    }

                    // Offset correction, stored with float and integer part in the public Offset
                    // register.
                    privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.OffsetKorrekturLesen, ePegelWandler.GDUSB);
                    privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                    privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                    Offset.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.FloatWert(),
                                    privEingehendesDatenPaket.IntegerWert());
                    if (ßEASYBusInformationenEmpfangen != null)
                    {
                        clEASYBusDatenPaket loAusgesandt = new clEASYBusDatenPaket();
                        clEASYBusDatenPaket loEmpfangen = new clEASYBusDatenPaket();

                        loAusgesandt.BytesHinzufuegen(privAusgehendesDatenPaket.DatenBytes(),
                                                (sbyte)privAusgehendesDatenPaket.AnzahlDerVorhandeneDatenBytes());
                        loEmpfangen.EASYBusDatenPaket(privEingehendesDatenPaket.DatenBytes(),
                                                (sbyte)privEingehendesDatenPaket.AnzahlDerVorhandeneDatenBytes());

                        EASYBusEventArgs e = new EASYBusEventArgs(privKommunikation.ComPortNummer(), inui8Adresse, loAusgesandt, loEmpfangen);

                        this.ßEASYBusInformationenEmpfangen(null, e);

                        e.Dispose();
                        loAusgesandt.Dispose();
                        loEmpfangen.Dispose();
                    }


                    // Slope correction, stored in the public Scale register.
                    privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.SteigungsKorrekturLesen, ePegelWandler.GDUSB);
                    privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                    privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                    Scale.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.FloatWert(),
                                    privEingehendesDatenPaket.IntegerWert());
                    if (ßEASYBusInformationenEmpfangen != null)
                    {
                        clEASYBusDatenPaket loAusgesandt = new clEASYBusDatenPaket();
                        clEASYBusDatenPaket loEmpfangen = new clEASYBusDatenPaket();

                        loAusgesandt.BytesHinzufuegen(privAusgehendesDatenPaket.DatenBytes(),
                                                (sbyte)privAusgehendesDatenPaket.AnzahlDerVorhandeneDatenBytes());
                        loEmpfangen.EASYBusDatenPaket(privEingehendesDatenPaket.DatenBytes(),
                                                (sbyte)privEingehendesDatenPaket.AnzahlDerVorhandeneDatenBytes());

                        EASYBusEventArgs e = new EASYBusEventArgs(privKommunikation.ComPortNummer(), inui8Adresse, loAusgesandt, loEmpfangen);

                        this.ßEASYBusInformationenEmpfangen(null, e);

                        e.Dispose();
                        loAusgesandt.Dispose();
                        loEmpfangen.Dispose();
                    }

                    // The identifier reads raise no event, unlike the reads above.
                    privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.Bezeichner01Lesen, ePegelWandler.GDUSB);
                    privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                    privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                    privBezeichner01.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.IntegerWert());

                    // A negative acknowledgement for the first identifier pair skips the other
                    // seven reads, so those registers keep whatever state they had before, which
                    // after construction is their initial state.
                    if (privEingehendesDatenPaket.FehlerCode() != eEASYBusFehlerMeldungen.NegativeQuittungVomSensormodul)
                    {
                        // The remaining seven identifier pairs are read in order 23, 45, 67, 89,
                        // AB, CD, EF; their error codes are stored but do not stop the sequence.
                        privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.Bezeichner23Lesen, ePegelWandler.GDUSB);
                        privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                        privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                        privBezeichner23.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.IntegerWert());

                        privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.Bezeichner45Lesen, ePegelWandler.GDUSB);
                        privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                        privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                        privBezeichner45.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.IntegerWert());

                        privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.Bezeichner67Lesen, ePegelWandler.GDUSB);
                        privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                        privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                        privBezeichner67.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.IntegerWert());

                        privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.Bezeichner89Lesen, ePegelWandler.GDUSB);
                        privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                        privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                        privBezeichner89.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.IntegerWert());

                        privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.BezeichnerABLesen, ePegelWandler.GDUSB);
                        privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                        privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                        privBezeichnerAB.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.IntegerWert());

                        privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.BezeichnerCDLesen, ePegelWandler.GDUSB);
                        privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                        privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                        privBezeichnerCD.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.IntegerWert());

                        privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, eEASYBusBefehl.BezeichnerEFLesen, ePegelWandler.GDUSB);
                        privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                        privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                        privBezeichnerEF.WertSetzen(privEingehendesDatenPaket.FehlerCode(), privEingehendesDatenPaket.IntegerWert());
                    }
                    else 
                    {
                        /// Für Geräte, die keinen Bezeichner besitzen.
                        privKommunikation.PufferLeeren();
                        // After the refused identifier read, the buffer is cleared and a 10 passed
                        // to Schlafen gives a short pause before the port is closed.
                        privKommunikation.Schlafen(10);
                    }   
                    // VersionLesen ist abgeschlossen.
                }
                // Port wird geschlossen.
                eResult = privKommunikation.PortSchliessen();
            }
        }

        /// <summary>
        /// Sends one command with a float and an integer argument to inui8Adresse and updates a
        /// local register from the reply; the COM port used is the one given to the constructor.
        /// </summary>
        public virtual void ÄndereWertÜberEASYBus(Int16 ini16ComPortNummer,
                                                  Byte inui8Adresse,
                                                  eEASYBusBefehl inEASYBusBefehl,
                                                  double indblFloatWert,
                                                  Int32 ini32IntegerWert)
        {
            // The port is opened and closed within this call, so the method can run between other
            // operations on the same instance.
            eEASYBusFehlerMeldungen eResult = privKommunikation.PortOeffnen(4800);

            if (eResult == eEASYBusFehlerMeldungen.OK)
            {
                // The outgoing packet is rebuilt only when the port opened; in the failure branch
                // it keeps the content of the previous exchange.
                privAusgehendesDatenPaket.EASYBusDatenPaket(inui8Adresse, inEASYBusBefehl, indblFloatWert, ini32IntegerWert, ePegelWandler.GDUSB);
                privKommunikation.SendeDatenPaketUeberSchnittstelle(ref privAusgehendesDatenPaket);
                // eResult now carries the reply's error code, so the switch below records the
                // device's answer rather than the open result.
                privEingehendesDatenPaket = privKommunikation.HoleDatenPaketVonSchnittstelle(ref privAusgehendesDatenPaket);
                eResult = privEingehendesDatenPaket.FehlerCode();
                privKommunikation.PortSchliessen();
            }
            else
            {
                // With no exchange, the open error is written into the incoming packet, so the
                // register update and the event below still carry a meaningful error code.
                privEingehendesDatenPaket.FehlerCode(eResult);
            }

            /// Register setzen/aktualisieren.
            switch (inEASYBusBefehl)
            {
                // Registers are set from the reply's float and integer values, not from
                // indblFloatWert or ini32IntegerWert, so the local state matches what the module
                // reported.
                case eEASYBusBefehl.AnzeigeBereichMinSetzen:
                    AnzeigeBereichMin.WertSetzen(eResult, privEingehendesDatenPaket.FloatWert(), privEingehendesDatenPaket.IntegerWert());
                    break;
                case eEASYBusBefehl.AnzeigeBereichMaxSetzen:
                    AnzeigeBereichMax.WertSetzen(eResult, privEingehendesDatenPaket.FloatWert(), privEingehendesDatenPaket.IntegerWert());
                    break;
                case eEASYBusBefehl.AnzeigeMessArtSetzen:
                    AnzeigeBereichMessArt.WertSetzen(eResult, privEingehendesDatenPaket.IntegerWert());
                    break;
                case eEASYBusBefehl.AnzeigeEinheitSetzen:
                    AnzeigeBereichEinheit.WertSetzen(eResult, privEingehendesDatenPaket.IntegerWert());
                    break;
                case eEASYBusBefehl.OffsetKorrekturSetzen:
                    Offset.WertSetzen(eResult, privEingehendesDatenPaket.FloatWert(), privEingehendesDatenPaket.IntegerWert());
                    break;
                case eEASYBusBefehl.SteigungsKorrekturSetzen:
                    Scale.WertSetzen(eResult, privEingehendesDatenPaket.FloatWert(), privEingehendesDatenPaket.IntegerWert());
                    break;

                // Commands not listed here, this read command among them, update no register; only
                // the event below reports their result.
                case eEASYBusBefehl.OffsetKorrekturLesen:
                    break;
                default:
                    break;
            }

            // This event fires both after a successful exchange and after a failed port open, with
            // the packet fields as they stand at this point.
            if (ßEASYBusInformationenEmpfangen != null)
            {
                // Unlike the read sequence, the event arguments are not disposed after the handler
                // returns.
                this.ßEASYBusInformationenEmpfangen(null,
                                                                                new EASYBusEventArgs(privKommunikation.ComPortNummer(),
                                                                                                    inui8Adresse,
                                                                                                    privAusgehendesDatenPaket,
                                                                                                    privEingehendesDatenPaket));
            }
        }

        /// <summary>
        /// Exposes the shared communication object; anything done through it affects the port that
        /// the bus operations of this instance open and close.
        /// </summary>
        public clEASYBusKommunikation Kommunikation
        {
            get { return privKommunikation; }
        }


        /// <summary>
        /// Seriennummer
        /// </summary>
        public eEASYBusFehlerMeldungen SerienNummer(out UInt32 outui32SerienNummer)
        {
            // The error state comes from the last LeseDatenÜberEASYBus; before any read the
            // register keeps its initial state from the constructor.
            Int32 i32IntegerWert = 0;
            eEASYBusFehlerMeldungen loResult = eEASYBusFehlerMeldungen.NichtInitialisiert;

            privSerienNummer.WertLesen(out loResult, out i32IntegerWert);
            if (loResult != eEASYBusFehlerMeldungen.OK)
            {
                // On any error the number is reported as 0, so a caller must check the returned
                // error code rather than the value.
                i32IntegerWert = 0;
            }
            // The int-to-uint cast keeps the bit pattern in an unchecked context, so a stored -1
            // becomes 4294967295.
            outui32SerienNummer = (UInt32)i32IntegerWert;

            return loResult;
        }


        public eEASYBusFehlerMeldungen SerienNummer(out String outstrSerienNummer)
        {
            eEASYBusFehlerMeldungen loResult = eEASYBusFehlerMeldungen.NichtInitialisiert;
            // Stays empty whenever the register holds an error, so an empty string goes with a
            // non-OK return value.
            outstrSerienNummer = "";
            Int32 i32IntegerWert = 0;

            privSerienNummer.WertLesen(out loResult, out i32IntegerWert);
            if (loResult == eEASYBusFehlerMeldungen.OK)
            {
                // Formatting of the serial number text is left to clEASYBusSerienNummern.
                outstrSerienNummer = clEASYBusSerienNummern.SerienNummerAlsString((UInt32)i32IntegerWert);
            }

            return loResult;
        }


        /// <summary>
        /// Systemstatus
        /// </summary>
        public eEASYBusFehlerMeldungen SystemStatus(out eStatusFlags[] outSystemStatus)
        {
            // null, not an empty array, signals that the status register holds an error; an OK
            // status with no matching flag yields an empty array.
            outSystemStatus = null;
            eEASYBusFehlerMeldungen loResult = eEASYBusFehlerMeldungen.NichtInitialisiert;
            Int32 i32IntegerWert = 0;

            privSystemStatus.WertLesen(out loResult, out i32IntegerWert);
            if (loResult == eEASYBusFehlerMeldungen.OK)
            {
                // Collects every enum member whose bits are all set in the stored status.
                outSystemStatus = new eStatusFlags[0];
                // Enum.GetValues returns the members sorted by their numeric value, so the result
                // array follows that order.
                foreach (eStatusFlags i in Enum.GetValues(typeof(eStatusFlags)))
                {
                    // A member counts only if all of its bits are set; for a status of 0x05 a
                    // member with value 0x04 matches and one with 0x06 does not. A member with
                    // value 0 matches every status.
                    if ((i32IntegerWert & (Int32)i) == (Int32)i)
                    {
                        // The array grows by one element per match, so its length equals the
                        // number of matching members.
                        Array.Resize(ref outSystemStatus, outSystemStatus.Length + 1);
                        outSystemStatus[outSystemStatus.Length - 1] = eStatusFlags.KeinStatus;
                        outSystemStatus[outSystemStatus.Length - 1] = (eStatusFlags)i;
                    }
                }
            }
            return loResult;
        }


        /// <summary>
        /// Gerätespezifische Bezeichner
        /// </summary>
        public eEASYBusFehlerMeldungen Bezeichner(out String outstrBezeichner)
        {
            // Starts at OK and is lowered by any failed register; if several fail, the last
            // failing register's error code is returned.
            eEASYBusFehlerMeldungen loResult = eEASYBusFehlerMeldungen.OK;
            outstrBezeichner = "";
            Int32 i32IntegerWert = 0;

            eEASYBusFehlerMeldungen loResultTemp = eEASYBusFehlerMeldungen.NichtInitialisiert;
            // Each register contributes exactly two characters, so the result is always 16
            // characters long, failed pairs included.
            privBezeichner01.WertLesen(out loResultTemp, out i32IntegerWert);
            if (loResultTemp == eEASYBusFehlerMeldungen.OK)
            {
                // Only the low 16 bits are used; anything above is ignored.
                Byte ui8High = (Byte)((i32IntegerWert & 0xFF00) >> 8);
                Byte ui8Low = (Byte)((i32IntegerWert & 0xFF));
                // The low byte comes first: a stored 0x4241 gives the character with code 0x41
                // followed by the one with code 0x42.
                outstrBezeichner = outstrBezeichner + String.Format("{0}{1}",Char.ToString((Char)ui8Low),Char.ToString((Char)ui8High));
            }
            else
            {
                // Two spaces keep the positions of the following pairs fixed when a register holds
                // an error.
                outstrBezeichner = outstrBezeichner + "  ";
                loResult = loResultTemp;
            }

            // Same decoding for the second pair, identifier characters 2 and 3.
            privBezeichner23.WertLesen(out loResultTemp, out i32IntegerWert);
            if (loResultTemp == eEASYBusFehlerMeldungen.OK)
            {
                Byte ui8High = (Byte)((i32IntegerWert & 0xFF00) >> 8);
                Byte ui8Low = (Byte)((i32IntegerWert & 0xFF));
                outstrBezeichner = outstrBezeichner + String.Format("{0}{1}", Char.ToString((Char)ui8Low), Char.ToString((Char)ui8High));
            }
            else
            {
                outstrBezeichner = outstrBezeichner + "  ";
                loResult = loResultTemp;
            }

            // Third pair, characters 4 and 5.
            privBezeichner45.WertLesen(out loResultTemp, out i32IntegerWert);
            if (loResultTemp == eEASYBusFehlerMeldungen.OK)
            {
                Byte ui8High = (Byte)((i32IntegerWert & 0xFF00) >> 8);
                Byte ui8Low = (Byte)((i32IntegerWert & 0xFF));
                outstrBezeichner = outstrBezeichner + String.Format("{0}{1}", Char.ToString((Char)ui8Low), Char.ToString((Char)ui8High));
            }
            else
            {
                outstrBezeichner = outstrBezeichner + "  ";
                loResult = loResultTemp;
            }

            // Fourth pair, characters 6 and 7.
            privBezeichner67.WertLesen(out loResultTemp, out i32IntegerWert);
            if (loResultTemp == eEASYBusFehlerMeldungen.OK)
            {
                Byte ui8High = (Byte)((i32IntegerWert & 0xFF00) >> 8);
                Byte ui8Low = (Byte)((i32IntegerWert & 0xFF));
                outstrBezeichner = outstrBezeichner + String.Format("{0}{1}", Char.ToString((Char)ui8Low), Char.ToString((Char)ui8High));
            }
            else
            {
                outstrBezeichner = outstrBezeichner + "  ";
                loResult = loResultTemp;
            }

            // Fifth pair, characters 8 and 9.
            privBezeichner89.WertLesen(out loResultTemp, out i32IntegerWert);
            if (loResultTemp == eEASYBusFehlerMeldungen.OK)
            {
                Byte ui8High = (Byte)((i32IntegerWert & 0xFF00) >> 8);
                Byte ui8Low = (Byte)((i32IntegerWert & 0xFF));
                outstrBezeichner = outstrBezeichner + String.Format("{0}{1}", Char.ToString((Char)ui8Low), Char.ToString((Char)ui8High));
            }
            else
            {
                outstrBezeichner = outstrBezeichner + "  ";
                loResult = loResultTemp;
            }

            // Sixth pair, characters A and B.
            privBezeichnerAB.WertLesen(out loResultTemp, out i32IntegerWert);
            if (loResultTemp == eEASYBusFehlerMeldungen.OK)
            {
                Byte ui8High = (Byte)((i32IntegerWert & 0xFF00) >> 8);
                Byte ui8Low = (Byte)((i32IntegerWert & 0xFF));
                outstrBezeichner = outstrBezeichner + String.Format("{0}{1}", Char.ToString((Char)ui8Low), Char.ToString((Char)ui8High));
            }
            else
            {
                outstrBezeichner = outstrBezeichner + "  ";
                loResult = loResultTemp;
            }

            // Seventh pair, characters C and D.
            privBezeichnerCD.WertLesen(out loResultTemp, out i32IntegerWert);
            if (loResultTemp == eEASYBusFehlerMeldungen.OK)
            {
                Byte ui8High = (Byte)((i32IntegerWert & 0xFF00) >> 8);
                Byte ui8Low = (Byte)((i32IntegerWert & 0xFF));
                outstrBezeichner = outstrBezeichner + String.Format("{0}{1}", Char.ToString((Char)ui8Low), Char.ToString((Char)ui8High));
            }
            else
            {
                outstrBezeichner = outstrBezeichner + "  ";
                loResult = loResultTemp;
            }

            // Eighth and last pair, characters E and F.
            privBezeichnerEF.WertLesen(out loResultTemp, out i32IntegerWert);
            if (loResultTemp == eEASYBusFehlerMeldungen.OK)
            {
                Byte ui8High = (Byte)((i32IntegerWert & 0xFF00) >> 8);
                Byte ui8Low = (Byte)((i32IntegerWert & 0xFF));
                outstrBezeichner = outstrBezeichner + String.Format("{0}{1}", Char.ToString((Char)ui8Low), Char.ToString((Char)ui8High));
            }
            else
            {
                outstrBezeichner = outstrBezeichner + "  ";
                loResult = loResultTemp;
            }

            // Even when an error is returned, the string holds the decoded characters of all
            // registers that did read correctly.
            return loResult;
        }

        /// <summary>
        /// Reads the port number from the communication object that the constructor set up.
        /// </summary>
        public short ComPortNummer
        {
            get { return privKommunikation.ComPortNummer(); }
        }
    }
}
