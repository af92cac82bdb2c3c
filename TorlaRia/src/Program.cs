/*
 * Resolves a working folder, either from normetor.folder.path in app.properties beside the
 * executable or from the user's Documents folder in the registry, and points the logger there. It
 * then logs in to the web service with the settings from configXML and loads the translation
 * dictionary, first from a file beside the executable and then from an embedded resource. Next it
 * reads command-line flags, registers an installation UUID with the update service, and runs
 * MainForm. configXML, normetorWebservice and dictionary are shared static state that
 * ProcessorHelper uses. reload rebuilds them after a configuration change; it needs mainForm, so
 * it must only run after Main has created the form.
 */
using com.quasato.sdk4csharp;
using com.quasato.sdk4csharp.impl;
using com.quasato.update;
using com.quasato.util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using com.quasato.bean;
using TorlaRia.Properties;
using com.quasato.gui.form;

namespace TorlaRia
{
    static class Program
    {
        /// <summary>
        /// Opened read-only when the type initializes. Its Personal value is the user's Documents
        /// folder, which is the base for the working folder when app.properties gives no folder
        /// path.
        /// </summary>
        public static RegistryKey myDocumentskey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\User Shell Folders\");
        /// <summary>
        /// Appended to the base folder. For example, a base of D:\Data gives the working folder
        /// D:\Data\QuasaTo.
        /// </summary>
        public static string DEFAULT_FOLDER_NAME = "QuasaTo";
        public static string REGISTRY_KEY = "Personal";
        /// <summary>
        /// Passed to every ConfigXML constructor in this class.
        /// </summary>
        public static string NORMETOR_VERSION = "7";

        /// <summary>
        /// Starts as an empty helper. Main replaces it with the loaded translations, and reload
        /// refills the same instance with loadDictionary.
        /// </summary>
        public static DictionaryHelper dictionary = new DictionaryHelper();
        /// <summary>
        /// Initial config comes from the user shell folders registry key; Main replaces it when
        /// app.properties sets normetor.folder.path.
        /// </summary>
        public static ConfigXML configXML = new ConfigXML(myDocumentskey, REGISTRY_KEY, NORMETOR_VERSION);
        public static Encoding utf_8 = Encoding.GetEncoding("utf-8");
        /// <summary>
        /// Filled by Main from the language .properties files it finds, and returned by
        /// getLanguages.
        /// </summary>
        private static Dictionary<string, string> languages = new Dictionary<string, string>();
        /// <summary>
        /// Encoding used to read both app.properties and the dictionary files.
        /// </summary>
        public static Encoding iso_8859_1 = Encoding.GetEncoding("iso-8859-1");

        /// <summary>
        /// BaseDirectory ends with a separator, so GetDirectoryName removes only that separator.
        /// For example, C:\App\ gives C:\App, the executable's own folder.
        /// </summary>
        public static string dictionaryPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);

        /// <summary>
        /// Working folder set by Main. The log files are written here.
        /// </summary>
        public static string path = string.Empty;

        public static string APP_NAME = "hot-folder";
        /// <summary>
        /// Filled by getAppUUID before the first NORMETORUpdate call.
        /// </summary>
        public static string APP_UUID = string.Empty;
        public static string APP_VERSION = "2.0.0-ce";

        /// <summary>
        /// Assigned at the end of Main. reload and refreshMonitor dereference it, so they cannot
        /// run before the form exists.
        /// </summary>
        public static MainForm mainForm;
        /// <summary>
        /// Assigned by NORMETORWebservicesFactory.newInstance. If newInstance throws in Main, the
        /// field stays null.
        /// </summary>
        public static NORMETORWebservices normetorWebservice;
        /// <summary>
        /// Read once in Main. getActualConfigBean uses it to pick the same config location again.
        /// </summary>
        public static string property_normetor_folder_path;
        public static string appPath;
        private static NORMETORUpdate NORMETOR_Update;

