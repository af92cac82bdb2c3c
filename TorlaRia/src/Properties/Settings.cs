using System.Configuration;

namespace TorlaRia.Properties
{
    /// <summary>
    /// User settings of the hot folder: the folder pairs as a JSON array of FolderSync, whether an
    /// existing server document is replaced without asking, and the install UUID the usage report
    /// sends.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Reads as "[]" when stored empty: mono's settings provider writes a value never read before
        /// Save as empty.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("[]")]
        public string FolderSettings
        {
            get { string value = (string)this["FolderSettings"]; return string.IsNullOrEmpty(value) ? "[]" : value; }
            set { this["FolderSettings"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Replace
        {
            get { return (bool)this["Replace"]; }
            set { this["Replace"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string APP_UUID
        {
            get { return (string)this["APP_UUID"]; }
            set { this["APP_UUID"] = value; }
        }
    }
}
