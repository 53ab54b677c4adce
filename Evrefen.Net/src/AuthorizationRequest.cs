namespace Evrefen.Net
{
    /// <summary>
    /// The web service contract's authorization request, under the name callers of Evrefen.Net use.
    /// </summary>
    public class AuthorizationRequest : Evrefen.Web.Service.Contracts.AuthorizationRequest
    {
    }
}
