/*
 * View model for browsing and editing the folders of a OneDrive account through an IStorageClient
 * resolved by name from the Unity container. On construction it asks for a cloud sign-in and lists
 * the root folders once sign-in succeeds. ReadFolders is the shared path for loading a listing: it
 * replaces Folders, appends the opened folder to BreadcrumbItems, and sets Parent on every child
 * so later create calls know where to put new folders. Create, rename and delete update Folders in
 * place after the remote call finishes. IsLoading is true during each remote call and gates the
 * command CanExecute checks.
 */
using GalaSoft.MvvmLight.Command;
using Evrefen.App;
using IMapper = Evrefen.Core.IMapper;
using Evrefen.App.Messaging;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.IoC;
using Evrefen.iDeviceManager.Models;
using Evrefen.Net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Unity;
using DirectoryInfo = Evrefen.Net.DirectoryInfo;

namespace Evrefen.iDeviceManager.ViewModels
{
    public sealed class OneDriveViewModel : ViewModelBase
    {
        /// <summary>
        /// Id given to the model built by CreateRoot.
        /// </summary>
        private const string Root = "root";
        private readonly IUnityContainer _container;
        private readonly IMapper _autoMapper;
        private readonly IMessagingService _messagingService;
        private readonly ResourceLoader _onlineStorageResources;
        /// <summary>
        /// Debounce timer for renames; replaced on each rename request so only the last request
        /// within one second is sent.
        /// </summary>
        private DispatcherTimer _renameDelayUpdateTimer;

        #region Properties

        public ObservableRangeCollection<DirectoryInfoModel> Folders { get => GetValue<ObservableRangeCollection<DirectoryInfoModel>>(); set => SetValue(value); }
        public ObservableCollection<DirectoryInfoModel> BreadcrumbItems { get => GetValue<ObservableCollection<DirectoryInfoModel>>(); set => SetValue(value); }
        public string ProviderName { get => GetValue<string>(); set => SetValue(value); }
        public bool IsLoading { get => GetValue(false); set => SetValue(value); }
        /// <summary>
        /// Setting this also keeps HasSelection in step, since the rename and delete commands test
        /// SelectedItem.
        /// </summary>
        public DirectoryInfoModel SelectedItem
        {
            get => GetValue<DirectoryInfoModel>();
            set
            {
                SetValue(value);
                HasSelection = value != null;
            }
        }
        public bool HasSelection { get => GetValue(false); set => SetValue(value); }
        public bool SignInFailed { get => GetValue(false); set => SetValue(value); }

        #endregion

        #region Commands

