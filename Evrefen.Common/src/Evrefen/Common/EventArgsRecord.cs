/*
 * Declares the handler signature for events that pass their sender along with a
 * StringReturnEventArgs payload.
 */
using System.ComponentModel.Design.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;
using Newtonsoft.Json;
using Evrefen.Common.RegistryLib ;

namespace Evrefen.Common
{
	public delegate void StringReturnEventHandler(object sender, StringReturnEventArgs e);
}
