// Stand-in for the DevExpress grid and lookup editor (not served): a small WinForms replacement
// with the members the Air configure control uses. GridControl shows its GridView's rows in a
// DataGridView; a column's cells can show a button editor chosen per row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem { }

    /// <summary>A cell editor showing a button with Caption; a click raises ButtonClick.</summary>
    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public string Caption { get; set; } = "";

        public event EventHandler ButtonClick;

        internal void OnButtonClick(object sender)
        {
            ButtonClick?.Invoke(sender, EventArgs.Empty);
        }
    }

    public class RepositoryItemGridLookUpEdit
    {
        private readonly XtraEditors.GridLookUpEdit _owner;

        internal RepositoryItemGridLookUpEdit(XtraEditors.GridLookUpEdit owner)
        {
            _owner = owner;
        }

        public string DisplayMember { get; set; }

        public string ValueMember { get; set; }

        /// <summary>
        /// Its columns are kept but never shown: the drop-down lists only each item's DisplayMember
        /// text, unlike DevExpress, which shows this view as the popup grid.
        /// </summary>
        public GridView View { get; } = new GridView();

        public object DataSource
        {
            get { return _owner.DataSource; }
            set
            {
                _owner.DataSource = null;
                if (value == null) return;
                _owner.DisplayMember = DisplayMember;
                _owner.ValueMember = ValueMember;
                // The list as it is now: a list changed in place later is shown when bound again.
                _owner.DataSource = value is ICollection ? Activator.CreateInstance(value.GetType(), value) : value;
            }
        }

        public void BeginUpdate() { _owner.BeginUpdate(); }

        public void EndUpdate() { _owner.EndUpdate(); }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A drop-down list of the DataSource's items; EditValue is the selected item's ValueMember.</summary>
    public class GridLookUpEdit : ComboBox
    {
        public GridLookUpEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties = new RepositoryItemGridLookUpEdit(this);
            SelectedValueChanged += (s, e) => EditValueChanged?.Invoke(this, e);
        }

        public RepositoryItemGridLookUpEdit Properties { get; }

        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return SelectedValue; }
            set { SelectedValue = value; }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        private readonly GridColumnCollection _owner;
        private bool _visible = true;

        internal GridColumn(string fieldName, GridColumnCollection owner)
        {
            FieldName = fieldName;
            Caption = fieldName;
            _owner = owner;
        }

        public string FieldName { get; }

        public string Caption { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; _owner.OnChanged(); }
        }

        /// <summary>
        /// BestFit does nothing in this stub; in DevExpress it widens or narrows the column to fit
        /// its contents.
        /// </summary>
        public void BestFit() { }
    }

    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly List<GridColumn> _columns = new List<GridColumn>();

        internal event EventHandler Changed;

        public GridColumn this[string fieldName]
        {
            get { return _columns.FirstOrDefault(c => c.FieldName == fieldName) ?? AddField(fieldName); }
        }

        public GridColumn AddField(string fieldName)
        {
            GridColumn column = new GridColumn(fieldName, this);
            _columns.Add(column);
            return column;
        }

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator<GridColumn> GetEnumerator() { return _columns.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// No row handles here, unlike DevExpress, whose args carry the previous and new focused row
    /// handles.
    /// </summary>
    public class FocusedRowChangedEventArgs : EventArgs { }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, DataGridViewCellStyle appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            Appearance = appearance;
        }

        public int RowHandle { get; }

        public GridColumn Column { get; }

        /// <summary>
        /// A WinForms DataGridViewCellStyle here, not a DevExpress AppearanceObject, so handlers
        /// can set only its members.
        /// </summary>
        public DataGridViewCellStyle Appearance { get; }
    }

    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; }

        public GridColumn Column { get; }

        public RepositoryItem RepositoryItem { get; set; }
    }

    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
    }

    /// <summary>The rows of a GridControl: columns, selection, focus, cell values and styles.</summary>
    public class GridView
    {
        private GridControl _grid;
        private int _focused = -1;

        public GridView() { }

        public GridView(GridControl grid)
        {
            _grid = grid;
            grid.MainView = this;
            grid.SelectionChanged += (s, e) => Focus(grid.CurrentRow?.Index ?? -1);
            grid.CellClick += (s, e) =>
            {
                if (e.RowIndex >= 0) Focus(e.RowIndex);
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && EditorOf(e.RowIndex, Columns[grid.Columns[e.ColumnIndex].DataPropertyName]) is RepositoryItemButtonEdit button)
                    button.OnButtonClick(this);
                Click?.Invoke(this, EventArgs.Empty);
            };
            grid.CellFormatting += (s, e) =>
            {
                if (e.RowIndex < 0) return;
                GridColumn column = Columns[grid.Columns[e.ColumnIndex].DataPropertyName];
                if (EditorOf(e.RowIndex, column) is RepositoryItemButtonEdit button)
                {
                    e.Value = button.Caption;
                    e.FormattingApplied = true;
                }
                bool selected = grid.Rows[e.RowIndex].Selected;
                RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(e.RowIndex, column, e.CellStyle));
                if (selected) e.CellStyle.SelectionBackColor = SystemColors.Highlight;
            };
            Columns.Changed += (s, e) => grid.ShowColumns();
        }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();

        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();

        public event EventHandler Click;

        public event EventHandler<RowCellStyleEventArgs> RowCellStyle;

        public event EventHandler<FocusedRowChangedEventArgs> FocusedRowChanged;

        public event EventHandler<CustomRowCellEditEventArgs> CustomRowCellEdit;

        /// <summary>The focused row: the first while none is focused, -1 without rows.</summary>
        private int FocusedRow
        {
            get { return _grid.Rows.Count == 0 ? -1 : Math.Max(_focused, 0); }
        }

        /// <summary>The selected rows; with single selection, the focused row (the first while none is focused).</summary>
        public int[] GetSelectedRows()
        {
            if (_grid.Rows.Count == 0) return new int[0];
            if (!OptionsSelection.MultiSelect) return new[] { FocusedRow };
            return _grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
        }

        public object GetFocusedRow()
        {
            return GetRow(FocusedRow);
        }

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < _grid.Rows.Count ? _grid.Rows[rowHandle].DataBoundItem : null;
        }

        public object GetFocusedRowCellValue(string fieldName)
        {
            return GetRowCellValue(FocusedRow, fieldName);
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            object row = GetRow(rowHandle);
            return row == null ? null : TypeDescriptor.GetProperties(row)[fieldName]?.GetValue(row);
        }

        public void RefreshData()
        {
            // Only repaints the DataGridView without rebinding, so items added to or removed from
            // a list that raises no change events stay unseen, unlike DevExpress, which reloads
            // the data.
            _grid.Refresh();
        }

        private RepositoryItem EditorOf(int rowHandle, GridColumn column)
        {
            var args = new CustomRowCellEditEventArgs(rowHandle, column);
            CustomRowCellEdit?.Invoke(this, args);
            return args.RepositoryItem;
        }

        private void Focus(int rowHandle)
        {
            if (rowHandle == _focused) return;
            _focused = rowHandle;
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs());
        }
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>Shows its MainView's rows: one column a public property of the bound items.</summary>
    public class GridControl : DataGridView
    {
        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            ReadOnly = true;
            MultiSelect = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            BackgroundColor = Color.White;
        }

        public GridView MainView { get; set; }

        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                base.DataSource = null;
                // Adds a column for each property of the item type that MainView lacks, even when
                // the view already has columns, and adds none for a non-generic source; DevExpress
                // fills in columns only for a view that has none.
                if (value is IEnumerable items && value.GetType().IsGenericType)
                {
                    foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(value.GetType().GetGenericArguments()[0]))
                    {
                        if (!MainView.Columns.Any(c => c.FieldName == property.Name)) MainView.Columns.AddField(property.Name);
                    }
                }
                base.DataSource = value;
                ShowColumns();
            }
        }

        internal void ShowColumns()
        {
            foreach (GridColumn column in MainView.Columns)
            {
                DataGridViewColumn shown = Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.DataPropertyName == column.FieldName);
                if (shown == null)
                {
                    shown = new DataGridViewTextBoxColumn { DataPropertyName = column.FieldName, Name = column.FieldName };
                    Columns.Add(shown);
                }
                shown.HeaderText = column.Caption;
                shown.Visible = column.Visible;
            }
            MultiSelect = MainView.OptionsSelection.MultiSelect;
        }
    }
}
