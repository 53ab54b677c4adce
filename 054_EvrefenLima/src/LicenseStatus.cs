namespace Evrefen.Lima
{
    public enum LicenseStatus : byte
    {
        DemoOn = 0,
        DemoOut = 1,
        Quit = 2,
        Licensed = 3,
    };
}
