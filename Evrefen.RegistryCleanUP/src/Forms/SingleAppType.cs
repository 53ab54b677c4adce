/*
 * An int-backed enumeration whose four members take values 0 to 3 in declaration order.
 */
namespace Evrefen.RegistryCleanUP.Forms
{
    public enum SingleAppType
    {
        Cleaner,
        Defrag,
        Editor,
        Startup
    }
}
