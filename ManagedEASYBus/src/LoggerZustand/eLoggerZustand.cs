/*
 * Logger states with explicit, non-consecutive values: no member takes 3 or 5.
 */
namespace ManagedEASYBus.LoggerZustand
{
    public enum eLoggerZustand
    {
        Gestoppt = 0,
        Gestartet = 1,
        StartWennKeinAlarmMehrAnliegt = 2,
        StartÜberExternesSignal = 4,
        DirektStarten = 6,
        Angehalten = 7
    }
}
