/*
 * Repeats eDownwardCounter's member names and values, 0x00 to 0x02, as a separate type.
 */
namespace ManagedEASYBus.GIA20EB.Input.Frequency
{
    public enum Frequency
    {
        TTL = 0x00, 
        PNP = 0x01,
        NPN = 0x02
    }
}
