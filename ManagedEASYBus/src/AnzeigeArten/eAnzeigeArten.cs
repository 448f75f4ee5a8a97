/*
 * Numbers the eAnzeigeArten members in two groups, 0 to 2 and 10 to 11, with nothing between them.
 */
namespace ManagedEASYBus.AnzeigeArten
{
    public enum eAnzeigeArten
    {
        SerienNummer = 0,
        GeräteTyp = 1,
        SerienNummerUndGeräteTyp = 2,
        Bezeichner = 10,
        MesswertUndEinheit = 11
    }
}
