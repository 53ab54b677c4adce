using System;

namespace Evrefen.Office.Data
{
	/// <summary>
	/// Represents the load behavior of an addin.
	/// </summary>
	[Serializable()]
	public enum AddinLoadType: byte
	{
		Disconnected = 0,
		Connected = 1,
		BootLoad = 2,
		Connected_BootLoad = 3,
		/// <summary>
		/// LoadBehavior 9 is also read as DemandLoad, so the stored number is not kept.
		/// </summary>
		DemandLoad = 8,
		ConnectFirstTime = 16,
		/// <summary>
		/// Unknown uses 9, which is itself a LoadBehavior registry number, so casting a raw
		/// registry value to this enum can be misleading.
		/// </summary>
		Unknown = 9
	}

	/// <summary>
	/// Represents the type of an addin.
	/// </summary>
	[Serializable()]
	public enum AddinTypes
	{
		COMAddin = 0,
		Addin = 1,
		// kinds the product controls list but cannot edit
		SmartTag = 2,
		COMx86 = 3,
		Standard = 4,
		Template = 5,
		Doc = 6,
		Word = 7,
		Unknown = 8
	}

	/// <summary>
	/// Represents the menu animation settings.
	/// </summary>
	[Serializable()]
	public enum MenuAnimation
	{
		SystemDefault = 0,
		Random = 1,
		Unfold = 2,
		Slide = 3,
		Fade = 4
	}

	/// <summary>
	/// Defines the required properties for supporting the extended security of Visio.
	/// </summary>
	public interface IExtendedSecurity4VisioSupport
	{
		/// <summary>
		/// Gets the extended security settings of the product.
		/// </summary>
		ExtendedSecurity4Visio ExtendedSecurity { get; }
	}
}
