/*
 * Lets Json.NET read a member declared as Node as its concrete class. ReadJson loads the whole
 * object, picks the class from its type field, then fills an instance of it with the same
 * serializer, so other converters such as the date one still apply. Writing is left to Json.NET's
 * default handling.
 */
using com.quasato.sdk4csharp.bean;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace com.quasato.sdk4csharp.util
{
    /// <summary>
    /// Reads a Node as the subclass its "type" names (document, folder, mail, record).
    /// </summary>
    public class NodeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Only Node itself matches, not its subclasses, so a member declared as Document is
            // read directly without this converter.
            return objectType == typeof(Node);
        }

        /// <summary>
        /// False, so writing a Node skips this converter and Json.NET serialises it normally;
        /// WriteJson is therefore not reached this way.
        /// </summary>
        public override bool CanWrite
        {
            get { return false; }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            JObject json = JObject.Load(reader);
            Node node;
            // A missing type or one not listed gives a plain Node. Fields that Node lacks are then
            // ignored under the serializer's default settings.
            switch ((String)json["type"])
            {
                case "document":
                    node = new Document();
                    break;
                case "folder":
                    node = new Folder();
                    break;
                case "mail":
                    node = new Mail();
                    break;
                case "record":
                    node = new Record();
                    break;
                default:
                    node = new Node();
                    break;
            }
            // Populate is used, not Deserialize, because deserialising as Node would come back to
            // this converter again.
            serializer.Populate(json.CreateReader(), node);
            return node;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
