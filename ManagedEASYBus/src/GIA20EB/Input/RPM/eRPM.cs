/*
 * Lists the TTL, PNP and NPN input kinds for RPM inputs, valued 0 to 2.
 */
namespace ManagedEASYBus.GIA20EB.Input.RPM
{
    public enum eRPM
    {
        TTL = 0,
        PNP = 1,
        NPN = 2
    }
}
