/*
 * Adds no members; its constructor only sets type to "folder".
 */
namespace com.quasato.sdk4csharp.bean
{
    public class Folder : Node
    {
        public Folder()
        {
            type = "folder";
        }
    }
}
