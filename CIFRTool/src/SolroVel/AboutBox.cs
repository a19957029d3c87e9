using System.Drawing;
using System.Windows.Forms;

namespace SolroVel
{
    /// <summary>
    /// Help › About: the versions of the GUI, DLL, command server, FPGA, ARM and stream as
    /// About.TrxGUIInfo gives them.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            Text = "About";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 250);
            Controls.Add(new Label { Text = About.Instance.TrxGUIInfo(), Location = new Point(12, 12), Size = new Size(356, 190) });
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(293, 212), Size = new Size(75, 26) };
            Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = ok;
        }
    }
}
