/*
 * Lists the TTL, PNP and NPN input kinds for upward counters, valued 0 to 2.
 */
namespace ManagedEASYBus.GIA20EB.Input.UpwardCounter
{
    public enum eUpwardCounter
    {
        TTL = 0,
        PNP = 1,
        NPN = 2
    }
}
