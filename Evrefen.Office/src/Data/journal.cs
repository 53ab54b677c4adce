namespace Evrefen.Office.Data
{
	using System.Collections.Generic;
	using System;
	using System.Diagnostics;
	using Microsoft.Win32;
	using Evrefen.Common;
	using System.Xml;
	using System.Reflection;
	using System.Globalization;

	/// <summary>
	/// Specifies information about an item which will be logged automatically.
	/// </summary>
	[Serializable()]
	public sealed class Journal
	{
		/// <summary>
		/// The Changed event is raised whenever any property is changed.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler Changed;

		#region vars

		string _name;
		string _description;
		bool _enabled;
		bool _userentry;

		#endregion

		#region properties

		/// <summary>
		/// Gets the Name of this <see cref="Journal"/>.
		/// </summary>
		public String Name
		{
			get
			{
				return _name;
			}
		}

		/// <summary>
		/// Gets or sets the description of this <see cref="Journal"/>.
		/// </summary>
		public String Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		/// <summary>
		/// Gets or sets whether this <see cref="Journal"/> will be automatically logged or not.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return _enabled;
			}
			set
			{
				_enabled = value;
			}
		}

		/// <summary>
		/// Gets whether this <see cref="Journal"/> is a user specific entry or not.
		/// </summary>
		public bool UserEntry
		{
			get
			{
				return _userentry;
			}
		}

		#endregion

		#region OnChanged events

		/// <summary>
		/// Raises the Changed event.
		/// </summary>
		/// <param name="e"></param>
		internal void OnChanged(EventArgs e)
		{
			// check if the event is available/assigned
			if (this.Changed != null)
			{
				// routine for invoking multiple event handlers without freezing the UI
				foreach (EventHandler temp in this.Changed.GetInvocationList())
				{
					System.ComponentModel.ISynchronizeInvoke synchronize = temp.Target as System.ComponentModel.ISynchronizeInvoke;
					try
					{
						// check if the event handler must be invoked
						if (synchronize != null && synchronize.InvokeRequired)
						{
							synchronize.Invoke(temp, new object[] { this, e });
						}
						else
						{
							temp.Invoke(this, e);
						}
					}
					catch
					{
					}
				}
			}
		}

		#endregion

		// reserved for the xml load function
		Journal()
		{
		}

		#region Read / Save

		/// <summary>
		/// Retrieves all available journal entries.
		/// </summary>
		/// <param name="component">An instance of the <see cref="OfficeComponent"/> class, 
		/// which specifies the component where the values will be read.</param>
		/// <returns>An Array of <see cref="Journal"/> instances.</returns>
		/// <exception cref="NotSupportedException">If the specified component is not Outlook.</exception>
		/// <exception cref="NullReferenceException">If the component is <strong>null</strong>.</exception>
		[System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults")]
		public static Journal[] Read(IOfficeComponent component)
		{
			List<Journal> journal = new List<Journal>();

			if (component == null)
			{
				throw new NullReferenceException(strings.T90005);
			}
			// The configuration for journaling is only available within Microsoft Outlook.
			if (component.VersionReader.Product != OfficeProducts.Outlook)
			{
				throw new NotSupportedException(string.Format(
						strings.T90002,
						component.VersionReader.FullAppName));
			}

			try
			{
				// The journal list comes from the embedded journals.xml. If the resource is
				// missing, the stream is null and an empty array is returned.
				System.IO.Stream file_stream = System.Reflection.Assembly.GetExecutingAssembly().
					GetManifestResourceStream("Evrefen.Office.journals.xml");
				
				if (file_stream != null)
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(file_stream);

					// Nodes are picked by the current culture's two-letter language, e.g. "de"
					// selects //root/de/journals. For a language with no section, [0] is null, the
					// ChildNodes access throws, and the catch returns whatever was collected so
					// far.
					foreach (XmlNode node in doc.SelectNodes(string.Format("//root/{0}/journals", CultureInfo.CurrentCulture.TwoLetterISOLanguageName))[0].ChildNodes)
					{
						Journal event_item = new Journal();
						// Every child node needs a "name" attribute. Otherwise this throws, and
						// reading stops for the remaining nodes.
						event_item._name = node.Attributes["name"].Value;
						Object retObject = component.RegFunctions.GetRegistryValue(Registry.CurrentUser,
							@"Software\Microsoft\Shared Tools\Outlook\Journaling\" + event_item.Name,
							"Description");
						// A Description stored in the registry overrides the localized text from
						// the XML.
						if (retObject != null)
						{
							event_item._description = retObject.ToString();
						}
						else
						{
							event_item._description = node.Attributes["description"].Value;
						}

						retObject = component.RegFunctions.GetRegistryValue(Registry.CurrentUser,
							@"Software\Microsoft\Shared Tools\Outlook\Journaling\" + event_item.Name,
							"AutoJournaled");
						if (retObject != null)
						{
							byte userentry = 0;
							// Only a value that parses as the byte 1 counts as true. Missing
							// values, 0, other numbers and non-numeric text all leave the flag
							// false.
							if (byte.TryParse(retObject.ToString(), out userentry) &&
								userentry == 1)
							{
								event_item._userentry = true;
							}
						}

						retObject = component.RegFunctions.GetRegistryValue(Registry.CurrentUser,
							@"Software\Microsoft\Shared Tools\Outlook\Journaling\" + event_item.Name,
							"Enabled");
						if (retObject != null)
						{
							byte enable = 0;
							if (byte.TryParse(retObject.ToString(), out enable) &&
								enable == 1)
							{
								event_item._enabled = true;
							}
						}

						Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose,
							string.Format("Journal: {0}",
							event_item));

						// Entries keep the order of the XML nodes.
						journal.Add(event_item);
					}
					file_stream.Close();
					file_stream = null;
				}
			}
			catch (Exception exc)
			{
				Evrefen.Common.Trace.WriteLine(null, TraceLevel.Error, exc);
			}
			// Partial results are still returned when an exception stops the loop early.
			return journal.ToArray();
		}

		
		/// <summary>
		/// Saves one <see cref="Journal"/> instance to the registry.
		/// </summary>
		/// <param name="component">An instance of the <see cref="OfficeComponent"/> class, 
		/// which specifies the component where the values will be saved.</param>
		/// <exception cref="NotSupportedException">If the specified component is not Outlook.</exception>
		/// <exception cref="NullReferenceException">If the component is <strong>null</strong>.</exception>
		public void Save(IOfficeComponent component)
		{
			bool success = false;
			if (component == null)
			{
				throw new NullReferenceException(strings.T90005);
			}
			// The configuration for journaling is only available within Microsoft Outlook.
			if (component.VersionReader.Product != OfficeProducts.Outlook)
			{
				throw new NotSupportedException(string.Format(
						strings.T90002,
						component.VersionReader.FullAppName));
			}

			// Enabled is written as the number 1. Disabled deletes the value instead of writing 0,
			// and Read treats a missing value as false.
			if (this.Enabled)
			{
				success = component.RegFunctions.SetRegistryValue(Registry.CurrentUser,
					@"Software\Microsoft\Shared Tools\Outlook\Journaling\" + this.Name,
					"Enabled",
					1);
			}
			else
			{
				// Unlike Read, Save has no try/catch, so registry exceptions reach the caller.
				success = component.RegFunctions.DelRegistryValue(Registry.CurrentUser,
					@"Software\Microsoft\Shared Tools\Outlook\Journaling\" + this.Name,
					"Enabled");
			}
			Evrefen.Common.Trace.WriteLine(null, TraceLevel.Verbose,
				string.Format("Journal: {0}",
				this.ToString()));
			
			// raise the event
			if (success == true)
			{
				this.OnChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Saves an <see cref="Journal"/> collection where items are marked with <see cref="Journal.Enabled"/> to the registry.
		/// </summary>
		/// <param name="component">An instance of the <see cref="OfficeComponent"/> class, 
		/// which specifies the component where the values will be saved.</param>
		/// <param name="jourArray">The <see cref="Journal"/> collection to be saved to the registry.</param>
		/// <exception cref="NotSupportedException">If the specified component is not Outlook.</exception>
		/// <exception cref="NullReferenceException">If the component or the <see cref="Journal"/> is <strong>null</strong>.</exception>
		public static void Save(IOfficeComponent component, IEnumerable<Journal> jourArray)
		{
			if (component == null)
			{
				throw new NullReferenceException(strings.T90005);
			}
			// The configuration for journaling is only available within Microsoft Outlook.
			if (component.VersionReader.Product != OfficeProducts.Outlook)
			{
				throw new NotSupportedException(string.Format(
						strings.T90002,
						component.VersionReader.FullAppName));
			}
			// This check runs after the component checks, so a null component is reported first.
			if (jourArray == null)
			{
				throw new NullReferenceException(strings.T90014);
			}

			// Items are saved one by one. An exception stops the loop and leaves earlier items
			// already written, and a null element throws.
			foreach (Journal journal in jourArray)
			{
				journal.Save(component);
			}
		}

		#endregion
	
		#region ToString

		/// <summary>
		/// Returns a formatted <see learef="String"/> which represent this Journal instance.
		/// </summary>
		/// <returns>A <see learef="String"/> which represent this Journal instance.</returns>
		public override string ToString()
		{
			return string.Format("name: {0}; enable: {1}; isuser: {2}",
					this._name,
					this._enabled,
					this._userentry);
		}
		#endregion
	}
}
