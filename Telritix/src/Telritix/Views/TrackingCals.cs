/*
 * Builds a scrolling, top-down column of eleven check boxes for the tracking calibrations and
 * keeps each box in a dictionary keyed by its label text. Every property reads or writes one box
 * through that key, so callers work with named booleans and never touch the controls themselves.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Telritix.Views
{
    /// <summary>
    /// Check boxes for the tracking calibrations (one per Talise.TrackingCalMask bit, plus the
    /// HD2 positive / negative side). *_value is the check, *_enable whether it can be changed.
    /// </summary>
    public class TrackingCals : UserControl
    {
        /// <summary>
        /// The keys are the exact label strings from the constructor. The properties look them up
        /// by the same literals, so renaming a label in only one place throws KeyNotFoundException
        /// on the first access to that property.
        /// </summary>
        private readonly Dictionary<string, CheckBox> box = new Dictionary<string, CheckBox>();

        public TrackingCals()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true };
            // The array order sets the top-to-bottom order on screen. Each string is both the
            // box's caption and its dictionary key.
            foreach (string name in new[] { "Rx1 QEC", "Rx2 QEC", "ORx1 QEC", "ORx2 QEC", "Tx1 LOL", "Tx2 LOL", "Tx1 QEC", "Tx2 QEC", "Rx1 HD2", "Rx2 HD2", "HD2 Pos/Neg" })
            {
                // A repeated name would overwrite the earlier dictionary entry. Both boxes would
                // still be added to the panel, but only the later one would be reachable.
                box[name] = new CheckBox { Text = name, AutoSize = true };
                panel.Controls.Add(box[name]);
            }
            Controls.Add(panel);
            // The panel fills this fixed area, and AutoScroll adds scroll bars when the eleven
            // boxes do not fit.
            Size = new System.Drawing.Size(230, 160);
        }

        public bool TrkCalsRx1QEC_value { get => box["Rx1 QEC"].Checked; set => box["Rx1 QEC"].Checked = value; }
        /// <summary>
        /// Setting an _enable property to false greys the box so the user cannot toggle it. The
        /// matching _value setter can still change it from code.
        /// </summary>
        public bool TrkCalsRx1QEC_enable { get => box["Rx1 QEC"].Enabled; set => box["Rx1 QEC"].Enabled = value; }
        public bool TrkCalsRx2QEC_value { get => box["Rx2 QEC"].Checked; set => box["Rx2 QEC"].Checked = value; }
        public bool TrkCalsRx2QEC_enable { get => box["Rx2 QEC"].Enabled; set => box["Rx2 QEC"].Enabled = value; }
        public bool TrkCalsOrx1QEC_value { get => box["ORx1 QEC"].Checked; set => box["ORx1 QEC"].Checked = value; }
        public bool TrkCalsOrx1QEC_enable { get => box["ORx1 QEC"].Enabled; set => box["ORx1 QEC"].Enabled = value; }
        public bool TrkCalsOrx2QEC_value { get => box["ORx2 QEC"].Checked; set => box["ORx2 QEC"].Checked = value; }
        public bool TrkCalsOrx2QEC_enable { get => box["ORx2 QEC"].Enabled; set => box["ORx2 QEC"].Enabled = value; }
        public bool TrkCalsTx1LOL_value { get => box["Tx1 LOL"].Checked; set => box["Tx1 LOL"].Checked = value; }
        public bool TrkCalsTx1LOL_enable { get => box["Tx1 LOL"].Enabled; set => box["Tx1 LOL"].Enabled = value; }
        public bool TrkCalsTx2LOL_value { get => box["Tx2 LOL"].Checked; set => box["Tx2 LOL"].Checked = value; }
        public bool TrkCalsTx2LOL_enable { get => box["Tx2 LOL"].Enabled; set => box["Tx2 LOL"].Enabled = value; }
        public bool TrkCalsTx1QEC_value { get => box["Tx1 QEC"].Checked; set => box["Tx1 QEC"].Checked = value; }
        public bool TrkCalsTx1QEC_enable { get => box["Tx1 QEC"].Enabled; set => box["Tx1 QEC"].Enabled = value; }
        public bool TrkCalsTx2QEC_value { get => box["Tx2 QEC"].Checked; set => box["Tx2 QEC"].Checked = value; }
        public bool TrkCalsTx2QEC_enable { get => box["Tx2 QEC"].Enabled; set => box["Tx2 QEC"].Enabled = value; }
        public bool TrkCalsRx1Hd2_value { get => box["Rx1 HD2"].Checked; set => box["Rx1 HD2"].Checked = value; }
        public bool TrkCalsRx1Hd2_enable { get => box["Rx1 HD2"].Enabled; set => box["Rx1 HD2"].Enabled = value; }
        public bool TrkCalsRx2Hd2_value { get => box["Rx2 HD2"].Checked; set => box["Rx2 HD2"].Checked = value; }
        public bool TrkCalsRx2Hd2_enable { get => box["Rx2 HD2"].Enabled; set => box["Rx2 HD2"].Enabled = value; }
        /// <summary>
        /// The HD2 side box has a value property only, so its Enabled state is not exposed here.
        /// </summary>
        public bool TrkCalsHd2PosNeg_value { get => box["HD2 Pos/Neg"].Checked; set => box["HD2 Pos/Neg"].Checked = value; }
    }
}
