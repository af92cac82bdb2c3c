namespace com.quasato.sdk4csharp.util
{
    /// <summary>
    /// Service paths of the NORMETOR REST server, relative to the configured host (which
    /// BeanHelper.validateUrlBase ends with one "/"). Every call but login sends the stored
    /// Authorization header. Parameters travel as query string (GET, DELETE) or form fields
    /// (POST, PUT), but as query string beside a JSON body; files as the multipart part
    /// "content". Beans travel as JSON, dates as epoch microseconds. A failure answers 400,
    /// 401 or 500 with a RestException body {simpleName, message, stacktrace}.
    /// </summary>
    public class UriHelper
    {
        // Activity, bookmarks, conversion and import
        public static string ACTIVITY_GET_FILTER = "services/rest/activity/find";
        public static string ACTIVITY_GET_ACTIONS = "services/rest/activity/getActions";
        public static string BOOKMARK_GET_ALL_BY_USER = "services/rest/bookmark/getUserBookmarks";
        public static string BOOKMARK_POST_CREATE = "services/rest/bookmark/create";
        public static string BOOKMARK_PUT_RENAME = "services/rest/bookmark/rename/{0}";
        public static string BOOKMARK_DEL_DELETE = "services/rest/bookmark/delete/{0}";
        public static string CONVERT_POST_DOC_TO_PDF = "services/rest/conversion/doc2pdf";
        public static string CONVERT_POST_DOC_IMAGE_CONVERT = "services/rest/conversion/imageConvert";
        public static string CONVERT_GET_HTML_TO_PDF = "services/rest/conversion/html2pdf";
        public static string CONVERT_POST_DOC_TO_TXT = "services/rest/conversion/doc2txt";
        public static string CONVERT_POST_IMAGE_TO_TXT = "services/rest/conversion/imageToTxt";
        public static string CONVERT_POST_BARCODE_TO_TXT = "services/rest/conversion/barcodeToTxt";
        public static string IMPORT_CREATE_DOCUMENT = "services/rest/import/createDocument/{0}";
        public static string IMPORT_CREATE_FOLDER = "services/rest/import/createFolder/{0}";
        public static string MEDIA_TYPE_PDF = "application/pdf";

        // Authentication: login takes user, password and answers the Authorization header value
        // as plain text; getName takes user and answers the display name as text.
        public static string AUTH_POST_LOGIN = "services/rest/auth/login";
        public static string AUTH_POST_LOGOUT = "services/rest/auth/logout";
        public static string AUTH_GET_NAME = "services/rest/auth/getName";

        // Repository: the five roots answer a Folder; getAppVersion an AppVersion; getNodeUuid
        // (nodePath) and getRepositoryUuid text; hasNode (nodeId) "true" or "false";
        // getConfiguration (key) a Configuration; executeSqlQuery and executeScript take the
        // file "content" and answer a SqlQueryResults and a ScriptExecutionResult.
        public static string REPOSITORY_GET_ROOT_FOLDER = "services/rest/repository/getRootFolder";
        public static string REPOSITORY_GET_TEMPLATES_FOLDER = "services/rest/repository/getTemplatesFolder";
        public static string REPOSITORY_GET_PERSONAL_FOLDER = "services/rest/repository/getPersonalFolder";
        public static string REPOSITORY_GET_MAIL_FOLDER = "services/rest/repository/getMailFolder";
        public static string REPOSITORY_GET_CATEGORIES_FOLDER = "services/rest/repository/getCategoriesFolder";
        public static string REPOSITORY_GET_APP_VERSION = "services/rest/repository/getAppVersion";
        public static string REPOSITORY_GET_NODE_UUID = "services/rest/repository/getNodeUuid";
        public static string REPOSITORY_GET_REPOSITORY_UUID = "services/rest/repository/getRepositoryUuid";
        public static string REPOSITORY_GET_HAS_NODE = "services/rest/repository/hasNode";
        public static string REPOSITORY_GET_CONFIGURATION = "services/rest/repository/getConfiguration";
        public static string REPOSITORY_POST_EXECUTE_SQL_QUERY = "services/rest/repository/executeSqlQuery";
        public static string REPOSITORY_POST_EXECUTE_SCRIPT = "services/rest/repository/executeScript";

        // Node: getNodeByUuid (uuid) answers the node as its own kind (its "type" field).
        public static string NODE_GET_BY_UUID = "services/rest/node/getNodeByUuid";

        // Document: ids are uuids or paths. getContent (docId) and getContentByVersion (docId,
        // versionId) answer the bytes; createSimple (docPath) and create (fldId, name) take the
        // file "content" and answer a Document; checkin (docId, comment, file) a Version;
        // isLocked, isValid (nodeId) "true" or "false"; getVersionHistorySize the size in bytes of
        // all versions; setProperties takes the Document as JSON body.
        public static string DOCUMENT_GET_CHILDREN = "services/rest/document/getChildren";
        public static string DOCUMENT_GET_PROPERTIES = "services/rest/document/getProperties";
        public static string DOCUMENT_GET_CONTENT = "services/rest/document/getContent";
        public static string DOCUMENT_GET_CONTENT_BY_VERSION = "services/rest/document/getContentByVersion";
        public static string DOCUMENT_POST_CREATE_SIMPLE = "services/rest/document/createSimple";
        public static string DOCUMENT_POST_CREATE = "services/rest/document/create";
        public static string DOCUMENT_DELETE_DELETE = "services/rest/document/delete";
        public static string DOCUMENT_PUT_CHECKOUT = "services/rest/document/checkout";
        public static string DOCUMENT_PUT_CANCEL_CHECKOUT = "services/rest/document/cancelCheckout";
        public static string DOCUMENT_POST_CHECKIN = "services/rest/document/checkin";
        public static string DOCUMENT_GET_IS_LOCKED = "services/rest/document/isLocked";
        public static string DOCUMENT_PUT_LOCK = "services/rest/document/lock";
        public static string DOCUMENT_GET_VERSION_HISTORY_SIZE = "services/rest/document/getVersionHistorySize";
        public static string DOCUMENT_GET_VERSION_HISTORY = "services/rest/document/getVersionHistory";
        public static string DOCUMENT_GET_IS_VALID = "services/rest/document/isValid";
        public static string DOCUMENT_PUT_SET_PROPERTIES = "services/rest/document/setProperties";

        // Folder: getChildren (fldId), getProperties (fldId), create (parentId, name),
        // createSimple (fldPath), rename (fldId, newName) answer Folders; delete (fldId) removes
        // the subtree; createMissingFolders (fldPath); isValid (nodeId).
        public static string FOLDER_GET_CHILDREN = "services/rest/folder/getChildren";
        public static string FOLDER_GET_PROPERTIES = "services/rest/folder/getProperties";
        public static string FOLDER_POST_CREATE = "services/rest/folder/create";
        public static string FOLDER_POST_CREATE_SIMPLE = "services/rest/folder/createSimple";
        public static string FOLDER_PUT_RENAME = "services/rest/folder/rename";
        public static string FOLDER_DELETE_DELETE = "services/rest/folder/delete";
        public static string FOLDER_POST_CREATE_MISSING_FOLDERS = "services/rest/folder/createMissingFolders";
        public static string FOLDER_GET_IS_VALID = "services/rest/folder/isValid";

        // Mail: getChildren (fldId); importMsg and importEml (fldId, title, file) answer a Mail.
        public static string MAIL_GET_CHILDREN = "services/rest/mail/getChildren";
        public static string MAIL_POST_IMPORT_MSG = "services/rest/mail/importMsg";
        public static string MAIL_POST_IMPORT_EML = "services/rest/mail/importEml";

        // Record: getChildren (fldId), getProperties (recId).
        public static string RECORD_GET_CHILDREN = "services/rest/record/getChildren";
        public static string RECORD_GET_PROPERTIES = "services/rest/record/getProperties";

        // Search: find takes the QueryParams as JSON body (and propertiesPlugin, if any) and
        // answers a list of QueryResult.
        public static string SEARCH_POST_FIND = "services/rest/search/find";

        // Notes: add (nodeId, text) answers a Note; set (noteId, text); delete (noteId).
        public static string NOTE_POST_ADD = "services/rest/note/add";
        public static string NOTE_PUT_SET = "services/rest/note/set";
        public static string NOTE_DELETE_DELETE = "services/rest/note/delete";

        // Keywords (nodeId, keyword) and categories (nodeId, catId) of a node.
        public static string PROPERTY_POST_ADD_KEYWORD = "services/rest/property/addKeyword";
        public static string PROPERTY_DELETE_REMOVE_KEYWORD = "services/rest/property/removeKeyword";
        public static string PROPERTY_POST_ADD_CATEGORY = "services/rest/property/addCategory";
        public static string PROPERTY_DELETE_REMOVE_CATEGORY = "services/rest/property/removeCategory";

        // Property groups: getAll and getGroups (nodeId) answer PropertyGroups; getForm (grpName)
        // and getProperties (nodeId, grpName) lists of FormElement; add and setPropertiesSimple
        // (nodeId, grpName) take the values as a JSON object body; remove (nodeId, grpName);
        // validateField (value, className, uuids) answers the error text, empty when valid.
        public static string PROPERTY_GROUP_GET_ALL = "services/rest/propertyGroup/getAllGroups";
        public static string PROPERTY_GROUP_GET_GROUPS = "services/rest/propertyGroup/getGroups";
        public static string PROPERTY_GROUP_GET_FORM = "services/rest/propertyGroup/getPropertyGroupForm";
        public static string PROPERTY_GROUP_GET_PROPERTIES = "services/rest/propertyGroup/getProperties";
        public static string PROPERTY_GROUP_POST_ADD = "services/rest/propertyGroup/addGroup";
        public static string PROPERTY_GROUP_DELETE_REMOVE = "services/rest/propertyGroup/removeGroup";
        public static string PROPERTY_GROUP_PUT_SET_PROPERTIES_SIMPLE = "services/rest/propertyGroup/setPropertiesSimple";
        public static string PROPERTY_GROUP_POST_VALIDATE_FIELD = "services/rest/propertyGroup/validateField";
    }
}
