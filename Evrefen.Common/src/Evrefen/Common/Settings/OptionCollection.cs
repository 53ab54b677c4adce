using System.Collections;

namespace Evrefen.Common.Settings
{
	/// <summary>
	/// The settings read from a file. One entry per section and name (ignoring case of the name).
	/// </summary>
	internal class OptionCollection : CollectionBase
	{
		internal Option this[string xmlSection, string name]
		{
			get
			{
				foreach (Option o in this)
				{
					if (o.Section.Equals(xmlSection) && o.Name.ToLower().Equals(name.ToLower()))
					{
						return o;
					}
				}
				return null;
			}
		}

		internal int Add(Option value)
		{
			foreach (Option o in this)
			{
				// An entry with the same section and name replaces the earlier one.
				if (o.Section.ToLower().Equals(value.Section.ToLower()) && o.Name.ToLower().Equals(value.Name.ToLower()))
				{
					List.Remove(o);
					break;
				}
			}
			return List.Add(value);
		}
	}
}
