/*
 * Callbacks for a folder tree form: cancel, or accept a folder path and UUID, optionally grouped.
 */
namespace com.quasato.gui.form {
	/// <summary>
	/// Tree form handler
	/// </summary>
	public interface TreeHandler {
		void treeButtonCancelled();
		void treeButtonAccepted(string fldPath, string fldUuid);
		void treeButtonAccepted(string fldPath, string fldUuid, bool grouped);
	}
}
