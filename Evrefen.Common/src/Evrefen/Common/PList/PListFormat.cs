/*
 * Chooses the encoding; Binary is 0 and therefore the default value.
 */
namespace Evrefen.Common.PList
{
    public enum PListFormat
    {
        Binary,
        Xml
    }
}
