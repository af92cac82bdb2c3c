using com.quasato.sdk4csharp.util;
using Newtonsoft.Json;

namespace com.quasato.sdk4csharp.bean
{
    public class QueryResult
    {
        /// <summary>
        /// Read as its own kind (Document, Folder, Mail or Record).
        /// </summary>
        [JsonConverter(typeof(NodeConverter))]
        public Node node { get; set; }
    }
}
