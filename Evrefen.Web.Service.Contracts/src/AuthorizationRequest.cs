/*
 * Request that a caller sends to get authorized for a product in a given language.
 */
namespace Evrefen.Web.Service.Contracts
{
    public class AuthorizationRequest
    {
        public string CallerToken { get; set; }

        public byte ProductId { get; set; }

        public string ProductName { get; set; }

        public string LanguageISOa2 { get; set; }
    }
}
