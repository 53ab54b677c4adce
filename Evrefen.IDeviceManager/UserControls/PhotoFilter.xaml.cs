/*
 * A collapsible photo filter panel that keeps its filter state in dependency properties so a
 * parent can bind to it. Its calendar, list boxes, text box and check boxes have handlers that
 * copy the current collection, apply the change and assign a new collection. Each handler then
 * calls SetHasFilter, which sets HasFilterBrush to the accent brush when any criterion is active
 * and to the white brush otherwise. Some property setters also update derived values: the size
 * label, the slider tick spacing and whether the album and importer sections are visible. Reset
 * clears every criterion, and the expand and collapse buttons toggle IsExpanded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Evrefen.iDeviceManager.Data;
using Evrefen.App;
using Evrefen.App.Extensions;

namespace Evrefen.iDeviceManager.UserControls
{
    /// <summary>
    /// Interaction logic for PhotoFilter.xaml
    /// </summary>
    public partial class PhotoFilter
    {
        /// <summary>
        /// Loads the localized strings for this control: the "GreaterThan" prefix of the size label
        /// and the media type names used to match list items. It is assigned in the constructor
        /// before anything sets ImageSize, because that setter uses it.
        /// </summary>
        private readonly ResourceLoader _photoFilterResources;

        #region Properties

        /// <summary>
        /// Starting maximum for the size slider. The constructor applies it through MaxImageSize,
        /// which gives a tick spacing of 5.12e8 / 20 = 2.56e7.
        /// </summary>
        private static readonly double DefaultMaxImageLength = 5.12e8;
        /// <summary>
        /// Size value meaning no size filter; SetHasFilter counts the size filter as active only
        /// when ImageSize is above this value.
        /// </summary>
        private static readonly double DefaultImageLength = 0;

        /// <summary>
        /// Dates picked in the calendar. The handler replaces this collection instead of changing
        /// it in place, so a binding on the property sees a new value.
        /// </summary>
        public static readonly DependencyProperty SelectedDatesProperty =
            DependencyProperty.Register("SelectedDates", typeof(ObservableCollection<DateTime>), typeof(PhotoFilter),
                new PropertyMetadata(new ObservableCollection<DateTime>()));

        public ObservableCollection<DateTime> SelectedDates
        {
            get => (ObservableCollection<DateTime>)GetValue(SelectedDatesProperty);
            set => SetValue(SelectedDatesProperty, value);
        }


        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(PhotoFilter), new PropertyMetadata(default(bool)));

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        /// <summary>
        /// Brush shown on the filter header. SetHasFilter replaces the white default with the
        /// accent brush while any filter is set.
        /// </summary>
        public static readonly DependencyProperty HasFilterBrushProperty =
            DependencyProperty.Register("HasFilterBrush", typeof(Brush), typeof(PhotoFilter), new PropertyMetadata(new SolidColorBrush(Colors.White)));

        public Brush HasFilterBrush
        {
            get => (Brush)GetValue(HasFilterBrushProperty);
            set => SetValue(HasFilterBrushProperty, value);
        }

        public static readonly DependencyProperty ShowDeletedProperty =
            DependencyProperty.Register("ShowDeleted", typeof(bool), typeof(PhotoFilter), new PropertyMetadata(default(bool)));

        public bool ShowDeleted
        {
            get => (bool)GetValue(ShowDeletedProperty);
            set => SetValue(ShowDeletedProperty, value);
        }

        public static readonly DependencyProperty ShowNotCopiedPhotosOnlyProperty =
            DependencyProperty.Register("ShowNotCopiedPhotosOnly", typeof(bool), typeof(PhotoFilter), new PropertyMetadata(default(bool)));

        public static readonly DependencyProperty SelectedAlbumsProperty =
            DependencyProperty.Register("SelectedAlbums", typeof(ObservableCollection<string>), typeof(PhotoFilter), new PropertyMetadata(new ObservableCollection<string>()));

        public static readonly DependencyProperty AlbumsProperty =
            DependencyProperty.Register("Albums", typeof(ObservableCollection<string>), typeof(PhotoFilter), new PropertyMetadata(new ObservableCollection<string>()));

        public static readonly DependencyProperty ImportedByProperty =
            DependencyProperty.Register("ImportedBy", typeof(ObservableCollection<string>), typeof(PhotoFilter), new PropertyMetadata(new ObservableCollection<string>()));

        public static readonly DependencyProperty SelectedImportedByProperty =
            DependencyProperty.Register("SelectedImportedBy", typeof(ObservableCollection<string>), typeof(PhotoFilter), new PropertyMetadata(new ObservableCollection<string>()));

        public static readonly DependencyProperty SelectedMediaTypesProperty =
            DependencyProperty.Register("SelectedMediaTypes", typeof(ObservableCollection<MediaFormat>), typeof(PhotoFilter), new PropertyMetadata(new ObservableCollection<MediaFormat>()));

        /// <summary>
        /// Registered without metadata, so its default is 0 and ImageSizeFormatted stays null until
        /// ImageSize is first assigned through its wrapper.
        /// </summary>
        public static readonly DependencyProperty ImageSizeProperty =
            DependencyProperty.Register("ImageSize", typeof(double), typeof(PhotoFilter));

        public static readonly DependencyProperty MaxImageSizeProperty =
            DependencyProperty.Register("MaxImageSize", typeof(double), typeof(PhotoFilter), new PropertyMetadata(DefaultMaxImageLength));

        public static readonly DependencyProperty ImageSizeFormattedProperty =
            DependencyProperty.Register("ImageSizeFormatted", typeof(string), typeof(PhotoFilter));

        public static readonly DependencyProperty TickFrequencyProperty =
            DependencyProperty.Register("TickFrequency", typeof(double), typeof(PhotoFilter), new PropertyMetadata(DefaultMaxImageLength / 20));

        public static readonly DependencyProperty ImageNameProperty =
            DependencyProperty.Register("ImageName", typeof(string), typeof(PhotoFilter), new PropertyMetadata(null));

        public static readonly DependencyProperty OpenFilterProperty =
            DependencyProperty.Register("OpenFilter", typeof(bool), typeof(PhotoFilter), new PropertyMetadata(default(bool)));

        public static readonly DependencyProperty ShowLivePhotosProperty =
            DependencyProperty.Register("ShowLivePhotos", typeof(bool), typeof(PhotoFilter), new PropertyMetadata(default(bool)));

        public static readonly DependencyProperty Show4KVideosProperty =
            DependencyProperty.Register("Show4KVideos", typeof(bool), typeof(PhotoFilter), new PropertyMetadata(default(bool)));

        public ObservableCollection<string> SelectedAlbums
        {
            get => (ObservableCollection<string>)GetValue(SelectedAlbumsProperty);
            set => SetValue(SelectedAlbumsProperty, value);
        }

        /// <summary>
        /// Albums offered for filtering. The setter also hides the album section when the list is
        /// empty. That step runs only when the property is set through this wrapper, so
        /// ExpandButton_OnClick checks visibility again.
        /// </summary>
        public ObservableCollection<string> Albums
        {
            get => (ObservableCollection<string>)GetValue(AlbumsProperty);
            set
            {
                SetValue(AlbumsProperty, value);
                ShowOrHideAlbums();
            }
        }

        public ObservableCollection<MediaFormat> SelectedMediaTypes
        {
            get => (ObservableCollection<MediaFormat>)GetValue(SelectedMediaTypesProperty);
            set => SetValue(SelectedMediaTypesProperty, value);
        }

        public ObservableCollection<string> SelectedImportedBy
        {
            get => (ObservableCollection<string>)GetValue(SelectedImportedByProperty);
            set => SetValue(SelectedImportedByProperty, value);
        }

        /// <summary>
        /// Importer names offered for filtering. Its setter hides or shows the importer section in
        /// the same way as Albums.
        /// </summary>
        public ObservableCollection<string> ImportedBy
        {
            get => (ObservableCollection<string>)GetValue(ImportedByProperty);
            set
            {
                SetValue(ImportedByProperty, value);
                ShowOrHideImportedBy();
            }
        }

        /// <summary>
        /// Setting the maximum keeps the slider at 20 tick intervals; for example, a maximum of 1e9
        /// gives a tick spacing of 5e7.
        /// </summary>
        public double MaxImageSize
        {
            get => (double)GetValue(MaxImageSizeProperty);
            set
            {
                SetValue(MaxImageSizeProperty, value);
                TickFrequency = value / 20;
            }
        }

        /// <summary>
        /// Minimum image size filter, set from the slider. The setter also builds the label from
        /// the localized "GreaterThan" text and the value formatted to 2 decimals.
        /// </summary>
        public double ImageSize
        {
            get => (double)GetValue(ImageSizeProperty);
            set
            {
                SetValue(ImageSizeProperty, value);
                ImageSizeFormatted = _photoFilterResources.GetString("GreaterThan") + " " + value.ToFileSizeFormat(2);
            }
        }

        public bool ShowNotCopiedPhotosOnly
        {
            get => (bool)GetValue(ShowNotCopiedPhotosOnlyProperty);
            set => SetValue(ShowNotCopiedPhotosOnlyProperty, value);
        }

        public string ImageSizeFormatted
        {
            get => (string)GetValue(ImageSizeFormattedProperty);
            set => SetValue(ImageSizeFormattedProperty, value);
        }

        public double TickFrequency
        {
            get => (double)GetValue(TickFrequencyProperty);
            set => SetValue(TickFrequencyProperty, value);
        }

        public string ImageName
        {
            get => (string)GetValue(ImageNameProperty);
            set => SetValue(ImageNameProperty, value);
        }

        /// <summary>
        /// Has no getter, so the property acts as a trigger. Any assignment stores the value and
        /// then clicks the collapse button if the panel is open, or the expand button if it is
        /// closed.
        /// </summary>
        public bool OpenFilter
        {
            set
            {
                SetValue(OpenFilterProperty, value);
                if (IsExpanded)
                {
                    CollapseButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, false));
                }
                else
                {
                    ExpandButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, false));
                }
            }
        }

        public bool ShowLivePhotos
        {
            get => (bool)GetValue(ShowLivePhotosProperty);
            set => SetValue(ShowLivePhotosProperty, value);
        }

        public bool Show4KVideos
        {
            get => (bool)GetValue(Show4KVideosProperty);
            set => SetValue(Show4KVideosProperty, value);
        }

        #endregion Properties

        #region Methods & Functions

        /// <summary>
        /// Sets up the collapsed state and the slider defaults, then computes the indicator brush
        /// once. FindResource throws if "SystemAccentBrush" or "WhiteBrush" cannot be resolved.
        /// </summary>
        public PhotoFilter()
        {
            InitializeComponent();
            _photoFilterResources = ResourceLoader.GetForCurrentView(nameof(PhotoFilter));
            IsExpanded = false;
            FilterGrid.Width = 32;
            // Assigned through the wrapper, not SetValue, so TickFrequency is recalculated as
            // well.
            MaxImageSize = DefaultMaxImageLength;
            // Assigns through the ImageSize wrapper so each slider movement also refreshes the
            // formatted size label.
            ImageSizeSlider.Changed += (sender, args) => ImageSize = ((RoutedPropertyChangedEventArgs<double>)args).NewValue;
            SetHasFilter();
        }

        /// <summary>
        /// Builds a new date list from the old one plus the added dates, minus the removed dates.
        /// For example, {1 May} with 2 May added and 1 May removed gives {2 May}. List.Remove drops
        /// only the first matching entry, and an added date is appended even if it is already
        /// present.
        /// </summary>
        private void Calendar_OnSelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedDates = SelectedDates;
            var datesList = new List<DateTime>(selectedDates);
            foreach (var date in e.AddedItems)
            {
                datesList.Add((DateTime)date);
            }

            foreach (var date in e.RemovedItems)
            {
                datesList.Remove((DateTime)date);
            }

            // Assigns a new collection, so bindings are notified through the dependency property.
            SelectedDates = new ObservableCollection<DateTime>(datesList);
            SetHasFilter();
        }

        /// <summary>
        /// Puts every criterion back to its default and then refreshes the indicator. Clearing a
        /// control's selection can raise that control's own change handler, so each bound
        /// collection is replaced after its control is cleared.
        /// </summary>
        private void ResetButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The calendar's selection mode is changed and then restored to MultipleRange around
            // the clearing.
            PhotoFilterCalendar.SelectionMode = CalendarSelectionMode.None;
            PhotoFilterCalendar.SelectedDate = null;
            // Set after the calendar is cleared, so any SelectedDatesChanged event raised by the
            // clearing is overwritten with an empty collection.
            SelectedDates = new ObservableCollection<DateTime>();
            PhotoFilterCalendar.SelectionMode = CalendarSelectionMode.MultipleRange;

            SelectedAlbums = new ObservableCollection<string>();
            AlbumListBox.SelectedItem = null;

            ShowDeleted = false;
            ShowNotCopiedPhotosOnly = false;
            ShowLivePhotos = false;
            Show4KVideos = false;

            // Clearing SelectedItem removes the whole selection of a multi-select ListBox. Any
            // resulting MediaType_OnSelectionChanged call is then overwritten by the empty
            // collection on the next lines.
            MediaTypeListBox.SelectionMode = SelectionMode.Extended;
            MediaTypeListBox.SelectedItem = null;
            SelectedMediaTypes = new ObservableCollection<MediaFormat>();

            ImageSize = DefaultImageLength;
            // Both are cleared. Clearing the text raises TextChanged, which may set ImageName to
            // an empty string, and SetHasFilter treats null and empty as the same.
            ImageName = null;
            ImageNameTextBox.Text = string.Empty;

            SelectedImportedBy = new ObservableCollection<string>();

            SetHasFilter();
        }

        private void CollapseButton_OnClick(object sender, RoutedEventArgs e)
        {
            IsExpanded = false;
        }

        /// <summary>
        /// Scrolls back to the top and checks the album and importer sections again before opening.
        /// This covers lists that were set without the wrappers that normally update visibility.
        /// </summary>
        private void ExpandButton_OnClick(object sender, RoutedEventArgs e)
        {
            FilterScrollViewer.ScrollToTop();
            ShowOrHideAlbums();
            ShowOrHideImportedBy();
            IsExpanded = true;
        }

        /// <summary>
        /// Hidden keeps the section's layout space, unlike Collapsed. Albums must not be null,
        /// because Any throws on null.
        /// </summary>
        private void ShowOrHideAlbums()
        {
            AlbumsFilter.Visibility = Albums.Any() ? Visibility.Visible : Visibility.Hidden;
        }

        private void ShowOrHideImportedBy()
        {
            ImportedByFilter.Visibility = ImportedBy.Any() ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Clicking the header raises a Click event on whichever button matches the current state,
        /// so the same open and close handlers run as for the buttons.
        /// </summary>
        private void FilterTextBlock_OnClick(object sender, MouseButtonEventArgs e)
        {
            var args = new RoutedEventArgs(ButtonBase.ClickEvent) { Source = true };
            if (IsExpanded)
            {
                CollapseButton.RaiseEvent(args);
            }
            else
            {
                ExpandButton.RaiseEvent(args);
            }
        }

        /// <summary>
        /// Combines every criterion into one flag. For example, with no selections, unchecked
        /// options, ImageSize 0 and an empty name, the white brush is used; ImageSize 1 alone
        /// switches to the accent brush.
        /// </summary>
        private void SetHasFilter()
        {
            var hasFilter = SelectedAlbums.Any() ||
                            SelectedImportedBy.Any() ||
                            SelectedDates.Any() ||
                            ShowDeleted ||
                            ShowNotCopiedPhotosOnly ||
                            ShowLivePhotos ||
                            Show4KVideos ||
                            SelectedMediaTypes.Any() ||
                            ImageSize > DefaultImageLength ||
                            !string.IsNullOrEmpty(ImageName);

            HasFilterBrush = hasFilter
                ? (SolidColorBrush)FindResource("SystemAccentBrush")
                : (SolidColorBrush)FindResource("WhiteBrush");
        }

        /// <summary>
        /// Copies the current selection, appends the added albums and removes the deselected ones,
        /// then assigns the copy so bindings see a new collection. An album added and removed in
        /// the same event ends up removed.
        /// </summary>
        private void Albums_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedAlbums = new ObservableCollection<string>(SelectedAlbums);
            foreach (var album in e.AddedItems)
            {
                selectedAlbums.Add((string)album);
            }

            foreach (var album in e.RemovedItems)
            {
                if (selectedAlbums.Contains((string)album))
                {
                    selectedAlbums.Remove((string)album);
                }
            }
            SelectedAlbums = selectedAlbums;
            SetHasFilter();
        }

        /// <summary>
        /// Turns the selected list items into media formats by comparing each item's text with the
        /// localized names. Live Photos and 4K videos set boolean flags instead of formats, Video
        /// adds four formats, and Screenshot adds PNG. Text that matches no name is ignored. Every
        /// added or removed item must be a ListBoxItem, or the foreach cast throws.
        /// </summary>
        private void MediaType_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Removals below act only on this copy of the previous selection, not on itemsToAdd.
            var selectedMediaTypes = new List<MediaFormat>(SelectedMediaTypes);

            var itemsToAdd = new List<MediaFormat>();
            foreach (ListBoxItem item in e.AddedItems)
            {
                var content = item.Content.ToString();
                if (content == _photoFilterResources.GetString(key: "MediaTypePhoto"))
                {
                    itemsToAdd.Add(MediaFormat.Photo);
                    continue;
                }

                if (content == _photoFilterResources.GetString(key: "MediaTypeHQPhoto"))
                {
                    itemsToAdd.Add(MediaFormat.HQPhoto);
                    continue;
                }

                if (content == _photoFilterResources.GetString(key: "MediaTypeRawPhoto"))
                {
                    itemsToAdd.Add(MediaFormat.RawPhoto);
                    continue;
                }

                if (content == _photoFilterResources.GetString(key: "MediaTypeLivePhoto"))
                {
                    ShowLivePhotos = true;
                    continue;
                }

                if (content == _photoFilterResources.GetString(key: "MediaType4KVideo"))
                {
                    Show4KVideos = true;
                    continue;
                }

                if (content == _photoFilterResources.GetString(key: "MediaTypeVideo"))
                {
                    itemsToAdd.Add(MediaFormat.Video);
                    itemsToAdd.Add(MediaFormat.Slomo);
                    itemsToAdd.Add(MediaFormat.Timelapse);
                    itemsToAdd.Add(MediaFormat.Audio);
                    continue;
                }

                if (content == _photoFilterResources.GetString(key: "MediaTypeScreenshot"))
                {
                    itemsToAdd.Add(MediaFormat.PNG);
                    continue;
                }
            }

            // Removal mirrors the additions: Video removes the same four formats that it adds, and
            // the Live and 4K entries clear their flags.
            foreach (ListBoxItem item in e.RemovedItems)
            {
                var content = item.Content.ToString();
                var itemsToRemove = Array.Empty<MediaFormat>();

                if (content == _photoFilterResources.GetString(key: "MediaTypePhoto"))
                {
                    itemsToRemove = new[] { MediaFormat.Photo };
                }
                else if (content == _photoFilterResources.GetString(key: "MediaTypeHQPhoto"))
                {
                    itemsToRemove = new[] { MediaFormat.HQPhoto };
                }
                else if (content == _photoFilterResources.GetString(key: "MediaTypeLivePhoto"))
                {
                    ShowLivePhotos = false;
                }
                else if (content == _photoFilterResources.GetString(key: "MediaType4KVideo"))
                {
                    Show4KVideos = false;
                }
                else if (content == _photoFilterResources.GetString(key: "MediaTypeRawPhoto"))
                {
                    itemsToRemove = new[] { MediaFormat.RawPhoto };
                }
                else if (content == _photoFilterResources.GetString(key: "MediaTypeVideo"))
                {
                    itemsToRemove = new[] { MediaFormat.Video, MediaFormat.Slomo, MediaFormat.Audio, MediaFormat.Timelapse };
                }
                else if (content == _photoFilterResources.GetString(key: "MediaTypeScreenshot"))
                {
                    itemsToRemove = new[] { MediaFormat.PNG };
                }

                foreach (var mediaFormat in itemsToRemove)
                {
                    if (selectedMediaTypes.Contains(mediaFormat))
                    {
                        selectedMediaTypes.Remove(mediaFormat);
                    }
                }
            }

            // New formats come first and Distinct drops repeats. For example, a previous selection
            // of {Photo} with Video added and Photo removed gives {Video, Slomo, Timelapse,
            // Audio}.
            SelectedMediaTypes = new ObservableCollection<MediaFormat>(itemsToAdd.Concat(selectedMediaTypes).Distinct());

            SetHasFilter();
        }

        /// <summary>
        /// Only refreshes the indicator; this handler itself does not change
        /// ShowNotCopiedPhotosOnly.
        /// </summary>
        private void ShowNotCopiedPhotos_OnClick(object sender, RoutedEventArgs e)
        {
            SetHasFilter();
        }

        #endregion Methods

        /// <summary>
        /// Lets a click on an already selected list item deselect it. Marking the event handled
        /// stops it from being processed further as a selection.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is ListBoxItem item && item.IsSelected)
            {
                item.IsSelected = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Copies the typed name into ImageName on every change, including when Reset clears the
        /// box.
        /// </summary>
        private void ImageNameTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            ImageName = ImageNameTextBox.Text;
            SetHasFilter();
        }

        /// <summary>
        /// Same copy, add and remove steps as Albums_OnSelectionChanged, applied to the importer
        /// selection.
        /// </summary>
        private void ImportedBy_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedImportedBy = new ObservableCollection<string>(SelectedImportedBy);
            foreach (var importedBy in e.AddedItems)
            {
                selectedImportedBy.Add((string)importedBy);
            }

            foreach (var importedBy in e.RemovedItems)
            {
                if (selectedImportedBy.Contains((string)importedBy))
                {
                    selectedImportedBy.Remove((string)importedBy);
                }
            }
            SelectedImportedBy = selectedImportedBy;
            SetHasFilter();
        }

        /// <summary>
        /// Only refreshes the indicator; this handler itself does not change ShowDeleted.
        /// </summary>
        private void ShowDeleted_OnClick(object sender, RoutedEventArgs e)
        {
            SetHasFilter();
        }
    }
}
