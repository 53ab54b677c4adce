/*
 * Names three compression values; several spellings share each number.
 */
namespace Evrefen.Util.HttpCompress
{
    public enum CompressionType
    {
        none = 0,
        None = 0, 
        GZipLegacy = 1,
        GZip = 1,
        GZipAlias = 1,
        deflate = 2,
        Deflate = 2
    }
}
