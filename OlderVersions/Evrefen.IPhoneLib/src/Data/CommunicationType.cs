namespace Evrefen.IPhoneLib.Data
{
    /// <summary>
    /// Stored as a byte; values 3 to 6 each carry two names, so converting a value to text yields
    /// only one.
    /// </summary>
    public enum CommunicationType : byte
    {
        Other = 0,
        Private_Mobile = 2,
        Private_Telephone_1 = 3,
        Private_Telefax_1 = 4,
        Private_Telephone_2 = 5,
        Private_Telefax_2 = 6,
        Private_Email = 3,
        Company_Telephone_1 = 4,
        Company_Telefax_1 = 5,
        Company_Telephone_2 = 6,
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
