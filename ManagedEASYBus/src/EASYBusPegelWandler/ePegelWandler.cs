/*
 * Lists ePegelWandler values. The negative members come first, and the non-negative ones are not
 * in numeric order (7 follows 62). The list ends at 255.
 */
namespace ManagedEASYBus.EASYBusPegelWandler
{
    public enum ePegelWandler
    {
        NichtUnterstuetzt = -101,
        KonnteNichtErmitteltWerden = -99,
        NichtGewaehlt = -1,
        EB2000 = 0,
        EB3000 = 1,
        EBW1264240 = 6,
        EBW3 = 61,
        GDUSB = 62,
        EBW64E = 7,
        GRS3000310031053110 = 8,
        USB3100 = 81,
        USB3100FT = 82,
        USB5100 = 83,
        USB100 = 9,
        USB100SL = 91,
        UnbekannterPegelwander = 255
    }
}
