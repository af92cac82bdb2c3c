using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace com.quasato.util
{
    /// <summary>
    /// Translations read from a Java .properties file: key=value (or key: value) lines, # and !
    /// comments, a trailing backslash continuing a line, and \uXXXX, \t, \n escapes. A key that is
    /// missing translates to itself, so an empty dictionary can always be used.
    /// </summary>
    public class DictionaryHelper
    {
        private Dictionary<string, string> dictionary = new Dictionary<string, string>();

        public DictionaryHelper()
        {
        }

        /// <summary>
        /// Throws when the file does not exist, so callers can fall back to another source.
        /// </summary>
        public DictionaryHelper(string filePath, Encoding encoding)
        {
            loadDictionary(filePath, encoding);
        }

        /// <summary>
        /// Throws when the stream is null (e.g. a manifest resource that was not found).
        /// </summary>
        public DictionaryHelper(Stream stream, Encoding encoding)
        {
            loadDictionary(stream, encoding);
        }

        /// <summary>
        /// Replaces the current translations with those of the file.
        /// </summary>
        public void loadDictionary(string filePath, Encoding encoding)
        {
            using (Stream stream = File.OpenRead(filePath))
            {
                loadDictionary(stream, encoding);
            }
        }

        /// <summary>
        /// Replaces the current translations with those of the stream.
        /// </summary>
        public void loadDictionary(Stream stream, Encoding encoding)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            Dictionary<string, string> loaded = new Dictionary<string, string>();
            StreamReader reader = new StreamReader(stream, encoding);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                line = line.TrimStart();
                if (line.Length == 0 || line[0] == '#' || line[0] == '!')
                {
                    continue;
                }
                // An odd number of trailing backslashes joins the next line.
                while (endsWithContinuation(line))
                {
                    string next = reader.ReadLine();
                    line = line.Substring(0, line.Length - 1) + (next == null ? "" : next.TrimStart());
                }
                int sep = 0;
                while (sep < line.Length && line[sep] != '=' && line[sep] != ':' && !char.IsWhiteSpace(line[sep]))
                {
                    sep += line[sep] == '\\' ? 2 : 1;
                }
                string key = unescape(line.Substring(0, Math.Min(sep, line.Length)));
                string value = sep < line.Length ? line.Substring(sep).TrimStart() : "";
                if (value.Length > 0 && (value[0] == '=' || value[0] == ':'))
                {
                    value = value.Substring(1).TrimStart();
                }
                loaded[key] = unescape(value);
            }
            dictionary = loaded;
        }

        /// <summary>
        /// The translation of key, or the key itself when the dictionary lacks it.
        /// </summary>
        public string getTranslation(string key)
        {
            string value;
            if (key != null && dictionary.TryGetValue(key, out value))
            {
                return value;
            }
            return key;
        }

        public bool isEmpty()
        {
            return dictionary.Count == 0;
        }

        private static bool endsWithContinuation(string line)
        {
            int count = 0;
            for (int i = line.Length - 1; i >= 0 && line[i] == '\\'; i--)
            {
                count++;
            }
            return count % 2 == 1;
        }

        private static string unescape(string text)
        {
            if (text.IndexOf('\\') < 0)
            {
                return text;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c != '\\' || i + 1 >= text.Length)
                {
                    sb.Append(c);
                    continue;
                }
                c = text[++i];
                switch (c)
                {
                    case 't': sb.Append('\t'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (i + 4 < text.Length)
                        {
                            sb.Append((char)Convert.ToInt32(text.Substring(i + 1, 4), 16));
                            i += 4;
                        }
                        break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }
    }
}
