using System;
using System.Linq;

namespace RF1Kommunikation
{
	/// <summary>
	/// Enthaelt einen standardisierten RF1 Daten-Frame und Methoden zur Verarbeitung desselben
	/// </summary>
	public class RF1Message {

      #region Variablen
      /// <summary>
      /// Intermediäre Variablen
      /// </summary>
      private DateTime priv_dt_ÜbertragungsBeginn;
      private DateTime priv_dt_ÜbertragungsEnde;
      
      /// <summary>
      /// RF1-Daten-Frame
      /// </summary>
      private byte priv_b_StartFrame;
      private byte[] priv_b_QuellAdresse;
      private byte[] priv_b_ZielAdresse;
      private byte[] priv_b_NutzDaten;
      private byte[] priv_b_PaddingBytes;
      private byte priv_b_NutzDatenLänge;
      private byte priv_b_Prüfsumme;
      private Kommando priv_Kommando;
      
      /// <summary>
		/// Wandelt einen Int-Wert in einen Enum-Wert um.
		/// </summary>
		/// <typeparam name="TypeOfEnum">Der Enum der als Rückgabetyp dient.</typeparam>
		/// <param name="Number">Der Int-Wert der in den Enum-Wert gewandelt werden soll</param>
		/// <returns>Ein Enum-Wert der genau dem eingegebenen Int-Wert entspricht.</returns>
      private TypeOfEnum NumToEnum<TypeOfEnum>(int Number)
      {
         return (TypeOfEnum)Enum.ToObject(typeof(TypeOfEnum), Number);
      }

      /// <summary>
      /// Berechnet die CheckSumme des RF1-Datenframes
      /// </summary>
      /// <param name="param_b_ByteBlock">Der RF1 Datenframe.</param>
      /// <returns>Das Zweierkomplement der Byte-Summe.</returns>
      public static byte PrüfsummeBerechnen( byte[] param_b_ByteBlock)
      {
         byte b_Summe = 0;

         // Nur die Frame-Inhalte ohne das Prüfsummenbyte
         for (Int16 CNT = 0; CNT < param_b_ByteBlock.Length-1; CNT++)
         {
            b_Summe += param_b_ByteBlock[CNT];
         }
         return (byte)(~b_Summe + 0x01);
      }
      #endregion

      #region Eigenschaften

      /// <summary>
      /// Liest/Schreibt das Kommandofeld.
      /// Betreibt Kommando- und Datentypenmanagment in einem. Aktualisiert die Nutzdatenlaenge.
      /// Behandelt intern den vom Aufrufer abweichenden Datentyp der Nutzdaten.
      /// </summary>
      public Kommando Kommando
      {
         get
         {
            if (priv_b_NutzDaten != null)
            {
               if (priv_b_NutzDaten.Length > 0)
               {
						try
						{
							return NumToEnum<Kommando>(priv_b_NutzDaten[0]);
						}
						catch (Exception)
						{
							// Es koennte sein, dass kein vordefiniertes Kommando im Telegramm steht,
							// nichts tun, damit nachher auf das trotzdem gueltige, nur im Binaerfeld uneindeutige Kommando-Feld zugegriffen wird
						}
               }
            }
            return priv_Kommando;
         }

         set
         {
            // 1) Die typenfesten Inhalte der Komando-Felder anpassen
            priv_Kommando = value;
            switch (priv_Kommando)
            {
               case Kommando.MesswertAnfordern:
               case Kommando.MessUndSchaltParameterLesen:
               case Kommando.NeuenAccessPointZuWeisen:
                  priv_b_NutzDatenLänge = 2;
                  break;
               case Kommando.DeltaWertAnfordern:
               case Kommando.SensorInterruptQuittierung:
               case Kommando.SensorBestätigtNeuenAccessPoint:
                  priv_b_NutzDatenLänge = 1;
                  break;
               case Kommando.InterruptZurücksetzen:
               case Kommando.SensorDeltaWert:
                  priv_b_NutzDatenLänge = 3;
                  break;
               case Kommando.SensorMesswert:
               case Kommando.SensorInterruptAlarmOderDeltaÜberschreitung:
                  priv_b_NutzDatenLänge = 4;
                  break;
               case Kommando.MessUndSchaltParameterSchreiben:
               case Kommando.SensorMessUndSchaltParameter:
               case Kommando.SensorBestätigtMessUndSchaltParameterSchreiben:
               case Kommando.SensorFordertNeuenAccessPointAn:
                  priv_b_NutzDatenLänge = 13;
                  break;
            }
            
            //2) Den Datentyp anpassen
            priv_b_NutzDaten = new byte[priv_b_NutzDatenLänge];

            //3) Kommando in den Datentyp eintragen
            priv_b_NutzDaten[0] = (byte)priv_Kommando;

            priv_b_NutzDatenLänge += (byte)(priv_b_PaddingBytes.Length + 1);
         }
      }       

