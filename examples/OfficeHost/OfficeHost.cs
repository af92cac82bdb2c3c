// The host's part for the Office add-ins, played with the stand-ins in stubs/Office and
// stubs/AddinExpress: loads an add-in assembly, connects its module to the stand-in application of
// the host it supports (AddinInitialize, AddinStartupComplete), opens a file there, and shows the
// add-in's command-bar and ribbon buttons so that a person can press them.
//   OfficeHost <add-in assembly> [file to open] [--click <caption>]...
// --click presses the buttons in order, then exits. Like Add-in Express, it runs the add-in with the
// add-in's folder as the application base, where the add-in looks for its files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.MSO;
using Access = Microsoft.Office.Interop.Access;
using MSProject = Microsoft.Office.Interop.MSProject;
using Outlook = Microsoft.Office.Interop.Outlook;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Visio = Microsoft.Office.Interop.Visio;
using Word = Microsoft.Office.Interop.Word;

namespace OfficeHost
{
    /// <summary>An add-in loaded into the stand-in application of its host.</summary>
    public class Host
    {
        public ADXAddinModule Module { get; private set; }

        /// <summary>The stand-in application (Word.Application, PowerPoint.Application, ...).</summary>
        public object Application { get; private set; }

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: OfficeHost <add-in assembly> [file to open] [--click <caption>]...");
                return 2;
            }
            string addinFolder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            if (Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd(Path.DirectorySeparatorChar) != addinFolder)
                return AppDomain.CreateDomain(Path.GetFileName(args[0]), null, new AppDomainSetup { ApplicationBase = addinFolder + Path.DirectorySeparatorChar })
                    .ExecuteAssembly(typeof(Host).Assembly.Location, args);

