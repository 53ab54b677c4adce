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
    }
}
