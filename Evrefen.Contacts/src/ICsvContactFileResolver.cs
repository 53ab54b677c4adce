/*
 * Sets and returns the file path used as the CSV contact source.
 */
namespace Evrefen.Contacts
{
    public interface ICsvContactFileResolver
    {
        void SetFilePath(string source);
        string GetFilePath();
    }
}
