/*
 * Maps eInputSignal values to display texts and wraps each value in clComboBoxEintrag so a combo
 * box can bind to it through DisplayMemberPath and SelectedValuePath. Texte starts from the
 * Resources.Unbekannt text and replaces it only for the listed members, so it never throws for an
 * unlisted value.
 */
using ManagedEASYBus.Properties;

namespace ManagedEASYBus.GIA20EB.Input.InputSignal
{
    public static class SprachAusgabe
    {
        /// <summary>
        /// DisplayMemberPath = "InputSignalText";
        /// </summary>
        public static string DisplayMemberPath = "InputSignalText";

        /// <summary>
        /// SelectedValuePath = "InputSignal";
        /// </summary>
        public static string SelectedValuePath = "InputSignal";

        /// <summary>
        /// Klasse zum erzeugen einer ComboBox mit allen eInputSignal Aufzählungen
        /// </summary>
        public class clComboBoxEintrag
        {
            /// <summary>
            /// Set in the constructor and never changed.
            /// </summary>
            eInputSignal privInputSignal;

            /// <summary>
            /// Klassenkonstruktor
            /// </summary>
            /// <param name="inInputSignal"></param>
            public clComboBoxEintrag(eInputSignal inInputSignal)
            {
                privInputSignal = inInputSignal;
            }

            /// <summary>
            /// InputSignal
            /// </summary>
            public eInputSignal InputSignal
            {
                get
                {
                    return privInputSignal;
                }
            }

            /// <summary>
            /// Anzeigetext vom InputSignal
            /// </summary>
            public string InputSignalText
            {
                get
                {
                    // Computed on each read from the stored enum value.
                    return SprachAusgabe.Texte(privInputSignal);
                }
            }
        }

        /// <summary>
        /// Methode zum ermittlen der Angezeigten Daten zum einem InputSignal
        /// </summary>
        /// <param name="inInputSignal">InputSignal</param>
        /// <returns>Bezeichnung des InputSignals</returns>
        public static string Texte(eInputSignal inInputSignal)
        {
            // Fallback for any value not listed below, including numbers cast to eInputSignal that
            // name no member. There is no default branch, so nothing throws.
            string ostrAnzeige = Resources.Unbekannt;


            switch (inInputSignal)
            {
                case eInputSignal.Voltage:
                    // Reuses the measurement-kind texts from Resources, so Voltage, Current,
                    // Resistor, Frequency, RPM and Interface show the same words as the matching
                    // measurement kinds.
                    ostrAnzeige = Resources.Spannung;
                    break;

                case eInputSignal.Current:
                    ostrAnzeige = Resources.Strom;
                    break;

                case eInputSignal.Resistor:
                    ostrAnzeige = Resources.Widerstand;
                    break;

                case eInputSignal.Thermocouple:
                    // Thermocouple and both counters get a fixed literal instead of a Resources
                    // entry, so their text does not change with the resource language.
                    ostrAnzeige = @"---???---";
                    break;

                case eInputSignal.Frequency:
                    ostrAnzeige = Resources.Frequenz;
                    break;

                case eInputSignal.RPM:
                    ostrAnzeige = Resources.Drehzahl;
                    break;

                case eInputSignal.UpwardCounter:
                    ostrAnzeige = @"---???---";
                    break;

                case eInputSignal.DownwardCounter:
                    ostrAnzeige = @"---???---";
                    break;

                case eInputSignal.Interface:
                    ostrAnzeige = Resources.SchnittstellenBetrieb;
                    break;
            }

            return ostrAnzeige;
        }
    }
}
