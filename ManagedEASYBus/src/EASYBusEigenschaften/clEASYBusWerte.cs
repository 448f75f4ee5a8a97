/*
 * Holds values read over the bus, each with the transfer status it came with, and typed views that
 * turn the raw integer or double into a device type and version, a display value with its decimal
 * point position, a unit or a measurement kind. Setters store the status together with the value,
 * and the typed readers pass that status back as their return value, so callers must check it
 * before trusting an output. The event argument class copies the outgoing and incoming packets and
 * their error codes, and disposes those copies.
 */
using System;
using ManagedEASYBus.EASYBusFehlerMeldungen;
using ManagedEASYBus.EASYBusEinheiten;
using ManagedEASYBus.EASYBusMessArten;

namespace ManagedEASYBus.EASYBusEigenschaften {
   /// <summary>
   /// Base store for a reading that has both a floating-point value and an integer value; the
   /// display value class uses the integer for the decimal point position.
   /// </summary>
   public class clEASYBusWert {
      private double privdblFloatWert;
      private Int32 privi32IntegerWert;
      private eEASYBusFehlerMeldungen privEASYBusFehlerMeldung;

      public clEASYBusWert() {
         this.privEASYBusFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
         this.privi32IntegerWert = 0;
         this.privdblFloatWert = 0.0;
      }

      /// <summary>
      /// Both branches store the given values the same way, so the values are kept whatever the
      /// status is; only the stored status tells a reader whether they are usable.
      /// </summary>
      public void WertSetzen(eEASYBusFehlerMeldungen inEASYBusFehlerMeldung, double indblFloatWert, Int32 ini32IntegerWert) {
         if (inEASYBusFehlerMeldung == eEASYBusFehlerMeldungen.OK || inEASYBusFehlerMeldung == eEASYBusFehlerMeldungen.GesendeterWertUngleichEmpfangenerWertCRCIstOK) {
            this.privi32IntegerWert = ini32IntegerWert;
            this.privdblFloatWert = indblFloatWert;
         }
         else {
            this.privi32IntegerWert = ini32IntegerWert;
            this.privdblFloatWert = indblFloatWert;
         }
         this.privEASYBusFehlerMeldung = inEASYBusFehlerMeldung;
      }

      public void WertLesen(out eEASYBusFehlerMeldungen outEASYBusFehlerMeldung, out double outdblFloatWert, out Int32 outi32IntegerWert) {
         outdblFloatWert = this.privdblFloatWert;
         outEASYBusFehlerMeldung = this.privEASYBusFehlerMeldung;
         outi32IntegerWert = this.privi32IntegerWert;
      }
   }

   /// <summary>
   /// Integer reading with its status, used as the base for device version, unit and measurement
   /// kind.
   /// </summary>
   public class clEASYBusIntegerWert {
      private Int32 privi32IntegerWert;
      private eEASYBusFehlerMeldungen privEASYBusFehlerMeldung;

      public clEASYBusIntegerWert() {
         this.privEASYBusFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;
         this.privi32IntegerWert = 0;
      }

      /// <summary>
      /// On IO_Ok or the CRC-OK mismatch status the value is kept, and on
      /// RueckgabewertIstFehlercode it is kept because the value is then the returned error code;
      /// any other status replaces the value with -1.
      /// </summary>
      public void WertSetzen(eEASYBusFehlerMeldungen inEASYBusFehlerMeldung, Int32 ini32IntegerWert) {
         if (inEASYBusFehlerMeldung == eEASYBusFehlerMeldungen.OK || inEASYBusFehlerMeldung == eEASYBusFehlerMeldungen.GesendeterWertUngleichEmpfangenerWertCRCIstOK) {
            this.privi32IntegerWert = ini32IntegerWert;
         }
         else if (inEASYBusFehlerMeldung == eEASYBusFehlerMeldungen.RueckgabewertIstFehlercode) {
            this.privi32IntegerWert = ini32IntegerWert;
         }
         else {
            this.privi32IntegerWert = -1;
         }
         this.privEASYBusFehlerMeldung = inEASYBusFehlerMeldung;
      }

