using System;
using System.IO;
using System.Xml.Linq;
using Microsoft.Win32;

namespace com.quasato.util
{
    /// <summary>
    /// The user's settings (server, credentials, languages, add-metadata and the Outlook attachment
    /// options), kept in config.xml inside the QuasaTo folder of My Documents or a given folder.
    /// The file is read on construction and by ReadConfig; setters change only the values in
    /// memory until CreateConfigurationFile writes them. Values never set read as empty strings.
    /// </summary>
    public class ConfigXML
    {
        public const string FILE_NAME = "config.xml";

        private string folderPath;
        private string appVersion;

        private string host;
        private string user;
        private string password;
        private string version;
        private string language;
        private string obtalorLanguage;
        private string torlaRiaLanguage;
        private bool addMetadata;
        private string attachment;
        private int interceptAttachment;
        private bool attachmentLog;

        /// <summary>
        /// Uses My Documents\QuasaTo, My Documents being the Personal value under HKCU
        /// ...\Explorer\Shell Folders.
        /// </summary>
        public ConfigXML()
        {
            folderPath = FileUtil.getQuasaToFolder();
            ReadConfig();
        }

        /// <summary>
        /// Uses the QuasaTo folder inside the folder named by valueName under key (the Personal
        /// value of User Shell Folders). version is the product version written into the file.
        /// </summary>
        public ConfigXML(RegistryKey key, string valueName, string version)
        {
            folderPath = Path.Combine(FileUtil.getDocumentsFolder(key, valueName), FileUtil.DEFAULT_FOLDER_NAME);
            appVersion = version;
            ReadConfig();
        }

        /// <summary>
        /// Uses folderPath itself (it already ends in QuasaTo).
        /// </summary>
        public ConfigXML(string folderPath, string version)
        {
            this.folderPath = folderPath;
            appVersion = version;
            ReadConfig();
        }

        /// <summary>
        /// Re-reads the file; with no file every value is back to empty.
        /// </summary>
        public void ReadConfig()
        {
            XElement root = null;
            string file = Path.Combine(folderPath, FILE_NAME);
            if (File.Exists(file))
            {
                root = XDocument.Load(file).Root;
            }
            host = read(root, "host");
            user = read(root, "user");
            password = read(root, "password");
            version = read(root, "version");
            language = read(root, "language");
            obtalorLanguage = read(root, "obtalorLanguage");
            torlaRiaLanguage = read(root, "torlaRiaLanguage");
            addMetadata = read(root, "addMetadata") == "true";
            attachment = read(root, "attachment");
            int.TryParse(read(root, "interceptAttachment"), out interceptAttachment);
            attachmentLog = read(root, "attachmentLog") == "true";
        }

        /// <summary>
        /// Writes every value to the file, creating the folder when needed.
        /// </summary>
        public void CreateConfigurationFile()
        {
            Directory.CreateDirectory(folderPath);
            XElement root = new XElement("configuration",
                new XElement("host", host),
                new XElement("user", user),
                new XElement("password", password),
                new XElement("version", version),
                new XElement("language", language),
                new XElement("obtalorLanguage", obtalorLanguage),
                new XElement("torlaRiaLanguage", torlaRiaLanguage),
                new XElement("addMetadata", addMetadata ? "true" : "false"),
                new XElement("attachment", attachment),
                new XElement("interceptAttachment", interceptAttachment),
                new XElement("attachmentLog", attachmentLog ? "true" : "false"));
            if (appVersion != null)
            {
                root.SetAttributeValue("appVersion", appVersion);
            }
            new XDocument(root).Save(Path.Combine(folderPath, FILE_NAME));
        }

        public string getHost()
        {
            return host;
        }

        public string getUser()
        {
            return user;
        }

        public string getPassword()
        {
            return password;
        }

        /// <summary>
        /// The stored version, a whole number; "0" until one is stored. (The product version given
        /// to the constructor, e.g. "6.4", is not a whole number and is never returned here.)
        /// </summary>
        public string getVersion()
        {
            int number;
            return int.TryParse(version, out number) ? number.ToString() : "0";
        }

        /// <summary>
        /// "enGB" until a language is stored, so an add-in's first start finds NORMETORAddin-enGB.properties.
        /// </summary>
        public string getLanguage()
        {
            return string.IsNullOrEmpty(language) ? "enGB" : language;
        }

        /// <summary>
        /// "enGB" until a language is stored, so a first start finds ObtaLor-enGB.properties.
        /// </summary>
        public string getObtalorLanguage()
        {
            return string.IsNullOrEmpty(obtalorLanguage) ? "enGB" : obtalorLanguage;
        }

        /// <summary>
        /// "enGB" until a language is stored, so a first start finds TorlaRia-enGB.properties.
        /// </summary>
        public string getTorlaRiaLanguage()
        {
            return string.IsNullOrEmpty(torlaRiaLanguage) ? "enGB" : torlaRiaLanguage;
        }

        public bool getAddMetadata()
        {
            return addMetadata;
        }

        /// <summary>
        /// Outlook attachment interception: 0 never, 1 ask, 2 always.
        /// </summary>
        public int getInterceptAttachment()
        {
            return interceptAttachment;
        }

        /// <summary>
        /// Repository folder Outlook attachments go to.
        /// </summary>
        public string getAttachment()
        {
            return attachment;
        }

        public bool getAttachmentLog()
        {
            return attachmentLog;
        }

        public void setHost(string host)
        {
            this.host = host;
        }

        public void setUser(string user)
        {
            this.user = user;
        }

        public void setPassword(string password)
        {
            this.password = password;
        }

        public void setVersion(string version)
        {
            this.version = version;
        }

        public void setLanguage(string language)
        {
            this.language = language;
        }

        public void setObtalorLanguage(string language)
        {
            obtalorLanguage = language;
        }

        public void setTorlaRiaLanguage(string language)
        {
            torlaRiaLanguage = language;
        }

        public void setAddMetadata(bool addMetadata)
        {
            this.addMetadata = addMetadata;
        }

        public void setInterceptAttachment(int interceptAttachment)
        {
            this.interceptAttachment = interceptAttachment;
        }

        public void setAttachment(string attachment)
        {
            this.attachment = attachment;
        }

        public void setAttachmentLog(bool attachmentLog)
        {
            this.attachmentLog = attachmentLog;
        }

        private static string read(XElement root, string name)
        {
            XElement element = root == null ? null : root.Element(name);
            return element == null ? string.Empty : element.Value;
        }
    }
}
