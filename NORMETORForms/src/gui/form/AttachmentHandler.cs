using System.Collections.Generic;

namespace com.quasato.gui.form {
	/// <summary>
	/// Attachment form handler
	/// </summary>
	public interface AttachmentHandler {
		void attachmentButtonCancelled();
		/// <summary>
		/// Receives the chosen attachments keyed by int, so each key appears once.
		/// </summary>
		void attachmentButtonAccepted(Dictionary<int, string> attachments);
	}
}
