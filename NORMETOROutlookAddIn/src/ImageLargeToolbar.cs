using com.quasato.util;

namespace NORMETOROutlookAddIn
{
    /// <summary>
    /// The large toolbar image: the logo.
    /// </summary>
    public class ImageLargeToolbar : AddInToolbarImages
    {
        public ImageLargeToolbar() : base("logo")
        {
        }
    }
}
