namespace com.quasato.gui.form {
	/// <summary>
	/// FindGroupSelect form handler
	/// </summary>
	public interface FindGroupSelectHandler {
		/// <summary>
		/// This is the only callback here. The contract has no cancel method.
		/// </summary>
		void findSelectButton(long groupId);
	}
}
