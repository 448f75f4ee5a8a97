/*
 * A two-valued choice: Unter4mA is 0 and Ueber22mA is 1.
 */
namespace ManagedEASYBus.GTL.VorzugsLage
{
    public enum eVorzugsLage
    {
        Unter4mA = 0,
        Ueber22mA = 1
    }
}
