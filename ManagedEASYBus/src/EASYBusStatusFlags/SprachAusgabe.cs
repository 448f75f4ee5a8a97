/*
 * Turns device status flag codes into display text taken from the resource strings. The enum
 * overload maps one flag to its text. The Int64 overload sends a code that is itself a defined
 * value to the enum overload; for any other code it joins the texts of each flag it finds set into
 * a multi-line string. Both overloads fall back to the Unbekannt text when nothing matches.
 */
using System;
using ManagedEASYBus.Properties;

namespace ManagedEASYBus.EASYBusStatusFlags
{
    public static class SprachAusgabe
    {
        /// <summary>
        /// Methode zum ermittlen der Angezeigten Daten einer statusflag
        /// </summary>
        /// <param name="inStatusFlag">statusflag</param>
        /// <returns>Bezeichnung der statusflag</returns>
        public static string Texte(eStatusFlags inStatusFlag)
        {
            // Every case below overwrites this value. The default covers any value that is not one
            // of the eleven named flags, including a combination of flags, and gives it the
            // Unbekannt text.
            string ostrAnzeige = "";
            switch (inStatusFlag)
            {
                // No status set is shown with the general OK text rather than a text of its own.
                case eStatusFlags.KeinStatus:
                    ostrAnzeige = Resources.OK;
                    break;

                case eStatusFlags.MinAlarm:
                    ostrAnzeige = Resources.MinAlarm;
                    break;

                case eStatusFlags.MaxAlarm:
                    ostrAnzeige = Resources.MaxAlarm;
                    break;

                case eStatusFlags.DarstellbarerBereichUeberschritten:
                    ostrAnzeige = Resources.DarstellbarerBereichUeberschritten;
                    break;

                case eStatusFlags.DarstellbarerBereichUnterschritten:
                    ostrAnzeige = Resources.DarstellbarerBereichUnterschritten;
                    break;

                case eStatusFlags.MessBereichUeberschritten:
                    ostrAnzeige = Resources.MessBereichUeberschritten;
                    break;

                case eStatusFlags.MessBereichUnterschritten:
                    ostrAnzeige = Resources.MessBereichUnterschritten;
                    break;

                case eStatusFlags.SensorFehler:
                    ostrAnzeige = Resources.SensorFehler;
                    break;

                case eStatusFlags.SystemFehler:
                    ostrAnzeige = Resources.SystemFehler;
                    break;

                case eStatusFlags.BerechnungNichtMoeglich:
                    ostrAnzeige = Resources.BerechnungNichtMoeglich;
                    break;

                case eStatusFlags.BatterieSchwach:
                    ostrAnzeige = Resources.BatterieSchwach;
                    break;


                default:
                    ostrAnzeige = Resources.Unbekannt;
                    break;
            }
            return ostrAnzeige;
        }

        /// <summary>
        /// Methode zum ermittlen der Angezeigten Daten mehrerer statusflags 
        /// </summary>
        /// <param name="ini64EASYBusStatusFlagCode">Umwertungszahl der statusflag</param>
        /// <returns>Bezeichnung der statusflag</returns>
        public static string Texte(Int64 ini64EASYBusStatusFlagCode)
        {
            // Both branches replace this starting value, so it is never returned as it stands;
            // Unbekannt only comes back through the checks below.
            string ostrAnzeige = Resources.Unbekannt;
            // A code that is exactly one defined value, a single flag or KeinStatus, takes the
            // enum overload and gives one text without a line break.
            if (Enum.IsDefined(typeof(eStatusFlags), (int)ini64EASYBusStatusFlagCode))
            {
                ostrAnzeige = Texte((eStatusFlags)ini64EASYBusStatusFlagCode);
            }
            else
            {
                // Any other code is read as a bit set. Each test below keeps a flag only when all
                // of its bits are present in the code, and appends its text followed by a carriage
                // return and line feed, so a non-empty result always ends with a line break. For
                // example, a code with just the MinAlarm and SensorFehler bits, when that sum is
                // not a defined value, gives the MinAlarm text, a line break, the SensorFehler
                // text and a line break, in the fixed order of the tests.
                ostrAnzeige = "";
                if ((Int64)(eStatusFlags.MinAlarm) == ((Int64)eStatusFlags.MinAlarm & ini64EASYBusStatusFlagCode))
                {
                    ostrAnzeige += string.Format("{0}\r\n", Texte((eStatusFlags.MinAlarm)));
                }

                if ((Int64)(eStatusFlags.MaxAlarm) == ((Int64)eStatusFlags.MaxAlarm & ini64EASYBusStatusFlagCode))
                {
                    ostrAnzeige += string.Format("{0}\r\n", Texte((eStatusFlags.MaxAlarm)));
                }

                if ((Int64)(eStatusFlags.DarstellbarerBereichUeberschritten) == ((Int64)eStatusFlags.DarstellbarerBereichUeberschritten & ini64EASYBusStatusFlagCode))
                {
                    ostrAnzeige += string.Format("{0}\r\n", Texte((eStatusFlags.DarstellbarerBereichUeberschritten)));
                }

                if ((Int64)(eStatusFlags.DarstellbarerBereichUnterschritten) == ((Int64)eStatusFlags.DarstellbarerBereichUnterschritten & ini64EASYBusStatusFlagCode))
                {
                    ostrAnzeige += string.Format("{0}\r\n", Texte((eStatusFlags.DarstellbarerBereichUnterschritten)));
                }

                if ((Int64)(eStatusFlags.MessBereichUeberschritten) == ((Int64)eStatusFlags.MessBereichUeberschritten & ini64EASYBusStatusFlagCode))
                {
                    ostrAnzeige += string.Format("{0}\r\n", Texte((eStatusFlags.MessBereichUeberschritten)));
                }

                if ((Int64)(eStatusFlags.MessBereichUnterschritten) == ((Int64)eStatusFlags.MessBereichUnterschritten & ini64EASYBusStatusFlagCode))
                {
                    ostrAnzeige += string.Format("{0}\r\n", Texte((eStatusFlags.MessBereichUnterschritten)));
                }

                if ((Int64)(eStatusFlags.SensorFehler) == ((Int64)eStatusFlags.SensorFehler & ini64EASYBusStatusFlagCode))
                {
                    ostrAnzeige += string.Format("{0}\r\n", Texte((eStatusFlags.SensorFehler)));
                }

                if ((Int64)(eStatusFlags.SystemFehler) == ((Int64)eStatusFlags.SystemFehler & ini64EASYBusStatusFlagCode))
                {
                    ostrAnzeige += string.Format("{0}\r\n", Texte((eStatusFlags.SystemFehler)));
                }

                // BerechnungNichtMoeglich has no test in this branch, so its text appears only
                // when it is the whole code.
                if ((Int64)(eStatusFlags.BatterieSchwach) == ((Int64)eStatusFlags.BatterieSchwach & ini64EASYBusStatusFlagCode))
                {
                    ostrAnzeige += string.Format("{0}\r\n", Texte((eStatusFlags.BatterieSchwach)));
                }

                // No tested flag matched, for example an undefined code that carries only other
                // bits, so the empty text is replaced by Unbekannt.
                if (ostrAnzeige.Length == 0)
                {
                    ostrAnzeige = Resources.Unbekannt;
                }
            }
            return ostrAnzeige;
        }
    }
}
