namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Interface Serialize
    /// </summary>
    public interface ISerialize
    {

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        void Serialize();

    }
}
