namespace Evrefen.SystemControl.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Text.RegularExpressions;

    using Evrefen.Tweak;

    /// <summary>
    /// Firefox settings of the default profile (%APPDATA%\Mozilla\Firefox\profiles.ini). Values are read from
    /// prefs.js and user.js; changes are written to user.js, which Firefox applies at its next start.
    /// </summary>
    public class FirefoxConfig
    {
        private const string PREF_SIDEBAR = "sidebar.position_start";
        private const string PREF_SCROLLING_TEXT = "browser.display.enable_marquee";
        private const string PREF_CONNECTION_TIMEOUT = "network.http.connection-timeout";
        private const int DEFAULT_CONNECTION_TIMEOUT = 90;
        /// <summary>
        /// Matches one whole user_pref line. The value runs up to the final ");" on that line. For
        /// example, user_pref("network.prefetch-next", false); gives that name and the value false.
        /// </summary>
        private static readonly Regex PrefLine = new Regex("^\\s*user_pref\\(\"(?<name>[^\"]+)\",\\s*(?<value>.+?)\\);\\s*$");

        /// <summary>One setting: "options" tweaks are switched on and off, "optimize" tweaks take the value of an OptimizeMode.</summary>
        public class Tweak
        {
            public string Name { get; set; }
            public string ParamType { get; set; }
            public string Pref { get; set; }
            public object Current { get; set; }
            /// <summary>Values for Standard, Moderate, Optimal and Turbo (optimize tweaks only).</summary>
            public object[] ModeValues { get; set; }
        }

        /// <summary>
        /// Each Current is the value used when the pref is absent. ReadTweaks copies the entries,
        /// but the copies share the ModeValues arrays. ModeValues is indexed by the OptimizeMode
        /// byte, 0 to 3.
        /// </summary>
        private static readonly Tweak[] TweakTable =
            {
                new Tweak { Name = "Load pages before they are needed (prefetch)", ParamType = "options", Pref = "network.prefetch-next", Current = true },
                new Tweak { Name = "Warn when closing several tabs", ParamType = "options", Pref = "browser.tabs.warnOnClose", Current = true },
                new Tweak { Name = "Use the disk cache", ParamType = "options", Pref = "browser.cache.disk.enable", Current = true },
                new Tweak { Name = "Connections per server", ParamType = "optimize", Pref = "network.http.max-persistent-connections-per-server", Current = 6, ModeValues = new object[] { 6, 8, 10, 16 } },
                new Tweak { Name = "Delay before the first paint", ParamType = "optimize", Pref = "nglayout.initialpaint.delay", Current = 250, ModeValues = new object[] { 250, 150, 100, 0 } }
            };

        public string ProfileDirectory
        {
            get
            {
                string root = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Mozilla"), "Firefox");
                string ini = Path.Combine(root, "profiles.ini");
                if (!File.Exists(ini))
                {
                    return null;
                }
                string path = null;
                bool isRelative = true;
                // The first section that has a Path= entry decides. Its IsRelative is read up to
                // the next section header; without one, the path counts as relative.
                foreach (var line in File.ReadAllLines(ini))
                {
                    if (line.StartsWith("[") && path != null)
                    {
                        break;
                    }
                    if (line.StartsWith("IsRelative=", StringComparison.OrdinalIgnoreCase))
                    {
                        // 11 is the length of "IsRelative=".
                        isRelative = line.Substring(11).Trim() == "1";
                    }
                    else if (line.StartsWith("Path=", StringComparison.OrdinalIgnoreCase))
                    {
                        // 5 is the length of "Path=".
                        path = line.Substring(5).Trim();
                    }
                }
                if (path == null)
                {
                    return null;
                }
                // Relative entries use forward slashes; "Profiles/x.default" becomes
                // root\Profiles\x.default.
                return isRelative ? Path.Combine(root, path.Replace('/', Path.DirectorySeparatorChar)) : path;
            }
        }

        public bool IsInstalled
        {
            get
            {
                string dir = ProfileDirectory;
                return dir != null && Directory.Exists(dir);
            }
        }

        /// <summary>
        /// True for any running process named firefox, whichever profile it uses.
        /// </summary>
        public bool IsRunning()
        {
            return Process.GetProcessesByName("firefox").Length > 0;
        }

        private string UserJs
        {
            // Path.Combine throws when ProfileDirectory is null, so callers check IsInstalled
            // first.
            get { return Path.Combine(ProfileDirectory, "user.js"); }
        }

        /// <summary>All preferences of the profile: prefs.js first, user.js over it.</summary>
        public Dictionary<string, string> ReadPrefs()
        {
            var prefs = new Dictionary<string, string>();
            foreach (var file in new[] { Path.Combine(ProfileDirectory, "prefs.js"), UserJs })
            {
                if (!File.Exists(file))
                {
                    continue;
                }
                foreach (var line in File.ReadAllLines(file))
                {
                    var match = PrefLine.Match(line);
                    if (match.Success)
                    {
                        // A later line overwrites the same name, so user.js wins over prefs.js.
                        prefs[match.Groups["name"].Value] = match.Groups["value"].Value.Trim();
                    }
                }
            }
            return prefs;
        }

        private void WritePref(string name, object value)
        {
            // Bools are written as true or false, strings in quotes, and numbers in invariant
            // culture.
            string text = value is bool ? ((bool)value ? "true" : "false")
                : value is string ? "\"" + value + "\""
                : Convert.ToString(value, CultureInfo.InvariantCulture);
            var lines = new List<string>();
            if (File.Exists(UserJs))
            {
                lines.AddRange(File.ReadAllLines(UserJs));
            }
            // Every earlier line for this name is removed, so user.js keeps one line per pref,
            // appended at the end. All other lines are written back unchanged.
            lines.RemoveAll(line =>
                {
                    var match = PrefLine.Match(line);
                    return match.Success && match.Groups["name"].Value == name;
                });
            lines.Add(string.Format("user_pref(\"{0}\", {1});", name, text));
            File.WriteAllLines(UserJs, lines.ToArray());
        }

        /// <summary>
        /// Tried in order: bool (any case), then invariant int, else the text without surrounding
        /// quotes. For example, "True" gives true, "250" gives 250 and "\"a\"" gives a.
        /// </summary>
        private static object Parse(string text, object defaultValue)
        {
            if (text == null)
            {
                return defaultValue;
            }
            bool b;
            if (bool.TryParse(text, out b))
            {
                return b;
            }
            int i;
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            {
                return i;
            }
            return text.Trim('"');
        }

        public List<Tweak> ReadTweaks()
        {
            var prefs = ReadPrefs();
            var tweaks = new List<Tweak>();
            foreach (var template in TweakTable)
            {
                string text;
                prefs.TryGetValue(template.Pref, out text);
                tweaks.Add(new Tweak { Name = template.Name, ParamType = template.ParamType, Pref = template.Pref, ModeValues = template.ModeValues, Current = Parse(text, template.Current) });
            }
            return tweaks;
        }

        public void SetTweak(Tweak tweak, bool value)
        {
            if (tweak == null)
            {
                return;
            }
            // Written as a bool whatever the tweak's type.
            WritePref(tweak.Pref, value);
            tweak.Current = value;
        }

        public void SetTweak(List<Tweak> tweaks, OptimizeMode mode)
        {
            // Modes above 3 are ignored because ModeValues holds four entries.
            if (tweaks == null || (byte)mode > 3)
            {
                return;
            }
            foreach (var tweak in tweaks)
            {
                if (tweak.ModeValues == null)
                {
                    continue;
                }
                WritePref(tweak.Pref, tweak.ModeValues[(byte)mode]);
                tweak.Current = tweak.ModeValues[(byte)mode];
            }
        }

        /// <summary>The mode whose values all optimize tweaks have; Standard when they match none.</summary>
        public OptimizeMode GetOptimizeMode()
        {
            var tweaks = ReadTweaks().FindAll(tweak => tweak.ModeValues != null);
            // Only modes 3 down to 1 are compared; mode 0 is the fallback.
            for (byte mode = 3; mode > 0; mode--)
            {
                // Equals compares boxed values, so a pref read as int 6 matches the table's 6, but
                // a quoted "6" does not.
                if (tweaks.TrueForAll(tweak => Equals(tweak.Current, tweak.ModeValues[mode])))
                {
                    return (OptimizeMode)mode;
                }
            }
            return OptimizeMode.Standard;
        }

        public bool IsSidebarOnRight()
        {
            string text;
            ReadPrefs().TryGetValue(PREF_SIDEBAR, out text);
            // An absent pref counts as true, so only an explicit false reports the right side.
            // SetSidebar stores the negation.
            return Equals(Parse(text, true), false);
        }

        public void SetSidebar(bool right)
        {
            WritePref(PREF_SIDEBAR, !right);
        }

        public bool IsScrollingTextActive()
        {
            string text;
            ReadPrefs().TryGetValue(PREF_SCROLLING_TEXT, out text);
            // An absent pref counts as active, and a value that is not a bool counts as inactive.
            return Equals(Parse(text, true), true);
        }

        public void SetScrollingText(bool active)
        {
            WritePref(PREF_SCROLLING_TEXT, active);
        }

        public int GetConnectionTimeout()
        {
            string text;
            ReadPrefs().TryGetValue(PREF_CONNECTION_TIMEOUT, out text);
            object value = Parse(text, DEFAULT_CONNECTION_TIMEOUT);
            // A missing or non-integer value gives 90.
            return value is int ? (int)value : DEFAULT_CONNECTION_TIMEOUT;
        }

        public void SetConnectionTimeout(int seconds)
        {
            WritePref(PREF_CONNECTION_TIMEOUT, seconds);
        }
    }
}
