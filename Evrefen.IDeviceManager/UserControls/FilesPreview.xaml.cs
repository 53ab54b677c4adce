/*
 * A WPF user control that shows a list of ImageModel items from Files and keeps SelectedFiles in
 * step with the list's selection, with HasFilesSelected telling bound views whether anything is
 * selected. Display options such as selection mode, font size and the row or column limit are
 * dependency properties so they can be bound from markup. Releasing the left mouse button on the
 * control raises a bubbling Click routed event and then runs ClickCommand.
 * ListView_OnSelectionChanged applies each selection change to SelectedFiles one item at a time
 * rather than rebuilding it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evrefen.App;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.Models;
using Evrefen.iDeviceManager.MVVM;
using Unity;
using UserControl = System.Windows.Controls.UserControl;
using Button = System.Windows.Controls.Button;

namespace Evrefen.iDeviceManager.UserControls
{
    public sealed partial class FilesPreview : UserControl
    {
        /// <summary>
        /// Resolved once in the constructor and used only by the selection handler's catch block;
        /// it stays null when the Unity container is not set.
        /// </summary>
        private readonly ILogging _logger;

        public static readonly DependencyProperty SelectedFilesProperty =
            DependencyProperty.Register(nameof(SelectedFiles), typeof(ObservableRangeCollection<ImageModel>), typeof(FilesPreview));

        /// <summary>
        /// The metadata default is one collection object shared by every FilesPreview, so the
        /// constructor assigns each control its own instance.
        /// </summary>
        public static readonly DependencyProperty FilesProperty =
            DependencyProperty.Register(nameof(Files), typeof(ObservableRangeCollection<ImageModel>), typeof(FilesPreview),
                new PropertyMetadata(new ObservableRangeCollection<ImageModel>()));

        public static readonly DependencyProperty FontSizeProperty =
            DependencyProperty.Register(nameof(FontSize), typeof(double), typeof(FilesPreview), new PropertyMetadata(14d));

        public static readonly DependencyProperty IsMultiSelectCheckBoxEnabledProperty =
            DependencyProperty.Register(nameof(IsMultiSelectCheckBoxEnabled), typeof(bool), typeof(FilesPreview), new PropertyMetadata(false));

        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register(nameof(SelectionMode), typeof(SelectionMode), typeof(FilesPreview), new PropertyMetadata(SelectionMode.Single));

        public static readonly DependencyProperty HasFilesSelectedProperty =
            DependencyProperty.Register(nameof(HasFilesSelected), typeof(bool), typeof(FilesPreview), new PropertyMetadata(false));

        /// <summary>
        /// The metadata default of int.MaxValue leaves the count unlimited, but the constructor
        /// sets 5 as the local value for every instance.
        /// </summary>
        public static readonly DependencyProperty MaximumRowsOrColumnsProperty =
            DependencyProperty.Register(nameof(MaximumRowsOrColumns), typeof(int), typeof(FilesPreview), new PropertyMetadata(int.MaxValue));

        /// <summary>
        /// Bubbling lets any ancestor element handle Click without subscribing to this control
        /// directly.
        /// </summary>
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
                                                                        "Click",
                                                                        RoutingStrategy.Bubble,
                                                                        typeof(RoutedEventHandler),
                                                                        typeof(FilesPreview));

        public static DependencyProperty ClickCommandProperty = DependencyProperty.Register(nameof(ClickCommand), typeof(ICommand), typeof(FilesPreview));

        /// <summary>
        ///     Raised when the button is clicked. The semantics are identical to <see cref="ButtonBase.Click" />.
        /// </summary>
        public new event RoutedEventHandler Click
        {
            // Handlers go into the routed event store, so they run through RaiseEvent rather than
            // through a delegate field.
            add => AddHandler(ClickEvent, value);
            remove => RemoveHandler(ClickEvent, value);
        }

        //
        // Summary:
        //     Gets or sets a command that is invoked when the button is clicked. The semantics
        //     are identical to System.Windows.Controls.Primitives.ButtonBase.Command.
        //
        // Returns:
        //     A command to execute when the button is clicked.
        public ICommand ClickCommand
        {
            get => (ICommand)GetValue(ClickCommandProperty);

            set => SetValue(ClickCommandProperty, value);
        }

        public ObservableRangeCollection<ImageModel> Files
        {
            get => (ObservableRangeCollection<ImageModel>)GetValue(FilesProperty);

            set => SetValue(FilesProperty, value);
        }

        public bool IsMultiSelectCheckBoxEnabled
        {
            get => (bool)GetValue(IsMultiSelectCheckBoxEnabledProperty);

            set => SetValue(IsMultiSelectCheckBoxEnabledProperty, value);
        }

        public SelectionMode SelectionMode
        {
            get => (SelectionMode)GetValue(SelectionModeProperty);

            set => SetValue(SelectionModeProperty, value);
        }

        public ObservableRangeCollection<ImageModel> SelectedFiles
        {
            get => (ObservableRangeCollection<ImageModel>)GetValue(SelectedFilesProperty);

            set => SetValue(SelectedFilesProperty, value);
        }

        public bool HasFilesSelected
        {
            get => (bool)GetValue(HasFilesSelectedProperty);

            set => SetValue(HasFilesSelectedProperty, value);
        }

        /// <summary>
        /// The maximum number of rows or columns in which the items are arranged
        /// </summary>
        public int MaximumRowsOrColumns
        {
            get => (int)GetValue(MaximumRowsOrColumnsProperty);

            set => SetValue(MaximumRowsOrColumnsProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);

            set => SetValue(FontSizeProperty, value);
        }

        public FilesPreview()
        {
            // The null-conditional keeps construction from throwing when no container has been set
            // up.
            _logger = ViewModelLocator.UnityContainer?.Resolve<ILogging>();

            // Both collections are created before InitializeComponent, so anything the markup
            // reads from them finds a non-null collection.
            Files = new ObservableRangeCollection<ImageModel>();
            SelectedFiles = new ObservableRangeCollection<ImageModel>();

            // This local value overrides the int.MaxValue metadata default, and a binding or
            // setter on the consumer's side can still replace it.
            MaximumRowsOrColumns = 5;

            InitializeComponent();

            // Every left button release that reaches the control counts as a click, with no check
            // for a matching press.
            this.MouseLeftButtonUp += (sender, args) =>
            {
                OnClick();
            };
        }

        private void RaiseClickEvent()
        {
            var newEventArgs = new RoutedEventArgs(ClickEvent);
            // Routed handlers run first, and the command runs only after RaiseEvent has returned.
            RaiseEvent(newEventArgs);

            // The command always receives null as its parameter.
            ClickCommand?.Execute(null);
        }

        private void OnClick()
        {
            RaiseClickEvent();
        }

        /// <summary>
        /// The selection is mirrored incrementally: selecting A gives SelectedFiles [A]; adding B
        /// reports only B, giving [A, B]; deselecting A reports only A, giving [B] with
        /// HasFilesSelected still true.
        /// </summary>
        private void ListView_OnSelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            try
            {
                if (args is null)
                {
                    return;
                }

                if (args.AddedItems != null)
                {
                    // The foreach casts each item to ImageModel, so an item of another type throws
                    // InvalidCastException, which the catch block logs.
                    foreach (ImageModel model in args.AddedItems)
                    {
                        if (model != null)
                        {
                            SelectedFiles.Add(model);
                        }
                    }
                }

                if (args.RemovedItems != null)
                {
                    // Removals run after additions; when one event both adds and removes the same
                    // model, the model ends up absent.
                    foreach (ImageModel model in args.RemovedItems)
                    {
                        if (model != null)
                        {
                            SelectedFiles.Remove(model);
                        }
                    }
                }

                // This is computed from SelectedFiles after both loops, so it is true exactly when
                // at least one model remains.
                HasFilesSelected = SelectedFiles.Any();
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so items handled before the failure
                // stay applied and HasFilesSelected keeps its previous value.
                _logger.Error(ex);
            }
        }
    }
}
