/*
 * A view model lets the user browse, create, rename and delete folders through the storage client
 * registered under RegisteredNames.Dropbox, and pick one as a sync destination. The constructor
 * subscribes to notification messages and then sends a connect request. A connected reply triggers
 * the first folder read, and a failed reply sends a cancel and raises SignInFailed. Commands call
 * async helpers that resolve the client from the Unity container on each call, map between
 * DirectoryInfoModel and DirectoryInfo with the mapper, and update Folders and BreadcrumbItems.
 * Folders holds the children of the last breadcrumb, which the create and rename paths read as the
 * current parent, and IsLoading is set for each helper's duration.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Evrefen.App;
using IMapper = Evrefen.Core.IMapper;
using Evrefen.App.Messaging;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.IoC;
using Evrefen.iDeviceManager.Models;
using Unity;
using DirectoryInfo = Evrefen.Net.DirectoryInfo;

namespace Evrefen.iDeviceManager.ViewModels
{
    public sealed class DropboxViewModel : ViewModelBase
    {
        /// <summary>
        /// Id given to the synthetic root breadcrumb; breadcrumb clicks and renames treat an item
        /// with this Id as having no parent.
        /// </summary>
        private const string Root = "";
        private readonly IUnityContainer _container;
        private readonly IMapper _autoMapper;
        private readonly IMessagingService _messagingService;
        /// <summary>
        /// Resource set named "OnlineStorage"; CreateRoot reads the localized root folder name from
        /// it.
        /// </summary>
        private readonly ResourceLoader _onlineStorageResources;

        public ObservableRangeCollection<DirectoryInfoModel> Folders
        {
            get { return GetValue<ObservableRangeCollection<DirectoryInfoModel>>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<DirectoryInfoModel> BreadcrumbItems
        {
            get { return GetValue<ObservableCollection<DirectoryInfoModel>>(); }
            set { SetValue(value); }
        }

        public string ProviderName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public bool IsLoading
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Setting the selection also keeps HasSelection in step, so assigning null clears it.
        /// </summary>
        public DirectoryInfoModel SelectedItem
        {
            get { return GetValue<DirectoryInfoModel>(); }
            set
            {
                SetValue(value);
                HasSelection = value != null;
            }
        }

        public bool HasSelection
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public bool SignInFailed
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Each get builds a new RelayCommand. An exception escaping an async lambda run as a void
        /// delegate can't be awaited by the caller, so this command and the others below catch and
        /// log inside the lambda.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return new RelayCommand(async () =>
                {
                    try
                    {
                        await ReadFoldersAsync();
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(ex);
                    }
                }, true);
            }
        }

        /// <summary>
        /// Opens the clicked folder: its children replace Folders and the folder is appended to
        /// BreadcrumbItems by ReadFoldersAsync.
        /// </summary>
        public ICommand ItemClickCommand
        {
            get
            {
                return new RelayCommand<DirectoryInfoModel>(async e =>
                {
                    try
                    {
                        await ReadFoldersAsync(e);
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(ex);
                    }
                }, true);
            }
        }

        public ICommand BreadcrumbItemClickCommand
        {
            get
            {
                return new RelayCommand<DirectoryInfoModel>(async e =>
                {
                    try
                    {
                        // Walks back from the end and removes items up to and including the
                        // clicked one. For breadcrumbs [Root, A, B, C], clicking A removes C, B
                        // and A, leaving [Root], and the read below adds A back. An item not in
                        // the list empties it.
                        for (int i = BreadcrumbItems.Count - 1; i >= 0; i--)
                        {
                            var item = BreadcrumbItems[i];
                            BreadcrumbItems.Remove(item);

                            if (item == e)
                            {
                                break;
                            }
                        }

                        // A click on the root item reads with null, which clears the breadcrumbs
                        // and pushes a fresh root instead of mapping the root model to a
                        // DirectoryInfo.
                        await ReadFoldersAsync(e?.Id == Root ? null : e);
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(ex);
                    }
                }, true);
            }
        }

        public ICommand NewFolderCommand
        {
            get
            {
                return new RelayCommand<string>(async newFolderName =>
                {
                    try
                    {
                        await CreateFolderAsync(newFolderName);
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(ex);
                    }
                }, model => !IsLoading, true);
            }
        }

        public ICommand RenameFolderCommand
        {
            get
            {
                return new RelayCommand<DirectoryInfoModel>(async args =>
                {
                    try
                    {
                        // A missing or empty new name ends the command without calling the client.
                        if (args?.Rename == null || args.Rename.Length < 1)
                        {
                            return;
                        }

                        await RenameFolderAsync(args);
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(ex);
                    }
                }, model => !IsLoading && SelectedItem != null, true);
            }
        }

        public ICommand DeleteFolderCommand
        {
            get
            {
                return new RelayCommand<DirectoryInfoModel>(async args =>
                {
                    try
                    {
                        await DeleteFolderAsync(args);
                    }
                    catch (Exception ex)
                    {
                        Logging.Error(ex);
                    }
                }, model => !IsLoading && SelectedItem != null, true);
            }
        }

        public ICommand ApplyCommand
        {
            get
            {
                // Synchronous, since ApplyDirectory only sends messages.
                return new RelayCommand<DirectoryInfoModel>(destinationFolder =>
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
            }
        }

        public DropboxViewModel(IUnityContainer container, IMapper autoMapper,
            IMessagingService messagingService, ILogging logging)
            : base(logging)
        {
            _container = container;
            _autoMapper = autoMapper;
            _messagingService = messagingService;
            _onlineStorageResources = ResourceLoader.GetForCurrentView("OnlineStorage");

            Folders = new ObservableRangeCollection<DirectoryInfoModel>();
            BreadcrumbItems = new ObservableCollection<DirectoryInfoModel>();

            // The same text is used for the view title and the provider name.
            ProviderName = Title = "Dropbox";
            try
            {
                // The subscription is made before the connect request goes out, so a reply sent in
                // response can reach this handler.
                _messagingService.Subscribe(this, async (NotificationMessage notification) =>
                {
                    if (notification.Notification == Notification.OnlineStorageConnected)
                    {
                        try
                        {
                            await ReadFoldersAsync();
                        }
                        catch (Exception ex)
                        {
                            Logging.Error(ex);
                        }
                    }
                    else if (notification.Notification == Notification.OnlineStorageConnectFailed)
                    {
                        // On a failed connection a cancel is broadcast before the sign-in failure
                        // flag is raised.
                        _messagingService.Send(new NotificationMessage(this, Notification.OnlineStorageCancel));
                        ShowSignInErrorMessage();
                    }
                }, true);
                _messagingService.Send(new NotificationMessage(this, Notification.OnlineStorageConnect));
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
        }

        #region Overrides of NotifyPropertyChanged

        protected override void OnLoaded()
        {
        }

        protected override void OnUnloaded()
        {
        }

        #endregion

        private void ApplyDirectory(DirectoryInfoModel model)
        {
            try
            {
                // Sends the chosen folder under SyncOnlineStorageLink and then a cancel. The model
                // is the command parameter as received, so it may be null.
                var message = new NotificationMessage<DirectoryInfoModel>(this, model,
                    Notification.SyncOnlineStorageLink);
                _messagingService.Send(message);
                _messagingService.Send(new NotificationMessage(this, Notification.OnlineStorageCancel));
            }
            catch (Exception ex)
            {
                Logging.Error(ex);
            }
        }

        /// <summary>
        /// With no model, clears the breadcrumbs, reads the top-level folders and pushes a new root
        /// breadcrumb. Otherwise it reads the model's children and appends the model to the
        /// breadcrumbs. Each child's Parent is set to the model (null at top level), which is the
        /// chain the path builders walk. IsLoading is reset even when the client throws, and the
        /// exception reaches the calling command.
        /// </summary>
        private async Task ReadFoldersAsync(DirectoryInfoModel model = null)
        {
            try
            {
                IsLoading = true;

                var client = _container.Resolve<Evrefen.Net.IStorageClient>(RegisteredNames.Dropbox);
                IReadOnlyCollection<DirectoryInfo> folders;
                if (model == null)
                {
                    BreadcrumbItems.Clear();
                    folders = await client.GetFoldersAsync();
                }
                else
                {
                    var directoryInfo = _autoMapper.Map<DirectoryInfoModel, DirectoryInfo>(model);
                    folders = await client.GetFoldersAsync(directoryInfo);
                }

                // Sorted by name with an ordinal case-insensitive comparison, so "apps" and "Apps"
                // sort together. The projection is lazy and runs when the collection constructor
                // enumerates it.
                IEnumerable<DirectoryInfoModel> directoryInfos = folders
                    .OrderBy(d => d.Name, StringComparer.OrdinalIgnoreCase)
                    .Select(d =>
                    {
                        var directoryInfoModel = _autoMapper.Map<DirectoryInfo, DirectoryInfoModel>(d);
                        directoryInfoModel.Parent = model;

                        return directoryInfoModel;
                    });

                Folders = new ObservableRangeCollection<DirectoryInfoModel>(directoryInfos);
                // The root is only built when no model was given, so at top level the breadcrumb
                // list holds just that root.
                CreateBreadcrumb(model ?? CreateRoot());
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task CreateFolderAsync(string newFolderName)
        {
            try
            {
                IsLoading = true;

                // The name is made unique against the folders shown now, before the request is
                // built.
                newFolderName = CreateUniqueFolderName(newFolderName);
                var newFolderModel = new DirectoryInfoModel
                {
                    Name = newFolderName,
                    Parent = BreadcrumbItems.LastOrDefault(),
                    CreateDate = DateTimeOffset.UtcNow.ToString(),
                    ModifiedDate = DateTimeOffset.UtcNow.ToString()
                };

                // The root breadcrumb is recognised here by its name, not its Id. A top-level
                // folder gets a null parent, so its path carries no root segment.
                if (newFolderModel.Parent?.Name == CreateRoot().Name)
                {
                    newFolderModel.Parent = null;
                }

                var newFolder = _autoMapper.Map<DirectoryInfoModel, DirectoryInfo>(newFolderModel);
                // The mapped Name is replaced with the full path built from the parent chain, and
                // the client receives that path.
                newFolder.Name = newFolderModel.GetAbsolutePath();

                var client = _container.Resolve<Evrefen.Net.IStorageClient>(RegisteredNames.Dropbox);
                DirectoryInfo folderInfo = await client.CreateFolderAsync(newFolder);
                // The returned folder keeps the request's parent and is appended at the end of
                // Folders, not at its sorted position.
                DirectoryInfoModel folderInfoModel = ConvertToDirectoryInfoModel(folderInfo, newFolderModel.Parent);

                Folders.Add(folderInfoModel);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task RenameFolderAsync(DirectoryInfoModel model)
        {
            // A null model or an exact-match name needs no request.
            if (model == null || model.Name == model.Rename)
            {
                return;
            }

            try
            {
                IsLoading = true;

                // The root breadcrumb carries the empty Root Id and stands for no parent, so it is
                // never set as a parent and a folder at the top level renames with no leading
                // parent path.
                DirectoryInfoModel parent = BreadcrumbItems.LastOrDefault();
                if (parent?.Id == Root)
                {
                    parent = null;
                }

                // A change of case only skips de-duplication, since the folder's own entry would
                // otherwise match. For example, "Docs" renamed to "docs" keeps the name as typed
                // instead of becoming "docs (1)".
                if (!string.Equals(model.Name, model.Rename, StringComparison.OrdinalIgnoreCase))
                {
                    model.Rename = CreateUniqueFolderName(model.Rename);
                }

                // At top level the model's existing Parent is left as it is.
                if (parent != null)
                {
                    model.Parent = parent;
                }

                // Rename is overwritten with the absolute target path, and that path is what the
                // client receives.
                model.Rename = model.GetAbsoluteRenamePath();
                DirectoryInfo directoryInfo = _autoMapper.Map<DirectoryInfoModel, DirectoryInfo>(model);
                var client = _container.Resolve<Evrefen.Net.IStorageClient>(RegisteredNames.Dropbox);
                directoryInfo = await client.RenameFolderAsync(directoryInfo, model.Rename);

                // The index is taken before removal so the renamed folder returns to the same
                // position in the list.
                int index = Folders.IndexOf(model);
                Folders.Remove(model);
                // The new entry's parent is the current breadcrumb, or null at top level.
                DirectoryInfoModel folderInfoModel = ConvertToDirectoryInfoModel(directoryInfo, parent);

                Folders.Insert(index, folderInfoModel);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task DeleteFolderAsync(DirectoryInfoModel model)
        {
            if (model == null)
            {
                return;
            }

            try
            {
                IsLoading = true;

                // The folder leaves Folders only after the client call returns, so a failed delete
                // leaves the list unchanged.
                DirectoryInfo directoryInfo = _autoMapper.Map<DirectoryInfoModel, DirectoryInfo>(model);
                var client = _container.Resolve<Evrefen.Net.IStorageClient>(RegisteredNames.Dropbox);
                await client.DeleteFolderAsync(directoryInfo);
                Folders.Remove(model);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Only appends. Callers that need a fresh trail clear BreadcrumbItems first, as
        /// ReadFoldersAsync does for the top level.
        /// </summary>
        private void CreateBreadcrumb(DirectoryInfoModel model)
        {
            if (model == null)
            {
                return;
            }

            BreadcrumbItems.Add(model);
        }

        /// <summary>
        /// Builds a new instance on each call with current timestamps, so callers compare it by
        /// Name or Id rather than by reference.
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
        /// When the exact name exists in any case, it appends the count of folders whose names
        /// start with it. With "New", "New (1)" and "Newer" shown, "new" becomes "new (3)". A name
        /// not present is returned unchanged.
        /// </summary>
        private string CreateUniqueFolderName(string searchedName)
        {
            bool exist = Folders.Any(d => string.Equals(d.Name, searchedName, StringComparison.OrdinalIgnoreCase));
            if (exist)
            {
                int matchings = Folders.Count(d => d.Name.StartsWith(searchedName, StringComparison.OrdinalIgnoreCase));
                searchedName = $"{searchedName} ({matchings})";
            }

            return searchedName;
        }

        /// <summary>
        /// Maps the returned folder into a model and sets Parent to the given parent, replacing
        /// whatever the mapping put there.
        /// </summary>
        private DirectoryInfoModel ConvertToDirectoryInfoModel(DirectoryInfo directoryInfo, DirectoryInfoModel parent)
        {
            var model = _autoMapper.Map<DirectoryInfo, DirectoryInfoModel>(directoryInfo);
            model.Parent = parent;

            return model;
        }

        /// <summary>
        /// Only raises SignInFailed, which the view can bind to.
        /// </summary>
        private void ShowSignInErrorMessage()
        {
            SignInFailed = true;
        }
    }
}
