/*
 * NichtVorhanden takes -1, so values run from -1 to 2, with Ausgeschaltet at 0.
 */
namespace ManagedEASYBus.GTL.RohrwandKorrektur
{
    public enum eRohrwandKorrektur
    {
        NichtVorhanden = -1,
        Ausgeschaltet = 0,
        OhneVerwendungVonWaermeleitPaste = 1,
        MitVerwendungVonWaermeleitPaste = 2
    }
}
