/*
 * Callbacks for a filter form: selection overloads for each item type, and a cancel.
 */
using System.Collections.Generic;

namespace com.quasato.gui.form {
	/// <summary>
	/// Filter form handler
	/// </summary>
	public interface FilterHandler {
		/// <summary>
		/// These signatures match ExplorerHandler's, so a class implementing both needs each
		/// selectButtonAccepted only once.
		/// </summary>
		void selectButtonAccepted(List<com.quasato.sdk4csharp.bean.Document> documents);
        void selectButtonAccepted(List<com.quasato.sdk4csharp.bean.Folder> folders);
        void selectButtonAccepted(List<com.quasato.sdk4csharp.bean.Mail> mails);
        void selectButtonAccepted(List<com.quasato.sdk4csharp.bean.Record> records);
        void filterButtonCancelled();
	}
}