        [STAThread]
        static void Main(string[] args)
        {
            // The logger has no folder until this block completes, so any failure here ends the
            // program without a log entry.
            try
            {
                appPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
                property_normetor_folder_path = getAppProperty("normetor.folder.path");
                // A non-empty folder path moves both the working folder and the ConfigXML source
                // to that folder. For example, D:\Data gives D:\Data\QuasaTo.
                if (property_normetor_folder_path != null && property_normetor_folder_path != string.Empty)
                {
                    path = Path.Combine(property_normetor_folder_path, DEFAULT_FOLDER_NAME);
                    configXML = new ConfigXML(path, NORMETOR_VERSION);
                }
                else
                {
                    // If the Personal value is absent, GetValue yields null and Path.Combine
                    // throws. The catch below then exits.
                    path = Path.Combine((string)myDocumentskey.GetValue(REGISTRY_KEY), DEFAULT_FOLDER_NAME);
                }

                if (!Directory.Exists(path))
                {
                    // CreateDirectory also creates any missing parent folders.
                    Directory.CreateDirectory(path);
                }

                /**
                 * Logger
                 */
                Logger.Instance.changeLogPath(path);
                Logger.Instance.changeLogName("TorlaRia");
                Logger.Instance.changeLogLevel(Logger.LEVEL_DEBUG);
                Logger.Instance.enableMessageBox(true);
            }
            catch (Exception)
            {
                // Application.Exit does not return from Main, so Main returns itself.
                Application.Exit();
                return;
            }

            // Logging starts only after the logger has been pointed at the working folder.
            Logger.Instance.info("Application started");
            Logger.Instance.info("Version " + APP_VERSION);
            Logger.Instance.info("App path = " + appPath);
            Logger.Instance.info("Folder path = " + path);
            Logger.Instance.info("Dictionary path = " + dictionaryPath);

            /**
             * Initialize
             */
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            int version = int.Parse(configXML.getVersion());

            /**
             *  Connect to Webservice
             */
            try
            {
                // A failed connection or login does not stop startup. The form still opens, and
                // normetorWebservice may remain null.
                normetorWebservice = NORMETORWebservicesFactory.newInstance(configXML.getHost());
                normetorWebservice.login(configXML.getUser(), configXML.getPassword());
            }
            catch (Exception e)
            {
                // The message box is switched off so that a startup login failure is only written
                // to the log, then switched back on for later errors.
                Logger.Instance.enableMessageBox(false);
                Logger.Instance.error(e.Message);
                Logger.Instance.enableMessageBox(true);
            }

            try
            {
                // The file name carries the language code, e.g. language "enGB" gives
                // "TorlaRia-enGB.properties" beside the executable.
                string dictionaryFilename = dictionaryPath + "\\TorlaRia-" + configXML.getTorlaRiaLanguage() + ".properties";
                dictionary = new DictionaryHelper(dictionaryFilename, iso_8859_1);
            }
            catch (Exception e)
            {
                Logger.Instance.error("Error loading file system dictionary", e);
                Application.Exit();
            }
            // Falls back to the embedded copy when the file beside the executable failed to load
            // or loaded no entries.
            if (dictionary == null || dictionary.isEmpty())
            {
                try
                {
                    // Manifest resource names use dots for folders, so
                    // resources/TorlaRia-enGB.properties is looked up as
                    // TorlaRia.resources.TorlaRia-enGB.properties.
                    string dictionaryFilename = "TorlaRia.resources.TorlaRia-" + configXML.getTorlaRiaLanguage() + ".properties";
                    Stream resourceReader = Assembly.GetExecutingAssembly().GetManifestResourceStream(dictionaryFilename);
                    dictionary = new DictionaryHelper(resourceReader, iso_8859_1);
                }
                catch (Exception e)
                {
                    Logger.Instance.error("Error loading resource dictionary", e);
                    Application.Exit();
                }
            }
            if (dictionary == null)
            {
                dictionary = new DictionaryHelper();
            }

            // The presence of the enGB file beside the executable decides where languages are
            // listed from: the executable folder itself, or its resources subfolder.
            if (System.IO.File.Exists(dictionaryPath + "\\TorlaRia-enGB.properties"))
            {
                languages = FileUtil.getLanguagesList(dictionaryPath, "TorlaRia*.properties", "TorlaRia-");
            }
            else
            {
                languages = FileUtil.getLanguagesList(dictionaryPath + "\\resources", "TorlaRia*.properties", "TorlaRia-");
            }

            //Parameters test
            bool argSilent = false;
            bool argNoMonitor = false;
            string argKey = string.Empty;
            string argFile = string.Empty;

            // Flags are matched case-insensitively and unknown arguments are skipped. For example,
            // "-Key abc -SILENT" gives argKey "abc" and argSilent true.
            for (int argNumber = 0; argNumber < args.Length; argNumber++)
            {
                switch (args[argNumber].ToLower())
                {
                    case "-silent":
                        argSilent = true;
                        break;
                    case "-nomonitor":
                        argNoMonitor = true;
                        break;
                    case "-key":
                        // -key and -file consume the next argument; given last on the command line
                        // they are ignored.
                        argNumber++;
                        if (argNumber < args.Length) argKey = args[argNumber];
                        break;
                    case "-file":
                        argNumber++;
                        if (argNumber < args.Length) argFile = args[argNumber];
                        break;
                }
            }

            // The UUID has to be set before NORMETORUpdate, which posts it.
            getAppUUID();
            NORMETORUpdate();

            // Application.Run blocks until the form closes.
            mainForm = new MainForm(argSilent, argNoMonitor, argKey, argFile, dictionary);
            Application.Run(mainForm);
        }
        /// <summary>
        /// Re-reads the configuration into the shared configXML, then replaces the web service
        /// connection and reloads the dictionary. After that it refreshes the form and reports to
        /// the update service again. ProcessorHelper.Process calls it when its connection check
        /// fails.
        /// </summary>
        public static void reload()
        {
            configXML.ReadConfig();
            int version = int.Parse(configXML.getVersion());

            /**
             * Webservices
             */
            try
            {
                // The previous session is closed only when it has a session id, so a connection
                // that never logged in is simply replaced.
                if (normetorWebservice != null && normetorWebservice.auth.getSessionId() != null)
                {
                    normetorWebservice.logout();
                }

                normetorWebservice = NORMETORWebservicesFactory.newInstance(configXML.getHost());
                normetorWebservice.refreshConfiguration(configXML.getHost());
                normetorWebservice.login(configXML.getUser(), configXML.getPassword());
            }
            catch (Exception e)
            {
                Logger.Instance.error(e.Message);
            }

            string dictionaryFilename = dictionaryPath + "\\TorlaRia-" + configXML.getTorlaRiaLanguage() + ".properties";
            // Uses the same enGB test as Main's language list to choose between the executable
            // folder and its resources subfolder.
            if (System.IO.File.Exists(dictionaryPath + "\\TorlaRia-enGB.properties"))
            {
                dictionaryFilename = dictionaryPath + "\\TorlaRia-" + configXML.getTorlaRiaLanguage() + ".properties";
            }
            else
            {
                dictionaryFilename = dictionaryPath + "\\resources\\TorlaRia-" + configXML.getTorlaRiaLanguage() + ".properties";
            }
            // Loads into the existing instance, which is the object MainForm received in its
            // constructor, rather than assigning a new one to the field.
            dictionary.loadDictionary(dictionaryFilename, iso_8859_1);

            mainForm.reload();

            getAppUUID();
            NORMETORUpdate();
        }

