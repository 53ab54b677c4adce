/*
 * Upload result; success comes only from ErrorReason being empty.
 */
namespace Evrefen.Web.Service.Contracts
{
    public class UploadFileResponse : SimpleResponse
    {
    }
}
