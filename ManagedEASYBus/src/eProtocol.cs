/*
 * eProtocol has the values 0 and 10. Its default value, 0, is StandardProtocol.
 */
namespace ManagedEASYBus
{
    public enum eProtocol
    {
        StandardProtocol = 0,
        GALRERIOExtendedProtocol = 10,
    }
}
