/*
 * Maps each eKonfigurationsFlags value to a display text from the Resources class, and wraps
 * single values in clComboBoxEintrag items for binding to a combo box. The two static strings name
 * the item properties that supply the shown text and the selected value, so a view that binds with
 * them shows KonfigurationsFlagText and gets back KonfigurationsFlags. The items do not store
 * their text. Each read of KonfigurationsFlagText calls Texte, which first checks that the value
 * is a named enum member and only then switches over it.
 */
using System;
using ManagedEASYBus.Properties;

namespace ManagedEASYBus.EASYBusKonfigurationsFlags
{
    public static class SprachAusgabe
    {
        /// <summary>
        /// Must equal the name of the text property of clComboBoxEintrag. It is a plain string, so
        /// renaming that property without changing this value breaks the binding with no compile
        /// error.
        /// </summary>
        public static string DisplayMemberPath = "KonfigurationsFlagText";
        /// <summary>
        /// Must equal the name of the enum property of clComboBoxEintrag, for the same reason.
        /// </summary>
        public static string SelectedValuePath = "KonfigurationsFlags";

        public class clComboBoxEintrag
        {
            /// <summary>
            /// The only state of an item. It is assigned once in the constructor and never changed,
            /// so an item always stands for one flag.
            /// </summary>
            eKonfigurationsFlags privKonfigurationsFlags;

            public clComboBoxEintrag(eKonfigurationsFlags inEASYBusMessArten)
            {
                privKonfigurationsFlags = inEASYBusMessArten;
            }
            /// <summary>
            /// Read by the binding through SelectedValuePath.
            /// </summary>
            public eKonfigurationsFlags KonfigurationsFlags { get { return privKonfigurationsFlags; } }
            public string KonfigurationsFlagText
            {
                get
                {
                    // Looked up on every read instead of being cached, so the item keeps only the
                    // enum value.
                    return SprachAusgabe.Texte(privKonfigurationsFlags);
                }
            }
        }
        public static string Texte(eKonfigurationsFlags inKonfigurationsFlags)
        {
            // Stays empty for a value that is not a named member of eKonfigurationsFlags, such as
            // a number cast to the enum that matches no member. Such a value yields an empty
            // string, not an exception.
            string ostrAnzeige = "";
            // Splits input into two groups. Undefined values skip the switch and return the empty
            // string, and defined values must find one of the cases below.
            if (Enum.IsDefined(typeof(eKonfigurationsFlags), inKonfigurationsFlags))
            {
                switch (inKonfigurationsFlags)
                {
                    // Each case assigns the Resources property that holds the text for one member.
                    // The order of the cases has no effect.
                    case eKonfigurationsFlags.AktivenLoggerMitTastaturStoppen:
                        ostrAnzeige = Resources.AktivenLoggerMitTastaturStoppen;
                        break;

                    case eKonfigurationsFlags.AktivenLoggerStoppen:
                        ostrAnzeige = Resources.AktivenLoggerStoppen;
                        break;

                    case eKonfigurationsFlags.AlarmAusgang:
                        ostrAnzeige = Resources.AlarmAusgangInvertiert;
                        break;

                    case eKonfigurationsFlags.AlarmFunktion:
                        ostrAnzeige = Resources.AlarmFunktion;
                        break;

                    case eKonfigurationsFlags.AlarmHalteFunktion:
                        ostrAnzeige = Resources.AlarmHalteFunktion;
                        break;

                    case eKonfigurationsFlags.AlarmHupe:
                        ostrAnzeige = Resources.AlarmHupe;
                        break;

                    case eKonfigurationsFlags.AufMehresHoeheKorrigieren:
                        ostrAnzeige = Resources.AufMehresHoeheKorrigieren;
                        break;

                    case eKonfigurationsFlags.ErweiterteGrenzen:
                        ostrAnzeige = Resources.ErweiterteGrenzen;
                        break;

                    case eKonfigurationsFlags.Fehler1AnzeigeDeaktivieren:
                        ostrAnzeige = Resources.Fehler1AnzeigeDeaktivieren;
                        break;

                    case eKonfigurationsFlags.Fehler2AnzeigeDeaktivieren:
                        ostrAnzeige = Resources.Fehler2AnzeigeDeaktivieren;
                        break;

                    case eKonfigurationsFlags.Logger:
                        ostrAnzeige = Resources.Logger;
                        break;

                    case eKonfigurationsFlags.MinMaxAlarm:
                        ostrAnzeige = Resources.MinMaxAlarm;
                        break;

                    case eKonfigurationsFlags.SpitzenWertDetektion:
                        ostrAnzeige = Resources.SpitzenWertDetektion;
                        break;

                    case eKonfigurationsFlags.RepeaterFunktionDeaktiveren:
                        ostrAnzeige = Resources.RepeaterFunktionDeaktiveren;
                        break;

                    case eKonfigurationsFlags.RingSpeicher:
                        ostrAnzeige = Resources.Ringspeicher;
                        break;

                    case eKonfigurationsFlags.SchnelleFilterFunktion:
                        ostrAnzeige = Resources.SchnelleFilterFunktion;
                        break;

                    case eKonfigurationsFlags.SensorBusZugriff:
                        ostrAnzeige = Resources.SensorBusZugriff;
                        break;

                    case eKonfigurationsFlags.StromsparLogger:
                        ostrAnzeige = Resources.StromsparLogger;
                        break;

                    case eKonfigurationsFlags.TimeoutUeberwachungDeaktivieren:
                        ostrAnzeige = Resources.TimeoutUeberwachungDeaktivieren;
                        break;

                    case eKonfigurationsFlags.VirtuelleKanalProgrammierungDeaktivieren:
                        ostrAnzeige = Resources.VirtuelleKanalProgrammierungDeaktivieren;
                        break;

                    case eKonfigurationsFlags.ZyklischerAnzeigeWechselAktiv:
                        ostrAnzeige = Resources.ZyklischerAnzeigeWechselAktiv;
                        break;

                    case eKonfigurationsFlags.ZyklischerLogger:
                        ostrAnzeige = Resources.ZyklischerLogger;
                        break;

                    // Reached only by a named member that has no case above. Adding a member to
                    // eKonfigurationsFlags without adding a case here therefore makes Texte throw,
                    // with a message that carries the member name and its integer value.
                    default:
                        throw new Exception(string.Format("EASYBusMessArten enum nicht in Textsuche vorhanden!\r\n{0} {1}", inKonfigurationsFlags.ToString(), (int)inKonfigurationsFlags));
                }
            }
            return ostrAnzeige;
        }

    }
}
