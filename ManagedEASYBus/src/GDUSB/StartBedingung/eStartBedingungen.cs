/*
 * PRETRIGGERBITS (0xFF00), STARTBEDINGUNGBITS (0xF0) and TRIGGERSIGNALBITS (0x0F) are masks over
 * separate bit ranges. The remaining members are values inside the 0xF0 range.
 */
namespace ManagedEASYBus.GDUSB.StartBedingung
{
    public enum eStartBedingungen
    {
        PRETRIGGERBITS = 0xFF00,
        STARTBEDINGUNGBITS = 0xF0,
        TRIGGERSIGNALBITS = 0x0F,
        SOFORT = 0x00,
        T1UEBERSCHRITTEN = 0x10,
        T2UNTERSCHRITTEN = 0x20,
        /// <summary>
        /// 0x30 is T1UEBERSCHRITTEN | T2UNTERSCHRITTEN (0x10 | 0x20).
        /// </summary>
        T1UEBERSCHRITTENODERT2UNTERSCHRITTEN = 0x30,
        ZWISCHENT1UNDT2 = 0x40
    }
}
