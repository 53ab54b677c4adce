namespace Evrefen.RegistryCleanUP
{
	using System;
	using System.IO;
	using System.Security.Cryptography;
	using System.Xml;

	using Evrefen.Common;

	/// <summary>
	/// Die Klasse beinhaltet die notwendigen Informationen um die Applikation zu kennzeichnen und sie als separaten Identifizierungs-Punkt zu behandeln.
	/// </summary>
	[Serializable]
	public class AppProtection
	{
		/// <summary>
		/// Gets the path.
		/// </summary>
		/// <value>
		/// The path.
		/// </value>
		private string Path
		{
			get
			{
				string fn = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
				fn = string.Format("{0}\\Evrefen\\", fn);
				return fn;
			}
		}

		/// <summary>
		/// Gets the complete file path.
		/// </summary>
		/// <value>
		/// The complete file path.
		/// </value>
		private string CompleteFilePath
		{
			get
			{
				return string.Format("{0}{1}", this.Path, "protection.config");
			}
		}

		/// <summary>
		/// Gibt den Namen der Anwendung zur&uuml;ck oder legt diesen fest.
		/// </summary>
		public string ApplicationName { get; private set; }

		/// <summary>
		/// Gibt das Kennwort f&uuml;r die Anwendung zur&uuml;ck oder legt dieses fest.
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// Gets or sets the encrypted linenr or key.
		/// </summary>
		/// <value>
		/// The encrypted linenr or key.
		/// </value>
		private string PasswordCrypted
		{
			get
			{
				// crypt
				return this.EncryptTripleDES(this.Password);
			}

			set
			{
				// decrypt
				this.Password = this.DecryptTripleDES(value);
			}
		}

		// Triple DES
		private byte[] tdesKey = Convert.FromBase64String("PLACEHOLDERKEYPLACEHOLDERKEY0000"); // 192 bits
		private byte[] tdesIV = Convert.FromBase64String("PLACEHOLDIV=");

		private TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();

		/// <summary>
		/// Initializes a new instance of the <see cref="AppProtection"/> class.
		/// </summary>
		/// <param name="applicationName">Name of the application.</param>
		public AppProtection(string applicationName)
		{
			if (applicationName == null)
			{
				throw new ArgumentNullException("applicationName");
			}

			this.ApplicationName = applicationName;
			try
			{
				this.Deserialize();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Serializes this instance.
		/// </summary>
		public void Serialize()
		{
			XmlDocument doc = new XmlDocument();
			if (File.Exists(this.CompleteFilePath))
			{
				// document exisitert --> load document
				doc.Load(this.CompleteFilePath);
				XmlNode nodePwd = doc.SelectSingleNode(string.Format("//apps/app[@name='{0}']/pwd", this.ApplicationName));
				if (nodePwd != null)
				{
					// knoten vorhanden
					nodePwd.InnerXml = this.PasswordCrypted;
				}
				else
				{
					// Knoten und Datei muss erstellt werden!
					this.CreateXmlDocument(doc);
				}
			}
			else
			{
				// Datei nicht vohanden!!! --> Knoten und document muss erstellt werden!
				this.CreateXmlDocument(doc);
			}

			Directory.CreateDirectory(this.Path);
			doc.Save(this.CompleteFilePath);
		}

		/// <summary>
		/// Deserializes this instance.
		/// </summary>
		private void Deserialize()
		{
			if (!File.Exists(this.CompleteFilePath))
			{
				return;
			}

			using (XmlTextReader reader = new XmlTextReader(File.OpenRead(this.CompleteFilePath)))
			{
				reader.WhitespaceHandling = WhitespaceHandling.None;
				reader.XmlResolver = null;
				try
				{
					bool bFoundStart = false;

					while (reader.Read())
					{
						if (reader.LineNumber == 1)
						{
							if (!reader.Name.Equals("apps", StringComparison.InvariantCultureIgnoreCase))
							{
								throw new FormatException("The xml file has an invalid start tag.");
							}
						}

						if (reader.Name.Equals("app"))
						{
							string strName = reader.GetAttribute("name");
							if (strName != null && strName.Equals(this.ApplicationName, StringComparison.InvariantCultureIgnoreCase))
							{
								bFoundStart = true;
							}
						}

						if (bFoundStart)
						{
							if (reader.Name.Equals("pwd"))
							{
								this.PasswordCrypted = reader.ReadInnerXml(); // decrypt
								break;
							}
						}
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine(null, System.Diagnostics.TraceLevel.Error, ex);
					throw;
				}
			}
		}

		/// <summary>
		/// Creates the XML document.
		/// </summary>
		/// <param name="document">The document.</param>
		private void CreateXmlDocument(XmlDocument document)
		{
			XmlElement rootElement = document.DocumentElement;
			if (rootElement == null)
			{
				rootElement = document.CreateElement("apps");
				document.AppendChild(rootElement);
			}

			XmlElement nodeApp = document.CreateElement("app");
			XmlAttribute attrib = document.CreateAttribute("name");
			attrib.Value = this.ApplicationName;
			nodeApp.Attributes.Append(attrib);

			document.DocumentElement.PrependChild(nodeApp);

			XmlElement xmlPwd = document.CreateElement("pwd");
			XmlText val = document.CreateTextNode(this.PasswordCrypted);
			nodeApp.AppendChild(xmlPwd);
			xmlPwd.AppendChild(val);
		}

		/// <summary>
		/// Encrypts the triple DES.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <returns></returns>
		private string EncryptTripleDES(string text)
		{
			string finalString = null;
			try
			{
				////Translator for text->byte array
				byte[] bytesBuff = new System.Text.UTF8Encoding().GetBytes(text);

				////Sets operator's key and IV
				this.tdes.Key = this.tdesKey;
				this.tdes.IV = this.tdesIV;

				////Encryption using CryptoStream
				byte[] bEncrypted = this.tdes.CreateEncryptor().TransformFinalBlock(bytesBuff, 0, bytesBuff.Length);
				finalString = Convert.ToBase64String(bEncrypted);
			}
			catch (Exception ex)
			{
				Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex);
			}

			return finalString;
		}

		/// <summary>
		/// Decrypts the triple DES.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <returns></returns>
		private string DecryptTripleDES(string text)
		{
			string finalString;

			try
			{
				////Translator for text->byte array
				System.Text.UTF8Encoding objUTF8 = new System.Text.UTF8Encoding();

				////Translator for Base64-String -> Byte-Array
				byte[] bPassword = Convert.FromBase64String(text);

				////Sets operator's key and IV
				this.tdes.Key = this.tdesKey;
				this.tdes.IV = this.tdesIV;

				////Decryption using CryptoStream
				finalString = objUTF8.GetString(this.tdes.CreateDecryptor().TransformFinalBlock(bPassword, 0, bPassword.Length));
			}
			catch (Exception ex)
			{
				Evrefen.Common.Trace.WriteLine(null, System.Diagnostics.TraceLevel.Info, ex);
				finalString = text;
			}

			return finalString;
		}
	}
}
