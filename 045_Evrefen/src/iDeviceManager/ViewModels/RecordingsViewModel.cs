using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evrefen.App;
using Evrefen.App.Messaging;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Data;
using Evrefen.iDeviceManager.Data.Access;
using Evrefen.iDeviceManager.IoC;
using Evrefen.iDeviceManager.Models;
using Evrefen.MobileDevice;
using Unity;
using IMapper = Evrefen.Core.IMapper;

namespace Evrefen.iDeviceManager.ViewModels
{
    /// <summary>
    /// The recordings page: the selected device's voice memos. Both recordings databases are
    /// downloaded from the device and registered under the names the recording facade's contexts
    /// are resolved with, as the photo provider does with the photo database.
    /// </summary>
    public sealed class RecordingsViewModel : ViewModelBase
    {
        private readonly IUnityContainer _container;
        private readonly IMapper _autoMapper;

        public RecordingsViewModel(IUnityContainer container, IMapper autoMapper, IMessagingService messagingService, ILogging logging)
            : base(logging)
        {
            _container = container;
            _autoMapper = autoMapper;
            Recordings = new ObservableRangeCollection<RecordingModel>();
            // A newly selected device replaces the list.
            messagingService.Subscribe<DeviceInfo>(this, async notification =>
            {
                if (notification.Notification == Notification.DeviceSelected)
                {
                    await LoadAsync();
                }
            });
        }

        public ObservableRangeCollection<RecordingModel> Recordings { get; }

        public bool IsLoading
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        protected override async void OnLoaded()
        {
            await LoadAsync();
        }

        protected override void OnUnloaded()
        {
        }

        private async Task LoadAsync()
        {
            var device = _container.IsRegistered<DeviceInfo>() ? _container.Resolve<DeviceInfo>() : null;
            if (device == null || IsLoading)
            {
                return;
            }

            IsLoading = true;
            try
            {
                var databaseFactory = _container.Resolve<IMobileDeviceDatabaseFactory>();
                _container.RegisterInstance(RegisteredNames.MobileRecordingsSqliteDatabaseFile,
                    await databaseFactory.CreateAsync(device, MobileDeviceDatabaseName.Recordings, CancellationToken.None));
                _container.RegisterInstance(RegisteredNames.MobileCloudRecordingsSqliteDatabaseFile,
                    await databaseFactory.CreateAsync(device, MobileDeviceDatabaseName.CloudRecordings, CancellationToken.None));

                var recordings = await _container.Resolve<IMobileRecordingFacade>().LoadAsync(CancellationToken.None);
                var models = recordings.Select(r => _autoMapper.Map<Recording, RecordingModel>(r)).ToList();
                UpdateUi(() =>
                {
                    Recordings.Clear();
                    Recordings.AddRange(models);
                });
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
