namespace Analysis
{
	partial class Statistics
	{
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private enum SummaryTableColumns
        {
            HeaderColumn = 0,
            UserColumn = 1,
        }

        private enum SummaryTableRows
        {
            FundFrequency = 0,
            FundPower = 1,
            ImagePowerdBFS = 2,
            ImagePowerdBc = 3,
            DcOffset = 4,
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbHeader = new System.Windows.Forms.GroupBox();
            this.dgvStatisticsData = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStatisticsData)).BeginInit();
            this.SuspendLayout();
            // 
            // gbHeader
            // 
            this.gbHeader.Controls.Add(this.dgvStatisticsData);
            this.gbHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gbHeader.Location = new System.Drawing.Point(0, 0);
            this.gbHeader.Name = "gbHeader";
            this.gbHeader.Size = new System.Drawing.Size(162, 168);
            this.gbHeader.TabIndex = 25;
            this.gbHeader.TabStop = false;
            // 
            // dgvStatisticsData
            // 
            this.dgvStatisticsData.AllowUserToAddRows = false;
            this.dgvStatisticsData.AllowUserToDeleteRows = false;
            this.dgvStatisticsData.AllowUserToResizeRows = false;
            this.dgvStatisticsData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvStatisticsData.BackgroundColor = System.Drawing.Color.White;
            this.dgvStatisticsData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvStatisticsData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvStatisticsData.ColumnHeadersVisible = false;
            this.dgvStatisticsData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,this.Column2});
            this.dgvStatisticsData.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvStatisticsData.Location = new System.Drawing.Point(5, 15);
            this.dgvStatisticsData.Name = "dgvStatisticsData";
            this.dgvStatisticsData.RowHeadersVisible = false;
            this.dgvStatisticsData.Size = new System.Drawing.Size(150, 111);
            this.dgvStatisticsData.TabIndex = 195;
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            // 
            // Statistics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbHeader);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "Statistics";
            this.Size = new System.Drawing.Size(162, 168);
            this.gbHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvStatisticsData)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Private Members
        
        private double _fundFreq;
        private double _fundPower;
        private double _imagePowerdBFS;
        private double _imagePowerdBc;
        private double _dcOffset;
        #endregion

        #region Windows Controls
        private System.Windows.Forms.GroupBox gbHeader;
        private System.Windows.Forms.DataGridView dgvStatisticsData;
        #endregion

        private int numRows = 5;
        private int numColumns = 2;
        private string[] displayLabels = { "Fund Freq (MHz)", "Fund Power (dBFS)", "Image Power (dBFS)", "Image Power (dBc)", "DC Offset (dBFS)" };
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
    }
}
