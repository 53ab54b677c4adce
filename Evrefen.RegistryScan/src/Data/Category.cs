namespace Evrefen.RegistryScan.Data
{
	/// <summary>
	/// A scan category: its (localized) name, the text id of that name and its icon index.
	/// </summary>
	internal class Category
	{
		internal Category(string name, int name_ID, int icon_ID)
		{
			Name = name;
			Name_ID = name_ID;
			Icon_ID = icon_ID;
		}

		internal string Name { get; set; }

		internal int Name_ID { get; set; }

		internal int Icon_ID { get; set; }
	}
}
