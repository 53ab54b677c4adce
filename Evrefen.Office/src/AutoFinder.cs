/*
 * Detects which Office product is installed and wraps it in a component object chosen by product
 * and major version. LoadObject asks OfficeVersionReader about the requested product. It then
 * switches on the product the reader reports and picks a concrete class from the reader's major
 * version. If nothing matches, it falls back to ComponentNotInstalled. The result is cached in one
 * field, which the read-only properties report, so they stay Undefined or null until LoadObject
 * has run. Each later call replaces the cached component.
 */
using System;
using System.Diagnostics;
using Evrefen.Common;
using Evrefen.Office.Abstract;
using Trace = Evrefen.Common.Trace;

namespace Evrefen.Office
{
  /// <summary>
  /// Represents a auto-detection class for various office components.
  /// </summary>
  public class AutoFinder : IAutoFinder
  {
    /// <summary>
    /// Holds the component from the most recent LoadObject call, or null before the first call.
    /// Each property reads from it, so they all describe the same object.
    /// </summary>
    private IOfficeComponent _officeComponent;

    /// <summary>
    /// Get the product represented by this object.
    /// </summary>
    public OfficeProducts ObjectOfficeProduct
    {
      get
      {
        // The null check avoids a NullReferenceException before LoadObject has run. Undefined
        // stands for "nothing loaded".
        if (_officeComponent != null && _officeComponent.VersionReader != null)
        {
          // The product comes from the loaded component's reader, not from the argument passed to
          // LoadObject, because the switch below also goes by the reader.
          return _officeComponent.VersionReader.Product;
        }
        return OfficeProducts.Undefined;
      }
    }

    /// <summary>
    /// Get the component version represented by this object.
    /// </summary>
    public Version Version
    {
      get
      {
        // Before LoadObject has run there is no component, so there is no version to report.
        if (_officeComponent == null)
        {
          return null;
        }
        // The version comes from the component object. For a ComponentNotInstalled fallback, that
        // object was built from OfficeVersionReader.CreateInstanceAtFailed.
        return _officeComponent.Version;
      }
    }

    /// <summary>
    /// Get the type of this object.
    /// </summary>
    public Type ObjectType
    {
      get
      {
        // This check mirrors the Version property, so both read null together until a component is
        // loaded.
        if (_officeComponent == null)
        {
          return null;
        }
        // GetType returns the runtime class, so callers can tell which mapping was chosen. For
        // example, Excel with major 16 reports Excel2010, and an unmatched case reports
        // ComponentNotInstalled.
        return _officeComponent.GetType();
      }
    }
    /// <summary>
    /// Get the component represented by this object.
    /// </summary>
    public IOfficeComponent OfficeComponent
    {
      // After a LoadObject call that returns normally, this is the same instance that LoadObject
      // returned.
      get { return _officeComponent; }
    }

