using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Evrefen.App
{
    /// <summary>
    /// Base of view models and models: keeps property values by name and raises
    /// <see cref="INotifyPropertyChanged.PropertyChanged"/> when a value changes.
    /// </summary>
    public abstract class NotifyPropertyChanged : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns the stored value, or the default of <typeparamref name="T"/> when none was set.
        /// </summary>
        protected T GetValue<T>([CallerMemberName] string propertyName = null)
        {
            return GetValue(propertyName, default(T));
        }

        /// <summary>
        /// Returns the stored value, or <paramref name="defaultValue"/> when none was set.
        /// </summary>
        protected T GetValue<T>(string propertyName, T defaultValue)
        {
            lock (_values)
            {
                return _values.TryGetValue(propertyName, out var value) ? (T)value : defaultValue;
            }
        }

        /// <summary>
        /// Returns the stored value of the calling property, or <paramref name="defaultValue"/>.
        /// </summary>
        protected T GetValue<T>(T defaultValue, [CallerMemberName] string propertyName = null) where T : struct
        {
            return GetValue(propertyName, defaultValue);
        }

        /// <summary>
        /// Stores the value and raises PropertyChanged when it differs from the current one.
        /// <paramref name="defaultValue"/> stands for the current value while none was stored.
        /// </summary>
        protected bool SetValue<T>(T value, [CallerMemberName] string propertyName = null, T defaultValue = default)
        {
            lock (_values)
            {
                var current = _values.TryGetValue(propertyName, out var stored) ? (T)stored : defaultValue;
                _values[propertyName] = value;
                if (EqualityComparer<T>.Default.Equals(current, value))
                    return false;
            }

            OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
