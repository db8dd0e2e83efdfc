// Stand-in for the platform client's ObjectManager: messages, wizards and the signed-in user.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LORNEVEX.UI.Runtime
{
    public class ObjectManager
    {
        private static readonly ObjectManager _instance = new ObjectManager();

        public static ObjectManager GetInstance()
        {
            return _instance;
        }

        public string CurrentUser { get; set; } = Environment.UserName;

        public void ShowInformation(string title, string message)
        {
            Console.WriteLine("[" + title + "] " + message);
            MessageBox.Show(message, title);
        }

        public void ShowException(Exception exception)
        {
            ShowInformation("Error", exception.Message);
        }

        /// <summary>Shows a wizard as a dialog with the title, at least the size given.</summary>
        public DialogResult ShowPluginWizard(Form wizard, string title, Size size = default(Size), bool resizable = true)
        {
            wizard.Text = title;
            if (size != default(Size))
            {
                wizard.Size = new Size(Math.Max(size.Width, wizard.Width), Math.Max(size.Height, wizard.Height));
            }
            return wizard.ShowDialog();
        }
    }
}
