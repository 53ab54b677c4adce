/*
 * Marks a class or interface whose usage the limit providers may count.
 */
namespace Evrefen.IDeviceManager.Limitation
{
	using System;

	[Serializable]
	[AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
	public class LimitationAttribute : Attribute
	{
	}
}
