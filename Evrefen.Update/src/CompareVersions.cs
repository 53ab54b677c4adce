/*
 * Decides whether an update is available by comparing the version string found online with the
 * version of the calling program, both read from the Controller passed to the constructor. IsNewer
 * parses both strings with System.Version and compares the components from major down to revision.
 * It returns true only when the online version is higher at the first component that differs.
 * Equal versions, an older online version, a missing online version or a parse failure all give
 * false, and failures are logged rather than thrown.
 */
using System;
using Evrefen.Common.Logging;

namespace Evrefen.Update {
    /// <summary>
    /// Prüft Version auf Update
    /// </summary>
    [Serializable]
    class CompareVersions {
        #region Eigenschaften
        private Log _logger;
        /// <summary>
        /// This is the shared Controller that supplies OnlineFileVersion and CalledProgramVersion,
        /// so it must hold both values before IsNewer is called.
        /// </summary>
        private Controller _controller;

        private Controller oController {
            get { return _controller; }
            set { _controller = value; }
        }
        #endregion

        #region Konstruktoren
        internal CompareVersions(Controller oController) {
            _logger = LogManager.GetLogger(typeof(CompareVersions));
            this.oController = oController;
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Überprüft Version
        /// </summary>
        internal Boolean IsNewer() {
            Boolean boolReturn = false;
            Version oSerial = null;
            Version oOnlineSerial = null;
            try {
                _logger.Info("IsNewer ->");
                if (oController.OnlineFileVersion != null) {
                    oOnlineSerial = new Version(oController.OnlineFileVersion); 
                    oSerial = new Version(oController.CalledProgramVersion);
                    // Überprüfung Majorebene
                    if (oSerial.Major == oOnlineSerial.Major) {
                        // Überprüfung Minorbene
                        if (oSerial.Minor == oOnlineSerial.Minor) {
                            // Überprüfung Buildbene
                            if (oSerial.Build == oOnlineSerial.Build) {
                                // Überprüfung Revisionebene
                                if (oSerial.Revision >= oOnlineSerial.Revision) {
                                    _logger.Debug("kein Update verfügbar (Revisionsebene)");
                                    boolReturn = false;
                                } else {
                                    _logger.Debug("Update auf Revisionsebene vorhanden");
                                    boolReturn = true;
                                }
                            } else if (oSerial.Build < oOnlineSerial.Build) {
                                _logger.Debug("Update auf Buildebene vorhanden");
                                boolReturn = true;
                            } else {
                                _logger.Debug("kein Update verfügbar (Revisionsebene)");
                                boolReturn = false;
                            }
                        } else if (oSerial.Minor < oOnlineSerial.Minor) {
                            _logger.Debug("Update auf Minorebene vorhanden");
                            boolReturn = true;
                        } else {
                            _logger.Debug("kein Update verfügbar (Minorebene)");
                            boolReturn = false;
                        }
                    } else if (oSerial.Major < oOnlineSerial.Major) {
                        _logger.Debug("Update auf Majorebene vorhanden");
                        boolReturn = true;
                    } else {
                        _logger.Debug("kein Update verfügbar (Majorebene)");
                        boolReturn = false;
                    }
                } else {
                    // This branch is reached when the Controller has no online version, which the
                    // log treats as a connection error. The result stays false.
                    _logger.Debug("Verbindungsfehler; OnlineProgrammVersion: " + oOnlineSerial);
                }
            } catch (Exception oEx) {
                // The exception is swallowed here, so callers only see false and cannot tell an
                // error from "no update".
                _logger.Error("IsNewer:", oEx);
            }
            _logger.Info("IsNewer <-");
            return boolReturn;
        }
        #endregion
    }
}
