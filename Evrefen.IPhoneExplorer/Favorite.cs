/*
 * Stores a named path that can hold child favorites in a tree, serialized to XML with the children
 * in a "Favorites" array. Clone copies name, path and children.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Evrefen.Util;

namespace Evrefen.IPhoneExplorer {
    [Serializable]
    [XmlInclude( typeof( Favorite ) )]
    [SoapInclude( typeof( Favorite ) )]
    public class Favorite : ICloneable {
        /// <summary>
        /// Created on first read of Childrens, so HasChildrens and serialization never see null.
        /// </summary>
        private Favorites _childrens;

        [XmlElement]
        public string Name { get; set; }

        [XmlElement( "Path" )]
        public string AbsolutePath { get; set; }

        [XmlIgnore]
        public bool HasChildrens { get { return Childrens.Count > 0; } }

        [XmlArray( ElementName = "Favorites" )]
        public Favorites Childrens {
            get { return _childrens ?? ( _childrens = new Favorites() ); }
            set { _childrens = value; }
        }

        public override string ToString() {
            return "Name: {0}; Path:{1}; HasChildrens:{2}".FormatPlaceHolders( Name, AbsolutePath, HasChildrens );
        }

        public object Clone() {
            Favorite favorite = new Favorite {
                AbsolutePath = AbsolutePath,
                Name = Name
            };
            if ( HasChildrens )
                CloneRecursive( favorite, Childrens );

            return favorite;
        }

        private static void CloneRecursive( Favorite parent, IEnumerable<Favorite> favorites ) {
            foreach ( var favorite in favorites ) {
                // CheckBeforeAdd receives a clone of each child, so the copy shares no child
                // objects with the source.
                parent.Childrens.CheckBeforeAdd( favorite.Clone() as Favorite, false );
                if ( favorite.HasChildrens )
                    CloneRecursive( favorite, favorite.Childrens );
            }
        }
    }
}
