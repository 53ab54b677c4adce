namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// The enum is byte-backed. Other (0) is the default, and 1 has no name. Each kind has a number
    /// of its own; only Email is a second name, of Private_Email.
    /// </summary>
    public enum CommunicationType : byte
    {
        /// <summary>
        /// Unknown communication type. 
        /// </summary>
        Other = 0,

        /// <summary>
        /// Private mobile telephone. 
        /// </summary>
        Private_Mobile = 2,

        /// <summary>
        /// Private telephone.
        /// </summary>
        Private_Telephone_1 = 3,

        /// <summary>
        /// Private fax-number.
        /// </summary>
        Private_Telefax_1 = 4,

        /// <summary>
        /// Private telephone.
        /// </summary>
        Private_Telephone_2 = 5,

        /// <summary>
        /// Private fax-number.
        /// </summary>
        Private_Telefax_2 = 6,

        /// <summary>
        /// Private e-mail address.
        /// </summary>
        Private_Email = 22,

        /// <summary>
        /// Company telephone.
        /// </summary>
        Company_Telephone_1 = 23,

        /// <summary>
        /// Company fax-number.
        /// </summary>
        Company_Telefax_1 = 24,

        /// <summary>
        /// Company telephone.
        /// </summary>
        Company_Telephone_2 = 25,

        /// <summary>
        /// Company fax-number.
        /// </summary>
        Company_Telefax_2 = 7,

        /// <summary>
        /// Company mobile telephone.
        /// </summary>
        Company_Mobile = 8,

        /// <summary>
        /// Company e-mail address.
        /// </summary>
        Company_Email = 9,

        /// <summary>
        /// Website.
        /// </summary>
        Website = 10,

        /// <summary>
        /// Private website.
        /// </summary>
        Website_Private = 11,

        /// <summary>
        /// Company website.
        /// </summary>
        Website_Company = 12,

        /// <summary>
        /// Unknown.
        /// </summary>
        System_iTunes = 13,

        /// <summary>
        /// Unknown.
        /// </summary>
        IPhone = 14,

        /// <summary>
        /// Pager.
        /// </summary>
        Pager = 15,

        /// <summary>
        /// Central office.
        /// </summary>
        CentralOffice = 16,
        Email = Private_Email,
        Facebook = 17,
        GoogleMail = 18,
        Skype = 19,
        Twitter = 20,
        iMessage = 21
    }
}
