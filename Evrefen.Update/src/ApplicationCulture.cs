/*
 * Holds one process-wide culture for the updater, created lazily on first read. Callers either
 * read GetAppCulture, which derives a culture from the current culture if none is set yet, or set
 * one by name. A failure to create the requested culture is logged and replaced by English.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

using Evrefen.Common.Logging;

namespace Evrefen.Update
{
    class ApplicationCulture
    {
        private static Log _logger;
         private static CultureInfo _appculture = null;

         internal static CultureInfo GetAppCulture
         {
             get
             {
                 // On the first read, SetAppCulture(null) detects the culture. Later reads return
                 // the cached value until a setter runs again.
                 if (_appculture == null)
                 {
                     SetAppCulture(null);
                 }
                 return _appculture;
             }
         }

         internal static void SetAppCulture(String cultureShortName)
         {
            try
            {
                 if (cultureShortName != null)
                 {
                     _appculture = CultureInfo.CreateSpecificCulture(cultureShortName);
                 }
                 else
                 {
                     // The match is a substring test on the lowercased culture name, so "de-CH"
                     // selects "de". German is tested before French, and every other name ends up
                     // as English.
                     if (CultureInfo.CurrentCulture.Name.ToLower().IndexOf("de") != -1)
                     {
                         _appculture = CultureInfo.CreateSpecificCulture("de");
                     }
                     else if (CultureInfo.CurrentCulture.Name.ToLower().IndexOf("fr") != -1)
                     {
                         _appculture = CultureInfo.CreateSpecificCulture("fr");
                     }
                     else
                     {
                         _appculture = CultureInfo.CreateSpecificCulture("en");
                     }
                 }
             }
            catch (Exception oEx)
            {
                // The logger is only fetched on this failure path, and the exception is recorded
                // at Info level.
                _logger = LogManager.GetLogger(typeof(ApplicationCulture));
                _logger.Info("SetAppCulture", oEx);
                _appculture = CultureInfo.CreateSpecificCulture("en");
            }
         }

         /// <summary>
         /// This overload ignores the system culture and always requests English.
         /// </summary>
         internal static void SetAppCulture()
         {
            try
            {
                SetAppCulture("en");
            }
            catch (Exception oEx)
            {
                _logger = LogManager.GetLogger(typeof(ApplicationCulture));
                _logger.Info("SetAppCulture", oEx);
                _appculture = CultureInfo.CreateSpecificCulture("en");
            }
         }
    }
}
