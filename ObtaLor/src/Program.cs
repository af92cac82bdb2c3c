/*
 * Starts the desktop application. It sets up logging and WinForms rendering, creates the
 * web-service client from the XML configuration, loads the UI text dictionary for the configured
 * language and opens the main window. The static fields are shared application state that other
 * code reads through Program. reload() rebuilds the client and the dictionary after the
 * configuration changes, then asks the main form to refresh. The dictionary is looked for first as
 * a .properties file next to the executable, then as an embedded resource; if both fail, an empty
 * dictionary is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using com.quasato.gui.form;
using com.quasato.bean;
using com.quasato.sdk4csharp;
using com.quasato.util;
using Microsoft.Win32;

namespace com.quasato
{
    static class Program
    {
        /// <summary>
        /// Shared translation table handed to mainForm. Main replaces it with the loaded
        /// dictionary, and reload() later updates that same instance in place.
        /// </summary>
        public static DictionaryHelper dictionary = new DictionaryHelper();
        public static ConfigXML configXML = new ConfigXML();
        public static Encoding utf_8 = Encoding.GetEncoding("utf-8");
        public static Dictionary<string, string> languages = new Dictionary<string, string>();
        public static RegistryKey myDocumentskey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders\\");
        /// <summary>
        /// Encoding used to read every .properties dictionary, whether it comes from disk or from
        /// the embedded resource.
        /// </summary>
        public static Encoding iso_8859_1 = Encoding.GetEncoding("iso-8859-1");
        /// <summary>
        /// BaseDirectory normally ends with a separator, so GetDirectoryName yields the folder
        /// itself (C:\App\ becomes C:\App). That is why callers add "\\" before each file name.
        /// </summary>
        public static string dictionaryPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
        public static com.quasato.gui.form.mainForm mainForm;
        /// <summary>
        /// Client for the remote web service, built from the host, user and password in configXML;
        /// reload() replaces it.
        /// </summary>
        public static com.quasato.sdk4csharp.NORMETORWebservice normetorWebservice;

        [STAThread]
        static void Main()
        {
            try
            {
                //Iniciando la clase de Log con el nombre de la aplicación para poder
                //obtener información sobre lo que va haciendo
                try
                {
                    // Logging is configured before anything else so that every later step,
                    // including the outer catch in Main, can report through it.
                    Logger.Instance.changeLogName("ObtaLor");
                    Logger.Instance.changeLogLevel(Logger.LEVEL_DEBUG);
                    Logger.Instance.enableMessageBox(true);
                }
                catch (Exception)
                {
                    Application.Exit();
                }
                
                Logger.Instance.info("Application started");

                //Con esto se consigue mejorar el aspecto de las ventanas para que se vea mas bonito
                Application.EnableVisualStyles();

                Application.SetCompatibleTextRenderingDefault(false);

                // If the configured version is not a number, int.Parse throws here and the outer
                // catch logs it, so the main window is never opened.
                int version = int.Parse(configXML.getVersion());
                normetorWebservice = NORMETORWebservicesFactory.newInstance(configXML.getHost(), configXML.getUser(), configXML.getPassword());

                //Load dictionary from application directory if exists
                try
                {
                    // The language code is part of the file name, so "ObtaLor-enGB.properties"
                    // is looked for next to the executable.
                    String path = dictionaryPath + "\\ObtaLor-" + configXML.getObtalorLanguage() + ".properties";
                    dictionary = new DictionaryHelper(path, iso_8859_1);
                }
                catch (Exception ex)
                {
                    Logger.Instance.error("Error loading file system dictionary", ex);
                    Application.Exit();
                }

                //Load embedded resource
                if (dictionary == null || dictionary.isEmpty()) {
                    try {
                        String resourcePath = "ObtaLor.Resources.ObtaLor-" + configXML.getObtalorLanguage() + ".properties";
                        System.IO.Stream stream=Assembly.GetExecutingAssembly().GetManifestResourceStream(resourcePath);
                        dictionary = new DictionaryHelper(stream,iso_8859_1);
                    } catch (Exception ex) {
                        Logger.Instance.error("Error loading resource dictionary", ex);
                        Application.Exit();
                    }
                }

                // Ensures mainForm never receives null: when both loads failed, the UI starts with
                // an empty dictionary.
                if (dictionary == null)
                {
                    dictionary = new DictionaryHelper();
                }

                // Whether the English file sits next to the executable decides where languages are
                // listed from: that folder if it does, otherwise its Resources subfolder. Both
                // listings look for files named ObtaLor-<code>.properties.
                if (File.Exists(dictionaryPath + "\\ObtaLor-enGB.properties"))
                {
                    languages = FileUtil.getLanguagesList(dictionaryPath, "ObtaLor*.properties", "ObtaLor-");
                }
                else
                {
                    languages = FileUtil.getLanguagesList(dictionaryPath + "\\Resources", "ObtaLor*.properties", "ObtaLor-");
                }

                //Finally we create the window and start it up.
                mainForm = new mainForm(dictionary);
                // Blocks until the main window closes; an exception escaping the message loop
                // reaches the catch below and is logged.
                Application.Run(mainForm);
            }
            catch (Exception ex)
            {
                Logger.Instance.error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Re-applies the configuration after it has changed. It rereads the XML, recreates the
        /// client and pushes the credentials to it, then reloads the dictionary, and refreshes the
        /// main form last so the form sees the new texts. It needs mainForm, so it may only run
        /// after Main has created it.
        /// </summary>
        public static void reload()
        {
            configXML.ReadConfig();
            int version = int.Parse(configXML.getVersion());
            normetorWebservice = NORMETORWebservicesFactory.newInstance(configXML.getHost(), configXML.getUser(), configXML.getPassword());
            normetorWebservice.refreshConfiguration(configXML.getHost(), configXML.getUser(), configXML.getPassword());

            String path = dictionaryPath + "\\ObtaLor-" + configXML.getObtalorLanguage() + ".properties";
            // Unlike Main, the fallback here is a Resources subfolder on disk, not the embedded
            // resource. loadDictionary fills the same instance that mainForm received.
            if (File.Exists(path))
            {
                dictionary.loadDictionary(path, iso_8859_1);
            }
            else
            {
                dictionary.loadDictionary(dictionaryPath + "\\Resources\\ObtaLor-" + configXML.getObtalorLanguage() + ".properties", iso_8859_1);
            }
            
            mainForm.reload();
            
        }
        public static Dictionary<string, string> getLanguages()
        {
            return languages;
        }

        /// <summary>
        /// Builds a settings snapshot from a separate ConfigXML instance rather than the shared
        /// configXML field. Version goes through int.Parse, so a non-numeric value throws here.
        /// </summary>
        public static ConfigBean getActualConfigBean()
        {
            ConfigBean configBean = new ConfigBean();
            ConfigXML conf = new ConfigXML();
            configBean.Host = conf.getHost();
            configBean.User = conf.getUser();
            configBean.Password = conf.getPassword();
            configBean.Version = int.Parse(conf.getVersion());
            configBean.ObtaLorLanguage = conf.getObtalorLanguage();
            configBean.AddMetadata = conf.getAddMetadata();

            return configBean;
        }
    }

}
