/*
 * Upload job with its payload bytes attached after unpacking.
 */
namespace Evrefen.Web.Service.Contracts
{
    public class DownloadJob : UploadJob
    {
        public byte[] Blob { get; set; }
    }
}
