/*
 * A bordered card showing one process-data message, with the message text and a close button above
 * and the trigger row along the bottom. Clicks on the card or its text raise CardClicked, and the
 * close button raises CardClosed; each passes the card as sender and leaves selection and removal
 * to the handler. GetConfig gathers the text, trigger, substitutions and users into a
 * ProcessDataConfig, and the trigger button fills the trigger from the data element browser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LORNEVEX.Shared.Air.Objects;
using LORNEVEX.UI.Runtime;

namespace LORNEVEX.UI.AirDatasourcePlugin.Controls
{
    /// <summary>
    /// One process-data message in the CardList: its text, the data element that triggers it, its
    /// substitutions and users. A click opens it in the list's editor; X closes it.
    /// </summary>
    public class ProcessDataMessageCard : UserControl
    {
        private readonly Label lblText = new Label { Dock = DockStyle.Fill, AutoEllipsis = true, Text = "(no text)" };
        private readonly TextBox txtTrigger = new TextBox { Dock = DockStyle.Fill };
        private readonly Button btnTrigger = new Button { Text = "...", Dock = DockStyle.Right, Width = 28 };
        private readonly Button btnClose = new Button { Text = "X", Dock = DockStyle.Right, Width = 28 };
        /// <summary>
        /// The real message text, kept apart from the label so that the label's placeholder never
        /// becomes MessageText.
        /// </summary>
        private string _messageText = "";

        public ProcessDataMessageCard()
        {
            Height = 64;
            BorderStyle = BorderStyle.FixedSingle;
            Panel trigger = new Panel { Dock = DockStyle.Bottom, Height = 24 };
            // Docking takes the last-added control first, so the label and the button dock to the
            // sides before the text box fills the space left. The same rule lets the trigger panel
            // dock to the bottom before the top panel fills the rest of the card.
            trigger.Controls.Add(txtTrigger);
            trigger.Controls.Add(btnTrigger);
            trigger.Controls.Add(new Label { Text = "Trigger:", Dock = DockStyle.Left, Width = 52, TextAlign = ContentAlignment.MiddleLeft });
            Panel top = new Panel { Dock = DockStyle.Fill };
            top.Controls.Add(lblText);
            top.Controls.Add(btnClose);
            Controls.Add(top);
            Controls.Add(trigger);
            lblText.Click += (s, e) => CardClicked?.Invoke(this, e);
            Click += (s, e) => CardClicked?.Invoke(this, e);
            btnClose.Click += (s, e) => CardClosed?.Invoke(this, e);
            btnTrigger.Click += (s, e) => BrowseTrigger();
        }

        public event EventHandler CardClicked;

        public event EventHandler CardClosed;

        public string MessageText
        {
            get { return _messageText; }
            set
            {
                _messageText = value;
                lblText.Text = value == "" ? "(no text)" : value;
            }
        }

        public string Trigger
        {
            get { return txtTrigger.Text; }
            set { txtTrigger.Text = value; }
        }

        public List<AirUser> Users { get; set; } = new List<AirUser>();

        public List<Substitution> Subs { get; set; } = new List<Substitution>();

        public void SetSelected(bool selected)
        {
            BackColor = selected ? SystemColors.GradientInactiveCaption : SystemColors.Control;
        }

        public ProcessDataConfig GetConfig()
        {
            // The config shares the card's Subs and Users lists rather than copies of them.
            return new ProcessDataConfig(MessageText, Trigger, Subs, Users);
        }

        private void BrowseTrigger()
        {
            DESelectionWizard wizard = new DESelectionWizard(new ArrayList(), false);
            wizard.DENames = new ArrayList { Trigger };
            // The trigger changes only when the wizard returns OK with at least one name chosen,
            // and then it takes the first name.
            if (ObjectManager.GetInstance().ShowPluginWizard(wizard, "Data element browser", wizard.StartupSize, true) == DialogResult.OK && wizard.DENames.Count > 0)
            {
                Trigger = wizard.DENames[0].ToString();
            }
        }
    }
}
