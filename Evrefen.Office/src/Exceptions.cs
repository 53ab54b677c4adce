using System;
using Evrefen.Office.Data;

namespace Evrefen.Office
{
  /// <summary>
  /// Represents the exception that will be thrown wheh an exception occurs while <c>saving</c> or <c>retriving</c> addin data for an office component.
  /// </summary>
  public class AddinException : Exception
  {
    private Addin _addin;

    public Addin Addin
    {
      get { return _addin; }
    }

    /// <summary>
    /// This default message is German and fixed. It is not taken from the localised strings table.
    /// </summary>
    public AddinException(Addin addin) : base("Es trat ein Fehler bei der Konfiguration eines Addins auf.")
    {
      _addin = addin;
    }
    public AddinException(Addin addin, string message)
      : base(message)
    {
      _addin = addin;
    }
    public AddinException(Addin addin, string message, Exception innerException)
      : base(message, innerException)
    {
      _addin = addin;
    }
  }

  /// <summary>
  /// Represents the exception that will be thrown wheh an exception occurs while <c>saving</c> or <c>retriving</c> default path data for an office component.
  /// </summary>
  public class DefaultPathException : Exception
  {
    private Folder _folder;

    public Folder Folder
    {
      get { return _folder; }
    }

    public DefaultPathException(Folder folder)
      : base("Es trat ein Fehler bei der Konfiguration eines Standardordners auf.")
    {
      _folder = folder;
    }
    public DefaultPathException(Folder folder, string message)
      : base(message)
    {
      _folder = folder;
    }
    public DefaultPathException(Folder folder, string message, Exception innerException)
      : base(message, innerException)
    {
      _folder = folder;
    }
  }

  /// <summary>
  /// Represents the exception that will be thrown whenever an office application is not installed.
  /// </summary>
  public class OfficeNotFoundException : Exception
  {
    private OfficeProducts _product;

    public OfficeProducts OfficeProduct
    {
      get { return _product; }
    }

    /// <summary>
    /// The message comes from the localised strings table and names the product with its enum name.
    /// </summary>
    public OfficeNotFoundException(OfficeProducts product) : base(string.Format(strings.T90020, Enum.GetName(typeof(OfficeProducts), product)))
    {
      _product = product;
    }
    public OfficeNotFoundException(OfficeProducts product, string message)
      : base(message)
    {
      _product = product;
    }
    public OfficeNotFoundException(OfficeProducts product, string message, Exception innerException)
      : base(message, innerException)
    {
      _product = product;
    }
  }
}
