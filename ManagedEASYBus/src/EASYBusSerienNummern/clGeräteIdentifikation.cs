/*
 * Decodes a 32-bit EASYBus serial number into a manufacturer and a device type by masking its high
 * bits. A device name is then looked up in the resources under the name of the matched device
 * type. All values are fixed in the constructor and exposed read-only, and SerienNummerText and
 * ToString format them for display.
 */
using System;
using System.Text;
using System.Resources;
using ManagedEASYBus.Properties;

namespace ManagedEASYBus.EASYBusSerienNummern
{
    public class clGeräteIdentifikation
    {
        private UInt32 privui32SerienNummer;
        private eHersteller privHersteller;
        private eGeräteTyp privGeräteTyp;
        private String privstrGeräteBezeichnung;

        public UInt32 SerienNummer
        { get { return privui32SerienNummer; } }

        public eHersteller Hersteller
        { get { return privHersteller; } }

        public eGeräteTyp GeräteTyp
        { get { return privGeräteTyp; } }

        public string GeräteBezeichnung
        { get { return privstrGeräteBezeichnung; } }
        
        #region Konstruktoren
        /// <summary>
        /// Konstruktor der Klasse clGeraeteidentifikation
        /// </summary>
        /// <param name="inui32SerienNummer"></param>
        public clGeräteIdentifikation(UInt32 inui32SerienNummer)
        {
            privui32SerienNummer = inui32SerienNummer;

            // Defaults kept when the serial number does not decode: an empty name, DiverseGeraete
            // and Unbekannt.
            privstrGeräteBezeichnung = "";
            privHersteller = eHersteller.DiverseGeraete;
            privGeräteTyp = eGeräteTyp.Unbekannt;

            // The top four bits give the manufacturer code and the top twelve bits the device type
            // code. For 0x12345678 these are 0x10000000 and 0x12300000, each matched as a whole
            // against the enum values.
            UInt32 Hersteller = privui32SerienNummer & (UInt32)0xF0000000;
            UInt32 GeräteTyp = privui32SerienNummer & (UInt32)0xFFF00000;

            if (Enum.IsDefined(typeof(eHersteller), Hersteller))
            {
                privHersteller = (eHersteller)Hersteller;
                // The device type is tried only when the manufacturer is known, so an unknown
                // manufacturer also leaves the type Unbekannt.
                if (Enum.IsDefined(typeof(eGeräteTyp), GeräteTyp))
                {
                    privGeräteTyp = (eGeräteTyp)GeräteTyp;

                    ResourceManager oManager = Resources.ResourceManager;
                    // The key is the enum member name. ResourceManager.GetString returns null when
                    // no entry has that name.
                    privstrGeräteBezeichnung = oManager.GetString(privGeräteTyp.ToString());
                }
            }
        }
        #endregion

        /// <summary>
        /// Serialnumber in form: XXX XXXXX
        /// </summary>
        public string SerienNummerText
        {
            get {
                    // Zero counts as no serial number and shows as an empty string.
                    if (privui32SerienNummer != 0)
                    {
                        UInt32 ui32SN = privui32SerienNummer;
                        // X8 pads to eight hex digits and a space goes after the third, so
                        // 0x00A12345 gives 00A 12345.
                        return string.Format("{0:X8}",ui32SN).Insert(3, " ");
                    }
                    else
                    {
                        return "";
                    }
                }
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A zero serial number gives a leading space before the name.
            return string.Format("{0} {1}", SerienNummerText, privstrGeräteBezeichnung);
        }
    }
}
