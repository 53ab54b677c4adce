namespace Evrefen.Common.Settings
{
	/// <summary>
	/// One setting of the settings file: section, name, value and value type name.
	/// </summary>
	internal class Option
	{
		internal string Name { get; set; }
		internal string Value { get; set; }
		internal string Section { get; set; }
		internal string Type { get; set; }
	}
}