      /// <summary>
      /// Die von der Klasse standardmässig zum Empfangen der einzelnen Bytes im RF1-Frame aufgewendete Zeit (in Millisekunden)
      /// </summary>
      private Int32 priv_i32_TransmissionWaitTime = 200;


      /// <summary>
      /// Liest/Schreibt die Typenunsichere Feldvariable 'MessgrössenNummer',
      /// die in den Nutzdaten als Byte gespeichert wird.
      /// </summary>
      public byte MessgrössenNummer
      {
         get
         {
            // Nur die Kommandos zulassen, deren NutzDaten dieser Wert entstamt.
            switch (this.Kommando)
            {
               case Kommando.MesswertAnfordern:
               case Kommando.MessUndSchaltParameterSchreiben:
               case Kommando.MessUndSchaltParameterLesen:
               case Kommando.SensorMesswert:
               case Kommando.SensorInterruptAlarmOderDeltaÜberschreitung:
               case Kommando.SensorMessUndSchaltParameter:
                  return priv_b_NutzDaten[1];
               default:
                  return 0x00;
            }
         }

         set
         {
            // Nur die Kommandos zulassen, deren NutzDaten dieser Wert entstamt.
            switch (this.Kommando)
            {
               case Kommando.MesswertAnfordern:
               case Kommando.MessUndSchaltParameterSchreiben:
               case Kommando.MessUndSchaltParameterLesen:
                  priv_b_NutzDaten[1] = value;
                  break;
            }
         }
      }


      /// <summary>
      /// Liesst/Schreibt die Typenunsichere Feldvariable 'AlarmAktiv',
      /// die in den Nutzdaten als Byte gespeichert wird.
      /// </summary>
      public bool AlarmAktiv
      {
         get
         {
            switch (this.Kommando)
            {
               case Kommando.SensorMessUndSchaltParameter:
               case Kommando.SensorBestätigtMessUndSchaltParameterSchreiben:
                  if (priv_b_NutzDaten[2] == 0x01) return true;
                  else return false;
               default:
                  return false;
            }
         }
         set
         {
            switch (this.Kommando)
            {
               case Kommando.MessUndSchaltParameterSchreiben:
               case Kommando.MessUndSchaltParameterLesen:
                  priv_b_NutzDaten[2] = 0x00;
                  if (value == true) priv_b_NutzDaten[2] = 0x01;
                  break;
            }
         }
      }

      /// <summary>
      /// Liest/Schreibt den zu ueberschreitenden Messwert beim Alarm
      /// </summary>
      public double Alarm
      {
         get
         {
            switch (this.Kommando)
            {
               case Kommando.MessUndSchaltParameterSchreiben:
               case Kommando.MessUndSchaltParameterLesen:
               case Kommando.SensorMessUndSchaltParameter:
               case Kommando.SensorBestätigtMessUndSchaltParameterSchreiben:
                  return (Int16)(priv_b_NutzDaten[4] << 8 | priv_b_NutzDaten[3]) / 100.0;
               default:
                  return 0.0;
            }
         }
         set
         {
            switch (this.Kommando)
            {
               case Kommando.MessUndSchaltParameterSchreiben:
               case Kommando.MessUndSchaltParameterLesen:
                  Int16 temp_Int16 = Convert.ToInt16(value * 100.0);
                  priv_b_NutzDaten[4] = (byte)(temp_Int16 >> 8);
                  priv_b_NutzDaten[3] = (byte)(temp_Int16 & 0x00FF);
                  break;
            }
         }
      }

      /// <summary>
      /// Liesst/Schreibt die Art der Überschreitung beim Alarm
      /// </summary>
      public bool AlarmArt
      {
         get
         {
            switch (this.Kommando)
            {
               case Kommando.SensorMessUndSchaltParameter:
               case Kommando.SensorBestätigtMessUndSchaltParameterSchreiben:
                  if (priv_b_NutzDaten[7] == 0x01) return true;
                  else return false;
               default:
                  return false;
            }
         }
         set
         {
            switch (this.Kommando)
            {
               case Kommando.MessUndSchaltParameterSchreiben:
               case Kommando.MessUndSchaltParameterLesen:
                  priv_b_NutzDaten[7] = 0x00;
                  if (value == true) priv_b_NutzDaten[7] = 0x01;
                  break;
            }
         }
      }

      /// <summary>
      /// Liest/Schreibt den zur Hysterese erforderlichen Temperaturdiff beim Alarm
      /// </summary>
      public double Hysterese
      {
         get
         {
            switch (this.Kommando)
            {
               case Kommando.MessUndSchaltParameterSchreiben:
               case Kommando.MessUndSchaltParameterLesen:
               case Kommando.SensorMessUndSchaltParameter:
               case Kommando.SensorBestätigtMessUndSchaltParameterSchreiben:
                  return ((Double)priv_b_NutzDaten[6] * 256.0 + (Double)priv_b_NutzDaten[5]) / 100;
               default:
                  return 0.0;
            }
         }
         set
         {
            switch (this.Kommando)
            {
               case Kommando.MessUndSchaltParameterSchreiben:
               case Kommando.MessUndSchaltParameterLesen:
                  Int16 temp_Int16 = Convert.ToInt16(value * 100.0);
                  priv_b_NutzDaten[6] = (byte)(temp_Int16 >> 8);
                  priv_b_NutzDaten[5] = (byte)(temp_Int16 & 0x00FF);
                  break;
            }
         }
      }

