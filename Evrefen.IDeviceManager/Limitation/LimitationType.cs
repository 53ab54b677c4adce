/*
 * Declares serializable byte-backed limitation kinds, where Default is set to zero and the rest
 * follow in order.
 */
namespace Evrefen.IDeviceManager.Limitation
{
	[System.Serializable]
	public enum LimitationType : byte
	{
		Default = 0,
		Download,
		Upload,
		Export,
		RingtoneCreating
	}
}
