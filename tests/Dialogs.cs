using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace NORMETOR.Tests
{
    /// <summary>
    /// Drives the forms under test as a user does: answers the modal dialogs they open, clicks
    /// tree nodes and reads their private fields.
    /// </summary>
    internal static class Dialogs
    {
        /// <summary>
        /// Runs the action while a timer hands each modal dialog it opens on this thread to answer
        /// (once, from the dialog's own message loop, so the answer may open dialogs in turn).
        /// Returns, per dialog, its title and labels joined by "|". A dialog whose answer throws is
        /// closed and the exception rethrown afterwards.
        /// </summary>
        internal static List<string> answering(Action action, Action<Form> answer)
        {
            List<string> dialogs = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            Exception failure = null;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.IsHandleCreated && !f.InvokeRequired && f.Modal && answered.Add(f)).ToList())
                {
                    dialogs.Add(string.Join("|", new[] { dialog.Text }.Concat(dialog.Controls.OfType<Label>().Select(l => l.Text))));
                    dialog.BeginInvoke((Action)(() =>
                    {
                        try
                        {
                            answer(dialog);
                        }
                        catch (Exception ex)
                        {
                            failure = failure ?? ex;
                            dialog.Close();
                        }
                    }));
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            if (failure != null)
            {
                throw new InvalidOperationException("answering a dialog failed", failure);
            }
            return dialogs;
        }

        internal static void clickFirstButton(Form dialog)
        {
            dialog.Controls.OfType<Button>().First().PerformClick();
        }

        /// <summary>A left click on a tree node: selects it and raises the form's NodeMouseClick handler.</summary>
        internal static void clickNode(Form form, TreeNode node)
        {
            node.TreeView.SelectedNode = node;
            try
            {
                form.GetType().GetMethod("tree_NodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { node.TreeView, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0) });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        internal static T get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
