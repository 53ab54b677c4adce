/*
 * A WPF control that lists contacts, copies the list's selection into a bindable SelectedContacts
 * collection, and opens phone or email links through the shell. Selection changes from the list
 * named View reach ListView_OnSelectionChanged. That handler updates SelectedContacts and
 * HasSelected, then runs SelectCommand. Releasing the left mouse button on the control raises the
 * bubbling Click event and then runs ClickCommand. ContactsPreview_OnLoaded attaches both handlers
 * and ContactsPreview_OnUnloaded removes them. The SkypeForCalls setting chooses both the phone
 * icon and the call protocol.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Evrefen.App;
using MaterialDesignThemes.Wpf;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.iDeviceManager.MVVM;
using Evrefen.iDeviceManager.Models;
using Unity;

namespace Evrefen.iDeviceManager.UserControls
{
	/// <summary>
	/// Interaction logic for ContactsPreview.xaml
	/// </summary>
	public sealed partial class ContactsPreview
	{
		/// <summary>
		/// A reference-type default in metadata is one instance shared by every ContactsPreview, so
		/// the constructor gives each control its own collection.
		/// </summary>
		public static readonly DependencyProperty SelectedContactsProperty =
			DependencyProperty.Register(nameof(SelectedContacts), typeof(ObservableRangeCollection<PersonContactPreviewModel>), typeof(ContactsPreview),
				new PropertyMetadata(new ObservableRangeCollection<PersonContactPreviewModel>()));

		public static readonly DependencyProperty ContactsProperty =
			DependencyProperty.Register(nameof(Contacts), typeof(ObservableRangeCollection<PersonContactPreviewModel>), typeof(ContactsPreview),
				new PropertyMetadata(new ObservableRangeCollection<PersonContactPreviewModel>()));

		public static readonly DependencyProperty HeaderFontSizeProperty =
			DependencyProperty.Register(nameof(HeaderFontSize), typeof(double), typeof(ContactsPreview), new PropertyMetadata(16.0));

		public ObservableRangeCollection<PersonContactPreviewModel> Contacts
		{
			get => (ObservableRangeCollection<PersonContactPreviewModel>)GetValue(ContactsProperty);
			set => SetValue(ContactsProperty, value);
		}

		public SelectionMode SelectionMode
		{
			get => (SelectionMode)GetValue(SelectionModeProperty);
			set => SetValue(SelectionModeProperty, value);
		}

		public ObservableRangeCollection<PersonContactPreviewModel> SelectedContacts
		{
			get => (ObservableRangeCollection<PersonContactPreviewModel>)GetValue(SelectedContactsProperty);
			set => SetValue(SelectedContactsProperty, value);
		}

		public bool HasSelected
		{
			get => (bool)GetValue(HasSelectedProperty);
			set => SetValue(HasSelectedProperty, value);
		}

		public double HeaderFontSize
		{
			get => (double)GetValue(HeaderFontSizeProperty);
			set => SetValue(HeaderFontSizeProperty, value);
		}

		public PackIconKind PhoneIcon
		{
			get => (PackIconKind)GetValue(PhoneIconProperty);
			set => SetValue(PhoneIconProperty, value);
		}

		public static readonly DependencyProperty SelectionModeProperty =
			DependencyProperty.Register(nameof(SelectionMode), typeof(SelectionMode), typeof(ContactsPreview), new PropertyMetadata(SelectionMode.Single));

		public static readonly DependencyProperty HasSelectedProperty =
			DependencyProperty.Register(nameof(HasSelected), typeof(bool), typeof(ContactsPreview), new PropertyMetadata(false));

		public static readonly DependencyProperty PhoneIconProperty =
			DependencyProperty.Register(nameof(PhoneIcon), typeof(PackIconKind), typeof(ContactsPreview), new PropertyMetadata(PackIconKind.Phone));

		public static readonly RoutedEvent ClickEvent =
			EventManager.RegisterRoutedEvent(nameof(Click), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ContactsPreview));

		public event RoutedEventHandler Click
		{
			add => AddHandler(ClickEvent, value);
			remove => RemoveHandler(ClickEvent, value);
		}

		public static DependencyProperty ClickCommandProperty =
			DependencyProperty.Register(nameof(ClickCommand), typeof(ICommand), typeof(ContactsPreview));

		public ICommand ClickCommand
		{
			get => (ICommand)GetValue(ClickCommandProperty);
			set => SetValue(ClickCommandProperty, value);
		}

		public static DependencyProperty SelectCommandProperty =
			DependencyProperty.Register(nameof(SelectCommand), typeof(ICommand), typeof(ContactsPreview));

		public ICommand SelectCommand
		{
			get => (ICommand)GetValue(SelectCommandProperty);
			set => SetValue(SelectCommandProperty, value);
		}

		private readonly ILogging _logger;
		private readonly ResourceLoader _contactsResources;

		public ContactsPreview()
		{
			// _logger stays null when no container is set.
			_logger = ViewModelLocator.UnityContainer?.Resolve<ILogging>();
			_contactsResources = ResourceLoader.GetForCurrentView("ContactsPreview");

			// These run before InitializeComponent, so XAML bindings see this control's own
			// collections rather than the shared defaults.
			Contacts = new ObservableRangeCollection<PersonContactPreviewModel>();
			SelectedContacts = new ObservableRangeCollection<PersonContactPreviewModel>();

			InitializeComponent();

			// The icon is chosen once, at construction. Phone_OnClick reads the setting again on
			// each click.
			PhoneIcon = IsConfiguredForSkype() ? PackIconKind.Skype : PackIconKind.Phone;
		}

		private void RaiseClickEvent()
		{
			var clickArgs = new RoutedEventArgs(ClickEvent);
			RaiseEvent(clickArgs);
			// The routed event is raised before the command runs, and the command always gets a
			// null parameter.
			ClickCommand?.Execute(null);
		}

		private void OnClick()
		{
			RaiseClickEvent();
		}

		/// <summary>
		/// Additions are handled before removals, and Contains stops duplicates. Example: in Single
		/// mode, moving the selection from A to B gives AddedItems [B] and RemovedItems [A],
		/// leaving [B] and HasSelected true.
		/// </summary>
		private void ListView_OnSelectionChanged(object sender, SelectionChangedEventArgs args)
		{
			try
			{
				if (args == null)
					return;

				if (args.AddedItems != null)
				{
					// foreach casts each item to PersonContactPreviewModel, so an item of another
					// type throws InvalidCastException, which the catch below logs.
					foreach (PersonContactPreviewModel added in args.AddedItems)
					{
						if (added != null && !SelectedContacts.Contains(added))
							SelectedContacts.Add(added);
					}
				}

				if (args.RemovedItems != null)
				{
					foreach (PersonContactPreviewModel removed in args.RemovedItems)
					{
						if (removed != null)
							SelectedContacts.Remove(removed);
					}
				}

				HasSelected = SelectedContacts.Any();
				// The command receives the SelectedContacts collection itself.
				SelectCommand?.Execute(SelectedContacts);
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
			}
		}

		/// <summary>
		/// This only changes the list's selection; SelectedContacts is updated through
		/// ListView_OnSelectionChanged while that handler is attached.
		/// </summary>
		public void SelectAll()
		{
			View.SelectAll();
		}

		public void UnselectAll()
		{
			View.UnselectAll();
		}

		private void Phone_OnClick(object sender, RoutedEventArgs e)
		{
			// The Tag holds the number or address; a null, empty or whitespace Tag returns without
			// starting a process.
			var hyperLink = (System.Windows.Documents.Hyperlink)sender;
			if (string.IsNullOrWhiteSpace(hyperLink.Tag?.ToString()))
				return;

			try
			{
				// For example, Tag "123" becomes "callto:123" when Skype is configured and
				// "tel:123" otherwise. Process.Start hands the URI to the protocol handler
				// registered for that scheme.
				var phoneProtocol = IsConfiguredForSkype() ? "callto" : "tel";
				Process.Start($"{phoneProtocol}:{hyperLink.Tag}");
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
				// Messages come from the "ContactsPreview" resource set loaded in the constructor.
				MessageBox.Show(_contactsResources.GetString("ERROR_CouldntOpenPhoneClient"),
					_contactsResources.GetString("ERROR_CouldntOpenTitle"), MessageBoxButton.OK,
					MessageBoxImage.Exclamation);
			}
		}

		private void Email_OnClick(object sender, RoutedEventArgs e)
		{
			var hyperLink = (System.Windows.Documents.Hyperlink)sender;
			if (string.IsNullOrWhiteSpace(hyperLink.Tag?.ToString()))
				return;

			try
			{
				// A Tag of "a@b" becomes "mailto:a@b".
				Process.Start($"mailto:{hyperLink.Tag}");
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
				MessageBox.Show(_contactsResources.GetString("ERROR_CouldntOpenEmailClient"),
					_contactsResources.GetString("ERROR_CouldntOpenTitle"), MessageBoxButton.OK,
					MessageBoxImage.Exclamation);
			}
		}

		private bool IsConfiguredForSkype()
		{
			var contactSettings = ViewModelLocator.UnityContainer?.Resolve<ContactsPageSettings>();
			// This returns true only when the settings resolve to a non-null object whose
			// SkypeForCalls is true. Having no container or no settings yields false.
			return contactSettings is {SkypeForCalls: true};
		}

		private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			OnClick();
		}

		private void ContactsPreview_OnUnloaded(object sender, RoutedEventArgs e)
		{
			// Removing the handlers here pairs with adding them in ContactsPreview_OnLoaded, so
			// repeated load and unload cycles don't stack duplicate handlers.
			View.SelectionChanged -= ListView_OnSelectionChanged;
			MouseLeftButtonUp -= OnMouseLeftButtonUp;
		}

		private void ContactsPreview_OnLoaded(object sender, RoutedEventArgs e)
		{
			MouseLeftButtonUp += OnMouseLeftButtonUp;
			View.SelectionChanged += ListView_OnSelectionChanged;
		}
	}
}
