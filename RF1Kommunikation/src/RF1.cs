/*
 * Wraps a serial port and an EASYBusTranslation instance to talk to radio sensors. Outgoing
 * requests are queued in an RF1_NachrichtenPuffer, and its send-ready and interrupt events make
 * this class dequeue the head message and write it to the port. Incoming bytes are read either by
 * the port's DataReceived event or by a one-shot 500 ms polling timer. They are parsed into
 * RF1Message objects and added to the buffer's input queue, whose received event is dispatched
 * here by command to the public events. Measured values are also written into the translation
 * layer under an address derived from the sensor's source address and channel. EBOpenCom must run
 * before EBTransmit, EBCloseCom or any sending, since all of them use the port field.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Timers;
using EASYBUSCommands;

namespace RF1Kommunikation
{
  public class RF1
  {
    /// <summary>
    /// Holds the input and output queues; its events drive both the sending and the handling of
    /// received messages.
    /// </summary>
    private readonly RF1_NachrichtenPuffer priv_NachrichtenPuffer;
    /// <summary>
    /// One-shot timer that polls the port; each path through its handler or the read routine must
    /// call Start again, or polling stops.
    /// </summary>
    private System.Timers.Timer priv_tmr_DatenPrüfung;
    private EASYBusTranslation priv_EASYBusTranslation;
    private double priv_dbl_Messwert;
    private SerialPort priv_ComPort;
    /// <summary>
    /// Serialises the read routine between the polling timer thread and the serial port's
    /// DataReceived thread.
    /// </summary>
    private readonly object priv_obj_LeseSperre = new object();
    /// <summary>
    /// Default path, replaced by the constructor argument before anything reads it.
    /// </summary>
    private string priv_str_VerzeichnisPfadUndDateiName = string.Concat(NeedfulThings.SystemInfo.DirectoryPath.Personal, "\\RF1.XML");

    public RF1(string param_str_VerzeichnisPfadUndDateiName)
    {
      // Any exception during setup is swallowed, so a failing step leaves the fields assigned
      // after it null.
      try
      {
        this.priv_str_VerzeichnisPfadUndDateiName = param_str_VerzeichnisPfadUndDateiName;
        this.priv_NachrichtenPuffer = new RF1_NachrichtenPuffer();
        this.priv_EASYBusTranslation = new EASYBusTranslation();
        this.priv_EASYBusTranslation.VerzeichnisPfadUndDateiName = this.priv_str_VerzeichnisPfadUndDateiName;
        this.priv_tmr_DatenPrüfung = new System.Timers.Timer();
        // No auto-reset: the elapsed handler re-arms the timer itself after each 500 ms check, so
        // polls never overlap.
        this.priv_tmr_DatenPrüfung.AutoReset = false;
        this.priv_tmr_DatenPrüfung.Interval = 500;
        this.priv_tmr_DatenPrüfung.Elapsed += new ElapsedEventHandler(priv_tmr_DatenPrüfung_Elapsed);
        this.priv_tmr_DatenPrüfung.Start();
        // The buffer raises the received and interrupt events on the thread that adds the message,
        // and the send-ready event on its own timer thread, so these handlers run on those
        // threads.
        this.priv_NachrichtenPuffer.evh_InterruptMussQuittiertWerden += new System.EventHandler(priv_NachrichtenPuffer_evh_InterruptMussQuittiertWerden);
        this.priv_NachrichtenPuffer.evh_NachrichtEmpfangen += new System.EventHandler(priv_NachrichtenPuffer_evh_NachrichtEmpfangen);
        this.priv_NachrichtenPuffer.evh_NachrichtStehtZumSendenBereit += new System.EventHandler(priv_NachrichtenPuffer_evh_NachrichtStehtZumSendenBereit);
      }
      catch { }
    }
    public string VerzeichnisPfadUndDateiName
    {
      get
      {
        return this.priv_str_VerzeichnisPfadUndDateiName;
      }
      set
      {
        // A path to a file that does not exist is ignored without notice, and the old path stays
        // in effect here and in the translation layer.
        if (File.Exists(value))
        {
          if (this.priv_str_VerzeichnisPfadUndDateiName != value)
          {
            this.priv_str_VerzeichnisPfadUndDateiName = value;
          }
          // The translation layer keeps its own copy of the path, updated only when it differs.
          if (this.priv_EASYBusTranslation != null && this.priv_EASYBusTranslation.VerzeichnisPfadUndDateiName != value)
          {
            this.priv_EASYBusTranslation.VerzeichnisPfadUndDateiName = value;
          }
        }
      }
    }
    /// <summary>
    /// Was The new value received and are you now waiting for its arrival
    /// </summary>
    public event System.EventHandler evh_NeuenMesswertEmpfangen;

    /// <summary>
    /// Was New switch parameter received
    /// </summary>
    public event System.EventHandler evh_NeueSchaltParameterEmpfangen;

    /// <summary>
    /// Was sensorquitierungen
    /// </summary>
    public event System.EventHandler evh_SensorQuitierungen;

    public double Messwert
    {
      get
      {
        return priv_dbl_Messwert;
      }
    }

    public void Dispose()
    {
      // Stopping the poll timer first keeps new ticks from starting a read while the buffer and
      // port are torn down.
      this.priv_tmr_DatenPrüfung.Stop();
      this.priv_tmr_DatenPrüfung.Elapsed -= new ElapsedEventHandler(priv_tmr_DatenPrüfung_Elapsed);
      this.priv_tmr_DatenPrüfung.Dispose();
      this.priv_NachrichtenPuffer.Dispose();
      this.priv_NachrichtenPuffer.evh_InterruptMussQuittiertWerden -= new System.EventHandler(priv_NachrichtenPuffer_evh_InterruptMussQuittiertWerden);
      this.priv_NachrichtenPuffer.evh_NachrichtEmpfangen -= new System.EventHandler(priv_NachrichtenPuffer_evh_NachrichtEmpfangen);
      this.priv_NachrichtenPuffer.evh_NachrichtStehtZumSendenBereit -= new System.EventHandler(priv_NachrichtenPuffer_evh_NachrichtStehtZumSendenBereit);
      // The port exists only between EBOpenCom and EBCloseCom, hence the check.
      if (this.priv_ComPort != null)
      {
        this.priv_ComPort.Close();
        this.priv_ComPort.Dispose();
      }
    }
    private void priv_NachrichtenPuffer_evh_NachrichtStehtZumSendenBereit(object sender, EventArgs e)
    {
      try
      {
        // The handler detaches itself while sending, so another ready event during the write is
        // not handled here; the finally block re-attaches it even when the dequeue or the write
        // throws.
        priv_NachrichtenPuffer.evh_NachrichtStehtZumSendenBereit -= new System.EventHandler(priv_NachrichtenPuffer_evh_NachrichtStehtZumSendenBereit);
        // The buffer's sender array is not used: the head of the output queue is dequeued here,
        // which also marks the buffer as waiting for an answer and records the target serial
        // number and send time.
        RF1Message rF1Message = priv_NachrichtenPuffer.NachrichtAusPufferAbholen(RF1_NachrichtenPuffer.PufferTyp.AusgangsPuffer);
        if (rF1Message != null)
        {
          rF1Message.NachrichtÜberSchnittstelleSenden(priv_ComPort);
        }
      }
      catch (Exception ex)
      {
      }
      finally
      {
        priv_NachrichtenPuffer.evh_NachrichtStehtZumSendenBereit += new System.EventHandler(priv_NachrichtenPuffer_evh_NachrichtStehtZumSendenBereit);
      }
    }

    private void priv_NachrichtenPuffer_evh_NachrichtEmpfangen(object sender, EventArgs e)
    {
      object[] e_Sender = sender as object[];
      // The input queue is drained here right after each add, but interrupt messages are inserted
      // at its front, so the head need not be the message just received; if the queue is empty,
      // the message comes from the sender array instead.
      RF1Message rf1Mess = priv_NachrichtenPuffer.NachrichtAusPufferAbholen(RF1_NachrichtenPuffer.PufferTyp.EingangsPuffer);
      if (rf1Mess == null)
      {
        rf1Mess = e_Sender[0] as RF1Message;
      }
      if (rf1Mess != null)
      {
        // Subscribers get an object[] of the message and its measured value (or null) as sender,
        // and null as EventArgs.
        switch (rf1Mess.Kommando)
        {
          // Plain measurements and interrupt alarms are both reported and stored in the
          // translation layer; delta values are only reported.
          case Kommando.SensorMesswert:
            if (evh_NeuenMesswertEmpfangen != null)
            {
              evh_NeuenMesswertEmpfangen.Invoke(new object[] { rf1Mess, rf1Mess.SensorMessWert }, null);
            }
            MesswertZuweisen(rf1Mess);
            break;
          case Kommando.SensorInterruptAlarmOderDeltaÜberschreitung:
            if (evh_NeuenMesswertEmpfangen != null)
            {
              evh_NeuenMesswertEmpfangen.Invoke(new object[] { rf1Mess, rf1Mess.SensorMessWert }, null);
            }
            MesswertZuweisen(rf1Mess);
            break;
          case Kommando.SensorDeltaWert:
            if (evh_NeuenMesswertEmpfangen != null)
            {
              evh_NeuenMesswertEmpfangen.Invoke(new object[] { rf1Mess, rf1Mess.SensorMessWert }, null);
            }
            break;
          case Kommando.SensorMessUndSchaltParameter:
            if (evh_NeueSchaltParameterEmpfangen != null)
            {
              evh_NeueSchaltParameterEmpfangen.Invoke(new object[] { rf1Mess, null }, null);
            }
            break;
          // Acknowledgements of a new access point, of an interrupt and of written parameters
          // share one event; any other command is dropped.
          case Kommando.SensorBestätigtNeuenAccessPoint:
          case Kommando.SensorInterruptQuittierung:
          case Kommando.SensorBestätigtMessUndSchaltParameterSchreiben:
            if (evh_SensorQuitierungen != null)
            {
              evh_SensorQuitierungen.Invoke(new object[] { rf1Mess, null }, null);
            }
            break;
          default:
            break;
        }
      }
    }

    private void priv_NachrichtenPuffer_evh_InterruptMussQuittiertWerden(object sender, EventArgs e)
    {
      // The buffer has just put an InterruptZurücksetzen reply at the front of the output queue;
      // it is dequeued and written at once instead of on the next 125 ms send tick, while the
      // buffer still holds its output lock, which the dequeue takes again on the same thread.
      RF1Message rf1Mess = priv_NachrichtenPuffer.NachrichtAusPufferAbholen(RF1_NachrichtenPuffer.PufferTyp.AusgangsPuffer);
      if (rf1Mess != null)
      {
        rf1Mess.NachrichtÜberSchnittstelleSenden(priv_ComPort);
      }
    }

    private void priv_tmr_DatenPrüfung_Elapsed(object sender, ElapsedEventArgs e)
    {
      // A read starts only when at least 24 bytes wait; otherwise the one-shot timer is re-armed
      // to check again after 500 ms. The read routine restarts the timer itself.
      if (priv_ComPort != null && priv_ComPort.IsOpen && priv_ComPort.BytesToRead >= 24)
      {
        priv_ComPort_DataReceived(sender, null);
      }
      else
      {
        priv_tmr_DatenPrüfung.Start();
      }
    }

    private void priv_EASYBusTranslation_evh_MesswertAnfordern(object sender, EventArgs e)
    {
      // The first element of the sender array is the serial number; the request always asks for
      // channel 0.
      UInt32 serNummer = Convert.ToUInt32((sender as object[])[0]);
      MesswertEinlesenSenden(serNummer, 0);
    }

    private void priv_ComPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
    {
      throw new Exception("The method or operation is not implemented.");
    }

    private void priv_ComPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
    {
      lock (priv_obj_LeseSperre)
      {
        // Stopping the timer and detaching this handler keeps both triggers from starting another
        // read while this one runs; the finally block restores both even if parsing throws.
        priv_tmr_DatenPrüfung.Stop();
        priv_ComPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(priv_ComPort_DataReceived);
        try
        {
          // The body runs at least once and repeats while 20 or more bytes remain, so a shorter
          // tail waits for a later trigger.
          do
          {
            if (priv_ComPort.BytesToRead > 0)
            {
              RF1Message nachricht = new RF1Message();
              // Only messages parsed without error and with a non-zero source address reach the
              // input queue; adding them runs the received-message handler above synchronously.
              if (nachricht.NachrichtVonSchnittstelleAbholen(priv_ComPort) == EASYBUSCommands.Fehlermeldungen.KEINE_FEHLER && nachricht.QuellAdresse != 0)
              {
                priv_NachrichtenPuffer.NachrichtHinzufügen(RF1_NachrichtenPuffer.PufferTyp.EingangsPuffer, nachricht);
              }
            }
          }
          while (priv_ComPort.BytesToRead >= 20);
        }
        finally
        {
          priv_ComPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(priv_ComPort_DataReceived);
          priv_tmr_DatenPrüfung.Start();
        }
      }
    }

    /// <summary>
    /// Jedem Sensor der Seriennummer xxx ist ein Kanalwert zugeordnet, den man anzufordern hat. Mit diesem Kanalwert kann man erkennen, ob z.b. Werte von einem AlarmTemperatur- und einem LuftfeuchteSensor empfangen werden konnte. Welcher Kanalwert zu welchem Sensor gehört, ist in der technischen Beschreibung ersichtlich. Die XXXDeviceTrancelationTable im EASYBusTranslation.cs zeigt anderseits an, welcher Sensor welcher Kanalwert zugeordnet ist. Hierauf beruht, dass sich eine ID direkt in die Adresse rechnen lässt.
    /// </summary>
    public void MesswertEinlesenSenden(UInt32 param_ui32_ZielSerienNummer, UInt16 param_ui16_MessKanal)
    {
      // The request is only queued; the buffer's 125 ms send timer later hands it to the send
      // handler. The channel is cut to a byte, so channel 300 becomes 44.
      RF1Message rf1Mess = new RF1Message();
      rf1Mess.Kommando = Kommando.MesswertAnfordern;
      rf1Mess.MessgrössenNummer = (byte)param_ui16_MessKanal;
      rf1Mess.ZielAdresse = param_ui32_ZielSerienNummer;
      priv_NachrichtenPuffer.NachrichtHinzufügen(RF1_NachrichtenPuffer.PufferTyp.AusgangsPuffer, rf1Mess);
    }

    /// <param name="param_b_AlarmAktiv">Alarme nur aktiv, wenn beide gesetzt</param>
    /// <param name="param_dbl_AlarmWert">Bei Feuchte und Temp Y-Achse, bei Schalkontakt wird er ans Relais weitergegeben.</param>
    /// <param name="param_dbl_Hysterese">Bei Feuchte und Temp</param>
    /// <param name="param_b_MaxAlarm">True-> MaxAlarm; False -> MinAlarm</param>
    /// <param name="param_b_DeltaAktiv">DeltaAlarm</param>
    /// <param name="param_i32_MessInterval">Messintervall bei Temp und Feuchte / Statusabfrage bei Kontakt.</param>
    public void MessUndSchaltParameterSetzen(UInt32 param_ui32_ZielSerienNummer, UInt16 param_ui16_MessKanal, bool param_b_AlarmAktiv, double param_dbl_AlarmWert, double param_dbl_Hysterese, Boolean param_b_MaxAlarm, Boolean param_b_DeltaAktiv, Double param_dbl_DeltaWert, int param_i32_MessInterval)
    {
      // All parameters go into one queued message; AlarmArt true means maximum and false minimum
      // alarm.
      RF1Message rf1Mess = new RF1Message();
      rf1Mess.Kommando = Kommando.MessUndSchaltParameterSchreiben;
      rf1Mess.ZielAdresse = param_ui32_ZielSerienNummer;
      rf1Mess.MessgrössenNummer = (byte)param_ui16_MessKanal;
      rf1Mess.AlarmAktiv = param_b_AlarmAktiv;
      rf1Mess.Alarm = param_dbl_AlarmWert;
      rf1Mess.AlarmArt = param_b_MaxAlarm;
      rf1Mess.Hysterese = param_dbl_Hysterese;
      rf1Mess.DeltaWert = param_dbl_DeltaWert;
      rf1Mess.DeltaAktiv = param_b_DeltaAktiv;
      // The interval is taken as milliseconds, so 60000 gives a one-minute cycle.
      rf1Mess.MessZyklus = new TimeSpan(0, 0, 0, 0, param_i32_MessInterval);
      priv_NachrichtenPuffer.NachrichtHinzufügen(RF1_NachrichtenPuffer.PufferTyp.AusgangsPuffer, rf1Mess);
    }
    public void MessUndSchaltParameterLesen(UInt32 param_ui32_ZielSerienNummer)
    {
      RF1Message rf1Mess = new RF1Message();
      // An answer with command SensorMessUndSchaltParameter is raised through
      // evh_NeueSchaltParameterEmpfangen.
      rf1Mess.Kommando = Kommando.MessUndSchaltParameterLesen;
      rf1Mess.MessgrössenNummer = Convert.ToByte(0);
      rf1Mess.ZielAdresse = param_ui32_ZielSerienNummer;
      priv_NachrichtenPuffer.NachrichtHinzufügen(RF1_NachrichtenPuffer.PufferTyp.AusgangsPuffer, rf1Mess);
    }

    private bool MesswertZuweisen(RF1Message param_Message)
    {
      if (param_Message != null)
      {
        Int16 i16_Address = 255;
        Int16 i16_Priority = 0;
        int i32_Integer = Convert.ToInt32(param_Message.QuellAdresse);  // Adressenwert wird gesetzt
        double d_Wert = 0;
        // The lookup uses i32_Integer both ways: it goes in as the sensor's source address, and
        // the value left in it afterwards serves as base address.
        priv_EASYBusTranslation.EBTransmit(i16_Address, EASYBUSCommands.EBTransmitFunktion.ModuleAdressRecherchieren, ref i16_Priority, ref d_Wert, ref i32_Integer); //Adresse wird gesucht.

        // The channel number is added to that base, e.g. base 40 and channel 2 give address 42;
        // Convert.ToInt16 throws if the sum exceeds 32767.
        i16_Address = Convert.ToInt16(i32_Integer + param_Message.MessgrössenNummer);
        d_Wert = param_Message.SensorMessWert;
        priv_EASYBusTranslation.EBTransmit(i16_Address, EASYBUSCommands.EBTransmitFunktion.Schreiben, ref i16_Priority, ref d_Wert, ref i32_Integer); // Messwert wird gesetzt

        // True for any non-null message, whatever the two EBTransmit calls return.
        return true;
      }
      return false;
    }
    
    public event System.EventHandler evh_FoundModule;
    public Int16 Sysinit()
    {
      // The handler is attached only for the scan, so evh_FoundModule fires only while Sysinit
      // runs.
      priv_EASYBusTranslation.evh_FoundModule += new System.EventHandler(priv_EASYBusTranslation_evh_FoundModule);
      Int16 retVal = priv_EASYBusTranslation.EBSysinit(255);  // Adressenwert wird gesetzt
      priv_EASYBusTranslation.evh_FoundModule -= new System.EventHandler(priv_EASYBusTranslation_evh_FoundModule);
      return retVal;
    }
    private void priv_EASYBusTranslation_evh_FoundModule(object sender, EventArgs e)
    {
      if (evh_FoundModule != null)
      {
        // The translation layer's sender is passed on as object[]; a sender of any other type
        // becomes null.
        evh_FoundModule.Invoke(sender as object[], e);
      }
    }
    public Int16 EBOpenCom(Int16 param_i16_ComPortNummer, Int16 param_i16_BaudRate, Int16 param_i16_PegelWandler)
    {
      // While a port object exists, a call returns -22 without touching it; EBCloseCom must run
      // first.
      if (priv_ComPort == null)
      {
        priv_EASYBusTranslation.ComPortNumber = param_i16_ComPortNummer;
        // Settings are fixed at 115200 baud, no parity, eight data bits and two stop bits; the
        // name is COM plus the number, e.g. COM3.
        priv_ComPort = new SerialPort("COM" + param_i16_ComPortNummer.ToString(), 115200, Parity.None, 8, StopBits.Two);
        priv_ComPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(priv_ComPort_DataReceived);
        priv_ComPort.ErrorReceived += new System.IO.Ports.SerialErrorReceivedEventHandler(priv_ComPort_ErrorReceived);
        try
        {
          // Opening and closing at once only checks that the port can be opened; EBTransmit opens
          // it again. If opening fails, the port object stays set, so later calls also return -22.
          priv_ComPort.Open();
          priv_ComPort.Close();
        }
        catch (Exception ex)
        {
          return -22;
        }
        return 0;
      }
      return -22;
    }
    public Int16 EBCloseCom()
    {
      // Needs a prior EBOpenCom, since the port field is used directly; resetting it to null lets
      // EBOpenCom create a new port.
      priv_ComPort.Close();
      priv_ComPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(priv_ComPort_DataReceived);
      priv_ComPort.ErrorReceived -= new System.IO.Ports.SerialErrorReceivedEventHandler(priv_ComPort_ErrorReceived);
      priv_ComPort.Dispose();
      priv_ComPort = null;
      return 0;
    }
    public Int16 EBTransmit(Int16 param_i16_Address, EASYBUSCommands.EBTransmitFunktion param_TransmitCode, ref Int16 ref_i16_Priority, ref double ref_dbl_Float, ref Int32 ref_i32_Integer)
    {
      // The port is opened on first transmit. In this branch any exception, including one from the
      // translation call, becomes -22; when the port is already open, such exceptions reach the
      // caller.
      if (!priv_ComPort.IsOpen)
      {
        try
        {
          priv_ComPort.Open();
          return priv_EASYBusTranslation.EBTransmit(param_i16_Address, param_TransmitCode, ref ref_i16_Priority, ref ref_dbl_Float, ref ref_i32_Integer);
        }
        catch (Exception ex)
        {
          return -22;
        }
      }
      else
      {
        return priv_EASYBusTranslation.EBTransmit(param_i16_Address, param_TransmitCode, ref ref_i16_Priority, ref ref_dbl_Float, ref ref_i32_Integer);
      }
    }

    public Int16 AdresseAusIDNummerUndKanalBerechnen(UInt32 param_ui32_SerienNummer, UInt16 param_ui16_MessKanal)
    {
      return priv_EASYBusTranslation.AdresseAusIDNummerUndKanalBerechnen(param_ui32_SerienNummer, param_ui16_MessKanal);
    }

  }
}
