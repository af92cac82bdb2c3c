/*
 * Runs the app's main window, which lives mostly in the tray. The constructor builds the about,
 * configuration and folder-sync dialogs, labels the menu through the translation dictionary, and
 * starts one IOMonitorHelper per folder listed in the JSON folder settings. A close from the
 * window's own button only minimises the form and removes it from the taskbar. The shutdown menu
 * item, Windows shutdown and Task Manager all set closedFromMenu, which lets the close go ahead,
 * stops the monitors and logs out. As the ConfigurationHandler, the form writes a ConfigXML file
 * when the configuration dialog is accepted, and reload() passes Program's current dictionary and
 * settings back to both dialogs before relabelling.
 */
using com.quasato.bean;
using com.quasato.gui;
using com.quasato.gui.form;
using com.quasato.helpers;
using com.quasato.util;
using Newtonsoft.Json;
using TorlaRia;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace com.quasato.gui.form
{
    /// <summary>
    /// Summary description for mainForm.
    /// </summary>
    public partial class MainForm : Form, ConfigurationHandler
    {
        /// <summary>
        /// Translation source for every menu label; reload() swaps it for Program.dictionary.
        /// </summary>
        DictionaryHelper dictionary;
        /// <summary>
        /// Tells a real exit apart from a close that should only hide the window; nothing ever sets
        /// it back to false.
        /// </summary>
        private bool closedFromMenu = false;
        AboutForm aboutForm;
        private ConfigurationForm configForm;
        private SyncFoldersForm syncFoldersForm;
        /// <summary>
        /// Holds only the most recently created monitor; iomhList holds all of them.
        /// </summary>
        private IOMonitorHelper iomh = null;
        private List<IOMonitorHelper> iomhList;

        /// <summary>
        /// Initializes the form
        /// </summary>
        /// <param name="silentMode">
        /// Boolean for start minimized or not
        /// </param>
        /// <param name="noMonitor">
        /// Boolean for start iomh or not
        /// </param>
        public MainForm(bool silentMode, bool noMonitor, string key, string fileName, DictionaryHelper dictionary)
        {
            // Any startup failure is logged and shown in a message box, and the form is still
            // constructed, so fields assigned after the failing step stay null.
            try
            {
                Logger.Instance.info("Starting TorlaRia...");
                InitializeComponent();
                this.dictionary = dictionary;
                this.aboutForm = new AboutForm();
                this.configForm = new ConfigurationForm(this, dictionary, Program.normetorWebservice, Program.getActualConfigBean(), Program.getLanguages(), 5);
                this.configForm.StartPosition = FormStartPosition.CenterScreen;
                this.syncFoldersForm = new SyncFoldersForm(Program.normetorWebservice, dictionary);
                this.iomhList = new List<IOMonitorHelper>();

                // Must run after configForm and syncFoldersForm exist, because langRefresh calls
                // into both of them.
                langRefresh();

                // In silent mode the window starts minimised and off the taskbar, so the tray
                // icon's menu is the way to reach it.
                if (silentMode)
                {
                    WindowState = FormWindowState.Minimized;
                    ShowInTaskbar = false;
                }

                if (!noMonitor)
                {
                    startMonitor();
                }

                // Runs whether or not monitoring was started.
                remountFiles();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Refresh language on entire MainForm
        /// </summary>
        public void langRefresh()
        {
            aboutMenuItem.Text = dictionary.getTranslation("mainmenu.about");
            showHideMenuItem.Text = dictionary.getTranslation("mainmenu.showhide");
            shutdownMenuItem.Text = dictionary.getTranslation("mainmenu.shutdown");
            configurationMenuItem.Text = dictionary.getTranslation("mainmenu.configuration");
            folderSettingsMenuItem.Text = dictionary.getTranslation("mainmenu.folder.settings");
            helpMenuItem.Text = dictionary.getTranslation("mainmenu.help");
            openLogFileMenuItem.Text = dictionary.getTranslation("mainmenu.help.logfile");
            onlineDocMenuItem.Text = dictionary.getTranslation("mainmenu.help.documentation");

            // The child dialogs are relabelled along with the menu, so one call retranslates the
            // whole interface.
            configForm.langRefresh();
            syncFoldersForm.langRefresh();
        }

        public void reload()
        {
            // Program.dictionary is read again here because it may have been replaced since the
            // form was built.
            dictionary = Program.dictionary;
            configForm.reload(this, dictionary, Program.normetorWebservice, Program.getActualConfigBean(), Program.getLanguages());
            syncFoldersForm.reload(Program.normetorWebservice, dictionary);
            langRefresh();
        }

        public void startMonitor()
        {
            // Clearing drops earlier monitors from the list without stopping them, so a later
            // stopMonitor reaches only the monitors started by this call.
            iomhList.Clear();
            // Each FolderSync in the stored JSON list gets its localPath created if it is missing,
            // then a monitor of its own; for example, two entries give two helpers in iomhList.
            List<FolderSync> folders = JsonConvert.DeserializeObject<List<FolderSync>>(TorlaRia.Properties.Settings.Default.FolderSettings);
            foreach (FolderSync folderSync in folders)
            {
                if (!Directory.Exists(folderSync.localPath))
                {
                    Directory.CreateDirectory(folderSync.localPath);
                }
                iomh = new IOMonitorHelper();
                iomh.StartMonitor(folderSync.localPath);
                iomhList.Add(iomh);
            }
        }

        /// <summary>
        /// The list is left unchanged, so a second call reaches the same monitors again.
        /// </summary>
        public void stopMonitor()
        {
            foreach (IOMonitorHelper monitor in iomhList)
            {
                monitor.StopMonitor();
            }
        }

        private void ShowError(Exception ex)
        {
            Logger.Instance.error(ex.Message, ex);
            MessageBox.Show(ex.Message);
        }

        #region Menu settings
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.WindowsShutDown || e.CloseReason == CloseReason.TaskManagerClosing) closedFromMenu = true;

            if (!closedFromMenu)
            {
                WindowState = FormWindowState.Minimized;
                ShowInTaskbar = false;
                e.Cancel = true;
            }
            else
            {
                stopMonitor();
            }
        }

        private void showHideMenuItem_Click(object sender, EventArgs e)
        {
            // The taskbar entry is shown only when the window is being restored from minimised.
            ShowInTaskbar = WindowState == FormWindowState.Minimized;
            if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
            else WindowState = FormWindowState.Minimized;
        }

        private void shutdownMenuItem_Click(object sender, EventArgs e)
        {
            // The flag is set before Close so that the FormClosing handler lets the close proceed
            // instead of cancelling it.
            closedFromMenu = true;
            this.Close();
        }

        #endregion

        private void showHideMenuItem_Click_1(object sender, EventArgs e)
        {
            // The taskbar entry follows the flipped window state, matching the hidden state set by
            // silent mode and by cancelled closes, also after a minimise with the window's button.
            ShowInTaskbar = WindowState == FormWindowState.Minimized;
            if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
            else WindowState = FormWindowState.Minimized;
        }

        private void shutdownMenuItem_Click_1(object sender, EventArgs e)
        {
            closedFromMenu = true;
            this.Close();
        }

        private void MainForm_FormClosing_1(object sender, FormClosingEventArgs e)
        {
            // A Windows shutdown or a Task Manager close is treated like the menu's shutdown, so
            // the cancel below cannot block it.
            if (e.CloseReason == CloseReason.WindowsShutDown || e.CloseReason == CloseReason.TaskManagerClosing) closedFromMenu = true;

            if (!closedFromMenu)
            {
                WindowState = FormWindowState.Minimized;
                ShowInTaskbar = false;
                // Cancelling keeps the process and its monitors running while the window stays
                // hidden.
                e.Cancel = true;
            }
            else
            {
                // The monitors are stopped before Program.logout runs.
                stopMonitor();
                Program.logout();
            }
        }

        private void aboutMenuItem_Click(object sender, EventArgs e)
        {
            aboutForm.ShowDialog();
        }

        private void configurationMenuItem_Click(object sender, EventArgs e)
        {
            configForm.ShowDialog();
        }

        /// <summary>
        /// Nothing needs undoing here, because settings are written only when the dialog is
        /// accepted.
        /// </summary>
        public void configurationButtonCancelled()
        {

        }

        public void configurationButtonAccepted(ConfigBean configBean)
        {
            ConfigXML configXmlTmp;
            // If a folder path is set, the configuration goes into the default folder under it;
            // otherwise ConfigXML is given the documents key and the registry key.
            if (Program.property_normetor_folder_path != string.Empty)
            {
                configXmlTmp = new ConfigXML(Path.Combine(Program.property_normetor_folder_path, Program.DEFAULT_FOLDER_NAME), Program.NORMETOR_VERSION);
            }
            else
            {
                configXmlTmp = new ConfigXML(Program.myDocumentskey, Program.REGISTRY_KEY, Program.NORMETOR_VERSION);

            }

            configXmlTmp.setHost(configBean.Host);
            configXmlTmp.setUser(configBean.User);
            configXmlTmp.setPassword(configBean.Password);
            configXmlTmp.setVersion(configBean.Version.ToString());
            configXmlTmp.setTorlaRiaLanguage(configBean.TorlaRiaLanguage);
            // The file is written only after every field has been set, and Program.reload then
            // runs on the saved values.
            configXmlTmp.CreateConfigurationFile();
            Program.reload();

        }

        private void folderSettingsMenuItem_Click(object sender, EventArgs e)
        {
            syncFoldersForm.ShowDialog();
        }

        private void remountFiles()
        {
            ProcessorHelper.remountFiles();
        }

        #region Help opcion (submenu)

        private void onlineDocMenuItem_Click(object sender, EventArgs e)
        {
            Logger.Instance.info("QuasaTo[Office Access] User action: press online documentation");
            // Process.Start with a URL opens it through the shell's default handler.
            System.Diagnostics.Process.Start("https://docs.vendor.example/kcenter/view/hot-folder-tool/");
        }

        private void openLogFileMenuItem_Click(object sender, EventArgs e)
        {
            openLogFile();
        }

        /// <summary>
        /// Open log file
        /// </summary>
        public void openLogFile()
        {
            try
            {
                string logFile = Program.path + "\\TorlaRia.log";
                Logger.Instance.info("MainForm (openLogFile): " + logFile);
                // Starting a file path opens the log in the program associated with its extension.
                System.Diagnostics.Process.Start(logFile);
            }
            catch (Exception ex)
            {
                // The message box is switched on only for this one error report and then switched
                // off again, so the user sees this failure while other errors are only logged.
                Logger.Instance.enableMessageBox(true);
                Logger.Instance.error("MainForm (openLogFile):", ex);
                Logger.Instance.enableMessageBox(false);
            }
        }
        #endregion
    }
}
