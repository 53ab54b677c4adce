/*
 * Internal contract with a single parameterless Serialize method returning nothing.
 */
namespace Evrefen.IDeviceLib.Data
{
    interface ISerialize
    {
        void Serialize();
    }
}
