using System;

namespace Evrefen.RegistryCleanUP.Attributs
{
	/// <summary>
	/// Web addresses of the maker (homepage, order page, support), read at runtime through
	/// reflection on the assembly.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public class AssemblyWWWAttribute : Attribute
	{
		public AssemblyWWWAttribute(string value)
		{
			Value = value;
		}

		public string Value { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Assembly)]
	public class AssemblyWWWOrderAttribute : AssemblyWWWAttribute
	{
		public AssemblyWWWOrderAttribute(string value) : base(value) { }
	}

	[AttributeUsage(AttributeTargets.Assembly)]
	public class AssemblyWWWSupportAttribute : AssemblyWWWAttribute
	{
		public AssemblyWWWSupportAttribute(string value) : base(value) { }
	}
}
