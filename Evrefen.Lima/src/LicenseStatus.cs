namespace Evrefen.Lima
{
    public enum LicenseStatus : byte
    {
        DemoOn = 0,
        DemoOut = 1,
        Quit = 2,
        Licensed = 3,
        // Names of the same states that the programs' callers use.
        ValidExam = DemoOn,
        Unlicensed = DemoOut,
        DemoDays = Quit,
        Registered = Licensed,
        Full = Licensed,
        LicensedFull = Licensed,
        Signed = Licensed,
        // Tampering states this checker does not detect; it never returns them.
        UnauthorizedChange = 4,
        LicenseManipulated = 5,
    };
}
