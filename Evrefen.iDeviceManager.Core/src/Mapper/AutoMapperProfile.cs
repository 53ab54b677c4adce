using System;
using Evrefen.App;
using Evrefen.App.Extensions;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Models;
using Evrefen.IO;
using Evrefen.Net;
using MobileDevice = Evrefen.MobileDevice;
using FileInfo = Evrefen.Net.FileInfo;
using DirectoryInfo = Evrefen.Net.DirectoryInfo;

namespace Evrefen.iDeviceManager.Mapper
{
    /// <summary>
    /// The maps the view models and pages ask the mapper (Evrefen.Core.IMapper) for: device files and folders,
    /// online storage files and folders, photos, recordings, ringtones, contacts and the rating.
    /// </summary>
    public sealed class AutoMapperProfile : Profile, IAutoMapperProfile
    {
        public AutoMapperProfile()
        {
            CreateMap<RatingModel, RatingRequest>();

            CreateMap<PhotoFileInfo, ImagePropertiesModel>();
            CreateMap<PhotoFileInfo, ImageModel>()
                .ForMember(d => d.FilePath, o => o.Ignore())
                .ForMember(d => d.SourcePath, o => o.MapFrom(s => s.GetAbsoluteFilePath()))
                .ForMember(d => d.FileSize, o => o.MapFrom(s => ((long)s.Length).ToFileSizeFormat(0)))
                .ForMember(d => d.CreateDateTime, o => o.MapFrom(s => s.CreateDate))
                .ForMember(d => d.CreateDateOnly, o => o.MapFrom(s => s.CreateDate.ToShortDateString()))
                .ForMember(d => d.HasCopied, o => o.MapFrom(s => s.CopiedDate != null))
                .ForMember(d => d.Properties, o => o.MapFrom(s => s));
            CreateMap<PhotoFileInfo, MobileDevice.FileInfo>();

            // FileInfoModel holds a WPF image (Icon): its maps are made only where WPF loads, so the container
            // is also made where it doesn't (Mono).
            if (Type.GetType("System.Windows.Media.Imaging.BitmapSource, PresentationCore, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") != null)
            {
                CreateMap<MobileDevice.FileInfo, FileInfoModel>();
                CreateMap<FileInfoModel, MobileDevice.FileInfo>();
            }

            CreateMap<DirectoryInfoModel, MobileDevice.DirectoryInfo>();
            CreateMap<MobileDevice.DirectoryInfo, DirectoryInfoModel>();
            // A voice memo lies in the device's /Recordings folder under the last part of its stored path; the file
            // name ("20150314 092653.m4a") tells when it was recorded.
            CreateMap<Recording, RecordingModel>()
                .ForMember(d => d.FileName, o => o.MapFrom(s => RecordingFileName(s)))
                .ForMember(d => d.Path, o => o.MapFrom(s => "/Recordings"))
                .ForMember(d => d.FilePath, o => o.MapFrom(s => "/Recordings/" + RecordingFileName(s)))
                .ForMember(d => d.DisplayName, o => o.MapFrom(s => s.Label))
                .ForMember(d => d.DurationTime, o => o.MapFrom(s => s.Duration ?? 0))
                .ForMember(d => d.Duration, o => o.MapFrom(s => TimeSpan.FromSeconds(s.Duration ?? 0).ToString("g")))
                .ForMember(d => d.CreateDateTime, o => o.MapFrom(s => RecordingDate(s)))
                .ForMember(d => d.CreateDate, o => o.MapFrom(s => RecordingDate(s).ToString("g")))
                .ForMember(d => d.IsPlaying, o => o.Ignore());
            CreateMap<RecordingModel, MobileDevice.FileInfo>()
                .ForMember(d => d.Name, o => o.MapFrom(s => s.FileName));
            // A ringtone lies in the device's ringtone folder under its file name; the list gives its length.
            CreateMap<Ringtone, ToneModel>()
                .ForMember(d => d.FilePath, o => o.MapFrom(s => s.FileInfo.GetAbsoluteFilePath()))
                .ForMember(d => d.DurationTime, o => o.MapFrom(s => s.Duration ?? TimeSpan.Zero))
                .ForMember(d => d.Duration, o => o.MapFrom(s => (s.Duration ?? TimeSpan.Zero).ToString("g")));
            // A contact read from a source (Microsoft 365, Outlook, Google, CSV) as the person the transfer to the
            // phone app writes; the ids of the source are no ids of the phone.
            CreateMap<Evrefen.Contacts.Person, Evrefen.Shared.Data.Person>()
                .ForMember(d => d.ID, o => o.Ignore());
            CreateMap<Evrefen.Contacts.Contact, Evrefen.Shared.Data.Contact>()
                .ForMember(d => d.PersonID, o => o.Ignore());
            CreateMap<Evrefen.Contacts.Address, Evrefen.Shared.Data.Address>();
            CreateMap<Evrefen.Contacts.Image, Evrefen.Shared.Data.Image>();

            CreateMap<MobileDevice.FileInfo, FileInfo>()
                .ForMember(d => d.CreateDate, o => o.MapFrom(s => (DateTimeOffset?)s.CreateDate))
                .ForMember(d => d.ModifiedDate, o => o.MapFrom(s => (DateTimeOffset?)s.ModifiedDate))
                .ForMember(d => d.IsImage, o => o.MapFrom(s => s.FileType == MobileDevice.UnifiedFileType.Image))
                .ForMember(d => d.IsVideo, o => o.MapFrom(s => s.FileType == MobileDevice.UnifiedFileType.Video))
                .ForMember(d => d.Content, o => o.Ignore());
            CreateMap<StorageFile, FileInfo>()
                .ForMember(d => d.Content, o => o.Ignore());
            CreateMap<DirectoryInfo, DirectoryInfoModel>();
            CreateMap<DirectoryInfoModel, DirectoryInfo>()
                .ForMember(d => d.CreateDate, o => o.MapFrom(s => ToDateTimeOffset(s.CreateDate)))
                .ForMember(d => d.ModifiedDate, o => o.MapFrom(s => ToDateTimeOffset(s.ModifiedDate)));
        }

        private static string RecordingFileName(Recording recording)
        {
            return recording.Path?.Substring(recording.Path.LastIndexOf('/') + 1);
        }

        private static DateTime RecordingDate(Recording recording)
        {
            DateTime.TryParseExact(System.IO.Path.GetFileNameWithoutExtension(RecordingFileName(recording)), "yyyyMMdd HHmmss",
                System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var date);
            return date;
        }

        private static DateTimeOffset? ToDateTimeOffset(string value)
        {
            return DateTimeOffset.TryParse(value, out var result) ? result : (DateTimeOffset?)null;
        }
    }
}
