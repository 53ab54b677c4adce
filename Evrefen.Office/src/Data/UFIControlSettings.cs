using System;

namespace Evrefen.Office.Data
{
	/// <summary>
	/// Represents the activation settings of UFI controls.
	/// </summary>
	[Serializable()]
	public enum UFIControlSettings
	{
		/// <summary>
		/// Represents the activation of all controls without constraints.
		/// </summary>
		ActivateAllControlsWithoutConstrains = 1,

		/// <summary>
		/// Represents a prompt before UFI controls are activated.
		/// </summary>
		PromptBeforeActivateUFIControls = 3,

		/// <summary>
		/// Represents a prompt before any controls are activated.
		/// </summary>
		PromptBeforeActivateControls = 5
	}
}
