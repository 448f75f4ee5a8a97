using System;
using System.Globalization;

namespace ManagedEASYBus.EASYBusSerienNummern
{
    public static class clEASYBusSerienNummern
    {
        /// <summary>
        /// Methode welche den übergebenen Integerwert ein EASYBus Serienummernformat wandelt
        /// </summary>
        /// <param name="ini32Integer">zu wandelnde Zahl</param>
        /// <returns>die in EASYBus Serienummernstring gwandelte Zahl</returns>
        public static string ToEASYBusSerialNumber(this int ini32Integer)
        {
            string oSN = string.Format("{0:X8}", ini32Integer).Insert(3, " ");
            return oSN;
        }

        /// <summary>
        /// Methode welche den übergebenen EASYBus Serienummernstring in eine Zahl wandelt 
        /// </summary>
        /// <param name="instrSerienNummer">stirng welcher in Zahl gewandelt werden soll</param>
        /// <returns>Der EASYBus Serienummer entsprechende Zahl</returns>
        public static UInt32 FromEASYBusSerialNumber(this string instrSerienNummer)
        {
            UInt32 oSN = 0;
            try
            {
            if (instrSerienNummer[3] == ' ')
            {
                string strSN = instrSerienNummer.Replace(" ", "");
                oSN = UInt32.Parse(strSN, System.Globalization.NumberStyles.HexNumber);
            }
            }
            catch
            {
                oSN = 0;
            }

            return oSN;
        }

        /// <summary>
        /// Methode welche Integerwert in einen String im EASYBus - Serialnumber Format wandelt
        /// </summary>
        /// <param name="inui32SerienNummer">Die zu wandelnde Zahl</param>
        /// <returns>Die im EASYBus Format gewandelte Zahl</returns>
        public static string SerienNummerAlsString(this UInt32 inui32SerienNummer)
        {
            string oSN = string.Format("{0:X8}", inui32SerienNummer).Insert(3, " ");
            return oSN;
        }

        /// <summary>
        /// Methode in welcher von einer Seriennummer ein anderer Wert subtrahiert werden kann
        /// </summary>
        /// <param name="inui32SerienNummer">Die zu subtrahierende Zahl</param>
        /// <param name="ini16ZuSubtrahierenderWert">Der zu subtrahierende Wert</param>
        /// <returns>Die Subtraktion der beiden Zahlen</returns>
        public static UInt32 SerienNummerErniedrigen(UInt32 inui32SerienNummer, Int16 ini16ZuSubtrahierenderWert)
        {
            return clEASYBusSerienNummern.SerienNummerErhoehen(inui32SerienNummer, (Int16)(-1 * ini16ZuSubtrahierenderWert));
        }

        /// <summary>
        /// Methode in welcher von einer Seriennummer ein anderer Wert addiert werden kann
        /// </summary>
        /// <param name="inui32SerienNummer">Die etwas zu addierende Zahl</param>
        /// <param name="ini16ZuAddierenderWert">Der zu addierende Wert</param>
        /// <returns>Die Addition der beiden Zahlen</returns>
        public static UInt32 SerienNummerErhoehen(UInt32 inui32SerienNummer, Int16 ini16ZuAddierenderWert)
        {
            string SerialHexWert = string.Format("{0:X}", inui32SerienNummer);

            UInt32 oVerschobenerWert = 0;
            if (UInt32.TryParse(SerialHexWert, out oVerschobenerWert))
            {
                oVerschobenerWert = (UInt32)(oVerschobenerWert + (Int64)ini16ZuAddierenderWert);
                oVerschobenerWert = UInt32.Parse(oVerschobenerWert.ToString(), System.Globalization.NumberStyles.HexNumber);
            }
            else
            {
                oVerschobenerWert = (UInt32)(inui32SerienNummer + (Int64)ini16ZuAddierenderWert);
            }

            return oVerschobenerWert;
        }
    }
}
