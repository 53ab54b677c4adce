using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Evrefen.App;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.IoC;
using Evrefen.iDeviceManager.Models;
using Evrefen.iDeviceManager.MVVM;
using Evrefen.iDeviceManager.Net;
using Unity;

namespace Evrefen.iDeviceManager.ViewModels
{
    /// <summary>
    /// The upload page: files and folders dropped on the page are listed (photos, videos and contacts, as the
    /// upload page settings choose) and sent to the paired iManager app on the device through FileTransfer.
    /// </summary>
    public sealed class UploadViewModel : ViewModelBase, IFileDragDropTarget
    {
        private readonly IUnityContainer _container;
        private readonly FileTransfer _fileTransfer;
        private ICommand _startTransfer;

        public UploadViewModel(IUnityContainer container, FileTransfer fileTransfer, UploadPageSettings settings, ILogging logging)
            : base(logging)
        {
            _container = container;
            _fileTransfer = fileTransfer;
            Settings = settings;
            Files = new ObservableRangeCollection<ImageModel>();
        }

        public UploadPageSettings Settings { get; }

        public ObservableRangeCollection<ImageModel> Files { get; }

        public bool IsUploading
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// Sends the listed files to the app that shook hands last (as the contacts page does); without a paired
        /// app FileTransfer refuses and the error is logged.
        /// </summary>
        public ICommand StartTransfer => _startTransfer ?? (_startTransfer = new RelayCommand(async () =>
        {
            try
            {
                IsUploading = true;
                await _fileTransfer.SendFilesAsync(_container.Resolve<ShakeHandsEngine>().AppInfo, _container.Resolve<Version>(RegisteredNames.AppVersion), Files.Select(f => f.FilePath), null);
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
            finally
            {
                IsUploading = false;
            }
        }));

        public Task OnFileDrop(string[] filePaths)
        {
            var extensions = new List<string>();
            if (Settings.Photos) extensions.AddRange(SupportedFiles.ImageFormats);
            if (Settings.Videos) extensions.AddRange(SupportedFiles.VideoFormats);
            if (Settings.Contacts) extensions.AddRange(SupportedFiles.ContactsFormats);

            Files.AddRange(FileProcessingSelector.GetSupportedFiles(filePaths, extensions, Settings.IncludeSubDirectories)
                .Select(path => new ImageModel { Name = Path.GetFileName(path), FilePath = path }));
            return Task.CompletedTask;
        }

        protected override void OnLoaded()
        {
        }

        protected override void OnUnloaded()
        {
        }
    }
}
