// ReSharper disable once CheckNamespace
namespace Evrefen.Contacts
{
    /// <summary>
    /// Labels
    /// </summary>
    /// <remarks>use these labels to set into a ContactData item the Label property when the ContactData item is for a phone number or an e-mail or both e-mail and easy mail</remarks>
    public enum LabelType : sbyte
    {
        /// <summary>
        /// Mobile phone.
        /// </summary>
        Mobile = 1,

        /// <summary>
        /// Mobile phone. (This is an option maybe to set here if the Mobile phone is a IPhone).
        /// </summary>
        iPhone = 2,

        /// <summary>
        /// Home phone or/and home e-mail.
        /// </summary>
        Home = 3,

        /// <summary>
        /// Work phone or/and work e-mail.
        /// </summary>
        Work = 4,

        /// <summary>
        /// Homepage
        /// </summary>
        Homepage = 5,

        /// <summary>
        /// Central office phone.
        /// </summary>
        CentralOffice = 6,

        /// <summary>
        /// Home fax.
        /// </summary>
        HomeFax = 7,

        /// <summary>
        /// Work fax.
        /// </summary>
        WorkFax = 8,

        /// <summary>
        /// Pager.
        /// </summary>
        Pager = 9,

        /// <summary>
        /// Other.
        /// </summary>
        Other = 10,

        /// <summary>
        /// Custom.
        /// </summary>
        Custom = 11,

        /// <summary>
        /// Mother.
        /// </summary>
        Mother = 12,

        /// <summary>
        /// Father.
        /// </summary>
        Father = 13,

        /// <summary>
        /// RadioPhone
        /// </summary>
        EX_RadioPhone = 14,

        // Names the per-source repositories (CSV, Google, Microsoft 365, Outlook) use.
        Main = 15,

        BackupMobile = 16,

        Company = 17,

        OtherAddress = 18,

        HomePage = Homepage,

        Page = Pager,

        /// <summary>
        /// Ringtone
        /// </summary>
        Ringtone = -1,

        /// <summary>
        /// SMS-Tone
        /// </summary>
        SMSTone = -2
    }
}
