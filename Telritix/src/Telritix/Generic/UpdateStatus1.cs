namespace Telritix.Generic
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A small status box: an icon, a message and up to four buttons, which the caller shows,
    /// hides and labels (the views use it as a modeless "please wait" box).
    /// </summary>
    public class UpdateStatus1 : Form
    {
        public PictureBox pictureBox1 = new PictureBox { Location = new Point(12, 12), Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.Zoom };
        public Label label1 = new Label { Location = new Point(56, 12), Size = new Size(260, 70) };
        public Button button1 = new Button { Text = "OK", DialogResult = DialogResult.OK };
        public Button button2 = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        public Button button3 = new Button { Text = "Yes", DialogResult = DialogResult.Yes };
        public Button button4 = new Button { Text = "No", DialogResult = DialogResult.No };

        public UpdateStatus1()
        {
            this.Text = "Status";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ControlBox = false;
            this.ClientSize = new Size(330, 125);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { button4, button3, button2, button1 });
            this.Controls.AddRange(new Control[] { pictureBox1, label1, buttons });
        }
    }
}
