using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Collections;
using Microsoft.Win32;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices.ComTypes;

namespace BraroBex
{
    [RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {
        public Installer()
            : base()
        {
            
        }

        public override void Install(IDictionary stateSaver)
        {
            // Runs the base installer steps before this custom registration.
            base.Install(stateSaver);
            LogHelper.Log("Install Started.");

            try
            {
                // Expects a "targetdir" custom action parameter. If it is missing, ToString
                // throws, and the catch below records the error.
                AutorunHelper.AddToStartup(Context.Parameters["targetdir"].ToString());


            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so a failed startup registration does
                // not abort or roll back the installation.
                LogError("Installer (Install): ", ex.Message, ex);
             
            }



            LogHelper.Log("Install Finished.");
           
        }




        private static void LogError(string exceptionSource, string message, Exception innerException)
        {
            string exceptionString = string.Format(
                    "Source: {0}\nMessage: {1}\nInnerException: {2}",
                    exceptionSource,
                    message,
                    innerException);
            LogHelper.Log(exceptionString);
        }

       
    }
}
