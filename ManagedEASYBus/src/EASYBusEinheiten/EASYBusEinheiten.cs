/*
 * Turns eEASYBusEinheiten unit codes into display text, a measurement kind and, for WPF bindings,
 * an image file path. Texte accepts a raw numeric code or the enum value. The numeric overload
 * falls back to Unbekannt for numbers the enum does not name and then defers to the enum overload,
 * which picks a string from the Resources class. ZugehörigeMessart groups units into
 * eEASYBusMessArten values, and Icon passes that result on to the icon lookup for measurement
 * kinds. clComboBoxEintrag wraps one unit for a ComboBox through DisplayMemberPath and
 * SelectedValuePath, and EASYBusEinheitToPictureConverter builds a path under an IMG folder beside
 * the entry assembly, falling back to Unbekannt.png when the file is missing.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ManagedEASYBus.Properties;

namespace ManagedEASYBus.EASYBusEinheiten
{/// <summary>
    /// Übersetzung EASYBusEinheiten enum in Texte
    /// </summary>
    public static class SprachAusgabe
	{
        /// <summary>
	    /// Deklarierung des Komponentenattributes für DisplayMemberPath für ComboBox
	    /// </summary>
        public static string DisplayMemberPath = "EinheitenText";
        /// <summary>
        /// Deklarierung des Komponentenattributes für SelectedValuePath für ComboBox
        /// </summary>
		public static string SelectedValuePath = "Einheit";

        #region ComboBox-Klasse
        /// <summary>
        /// Hilfsklasse für Einheiten als Textdarstellung für ComboBox
        /// </summary>
        public class clComboBoxEintrag // Displaytext und Enum-Wert
        {
            /// <summary>
            /// The wrapped unit is set once in the constructor and never changed, so each entry
            /// stands for exactly one unit.
            /// </summary>
            private eEASYBusEinheiten privEinheit;
            /// <summary>
            /// ComboBox Einheit
            /// </summary>
            /// <param name="inEASYBusEinheit"></param>
            public clComboBoxEintrag(eEASYBusEinheiten inEASYBusEinheit)
            {
                privEinheit = inEASYBusEinheit;
            }
            /// <summary>
            /// Einheit
            /// </summary>
            public eEASYBusEinheiten Einheit
            {
                // This property's name is the string held in SelectedValuePath, so a ComboBox
                // using that path reports the eEASYBusEinheiten value as its SelectedValue;
                // renaming the property breaks that binding without any compile error.
                get { return privEinheit; }
            }
            /// <summary>
            /// Text der Einheit
            /// </summary>
            public string EinheitenText
            {
                // This name matches DisplayMemberPath. The text is fetched through Texte on every
                // read and not stored, so it always reflects what Resources returns at that
                // moment.
                get { return SprachAusgabe.Texte(privEinheit); }
            }
        }
        #endregion

        #region Che1.Bin
		/// <summary>
		/// Texte der EASYBusEinheiten
		/// </summary>
		/// <param name="ini64EASYBusEinheitenCode"></param>
		/// <returns></returns>
		public static String Texte ( Int64 ini64EASYBusEinheitenCode)
		 {
         // Starting from Unbekannt means any number the enum does not name still yields a text
         // rather than reaching the throwing default of the switch.
         eEASYBusEinheiten lkE = eEASYBusEinheiten.Unbekannt;
	       // The code is narrowed to int for the membership check. Only when a member carries that
	       // number is the cast below taken; otherwise lkE stays Unbekannt and the caller gets the
	       // Unbekannt text.
	       if(Enum.IsDefined(typeof(eEASYBusEinheiten), (int)ini64EASYBusEinheitenCode))
		     {
	          // The plain cast is sound here because the check above already confirmed a member
	          // with this number.
	          lkE = (eEASYBusEinheiten)ini64EASYBusEinheitenCode;
	         }
	       // Both overloads end in the same switch, so a new unit needs a text in one place only.
	       return Texte(lkE);
		  }

		/// <summary>
		/// Texte der EASYBusEinheiten
		/// </summary>
		/// <param name="inEASYBusEinheit"></param>
		/// <returns></returns>
		public static String Texte ( eEASYBusEinheiten inEASYBusEinheit)
		 {
	       // This default is returned unchanged for values the enum does not name, because the
	       // switch below is skipped for them.
	       String lkstrText = Resources.Unbekannt;
	       // An enum variable can hold any integer cast into it. Such numbers skip the switch and
	       // get the Unbekannt text instead of reaching the throwing default.
	       if(Enum.IsDefined(typeof(eEASYBusEinheiten), inEASYBusEinheit))
		     {
		      // Each case copies the Resources property of the same name. A member added to
		      // eEASYBusEinheiten needs a case here and a matching Resources entry, or the default
		      // below throws for it.
		      switch(inEASYBusEinheit)
	          {
	            case eEASYBusEinheiten.Ampere: lkstrText = Resources.Ampere; break;
       		         case eEASYBusEinheiten.Bar: lkstrText = Resources.Bar; break;
                    case eEASYBusEinheiten.Celsius: lkstrText = Resources.Celsius; break;
	         case eEASYBusEinheiten.CentiMeter: lkstrText = Resources.CentiMeter; break;
	         case eEASYBusEinheiten.dB: lkstrText = Resources.dB; break;
	         case eEASYBusEinheiten.dBA: lkstrText = Resources.dBA; break;
	         case eEASYBusEinheiten.dBm: lkstrText = Resources.dBm; break;
	         case eEASYBusEinheiten.Fahrenheit: lkstrText = Resources.Fahrenheit; break;
	         case eEASYBusEinheiten.Fuss: lkstrText = Resources.Fuss; break;
	         case eEASYBusEinheiten.Grad: lkstrText = Resources.Grad; break;
	         case eEASYBusEinheiten.Gramm: lkstrText = Resources.Gramm; break;
	         case eEASYBusEinheiten.GrammProKiloGramm: lkstrText = Resources.GrammProKiloGramm; break;
	         case eEASYBusEinheiten.GrammProKubikmeter: lkstrText = Resources.GrammProKubikmeter; break;
	         case eEASYBusEinheiten.GrammProLiter: lkstrText = Resources.GrammProLiter; break;
	         case eEASYBusEinheiten.HektoPascal: lkstrText = Resources.HektoPascal; break;
	         case eEASYBusEinheiten.Hertz: lkstrText = Resources.Hertz; break;
	         case eEASYBusEinheiten.Impulse: lkstrText = Resources.Impulse; break;
        	 case eEASYBusEinheiten.Inch: lkstrText = Resources.Inch; break;
	         case eEASYBusEinheiten.inHG0: lkstrText = Resources.inHG0; break;
	         case eEASYBusEinheiten.inHG60: lkstrText = Resources.inHG60; break;
	         case eEASYBusEinheiten.Jahr: lkstrText = Resources.Jahr; break;
	         case eEASYBusEinheiten.Kelvin: lkstrText = Resources.Kelvin; break;
	         case eEASYBusEinheiten.kg_pro_cm2: lkstrText = Resources.kg_pro_cm2; break;
	         case eEASYBusEinheiten.KiloGramm: lkstrText = Resources.KiloGramm; break;
	         case eEASYBusEinheiten.KiloJouleProKiloGramm: lkstrText = Resources.KiloJouleProKiloGramm; break;
	         case eEASYBusEinheiten.KiloKalorieProKiloGramm: lkstrText = Resources.KiloKalorieProKiloGramm; break;
	         case eEASYBusEinheiten.KiloMeter: lkstrText = Resources.KiloMeter; break;
	         case eEASYBusEinheiten.KilometerProStunde: lkstrText = Resources.KilometerProStunde; break;
	         case eEASYBusEinheiten.KiloOhm: lkstrText = Resources.KiloOhm; break;
	         case eEASYBusEinheiten.KiloOhmCentiMeter: lkstrText = Resources.KiloOhmCentiMeter; break;
	         case eEASYBusEinheiten.KiloPascal: lkstrText = Resources.KiloPascal; break;
	         case eEASYBusEinheiten.KiloWatt: lkstrText = Resources.KiloWatt; break;
	         case eEASYBusEinheiten.KiloWattStunden: lkstrText = Resources.KiloWattStunden; break;
	         case eEASYBusEinheiten.KubikMeterProMinute: lkstrText = Resources.KubikMeterProMinute; break;
	         case eEASYBusEinheiten.KubikMeterProSekunde: lkstrText = Resources.KubikMeterProSekunde; break;
	         case eEASYBusEinheiten.KubikMeterProStunde: lkstrText = Resources.KubikMeterProStunde; break;
	         case eEASYBusEinheiten.LiterProMinute: lkstrText = Resources.LiterProMinute; break;
	         case eEASYBusEinheiten.LiterProSekunde: lkstrText = Resources.LiterProSekunde; break;
	         case eEASYBusEinheiten.NormKubikmeterProStunde: lkstrText = Resources.NormKubikmeterProStunde; break;
	         case eEASYBusEinheiten.MilliLiterProSekunde: lkstrText = Resources.MilliLiterProSekunde; break;
             case eEASYBusEinheiten.MilliLiterProMinute: lkstrText = Resources.MilliLiterProMinute; break;
             case eEASYBusEinheiten.MilliLiterProStunde: lkstrText = Resources.MilliLiterProStunde; break;
             case eEASYBusEinheiten.LiterProStunde: lkstrText = Resources.LiterProStunde; break;
	         case eEASYBusEinheiten.mbar: lkstrText = Resources.mbar; break;
	         case eEASYBusEinheiten.MegaOhm: lkstrText = Resources.MegaOhm; break;
	         case eEASYBusEinheiten.MegaOhmCentiMeter: lkstrText = Resources.MegaOhmCentiMeter; break;
	         case eEASYBusEinheiten.MegaPascal: lkstrText = Resources.MegaPascal; break;
	         case eEASYBusEinheiten.Meter: lkstrText = Resources.Meter; break;
	         case eEASYBusEinheiten.MeterProSekunde: lkstrText = Resources.MeterProSekunde; break;
	         case eEASYBusEinheiten.MicroAmpere: lkstrText = Resources.MicroAmpere; break;
	         case eEASYBusEinheiten.MicroGrammProKubikmeter: lkstrText = Resources.MicroGrammProKubikmeter; break;
	         case eEASYBusEinheiten.MicroSekunde: lkstrText = Resources.MicroSekunde; break;
	         case eEASYBusEinheiten.MicroSiemensProCentimeter: lkstrText = Resources.MicroSiemensProCentimeter; break;
	         case eEASYBusEinheiten.MicroVolt: lkstrText = Resources.MicroVolt; break;
	         case eEASYBusEinheiten.MilliAmpere: lkstrText = Resources.MilliAmpere; break;
	         case eEASYBusEinheiten.MilliGrammProKubikmeter: lkstrText = Resources.MilliGrammProKubikmeter; break;
	         case eEASYBusEinheiten.MilliGrammProLiter: lkstrText = Resources.MilliGrammProLiter; break;
	         case eEASYBusEinheiten.MilliMeter: lkstrText = Resources.MilliMeter; break;
	         case eEASYBusEinheiten.MilliOhm: lkstrText = Resources.MilliOhm; break;
	         case eEASYBusEinheiten.MilliSekunde: lkstrText = Resources.MilliSekunde; break;
	         case eEASYBusEinheiten.MilliSiemensProCentimeter: lkstrText = Resources.MilliSiemensProCentimeter; break;
	         case eEASYBusEinheiten.MilliVolt: lkstrText = Resources.MilliVolt; break;
	         case eEASYBusEinheiten.Minute: lkstrText = Resources.Minute; break;
	         case eEASYBusEinheiten.mmH2O: lkstrText = Resources.mmH2O; break;
	         case eEASYBusEinheiten.mmHg: lkstrText = Resources.mmHg; break;
	         case eEASYBusEinheiten.Monat: lkstrText = Resources.Monat; break;
	         case eEASYBusEinheiten.Newton: lkstrText = Resources.Newton; break;
	         case eEASYBusEinheiten.NewtonMeter: lkstrText = Resources.NewtonMeter; break;
	         case eEASYBusEinheiten.Ohm: lkstrText = Resources.Ohm; break;
	         case eEASYBusEinheiten.PartsPerBillion: lkstrText = Resources.PartsPerBillion; break;
	         case eEASYBusEinheiten.PartsPerMillion: lkstrText = Resources.PartsPerMillion; break;
	         case eEASYBusEinheiten.Pascal: lkstrText = Resources.Pascal; break;
	         case eEASYBusEinheiten.pH: lkstrText = Resources.pH; break;
	         case eEASYBusEinheiten.Prozent: lkstrText = Resources.Prozent; break;
	         case eEASYBusEinheiten.PSI: lkstrText = Resources.PSI; break;
	         case eEASYBusEinheiten.RelativeLuftfeuchtigkeitInProzent: lkstrText = Resources.RelativeLuftfeuchtigkeitInProzent; break;
        	 case eEASYBusEinheiten.rH: lkstrText = Resources.rH; break;
	         case eEASYBusEinheiten.SauersteoffMilligramProLiter: lkstrText = Resources.SauersteoffMilligramProLiter; break;
	         case eEASYBusEinheiten.SausertoffProzent: lkstrText = Resources.SausertoffProzent; break;
	         case eEASYBusEinheiten.SausertoffSättigungInProzent: lkstrText = Resources.SausertoffSättigungInProzent; break;
	         case eEASYBusEinheiten.Sekunde: lkstrText = Resources.Sekunde; break;
	         case eEASYBusEinheiten.SiemensProCentimeter: lkstrText = Resources.SiemensProCentimeter; break;
	         case eEASYBusEinheiten.Stunde: lkstrText = Resources.Stunde; break;
	         case eEASYBusEinheiten.Tag: lkstrText = Resources.Tag; break;
	         case eEASYBusEinheiten.Tonne: lkstrText = Resources.Tonne; break;
	         case eEASYBusEinheiten.UmdrehungenProMinute: lkstrText = Resources.UmdrehungenProMinute; break;
	         // Unbekannt is listed explicitly so that it gets its text and does not fall into the
	         // throwing default.
	         case eEASYBusEinheiten.Unbekannt: lkstrText = Resources.Unbekannt; break;
	         case eEASYBusEinheiten.Volt: lkstrText = Resources.Volt; break;
	         case eEASYBusEinheiten.Watt: lkstrText = Resources.Watt; break;
	         case eEASYBusEinheiten.WattStunden: lkstrText = Resources.WattStunden; break;
	         case eEASYBusEinheiten.WattStundenProQuadratmeter: lkstrText = Resources.WattStundenProQuadratmeter; break;
	         case eEASYBusEinheiten.Candela: lkstrText = Resources.Candela; break;
	         case eEASYBusEinheiten.Lux: lkstrText = Resources.Lux; break;
	         case eEASYBusEinheiten.Lumen: lkstrText = Resources.Lumen; break;
             case eEASYBusEinheiten.Sone: lkstrText = Resources.Sone; break;
             case eEASYBusEinheiten.Phon: lkstrText = Resources.Phon; break;
             case eEASYBusEinheiten.µPa: lkstrText = Resources.µPa; break;
             case eEASYBusEinheiten.dbSPL: lkstrText = Resources.dbSPL; break;

	        // This is reached only by a defined member that has no case above. The message carries
	        // the member name and its integer value, which locates the missing case.
	        default: throw new Exception(String.Format("EASYBusEinheiten enum nicht in Textsuche vorhanden!\r\n{0} {1}", inEASYBusEinheit.ToString(),(int)inEASYBusEinheit));
	       }
		   }
	       return  lkstrText;
		  }

        #region 2. Che  
        /// <summary>
        /// Zugehörige Messart zur Einheit
        /// </summary>
        /// <param name="inEASYBusEinheit"></param>
        /// <returns></returns>
        public static EASYBusMessArten.eEASYBusMessArten ZugehörigeMessart(eEASYBusEinheiten inEASYBusEinheit)
        {
            // This default is kept for numbers the enum does not name, since the switch is skipped
            // for them.
            EASYBusMessArten.eEASYBusMessArten eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Unbekannt;
            // Same guard as in Texte: only values that name a member reach the switch.
            if (Enum.IsDefined(typeof(eEASYBusEinheiten), inEASYBusEinheit))
            {
                // Maps each unit to a measurement kind. Several groups, Grad and everything in the
                // Rechnung region except the dB and weight groups, resolve to Unbekannt. A new
                // enum member must be added here too, or the default throws.
                switch (inEASYBusEinheit)
                {
                    #region  Messweise
                    // All three temperature scales map to the single kind Temperatur.
                    case eEASYBusEinheiten.Celsius:
                    case eEASYBusEinheiten.Fahrenheit:
                    case eEASYBusEinheiten.Kelvin:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Temperatur;
                        break;
                    
                    // Druck
                    case eEASYBusEinheiten.inHG0:
                    // All pressure units here, from inHG and mmHg to PSI and mmH2O, map to
                    // AbsolutDruck; no other pressure kind is chosen by this method.
                    case eEASYBusEinheiten.inHG60:
                    case eEASYBusEinheiten.Bar:
                    case eEASYBusEinheiten.mbar:
                    case eEASYBusEinheiten.Pascal:
                    case eEASYBusEinheiten.HektoPascal:
                    case eEASYBusEinheiten.KiloPascal:
                    case eEASYBusEinheiten.MegaPascal:
                    case eEASYBusEinheiten.kg_pro_cm2:
                    case eEASYBusEinheiten.mmHg:
                    case eEASYBusEinheiten.PSI:
                    case eEASYBusEinheiten.mmH2O:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.AbsolutDruck;
                        break;

                        // Distanz
                    case eEASYBusEinheiten.MilliMeter:
                    // Metric and imperial length units alike map to Abstand.
                    case eEASYBusEinheiten.Meter:
                    case eEASYBusEinheiten.Inch:
                    case eEASYBusEinheiten.Fuss:
                    case eEASYBusEinheiten.CentiMeter:
                    case eEASYBusEinheiten.KiloMeter:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Abstand;
                        break;


                    case eEASYBusEinheiten.Ampere:
                    case eEASYBusEinheiten.MilliAmpere:
                    case eEASYBusEinheiten.MicroAmpere:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Strom;
                        break;

                    case eEASYBusEinheiten.Volt:
                    case eEASYBusEinheiten.MilliVolt:
                    case eEASYBusEinheiten.MicroVolt:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Spannung;
                        break;


                    // Every volume-flow unit maps to Strömung, whether given in liters,
                    // milliliters, cubic meters or norm cubic meters per second, minute or hour.
                    case eEASYBusEinheiten.LiterProSekunde:
                    case eEASYBusEinheiten.LiterProStunde:
                    case eEASYBusEinheiten.LiterProMinute:
                    case eEASYBusEinheiten.KubikMeterProStunde:
                    case eEASYBusEinheiten.KubikMeterProMinute:
                    case eEASYBusEinheiten.KubikMeterProSekunde:
                    case eEASYBusEinheiten.NormKubikmeterProStunde:
                    case eEASYBusEinheiten.MilliLiterProSekunde:
                    case eEASYBusEinheiten.MilliLiterProMinute:
                    case eEASYBusEinheiten.MilliLiterProStunde:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Strömung;
                        break;


                    // Wiederstand
                    case eEASYBusEinheiten.MilliOhm:
                    case eEASYBusEinheiten.Ohm:
                    case eEASYBusEinheiten.KiloOhm:
                    case eEASYBusEinheiten.MegaOhm:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Widerstand;
                        break;

                    // The resistance-times-length units get the same kind, Widerstand, as plain
                    // Ohm values, so the result alone cannot tell them apart.
                    case eEASYBusEinheiten.KiloOhmCentiMeter:
                    case eEASYBusEinheiten.MegaOhmCentiMeter:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Widerstand;
                        break;


                    case eEASYBusEinheiten.Candela:
                    case eEASYBusEinheiten.Lux:
                    case eEASYBusEinheiten.Lumen:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Lichtstärke;
                        break;

                    // Frequency and pulse count are grouped with durations under Zeit, so through
                    // Icon they share the Zeit image.
                    case eEASYBusEinheiten.Hertz:
                    case eEASYBusEinheiten.Impulse:
                    case eEASYBusEinheiten.MicroSekunde:
                    case eEASYBusEinheiten.MilliSekunde:
                    case eEASYBusEinheiten.Sekunde:
                    case eEASYBusEinheiten.Minute:
                    case eEASYBusEinheiten.Stunde:
                    case eEASYBusEinheiten.Tag:
                    case eEASYBusEinheiten.Monat:
                    case eEASYBusEinheiten.Jahr:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Zeit;
                        break;

                    // Rotational speed is placed under Geschwindigkeit together with the linear
                    // speeds.
                    case eEASYBusEinheiten.UmdrehungenProMinute:
                    case eEASYBusEinheiten.MeterProSekunde:
                    case eEASYBusEinheiten.KilometerProStunde:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Geschwindigkeit;
                        break;
                        

                    // Relative humidity and rH each get their own kind rather than sharing one.
                    case eEASYBusEinheiten.RelativeLuftfeuchtigkeitInProzent:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.RelativeLuftfeuchtigkeit;
                        break;

                    case eEASYBusEinheiten.rH:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.rHWert;
                        break;

                    case eEASYBusEinheiten.pH:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.pHWert;
                        break;


                    // All three oxygen units map to SauerstoffSättigungGelöst, whether given as
                    // mg/l or as a percentage.
                    case eEASYBusEinheiten.SauersteoffMilligramProLiter:
                    case eEASYBusEinheiten.SausertoffSättigungInProzent:
                    case eEASYBusEinheiten.SausertoffProzent:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.SauerstoffSättigungGelöst;
                        break;

                    // Watt-hour units, including the per-square-meter form, are placed under
                    // Leistung alongside Watt and KiloWatt.
                    case eEASYBusEinheiten.Watt:
                    case eEASYBusEinheiten.KiloWatt:
                    case eEASYBusEinheiten.WattStunden:
                    case eEASYBusEinheiten.KiloWattStunden:
                    case eEASYBusEinheiten.WattStundenProQuadratmeter:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Leistung;
                        break;

                    // These four sound units and the dB group below all give LautstärkePegel.
                    case eEASYBusEinheiten.Sone:
                    case eEASYBusEinheiten.Phon:
                    case eEASYBusEinheiten.µPa:
                    case eEASYBusEinheiten.dbSPL:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.LautstärkePegel;
                        break;


                    // Grad has no kind of its own and gives Unbekannt.
                    case eEASYBusEinheiten.Grad:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Unbekannt;
                        break;

                    #endregion

                    #region Rechnung
                    // dB, dBm and dBA map to the same kind as the sound units above.
                    case eEASYBusEinheiten.dB:
                    case eEASYBusEinheiten.dBm:
                    case eEASYBusEinheiten.dBA:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.LautstärkePegel;

                        break;

                    // Newton and NewtonMeter are grouped with the mass units under Gewicht.
                    case eEASYBusEinheiten.Gramm:
                    case eEASYBusEinheiten.KiloGramm:
                    case eEASYBusEinheiten.Newton:
                    case eEASYBusEinheiten.NewtonMeter:
                    case eEASYBusEinheiten.Tonne:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Gewicht;

                        break;

                    // This group and every group after it in this region map to Unbekannt. They
                    // are still listed so that they do not reach the throwing default.
                    case eEASYBusEinheiten.GrammProKiloGramm:
                    case eEASYBusEinheiten.GrammProKubikmeter:
                    case eEASYBusEinheiten.GrammProLiter:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Unbekannt;

                        break;
                    case eEASYBusEinheiten.Prozent:
                    case eEASYBusEinheiten.PartsPerMillion:
                    case eEASYBusEinheiten.PartsPerBillion:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Unbekannt;

                        break;

                    case eEASYBusEinheiten.KiloJouleProKiloGramm:
                    case eEASYBusEinheiten.KiloKalorieProKiloGramm:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Unbekannt;

                        break;

                    case eEASYBusEinheiten.MilliGrammProKubikmeter:
                    case eEASYBusEinheiten.MicroGrammProKubikmeter:
                    case eEASYBusEinheiten.MilliGrammProLiter:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Unbekannt;

                        break;

                    case eEASYBusEinheiten.SiemensProCentimeter:
                    case eEASYBusEinheiten.MilliSiemensProCentimeter:
                    case eEASYBusEinheiten.MicroSiemensProCentimeter:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Unbekannt;

                        break;
                    #endregion

                    case eEASYBusEinheiten.Unbekannt:
                        eAktuelleStatus = EASYBusMessArten.eEASYBusMessArten.Unbekannt;

                        break;

                    // The message is the same as in Texte, so only the stack trace shows which of
                    // the two methods threw.
                    default: throw new Exception(String.Format("EASYBusEinheiten enum nicht in Textsuche vorhanden!\r\n{0} {1}", inEASYBusEinheit.ToString(), (int)inEASYBusEinheit));
                }
            }
            // The result is Unbekannt for numbers without a member, and otherwise the kind chosen
            // above.
            return eAktuelleStatus;
        }
        /// <summary>
        /// Symbol der zugehörigen Messart
        /// </summary>
        /// <param name="inEASYBusEinheit"></param>
        /// <returns></returns>
        public static System.Drawing.Image Icon(eEASYBusEinheiten inEASYBusEinheit)
        {
            // The unit is first mapped to its kind and then the icon for that kind is fetched, so
            // units sharing a kind share one image. Units that map to Unbekannt are passed on as
            // Unbekannt.
            return EASYBusMessArten.SprachAusgabe.Icon(ZugehörigeMessart(inEASYBusEinheit));
        }
        #endregion
    #endregion
	}

    /// <summary>
    /// Wandelt eine Einheit in den Pfad des zugehörigen Bildes
    /// </summary>
    public class EASYBusEinheitToPictureConverter : IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// IValueConverter
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This is the entry assembly's file location, for example "C:\App\Tool.exe". Image
            // files are looked up relative to its folder.
            string lkEntryPfad = Assembly.GetEntryAssembly().Location;
            // This is the position of the last backslash, the separator between the folder and the
            // file name.
            int lkIndexLetztePfadtrennungEntry = lkEntryPfad.LastIndexOf('\\');

            // Remove(1 + index) keeps everything up to and including that backslash. For
            // "C:\App\Tool.exe" the index is 6 and the result is "C:\App\".
            String lkBildPfad = lkEntryPfad.Remove(1 + lkIndexLetztePfadtrennungEntry);

            try
            {
                // Unbekannt is used when value is neither a data packet nor a unit, giving
                // "IMG\Unbekannt.png". Both branches compare exact runtime types, so a subclass of
                // clEASYBusDatenPaket is not matched. A null value throws at GetType and lands in
                // the catch.
                eEASYBusEinheiten lkeAktuelleEinheit = eEASYBusEinheiten.Unbekannt;
                // ist DatenPaket
                if (typeof(clEASYBusDatenPaket) == value.GetType())
                {
                    clEASYBusDatenPaket lkDatenPackage = value as clEASYBusDatenPaket;

                    // The packet's integer is cast to the enum without a membership check. A
                    // number with no member formats as its digits, for example "IMG\123.png", and
                    // falls back below unless such a file exists.
                    lkeAktuelleEinheit = (eEASYBusEinheiten)lkDatenPackage.IntegerWert();

                }
                // ist ECodeWert
                else if (typeof(eEASYBusEinheiten) == value.GetType())
                {
                      // The boxed enum value is unboxed and used as the file name through its
                      // ToString, for example "IMG\Ampere.png".
                      lkeAktuelleEinheit = (eEASYBusEinheiten)value;
                }
                // Dateiname mit Dateiendung anfügen
                lkBildPfad += string.Format("IMG\\{0}.png",lkeAktuelleEinheit);
            }
            catch
            {
                 // Any exception, including the one from a null value, empties the path.
                 // File.Exists returns false for an empty string, so control always goes to the
                 // fallback below.
                 lkBildPfad = "";
            }
            // gefundenes Bild verfügbar
            if (!File.Exists(lkBildPfad))
            {
                 // The fallback removes "<assembly name>.exe" from the location instead of cutting
                 // at the last backslash. For "C:\App\Tool.exe" with the name "Tool" it gives
                 // "C:\App\".
                 lkBildPfad =  Assembly.GetEntryAssembly().Location.Replace(Assembly.GetEntryAssembly().GetName().Name + ".exe", "");
                 // Format with no arguments returns the literal unchanged. This path is returned
                 // without checking that Unbekannt.png exists.
                 lkBildPfad += string.Format("IMG\\Unbekannt.png");
            }
            // The binding target receives a path string, not a loaded image.
            return lkBildPfad;
        }
        /// <summary>
        /// IValueConverter
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value,Type targetType,object parameter,System.Globalization.CultureInfo culture)
        { 
            // ConvertBack ignores all of its arguments and always yields Unbekannt, so a two-way
            // binding writes Unbekannt back to its source.
            eEASYBusEinheiten eAktuelleStatus = eEASYBusEinheiten.Unbekannt;
            return eAktuelleStatus;
        }
        #endregion
    }
}
