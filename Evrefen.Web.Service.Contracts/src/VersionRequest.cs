/*
 * Version number with six parts that can be built from a System.Version, cloned, and ordered.
 * Ordering looks at Major, Minor, Build and Revision in that order. MajorRevision and
 * MinorRevision are copied but play no part in ordering or in ToString.
 */
using System;
using System.Collections.Generic;

namespace Evrefen.Web.Service.Contracts
{
    public class VersionRequest : IComparable<VersionRequest>, IComparer<VersionRequest>, ICloneable
    {
        public int Major { get; set; }
        public short MajorRevision { get; set; }
        public int Minor { get; set; }
        public short MinorRevision { get; set; }
        public int Revision { get; set; }
        public int Build { get; set; }

        public VersionRequest()
        {
        }

        /// <summary>
        /// A null version returns early and leaves every part at zero. An undefined Build or
        /// Revision in System.Version is copied as -1, so 1.2 compares below 1.2.0.0.
        /// </summary>
        public VersionRequest(System.Version version)
        {
            if (version == null)
            {
                return;
            }

            this.Major = version.Major;
            this.MajorRevision = version.MajorRevision;
            this.Minor = version.Minor;
            this.MinorRevision = version.MinorRevision;
            this.Revision = version.Revision;
            this.Build = version.Build;
        }

        /// <summary>
        /// Private copy constructor used by Clone. All the parts are value types, so the clone
        /// shares no state with the source.
        /// </summary>
        private VersionRequest(VersionRequest version)
        {
            if (version == null)
            {
                return;
            }

            this.Major = version.Major;
            this.MajorRevision = version.MajorRevision;
            this.Minor = version.Minor;
            this.MinorRevision = version.MinorRevision;
            this.Revision = version.Revision;
            this.Build = version.Build;
        }

        public override string ToString()
        {
            return $"{this.Major}.{this.Minor}.{this.Build}.{this.Revision}";
        }

        /// <summary>
        /// Throws ArgumentNullException for null instead of ranking null first.
        /// </summary>
        public int CompareTo(VersionRequest other)
        {
            return this.Compare(this, other);
        }

        public int Compare(VersionRequest x, VersionRequest y)
        {
            if (x == null)
            {
                throw new ArgumentNullException(nameof(x));
            }

            if (y == null)
            {
                throw new ArgumentNullException(nameof(y));
            }

            int num = x.Major.CompareTo(y.Major);
            if (num == 0)
            {
                num = x.Minor.CompareTo(y.Minor);
                if (num == 0)
                {
                    num = x.Build.CompareTo(y.Build);
                    if (num == 0)
                    {
                        num = x.Revision.CompareTo(y.Revision);
                    }
                }
            }
            return num;
        }

        public object Clone()
        {
            return new VersionRequest(this);
        }
    }
}
