// Stand-in for the NORMETOR server: the repository it keeps in memory (nodes by uuid and path,
// document versions and contents, keywords, categories, notes and property group values).
using com.quasato.sdk4csharp.bean;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NORMETORServer
{
    /// <summary>
    /// One node and what the stand-in keeps beside its bean.
    /// </summary>
    public class Entry
    {
        public Node Node;
        public List<com.quasato.sdk4csharp.bean.Version> Versions = new List<com.quasato.sdk4csharp.bean.Version>();
        public List<byte[]> Contents = new List<byte[]>();
        public List<string> Keywords = new List<string>();
        /// <summary>Uuids of the category folders.</summary>
        public List<string> Categories = new List<string>();
        public List<Note> Notes = new List<Note>();
        /// <summary>Property group name to its values by property name.</summary>
        public Dictionary<string, Dictionary<string, string>> Groups = new Dictionary<string, Dictionary<string, string>>();

        public string Name
        {
            get { return Node.path.Substring(Node.path.LastIndexOf('/') + 1); }
        }
    }

    /// <summary>
    /// The nodes under the five roots. Ids are uuids or paths (a path starts with "/").
    /// </summary>
    public class Repository
    {
        public static readonly string[] ROOTS = { "/normetor:root", "/normetor:templates", "/normetor:personal", "/normetor:mail", "/normetor:categories" };
        private readonly Dictionary<string, Entry> entries = new Dictionary<string, Entry>();
        private readonly string user;

        public Repository(string user)
        {
            this.user = user;
            foreach (string root in ROOTS)
            {
                Add(new Folder { path = root });
            }
        }

        /// <summary>The node of a uuid or path, or null.</summary>
        public Entry TryFind(string id)
        {
            Entry entry;
            if (id != null && id.StartsWith("/"))
            {
                string path = id.TrimEnd('/');
                return entries.Values.FirstOrDefault(e => e.Node.path == path);
            }
            return id != null && entries.TryGetValue(id, out entry) ? entry : null;
        }

        /// <summary>The node of a uuid or path, of the given kind when one is given.</summary>
        public Entry Find(string id, string type = null)
        {
            Entry entry = TryFind(id);
            if (entry == null || (type != null && entry.Node.type != type))
            {
                throw new ServerException(500, "PathNotFoundException", (type ?? "node") + " '" + id + "' not found");
            }
            return entry;
        }

        public List<Entry> Children(Entry parent, string type)
        {
            return entries.Values.Where(e => e.Node.type == type && e.Node.path == parent.Node.path + "/" + e.Name)
                .OrderBy(e => e.Name).ToList();
        }

        /// <summary>The node and every node under it.</summary>
        public List<Entry> Subtree(Entry entry)
        {
            return entries.Values.Where(e => e == entry || e.Node.path.StartsWith(entry.Node.path + "/")).ToList();
        }

        public IEnumerable<Entry> All
        {
            get { return entries.Values; }
        }

        /// <summary>Adds a node named name under the folder or record parentId.</summary>
        public Entry Create(string parentId, string name, Node node)
        {
            Entry parent = Find(parentId);
            if (parent.Node.type != "folder" && parent.Node.type != "record")
            {
                throw new ServerException(500, "PathNotFoundException", "'" + parentId + "' is not a folder");
            }
            if (string.IsNullOrEmpty(name) || name.Contains("/"))
            {
                throw new ServerException(500, "RepositoryException", "Invalid name '" + name + "'");
            }
            node.path = parent.Node.path + "/" + name;
            if (TryFind(node.path) != null)
            {
                throw new ServerException(500, "ItemExistsException", "'" + node.path + "' already exists");
            }
            return Add(node);
        }

        /// <summary>Adds a node under the parent path of path, named by its last part.</summary>
        public Entry CreateAt(string path, Node node)
        {
            int slash = path.LastIndexOf('/');
            return Create(slash > 0 ? path.Substring(0, slash) : path, path.Substring(slash + 1), node);
        }

        public void Rename(Entry entry, string name)
        {
            CheckNotRoot(entry);
            string oldPath = entry.Node.path;
            string newPath = oldPath.Substring(0, oldPath.LastIndexOf('/') + 1) + name;
            if (TryFind(newPath) != null || string.IsNullOrEmpty(name) || name.Contains("/"))
            {
                throw new ServerException(500, "ItemExistsException", "Cannot rename to '" + newPath + "'");
            }
            foreach (Entry e in Subtree(entry))
            {
                e.Node.path = newPath + e.Node.path.Substring(oldPath.Length);
            }
            entry.Node.lastModified = DateTime.Now;
        }

        public void Delete(Entry entry)
        {
            CheckNotRoot(entry);
            foreach (Entry e in Subtree(entry))
            {
                if (e.Node is Document && ((Document)e.Node).locked)
                {
                    throw new ServerException(500, "LockException", "'" + e.Node.path + "' is locked");
                }
            }
            foreach (Entry e in Subtree(entry))
            {
                entries.Remove(e.Node.uuid);
            }
        }

        /// <summary>The node bean with what it shows of the kept state.</summary>
        public Node Bean(Entry entry)
        {
            foreach (Note note in entry.Notes)
            {
                note.path = entry.Node.path + "/normetor:notes/" + note.path.Substring(note.path.LastIndexOf('/') + 1);
            }
            Document document = entry.Node as Document;
            if (document != null)
            {
                document.actualVersion = entry.Versions.Last();
                document.keywords = entry.Keywords;
                document.notes = entry.Notes;
                document.categories = entry.Categories.Select(TryFind).Where(c => c != null).Select(c => (Folder)c.Node).ToList();
            }
            return entry.Node;
        }

        /// <summary>The node holding the note of this id (its path, or the uuid at the end of it).</summary>
        public Entry FindNote(string noteId, out Note note)
        {
            string uuid = noteId.Substring(noteId.LastIndexOf('/') + 1);
            foreach (Entry entry in entries.Values)
            {
                note = entry.Notes.FirstOrDefault(n => n.path.EndsWith("/" + uuid));
                if (note != null)
                {
                    return entry;
                }
            }
            throw new ServerException(500, "PathNotFoundException", "Note '" + noteId + "' not found");
        }

        private Entry Add(Node node)
        {
            node.uuid = Guid.NewGuid().ToString();
            node.author = user;
            node.created = node.lastModified = DateTime.Now;
            node.permissions = Permission.READ | Permission.WRITE;
            Entry entry = new Entry { Node = node };
            entries.Add(node.uuid, entry);
            return entry;
        }

        private void CheckNotRoot(Entry entry)
        {
            if (ROOTS.Contains(entry.Node.path))
            {
                throw new ServerException(500, "AccessDeniedException", "A root cannot be changed");
            }
        }
    }
}
