using System;

namespace Evrefen.RegistryCleanUP.Attributs
{
	/// <summary>
	/// Diese spezielle Attribut-Klasse dient dazu,
	/// Auftragstra&szlig;en aus dem Assembly auslesen zu
	/// k&ouml;nnen.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public class AssemblyStrasseAttribute: Attribute
	{
	
		/// <summary>
		/// Wert der Assemblydeklaration
		/// </summary>
		private string  _value;

		/// <summary>
		/// Ausgabe von _value
		/// </summary>
		public string Value 
		{
			get 
			{	
				return _value;
			}
		}

		/// <summary>
		/// ctor
		/// </summary>
		/// <param name="value">Wert fuer diese Attributsklasse</param>
		public AssemblyStrasseAttribute(string value)
		{
			_value  = value;		
		}

	}


}
