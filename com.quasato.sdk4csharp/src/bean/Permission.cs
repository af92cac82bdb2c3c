namespace com.quasato.sdk4csharp.bean
{
    /// <summary>
    /// Bits of Node.permissions.
    /// </summary>
    public class Permission
    {
        public const int READ = 1;
        public const int WRITE = 2;
    }
}
