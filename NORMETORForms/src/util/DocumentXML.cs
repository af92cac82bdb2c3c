using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace com.quasato.util
{
    /// <summary>
    /// Register of the documents checked out for editing, kept in documents.xml in My
    /// Documents\QuasaTo so check-in and cancel find them again after Office restarts. add and
    /// remove write the file at once; refresh re-reads it.
    /// </summary>
    public class DocumentXML
    {
        public const string FILE_NAME = "documents.xml";

        private string file;
        private List<XMLDocumentBean> documents = new List<XMLDocumentBean>();

        public DocumentXML()
        {
            file = Path.Combine(FileUtil.getQuasaToFolder(), FILE_NAME);
            refresh();
        }

        public void refresh()
        {
            documents = new List<XMLDocumentBean>();
            if (!File.Exists(file))
            {
                return;
            }
            foreach (XElement element in XDocument.Load(file).Root.Elements("document"))
            {
                XMLDocumentBean bean = new XMLDocumentBean();
                bean.setPath((string)element.Element("path"));
                bean.setUUID((string)element.Element("uuid"));
                bean.setName((string)element.Element("name"));
                bean.setType((string)element.Element("type"));
                bean.setLocalFilename((string)element.Element("localFilename"));
                documents.Add(bean);
            }
        }

        /// <summary>
        /// The registered documents, oldest first: the last one is the latest opened.
        /// </summary>
        public List<XMLDocumentBean> getDocumentList()
        {
            return documents;
        }

        /// <summary>
        /// True when the local file is a registered checked-out copy.
        /// </summary>
        public bool isQuasaToDocument(string localFullPath)
        {
            return getQuasaToDocument(localFullPath) != null;
        }

        /// <summary>
        /// The entry of that local file, or null.
        /// </summary>
        public XMLDocumentBean getQuasaToDocument(string localFullPath)
        {
            return documents.Find(d => sameFile(d.getLocalFilename(), localFullPath));
        }

        /// <summary>
        /// Registers the document (replacing an entry of the same local file) and saves.
        /// </summary>
        public void add(XMLDocumentBean document)
        {
            documents.RemoveAll(d => sameFile(d.getLocalFilename(), document.getLocalFilename()));
            documents.Add(document);
            save();
        }

        /// <summary>
        /// Drops the entry of the document's local file and uuid and saves.
        /// </summary>
        public void remove(XMLDocumentBean document)
        {
            documents.RemoveAll(d => sameFile(d.getLocalFilename(), document.getLocalFilename()) && d.getUUID() == document.getUUID());
            save();
        }

        private void save()
        {
            XElement root = new XElement("documents");
            foreach (XMLDocumentBean d in documents)
            {
                root.Add(new XElement("document",
                    new XElement("path", d.getPath()),
                    new XElement("uuid", d.getUUID()),
                    new XElement("name", d.getName()),
                    new XElement("type", d.getType()),
                    new XElement("localFilename", d.getLocalFilename())));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            new XDocument(root).Save(file);
        }

        /// <summary>
        /// Windows file names compare without regard to case.
        /// </summary>
        private static bool sameFile(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
