namespace Evrefen.MobileDevice.Backup
{
    /// <summary>
    /// Options for IPasswordService.ChangePasswordAsync, holding the current password and its
    /// replacement.
    /// </summary>
    public sealed class ChangePasswordOptions : DefaultOptions
    {
        public string OldPassword { get; set; }

        public string NewPassword { get; set; }
    }
}
