namespace ObtaLor.Properties {
    /// <summary>
    /// User settings of ObtaLor: the scanner and its preset values, Group 4 compression, the
    /// numbering prefix, the last scan mode and the chosen NORMETOR folder.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("000")]
        public string prefix {
            get {
                return ((string)(this["prefix"]));
            }
            set {
                this["prefix"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool group4Compress {
            get {
                return ((bool)(this["group4Compress"]));
            }
            set {
                this["group4Compress"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int percentageCompress {
            get {
                return ((int)(this["percentageCompress"]));
            }
            set {
                this["percentageCompress"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool forceA4 {
            get {
                return ((bool)(this["forceA4"]));
            }
            set {
                this["forceA4"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NORMETORPath {
            get {
                return ((string)(this["NORMETORPath"]));
            }
            set {
                this["NORMETORPath"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string name {
            get {
                return ((string)(this["name"]));
            }
            set {
                this["name"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string deviceId {
            get {
                return ((string)(this["deviceId"]));
            }
            set {
                this["deviceId"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int resolution {
            get {
                return ((int)(this["resolution"]));
            }
            set {
                this["resolution"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int align {
            get {
                return ((int)(this["align"]));
            }
            set {
                this["align"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int wiaIntent {
            get {
                return ((int)(this["wiaIntent"]));
            }
            set {
                this["wiaIntent"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int source {
            get {
                return ((int)(this["source"]));
            }
            set {
                this["source"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int pageSize {
            get {
                return ((int)(this["pageSize"]));
            }
            set {
                this["pageSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int scale {
            get {
                return ((int)(this["scale"]));
            }
            set {
                this["scale"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int contrast {
            get {
                return ((int)(this["contrast"]));
            }
            set {
                this["contrast"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int brightness {
            get {
                return ((int)(this["brightness"]));
            }
            set {
                this["brightness"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool useNativeUI {
            get {
                return ((bool)(this["useNativeUI"]));
            }
            set {
                this["useNativeUI"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool usingWia {
            get {
                return ((bool)(this["usingWia"]));
            }
            set {
                this["usingWia"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PNG")]
        public string imageFormat {
            get {
                return ((string)(this["imageFormat"]));
            }
            set {
                this["imageFormat"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int optionScan {
            get {
                return ((int)(this["optionScan"]));
            }
            set {
                this["optionScan"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool useAdf {
            get {
                return ((bool)(this["useAdf"]));
            }
            set {
                this["useAdf"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool duplex {
            get {
                return ((bool)(this["duplex"]));
            }
            set {
                this["duplex"] = value;
            }
        }
    }
}
