using System.Collections;

namespace Evrefen.Outlook.Data
{
	/// <summary>
	/// The list of Attachment objects that the back end reads and the controls show.
	/// </summary>
	internal class AttachmentCollection : CollectionBase
	{
		internal Attachment this[int index]
		{
			get { return (Attachment)this.List[index]; }
		}

		internal void Add(Attachment item)
		{
			this.List.Add(item);
		}
	}
}
