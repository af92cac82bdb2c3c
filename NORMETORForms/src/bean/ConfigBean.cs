/*
 * Carries one set of client settings as a [Serializable] object: server host and credentials,
 * attachment, printer and metadata options, and a separate language string for each tool besides
 * the general Language.
 */
using System;

namespace com.quasato.bean {
	/// <summary>
	/// ConfigBean
	/// </summary>
	[Serializable]
	public class ConfigBean {
        /// <summary>
        /// The backing fields of these auto-properties take their names from the properties, so
        /// renaming one changes the serialized form.
        /// </summary>
        public string Host { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string Language { get; set; }
        /// <summary>
        /// Version and Intercept are plain ints with no range check, so any value is accepted,
        /// including zero or a negative.
        /// </summary>
        public int Version { get; set; }
        public string Attachment { get; set; }
        public int Intercept { get; set; }
        public bool AttachmentLog { get; set; }
        public bool AddMetadata { get; set; }
        /// <summary>
        /// Each NORMETOR...Language property holds its own language value, separate from Language
        /// above.
        /// </summary>
        public string ObtaLorLanguage { get; set; }
        public string NORMETORDigitalSignatureLanguage { get; set; }
        public bool NORMETORPrinterRequest { get; set; }
        public string NORMETORPrinterPath { get; set; }
        public string NORMETORPrinterLanguage { get; set; }
        public string TorlaRiaLanguage { get; set; }
        public string NORMETORScanStationLanguage { get; set; }
        public string NORMETOREncryptionLanguage { get; set; }
        public string NORMETORDigitalCertificationLanguage { get; set; }
        public string NORMETORBulkUploaderLanguage { get; set; }
        public bool FindByUuid { get; set; }
    }
}
