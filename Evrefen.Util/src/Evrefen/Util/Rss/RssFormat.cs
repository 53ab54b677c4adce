namespace Evrefen.Util.Rss
{
    /// <summary>
    /// all RSS formats a system knows.
    /// </summary>
    public enum RssFormat : byte
    {
        /// <summary>
        /// RSS v0.9.
        /// </summary>
        RSS_09,

        /// <summary>
        /// RSS v0.91; The first RSS version, from UserLand.
        /// </summary>
        RSS_091,

        /// <summary>
        /// RSS v1.0; RDF-based, DC Extension.
        /// </summary>
        RSS_1,

        /// <summary>
        /// RSS v2.0; Versioned RSS from UserLand XML namespace.
        /// </summary>
        RSS_2,

        /// <summary>
        /// Atom v.1.
        /// </summary>
        Atom_1,

        /// <summary>
        /// RSS v?; Originaly an RDF Format (like RSS_1), and later remodeled as a XML namespace (now Atom_1 format).
        /// </summary>
        RDF
    }
}
