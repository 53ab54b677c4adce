namespace Evrefen.Serialization.Helper
{
	/// <summary>
	/// The filter type
	/// </summary>
	public enum FilterType : byte
	{
		/// <summary>
		/// Equal and Not switch to IS NULL or NOT NULL text when the filter value is null. An
		/// unknown value falls back to "=".
		/// </summary>
		Equal,
		Greater,
		Lesser,
		GreaterEqual,
		LesserEqual,
		PartOf,
		StartWith,
		EndWith,
		Contains,
		Not,
		// Name the callers also use for Equal.
		EQUAL = Equal
	}

	/// <summary>
	/// OR filters are grouped by OperatorGroupName, and AND filters are appended individually after
	/// those groups.
	/// </summary>
	public enum OperatorType : byte
	{
		AND,
		OR
	}
}