      /// <summary>
      /// Liest/Schreibt den Temperatur- bzw. Messwert-diff beim Delta-Wert-Alarm
      /// </summary>
      public double DeltaWert
      {
         get
         {
            switch (this.Kommando)
            {
               case Kommando.MessUndSchaltParameterSchreiben:
               case Kommando.MessUndSchaltParameterLesen:
               case Kommando.SensorMessUndSchaltParameter:
               case Kommando.SensorBestätigtMessUndSchaltParameterSchreiben:
                  return ((Double)priv_b_NutzDaten[10] * 256.0 + (Double)priv_b_NutzDaten[9]) / 100;
               case Kommando.SensorDeltaWert:
                  return ((Double)priv_b_NutzDaten[2] * 256.0 + (Double)priv_b_NutzDaten[1]) / 100;
               default:
                  return 0.0;
            }
         }
         set
         {
            switch (this.Kommando)
            {
               case Kommando.MessUndSchaltParameterSchreiben:
               case Kommando.MessUndSchaltParameterLesen:
                  Int16 temp_Int16 = Convert.ToInt16(value * 100.0);
                  priv_b_NutzDaten[10] = (byte)(temp_Int16 >> 8);
                  priv_b_NutzDaten[9] = (byte)(temp_Int16 & 0x00FF);
                  break;
            }
         }
      }

      /// <summary>
      /// Liesst/Schreibt die Typenunsichere Feldvariable 'DeltaAktiv',
      /// die in den Nutzdaten als Byte gespeichert wird.
      /// </summary>
      public bool DeltaAktiv
      {
         get
         {
            switch (this.Kommando)
            {
               case Kommando.SensorMessUndSchaltParameter:
               case Kommando.SensorBestätigtMessUndSchaltParameterSchreiben:
                  return priv_b_NutzDaten[8] == 0x01;
               default:
                  return false;
            }
         }
         set
         {
            switch (this.Kommando)
            {
               case Kommando.MessUndSchaltParameterSchreiben:
               case Kommando.MessUndSchaltParameterLesen:
                  priv_b_NutzDaten[8] = 0x00;
                  if (value == true) priv_b_NutzDaten[8] = 0x01;
                  break;
            }
         }
      }

      /// <summary>
      /// Liest/Schreibt den Mess-Zyklus in Vielfachen von 200ms
      /// </summary>
      public TimeSpan MessZyklus
      {
         get
         {
            switch (this.Kommando)
            {
               case Kommando.MessUndSchaltParameterSchreiben:
               case Kommando.MessUndSchaltParameterLesen:
               case Kommando.SensorMessUndSchaltParameter:
               case Kommando.SensorBestätigtMessUndSchaltParameterSchreiben:
                  //Das hoeherwertige Nibble muss korrekt berechnet werden, da es sonst schnell negativ wird.
                  Int16 temp_Int16 = Convert.ToInt16(priv_b_NutzDaten[12] << 8);
                  temp_Int16 = Convert.ToInt16(temp_Int16 + priv_b_NutzDaten[11]);
                  return new TimeSpan(0, 0, 0,0, temp_Int16 * 200);
               default:
                  return new TimeSpan();
            }
         }
         set
         {
            switch (this.Kommando)
            {
               case Kommando.MessUndSchaltParameterSchreiben:
               case Kommando.MessUndSchaltParameterLesen:
                  Int16 temp_Int16 = Convert.ToInt16(value.TotalMilliseconds / 200);
                  priv_b_NutzDaten[12] = (byte)(temp_Int16 >> 8);
                  priv_b_NutzDaten[11] = (byte)(temp_Int16 & 0x00FF);
                  break;
            }
         }
      }

      /// <summary>
      /// Liest/Schreibt die Quelladresse im RF1-Frame, z.B. 0x48FD11AB entspricht den Bytes 48, FD, 11, AB
      /// </summary>
      public uint QuellAdresse
      {
         get
         {
            // Longwert aus Einzelbyte einsammeln
            // Beispiel: [B(24b-31b),A(16b-23b),EC(8b-15b),02(0b-7b)]
            uint ergebnis = 0;
            for (Int16 CNT=0; CNT < priv_b_ZielAdresse.Length; CNT++)
            {
               // Nullbyte einlesen
               ergebnis |= priv_b_QuellAdresse[CNT];

               // Einzelbytes zusammensetzen, Überlauf, als ob es uint wäre, erwünscht, da sonst Fehler im Umgang mit Netwerkadressen im RF1-Protokoll auftreten.
               if (CNT < priv_b_ZielAdresse.Length-1)
               {
                  ergebnis <<= 8;
               }
            }
            return ergebnis;
         }
         set
         {
            // Einzelbytes extrahieren, vgl. ZielAdresse/SET.
            priv_b_QuellAdresse[0] = (byte)((value >> 24) & 0xFF);
            priv_b_QuellAdresse[1] = (byte)((value >> 16) & 0xFF);
            priv_b_QuellAdresse[2] = (byte)((value >> 8) & 0xFF);
            priv_b_QuellAdresse[3] = (byte)(value & 0xFF);        	     
         }      
      }

