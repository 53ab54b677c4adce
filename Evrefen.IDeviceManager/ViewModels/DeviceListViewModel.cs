using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evrefen.App;
using Evrefen.App.Messaging;
using Evrefen.Diagnostics;
using Evrefen.MobileDevice;
using Unity;
using IMapper = Evrefen.Core.IMapper;

namespace Evrefen.iDeviceManager.ViewModels
{
    /// <summary>
    /// A page that lists what it reads from the selected device (the recordings and tones pages): the list is read
    /// when the page opens and again when another device is selected.
    /// </summary>
    public abstract class DeviceListViewModel<TModel> : ViewModelBase
    {
        protected readonly IUnityContainer _container;
        protected readonly IMapper _autoMapper;

        protected DeviceListViewModel(IUnityContainer container, IMapper autoMapper, IMessagingService messagingService, ILogging logging)
            : base(logging)
        {
            _container = container;
            _autoMapper = autoMapper;
            Items = new ObservableRangeCollection<TModel>();
            // A newly selected device replaces the list.
            messagingService.Subscribe<DeviceInfo>(this, async notification =>
            {
                if (notification.Notification == Notification.DeviceSelected)
                {
                    await LoadAsync();
                }
            });
        }

        protected ObservableRangeCollection<TModel> Items { get; }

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

        /// <summary>
        /// The page's rows, read from the device.
        /// </summary>
        protected abstract Task<List<TModel>> ReadAsync(DeviceInfo device);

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
                var models = await ReadAsync(device);
                UpdateUi(() =>
                {
                    Items.Clear();
                    Items.AddRange(models);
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
