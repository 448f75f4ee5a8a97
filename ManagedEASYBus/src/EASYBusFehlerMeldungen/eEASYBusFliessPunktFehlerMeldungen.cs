/*
 * Holds eEASYBusFliessPunktFehlerMeldungen codes as plain int values, each at 100000000 or above.
 */
namespace ManagedEASYBus.EASYBusFehlerMeldungen
{
    public enum eEASYBusFliessPunktFehlerMeldungen
    {
        MessBereichÜberschritten = 100000000,
        MessBereichUnterschritten = 100000001,
        /// <summary>
        /// The values jump from 100000001 to 100000010 here. From this member on they run one
        /// apart, up to 100000022.
        /// </summary>
        BerechnungNichtMöglich = 100000010,
        SystemFehler = 100000011,
        BatterieLeer = 100000012,
        KeinSensor = 100000013,
        AufzeichnungsFehlerEEPROMFehler = 100000014,
        AufzeichnungsFehlerEEPROMCheckSummeFalsch = 100000015,
        AufzeichnungsFehlerSystemNeustart = 100000016,
        AufzeichnungsFehlerDatenZeiger = 100000017,
        AufzeichnungsFehlerMarkierungDatenUngültig = 100000018,
        DatenUngültig = 100000019,
        DatenAufzeichnungBeendet = 100000020,
        DatenAufzeichnungGestartet = 100000021,
        KeineDatenVorhanden = 100000022
    }
}
