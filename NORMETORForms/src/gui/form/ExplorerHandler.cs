/*
 * Callbacks for an explorer form: cancel, accept with a document path and UUID, or select a typed
 * list.
 */
using System.Collections.Generic;

namespace com.quasato.gui.form {
	/// <summary>
	/// Explorer form handler
	/// </summary>
	public interface ExplorerHandler {
		void explorerButtonCancelled();
		void explorerButtonAccepted(string docPath, string docUuid);
		/// <summary>
		/// The compiler picks the overload at compile time from the list's element type.
		/// </summary>
		void selectButtonAccepted(List<com.quasato.sdk4csharp.bean.Document> documents);
		void selectButtonAccepted(List<com.quasato.sdk4csharp.bean.Folder> folders);
		void selectButtonAccepted(List<com.quasato.sdk4csharp.bean.Mail> mails);
		void selectButtonAccepted(List<com.quasato.sdk4csharp.bean.Record> records);
	}
}