      public void WertLesen(out eEASYBusFehlerMeldungen outEASYBusFehlerMeldung, out Int32 outi32IntegerWert) {
         outEASYBusFehlerMeldung = this.privEASYBusFehlerMeldung;
         outi32IntegerWert = this.privi32IntegerWert;
      }
   }

   public class clGeräteVersion : clEASYBusIntegerWert  {
      public clGeräteVersion() {
      }

      /// <summary>
      /// Splits the stored integer: 0x0312 gives Typ 3 and Version 0x12 (18), and bits above the
      /// lowest 16 are dropped. After a failed read the stored -1 yields Typ 255 and Version 255,
      /// so the returned status must be checked.
      /// </summary>
      public eEASYBusFehlerMeldungen GeräteVersion(out UInt16 outui16Typ, out UInt16 outui16Version) {
         //low byte Version
         //high byte Typ
         outui16Typ = 0;
         outui16Version = 0;

         eEASYBusFehlerMeldungen eTmpFehler = eEASYBusFehlerMeldungen.NichtInitialisiert;
         Int32 i32Wert = 0;

         this.WertLesen(out eTmpFehler, out i32Wert);

         outui16Typ = (UInt16)((i32Wert & 0xFF00) >> 8);
         outui16Version = (UInt16)(i32Wert & 0xFF);

         return eTmpFehler;
      }

   }

   public class clEASYBusAnzeigeWert : clEASYBusWert  {
      public clEASYBusAnzeigeWert() {
      }

      /// <summary>
      /// The decimal point position is the integer half of the base reading; the double half is
      /// read and discarded.
      /// </summary>
      public eEASYBusFehlerMeldungen DezimalPunktPosition(out Int32 outi32DezimalPunktPosition) {
         eEASYBusFehlerMeldungen eTmpFehler = eEASYBusFehlerMeldungen.NichtInitialisiert;
         Double dblTmpFloatWert = 0.0;

         base.WertLesen(out eTmpFehler, out dblTmpFloatWert, out outi32DezimalPunktPosition);

         return eTmpFehler;
      }

      public eEASYBusFehlerMeldungen Wert(out double outdblAnzeigeWertMin) {
         eEASYBusFehlerMeldungen eTmpFehler = eEASYBusFehlerMeldungen.NichtInitialisiert;
         Int32 i32TmpIntegerWert = 0;

         base.WertLesen(out eTmpFehler, out outdblAnzeigeWertMin, out i32TmpIntegerWert);

         return eTmpFehler;
      }

      /// <summary>
      /// Text is built only when the status is IO_Ok; every other status, including the CRC-OK
      /// mismatch, leaves an empty string even though a value may be stored.
      /// </summary>
      public eEASYBusFehlerMeldungen Wert(out string outstrAnzeigeWertMin) {
         eEASYBusFehlerMeldungen eTmpFehler = eEASYBusFehlerMeldungen.NichtInitialisiert;
         outstrAnzeigeWertMin = "";

         Int32 i32TmpIntegerWert = 0;
         Double dblTmpFloatWert = 0.0;

         base.WertLesen(out eTmpFehler, out dblTmpFloatWert, out i32TmpIntegerWert);
         if (eTmpFehler == eEASYBusFehlerMeldungen.OK) outstrAnzeigeWertMin = EASYBusHilfsFunktionen.FloatAlsTextGenerieren(dblTmpFloatWert, i32TmpIntegerWert);

         return eTmpFehler;
      }

   }

   public class clEASYBusEinheit : clEASYBusIntegerWert {
      public clEASYBusEinheit() {
      }