        public static Dictionary<string, string> getLanguages()
        {
            return languages;
        }

        /// <summary>
        /// Builds a fresh ConfigXML from the same location rule that Main used, so the bean does
        /// not come from the shared configXML instance.
        /// </summary>
        public static ConfigBean getActualConfigBean()
        {
            ConfigBean configBean = new ConfigBean();
            ConfigXML configXMLaux;

            // getProperty reads a missing key as empty, so without a folder path the registry
            // branch is taken.
            if (property_normetor_folder_path != string.Empty)
            {
                configXMLaux = new ConfigXML(Path.Combine(property_normetor_folder_path, DEFAULT_FOLDER_NAME), NORMETOR_VERSION);
            }
            else
            {
                configXMLaux = new ConfigXML(myDocumentskey, REGISTRY_KEY, NORMETOR_VERSION);
            }

            configBean.Host = configXMLaux.getHost();
            configBean.User = configXMLaux.getUser();
            configBean.Password = configXMLaux.getPassword();
            // int.Parse requires the stored version to be a whole number.
            configBean.Version = int.Parse(configXMLaux.getVersion());
            configBean.TorlaRiaLanguage = configXMLaux.getTorlaRiaLanguage();

            return configBean;
        }

        public static void refreshMonitor() {
            mainForm.stopMonitor();
            mainForm.startMonitor();
        }

