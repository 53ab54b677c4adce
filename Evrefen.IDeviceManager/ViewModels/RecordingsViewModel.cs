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
    /// The recordings page: the selected device's voice memos. Both recordings databases are
    /// downloaded from the device and registered under the names the recording facade's contexts
    /// are resolved with, as the photo provider does with the photo database.
    /// </summary>
    public sealed class RecordingsViewModel : DeviceListViewModel<RecordingModel>
    {
        public RecordingsViewModel(IUnityContainer container, IMapper autoMapper, IMessagingService messagingService, ILogging logging)
            : base(container, autoMapper, messagingService, logging)
        {
        }

        public Evrefen.App.ObservableRangeCollection<RecordingModel> Recordings => Items;

        protected override async Task<List<RecordingModel>> ReadAsync(DeviceInfo device)
        {
            var databaseFactory = _container.Resolve<IMobileDeviceDatabaseFactory>();
            _container.RegisterInstance(RegisteredNames.MobileRecordingsSqliteDatabaseFile,
                await databaseFactory.CreateAsync(device, MobileDeviceDatabaseName.Recordings, CancellationToken.None));
            _container.RegisterInstance(RegisteredNames.MobileCloudRecordingsSqliteDatabaseFile,
                await databaseFactory.CreateAsync(device, MobileDeviceDatabaseName.CloudRecordings, CancellationToken.None));

            var recordings = await _container.Resolve<IMobileRecordingFacade>().LoadAsync(CancellationToken.None);
            return recordings.Select(r => _autoMapper.Map<Recording, RecordingModel>(r)).ToList();
        }
    }
}
