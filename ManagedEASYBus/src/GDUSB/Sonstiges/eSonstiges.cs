/*
 * Holds eSonstiges constants of very different sizes. The four GDBUSB members run one apart, from
 * 0x5F5E110 (100000016) to 0x5F5E113 (100000019).
 */
namespace ManagedEASYBus.GDUSB.Sonstiges
{
    public enum eSonstiges
    {
        FE16BITAUFZEICHNUNGENDE = 0x7FF3,
        KENNUNGDATENAUSGABESTARTEN = 0x01,


        GDBUSBStoppBedingungErreicht = 0x5F5E110,
        GDBUSBAufzeichnungStart = 0x5F5E111,
        GDBUSBNeueWerteSerie = 0x5F5E112,
        GDBUSBAufzeichnungStopp = 0x5F5E113
    }
}
