/*
 * Caller token, language and authorization token; ProductRequest builds on this class.
 */
namespace Evrefen.Web.Service.Contracts
{
    public class RegisterDataBaseRequestV3
    {
        public string CallerToken { get; set; }
        public string LanguageISOa2 { get; set; }
        public string AuthorizationToken { get; set; }
    }
}
