/*
 * Holds a display Text and a separate Value; ToString returns Text, so list controls show only the
 * text.
 */
using System;

namespace com.quasato.bean {
	/// <summary>
	/// ComboboxItem
	/// </summary>
	[Serializable]
	public class ComboboxItem {
        public String Text { get; set; }
        public String Value { get; set; }

        public override string ToString() {
            return Text;
        }
    }
}
