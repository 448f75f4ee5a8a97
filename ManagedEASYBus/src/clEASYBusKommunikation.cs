/*
 * Exchanges request and reply packets of type clEASYBusDatenPaket over the serial port
 * privhEASYBusPort inherited from clSerielleKommunikation. On top of that it adds level-converter
 * detection, a module search and a programming release. SendeDatenPaketUeberSchnittstelle waits
 * out fixed gaps measured from the last receive, may first send and read a read-back request for
 * certain set commands, and then writes the packet's bytes. HoleDatenPaketVonSchnittstelle(ref)
 * polls for a 3-byte head, reads the rest the packet reports as missing, checks the reply against
 * the request and reads again while it sees an echo. Both share privi64ZeitPunktDesLetztenEmpfangs
 * and privbLetzterEmpfangWarFehler, so each send is expected to be followed by its receive before
 * the next send, as PortOeffnen, SysInit and InterneProgrammierungFreigeben do.
 */
using System;
using System.Collections.Generic;
using ManagedEASYBus.EASYBusFehlerMeldungen;
using ManagedEASYBus.EASYBusBefehle;
using ManagedEASYBus.EASYBusPegelWandler;
using ManagedEASYBus.EASYBusDLC;
using ManagedEASYBus.EASYBusKnotenBefehle;
using System.Windows;

namespace ManagedEASYBus
{
    /// <summary>
    /// Lists IDisposable again and hides the base Dispose with new. The fields below hold the
    /// timing and error state that ties sends to receives, while the port handle and the converter
    /// value come from the base class.
    /// </summary>
    public class clEASYBusKommunikation : clSerielleKommunikation, IDisposable
    {
        #region          Variable
       
        #region            Private
        /// <summary>
        /// Baud rate stored by the first constructor and by BaudRate(UInt32), and reset to 0 by
        /// InitializeComponents. Besides building the port, it is read by the ref receive overload,
        /// which skips all waiting and reading when it equals 230400. BaudRate(UInt32) only stores
        /// the value and does not touch privhEASYBusPort.
        /// </summary>
        private UInt32 privui32BaudRate = 0;

        private bool privbComPortIstGeoeffnet = false;

        /// <summary>
        /// Millisecond counter value from SystemZaehlerInMilliSekunden marking the last receive.
        /// The single-packet receive methods set it to now plus 150 on entry and to now on exit,
        /// and the send path waits relative to it. Example: a receive that ends at 12000 with
        /// EB3000 selected lets the next send start no earlier than 12025.
        /// </summary>
        private Int64 privi64ZeitPunktDesLetztenEmpfangs = 0;

        private Int64 privi64ZeitPunktDesLetztenSendens = 0;

        /// <summary>
        /// Set by the ref receive overload. It becomes true after an echo, a non-OK reply or a
        /// failed read, and false after an OK reply that is not a master request. While it is true,
        /// SendeDatenPaketUeberSchnittstelle waits 50 ms after the last receive instead of 7 ms.
        /// </summary>
        private bool privbLetzterEmpfangWarFehler;

        /// <summary>
        /// Set once base disposal has run without throwing; Dispose(bool) checks it so that the
        /// base is disposed only once.
        /// </summary>
        private bool privbDisposed = false;

        /// <summary>
        /// Set true at the start of every Dispose(bool) call and never cleared, so IsDisposing
        /// stays true even after disposal has finished or failed.
        /// </summary>
        private bool privbDisposing = false;

        #endregion      Private
 
        #endregion       Variable

        #region          Property

        #region            Public

         /// <summary>
         /// Passes straight through to the base value. The constructor sets it through this
         /// property, while PortOeffnen(UInt32) writes base.PegelWandler directly with the detected
         /// converter.
         /// </summary>
         public override ePegelWandler PegelWandler
         {
             get
             {
                 return base.PegelWandler;
             }
             set
             {
                 base.PegelWandler = value;
             }
         }

         /// <summary>
         /// Opens at 4800 baud, the only rate at which PortOeffnen(UInt32) runs converter
         /// detection.
         /// </summary>
         public override eEASYBusFehlerMeldungen PortOeffnen()
         {
             return PortOeffnen(Convert.ToUInt32(4800)); 
         }
         
         /// <summary>
         /// Opens the port through the base class and, when that succeeds at 4800 baud with no
         /// converter chosen yet, probes the bus to pick one. The outcome is written to
         /// base.PegelWandler as EB3000, EB2000, EBW1264240 or KonnteNichtErmitteltWerden. During
         /// both probes base.PegelWandler is still NichtGewaehlt, so the send gaps and reply
         /// timeouts use that value rather than the converter named in the probe packet.
         /// </summary>
         public override eEASYBusFehlerMeldungen PortOeffnen(UInt32 inui32BaudRate)
         {
             eEASYBusFehlerMeldungen Ergebnis = eEASYBusFehlerMeldungen.NichtInitialisiert;
             
             Ergebnis = base.PortOeffnen(inui32BaudRate);

             // All three conditions must hold. For any other rate, an explicitly chosen converter
             // or a failed open, the base result is returned unchanged and no probe is sent.
             if((Ergebnis == eEASYBusFehlerMeldungen.OK)
                &&(Convert.ToUInt32(4800) == inui32BaudRate)
                &&(ePegelWandler.NichtGewaehlt == base.PegelWandler))
             {
                 // First probe: node command SuchFunktion at address 15, built as an EB3000
                 // packet. Any reply code other than SensormodulAntwortetNicht, error codes
                 // included, counts as an EB3000 answer.
                 clEASYBusDatenPaket Sende = new clEASYBusDatenPaket();
                 Sende.EASYBusDatenPaket(Convert.ToByte(15),
                                             eEASYBusKnotenBefehl.SuchFunktion, 
                                             0.0, 
                                             -1,
                                             ePegelWandler.EB3000);
                 Ergebnis = SendeDatenPaketUeberSchnittstelle(ref Sende);
                 if(Ergebnis == eEASYBusFehlerMeldungen.OK)
                 {
                     clEASYBusDatenPaket Empfangen = HoleDatenPaketVonSchnittstelle(ref Sende);
                     // Only a missing answer leads to the second probe; a garbled answer still
                     // selects EB3000 in the else branch.
                     if (Empfangen.FehlerCode() == eEASYBusFehlerMeldungen.SensormodulAntwortetNicht)
                     {

                         // The second probe reuses the same packet object, now
                         // ProgrammKennungLesen at address 254 built as EB2000. No answer selects
                         // EBW1264240, while any answer selects EB2000.
                         Sende.EASYBusDatenPaket(Convert.ToByte(254),
                                                     eEASYBusBefehl.ProgrammKennungLesen, 
                                                     ePegelWandler.EB2000);
                         Ergebnis = SendeDatenPaketUeberSchnittstelle(ref Sende);
                         if(Ergebnis == eEASYBusFehlerMeldungen.OK)
                         {
                             Empfangen = HoleDatenPaketVonSchnittstelle(ref Sende);
                             if (Empfangen.FehlerCode() == eEASYBusFehlerMeldungen.SensormodulAntwortetNicht)
                             {
                                 base.PegelWandler = ePegelWandler.EBW1264240;
                             }
                             else
                             {
                                 base.PegelWandler = ePegelWandler.EB2000;
                                 // The RequestToSend handshake is set only on this EB2000 path;
                                 // every other outcome leaves the handshake the port was opened
                                 // with.
                                 privhEASYBusPort.Handshake = System.IO.Ports.Handshake.RequestToSend;
                             }
                         }
                         else
                         {
                             // The second probe could not be written, so detection ends without a
                             // converter.
                             base.PegelWandler = ePegelWandler.KonnteNichtErmitteltWerden;
                         }
                     }
                     else
                     {
                         base.PegelWandler = ePegelWandler.EB3000;
                     }
                     // The reply packet exists only on this path; on the path where the first send
                     // failed, only Sende is disposed below.
                     Empfangen.Dispose();
                     Empfangen = null;
                 }
                 else
                 {
                     base.PegelWandler = ePegelWandler.KonnteNichtErmitteltWerden;
                 }
                 Sende.Dispose();
                 Sende = null;

                 // Forces OK once the port has opened, whatever the probes found, so callers must
                 // read PegelWandler to learn whether detection succeeded.
                 Ergebnis = eEASYBusFehlerMeldungen.OK;
             }
             return Ergebnis;
         }

        #endregion        Public

        #endregion       Property
              
        #region          Construktoren 

