using System;
using Evrefen.Common.Logging;

namespace Evrefen.OfficeReader
{
    public class CorrectPath : IDisposable
    {
        private Log _logger;
        #region "Constructors/Destructors"

        internal CorrectPath()
        {
            _logger = LogManager.GetLogger(typeof(CorrectPath));

        }
        ~CorrectPath()
        {
            this.Dispose();
        }
        #endregion
        #region IDisposable Member

        public void Dispose()
        {

        }

        #endregion
        /// <summary>
        /// Bereinigt einen Ordnerpfad: entfernt Leerzeichen am Anfang und Ende sowie Anführungszeichen
        /// und hängt bei Bedarf einen abschließenden Backslash an.
        /// </summary>
        /// <param name="pfad">Der zu bereinigende Ordnerpfad</param>
        /// <returns>Bereinigter Pfad mit abschließendem Backslash</returns>
        internal string BereinigePfad(string pfad)
        {
            try
            {
                _logger.Debug("Pfad vor Bereinigung: " + pfad);
                // Null becomes empty so that Trim does not throw.
                if (pfad == null)
                {
                    pfad = string.Empty;
                }
                pfad = pfad.Trim();
                // Quotes are removed after trimming, so spaces inside quotes remain: "\" C:\x \""
                // becomes " C:\x ".
                pfad = pfad.Replace("\"", string.Empty);

                // Only the last character is checked, so "C:\Daten" becomes "C:\Daten\" and a path
                // already ending in a backslash stays unchanged.
                if (pfad.LastIndexOf('\\', pfad.Length - 1, 1) == -1)
                {
                    pfad += '\\';
                }
                _logger.Debug("Pfad nach Bereinigung: " + pfad);
            }
            catch (Exception ex)
            {
                // The path is returned as far as it was cleaned when this is reached.
                _logger.Info("CorrectPath", ex);
            }

            return pfad;
        }
    }
}