      /// <summary>
      /// A value that is not defined in eEASYBusEinheiten leaves the output at Unbekannt while the
      /// method still returns IO_Ok.
      /// </summary>
      public eEASYBusFehlerMeldungen Einheit(out eEASYBusEinheiten outEASYBusEinheit) {
         eEASYBusFehlerMeldungen eTmpFehler = eEASYBusFehlerMeldungen.NichtInitialisiert;
         outEASYBusEinheit = eEASYBusEinheiten.Unbekannt;

         Int32 i32TmpIntegerWert = 0;

         base.WertLesen(out eTmpFehler, out i32TmpIntegerWert);
         if (eTmpFehler == eEASYBusFehlerMeldungen.OK && Enum.IsDefined(typeof(eEASYBusEinheiten), i32TmpIntegerWert)) outEASYBusEinheit = (eEASYBusEinheiten)i32TmpIntegerWert;

         return eTmpFehler;
      }

      /// <summary>
      /// Gives the unit text on IO_Ok and otherwise the text for the error status, so the string
      /// always describes either the unit or the failure.
      /// </summary>
      public override string ToString() {
         string strTmpTextErgebnis = "";
         eEASYBusEinheiten eTmpEinheit = eEASYBusEinheiten.Unbekannt;
         eEASYBusFehlerMeldungen eTmpFehler = this.Einheit(out eTmpEinheit);
         if (eTmpFehler == eEASYBusFehlerMeldungen.OK) {
            strTmpTextErgebnis = ManagedEASYBus.EASYBusEinheiten.SprachAusgabe.Texte(eTmpEinheit);
         }
         else {
            strTmpTextErgebnis = ManagedEASYBus.EASYBusFehlerMeldungen.SprachAusgabe.Texte(eTmpFehler);
         }
         return strTmpTextErgebnis;
      }
   }

   public class clEASYBusMessart : clEASYBusIntegerWert {
      public clEASYBusMessart() {
      }

      /// <summary>
      /// As for the unit, an integer that is not defined in eEASYBusMessArten gives Unbekannt, and
      /// the returned status stays IO_Ok.
      /// </summary>
      public eEASYBusFehlerMeldungen Messart(out eEASYBusMessArten outEASYBusMessart) {
         eEASYBusFehlerMeldungen eTmpFehler = eEASYBusFehlerMeldungen.NichtInitialisiert;
         outEASYBusMessart = eEASYBusMessArten.Unbekannt;

         Int32 i32TmpIntegerWert = 0;

         base.WertLesen(out eTmpFehler, out i32TmpIntegerWert);
         if (eTmpFehler == eEASYBusFehlerMeldungen.OK && Enum.IsDefined(typeof(eEASYBusMessArten), i32TmpIntegerWert)) outEASYBusMessart = (eEASYBusMessArten)i32TmpIntegerWert;

         return eTmpFehler;
      }
   }

   /// <summary>
   /// Plain double reading with its status; unlike clEASYBusWert it has no integer half.
   /// </summary>
   public class clEASYBusFloatWert {
      private double privdblFloatWert;
      private eEASYBusFehlerMeldungen privEASYBusFehlerMeldung;

      public clEASYBusFloatWert() {
         this.privEASYBusFehlerMeldung = eEASYBusFehlerMeldungen.NichtInitialisiert;

         this.privdblFloatWert = 0.0;
      }

      /// <summary>
      /// Any status other than IO_Ok or the CRC-OK mismatch resets the value to 0.0, so a failed
      /// read never leaves an earlier value behind.
      /// </summary>
      public void WertSetzen(eEASYBusFehlerMeldungen inEASYBusFehlerMeldung, double indblFloatWert) {
         if (inEASYBusFehlerMeldung == eEASYBusFehlerMeldungen.OK || inEASYBusFehlerMeldung == eEASYBusFehlerMeldungen.GesendeterWertUngleichEmpfangenerWertCRCIstOK) {
            this.privdblFloatWert = indblFloatWert;
         }
         else {
            this.privdblFloatWert = 0.0;
         }
         this.privEASYBusFehlerMeldung = inEASYBusFehlerMeldung;
      }

      public void WertLesen(out eEASYBusFehlerMeldungen outEASYBusFehlerMeldung, out double outdblFloatWert) {
         outEASYBusFehlerMeldung = this.privEASYBusFehlerMeldung;
         outdblFloatWert = this.privdblFloatWert;
      }
   }

