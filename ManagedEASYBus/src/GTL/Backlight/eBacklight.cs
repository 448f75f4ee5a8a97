/*
 * Backlight states: NichtVorhanden takes -1, and the other two states take 0 and 1.
 */
namespace ManagedEASYBus.GTL.Backlight
{
    public enum eBacklight
    {
        NichtVorhanden = -1,
        Augeschaltet = 0,
        Eingeschaltet = 1
    }
}
