/*
 * Content encoding kinds; named text encodings carry their Windows code page numbers.
 */
namespace Evrefen.MobileDevice
{
    internal enum ContentEncoding
    {
        Base64 = 0,
        QuotedPrintable = 28591,
        UTF7 = 65000,
        UTF8 = 65001,
        Windows1252 = 1252,
        Binary = 99999
    }
}
