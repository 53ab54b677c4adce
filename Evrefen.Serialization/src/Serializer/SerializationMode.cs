namespace Evrefen.Serialization.Serializer
{
	/// <summary>
	/// The mode of serialization
	/// </summary>
	public enum SerializationMode : byte
    {
		/// <summary>
		/// If number of values is greater than
		/// 1 then update mode otherwise insert mode
		/// </summary>
        Auto,
		/// <summary>
		/// Insert mode
		/// </summary>
        Insert,
		/// <summary>
		/// Update mode
		/// </summary>
        Update,
		/// <summary>
		/// Name the SQL Server serializer uses for Auto
		/// </summary>
        Upsert = Auto
    }
}
