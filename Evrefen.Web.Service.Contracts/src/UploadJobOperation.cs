/*
 * Operation applied to an uploaded item, stored in one byte.
 */
namespace Evrefen.Web.Service.Contracts
{
    public enum UploadJobOperation : byte
    {
        New = 0,
        Update = 1,
        Delete = 2
    }
}
