/*
 * A named path that can hold a nested list of child favorites, serialized to XML with a "Path"
 * element and a "Favorites" array. Clone copies the name and path and adds copies of the children
 * through the collection's CheckBeforeAdd.
 */
namespace Evrefen.IPhoneExplorer
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [Serializable]
    [XmlInclude(typeof(Favorite))]
    [SoapInclude(typeof(Favorite))]
    public class Favorite :
        ICloneable
    {
        private Favorites _childrens;

        [XmlElement]
        public string Name { get; set; }

        [XmlElement("Path")]
        public string AbsolutePath { get; set; }

        [XmlIgnore]
        public bool HasChildrens
        {
            // Reads through Childrens, which creates an empty list on first access, so this never
            // throws on a null list.
            get { return Childrens.Count > 0; }
        }

        [XmlArray(ElementName = "Favorites")]
        public Favorites Childrens
        {
            // Lazily creates the list, so the getter never returns null, even after the setter was
            // given null.
            get { return _childrens ?? (_childrens = new Favorites()); }
            set { _childrens = value; }
        }

        public override string ToString()
        {
            return ("Name: {0}; " +
                    "Path:{1}; " +
                    "HasChildrens:{2}").FormatPlaceHolders(
                Name,
                AbsolutePath,
                HasChildrens);
        }

        public object Clone()
        {
            // The copy has its own child list; none of the source's collection is shared.
            var clone = new Favorite
                {
                    AbsolutePath = AbsolutePath,
                    Name = Name
                };

            if (HasChildrens)
            {
                CloneRecursive(clone, Childrens);
            }

            return clone;
        }

        private static void CloneRecursive(Favorite parent, IEnumerable<Favorite> favorites)
        {
            foreach (var favorite in favorites)
            {
                // Each child's Clone copies that child's own subtree before it is added to the
                // parent copy.
                parent.Childrens.CheckBeforeAdd(favorite.Clone() as Favorite, false);

                if (favorite.HasChildrens)
                {
                    CloneRecursive(favorite, favorite.Childrens);
                }
            }
        }
    }
}
