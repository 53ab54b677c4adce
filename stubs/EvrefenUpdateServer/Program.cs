// Stands in for the maker's update and registration web service (OverviewV1, SOAP) that
// Evrefen.SystemControl and Office CleanUP ask. CheckForUpdate is answered from a file this server reads;
// every other call (RegisterLicense, ValidateLicense) is refused with a SOAP fault. A GET for a file
// name is answered with that file from the files folder, when one is given (the setups the updaters
// download). The JSON web API of the WPF iDevice Manager (Evrefen.Net WebApiPaths) is answered too: the update
// check from the same answer file, authorization and licence validation refused, a rating accepted.
//
// Usage: mono EvrefenUpdateServer.exe [prefix] [answer file] [files folder]
//   prefix       default http://127.0.0.1:8731/
//   answer file  default update.xml beside the exe: the child elements of the ApplicationInfoResponse,
//                e.g. <OnlineVersion><Major>9</Major><Minor>0</Minor><Build>0</Build><Revision>0</Revision></OnlineVersion>
//                     <Name>SystemControl</Name><DownloadUrl>http://127.0.0.1/setup.exe</DownloadUrl>
//   files folder none by default: no files are served
namespace EvrefenUpdateServer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Web.Script.Serialization;
    using System.Xml.Linq;

    internal static class Program
    {
        private const string Envelope =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>{0}</soap:Body></soap:Envelope>";

        private static int Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8731/";
            string answerFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "update.xml");
            string filesFolder = args.Length > 2 ? args[2] : null;
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("listening on {0}, answers from {1}", prefix, answerFile);
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    if (!ServeFile(context, filesFolder) && !AnswerApi(context, answerFile))
                        Answer(context, answerFile);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        private static bool ServeFile(HttpListenerContext context, string filesFolder)
        {
            string file = filesFolder == null ? null : Path.Combine(filesFolder, Path.GetFileName(context.Request.Url.LocalPath));
            if (context.Request.HttpMethod != "GET" || file == null || !File.Exists(file))
                return false;
            Console.WriteLine("GET {0}", file);
            byte[] bytes = File.ReadAllBytes(file);
            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            return true;
        }

        private static bool AnswerApi(HttpListenerContext context, string answerFile)
        {
            string path = context.Request.Url.AbsolutePath.Trim('/');
            if (!path.StartsWith("api/"))
                return false;
            var query = context.Request.QueryString;
            Dictionary<string, object> answer;
            if (path == "api/product/checkforupdates" && File.Exists(answerFile))
            {
                answer = (Dictionary<string, object>)Json(XElement.Parse("<r>" + File.ReadAllText(answerFile) + "</r>"));
                answer["UsersVersion"] = new Dictionary<string, object>
                {
                    { "Major", int.Parse(query["major"] ?? "0") }, { "Minor", int.Parse(query["minor"] ?? "0") },
                    { "Build", int.Parse(query["build"] ?? "0") }, { "Revision", int.Parse(query["revision"] ?? "0") }
                };
            }
            else if (path == "api/sendapprating")
            {
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    Console.WriteLine("rating {0}", reader.ReadToEnd());
                }
                answer = new Dictionary<string, object>();
            }
            else
            {
                // authorization/get, license/validate: refused as not valid (ErrorType.LicenseNotValid); anything else unknown
                bool licence = path == "api/authorization/get" || path == "api/license/validate";
                answer = new Dictionary<string, object>
                {
                    { "ErrorReason", licence ? "The licence is not valid." : "No update information" },
                    { "ErrorType", licence ? 1 : 0 }
                };
            }
            Console.WriteLine("{0} {1}", context.Request.HttpMethod, path);
            byte[] bytes = Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(answer));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            return true;
        }

        // An answer-file element as JSON: elements with children become objects, numbers stay numbers.
        private static object Json(XElement element)
        {
            int number;
            if (!element.HasElements)
                return int.TryParse(element.Value, out number) ? (object)number : element.Value;
            var members = new Dictionary<string, object>();
            foreach (var child in element.Elements())
                members[child.Name.LocalName] = Json(child);
            return members;
        }

        private static void Answer(HttpListenerContext context, string answerFile)
        {
            string action = context.Request.Headers["SOAPAction"] ?? string.Empty;
            string body;
            using (var reader = new StreamReader(context.Request.InputStream))
            {
                body = reader.ReadToEnd();
            }
            Console.WriteLine("{0} {1}", action, body.Length);
            string soapBody;
            if (action.Contains("CheckForUpdate") && File.Exists(answerFile))
            {
                soapBody = string.Format("<CheckForUpdateResponse xmlns=\"http://tempuri.org/\"><CheckForUpdateResult>{0}</CheckForUpdateResult></CheckForUpdateResponse>", File.ReadAllText(answerFile));
                context.Response.StatusCode = 200;
            }
            else
            {
                string reason = action.Contains("RegisterLicense") ? "Licence registration refused" : "No update information";
                soapBody = string.Format("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>{0}</faultstring></soap:Fault>", reason);
                context.Response.StatusCode = 500;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(string.Format(Envelope, soapBody));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
