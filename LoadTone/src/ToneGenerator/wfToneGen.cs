/*
 * Windows Forms control that hosts the WPF tone generator through an ElementHost.
 */
using System.Windows.Forms;

namespace ToneGenerator
{
    public partial class wfToneGen : UserControl
    {
        public wfToneGen()
        {
            InitializeComponent();
        }
    }
}
