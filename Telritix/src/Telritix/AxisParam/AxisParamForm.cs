/*
 * Asks the user for a minimum and a maximum axis value in two numeric boxes. The caller sets the
 * labels, the box limits through the nudMin/nudMax properties and the start values, then shows the
 * form. The OK click copies both box values into MinValue and MaxValue and sets Result. Cancel
 * leaves all three properties as they were.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telritix.AxisParam
{
    /// <summary>
    /// Dialog asking for a plot axis range. The caller sets the labels, the limits and the
    /// start values; after OK, Result is true and MinValue / MaxValue hold the range.
    /// </summary>
    public class AxisParamForm : Form
    {
        public Label lblMin = new Label();
        public Label lblMax = new Label();
        public NumericUpDown nudMinValue = new NumericUpDown();
        public NumericUpDown nudMaxValue = new NumericUpDown();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        public bool Result { get; set; }
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }

        /// <summary>
        /// These wrap the boxes' own Minimum and Maximum, so set them before the start values:
        /// NumericUpDown throws when Value is given outside its range.
        /// </summary>
        public decimal nudMinMinimum { get { return nudMinValue.Minimum; } set { nudMinValue.Minimum = value; } }
        public decimal nudMinMaximum { get { return nudMinValue.Maximum; } set { nudMinValue.Maximum = value; } }
        public decimal nudMaxMinimum { get { return nudMaxValue.Minimum; } set { nudMaxValue.Minimum = value; } }
        public decimal nudMaxMaximum { get { return nudMaxValue.Maximum; } set { nudMaxValue.Maximum = value; } }

        public AxisParamForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // With Manual placement the form opens at the Location the caller sets.
            StartPosition = FormStartPosition.Manual;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(260, 110);
            Place(lblMin, 10, 12, 110);
            Place(nudMinValue, 130, 10, 120);
            Place(lblMax, 10, 42, 110);
            Place(nudMaxValue, 130, 40, 120);
            nudMinValue.DecimalPlaces = nudMaxValue.DecimalPlaces = 2;
            btnOk.Text = "OK";
            btnCancel.Text = "Cancel";
            Place(btnOk, 90, 75, 75);
            Place(btnCancel, 175, 75, 75);
            btnOk.DialogResult = DialogResult.OK;
            btnCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            // Enter reaches this handler too, because AcceptButton clicks btnOk; Escape closes
            // through btnCancel without running it.
            btnOk.Click += (sender, e) =>
            {
                MinValue = nudMinValue.Value;
                MaxValue = nudMaxValue.Value;
                Result = true;
            };
        }

        /// <summary>
        /// Only position and width are set here; each control keeps its default height.
        /// </summary>
        private void Place(Control control, int x, int y, int width)
        {
            control.Location = new Point(x, y);
            control.Width = width;
            Controls.Add(control);
        }
    }
}
