namespace ObtaLor.Properties {
    internal sealed partial class Settings {
        /// <summary>
        /// Mono writes a setting still at its default value as an empty value, which reads back as
        /// "" for text (the prefix "000" would become ""). Setting every value to itself first has
        /// each one written as it is.
        /// </summary>
        public override void Save() {
            foreach (global::System.Configuration.SettingsProperty property in this.Properties) {
                this[property.Name] = this[property.Name];
            }
            base.Save();
        }
    }
}
