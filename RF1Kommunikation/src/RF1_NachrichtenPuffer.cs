/*
 * Keeps two queues of RF1Message in arrays that grow and shrink by one per add and removal: an
 * input queue for parsed sensor messages and an output queue for requests. A one-shot 125 ms timer
 * re-arms itself after every tick. When the output queue is not empty, the tick raises
 * evh_NachrichtStehtZumSendenBereit so the owner dequeues and writes the head. Adding to the input
 * queue raises evh_NachrichtEmpfangen on the caller's thread, and an interrupt alarm also queues
 * an InterruptZurücksetzen reply and raises evh_InterruptMussQuittiertWerden. Interrupt-related
 * commands are inserted at the front of a queue, all others at the end.
 */
using System;

namespace RF1Kommunikation
{
    // Sendungen werden unverzüglich abgesetzt.
    // Datenempfang erfolgt über einen Interrupt
    public class RF1_NachrichtenPuffer
    {
        public enum PufferTyp : short
        {
            EingangsPuffer = 0,
            AusgangsPuffer = 1
        }
        private System.Timers.Timer priv_TimersTimer_NachrichtSendenAuslösen;
        /// <summary>
        /// Gate for restarting the send timer; Dispose clears it so a tick in progress does not
        /// start it again.
        /// </summary>
        private Boolean priv_b_NachrichtSendenAuslösen;
        private Boolean priv_b_WarteAufAntwort;
        private UInt32 priv_ui32_SerienNummer;
        private System.Timers.Timer priv_tmr_SendePauseZwischenZweiAnforderungen;
        private System.Timers.Timer priv_tmr_SendePauseZwischenAnfrageUndAntwort;
        private System.Timers.Timer priv_tmr_SendePauseBisZurNächstenÜbertragung;
        /// <summary>
        /// The input array is locked on its own instance, the output array on
        /// priv_obj_AusgangPufferSperre.
        /// </summary>
        private RF1Message[] priv_NachrichtenEingangsPuffer;
        private RF1Message[] priv_NachrichtenAusgangPuffer;
        private readonly object priv_obj_AusgangPufferSperre = new object();
        private DateTime priv_dt_ZeitpunktLetzteNachrichtGesendet;
        private DateTime priv_dt_ZeitpunktLetzteNachrichtEmpfangen;

        public RF1_NachrichtenPuffer()
        {
            priv_NachrichtenEingangsPuffer = new RF1Message[0];
            priv_NachrichtenAusgangPuffer = new RF1Message[0];
            priv_b_WarteAufAntwort = false;
            // Sending is enabled from the start; only Dispose turns it off.
            priv_b_NachrichtSendenAuslösen = true;
            // Definition des Nachrichten-Sende-Auslösers
            priv_TimersTimer_NachrichtSendenAuslösen = new System.Timers.Timer();
            priv_TimersTimer_NachrichtSendenAuslösen.Interval = 125; // alle 125 ms eine Nachricht senden aktiv.
            priv_TimersTimer_NachrichtSendenAuslösen.Start();
            // Each tick fires once; the elapsed handler and the add methods start the timer again.
            priv_TimersTimer_NachrichtSendenAuslösen.AutoReset = false;
            priv_TimersTimer_NachrichtSendenAuslösen.Enabled = true;
            priv_TimersTimer_NachrichtSendenAuslösen.Elapsed += new System.Timers.ElapsedEventHandler(priv_TimersTimer_NachrichtSendenAuslösen_Elapsed);
        }

