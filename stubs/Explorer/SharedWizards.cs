// Stand-ins for the platform's data element browser and format string editor.
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LORNEVEX.Server;
using LORNEVEX.UI.Runtime.Wizards;

namespace LORNEVEX.UI.Runtime
{
    /// <summary>Lists the server's data elements, less those whose name holds a filtered word.</summary>
    public class DESelectionWizard : BaseWizard
    {
        private readonly ListBox _names = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public DESelectionWizard(ArrayList removeFilter, bool multiSelect)
        {
            _names.SelectionMode = multiSelect ? SelectionMode.MultiExtended : SelectionMode.One;
            _names.Items.AddRange(StandInServer.Instance.DataElementNames
                .Where(n => !removeFilter.Cast<string>().Any(f => n.Contains(f))).OrderBy(n => n).ToArray());
            WizardPane pane = new WizardPane { Text = "Data elements" };
            pane.AddUserControlToPane(_names);
            WizardView.PaneNodes.Add(pane);
            WizardView.SplitterLeft = 1;
            Previous.Visible = Next.Visible = false;
            _names.DoubleClick += (s, e) => WizardFinish_Click(s, e);
        }

        public Size StartupSize { get; } = new Size(420, 480);

        public ArrayList DENames
        {
            get { return new ArrayList(_names.SelectedItems); }
            set
            {
                foreach (object name in value)
                {
                    int index = _names.Items.IndexOf(name);
                    if (index >= 0) _names.SetSelected(index, true);
                }
            }
        }
    }

    /// <summary>Edits a .NET format string, with a preview on a sample value.</summary>
    public class FormatStringEditorWizard : BaseWizard
    {
        private readonly TextBox _format = new TextBox { Dock = DockStyle.Top };
        private readonly Label _preview = new Label { Dock = DockStyle.Top, Height = 40 };

        public FormatStringEditorWizard()
        {
            Panel panel = new Panel();
            panel.Controls.Add(_preview);
            panel.Controls.Add(_format);
            panel.Controls.Add(new Label { Text = "Format (for example 0.00, N2, yyyy-MM-dd):", Dock = DockStyle.Top });
            WizardPane pane = new WizardPane { Text = "Format" };
            pane.AddUserControlToPane(panel);
            WizardView.PaneNodes.Add(pane);
            WizardView.SplitterLeft = 1;
            Previous.Visible = Next.Visible = false;
            _format.TextChanged += (s, e) => _preview.Text = Preview();
        }

        public string FormatString
        {
            get { return _format.Text; }
            set { _format.Text = value ?? ""; }
        }

        private string Preview()
        {
            try
            {
                return "1234.5678 shows as " + string.Format("{0:" + _format.Text + "}", 1234.5678);
            }
            catch (FormatException)
            {
                return "Not a valid format";
            }
        }
    }
}
