/*
 * Runs a registry search on a background thread and passes its progress, hits and end to the
 * search window through Searcher's own events, with Searcher as the sender. Each Start builds a
 * new Search, wires its events and then starts it. StopSearch and Dispose act on the most recent
 * Search. Key and value browsing is a separate, synchronous path that turns registry lists into
 * collections.
 */
using System;
using Evrefen.Common;
using Evrefen.Common.RegistryLib;

namespace Evrefen.RegistrySearch
{
	/// <summary>
	/// Runs a registry search (Evrefen.Common.RegistryLib.Search) on a worker thread and reads the
	/// keys and values the search window shows.
	/// </summary>
	internal class Searcher : IDisposable
	{
		private Search _search;
		private readonly RegistryFunctions _registryFunctions = new RegistryFunctions();

		internal event EventHandler SearchFinish;
		internal event SearchWordFoundEventHandler SearchWordFound;
		internal event SearchWordFoundEventHandler CurrentScanedKey;
		internal event SearchKeyCountEventHandler ScanedKeyCount;

		internal void Start(SearchParams searchParams)
		{
			_search = new Search(true);
			_search.RegistryKeyFound += (sender, e) => Raise(SearchWordFound, e.Value);
			_search.CurrentScanedKey += (sender, e) => Raise(CurrentScanedKey, e.Value);
			_search.SearchedKeyCount += (sender, e) =>
			{
				// Copying the delegate first means an unsubscribe between the null check and the
				// call cannot leave a null to invoke.
				SearchKeyCountEventHandler handler = ScanedKeyCount;
				if (handler != null) handler(this, new SearchKeyCountEventArgs(e.Value));
			};
			_search.Finish += (sender, e) =>
			{
				EventHandler handler = SearchFinish;
				if (handler != null) handler(this, EventArgs.Empty);
			};
			// The thread captures this local rather than the field, so a later Start or Dispose
			// reassigning _search does not change which search runs.
			Search search = _search;
			// A background thread does not keep the process alive once the window closes.
			new System.Threading.Thread(() => search.Start(searchParams)) { IsBackground = true, Name = "Searcher" }.Start();
		}

		internal void StopSearch()
		{
			if (_search != null)
			{
				_search.Stop();
			}
		}

		/// <summary>
		/// The direct sub keys of subKey in the named main key (e.g. "HKEY_CURRENT_USER").
		/// </summary>
		internal RegKeyCollection LoadRegistryKeys(string mainKeyName, string subKey)
		{
			return ToCollection(_registryFunctions.GetRegistrySubKeyNamesList(RegistryAPI.ConvertRegistryMainkey(mainKeyName), subKey, false, false));
		}

		/// <summary>
		/// The values of subKey in the named main key.
		/// </summary>
		internal RegKeyCollection GetRegistryValues(string mainKeyName, string subKey)
		{
			return ToCollection(_registryFunctions.GetRegistryValues(RegistryAPI.ConvertRegistryMainkey(mainKeyName), subKey, false, false));
		}

		public void Dispose()
		{
			// Stops the running search before the registry functions are disposed.
			StopSearch();
			_search = null;
			_registryFunctions.Dispose();
		}

		private void Raise(SearchWordFoundEventHandler handler, RegKey regKey)
		{
			if (handler != null) handler(this, new SearchWordFoundEventArgs(regKey));
		}

		private static RegKeyCollection ToCollection(RegKeyList list)
		{
			RegKeyCollection collection = new RegKeyCollection();
			// A null list yields an empty collection, never null.
			if (list != null)
			{
				foreach (RegKey regKey in list)
				{
					collection.Add(regKey);
				}
			}
			return collection;
		}
	}
}