        #region            Public
        /// <summary>
        /// Builds a SerialPort named "COM" plus the number at the given rate, with no parity, 8
        /// data bits and one stop bit; for example, 3 gives "COM3". It then hands the number to
        /// InitialisiereSerielleSchnittstelle. PortOeffnen is not called here, so no converter
        /// detection happens in the constructor.
        /// </summary>
        public clEASYBusKommunikation(Int16 ini16ComPortNummer,
                                      UInt32 inui32Baudrate,
                                      ePegelWandler inPegelwandler)
        {
            // Must run first: it zeroes privui32BaudRate, which the next step overwrites. Run
            // after that step, it would leave the port built at the right rate but BaudRate()
            // returning 0.
            InitializeComponents();
            
            privui32BaudRate = inui32Baudrate;
            // A converter other than NichtGewaehlt set here makes a later PortOeffnen at 4800 skip
            // detection.
            PegelWandler = inPegelwandler;
            privhEASYBusPort = new System.IO.Ports.SerialPort("COM" + ini16ComPortNummer.ToString(),
                                                              Convert.ToInt32(privui32BaudRate), 
                                                              System.IO.Ports.Parity.None,
                                                              8,
                                                              System.IO.Ports.StopBits.One);
                                                                         
             InitialisiereSerielleSchnittstelle(ini16ComPortNummer);
        }

        /// <summary>
        /// Creates no port. While privhEASYBusPort is null, ComPortIstGeoeffnet returns false,
        /// SendeDatenPaketUeberSchnittstelle reports PortNichtBereit, and the single-packet receive
        /// overloads return packets without reading.
        /// </summary>
        public clEASYBusKommunikation()
        {
            InitializeComponents();
        }
 
        #endregion         Public

        #region            Private

        /// <summary>
        /// Puts the error flag, both timestamps and the baud rate into their start values of false
        /// and 0.
        /// </summary>
        private void InitializeComponents()
        {
         
            privbLetzterEmpfangWarFehler = false;
            privi64ZeitPunktDesLetztenEmpfangs = 0;
            privi64ZeitPunktDesLetztenSendens = 0;
            privui32BaudRate = 0;
            privbComPortIstGeoeffnet = false;
        }

        #endregion         Private

        #endregion       Construktoren

       
        #region          Methoden

        #region            Public
        /// <summary>
        /// Returns the stored rate, which stays 0 after the parameterless constructor until
        /// BaudRate(UInt32) is called.
        /// </summary>
        public UInt32 BaudRate()
        {
            return privui32BaudRate;
        }
        /// <summary>
        /// Only stores the value. It changes the 230400 check in the ref receive overload, but not
        /// the rate of an existing port.
        /// </summary>
        public void BaudRate(UInt32 inui32BaudRate)
        {
            privui32BaudRate = inui32BaudRate;
        }
        /// <summary>
        /// Returns false when privhEASYBusPort is null or reading IsOpen throws; otherwise it
        /// returns IsOpen.
        /// </summary>
        public bool ComPortIstGeoeffnet()
        {
            bool bErgebnis = false;
            try
            {
                if (privhEASYBusPort != null)
                {
                    bErgebnis = privhEASYBusPort.IsOpen;
                }
                else
                {
                    bErgebnis = false;
                }
            }
            catch
            {
                bErgebnis = false;
            }
            return bErgebnis;
        }
        public void ComPortIstGeoeffnet(bool inbComPortIstGeoeffnet)
        {
            privbComPortIstGeoeffnet = inbComPortIstGeoeffnet;
        }



        /// <summary>
        ///  read exact one package from the @c Serial port 
        /// </summary>
        /// <returns>read EASYBusDatenPaket</returns>
        public clEASYBusDatenPaket HoleDatenPaketVonSchnittstelle(UInt64 inui64Index)
        {
            // Passes a data length of 3, so an ordinary reply gets the SechsByteNachricht length
            // while the two-argument overload still waits for and reads 6 bytes. Index 1 selects
            // EchtZeitUhrLesen instead.
            return HoleDatenPaketVonSchnittstelle(inui64Index, 3);
        }

        /// <summary>
        /// Reads as many whole packets as are already counted by VorhandeneDatenBytes, up to 2000,
        /// without waiting. Example: 20 bytes present and a length of 6 give 3 packets from 18
        /// bytes, leaving 2 bytes for a later read. When less than one packet is present it returns
        /// null; the error then stays NichtInitialisiert if the port is open and becomes
        /// HardwareNichtVorhanden if not.
        /// </summary>
        public clEASYBusDatenPaket[] HoleDatenPaketeVonSchnittstelle(UInt16 inui16DatenLaenge,
                                                                     out eEASYBusFehlerMeldungen outEASYBusFehler,
                                                                     out UInt32 outui32AnzahlDerGelesenenPakete)
        {
            outui32AnzahlDerGelesenenPakete = 0;

            clEASYBusDatenPaket[] EmpfangenePakete = null;
            outEASYBusFehler = eEASYBusFehlerMeldungen.NichtInitialisiert;
            UInt32 vorhandeneDatenLaenge = VorhandeneDatenBytes();
            
            if (vorhandeneDatenLaenge < inui16DatenLaenge)
            {
                if (privhEASYBusPort == null || !privhEASYBusPort.IsOpen)
                {
                    outEASYBusFehler = eEASYBusFehlerMeldungen.HardwareNichtVorhanden;                   
                }
            }
            else
            {
                UInt32 anzahlZuEmpfangenderPakete = vorhandeneDatenLaenge / inui16DatenLaenge;
                // Caps one call at 2000 packets, so with a length of 6 at most 12000 bytes are
                // read and the rest waits for the next call.
                if (2000 < anzahlZuEmpfangenderPakete)
                {
                    anzahlZuEmpfangenderPakete = 2000;
                }
                // The buffer is packets times length, a whole multiple, so a trailing partial
                // packet is left unread.
                byte[] alleEmpfangenenDaten = new byte[(anzahlZuEmpfangenderPakete * inui16DatenLaenge)];
                EmpfangenePakete = new clEASYBusDatenPaket[anzahlZuEmpfangenderPakete];
                UInt32 empfangeneDatenLaenge = 0;
                // One read covers all packets. Its single result decides below whether every
                // packet gets bytes or every packet gets the same error code.
                outEASYBusFehler = LeseBytesVonSchnittstelle(ref alleEmpfangenenDaten,
                                                             (UInt32)alleEmpfangenenDaten.Length,
                                                             out empfangeneDatenLaenge);
                for (UInt32 empfPaketIndex = 0; empfPaketIndex < anzahlZuEmpfangenderPakete; empfPaketIndex++)
                {
                    EmpfangenePakete[empfPaketIndex] = new clEASYBusDatenPaket();
                    // Each packet is preset as a reply to AnzeigeWertLesen from address 1 with the
                    // current converter before its bytes are added. MasterAnfrage(false) marks it
                    // as a reply rather than a request.
                    EmpfangenePakete[empfPaketIndex].EASYBusDatenPaket((byte)1,
                                                                       eEASYBusBefehl.AnzeigeWertLesen,
                                                                       base.PegelWandler);
                    EmpfangenePakete[empfPaketIndex].MasterAnfrage(false);
                    // The data length picks the DLC: 6 gives NeunByteNachricht, 3 gives
                    // SechsByteNachricht, and any other value gives UngueltigeNachrichtenLaenge,
                    // while the bytes are still cut at the given length.
                    if (inui16DatenLaenge == 6)
                    {
                        EmpfangenePakete[empfPaketIndex].DatenLaenge(eEASYBusDLC.NeunByteNachricht);
                    }
                    else if (inui16DatenLaenge == 3)
                    {
                        EmpfangenePakete[empfPaketIndex].DatenLaenge(eEASYBusDLC.SechsByteNachricht);
                    }
                    else
                    {
                        EmpfangenePakete[empfPaketIndex].DatenLaenge(eEASYBusDLC.UngueltigeNachrichtenLaenge);
                    }
                    if (outEASYBusFehler == eEASYBusFehlerMeldungen.OK)
                    {
                        // Offset of this packet in the shared buffer; with a length of 6, packet 2
                        // starts at byte 12.
                        UInt32 paketIndex = empfPaketIndex * inui16DatenLaenge;
                        EmpfangenePakete[empfPaketIndex].BytesHinzufuegen(alleEmpfangenenDaten,
                                                                          paketIndex,
                                                                          (SByte)inui16DatenLaenge);
                    }
                    else
                    {
                        // After a failed read no bytes are added, but the packet is still counted
                        // and returned.
                        EmpfangenePakete[empfPaketIndex].FehlerCode(outEASYBusFehler);    
                    }
                    // When packets are returned, the count always ends equal to the array length.
                    outui32AnzahlDerGelesenenPakete++;

                }
            }
            return  EmpfangenePakete;
        }


