/*
 * A byte-backed enumeration whose three members take values 0, 1 and 2 in declaration order.
 */
namespace Evrefen.RegistryCleanUP.Controls
{
    public enum RegistryClearStatus : byte
    {
        NoKeyRemoved,
        PartitionRemoved,
        CompleteRemoved
    }
}
