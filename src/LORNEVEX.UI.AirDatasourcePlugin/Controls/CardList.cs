/*
 * Lists process data message cards and lets the user edit one card at a time in a detail panel
 * that replaces the card list. Clicking a card loads three things into the editor: its message
 * text, its substitution rows and its checked users. Each substitution row is referred to in the
 * text by a placeholder "{n}" or "{n:format}", where n is the row index. Apply writes the editor
 * state back into the clicked card, while Cancel only switches back to the list. Preview sends the
 * current editor state, applied or not, to the server through the connection given to
 * SetConnection, so that call must come first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using LORNEVEX.Shared.Interfaces;
using LORNEVEX.Shared.Air;
using LORNEVEX.UI.Runtime;
using LORNEVEX.Shared.Air.Objects;
using LORNEVEX.Shared.XML;
using LORNEVEX.Shared.Helpers;

namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    public partial class CardList : UserControl
    {
        /// <summary>
        /// Used only by Preview; stays null until SetConnection is called.
        /// </summary>
        private IConnection _connection;

        /// <summary>
        /// Newest card first, because AddCard inserts at index 0; its count is what the add button
        /// checks against the message cap.
        /// </summary>
        private List<ProcessDataMessageCard> _cards = new List<ProcessDataMessageCard>();
        /// <summary>
        /// The card shown in the detail panel; Apply and Cancel scroll it back into view when the
        /// list reappears. Null until the first click.
        /// </summary>
        private ProcessDataMessageCard selectedCard;
        /// <summary>
        /// Each browse passes the data element wizard a clone of this list, never the list itself.
        /// </summary>
        private ArrayList _removeFilter = new ArrayList();
        private string _serverName = "";
        private string _datasourceName = "";

        /// <summary>
        /// Replaced by the clicked card on every click, so Apply writes into that card rather than
        /// into this initial unattached instance.
        /// </summary>
        private ProcessDataMessageCard _detailCard = new ProcessDataMessageCard();
        private List<AirUser> _configuredUsers = new List<AirUser>();

        /// <summary>
        /// Checked by the add button; a card count at or above this shows a message instead of
        /// adding.
        /// </summary>
        private const int MAX_PROCESS_DATA_MSGS = 24;
        /// <summary>
        /// Row cap for the grid; the add row is switched off once the grid would hold more data
        /// rows than this.
        /// </summary>
        private const int MAX_PROCESS_DATA_TAGS = 20;
        private const int MSG_CHAR_LIMIT = 1000;

        public CardList()
        {
            InitializeComponent();
            // Also used as the denominator of the character counter label.
            richTextBox1.MaxLength = MSG_CHAR_LIMIT;
            // The deleting event fires while the row is still in the grid, so the renumbering
            // below sees the pre-deletion indexes.
            dgvDataElements.UserDeletingRow += DgvDataElements_UserDeletingRow;
            // Draws each row's index into its header so the user can see which placeholder number
            // belongs to the row.
            dgvDataElements.RowPostPaint += dgvDataElements_RowPostPaint;
            _removeFilter.Add("Management");
            _removeFilter.Add("Projects");
        }

        private void DgvDataElements_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            string msg = RemoveDeletedRowSubstitutions(e.Row, richTextBox1.Text);
            richTextBox1.Text = msg;
        }

        /// <summary>
        /// Removes the deleted row's token and shifts every later row's token down by one. Tokens
        /// match only if their format text equals the row's current Format cell. Example: rows 0-2
        /// have no format and the text is "{0} {1} {2}". Deleting row 1 removes "{1}", leaving "{0}
        /// {2}", and then "{2}" becomes "{1}", giving "{0}  {1}".
        /// </summary>
        private string RemoveDeletedRowSubstitutions(DataGridViewRow row, string text)
        {
            string oldFormat = GetStringFormat(row);
            text = text.Replace(oldFormat, "");
            for (int j = row.Index + 1; j < dgvDataElements.RowCount; j++)
            {
                if (!dgvDataElements.Rows[j].IsNewRow)
                {
                    string formatArg = dgvDataElements.Rows[j].Cells[2].Value == null ? "" : dgvDataElements.Rows[j].Cells[2].Value.ToString();
                    string oldStringFormat = BuildStringFormat(j, formatArg);
                    string newStringFormat = BuildStringFormat(j - 1, formatArg);
                    // Ascending order is fine here: by the time row j's token becomes j-1, row
                    // j-1's own token has already been moved or removed.
                    text = text.Replace(oldStringFormat, newStringFormat);
                }
            }
            //check to see if the last row has a substitution if so reduce it too
            DataGridViewRow lr = dgvDataElements.Rows[dgvDataElements.Rows.GetLastRow(DataGridViewElementStates.None)];
            // After the shift, no remaining row will carry the highest current index, so any token
            // still using it is dropped too.
            int lastIndex = lr.Index;
            //if the last row is not an empty amd a subsitution is around it then remove
            if (lr.IsNewRow)
            {
                // When the add row is present it is the last row and has no token of its own, so
                // the last data row is the one before it.
                lastIndex--;
            }
            string stringFormat = GetStringFormat(dgvDataElements.Rows[lastIndex]);
            text = text.Replace(stringFormat, "");

            return text;
        }

        /// <summary>
        /// Only stores the values; nothing is contacted until Preview.
        /// </summary>
        public void SetConnection(IConnection connection, string serverName, string datasourceName)
        {
            _connection = connection;
            _serverName = serverName;
            _datasourceName = datasourceName;
        }

        /// <summary>
        /// Adds only while fewer than MAX_PROCESS_DATA_MSGS cards exist; at 24 cards it shows the
        /// limit message instead.
        /// </summary>
        private void btnAddProcessMessage_Click(object sender, EventArgs e)
        {
            if (_cards.Count < MAX_PROCESS_DATA_MSGS)
            {
                ProcessDataMessageCard card = new ProcessDataMessageCard();
                AddCard(card);
            }
            else
            {
                ObjectManager.GetInstance().ShowInformation("Cannot Add Process Message Error", string.Format(
                    "A maximum of {0} messages can be configured. In order to add a new messageg, first delete one of the existing messages.", MAX_PROCESS_DATA_MSGS));
            }
        }

        /// <summary>
        /// Subscribes to the card's click and close events, which RemoveCard unsubscribes. Top
        /// docking stacks the cards vertically inside the scrolling panel.
        /// </summary>
        public void AddCard(ProcessDataMessageCard card)
        {
            _cards.Insert(0, card);
            card.CardClicked += Card_CardClicked;
            card.CardClosed += Card_CardClosed;
            card.Dock = DockStyle.Top;
            pnlCards.Controls.Add(card);
            card.SendToBack();
        }

        /// <summary>
        /// A closed card removes itself through RemoveCard, which also disposes it.
        /// </summary>
        private void Card_CardClosed(object sender, EventArgs e)
        {
            ProcessDataMessageCard card = sender as ProcessDataMessageCard;
            RemoveCard(card);
        }

        /// <summary>
        /// Returns the internal list itself, not a copy. Changes made by a caller alter what this
        /// control holds, but they do not add or remove controls in the panel.
        /// </summary>
        public List<ProcessDataMessageCard> Cards
        {
            get
            {
                return _cards;
            }
        }

        /// <summary>
        /// Rebuilds the checked list from scratch, so all check marks are lost. They are restored
        /// for a card only when it is next clicked.
        /// </summary>
        public void SetUsers(List<AirUser> users)
        {
            _configuredUsers = new List<AirUser>();
            clbPdConfiguredUsers.Items.Clear();
            foreach (AirUser user in users)
            {
                _configuredUsers.Add(user);
                clbPdConfiguredUsers.Items.Add(user);
            }
        }

        /// <summary>
        /// Switches from the list to the editor and loads the card's text, users and substitutions
        /// into it. Both selectedCard and _detailCard end up pointing at the same card.
        /// </summary>
        private void Card_CardClicked(object sender, EventArgs e)
        {
            if (selectedCard != null)
            {
                selectedCard.SetSelected(false);
            }
            selectedCard = sender as ProcessDataMessageCard;
            selectedCard.SetSelected(true);
            pnlCards.Visible = false;
            pnlCardDetail.Visible = true;
            _detailCard = sender as ProcessDataMessageCard;
            richTextBox1.Text = _detailCard.MessageText;
            SetUsersSelected(_detailCard.Users);
            SetSubs(_detailCard.Subs);
        }

        /// <summary>
        /// Detaches the card from the list, the panel and both events, then disposes it.
        /// </summary>
        public void RemoveCard(ProcessDataMessageCard card)
        {
            _cards.Remove(card);
            pnlCards.Controls.Remove(card);
            card.CardClosed -= Card_CardClosed;
            card.CardClicked -= Card_CardClicked;
            card.Dispose();
        }

        /// <summary>
        /// Opens the single-select element browser, preselecting the row's current name if there is
        /// one. On OK with at least one choice, the first name is written into column 0; on cancel
        /// the cell is left unchanged.
        /// </summary>
        private void BrowseDataElement(int rowIndex)
        {
            DataGridViewRow nr = dgvDataElements.Rows[rowIndex];
            ArrayList removeFilter = (ArrayList)_removeFilter.Clone();
            DESelectionWizard wizard = new DESelectionWizard(removeFilter, false); //single select
            string cellValue = (nr.Cells[0].Value as string);
            ArrayList startSelected = new ArrayList();
            if (cellValue != null && cellValue != string.Empty)
            {
                startSelected.Add(cellValue);
            }
            //set the start selected to the cell value
            wizard.DENames = startSelected;
            if (ObjectManager.GetInstance().ShowPluginWizard(wizard, "Data element browser", wizard.StartupSize, true) == DialogResult.OK)
            {
                if (wizard.DENames.Count > 0)
                {
                    dgvDataElements.Focus();
                    dgvDataElements.NotifyCurrentCellDirty(true);
                    nr.Cells[0].Value = wizard.DENames[0].ToString();
                    dgvDataElements.NotifyCurrentCellDirty(false);
                }
            }
        }

        /// <summary>
        /// Uses e.RowIndex, which is zero-based and equal to the placeholder number. The empty add
        /// row is numbered as well.
        /// </summary>
        private void dgvDataElements_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            var grid = sender as DataGridView;
            string rowIdx = (e.RowIndex).ToString();

            StringFormat centerFormat = new StringFormat()
            {
                Alignment = StringAlignment.Far,
                LineAlignment = StringAlignment.Center
            };
            //new rectangle is the entire row but only headerwidth
            Rectangle headerBounds = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, grid.RowHeadersWidth, e.RowBounds.Height);

            e.Graphics.DrawString(rowIdx, this.Font, SystemBrushes.ControlText, headerBounds, centerFormat);
            centerFormat.Dispose();
        }

        /// <summary>
        /// Edits the row's Format cell, column 2, through the format editor; cancelling leaves the
        /// cell as it was.
        /// </summary>
        private void BrowseFormatString(int rowIndex)
        {
            {
                DataGridViewRow nr = dgvDataElements.Rows[rowIndex];
                string args = nr.Cells[2].Value as string;
                FormatStringEditorWizard wizard = new FormatStringEditorWizard();
                wizard.FormatString = args;
                if (ObjectManager.GetInstance().ShowPluginWizard(wizard, "Format string editor") == DialogResult.OK)
                {
                    dgvDataElements.Focus();
                    dgvDataElements.NotifyCurrentCellDirty(true);
                    nr.Cells[2].Value = wizard.FormatString;
                    dgvDataElements.NotifyCurrentCellDirty(false);
                }
            }
        }

        /// <summary>
        /// Column numbers follow the designer order: 0 data element, 1 browse, 2 format, 3 format
        /// browse, 4 update. A click on the column header (row -1) does nothing.
        /// </summary>
        private void dgvDataElements_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            if (e.ColumnIndex == 1) //browse
            {
                BrowseDataElement(e.RowIndex);
            }
            else if (e.ColumnIndex == 3) //format
            {
                BrowseFormatString(e.RowIndex);
            }
            else if (e.ColumnIndex == 4) //apply
            {
                // The row's token is rebuilt from its current Format cell and passed in as the
                // replacement.
                UpdateFormat(e.RowIndex, richTextBox1.Text, GetStringFormat(dgvDataElements.Rows[e.RowIndex]));
            }
        }

        /// <summary>
        /// Replaces every token of row n, "{n}" or "{n:...}", through its closing brace with the
        /// row's current format. Example with row 1 set to "0.00": both "{1}" and "{1:N}" become
        /// "{1:0.00}", while "{12}" is row 12's and stays.
        /// </summary>
        private void UpdateFormat(int rowIndex, string text, string newFormat)
        {
            string row = "{" + rowIndex.ToString();
            int startFormat = 0;
            startFormat = text.IndexOf(row, startFormat);
            while (startFormat > -1)
            {
                // The token ends at the first "}" after it; if there is none, the remaining text
                // is left untouched. That brace is never before the end of "{n", so the digit
                // check below stays within the string.
                int endFormat = text.IndexOf("}", startFormat);
                if (endFormat < 0)
                {
                    break;
                }
                if (!char.IsDigit(text[startFormat + row.Length]))
                {
                    text = text.Remove(startFormat, endFormat - startFormat + 1);
                    text = text.Insert(startFormat, newFormat);
                }
                // Resumes one character past the token so the same token is not matched again.
                startFormat = text.IndexOf(row, startFormat + 1);
            }
            // Written back even when nothing matched.
            richTextBox1.Text = text;
        }

        /// <summary>
        /// Inserts the token of the selected cell's row at the caret, replacing any highlighted
        /// text. The grid allows one selected cell at most.
        /// </summary>
        private void btnAddDEToText_Click(object sender, EventArgs e)
        {
            if (dgvDataElements.SelectedCells != null)
            {
                if (dgvDataElements.SelectedCells.Count > 0)
                {
                    DataGridViewRow row = dgvDataElements.SelectedCells[0].OwningRow;
                    richTextBox1.SelectedText = GetStringFormat(row);
                }
            }
        }

        private string GetStringFormat(DataGridViewRow dataRow)
        {
            // The index is the row's position in the grid, which is the same number SetSubs
            // restores and the header shows.
            int index = dgvDataElements.Rows.IndexOf(dataRow);
            string format = dataRow.Cells[2].Value as string;

            return BuildStringFormat(index, format);
        }

        /// <summary>
        /// Example: (2, "0.00") gives "{2:0.00}", while (2, null) and (2, "") both give "{2}".
        /// </summary>
        private static string BuildStringFormat(int index, string format)
        {
            string retVal = "{" + index.ToString();
            if (format != null && format != string.Empty)
            {
                retVal = retVal + ":" + format;
            }
            retVal += "}";
            return retVal;
        }

        /// <summary>
        /// Copies the text, the substitutions and the checked users into the edited card, then
        /// returns to the list.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            _detailCard.MessageText = richTextBox1.Text;
            _detailCard.Subs = GetSubs();
            _detailCard.Users = GetUsers();
            
            pnlCardDetail.Visible = false;
            pnlCards.Visible = true;
            pnlCards.ScrollControlIntoView(selectedCard);
        }

        /// <summary>
        /// The card keeps its previous values; the editor is reloaded from the card on the next
        /// click.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            pnlCardDetail.Visible = false;
            pnlCards.Visible = true;
            pnlCards.ScrollControlIntoView(selectedCard);
        }

        /// <summary>
        /// Collects checked users in list order. ClearSelected clears only the highlight, not the
        /// check marks.
        /// </summary>
        private List<AirUser> GetUsers()
        {
            List<AirUser> users = new List<AirUser>();
            foreach (AirUser user in clbPdConfiguredUsers.CheckedItems)
            {
                users.Add(user);
            }
            clbPdConfiguredUsers.ClearSelected();
            return users;
        }

        /// <summary>
        /// Matching uses List.Contains, so it depends on AirUser equality; users must not be null.
        /// </summary>
        private void SetUsersSelected(List<AirUser> users)
        {
            clbPdConfiguredUsers.ClearSelected();
            for (int i = 0; i < clbPdConfiguredUsers.Items.Count; i++)
            {
                AirUser user = clbPdConfiguredUsers.Items[i] as AirUser;
                if (users.Contains(user))
                {
                    clbPdConfiguredUsers.SetItemChecked(i, true);
                }
                else
                {
                    clbPdConfiguredUsers.SetItemChecked(i, false);
                }
            }

        }

        /// <summary>
        /// Adds one entry per data row, including rows with no name, so that list position, row
        /// index and placeholder number stay the same. The empty add row is skipped.
        /// </summary>
        private List<Substitution> GetSubs()
        {
            List<Substitution> subs = new List<Substitution>();
            foreach (DataGridViewRow r in dgvDataElements.Rows)
            {
                if (r.IsNewRow == false)
                {
                    if (r.Cells[0].Value != null && r.Cells[0].Value.ToString() != "")
                    {
                        subs.Add(new Substitution()
                        {
                            DEName = r.Cells[0].Value.ToString(),
                            Format = r.Cells[2].Value != null ? r.Cells[2].Value.ToString() : ""
                        });
                    }
                    else //set it to empty
                    {
                        subs.Add(new Substitution()
                        {
                            DEName = "",
                            Format = r.Cells[2].Value != null ? r.Cells[2].Value.ToString() : ""
                        });
                    }
                }
            }
            return subs;
        }

        /// <summary>
        /// Rows are rebuilt in list order, which restores each placeholder's row number. Adding
        /// stays allowed while the card has fewer than 20 tags.
        /// </summary>
        private void SetSubs(List<Substitution> subs)
        {
            dgvDataElements.Rows.Clear();
            foreach (Substitution s in subs)
            {
                int index = dgvDataElements.Rows.Add();
                dgvDataElements.Rows[index].Cells[0].Value = s.DEName;
                dgvDataElements.Rows[index].Cells[2].Value = s.Format;
            }
            // Example: a card with 20 substitutions opens with no add row, and the label shows
            // "20/20".
            dgvDataElements.AllowUserToAddRows = subs.Count < MAX_PROCESS_DATA_TAGS;
            UpdateTagCountLabel();
        }

        /// <summary>
        /// Rows.Count includes the new add row the grid creates once typing starts in the old one.
        /// Example: 19 data rows plus the add row; typing in the add row gives 21 rows, which
        /// exceeds 20. Adding is then switched off, the add row disappears, and 20 data rows
        /// remain.
        /// </summary>
        private void dgvDataElements_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            if (dgvDataElements.Rows.Count > MAX_PROCESS_DATA_TAGS)
            {
                dgvDataElements.AllowUserToAddRows = false;
            }
            else
            {
                dgvDataElements.AllowUserToAddRows = true;
            }
            UpdateTagCountLabel();

        }

        /// <summary>
        /// The empty new row, there while adding is allowed, is not a tag.
        /// </summary>
        private void UpdateTagCountLabel()
        {
            // Example: 5 data rows with adding allowed gives 6 rows and "5/20".
            int tagCount = dgvDataElements.Rows.Count - (dgvDataElements.AllowUserToAddRows ? 1 : 0);
            lblTagCount.Text = tagCount.ToString() + "/" + MAX_PROCESS_DATA_TAGS.ToString();
        }

        private void dgvDataElements_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            // Example: 20 data rows with adding off; deleting one leaves 19, adding is switched
            // back on, and the label shows "19/20".
            if (dgvDataElements.Rows.Count > MAX_PROCESS_DATA_TAGS)
            {
                dgvDataElements.AllowUserToAddRows = false;
            }
            else
            {
                dgvDataElements.AllowUserToAddRows = true;
            }
            UpdateTagCountLabel();
        }

        private void richTextBox1_Click(object sender, EventArgs e)
        {
            // Gives the box focus on click so the insert button later uses this caret position.
            richTextBox1.Focus();
        }

        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            // Counts characters, placeholders included, against MSG_CHAR_LIMIT.
            lblCharLimit.Text = richTextBox1.Text.Length.ToString() + "/" + MSG_CHAR_LIMIT.ToString();
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            // Builds a one-parameter function call whose "config" string holds the XML of the
            // editor's current text, substitutions and checked users.
            FunctionXMLDOM function = new FunctionXMLDOM();
            function.Name = "BuildProcessDataMessage";
            function.AddParam("config", typeof(String).ToString());
            
            ProcessDataConfig config = new ProcessDataConfig(richTextBox1.Text, "", GetSubs(), GetUsers());
            function.SetParamValue(0, config.XMLSerialize().ToString());
            MethodReturnInfo result = _connection.CallSpecialFunction(_serverName, _datasourceName, function);
            // On failure nothing is shown. On success the result wraps a second MethodReturnInfo,
            // and that inner object's ReturnObject is the text that gets displayed.
            if (result.Success)
            {
                MethodReturnInfo parsedMessage = result.ReturnObject as MethodReturnInfo;
                ObjectManager.GetInstance().ShowInformation("Process Data Message Preview", parsedMessage.ReturnObject.ToString());
            }
        }
    }
}
