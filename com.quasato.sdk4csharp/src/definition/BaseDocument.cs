using com.quasato.sdk4csharp.bean;

namespace com.quasato.sdk4csharp.definition
{
    public interface BaseDocument
    {
        /// <summary>
        /// Stores the properties of the document a user may change (e.g. its title).
        /// </summary>
        void setProperties(Document doc);
    }
}
