namespace com.quasato.util
{
    /// <summary>
    /// One document checked out for editing: its repository path and uuid, its name, the Office
    /// program it was opened with ("excel", "word", "powerpoint") and the local copy's full name.
    /// </summary>
    public class XMLDocumentBean
    {
        private string path;
        private string uuid;
        private string name;
        private string type;
        private string localFilename;

        public string getPath()
        {
            return path;
        }

        public void setPath(string path)
        {
            this.path = path;
        }

        public string getUUID()
        {
            return uuid;
        }

        public void setUUID(string uuid)
        {
            this.uuid = uuid;
        }

        public string getName()
        {
            return name;
        }

        public void setName(string name)
        {
            this.name = name;
        }

        public string getType()
        {
            return type;
        }

        public void setType(string type)
        {
            this.type = type;
        }

        public string getLocalFilename()
        {
            return localFilename;
        }

        public void setLocalFilename(string localFilename)
        {
            this.localFilename = localFilename;
        }
    }
}
