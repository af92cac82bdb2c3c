// Stands in for the Outlook forms of Add-in Express (AddinExpress.OL): a form class the add-in names
// is built once the module has started and shown beside Outlook's explorer (here as a window of its
// own).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace AddinExpress.OL
{
    public enum ADXOlCachingStrategy
    {
    }

    public enum ADXOlExplorerItemTypes
    {
    }

    public enum ADXOlExplorerLayout
    {
    }

    /// <summary>The base class of a form shown in an Outlook window.</summary>
    public class ADXOlForm : Form
    {
    }

    public class ADXOlFormsManager : Component
    {
        public ADXOlFormsManager(IContainer container)
        {
            container.Add(this);
        }

        public List<ADXOlFormsCollectionItem> Items { get; } = new List<ADXOlFormsCollectionItem>();

        /// <summary>Names the module whose forms these are; the items learn it when the module connects.</summary>
        public void SetOwner(ADXAddinModule owner)
        {
        }
    }

    /// <summary>One form class and the instances built from it.</summary>
    public class ADXOlFormsCollectionItem : Component, IHostPart
    {
        private readonly List<ADXOlForm> instances = new List<ADXOlForm>();
        private ADXAddinModule module;

        public ADXOlFormsCollectionItem(IContainer container)
        {
            container.Add(this);
        }

        public bool AlwaysShowHeader { get; set; }

        public ADXOlCachingStrategy Cached { get; set; }

        public ADXOlExplorerItemTypes ExplorerItemTypes { get; set; }

        public ADXOlExplorerLayout ExplorerLayout { get; set; }

        public string FormClassName { get; set; }

        /// <summary>The form shown in the explorer; built on first use.</summary>
        public ADXOlForm FormInstances(int index)
        {
            if (instances.Count == 0)
                instances.Add((ADXOlForm)Activator.CreateInstance(module.GetType().Assembly.GetType(FormClassName, true)));
            return instances[index];
        }

        void IHostPart.Connect(ADXAddinModule module)
        {
            this.module = module;
        }
    }
}
