namespace System
{
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Net.Mail;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.UI;

    /// <summary>
    /// the static extension methods class.
    /// </summary>
    public static class ExtensionMethods
    {
        private static Type _mailWriterType;
        private static ConstructorInfo _mailWriterContructor;
        private static MethodInfo _sendMethod;

        /// <summary>
        /// Gets the mail writer constructor.
        /// </summary>
        /// <value>The mail writer contructor.</value>
        private static ConstructorInfo MailWriterContructor
        {
            get
            {
                // Looks up the non-public instance constructor taking a single Stream; the result
                // is cached after the first successful lookup, while a null result is looked up
                // again on the next call.
                return _mailWriterContructor ?? (_mailWriterContructor = MailWriterType.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Stream) }, null));
            }
        }

        /// <summary>
        /// Gets the mail writer type.
        /// </summary>
        /// <value>The mail writer type.</value>
        private static Type MailWriterType
        {
            get
            {
                if (_mailWriterType == null)
                {
                    Assembly assembly = typeof(SmtpClient).Assembly;
                    // MailWriter is internal to the System.Net.Mail assembly, so it can only be
                    // reached by name through reflection; the result is null if that assembly has
                    // no type of this name.
                    _mailWriterType = assembly.GetType("System.Net.Mail.MailWriter");
                }

                return _mailWriterType;
            }
        }

        /// <summary>
        /// Gets the send method.
        /// </summary>
        /// <value>The send method.</value>
        private static MethodInfo SendMethod
        {
            get
            {
                // Reflects the non-public instance Send method of MailMessage; a null result would
                // make Save fail at the Invoke call.
                return _sendMethod ?? (_sendMethod = typeof(MailMessage).GetMethod("Send", BindingFlags.Instance | BindingFlags.NonPublic));
            }
        }

        /// <summary>
        /// Formats the base text with the given object.
        /// </summary>
        /// <typeparam name="T">Template type.</typeparam>
        /// <param name="baseText">The base text.</param>
        /// <param name="value">The value.</param>
        /// <returns>The generated text or null.</returns>
        public static string Format<T>(this string baseText, T value)
        {
            // A null value returns the template untouched, so placeholders such as "{0}" stay in
            // the text; a null template with a non-null value makes string.Format throw.
            if (value != null)
            {
                return string.Format(baseText, value);
            }

            return baseText;
        }

        /// <summary>
        /// Formats the base text with the given object.
        /// </summary>
        /// <typeparam name="T">Template type.</typeparam>
        /// <param name="baseText">The base text.</param>
        /// <param name="value">The value.</param>
        /// <returns>The generated text or null.</returns>
        public static string Format<T>(this object baseText, T value)
        {
            // A null template returns null here, which differs from the string overload.
            if (baseText == null)
            {
                return null;
            }

            if (value != null)
            {
                return string.Format(baseText.ToString(), value);
            }

            return baseText.ToString();
        }

        /// <summary>
        /// Formats the base text with the given object.
        /// </summary>
        /// <param name="baseText">The base text.</param>
        /// <param name="value">The value.</param>
        /// <returns>The generated text or null.</returns>
        public static string FormatPlaceHolders(this string baseText, params object[] value)
        {
            // A params array is null only when an explicit null is passed; calling with no
            // arguments passes an empty array and still goes through string.Format.
            if (value != null)
            {
                return string.Format(baseText, value);
            }

            return baseText;
        }

        /// <summary>
        /// Formats the base text with the given object.
        /// </summary>
        /// <param name="baseText">The base text.</param>
        /// <param name="value">The value.</param>
        /// <returns>The generated text or null.</returns>
        public static string FormatPlaceHolders(this object baseText, params object[] value)
        {
            if (baseText == null)
            {
                return null;
            }

            // A null array keeps the template text unchanged, while a template that holds
            // placeholders and gets an empty array makes string.Format throw a FormatException.
            if (value != null)
            {
                return string.Format(baseText.ToString(), value);
            }

            return baseText.ToString();
        }

        /// <summary>
        /// returns true if the given text is null or empty (ignoring trim).
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>true or false</returns>
        public static bool IsNullOrTrimmedEmpty(this string text)
        {
            return text == null || text.Trim().Length == 0;
        }

        /// <summary>
        /// Determines whether [is null or no path] [the specified input string].
        /// </summary>
        /// <param name="inputString">The input string.</param>
        /// <returns>
        /// 	<c>true</c> if [is null or no path] [the specified input string]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNullOrNoPath(this string inputString)
        {
            // A path that is an existing file, and not a directory, also counts as no path.
            return inputString == null || !Directory.Exists(inputString);
        }

        /// <summary>
        /// Converts string to int32 with default value.
        /// </summary>
        /// <param name="stringToConvert">The string to convert.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>a int</returns>
        public static int ToInt32(this string stringToConvert, int defaultValue)
        {
            int result;
            // TryParse uses the current culture and rejects null, empty and out-of-range values,
            // returning the default for all of them. For example, "12a" gives the default value.
            if (!int.TryParse(stringToConvert, out result))
            {
                return defaultValue;
            }

            return result;
        }

        /// <summary>
        /// Converts string to int32 with default value.
        /// </summary>
        /// <param name="stringToConvert">The string to convert.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>a decimal</returns>
        public static decimal ToDecimal(this string stringToConvert, decimal defaultValue)
        {
            decimal result;

            // Parsing uses the current culture, so the decimal separator depends on the thread
            // culture; for example, "1,5" can parse differently across cultures.
            if (!decimal.TryParse(stringToConvert, out result))
            {
                return defaultValue;
            }

            return result;
        }

        /// <summary>
        /// Converts given date time to unix date time.
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        /// <returns>a double</returns>
        public static double ToUnixDateTime(this DateTime dateTime)
        {
            // The epoch has an Unspecified kind, so the input is taken as UTC only by assumption
            // and no time zone conversion is made. For example, 1970-01-01 00:01:30.9 gives 90.
            DateTime unixStartTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Floor rounds toward negative infinity, so -0.5 seconds before the epoch gives -1.
            return Math.Floor((dateTime - unixStartTime).TotalSeconds);
        }

        /// <summary>
        /// Converts the unix date time to date time.
        /// </summary>
        /// <param name="dateTime">The date time in unix format.</param>
        /// <returns>
        /// Gives back a DateTime
        /// </returns>
        public static DateTime FromUnixDateTime(this double dateTime)
        {
            DateTime unixStartTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Fractional seconds are kept only to the millisecond by AddSeconds. A result outside
            // the DateTime range throws an ArgumentOutOfRangeException.
            return unixStartTime.AddSeconds(dateTime);
        }

        /// <summary>
        /// Produce a MD5 Hash of the given input string.
        /// </summary>
        /// <param name="inputString">The input string.</param>
        /// <returns>A string created with md5.</returns>
        public static string ToMD5Hash(this string inputString)
        {
            // ASCII encoding turns every non-ASCII character into '?', so different non-ASCII
            // inputs can hash the same; a null input throws.
            string result = BitConverter.ToString(new MD5CryptoServiceProvider().ComputeHash(new ASCIIEncoding().GetBytes(inputString)));
            // BitConverter returns dash-separated upper-case hex pairs; removing the dashes leaves
            // 32 hex characters.
            result = result.Replace("-", string.Empty);
            return result;
        }

        /// <summary>
        /// Removes html tags from the given string.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>a new string without html tags</returns>
        public static string RemoveHTMLTags(this string text)
        {
            // If text not null / empty try to remove html tags
            if (IsNullOrTrimmedEmpty(text))
            {
                return text;
            }

            // Removes anything from '<' to the next '>', including text such as "a < b > c" that
            // is not a tag; a '<' with no closing '>' is kept.
            return Regex.Replace(text, "</?[^>]+>", string.Empty, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Compare the string builder and the given text.
        /// </summary>
        /// <param name="stringBuilder">The string builder.</param>
        /// <param name="text">The text.</param>
        /// <returns>bool</returns>
        public static bool Contains(this StringBuilder stringBuilder, string text)
        {
            return Contains(stringBuilder, text, StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Compare the string builder and the given text.
        /// </summary>
        /// <param name="stringBuilder">The string builder.</param>
        /// <param name="text">The text.</param>
        /// <param name="stringComparison">The string comparison.</param>
        /// <returns>bool</returns>
        /// <exception cref="ArgumentNullException">If string builder or text is null.</exception>
        public static bool Contains(this StringBuilder stringBuilder, string text, StringComparison stringComparison)
        {
            if (stringBuilder == null)
            {
                throw new ArgumentNullException("stringBuilder");
            }

            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            // The builder's contents are copied into a new string on every call.
            return stringBuilder.ToString().IndexOf(text, stringComparison) > -1;
        }  

        /// <summary>
        /// Extract the text of a control and remove html tags.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns>The text of the given control without html tags.</returns>
        public static string TextWithoutHTMLTags(this ITextControl control)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            return RemoveHTMLTags(control.Text);
        }

        /// <summary>
        /// makes search in parent and its child controls
        /// </summary>
        /// <typeparam name="ControlType">Type to search.</typeparam>
        /// <param name="parent">control from whose descendants the type is to be found</param>
        /// <param name="id">The control to search (beginning from the parent).</param>
        /// <returns>a control of ControlType if control is found, null else</returns>
        public static ControlType FindControl<ControlType>(this Control parent, string id)
        {
            return FindControl<ControlType>(parent, id, false);
        }

        /// <summary>
        /// makes search in parent and its child controls
        /// </summary>
        /// <typeparam name="ControlType">Type to search.</typeparam>
        /// <param name="parent">control from whose descendants the type is to be found</param>
        /// <param name="id">The control to search (beginning from the parent).</param>
        /// <param name="recrusive">if recrusive set to true then the search is performed deep recursive</param>
        /// <returns>a control of ControlType if control is found, null else</returns>
        public static ControlType FindControl<ControlType>(this Control parent, string id, bool recrusive)
        {
            // Control.FindControl searches only within the parent's naming container, so the
            // recursive walk below is needed to reach controls inside nested naming containers.
            Control ctl = parent.FindControl(id);
            if (ctl != null)
            {
                // The cast throws an InvalidCastException when the control found is not of
                // ControlType, even if the recursive walk could have found a matching one.
                return (ControlType)(object)ctl;
            }

            if (!recrusive)
            {
                return (ControlType)(object)null;
            }

            foreach (Control c in parent.Controls)
            {
                // The search is depth-first, and the first match in control-tree order wins.
                ControlType found = FindControl<ControlType>(c, id, true);
                if (found != null)
                {
                    return found;
                }
            }

            return (ControlType)(object)null;
        }

        /// <summary>
        /// makes search in control and its child controls
        /// </summary>
        /// <typeparam name="ControlType">Type to search.</typeparam>
        /// <param name="parent">control from whose descendants the type is to be found</param>
        /// <param name="searchExpression">predicate to filter control collection</param>
        /// <exception cref="InvalidExpressionException">if found controls collection does not contain exactly one control</exception>
        /// <returns>a control of ControlType if control is found, null else</returns>
        public static ControlType FindControl<ControlType>(this Control parent, Predicate<ControlType> searchExpression)
        {
            List<ControlType> foundControls = new List<ControlType>();
            // Passing true lets the search descend into parent even when parent is itself a naming
            // container; child naming containers are still not entered.
            FindControls(parent, foundControls, searchExpression, true);

            if (foundControls.Count > 1)
            {
                // Two or more matches throw, none returns the default value, and exactly one match
                // is returned.
                throw new InvalidExpressionException(string.Format("The given expression returned more than 1 result: {0}", foundControls.Count));
            }

            return foundControls.Count == 1 ? foundControls[0] : default(ControlType);
        }

        /// <summary>
        /// makes search in control and returns a list containing all controls on the level of the given control (parent)
        /// </summary>
        /// <typeparam name="ControlType">Type to search.</typeparam>
        /// <param name="parent">Control on the level all child control are to be found</param>
        /// <returns>a generic control list</returns>
        public static List<ControlType> FindControls<ControlType>(this Control parent)
        {
            List<ControlType> foundControls = new List<ControlType>();
            // Collects the descendants that share parent's naming container; this includes
            // parent's own children, but the walk stops below any control that is not in that
            // container.
            FindControls(parent, foundControls, parent.NamingContainer);
            return foundControls;
        }

        /// <summary>
        /// Makes a search in control and returns the control found.
        /// </summary>
        /// <typeparam name="ControlType">Type to search.</typeparam>
        /// <param name="parent">The parent.</param>
        /// <param name="clientID">The client ID.</param>
        /// <returns>Control that has been found.</returns>
        public static ControlType FindControlByClientID<ControlType>(this Control parent, string clientID)
        {
            foreach (Control control in parent.Controls)
            {
                // string.Compare with no options is a culture-sensitive, case-sensitive
                // comparison.
                if (control != null && string.Compare(control.ClientID, clientID) == 0)
                {
                    return (ControlType)(object)control;
                }

                if (control != null && control.Controls.Count > 0)
                {
                    ControlType found = FindControlByClientID<ControlType>(control, clientID);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }

            return (ControlType)(object)null;
        }

        /// <summary>
        /// recursive helper method for FindControl(this Control parent, Predicate&lt;ControlType> searchExpression)
        /// </summary>
        /// <typeparam name="ControlType">Type to search.</typeparam>
        /// <param name="parent">control from whose descendants the type is to be found</param>
        /// <param name="foundControls">the result list with controls found so far</param>
        /// <param name="searchExpression">predicate to filter control collection</param>
        /// <param name="ignoreNamingContainerCheck">if true then there will be no check if a control is a child of parent</param>
        private static void FindControls<ControlType>(Control parent, ICollection<ControlType> foundControls, Predicate<ControlType> searchExpression, bool ignoreNamingContainerCheck)
        {
            if (parent != null)
            {
                // Parent is tested as a candidate too, so the starting control can be among the
                // results.
                if (parent is ControlType && searchExpression((ControlType)(object)parent))
                {
                    foundControls.Add((ControlType)(object)parent);
                }

                // Descendants of a naming container are skipped unless the check is ignored, which
                // happens only for the top-level call.
                if (ignoreNamingContainerCheck || !(parent is INamingContainer))
                {
                    foreach (Control ctl in parent.Controls)
                    {
                        FindControls(ctl, foundControls, searchExpression, false);
                    }
                }
            }
        }

        /// <summary>
        /// Finds all controls.
        /// </summary>
        /// <typeparam name="ControlType">Type to search.</typeparam>
        /// <param name="parentControl">The parent control.</param>
        /// <param name="foundControls">The found controls.</param>
        /// <param name="objNamingContainer">The object naming container.</param>
        private static void FindControls<ControlType>(Control parentControl, ICollection<ControlType> foundControls, Control objNamingContainer)
        {
            // A control outside the container is neither collected nor walked into, so nothing
            // below it is reached.
            if (parentControl.NamingContainer == objNamingContainer)
            {
                foreach (Control childControl in parentControl.Controls)
                {
                    if (childControl is ControlType)
                    {
                        foundControls.Add((ControlType)(object)childControl);
                    }

                    FindControls<ControlType>(childControl, foundControls, objNamingContainer);
                }
            }
        }

        /// <summary>
        /// Add formatted text to list.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="baseText">The base text.</param>
        /// <param name="value">The value.</param>
        public static void AddFormat(this List<string> list, string baseText, params object[] value)
        {
            list.Add(FormatPlaceHolders(baseText, value));
        }

        /// <summary>
        /// Determines whether the specified request is s evrefen updater request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>
        ///   <c>true</c> if the specified request is s evrefen updater request; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">if given request is null</exception>
        public static bool IsEvrefenUpdaterRequest(this HttpRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // Matches the text anywhere in the User-Agent header, ignoring case.
            return request.UserAgent != null && request.UserAgent.IndexOf("Evrefen Updater", StringComparison.InvariantCultureIgnoreCase) > -1;
        }

        /// <summary>
        /// Determines whether [is download request] [the specified request].
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>
        ///   <c>true</c> if [is download request] [the specified request]; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">if given request is null</exception>
        public static bool IsDownloadRequest(this HttpRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // Matches anywhere in the file path, so a folder name that contains the text also
            // counts.
            return request.FilePath != null && request.FilePath.IndexOf("Download_now.", StringComparison.InvariantCultureIgnoreCase) > -1;
        }

        /// <summary>
        /// Determines whether [is webservice call] [the specified request].
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>
        ///   <c>true</c> if [is webservice call] [the specified request]; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">if given request is null</exception>
        public static bool IsWebserviceCall(this HttpRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // Checks the whole absolute URI including the query, so ".svc" or ".asmx" in a query
            // value also returns true.
            return request.Url.AbsoluteUri.IndexOf(".asmx", StringComparison.InvariantCultureIgnoreCase) > -1 ||
                request.Url.AbsoluteUri.IndexOf(".svc", StringComparison.InvariantCultureIgnoreCase) > -1;
        }

        /// <summary>
        /// Saves the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="fileName">Name of the file.</param>
        public static void Save(this MailMessage message, string fileName)
        {
            Save(message, fileName, false);
        }

        /// <summary>
        /// Saves the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="overwrite">if set to <c>true</c> [overwrite].</param>
        public static void Save(this MailMessage message, string fileName, bool overwrite)
        {
            // CreateNew throws if the file already exists, so overwrite must be true to replace an
            // existing file.
            using (FileStream fs = new FileStream(fileName, overwrite ? FileMode.Create : FileMode.CreateNew))
            {
                Save(message, fs);
            }
        }

        /// <summary>
        /// Saves the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="destinationFile">destination file information</param>
        public static void Save(this MailMessage message, FileInfo destinationFile)
        {
            Save(message, destinationFile, false);
        }

        /// <summary>
        /// Saves the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="destinationFile">destination file information</param>
        /// <param name="overwrite">if set to <c>true</c> [overwrite].</param>
        public static void Save(this MailMessage message, FileInfo destinationFile, bool overwrite)
        {
            // Uses the same rule as the string overload: without overwrite, an existing
            // destination file causes an IOException.
            using (FileStream fs = new FileStream(destinationFile.FullName, overwrite ? FileMode.Create : FileMode.CreateNew))
            {
                Save(message, fs);
            }
        }

        /// <summary>
        /// Saves the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="fileStream">The file stream.</param>
        public static void Save(this MailMessage message, FileStream fileStream)
        {
            if (fileStream == null)
            {
                throw new ArgumentNullException("fileStream", "The parameter 'fileStream' can not be null.");
            }

            // Mono's System.Net.Mail has no MailWriter: there the SMTP client writes the message
            // into a pickup folder and that file is copied into the stream.
            if (MailWriterType == null)
            {
                DirectoryInfo pickup = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
                new SmtpClient { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = pickup.FullName }.Send(message);
                using (FileStream eml = pickup.GetFiles()[0].OpenRead())
                    eml.CopyTo(fileStream);
                pickup.Delete(true);
                return;
            }

            object mailWriter = GetMailWriter(fileStream);
            // Invokes the non-public MailMessage.Send with the writer and true, so the message is
            // serialized into the stream instead of going to an SMTP server.
            SendMethod.Invoke(message, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { mailWriter, true }, null);
            // The writer is closed here and not disposed; the file stream itself is closed by the
            // caller's using block, or left to the caller when a stream is passed in.
            CloseMailWriter(mailWriter);
        }

        /// <summary>
        /// Gets the mail writer.
        /// </summary>
        /// <param name="fileStream">The file stream.</param>
        /// <returns>MailWriter object</returns>
        private static object GetMailWriter(FileStream fileStream)
        {
            return MailWriterContructor.Invoke(new object[] { fileStream });
        }

        /// <summary>
        /// Closes the mail writer.
        /// </summary>
        /// <param name="mailWriter">The mail writer.</param>
        private static void CloseMailWriter(object mailWriter)
        {
            if (mailWriter == null)
            {
                return;
            }

            // Close is looked up on the runtime type of the writer; when no such method is found,
            // the writer is left as it is.
            MethodInfo method = mailWriter.GetType().GetMethod("Close", BindingFlags.Instance | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(mailWriter, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { }, null);
            }
        }

        /// <summary>
        /// Replaces all invalid file name characters in a file name.
        /// </summary>
        /// <param name="fileName">the file name.</param>
        /// <param name="replacement">the replacement for the invalid file name characters.</param>
        /// <returns>The file name wthout invalid file name characters.</returns>
        public static string ReplaceInvalidFileCharacters(this string fileName, string replacement)
        {
            // Whitespace-only names are returned unchanged and are not cleaned.
            if (IsNullOrTrimmedEmpty(fileName))
            {
                return fileName;
            }

            string cleanFileName = fileName;

            // Each invalid character is replaced one at a time; an empty replacement removes the
            // character instead.
            Array.ForEach(
                Path.GetInvalidFileNameChars(), 
                ch => cleanFileName = cleanFileName.Replace(ch.ToString(), replacement));

            return cleanFileName;
        }

        /// <summary>
        /// Replaces all invalid file name characters in a file name.
        /// </summary>
        /// <param name="fileName">the file name.</param>
        /// <param name="replacement">the replacement for the invalid file name characters.</param>
        /// <returns>The file name wthout invalid file name characters.</returns>
        public static string ReplaceInvalidFileCharacters(this string fileName, char replacement)
        {
            if (IsNullOrTrimmedEmpty(fileName))
            {
                return fileName;
            }

            string cleanFileName = fileName;

            Array.ForEach(
                Path.GetInvalidFileNameChars(), 
                ch => cleanFileName = cleanFileName.Replace(ch, replacement));

            return cleanFileName;
        }

        /// <summary>
        /// Replaces all invalid file name characters in a file name.
        /// </summary>
        /// <param name="fileName">the file name.</param>
        /// <returns>The file name wthout invalid file name characters.</returns>
        public static string ReplaceInvalidFileCharacters(this string fileName)
        {
            // Invalid characters become spaces, so the length of the name does not change.
            return ReplaceInvalidFileCharacters(fileName, ' ');
        }

        /// <summary>
        /// Replaces all invalid characters in a path.
        /// </summary>
        /// <param name="path">the path.</param>
        /// <param name="replacement">the replacement for the invalid path characters.</param>
        /// <returns>The file name wthout invalid path characters.</returns>
        public static string ReplaceInvalidPathCharacters(this string path, string replacement)
        {
            if (IsNullOrTrimmedEmpty(path))
            {
                return path;
            }

            string cleanPath = path;

            Array.ForEach(
                Path.GetInvalidPathChars(), 
                ch => cleanPath = cleanPath.Replace(ch.ToString(), replacement));

            return cleanPath;
        }

        /// <summary>
        /// Replaces all invalid characters in a path.
        /// </summary>
        /// <param name="path">the path.</param>
        /// <param name="replacement">the replacement for the invalid path characters.</param>
        /// <returns>The file name wthout invalid path characters.</returns>
        public static string ReplaceInvalidPathCharacters(this string path, char replacement)
        {
            if (IsNullOrTrimmedEmpty(path))
            {
                return path;
            }

            string cleanPath = path;

            Array.ForEach(
                Path.GetInvalidPathChars(), 
                ch => cleanPath = cleanPath.Replace(ch, replacement));

            return cleanPath;
        }

        /// <summary>
        /// Replaces all invalid characters in a path.
        /// </summary>
        /// <param name="path">the path.</param>
        /// <returns>The file name wthout invalid path characters.</returns>
        public static string ReplaceInvalidPathCharacters(this string path)
        {
            // Path.GetInvalidPathChars does not include the wildcard characters, so those pass
            // through unchanged.
            return ReplaceInvalidPathCharacters(path, ' ');
        }

        /// <summary>
        /// Determines whether the specified file extension is equal to the given string.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="extension">The extension.</param>
        /// <returns>
        /// Gives true if the extensions are equal. False else.
        /// </returns>
        public static bool IsFileExtensionEquals(this string path, string extension)
        {
            return IsFileExtensionEquals(path, extension, StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Determines whether the specified file extension is equal to the given string.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="extension">The extension.</param>
        /// <param name="stringComparison">The string comparison.</param>
        /// <returns>
        /// Gives true if the extensions are equal. False else.
        /// </returns>
        public static bool IsFileExtensionEquals(this string path, string extension, StringComparison stringComparison)
        {
            // Path.GetExtension includes the leading dot, so the extension must be given as ".txt"
            // and not "txt"; invalid path characters make it throw.
            return string.Equals(Path.GetExtension(path), extension, stringComparison);
        }

        /// <summary>
        /// Determines whether the specified file extension is equal to the given string.
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        /// <param name="extension">The extension.</param>
        /// <returns>
        /// Gives true if the extensions are equal. False else.
        /// </returns>
        public static bool IsFileExtensionEquals(this FileInfo fileInfo, string extension)
        {
            // FileInfo.Extension is passed through Path.GetExtension again, which returns the same
            // dotted extension.
            return IsFileExtensionEquals(fileInfo.Extension, extension, StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Determines whether the specified file extension is equal to the given string.
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        /// <param name="extension">The extension.</param>
        /// <param name="stringComparison">The string comparison.</param>
        /// <returns>
        /// Gives true if the extensions are equal. False else.
        /// </returns>
        public static bool IsFileExtensionEquals(this FileInfo fileInfo, string extension, StringComparison stringComparison)
        {
            return IsFileExtensionEquals(fileInfo.Extension, extension, stringComparison);
        }
    }
}
