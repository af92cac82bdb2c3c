// Stands in for Add-in Express (AddinExpress.MSO): the add-in module base class, its delegates and
// enums. Office loads an add-in and calls its OnConnection and OnStartupComplete; here the host
// (examples/OfficeHost) calls them. The module then holds the host application, connects its
// command bars and host-event components to it, and raises AddinInitialize and AddinStartupComplete.
// Like Add-in Express, it catches and reports what the add-in's handlers throw, so that one failing
// handler does not bring the host down.
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using AddinExpress.OL;

namespace AddinExpress.MSO
{
    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);

    public delegate void ADXClick_EventHandler(object sender);

    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

    public delegate void ADXHostBeforeAction_EventHandler(object sender, ADXHostBeforeActionEventArgs e);

    public delegate void ADXHostWindow_EventHandler(object sender, object hostObj, object window);

    public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);

    public delegate void ADXOlItemSend_EventHandler(object sender, ADXOlItemSendEventArgs e);

    public delegate void ADXOlInspector_EventHandler(object sender, object inspector, string folderName);

    public delegate void ADXSendMessage_EventHandler(object sender, ADXSendMessageEventArgs e);

    [Flags]
    public enum ADXOfficeHostApp
    {
        ohaExcel = 1,
        ohaWord = 2,
        ohaOutlook = 4,
        ohaPowerPoint = 8,
        ohaAccess = 16,
        ohaProject = 32,
        ohaVisio = 256,
        ohaInfoPath = 1024
    }

    /// <summary>The ribbon control that was clicked; the stand-in passes none.</summary>
    public interface IRibbonControl
    {
    }

    public class ADXHostBeforeActionEventArgs : EventArgs
    {
    }

    public class ADXOlItemSendEventArgs : EventArgs
    {
        internal ADXOlItemSendEventArgs(object item)
        {
            Item = item;
        }

        /// <summary>The item being sent.</summary>
        public object Item { get; }

        /// <summary>Set to true to stop the send.</summary>
        public bool Cancel { get; set; }
    }

    public class ADXSendMessageEventArgs : EventArgs
    {
        internal ADXSendMessageEventArgs(int message, IntPtr wParam, IntPtr lParam)
        {
            Message = message;
            WParam = wParam;
            LParam = lParam;
        }

        public int Message { get; }

        public IntPtr WParam { get; }

        public IntPtr LParam { get; }
    }

    /// <summary>A component that Add-in Express connects to the host application.</summary>
    internal interface IHostPart
    {
        void Connect(ADXAddinModule module);
    }

    /// <summary>The base class of an add-in module.</summary>
    public class ADXAddinModule : Component
    {
        private static ADXAddinModule currentInstance;
        private IContainer container;

        public ADXAddinModule()
        {
            currentInstance = this;
        }

        /// <summary>The module of the add-in that is loaded.</summary>
        public static ADXAddinModule CurrentInstance => currentInstance;

        public string AddinName { get; set; }

        public ADXOfficeHostApp SupportedApps { get; set; }

        /// <summary>The application object of the host that loaded the add-in.</summary>
        public object HostApplication { get; private set; }

        public ADXOfficeHostApp HostType { get; private set; }

        public object CommandBarsObj { get; set; }

        public event ADXEvents_EventHandler AddinInitialize;
        public event ADXEvents_EventHandler AddinStartupComplete;
        public event ADXSendMessage_EventHandler OnSendMessage;

        /// <summary>Registration writes the keys by which Office finds the add-in. OfficeHost loads
        /// the assembly itself, so there is nothing to write.</summary>
        public static void ADXRegister(Type t)
        {
        }

        public static void ADXUnregister(Type t)
        {
        }

        public virtual IContainer GetContainer()
        {
            return container ?? (container = new Container());
        }

        public virtual void UninstallControls()
        {
        }

        /// <summary>The stand-in hosts have no command bars of their own, so none is found.</summary>
        public object FindCommandBarObj(string name)
        {
            return null;
        }

        public string GetProgID()
        {
            return ((ProgIdAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ProgIdAttribute)))?.Value;
        }

        /// <summary>Hands the message back to the module through OnSendMessage.</summary>
        public void SendMessage(int msg, IntPtr wParam, IntPtr lParam)
        {
            Raise("OnSendMessage", () => OnSendMessage?.Invoke(this, new ADXSendMessageEventArgs(msg, wParam, lParam)));
        }

        /// <summary>The host's part when it loads the add-in: holds the host application, connects
        /// the command bars and host-event components, and raises AddinInitialize.</summary>
        public void OnConnection(object application, ADXOfficeHostApp hostType)
        {
            currentInstance = this;
            HostApplication = application;
            HostType = hostType;
            foreach (IComponent component in GetContainer().Components)
            {
                (component as IHostPart)?.Connect(this);
                if (component is ADXCommandBar bar)
                    bar.IsConnected = true;
            }
            Raise("AddinInitialize", () => AddinInitialize?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>The host's part once it has started: raises AddinStartupComplete, then shows
        /// the Outlook forms of the add-in.</summary>
        public void OnStartupComplete()
        {
            Raise("AddinStartupComplete", () => AddinStartupComplete?.Invoke(this, EventArgs.Empty));
            foreach (ADXOlFormsCollectionItem item in GetContainer().Components.OfType<ADXOlFormsCollectionItem>())
                Raise("ADXOlForm", () => item.FormInstances(0).Show());
        }

        /// <summary>Runs an add-in handler; what it throws is reported, not passed on.</summary>
        internal static void Raise(string name, Action handler)
        {
            try
            {
                handler();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Add-in Express: " + name + " failed: " + e);
            }
        }
    }
}
