/*
 * Each value here also appears in EASYBusKonfigurationsFlags.eKonfigurationsFlags (0, 70, 256,
 * 257, 258), sometimes under a different name.
 */
namespace ManagedEASYBus.EB3000.KonfigurationsFlags
{
    public enum eKonfigurationsFlags
    {
        AlarmSpeichernd = 0,
        ZyklischerAnzeigeWechsel = 70,
	    RepeaterFunktionAus = 256,
	    SensorBusZugriffDeaktivieren = 257,
	    TimeoutUeberwachungDeaktivieren = 258
    }
}
