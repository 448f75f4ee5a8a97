/*
 * Filter setting: 0 for Augeschaltet, then FilterStufe1 to FilterStufe3 as 1 to 3.
 */
namespace ManagedEASYBus.GTL.FilterStufen
{
    public enum eFilterStufen
    {
        Augeschaltet = 0,
        FilterStufe1 = 1,
        FilterStufe2 = 2,
        FilterStufe3 = 3
    }
}