      /// <summary>
      /// Liest/Schreibt die Zieladresse im RF1-Frame, z.B. 0x48FD11AB entspricht den Bytes 48, FD, 11, AB, vgl. auch QuellAdresse.
      /// </summary>
      public uint ZielAdresse
      {
         get
         {
            // Vgl. Get-Methode von QuellAdresse
            uint ergebnis = 0;
            for (Int16 CNT = 0; CNT < priv_b_ZielAdresse.Length; CNT++)
            {
               // Nullbyte einlesen
               ergebnis |= priv_b_ZielAdresse[CNT];
               if (CNT < priv_b_ZielAdresse.Length-1)
               {
                  ergebnis <<= 8;
               }
            }
            return ergebnis;
         }
         set
         {
            priv_b_ZielAdresse[0] = (byte)((value >> 24) & 0xFF);
            priv_b_ZielAdresse[1] = (byte)((value >> 16) & 0xFF);
            priv_b_ZielAdresse[2] = (byte)((value >> 8) & 0xFF);
            priv_b_ZielAdresse[3] = (byte)(value & 0xFF);        	     
         }
      }
      
      #endregion
      
		#region Konstruktoren
		/// <summary>
		/// Erstellt eine leere RF1-Message-Instanz.
		/// </summary>
		public RF1Message()
		{
         // Felder initialisieren.
			InitializeComponents();
		}

      /// <summary>
      /// Initialisiert die Felder neu.
      /// </summary>
		private void InitializeComponents()
		{
         // Krypt-Code mit dem aktuellen Zeitpunkt
			KryptCode Code = new KryptCode();
			Code.DateTime = DateTime.UtcNow;
         
         // RF1-Frame generieren.
			this.priv_b_QuellAdresse = new Byte[4];
			this.priv_b_ZielAdresse = new Byte[4];
			this.priv_b_PaddingBytes = new Byte[16];

			for (Int16 CNT = 0; CNT < priv_b_PaddingBytes.Length; CNT++)
			{
				if (CNT <= 2)
				{
               this.priv_b_PaddingBytes[CNT] = 0x00;
				}
            else if (CNT <= 2 + Code.ByteArray.Length)
				{
               this.priv_b_PaddingBytes[CNT] = Code.ByteArray[CNT - 3];
				}
				else
				{
               this.priv_b_PaddingBytes[CNT] = 0xFF;
				}
			}

         // Default-Kommando
         this.Kommando = Kommando.MesswertAnfordern;
         this.priv_b_StartFrame = 0xCC;
		}
      #endregion

		/// <summary>
		/// Liest den im PaddingBereich versteckten Sendezeitpunkt im RF1-Telegramm aus
		/// </summary>
		public DateTime SendeZeitpunkt
		{
			get
			{
				KryptCode Code = new KryptCode();
				byte[] Bytes = new Byte[8];
				Array.Copy(priv_b_PaddingBytes, 3, Bytes, 0, Bytes.Length);
				Array.Reverse(Bytes);
				Code.ByteArray = Bytes;
				return Code.DateTime;
			}
		}
      
      
      /// <summary>
      /// Liest die im PaddingBereich versteckte Signalstärke im RF1-Telegramm aus
      /// </summary>
		public double SignalStärke
		{
         get
         {
            if (priv_b_PaddingBytes != null && priv_b_PaddingBytes.Length >= 3)
            {
               return Math.Round((double)(-50.0f - (0.3f * priv_b_PaddingBytes[0])), 1);
            }
            return 0;
         }
		}

      /// <summary>
      /// Liest den im PaddingBereich versteckten Batterie-Messwert im RF1-Telegramm aus
      /// </summary>
      public double BatterieSpannung
      {
         get
         {
            if (priv_b_PaddingBytes != null && priv_b_PaddingBytes.Length >= 3)
            {
               return Math.Round((double)(0.02f * (float)priv_b_PaddingBytes[1]), 2);
            }
            return 0;
         }
      }

      /// <summary>
      /// Liest den im PaddingBereich versteckten Prozessortemperatur-Wert im RF1-Telegramm aus
      /// </summary>
      public double ProzessorTemperatur
      {
         get
         {
            if (priv_b_PaddingBytes != null && priv_b_PaddingBytes.Length >= 3)
            {
               return Math.Round((double)(((1.63f * priv_b_PaddingBytes[2])) - 273f),1);
            }
            return 0;
         }
      }
      
