using com.quasato.bean;

namespace com.quasato.gui.form {
	/// <summary>
	/// Configuration form handler
	/// </summary>
	public interface ConfigurationHandler {
		void configurationButtonCancelled();
		/// <summary>
		/// Called with the edited settings. Cancelling uses the separate method instead.
		/// </summary>
		void configurationButtonAccepted(ConfigBean configBean);
	}
}
