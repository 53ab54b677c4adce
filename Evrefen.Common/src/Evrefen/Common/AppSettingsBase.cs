using System;
using Evrefen.Util;
using System.Drawing;
using System.Xml.Serialization;

namespace Evrefen.Common
{   
  /// <summary>
  /// Base settings loaded from XML; unset string values fall back to built-in defaults on first
  /// read.
  /// </summary>
  [Serializable()]
  public abstract class AppSettingsBase
  {
    [XmlIgnore]
    public const string FILENAME = "AppSettings.xml";

    /// <summary>
    /// Backing fields stay null until set, letting getters tell "not set" apart from a set value.
    /// </summary>
    private string _appDisplayName;
    private string _companyName;
    private string _companyWebUrlEnglish;
    private string _companyWebUrlGerman;
    private string _companyShopUrlEnglish;
    private string _companyShopUrlGerman;
    private string _companySupportUrlEnglish;
    private string _companySupportUrlGerman;
    /// <summary>
    /// Nullable so an absent XML element leaves the default given in the getter.
    /// </summary>
    private bool? _disableTestButton;
    private string _licensedByText;
    private HelpfileFormat? _helpFileFormat;
    private bool? _disableShopButton;
    private bool? _enableRegisterLicense;
    private bool? _showRegisterControlAtStart;

    /// <summary>
    /// liefert oder setzt die Mailadresse des Support Teams.
    /// </summary>
    [XmlElement("SupportMail")]
    public virtual string CompanySupportMail
    { 
      get; 
      set;
    }

    /// <summary>
    /// liefert oder setzt die Webadresse des Suppot Teams.
    /// </summary>
    [XmlElement("SupportUrlEglish")]
    public virtual string CompanySupportUrlEnglish
    {
      get
      {
        // Both null and empty count as unset, so writing an empty string still reads back the
        // default.
        if (string.IsNullOrEmpty(_companySupportUrlEnglish))
        {
          // The default is stored in the field, so it is serialized on the next save.
          _companySupportUrlEnglish = "https://www.vendor-site.example/support";
        }
        return _companySupportUrlEnglish;
      }
      set
      {
        _companySupportUrlEnglish = value;
      }
    }

    /// <summary>
    /// liefert oder setzt die Webseite (deutsch) des Suppot Teams.
    /// </summary>
    [XmlElement("SupportUrlGerman")]
    public virtual string CompanySupportUrlGerman
    {
      get
      {
        if (string.IsNullOrEmpty(_companySupportUrlGerman))
        {
          _companySupportUrlGerman = "https://www.vendor-site-de.example/support";
        }
        return _companySupportUrlGerman;
      }
      set
      {
        _companySupportUrlGerman = value;
      }
    }


    /// <summary>
    /// liefert oder setzt die Webadresse des Bestellservices.
    /// </summary>
    [XmlElement("ShopUrlEnglish")]
    public virtual string CompanyShopUrlEnglish
    {
      get
      {
        if (string.IsNullOrEmpty(_companyShopUrlEnglish))
        {
          _companyShopUrlEnglish = "https://www.vendor-site.example/order";
        }
        return _companyShopUrlEnglish;
      }
      set
      {
        _companyShopUrlEnglish = value;
      }
    }    

    /// <summary>
    /// liefert oder setzt die Webadresse des Bestellservices.
    /// </summary>
    [XmlElement("ShopUrlGerman")]
    public virtual string CompanyShopUrlGerman
    {
      get
      {
        if (string.IsNullOrEmpty(_companyShopUrlGerman))
        {
          _companyShopUrlGerman = "https://www.vendor-site-de.example/bestellung";
        }
        return _companyShopUrlGerman;
      }
      set
      {
        _companyShopUrlGerman = value;
      }
    }

    /// <summary>
    /// liefert oder setzt die Webseite des Unternehmes.
    /// </summary>
    [XmlElement("WebpageUrlEnglish")]
    public virtual string CompanyWebUrlEnglish
    {
      get
      {
        if (string.IsNullOrEmpty(_companyWebUrlEnglish))
        {
          _companyWebUrlEnglish = "https://www.vendor-site.example";
        }
        return _companyWebUrlEnglish;
      }
      set
      {
        _companyWebUrlEnglish = value;
      }
    }

    /// <summary>
    /// liefert oder setzt die Webseite des Unternehmes.
    /// </summary>
    [XmlElement("WebpageUrlGerman")]
    public virtual string CompanyWebUrlGerman
    {
      get
      {
        if (string.IsNullOrEmpty(_companyWebUrlGerman))
        {
          _companyWebUrlGerman = "https://www.vendor-site-de.example";
        }
        return _companyWebUrlGerman;
      }
      set
      {
        _companyWebUrlGerman = value;
      }
    }

