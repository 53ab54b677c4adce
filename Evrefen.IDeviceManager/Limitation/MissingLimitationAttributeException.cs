/*
 * Thrown when a limit provider is asked for a type without LimitationAttribute; it carries that
 * type and names it in the message.
 */
namespace Evrefen.IDeviceManager.Limitation
{
	using System;

	[Serializable]
	public class MissingLimitationAttributeException : Exception
	{
		private readonly Type _classType;

		public Type ClassType
		{
			get { return this._classType; }
		}

		public MissingLimitationAttributeException(Type classType)
			: base("Missing class attribute 'LimitationAttribute' on class / interface '{0}'".FormatPlaceHolders(classType))
		{
			this._classType = classType;
		}
	}
}