        public void Dispose()
        {
            // The flag is cleared first so a running tick's finally block does not restart the
            // timer; both queues are emptied without raising events.
            priv_b_NachrichtSendenAuslösen = false;
            priv_TimersTimer_NachrichtSendenAuslösen.Stop();
            priv_TimersTimer_NachrichtSendenAuslösen.Elapsed -= new System.Timers.ElapsedEventHandler(priv_TimersTimer_NachrichtSendenAuslösen_Elapsed);
            priv_NachrichtenEingangsPuffer = new RF1Message[0];
            priv_NachrichtenAusgangPuffer = new RF1Message[0];
            priv_b_WarteAufAntwort = false;
            priv_b_NachrichtSendenAuslösen = false;
            priv_TimersTimer_NachrichtSendenAuslösen.Dispose();
        }
        private void priv_TimersTimer_NachrichtSendenAuslösen_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The handler detaches itself while it runs: the one-shot timer is disabled during the
            // tick, so an add may start it again, and the detach keeps that second tick from
            // running this handler concurrently.
            try
            {
                // Forciert das Senden von Nachrichten im Ausgangspuffer
                priv_TimersTimer_NachrichtSendenAuslösen.Elapsed -= new System.Timers.ElapsedEventHandler(priv_TimersTimer_NachrichtSendenAuslösen_Elapsed);
                int l = 0;
                RF1Message rf1Message = null;
                try
                {
                    // The head is only peeked under the lock, not removed; the subscriber removes
                    // it, and the event is raised outside the lock.
                    lock (priv_obj_AusgangPufferSperre)
                    {
                        l = priv_NachrichtenAusgangPuffer.Length;
                        if (l > 0)
                        {
                            rf1Message = priv_NachrichtenAusgangPuffer[0];
                        }
                    }
                }
                catch (Exception ex)
                { }
                if ((l > 0) && (rf1Message != null))
                { // es gibt Nachrichten im Puffer
                    try
                    {
                        if (evh_NachrichtStehtZumSendenBereit != null)
                        {
                            evh_NachrichtStehtZumSendenBereit.Invoke(new object[] { rf1Message }, null);
                        }
                    }
                    catch (Exception ex)
                    { }
                }
            }
            catch (Exception ex)
            { }
            finally
            {
                // Unless Dispose has cleared the flag, the handler is re-attached and the timer
                // restarted, so ticks go on every 125 ms even with an empty queue.
                if (priv_b_NachrichtSendenAuslösen)
                {
                    priv_TimersTimer_NachrichtSendenAuslösen.Interval = 125;
                    priv_TimersTimer_NachrichtSendenAuslösen.Elapsed += new System.Timers.ElapsedEventHandler(priv_TimersTimer_NachrichtSendenAuslösen_Elapsed);
                    priv_TimersTimer_NachrichtSendenAuslösen.Start();
                }
            }
        }

        public event System.EventHandler evh_InterruptMussQuittiertWerden;
        public event System.EventHandler evh_NachrichtStehtZumSendenBereit;
        public event System.EventHandler evh_NachrichtEmpfangen;
        private DateTime ZeitpunktLetzteNachrichtGesendet
        {
            get { return priv_dt_ZeitpunktLetzteNachrichtGesendet; }
        }
        private DateTime ZeitpunktLetzteNachrichtEmpfangen
        {
            get { return priv_dt_ZeitpunktLetzteNachrichtEmpfangen; }
        }

