/*
 * Kinds of data that an upload job can carry.
 */
namespace Evrefen.Web.Service.Contracts
{
    public enum UploadJobType
    {
        Photo,
        Person,
        SMS,
        Calendar,
        Video,
        Note
    }
}
