// Stand-in for the platform's explorer interfaces, attributes and small helpers that plug-ins use.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LORNEVEX.Shared.Interfaces.UI
{
    /// <summary>The explorer's image list: Add gives the icon's index.</summary>
    public interface IVIZNETImageCollection
    {
        int Add(Icon icon);
    }

    public interface IExplorerTreeExtendedInformation
    {
        TreeNode GetTopLevelTreeNode(string server, string dataSourceName, string separator);
    }

    public interface INeedExtendedExplorerTreeInformation
    {
        void SetExplorerTreeExtendedInformation(IExplorerTreeExtendedInformation extendedInfo);
    }
}

namespace LORNEVEX.Shared.Patterns
{
    public interface ISingleton { }
}

namespace LORNEVEX.Shared.Attributes
{
    /// <summary>Marks an explorer plug-in and the data-source type name it manages.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ClientDataSourceAttribute : Attribute
    {
        public ClientDataSourceAttribute(string name, bool visible, string category)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace LORNEVEX.Shared.Utils
{
    public static class Validation
    {
        /// <summary>A valid name: not blank, and no '.', which separates the parts of a data element name.</summary>
        public static bool Text(string text)
        {
            return !string.IsNullOrWhiteSpace(text) && !text.Contains(".");
        }
    }
}

namespace LORNEVEX.UI.Controls.Menu
{
    public class LORNEVEXMenu : ContextMenuStrip { }

    public class LORNEVEXMenuItem : ToolStripMenuItem
    {
        public LORNEVEXMenuItem(string text, EventHandler onClick) : base(text, null, onClick) { }
    }
}

namespace LORNEVEX.UI.Runtime.Controls
{
    /// <summary>A small "please wait" window shown while a call runs.</summary>
    public class ProgressForm : Form
    {
        public ProgressForm()
        {
            Text = "Please wait";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            Size = new Size(260, 90);
            Controls.Add(new Label { Text = "Working...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }

        /// <summary>
        /// Close closes it, as on Windows. Mono ignores WM_CLOSE while another form is modal and
        /// active (the wizard that showed this one), which left it on screen.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == 0x0010 && !IsDisposed) Dispose();
        }
    }
}
