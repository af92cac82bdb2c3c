using com.quasato.util;

namespace NORMETORVisioAddIn
{
    /// <summary>
    /// The buttons the active file allows (see AddInButtonOptions); refreshIcons sets them.
    /// </summary>
    public class CommandBarOption : AddInButtonOptions
    {
    }
}
