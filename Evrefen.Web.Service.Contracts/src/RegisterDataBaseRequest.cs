/*
 * Application and machine details for registration. It has no base type and is not shared with
 * RegisterDataBaseRequestV3.
 */
namespace Evrefen.Web.Service.Contracts
{
    public class RegisterDataBaseRequest
    {
        public string ApplicationName { get; set; }
        public string AppVersion { get; set; }
        public string WindowsFullName { get; set; }
        public bool Is64Bit { get; set; }
        public string UserName { get; set; }
    }
}