      /// <summary>
      /// Liest/Schreibt den im Datenfeld abgelegten gemessenen Temperatur oder SpannungsWert des abgerufenen Sensors im RF1-Telegramm aus
      /// </summary>
      public double SensorMessWert
      {
         get
         {
            Kommando Cmd = this.Kommando;
            switch (Cmd)
            {
               case Kommando.SensorMesswert:
               case Kommando.SensorInterruptAlarmOderDeltaÜberschreitung:
                  return ((Double)priv_b_NutzDaten[3] * 256.0 + (Double)priv_b_NutzDaten[2]) / 100;

               case Kommando.SensorDeltaWert:
                  return ((Double)priv_b_NutzDaten[2] * 256.0 + (Double)priv_b_NutzDaten[1]) / 100;
               
               default:
                  return 0.0;

            }
         }
         set
         {
            switch (this.Kommando)
            {
               case Kommando.InterruptZurücksetzen:
                  Int16 temp_Int16 = Convert.ToInt16(value * 100.0);
                  priv_b_NutzDaten[2] = (byte)(temp_Int16 >> 8);
                  priv_b_NutzDaten[1] = (byte)(temp_Int16 & 0x00FF);
                  break;
            }
         }
      }

      /// <summary>
      /// Liest ein einzelnes Byte vom RF1-Network ein
      /// </summary>
      /// <param name="ref_Byte">Referenz auf das Byte, in das gelesen werden soll.</param>
      /// <param name="out_ui16_BytesRead">Enthält nach abgeschlossener Kommunikation die Anzahl der gelesenen Byte-Telegramme.</param>
      /// <param name="param_sp_SerielleSchnittstelle">Der serielle Port mit dem kommuniziert werden soll.</param>
      /// <returns>true, wenn ein Byte gelesen wurde.</returns>
      private bool ByteVonSchnittstelleEinlesen(ref Byte ref_Byte, out UInt16 out_ui16_BytesRead, System.IO.Ports.SerialPort param_sp_SerielleSchnittstelle)
      {
         DateTime BeginnZyklusZeitStempel = DateTime.UtcNow;
         ref_Byte = 0;
         out_ui16_BytesRead = 0;
         try
         {
            while (true)
            {
               if (param_sp_SerielleSchnittstelle.IsOpen)
               {
                  if (param_sp_SerielleSchnittstelle.BytesToRead > 0)
                  {
                     ref_Byte = (Byte)param_sp_SerielleSchnittstelle.ReadByte();
                     BeginnZyklusZeitStempel = DateTime.UtcNow;
                     out_ui16_BytesRead++;
                     return true;
                  }
                  else
                  {
                     // Wenn zu diesem Zeitpunkt keine neuen Daten auf der Seriellen Schnittstelle eingegangen sind, so wird die Anweisung jetzt erst ausgeführt und
                     // im Anschluss die Uebetragungseigenschaften ausgewertet. Dies stellt einen 'kleinen Umweg' dar, jedoch werden hierdurch unnötige Warteephasen vermieden.
                     System.Threading.Thread.Sleep(0);

                     // Erneut nach Daten prüfen, da im Anschluss auf das 'ReadByte' zugegriffen wird
                     if (param_sp_SerielleSchnittstelle.BytesToRead > 0) 
                        continue;

                     // Warten, bis weitere Daten empfangen wurden oder Wartezeit abgelaufen ist.
                     TimeSpan Wartezeit = DateTime.UtcNow - BeginnZyklusZeitStempel;
                     while (!(Wartezeit.TotalMilliseconds >= priv_i32_TransmissionWaitTime || param_sp_SerielleSchnittstelle.BytesToRead > 0))
                     {
                        System.Threading.Thread.Sleep(0);
                        Wartezeit = DateTime.UtcNow - BeginnZyklusZeitStempel;
                     }
                     
                     // Erneut nach Daten prüfen, da im Anschluss auf das 'ReadByte' zugegriffen wird
                     if (param_sp_SerielleSchnittstelle.BytesToRead > 0)
                        continue;
                  }
               }
               break;
            }
            return false;
         }
         catch (Exception)
         {
            return false;
         }
      }