        /// <summary>
        /// Fügt Nachrichten in einen der beiden Nachrichtenpuffer hinzu 
        /// </summary>
        /// <param name="param_PufferTpy">EingangsPuffer:0; AusgangsPuffer:1</param>
        public void NachrichtHinzufügen(PufferTyp param_PufferTpy, RF1Message param_RF1Nachricht)
        {
            try
            {
                switch (param_PufferTpy)
                {
                    case PufferTyp.EingangsPuffer:
                        lock (this.priv_NachrichtenEingangsPuffer)
                        {
                            try { NachrichtHinzufügen(ref priv_NachrichtenEingangsPuffer, param_RF1Nachricht); }
                            catch (Exception ex)
                            { }
                            // The timestamp and the received event follow the add, so a subscriber
                            // finds the message already queued; the event runs while the input
                            // lock is held.
                            priv_dt_ZeitpunktLetzteNachrichtEmpfangen = DateTime.UtcNow;
                            if (this.evh_NachrichtEmpfangen != null) this.evh_NachrichtEmpfangen(new object[] { param_RF1Nachricht }, null);
                            // An interrupt alarm is answered with source and target swapped, the
                            // same channel and value and command InterruptZurücksetzen. This reply
                            // goes to the front of the output queue, and the interrupt event lets
                            // the owner send it at once rather than on the next tick.
                            if (param_RF1Nachricht.Kommando == Kommando.SensorInterruptAlarmOderDeltaÜberschreitung)
                            {
                                RF1Message rf1Mess = new RF1Message();
                                rf1Mess.QuellAdresse = param_RF1Nachricht.ZielAdresse;
                                rf1Mess.ZielAdresse = param_RF1Nachricht.QuellAdresse;
                                rf1Mess.Kommando = Kommando.InterruptZurücksetzen;
                                rf1Mess.MessgrössenNummer = param_RF1Nachricht.MessgrössenNummer;
                                rf1Mess.SensorMessWert = param_RF1Nachricht.SensorMessWert;
                                try
                                {
                                    lock (priv_obj_AusgangPufferSperre)
                                    {
                                        NachrichtHinzufügen(PufferTyp.AusgangsPuffer, rf1Mess);
                                        this.evh_InterruptMussQuittiertWerden(new object[] { rf1Mess }, null);
                                    }
                                }
                                catch (Exception ex)
                                { }
                            }
                        }
                        break;
                    // Any value other than EingangsPuffer, including AusgangsPuffer, goes to the
                    // output queue without raising an event.
                    default:
                        try
                        {
                            lock (priv_obj_AusgangPufferSperre)
                            {
                                NachrichtHinzufügen(ref priv_NachrichtenAusgangPuffer,param_RF1Nachricht);
                            }
                                
                        }
                        catch (Exception ex)
                        {}
                            break;
                }
            }
            catch (Exception ex)
            { }
            finally
            {
                try
                {
                    // Restarts the send timer if it is not running and Dispose has not run.
                    if (priv_b_NachrichtSendenAuslösen && !priv_TimersTimer_NachrichtSendenAuslösen.Enabled)
                    {
                        priv_TimersTimer_NachrichtSendenAuslösen.Interval = 125;
                        priv_TimersTimer_NachrichtSendenAuslösen.Start();
                    }
                }
                catch (Exception ex)
                { }
            }
        }
        private void NachrichtHinzufügen(ref RF1Message[] ref_NachrichtenPuffer, RF1Message param_RF1Nachricht)
        {
            // startet den Timer im Fall er noch nicht gelaufen ist.
            if (priv_b_NachrichtSendenAuslösen) priv_TimersTimer_NachrichtSendenAuslösen.Start();
            int SenderNachrichtenPufferLaenge = ref_NachrichtenPuffer.Length;
            Array.Resize(ref ref_NachrichtenPuffer, ref_NachrichtenPuffer.Length + 1);
            if ((param_RF1Nachricht.Kommando != Kommando.SensorInterruptQuittierung) &&
                (param_RF1Nachricht.Kommando != Kommando.SensorInterruptAlarmOderDeltaÜberschreitung) &&
                (param_RF1Nachricht.Kommando != Kommando.InterruptZurücksetzen))
            {
                ref_NachrichtenPuffer[SenderNachrichtenPufferLaenge] = param_RF1Nachricht;
            }
            else
            {
                Array.Copy(ref_NachrichtenPuffer, 0, ref_NachrichtenPuffer, 1, SenderNachrichtenPufferLaenge);
                ref_NachrichtenPuffer[0] = param_RF1Nachricht;
            }
        }

        /// <summary>
        /// Nachricht im jeweilligen Puffer abholen
        /// </summary>
        /// <param name="param_PufferTpy">zu grösserer Leserlichkeit KORREKTE PUFFER ENUM VERWENDEN!!! (EaingangsPuffer:0, AusgangsPuffer:1)</param>
        public RF1Message NachrichtAusPufferAbholen(PufferTyp param_PufferTpy)
        {
            RF1Message rf1Mess = null;
            // Returns null when the chosen queue is empty.
            switch (param_PufferTpy)
            {
                case PufferTyp.EingangsPuffer:
                    lock (priv_NachrichtenEingangsPuffer)
                    {
                        if (priv_NachrichtenEingangsPuffer.Length > 0)
                        {
                            rf1Mess = NachrichtAusPufferAbholen(ref priv_NachrichtenEingangsPuffer);
                        }
                    }
                    break;
                default:
                    lock (priv_obj_AusgangPufferSperre)
                    {
                        if (priv_NachrichtenAusgangPuffer.Length > 0)
                        {
                            rf1Mess = NachrichtAusPufferAbholen(ref priv_NachrichtenAusgangPuffer);
                            // Taking from the output queue counts as sending: it sets the
                            // waiting-for-answer flag, keeps the target serial number and records
                            // the UTC send time.
                            priv_b_WarteAufAntwort = true;
                            priv_ui32_SerienNummer = rf1Mess.ZielAdresse;
                            priv_dt_ZeitpunktLetzteNachrichtGesendet = DateTime.UtcNow;
                        }
                    }
                    break;
            }
            return rf1Mess;
        }
        private RF1Message NachrichtAusPufferAbholen(ref RF1Message[] ref_NachrichtenPuffer)
        {
            RF1Message rf1Mess = null;
            if (ref_NachrichtenPuffer != null && ref_NachrichtenPuffer.Length > 0)
            {
                rf1Mess = ref_NachrichtenPuffer[0];
                Array.Copy(ref_NachrichtenPuffer, 1, ref_NachrichtenPuffer, 0, ref_NachrichtenPuffer.Length - 1);
                Array.Resize(ref ref_NachrichtenPuffer, ref_NachrichtenPuffer.Length - 1);
            }
            return rf1Mess;
        }
    }
}
