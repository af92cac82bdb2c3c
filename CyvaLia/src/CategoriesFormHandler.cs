namespace CyvaLia
{
	/// <summary>
	/// Categories form handler
	/// </summary>
	public interface CategoriesFormHandler
	{
		/// <summary>
		/// The full repository path of the chosen category, e.g. "/normetor:categories/Sales".
		/// </summary>
		void categoriesFormButtonAccepted(string categoryPath);
		void categoriesFormButtonCanceled();
	}
}
