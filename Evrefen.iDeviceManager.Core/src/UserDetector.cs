/*
 * Reads the current OS user name on a thread-pool thread, returning null when it is blank.
 */
using System.Threading.Tasks;

namespace Evrefen.iDeviceManager
{
	public sealed class UserDetector : IUserDetector
	{
		async Task<string> IUserDetector.GetUserNameAsync()
		{
			return await Task.Run(() =>
			{
				var name = System.Environment.UserName;
				if (string.IsNullOrWhiteSpace(name))
				{
					name = null;
				}
				return name;
			});
		}
	}
}