        /// <summary>
        /// Commands are expression-bodied, so each read of a command property builds a new
        /// RelayCommand. Exceptions from the async work are logged here because ReadFolders and the
        /// folder operations only reset IsLoading and let errors propagate.
        /// </summary>
        public ICommand RefreshCommand => new RelayCommand(async () =>
        {
            try
            {
                // With no argument ReadFolders restarts at the root and clears the breadcrumb.
                await ReadFolders();
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
        }, true);

        public ICommand ItemClickCommand => new RelayCommand<DirectoryInfoModel>(async e =>
        {
            try
            {
                await ReadFolders(e).ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
        }, true);

        /// <summary>
        /// Trims the breadcrumb from the end up to and including the clicked item, and ReadFolders
        /// then appends that item again. For [Root, A, B] and a click on A, B and A are removed,
        /// leaving [Root], and the reload makes it [Root, A]. If the item is not in the list, the
        /// whole breadcrumb is emptied.
        /// </summary>
        public ICommand BreadcrumbItemClickCommand => new RelayCommand<DirectoryInfoModel>(async e =>
        {
            try
            {
                for (var i = BreadcrumbItems.Count - 1; i >= 0; i--)
                {
                    var item = BreadcrumbItems[i];
                    BreadcrumbItems.Remove(item);
                    if (item == e) break;
                }
                await ReadFolders(e).ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
        }, true);

        public ICommand NewFolderCommand => new RelayCommand<string>(async newFolderName =>
        {
            try
            {
                // Dedupes against the current listing first, so the name sent may differ from the
                // typed one.
                newFolderName = CreateUniqueFolderName(newFolderName);
                // The new folder goes under the last breadcrumb entry, which is the folder being
                // shown, or under a fresh root model when the breadcrumb is empty.
                var model = new DirectoryInfoModel
                {
                    Name = newFolderName,
                    Parent = BreadcrumbItems.LastOrDefault() ?? CreateRoot(),
                    CreateDate = DateTimeOffset.UtcNow.ToString(),
                    ModifiedDate = DateTimeOffset.UtcNow.ToString()
                };
                await CreateFolderAsync(model).ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
        }, model => !IsLoading, true);

        public ICommand RenameFolderCommand => new RelayCommand<DirectoryInfoModel>(
            args =>
            {
                try
                {
                    // An empty or missing new name is ignored without touching the timer.
                    if (args?.Rename == null || args.Rename.Length < 1) return;

                    // Stopping the pending timer before replacing it means each keystroke restarts
                    // the one-second wait.
                    _renameDelayUpdateTimer?.Stop();
                    // This DispatcherTimer constructor starts the timer at once; the tick stops it
                    // so the rename runs only once per request.
                    _renameDelayUpdateTimer = new DispatcherTimer(TimeSpan.FromSeconds(1), DispatcherPriority.Normal,
                        async (sender, eventArgs) =>
                        {
                            try
                            {
                                _renameDelayUpdateTimer?.Stop();
                                // RenameFolderAsync returns early when Rename equals Name.
                                await RenameFolderAsync(args);
                            }
                            catch (Exception ex)
                            {
                                Logging.Error(ex);
                            }
                        }, Dispatcher.CurrentDispatcher);
                }
                catch (Exception ex)
                {
                    Logging.Error(ex);
                }
            }, model => !IsLoading && SelectedItem != null, true);

        public ICommand DeleteFolderCommand => new RelayCommand<DirectoryInfoModel>(async args =>
        {
            try
            {
                await DeleteFolderAsync(args).ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
        }, model => !IsLoading && SelectedItem != null, true);

        public ICommand ApplyCommand => new RelayCommand<DirectoryInfoModel>(destinationFolder =>
        {
            try
            {
                ApplyDirectory(destinationFolder);
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
        }, true);

        #endregion

        /// <summary>
        /// The messaging subscription is registered before the sign-in request is sent, so a reply
        /// is handled even if it arrives during Send.
        /// </summary>
        public OneDriveViewModel(IUnityContainer container, IMapper autoMapper, IMessagingService messagingService, ILogging logging) : base(logging)
        {
            _container = container;
            _autoMapper = autoMapper;
            _messagingService = messagingService;
            _onlineStorageResources = ResourceLoader.GetForCurrentView("OnlineStorage");

            Folders = new ObservableRangeCollection<DirectoryInfoModel>();
            BreadcrumbItems = new ObservableCollection<DirectoryInfoModel>();
            ProviderName = Title = "OneDrive";

            try
            {
                _messagingService.Subscribe(this, async notification =>
                {
                    if (notification.Notification == Notification.CloudStorageSignInSucceeded)
                    {
                        try
                        {
                            await ReadFolders();
                        }
                        catch (Exception ex)
                        {
                            Logging.Error(ex);
                        }
                    }
                    else if (notification.Notification == Notification.CloudStorageSignInFailed)
                    {
                        // On sign-in failure the progress ring is hidden and SignInFailed is
                        // raised; no listing is loaded.
                        _messagingService.Send(new NotificationMessage(this, Notification.HideProgressRing));
                        ShowSignInErrorMessage();
                    }
                }, true);
                _messagingService.Send(new NotificationMessage(this, Notification.CloudStorageSignIn));
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
        }

        protected override void OnLoaded()
        {
        }

        protected override void OnUnloaded()
        {
        }

        #region Private methods

        /// <summary>
        /// Hands the chosen folder to whoever listens for ApplyTargetDirectory, then hides the
        /// progress ring.
        /// </summary>
        private void ApplyDirectory(DirectoryInfoModel model)
        {
            try
            {
                _messagingService.Send(new NotificationMessage<DirectoryInfoModel>(this, model, Notification.ApplyTargetDirectory));
                _messagingService.Send(new NotificationMessage(this, Notification.HideProgressRing));
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
        }

        /// <summary>
        /// A null model means the root: the breadcrumb is cleared, the root listing is fetched
        /// without a directory argument, and a root model is built to become the only breadcrumb
        /// entry and the Parent of the children. Otherwise the model is mapped back to a
        /// DirectoryInfo and its subfolders are fetched.
        /// </summary>
        private async Task ReadFolders(DirectoryInfoModel model = null)
        {
            try
            {
                IsLoading = true;
                var storageClient = _container.Resolve<IStorageClient>(RegisteredNames.OneDrive);

                IReadOnlyCollection<DirectoryInfo> directories;
                if (model == null)
                {
                    BreadcrumbItems.Clear();
                    directories = await storageClient.GetFoldersAsync();
                    model = CreateRoot();
                }
                else
                {
                    var directoryInfo = _autoMapper.Map<DirectoryInfoModel, DirectoryInfo>(model);
                    directories = await storageClient.GetFoldersAsync(directoryInfo);
                }

                // Children are sorted by name ignoring case with ordinal rules, and each gets the
                // opened folder as Parent.
                var directoryModels = directories
                    .OrderBy(d => d.Name, StringComparer.OrdinalIgnoreCase)
                    .Select(d =>
                    {
                        var dirModel = _autoMapper.Map<DirectoryInfo, DirectoryInfoModel>(d);
                        dirModel.Parent = model;
                        return dirModel;
                    });

                // Folders is replaced with a new collection rather than cleared and refilled.
                Folders = new ObservableRangeCollection<DirectoryInfoModel>(directoryModels);
                CreateBreadcrumb(model);
            }
            finally
            {
                // IsLoading is reset even when the fetch throws, so the commands that test it
                // become usable again.
                IsLoading = false;
            }
        }

        private async Task CreateFolderAsync(DirectoryInfoModel model)
        {
            try
            {
                IsLoading = true;

                var dir = _autoMapper.Map<DirectoryInfoModel, DirectoryInfo>(model);
                // The parent is mapped too, because the storage client takes both the new folder
                // and its location.
                var parent = _autoMapper.Map<DirectoryInfoModel, DirectoryInfo>(model.Parent);

                var createdDir = await _container.Resolve<IStorageClient>(RegisteredNames.OneDrive).CreateFolderAsync(dir, parent);
                var newDir = ConvertToDirectoryInfoModel(createdDir, model);
                // The created folder is appended to the end of the listing, not inserted in sorted
                // order.
                Folders.Add(newDir);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task RenameFolderAsync(DirectoryInfoModel model)
        {
            if (model == null || model.Name == model.Rename) return;
            try
            {
                IsLoading = true;

                var dir = _autoMapper.Map<DirectoryInfoModel, DirectoryInfo>(model);
                dir = await _container.Resolve<IStorageClient>(RegisteredNames.OneDrive).RenameFolderAsync(dir, model.Rename);
                // The renamed folder is put back at the old index, so its position does not change
                // with the new name.
                var index = Folders.IndexOf(model);
                Folders.Remove(model);
                var renamedDirInfoModel = ConvertToDirectoryInfoModel(dir, model);
                Folders.Insert(index, renamedDirInfoModel);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task DeleteFolderAsync(DirectoryInfoModel model)
        {
            if (model == null) return;

            try
            {
                IsLoading = true;

                var directoryInfo = _autoMapper.Map<DirectoryInfoModel, DirectoryInfo>(model);
                await _container.Resolve<IStorageClient>(RegisteredNames.OneDrive).DeleteFolderAsync(directoryInfo);
                // The item leaves the listing only after the remote delete completes; if the call
                // throws, Folders is unchanged.
                Folders.Remove(model);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Appends only; trimming the breadcrumb is left to the breadcrumb click command and to
        /// ReadFolders for the root.
        /// </summary>
        private void CreateBreadcrumb(DirectoryInfoModel model)
        {
            if (model == null) return;
            BreadcrumbItems.Add(model);
        }

        /// <summary>
        /// Builds a new root model on each call, with a localized display name and timestamps taken
        /// now.
        /// </summary>
        private DirectoryInfoModel CreateRoot()
        {
            return new DirectoryInfoModel
            {
                Name = _onlineStorageResources.GetString("RootFolder"),
                Id = Root,
                CreateDate = DateTimeOffset.UtcNow.ToString(),
                ModifiedDate = DateTimeOffset.UtcNow.ToString()
            };
        }

        /// <summary>
        /// Strips every invalid path character, then adds a number if the name already exists,
        /// ignoring case. The number is how many listed names start with the cleaned name: with
        /// "Docs" alone it gives "Docs (1)", and with "Docs" and "Docs (1)" it gives "Docs (2)".
        /// The numbered result is not checked again against the listing.
        /// </summary>
        private string CreateUniqueFolderName(string searchedName)
        {
            var invalidPathChars = Path.GetInvalidPathChars();
            foreach (var invalidPathChar in invalidPathChars)
            {
                searchedName = searchedName.Replace(invalidPathChar.ToString(), string.Empty);
            }

            if (Folders.Any(d => string.Equals(d.Name, searchedName, StringComparison.OrdinalIgnoreCase)))
            {
                var count = Folders.Count(d => d.Name.StartsWith(searchedName, StringComparison.OrdinalIgnoreCase));
                searchedName = string.Format("{0} ({1})", searchedName, count);
            }
            return searchedName;
        }

        /// <summary>
        /// Maps a storage DirectoryInfo into a model and sets its Parent to the model passed in.
        /// </summary>
        private DirectoryInfoModel ConvertToDirectoryInfoModel(DirectoryInfo directoryInfo, DirectoryInfoModel parent)
        {
            var dirInfoModel = _autoMapper.Map<DirectoryInfo, DirectoryInfoModel>(directoryInfo);
            dirInfoModel.Parent = parent;
            return dirInfoModel;
        }

        private void ShowSignInErrorMessage()
        {
            SignInFailed = true;
        }

        #endregion
    }
}
