/*
 * From4to20mA is 0x00, which is also the value an unset eCurrent variable holds by default.
 */
namespace ManagedEASYBus.GIA20EB.Input.Current
{
    public enum eCurrent
    {
        From4to20mA = 0x00,
        From0to20mA = 0x01
    }
}
