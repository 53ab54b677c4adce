namespace Evrefen.Lic.Crypto
{
    /// <summary>
    ///   Internal class holding the fields of a UniCode key.
    /// </summary>
    internal sealed class UniCodeKey
    {
        /// <summary>
        ///   Contructor class
        /// </summary>
        public UniCodeKey()
        {
            // Operator starts as '\0', the char default, and the four byte fields start at 0, so a
            // new key holds no values until they are assigned.
            Operator = '\0';
        }

        /// <summary>
        ///   Gets or sets the first field value of the key.
        /// </summary>
        internal byte Field1 { get; set; }

        /// <summary>
        ///   Gets or sets the second field value of the key.
        /// </summary>
        internal byte Field2 { get; set; }

        /// <summary>
        ///   Gets or sets the third field value of the key.
        /// </summary>
        internal byte Field3 { get; set; }

        /// <summary>
        ///   Gets or sets the fourth field value of the key.
        /// </summary>
        internal byte Field4 { get; set; }

        /// <summary>
        ///   Gets or sets the operator value of the key.
        /// </summary>
        internal char Operator { get; set; }
    }
}
