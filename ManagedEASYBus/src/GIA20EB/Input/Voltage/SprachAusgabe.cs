using ManagedEASYBus.Properties;

namespace ManagedEASYBus.GIA20EB.Input.Voltage
{
    public static class SprachAusgabe
    {
        /// <summary>
        /// DisplayMemberPath = "VoltageText";
        /// </summary>
        public static string DisplayMemberPath = "VoltageText";

        /// <summary>
        /// SelectedValuePath = "Voltage";
        /// </summary>
        public static string SelectedValuePath = "Voltage";

        /// <summary>
        /// Klasse zum erzeugen einer ComboBox mit allen eVoltage Aufzählungen
        /// </summary>
        public class clComboBoxEintrag
        {
            eVoltage privVoltage;

            /// <summary>
            /// Klassenkonstruktor
            /// </summary>
            /// <param name="inVoltage"></param>
            public clComboBoxEintrag(eVoltage inVoltage)
            {
                privVoltage = inVoltage;
            }

            /// <summary>
            /// Voltage
            /// </summary>
            public eVoltage Voltage
            {
                get
                {
                    return privVoltage;
                }
            }

            /// <summary>
            /// Anzeigetext vom Voltage
            /// </summary>
            public string VoltageText
            {
                get
                {
                    return SprachAusgabe.Texte(privVoltage);
                }
            }
        }

        /// <summary>
        /// Methode zum ermittlen der Angezeigten Daten einem Voltage
        /// </summary>
        /// <param name="inVoltage">Voltage</param>
        /// <returns>Bezeichnung des Voltages</returns>
        public static string Texte(eVoltage inVoltage)
        {
            string ostrAnzeige = Resources.Unbekannt;

            switch (inVoltage)
            {
                case eVoltage.From0to10V:
                    ostrAnzeige = @"0 ... 10 V";
                    break;

                case eVoltage.From0to2V:
                    ostrAnzeige = @"0 ... 2 V";
                    break;

                case eVoltage.From0to1V:
                    ostrAnzeige = @"0 ... 1 V";
                    break;

                case eVoltage.From0to50mV:
                    ostrAnzeige = @"0 ... 50 mV";
                    break;
            }

            return ostrAnzeige;
        }
    }
}