      /// <summary>
      /// Liest ein ByteArray vom RF1-Network ein
      /// </summary>
      /// <param name="ref_ByteArray">Referenz auf das ByteArray, das gefüllt werden soll.</param>
      /// <param name="out_ui16_BytesRead">Enthält nach abgeschlossener Kommunikation die Anzahl der gelesenen Byte-Telegramme.</param>
      /// <param name="param_sp_SerielleSchnittstelle">Der serielle Port mit dem kommuniziert werden soll.</param>
      /// <returns>true, wenn das ganze ByteArray gelesen wurde.</returns>
      private bool ByteVonSchnittstelleEinlesen(ref Byte[] ref_ByteArray, out UInt16 out_ui16_BytesRead, System.IO.Ports.SerialPort param_sp_SerielleSchnittstelle)
      {
         DateTime BeginnZyklusZeitStempel = DateTime.UtcNow;
         out_ui16_BytesRead = 0;
         try
         {
            if (param_sp_SerielleSchnittstelle.IsOpen)
            {
               for (Int16 CNT = 0; CNT < ref_ByteArray.Length; CNT++)
               {
                  if (param_sp_SerielleSchnittstelle.BytesToRead > 0)
                  {
                     ref_ByteArray[CNT] = (Byte)param_sp_SerielleSchnittstelle.ReadByte();
                     BeginnZyklusZeitStempel = DateTime.UtcNow;
                     out_ui16_BytesRead++;
                  }
                  else
                  {
                     // Wenn zu diesem Zeitpunkt keine neuen Daten auf der Seriellen Schnittstelle eingegangen sind, so wird die Anweisung jetzt erst ausgeführt und
                     // im Anschluss die Uebetragungseigenschaften ausgewertet. Dies stellt einen 'kleinen Umweg' dar, jedoch werden hierdurch unnötige Warteephasen vermieden.
                     System.Threading.Thread.Sleep(0);

                     // Erneut nach Daten prüfen, da im Anschluss auf das 'ReadByte' zugegriffen wird
                     if (param_sp_SerielleSchnittstelle.BytesToRead > 0)
                     {
                        CNT--;
                        continue;
                     }

                     // Warten, bis weitere Daten empfangen wurden oder Wartezeit abgelaufen ist.
                     TimeSpan Wartezeit = DateTime.UtcNow - BeginnZyklusZeitStempel;
                     while (!(Wartezeit.TotalMilliseconds >= priv_i32_TransmissionWaitTime || param_sp_SerielleSchnittstelle.BytesToRead > 0))
                     {
                        System.Threading.Thread.Sleep(0);
                        Wartezeit = DateTime.UtcNow - BeginnZyklusZeitStempel;
                     }

                     // Erneut nach Daten prüfen, da im Anschluss auf das 'ReadByte' zugegriffen wird
                     if (param_sp_SerielleSchnittstelle.BytesToRead > 0)
                     {
                        CNT--;
                        continue;
                     }

                     return false;
                  }
               }
               
               return true;
            }
            return false;
         }
         catch (Exception)
         {
            return false;
         }
      }

