using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Evrefen.Configuration
{
    /// <summary>
    /// A named container of settings values, kept as a JSON file
    /// (&lt;local folder&gt;/Settings/&lt;ContainerName&gt;.json). Values are read by the calling
    /// property's name; a value never stored reads as the given default.
    /// </summary>
    public abstract class SettingsContainer
    {
        private readonly object _lock = new object();
        private Dictionary<string, string> _values;

        protected abstract string ContainerName { get; }

        protected SystemConfiguration SystemConfiguration { get; } = new SystemConfiguration();

        private string FilePath => Path.Combine(SystemConfiguration.LocalFolder.Path, "Settings", ContainerName + ".json");

        protected T GetValue<T>(T defaultValue = default, [CallerMemberName] string propertyName = null)
        {
            lock (_lock)
            {
                var values = Load();
                if (propertyName == null || !values.TryGetValue(propertyName, out var json))
                    return defaultValue;
                try
                {
                    return JsonConvert.DeserializeObject<T>(json);
                }
                catch (JsonException)
                {
                    return defaultValue;
                }
            }
        }

        protected void SetValue<T>(T value, [CallerMemberName] string propertyName = null)
        {
            lock (_lock)
            {
                var values = Load();
                values[propertyName] = JsonConvert.SerializeObject(value);
                Save(values);
            }
        }

        protected void SetValue<T>(T value, string propertyName, T defaultValue)
        {
            SetValue(value, propertyName);
        }

        /// <summary>
        /// Removes every value of this container.
        /// </summary>
        protected Task ResetAsync()
        {
            return Task.Run(() =>
            {
                lock (_lock)
                {
                    _values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        File.Delete(FilePath);
                }
            });
        }

        private Dictionary<string, string> Load()
        {
            if (_values != null)
                return _values;
            _values = File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
            return _values;
        }

        private void Save(Dictionary<string, string> values)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
        }
    }
}
