using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using com.quasato.sdk4csharp;
using com.quasato.sdk4csharp.bean;
using com.quasato.sdk4csharp.impl;

namespace com.quasato.util {

    public class Util
    {
		public static string getFolderName(Folder folderNode) {
			try {
				// Takes the text after the last slash; with no slash LastIndexOf gives -1, so the
				// whole path is returned, and a trailing slash yields an empty name.
				return folderNode.path.Substring(folderNode.path.LastIndexOf("/") + 1);
			} catch (Exception e) {
				throw e;
			}
		}

		public static bool hasWritePermission(Folder fld) {
			try {
				// Write is granted only when every bit of Permission.WRITE is set, not just any
				// one of them.
				return (fld.permissions & Permission.WRITE) == Permission.WRITE;
			} catch (Exception e) {
				throw e;
			}
		}

		public static bool hasWritePermission(Record rec) {
			try {
				return (rec.permissions & Permission.WRITE) == Permission.WRITE;
			} catch (Exception e) {
				throw e;
			}
		}

		public static bool hasWritePermission(Document doc) {
			try {
				return (doc.permissions & Permission.WRITE) == Permission.WRITE;
			} catch (Exception e) {
				throw e;
			}
		}

		/// <summary>
		/// Any failure in connecting, logging in or reading the version is reported as false rather
		/// than thrown.
		/// </summary>
		public static bool testConfiguration(string host, string user, string password) {
			try {
				NORMETORWebservices ws = NORMETORWebservicesFactory.newInstance(host);
				ws.login(user, password);
				try {
					AppVersion av = ws.repository.getAppVersion();
				} finally {
					// Logout runs once the login succeeded, also when reading the version fails.
					ws.logout();
				}
				return true;
			} catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// Does not log in or out; the given instance must already be logged in.
		/// </summary>
		public static bool testConfiguration(NORMETORWebservices webservice) {
			try {
				AppVersion av = webservice.repository.getAppVersion();
				return true;
			} catch (Exception) {
				return false;
			}
		}

		public static string getRecordName(Record recordNode) {
			try {
				return recordNode.path.Substring(recordNode.path.LastIndexOf("/") + 1);
			} catch (Exception e) {
				throw e;
			}
		}

		/// <summary>
		/// The path cut to at most maxLength characters, as PathUtils.shortenPath does.
		/// </summary>
		public static string shortenPath(string path, int maxLength) {
			return PathUtils.shortenPath(path, maxLength);
		}

		/// <summary>
		/// VisibleChanged handler of the forms that end a ShowDialog with Hide. Mono gives back
		/// the Enabled state of the forms ShowDialog disabled only when the dialog closes, so a
		/// hidden dialog would leave its owner disabled; this gives it back when the dialog is
		/// hidden, as .NET does. Without mono's list (on .NET) it does nothing.
		/// </summary>
		public static void enableFormsDisabledByDialog(object sender, EventArgs e) {
			Form dialog = (Form)sender;
			FieldInfo field = typeof(Form).GetField("disabled_by_showdialog", BindingFlags.Instance | BindingFlags.NonPublic);
			if (!dialog.Visible && dialog.Modal && field != null) {
				ArrayList disabled = (ArrayList)field.GetValue(dialog);
				foreach (Form form in disabled) {
					form.Enabled = true;
				}
				disabled.Clear();
			}
		}

	}

}
