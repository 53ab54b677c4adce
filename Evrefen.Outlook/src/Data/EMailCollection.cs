using System.Collections;

namespace Evrefen.Outlook.Data
{
	/// <summary>
	/// The list of EMail objects that the back end reads and the controls show.
	/// </summary>
	internal class EMailCollection : CollectionBase
	{
		internal EMail this[int index]
		{
			get { return (EMail)this.List[index]; }
		}

		/// <summary>
		/// The accounts of one profile, or null when the profile has none.
		/// </summary>
		internal EMailCollection this[string profile]
		{
			get
			{
				EMailCollection col = new EMailCollection();
				foreach (EMail mail in this.List)
					if (mail.Profile == profile)
						col.Add(mail);
				return col.Count > 0 ? col : null;
			}
		}

		internal void Add(EMail item)
		{
			this.List.Add(item);
		}
	}
}
