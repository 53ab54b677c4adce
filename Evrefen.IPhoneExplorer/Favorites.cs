/*
 * Keeps a tree of favorite device paths, where each Favorite may carry its own Childrens list, and
 * walks that tree through two private static helpers. Find and CheckBeforeAdd match on
 * AbsolutePath alone, ignoring case, while a recursive Remove needs both AbsolutePath and Name to
 * match exactly, case included. SystemFavorites builds a new default set that includes one group
 * entry whose children hold more paths. The class derives from List<Favorite> and is marked for
 * XML and SOAP serialization, so it can be stored as a plain list inside the user settings.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Evrefen.Common;

namespace Evrefen.IPhoneExplorer {
    /// <summary>
    /// List of favorites.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Favorite))]
    [SoapInclude(typeof (Favorite))]
    public class Favorites : List<Favorite> {

        /// <summary>
        /// Check before add don't add two times a favorite with the instance value in AbsolutePath.
        /// </summary>
        /// <param name="favorite">The favorite to add.</param>
        /// <param name="recursive">Check into all nested list.</param>
        /// <returns>true if the instance is not available in the list.</returns>
        public bool CheckBeforeAdd(Favorite favorite, bool recursive = false) {
            // A favorite with a null, empty or whitespace-only path is refused, and so is one
            // whose path is already present. By default only the top level is searched, so a path
            // that exists only as a nested child can still be added unless recursive is true.
            // Example: with "/Library/Themes" at the top, adding "/library/themes" returns false
            // because the match ignores case.
            if (favorite == null || favorite.AbsolutePath.IsNullOrTrimmedEmpty() || Find(favorite, recursive) != null) return false;
            Add(favorite);
            return true;
        }

        /// <summary>
        /// Find the children's in all nested favorites.
        /// </summary>
        /// <param name="favorite"></param>
        /// <param name="recursive">Check into all nested list.</param>
        /// <returns>The first found favorite object, otherwise null.</returns>
        public Favorite Find(Favorite favorite, bool recursive = true) {
            // The null check must come before favorite.AbsolutePath is read below. An empty path
            // is not an error here: FindRecursive just returns null for it.
            if (favorite == null) throw new ArgumentNullException("favorite", "The argument 'favorite' can not be null.");

            return FindRecursive(favorite.AbsolutePath, this, recursive);
        }

        public Favorite Find(string absolutePathOnDevice, bool recursive = true) {
            // Unlike the overload above, a blank path is an error here rather than a null result.
            if (absolutePathOnDevice.IsNullOrTrimmedEmpty()) throw new ArgumentException("The argument 'absolutePathOnDevice' can not be null or empty.", "absolutePathOnDevice");

            return FindRecursive(absolutePathOnDevice, this, recursive);
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the generic list.
        /// </summary>
        /// <param name="favorite">The object of type favorite to remove from the generic list. The value can be null.</param>
        /// <param name="recursive">Check into all nested list.</param>
        /// <exception cref="ArgumentNullException" />
        /// <returns>true if item is successfully removed; otherwise, false.
        /// This method also returns false if item was not found in the generic list.</returns>
        public new bool Remove(Favorite favorite, bool recursive = true) {
            if (favorite == null) throw new ArgumentNullException("favorite", "The argument 'favorite' can not be null.");

            // The recursive branch removes every entry at a level whose AbsolutePath and Name both
            // match. The non-recursive branch uses List.Remove, which matches by the Favorite's
            // default equality and not by these two fields unless Favorite defines its equality
            // that way.
            return recursive ? RemoveRecursive(favorite, this) : base.Remove(favorite);
        }

        /// <summary>
        /// Each call builds new Favorite objects, so a caller may change the returned list without
        /// affecting the list from any other call.
        /// </summary>
        public static Favorites SystemFavorites() {
            var result = new Favorites {
                new Favorite() {Name = Resources.Strings.Ringtones, AbsolutePath = "/Library/Ringtones"},
                new Favorite() {Name = Resources.Strings.iPhoneSounds, AbsolutePath = "/System/Library/Audio/UISounds"},
                new Favorite() {Name = Resources.Strings.CameraDCIM, AbsolutePath = "/User/Media/DCIM"},
                new Favorite() {Name = Resources.Strings.Fonts, AbsolutePath = "/System/Library/Fonts"},
                new Favorite() {Name = Resources.Strings.SummerboardThemes, AbsolutePath = "/var/mobile/Library/Summerboard/Themes"},
                new Favorite() {Name = Resources.Strings.WinterboardThemes,AbsolutePath = "/Library/Themes"},
                new Favorite() {Name = Resources.Strings.SpringboardImagesAndSettings, AbsolutePath = "/System/Library/CoreServices/SpringBoard.app"}
            };

           // The group entry has no AbsolutePath, so no path lookup ever returns it and
           // CheckBeforeAdd would refuse it. It serves only as a parent for the entries below.
           var applicationsFavorite = new Favorite() { Name = Resources.Strings.IPhoneApplication };
            // The entry is added to result before its children are filled. This is fine because
            // result holds the same object, so the later AddRange is visible through it.
            result.Add(applicationsFavorite);    
            // "/User/Media/DCIM" appears both at the top and in this group. A recursive Find
            // returns the top-level copy, because that entry is checked before the search reaches
            // this group.
            applicationsFavorite.Childrens.AddRange(new[]
                                                        {
                                                            new Favorite()
                                                                {
                                                                    Name = Resources.Strings.CalculatorImages,
                                                                    AbsolutePath = "/Applications/Calculator.app"
                                                                },
                                                            new Favorite()
                                                                {
                                                                    Name = Resources.Strings.CalendarImages,
                                                                    AbsolutePath = "/Applications/MobileCal.app"
                                                                },
                                                            new Favorite()
                                                                {
                                                                    Name = Resources.Strings.CameraImages,
                                                                    AbsolutePath = "/User/Media/DCIM"
                                                                },
                                                            new Favorite()
                                                                {
                                                                    Name = Resources.Strings.IPodImages,
                                                                    AbsolutePath = "/Applications/MobileMusicPlayer.app"
                                                                },
                                                            new Favorite()
                                                                {
                                                                    Name = Resources.Strings.MailImages,
                                                                    AbsolutePath = "/Applications/MobileMail.app"
                                                                },
                                                            new Favorite()
                                                                {
                                                                    Name = Resources.Strings.MapsImages,
                                                                    AbsolutePath = "/Applications/Maps.app"
                                                                },
                                                            new Favorite()
                                                                {
                                                                    Name = Resources.Strings.NotesImages,
                                                                    AbsolutePath = "/Applications/MobileNotes.app"
                                                                },
                                                            new Favorite()
                                                                {
                                                                    Name = Resources.Strings.PhoneImages,
                                                                    AbsolutePath = "/Applications/MobilePhone.app"
                                                                },
                                                            new Favorite()
                                                                {
                                                                    Name = Resources.Strings.SafariImages,
                                                                    AbsolutePath = "/Applications/MobileSafari.app"
                                                                },
                                                            new Favorite()
                                                                {
                                                                    Name = Resources.Strings.SettingsImages,
                                                                    AbsolutePath = "/Applications/Preferences.app"
                                                                },
                                                            new Favorite()
                                                                {
                                                                    Name = Resources.Strings.SMSImages,
                                                                    AbsolutePath = "/Applications/MobileSMS.app"
                                                                },
                                                            new Favorite()
                                                                {
                                                                    Name = Resources.Strings.StocksImages,
                                                                    AbsolutePath = "/Applications/Stocks.app"
                                                                },
                                                            new Favorite()
                                                                {
                                                                    Name = Resources.Strings.WheaterImages,
                                                                    AbsolutePath = "/Applications/Weather.app"
                                                                },
                                                            new Favorite()
                                                                {
                                                                    Name = Resources.Strings.YouTubeImages,
                                                                    AbsolutePath = "/Applications/YouTube.app"
                                                                },
                                                        });

            // The result has seven plain top-level entries followed by the group, which holds
            // fourteen children.
            return result;
        }

        /// <summary>
        /// Searches depth-first. Each entry's own path is checked before its children, and its
        /// children before any later sibling, so the first match in that order wins. A blank target
        /// returns null at once, which is how Find(Favorite) yields null for a favorite with an
        /// empty path.
        /// </summary>
        private static Favorite FindRecursive(string absolutePathOnDevice, IEnumerable<Favorite> favorites, bool recursive) {
            if (absolutePathOnDevice.IsNullOrTrimmedEmpty()) return null;

            foreach (var favorite in favorites) {
                if (string.Equals(favorite.AbsolutePath, absolutePathOnDevice, StringComparison.InvariantCultureIgnoreCase)) {
                    return favorite;
                }
                if (recursive && favorite.HasChildrens) {
                    // Passes true so that, once the search goes below the top level, every depth
                    // is searched.
                    var found = FindRecursive(absolutePathOnDevice, favorite.Childrens, true);
                    if (found != null) return found;
                }
            }

            return null;
        }

        /// <summary>
        /// Walks each list backwards so that RemoveAt(i) only shifts entries that have already been
        /// visited. The == comparison of Name and AbsolutePath is ordinal and case-sensitive,
        /// unlike the lookup above.
        /// </summary>
        private static bool RemoveRecursive(Favorite favorite, IList<Favorite> favorites) {
            if (favorite == null) return false;
            bool result=false;
            for (int i = favorites.Count - 1; i >= 0; i--) {
                var child = favorites[i];
                if (favorite.AbsolutePath==child.AbsolutePath && favorite.Name==child.Name) {
                    favorites.RemoveAt(i);
                            result = true;
                        }
                // Once a match is found, no child list at this level is searched any more, but
                // siblings not yet visited are still compared and removed if they match. Example:
                // for [A, B with child X, X], index 2 removes X, B is then skipped, and the X
                // inside B stays.
                if (!result && child.HasChildrens) {
                    result = RemoveRecursive(favorite, child.Childrens);
                }
            }
            return result;
        }
    }
}
