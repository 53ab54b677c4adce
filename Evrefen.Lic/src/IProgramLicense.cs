namespace Evrefen.Lic
{
    public interface IProgramLicense
    {
        LicenseStatus LicenseStatus { get; }

        string LicenseKey { get; }

        /// <summary>
        /// Returns true only when the given key leaves the program licensed.
        /// </summary>
        bool Validate(string licenseKey);

        void SaveInformation();

        void DeleteInformation();
    }
}
