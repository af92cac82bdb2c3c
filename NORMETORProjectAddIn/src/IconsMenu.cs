namespace NORMETORProjectAddIn
{
    /// <summary>
    /// The indexes of the toolbar images in ImageToolBar's list: each disabled (GRAY) image sits
    /// four after its enabled one.
    /// </summary>
    public enum IconsMenu
    {
        CONFIG = 0,
        ADD_DOCUMENT = 1,
        EDIT = 2,
        CHECK_IN = 3,
        CANCEL_CHECK_IN = 4,
        ADD_DOCUMENT_GRAY = 5,
        EDIT_GRAY = 6,
        CHECK_IN_GRAY = 7,
        CANCEL_CHECK_IN_GRAY = 8,
        HELP = 9
    }
}
