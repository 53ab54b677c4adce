// Stand-in for Microsoft.Toolkit.Uwp.Notifications.ToastArguments ("key=value;key=value").
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Toolkit.Uwp.Notifications
{
    public class ToastArguments
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        /// <summary>
        /// Returns nothing here; the library's Add returns the arguments so calls can be chained.
        /// </summary>
        public void Add(string key, string value)
        {
            _values[key] = value;
        }

        public bool TryGetValue(string key, out string value)
        {
            return _values.TryGetValue(key, out value);
        }

        public static ToastArguments Parse(string toParse)
        {
            var result = new ToastArguments();
            foreach (var pair in (toParse ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var index = pair.IndexOf('=');
                if (index < 0)
                    result.Add(Uri.UnescapeDataString(pair), null);
                else
                    result.Add(Uri.UnescapeDataString(pair.Substring(0, index)), Uri.UnescapeDataString(pair.Substring(index + 1)));
            }
            return result;
        }

        public override string ToString()
        {
            return string.Join(";", _values.Select(p => p.Value == null
                ? Uri.EscapeDataString(p.Key)
                : Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
        }
    }
}
