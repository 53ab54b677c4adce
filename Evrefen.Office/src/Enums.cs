namespace Evrefen.Office
{
	/// <summary>
	///     Represents the enumeration of Office products.
	/// </summary>
	public enum OfficeProducts: short
	{
		/// <summary>
		///     Represents the Microsoft Access program.
		/// </summary>
		Access,
		/// <summary>
		///     Represents the Microsoft Excel program.
		/// </summary>
		Excel,
		/// <summary>
		///     Represents the Microsoft FrontPage program.
		/// </summary>
		Frontpage,
		/// <summary>
		///     Represents the Microsoft Infopath program.
		/// </summary>
		Infopath,
		/// <summary>
		///     Represents the Microsoft Project program.
		/// </summary>
		Project,
		/// <summary>
		///     Represents the Microsoft Powerpoint program.
		/// </summary>
		Powerpoint,
		/// <summary>
		///     Represents the Microsoft Publisher program.
		/// </summary>
		Publisher,
		/// <summary>
		///     Represents the Microsoft Office package.
		/// </summary>
		Office,
		/// <summary>
		///     Represents the Microsoft OneNote program.
		/// </summary>
		OneNote,
		/// <summary>
		///     Represents the Microsoft Outlook program.
		/// </summary>
		Outlook,
		/// <summary>
		///     Represents the Microsoft Visio program.
		/// </summary>
		Visio,
		/// <summary>
		///     Represents the Microsoft Word program.
		/// </summary>
		Word,
		/// <summary>
		///     The office product is unknown or undefined.
		/// </summary>
		Undefined = 4096
	}

	/// <summary>
	///     Represents the enumeration of supported Microsoft
	///     Office version software numbers.
	/// </summary>
	public enum OfficeProductVersions: byte
	{
		/// <summary>
		///     Represents version "8" of Microsoft Office.
		/// </summary>
		/// <remarks>
		///     This version stands for Microsoft Office 97.
		/// </remarks>
		V97 = 8,
		/// <summary>
		///     Represents version "9" of Microsoft Office.
		/// </summary>
		/// <remarks>
		///     This version stands for Microsoft Office 2000.
		/// </remarks>
		V2000 = 9,
		/// <summary>
		///     Represents version "10" of Microsoft Office.
		/// </summary>
		/// <remarks>
		///     This version stands for Microsoft Office 2002.
		///     It could also stand for Microsoft Office XP.
		/// </remarks>
		V2002 = 10,
		/// <summary>
		///     Represents version "11" of Microsoft Office.
		/// </summary>
		/// <remarks>
		///     This version stands for Microsoft Office 2003.
		/// </remarks>
		V2003 = 11,
		/// <summary>
		///     Represents version "12" of Microsoft Office.
		/// </summary>
		/// <remarks>
		///     This version stands for Microsoft Office 2007.
		/// </remarks>
		V2007 = 12,
		/// <summary>
		///     Represents version "14" of Microsoft Office.
		/// </summary>
		/// <remarks>
		///     This version stands for Microsoft Office 2010.
		/// </remarks>
		V2010 = 14
	}
}
