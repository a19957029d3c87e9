using System.Drawing;
using System.Windows.Forms;

namespace SolroVel
{
    /// <summary>
    /// Asked when the main window closes while the board answers. switchOff tells the choice:
    /// 0 shuts the Zynq platform down and closes, 1 only closes the GUI, 2 (also the window's
    /// close box) cancels.
    /// </summary>
    public class Shutdown : Form
    {
        public byte switchOff = 2;

        public Shutdown()
        {
            Text = "Exit";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(372, 100);
            Controls.Add(new Label { Text = "Shut the Zynq platform down as well?", Location = new Point(12, 15), AutoSize = true });
            AddButton("Shutdown Zynq", 0, 12);
            AddButton("Close GUI", 1, 132);
            CancelButton = AddButton("Cancel", 2, 252);
        }

        private Button AddButton(string text, byte choice, int x)
        {
            Button button = new Button { Text = text, Location = new Point(x, 55), Size = new Size(108, 30) };
            button.Click += (sender, e) => { switchOff = choice; Close(); };
            Controls.Add(button);
            return button;
        }
    }
}
