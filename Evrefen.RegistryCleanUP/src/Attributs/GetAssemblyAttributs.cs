using System;
using System.Reflection;

namespace Evrefen.RegistryCleanUP.Attributs
{
	/// <summary>
	/// Reads the product, copyright, e-mail and web attributes of this program's assembly.
	/// An attribute that is not set gives an empty string.
	/// </summary>
	internal static class GetAssemblyAttributs
	{
		private static T Get<T>() where T : Attribute
		{
			return (T)Attribute.GetCustomAttribute(typeof(GetAssemblyAttributs).Assembly, typeof(T), false);
		}

		internal static string GetProductAttribut()
		{
			AssemblyProductAttribute attr = Get<AssemblyProductAttribute>();
			return attr != null ? attr.Product : string.Empty;
		}

		internal static string GetCopyrightAttribut()
		{
			AssemblyCopyrightAttribute attr = Get<AssemblyCopyrightAttribute>();
			return attr != null ? attr.Copyright : string.Empty;
		}

		internal static string GetInfoEMailAttribut()
		{
			AssemblyInfoEMailAttribute attr = Get<AssemblyInfoEMailAttribute>();
			return attr != null ? attr.Value : string.Empty;
		}

		internal static string GetWWWAttribut()
		{
			// The exact type: the order and support attributes derive from this one.
			foreach (Attribute attr in Attribute.GetCustomAttributes(typeof(GetAssemblyAttributs).Assembly, typeof(AssemblyWWWAttribute), false))
			{
				if (attr.GetType() == typeof(AssemblyWWWAttribute))
					return ((AssemblyWWWAttribute)attr).Value;
			}
			return string.Empty;
		}

		internal static string GetWWWOrderAttribut()
		{
			AssemblyWWWOrderAttribute attr = Get<AssemblyWWWOrderAttribute>();
			return attr != null ? attr.Value : string.Empty;
		}

		internal static string GetWWWSupportAttribut()
		{
			AssemblyWWWSupportAttribute attr = Get<AssemblyWWWSupportAttribute>();
			return attr != null ? attr.Value : string.Empty;
		}
	}
}
