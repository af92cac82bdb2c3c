using System;
using System.IO;
using System.Windows.Forms;

namespace com.quasato.util
{
    /// <summary>
    /// Application log shared by every program and add-in. Each line is appended with a timestamp
    /// and its level to &lt;logPath&gt;\&lt;logName&gt;.log. Until changeLogPath is called the log goes
    /// to My Documents\QuasaTo. Logging never throws: a line that cannot be written is lost.
    /// </summary>
    public class Logger
    {
        public const int LEVEL_ERROR = 1;
        public const int LEVEL_INFO = 2;
        public const int LEVEL_DEBUG = 3;

        private static readonly Logger instance = new Logger();
        private readonly object sync = new object();
        private string logPath;
        private string logName = "QuasaTo";
        private int logLevel = LEVEL_DEBUG;
        private bool messageBox = false;

        private Logger()
        {
        }

        public static Logger Instance
        {
            get { return instance; }
        }

        public void changeLogPath(string path)
        {
            logPath = path;
        }

        public void changeLogName(string name)
        {
            logName = name;
        }

        /// <summary>
        /// 1 writes errors only, 2 adds info, 3 adds debug.
        /// </summary>
        public void changeLogLevel(int level)
        {
            logLevel = level;
        }

        /// <summary>
        /// While enabled, every error is also shown to the user in a message box.
        /// </summary>
        public void enableMessageBox(bool enable)
        {
            messageBox = enable;
        }

        public void debug(string message)
        {
            write(LEVEL_DEBUG, "DEBUG", message);
        }

        public void info(string message)
        {
            write(LEVEL_INFO, "INFO", message);
        }

        public void error(string message)
        {
            error(message, null);
        }

        public void error(string message, Exception exception)
        {
            write(LEVEL_ERROR, "ERROR", exception == null ? message : message + Environment.NewLine + exception);
            if (messageBox)
            {
                try
                {
                    MessageBox.Show(message, logName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception)
                {
                }
            }
        }

        private string getLogFile()
        {
            string path = logPath;
            if (string.IsNullOrEmpty(path))
            {
                path = FileUtil.getQuasaToFolder();
            }
            return Path.Combine(path, logName + ".log");
        }

        private void write(int level, string levelName, string message)
        {
            if (level > logLevel)
            {
                return;
            }
            try
            {
                lock (sync)
                {
                    string file = getLogFile();
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss,fff") + " [" + levelName + "] " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
