/*
 * Base for the app's view models. It holds the logger, exposes Cursor and Title through the
 * inherited GetValue/SetValue, and wires the view's loaded and unloaded commands to the abstract
 * OnLoaded/OnUnloaded hooks, logging any exception instead of letting it escape. Property-change
 * notifications are sent on the WPF dispatcher thread, and are dropped when there is no
 * Application dispatcher.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Command;
using Evrefen.App;
using Evrefen.Diagnostics;

namespace Evrefen.iDeviceManager.ViewModels
{
    public abstract class ViewModelBase : NotifyPropertyChanged
    {
        public ILogging Logging { get; }

        public Cursor Cursor
        {
            // Reads as the arrow cursor until a value is set.
            get => GetValue(nameof(Cursor), Cursors.Arrow);
            set => SetValue(value, nameof(Cursor), null);
        }

        public string Title
        {
            get => GetValue<string>(nameof(Title), null);
            set => SetValue(value, nameof(Title), null);
        }

        public ICommand? ViewLoadedCommand { get; set; }

        public ICommand? ViewUnloadedCommand { get; set; }

        protected ViewModelBase(ILogging logging)
        {
            Logging = logging;
            // ??= keeps a command that a derived class set through a property initializer, because
            // derived initializers run before this base constructor body. The true argument is
            // MVVM Light's keepTargetAlive, which holds a strong reference to the lambda.
            ViewLoadedCommand ??= new RelayCommand(() =>
            {
                try
                {
                    OnLoaded();
                }
                catch (Exception ex)
                {
                    Logging.Error(ex);
                }
            }, true);

            ViewUnloadedCommand ??= new RelayCommand(() =>
            {
                try
                {
                    OnUnloaded();
                }
                catch (Exception ex)
                {
                    Logging.Error(ex);
                }
            }, true);
        }

        protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            // With no Application or dispatcher, notifications are discarded rather than raised on
            // the calling thread.
            if (Application.Current?.Dispatcher == null)
                return;

            UpdateUi(() => base.OnPropertyChanged(propertyName));
        }

        /// <summary>
        /// The returned task is not awaited, so only the part of pre before its first await runs
        /// within this call.
        /// </summary>
        protected void UpdateUi(Func<Task> pre)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null)
                return;

            // Already on the UI thread: run inline. Otherwise Invoke blocks the caller until the
            // dispatcher has run pre.
            if (dispatcher.CheckAccess())
                pre();
            else
                dispatcher.Invoke(pre);
        }

        protected void UpdateUi(Action pre)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null)
                return;

            if (dispatcher.CheckAccess())
                pre();
            else
                dispatcher.Invoke(pre);
        }

        protected abstract void OnLoaded();
        protected abstract void OnUnloaded();
    }
}
