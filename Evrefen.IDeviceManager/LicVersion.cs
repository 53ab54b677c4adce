/*
 * Byte enum whose first member, V2, has value 0.
 */
namespace Evrefen.IDeviceManager
{
	public enum LicVersion:byte
	{
		V2, V1, V3
	}
}
