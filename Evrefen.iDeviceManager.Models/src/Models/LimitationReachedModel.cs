/*
 * A plain pair of transfer counts, with no change notification and mixed int and uint types.
 */
namespace Evrefen.iDeviceManager.Models
{
    public class LimitationReachedModel
    {
        public int TotalItemsToTransfer { get; set; }
        public uint TransferredItems { get; set; }
    }
}
