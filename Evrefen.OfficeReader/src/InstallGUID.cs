/*
 * Finds the uninstall key name of an installed Microsoft Office product by scanning the registry
 * values read under the machine-wide Uninstall path. A license is validated when the object is
 * constructed and released by the finalizer. FindInstallGUID first looks for a DisplayName value
 * that names the requested product, then falls back to any Office entry. Errors are logged and
 * yield null.
 */
using System;
using System.ComponentModel;
using Microsoft.Win32;

using Evrefen.Common.GetLicense;
using Evrefen.Common.Logging;
using Evrefen.Common.RegistryLib;


namespace Evrefen.OfficeReader {

   [LicenseProvider(typeof(EvrefenLicenseProvider))]
   public class InstallGUID {
      private Log _logger;
      private EvrefenLicense _license;

      public InstallGUID() {
         // LicenseManager.Validate throws a LicenseException when the provider grants no license,
         // so no instance exists without one.
         _license = (EvrefenLicense)LicenseManager.Validate(this.GetType(), this);
         _logger = LogManager.GetLogger(this.GetType());
      }

      #region Destructors
      ~InstallGUID() {
         Dispose(true);
      }

      /// <summary>
      /// Nulling the license after disposing it makes any repeated call do nothing.
      /// </summary>
      protected void Dispose(bool disposing) {
         if (_license != null) {
            _license.Dispose();
            _license = null;
         }
      }
      #endregion
      #region Functions

      public string FindInstallGUID(OfficeReader.OfficeProducts Product) {
         RegKeyList mySubKeys = null;
         string ret = null;
         RegistryFunctions myReg = null;
         

         try {
            myReg = new RegistryFunctions();

            mySubKeys = myReg.GetRegistryValues(
                        Registry.LocalMachine,
                        "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall", true, false);
            _logger.Debug("Registrywerte gelesen");
            if (mySubKeys != null) {
               _logger.Debug("Registrywerte werden ausgewertet");
               foreach (RegKey key in mySubKeys) {
                  // Only values named DisplayName are considered, compared case-insensitively. The
                  // product name is lowercased and prefixed, so Word is searched as "microsoft
                  // word" anywhere in the display name.
                  if (key.KeyName.ToLower().CompareTo("displayname") == 0
                     && key.KeyValue.ToString().ToLower().IndexOf("microsoft " + Product.ToString().ToLower()) != -1) {
                     _logger.Debug("InstallGUID für " + Product.ToString() + " gefunden");
                     // The searched path is 51 characters long, so skipping 52 also drops the
                     // separator after it. When SubKey starts with that path, what remains is the
                     // key name below Uninstall.
                     ret = key.SubKey.Substring(52);
                     break;
                  }
               }


               // This fallback takes the first entry mentioning "microsoft office", so the result
               // can belong to the suite rather than to the requested product.
               if (ret == null) {
                  _logger.Debug(Product.ToString() + " nicht gefunden");
                  foreach (RegKey key in mySubKeys) {
                     if (key.KeyName.ToLower().CompareTo("displayname") == 0
                        && key.KeyValue.ToString().ToLower().IndexOf("microsoft office") != -1) {
                        _logger.Debug("InstallGUID für Office gefunden");
                        ret = key.SubKey.Substring(52);
                        break;
                     }
                  }
               }
            }
            else {
               _logger.Debug("keine Registrywerte gefunden");
            }
         }
         catch (Exception ex) {
            _logger.Error("FindInstallGUID", ex);
         }
         _logger.Debug("GUID ist " + ret);
         return ret;
      }
      #endregion
   }
}
