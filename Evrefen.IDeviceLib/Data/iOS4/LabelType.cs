namespace Evrefen.IDeviceLib.Data.iOS4
{
    /// <summary>
    /// sbyte so that Ringtone and SMSTone can be -1 and -2. Value 0 has no name.
    /// </summary>
    public enum LabelType : sbyte
    {
        /// <summary>
        /// Names the callers use for the home and work labels of an address. They stand before
        /// Home and Work so that ToString, which the label texts are made from, keeps giving
        /// "Home" and "Work" (with equal values the runtime picks the later of the two names).
        /// </summary>
        universaladdresslabel_home = Home,

        universaladdresslabel_work = Work,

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
