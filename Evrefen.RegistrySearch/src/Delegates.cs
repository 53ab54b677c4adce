using Evrefen.Common.RegistryLib;

namespace Evrefen.RegistrySearch
{
	/// <summary>The search panel asks for a search with these parameters.</summary>
	internal delegate void SearchHandler(SearchParams searchParams);

	/// <summary>The entry editor finished with this entry.</summary>
	internal delegate void RegistryKeyHandler(RegKey regKey);

	internal delegate void SearchKeyCountEventHandler(object sender, SearchKeyCountEventArgs e);
}
