/*
 * Declares delegate types for operations that take no arguments or three typed arguments and
 * return their outcome wrapped in an AsyncResult.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml.Serialization;
using System.Security.Policy;
using System.Security.Cryptography;
using Evrefen.Common.RegistryLib;

namespace Evrefen.Common
{
	public delegate AsyncResult<TResult> ActionWithReturn<TResult>();
	public delegate AsyncResult<T1, T2, T3, TResult> ActionWithReturn<T1, T2, T3, TResult>(T1 argument1, T2 argument2, T3 argument3);
}
