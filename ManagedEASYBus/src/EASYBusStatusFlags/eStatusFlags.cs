/*
 * Every eStatusFlags member except KeinStatus (0) has its own single bit. Members can therefore be
 * combined with bitwise OR, for example MaxAlarm | SensorFehler gives 0x401.
 */
namespace ManagedEASYBus.EASYBusStatusFlags
{
    public enum eStatusFlags
    {
        KeinStatus = 0,
        MaxAlarm = 1,
        MinAlarm = 2,
        DarstellbarerBereichUeberschritten = 4,
        DarstellbarerBereichUnterschritten = 8,
        MessBereichUeberschritten = 0x100,
        MessBereichUnterschritten = 0x200,
        SensorFehler = 0x400,
        SystemFehler = 0x1000,
        BerechnungNichtMoeglich  = 0x2000,
        BatterieSchwach = 0x8000
    }
}
