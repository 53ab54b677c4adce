namespace Evrefen.Common.RegistryLib
{
	/// <summary>
	/// Registry value types as RegQueryValueEx reports them (REG_* of winnt.h).
	/// </summary>
	internal enum RegistryValueType
	{
		None = 0,
		String = 1,
		ExpandString = 2,
		Binary = 3,
		Dword = 4,
		DwordBigEndian = 5,
		Link = 6,
		MultiString = 7,
		ResourceList = 8,
		FullResourceDescriptor = 9,
		ResourceRequirementsList = 10,
		Qword = 11
	}
}