    /// <summary>
    /// Iniciate a new component for the given product.
    /// </summary>
    /// <param name="product">The desired office application.</param>
    /// <returns>A component that represents the installed application or <see cref="ComponentNotInstalled"/> if not installed on the computer.</returns>
    public IOfficeComponent LoadObject(OfficeProducts product)
    {
      // Only OfficeNotFoundException is caught. Any other exception propagates to the caller,
      // including one thrown by a component constructor. Word97's constructor, for example, throws
      // NotSupportedException when its version or product check fails.
      try
      {
        // CreateInstance throws OfficeNotFoundException when the product is absent. That case is
        // handled below and results in ComponentNotInstalled.
        var _versionReader = OfficeVersionReader.CreateInstance(product);
        // The field is cleared only after the reader was created. If a component constructor then
        // throws an uncaught exception, the field stays null.
        _officeComponent = null;

        #region ***   create office object   ***
        // The switch uses the product reported by the reader, which may differ from the product
        // requested.
        switch (_versionReader.Product)
        {
          // Major 13 is never matched in any product branch. For that version, and for any other
          // unmatched version, _officeComponent stays null.
          case OfficeProducts.Access:
            // ReSharper disable once MergeSequentialSwitchSections
            if (_versionReader.Versionlong.Major == 8)
              _officeComponent = new Access97(_versionReader);
            else if (_versionReader.Versionlong.Major == 9)
              _officeComponent = new Access2000(_versionReader);
            else if (_versionReader.Versionlong.Major == 10)
              _officeComponent = new Access2002(_versionReader);
            else if (_versionReader.Versionlong.Major == 11)
              _officeComponent = new Access2003(_versionReader);
            else if (_versionReader.Versionlong.Major == 12)
              _officeComponent = new Access2007(_versionReader);
            else if (_versionReader.Versionlong.Major == 14)
              _officeComponent = new Access2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 15)
              _officeComponent = new Access2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 16)
              _officeComponent = new Access2010(_versionReader);
            // Majors 15 and 16 reuse Access2010, so a reader reporting Access 16.0 yields an
            // Access2010 object whose Version still reads 16.
            break;
          // Excel follows the same table as Access: 8 through 12, then 14, 15 and 16, all of which
          // map to Excel2010.
          case OfficeProducts.Excel:
            // ReSharper disable once MergeSequentialSwitchSections
            if (_versionReader.Versionlong.Major == 8)
              _officeComponent = new Excel97(_versionReader);
            else if (_versionReader.Versionlong.Major == 9)
              _officeComponent = new Excel2000(_versionReader);
            else if (_versionReader.Versionlong.Major == 10)
              _officeComponent = new Excel2002(_versionReader);
            else if (_versionReader.Versionlong.Major == 11)
              _officeComponent = new Excel2003(_versionReader);
            else if (_versionReader.Versionlong.Major == 12)
              _officeComponent = new Excel2007(_versionReader);
            else if (_versionReader.Versionlong.Major == 14)
              _officeComponent = new Excel2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 15)
              _officeComponent = new Excel2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 16)
              _officeComponent = new Excel2010(_versionReader);
            // For an Excel major outside that table, for example 7, the field stays null and the
            // method returns ComponentNotInstalled.
            break;
          case OfficeProducts.Frontpage:
            // This product starts at version 9. Version 8 is not mapped.
            if (_versionReader.Versionlong.Major == 9)
              _officeComponent = new Frontpage2000(_versionReader);
            else if (_versionReader.Versionlong.Major == 10)
              _officeComponent = new Frontpage2002(_versionReader);
            else if (_versionReader.Versionlong.Major == 11)
              _officeComponent = new Frontpage2003(_versionReader);
            // Frontpage has no entry above 11. A Frontpage 12 or later reported by the reader
            // therefore ends as ComponentNotInstalled even though the reader found it.
            break;
          case OfficeProducts.Infopath:
            // This product starts at version 11. Versions below 11 fall through with no component
            // created.
            if (_versionReader.Versionlong.Major == 11)
              _officeComponent = new Infopath2003(_versionReader);
            else if (_versionReader.Versionlong.Major == 12)
              _officeComponent = new Infopath2007(_versionReader);
            else if (_versionReader.Versionlong.Major == 14)
              _officeComponent = new Infopath2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 15)
              _officeComponent = new Infopath2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 16)
              _officeComponent = new Infopath2010(_versionReader);
            // Below 11 and for major 13, the field is left null, and the fallback at the end
            // replaces it.
            break;
          // The Office suite entry uses the same major-version table as Word, Excel and Access.
          case OfficeProducts.Office:
            // ReSharper disable once MergeSequentialSwitchSections
            if (_versionReader.Versionlong.Major == 8)
              _officeComponent = new Office97(_versionReader);
            else if (_versionReader.Versionlong.Major == 9)
              _officeComponent = new Office2000(_versionReader);
            else if (_versionReader.Versionlong.Major == 10)
              _officeComponent = new Office2002(_versionReader);
            else if (_versionReader.Versionlong.Major == 11)
              _officeComponent = new Office2003(_versionReader);
            else if (_versionReader.Versionlong.Major == 12)
              _officeComponent = new Office2007(_versionReader);
            else if (_versionReader.Versionlong.Major == 14)
              _officeComponent = new Office2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 15)
              _officeComponent = new Office2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 16)
              _officeComponent = new Office2010(_versionReader);
            break;
          case OfficeProducts.OneNote:
            // OneNote, Project and Publisher all start at major 11. An earlier major for these
            // three produces no component here.
            if (_versionReader.Versionlong.Major == 11)
              _officeComponent = new Onenote2003(_versionReader);
            else if (_versionReader.Versionlong.Major == 12)
              _officeComponent = new Onenote2007(_versionReader);
            else if (_versionReader.Versionlong.Major == 14)
              _officeComponent = new Onenote2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 15)
              _officeComponent = new Onenote2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 16)
              _officeComponent = new Onenote2010(_versionReader);
            // Majors 14, 15 and 16 all end in Onenote2010.
            break;
          // Outlook follows the full table, 8 through 12 plus 14 to 16.
          case OfficeProducts.Outlook:
            // ReSharper disable once MergeSequentialSwitchSections
            if (_versionReader.Versionlong.Major == 8)
              _officeComponent = new Outlook97(_versionReader);
            else if (_versionReader.Versionlong.Major == 9)
              _officeComponent = new Outlook2000(_versionReader);
            else if (_versionReader.Versionlong.Major == 10)
              _officeComponent = new Outlook2002(_versionReader);
            else if (_versionReader.Versionlong.Major == 11)
              _officeComponent = new Outlook2003(_versionReader);
            else if (_versionReader.Versionlong.Major == 12)
              _officeComponent = new Outlook2007(_versionReader);
            else if (_versionReader.Versionlong.Major == 14)
              _officeComponent = new Outlook2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 15)
              _officeComponent = new Outlook2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 16)
              _officeComponent = new Outlook2010(_versionReader);
            break;
          // The class names here are spelled PowerPoint, while the enum member is Powerpoint. Only
          // the enum value drives the case.
          case OfficeProducts.Powerpoint:
            // ReSharper disable once MergeSequentialSwitchSections
            if (_versionReader.Versionlong.Major == 8)
              _officeComponent = new PowerPoint97(_versionReader);
            else if (_versionReader.Versionlong.Major == 9)
              _officeComponent = new PowerPoint2000(_versionReader);
            else if (_versionReader.Versionlong.Major == 10)
              _officeComponent = new PowerPoint2002(_versionReader);
            else if (_versionReader.Versionlong.Major == 11)
              _officeComponent = new PowerPoint2003(_versionReader);
            else if (_versionReader.Versionlong.Major == 12)
              _officeComponent = new PowerPoint2007(_versionReader);
            else if (_versionReader.Versionlong.Major == 14)
              _officeComponent = new PowerPoint2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 15)
              _officeComponent = new PowerPoint2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 16)
              _officeComponent = new PowerPoint2010(_versionReader);
            break;
          // Project maps only majors 11, 12 and 14 to 16.
          case OfficeProducts.Project:
            if (_versionReader.Versionlong.Major == 11)
              _officeComponent = new Project2003(_versionReader);
            else if (_versionReader.Versionlong.Major == 12)
              _officeComponent = new Project2007(_versionReader);
            else if (_versionReader.Versionlong.Major == 14)
              _officeComponent = new Project2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 15)
              _officeComponent = new Project2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 16)
              _officeComponent = new Project2010(_versionReader);
            break;
          // Publisher uses the same mapping as Project and OneNote.
          case OfficeProducts.Publisher:
            if (_versionReader.Versionlong.Major == 11)
              _officeComponent = new Publisher2003(_versionReader);
            else if (_versionReader.Versionlong.Major == 12)
              _officeComponent = new Publisher2007(_versionReader);
            else if (_versionReader.Versionlong.Major == 14)
              _officeComponent = new Publisher2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 15)
              _officeComponent = new Publisher2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 16)
              _officeComponent = new Publisher2010(_versionReader);
            break;
          case OfficeProducts.Visio:
            // Visio starts at version 10.
            if (_versionReader.Versionlong.Major == 10)
              _officeComponent = new Visio2002(_versionReader);
            else if (_versionReader.Versionlong.Major == 11)
              _officeComponent = new Visio2003(_versionReader);
            else if (_versionReader.Versionlong.Major == 12)
              _officeComponent = new Visio2007(_versionReader);
            else if (_versionReader.Versionlong.Major == 14)
              _officeComponent = new Visio2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 15)
              _officeComponent = new Visio2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 16)
              _officeComponent = new Visio2010(_versionReader);
            // Visio has no entry for major 13 or for anything below 10.
            break;
          // Each Word class receives the reader created above. The Word97 constructor shown in
          // this document checks the reader's product before loading anything.
          case OfficeProducts.Word:
            // ReSharper disable once MergeSequentialSwitchSections
            if (_versionReader.Versionlong.Major == 8)
              _officeComponent = new Word97(_versionReader);
            else if (_versionReader.Versionlong.Major == 9)
              _officeComponent = new Word2000(_versionReader);
            else if (_versionReader.Versionlong.Major == 10)
              _officeComponent = new Word2002(_versionReader);
            else if (_versionReader.Versionlong.Major == 11)
              _officeComponent = new Word2003(_versionReader);
            else if (_versionReader.Versionlong.Major == 12)
              _officeComponent = new Word2007(_versionReader);
            else if (_versionReader.Versionlong.Major == 14)
              _officeComponent = new Word2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 15)
              _officeComponent = new Word2010(_versionReader);
            else if (_versionReader.Versionlong.Major == 16)
              _officeComponent = new Word2010(_versionReader);
            // There is no default case. A reported product not listed here, such as Undefined,
            // leaves the field null, so the method returns ComponentNotInstalled.
            break;
        }
        #endregion
      }
      catch (OfficeNotFoundException _ex)
      {
        // The missing product is logged with no owner window at Verbose level, not Error level.
        // The caught exception is not rethrown, so the method still returns normally.
        Trace.WriteLine(null, TraceLevel.Verbose, _ex);
        // A previously loaded component is discarded here, so a failed lookup never returns an old
        // product.
        _officeComponent = null;
      }

      // Any case that did not assign a component ends up as ComponentNotInstalled, so callers
      // always get a non-null result. The field is cleared before the switch, so no object left
      // over from an earlier call is returned.
      return _officeComponent ?? (_officeComponent = new ComponentNotInstalled(product));
    }
  }
}
