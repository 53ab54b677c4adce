/*
 * Labels for addresses and contact entries; the converter stores each label's member name as text,
 * so renaming a member changes stored labels.
 */
namespace Evrefen.Contact.Converter
{
    internal enum LabelType : sbyte
    {
        Mobile = 0x01,
        iPhone = 0x2,
        Home = 0x03,
        Work = 0x04,
        Homepage = 0x05,
        CentralOffice = 0x06,
        HomeFax = 0x07,
        WorkFax = 0x08,
        Pager = 0x09,
        Other = 0x0A,
        Custom = 0x0B,
        Mother = 0x0C,
        Father = 0x0D,
        EX_RadioPhone = 0x0E,
        Ringtone = -0x01,
        SMSTone = -0x02
    }
}