      /// <summary>
      /// Liest eine Meldung von der seriellen Schnittstelle und weist diese der Instanz zu.
      /// </summary>
      /// <param name="param_sp_SerielleSchnittstelle">Der serielle Port über den die Nachricht vom RF1-Netzwerk-Adapter empfangen werden soll.</param>
      /// <returns>Gibt '0' zurück, bzw. eine negative Fehlermeldung, wenn die Schnittstelle nicht offen ist oder der Datenframe fehlerhaft ist.</returns>
      public EASYBUSCommands.Fehlermeldungen NachrichtVonSchnittstelleAbholen(System.IO.Ports.SerialPort param_sp_SerielleSchnittstelle)
      {
         if (param_sp_SerielleSchnittstelle.IsOpen)
         {
            UInt32 ui32_RestTelegrammLaenge = 0;
            Int32 i32_BytesAnkommendReadVorVerarbeitung = param_sp_SerielleSchnittstelle.BytesToRead;
            UInt16 ui16_BytesRead = 0;
            Int32 i32_BytesReadGesamt = 0;

            try
            {
               if (i32_BytesAnkommendReadVorVerarbeitung > 0)
               {
                  priv_b_StartFrame = 0xFF;

                  // Übertragungsbeginn festhalten
                  this.priv_dt_ÜbertragungsBeginn = DateTime.UtcNow;

                  // Sicherstellen, dass der Startframe auch wirklich am Anfang des Datenframes steht.
                  while (priv_b_StartFrame!=0xCC && param_sp_SerielleSchnittstelle.BytesToRead > 0)
                  {
                     priv_b_StartFrame = (byte)param_sp_SerielleSchnittstelle.ReadByte(); 
                     ui32_RestTelegrammLaenge++;
                  }
                  ui32_RestTelegrammLaenge--;
                  
                  // Gesamte gelesene Byte-Anzahle per Addition ermitteln.
                  i32_BytesReadGesamt = i32_BytesReadGesamt + 1;
                  
                  if (priv_b_StartFrame==0xCC)
                  {
                     // QuellAdresse ermitteln.
                     try
                     {
                        if (!this.ByteVonSchnittstelleEinlesen(ref priv_b_QuellAdresse, out ui16_BytesRead, param_sp_SerielleSchnittstelle))
                           return EASYBUSCommands.Fehlermeldungen.RF1_Datenframe_Unvollständig;
                        i32_BytesReadGesamt = i32_BytesReadGesamt + ui16_BytesRead;
                     }
                     catch(Exception)
                     {
                     }
                     
                     // ZielAdresse ermitteln.
                     try
                     {
                        if (!this.ByteVonSchnittstelleEinlesen(ref priv_b_ZielAdresse, out ui16_BytesRead, param_sp_SerielleSchnittstelle))
                           return EASYBUSCommands.Fehlermeldungen.RF1_Datenframe_Unvollständig;
                        i32_BytesReadGesamt = i32_BytesReadGesamt + ui16_BytesRead;
                     }
                     catch (Exception)
                     {
                     }
                     
                     try
                     {
                        if (!this.ByteVonSchnittstelleEinlesen(ref priv_b_NutzDatenLänge, out ui16_BytesRead, param_sp_SerielleSchnittstelle))
                           return EASYBUSCommands.Fehlermeldungen.RF1_Datenframe_Unvollständig;
                        i32_BytesReadGesamt = i32_BytesReadGesamt + ui16_BytesRead;
                     }
                     catch (Exception)
                     {
                     }
                     
                     // NutzDaten anlegen. Immer exklusive Prüfsumme + Padding Bytes im RF1 Header-Bereich.
                     Int16 i16_IstNutzdatenBytes = Convert.ToInt16((this.priv_b_NutzDatenLänge) - (this.priv_b_PaddingBytes.Length + 1));
                     priv_b_NutzDaten = new byte[i16_IstNutzdatenBytes];

                     try
                     {
                        if (!this.ByteVonSchnittstelleEinlesen(ref priv_b_NutzDaten, out ui16_BytesRead, param_sp_SerielleSchnittstelle))
                           return EASYBUSCommands.Fehlermeldungen.RF1_Datenframe_Unvollständig;
                        i32_BytesReadGesamt = i32_BytesReadGesamt + ui16_BytesRead;
                     }
                     catch (Exception)
                     {
                     }
                     
                     // PaddingBytes einlesen
                     try
                     {
                        if (!this.ByteVonSchnittstelleEinlesen(ref priv_b_PaddingBytes, out ui16_BytesRead, param_sp_SerielleSchnittstelle))
                           return EASYBUSCommands.Fehlermeldungen.RF1_Datenframe_Unvollständig;
                        i32_BytesReadGesamt = i32_BytesReadGesamt + ui16_BytesRead;
                     }
                     catch (Exception)
                     {
                     }
                     
                     // Checksumme einlesen
                     try
                     {
                        if (!this.ByteVonSchnittstelleEinlesen(ref priv_b_Prüfsumme, out ui16_BytesRead, param_sp_SerielleSchnittstelle))
                           return EASYBUSCommands.Fehlermeldungen.RF1_Datenframe_Unvollständig;
                        i32_BytesReadGesamt = i32_BytesReadGesamt + ui16_BytesRead;
                     }
                     catch(Exception)
                     {
                     }
                     
                     // Checksumme berechnen.
                     Byte PrüfSumme = PrüfsummeBerechnen(DatenByteBlock);
                     if (PrüfSumme != priv_b_Prüfsumme)
                     {
                        return EASYBUSCommands.Fehlermeldungen.RF1_Datenframe_Prüfsumme_Falsch;
                     }
                  }
               }
               return EASYBUSCommands.Fehlermeldungen.Messages_NothingHappened;
            }
            catch (Exception)
            {
               return EASYBUSCommands.Fehlermeldungen.RF1_Datenframe_Unvollständig;
            }
            finally
            {
               this.priv_dt_ÜbertragungsEnde = DateTime.UtcNow;
            }
            return EASYBUSCommands.Fehlermeldungen.Messages_NothingHappened;
         }

         // Nicht offen.
         return EASYBUSCommands.Fehlermeldungen.RF1_Datenframe_Serielle_Schnittstelle_Nicht_Offen; 
      }

      /// <summary>
      /// Versendet ein bereits erstelltes Befehlsfeld.
      /// </summary>
      /// <param name="param_sp_SerielleSchnittstelle">Der Seriella Port auf dem der Befehl gesendet werden soll.</param>
      public EASYBUSCommands.Fehlermeldungen NachrichtÜberSchnittstelleSenden(System.IO.Ports.SerialPort param_sp_SerielleSchnittstelle)
      {
         // Übertragungsbeginn festhalten
			this.priv_dt_ÜbertragungsBeginn = DateTime.UtcNow;

         // Serielle Schnittstelle ist nicht immer offen. Kann auch geschlossen sein.
         if (!param_sp_SerielleSchnittstelle.IsOpen)
         {
            param_sp_SerielleSchnittstelle.Open();
            param_sp_SerielleSchnittstelle.DiscardInBuffer();
         }

         param_sp_SerielleSchnittstelle.Write(DatenByteBlock, 0, DatenByteBlock.Length);

         // Übertragungsende festhalten
			this.priv_dt_ÜbertragungsEnde = DateTime.UtcNow;            
         
         return EASYBUSCommands.Fehlermeldungen.Messages_NothingHappened;
      }

      
		/// <summary>
		/// Liest den Zeitpunkt an dem die Kommunikation der letzten Nachricht begonnen hat.
		/// </summary>
		public DateTime ÜbertragungsBeginn
		{
			get
			{
				return priv_dt_ÜbertragungsBeginn.ToLocalTime();
			}
		}
		
