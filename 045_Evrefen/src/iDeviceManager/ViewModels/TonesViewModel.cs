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
    /// The tones page: the selected device's ringtones. The device's ringtone list is downloaded into the local
    /// copy the container registers under RegisteredNames.MobileRingtonesDatabaseFile, which the ringtone repository
    /// reads.
    /// </summary>
    public sealed class TonesViewModel : ViewModelBase
    {
        private readonly IUnityContainer _container;
        private readonly IMapper _autoMapper;

        public TonesViewModel(IUnityContainer container, IMapper autoMapper, IMessagingService messagingService, ILogging logging)
            : base(logging)
        {
            _container = container;
            _autoMapper = autoMapper;
            Tones = new ObservableRangeCollection<ToneModel>();
            ToneEdit = new ToneEditModel();
            // A newly selected device replaces the list.
            messagingService.Subscribe<DeviceInfo>(this, async notification =>
            {
                if (notification.Notification == Notification.DeviceSelected)
                {
                    await LoadAsync();
                }
            });
        }

        public ObservableRangeCollection<ToneModel> Tones { get; }

        /// <summary>
        /// The tone editor's model (TonesPage's ToneEditor).
        /// </summary>
        public ToneEditModel ToneEdit { get; }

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
                var databaseFile = _container.Resolve<DatabaseFile>(RegisteredNames.MobileRingtonesDatabaseFile);
                databaseFile.FilePath = await _container.Resolve<IDatabaseTransferFactory>().Create(DatabaseName.Ringtones)
                    .DownloadAsync(device, databaseFile.Path, CancellationToken.None);

                var ringtones = await _container.Resolve<IMobileRingtoneRepository>().LoadAsync(CancellationToken.None);
                var models = ringtones.Select(r => _autoMapper.Map<Ringtone, ToneModel>(r)).ToList();
                UpdateUi(() =>
                {
                    Tones.Clear();
                    Tones.AddRange(models);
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
