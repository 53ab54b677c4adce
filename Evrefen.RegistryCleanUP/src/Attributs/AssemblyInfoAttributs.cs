/*
 * Defines three assembly-level attributes. Each stores the one string given to its constructor and
 * exposes it read-only through Value. AttributeUsage leaves AllowMultiple at its default of false,
 * so each may appear at most once per assembly.
 */
using System;

namespace Evrefen.RegistryCleanUP.Attributs
{
	[AttributeUsage(AttributeTargets.Assembly)]
	public class AssemblyInfoEMailAttribute:Attribute
	{
		
		private string _value;
		/// <summary>
		/// Value has no setter, so the constructor's string cannot change afterwards.
		/// </summary>
		public string Value
		{
			get	{	return _value;	}
		}
		public AssemblyInfoEMailAttribute(string value)
		{
			_value=value;
		}
	}

	[AttributeUsage(AttributeTargets.Assembly)]
	public class AssemblyViewVersionAttribute:Attribute
	{
		private string _value;
		public string Value
		{
			get{	return _value;}
		}
		public AssemblyViewVersionAttribute(string value)
		{
			_value=value;
		}
	}

	[AttributeUsage(AttributeTargets.Assembly)]
	public class AssemblySupportEMailAttribute:Attribute
	{
		
		private string _value;
		public string Value
		{
			get{		return _value;	}
		}
		public AssemblySupportEMailAttribute(string value)
		{
			_value=value;
		}
	}
}
