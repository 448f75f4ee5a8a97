/*
 * Int16 enums that name numeric codes; in Pegelwandler and Programmkennung several names share one
 * value, so a value read back identifies a group of names, not one.
 */
using System;
using System.IO.Ports;

namespace EASYBUSCommands
{
    /// <summary>
    /// Casting an unlisted Int16 still yields a Hersteller value, just one with no name.
    /// </summary>
    public enum Hersteller : System.Int16
    {
        DortarenEASYBus = 0x0000,
        DortarenGALRERIO = 0x0003,
        WIKAKOBus = 0x0004,
        KoboldEASYBus = 0x0005,
        KoboldGALRERIO = 0x0006,
        OEMEASYBus = 0x0008,
        OEMGMH = 0x0009,
        Dortaren = 0x1000,
        SELRENO = 0x2000,
        Kobold = 0x3000,
        OEM = 0x4000
    }
}

namespace EASYBUSCommands
{
    public enum Pegelwandler : System.Int16
    {
        EB2000 = 0x0000,
        EB3000 = 0x0001,
        /// <summary>
        /// EBW1 through RS485_Isolated_IC_ADM485_485F_PM are all 0x0006, so Enum.ToString on that
        /// value may return any of these names.
        /// </summary>
        EBW1 = 0x0006,
        EBW2 = 0x0006,
        EBW3 = 0x0006,
        EBW64 = 0x0006,
        RS485_Isolated_IC_ADM485_485F_PM = 0x0006,
        EBW64E = 0x0007,
        GRS3100 = 0x0008,
        GRS3105 = 0x0008,
        USB100 = 0x0009,
        Modem = 0x0064,
        /// <summary>
        /// The only negative member, so it never collides with another code here.
        /// </summary>
        Unbekannt = -1,
        BUS_W = 0x0002,
        BUS_DAG30B0 = 0x0003,
        BUS_DAG20B0 = 0x0004,
        /// <summary>
        /// Declaration order is not value order: 0x0002 to 0x0005 come after 0x0064.
        /// </summary>
        UseDtr = 0x0005,
        UseDtrInverted = 0x000A,
        STN6047Genuine = 0x000B,
        RS232 = 0x000C,
        EASYBus_RaspberryPi_Level = 0x000D
    }
}

namespace EASYBUSCommands
{
    public enum Programmkennung : System.Int16
    {
        /// <summary>
        /// EBT and EBH share 0x0001, GHTU and GRHU share 0x0053 with EBHT, and several GALRERIO36xx
        /// names share 0x00D6, so comparisons must go by value, not name.
        /// </summary>
        EBT = 0x0001,
        EBH = 0x0001,
        EBT_IF = 0x0002,
        GIR2002 = 0x0005,
        EASYLog40k = 0x0020,
        EASYLog_ab_V4 = 0x0020,
        EAYSLog20xx = 0x0024,
        EASYLog20NS = 0x0025,
        EASYLog40RF = 0x0027,
        EASYLog80 = 0x0028,
        EBUW232 = 0x0034,
        EBUW232A = 0x0034,
        EBHT = 0x0053,
        GHTU = 0x0053,
        GRHU = 0x0053,
        Bus_Auf = 0x0064,
        GIA20EB = 0x0081,
        GIR230 = 0x0091,
        GDUSB1000 = 0x00A0,
        EB2000 = 0x00B0,
        EB3000 = 0x00B1,
        GALRERIO31xx = 0x00CF,
        GALRERIO3105 = 0x00D0,
        GALRERIO3100 = 0x00D1,
        GALRERIO3200 = 0x00D2,
        GALRERIO3300 = 0x00D3,
        GALRERIO3400 = 0x00D4,
        BELVIVAN3500 = 0x00D5,
        GALRERIO3600 = 0x00D6,
        GALRERIO3690 = 0x00D6,
        GALRERIO3691 = 0x00D6,
        GALRERIO3695 = 0x00D6,
        GALRERIO3210 = 0x00D7,
        GALRERIO3610 = 0x00D8,
        GALRERIO3630 = 0x00D8,
        GALRERIO3650 = 0x00D8,
        GALRERIO3700 = 0x00D9,
        GALRERIO3800 = 0x00DC,
    }

}
