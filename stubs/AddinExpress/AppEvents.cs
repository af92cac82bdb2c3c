// Stands in for the host-event components of Add-in Express (AddinExpress.MSO): once the module is
// connected, each one listens to the events of its host application (the stand-ins in stubs/Office)
// and raises them to the add-in in Add-in Express's form.
using System;
using System.ComponentModel;
using Access = Microsoft.Office.Interop.Access;
using MSProject = Microsoft.Office.Interop.MSProject;
using Outlook = Microsoft.Office.Interop.Outlook;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Visio = Microsoft.Office.Interop.Visio;
using Word = Microsoft.Office.Interop.Word;

namespace AddinExpress.MSO
{
    public class ADXWordAppEvents : Component, IHostPart
    {
        public ADXWordAppEvents(IContainer container)
        {
            container.Add(this);
        }

        public event ADXHostBeforeAction_EventHandler DocumentBeforeClose;
        public event EventHandler DocumentChange;
        public event ADXHostWindow_EventHandler WindowActivate;

        void IHostPart.Connect(ADXAddinModule module)
        {
            if (!(module.HostApplication is Word._Application word))
                return;
            // In this stub the event args carry no document, and a Cancel set by a handler is
            // dropped, so Word always closes the document. Add-in Express passes the document and
            // hands Cancel back to Word.
            word.DocumentBeforeClose += doc => ADXAddinModule.Raise("DocumentBeforeClose", () => DocumentBeforeClose?.Invoke(this, new ADXHostBeforeActionEventArgs()));
            word.DocumentChange += () => ADXAddinModule.Raise("DocumentChange", () => DocumentChange?.Invoke(this, EventArgs.Empty));
            // The window argument is always null in this stub, while Word and Add-in Express pass
            // the window that was activated.
            word.WindowActivate += doc => ADXAddinModule.Raise("WindowActivate", () => WindowActivate?.Invoke(this, doc, null));
        }
    }

    public class ADXPowerPointAppEvents : Component, IHostPart
    {
        public ADXPowerPointAppEvents(IContainer container)
        {
            container.Add(this);
        }

        public event ADXHostWindow_EventHandler WindowActivate;
        public event ADXHostActiveObject_EventHandler PresentationClose;

        void IHostPart.Connect(ADXAddinModule module)
        {
            if (!(module.HostApplication is PowerPoint._Application powerPoint))
                return;
            powerPoint.WindowActivate += (pres, window) => ADXAddinModule.Raise("WindowActivate", () => WindowActivate?.Invoke(this, pres, window));
            powerPoint.PresentationClose += pres => ADXAddinModule.Raise("PresentationClose", () => PresentationClose?.Invoke(this, pres));
        }
    }

    public class ADXAccessAppEvents : Component, IHostPart
    {
        public ADXAccessAppEvents(IContainer container)
        {
            container.Add(this);
        }

        public event EventHandler OpenDatabase;
        public event EventHandler CloseDatabase;

        void IHostPart.Connect(ADXAddinModule module)
        {
            if (!(module.HostApplication is Access._Application access))
                return;
            access.OpenDatabase += () => ADXAddinModule.Raise("OpenDatabase", () => OpenDatabase?.Invoke(this, EventArgs.Empty));
            access.CloseDatabase += () => ADXAddinModule.Raise("CloseDatabase", () => CloseDatabase?.Invoke(this, EventArgs.Empty));
        }
    }

    public class ADXProjectAppEvents : Component, IHostPart
    {
        public ADXProjectAppEvents(IContainer container)
        {
            container.Add(this);
        }

        public event ADXHostBeforeAction_EventHandler ProjectBeforeClose;
        public event ADXHostActiveObject_EventHandler WindowActivate;

        void IHostPart.Connect(ADXAddinModule module)
        {
            if (!(module.HostApplication is MSProject._MSProject project))
                return;
            project.ProjectBeforeClose += p => ADXAddinModule.Raise("ProjectBeforeClose", () => ProjectBeforeClose?.Invoke(this, new ADXHostBeforeActionEventArgs()));
            project.WindowActivate += p => ADXAddinModule.Raise("WindowActivate", () => WindowActivate?.Invoke(this, p));
        }
    }

    public class ADXVisioAppEvents : Component, IHostPart
    {
        public ADXVisioAppEvents(IContainer container)
        {
            container.Add(this);
        }

        public event ADXHostActiveObject_EventHandler WindowOpened;
        public event ADXHostActiveObject_EventHandler WindowActivated;
        public event ADXHostActiveObject_EventHandler BeforeDocumentClose;

        void IHostPart.Connect(ADXAddinModule module)
        {
            if (!(module.HostApplication is Visio.Application visio))
                return;
            visio.WindowOpened += doc => ADXAddinModule.Raise("WindowOpened", () => WindowOpened?.Invoke(this, doc));
            visio.WindowActivated += doc => ADXAddinModule.Raise("WindowActivated", () => WindowActivated?.Invoke(this, doc));
            visio.BeforeDocumentClose += doc => ADXAddinModule.Raise("BeforeDocumentClose", () => BeforeDocumentClose?.Invoke(this, doc));
        }
    }

    public class ADXOutlookAppEvents : Component, IHostPart
    {
        public ADXOutlookAppEvents(IContainer container)
        {
            container.Add(this);
        }

        public event ADXOlItemSend_EventHandler ItemSend;
        public event ADXOlInspector_EventHandler InspectorActivate;
        public event ADXOlInspector_EventHandler InspectorAddCommandBars;

        void IHostPart.Connect(ADXAddinModule module)
        {
            if (!(module.HostApplication is Outlook._Application outlook))
                return;
            outlook.ItemSend += (object item, ref bool cancel) =>
            {
                ADXOlItemSendEventArgs e = new ADXOlItemSendEventArgs(item);
                ADXAddinModule.Raise("ItemSend", () => ItemSend?.Invoke(this, e));
                cancel = e.Cancel;
            };
            // Both events fire once, in this order, when an inspector is created. In Add-in
            // Express, InspectorActivate follows each activation of an inspector window.
            outlook.NewInspector += inspector =>
            {
                ADXAddinModule.Raise("InspectorAddCommandBars", () => InspectorAddCommandBars?.Invoke(this, inspector, ""));
                ADXAddinModule.Raise("InspectorActivate", () => InspectorActivate?.Invoke(this, inspector, ""));
            };
        }
    }
}
