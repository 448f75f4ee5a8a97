/*
 * Voltage input ranges from 10 V down to 50 mV, valued 0 to 3.
 */
namespace ManagedEASYBus.GIA20EB.Input.Voltage
{
    public enum eVoltage
    {
        From0to10V = 0,
        From0to2V = 1,
        From0to1V = 2,
        From0to50mV = 3
    }
}
