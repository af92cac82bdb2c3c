/*
 * Callbacks for a find-by-UUID form: cancel, a found document, or a found folder, optionally with
 * a grouped flag.
 */
namespace com.quasato.gui.form {
	/// <summary>
	/// FindDocumentByUUID form handler
	/// </summary>
	public interface FindDocumentByUUIDHandler {
		void findDocumentButtonCancelled();
		void findDocumentButtonAccepted(string docPath, string docUuid);
		void findFolderButtonAccepted(string fldPath, string fldUuid);
		void findFolderButtonAccepted(string fldPath, string fldUuid, bool grouped);
	}
}
