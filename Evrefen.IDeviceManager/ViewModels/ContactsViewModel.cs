using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Evrefen.App;
using Evrefen.Configuration;
using Evrefen.Contacts;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Factories;
using Evrefen.iDeviceManager.IoC;
using Evrefen.iDeviceManager.Models;
using Evrefen.iDeviceManager.Net;
using Microsoft.Win32;
using Unity;
using IMapper = Evrefen.Core.IMapper;

namespace Evrefen.iDeviceManager.ViewModels
{
    /// <summary>
    /// The contacts page: the contacts of the last used source (ContactsPageSettings.LastContactServiceType, in the
    /// order of the contact service factory: 0 Microsoft 365, 1 Outlook, 2 Google, 3 CSV file) and their transfer to
    /// the phone app, each contact written as a file by the person transfer engine.
    /// </summary>
    public sealed class ContactsViewModel : ViewModelBase
    {
        /// <summary>
        /// Has to equal the CSV entry of the contact service factory. LoadAsync uses it to decide
        /// whether the resolver gets the file path and which failure flag to raise.
        /// </summary>
        private const byte CsvContactServiceType = 3;
        private readonly IUnityContainer _container;
        private readonly IContactServiceFactory _contactServiceFactory;
        private readonly ICsvContactFileResolver _csvContactFileResolver;
        private readonly PersonToTransferEngine _personToTransferEngine;
        private readonly ContactsPageSettings _settings;
        private readonly IMapper _autoMapper;
        private ICommand _openCsvFile;
        private ICommand _selectContacts;
        private ICommand _transferContacts;

        public ContactsViewModel(IUnityContainer container, IContactServiceFactory contactServiceFactory, ICsvContactFileResolver csvContactFileResolver,
            PersonToTransferEngine personToTransferEngine, ContactsPageSettings settings, IMapper autoMapper, ILogging logging)
            : base(logging)
        {
            _container = container;
            _contactServiceFactory = contactServiceFactory;
            _csvContactFileResolver = csvContactFileResolver;
            _personToTransferEngine = personToTransferEngine;
            _settings = settings;
            _autoMapper = autoMapper;
            // Contacts is created once and never replaced, so bindings keep the same instance and
            // LoadAsync refills it in place.
            Contacts = new ObservableRangeCollection<PersonContactPreviewModel>();
            SelectedContacts = new List<PersonContactPreviewModel>();
        }

        public ObservableRangeCollection<PersonContactPreviewModel> Contacts { get; }

        public IList<PersonContactPreviewModel> SelectedContacts { get; private set; }

        public bool IsLoading { get => GetValue<bool>(); set => SetValue(value); }

        public bool ShowSignInFailed { get => GetValue<bool>(); set => SetValue(value); }

        public bool ShowNothingSelected { get => GetValue<bool>(); set => SetValue(value); }

        public bool ShowUnsupportedCsvFile { get => GetValue<bool>(); set => SetValue(value); }

        /// <summary>
        /// ContactsPreview hands its live selection over on every change.
        /// </summary>
        public ICommand SelectContacts => _selectContacts ?? (_selectContacts =
            new RelayCommand<IList<PersonContactPreviewModel>>(selected => SelectedContacts = selected ?? new List<PersonContactPreviewModel>()));

        public ICommand OpenCsvFile => _openCsvFile ?? (_openCsvFile = new RelayCommand(async () =>
        {
            // The dialog opens at the last chosen file, which the page settings keep.
            var dialog = new OpenFileDialog { Filter = "CSV (*.csv)|*.csv", FileName = _settings.OpenFilePath };
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // Path and source type are saved before loading, so LoadAsync reads the CSV source. A
            // cancelled dialog leaves both unchanged.
            _settings.OpenFilePath = dialog.FileName;
            _settings.LastContactServiceType = CsvContactServiceType;
            await LoadAsync();
        }));

        public ICommand TransferContacts => _transferContacts ?? (_transferContacts = new RelayCommand(async () =>
        {
            // With an empty selection nothing is read or sent. This class only ever sets the flag
            // to true.
            if (!SelectedContacts.Any())
            {
                ShowNothingSelected = true;
                return;
            }

            try
            {
                // ToList takes a copy of the selection, so later selection changes from the
                // preview do not alter the list while contacts are read one by one.
                var files = await ToTransferFilesAsync(SelectedContacts.ToList(), CancellationToken.None);
                var shakeHandsEngine = _container.Resolve<ShakeHandsEngine>();
                await _container.Resolve<FileTransfer>().SendFilesAsync(shakeHandsEngine.AppInfo,
                    _container.Resolve<Version>(RegisteredNames.AppVersion), files, null);
            }
            catch (Exception ex)
            {
                // Any failure while reading, writing or sending is only logged, and no flag is
                // shown to the user.
                Logging.Error(ex);
            }
        }));

        protected override async void OnLoaded()
        {
            await LoadAsync();
        }

        protected override void OnUnloaded()
        {
        }

        /// <summary>
        /// The selected contacts read in full from their source and written as transfer files.
        /// </summary>
        private async Task<IReadOnlyCollection<string>> ToTransferFilesAsync(IEnumerable<PersonContactPreviewModel> selected, CancellationToken token)
        {
            var persons = new List<Evrefen.Shared.Data.Person>();
            foreach (var contact in selected)
            {
                // Each contact is fetched again in full from the source recorded on its preview
                // model. One failing GetAsync aborts the whole batch.
                var person = await _contactServiceFactory.Create(contact.ContactServiceType).GetAsync(contact.Id, token);
                persons.Add(_autoMapper.Map<Person, Evrefen.Shared.Data.Person>(person));
            }

            return await _personToTransferEngine.ToBinaryFileAsync(persons);
        }

        private async Task LoadAsync()
        {
            // Blocks overlapping loads from OnLoaded and the CSV command. A call made during a
            // load is dropped, not queued.
            if (IsLoading)
            {
                return;
            }

            IsLoading = true;
            // The type is read once, so the preview models and the error branch agree even if the
            // settings change during the await.
            var contactServiceType = _settings.LastContactServiceType;
            try
            {
                if (contactServiceType == CsvContactServiceType)
                {
                    // The resolver needs the path before the CSV service of the factory reads the
                    // file.
                    _csvContactFileResolver.SetFilePath(_settings.OpenFilePath);
                }

                var previews = await _contactServiceFactory.Create(contactServiceType).GetPreviewAsync(CancellationToken.None);
                var models = previews.Select(p => new PersonContactPreviewModel
                {
                    Id = p.Id,
                    FirstName = p.FirstName,
                    LastName = p.LastName,
                    PrimaryEmail = p.PrimaryEmail,
                    PrimaryPhone = p.PrimaryPhone,
                    ContactServiceType = contactServiceType
                }).ToList();
                // Clear and AddRange run together on the UI thread. When loading fails, the
                // previous list stays as it was.
                UpdateUi(() =>
                {
                    Contacts.Clear();
                    Contacts.AddRange(models);
                });
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
                // A CSV file without the expected columns, or an online source that refused the sign-in.
                if (contactServiceType == CsvContactServiceType)
                {
                    ShowUnsupportedCsvFile = true;
                }
                else
                {
                    ShowSignInFailed = true;
                }
            }
            finally
            {
                // Reset in finally so that a failed load does not block later loads.
                IsLoading = false;
            }
        }
    }
}
