/*
 * Contract for a disposable registry search. Start runs it with SearchParams, and Stop or
 * IsStopped halts it. Events report each scanned key, each match, the running count and the
 * finish.
 */
using System;

namespace Evrefen.Common.RegistryLib
{
    interface ISearch : IDisposable
    {
        event EventHandler<EventArgs<RegKey>> CurrentScanedKey;
        void Dispose();
        event EventHandler Finish;
        bool IsStopped { get; set; }
        event EventHandler<EventArgs<RegKey>> RegistryKeyFound;
        event EventHandler<EventArgs<int>> SearchedKeyCount;
        int SearchedKeys { get; }
        Evrefen.Common.RegistryLib.SearchParams SearchParams { get; }
        void Start(SearchParams searchParams);
        void Stop();
    }
}
