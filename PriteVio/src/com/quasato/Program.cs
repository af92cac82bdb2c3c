/*
 * Starts the signing application and keeps the process-wide state in static fields: the main
 * window, the translation dictionary, the web service client, the sign manager and the
 * configuration reader. Main sets up logging, reads the configuration, creates the web service
 * client and loads the translation resource for the configured language, then shows MainForm.
 * reload repeats the configuration, client and dictionary steps and then asks MainForm to refresh.
 * getActualConfigBean reads the stored settings into a bean for the configuration form.
 */
using com.quasato.bean;
using com.quasato.gui.form;
using com.quasato.logic;
using com.quasato.sdk4csharp;
using com.quasato.util;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace com.quasato
{
    static class Program
    {
        public static  MainForm mainForm;
        public static  DictionaryHelper dictionary = new DictionaryHelper();
        public static  NORMETORWebservice normetorWebservice;
        public static  SignManager signManager = new SignManager();
        public static  ConfigXML configXML = new ConfigXML();

        public static   Encoding utf_8 = Encoding.GetEncoding("utf-8");

        public static    Dictionary<string, string> languages = new Dictionary<string, string>();

        /// <summary> The main entry point for the application. </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                try
                {
                    Logger.Instance.changeLogName("DigitalSignature");
                    Logger.Instance.changeLogLevel(Logger.LEVEL_DEBUG);
                    Logger.Instance.enableMessageBox(true);
                }
                catch (Exception e)
                {
                    Application.Exit();
                }

                Logger.Instance.info("Application started");
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // A version that is not an integer throws here, and the outer catch logs it, so
                // the window never opens.
                int Version = int.Parse(configXML.getVersion());

                // Endpoint
                normetorWebservice = NORMETORWebservicesFactory.newInstance(configXML.getHost(), configXML.getUser(), configXML.getPassword());

                // Load dictionary
                try
                {
                    // Language "enGB" gives the resource
                    // "PriteVio.resources.translations-enGB.properties", which is decoded as
                    // UTF-8.
                    string resourcePath = "PriteVio.resources.translations-" + configXML.getLanguage() + ".properties";
                    Assembly asm = Assembly.GetExecutingAssembly();
                    dictionary.loadDictionary(asm.GetManifestResourceStream(resourcePath), utf_8);
                }
                catch (Exception e)
                {
                    Application.Exit();
                }

                // The keys match the language codes used in the resource name; the values are
                // display names passed to the configuration form through getLanguages.
                languages.Add("enGB", "English");
                languages.Add("ptBR", "Português do Brasil");
                languages.Add("esES", "Spanish");

                mainForm = new MainForm(dictionary);
                Application.Run(mainForm);
            }
            catch (Exception e)
            {
                // Any startup exception ends up here: it is logged and Main returns, closing the
                // application.
                Logger.Instance.error(e.Message, e);
            }
        }

        /// <summary>
        /// The configuration is reread first so the new client and dictionary use the saved values.
        /// MainForm.reload runs last because it picks up Program.dictionary and
        /// Program.normetorWebservice.
        /// </summary>
        public static void reload()
        {
            configXML.ReadConfig();
            normetorWebservice = NORMETORWebservicesFactory.newInstance(configXML.getHost(), configXML.getUser(), configXML.getPassword());
            normetorWebservice.refreshConfiguration(configXML.getHost(), configXML.getUser(), configXML.getPassword());

            string resourcePath = "PriteVio.resources.translations-" + configXML.getLanguage() + ".properties";
            Assembly asm = Assembly.GetExecutingAssembly();
            dictionary.loadDictionary(asm.GetManifestResourceStream(resourcePath), utf_8);

            mainForm.reload();
        }

        public static  Dictionary<string, string> getLanguages()
        {
            return languages;
        }

        public static ConfigBean getActualConfigBean() {
		ConfigBean configBean = new ConfigBean();
		// Reads through its own ConfigXML rather than the shared field, and both language
		// properties get the same value.
		ConfigXML configXML = new ConfigXML();
		configBean.Host = configXML.getHost();
		configBean.User =configXML.getUser();
		configBean.Password = configXML.getPassword();
		configBean.Version=int.Parse(configXML.getVersion());
		configBean.Language = configXML.getLanguage();
		configBean.NORMETORDigitalSignatureLanguage = configXML.getLanguage();
		return configBean;
	}
    }
}
