/*
 * Authorization result that counts as successful only when there is no error reason and a token
 * came back.
 */
namespace Evrefen.Web.Service.Contracts
{
    public class AuthorizationResponse : SimpleResponse
    {
        public string AuthorizationToken { get; set; }
        public ErrorType? ErrorType { get; set; }
        public override bool Success => base.Success && !string.IsNullOrEmpty(AuthorizationToken);
    }
}
