// Stands in for office.dll (Microsoft.Office.Core) and for the Microsoft.Office.Interop.Office
// namespace the Word add-in names: the tri-state flag and the command-bar types the add-ins use.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0
    }

    /// <summary>A toolbar of the host. The stand-in hosts create none of their own.</summary>
    public interface CommandBar
    {
        bool Visible { get; set; }
    }

    /// <summary>The toolbars of a window; the stand-in window has none.</summary>
    public class CommandBars
    {
    }
}

namespace Microsoft.Office.Interop.Office
{
    /// <summary>A toolbar of the host, as the Word add-in names it.</summary>
    public interface CommandBar
    {
        bool Visible { get; set; }
    }
}
