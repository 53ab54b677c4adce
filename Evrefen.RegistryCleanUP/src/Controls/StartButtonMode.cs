/*
 * A byte-backed enumeration whose five members take values 0 to 4 in declaration order.
 */
namespace Evrefen.RegistryCleanUP.Controls
{
    public enum StartButtonMode : byte
    {
        Analysis,
        AnalysisIsRunning,
        Cancelled,
        Clear,
        Cleared
    }
}
