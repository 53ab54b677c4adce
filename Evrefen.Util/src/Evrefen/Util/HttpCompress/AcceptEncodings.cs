namespace Evrefen.Util.HttpCompress
{
    /// <summary>
    /// Encodings the browser accepts.
    /// </summary>
    [System.Flags]
    public enum AcceptEncodings
    {
        /// <summary>
        /// browser does not accept any encoding
        /// </summary>
        Identity = 0,

        /// <summary>
        /// browser accepts gzip encoding
        /// </summary>
        GZip,

        /// <summary>
        /// browser accepts deflate encoding
        /// </summary>
        Deflate,
    }
}
