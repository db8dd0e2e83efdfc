/*
 * A two-column table that stacks label and control pairs from the top. AddRow appends an
 * auto-sized row, and because the panel fills cells left to right, each label lands in the
 * auto-sized first column while its control goes into the second column, which takes the remaining
 * width.
 */
using System.Windows.Forms;

namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    /// <summary>
    /// Rows of a label and its control, the controls filling the width.
    /// </summary>
    internal class FormLayout : TableLayoutPanel
    {
        public FormLayout()
        {
            Dock = DockStyle.Top;
            AutoSize = true;
            ColumnCount = 2;
            ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
        }

        public T AddRow<T>(string label, T control) where T : Control
        {
            RowStyles.Add(new RowStyle(SizeType.AutoSize));
            Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(control);
            return control;
        }
    }
}
