/*
 * Response base class that counts as successful when ErrorReason is null or empty.
 */
namespace Evrefen.Web.Service.Contracts
{
    public class SimpleResponse
    {
        public virtual bool Success => string.IsNullOrEmpty(ErrorReason);
        public string ErrorReason { get; set; }
    }
}
