/*
 * Base for the view models. It connects view load and unload commands to the abstract OnLoaded and
 * OnUnloaded hooks and logs any exception they throw. Property-change notifications are pushed
 * onto the application dispatcher, so setters can be called from any thread.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using RelayCommand = GalaSoft.MvvmLight.Command.RelayCommand;
using Evrefen.Diagnostics;

namespace Evrefen.MobileDevice.Repair.ViewModels
{
	public abstract class ViewModelBase : Evrefen.App.NotifyPropertyChanged
	{
		protected ViewModelBase(ILogging logging)
		{
			Logging = logging;
			// Both commands keep a strong reference to their lambda and swallow hook exceptions
			// after logging, so a failing hook never propagates to the view.
			ViewLoadedCommand = ViewLoadedCommand ?? new RelayCommand(() =>
			{
				try
				{
					OnLoaded();
				}
				catch (Exception e)
				{
					Logging.Error(e);
				}
			}, true);
			ViewUnloadedCommand = ViewUnloadedCommand ?? new RelayCommand(() =>
			{
				try
				{
					OnUnloaded();
				}
				catch (Exception e)
				{
					Logging.Error(e);
				}
			}, true);
		}

		public ILogging Logging { get; }

		public Cursor Cursor
		{
			get => GetValue(nameof(Cursor), Cursors.Arrow);
			set => SetValue(value);
		}

		public string Title
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public ICommand ViewLoadedCommand { get; set; }

		public ICommand ViewUnloadedCommand { get; set; }

		/// <summary>
		/// With no dispatcher the notification is dropped. Otherwise it is raised on the dispatcher
		/// thread, and a background setter waits until the UI thread has handled it.
		/// </summary>
		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			if (Application.Current.Dispatcher == null) return;
			UpdateUI(() => base.OnPropertyChanged(propertyName));
		}

		/// <summary>
		/// Dispatcher.Invoke runs the action synchronously on the UI thread and blocks the caller
		/// until the action finishes.
		/// </summary>
		protected void UpdateUI(Action pre)
		{
			Application.Current.Dispatcher.Invoke(pre);
		}

		protected abstract void OnLoaded();

		protected abstract void OnUnloaded();
	}
}
