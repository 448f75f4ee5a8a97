/*
 * Resistor input choices: two Pt100 variants and Pt1000, valued 0 to 2.
 */
namespace ManagedEASYBus.GIA20EB.Input.Resistor
{
    public enum eResistor
    {
        Pt100MediumResolution = 0,
        Pt100 = 1,
        Pt1000 = 2
    }
}
