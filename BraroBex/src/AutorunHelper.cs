using System;
using System.Security.Principal;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace BraroBex
{
    public static class AutorunHelper
    {
        public static void AddToStartup(string path)
        {
            LogHelper.Log("Adding TorlaRia to Startup");
            // The Run key under LocalMachine starts the program at logon for every user, and
            // writing to it needs administrative rights.
            RegistryKey rkApp = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);

            // Drops the character just before the last backslash. For example, "C:\Tool\\" becomes
            // "C:\Tool\". The result must still end in a backslash.
            path = path.Remove(path.LastIndexOf(@"\") - 1, 1);
            LogHelper.Log("Targetdir=" + path);

            // The executable name is appended directly, so the path needs its trailing backslash.
            // The path is quoted, as it may hold spaces; the -silent switch is passed on every logon start.
            rkApp.SetValue("TorlaRia", "\"" + path + "TorlaRia.exe\" -silent", RegistryValueKind.String);
            rkApp.Close();


        }


    }
}
