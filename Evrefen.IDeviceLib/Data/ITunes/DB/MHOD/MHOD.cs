/*
 * Two int-backed enums: menu index kinds numbered 3, 4, 5 and 7, and string encodings numbered 0
 * to 2.
 */
namespace Evrefen.IDeviceLib.Data.ITunes.DB.MHOD
{
    enum MenuIndexType : int
    {
        Title = 3,

        Album_Track_Title = 4,

        Artist_Album_Track_Title = 5,

        Genre_Artist_Album_Track_Title = 7
    }

    enum StringEncodingType : int
    {
        Ascii = 0,

        UTF8 = 1,

        Unicode = 2
    }
}
