/*
 * Eleven GTL setting selectors, valued 0 to 10 without gaps; some, such as BackLight and
 * RohrWandKorrektur, match other GTL enums.
 */
namespace ManagedEASYBus.GTL.GeraetespezifischeFunktion
{
    public enum eGeraetespezifischeFunktion
    {
        AnzeigeEinheit = 0,
        AnzeigeAufloesung = 1,
        Filter = 2,
        MessBereich = 3,
        TemperaturBei4mA = 4,
        TemperaturBei20mA = 5,
        VorzugsLage = 6,
        BackLight = 7,
        Offset = 8,
        Scale = 9,
        RohrWandKorrektur = 10
    }
}
