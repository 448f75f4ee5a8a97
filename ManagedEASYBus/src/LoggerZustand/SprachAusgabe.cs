/*
 * Supplies display text for logger states and an entry type for filling a combo box with them.
 * Each clComboBoxEintrag wraps one eLoggerZustand and gets its text from Texte on every read of
 * LoggerZustandText. DisplayMemberPath and SelectedValuePath hold the names of the entry's
 * LoggerZustandText and LoggerZustand properties as plain strings, so renaming either property
 * means changing the matching string as well.
 */
using ManagedEASYBus.Properties;

namespace ManagedEASYBus.LoggerZustand
{
    public static class SprachAusgabe
    {
        /// <summary>
        /// DisplayMemberPath = "LoggerZustandText";
        /// </summary>
        public static string DisplayMemberPath = "LoggerZustandText";

        /// <summary>
        /// SelectedValuePath = "LoggerZustand";
        /// </summary>
        public static string SelectedValuePath = "LoggerZustand";

        /// <summary>
        /// Klasse zum erzeugen einer ComboBox mit allen eLoggerZustand Aufzählungen
        /// </summary>
        public class clComboBoxEintrag
        {
            /// <summary>
            /// Set by the constructor and not changed anywhere in the class, so an entry keeps the
            /// state it was made with.
            /// </summary>
            eLoggerZustand privLoggerZustand;

            /// <summary>
            /// Klassenkonstruktor
            /// </summary>
            /// <param name="inLoggerZustand"></param>
            public clComboBoxEintrag(eLoggerZustand inLoggerZustand)
            {
                privLoggerZustand = inLoggerZustand;
            }

            /// <summary>
            /// Logger Zustand
            /// </summary>
            public eLoggerZustand MessArten
            {
                // Returns the same state as LoggerZustand; the two properties differ only in name.
                get
                {
                    return privLoggerZustand;
                }
            }

            /// <summary>
            /// Logger Zustand (SelectedValuePath)
            /// </summary>
            public eLoggerZustand LoggerZustand
            {
                get
                {
                    return privLoggerZustand;
                }
            }

            /// <summary>
            /// Anzeigetext des Logger Zustandes
            /// </summary>
            public string LoggerZustandText
            {
                get
                {
                    // The text is looked up again on each read rather than stored in the entry.
                    return SprachAusgabe.Texte(privLoggerZustand);
                }
            }
        }

        /// <summary>
        /// Methode zum ermittlen der Angezeigten Daten zum einem Logger Zustand
        /// </summary>
        /// <param name="inLoggerZustand">Logger Zustand</param>
        /// <returns>Bezeichnung des Logger Zustandes</returns>
        public static string Texte(eLoggerZustand inLoggerZustand)
        {
           // The switch has no default, so any value outside the six handled states keeps this
           // Unbekannt text.
           string ostrAnzeige = Resources.Unbekannt;
                    switch (inLoggerZustand)
                    {
                        case eLoggerZustand.Angehalten:
                            ostrAnzeige = Resources.LoggerZustandAngehalten;
                            break;

                        case eLoggerZustand.DirektStarten:
                            ostrAnzeige = Resources.LoggerZustandDirektStarten;
                            break;

                        case eLoggerZustand.Gestartet:
                            ostrAnzeige = Resources.LoggerZustandGestartet;
                            break;

                        case eLoggerZustand.Gestoppt:
                            ostrAnzeige = Resources.LoggerZustandGestoppt;
                            break;

                        case eLoggerZustand.StartÜberExternesSignal:
                            ostrAnzeige = Resources.LoggerZustandStartÜberExternesSignal;
                            break;

                        case eLoggerZustand.StartWennKeinAlarmMehrAnliegt:
                            ostrAnzeige = Resources.LoggerZustandStartWennKeinAlarmMehrAnliegt;
                            break;
                    }
            return ostrAnzeige;
        }
    }
}
