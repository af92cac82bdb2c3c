using System;
using System.Collections;
using System.Configuration.Install;

namespace BraroBexHost
{
    /// <summary>
    /// Does the Windows Installer's part for the BraroBex custom action: hands it the target
    /// folder, given as the installer passes it (ending in "\\"), and runs Install.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            BraroBex.Installer installer = new BraroBex.Installer();
            installer.Context = new InstallContext();
            installer.Context.Parameters["targetdir"] = args[0];
            installer.Install(new Hashtable());
        }
    }
}
