using com.quasato.util;

namespace NORMETOROutlookAddIn
{
    /// <summary>
    /// The toolbar images, in the order of the image indexes the module sets: each disabled
    /// image sits four after its enabled one.
    /// </summary>
    public class ImageToolBar : AddInToolbarImages
    {
        public ImageToolBar() : base("quasato", "add_document", "edit", "checkin", "cancel_checkout", "add_document_disabled", "edit_disabled", "checkin_disabled", "cancel_checkout_disabled", "help", "picture_add")
        {
        }
    }
}