    /// <summary>
    /// liefert oder setzt den Namen des Unternehmens.
    /// </summary>
    [XmlElement("Company")]
    public virtual string CompanyName
    {
      get
      {
        if (string.IsNullOrEmpty(_companyName))
        {
          _companyName = "Example Vendor";
        }
        return _companyName;
      }
      set
      {
        _companyName = value;
      }
    }

    /// <summary>
    /// liefert oder setzt den kompletten Anweundungsnamen: Beispiel: Outlook Backup
    /// </summary>
    [XmlElement("DisplayName")]
    public virtual string AppDisplayName
    {
      get
      {
        if (string.IsNullOrEmpty(_appDisplayName))
        {
          // Falls back to the product name from the assembly attributes.
          _appDisplayName = System.Windows.Forms.Application.ProductName;
        }
        return _appDisplayName;
      }
      set
      {
        _appDisplayName = value;
      }
    }

    /// <summary>
    /// liefert oder setzt den Link zum PublisherCompany.
    /// </summary>
    [XmlElement("MainPublisherCompanyLink")]
    public virtual string MainPublisherCompanyLink
    { 
			get; 
			set;
		}

    /// <summary>
    /// liefert oder setzt den Namen des PublisherCompany.
    /// </summary>
    [XmlElement("MainPublisherCompanyName")]
    public virtual string MainPublisherCompanyName
    { 
			get; 
			set;
		}

    /// <summary>
    /// liefert oder setzt Logo als Bilddatei.
    /// </summary>
    [XmlElement("CompanyLogo")]
    public virtual string CompanyLogo
    { 
			get; 
			set;
		}    


    /// <summary>
    /// liefert oder setzt das Logo des Unternehmens.
    /// </summary>
    [XmlIgnore]
    public abstract System.Drawing.Bitmap CompanyLogoBitmap
    { 
			get;
		}


    /// <summary>
    /// liefert oder setzt den Wert, ob der Test-Button deaktiviert ist.
    /// </summary>
    public virtual bool DisableTestButton
    {
      // Defaults to false when never set.
      get { return _disableTestButton ?? false; }
      set { _disableTestButton = value; }
    }


    /// <summary>
    /// liefert oder setzt den Text rechts unten "Licensed by <ControlName>".
    /// </summary>
    public virtual string LicensedByText
    {
      get 
      {
        // Defaults to the current CompanyName, including that property's own default; the value is
        // fixed once first read.
        if (string.IsNullOrEmpty(_licensedByText))
        {
          _licensedByText = CompanyName;
        }
        return _licensedByText;
      }
      set { _licensedByText = value; }
    }

    /// <summary>
    /// liefert oder setzt das Format der Hilfedatei.
    /// </summary>
    public virtual HelpfileFormat HelpFileFormat
    {
      get
      {
        if (_helpFileFormat.HasValue)
        {
          return _helpFileFormat.Value;
        }
        else
        {
          // PDF is the default help format when none is set.
          return HelpfileFormat.PDF;
        }
      }
      set
      {
        _helpFileFormat = value;
      }
    }


    /// <summary>
    /// liefert oder setzt den Namen einer Image-Datei, die im Startbildschirm gezeigt werden soll.
    /// </summary>
    public virtual string SplashImageFile { get; set; }


    /// <summary>
    /// liefert oder setzt die Textversion für den Splash-Text (keine UserNameControl).
    /// </summary>
    [XmlIgnore]
    public abstract System.Drawing.Bitmap SplashImage
    { 
			get;
		}


    /// <summary>
    /// liefert oder setzt den Wert, ob der Shop-Button deaktiviert ist.
    /// </summary>
    public virtual bool DisableShopButton
    {
      get { return _disableShopButton ?? false; }
      set { _disableShopButton = value; }
    }

    /// <summary>
    /// liefert oder setzt den Wert, ob die Lizenzregistrierung aktiviert ist.
    /// </summary>
    [XmlElement("EnableRegLic")]
    public virtual bool EnableRegisterLicense
    {
      // Unlike the other flags, this one defaults to true.
      get { return _enableRegisterLicense ?? true; }
      set { _enableRegisterLicense = value; }
    }

    
    /// <summary>
    /// liefert oder setzt den Wert, ob das RegisterControl beim Start angezeigt werden soll.
    /// </summary>
    [XmlElement("RegCtlAtStart")]
    public virtual bool ShowRegisterControlAtStart
    {
      get { return _showRegisterControlAtStart ?? false; }
      set { _showRegisterControlAtStart = value; }
    }
  }
}
