/*
 * Gives each eEASYBusKnotenBefehl member a one-byte value between 0x12 and 0xFE. The underlying
 * type stays int, so every value still fits in a single byte.
 */
namespace ManagedEASYBus.EASYBusKnotenBefehle
{
    public enum eEASYBusKnotenBefehl
    {
        /// <summary>
        /// The SchaltAusgang members use 0x12, 0x13, 0x16 and 0x17, so 0x14 and 0x15 have no member
        /// in this enum.
        /// </summary>
        SchaltAusgangEinSchaltPunkt = 0x12,
        SchaltAusgangAusSchaltPunkt = 0x13,
        SchaltAusgangVerzoegerung = 0x16,
        SchaltAusgangFunktion = 0x17,
        KonfigurationsFlagLesen = 0x20,
        StatusLesen = 0x73,
        RepeaterFunktionLesen = 0x7A,
        RepeaterFunktionSetzen = 0x7B,
        SerienNummerLesen = 0x7C,
        NeueSubAdresseZuweisen = 0x7D,
        SuchFunktion = 0x7E,
	    StatusLoeschen  = 0x80,
        /// <summary>
        /// The Lesen members here run 0x90 to 0x97 and the matching Setzen members run 0x98 to
        /// 0x9F. Each Setzen value is therefore its Lesen value plus 8, for example 0x92 + 8 =
        /// 0x9A.
        /// </summary>
        Bezeichner01Lesen = 0x90,
        Bezeichner23Lesen = 0x91,
        Bezeichner45Lesen = 0x92,
        Bezeichner67Lesen = 0x93,
        Bezeichner89Lesen = 0x94,
        BezeichnerABLesen = 0x95,
        BezeichnerCDLesen = 0x96,
        BezeichnerEFLesen = 0x97,
        Bezeichner01Setzen = 0x98,
        Bezeichner23Setzen = 0x99,
        Bezeichner45Setzen = 0x9A,
        Bezeichner67Setzen = 0x9B,
        Bezeichner89Setzen = 0x9C,
        BezeichnerABSetzen = 0x9D,
        BezeichnerCDSetzen = 0x9E,
        BezeichnerEFSetzen = 0x9F,
        KonfiguraitonsFlagSetzen = 0xA0,
	    KnotenZurueckSetzen = 0xF0,
        GeraeteSpezifischeKnotenFunktion = 0xF8,
        ProgrammKennungLesen = 0xfE
    }
}
