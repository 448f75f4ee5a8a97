using ManagedEASYBus.Properties;

namespace ManagedEASYBus.GIA20EB.Input.Current
{
    public static class SprachAusgabe
    {
        /// <summary>
        /// DisplayMemberPath = "CurrentText";
        /// </summary>
        public static string DisplayMemberPath = "CurrentText";

        /// <summary>
        /// SelectedValuePath = "Current";
        /// </summary>
        public static string SelectedValuePath = "Current";

        /// <summary>
        /// Klasse zum erzeugen einer ComboBox mit allen eCurrent Aufzählungen
        /// </summary>
        public class clComboBoxEintrag
        {
            eCurrent privCurrent;

            /// <summary>
            /// Klassenkonstruktor
            /// </summary>
            /// <param name="inCurrent"></param>
            public clComboBoxEintrag(eCurrent inCurrent)
            {
                privCurrent = inCurrent;
            }

            /// <summary>
            /// Current
            /// </summary>
            public eCurrent Current
            {
                get
                {
                    return privCurrent;
                }
            }

            /// <summary>
            /// Anzeigetext vom Current
            /// </summary>
            public string CurrentText
            {
                get
                {
                    return SprachAusgabe.Texte(privCurrent);
                }
            }
        }

        /// <summary>
        /// Methode zum ermittlen der Angezeigten Daten einem Current
        /// </summary>
        /// <param name="inCurrent">Current</param>
        /// <returns>Bezeichnung des Currents</returns>
        public static string Texte(eCurrent inCurrent)
        {
            string ostrAnzeige = Resources.Unbekannt;

            switch (inCurrent)
            {
                case eCurrent.From4to20mA:
                    ostrAnzeige = @"4 ... 20 mA";
                    break;

                case eCurrent.From0to20mA:
                    ostrAnzeige = @"0 ... 20 mA";
                    break;

            }

            return ostrAnzeige;
        }
    }
}
