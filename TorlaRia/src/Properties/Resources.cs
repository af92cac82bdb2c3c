/*
 * Gives the tray menu's images as typed properties. Each property asks one shared ResourceManager
 * for the object under its name and casts it to Bitmap, so a name missing from the resources gives
 * null and an object of another type throws InvalidCastException.
 */
using System.Drawing;
using System.Resources;

namespace TorlaRia.Properties
{
    /// <summary>
    /// The menu images of the tray menu, read from TorlaRia.Properties.Resources.resources.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Built on first use and then reused by every image property below.
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("TorlaRia.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Each read asks the manager again, so nothing is cached in this class itself.
        /// </summary>
        internal static Bitmap config { get { return (Bitmap)ResourceManager.GetObject("config"); } }
        internal static Bitmap folder_sync { get { return (Bitmap)ResourceManager.GetObject("folder_sync"); } }
        internal static Bitmap help { get { return (Bitmap)ResourceManager.GetObject("help"); } }
        internal static Bitmap information { get { return (Bitmap)ResourceManager.GetObject("information"); } }
        internal static Bitmap documentation { get { return (Bitmap)ResourceManager.GetObject("documentation"); } }
        internal static Bitmap log_file { get { return (Bitmap)ResourceManager.GetObject("log_file"); } }
    }
}
