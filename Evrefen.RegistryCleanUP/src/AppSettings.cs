namespace Evrefen.RegistryCleanUP
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using Application = System.Windows.Forms.Application;
	using System.Xml.Serialization;

	using Evrefen.Common;
	using Evrefen.Controls.Forms.Themes;

	using ColorScheme = Evrefen.Controls.Forms.Themes.ColorScheme;

	/// <summary>
	/// AppSettings class
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(AppSettings))]
	[SoapInclude(typeof(AppSettings))]
	public class AppSettings : AppSettingsBase
	{
		/// <summary>
		/// The facebook page
		/// </summary>
		private string _facebookPage;

		/// <summary>
		/// Gets the company logo.
		/// </summary>
		/// <value>The company logo.</value>
		[XmlIgnore]
		public override Bitmap CompanyLogoBitmap
		{
			get
			{
				Bitmap bmp;
				if (this.CompanyLogo == null)
				{
					// Bild aus Resource
					Stream str = Assembly.GetExecutingAssembly().GetManifestResourceStream("Evrefen.RegistryCleanUP.Resources.evrefen_logo_small.gif");
					if (str == null)
					{
						return null;
					}

					bmp = new Bitmap(str);
				}
				else
				{
					string strFilename = string.Format("{0}\\{1}", Application.StartupPath, this.CompanyLogo);
					return File.Exists(strFilename) ? new Bitmap(strFilename) : null;
				}

				return bmp;
			}
		}

		/// <summary>
		/// Gets the splash image.
		/// </summary>
		/// <value>The splash image.</value>
		[XmlIgnore]
		public override Bitmap SplashImage
		{
			get
			{
				string strFile = string.Format("{0}\\{1}", Application.StartupPath, this.SplashImageFile);
				if (!string.IsNullOrEmpty(this.SplashImageFile) && File.Exists(strFile))
				{
					return new Bitmap(strFile);
				}

				// return default image
				var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Evrefen.RegistryCleanUP.Resources.splash_regcln6_neu.png");
				return new Bitmap(stream);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is freeware.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is freeware; otherwise, <c>false</c>.
		/// </value>
		[XmlElement(ElementName = "Free", IsNullable = true)]
		public bool? IsFreeware
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		/// <summary>
		/// The facebook page
		/// </summary>
		[XmlElement(ElementName = "Facebook", IsNullable = true)]
		public virtual string FacebookPage
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this._facebookPage))
				{
					// Facebook Seite
					this._facebookPage = "https://www.facebook.com/pages/Registry-CleanUP/000000000000000";
				}

				return this._facebookPage;
			}

			set
			{
				this._facebookPage = value;
			}
		}

		/// <summary>
		/// Enables the social networks
		/// </summary>
		private bool? _enableSocialNetworks;

		/// <summary>
		/// Gets or sets a value indicating whether [enable social networks].
		/// </summary>
		/// <value>
		/// <c>true</c> if [enable social networks]; otherwise, <c>false</c>.
		/// </value>
		[XmlElement(ElementName = "SocialNetworks")]
		public virtual bool EnableSocialNetworks
		{
			get
			{
				return this._enableSocialNetworks ?? true;
			}

			set
			{
				this._enableSocialNetworks = value;
			}
		}

		/// <summary>
		/// Gibt die Standardfarbvorlage des Produkts zur&uuml;ck.
		/// </summary>
		public ColorScheme DefaultColorScheme
		{
			get
			{
				return ColorScheme.Orange;
			}
		}

		/// <summary>
		/// Gibt die URL zur Supportseite zur&uuml;ck.
		/// </summary>
		public virtual string CompanySupportUrl
		{
			get
			{
				return "https://www.vendor.example/support";
			}
		}

		/// <summary>
		/// Gibt die vollst&auml;ndige URL zur Website des Registry CleanUP Services zur&uuml;ck oder legt diese fest.
		/// </summary>
		public virtual string CompanyServiceUrl { get; set; }

		/// <summary>
		/// Gibt die vollst&auml;ndige URL zur Website des Online Shops zur&uuml;ck.
		/// </summary>
		public virtual string CompanyShopUrl
		{
			get
			{
				return "https://www.vendor.example/bestellung#p=22&a=1";
			}
		}

		/// <summary>
		/// Gets the company web URL.
		/// </summary>
		public virtual string CompanyWebUrl
		{
			get
			{
				return "https://www.vendor.example";
			}
		}
	}
}
