using System;

namespace Evrefen.RegistrySearch
{
	/// <summary>Number of keys searched so far.</summary>
	internal class SearchKeyCountEventArgs : EventArgs
	{
		internal SearchKeyCountEventArgs(int value)
		{
			Value = value;
		}

		internal int Value { get; private set; }
	}
}
