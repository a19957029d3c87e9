/*
 * Three grid pieces are defined here. DataGridViewNumericUpDownCell stores a decimal and shows it
 * as text with DecimalPlaces digits. When an edit starts, the cell copies its limits into a
 * DataGridViewNumericUpDownEditingControl and clamps the start value into range. The editor hands
 * its value back as a formatted string, which ParseFormattedValue clamps and rounds again before
 * storing. Each change in the editor marks the current cell dirty, so the grid treats the edit as
 * pending. DataGridViewDisableButtonCell is separate: it draws a flat grey button while Enabled is
 * false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace DataGridViewNumericUpDownElements
{
    /// <summary>
    /// Grid cell holding a decimal, shown with DecimalPlaces digits and edited with a
    /// NumericUpDown limited to Minimum..Maximum, stepping by Increment.
    /// </summary>
    public class DataGridViewNumericUpDownCell : DataGridViewCell
    {
        /// <summary>
        /// With these defaults a new cell edits whole numbers from 0 to 100 in steps of 1.
        /// </summary>
        public int DecimalPlaces { get; set; }
        public decimal Minimum { get; set; }
        public decimal Maximum { get; set; } = 100;
        public decimal Increment { get; set; } = 1;

        public override Type EditType => typeof(DataGridViewNumericUpDownEditingControl);
        public override Type ValueType => typeof(decimal);
        public override Type FormattedValueType => typeof(string);

        public override object Clone()
        {
            // The grid builds new cells by cloning a template, and base.Clone does not know these
            // four properties; without the copies a cloned cell would fall back to the 0..100
            // defaults.
            DataGridViewNumericUpDownCell cell = (DataGridViewNumericUpDownCell)base.Clone();
            cell.DecimalPlaces = DecimalPlaces;
            cell.Minimum = Minimum;
            cell.Maximum = Maximum;
            cell.Increment = Increment;
            return cell;
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            DataGridViewNumericUpDownEditingControl editor = (DataGridViewNumericUpDownEditingControl)DataGridView.EditingControl;
            editor.DecimalPlaces = DecimalPlaces;
            editor.Minimum = Minimum;
            editor.Maximum = Maximum;
            editor.Increment = Increment;
            // The start value is clamped before it is assigned. For example, with Minimum 0 and
            // Maximum 100, an initial "250" opens the editor at 100.
            editor.Value = Math.Min(Maximum, Math.Max(Minimum, Convert.ToDecimal(initialFormattedValue, CultureInfo.CurrentCulture)));
            // The cell style is applied after the numbers are set, so the editor takes the grid's
            // font and colours.
            editor.ApplyCellStyleToEditingControl(dataGridViewCellStyle);
        }

        // The grid hides only its own editors when an edit ends (Mono): a left one took the next edit's keys.
        public override void DetachEditingControl()
        {
            DataGridView.EditingControl.Visible = false;
            // Mono's grid keeps a cell's editor until the cell lets it go: a later check box's commit read this one's number.
            typeof(DataGridView).GetProperty("EditingControlInternal", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(DataGridView, null);
            base.DetachEditingControl();
        }

        // Typing a number starts an edit, as in a text cell.
        public override bool KeyEntersEditMode(KeyEventArgs e)
        {
            // Only digit keys start an edit, so a minus sign or a decimal point typed on an idle
            // cell does nothing.
            return (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The Selected flag chooses between the selection colours and the normal colours for
            // both the background and the text.
            bool selected = (cellState & DataGridViewElementStates.Selected) != 0;
            using (Brush background = new SolidBrush(selected ? cellStyle.SelectionBackColor : cellStyle.BackColor))
            {
                graphics.FillRectangle(background, cellBounds);
            }
            PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            // The text drawn comes from GetFormattedValue, left-aligned and vertically centred. No
            // spin buttons are drawn outside an edit.
            TextRenderer.DrawText(graphics, formattedValue as string, cellStyle.Font, cellBounds, selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // A null value shows as an empty cell. Otherwise, for example, 3.14159 with
            // DecimalPlaces 2 shows as "3.14" in the current culture's decimal separator.
            return value == null ? string.Empty : Convert.ToDecimal(value).ToString("F" + DecimalPlaces, CultureInfo.CurrentCulture);
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            // The value is clamped first and rounded after, and Math.Round on a decimal rounds
            // halves to even. With Minimum 0, Maximum 100 and DecimalPlaces 2: "123.456" gives
            // 100, "-5" gives 0 and "1.005" gives 1.00.
            return Math.Round(Math.Min(Maximum, Math.Max(Minimum, Convert.ToDecimal(formattedValue, CultureInfo.CurrentCulture))), DecimalPlaces);
        }
    }

    /// <summary>
    /// The NumericUpDown a DataGridViewNumericUpDownCell is edited with.
    /// </summary>
    public class DataGridViewNumericUpDownEditingControl : NumericUpDown, IDataGridViewEditingControl
    {
        public DataGridView EditingControlDataGridView { get; set; }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }
        public Cursor EditingPanelCursor => Cursors.Default;
        public bool RepositionEditingControlOnValueChange => false;

        public object EditingControlFormattedValue
        {
            get
            {
                // Typed text that Mono's Value has not taken yet is taken as Enter would take it.
                if (Text != Value.ToString("F" + DecimalPlaces, CultureInfo.CurrentCulture)) ValidateEditText();
                // The value is formatted the same way as GetFormattedValue, so ParseFormattedValue
                // reads back exactly what the cell would display.
                return Value.ToString("F" + DecimalPlaces, CultureInfo.CurrentCulture);
            }
            // The incoming text is parsed with the current culture, matching the format used by
            // the getter.
            set => Value = Convert.ToDecimal(value, CultureInfo.CurrentCulture);
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) => EditingControlFormattedValue;

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            Keys key = keyData & Keys.KeyCode;
            // Arrow, Home and End keys stay with the NumericUpDown for stepping and caret moves.
            // Any other key goes to the control only when the grid does not claim it.
            return key == Keys.Up || key == Keys.Down || key == Keys.Left || key == Keys.Right || key == Keys.Home || key == Keys.End || !dataGridViewWantsInputKey;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
            {
                // Selecting the whole text lets the first typed digit replace the old number.
                Select(0, Text.Length);
            }
        }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            // The flag and the dirty notice tell the grid that a value is pending to commit. The
            // null check covers changes made before the control is attached to a grid, such as
            // during setup.
            EditingControlValueChanged = true;
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
        }
    }

    /// <summary>
    /// Button cell that can be shown disabled (grey, flat) while Enabled is false.
    /// </summary>
    public class DataGridViewDisableButtonCell : DataGridViewButtonCell
    {
        public bool Enabled { get; set; } = true;

        public override object Clone()
        {
            DataGridViewDisableButtonCell cell = (DataGridViewDisableButtonCell)base.Clone();
            cell.Enabled = Enabled;
            return cell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // An enabled cell paints exactly as a normal button cell.
            if (Enabled)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }
            using (Brush background = new SolidBrush(cellStyle.BackColor))
            {
                graphics.FillRectangle(background, cellBounds);
            }
            PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            // The button is inset 2 pixels inside the cell's border. ButtonState.Inactive gives
            // the flat disabled face, and SystemColors.GrayText draws the caption grey.
            Rectangle button = Rectangle.Inflate(cellBounds, -2, -2);
            ControlPaint.DrawButton(graphics, button, ButtonState.Inactive);
            TextRenderer.DrawText(graphics, formattedValue as string, cellStyle.Font, button, SystemColors.GrayText);
        }
    }
}
