namespace Evrefen.IDeviceLib.Data
{
    /// <summary>
    /// UTF7, UTF8 and Windows1252 equal their code page numbers. Base64 and Binary are not code
    /// pages.
    /// </summary>
    public enum ContentEncoding
    {
        Base64 = 0,
        QuotedPrintable = 28591,
        UTF7 = 65000,
        UTF1 = UTF7,
        UTF8 = 65001,
        Windows1252 = 1252,
        Binary = 99999,
        QPrintable = QuotedPrintable,
        Plain = 20127,
        None = -1,
        Undefined = -2
    }
}
