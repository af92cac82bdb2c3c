using System.Text;

namespace com.quasato.util
{
    /// <summary>
    /// Settings of the installation, read from a Java .properties file (app.properties beside the
    /// executable).
    /// </summary>
    public class AppHelper
    {
        private DictionaryHelper properties;

        /// <summary>
        /// Throws when the file cannot be read.
        /// </summary>
        public AppHelper(string propertiesFilename, Encoding encoding)
        {
            properties = new DictionaryHelper(propertiesFilename, encoding);
        }

        /// <summary>
        /// The value of key, or an empty string when the file lacks it (the dictionary answers a
        /// missing key with the key itself).
        /// </summary>
        public string getProperty(string key)
        {
            string value = properties.getTranslation(key);
            return value == key ? string.Empty : value;
        }
    }
}
