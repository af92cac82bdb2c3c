/*
 * Checks form input in two ways. The KeyPress, Validating and other event handlers work on a
 * control's text or keystrokes and show or clear a message on the shared static ErrorProvider. The
 * is* predicates take plain strings and return a bool with no UI side effects. Every handler casts
 * sender to Control and calls errorProvider, so errorProvider must be assigned before any handler
 * is attached. The parsing predicates catch every exception and return false, so bad input or a
 * bad parameter reads as "not valid" rather than as an error.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace com.quasato.util {
	public class Validation {
		/// <summary>
		/// This provider is shared by every handler. If it is null, each handler throws
		/// NullReferenceException on its first SetError call.
		/// </summary>
		public static ErrorProvider errorProvider { get; set; }

		/// <summary>
		/// Validate control only get letters no especial characters.
		/// </summary>
		public static void letters(object sender, KeyPressEventArgs e) {
			// Letters, control keys such as backspace, and separators such as space all pass.
			// Passing an empty string to SetError clears any message shown earlier.
			if (Char.IsLetter(e.KeyChar)) {
				e.Handled = false;
				errorProvider.SetError((Control) sender, "");
			} else if (Char.IsControl(e.KeyChar)) {
				e.Handled = false;
				errorProvider.SetError((Control) sender, "");
			} else if (Char.IsSeparator(e.KeyChar)) {
				e.Handled = false;
				errorProvider.SetError((Control) sender, "");
			} else {
				// Setting Handled to true stops the rejected key from being inserted into the
				// control's text.
				errorProvider.SetError((Control) sender, "Solo se admiten letras");
				e.Handled = true;
			}
		}

		/// <summary>
		/// Valida que el control solo tenga caracteres alfabeticas
		///<br>alphabetic
		///<br>Validate control that get letters no especial characters.
		/// </summary>
		public static void alphabetic(object sender, KeyPressEventArgs e) {
			// This uses the same tests as letters, so any Unicode letter (for example 'ñ') passes
			// even though the message names only a-zA-Z.
			if (Char.IsLetter(e.KeyChar)) {
				e.Handled = false;
				errorProvider.SetError((Control) sender, "");
			} else if (Char.IsControl(e.KeyChar)) {
				e.Handled = false;
				errorProvider.SetError((Control) sender, "");
			} else if (Char.IsSeparator(e.KeyChar)) {
				e.Handled = false;
				errorProvider.SetError((Control) sender, "");
			} else {
				errorProvider.SetError((Control) sender, "Field is not valid alphabetic[a-zA-Z]*");
				e.Handled = true;
			}
		}

		/// <summary>
		/// Valida que el control solo tenga caracteres alfaumericos
		///<br>alphanumeric
		///<br>Validate control that get numbers or letters no especial characters.
		/// </summary>
		public static void alphanumeric(object sender, KeyPressEventArgs e) {
			// Digits, letters, control keys and separators pass, in that order of checks.
			if (Char.IsNumber(e.KeyChar)) {
				e.Handled = false;
				errorProvider.SetError((Control) sender, "");
			} else if (Char.IsLetter(e.KeyChar)) {
				e.Handled = false;
				errorProvider.SetError((Control) sender, "");
			} else if (Char.IsControl(e.KeyChar)) {
				e.Handled = false;
				errorProvider.SetError((Control) sender, "");
			} else if (Char.IsSeparator(e.KeyChar)) {
				e.Handled = false;
				errorProvider.SetError((Control) sender, "");
			} else {
				errorProvider.SetError((Control) sender, "Field is not valid alphanumeric[a-zA-Z0-9]*");
				e.Handled = true;
			}
		}

		/// <summary>
		/// Valida que el control solo tenga caracteres decimales
		///<br>decimal
		///<br>Validate control that get digits and a single decimal point.
		/// </summary>
		public static void _decimal(object sender, KeyPressEventArgs e) {
			if (Char.IsDigit(e.KeyChar)) {
				e.Handled = false;
				errorProvider.SetError((Control) sender, "");
			} else if (Char.IsControl(e.KeyChar)) {
				e.Handled = false;
				errorProvider.SetError((Control) sender, "");
			} else if (e.KeyChar == '.' && !((Control) sender).Text.Contains(".")) {
				e.Handled = false;
				errorProvider.SetError((Control) sender, "");
			} else {
				errorProvider.SetError((Control) sender, "Field is not valid decimal [0-9{1}]*");
				e.Handled = true;
			}
		}

		/// <summary>
		/// Valida que el control solo tenga caracteres numericos
		///<br>numeric
		///<br>Validate control that get numbers no especial characters.
		/// </summary>
		public static void numeric(object sender, KeyPressEventArgs e) {
			// This is the same as alphanumeric without letters, so spaces still pass.
			if ((Char.IsNumber(e.KeyChar))) {
				e.Handled = false;
				errorProvider.SetError((Control) sender, "");
			} else if ((Char.IsControl(e.KeyChar))) {
				e.Handled = false;
				errorProvider.SetError((Control) sender, "");
			} else if (Char.IsSeparator(e.KeyChar)) {
				e.Handled = false;
				errorProvider.SetError((Control) sender, "");
			} else {
				errorProvider.SetError((Control) sender, "Field is not valid numeric [0-9]*");
				e.Handled = true;
			}
		}

		/// <summary>
		/// This handler only sets or clears the message. e.Cancel is left untouched, so focus can
		/// still leave a control that holds invalid text.
		/// </summary>
		public static void email(object sender, CancelEventArgs e) {
			if (validateEmail(((Control) sender).Text)) {
				errorProvider.SetError((Control) sender, "");
			} else {
				errorProvider.SetError((Control) sender, "Field is not valid mail");
			}
		}

		private static bool validateEmail(string email) {
			string patron = @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$";
			if (Regex.IsMatch(email, patron)) {
				return true;
			} else {
				return false;
			}
		}


		public static void url(object sender, EventArgs e) {
			if (!Regex.IsMatch(((Control) sender).Text,
					"^(http|http(s)?://)?([\\w-]+\\.)+(com|in|org)(/[\\w./?%&=-]*)?$")) {
				errorProvider.SetError((Control) sender, "Field is not valid url");
			} else {
				errorProvider.SetError((Control) sender, "");
			}
		}


		public static bool isAlphabetic(string value) {
			// This pattern finds any character outside a-zA-Z. An empty string contains none, so
			// "" counts as alphabetic, and the same holds in isAlphaNumeric.
			Regex rgx = new Regex("[^a-zA-Z]");
			return (!rgx.IsMatch(value));
		}

		public static bool isAlphaNumeric(string value) {
			Regex rgx = new Regex("[^a-zA-Z0-9]");
			return (!rgx.IsMatch(value));
		}

		public static bool isNumeric(string strNumber) {
			//Declara una expresion recular
			Regex objNotWholePattern = new Regex("[^0-9-]");
			//Declara una expresion recular
			Regex objNaturalPattern = new Regex("^-[0-9]+$|^[0-9]+$");

			// Both tests must hold. "-12" passes. "1-2" fails the anchored pattern, and "" fails
			// because at least one digit is required.
			return !objNotWholePattern.IsMatch(strNumber) && objNaturalPattern.IsMatch(strNumber);
		}

		/// <summary>
		/// Take "-1.5": it has no foreign characters, one point and one minus, and the real pattern
		/// reads "-", then "1", ".", "5", so it passes. ".5" passes too. "1." fails because the
		/// real pattern needs a digit at the end.
		/// </summary>
		public static bool isDecimal(string strNumber) {
			Regex objNotNumberPattern = new Regex("[^0-9.-]");
			// Rejects any value holding two points.
			Regex objTwoDotPattern = new Regex("[0-9]*[.][0-9]*[.][0-9]*");
			// Any second minus sign rejects the value, as with "1-2-3".
			Regex objTwoMinusPattern = new Regex("[0-9]*[-][0-9]*[-][0-9]*");
			string strValidRealPattern = "^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$";
			string strValidIntegerPattern = "^([-]|[0-9])[0-9]*$";
			Regex objNumberPattern = new Regex("(" + strValidRealPattern + ")|(" + strValidIntegerPattern + ")");
			return !objNotNumberPattern.IsMatch(strNumber) && !objTwoDotPattern.IsMatch(strNumber)
				   && !objTwoMinusPattern.IsMatch(strNumber)
				   && objNumberPattern.IsMatch(strNumber);
		}

		public static bool isEmail(string email) {
			string patron = @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$";
			if (Regex.IsMatch(email, patron)) {
				return true;
			} else {
				return false;
			}
		}

		public static bool isUrl(string url) {
			string patron = @"^(http|ftp|file|https|www)://([\w+?\.\w+])+([a-zA-Z0-9\~\!\@\#\$\%\^\&\*\(\)_\-\=\+\\\/\?\.\:\;\'\,]*)?$";
			if (Regex.IsMatch(url, patron)) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// For example, "abc" with "3" returns true and "abcd" with "3" returns false. If param is
		/// not an integer, or text is null, the result is false.
		/// </summary>
		public static bool isMaxLength(string text, string param) {
			try {
				if (text.Length > int.Parse(param)) {
					return false;
				} else {
					return true;
				}
			} catch (Exception) {
				return false;
			}
		}

		public static bool isMinLength(string text, string param) {
			try {
				if (text.Length < int.Parse(param)) {
					return false;
				} else {
					return true;
				}
			} catch (Exception) {
				return false;
			}
		}

		public static bool isLessThan(string text, string param) {
			try {
				// The comparison is strict, and only whole numbers parse, so "1.5" or "" in either
				// argument gives false.
				if (long.Parse(text) < long.Parse(param)) {
					return true;
				} else {
					return false;
				}
			} catch (Exception) {
				return false;
			}
		}

		public static bool isGreaterThan(string text, string param) {
			try {
				if (long.Parse(text) > long.Parse(param)) {
					return true;
				} else {
					return false;
				}
			} catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// If either value fails to parse, the result is false rather than an exception.
		/// </summary>
		public static bool isMaximun(string text, string param) {
			try {
				// A value equal to the maximum passes; both may have decimals (invariant culture).
				if (double.Parse(text, System.Globalization.CultureInfo.InvariantCulture) <= double.Parse(param, System.Globalization.CultureInfo.InvariantCulture)) {
					return true;
				} else {
					return false;
				}
			} catch (Exception) {
				return false;
			}
		}

		public static bool isMinimun(string text, string param) {
			try {
				// A value equal to the minimum passes.
				if (double.Parse(text, System.Globalization.CultureInfo.InvariantCulture) >= double.Parse(param, System.Globalization.CultureInfo.InvariantCulture)) {
					return true;
				} else {
					return false;
				}
			} catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// The pattern is not anchored here, so it can match anywhere in the value. For example,
		/// "abc" with pattern "b" returns true.
		/// </summary>
		public static bool isRegExp(string value, string regexp) {
			try {
				Regex rgx = new Regex(regexp);
				// Returns true when the value matches the pattern; an invalid pattern gives false.
				return (rgx.IsMatch(value));
			} catch (Exception) {
				return false;
			}
		}

	}

}
