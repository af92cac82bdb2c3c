/*
 * Links a parent control's name to a child control's name and the options tied to them.
 */
using System;
using System.Collections.Generic;

namespace com.quasato.bean {
	/// <summary>
	/// ParentChildControl
	/// </summary>
	public class ParentChildControl {
		public String parentControl { get; set; }
		public String childControl { get; set; }
		public List<com.quasato.sdk4csharp.bean.form.Option> options { get; set; }
	}
}
