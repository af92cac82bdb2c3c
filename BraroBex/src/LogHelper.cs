using System;
using System.IO;
using Microsoft.Win32;

namespace BraroBex
{
    public static class LogHelper
    {
        /// <summary>
        /// Opened once when the type is first used. GetValue expands environment variables in the
        /// stored Documents path.
        /// </summary>
        public static RegistryKey myDocumentskey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\User Shell Folders\\");
        public static string REGISTRY_KEY = "Personal";
        public static void Log(string msg)
        {
            string logFileName = (string)myDocumentskey.GetValue(REGISTRY_KEY) +@"\QuasaTo\TorlaRia_installer.log";

            // The QuasaTo subfolder must exist before the StreamWriter can create the log file
            // inside it.
            if (Directory.Exists((string)myDocumentskey.GetValue(REGISTRY_KEY) + @"\QuasaTo") == false)
            {
                Directory.CreateDirectory((string)myDocumentskey.GetValue(REGISTRY_KEY) + @"\QuasaTo");
            }

            // Append mode keeps earlier runs' entries, and each call reopens and closes the file.
            using (StreamWriter sw = new StreamWriter(logFileName, true))
            {
                sw.Write(String.Format("{0} - {1}\n", DateTime.Now, msg));
                sw.Flush();
            }
        }

       
    }
}
