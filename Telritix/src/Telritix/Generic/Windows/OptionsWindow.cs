/*
 * Lets the user edit or browse for the Python library folder, which starts from the path the
 * constructor receives. OK and Cancel close the window through their DialogResult, with no click
 * handlers. The caller reads PyLibPath after ShowDialog and decides what to keep.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Telritix.Generic.Windows
{
    /// <summary>
    /// The options window that OptionsWindowClass.Open shows: the folder of the Python library
    /// that IronPython scripts run with.
    /// </summary>
    public class OptionsWindow : Form
    {
        /// <summary>
        /// PyLibPath returns this box's text as typed, without checking that the folder exists.
        /// </summary>
        private readonly TextBox tbPyLibPath = new TextBox { Location = new Point(12, 32), Size = new Size(360, 22) };

        public OptionsWindow(string pyLibPath)
        {
            Text = "Options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // CenterParent centres the window over the owner that ShowDialog is given.
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(470, 105);
            tbPyLibPath.Text = pyLibPath;
            Controls.Add(new Label { Text = "Python library path", Location = new Point(12, 12), AutoSize = true });
            Controls.Add(tbPyLibPath);
            Button browse = new Button { Text = "Browse...", Location = new Point(382, 30), Size = new Size(76, 26) };
            browse.Click += (sender, e) =>
            {
                // The browser opens at the current text; if the user cancels it, the text box is
                // left unchanged.
                using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = tbPyLibPath.Text })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK) tbPyLibPath.Text = dialog.SelectedPath;
                }
            };
            Controls.Add(browse);
            // Setting DialogResult on the buttons is enough to close the dialog with that result;
            // AcceptButton and CancelButton map Enter and Escape onto them.
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(301, 68), Size = new Size(75, 26) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(383, 68), Size = new Size(75, 26) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string PyLibPath
        {
            get { return tbPyLibPath.Text; }
        }
    }
}
