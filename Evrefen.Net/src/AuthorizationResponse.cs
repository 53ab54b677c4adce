namespace Evrefen.Net
{
    /// <summary>
    /// Exposes the service contract type in the Evrefen.Net namespace without adding members.
    /// </summary>
    public class AuthorizationResponse : Evrefen.Web.Service.Contracts.AuthorizationResponse
    {
    }
}
