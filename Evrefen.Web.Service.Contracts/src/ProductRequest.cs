/*
 * Product and machine details sent with a caller's token, language and authorization token, which
 * it inherits from RegisterDataBaseRequestV3.
 */
namespace Evrefen.Web.Service.Contracts
{
    public class ProductRequest : RegisterDataBaseRequestV3
    {
        public int ProductId { get; set; }
        public string ApplicationName { get; set; }
        public string AppVersion { get; set; }
        public string WindowsFullName { get; set; }
        public bool Is64Bit { get; set; }
        public string UserName { get; set; }

        /// <summary>
        /// Joins the fields with semicolons, with null strings turning into empty parts and Is64Bit
        /// written as True or False. AuthorizationToken is left out. Example: "5;App;1.0;Win
        /// 10;True;anna;tok;en".
        /// </summary>
        public override string ToString()
        {
            return
                $"{ProductId};{ApplicationName};{AppVersion};{WindowsFullName};{Is64Bit};{UserName};{CallerToken};{LanguageISOa2}";
        }
    }
}
