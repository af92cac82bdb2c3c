/*
 * Names five integer codes, 0 to 4, for kinds of folder or mail context.
 */
namespace com.quasato.bean {
	/// <summary>
	/// Context
	/// </summary>
	public class Context {
		public const int TAXONOMY_FOLDER = 0;
		public const int TEMPLATES_FOLDER = 1;
		public const int PERSONAL_FOLDER = 2;
		public const int PERSONAL_MAIL = 3;
		public const int CATEGORY_FOLDER = 4;
	}
}
