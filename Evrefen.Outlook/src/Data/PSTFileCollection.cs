using System.Collections;

namespace Evrefen.Outlook.Data
{
	/// <summary>
	/// The list of PSTFile objects that the back end reads and the controls show.
	/// </summary>
	internal class PSTFileCollection : CollectionBase
	{
		internal PSTFile this[int index]
		{
			get { return (PSTFile)this.List[index]; }
		}

		internal void Add(PSTFile item)
		{
			this.List.Add(item);
		}
	}
}
