/*
 * Wraps each MenuAnimation value with a display name read from the string resources, keyed by the
 * member's name. The wrappers are created lazily, in enum order, into a single static list that
 * MenuAnimationList returns. The two Find overloads map an enum value to its wrapper and back.
 * CultureChanged discards the list so that later reads pick up names for the new culture.
 */
using System;
using System.Collections.Generic;
using Evrefen.Office.Data;
using Evrefen.OfficeCleanUP.Resources;

namespace Evrefen.OfficeCleanUP
{
    public class NamedMenuAnimation
    {
        private static List<NamedMenuAnimation> _menuList;

        public readonly string Name;
        public readonly MenuAnimation Animation;

        private NamedMenuAnimation(MenuAnimation animation)
        {
            // Name is null if the resources contain no entry for this animation's name.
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

                    foreach (MenuAnimation animation in Enum.GetValues(typeof(MenuAnimation)))
                    {
                        // Enum.GetValues returns members sorted by underlying value, so a list
                        // shown to the user follows that order rather than declaration order.
                        _menuList.Add(new NamedMenuAnimation(animation));
                    }
                }
                return _menuList;
            }
        }

        public static NamedMenuAnimation Find(MenuAnimation menuAnimation)
        {
            // Returns null for a value that has no wrapper, such as an undeclared numeric cast.
            return MenuAnimationList.Find(namedMenuAnimation => namedMenuAnimation.Animation == menuAnimation);
        }

        public static MenuAnimation Find(NamedMenuAnimation namedMenuAnimation)
        {
            if (namedMenuAnimation == null)
            {
                return MenuAnimation.SystemDefault;
            }
            // Comparing Animation values lets a wrapper taken from an older list still map;
            // SystemDefault is returned for null and for no match.
            NamedMenuAnimation find = MenuAnimationList.Find(namedMenuAnimationIntern => namedMenuAnimationIntern.Animation == namedMenuAnimation.Animation);
            if (find != null)
            {
                return find.Animation;
            }
            return MenuAnimation.SystemDefault;
        }

        public override string ToString()
        {
            return Name;
        }

        public static void CultureChanged()
        {
            if (_menuList != null)
            {
                // Any list a caller kept from MenuAnimationList is emptied as well, since it is
                // the same object.
                _menuList.Clear();
            }
            _menuList = null;
        }
    }
}
