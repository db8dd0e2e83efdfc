namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    partial class CardList
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle deBrowseStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle formatBrowseStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle updateStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlCardDetail = new System.Windows.Forms.Panel();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnAddDEToText = new System.Windows.Forms.Button();
            this.lblCharLimit = new System.Windows.Forms.Label();
            this.dgvDataElements = new System.Windows.Forms.DataGridView();
            this.colDataElement = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDEBrowse = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colFormat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFormatBrowse = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colUpdate = new System.Windows.Forms.DataGridViewButtonColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.lblTagCount = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.clbPdConfiguredUsers = new System.Windows.Forms.CheckedListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnPreview = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.pnlCards = new System.Windows.Forms.Panel();
            this.btnAddProcessMessage = new System.Windows.Forms.Button();
            this.pnlCardsMain = new System.Windows.Forms.Panel();
            this.pnlCardDetail.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDataElements)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlCardsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlCardDetail
            // 
            this.pnlCardDetail.Controls.Add(this.richTextBox1);
            this.pnlCardDetail.Controls.Add(this.panel3);
            this.pnlCardDetail.Controls.Add(this.dgvDataElements);
            this.pnlCardDetail.Controls.Add(this.panel2);
            this.pnlCardDetail.Controls.Add(this.clbPdConfiguredUsers);
            this.pnlCardDetail.Controls.Add(this.panel1);
            this.pnlCardDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCardDetail.Location = new System.Drawing.Point(0, 0);
            this.pnlCardDetail.Name = "pnlCardDetail";
            this.pnlCardDetail.Size = new System.Drawing.Size(450, 482);
            this.pnlCardDetail.TabIndex = 0;
            this.pnlCardDetail.Visible = false;
            // 
            // richTextBox1
            // 
            this.richTextBox1.AcceptsTab = true;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.MaxLength = 1000;
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(450, 215);
            this.richTextBox1.TabIndex = 22;
            this.richTextBox1.Text = "";
            this.richTextBox1.Click += new System.EventHandler(this.richTextBox1_Click);
            this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.btnAddDEToText);
            this.panel3.Controls.Add(this.lblCharLimit);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 215);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(450, 25);
            this.panel3.TabIndex = 24;
            // 
            // btnAddDEToText
            // 
            this.btnAddDEToText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAddDEToText.Location = new System.Drawing.Point(0, 0);
            this.btnAddDEToText.Name = "btnAddDEToText";
            this.btnAddDEToText.Size = new System.Drawing.Size(408, 25);
            this.btnAddDEToText.TabIndex = 9;
            this.btnAddDEToText.Text = "Insert selected Data Element into Tooltip text at Cursor";
            this.btnAddDEToText.UseVisualStyleBackColor = true;
            this.btnAddDEToText.Click += new System.EventHandler(this.btnAddDEToText_Click);
            // 
            // lblCharLimit
            // 
            this.lblCharLimit.AutoSize = true;
            this.lblCharLimit.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblCharLimit.Location = new System.Drawing.Point(408, 0);
            this.lblCharLimit.Name = "lblCharLimit";
            this.lblCharLimit.Size = new System.Drawing.Size(42, 13);
            this.lblCharLimit.TabIndex = 10;
            this.lblCharLimit.Text = "0/1000";
            // 
            // dgvDataElements
            // 
            this.dgvDataElements.AllowUserToResizeRows = false;
            this.dgvDataElements.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.dgvDataElements.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDataElements.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDataElement,
            this.colDEBrowse,
            this.colFormat,
            this.colFormatBrowse,
            this.colUpdate});
            this.dgvDataElements.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dgvDataElements.Location = new System.Drawing.Point(0, 240);
            this.dgvDataElements.MultiSelect = false;
            this.dgvDataElements.Name = "dgvDataElements";
            this.dgvDataElements.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvDataElements.Size = new System.Drawing.Size(450, 109);
            this.dgvDataElements.TabIndex = 16;
            this.dgvDataElements.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDataElements_CellClick);
            this.dgvDataElements.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvDataElements_UserAddedRow);
            this.dgvDataElements.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvDataElements_UserDeletedRow);
            // 
            // colDataElement
            // 
            this.colDataElement.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDataElement.HeaderText = "Data Element";
            this.colDataElement.MinimumWidth = 180;
            this.colDataElement.Name = "colDataElement";
            // 
            // colDEBrowse
            // 
            deBrowseStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            deBrowseStyle.NullValue = "...";
            this.colDEBrowse.DefaultCellStyle = deBrowseStyle;
            this.colDEBrowse.HeaderText = "";
            this.colDEBrowse.MinimumWidth = 30;
            this.colDEBrowse.Name = "colDEBrowse";
            this.colDEBrowse.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colDEBrowse.Text = "...";
            this.colDEBrowse.UseColumnTextForButtonValue = true;
            this.colDEBrowse.Width = 30;
            // 
            // colFormat
            // 
            this.colFormat.HeaderText = "Format";
            this.colFormat.MinimumWidth = 50;
            this.colFormat.Name = "colFormat";
            this.colFormat.Width = 50;
            // 
            // colFormatBrowse
            // 
            formatBrowseStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            formatBrowseStyle.NullValue = "...";
            this.colFormatBrowse.DefaultCellStyle = formatBrowseStyle;
            this.colFormatBrowse.HeaderText = "";
            this.colFormatBrowse.MinimumWidth = 30;
            this.colFormatBrowse.Name = "colFormatBrowse";
            this.colFormatBrowse.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colFormatBrowse.Text = "...";
            this.colFormatBrowse.UseColumnTextForButtonValue = true;
            this.colFormatBrowse.Width = 30;
            // 
            // colUpdate
            // 
            this.colUpdate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            updateStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            updateStyle.NullValue = "Update";
            this.colUpdate.DefaultCellStyle = updateStyle;
            this.colUpdate.HeaderText = "";
            this.colUpdate.Name = "colUpdate";
            this.colUpdate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colUpdate.Text = "Update";
            this.colUpdate.UseColumnTextForButtonValue = true;
            this.colUpdate.Width = 53;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.lblTagCount);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 349);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(450, 18);
            this.panel2.TabIndex = 23;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Right;
            this.label2.Location = new System.Drawing.Point(317, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(103, 13);
            this.label2.TabIndex = 24;
            this.label2.Text = "Data element count:";
            // 
            // lblTagCount
            // 
            this.lblTagCount.AutoSize = true;
            this.lblTagCount.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblTagCount.Location = new System.Drawing.Point(420, 0);
            this.lblTagCount.Name = "lblTagCount";
            this.lblTagCount.Size = new System.Drawing.Size(30, 13);
            this.lblTagCount.TabIndex = 23;
            this.lblTagCount.Text = "0/20";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "Configured Users:";
            // 
            // clbPdConfiguredUsers
            // 
            this.clbPdConfiguredUsers.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.clbPdConfiguredUsers.FormattingEnabled = true;
            this.clbPdConfiguredUsers.Location = new System.Drawing.Point(0, 367);
            this.clbPdConfiguredUsers.Name = "clbPdConfiguredUsers";
            this.clbPdConfiguredUsers.Size = new System.Drawing.Size(450, 94);
            this.clbPdConfiguredUsers.TabIndex = 20;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnPreview);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnApply);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 461);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(450, 21);
            this.panel1.TabIndex = 19;
            // 
            // btnPreview
            // 
            this.btnPreview.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnPreview.Location = new System.Drawing.Point(225, 0);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(75, 21);
            this.btnPreview.TabIndex = 19;
            this.btnPreview.Text = "Preview";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.Location = new System.Drawing.Point(300, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 21);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnApply
            // 
            this.btnApply.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnApply.Location = new System.Drawing.Point(375, 0);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 21);
            this.btnApply.TabIndex = 17;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // pnlCards
            // 
            this.pnlCards.AutoScroll = true;
            this.pnlCards.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCards.Location = new System.Drawing.Point(0, 0);
            this.pnlCards.Name = "pnlCards";
            this.pnlCards.Size = new System.Drawing.Size(450, 459);
            this.pnlCards.TabIndex = 1;
            // 
            // btnAddProcessMessage
            // 
            this.btnAddProcessMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnAddProcessMessage.Location = new System.Drawing.Point(0, 459);
            this.btnAddProcessMessage.Name = "btnAddProcessMessage";
            this.btnAddProcessMessage.Size = new System.Drawing.Size(450, 23);
            this.btnAddProcessMessage.TabIndex = 0;
            this.btnAddProcessMessage.Text = "Add process data message";
            this.btnAddProcessMessage.UseVisualStyleBackColor = true;
            this.btnAddProcessMessage.Click += new System.EventHandler(this.btnAddProcessMessage_Click);
            // 
            // pnlCardsMain
            // 
            this.pnlCardsMain.Controls.Add(this.pnlCards);
            this.pnlCardsMain.Controls.Add(this.btnAddProcessMessage);
            this.pnlCardsMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCardsMain.Location = new System.Drawing.Point(0, 0);
            this.pnlCardsMain.Name = "pnlCardsMain";
            this.pnlCardsMain.Size = new System.Drawing.Size(450, 482);
            this.pnlCardsMain.TabIndex = 1;
            // 
            // CardList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.pnlCardDetail);
            this.Controls.Add(this.pnlCardsMain);
            this.Name = "CardList";
            this.Size = new System.Drawing.Size(450, 482);
            this.pnlCardDetail.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDataElements)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.pnlCardsMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlCardDetail;
        private System.Windows.Forms.Button btnAddDEToText;
        private System.Windows.Forms.DataGridView dgvDataElements;
        private System.Windows.Forms.Panel pnlCards;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox clbPdConfiguredUsers;
        private System.Windows.Forms.Button btnAddProcessMessage;
        private System.Windows.Forms.Panel pnlCardsMain;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblTagCount;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblCharLimit;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDataElement;
        private System.Windows.Forms.DataGridViewButtonColumn colDEBrowse;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFormat;
        private System.Windows.Forms.DataGridViewButtonColumn colFormatBrowse;
        private System.Windows.Forms.DataGridViewButtonColumn colUpdate;
    }
}
