/*
 * Callbacks for a search form: cancel, or one method per node kind, each given the picked node's
 * path and UUID.
 */
namespace com.quasato.gui.form {
	/// <summary>
	/// Search form handler
	/// </summary>
	public interface SearchHandler {
		void searchButtonCancelled();
		void searchSelectedFolder(string nodePath, string nodeUuid);
		void searchSelectedDocument(string nodePath, string nodeUuid);
		void searchSelectedMail(string nodePath, string nodeUuid);
        void searchSelectedRecord(string nodePath, string nodeUuid);
    }
}
