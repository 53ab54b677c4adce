using System.Collections;

namespace Evrefen.Outlook.Data
{
	/// <summary>
	/// The list of Signature objects that the back end reads and the controls show.
	/// </summary>
	internal class SignatureCollection : CollectionBase
	{
		internal Signature this[int index]
		{
			get { return (Signature)this.List[index]; }
		}

		/// <summary>
		/// The signature with the given name, or null.
		/// </summary>
		internal Signature this[string name]
		{
			get
			{
				foreach (Signature sign in this.List)
					if (sign.Name == name)
						return sign;
				return null;
			}
		}

		internal void Add(Signature item)
		{
			this.List.Add(item);
		}
	}
}
