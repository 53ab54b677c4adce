/*
 * Byte values for access rights. After the three explicit members, the implicit ones count on from
 * 3 to 8. The next run jumps to 16 through 20, and NULL_ENUM_VALUE at 40 sits outside both runs.
 */
namespace Evrefen.Common.WMI
{
    public enum AccessMaskValues : byte
    {
        FILE_READ_DATA_Datei_oder_FILE_LIST_DIRECTORY_Verzeichnis_ = 0,
        FILE_WRITE_DATA_Datei_oder_FILE_ADD_FILE_Verzeichnis_ = 1,
        FILE_APPEND_DATA_Datei_oder_FILE_ADD_SUBDIRECTORY_Verzeichnis_ = 2,
        FILE_READ_EA,
        FILE_WRITE_EA,
        FILE_EXECUTE_Datei_oder_FILE_TRAVERSE_Verzeichnis_,
        FILE_DELETE_CHILD_Verzeichnis_,
        FILE_READ_ATTRIBUTES,
        FILE_WRITE_ATTRIBUTES,
        LÖSCHEN = 16,
        READ_CONTROL = 17,
        WRITE_DAC = 18,
        WRITE_OWNER = 19,
        SYNCHRONISIEREN = 20,
        NULL_ENUM_VALUE = 40
    }
}
