// Stand-in for the NORMETOR server: serves the SDK's REST calls (the paths of the SDK's
// UriHelper) on 127.0.0.1 over a repository it keeps in memory, an embedded SQLite database for
// the SQL callers send, property group definitions from propertyGroups.json and configuration
// values from normetor.properties. It also takes the update service's usage report (POST /module),
// printing the posted fields.
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.bean.conf;
using com.quasato.sdk4csharp.bean.form;
using com.quasato.sdk4csharp.bean.ws;
using com.quasato.sdk4csharp.util;
using Mono.Data.Sqlite;
using MsgReader.Outlook;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace NORMETORServer
{
    /// <summary>
    /// The NORMETOR server stand-in. Only the user and password it was given log in; every other
    /// call needs the Authorization value that login answered. Failures answer their status with
    /// a RestException body {simpleName, message, stacktrace}.
    /// </summary>
    public class Server
    {
        private static readonly string[] KINDS = { "document", "folder", "mail", "record" };
        /// <summary>The update service's usage report (com.quasato.update), which needs no login.</summary>
        private const string POST_MODULE = "POST /module";
        private readonly string user;
        private readonly string password;
        private readonly string repositoryUuid = Guid.NewGuid().ToString();
        private readonly Repository repository;
        private readonly HashSet<string> tokens = new HashSet<string>();
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>();
        private readonly string groupDefinitions;
        private readonly SqliteConnection database = new SqliteConnection("Data Source=:memory:");
        private readonly Dictionary<string, Func<Request, object>> routes;
        private readonly MicrosecondEpochConverter converter = new MicrosecondEpochConverter();
        private HttpListener listener;

        /// <summary>The address callers use as host, e.g. http://127.0.0.1:8180/.</summary>
        public string Host { get; private set; }

        public Server(int port, string user, string password)
        {
            this.user = user;
            this.password = password;
            Host = "http://127.0.0.1:" + port + "/";
            repository = new Repository(user);
            string directory = Path.GetDirectoryName(typeof(Server).Assembly.Location);
            groupDefinitions = File.ReadAllText(Path.Combine(directory, "propertyGroups.json"));
            foreach (string line in File.ReadAllLines(Path.Combine(directory, "normetor.properties")))
            {
                int equals = line.IndexOf('=');
                if (!line.StartsWith("#") && equals > 0)
                {
                    settings[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim().Replace("{host}", Host);
                }
            }
            database.Open();
            Sql("CREATE TABLE NORMETOR_ATTACHMENT_LOG(ATL_UUID TEXT, ATL_TO TEXT, ATL_SENDER TEXT, ATL_SEND_DATE TEXT, ATL_DOWNLOAD_DATE TEXT, ATL_IP TEXT)");

            routes = new Dictionary<string, Func<Request, object>>
            {
                { "POST " + UriHelper.AUTH_POST_LOGIN, Login },
                { POST_MODULE, r => { Console.WriteLine("module: " + string.Join(", ", r.Params.AllKeys.Select(k => k + "=" + r.Params[k]))); return null; } },
                { "POST " + UriHelper.AUTH_POST_LOGOUT, r => { tokens.Remove(r.Authorization); return null; } },
                { "GET " + UriHelper.AUTH_GET_NAME, r => r["user"] == user ? user : Fail("PrincipalAdapterException", "Unknown user '" + r["user"] + "'") },

                { "GET " + UriHelper.REPOSITORY_GET_ROOT_FOLDER, r => Bean(Repository.ROOTS[0]) },
                { "GET " + UriHelper.REPOSITORY_GET_TEMPLATES_FOLDER, r => Bean(Repository.ROOTS[1]) },
                { "GET " + UriHelper.REPOSITORY_GET_PERSONAL_FOLDER, r => Bean(Repository.ROOTS[2]) },
                { "GET " + UriHelper.REPOSITORY_GET_MAIL_FOLDER, r => Bean(Repository.ROOTS[3]) },
                { "GET " + UriHelper.REPOSITORY_GET_CATEGORIES_FOLDER, r => Bean(Repository.ROOTS[4]) },
                { "GET " + UriHelper.REPOSITORY_GET_APP_VERSION, r => new AppVersion { major = "1", minor = "0", build = "1", extension = "0" } },
                { "GET " + UriHelper.REPOSITORY_GET_NODE_UUID, r => repository.Find(r["nodePath"]).Node.uuid },
                { "GET " + UriHelper.REPOSITORY_GET_REPOSITORY_UUID, r => repositoryUuid },
                { "GET " + UriHelper.REPOSITORY_GET_HAS_NODE, r => repository.TryFind(r["nodeId"]) != null },
                { "GET " + UriHelper.REPOSITORY_GET_CONFIGURATION, r => settings.ContainsKey(r["key"]) ? new Configuration { key = r["key"], value = settings[r["key"]] } : Fail("RepositoryException", "No configuration value '" + r["key"] + "'") },
                { "POST " + UriHelper.REPOSITORY_POST_EXECUTE_SQL_QUERY, r => Sql(Encoding.UTF8.GetString(r.File)) },
                { "POST " + UriHelper.REPOSITORY_POST_EXECUTE_SCRIPT, r => Fail("NotImplementedException", "This server has no script engine") },

                { "GET " + UriHelper.NODE_GET_BY_UUID, r => Bean(r["uuid"]) },

                { "GET " + UriHelper.DOCUMENT_GET_CHILDREN, r => Children<Document>(r["fldId"], "document") },
                { "GET " + UriHelper.DOCUMENT_GET_PROPERTIES, r => Bean(r["docId"], "document") },
                { "GET " + UriHelper.DOCUMENT_GET_CONTENT, r => repository.Find(r["docId"], "document").Contents.Last() },
                { "GET " + UriHelper.DOCUMENT_GET_CONTENT_BY_VERSION, ContentByVersion },
                { "POST " + UriHelper.DOCUMENT_POST_CREATE_SIMPLE, r => CreateDocument(repository.CreateAt(r["docPath"], NewDocument(r["docPath"])), r.File) },
                { "POST " + UriHelper.DOCUMENT_POST_CREATE, r => CreateDocument(repository.Create(r["fldId"], r["name"], NewDocument(r["name"])), r.File) },
                { "DELETE " + UriHelper.DOCUMENT_DELETE_DELETE, r => { repository.Delete(repository.Find(r["docId"], "document")); return null; } },
                { "PUT " + UriHelper.DOCUMENT_PUT_CHECKOUT, r => Lock(r["docId"], true) },
                { "PUT " + UriHelper.DOCUMENT_PUT_CANCEL_CHECKOUT, CancelCheckout },
                { "POST " + UriHelper.DOCUMENT_POST_CHECKIN, Checkin },
                { "GET " + UriHelper.DOCUMENT_GET_IS_LOCKED, r => ((Document)repository.Find(r["nodeId"], "document").Node).locked },
                { "PUT " + UriHelper.DOCUMENT_PUT_LOCK, r => Lock(r["docId"], false) },
                { "GET " + UriHelper.DOCUMENT_GET_VERSION_HISTORY_SIZE, r => repository.Find(r["docId"], "document").Versions.Sum(v => v.size) },
                { "GET " + UriHelper.DOCUMENT_GET_VERSION_HISTORY, r => repository.Find(r["docId"], "document").Versions },
                { "GET " + UriHelper.DOCUMENT_GET_IS_VALID, r => IsValid(r["nodeId"], "document") },
                { "PUT " + UriHelper.DOCUMENT_PUT_SET_PROPERTIES, SetProperties },

                { "GET " + UriHelper.FOLDER_GET_CHILDREN, r => Children<Folder>(r["fldId"], "folder") },
                { "GET " + UriHelper.FOLDER_GET_PROPERTIES, r => Bean(r["fldId"], "folder") },
                { "POST " + UriHelper.FOLDER_POST_CREATE, r => repository.Create(r["parentId"], r["name"], new Folder()).Node },
                { "POST " + UriHelper.FOLDER_POST_CREATE_SIMPLE, r => repository.CreateAt(r["fldPath"], new Folder()).Node },
                { "PUT " + UriHelper.FOLDER_PUT_RENAME, Rename },
                { "DELETE " + UriHelper.FOLDER_DELETE_DELETE, r => { repository.Delete(repository.Find(r["fldId"], "folder")); return null; } },
                { "POST " + UriHelper.FOLDER_POST_CREATE_MISSING_FOLDERS, CreateMissingFolders },
                { "GET " + UriHelper.FOLDER_GET_IS_VALID, r => IsValid(r["nodeId"], "folder") },

                { "GET " + UriHelper.MAIL_GET_CHILDREN, r => Children<Mail>(r["fldId"], "mail") },
                { "POST " + UriHelper.MAIL_POST_IMPORT_MSG, r => ImportMail(r, false) },
                { "POST " + UriHelper.MAIL_POST_IMPORT_EML, r => ImportMail(r, true) },

                { "GET " + UriHelper.RECORD_GET_CHILDREN, r => Children<Record>(r["fldId"], "record") },
                { "GET " + UriHelper.RECORD_GET_PROPERTIES, r => Bean(r["recId"], "record") },

                { "POST " + UriHelper.SEARCH_POST_FIND, Find },

                { "POST " + UriHelper.NOTE_POST_ADD, AddNote },
                { "PUT " + UriHelper.NOTE_PUT_SET, SetNote },
                { "DELETE " + UriHelper.NOTE_DELETE_DELETE, DeleteNote },

                { "POST " + UriHelper.PROPERTY_POST_ADD_KEYWORD, r => Keyword(r, true) },
                { "DELETE " + UriHelper.PROPERTY_DELETE_REMOVE_KEYWORD, r => Keyword(r, false) },
                { "POST " + UriHelper.PROPERTY_POST_ADD_CATEGORY, r => Category(r, true) },
                { "DELETE " + UriHelper.PROPERTY_DELETE_REMOVE_CATEGORY, r => Category(r, false) },

                { "GET " + UriHelper.PROPERTY_GROUP_GET_ALL, r => Definitions().Select(g => new PropertyGroup { name = g.name, label = g.label }).ToList() },
                { "GET " + UriHelper.PROPERTY_GROUP_GET_GROUPS, r => Definitions().Where(g => repository.Find(r["nodeId"]).Groups.ContainsKey(g.name)).Select(g => new PropertyGroup { name = g.name, label = g.label }).ToList() },
                { "GET " + UriHelper.PROPERTY_GROUP_GET_FORM, r => Definition(r["grpName"]).elements },
                { "GET " + UriHelper.PROPERTY_GROUP_GET_PROPERTIES, GroupProperties },
                { "POST " + UriHelper.PROPERTY_GROUP_POST_ADD, SetGroup },
                { "DELETE " + UriHelper.PROPERTY_GROUP_DELETE_REMOVE, r => { repository.Find(r["nodeId"]).Groups.Remove(Definition(r["grpName"]).name); return null; } },
                { "PUT " + UriHelper.PROPERTY_GROUP_PUT_SET_PROPERTIES_SIMPLE, SetGroup },
                { "POST " + UriHelper.PROPERTY_GROUP_POST_VALIDATE_FIELD, r => Plugin(r["className"], r["value"]) },
            };
        }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add(Host);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        HttpListenerContext context = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(c => Handle(context));
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
            database.Close();
        }

        /// <summary>Runs the route of the request's method and path (the part from "services/rest/" on).</summary>
        private void Handle(HttpListenerContext context)
        {
            int status = 200;
            string contentType = "application/json";
            byte[] answer;
            try
            {
                string path = context.Request.Url.AbsolutePath;
                string key = context.Request.HttpMethod + " " + path.Substring(Math.Max(0, path.IndexOf("services/rest/")));
                Func<Request, object> route;
                if (!routes.TryGetValue(key, out route))
                {
                    throw new ServerException(404, "PathNotFoundException", "No service " + key);
                }
                object result;
                lock (repository)
                {
                    Request request = new Request(context.Request);
                    if (key != "POST " + UriHelper.AUTH_POST_LOGIN && key != POST_MODULE && !tokens.Contains(request.Authorization))
                    {
                        throw new ServerException(401, "AuthenticationException", "Not logged in");
                    }
                    result = route(request);
                }
                if (result is byte[])
                {
                    contentType = "application/octet-stream";
                    answer = (byte[])result;
                }
                else
                {
                    if (result is string)
                    {
                        contentType = "text/plain; charset=utf-8";
                    }
                    answer = Encoding.UTF8.GetBytes(result == null ? string.Empty : result as string ?? JsonConvert.SerializeObject(result, converter));
                }
            }
            catch (Exception e)
            {
                ServerException failure = e as ServerException
                    ?? new ServerException(500, e is SqliteException ? "DatabaseException" : "RepositoryException", e.Message);
                status = failure.Status;
                answer = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new RestException { simpleName = failure.SimpleName, message = failure.Message, stacktrace = e.StackTrace ?? string.Empty }));
            }
            try
            {
                context.Response.StatusCode = status;
                context.Response.ContentType = contentType;
                context.Response.ContentLength64 = answer.Length;
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The caller went away.
            }
        }

        private static object Fail(string simpleName, string message)
        {
            throw new ServerException(500, simpleName, message);
        }

        private object Login(Request r)
        {
            if (r["user"] != user || r["password"] != password)
            {
                throw new ServerException(401, "AuthenticationException", "Wrong user or password");
            }
            string token = "Bearer " + Guid.NewGuid();
            tokens.Add(token);
            return token;
        }

        private Node Bean(string id, string type = null)
        {
            return repository.Bean(repository.Find(id, type));
        }

        private List<T> Children<T>(string parentId, string type) where T : Node
        {
            return repository.Children(repository.Find(parentId), type).Select(e => (T)repository.Bean(e)).ToList();
        }

        private bool IsValid(string id, string type)
        {
            Entry entry = repository.TryFind(id);
            return entry != null && entry.Node.type == type;
        }

        private static Document NewDocument(string name)
        {
            return new Document { title = string.Empty, language = string.Empty, mimeType = MimeMapping.GetMimeMapping(name) };
        }

        private Node CreateDocument(Entry entry, byte[] content)
        {
            AddVersion(entry, content, string.Empty);
            return repository.Bean(entry);
        }

        private com.quasato.sdk4csharp.bean.Version AddVersion(Entry entry, byte[] content, string comment)
        {
            var version = new com.quasato.sdk4csharp.bean.Version { name = "1." + entry.Versions.Count, size = content.Length, author = user, created = DateTime.Now, comment = comment };
            entry.Versions.Add(version);
            entry.Contents.Add(content);
            entry.Node.lastModified = version.created;
            return version;
        }

        private object ContentByVersion(Request r)
        {
            Entry entry = repository.Find(r["docId"], "document");
            int index = entry.Versions.FindIndex(v => v.name == r["versionId"]);
            return index < 0 ? Fail("PathNotFoundException", "No version '" + r["versionId"] + "'") : entry.Contents[index];
        }

        /// <summary>Checks out (locking too) or only locks; either needs an unlocked document.</summary>
        private object Lock(string docId, bool checkout)
        {
            Document document = (Document)repository.Find(docId, "document").Node;
            if (document.locked)
            {
                Fail("LockException", "'" + document.path + "' is already locked");
            }
            document.locked = true;
            document.checkedOut = checkout;
            return null;
        }

        private object CancelCheckout(Request r)
        {
            Document document = (Document)repository.Find(r["docId"], "document").Node;
            if (!document.checkedOut)
            {
                Fail("LockException", "'" + document.path + "' is not checked out");
            }
            document.locked = document.checkedOut = false;
            return null;
        }

        /// <summary>A new version from a checked-out or locked document, which it unlocks.</summary>
        private object Checkin(Request r)
        {
            Entry entry = repository.Find(r["docId"], "document");
            Document document = (Document)entry.Node;
            if (!document.checkedOut && !document.locked)
            {
                Fail("LockException", "'" + document.path + "' is not checked out");
            }
            document.locked = document.checkedOut = false;
            return AddVersion(entry, r.File, r.Params["comment"] ?? string.Empty);
        }

        private object SetProperties(Request r)
        {
            Document changed = JsonConvert.DeserializeObject<Document>(r.Body, converter);
            Document document = (Document)repository.Find(changed.uuid ?? changed.path, "document").Node;
            document.title = changed.title;
            document.language = changed.language;
            document.lastModified = DateTime.Now;
            return null;
        }

        private object Rename(Request r)
        {
            Entry entry = repository.Find(r["fldId"], "folder");
            repository.Rename(entry, r["newName"]);
            return entry.Node;
        }

        /// <summary>Creates every folder of the path that is missing, below its root.</summary>
        private object CreateMissingFolders(Request r)
        {
            string[] names = r["fldPath"].Trim('/').Split('/');
            string path = "/" + names[0];
            repository.Find(path, "folder");
            foreach (string name in names.Skip(1))
            {
                if (repository.TryFind(path + "/" + name) == null)
                {
                    repository.Create(path, name, new Folder());
                }
                path = path + "/" + name;
            }
            return null;
        }

        /// <summary>
        /// Stores a mail: an .eml gives its Subject, From and Date headers, a .msg (read by MsgReader)
        /// its subject, sender and sent time. It is named by the title, else the subject, else the
        /// file name.
        /// </summary>
        private object ImportMail(Request r, bool eml)
        {
            Mail mail = new Mail { subject = r["title"], from = string.Empty, size = r.File.Length, receivedDate = DateTime.Now };
            if (eml)
            {
                string text = Encoding.UTF8.GetString(r.File);
                string head = Regex.Replace(Regex.Split(text, "\r?\n\r?\n")[0], "\r?\n[ \t]+", " ");
                mail.subject = Header(head, "Subject");
                mail.from = Header(head, "From");
                DateTimeOffset date;
                if (DateTimeOffset.TryParse(Regex.Replace(Regex.Replace(Header(head, "Date"), "\\s*\\(.*\\)$", ""), "([+-]\\d\\d)(\\d\\d)$", "$1:$2"),
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    mail.receivedDate = date.LocalDateTime;
                }
                mail.hasAttachments = Regex.IsMatch(text, "^Content-Disposition:\\s*attachment", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            }
            else
            {
                using (Storage.Message msg = new Storage.Message(new MemoryStream(r.File)))
                {
                    mail.subject = msg.Subject ?? string.Empty;
                    mail.from = msg.GetEmailSender(false, false);
                    mail.receivedDate = msg.SentOn.HasValue ? msg.SentOn.Value.LocalDateTime : mail.receivedDate;
                    mail.hasAttachments = msg.Attachments.Count > 0;
                }
            }
            string name = r["title"] != string.Empty ? r["title"] : mail.subject != string.Empty ? mail.subject : r.FileName;
            return repository.Create(r["fldId"], (name ?? string.Empty).Replace('/', '_'), mail).Node;
        }

        /// <summary>A mail header, its RFC 2047 encoded words decoded.</summary>
        private static string Header(string head, string name)
        {
            Match match = Regex.Match(head, "^" + name + ":[ \t]*(.*?)\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            return Regex.Replace(match.Groups[1].Value.Trim(), "=\\?([^?]+)\\?([BbQq])\\?([^?]*)\\?=(\\s+(?==\\?))?", word =>
            {
                Encoding encoding = Encoding.GetEncoding(word.Groups[1].Value);
                string data = word.Groups[3].Value;
                return word.Groups[2].Value.ToUpper() == "B" ? encoding.GetString(Convert.FromBase64String(data))
                    : HttpUtility.UrlDecode(data.Replace("+", "%2B").Replace('_', ' ').Replace('=', '%'), encoding);
            });
        }

        /// <summary>Nodes of the domain bits (1 document, 2 folder, 4 mail, 8 record; none given: documents) with every category and the name part.</summary>
        private object Find(Request r)
        {
            QueryParams query = JsonConvert.DeserializeObject<QueryParams>(r.Body, converter);
            long domain = query.domain == 0 ? 1 : query.domain;
            List<string> categories = (query.categories ?? new List<string>()).Select(c => repository.Find(c, "folder").Node.uuid).ToList();
            return repository.All
                .Where(e => (domain & (1L << Array.IndexOf(KINDS, e.Node.type))) != 0 && categories.All(e.Categories.Contains)
                    && (string.IsNullOrEmpty(query.name) || e.Name.IndexOf(query.name, StringComparison.OrdinalIgnoreCase) >= 0))
                .OrderBy(e => e.Node.path).Select(e => new QueryResult { node = repository.Bean(e) }).ToList();
        }

        private object AddNote(Request r)
        {
            Entry entry = repository.Find(r["nodeId"]);
            Note note = new Note { path = Guid.NewGuid().ToString(), author = user, date = DateTime.Now, text = r["text"] };
            entry.Notes.Add(note);
            repository.Bean(entry);
            return note;
        }

        private object SetNote(Request r)
        {
            Note note;
            repository.FindNote(r["noteId"], out note);
            note.text = r["text"];
            return null;
        }

        private object DeleteNote(Request r)
        {
            Note note;
            repository.FindNote(r["noteId"], out note).Notes.Remove(note);
            return null;
        }

        private object Keyword(Request r, bool add)
        {
            List<string> keywords = repository.Find(r["nodeId"]).Keywords;
            keywords.Remove(r["keyword"]);
            if (add)
            {
                keywords.Add(r["keyword"]);
            }
            return null;
        }

        /// <summary>Adds or removes a category, a folder under /normetor:categories.</summary>
        private object Category(Request r, bool add)
        {
            List<string> categories = repository.Find(r["nodeId"]).Categories;
            Entry category = repository.Find(r["catId"], "folder");
            if (!category.Node.path.StartsWith(Repository.ROOTS[4] + "/"))
            {
                Fail("RepositoryException", "'" + category.Node.path + "' is not a category");
            }
            categories.Remove(category.Node.uuid);
            if (add)
            {
                categories.Add(category.Node.uuid);
            }
            return null;
        }

        /// <summary>A property group and its fields as propertyGroups.json defines them.</summary>
        private class GroupDefinition
        {
            public string name;
            public string label;
            public List<FormElement> elements;
        }

        /// <summary>A fresh copy of the definitions, so values set on them stay in one answer.</summary>
        private List<GroupDefinition> Definitions()
        {
            return JsonConvert.DeserializeObject<List<GroupDefinition>>(groupDefinitions);
        }

        private GroupDefinition Definition(string name)
        {
            return Definitions().FirstOrDefault(g => g.name == name) ?? (GroupDefinition)Fail("NoSuchGroupException", "No property group '" + name + "'");
        }

        /// <summary>The group's fields with the node's values; a select marks the options its value lists.</summary>
        private object GroupProperties(Request r)
        {
            List<FormElement> elements = Definition(r["grpName"]).elements;
            Dictionary<string, string> values;
            if (!repository.Find(r["nodeId"]).Groups.TryGetValue(r["grpName"], out values))
            {
                Fail("NoSuchGroupException", "The node has no property group '" + r["grpName"] + "'");
            }
            foreach (FormElement element in elements.Where(e => values.ContainsKey(e.name)))
            {
                element.value = values[element.name];
                List<string> chosen = element.value.Trim('[', ']').Split(',', ';').Select(v => v.Trim().Trim('"')).ToList();
                element.options.ForEach(o => o.selected = chosen.Contains(o.value));
            }
            return elements;
        }

        /// <summary>Adds the group to the node if missing and stores the values, each checked by its field's validators.</summary>
        private object SetGroup(Request r)
        {
            GroupDefinition group = Definition(r["grpName"]);
            Entry entry = repository.Find(r["nodeId"]);
            Dictionary<string, string> values = JsonConvert.DeserializeObject<Dictionary<string, string>>(r.Body) ?? new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> value in values)
            {
                FormElement element = group.elements.FirstOrDefault(e => e.name == value.Key);
                if (element == null)
                {
                    Fail("NoSuchPropertyException", "No property '" + value.Key + "' in group '" + group.name + "'");
                }
                foreach (Validator validator in element.validators)
                {
                    string error = Validate(validator, value.Value ?? string.Empty);
                    if (!string.IsNullOrEmpty(error))
                    {
                        Fail("ValidationFormException", element.label + ": " + error);
                    }
                }
            }
            if (!entry.Groups.ContainsKey(group.name))
            {
                entry.Groups[group.name] = new Dictionary<string, string>();
            }
            foreach (KeyValuePair<string, string> value in values)
            {
                entry.Groups[group.name][value.Key] = value.Value ?? string.Empty;
            }
            return null;
        }

        /// <summary>The error text of a value against one validator; null when it passes. Empty values pass all but "required".</summary>
        private string Validate(Validator validator, string value)
        {
            if (value.Trim('[', ']', '"', ' ') == string.Empty)
            {
                return validator.type == Validator.TYPE_REQUIRED ? "required" : null;
            }
            double number, bound;
            bool numeric = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            double.TryParse(validator.parameter, NumberStyles.Float, CultureInfo.InvariantCulture, out bound);
            switch (validator.type)
            {
                case Validator.TYPE_ALPHABETIC: return Regex.IsMatch(value, "^\\p{L}+$") ? null : "letters only";
                case Validator.TYPE_DECIMAL: return numeric ? null : "not a decimal number";
                case Validator.TYPE_NUMERIC: return Regex.IsMatch(value, "^[0-9]+$") ? null : "digits only";
                case Validator.TYPE_EMAIL: return Regex.IsMatch(value, "^[^@\\s]+@[^@\\s]+\\.[^@\\s]+$") ? null : "not an e-mail address";
                case Validator.TYPE_URL: return Uri.IsWellFormedUriString(value, UriKind.Absolute) ? null : "not a URL";
                case Validator.TYPE_MAXLENGTH: return value.Length <= bound ? null : "longer than " + validator.parameter;
                case Validator.TYPE_MINLENGTH: return value.Length >= bound ? null : "shorter than " + validator.parameter;
                case Validator.TYPE_LESSTHAN: return numeric && number < bound ? null : "not less than " + validator.parameter;
                case Validator.TYPE_GREATERTHAN: return numeric && number > bound ? null : "not greater than " + validator.parameter;
                case Validator.TYPE_MINIMUN: return numeric && number >= bound ? null : "less than " + validator.parameter;
                case Validator.TYPE_MAXIMUN: return numeric && number <= bound ? null : "greater than " + validator.parameter;
                case Validator.TYPE_REGEXP: return Regex.IsMatch(value, validator.parameter) ? null : "does not match " + validator.parameter;
                case "plugin": return Plugin(validator.parameter, value);
                default: return null;
            }
        }

        /// <summary>
        /// The server-side validator classes a "plugin" validator names; the error text, empty
        /// when valid. NifValidator checks a Portuguese tax number (9 digits, mod 11 check digit).
        /// </summary>
        private static string Plugin(string className, string value)
        {
            if (className != "com.quasato.validator.NifValidator")
            {
                return (string)Fail("ClassNotFoundException", className);
            }
            if (!Regex.IsMatch(value, "^[0-9]{9}$"))
            {
                return "A NIF has 9 digits";
            }
            int check = 11 - Enumerable.Range(0, 8).Sum(i => (value[i] - '0') * (9 - i)) % 11;
            return (check >= 10 ? 0 : check) == value[8] - '0' ? string.Empty : "Wrong NIF check digit";
        }

        /// <summary>Runs the SQL on the embedded database: the columns and rows it reads and the rows it changed.</summary>
        private SqlQueryResults Sql(string sql)
        {
            SqlQueryResults results = new SqlQueryResults();
            using (SqliteCommand command = new SqliteCommand(sql, database))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    results.columns.Add(reader.GetName(i));
                }
                while (reader.Read())
                {
                    results.rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? null : Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture)).ToList());
                }
                results.updated = Math.Max(0, reader.RecordsAffected);
            }
            return results;
        }
    }
}
