/*
 * AutoMapper profile that maps in both directions between DownloadJob and UploadJob.
 */
using AutoMapper;

namespace Evrefen.Web.Service.Contracts.Mapper
{
    public class AutoMapperConfig : Profile
    {
        [System.Obsolete]
        public AutoMapperConfig()
        {
            CreateMap<DownloadJob, UploadJob>();
            CreateMap<UploadJob, DownloadJob>();
        }
    }
}
