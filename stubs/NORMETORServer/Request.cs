// Stand-in for the NORMETOR server: one HTTP request, its parameters read from the query string,
// an urlencoded form or multipart/form-data, its uploaded file part and its raw body.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace NORMETORServer
{
    /// <summary>
    /// The parameters, file and body of one request. A missing required parameter answers 400.
    /// </summary>
    public class Request
    {
        public string Authorization;
        public NameValueCollection Params = new NameValueCollection();
        /// <summary>The bytes of the file part (multipart) or the raw body.</summary>
        public byte[] File = new byte[0];
        public string FileName;
        public string Body = string.Empty;

        public Request(HttpListenerRequest http)
        {
            Authorization = http.Headers["Authorization"] ?? string.Empty;
            Params.Add(HttpUtility.ParseQueryString(http.Url.Query, Encoding.UTF8));
            byte[] body;
            using (var buffer = new MemoryStream())
            {
                http.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
            string contentType = http.ContentType ?? string.Empty;
            if (contentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
            {
                ReadMultipart(body, Regex.Match(contentType, "boundary=\"?([^\";]+)\"?").Groups[1].Value);
            }
            else if (contentType.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
            {
                Params.Add(HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body), Encoding.UTF8));
            }
            else
            {
                File = body;
                Body = Encoding.UTF8.GetString(body);
            }
        }

        /// <summary>A required parameter.</summary>
        public string this[string name]
        {
            get
            {
                string value = Params[name];
                if (value == null)
                {
                    throw new ServerException(400, "IllegalArgumentException", "Missing parameter '" + name + "'");
                }
                return value;
            }
        }

        /// <summary>Splits the body at the boundary: parts with a file name give the file, the others parameters.</summary>
        private void ReadMultipart(byte[] body, string boundary)
        {
            byte[] separator = Encoding.ASCII.GetBytes("--" + boundary);
            byte[] headEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
            int pos = IndexOf(body, separator, 0);
            while (pos >= 0)
            {
                int start = pos + separator.Length + 2;
                int next = IndexOf(body, separator, start);
                int dataStart = IndexOf(body, headEnd, start) + 4;
                if (next < 0 || dataStart < 4 || dataStart > next)
                {
                    break;
                }
                string head = Encoding.UTF8.GetString(body, start, dataStart - start);
                byte[] data = new byte[Math.Max(0, next - 2 - dataStart)];
                Array.Copy(body, dataStart, data, 0, data.Length);
                Match fileName = Regex.Match(head, "filename=\"?([^\";\r\n]*)\"?");
                if (fileName.Success)
                {
                    File = data;
                    FileName = fileName.Groups[1].Value;
                }
                else
                {
                    Params.Add(Regex.Match(head, "\\bname=\"?([^\";\r\n]*)\"?").Groups[1].Value, Encoding.UTF8.GetString(data));
                }
                pos = next;
            }
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                {
                    j++;
                }
                if (j == pattern.Length)
                {
                    return i;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// A failure the stand-in answers with its status and a RestException body naming the
    /// server exception (e.g. PathNotFoundException).
    /// </summary>
    public class ServerException : Exception
    {
        public int Status;
        public string SimpleName;

        public ServerException(int status, string simpleName, string message) : base(message)
        {
            Status = status;
            SimpleName = simpleName;
        }
    }
}
