/*
 * Numbers eDownwardCounter from 0x00 to 0x02. Frequency has the same member names and values.
 */
namespace ManagedEASYBus.GIA20EB.Input.DownwardCounter
{
    public enum eDownwardCounter
    {
        TTL = 0x00,
        PNP = 0x01,
        NPN = 0x02
    }
}