		/// <summary>
		/// Liest die Dauer der Kommunikation der letzten Nachricht.
		/// </summary>
		public TimeSpan ÜbertragungsDauer
		{
			get
			{
				return priv_dt_ÜbertragungsEnde.ToLocalTime() - priv_dt_ÜbertragungsBeginn.ToLocalTime();
			}
		}

      /// <summary>
      /// Liefert den zum Versand bestimmten Frame
      /// </summary>
      public byte[] DatenByteBlock
      {
         get
         {
            Int16 i16_ByteBlockInhaltsZähler = 0;
            Byte[] b_ByteBlock = new Byte[1 + 
                                          this.priv_b_QuellAdresse.Length + 
                                          this.priv_b_ZielAdresse.Length + 
                                          1 +
                                          this.priv_b_NutzDaten.Length + 
                                          this.priv_b_PaddingBytes.Length + 1 ];
            
            // Startframe eintragen.
            b_ByteBlock[i16_ByteBlockInhaltsZähler] = this.priv_b_StartFrame;
            i16_ByteBlockInhaltsZähler++;

            // Quelladresse setzen.
            for (Int16 i16_Zähler = 0; i16_Zähler < this.priv_b_QuellAdresse.Length; i16_Zähler++)
            {
               b_ByteBlock[i16_ByteBlockInhaltsZähler] = this.priv_b_QuellAdresse[i16_Zähler];
               i16_ByteBlockInhaltsZähler++;
            }
            // Zieladresse setzen.
            for (Int16 i16_Zähler = 0; i16_Zähler < this.priv_b_QuellAdresse.Length; i16_Zähler++)
            {
                  b_ByteBlock[i16_ByteBlockInhaltsZähler] = this.priv_b_ZielAdresse[i16_Zähler];
                  i16_ByteBlockInhaltsZähler++;
            }
            
            b_ByteBlock[i16_ByteBlockInhaltsZähler] = this.priv_b_NutzDatenLänge;
            i16_ByteBlockInhaltsZähler++;
            
            for (Int16 i16_Zähler = 0; i16_Zähler < this.priv_b_NutzDaten.Length; i16_Zähler++)
            {
               b_ByteBlock[i16_ByteBlockInhaltsZähler] = this.priv_b_NutzDaten[i16_Zähler];
               i16_ByteBlockInhaltsZähler++;
            }
            for (Int16 i16_Zähler = 0; i16_Zähler < this.priv_b_PaddingBytes.Length; i16_Zähler++)
            {
               b_ByteBlock[i16_ByteBlockInhaltsZähler] = this.priv_b_PaddingBytes[i16_Zähler];
               i16_ByteBlockInhaltsZähler++;
            }
            b_ByteBlock[i16_ByteBlockInhaltsZähler] = PrüfsummeBerechnen(b_ByteBlock);
            return b_ByteBlock;
         }
      }

	#region Klasse (privat) KryptCode
	/// <summary>
	/// Verarbeitung des in den RF1-Block encodierten Kryptcodes.
	/// </summary>
	private class KryptCode
	{
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
		private struct Overlay
		{
			[System.Runtime.InteropServices.FieldOffset(0)]
			public DateTime DateTime;
			[System.Runtime.InteropServices.FieldOffset(0)]
			public Byte Byte0;
			[System.Runtime.InteropServices.FieldOffset(1)]
			public Byte Byte1;
			[System.Runtime.InteropServices.FieldOffset(2)]
			public Byte Byte2;
			[System.Runtime.InteropServices.FieldOffset(3)]
			public Byte Byte3;
			[System.Runtime.InteropServices.FieldOffset(4)]
			public Byte Byte4;
			[System.Runtime.InteropServices.FieldOffset(5)]
			public Byte Byte5;
			[System.Runtime.InteropServices.FieldOffset(6)]
			public Byte Byte6;
			[System.Runtime.InteropServices.FieldOffset(7)]
			public Byte Byte7;
		}

		Overlay priv_Overlay;

		public DateTime DateTime
		{
			get
			{
				return priv_Overlay.DateTime.ToLocalTime();
			}
			set
			{
				priv_Overlay.DateTime = value.ToUniversalTime();
			}
		}

		public Byte[] ByteArray
		{
			get
			{
				return new Byte[] { priv_Overlay.Byte7, priv_Overlay.Byte6, priv_Overlay.Byte5, priv_Overlay.Byte4, priv_Overlay.Byte3, priv_Overlay.Byte2, priv_Overlay.Byte1, priv_Overlay.Byte0 };
			}
			set
			{
				if (value.Length == 8)
				{
					priv_Overlay.Byte7 = value[7];
					priv_Overlay.Byte6 = value[6];
					priv_Overlay.Byte5 = value[5];
					priv_Overlay.Byte4 = value[4];
					priv_Overlay.Byte3 = value[3];
					priv_Overlay.Byte2 = value[2];
					priv_Overlay.Byte1 = value[1];
					priv_Overlay.Byte0 = value[0];
				}
			}
		}
	}
		#endregion
    }
}
