/*
 * Contract for packing a job with data, and for unpacking it again.
 */
namespace Evrefen.Web.Service.Contracts
{
    public interface IUploadStreamBuilder
    {
        byte[] BuildToUpload(UploadJob job, byte[] dataBlob);

        DownloadJob BuildFromUpload(byte[] bytesFromDownload);
    }
}
