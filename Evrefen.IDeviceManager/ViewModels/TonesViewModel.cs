using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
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
    public sealed class TonesViewModel : DeviceListViewModel<ToneModel>
    {
        public TonesViewModel(IUnityContainer container, IMapper autoMapper, IMessagingService messagingService, ILogging logging)
            : base(container, autoMapper, messagingService, logging)
        {
            ToneEdit = new ToneEditModel();
        }

        public Evrefen.App.ObservableRangeCollection<ToneModel> Tones => Items;

        /// <summary>
        /// The tone editor's model (TonesPage's ToneEditor).
        /// </summary>
        public ToneEditModel ToneEdit { get; }

        protected override async Task<List<ToneModel>> ReadAsync(DeviceInfo device)
        {
            var databaseFile = _container.Resolve<DatabaseFile>(RegisteredNames.MobileRingtonesDatabaseFile);
            databaseFile.FilePath = await _container.Resolve<IDatabaseTransferFactory>().Create(DatabaseName.Ringtones)
                .DownloadAsync(device, databaseFile.Path, CancellationToken.None);

            var ringtones = await _container.Resolve<IMobileRingtoneRepository>().LoadAsync(CancellationToken.None);
            return ringtones.Select(r => _autoMapper.Map<Ringtone, ToneModel>(r)).ToList();
        }
    }
}
