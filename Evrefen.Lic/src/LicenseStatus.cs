namespace Evrefen.Lic
{
    public enum LicenseStatus
    {
        Unkwown = 0,
        Valid = 1,
        InValid = 2,

        // Names the callers of other program versions use for a valid key.
        Confirmed = Valid,
        Licensed = Valid,
        ProLicense = Valid
    }
}
