using System;
using Microsoft.Win32;

namespace Evrefen.Common.RegistryLib
{
    /// <summary>
    /// Searches the registry for a word in key names, value names and values. Found entries are
    /// reported through RegistryKeyFound; with raiseStatusEvents set, the progress events fire too.
    /// </summary>
    public class SearchAPI : ISearch
    {
        protected SearchParams _searchparams;
        protected int _turbocounter;
        protected int _searchedkeys;
        private readonly bool _raisestatusevents;

        public event EventHandler<EventArgs<RegKey>> CurrentScanedKey;
        public event EventHandler Finish;
        public event EventHandler<EventArgs<RegKey>> RegistryKeyFound;
        public event EventHandler<EventArgs<int>> SearchedKeyCount;

        public SearchAPI(bool raiseStatusEvents)
        {
            _raisestatusevents = raiseStatusEvents;
        }

        public bool IsStopped { get; set; }

        public int SearchedKeys
        {
            get { return _searchedkeys; }
        }

        public SearchParams SearchParams
        {
            get { return _searchparams; }
        }

        public virtual void Start(SearchParams searchParams)
        {
            // Null params or a null MainKeys list throw before the counters are reset, so the
            // counts of the previous run stay readable.
            if (searchParams == null || searchParams.MainKeys == null)
            {
                throw (new NullReferenceException("searchParams"));
            }
            _searchparams = searchParams;
            // Every run starts from zero and clears the stop flag; otherwise a Stop from an
            // earlier run would end this one at once.
            _searchedkeys = 0;
            _turbocounter = 0;
            IsStopped = false;
            foreach (RegistryKey mainKey in searchParams.MainKeys)
            {
                if (mainKey != null)
                {
                    // An absent StartSubKey starts the search at the root of each main key.
                    SearchKey(mainKey, searchParams.StartSubKey ?? string.Empty);
                }
            }
            // Finish fires after every run that passes the null check, including one ended by
            // Stop.
            OnFinish(null);
        }

        private void SearchKey(RegistryKey mainKey, string subKey)
        {
            RegistryKey rk;
            // Keys that cannot be opened, for example for lack of rights, are skipped silently
            // together with their whole subtree.
            try
            {
                rk = mainKey.OpenSubKey(subKey, false);
            }
            catch (Exception)
            {
                return;
            }
            if (rk == null)
            {
                return;
            }
            // Each handle is disposed when its subtree is done, so the recursion holds one open
            // key per depth level.
            using (rk)
            {
                // Values are matched before subkeys; with OnlyKeys no value is read at all.
                if (!_searchparams.OnlyKeys)
                {
                    foreach (string valueName in rk.GetValueNames())
                    {
                        if (IsStopped) return;
                        object value = null;
                        try { value = rk.GetValue(valueName); }
                        catch { /* value of a foreign user: name is still matched */ }
                        // Values are compared through ToString, so a byte[] value is matched as
                        // the text "System.Byte[]", not by its content.
                        if (Matches(valueName) || (value != null && Matches(value.ToString())))
                        {
                            RaiseKeyFoundEvent(mainKey, subKey, valueName, value);
                        }
                    }
                }
                foreach (string name in rk.GetSubKeyNames())
                {
                    if (IsStopped) return;
                    // Builds the path relative to the main key: "Software" and "Foo" give
                    // "Software\Foo", and at the root just "Foo".
                    string newSubKey = subKey.Length == 0 ? name : subKey + '\\' + name;
                    // Every visited subkey counts, matched or not, and is reported before its own
                    // subtree is searched.
                    _searchedkeys++;
                    OnSearchedKeyCount(new EventArgs<int>(_searchedkeys));
                    RaiseCurrentScanedKeyEvent(mainKey, newSubKey, null, null);
                    if (Matches(name))
                    {
                        // A key-name hit has null KeyName and KeyValue, which tells it apart from
                        // a value hit.
                        RaiseKeyFoundEvent(mainKey, newSubKey, null, null);
                    }
                    SearchKey(mainKey, newSubKey);
                }
            }
        }

        private bool Matches(string text)
        {
            // With Phrase a substring is enough: "run" matches "RunOnce" when not case sensitive.
            // Without Phrase the whole text must equal SearchWord.
            StringComparison comparison = _searchparams.CaseSensitiv ? StringComparison.Ordinal : StringComparison.InvariantCultureIgnoreCase;
            if (_searchparams.Phrase)
            {
                return text.IndexOf(_searchparams.SearchWord, comparison) != -1;
            }
            return string.Equals(text, _searchparams.SearchWord, comparison);
        }

        public void Stop()
        {
            // Only sets the flag; the thread running Start ends at the next value or subkey it
            // checks.
            IsStopped = true;
        }

        protected void RaiseKeyFoundEvent(RegistryKey mainKey, string subKey, string keyName, object keyValue)
        {
            // The handler is copied to a local so that an unsubscribe between the null test and
            // the call cannot leave a null delegate.
            EventHandler<EventArgs<RegKey>> handler = RegistryKeyFound;
            if (handler != null)
            {
                handler(this, new EventArgs<RegKey>(new RegKey { MainKey = mainKey, SubKey = subKey, KeyName = keyName, KeyValue = keyValue }));
            }
        }

        protected void RaiseCurrentScanedKeyEvent(RegistryKey mainKey, string subKey, string keyName, object keyValue)
        {
            EventHandler<EventArgs<RegKey>> handler = CurrentScanedKey;
            // Progress events depend on raiseStatusEvents; RegistryKeyFound and Finish fire
            // regardless.
            if (_raisestatusevents && handler != null)
            {
                handler(this, new EventArgs<RegKey>(new RegKey { MainKey = mainKey, SubKey = subKey, KeyName = keyName, KeyValue = keyValue }));
            }
        }

        protected void OnSearchedKeyCount(EventArgs<int> e)
        {
            EventHandler<EventArgs<int>> handler = SearchedKeyCount;
            if (_raisestatusevents && handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnFinish(EventArgs e)
        {
            EventHandler handler = Finish;
            if (handler != null)
            {
                // Handlers never receive null args.
                handler(this, e ?? EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            // Dispose only stops a running search; no registry handle is held outside SearchKey.
            IsStopped = true;
            GC.SuppressFinalize(this);
        }
    }
}
