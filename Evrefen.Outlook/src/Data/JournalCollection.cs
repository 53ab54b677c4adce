using System.Collections;

namespace Evrefen.Outlook.Data
{
	/// <summary>
	/// The list of Journal objects that the back end reads and the controls show.
	/// </summary>
	internal class JournalCollection : CollectionBase
	{
		internal Journal this[int index]
		{
			get { return (Journal)this.List[index]; }
		}

		/// <summary>
		/// The journal whose Description is the given text (the list shows the descriptions), or null.
		/// </summary>
		internal Journal this[string description]
		{
			get
			{
				foreach (Journal jour in this.List)
					if (jour.Description == description)
						return jour;
				return null;
			}
		}

		internal void Add(Journal item)
		{
			this.List.Add(item);
		}
	}
}
