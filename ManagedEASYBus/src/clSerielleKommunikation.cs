/*
 * Wraps a single System.IO.Ports.SerialPort that callers set up, open, write to, read from and
 * close, with every failure turned into an EASYBusFehlerMeldungen status code instead of an
 * exception. The expected order is InitialisiereSerielleSchnittstelle to create the COM port, then
 * PortOeffnen to pick the baud rate and buffer size, then pairs of SendeBytesUeberSchnittstelle
 * and LeseBytesVonSchnittstelle, then PortSchliessen or Dispose. The field privErrorReceived is
 * shared by all of these. The port's ErrorReceived handler writes line errors into it, and the
 * send, read and status methods reset it, read it or overwrite it when they catch an exception. A
 * stopwatch started at construction provides a millisecond counter, and Dispose closes and
 * releases the port.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace ManagedEASYBus
{
    /// <summary>
    ///     Abstrakte Klasse zum Aufbau der seriellen Kommunikation.
    /// </summary>
    public abstract class clSerielleKommunikation : IDisposable
    {
        
        /// <summary>
        ///     Kreuz Kopplungs Verminderung.
        /// </summary>
        private bool privbCrossTalkVerminderung;

        /// <summary>
        ///     Auswahl des EASYBus Pegelwandlers.
        /// </summary>
        private EASYBusPegelWandler.ePegelWandler privPegelWandler;

        /// <summary>
        ///     zusätzliche Verzögerung im ms Takt für Devices die eine besondere Verzögerung zwischen den Bytes benötigen.
        /// </summary>
        private uint privAdditionalDelay = 0;

        /// <summary>
        ///     Stoppuhr.
        /// </summary>
        private System.Diagnostics.Stopwatch privStopWatch;

        /// <summary>
        ///     Objekt Variable zum Zugriff auf den seriellen Port.
        /// </summary>
        public SerialPort privhEASYBusPort;

        /// <summary>
        ///     Port Nummer.
        /// </summary>
        private short privi16ComPortNummer;

        /// <summary>
        ///     Speichert den zuletzt aufgetretenden Fehler von privhEASYBusPortErrorReceived().
        /// </summary>
        private EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen privErrorReceived = 
            EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK;

        /// <summary>
        ///     Ressourcen sind bereits freigegeben.
        /// </summary>
        private bool privbDisposed;

        /// <summary>
        ///     Ressourcen sind gerade in Freigabe.
        /// </summary>
        private bool privbDisposing;

        /// <summary>
        /// Gets or sets the crosstalkverminderung.
        /// </summary>
        /// <value>
        /// The crosstalkverminderung.
        /// </value>
        public bool CrossTalkverminderung
        {
            // Read by SendeBytesUeberSchnittstelle after every write; when true, that method adds
            // a yield and may discard freshly received input, depending on PegelWandler.
            get { return privbCrossTalkVerminderung; }
            set { privbCrossTalkVerminderung = value; }
        }

        /// <summary>
        /// Gets or sets the pegel wandler.
        /// </summary>
        /// <value>
        /// The pegel wandler.
        /// </value>
        public virtual EASYBusPegelWandler.ePegelWandler PegelWandler
        {
            // SendeBytesUeberSchnittstelle reads the converter through this virtual property
            // rather than the field, so an override in a derived class changes which cross-talk
            // branch is taken.
            get { return privPegelWandler; }
            set { privPegelWandler = value; }
        }

        /// <summary>
        /// Gets or sets the additional delay.
        /// </summary>
        /// <value>
        /// The additional delay.
        /// </value>
        public uint AdditionalDelay
        {
            get { return privAdditionalDelay; }
            set { privAdditionalDelay = value; }
        }

        /// <summary>
        /// Liefert die serielle Schnittstellen nummer.
        /// </summary>
        /// <returns>
        /// Serielle Schnittstellennummer
        /// </returns>
        public short ComPortNummer()
        {
            // Returns the number last passed to InitialisiereSerielleSchnittstelle, even when that
            // call rejected it as 0 or negative; before any call it is 0.
            return privi16ComPortNummer;
        }

        /// <summary>
        /// Liefert den Stoppuhrwert.
        /// </summary>
        /// <returns>
        /// Vergangene Millisekunden seit Erzeugung des Objekts.
        /// </returns>
        public long SystemZaehlerInMilliSekunden()
        {
            // Counts from construction because the stopwatch is started in InitializeComponents;
            // after Dispose stops the watch, the value stays frozen.
            return privStopWatch.ElapsedMilliseconds;
        }

        /// <summary>
        /// Versetzt den Prozess in einen schlafenden Zustand für die übergebene Anzahl Millisekunden.
        /// </summary>
        /// <param name="inui32MilliSekunden">Millisekunden Wert</param>
        public void Schlafen(uint inui32MilliSekunden)
        {
            // The uint is cast to int, so values above int.MaxValue wrap to negative; for example
            // uint.MaxValue becomes -1, which Thread.Sleep treats as an infinite wait. A value of
            // 0 only gives up the rest of the current time slice.
            Thread.Sleep((int)inui32MilliSekunden);
        }

        /// <summary>
        /// Der Konstruktor der Klasse "clSerielleKommunikation".
        /// </summary>
        public clSerielleKommunikation()
        {
            // No port exists after construction; InitialisiereSerielleSchnittstelle must run
            // before any open, send or read call.
            InitializeComponents();
        }

        /// <summary>
        /// Initialisiert die Komponenten.
        /// </summary>
        private void InitializeComponents()
        {
            // The watch starts here and runs for the object's lifetime, serving as the time base
            // for SystemZaehlerInMilliSekunden.
            privStopWatch = new System.Diagnostics.Stopwatch();
            privStopWatch.Start();
            
            privhEASYBusPort = null;
            privbCrossTalkVerminderung = false;
        }

        /// <summary>
        /// Versucht die serielle Schnittstelle zu schliessen.
        /// </summary>
        /// <returns>
        ///     EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK, Schnittstelle erfolgreich geschlossen.<br/>
        ///     EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.HardwareNichtVorhanden,Kein Port besteht als Objekt vorhanden.<br/>
        ///     EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.KonntePortNichtSchliessen, Ein unbekannter Fehler hat verhindert den Port zu schliessen.<br/>
        ///     EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.PortNichtBereit, Kein Zugriff auf die Serielle Schnittstelle möglich.<br/>
        ///</returns>
        public EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen PortSchliessen()
        {
            // The default result HardwareNichtVorhanden is returned unchanged when no port object
            // was ever created.
            EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen eEASYBusPortErgebnis = 
                EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.HardwareNichtVorhanden;
            if (privhEASYBusPort != null)
            {
                try
                {
                    // Undoes the SuppressFinalize done in PortOeffnen, so the stream can be
                    // finalized again once it is closed. If the port is not open, reading
                    // BaseStream throws, and the catch then returns PortNichtBereit.
                    System.GC.ReRegisterForFinalize(privhEASYBusPort.BaseStream);
                    if (privhEASYBusPort.IsOpen == true)
                    {
                        // The result is set to KonntePortNichtSchliessen before the close steps
                        // and replaced with OK only after Close returns, so an exception thrown in
                        // between is still caught and turned into PortNichtBereit.
                        eEASYBusPortErgebnis = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.KonntePortNichtSchliessen;
                        // The handler is detached before closing so that a later PortOeffnen,
                        // which attaches it again, does not register it twice.
                        privhEASYBusPort.ErrorReceived -= privhEASYBusPortErrorReceived;
                        privhEASYBusPort.Close();
                        eEASYBusPortErgebnis = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK;
                        // Clears any recorded line error so that the next session starts from OK.
                        privErrorReceived = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK;
                    }
                }
                catch
                {
                    // Every exception, including the one from BaseStream on a port that is not
                    // open, ends up as PortNichtBereit.
                    eEASYBusPortErgebnis = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.PortNichtBereit;
                }
            }
            return eEASYBusPortErgebnis;
        }

        /// <summary> 
        /// Prüft die Kommunikationsparameter.
        /// </summary>
        /// <returns>
        ///     Gibt den Initialisierungszustand zurück.<br/>
        ///     EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK, Kommunikationsparameter fehlerfrei.<br/>
        ///     EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.NichtInitialisiert, Der Break-Zustand wurde gerade detektiert.<br/>
        ///     EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.KonntePortNichtSchliessen, Kein Zugriff auf die Schnittstelle möglich.<br/>
        ///     Sonst der zuletzt gespeicherte Fehler, z.B. EingangsPufferUeberlaufAufgetreten, ZeichenPufferUeberlaufAufgetreten,
        ///     BreakZustandDetektiert, FrameFehlerDetektiert, ParityFehlerDetektiert oder UnbekannterFehlerCode.<br/>
        /// </returns>
        public EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen KommunikationsStatus()
        {
            // NichtInitialisiert stays the result when a break state is found, so the break is
            // reported as that code on this call. The stored BreakZustandDetektiert is then
            // returned by the following call through the else branch.
            EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen eEASYBusPortErgebnis =
                EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.NichtInitialisiert;

            try
            {
                // Only when no error is stored is the line's break state polled; a stored error is
                // returned directly without touching the port.
                if (privErrorReceived == EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK)
                {
                    // With no port object this access throws, and the catch reports
                    // KonntePortNichtSchliessen.
                    if (privhEASYBusPort.BreakState == true)
                    {
                        privErrorReceived = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.BreakZustandDetektiert;
                    }
                    else
                    {
                        eEASYBusPortErgebnis = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK;
                        if (privErrorReceived != EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK)
                        {
                            eEASYBusPortErgebnis = privErrorReceived;
                        }
                    }
                }
                else
                {
                    eEASYBusPortErgebnis = privErrorReceived;
                }
            }
            catch
            {
                // Any exception here stores ZeichenPufferUeberlaufAufgetreten, so the next status
                // query returns that stored code even if the port has recovered.
                privErrorReceived = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.ZeichenPufferUeberlaufAufgetreten;
                eEASYBusPortErgebnis = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.KonntePortNichtSchliessen;
            }
            return eEASYBusPortErgebnis;
        }

        /// <summary>
        /// Versucht einen Port mit den vorher initialisierten Werten und 4800 Baud zu öffnen.
        /// </summary>
        /// <returns>
        ///     Gibt den Erfolg des Portöffnens zurück.<br/>
        ///     OK, Port erfolgreich geöffnet. <br/>
        ///     PortNichtBereit, Der Port konnte nicht geöffnet werden.<br/>
        ///     PortBereitsGeoeffnet, Die serielle Schnittstelle ist bereits geöffnet oder wird von einem anderen Prozess benutzt.<br/>
        ///     KonnteSchnittstelleNichtInitialisieren, Die Schnittstelle wurde nicht initialisiert.<br/>
        ///     UngueltigeOderNichtUnterstuetztePortnummer, Die Portnummer oder Baudrate ist ungültig oder hardwareseitig nicht unterstützt.<br/>
        /// </returns>
        public virtual EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen PortOeffnen()
        {
            // Callers that need a faster line pass the rate explicitly; 4800 selects the low-speed
            // branch in the overload, with a 240-byte read buffer and DTR on.
            return PortOeffnen(4800);
        }

        /// <summary>
        /// Versucht eine serielle Schnittstelle zu initialisieren.
        /// </summary>
        /// <param name="ini16ComPortNummer">Die verwendete Portnummer.</param>
        /// <returns>
        ///     True wenn der Parameter ini16ComPortNummer gültig ist, False wenn nicht.
        /// </returns>
        public bool InitialisiereSerielleSchnittstelle(short ini16ComPortNummer)
        {
            bool bInitialisiere = false;

            // The number is stored before validation, so ComPortNummer reflects even a rejected
            // value.
            privi16ComPortNummer = ini16ComPortNummer;

            if (privhEASYBusPort != null)
            {
                // Any earlier port is released before a new one is created. For 0 or a negative
                // number, the old port is disposed but no replacement is made and false is
                // returned.
                privhEASYBusPort.Dispose();
                privhEASYBusPort = null;
            }

            if (0 < privi16ComPortNummer)
            {
                // The name is built from the number, for example 3 gives "COM3"; whether that
                // device exists is only discovered when PortOeffnen calls Open.
                privhEASYBusPort = new SerialPort(string.Format("COM{0}", privi16ComPortNummer));

                // Initialisiert den seriellen Port.
                privhEASYBusPort.BaudRate = 4800;
                // Sets 8 data bits, no parity, one stop bit, with DTR and RTS low until opening.
                // PortOeffnen later overwrites the baud rate and, for slow rates, raises DTR.
                privhEASYBusPort.Parity = Parity.None;
                privhEASYBusPort.DataBits = 8;
                privhEASYBusPort.StopBits = StopBits.One;
                privhEASYBusPort.DtrEnable = false;
                privhEASYBusPort.RtsEnable = false;
                bInitialisiere = true;
            }
            return bInitialisiere;
        }

        /// <summary>
        /// Versucht einen Port mit den vorher initialisierten Werten zu öffnen.
        /// </summary>
        /// <param name="inui32BaudRate">Baudrate.</param>
        /// <returns>
        ///     Gibt den Erfolg des Portöffnens zurück.<br/>
        ///     OK, Port erfolgreich geöffnet. <br/>
        ///     PortNichtBereit, Der Port konnte nicht geöffnet werden.<br/>
        ///     PortBereitsGeoeffnet, Die serielle Schnittstelle ist bereits geöffnet oder wird von einem anderen Prozess benutzt.<br/>
        ///     KonnteSchnittstelleNichtInitialisieren, Die Schnittstelle wurde nicht initialisiert.<br/>
        ///     UngueltigeOderNichtUnterstuetztePortnummer, Die Portnummer oder Baudrate ist ungültig oder hardwareseitig nicht unterstützt.<br/>
        /// </returns>
        public virtual EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen PortOeffnen(uint inui32BaudRate)
        {
            // The stored error is reset on every open attempt, including failed ones, so a status
            // from an earlier session does not carry over.
            privErrorReceived = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK;
            EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen eEasyBusFehlerMeldung =
                EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.KonnteSchnittstelleNichtInitialisieren;
                
            if (privhEASYBusPort != null)
            {
                try
                {
                    if (privhEASYBusPort.IsOpen == false)
                    {
                        // The uint is cast to int before assignment. 0, or a value above
                        // int.MaxValue that wraps to negative, makes the setter throw, and the
                        // outer catch reports UngueltigeOderNichtUnterstuetztePortnummer.
                        privhEASYBusPort.BaudRate = (int)inui32BaudRate;
                        // The read buffer size is chosen by rate band: up to 4800 baud gives 240
                        // bytes and raises DTR, 4801 to 38400 gives 2400 bytes, and anything
                        // faster gives 60000. For example, 9600 baud falls into the middle band
                        // and gets 2400 bytes.
                        if (4800 >= privhEASYBusPort.BaudRate)
                        {
                            privhEASYBusPort.ReadBufferSize = 240;
                            privhEASYBusPort.DtrEnable = true;
                            privhEASYBusPort.RtsEnable = false;
                        }
                        else if (privhEASYBusPort.BaudRate <= 38400)
                        {
                            privhEASYBusPort.ReadBufferSize = 2400;
                        }
                        else
                        {
                            privhEASYBusPort.ReadBufferSize = 60000;
                        }

                        try
                        {
                            // Open throws IOException when the device is missing or not usable;
                            // other exceptions from it, such as access being denied because
                            // another process holds the port, go to the general catch below.
                            privhEASYBusPort.Open();
                            // Finalization of the underlying stream is suppressed while the port
                            // is open; PortSchliessen re-registers it before closing.
                            System.GC.SuppressFinalize(privhEASYBusPort.BaseStream);
                            if (privhEASYBusPort.IsOpen == true)
                            {
                                // Stale bytes from before the open are discarded before the error
                                // handler is attached, so line errors are recorded only from this
                                // point on.
                                PufferLeeren();
                                privhEASYBusPort.ErrorReceived += privhEASYBusPortErrorReceived;
                                eEasyBusFehlerMeldung = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK;
                            }
                            else
                            {
                                eEasyBusFehlerMeldung = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.PortNichtBereit;
                            }
                        }
                        catch (System.IO.IOException)
                        {
                            eEasyBusFehlerMeldung = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.PortNichtBereit;
                        }
                        catch
                        {
                            // Any exception other than IOException from Open, such as access
                            // denied, is reported as PortBereitsGeoeffnet.
                            eEasyBusFehlerMeldung = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.PortBereitsGeoeffnet;
                        }
                    }
                    else
                    {
                        // A second open call on an already open port changes nothing and reports
                        // PortBereitsGeoeffnet.
                        eEasyBusFehlerMeldung = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.PortBereitsGeoeffnet;
                    }
                }
                catch
                {
                    eEasyBusFehlerMeldung = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.UngueltigeOderNichtUnterstuetztePortnummer;
                }
            }
            return eEasyBusFehlerMeldung;
        }

        /// <summary>
        /// Das Event handling für das asynchrone Fehler Event.
        /// </summary>
        /// <param name="sender">Rufendes Objekt.</param>
        /// <param name="e">Die ErrorEventArgs.</param>
        private void privhEASYBusPortErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            // SerialPort raises this event on a worker thread, so privErrorReceived can change
            // while a send or read is in progress. Each event overwrites the previous value, so
            // only the latest error is kept.
            switch (e.EventType)
            {
                // Both a hardware overrun and a full transmit buffer map to the same
                // ZeichenPufferUeberlaufAufgetreten code, so callers cannot tell them apart.
                case SerialError.Overrun:
                    privErrorReceived = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.ZeichenPufferUeberlaufAufgetreten;
                    break;
                case SerialError.RXOver:
                    privErrorReceived = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.EingangsPufferUeberlaufAufgetreten;
                    break;
                case SerialError.Frame:
                    privErrorReceived = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.FrameFehlerDetektiert;
                    break;
                case SerialError.RXParity:
                    privErrorReceived = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.ParityFehlerDetektiert;
                    break;
                case SerialError.TXFull:
                    privErrorReceived = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.ZeichenPufferUeberlaufAufgetreten;
                    break;
                default:
                    privErrorReceived = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.UnbekannterFehlerCode;
                    break;
            }
        }

        /// <summary>
        /// Leert den seriellen Ein- und Ausgangpuffer.
        /// </summary>
        /// <returns>
        /// Gibt den Erfolg des Buffer Leerens zurück.<br/>
        /// 0, Puffer erfolgreich geleert.<br/>
        /// 1, Beim Leeren ist eine Ausnahme aufgetreten.<br/>
        /// 2 oder 4, Fehler beim Verarbeiten der Ein / Ausgangspuffer.<br/>
        /// </returns>
        public uint PufferLeeren()
        {
            try
            {
                // Yields the rest of the time slice before discarding, letting bytes still in
                // transit reach the driver.
                Thread.Sleep(0);
                uint ui32Ergebnis = EingangsPufferLeeren();
                // The sub-results are added together: 0 means both buffers were cleared, 2 means
                // one failed and 4 means both failed; for example, with no port object, each call
                // catches its exception and returns 2, giving 4.
                ui32Ergebnis = ui32Ergebnis + AusgangsPufferLeeren();
                return ui32Ergebnis;
            }
            catch
            {
                //Error
            }
            // Reached only if an exception escapes both helper calls, which each catch their own
            // errors.
            return 1;
        }

        /// <summary>
        /// Leert den serielle Schnittstellen Eingangspuffer.
        /// </summary>
        /// <returns>
        /// Gibt den Erfolg des Ein-Puffer Leerens zurück.<br/>
        /// 0, Puffer erfolgreich geleert.<br/>
        /// 2, Zugriffsfehler.<br/>
        /// </returns>
        public uint EingangsPufferLeeren()
        {
            uint ui32Ergebnis;
            try
            {
                // Without an open port this throws, and the method returns 2 instead.
                privhEASYBusPort.DiscardInBuffer();
                ui32Ergebnis = 0; //Ja
            }
            catch
            {
                ui32Ergebnis = 2; //Error   
            }
            return ui32Ergebnis;
        }

        /// <summary>
        /// Leert den serielle Schnittstellen Ausgangspuffer.
        /// </summary>
        /// <returns>
        /// Gibt den Erfolg des Aus-Puffer Leerens zurück.<br/>
        /// 0, Puffer erfolgreich geleert.<br/>
        /// 2, Zugriffsfehler.<br/>
        /// </returns>
        public uint AusgangsPufferLeeren()
        {
            uint ui32Ergebnis;

            try
            {
                // Only drops bytes not yet handed to the hardware; bytes already on the wire are
                // not recalled.
                privhEASYBusPort.DiscardOutBuffer();
                ui32Ergebnis = 0; //Ja   
            }
            catch
            {
                ui32Ergebnis = 2; //Error   
            }
            return ui32Ergebnis;
        }

        /// <summary>
        /// Sendet ein Byte Array über die Serielle Schnittstelle.
        /// </summary>
        /// <param name="inui8DatenBytes">Das zu sendende Array.</param>
        /// <param name="inui32ByteLaenge">Die Länge des zu sendenden Arrays.</param>
        /// <returns>
        ///     OK bzw. der während des Sendens aufgetretene Fehler, Bytes wurden gesendet.<br/>
        ///     KonnteNachrichtNichtSenden, Bytes konnten nicht gesendet werden.<br/>
        ///     PortNichtBereit, Der Port ist nicht geöffnet.<br/>
        /// </returns>
        public EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen SendeBytesUeberSchnittstelle(
            byte[] inui8DatenBytes, uint inui32ByteLaenge)
        {
            // Clears the stored error so that the value returned after the write reflects only
            // errors raised during this send.
            privErrorReceived = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK;
            EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen eEasyBusFehlerMeldung =
                EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.UnbekannterFehlerCode;
           
            // The open check is outside the try; without a port object from
            // InitialisiereSerielleSchnittstelle the result is PortNichtBereit.
            if (privhEASYBusPort != null && privhEASYBusPort.IsOpen == true)
            {
                try
                {
                    // Both buffers are emptied first, so bytes read after this send are the ones
                    // received once the write starts.
                    EingangsPufferLeeren();
                    AusgangsPufferLeeren();

                    // Write blocks until the driver accepts the bytes. A length larger than the
                    // array throws, which is caught and reported as KonnteNachrichtNichtSenden.
                    privhEASYBusPort.Write(inui8DatenBytes, 0, (int)inui32ByteLaenge);

                    if (privbCrossTalkVerminderung == true)
                    {
                        // With the USB5100 or EBW64E converters, the method only yields. With
                        // every other converter, it yields and then discards whatever input has
                        // arrived by that moment.
                        if (PegelWandler == EASYBusPegelWandler.ePegelWandler.USB5100 ||
                            PegelWandler == EASYBusPegelWandler.ePegelWandler.EBW64E)
                        {
                            Schlafen(0);
                        }

                        else
                        {
                            Schlafen(0);
                            EingangsPufferLeeren();
                        }
                    }

                    // Returns OK unless the asynchronous error handler recorded a line error
                    // between the reset at the start and this point.
                    eEasyBusFehlerMeldung = privErrorReceived;
                }
                catch
                {
                    // Stores an overflow code as well, so a following KommunikationsStatus call
                    // reports a failure even though the direct result here is
                    // KonnteNachrichtNichtSenden.
                    privErrorReceived = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.ZeichenPufferUeberlaufAufgetreten;
                    eEasyBusFehlerMeldung = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.KonnteNachrichtNichtSenden;
                }
            }
            else
            {
                eEasyBusFehlerMeldung = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.PortNichtBereit;
            }
            return eEasyBusFehlerMeldung;
        }

        /// <summary>
        /// Liefert die Anzahl der vorhandenen Datenbytes im Empfangspuffer.
        /// </summary>
        /// <returns>Anzahl der Bytes im Empfangspuffer</returns>
        public uint VorhandeneDatenBytes()
        {
            uint ui32AnzVorhandeneBytes;
            try
            {
                // A closed port yields 0 rather than throwing; with no port object, the catch also
                // yields 0 and stores an overflow code.
                ui32AnzVorhandeneBytes = privhEASYBusPort.IsOpen ? (uint)privhEASYBusPort.BytesToRead : 0;
            }
            catch
            {
                ui32AnzVorhandeneBytes = 0;
                privErrorReceived = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.ZeichenPufferUeberlaufAufgetreten;
            }
            return ui32AnzVorhandeneBytes;   
        }

        /// <summary>
        /// Liest Bytes ein.
        /// </summary>
        /// <param name="refui8ArrDatenBytes">Das Array, in das die eingelesenen Daten gespeichert werden sollen.</param>
        /// <param name="inui32ZuLesendeDatenBytes">Die Anzahl der zu lesenden Bytes.</param>
        /// <param name="outui32GeleseneDatenBytes">Die Anzahl der gelesenen Bytes.</param>
        /// <returns>
        ///     OK, Bytes konnten erfolgreich gelesen werden.<br/>
        ///     PortNichtBereit, Der Port ist nicht geöffnet.<br/>
        ///     KonntePortNichtSchliessen, Bytes konnten nicht gelesen werden.<br/>
        ///     Sonst der von KommunikationsStatus() gelieferte Fehler.<br/>
        /// </returns>
        public EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen LeseBytesVonSchnittstelle(ref byte[] refui8ArrDatenBytes,
            uint inui32ZuLesendeDatenBytes, out uint outui32GeleseneDatenBytes)
        {
            // Errors recorded before this call are cleared, so KommunikationsStatus below sees
            // only the break state and any error raised from this moment on.
            privErrorReceived = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK;
            EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen eEasyBusFehlerMeldung =
                EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.UnbekannterFehlerCode;
            // The out count is set before the try so it is always assigned, and it stays 0 on
            // every path that does not reach Read.
            outui32GeleseneDatenBytes = 0;
            try
            {
                outui32GeleseneDatenBytes = 0;
                if (privhEASYBusPort.IsOpen == true)
                {
                    // On a break, the status call returns NichtInitialisiert, so no read happens
                    // and the buffers are flushed.
                    eEasyBusFehlerMeldung = KommunikationsStatus();
                    if (eEasyBusFehlerMeldung == EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK)
                    {
                        // Read blocks until at least one byte is available or the port's
                        // ReadTimeout expires, and it may return fewer bytes than requested.
                        // Callers compare the out count with the requested count.
                        outui32GeleseneDatenBytes = (uint)privhEASYBusPort.Read(refui8ArrDatenBytes, 0, (int)inui32ZuLesendeDatenBytes);
                        eEasyBusFehlerMeldung = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.OK;
                    }
                    else
                    {
                        // After a non-OK status, both buffers are discarded so the next exchange
                        // does not start with corrupt bytes; the status code is returned with 0
                        // bytes read.
                        PufferLeeren();
                    }
                }
                else
                {
                    eEasyBusFehlerMeldung = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.PortNichtBereit;
                }
            }
            catch
            {
                // Any exception, including a timeout from Read or a requested count larger than
                // the array, is reported as KonntePortNichtSchliessen and leaves an overflow code
                // stored.
                privErrorReceived = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.ZeichenPufferUeberlaufAufgetreten;   
                eEasyBusFehlerMeldung = EASYBusFehlerMeldungen.eEASYBusFehlerMeldungen.KonntePortNichtSchliessen;
            }
                        
            return eEasyBusFehlerMeldung;
        }

        /// <summary>
        /// Gibt an ob die Ressourcen gerade in Freigabe sind.
        /// </summary>
        public bool IsDisposing
        {
            get { return privbDisposing; }
        }

        /// <summary>
        /// Gibt an ob die Ressourcen bereits frei gegeben sind.
        /// </summary>
        public bool IsDisposed
        {
            get { return privbDisposed; }
        }

        /// <summary>
        /// Gibt alle Ressourcen frei.
        /// </summary>
        public void Dispose()
        {
            // Disposing through this method also suppresses the finalizer, via the true flag.
            Dispose(true);
        }

        /// <summary>
        /// Interne Implementierung zum Freigabe aller Ressourcen.
        /// </summary>
        /// <param name="inbDisposing">
        /// True wenn über Dispose() aufgerufen, False wenn aus dem Destruktor aufgerufen.
        /// </param>
        protected virtual void Dispose(bool inbDisposing)
        {
            try
            {
                privbDisposing = true;
                // The flag makes repeated Dispose calls, or the finalizer after an explicit
                // Dispose, do nothing further.
                if (privbDisposed == false)
                {
                    if (privhEASYBusPort != null)
                    {
                        if (privhEASYBusPort.IsOpen == true)
                        {
                            privhEASYBusPort.Close();
                        }

                        // The port is disposed and the field nulled, so afterwards the open, send
                        // and read methods find no port object.
                        privhEASYBusPort.Dispose();
                        privhEASYBusPort = null;
                    }

                    if (privStopWatch != null)
                    {
                        privStopWatch.Stop();
                    }

                    privbDisposed = true;
                    // Only the explicit path suppresses finalization; when called from the
                    // finalizer, the object is already being finalized.
                    if (inbDisposing == true)
                        System.GC.SuppressFinalize(this);
                }
            }

            catch
            {
            }
        }

        /// <summary>
        /// Destruktor.
        /// </summary>
        ~clSerielleKommunikation()
        {
            // Runs only if Dispose was never called, because explicit disposal suppresses
            // finalization.
            Dispose(false);
        }
    }
}
