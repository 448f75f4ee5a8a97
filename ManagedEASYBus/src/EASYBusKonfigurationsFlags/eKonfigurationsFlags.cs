/*
 * Numbers the eKonfigurationsFlags members in bands: 0 to 4, 32 to 34, 47 to 52, 60 to 62, 70, and
 * 0x100 to 0x103, which is 256 to 259.
 */
namespace ManagedEASYBus.EASYBusKonfigurationsFlags
{
    public enum eKonfigurationsFlags
    {
        AlarmHalteFunktion = 0,
        AlarmFunktion = 1,
        MinMaxAlarm = 2,
        AlarmHupe = 3,
        AlarmAusgang = 4,
        AufMehresHoeheKorrigieren = 32,
        SpitzenWertDetektion = 33,
        SchnelleFilterFunktion = 34,
        AktivenLoggerMitTastaturStoppen = 47,
        AktivenLoggerStoppen = 48,
        RingSpeicher = 49,
        Logger = 50,
        ZyklischerLogger = 51,
        StromsparLogger = 52,
        ErweiterteGrenzen = 60,
        Fehler1AnzeigeDeaktivieren = 61,
        Fehler2AnzeigeDeaktivieren = 62,
        ZyklischerAnzeigeWechselAktiv = 70,
        /// <summary>
        /// From here on the values are above 255, so they no longer fit in one byte, unlike every
        /// member declared before.
        /// </summary>
        RepeaterFunktionDeaktiveren = 0x100,
        SensorBusZugriff = 0x101,
        TimeoutUeberwachungDeaktivieren = 0x102,
        VirtuelleKanalProgrammierungDeaktivieren = 0x103
    }
}
