using System;
using System.Linq;
using System.Web;

namespace Evrefen.Office
{
    /// <summary>
    /// Defines the required methods for supporting Security object.
    /// </summary>
    public interface ISecuritySupport
    {
        /// <summary>
        /// Gets the Security settings of the product.
        /// </summary>
        Data.Security Security { get; }
    }
}

namespace Evrefen.Office.Data
{
	/// <summary>
    /// Defines the available protection against macro virus settings.
    /// </summary>
    /// <remarks>
    /// One from the option of the protection against macro virus settings might be used.
    /// </remarks>
    [Serializable()]
	public enum SecurityLevel
	{
		/// <summary>
		/// The product has no macro security level.
		/// </summary>
		NotSupported = 0,

		/// <summary>
		/// Represents the very high level of security.
		/// The office program allowes running only signed and certified macros.
		/// </summary>
        VeryHigh = 1,

		/// <summary>
		/// Represents the high level of security.
		/// User can enable or desable running of unsigned and uncertified macros.
		/// </summary>
        High = 2,

		/// <summary>
		/// Represents the middle level of security.
		/// User can enable or desable running of unsigned and
		/// uncertified macros. Marco protection alert window
		/// is displayed every time a document containing a
		/// macro is opened.
		/// </summary>
        Middle = 4,

		/// <summary>
		/// Represents the low level of security.
		/// User can disable running of unsigned and uncertified
		/// macros. Marco protection alert window
		/// is displayed every time a document containing a
		/// macro is opened.
		/// </summary>
        Low = 8
    }
}