        /// <summary>
        /// Rereads app.properties on every call and depends on appPath, which Main sets first. Any
        /// failure, including a missing file, yields an empty string.
        /// </summary>
        private static string getAppProperty(string property)
        {
            try
            {
                string appPropertiesFilename = appPath + "\\app.properties";
                AppHelper appHelper = new AppHelper(appPropertiesFilename, iso_8859_1);
                return appHelper.getProperty(property);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reload discards unsaved in-memory settings. An empty stored UUID causes a new GUID to be
        /// generated and saved, so later runs reuse the same identifier.
        /// </summary>
        private static void getAppUUID()
        {
            TorlaRia.Properties.Settings.Default.Reload();
            if (TorlaRia.Properties.Settings.Default.APP_UUID != String.Empty)
            {
                APP_UUID = TorlaRia.Properties.Settings.Default.APP_UUID;
            }
            else
            {
                APP_UUID = System.Guid.NewGuid().ToString();
                TorlaRia.Properties.Settings.Default.APP_UUID = APP_UUID;
                TorlaRia.Properties.Settings.Default.Save();
            }
            Logger.Instance.info("Program (getAppUUID): " + APP_UUID);
        }

        /// <summary>
        /// Builds a new updater on each call and reports this installation only when the repository
        /// UUID is non-empty. The empty catch means a null connection or an unreachable service
        /// never interrupts startup or reload.
        /// </summary>
        public static void NORMETORUpdate()
        {
            try
            {
                // app.properties can name the update service (normetor.update.host); else the default.
                string updateHost = getAppProperty("normetor.update.host");
                // An empty or missing normetor.update.host selects the updater's parameterless
                // constructor.
                NORMETOR_Update = string.IsNullOrEmpty(updateHost) ? new NORMETORUpdate() : new NORMETORUpdate(updateHost);
                String uuid = normetorWebservice.repository.getRepositoryUuid();
                Logger.Instance.info("Program (NORMETORUpdate): getRepositoryUuid= OK.");
                if (uuid != string.Empty)
                {
                    bool post_info = NORMETOR_Update.postInfo(uuid, APP_NAME, APP_UUID, Environment.MachineName, APP_VERSION, null);
                    Logger.Instance.info("Program (NORMETORUpdate): " + post_info.ToString());
                }
            }
            catch { }
        }

        /// <summary>
        /// Does nothing without a session id. A failure is only logged, with the message box
        /// switched off around the error.
        /// </summary>
        public static void logout()
        {
            try
            {
                if (normetorWebservice != null && normetorWebservice.auth.getSessionId() != null)
                {
                    normetorWebservice.logout();
                }
            }
            catch (Exception e)
            {
                Logger.Instance.enableMessageBox(false);
                Logger.Instance.error("Program (logout): " + e.Message);
                Logger.Instance.enableMessageBox(true);
            }
        }
    }
}
