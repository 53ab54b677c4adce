/*
 * Contract for objects registered under names, read back by GetInstance or the indexer, with
 * Reset.
 */
namespace System.Windows.Locator
{
    public interface ILocator
    {
        void Register(string strName, object objValue);

        void Reset();

        object GetInstance(string strName);

        object this[string strName] { get; }
    }
}
