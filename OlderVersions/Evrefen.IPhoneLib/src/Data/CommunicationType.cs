namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Stored as a byte; each kind has a value of its own.
    /// </summary>
    public enum CommunicationType : byte
    {
        Other = 0,
        Private_Mobile = 2,
        Private_Telephone_1 = 3,
        Private_Telefax_1 = 4,
        Private_Telephone_2 = 5,
        Private_Telefax_2 = 6,
        Private_Email = 22,
        Company_Telephone_1 = 23,
        Company_Telefax_1 = 24,
        Company_Telephone_2 = 25,
        Company_Telefax_2 = 7,
        Company_Mobile = 8,
        Company_Email = 9,
        Website = 10,
        Website_Private = 11,
        Website_Company = 12,
        System_iTunes = 13,
        IPhone = 14,
        Pager = 15,
        CentralOffice = 16
    }
}
