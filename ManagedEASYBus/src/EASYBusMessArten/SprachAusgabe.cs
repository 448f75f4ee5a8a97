/*
 * Turns eEASYBusMessArten values into localized display texts and icon images. Texte resolves an
 * enum value, or a raw 64-bit code first mapped to the enum, through a switch over Resources
 * properties, and falls back to the Unbekannt text. clComboBoxEintrag wraps one value so a combo
 * box can bind to it by the names in DisplayMemberPath and SelectedValuePath.
 * EASYBusMessartToPictureConverter is a WPF value converter that builds the path of a PNG named
 * after the measurement kind in an IMG folder beside the entry assembly, falling back to
 * Unbekannt.png. Icon loads that file as a System.Drawing image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text;
using ManagedEASYBus.Properties;

namespace ManagedEASYBus.EASYBusMessArten
{
    public static class SprachAusgabe
    {
        /// <summary>
        /// DisplayMemberPath = "MessArtenText";
        /// </summary>
        public static string DisplayMemberPath = "MessArtenText";

        /// <summary>
        /// SelectedValuePath = "MessArten";
        /// </summary>
        public static string SelectedValuePath = "MessArten";

        /// <summary>
        /// Klasse zum erzeugen einer ComboBox mit allen eEASYBusMessArten Aufzählungen 
        /// </summary>
        public class clComboBoxEintrag
        {
            /// <summary>
            /// The only state of an item. It is assigned in the constructor and read-only
            /// afterwards.
            /// </summary>
            eEASYBusMessArten privMessArten;

            /// <summary>
            /// Klassenkonstruktor
            /// </summary>
            /// <param name="inEASYBusMessArten"></param>
            public clComboBoxEintrag(eEASYBusMessArten inEASYBusMessArten)
            {
                privMessArten = inEASYBusMessArten;
            }

            /// <summary>
            /// Messart
            /// </summary>
            public eEASYBusMessArten MessArten
            {
                get
                {
                    return privMessArten;
                }
            }

            /// <summary>
            /// Anzeigetext der Messart
            /// </summary>
            public string MessArtenText
            {
                get
                {
                    // Looked up on each read, so the item holds only the enum value and the
                    // binding always gets a fresh string from Texte.
                    return SprachAusgabe.Texte(privMessArten);
                }
            }
        }

        /// <summary>
        /// Methode aus welcher anhand des übergebenen Integerwertes die eEASYBusMessArten bestimmt wird
        /// </summary>
        /// <param name="ini64EASYBusMessartenCode">Zahlenwert durch welchen eine eEASYBusMessArten angezeigt wird</param>
        /// <returns>Bezeichnung der eEASYBusMessArten</returns>
        public static string Texte(Int64 ini64EASYBusMessartenCode)
        {
            // Default for codes that name no member, so this overload returns the Unbekannt text
            // for an unknown code instead of throwing.
            eEASYBusMessArten oeMessArten = eEASYBusMessArten.Unbekannt;
            // The 64-bit code is converted to int for the check, and only a code whose converted
            // value names a member is cast. Any other code keeps Unbekannt and ends with
            // Resources.Unbekannt.
            if (Enum.IsDefined(typeof(eEASYBusMessArten), (int)ini64EASYBusMessartenCode))
            {
                oeMessArten = (eEASYBusMessArten)ini64EASYBusMessartenCode;
            }
            // Delegates to the enum overload, so both overloads share one switch and one fallback.
            return SprachAusgabe.Texte(oeMessArten);
        }

        /// <summary>
        /// Methode zum ermittlen der Angezeigten Daten einer Messart
        /// </summary>
        /// <param name="inEASYBusMessArten">Messart</param>
        /// <returns>Bezeichnung der Messart</returns>
        public static string Texte(eEASYBusMessArten inEASYBusMessArten)
        {
            // Starts as the Unbekannt text, so a value that is not a named member of the enum
            // returns it without entering the switch.
            string ostrAnzeige = Resources.Unbekannt;

            // Only named members reach the switch, and every one of them needs a case below or the
            // default throws.
            if (Enum.IsDefined(typeof(eEASYBusMessArten), inEASYBusMessArten))
            {
                switch (inEASYBusMessArten)
                {
                    // Each case assigns the Resources property holding the text for that member.
                    // The order of the cases has no effect.
                    case eEASYBusMessArten.AbsolutDruck:
                        ostrAnzeige = Resources.AbsolutDruck;
                        break;

                    case eEASYBusMessArten.AbsoluteFeuchte:
                        ostrAnzeige = Resources.AbsoluteFeuchte;
                        break;

                    case eEASYBusMessArten.Abstand:
                        ostrAnzeige = Resources.Abstand;
                        break;

                    case eEASYBusMessArten.CO2KonzentrationGasförmig:
                        ostrAnzeige = Resources.CO2KonzentrationGasförmig;
                        break;

                    case eEASYBusMessArten.COKonzentrationGasförmig:
                        ostrAnzeige = Resources.COKonzentrationGasförmig;
                        break;

                    case eEASYBusMessArten.DifferenzDruck:
                        ostrAnzeige = Resources.DifferenzDruck;
                        break;

                    case eEASYBusMessArten.DifferenzTemperatur:
                        ostrAnzeige = Resources.DifferenzTemperatur;
                        break;

                    case eEASYBusMessArten.Drehzahl:
                        ostrAnzeige = Resources.Drehzahl;
                        break;

                    case eEASYBusMessArten.Enthalpie:
                        ostrAnzeige = Resources.Enthalpie;
                        break;

                    case eEASYBusMessArten.FeuchteGehaltDerLuft:
                        ostrAnzeige = Resources.FeuchteGehaltDerLuft;
                        break;

                    case eEASYBusMessArten.FeuchtkugelTemperatur:
                        ostrAnzeige = Resources.FeuchtkugelTemperatur;
                        break;

                    case eEASYBusMessArten.FiltratTrockenRückstand:
                        ostrAnzeige = Resources.FiltratTrockenRückstand;
                        break;

                    case eEASYBusMessArten.FlüssigkeitsLeitfähigkeit:
                        ostrAnzeige = Resources.FlüssigkeitsLeitfähigkeit;
                        break;

                    case eEASYBusMessArten.FlüssigkeitsLeitwert:
                        ostrAnzeige = Resources.FlüssigkeitsLeitwert;
                        break;

                    case eEASYBusMessArten.FlüssigkeitsWiderstand:
                        ostrAnzeige = Resources.FlüssigkeitsWiderstand;
                        break;

                    case eEASYBusMessArten.Frequenz:
                        ostrAnzeige = Resources.Frequenz;
                        break;

                    case eEASYBusMessArten.Füllstand:
                        ostrAnzeige = Resources.Füllstand;
                        break;

                    case eEASYBusMessArten.Geschwindigkeit:
                        ostrAnzeige = Resources.Geschwindigkeit;
                        break;

                    case eEASYBusMessArten.Höhe:
                        ostrAnzeige = Resources.Höhe;
                        break;

                    case eEASYBusMessArten.Impulse:
                        ostrAnzeige = Resources.Impulse;
                        break;

                    case eEASYBusMessArten.Kohlenoxyhämoglobin:
                        ostrAnzeige = Resources.Kohlenoxyhämoglobin;
                        break;

                    case eEASYBusMessArten.Leitfähigkeit:
                        ostrAnzeige = Resources.Leitfähigkeit;
                        break;

                    case eEASYBusMessArten.Leitwert:
                        ostrAnzeige = Resources.Leitwert;
                        break;

                    case eEASYBusMessArten.MaterialFeuchte:
                        ostrAnzeige = Resources.MaterialFeuchte;
                        break;

                    case eEASYBusMessArten.MaximalDruckAbsolut:
                        ostrAnzeige = Resources.MaximalDruckAbsolut;
                        break;

                    case eEASYBusMessArten.MaximalDruckDifferenz:
                        ostrAnzeige = Resources.MaximalDruckDifferenz;
                        break;

                    case eEASYBusMessArten.MaximalDruckRelativ:
                        ostrAnzeige = Resources.MaximalDruckRelativ;
                        break;

                    case eEASYBusMessArten.MinamalDruckDifferenz:
                        ostrAnzeige = Resources.MinamalDruckDifferenz;
                        break;

                    case eEASYBusMessArten.MinimalDruckAbsolut:
                        ostrAnzeige = Resources.MinimalDruckAbsolut;
                        break;

                    case eEASYBusMessArten.MinimalDruckRelativ:
                        ostrAnzeige = Resources.MinimalDruckRelativ;
                        break;

                    case eEASYBusMessArten.MittelwertDruckAbsolut:
                        ostrAnzeige = Resources.MittelwertDruckAbsolut;
                        break;

                    case eEASYBusMessArten.MittelwertDruckRelativ:
                        ostrAnzeige = Resources.MittelwertDruckRelativ;
                        break;

                    case eEASYBusMessArten.pHWert:
                        ostrAnzeige = Resources.pHWert;
                        break;

                    case eEASYBusMessArten.RedoxPotential:
                        ostrAnzeige = Resources.RedoxPotential;
                        break;

                    case eEASYBusMessArten.RedoxPotentialWasserstoffelektrode:
                        ostrAnzeige = Resources.RedoxPotentialWasserstoffelektrode;
                        break;

                    case eEASYBusMessArten.RelativDruck:
                        ostrAnzeige = Resources.RelativDruck;
                        break;

                    case eEASYBusMessArten.RelativeLuftfeuchtigkeit:
                        ostrAnzeige = Resources.RelativeLuftfeuchtigkeit;
                        break;

                    case eEASYBusMessArten.rHWert:
                        ostrAnzeige = Resources.rHWert;
                        break;

                    case eEASYBusMessArten.Salinität:
                        ostrAnzeige = Resources.Salinität;
                        break;

                    case eEASYBusMessArten.SauerstoffKonzentrationGasförmig:
                        ostrAnzeige = Resources.SauerstoffKonzentrationGasförmig;
                        break;

                    case eEASYBusMessArten.SauerstoffKonzentrationGelöst:
                        ostrAnzeige = Resources.SauerstoffKonzentrationGelöst;
                        break;

                    case eEASYBusMessArten.SauerstoffPartialdruckGasförmig:
                        ostrAnzeige = Resources.SauerstoffPartialdruckGasförmig;
                        break;

                    case eEASYBusMessArten.SauerstoffPartialdruckGelöst:
                        ostrAnzeige = Resources.SauerstoffPartialdruckGelöst;
                        break;

                    case eEASYBusMessArten.SauerstoffSättigungGelöst:
                        ostrAnzeige = Resources.SauerstoffSättigungGelöst;
                        break;

                    case eEASYBusMessArten.SchnittstellenBetrieb:
                        ostrAnzeige = Resources.SchnittstellenBetrieb;
                        break;

                    case eEASYBusMessArten.Spannung:
                        ostrAnzeige = Resources.Spannung;
                        break;

                    case eEASYBusMessArten.SpezifischerFlüssigkeitsWiderstand:
                        ostrAnzeige = Resources.SpezifischerFlüssigkeitsWiderstand;
                        break;

                    case eEASYBusMessArten.Strom:
                        ostrAnzeige = Resources.Strom;
                        break;

                    case eEASYBusMessArten.Strömung:
                        ostrAnzeige = Resources.Strömung;
                        break;

                    case eEASYBusMessArten.TaupunktAbstand:
                        ostrAnzeige = Resources.TaupunktAbstand;
                        break;

                    case eEASYBusMessArten.TaupunktTemperatur:
                        ostrAnzeige = Resources.TaupunktTemperatur;
                        break;

                    case eEASYBusMessArten.Temperatur:
                        ostrAnzeige = Resources.Temperatur;
                        break;

                    case eEASYBusMessArten.Wassergehalt:
                        ostrAnzeige = Resources.Wassergehalt;
                        break;

                    case eEASYBusMessArten.Widerstand:
                        ostrAnzeige = Resources.Widerstand;
                        break;

                    case eEASYBusMessArten.Windrichtung:
                        ostrAnzeige = Resources.Windrichtung;
                        break;

                    case eEASYBusMessArten.Zähler:
                        ostrAnzeige = Resources.Zähler;
                        break;

                    case eEASYBusMessArten.Zeit:
                        ostrAnzeige = Resources.Zeit;
                        break;

                    case eEASYBusMessArten.Lichtstärke:
                        ostrAnzeige = Resources.LichtStärke;
                        break;

                    case eEASYBusMessArten.Lichtstrom:
                        ostrAnzeige = Resources.Lichtstrom;
                        break;

                    case eEASYBusMessArten.Leistung:
                        ostrAnzeige = Resources.Leistung;
                        break;

                    case eEASYBusMessArten.Gewicht:
                        ostrAnzeige = Resources.Gewicht;
                        break;

                    case eEASYBusMessArten.Kraft:
                        ostrAnzeige = Resources.Kraft;
                        break;

                    case eEASYBusMessArten.LautstärkePegel:
                        ostrAnzeige = Resources.LautStärkePegel;
                        break;

                    // Unbekannt needs its own case because it is a named member and would
                    // otherwise reach the throwing default.
                    case eEASYBusMessArten.Unbekannt:
                        ostrAnzeige = Resources.Unbekannt;
                        break;

                    // Reached only by a named member without a case, so adding a member to
                    // eEASYBusMessArten requires a case here. The message gives the member name
                    // and its integer value.
                    default:
                        throw new Exception(string.Format("EASYBusMessArten enum nicht in Textsuche vorhanden!\r\n{0} {1}", inEASYBusMessArten.ToString(), (int)inEASYBusMessArten));
                }
            }

            return ostrAnzeige;
        }

        /// <summary>
        /// Soll das zum anzeigen genutzte Icon der Messart laden
        /// </summary>
        /// <param name="inEASYBusMessArten">MessArt welche Angezeigt werden soll</param>
        /// <returns>Icon der Messart</returns>
        public static System.Drawing.Image Icon(ManagedEASYBus.EASYBusMessArten.eEASYBusMessArten inEASYBusMessArten)
        {
            // The converter keeps no fields, so a new instance per call behaves the same as a
            // shared one.
            ManagedEASYBus.EASYBusMessArten.EASYBusMessartToPictureConverter oConverter = new ManagedEASYBus.EASYBusMessArten.EASYBusMessartToPictureConverter();
            // Reuses the converter's path logic, with parameter unused. The result is a path
            // string, and when the kind has no image of its own it is the path of the Unbekannt
            // image.
            string oPath = oConverter.Convert(inEASYBusMessArten, typeof(string), null, System.Globalization.CultureInfo.CurrentUICulture).ToString();
            // Image.FromFile throws if the file is absent, which happens when even the fallback
            // Unbekannt.png is missing, or if the file is not a valid image.
            System.Drawing.Image oPicture = System.Drawing.Image.FromFile(oPath);
            // The caller owns the returned image. Image.FromFile keeps the file locked until the
            // image is disposed.
            return oPicture;
        }
    }

    /// <summary>
    /// Stellt das zum anzeigen benutze Icon zur verfügung
    /// </summary>
    public class EASYBusMessartToPictureConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Soll das zum anzeigen genutzte Icon der Messart laden
        /// </summary>
        /// <param name="value">MessArt welche Angezeigt werden soll</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns>Pfad und Name des Icons der Messart</returns>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string ostrWorkPath;
            // GetEntryAssembly is the assembly the process was started from, not this library, so
            // the images are looked up beside the application.
            ostrWorkPath = System.Reflection.Assembly.GetEntryAssembly().Location;
            int pos = ostrWorkPath.LastIndexOf('\\');
            // Cuts the path after its last backslash, keeping that backslash. For X:\dir\app.exe
            // the last backslash is at index 6, so Remove(7) leaves X:\dir\.
            ostrWorkPath = ostrWorkPath.Remove(1 + pos);

            try
            {
                // Stays Unbekannt for any value that is neither a data packet nor a measurement
                // kind, so such values map to the Unbekannt image.
                ManagedEASYBus.EASYBusMessArten.eEASYBusMessArten oeMessart = ManagedEASYBus.EASYBusMessArten.eEASYBusMessArten.Unbekannt;

                // Compares exact runtime types, so a subclass of clEASYBusDatenPaket does not
                // match. A null value makes GetType throw, and the catch below turns that into the
                // fallback image.
                if (typeof(clEASYBusDatenPaket) == value.GetType()) //Falls ein Datenpaket übergeben wird
                {
                    clEASYBusDatenPaket oPaket = value as clEASYBusDatenPaket;
                    // The packet's integer value is cast with no range check. If it names no
                    // member, formatting the enum yields the number, so 9999 becomes IMG\9999.png,
                    // and the fallback is used unless that file exists.
                    oeMessart = (eEASYBusMessArten)oPaket.IntegerWert();
                }
                else if (typeof(ManagedEASYBus.EASYBusMessArten.eEASYBusMessArten) == value.GetType()) //Falls eine Messart übergeben wird
                {
                    // The file name built next is the member name, so Temperatur gives
                    // X:\dir\IMG\Temperatur.png.
                    oeMessart = (ManagedEASYBus.EASYBusMessArten.eEASYBusMessArten)value;
                }
                //Wert in Dateinamen wandeln
                ostrWorkPath += string.Format(@"IMG\{0}.png", oeMessart);
            }
            catch // Aufruf ohne EASYBus Paket
            {
                // An empty path never exists, so any exception in the block leads to the fallback
                // below.
                ostrWorkPath = "";
            }
            // Covers both a kind without its own image and a conversion that failed.
            if (System.IO.File.Exists(ostrWorkPath) == false) //Falls kein anzuzeigendes Bild vorhanden ist
            {
                // Finds the directory in a different way from above: it removes the entry assembly
                // name plus .exe from the location, so X:\dir\app.exe also yields X:\dir\. The
                // fallback file itself is not checked for existence.
                ostrWorkPath = System.Reflection.Assembly.GetEntryAssembly().Location.Replace(System.Reflection.Assembly.GetEntryAssembly().GetName().Name + ".exe", "");
                ostrWorkPath += string.Format(@"IMG\{0}.png", ManagedEASYBus.EASYBusMessArten.eEASYBusMessArten.Unbekannt);
            }
            return ostrWorkPath;
        }
        /// <summary>
        /// ConvertBack
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Ignores all arguments and returns the Unbekannt member of eEASYBusEinheiten, so a
            // two-way binding always writes back that constant.
            ManagedEASYBus.EASYBusEinheiten.eEASYBusEinheiten oeWert = ManagedEASYBus.EASYBusEinheiten.eEASYBusEinheiten.Unbekannt;
            return oeWert;
        }
    }
}
