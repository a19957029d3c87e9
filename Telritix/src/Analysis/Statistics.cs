/*
 * A user control that shows five measurement values in a two-column grid, with labels on the left
 * and values on the right. The value setters only store numbers in fields and do not touch the
 * grid. DisplayStatisticsTable must run first to create the rows and write the labels.
 * DisplayStats then writes the formatted values into the second column. StatsName sets the group
 * box caption.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

namespace Analysis
{
    public partial class Statistics : UserControl
    {
        public Statistics()
        {
            InitializeComponent();

        }

        #region Accessors
        /// <summary>
        /// Write-only: a new value appears only after DisplayStats runs.
        /// </summary>
        public double FundFreq
        {
            set { _fundFreq = value; }
        }

        public double FundPower
        {
            set { _fundPower = value; }
        }

        public double ImagePowerdBFS
        {
            set { _imagePowerdBFS = value; }
        }

        public double ImagePowerdBc
        {
            set { _imagePowerdBc = value; }
        }

        public double DcOffset
        {
            set { _dcOffset = value; }
        }

        public string StatsName
        {
            set { gbHeader.Text = value; }
        }
        #endregion
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Data Table Summary
        public void DisplayStatisticsTable()
        {
            // numRows and numColumns (5 and 2) must stay in step with displayLabels and the
            // SummaryTableRows enum, because the loop and DisplayStats index rows by those.
            dgvStatisticsData.RowCount = numRows;
            dgvStatisticsData.ColumnCount = numColumns;
            // Setting the grid-wide flag makes every cell read-only, including Column2, which the
            // designer leaves editable.
            dgvStatisticsData.ReadOnly = true;

            for (int i = 0; i < displayLabels.Length; i++)
            {

                dgvStatisticsData.Rows[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgvStatisticsData.Rows[i].Cells[(int)SummaryTableColumns.HeaderColumn].Value = displayLabels[i];
            }
        }

        public void DisplayStats()
        {
          // The grid has no rows until DisplayStatisticsTable runs, so this indexing needs that
          // call first. G4 keeps four significant digits, so 2412.345 becomes "2412 MHz" and
          // 123456.7 becomes "1.235E+05 MHz".
          dgvStatisticsData.Rows[(int)SummaryTableRows.FundFrequency].Cells[(int)SummaryTableColumns.UserColumn].Value = _fundFreq.ToString("G4", CultureInfo.InvariantCulture) + " MHz";
          dgvStatisticsData.Rows[(int)SummaryTableRows.FundPower].Cells[(int)SummaryTableColumns.UserColumn].Value = _fundPower.ToString("G4", CultureInfo.InvariantCulture) + " dBFS";
          dgvStatisticsData.Rows[(int)SummaryTableRows.ImagePowerdBFS].Cells[(int)SummaryTableColumns.UserColumn].Value = _imagePowerdBFS.ToString("G4", CultureInfo.InvariantCulture) + " dBFS";
          dgvStatisticsData.Rows[(int)SummaryTableRows.ImagePowerdBc].Cells[(int)SummaryTableColumns.UserColumn].Value = _imagePowerdBc.ToString("G4", CultureInfo.InvariantCulture) + " dBc";
          dgvStatisticsData.Rows[(int)SummaryTableRows.DcOffset].Cells[(int)SummaryTableColumns.UserColumn].Value = _dcOffset.ToString("G4", CultureInfo.InvariantCulture) + " dBFS";
        }            
        #endregion

    }
}