        /// <summary>
        ///  read exact one package from the @c Serial port 
        /// </summary>
        /// <returns>read EASYBusDatenPaket</returns>
        public clEASYBusDatenPaket HoleDatenPaketVonSchnittstelle(UInt64 inui64Index,UInt16 inui16DatenLaenge)
        {
            // Waits up to about 90 ms for 6 bytes, then reads exactly 6 and adds them to a preset
            // reply packet; extra bytes stay in the input. If the port is null or closed, a new
            // unfilled packet is returned at once, and the receive timestamp is left at now plus
            // 150.
            eEASYBusFehlerMeldungen Error = eEASYBusFehlerMeldungen.NichtInitialisiert;
            clEASYBusDatenPaket EmpfangenerByteWert = new clEASYBusDatenPaket();

            privi64ZeitPunktDesLetztenEmpfangs = SystemZaehlerInMilliSekunden() + 150;

            if ((privhEASYBusPort != null) && (privhEASYBusPort.IsOpen))
            {                              
                UInt32 vorhandeneDatenLaenge =  VorhandeneDatenBytes();       
                Int64 StartTime = SystemZaehlerInMilliSekunden();
                Int64 CurrentTime = 0;
                UInt64 DeltaTime = 0;
                // Fixed at 6 bytes for every index and data length; inui16DatenLaenge only chooses
                // the DLC.
                UInt32 alleDatenLaenge = 6;
                
                // Index 1 presets an EchtZeitUhrLesen reply with VariableNachricht length. Any
                // other index presets AnzeigeWertLesen with the DLC chosen from inui16DatenLaenge,
                // as in HoleDatenPaketeVonSchnittstelle.
                if (1 == inui64Index)
                {
                    EmpfangenerByteWert.EASYBusDatenPaket((byte)1, eEASYBusBefehl.EchtZeitUhrLesen,PegelWandler);
                    EmpfangenerByteWert.DatenLaenge(eEASYBusDLC.VariableNachricht);
                }
                else
                {
                    EmpfangenerByteWert.EASYBusDatenPaket((byte)1, eEASYBusBefehl.AnzeigeWertLesen,base.PegelWandler);
                    if (inui16DatenLaenge == 6)
                    {
                        EmpfangenerByteWert.DatenLaenge(eEASYBusDLC.NeunByteNachricht);
                    }
                    else if (inui16DatenLaenge == 3)
                    {
                        EmpfangenerByteWert.DatenLaenge(eEASYBusDLC.SechsByteNachricht);
                    }
                    else
                    {
                        EmpfangenerByteWert.DatenLaenge(eEASYBusDLC.UngueltigeNachrichtenLaenge);
                    }
                }
                EmpfangenerByteWert.MasterAnfrage(false);
                // Polls with 1 ms sleeps. Once 90 ms have passed since StartTime with fewer than 6
                // bytes, the packet is marked by KanalHatNichtGeantwortet and nothing is read.
                while (vorhandeneDatenLaenge < alleDatenLaenge)
                {
                    vorhandeneDatenLaenge = VorhandeneDatenBytes();
                    if (vorhandeneDatenLaenge < alleDatenLaenge)
                    {
                        Schlafen(1);
                        CurrentTime = SystemZaehlerInMilliSekunden();
                        DeltaTime = (UInt64)(CurrentTime - StartTime);
                        if (DeltaTime >= 90)
                        {
                            EmpfangenerByteWert.KanalHatNichtGeantwortet();
                            break;
                        }
                     }
                }
                if (vorhandeneDatenLaenge >= alleDatenLaenge)
                {
                    // Clamped to 6 so that bytes of a following packet stay in the input.
                    vorhandeneDatenLaenge = alleDatenLaenge;
                    byte[] alleEmpfangenenDaten = new byte[vorhandeneDatenLaenge];
                    UInt32 empfangeneDatenLaenge = 0;
                    Error = LeseBytesVonSchnittstelle(ref alleEmpfangenenDaten,
                                                      vorhandeneDatenLaenge,
                                                      out empfangeneDatenLaenge);
                    if (Error == eEASYBusFehlerMeldungen.OK)
                    {
                        if (empfangeneDatenLaenge == vorhandeneDatenLaenge)
                        {
                            EmpfangenerByteWert.BytesHinzufuegen(alleEmpfangenenDaten, (SByte)vorhandeneDatenLaenge);
                        }
                        else
                        {
                            EmpfangenerByteWert.BytesHinzufuegen(alleEmpfangenenDaten, (SByte)vorhandeneDatenLaenge);
                        }
                    }
                    else
                    {
                        // A failed read records its code on the packet and adds no bytes.
                        EmpfangenerByteWert.FehlerCode(Error);
                    }
                }
                // Marks the end of this receive, so the send gap counts from here.
                privi64ZeitPunktDesLetztenEmpfangs = SystemZaehlerInMilliSekunden();
            }
            return EmpfangenerByteWert;
        }

