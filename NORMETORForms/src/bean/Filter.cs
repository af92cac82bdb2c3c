/*
 * Holds which item kinds a listing should show, plus an extension string, alongside integer codes
 * for those same choices.
 */
namespace com.quasato.bean {
	/// <summary>
	/// Filter
	/// </summary>
	public class Filter {
        public bool showDocument { get; set; }
        public bool showFolder { get; set; }
        public bool showMail { get; set; }
        public bool showRecord { get; set; }
        public string showExtension { get; set; }

        public const int SHOW_ALL = 0;
        public const int SHOW_DOCUMENT = 1;
        public const int SHOW_MAIL = 2;
        public const int SHOW_RECORD = 3;
        public const int SHOW_FOLDER = 4;

        /// <summary>
        /// Starts with every kind off and an empty extension, so nothing is enabled until it is
        /// set.
        /// </summary>
        public Filter() {
			showDocument = false;
            showFolder = false;
            showMail = false;
            showRecord = false;
			showExtension = string.Empty;
		}
	}
}
