using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Evrefen.IPhoneExplorer.Resources;

namespace Evrefen.IPhoneExplorer
{
    /// <summary>
    /// Buisness-Liste für Favoriten.
    /// </summary>
    [Serializable()]
    [SoapInclude(typeof(Favorite))]
    [XmlInclude(typeof(Favorite))]
    public class Favorites : List<Favorite>
    {
        /// <summary>
        /// Prüft anhand des Pfads, ob der Favorit hinzugefügt werden kann.
        /// </summary>
        /// <param name="favorite">Neuer favorit.</param>
        /// <param name="recursive">Zugriff auf <see cref="Favorite.Childrens"/> als prüfkriterien hinzufügen?</param>
        /// <returns>Wahr, wenn erfoldgreich hinzugefügt.</returns>
        public bool CheckBeforeAdd(Favorite favorite, bool recursive = false)
        {
            // Empty paths are rejected because lookup and uniqueness are based only on the path.
            if (favorite == null || favorite.AbsolutePath.IsNullOrTrimmedEmpty())
                return false;

            // Duplicates are matched by path, case-insensitively. When recursive is false, only
            // the top level is checked, so the same path may still exist in children.
            if (this.Find(favorite, recursive) == null)
            {
                base.Add(favorite);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sucht nach einem gleichen Favoriten nach Pfad.
        /// </summary>
        /// <param name="favorite"></param>
        /// <param name="recursive"></param>
        /// <returns></returns>
        public new Favorite Find(Favorite favorite, bool recursive = true)
        {
            // Hides List.Find(Predicate). It defaults to recursive, unlike CheckBeforeAdd.
            if (favorite == null)
                throw new ArgumentNullException("favorite", "The argument 'favorite' can not be null.");

            // Find by path.
            return FindRecursive(favorite.AbsolutePath, this, recursive);
        }

        /// <summary>
        /// Sucht nach einem Favoriten nach Pfad.
        /// </summary>
        /// <param name="absolutePathOnDevice"></param>
        /// <param name="recursive"></param>
        /// <returns></returns>
        public Favorite Find(String absolutePathOnDevice, bool recursive = true)
        {
            if (absolutePathOnDevice.IsNullOrTrimmedEmpty())
                throw new ArgumentException("The argument 'absolutePathOnDevice' can not be null or empty.", "absolutePathOnDevice");

            // Find by path.
            return FindRecursive(absolutePathOnDevice, this, recursive);
        }

        /// <summary>
        /// Suche rekursiv nach dem Pfad.
        /// </summary>
        /// <param name="absolutePathOnDevice">Absoluter Pfad auf dem Gerät zu einem Ordner/Element.</param>
        /// <param name="favorites">Menge favoriten liste.</param>
        /// <param name="recursive">rekursiv weitersuchen</param>
        /// <returns>Das Favoriten element oder nichts.</returns>
        private static Favorite FindRecursive(String absolutePathOnDevice, IEnumerable<Favorite> favorites, bool recursive)
        {
            if (absolutePathOnDevice.IsNullOrTrimmedEmpty())
                return null;

            // The search is depth-first, so a match at the top level wins over deeper ones.
            // Children are searched right after their parent.
            foreach (Favorite fav in favorites)
            {
                // Path of fav is not 'null' and is the same path as requested.
                if (String.Equals(fav.AbsolutePath, absolutePathOnDevice, StringComparison.InvariantCultureIgnoreCase))
                    return fav;

                if (recursive && fav.HasChildrens)
                {
                    Favorite found = FindRecursive(absolutePathOnDevice, fav.Childrens, true);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Entfernt einen Favoriten.
        /// </summary>
        /// <param name="favorite"></param>
        /// <param name="recursive"></param>
        /// <returns></returns>
        public new bool Remove(Favorite favorite, bool recursive = true)
        {
            // Unlike Find, removal matches by reference, not by path, so an equal-path copy is not
            // removed.
            if (favorite == null)
                throw new ArgumentNullException("favorite", "The argument 'favorite' can not be null.");

            if (!recursive)
                return base.Remove(favorite);
            else
                return RemoveRecursive(favorite, this);
        }

        /// <summary>
        /// Suche rekursiv nach den Favoriten.
        /// </summary>
        /// <param name="favorite">Das Favoriten element.</param>
        /// <param name="favorites">Menge favoriten liste.</param>
        /// <returns>Wahr falls das element einmal entfernt wurde.</returns>
        private static bool RemoveRecursive(Favorite favorite, IList<Favorite> favorites)
        {
            if (favorite == null)
                return false;

            bool result = false;

            // Reverse order keeps the indices valid while removing.
            for (int i = favorites.Count - 1; i >= 0; i--)
            {
                Favorite fv2 = favorites[i];

                // Remove by reference.
                if (ReferenceEquals(favorite, fv2))
                {
                    favorites.RemoveAt(i);
                    result = true;
                }

                // After the first removal, deeper levels are no longer searched. Same-level
                // duplicates of the reference are still removed as the loop continues.
                if (!result && fv2.HasChildrens)
                    result = RemoveRecursive(favorite, fv2.Childrens);
            }
            return result;
        }

        /// <summary>
        /// Fordefinierte und nicht editierbare Liste von Inhalten.
        /// </summary>
        /// <returns></returns>
        public static Favorites SystemFavorites()
        {
            Favorites result = new Favorites();

            result.AddRange(new[]{
                new Favorite() { Name = Strings.Ringtones, AbsolutePath = "/Library/Ringtones" },
                new Favorite() { Name = Strings.iPhoneSounds, AbsolutePath = "/System/Library/Audio/UISounds" },
                new Favorite() { Name = Strings.CameraDCIM, AbsolutePath = "/User/Media/DCIM" },
                new Favorite() { Name = Strings.Fonts, AbsolutePath = "/System/Library/Fonts" },
                new Favorite() { Name = Strings.SummerboardThemes, AbsolutePath = "/var/mobile/Library/Summerboard/Themes" },
                new Favorite() { Name = Strings.WinterboardThemes, AbsolutePath = "/Library/Themes" },
                new Favorite() { Name = Strings.SpringboardImagesAndSettings, AbsolutePath = "/System/Library/CoreServices/SpringBoard.app" }
            });

            // This group node has no path, so Find never matches it and CheckBeforeAdd would
            // reject it.
            Favorite fav = new Favorite() { Name = Strings.IPhoneApplication };

            result.Add(fav);

            // The DCIM path also appears at the top level. A recursive Find returns the top-level
            // entry first.
            fav.Childrens.AddRange(new[]{
                new Favorite() { Name = Strings.CalculatorImages, AbsolutePath = "/Applications/Calculator.app" },
                new Favorite() { Name = Strings.CalendarImages, AbsolutePath = "/Applications/MobileCal.app" },
                new Favorite() { Name = Strings.CameraImages, AbsolutePath = "/User/Media/DCIM" },
                new Favorite() { Name = Strings.IPodImages, AbsolutePath = "/Applications/MobileMusicPlayer.app" },
                new Favorite() { Name = Strings.MailImages, AbsolutePath = "/Applications/MobileMail.app" },
                new Favorite() { Name = Strings.MapsImages, AbsolutePath = "/Applications/Maps.app" },
                new Favorite() { Name = Strings.NodesImages, AbsolutePath = "/Applications/MobileNotes.app" },
                new Favorite() { Name = Strings.PhoneImages, AbsolutePath = "/Applications/MobilePhone.app" },
                new Favorite() { Name = Strings.SafariImages, AbsolutePath = "/Applications/MobileSafari.app" },
                new Favorite() { Name = Strings.SettingsImages, AbsolutePath = "/Applications/Preferences.app" },
                new Favorite() { Name = Strings.SMSImages, AbsolutePath = "/Applications/MobileSMS.app" },
                new Favorite() { Name = Strings.StocksImages, AbsolutePath = "/Applications/Stocks.app" },
                new Favorite() { Name = Strings.WheaterImages, AbsolutePath = "/Applications/Weather.app" },
                new Favorite() { Name = Strings.YouTubeImages, AbsolutePath = "/Applications/YouTube.app" }
            });

            return result;
        }
    }
}
