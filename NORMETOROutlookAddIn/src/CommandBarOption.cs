using com.quasato.util;

namespace NORMETOROutlookAddIn
{
    /// <summary>
    /// The buttons the add-in offers (see AddInButtonOptions).
    /// </summary>
    public class CommandBarOption : AddInButtonOptions
    {
    }
}
