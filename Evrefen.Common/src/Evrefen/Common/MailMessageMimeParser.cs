using System;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;

namespace Evrefen.Common
{
    /// <summary>
    /// Turns the raw MIME text of a stored mail into a MailMessage: subject and the first text
    /// part (plain text before HTML) as its body, decoded from quoted-printable or base64.
    /// </summary>
    public static class MailMessageMimeParser
    {
        /// <summary>
        /// Null input gives a message with an empty subject and body. A missing Content-Type counts
        /// as text/plain.
        /// </summary>
        public static MailMessage ParseMessage(string mimeText)
        {
            var message = new MailMessage();
            string headers, body;
            Split(mimeText ?? string.Empty, out headers, out body);
            message.Subject = Header(headers, "Subject") ?? string.Empty;
            bool isHtml;
            message.Body = TextPart(headers, body, out isHtml) ?? string.Empty;
            message.IsBodyHtml = isHtml;
            return message;
        }

        private static void Split(string text, out string headers, out string body)
        {
            // Headers end at the first blank line, LF or CRLF. Without one, the whole text is
            // headers and the body is empty.
            var match = Regex.Match(text, @"\r?\n\r?\n");
            headers = match.Success ? text.Substring(0, match.Index) : text;
            body = match.Success ? text.Substring(match.Index + match.Length) : string.Empty;
        }

        private static string Header(string headers, string name)
        {
            // The name goes into the pattern unescaped, and only the first match counts. Folded
            // continuation lines are joined with single spaces.
            var match = Regex.Match(headers, "^" + name + @":[ \t]*(.*(?:\r?\n[ \t].*)*)", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            return match.Success ? Regex.Replace(match.Groups[1].Value, @"\r?\n[ \t]+", " ").Trim() : null;
        }

        private static string TextPart(string headers, string body, out bool isHtml)
        {
            isHtml = false;
            var contentType = Header(headers, "Content-Type") ?? "text/plain";
            var boundary = Regex.Match(contentType, "boundary=\"?([^\";]+)\"?", RegexOptions.IgnoreCase);
            if (contentType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && boundary.Success)
            {
                string html = null;
                // Each part is parsed recursively. A non-HTML text part is returned at once; the
                // first HTML part is returned only if no such part follows.
                foreach (var part in body.Split(new[] { "--" + boundary.Groups[1].Value }, StringSplitOptions.None))
                {
                    string partHeaders, partBody;
                    Split(part.TrimStart('\r', '\n'), out partHeaders, out partBody);
                    bool partIsHtml;
                    var text = TextPart(partHeaders, partBody, out partIsHtml);
                    if (text == null)
                        continue;
                    if (!partIsHtml)
                        return text;
                    html = html ?? text;
                }
                isHtml = html != null;
                return html;
            }
            if (!contentType.StartsWith("text/", StringComparison.OrdinalIgnoreCase))
                return null;
            isHtml = contentType.StartsWith("text/html", StringComparison.OrdinalIgnoreCase);
            var charset = Regex.Match(contentType, "charset=\"?([^\";]+)\"?", RegexOptions.IgnoreCase);
            Encoding encoding;
            // An unknown charset name falls back to UTF-8.
            try { encoding = charset.Success ? Encoding.GetEncoding(charset.Groups[1].Value) : Encoding.UTF8; }
            catch (ArgumentException) { encoding = Encoding.UTF8; }
            var transfer = (Header(headers, "Content-Transfer-Encoding") ?? string.Empty).ToLowerInvariant();
            if (transfer == "base64")
                return encoding.GetString(Convert.FromBase64String(Regex.Replace(body, @"\s", string.Empty)));
            if (transfer == "quoted-printable")
            {
                var bytes = new MemoryStream();
                // Soft line breaks are removed first; otherwise an "=" at a line end would start
                // an escape.
                var text = Regex.Replace(body, @"=\r?\n", string.Empty);
                for (var i = 0; i < text.Length; i++)
                {
                    // Example with UTF-8: "caf=C3=A9" gives bytes 63 61 66 C3 A9, which decode as
                    // "café".
                    if (text[i] == '=' && i + 2 < text.Length && Uri.IsHexDigit(text[i + 1]) && Uri.IsHexDigit(text[i + 2]))
                    {
                        bytes.WriteByte(Convert.ToByte(text.Substring(i + 1, 2), 16));
                        i += 2;
                    }
                    else
                        bytes.Write(encoding.GetBytes(text[i].ToString()), 0, encoding.GetByteCount(text[i].ToString()));
                }
                return encoding.GetString(bytes.ToArray());
            }
            // 7bit, 8bit and absent transfer encodings are returned unchanged.
            return body;
        }
    }
}
