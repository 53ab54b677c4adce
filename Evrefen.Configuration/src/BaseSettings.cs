using System.Runtime.CompilerServices;

namespace Evrefen.Configuration
{
    /// <summary>
    /// Base of the page settings. Adds reading by an explicit name and writing with a default; they
    /// stand in the derived class so that such a call binds here rather than to the overloads of
    /// <see cref="SettingsContainer"/> (a string setter's SetValue(value, null) passes a default, not a name).
    /// </summary>
    public abstract class BaseSettings : SettingsContainer
    {
        protected T GetValue<T>(string propertyName, T defaultValue)
        {
            return base.GetValue(defaultValue, propertyName);
        }

        /// <summary>
        /// Stores the value under the calling property's name; <paramref name="defaultValue"/> is
        /// what the setting reads as while unset.
        /// </summary>
        protected void SetValue<T>(T value, T defaultValue, [CallerMemberName] string propertyName = null)
        {
            base.SetValue(value, propertyName);
        }
    }
}
