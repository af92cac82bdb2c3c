/*
 * Plain data pair linking a local folder to a remote folder's uuid and path.
 */
namespace com.quasato.bean
{
    public class FolderSync
    {
        public string fldUuid { get; set; }
        public string fldPath { get; set; }
        public string localPath { get; set; }
    }
}
