using System;
using System.Windows.Forms;
using DorreRex;

namespace Telritix.Views
{
    /// <summary>
    /// Check boxes for the init calibrations, one per Talise.CalMask bit.
    /// </summary>
    public class InitCals : UserControl
    {
        public InitCals()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true };
            foreach (string name in Enum.GetNames(typeof(Talise.CalMask)))
            {
                panel.Controls.Add(new CheckBox { Text = name, AutoSize = true });
            }
            Controls.Add(panel);
        }
    }
}