   /// <summary>
   /// Event data for one bus exchange, with its port, address and copies of both packets; it must
   /// be disposed to release those copies.
   /// </summary>
   public class EASYBusEventArgs : EventArgs, IDisposable {
      private Int16 privi16ComPortNummer;
      private Int16 privi16Adresse;
      private clEASYBusDatenPaket privAusgehendesDatenPaket;
      private clEASYBusDatenPaket privEingehendesDatenPaket;

      public Int16 ComPortNummer {
         get { return this.privi16ComPortNummer; }
      }

      public Int16 Adresse {
         get { return this.privi16Adresse; }
      }

      public clEASYBusDatenPaket AusgehendesDatenPaket {
         get { return this.privAusgehendesDatenPaket; }
      }
      public clEASYBusDatenPaket EingehendesDatenPaket {
         get { return this.privEingehendesDatenPaket; }
      }

      /// <summary>
      /// The packets are copied into new ones, so handlers do not share the sender's packet
      /// objects. A null packet argument throws NullReferenceException here.
      /// </summary>
      public EASYBusEventArgs(Int16 ini16ComPortNummer, short inui8Adresse, clEASYBusDatenPaket inAusgehendesDatenPaket, clEASYBusDatenPaket inEingehendesDatenPaket) {
         this.privi16ComPortNummer = ini16ComPortNummer;
         this.privi16Adresse = inui8Adresse;

         this.privAusgehendesDatenPaket = new clEASYBusDatenPaket();
         this.privEingehendesDatenPaket = new clEASYBusDatenPaket();

         this.privAusgehendesDatenPaket.BytesHinzufuegen(inAusgehendesDatenPaket.DatenBytes(), (sbyte)inAusgehendesDatenPaket.AnzahlDerVorhandeneDatenBytes());
         this.privEingehendesDatenPaket.BytesHinzufuegen(inEingehendesDatenPaket.DatenBytes(), (sbyte)inEingehendesDatenPaket.AnzahlDerVorhandeneDatenBytes());

         // Only a code other than IO_Ok is copied, so a successful packet keeps the new packet's
         // own starting code.
         if (inEingehendesDatenPaket.FehlerCode() != eEASYBusFehlerMeldungen.OK) this.privEingehendesDatenPaket.FehlerCode(inEingehendesDatenPaket.FehlerCode());
         if (inAusgehendesDatenPaket.FehlerCode() != eEASYBusFehlerMeldungen.OK) this.privAusgehendesDatenPaket.FehlerCode(inAusgehendesDatenPaket.FehlerCode());
      }

      #region Member

      private Boolean privbDisposed = false;
      private Boolean privbDisposing = false;

      #endregion

      #region IDisposable

      public Boolean IsDisposing {
         get { return this.privbDisposing; }
      }

      public Boolean IsDisposed {
         get { return this.privbDisposed; }
      }

      public void Dispose() {
         this.Dispose(true);
      }

      /// <summary>
      /// The packets are disposed and set to null only once, so after disposal the packet
      /// properties return null. IsDisposing stays true once this has begun. Any exception is
      /// swallowed, so Dispose never throws.
      /// </summary>
      protected virtual void Dispose(Boolean inbDisposing) {
         try {
            this.privbDisposing = true;

            if (!this.privbDisposed) {
               #region Dispode managed objects

               if (this.privEingehendesDatenPaket != null) {
                  this.privEingehendesDatenPaket.Dispose();
                  this.privEingehendesDatenPaket = null;
               }
               if (this.privAusgehendesDatenPaket != null) {
                  this.privAusgehendesDatenPaket.Dispose();
                  this.privAusgehendesDatenPaket = null;
               }
               #endregion

               this.privbDisposed = true;

               if (inbDisposing) {
                  GC.SuppressFinalize(this);
               }
            }
         }
         catch {
         }
      }

      /// <summary>
      /// The finalizer runs only when Dispose was never called, because Dispose(true) suppresses
      /// finalization.
      /// </summary>
      ~EASYBusEventArgs() {
         this.Dispose(false);
      }
      #endregion
   }
}
