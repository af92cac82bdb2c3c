/*
 * Holds the relative request path that NORMETORUpdate appends to its host.
 */
namespace com.quasato.update
{
    public class UriHelper
    {
        public UriHelper()
        { }

        public static string NORMETOR_POST_INFO = "module";
    }
}