        /// <summary>
        ///  read exact one package from the @c Serial port 
        ///  check addres for matching
        /// </summary>
        /// <returns>read EASYBusDatenPaket</returns>
        public clEASYBusDatenPaket HoleDatenPaketVonSchnittstelle(ref clEASYBusDatenPaket refEASYBusAufruf)
        {
            // Reads one reply to the request refEASYBusAufruf and checks it against that request,
            // reusing the same reply object on each pass of the outer loop. A pass waits for a
            // 3-byte head, builds the packet from it, reads the bytes FehlendeDatenBytes reports,
            // and then keeps reading 3-byte chunks while bytes are still missing. The loop repeats
            // only when a pass ends with Error set to AntwortSindEchoDaten; every other result
            // returns.
            eEASYBusFehlerMeldungen Error = eEASYBusFehlerMeldungen.NichtInitialisiert;

            clEASYBusDatenPaket EmpfangenerByteWert = new clEASYBusDatenPaket();
            do
            {


                // Pushes the last-receive mark 150 ms ahead for the length of this pass; the final
                // step replaces it with the real end time.
                privi64ZeitPunktDesLetztenEmpfangs = SystemZaehlerInMilliSekunden() + 150;

                if ((privhEASYBusPort != null) && (ComPortIstGeoeffnet()))
                {
                    // Base timeout: the request's own maximum wait for the current converter plus
                    // AdditionalDelay. The later waits rebuild their timeout from the same parts.
                    int timeOut = refEASYBusAufruf.MaximaleWarteZeitAufAntwortInMilliSekunden(base.PegelWandler) + (int)AdditionalDelay;
                    if (EmpfangenerByteWert != null)
                    {

                        Int64 StartTime = SystemZaehlerInMilliSekunden();
                        Int64 CurrentTime = 0;
                        UInt64 DeltaTime = 0;

                        UInt32 vorhandeneDatenLaenge = VorhandeneDatenBytes();
                        // At 230400 baud the whole head and body read is skipped, so the reply
                        // keeps its state from before this pass.
                        if (230400 != privui32BaudRate)
                        {
                            // Head wait: sleeps Schlafen(0) and Schlafen(1) each round until 3
                            // bytes are present. After the timeout, an empty input gets one more
                            // 10 ms. Then 3 or more bytes continue normally, while fewer mark the
                            // reply as not answered with SensormodulAntwortetNicht.
                            while (vorhandeneDatenLaenge < 3)
                            {
                                vorhandeneDatenLaenge = VorhandeneDatenBytes();
                                if (vorhandeneDatenLaenge < 3)
                                {
                                    Schlafen(0);
                                    CurrentTime = SystemZaehlerInMilliSekunden();
                                    DeltaTime = (UInt64)(CurrentTime - StartTime);
                                    if (DeltaTime > refEASYBusAufruf.MaximaleWarteZeitAufAntwortInMilliSekunden(base.PegelWandler) + AdditionalDelay)
                                    {
                                        if (0 == vorhandeneDatenLaenge)
                                        {
                                            Schlafen(10);
                                        }
                                        UInt32 nochmaligeVorhandeneDatenLaenge = VorhandeneDatenBytes();
                                        if (3 <= nochmaligeVorhandeneDatenLaenge)
                                        {
                                            vorhandeneDatenLaenge = VorhandeneDatenBytes();
                                            break;
                                        }
                                        else
                                        {
                                            Error = eEASYBusFehlerMeldungen.SensormodulAntwortetNicht;
                                            EmpfangenerByteWert.KanalHatNichtGeantwortet();
                                            break;
                                        }
                                    }
                                }
                                Schlafen(1);
                            }
                            if (vorhandeneDatenLaenge >= 3)
                            {
                                // Restarts the clock so that the body timeout is measured from the
                                // arrival of the head, not from the start of the pass.
                                StartTime = SystemZaehlerInMilliSekunden();
                                // Reads exactly 3 bytes even if more are present; the rest is read
                                // as body below.
                                vorhandeneDatenLaenge = 3;
                                byte[] alleEmpfangenenDaten = new byte[vorhandeneDatenLaenge];
                                UInt32 empfangeneDatenLaenge = 0;
                                Error = LeseBytesVonSchnittstelle(ref alleEmpfangenenDaten,
                                                                  vorhandeneDatenLaenge,
                                                                  out empfangeneDatenLaenge);
                                if (Error == eEASYBusFehlerMeldungen.OK)
                                {
                                    // Rebuilds the reply from the head alone. From these bytes the
                                    // packet reports how many bytes are still missing, and a count
                                    // of zero skips every body read.
                                    EmpfangenerByteWert.EASYBusDatenPaket(alleEmpfangenenDaten, (SByte)empfangeneDatenLaenge);

                                    if (EmpfangenerByteWert.FehlendeDatenBytes() > 0)
                                    {
                                        vorhandeneDatenLaenge = 0;
                                        // The body timeout grows with what is still to come.
                                        // Example: a request wait of 50, 6 missing bytes, 2 bytes
                                        // already waiting and an AdditionalDelay of 0 give 50 + 7
                                        // + 12 + 4 = 73. Adding 20 for EB2000 gives 93, or adding
                                        // 10 for EB3000 gives 83. The sum is cast to Int16 before
                                        // the converter extra is added.
                                        timeOut = (Int16)(refEASYBusAufruf.MaximaleWarteZeitAufAntwortInMilliSekunden(base.PegelWandler) 
                                                                + 7 
                                                                + 2 * EmpfangenerByteWert.FehlendeDatenBytes()
                                                                + 2 * VorhandeneDatenBytes()
                                                                + AdditionalDelay);
                                        if (ePegelWandler.EB2000 == base.PegelWandler)
                                        {
                                            timeOut += 20;

                                        }
                                        else if (ePegelWandler.EB3000 == base.PegelWandler)
                                        {
                                            timeOut += 10;
                                        }
                                        // Body wait past the timeout: an empty input gets 3 ms
                                        // more, and enough bytes then continue. Zero bytes mark
                                        // the reply as not answered. A partial count gets one full
                                        // extra timeout of sleep and then either continues or ends
                                        // with FalscheNachrichtenLaenge.
                                        while (vorhandeneDatenLaenge < EmpfangenerByteWert.FehlendeDatenBytes())
                                        {
                                            vorhandeneDatenLaenge = VorhandeneDatenBytes();
                                            if (vorhandeneDatenLaenge < EmpfangenerByteWert.FehlendeDatenBytes())
                                            {
                                                Schlafen(0);
                                                CurrentTime = SystemZaehlerInMilliSekunden();
                                                DeltaTime = (UInt64)(CurrentTime - StartTime);
                                                if (DeltaTime > (UInt64)timeOut)
                                                {
                                                   if (0 == vorhandeneDatenLaenge)
                                                    {
                                                        Schlafen(3);
                                                    }
                                                    UInt32 nochmaligeVorhandeneDatenLaenge = VorhandeneDatenBytes();
                                                    if (nochmaligeVorhandeneDatenLaenge >= EmpfangenerByteWert.FehlendeDatenBytes())
                                                    {
                                                        vorhandeneDatenLaenge = VorhandeneDatenBytes();
                                                        break;
                                                    }
                                                    else 
                                                    {
                                                        if (0 == nochmaligeVorhandeneDatenLaenge)
                                                        {
                                                            EmpfangenerByteWert.KanalHatNichtGeantwortet();
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            Schlafen((UInt32)timeOut);
                                                            nochmaligeVorhandeneDatenLaenge = VorhandeneDatenBytes();
                                                            if (nochmaligeVorhandeneDatenLaenge >= EmpfangenerByteWert.FehlendeDatenBytes())
                                                            {
                                                                vorhandeneDatenLaenge = VorhandeneDatenBytes();
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                EmpfangenerByteWert.FehlerCode(eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge);
                                                                break;
                                                            }

                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (vorhandeneDatenLaenge >= EmpfangenerByteWert.FehlendeDatenBytes())
                                        {
                                            // Reads exactly the missing count, leaving any
                                            // following bytes in the input.
                                            vorhandeneDatenLaenge = EmpfangenerByteWert.FehlendeDatenBytes();
                                            byte[] restlicheEmpfangenenDaten = new byte[vorhandeneDatenLaenge];
                                            empfangeneDatenLaenge = 0;
                                            Error = LeseBytesVonSchnittstelle(ref restlicheEmpfangenenDaten,
                                                                              vorhandeneDatenLaenge,
                                                                              out empfangeneDatenLaenge);
                                            if (Error == eEASYBusFehlerMeldungen.OK)
                                            {

                                                // After this addition FehlendeDatenBytes may still
                                                // be positive, which the chunk loop below handles.
                                                EmpfangenerByteWert.BytesHinzufuegen(restlicheEmpfangenenDaten, (SByte)vorhandeneDatenLaenge);
                                            }
                                            else
                                            {
                                                EmpfangenerByteWert.FehlerCode(Error);
                                            }

                                        }

                                        // lese auch eventuelle restliche Ziffern / Buchstaben der Miliwerte
                                        while (0 < EmpfangenerByteWert.FehlendeDatenBytes())
                                        {
                                            // Each round waits for and reads one more 3-byte chunk
                                            // while the reply still reports missing bytes, with a
                                            // fresh start time and a timeout built like the body
                                            // timeout. A round ends the loop when the chunk wait
                                            // fails or when the reply's FehlerCode turns non-OK
                                            // after adding. A failed read only records its code,
                                            // and the loop goes on while bytes are missing.
                                            StartTime = SystemZaehlerInMilliSekunden();
                                            vorhandeneDatenLaenge = 0;
                                            timeOut = (Int16)(refEASYBusAufruf.MaximaleWarteZeitAufAntwortInMilliSekunden(base.PegelWandler) 
                                                            + 7 
                                                            + 2 * EmpfangenerByteWert.FehlendeDatenBytes()
                                                            + 2 * VorhandeneDatenBytes()
                                                            + AdditionalDelay);
                                            if (ePegelWandler.EB2000 == base.PegelWandler)
                                            {
                                                timeOut += 20;

                                            }
                                            else if (ePegelWandler.EB3000 == base.PegelWandler)
                                            {
                                                timeOut += 10;
                                            }
                                            while (vorhandeneDatenLaenge < 3)
                                            {
                                                vorhandeneDatenLaenge = VorhandeneDatenBytes();
                                                if (vorhandeneDatenLaenge < 3)
                                                {
                                                    Schlafen(1);
                                                    CurrentTime = SystemZaehlerInMilliSekunden();
                                                    DeltaTime = (UInt64)(CurrentTime - StartTime);
                                                    if (DeltaTime > (UInt64)timeOut)
                                                    {
                                                        // On timeout, an empty input ends with
                                                        // KanalHatNichtGeantwortet. One or two bytes get one
                                                        // extra timeout of sleep and then either proceed or
                                                        // end with FalscheNachrichtenLaenge.
                                                        if (0 == VorhandeneDatenBytes())
                                                        {
                                                            EmpfangenerByteWert.KanalHatNichtGeantwortet();
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            Schlafen((UInt32)timeOut);
                                                            if (VorhandeneDatenBytes() >= 3)
                                                            {
                                                                vorhandeneDatenLaenge = VorhandeneDatenBytes();
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                EmpfangenerByteWert.FehlerCode(eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge);
                                                                break;
                                                            }

                                                        }
                                                    }
                                                }
                                            }

                                            if (vorhandeneDatenLaenge >= 3)
                                            {
                                                // Chunks are requested 3 bytes at a time, and the
                                                // count actually read is what gets added.
                                                byte[] weitereEmpfangenenDaten = new byte[3];
                                                Error = LeseBytesVonSchnittstelle(ref weitereEmpfangenenDaten,
                                                                                  3,
                                                                                  out empfangeneDatenLaenge);
                                                if (Error == eEASYBusFehlerMeldungen.OK)
                                                {
                                                    EmpfangenerByteWert.BytesHinzufuegen(weitereEmpfangenenDaten, (SByte)empfangeneDatenLaenge);
                                                    Error = EmpfangenerByteWert.FehlerCode();
                                                    if (eEASYBusFehlerMeldungen.OK == Error)
                                                    {
                                                        EmpfangenerByteWert.FehlerCode(Error);
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    EmpfangenerByteWert.FehlerCode(Error);
                                                }
                                            }
                                            else
                                            {
                                                break;
                                            }

                                        }

                                        StartTime = SystemZaehlerInMilliSekunden();
                                        // The reply is checked against the request only when its
                                        // own FehlerCode is OK after all reads.
                                        Error = EmpfangenerByteWert.FehlerCode();
                                        if (Error == eEASYBusFehlerMeldungen.OK)
                                        {
                                            // The checks are skipped for master requests, which
                                            // the echo check further down handles. They are also
                                            // skipped for requests to address 255, for
                                            // NoAchnowlede requests and for requests that carry
                                            // PortNichtBereit.
                                            if ((EmpfangenerByteWert.MasterAnfrage()  == false)
                                                && (refEASYBusAufruf.Adresse() != 255) 
                                                && (refEASYBusAufruf.EASYBusBefehl() != eEASYBusBefehl.NoAchnowlede)
                                                && (refEASYBusAufruf.FehlerCode() != eEASYBusFehlerMeldungen.PortNichtBereit))
                                            {
                                                // Any address other than 252 is compared by Adresse
                                                // and command; address 252 is compared by
                                                // KnotenAdresse instead.
                                                if (refEASYBusAufruf.Adresse() != 252)
                                                {
                                                    if ((refEASYBusAufruf.Adresse() != EmpfangenerByteWert.Adresse())
                                                        && (255 != refEASYBusAufruf.Adresse()))
                                                    {
                                                        Error = eEASYBusFehlerMeldungen.RueckgeleseneAdresseFalsch;
                                                    }
                                                    // The checks run in order and each failure
                                                    // overwrites Error, so a command mismatch replaces
                                                    // an address mismatch. When the command matches, a
                                                    // value mismatch can replace the address mismatch
                                                    // too.
                                                    if (EmpfangenerByteWert.EASYBusBefehl() != refEASYBusAufruf.EASYBusBefehl())
                                                    {
                                                        Error = eEASYBusFehlerMeldungen.UnerwarteteAntwort;
                                                    }
                                                    else
                                                    {
                                                        // For commands that are not read commands, the reply
                                                        // must echo the written float and integer values;
                                                        // either difference gives
                                                        // GesendeterWertUngleichEmpfangenerWertCRCIstOK.
                                                        if (!EASYBusHilfsFunktionen.IstLeseBefehl(refEASYBusAufruf.EASYBusBefehl()))
                                                        {
                                                            if (refEASYBusAufruf.FloatWert() != EmpfangenerByteWert.FloatWert())
                                                            {
                                                                Error = eEASYBusFehlerMeldungen.GesendeterWertUngleichEmpfangenerWertCRCIstOK;
                                                            }
                                                            else if (refEASYBusAufruf.IntegerWert() != EmpfangenerByteWert.IntegerWert())
                                                            {
                                                                Error = eEASYBusFehlerMeldungen.GesendeterWertUngleichEmpfangenerWertCRCIstOK;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Among read commands, only
                                                            // GeraeteSpezifischeFunktion with a float value of
                                                            // at least 256 has its integer value compared.
                                                            if ((eEASYBusBefehl.GeraeteSpezifischeFunktion == refEASYBusAufruf.EASYBusBefehl())
                                                                && (refEASYBusAufruf.FloatWert() >= 256))
                                                            {
                                                                if (refEASYBusAufruf.IntegerWert() != EmpfangenerByteWert.IntegerWert())
                                                                {
                                                                    Error = eEASYBusFehlerMeldungen.GesendeterWertUngleichEmpfangenerWertCRCIstOK;
                                                                }

                                                            }
                                                        }
                                                    }
                                                }
                                                else // Programmieradresse ist im Suchbetrieb, da wird die Suchfunktionsadresse zum prüfadressenvergleich herangezogen
                                                {
                                                    // A differing KnotenAdresse is accepted only for a
                                                    // SuchFunktion request whose KnotenAdresse is 15.
                                                    // Example: a search sent with node address 15 and
                                                    // answered by node 3 stays OK, while the same reply
                                                    // to any other node command gives
                                                    // RueckgeleseneAdresseFalsch.
                                                    if (refEASYBusAufruf.KnotenAdresse() != EmpfangenerByteWert.KnotenAdresse())
                                                    {
                                                        if (refEASYBusAufruf.EASYBusKnotenBefehl() != eEASYBusKnotenBefehl.SuchFunktion)
                                                        {
                                                            Error = eEASYBusFehlerMeldungen.RueckgeleseneAdresseFalsch;
                                                        }
                                                        else if (refEASYBusAufruf.KnotenAdresse() != 15)
                                                        {
                                                            Error = eEASYBusFehlerMeldungen.RueckgeleseneAdresseFalsch;
                                                        }
                                                    }
                                                }
                                            }
                                            // Writes the check result back onto the reply, where
                                            // callers read it through FehlerCode().
                                            EmpfangenerByteWert.FehlerCode(Error);
                                        }
                                    }
                                } // if (Error == eEASYBusFehlerMeldungen.OK)
                                else
                                {
                                    // A failed head read resets the reply to a NoAchnowlede packet
                                    // from address 1 that carries the read error.
                                    EmpfangenerByteWert.EASYBusDatenPaket((byte)1, eEASYBusBefehl.NoAchnowlede,base.PegelWandler);
                                    EmpfangenerByteWert.FehlerCode(Error);
                                }
                            } // if (vorhandeneDatenLaenge >= 3)
                            else
                            {
                                // Head timeout: with 1 or 2 stray bytes, both port buffers are
                                // discarded and the reply also gets FalscheNachrichtenLaenge. With
                                // no bytes, only the not-answered mark stays.
                                if (vorhandeneDatenLaenge != 0)
                                {
                                    privhEASYBusPort.DiscardInBuffer();
                                    privhEASYBusPort.DiscardOutBuffer();
                                    EmpfangenerByteWert.FehlerCode(eEASYBusFehlerMeldungen.FalscheNachrichtenLaenge);
                                }
                            }
                        }
                    } // if (EmpfangenerByteWert != null)
                }
                // A reply that is itself a master request is compared byte by byte with the
                // request just sent. The same length and the same bytes give AntwortSindEchoDaten
                // and another pass to read the real answer. A differing byte gives
                // EchodatenNichtIdentisch and a differing length gives EchodatenUnvollstaendig,
                // and both end the loop.
                if (eEASYBusFehlerMeldungen.OK == EmpfangenerByteWert.FehlerCode())
                {
                   // vergleich der gesendeten und bestätigten daten (Echoerkennung)
                    if (EmpfangenerByteWert.MasterAnfrage())
                    {
                        if (EmpfangenerByteWert.AnzahlDerVorhandeneDatenBytes() == refEASYBusAufruf.AnzahlDerVorhandeneDatenBytes())
                        {
                           
                            Error = eEASYBusFehlerMeldungen.AntwortSindEchoDaten;
                            privbLetzterEmpfangWarFehler = true;
                            for (int Index = 0; Index < EmpfangenerByteWert.AnzahlDerVorhandeneDatenBytes(); Index++)
                            {
                                if (EmpfangenerByteWert.DatenBytes()[Index] != refEASYBusAufruf.DatenBytes()[Index])
                                {
                                    Error = eEASYBusFehlerMeldungen.EchodatenNichtIdentisch;
                                    privbLetzterEmpfangWarFehler = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            Error = eEASYBusFehlerMeldungen.EchodatenUnvollstaendig;
                            privbLetzterEmpfangWarFehler = true;
                        }
                        EmpfangenerByteWert.FehlerCode(Error);
                    }
                    else
                    {
                        // Only this path, an OK reply that is not a request, clears the error
                        // flag, which gives the next send the short 7 ms gap.
                        privbLetzterEmpfangWarFehler = false;
                    }
                }
                else
                {
                    privbLetzterEmpfangWarFehler = true;
                    // A negative acknowledgement to a request for address 252 that comes from a
                    // different address is marked with EASYLog20kHatAufEB3000AnfrageGeantwortet.
                    // Setting Error to AntwortSindEchoDaten then causes another pass.
                    if ((252 == refEASYBusAufruf.Adresse())
                        && (eEASYBusFehlerMeldungen.NegativeQuittungVomSensormodul == EmpfangenerByteWert.FehlerCode())
                        && (EmpfangenerByteWert.Adresse() != refEASYBusAufruf.Adresse()))
                    {
                        Error = eEASYBusFehlerMeldungen.AntwortSindEchoDaten;
                        EmpfangenerByteWert.EASYLog20kHatAufEB3000AnfrageGeantwortet = true;
                    }
                    // A negatively acknowledged reply takes over the request's command, float and
                    // integer values, so callers see the values of the request that received it.
                    if(EmpfangenerByteWert.FehlerCode()==eEASYBusFehlerMeldungen.NegativeQuittungVomSensormodul)
                    {
                        EmpfangenerByteWert.EASYBusBefehl(refEASYBusAufruf.EASYBusBefehl());
                        EmpfangenerByteWert.FloatWert(refEASYBusAufruf.FloatWert());
                        EmpfangenerByteWert.IntegerWert(refEASYBusAufruf.IntegerWert());
                    }
                }
            } while (Error == eEASYBusFehlerMeldungen.AntwortSindEchoDaten);
            // Real end of the receive; the send gaps are measured from here.
            privi64ZeitPunktDesLetztenEmpfangs = SystemZaehlerInMilliSekunden();
            return EmpfangenerByteWert;

        }//public clEASYBusDatenPaket HoleDatenPaketVonSchnittstelle(ref clEASYBusDatenPaket refEASYBusAufruf)
        

        /// <summary>
        /// Returns an absolute counter value, not a duration: the last receive time plus 150 for
        /// EB2000, plus 25 for EB3000, and plus nothing otherwise. Callers subtract the current
        /// counter. Example: a last receive at 4000 with EB2000 gives 4150, so a send attempted at
        /// 4100 waits about 50 ms more.
        /// </summary>
        public Int64 i64WarteZeitBisZumNaechstenSendeZeitPunkt()
        {
            Int64  i64WarteZeitBisZumNaechstenSendeZeitPunkt = privi64ZeitPunktDesLetztenEmpfangs;
            if(ePegelWandler.EB2000==base.PegelWandler)
            {
                i64WarteZeitBisZumNaechstenSendeZeitPunkt= privi64ZeitPunktDesLetztenEmpfangs + 150;
            }
            else if(ePegelWandler.EB3000==base.PegelWandler)
            {
                i64WarteZeitBisZumNaechstenSendeZeitPunkt = privi64ZeitPunktDesLetztenEmpfangs + 25;
            }
            return i64WarteZeitBisZumNaechstenSendeZeitPunkt;
        }

        /// <summary>
        /// Returns true when the port is not open. Otherwise it writes "AT?\r\n", waits 25 ms and
        /// reads whatever has arrived. The result is false only when that text contains none of
        /// "OK", "ERROR" and "$GPG", and the text read is consumed from the input.
        /// </summary>
        public bool IsPortReactingOnATCommands()
        {
            bool bErgebnis = true;
            if (ComPortIstGeoeffnet())
            {
                privhEASYBusPort.Write("AT?\r\n");
                string ATAntwort = "";
                System.Threading.Thread.Sleep(25);
                ATAntwort = privhEASYBusPort.ReadExisting();
                if ((!ATAntwort.Contains("OK")) && (!ATAntwort.Contains("ERROR")) && (!ATAntwort.Contains("$GPG")))
                {
                    bErgebnis = false;
                }
                else
                {
                    bErgebnis = true;
                }
            }
            return bErgebnis;
        }

        /// <summary>
        /// Sends only when the port is open and PufferLeeren returns 0. A non-zero return sends
        /// nothing and leaves the result at UnbekannterFehlerCode, while a closed port gives
        /// PortNichtBereit. Before sending, it waits 7 ms after the last receive, or 50 ms after a
        /// failed one, and then until the converter gap from
        /// i64WarteZeitBisZumNaechstenSendeZeitPunkt has passed.
        /// </summary>
        public eEASYBusFehlerMeldungen SendeDatenPaketUeberSchnittstelle(ref clEASYBusDatenPaket inEASYBusDatenPaket)
        {
            eEASYBusFehlerMeldungen Ergebnis = eEASYBusFehlerMeldungen.UnbekannterFehlerCode;

            if (ComPortIstGeoeffnet())
            {

                if(PufferLeeren() == 0)
                {
                    #region       horche ob noch irgend welche Daten am Bus sind die auf die Empfangsliste gehören
                    Int64 CurrentTime = SystemZaehlerInMilliSekunden();
                    if (false == privbLetzterEmpfangWarFehler)
                    {
                        // Waits with Schlafen(0); for example, a last receive at 9000 without
                        // error lets this step end at 9007.
                        while (((SystemZaehlerInMilliSekunden()) - privi64ZeitPunktDesLetztenEmpfangs) < 7)
                        {
                            Schlafen(0);
                        }
                    }
                    else
                    {
                        while (((SystemZaehlerInMilliSekunden()) - privi64ZeitPunktDesLetztenEmpfangs) < 50)
                        {
                            Schlafen(0);
                        }
                    }
                    #endregion

                    // Runs after the settle wait, in 5 ms steps. For EB2000 the 150 ms gap is
                    // longer than either settle wait. For converters other than EB2000 and EB3000,
                    // the target is the last receive time itself, so the loop ends at once.
                    Int64 naechsterSendeZeitPunkt = i64WarteZeitBisZumNaechstenSendeZeitPunkt() - SystemZaehlerInMilliSekunden();
                    while (naechsterSendeZeitPunkt > 0)
                    {
                        Schlafen(5);
                        naechsterSendeZeitPunkt = i64WarteZeitBisZumNaechstenSendeZeitPunkt() - SystemZaehlerInMilliSekunden();
                    }
                    // Only commands that are not read commands go through the read-back step; read
                    // commands are sent directly.
                    if (!EASYBusHilfsFunktionen.IstLeseBefehl(inEASYBusDatenPaket.EASYBusBefehl()))
                    {
                        clEASYBusDatenPaket readBackPaket = new clEASYBusDatenPaket();
                        bool EineAntwortIstZuErwarten = false;

                        // The six listed setters are read back with AnzeigeWertLesen,
                        // OffsetKorrekturSetzen with OffsetKorrekturLesen and
                        // SteigungsKorrekturSetzen with SteigungsKorrekturLesen. Every other write
                        // command skips the read-back.
                        switch (inEASYBusDatenPaket.EASYBusBefehl())
                        {
                            case eEASYBusBefehl.AlarmGrenzeMaxSetzen:
                            case eEASYBusBefehl.AlarmGrenzeMinSetzen:
                            case eEASYBusBefehl.MaxWertSpeicherSetzen:
                            case eEASYBusBefehl.MinWertSpeicherSetzen:
                            case eEASYBusBefehl.AnzeigeBereichMaxSetzen:
                            case eEASYBusBefehl.AnzeigeBereichMinSetzen:
                            {
                                readBackPaket.EASYBusDatenPaket(inEASYBusDatenPaket.Adresse(),
                                    eEASYBusBefehl.AnzeigeWertLesen,
                                    base.PegelWandler);
                                EineAntwortIstZuErwarten = true;
                                break;
                            }
                            case eEASYBusBefehl.OffsetKorrekturSetzen:
                            {
                                readBackPaket.EASYBusDatenPaket(inEASYBusDatenPaket.Adresse(),
                                   eEASYBusBefehl.OffsetKorrekturLesen,
                                   base.PegelWandler);
                                EineAntwortIstZuErwarten = true;
                                break;
                            }
                            case eEASYBusBefehl.SteigungsKorrekturSetzen:
                            {
                                readBackPaket.EASYBusDatenPaket(inEASYBusDatenPaket.Adresse(),
                                   eEASYBusBefehl.SteigungsKorrekturLesen,
                                   base.PegelWandler);
                                EineAntwortIstZuErwarten = true;
                                break;
                            }
                            default:
                            {
                                break;
                            }
                        }

                        if(EineAntwortIstZuErwarten)
                        {
                            Schlafen(0);
                            // The read-back request is written directly by
                            // SendeBytesUeberSchnittstelle, without this method's waits or buffer
                            // check. Its reply is read through the ref receive overload, with all
                            // the checks that apply there.
                            SendeBytesUeberSchnittstelle(readBackPaket.DatenBytes(), readBackPaket.AnzahlDerVorhandeneDatenBytes());
                            clEASYBusDatenPaket antwortPaket = HoleDatenPaketVonSchnittstelle(ref readBackPaket);
                            // The outgoing packet is rebuilt with its own address, command and
                            // float value plus the read-back's IntegerWert. The flag passed is
                            // false when the read-back reply was a NeunByteNachricht and true
                            // otherwise.
                            if(eEASYBusDLC.NeunByteNachricht == antwortPaket.DatenLaenge())
                            {
                                // ergebnis war ein gesendeter float
                                inEASYBusDatenPaket.EASYBusDatenPaket(inEASYBusDatenPaket.Adresse(), inEASYBusDatenPaket.EASYBusBefehl(),
                                                                     inEASYBusDatenPaket.FloatWert(), false, antwortPaket.IntegerWert(), base.PegelWandler);
                            }
                            else
                            {
                                // ergebnis war ein gesendeter integer
                                inEASYBusDatenPaket.EASYBusDatenPaket(inEASYBusDatenPaket.Adresse(), inEASYBusDatenPaket.EASYBusBefehl(),
                                                                     inEASYBusDatenPaket.FloatWert(), true, antwortPaket.IntegerWert(), base.PegelWandler);
                            }

                            // The read-back reply reset the receive time, so the converter gap is
                            // waited out again before the real send.
                            naechsterSendeZeitPunkt = i64WarteZeitBisZumNaechstenSendeZeitPunkt() - SystemZaehlerInMilliSekunden();
                            while (naechsterSendeZeitPunkt > 0)
                            {
                                Schlafen(5);
                                naechsterSendeZeitPunkt = i64WarteZeitBisZumNaechstenSendeZeitPunkt() - SystemZaehlerInMilliSekunden();
                            }
                        }
                    }

                    // The result of the actual write; the read-back's outcome does not change it.
                    Ergebnis = SendeBytesUeberSchnittstelle(inEASYBusDatenPaket.DatenBytes(),
                                                            inEASYBusDatenPaket.AnzahlDerVorhandeneDatenBytes());                
                }           
            }
            else
            {
                Ergebnis = eEASYBusFehlerMeldungen.PortNichtBereit;
            }
            privi64ZeitPunktDesLetztenSendens = SystemZaehlerInMilliSekunden();
            return Ergebnis;
        }

        /// <summary>
        /// Returns true for BreakZustandDetektiert, FrameFehlerDetektiert,
        /// ZeichenPufferUeberlaufAufgetreten, EingangsPufferUeberlaufAufgetreten,
        /// ParityFehlerDetektiert and PortNichtBereit, and false for every other code, OK included.
        /// </summary>
        public bool SchnittstellenFehler(eEASYBusFehlerMeldungen inEASYBusFehlerMeldung)
        {
            bool bErgebnis = false;
            if ((eEASYBusFehlerMeldungen.BreakZustandDetektiert == inEASYBusFehlerMeldung)
                 || (eEASYBusFehlerMeldungen.FrameFehlerDetektiert == inEASYBusFehlerMeldung)
                 || (eEASYBusFehlerMeldungen.ZeichenPufferUeberlaufAufgetreten == inEASYBusFehlerMeldung)
                 || (eEASYBusFehlerMeldungen.EingangsPufferUeberlaufAufgetreten == inEASYBusFehlerMeldung)
                 || (eEASYBusFehlerMeldungen.ParityFehlerDetektiert == inEASYBusFehlerMeldung)
                 || (eEASYBusFehlerMeldungen.PortNichtBereit == inEASYBusFehlerMeldung))
            {
                bErgebnis = true;
            }
            else
            {
                bErgebnis = false;
            }
            return bErgebnis;
        }

 

        #endregion       Public

        #region          Private

        #endregion       Private
        #endregion       Methoden

        #region          Persistenz-Steuerung

        #region           Property
        /// <summary>
        /// True from the first Dispose(bool) call on, whether or not disposal succeeded.
        /// </summary>
        public bool IsDisposing
        {
            get { return privbDisposing; }
        }

        /// <summary>
        /// True only after base disposal has completed without an exception.
        /// </summary>
        public bool IsDisposed
        {
            get { return privbDisposed; }
        }
        #endregion        Property

        #region          Methoden
        /// <summary>
        /// Because the class lists IDisposable again, calls through an IDisposable reference land
        /// here. Calls through a clSerielleKommunikation reference reach the base Dispose.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Runs base disposal at most once with the given flag, and suppresses finalization only on
        /// the explicit path. Exceptions are caught and dropped, so if base.Dispose throws,
        /// privbDisposed stays false and a later call tries again.
        /// </summary>
        protected override void Dispose(bool inbDisposing)
        {
            try
            {
                privbDisposing = true;
                if (privbDisposed == false)
                {
                    base.Dispose(inbDisposing);

                    privbDisposed = (true);

                    if (inbDisposing)
                    {
                        GC.SuppressFinalize(this);
                    }
                } 
            }
           catch  {}
        }


        /// <summary>
        /// The finalizer path passes false, so SuppressFinalize is not called, and the base
        /// receives false.
        /// </summary>
        ~clEASYBusKommunikation()
        {
            Dispose(false);
        }
        #endregion       Methoden
        #endregion       Persistenz-Steuerung


        #region          Subclass
        /// <summary>
        /// Holds a serial number and bus address pair, set once in the constructor, that SysInit
        /// records for each module it finds.
        /// </summary>
        public class clModule
        {
            private UInt32 privui32SerienNummer;

            private byte privbAdresse;

            public UInt32 SerienNummer
            {
                get
                {
                    return privui32SerienNummer;
                }
            }

            public byte Adresse
            {
                get
                {
                    return privbAdresse;
                }
            }

            public clModule(UInt32 inui32SerienNummer, byte inbAdresse)
            {
                privui32SerienNummer = inui32SerienNummer;
                privbAdresse = inbAdresse;
            }
        }
        #endregion       Subclass


        /*  
         * B E G I N N ( PROGRAMMIERSCHNITTSTELLE ) ----------------------------------
         */
        public UInt16 SysInit()
        {
            // Resets all modules, then searches them by serial number and sends AdresseZuweisen to
            // address 251 for each one found, returning how many were found. A clean OK answer to
            // the first search is taken directly. CRCCodeFalsch, RueckgeleseneAdresseFalsch or
            // UebertragungsfehlerFFeldNichtKorrekt start a digit-by-digit search over the serial
            // number.
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            byte                        byAdresse;
            UInt16                      uiResult;
            UInt32                      uiSerNum;
            List<clModule>              arrModules;
            clEASYBusDatenPaket         objEASYBusAufruf = new clEASYBusDatenPaket();
            clEASYBusDatenPaket         objEASYBusAntwort = new clEASYBusDatenPaket();
            eEASYBusFehlerMeldungen   iRetCode;

            // The reset and the first search both go to address 0xFF with serial number
            // 0xFFFFFFFF.
            byAdresse   = 0xFF; 
            uiResult    = 0;
            uiSerNum    = 0xFFFFFFFF;
            arrModules  = new List<clModule>();

            // L A N G E   Z E I T   R E S E T 
            objEASYBusAufruf.EASYBusDatenPaket(byAdresse, eEASYBusBefehl.SensorModulZuruecksetzen, 0.0, (int)uiSerNum,base.PegelWandler);
            iRetCode = SendeDatenPaketUeberSchnittstelle(ref objEASYBusAufruf);
            // Blocks the calling thread for 1.5 s after the reset, before the first search.
            System.Threading.Thread.Sleep(1500);

            // S U C H E 
            objEASYBusAufruf.EASYBusDatenPaket(byAdresse, eEASYBusBefehl.SuchFunktion, 0.0, (int)uiSerNum, base.PegelWandler);
            iRetCode = SendeDatenPaketUeberSchnittstelle(ref objEASYBusAufruf);
            if (iRetCode == eEASYBusFehlerMeldungen.OK)
            {
                // Hole erste Antwort 
                objEASYBusAntwort = HoleDatenPaketVonSchnittstelle(ref objEASYBusAufruf);
                iRetCode = objEASYBusAntwort.FehlerCode();
                // No answer ends the method with 0, and so does any code other than OK and the
                // three listed below.
                if (iRetCode != eEASYBusFehlerMeldungen.SensormodulAntwortetNicht)
                {
                    if ((iRetCode == eEASYBusFehlerMeldungen.CRCCodeFalsch)
                         || (iRetCode == eEASYBusFehlerMeldungen.RueckgeleseneAdresseFalsch)
                         || (iRetCode == eEASYBusFehlerMeldungen.UebertragungsfehlerFFeldNichtKorrekt)
                         )
			        {
                        Int16  aiIndex = 0;
                        // Eight nibbles form the serial number, most significant first. Example:
                        // {3, 0, F, F, F, F, F, F} gives 0x30FFFFFF.
                        byte[] abyNibble = new byte[8] { 0x0F, 0x0F, 0x0F, 0x0F, 0x0F, 0x0F, 0x0F, 0x0F }; // F F F   --- Nibble F=Suchbereich reserviert

                        // N A C H   A D R E S S E N   S U C H E N 
                        abyNibble[aiIndex] = 0;
                        // aiIndex is the position being varied, and positions to its right are
                        // reset to 0x0F each round. Each round sends a search for the composed
                        // number. No answer moves to the next digit at this position, one of the
                        // three listed codes goes one position deeper starting at 0, and a found
                        // module is recorded, sent AdresseZuweisen and its digit advanced.
                        while (aiIndex >= 0)
                        {
                            for (Int16 i = 7; i > aiIndex; i--)
                            {
                                abyNibble[i] = 0x0F;
                            }
                            uiSerNum = 0x00000000;
                            // Digits run from 0 to 9; reaching 0x0A means this position is done.
                            if (abyNibble[aiIndex] < 0x0A)
                            {
                                for (short i = 0; i < 8; i++)
                                {
                                    // Builds the number nibble by nibble: for {1, 2, F, ...} the
                                    // value goes 0x1, 0x12, 0x12F and ends at 0x12FFFFFF.
                                    uiSerNum <<= 4;
                                    uiSerNum |= abyNibble[i];
                                }
                                objEASYBusAufruf.EASYBusDatenPaket(byAdresse, eEASYBusBefehl.SuchFunktion, 0.0, (int)uiSerNum, base.PegelWandler);
                                // The results of send and receive are judged only through the
                                // reply's FehlerCode.
                                SendeDatenPaketUeberSchnittstelle(ref objEASYBusAufruf);
                                objEASYBusAntwort = HoleDatenPaketVonSchnittstelle(ref objEASYBusAufruf);
                                iRetCode = objEASYBusAntwort.FehlerCode();

                                if (iRetCode == eEASYBusFehlerMeldungen.SensormodulAntwortetNicht)
                                {
                                    abyNibble[aiIndex]++;
                                }
                                else if ((iRetCode == eEASYBusFehlerMeldungen.CRCCodeFalsch) 
                                         || (iRetCode == eEASYBusFehlerMeldungen.RueckgeleseneAdresseFalsch)
                                         || (iRetCode == eEASYBusFehlerMeldungen.UebertragungsfehlerFFeldNichtKorrekt)
                                        )
                                {
                                    // At the last position, one of the three listed codes advances
                                    // that digit. While the digit is still below 0x0A, the search
                                    // also moves up one position and advances the digit there.
                                    if (aiIndex < 7)
                                    {
                                        aiIndex++;
                                        abyNibble[aiIndex] = 0;
                                    }
                                    else
                                    {
                                        abyNibble[aiIndex]++;
                                        if (abyNibble[aiIndex] < 0x0A)
                                        {
                                            if (aiIndex > 1)
                                            {
                                                aiIndex--;
                                                abyNibble[aiIndex]++;
                                            }
                                            else
                                            {
                                                return 0;
                                            }
                                        }
                                    }
                                }
                                else if (iRetCode == eEASYBusFehlerMeldungen.OK)
                                {
                                    // Modul gefunden
                                    arrModules.Add(new clModule((uint)objEASYBusAntwort.IntegerWert(), 
                                                                objEASYBusAntwort.Adresse()));

                                    // Adressen-Reset 
                                    objEASYBusAufruf.EASYBusDatenPaket((byte)251,
                                                                       eEASYBusBefehl.AdresseZuweisen,
                                                                       0.0, 
                                                                       objEASYBusAntwort.IntegerWert(),
                                                                       base.PegelWandler);
                                    SendeDatenPaketUeberSchnittstelle(ref objEASYBusAufruf);
                                    objEASYBusAntwort = HoleDatenPaketVonSchnittstelle(ref objEASYBusAufruf);
                                  
                                    // Advances to the next digit so the same prefix is not
                                    // searched again.
                                    abyNibble[aiIndex]++;
                                    uiResult++;
                                }
                            }
                            else
                            {
                                // This position is done, so the search steps back up one position;
                                // at the first position it ends.
                                if (aiIndex < 1)
                                {
                                    break;
                                }
                                aiIndex--;
                            }
                        } // ENDE NACH   A D R E S S E N   S U C H E N 
                    }
                    else if (iRetCode == eEASYBusFehlerMeldungen.OK)
                    {
                        // einziges Modul gefunden: aufnehmen und abmelden wie bei der Suche nach Adressen
                        arrModules.Add(new clModule((uint)objEASYBusAntwort.IntegerWert(), objEASYBusAntwort.Adresse()));
                        // Same registration as in the digit search, for the case where the first
                        // search already returned OK.
                        objEASYBusAufruf.EASYBusDatenPaket((byte)251, eEASYBusBefehl.AdresseZuweisen, 0.0, objEASYBusAntwort.IntegerWert(), base.PegelWandler);
                        SendeDatenPaketUeberSchnittstelle(ref objEASYBusAufruf);
                        HoleDatenPaketVonSchnittstelle(ref objEASYBusAufruf);
                        uiResult++;
                    }
                } // wenn nicht keine Antwort von erste SUCHE
            } // ENDE  if( iRetCode == eEASYBusFehlerMeldungen.OK )

            sw.Stop();

            // Number of modules that answered a search with OK.
            return uiResult;
        }

        /// <summary> 
        /// Schnittstellenfunktion "InterneProgrammierungFreigeben";
        /// nach Freigabe ist es möglich interne Eigenschaften wie Uart-Einstellungen zu ändern 
        /// </summary>
        /// <param name="ini32SerienNummer">
        /// die zu besetzende Serien-Nummer
        /// </param>
        /// <param name="inui32FreigabeCode">
        /// der aktuelle Freigabecode um das Sensorsmodul EBW1264240 oder EB3000 in das interene Programmiermodus zu versetzen
        /// </param>
        public eEASYBusFehlerMeldungen InterneProgrammierungFreigeben(int ini32SerienNummer, UInt32 inui32FreigabeCode)
        {
            // Returns NichtInitialisiert when the port is not open. Otherwise it passes the
            // release code to EASYBusHilfsFunktionen.InterneProgrammierungZulassen and sends
            // AdresseZuweisen to address 253 with the given serial number. Only if that reply is
            // OK does it send InterneFunktion to 253 with float value 384 and integer 253. The
            // result is the FehlerCode of the last reply read.
            eEASYBusFehlerMeldungen iErgebnis = eEASYBusFehlerMeldungen.NichtInitialisiert;
            if (ComPortIstGeoeffnet())
            {
                int SerienNummer = 0;
                double Wert = 0;
                clEASYBusDatenPaket SendeByteWert = new clEASYBusDatenPaket();
                clEASYBusDatenPaket EmpfangenerByteWert = new clEASYBusDatenPaket();

                #region    // Adresse 0xFD besetzen
                        SerienNummer = ini32SerienNummer;
                        Wert = 0;
                        EASYBusHilfsFunktionen.InterneProgrammierungZulassen(inui32FreigabeCode);
                        SendeByteWert.EASYBusDatenPaket((byte)253,
                                                        eEASYBusBefehl.AdresseZuweisen,
                                                        Wert,
                                                        SerienNummer,base.PegelWandler);
                        // The send result is not checked; only the reply's FehlerCode decides
                        // whether the second step runs.
                        SendeDatenPaketUeberSchnittstelle(ref SendeByteWert);
                        EmpfangenerByteWert = HoleDatenPaketVonSchnittstelle(ref SendeByteWert);

                        iErgebnis = EmpfangenerByteWert.FehlerCode();
                        if (iErgebnis == eEASYBusFehlerMeldungen.OK)
                        {
                            // The same packet object is rebuilt with these values, passed as they
                            // stand for the InterneFunktion request.
                            SerienNummer = 253;
                            Wert = 384;

                            // Freigabe des Moduls für Interne Programmierung (Flashspeicher Programmierung)
                            SendeByteWert.EASYBusDatenPaket((byte)253,
                                                            eEASYBusBefehl.InterneFunktion,
                                                            Wert,
                                                            SerienNummer,base.PegelWandler);
                            SendeDatenPaketUeberSchnittstelle(ref SendeByteWert);
                            EmpfangenerByteWert = HoleDatenPaketVonSchnittstelle(ref SendeByteWert);
                            iErgebnis = EmpfangenerByteWert.FehlerCode();
                        }
                        #endregion Adresse 0xFD besetzen
            }
            return iErgebnis;
        }

        /*  
         * E N D E ( PROGRAMMIERSCHNITTSTELLE ) ----------------------------------
         */
    }
}
