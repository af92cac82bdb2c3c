// Stands in for the command-bar and ribbon components of Add-in Express (AddinExpress.MSO): the
// toolbars, context menus, ribbon tabs and groups an add-in declares, and their buttons. They hold
// what the add-in sets (caption, state, images, child controls); a button raises Click or OnClick
// when the host presses it (PerformClick).
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public enum ADXMsoButtonStyle
    {
        adxMsoButtonIconAndCaption = 3
    }

    [System.Flags]
    public enum ADXRibbons : long
    {
        adxRibbonWord = 1,
        msrPowerPointPresentation = 2,
        msrAccessDatabase = 4,
        rbProject = 8,
        adxrbVisioDrawing = 16
    }

    public enum ADXRibbonXBoxStyle
    {
        Horizontal,
        Vertical
    }

    public enum ADXRibbonXItemSize
    {
        Regular,
        Large
    }

    /// <summary>What the command-bar and ribbon components share: caption, state, images and child controls.</summary>
    public class ADXComponent : Component
    {
        public ADXComponent(IContainer container)
        {
            container.Add(this);
        }

        public string Caption { get; set; }

        public string Id { get; set; }

        public string ControlTag { get; set; }

        public bool Visible { get; set; } = true;

        public bool Enabled { get; set; } = true;

        public bool Temporary { get; set; }

        public int UpdateCounter { get; set; }

        public int Image { get; set; } = -1;

        public ImageList ImageList { get; set; }

        public Color ImageTransparentColor { get; set; }

        public ADXRibbons Ribbons { get; set; }

        public List<ADXComponent> Controls { get; } = new List<ADXComponent>();
    }

    /// <summary>A toolbar of the host.</summary>
    public class ADXCommandBar : ADXComponent
    {
        public ADXCommandBar(IContainer container) : base(container)
        {
        }

        public string CommandBarName { get; set; }

        public string CommandBarTag { get; set; }

        public ADXOfficeHostApp SupportedApps { get; set; }

        public bool UseForRibbon { get; set; }

        /// <summary>True once the module is connected to its host.</summary>
        public bool IsConnected { get; internal set; }
    }

    public class ADXContextMenu : ADXCommandBar
    {
        public ADXContextMenu(IContainer container) : base(container)
        {
        }

        public ADXOfficeHostApp SupportedApp { get; set; }
    }

    /// <summary>A toolbar of Outlook's inspector windows.</summary>
    public class ADXOlInspectorCommandBar : ADXCommandBar
    {
        public ADXOlInspectorCommandBar(IContainer container) : base(container)
        {
        }
    }

    public class ADXCommandBarPopup : ADXComponent
    {
        public ADXCommandBarPopup(IContainer container) : base(container)
        {
        }

        public int BeforeID { get; set; }
    }

    public class ADXCommandBarButton : ADXComponent
    {
        public ADXCommandBarButton(IContainer container) : base(container)
        {
        }

        public ADXMsoButtonStyle Style { get; set; }

        public event ADXClick_EventHandler Click;

        /// <summary>What the host does when the user presses the button.</summary>
        public void PerformClick()
        {
            ADXAddinModule.Raise(Caption, () => Click?.Invoke(this));
        }
    }

    public class ADXRibbonTab : ADXComponent
    {
        public ADXRibbonTab(IContainer container) : base(container)
        {
        }
    }

    public class ADXRibbonGroup : ADXComponent
    {
        public ADXRibbonGroup(IContainer container) : base(container)
        {
        }

        public bool CenterVertically { get; set; }
    }

    public class ADXRibbonButtonGroup : ADXComponent
    {
        public ADXRibbonButtonGroup(IContainer container) : base(container)
        {
        }
    }

    public class ADXRibbonBox : ADXComponent
    {
        public ADXRibbonBox(IContainer container) : base(container)
        {
        }

        public ADXRibbonXBoxStyle BoxStyle { get; set; }
    }

    public class ADXRibbonMenu : ADXComponent
    {
        public ADXRibbonMenu(IContainer container) : base(container)
        {
        }

        public ADXRibbonXItemSize ItemSize { get; set; }
    }

    public class ADXRibbonContextMenu : ADXComponent
    {
        public ADXRibbonContextMenu(IContainer container) : base(container)
        {
        }

        /// <summary>The host's context menus this one is added to.</summary>
        public StringCollection ContextMenuNames { get; } = new StringCollection();
    }

    public class ADXRibbonButton : ADXComponent
    {
        public ADXRibbonButton(IContainer container) : base(container)
        {
        }

        public event ADXRibbonOnAction_EventHandler OnClick;

        /// <summary>What the host does when the user presses the button.</summary>
        public void PerformClick()
        {
            ADXAddinModule.Raise(Caption, () => OnClick?.Invoke(this, null, false));
        }
    }
}
