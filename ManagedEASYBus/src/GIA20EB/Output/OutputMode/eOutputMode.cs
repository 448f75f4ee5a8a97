/*
 * Output modes NPN, PNP and push-pull, valued 0 to 2.
 */
namespace ManagedEASYBus.GIA20EB.Output.OutputMode
{
    public enum eOutputMode
    {
        NPN = 0,
        PNP = 1,
        PushPull = 2
    }
}
