/*
 * Numbers the four eTransferAufrufe members one after another, from 0x00 to 0x03.
 */
namespace ManagedEASYBus.GDUSB.TransferAufrufe
{
    public enum eTransferAufrufe
    {
        StartdatumLesen = 0x00,
        MesswertLesen = 0x01,
        Messwert4Lesen = 0x02,
        Stoppen = 0x03
    }
}
