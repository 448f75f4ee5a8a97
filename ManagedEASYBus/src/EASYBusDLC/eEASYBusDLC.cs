/*
 * Gives eEASYBusDLC members the values 0x00 to 0x03, which fit in two bits.
 * UngueltigeNachrichtenLaenge uses -1, outside that range.
 */
namespace ManagedEASYBus.EASYBusDLC
{
    public enum eEASYBusDLC
    {
        VariableNachricht = 0x03,
        NeunByteNachricht = 0x02,
        SechsByteNachricht = 0x01,
        DreiByteNachricht = 0x00,
        UngueltigeNachrichtenLaenge = -1
    }
}
