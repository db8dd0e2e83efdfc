// Stand-in for the platform's wizard framework: a dialog with a tree of panes on the left, the
// selected pane on the right, and Cancel, Previous, Next and Finish buttons.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LORNEVEX.UI.Runtime.Controls.PropertyTree;

namespace LORNEVEX.UI.Runtime.Controls.PropertyTree
{
    public class PaneSelectionEventArgs : EventArgs
    {
        public PaneSelectionEventArgs(PaneNode node)
        {
            Node = node;
        }

        public PaneNode Node { get; }
    }

    public class PaneNode
    {
        public PaneNode(Wizards.WizardPane pane)
        {
            PropertyPane = pane;
        }

        public Wizards.WizardPane PropertyPane { get; }
    }

    /// <summary>The panes of a wizard: a list on the left, the selected pane filling the rest.</summary>
    public class PropertyTree : SplitContainer
    {
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public PropertyTree()
        {
            Panel1.Controls.Add(_list);
            FixedPanel = FixedPanel.Panel1;
            SplitterDistance = 120;
            PaneNodes = new PaneNodeCollection(this);
            _list.SelectedIndexChanged += (s, e) => Select(_list.SelectedIndex);
        }

        public PaneNodeCollection PaneNodes { get; }

        public PaneNode SelectedPaneNode { get; private set; }

        public int SplitterLeft
        {
            get { return SplitterDistance; }
            set { Panel1Collapsed = value <= 1; if (value > 1) SplitterDistance = value; }
        }

        internal event EventHandler<PaneSelectionEventArgs> PaneActivating, PaneActivated;

        internal void Select(int index)
        {
            if (index < 0 || index >= PaneNodes.Count || PaneNodes[index] == SelectedPaneNode) return;
            PaneActivating?.Invoke(this, new PaneSelectionEventArgs(PaneNodes[index]));
            Panel2.Controls.Clear();
            SelectedPaneNode = PaneNodes[index];
            Panel2.Controls.Add(SelectedPaneNode.PropertyPane);
            _list.SelectedIndex = index;
            PaneActivated?.Invoke(this, new PaneSelectionEventArgs(SelectedPaneNode));
        }

        public class PaneNodeCollection : List<PaneNode>
        {
            private readonly PropertyTree _tree;

            internal PaneNodeCollection(PropertyTree tree)
            {
                _tree = tree;
            }

            public void Add(Wizards.WizardPane pane)
            {
                Add(new PaneNode(pane));
                _tree._list.Items.Add(pane.Text);
            }
        }
    }
}

namespace LORNEVEX.UI.Runtime.Wizards
{
    public class WizardPane : Panel
    {
        public WizardPane()
        {
            Dock = DockStyle.Fill;
            AutoScroll = true;
        }

        /// <summary>The size the pane's control was designed at.</summary>
        internal Size ContentSize { get; private set; }

        public void AddUserControlToPane(Control control)
        {
            ContentSize = control.Size;
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
        }
    }

    public class BaseWizard : Form
    {
        public BaseWizard()
        {
            WizardView = new PropertyTree { Dock = DockStyle.Fill };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Cancel = new Button { Text = "Cancel" };
            Previous = new Button { Text = "< Previous" };
            Next = new Button { Text = "Next >" };
            Finished = new Button { Text = "Finish" };
            NavigationButtons = new[] { Cancel, Previous, Next, Finished };
            buttons.Controls.AddRange(new Control[] { Cancel, Finished, Next, Previous });
            Controls.Add(WizardView);
            Controls.Add(buttons);
            Cancel.Click += (s, e) => DialogResult = DialogResult.Cancel;
            Previous.Click += (s, e) => WizardPrevious_Click(s, e);
            Next.Click += (s, e) => WizardNext_Click(s, e);
            Finished.Click += (s, e) => WizardFinish_Click(s, e);
            WizardView.PaneActivating += (s, e) => PaneActivating(WizardView, e);
            WizardView.PaneActivated += (s, e) => PaneActivated(WizardView, e);
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(520, 480);
        }

        public PropertyTree WizardView { get; }

        /// <summary>Cancel, Previous, Next and Finish, in that order.</summary>
        public Button[] NavigationButtons { get; }

        public Button Cancel { get; }

        public Button Previous { get; }

        public Button Next { get; }

        public Button Finished { get; }

        /// <summary>Grows to show the largest pane at its designed size, then shows the first pane.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            int left = WizardView.Panel1Collapsed ? 0 : WizardView.SplitterDistance + WizardView.SplitterWidth;
            foreach (PaneNode node in WizardView.PaneNodes)
            {
                Size content = node.PropertyPane.ContentSize;
                ClientSize = new Size(Math.Max(ClientSize.Width, left + content.Width + 8), Math.Max(ClientSize.Height, content.Height + 44));
            }
            WizardView.Select(0);
        }

        public virtual void PaneActivating(PropertyTree sender, PaneSelectionEventArgs psea) { }

        public virtual void PaneActivated(PropertyTree sender, PaneSelectionEventArgs psea) { }

        public virtual void WizardNext_Click(object sender, EventArgs e)
        {
            WizardView.Select(WizardView.PaneNodes.IndexOf(WizardView.SelectedPaneNode) + 1);
        }

        public virtual void WizardPrevious_Click(object sender, EventArgs e)
        {
            WizardView.Select(WizardView.PaneNodes.IndexOf(WizardView.SelectedPaneNode) - 1);
        }

        public virtual void WizardFinish_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
