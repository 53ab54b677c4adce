/*
 * Writes contacts as UTF-8 JSON files with a .bin extension in the configured temp folder, one
 * file per person. Both ToBinaryFileAsync overloads go through SerializePerson, which prunes empty
 * contacts and addresses on the Person itself before serializing. They then call CreateFileName,
 * which picks a display name and replaces characters not allowed in file names. The batch overload
 * numbers duplicate names within the batch and logs and skips persons whose write fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evrefen.Configuration;
using Evrefen.Diagnostics;
using Evrefen.IO;
using Evrefen.Shared;
using Evrefen.Shared.Data;

namespace Evrefen.iDeviceManager
{
	public sealed class PersonToTransferEngine
	{
		#region Constructor
		public PersonToTransferEngine(SystemConfiguration systemConfiguration, IJsonSerializer serializer, ILogging logging)
		{
			_systemConfiguration = systemConfiguration;
			_serializer = serializer;
			_logging = logging;
		}
		#endregion

		#region Public functions
		/// <summary>
		/// A null person makes the whole call return null at once, and any files already written
		/// for earlier persons stay on disk. Other exceptions are logged and only that person is
		/// skipped.
		/// </summary>
		public async Task<IReadOnlyCollection<string>> ToBinaryFileAsync(IEnumerable<Person> persons)
		{
			var files = new List<string>();
			
			StorageFolder folder = _systemConfiguration.TempFolder;
			foreach (var person in persons)
			{
				try
				{
					var buffer = SerializePerson(person);
					if (buffer == null)
					{
						return null;
					}
					var fileName = CreateFileName(person);
					var filePath = System.IO.Path.Combine(folder.Path, fileName);
					// Only names already produced in this batch are checked, case-insensitively:
					// if "Doe John.bin" is taken, the next becomes "Doe John (1).bin", then "Doe
					// John (2).bin".
					for (var i = 1; files.Contains(filePath, StringComparer.OrdinalIgnoreCase); i++)
					{
						filePath = System.IO.Path.Combine(folder.Path, System.IO.Path.GetFileNameWithoutExtension(fileName) + " (" + i + ")" + System.IO.Path.GetExtension(fileName));
					}
					// An existing file of the same name is replaced; persons in this batch that map
					// to the same file name get a numbered suffix instead.
					if (System.IO.File.Exists(filePath))
					{
						System.IO.File.Delete(filePath);
					}
					using (var fs = System.IO.File.Create(filePath))
					{
						await fs.WriteAsync(buffer, 0, buffer.Length);
					}
					files.Add(filePath);
				}
				catch (Exception exc)
				{
					_logging.Error(exc);
				}
			}

			return files;
		}

		/// <summary>
		/// Returns null for a null person, overwrites any existing file of the same name, and lets
		/// exceptions from writing propagate to the caller.
		/// </summary>
		public async Task<string> ToBinaryFileAsync(Person person)
		{
			var buffer = SerializePerson(person);
			if (buffer == null)
			{
				return null;
			}
			var fileName = CreateFileName(person);

			StorageFolder folder = _systemConfiguration.TempFolder;
			var filePath = System.IO.Path.Combine(folder.Path, fileName);
			if (System.IO.File.Exists(filePath))
			{
				System.IO.File.Delete(filePath);
			}
			using (var fs = System.IO.File.Create(filePath))
			{
				await fs.WriteAsync(buffer, 0, buffer.Length);
			}

			return filePath;
		}
		#endregion

		#region Private functions
		private byte[] SerializePerson(Person person)
		{
			if (person == null)
			{
				return null;
			}
			#region Remove empty values (convert to an array)
			// This changes the caller's Person: contacts with a blank Address and addresses with a
			// blank City are dropped, and both collections are replaced by arrays, while null
			// collections stay null.
			person.Contacts = person.Contacts?.Where(c => !string.IsNullOrWhiteSpace(c.Address)).ToArray();
			person.Addresses = person.Addresses?.Where(a => !string.IsNullOrWhiteSpace(a.City)).ToArray();
			#endregion
			string txt = _serializer.Serialize(person);
			return System.Text.Encoding.UTF8.GetBytes(txt);
		}

		/// <summary>
		/// SerializePerson always runs first, so any contact left here has a non-blank Address.
		/// When neither a name nor a contact exists, GetTempFileName creates an empty file in the
		/// system temp folder and returns its full path, whose separators and colon are then
		/// replaced by '_'.
		/// </summary>
		private string CreateFileName(Person person)
		{
			string filename = ConcatenatedDisplayName(person);
			if (string.IsNullOrWhiteSpace(filename))
			{
				Contact contact = person.Contacts?.FirstOrDefault();
				filename = contact != null ? contact.Address : System.IO.Path.GetTempFileName();
			}
			// Every invalid character is replaced, e.g. "Smith/Jones" becomes "Smith_Jones.bin".
			char[] invalidPathChars = System.IO.Path.GetInvalidFileNameChars();
			foreach (char ch in invalidPathChars)
			{
				if (filename.IndexOf(ch) >= 0)
				{
					filename = filename.Replace(ch, '_');
				}
			}

			return filename + ".bin";
		}

		/// <summary>
		/// Preference order: "LastName FirstName", LastName alone, "Organization (FirstName)",
		/// FirstName, Organization, then empty; e.g. FirstName "Ann" and Organization "Acme" with
		/// no last name give "Acme (Ann)".
		/// </summary>
		private static string ConcatenatedDisplayName(Person person)
		{
			if (person == null)
			{
				return string.Empty;
			}
			if (!string.IsNullOrWhiteSpace(person.FirstName) && !string.IsNullOrWhiteSpace(person.LastName))
			{
				return $"{person.LastName} {person.FirstName}";
			}
			else if (!string.IsNullOrWhiteSpace(person.LastName))
			{
				return person.LastName;
			}
			else if (!string.IsNullOrWhiteSpace(person.FirstName) && !string.IsNullOrWhiteSpace(person.Organization))
			{
				return $"{person.Organization} ({person.FirstName})";
			}
			else if (!string.IsNullOrWhiteSpace(person.FirstName))
			{
				return person.FirstName;
			}
			else if (!string.IsNullOrWhiteSpace(person.Organization))
			{
				return person.Organization;
			}
			else
			{
				return string.Empty;
			}
		}

		private readonly SystemConfiguration _systemConfiguration;
		private readonly IJsonSerializer _serializer;
		private readonly ILogging _logging;
		#endregion
	}
}
