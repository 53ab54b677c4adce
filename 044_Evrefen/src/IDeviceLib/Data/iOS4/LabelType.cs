namespace Evrefen.IDeviceLib.Data.iOS4
{
    /// <summary>
    /// sbyte so that Ringtone and SMSTone can be -1 and -2. Value 0 has no name.
    /// </summary>
    public enum LabelType : sbyte
    {
        Mobile = 1,

        iPhone = 2,

        Home = 3,

        Work = 4,

        Homepage = 5,

        CentralOffice = 6,

        HomeFax = 7,

        WorkFax = 8,

        Pager = 9,

        Other = 10,

        Custom = 11,

        Mother = 12,

        Father = 13,

        EX_RadioPhone = 14,

        Ringtone = -1,

        SMSTone = -2    
    }
}