            string file = null;
            List<string> clicks = new List<string>();
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--click" && i + 1 < args.Length)
                    clicks.Add(args[++i]);
                else
                    file = args[i];
            }
            Host host = Start(args[0], file);
            if (clicks.Count == 0)
            {
                System.Windows.Forms.Application.Run(host.Window());
                return 0;
            }
            try
            {
                clicks.ForEach(host.Click);
                return 0;
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        /// <summary>Loads the add-in's module, hands it the stand-in application of its host, raises
        /// AddinInitialize and AddinStartupComplete (and Word's DocumentChange), then opens the file
        /// (if any) in the host.</summary>
        public static Host Start(string assemblyPath, string file)
        {
            // The add-ins take their folder as the parent of the application base, which Windows
            // ends with a separator; mono keeps a base given without one (as test runners give it).
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(AppDomain.CurrentDomain);
            if (setup != null && !setup.ApplicationBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                setup.ApplicationBase += Path.DirectorySeparatorChar;
            Type type = Assembly.LoadFrom(Path.GetFullPath(assemblyPath)).GetTypes().First(t => t.IsSubclassOf(typeof(ADXAddinModule)));
            Host host = new Host { Module = (ADXAddinModule)Activator.CreateInstance(type) };
            host.Application = NewApplication(host.Module.SupportedApps);
            host.Module.OnConnection(host.Application, host.Module.SupportedApps);
            host.Module.OnStartupComplete();
            // Word raises DocumentChange once it has started, before a file is opened in it.
            (host.Application as Word._Application)?.Activate(null);
            if (file != null)
                host.Open(Path.GetFullPath(file));
            return host;
        }

        private static object NewApplication(ADXOfficeHostApp app)
        {
            switch (app)
            {
                case ADXOfficeHostApp.ohaWord: return new Word.Application();
                case ADXOfficeHostApp.ohaPowerPoint: return new PowerPoint.Application();
                case ADXOfficeHostApp.ohaAccess: return new Access.Application();
                case ADXOfficeHostApp.ohaProject: return new MSProject.Application();
                case ADXOfficeHostApp.ohaVisio: return new Visio.Application();
                case ADXOfficeHostApp.ohaOutlook: return new Outlook.Application();
                default: throw new NotSupportedException("No stand-in for " + app);
            }
        }

        /// <summary>Opens the file in the host as a user would. Outlook reads the mail file, selects
        /// it in its explorer and shows it in an inspector.</summary>
        public void Open(string file)
        {
            switch (Application)
            {
                case Word._Application word:
                    object name = file, missing = Missing.Value;
                    word.Documents.Open(ref name, ref missing, ref missing, ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
                    break;
                case PowerPoint._Application powerPoint:
                    powerPoint.Presentations.Open(file);
                    break;
                case Access._Application access:
                    access.OpenCurrentDatabase(file);
                    break;
                case MSProject._MSProject project:
                    project.FileOpenEx(file);
                    break;
                case Visio.IVApplication visio:
                    visio.Documents.Open(file);
                    break;
                case Outlook._Application outlook:
                    Outlook.MailItem mail = (Outlook.MailItem)outlook.Session.OpenSharedItem(file);
                    outlook.ActiveExplorer().AddToSelection(mail);
                    mail.Display();
                    break;
            }
        }

        /// <summary>Presses the first button with this caption that the user can reach.</summary>
        public void Click(string caption)
        {
            ADXComponent button = Buttons().Where(b => b.shown && b.button.Enabled && b.button.Caption == caption).Select(b => b.button).FirstOrDefault()
                ?? throw new ArgumentException("No button to press: \"" + caption + "\". Buttons: " + string.Join(", ", Buttons().Where(b => b.shown && b.button.Enabled).Select(b => "\"" + b.button.Caption + "\"")));
            Press(button);
        }

        private static void Press(ADXComponent button)
        {
            (button as ADXCommandBarButton)?.PerformClick();
            (button as ADXRibbonButton)?.PerformClick();
        }

        /// <summary>The add-in's buttons, ribbons first, each with its bar or tab and whether it is
        /// shown (it and every control it sits in are visible).</summary>
        private IEnumerable<(ADXComponent bar, ADXComponent button, bool shown)> Buttons()
        {
            List<ADXComponent> all = Module.GetContainer().Components.OfType<ADXComponent>().ToList();
            HashSet<ADXComponent> children = new HashSet<ADXComponent>(all.SelectMany(c => c.Controls));
            foreach (ADXComponent bar in all.Where(c => !children.Contains(c)).OrderBy(c => c is ADXCommandBar))
                foreach ((ADXComponent button, bool shown) in Walk(bar, true))
                    yield return (bar, button, shown);
        }

        private static IEnumerable<(ADXComponent, bool)> Walk(ADXComponent control, bool shown)
        {
            shown &= control.Visible;
            if (control is ADXCommandBarButton || control is ADXRibbonButton)
                yield return (control, shown);
            foreach (ADXComponent child in control.Controls)
                foreach ((ADXComponent, bool) button in Walk(child, shown))
                    yield return button;
        }

        /// <summary>One window with a row of buttons per bar or tab, following the add-in's captions
        /// and states.</summary>
        public Form Window()
        {
            Form form = new Form { Text = "OfficeHost - " + Module.AddinName, Width = 900, Height = 320 };
            FlowLayoutPanel rows = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            form.Controls.Add(rows);
            Dictionary<ADXComponent, Control> shown = new Dictionary<ADXComponent, Control>();
            Action update = () =>
            {
                foreach ((ADXComponent bar, ADXComponent button, bool visible) in Buttons())
                {
                    shown[bar].Text = (bar.Caption ?? (bar as ADXCommandBar)?.CommandBarName) + ":";
                    shown[bar].Visible = bar.Visible;
                    shown[button].Text = button.Caption;
                    shown[button].Enabled = button.Enabled;
                    shown[button].Visible = visible;
                }
            };
            FlowLayoutPanel row = null;
            foreach ((ADXComponent bar, ADXComponent button, bool _) in Buttons())
            {
                if (!shown.ContainsKey(bar))
                {
                    row = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
                    rows.Controls.Add(row);
                    row.Controls.Add(shown[bar] = new Label { AutoSize = true, Padding = new Padding(0, 8, 0, 0) });
                }
                Button b = new Button { AutoSize = true };
                b.Click += (s, e) =>
                {
                    Press(button);
                    update();
                };
                row.Controls.Add(shown[button] = b);
            }
            update();
            Timer timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) => update();
            timer.Start();
            return form;
        }
    }
}
