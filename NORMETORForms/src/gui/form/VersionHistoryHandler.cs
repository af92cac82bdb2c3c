namespace com.quasato.gui.form {
	/// <summary>
	/// VersionHistory form handler
	/// </summary>
	public interface VersionHistoryHandler {
		void versionButtonCancelled();
		/// <summary>
		/// The version id arrives as a string, not a number.
		/// </summary>
		void versionButtonAccepted(string versionId);
	}
}
