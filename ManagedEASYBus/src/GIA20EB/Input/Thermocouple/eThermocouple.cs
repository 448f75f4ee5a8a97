/*
 * Thermocouple types K, S, N, J and T, valued 0 to 4.
 */
namespace ManagedEASYBus.GIA20EB.Input.Thermocouple
{
    public enum eThermocouple
    {
        TypeK = 0,
        TypeS = 1,
        TypeN = 2,
        TypeJ = 3,
        TypeT = 4
    }
}
