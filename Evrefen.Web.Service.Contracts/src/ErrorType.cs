namespace Evrefen.Web.Service.Contracts
{
    public enum ErrorType
    {
        /// <summary>
        /// Unknown is 0, the default for an unset value.
        /// </summary>
        Unknown,
        LicenseNotValid,
        UnknownEmail,
        ServerError,
        LicenseDisabled,
        AuthorizationFailed,
        AccessDenied,
        UnkownCallerToken,
        InvalidArgument,
        /// <summary>The licence key has run out (the name the iDevice Manager reads from the validation).</summary>
        licence_expired,
    }
}
