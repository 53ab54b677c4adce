/*
 * Pairs each MenuAnimation enum value with a display name, looked up in the string resources under
 * that value's member name, so list controls show localized choices through ToString. The entries
 * live in one static list that is built on first access. CultureChanged discards the list so the
 * next access rebuilds the names for the current UI culture.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Evrefen.SystemControl.Resources;
using Evrefen.Office.Data;

namespace Evrefen.SystemControl
{
    [Serializable()]
    public class NamedMenuAnimation
    {
        /// <summary>
        /// Null means the list has not been built yet or was invalidated by CultureChanged.
        /// </summary>
        private static List<NamedMenuAnimation> _menuList;

        public readonly string Name;

        public readonly MenuAnimation Animation;

        private NamedMenuAnimation(MenuAnimation animation)
        {
            // Name is null when the resources have no string for that member name.
            Name = strings.ResourceManager.GetString(animation.ToString());
            Animation = animation;
        }

        public static List<NamedMenuAnimation> MenuAnimationList
        {
            get
            {
                if (_menuList == null)
                {
                    _menuList = new List<NamedMenuAnimation>();

                    // Enum.GetValues returns values in ascending order of their underlying
                    // numbers, which fixes the list order.
                    foreach (MenuAnimation menuAnimation in Enum.GetValues(typeof(MenuAnimation)))
                    {
                        _menuList.Add(new NamedMenuAnimation(menuAnimation));
                    }
                }

                return _menuList;
            }
        }

        /// <summary>
        /// Matches on the enum value only and returns null when no entry matches.
        /// </summary>
        public static NamedMenuAnimation Find(MenuAnimation menuAnimation)
        {
            return MenuAnimationList.Find(
                delegate(NamedMenuAnimation namedMenuAnimation)
                { 
                    return namedMenuAnimation.Animation == menuAnimation;  
                }
                );       
        }

        /// <summary>
        /// Returns the matching entry's animation, or SystemDefault for null input or when the value is not
        /// in the list.
        /// </summary>
        public static MenuAnimation Find(NamedMenuAnimation namedMenuAnimation)
        {
            if (namedMenuAnimation == null)
            {
                return MenuAnimation.SystemDefault;
            }

            NamedMenuAnimation menuAnimation = MenuAnimationList.Find(
                delegate(NamedMenuAnimation namedMenuAnimationIntern)
                {
                    return namedMenuAnimationIntern.Animation == namedMenuAnimation.Animation;
                }
                );

            if (menuAnimation != null)
            {
                return menuAnimation.Animation;
            }

            return MenuAnimation.SystemDefault;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Method calls while changing the culture
        /// </summary>
        public static void CultureChanged()
        {
            if (_menuList != null)
            {
                // Clearing also empties the old list object, so any control still bound to it
                // loses its items instead of showing stale names.
                _menuList.Clear();
            }

            _menuList = null;
        }
    }
}
