namespace Telritix.Views
{
    partial class TDDSwitching
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.TDD = new System.Windows.Forms.TabPage();
            this.scTDD = new System.Windows.Forms.SplitContainer();
            this.dgvTDDSettings = new System.Windows.Forms.DataGridView();
            this.btnEnable = new System.Windows.Forms.Button();
            this.btnSaveTimings = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnWriteTxData = new System.Windows.Forms.Button();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.TDDChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabCtrlTDDSwitching = new System.Windows.Forms.TabControl();
            this.TDD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scTDD)).BeginInit();
            this.scTDD.Panel1.SuspendLayout();
            this.scTDD.Panel2.SuspendLayout();
            this.scTDD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTDDSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TDDChart)).BeginInit();
            this.tabCtrlTDDSwitching.SuspendLayout();
            this.SuspendLayout();
            // 
            // TDD
            // 
            this.TDD.AutoScroll = true;
            this.TDD.BackColor = System.Drawing.Color.White;
            this.TDD.Controls.Add(this.scTDD);
            this.TDD.Location = new System.Drawing.Point(4, 25);
            this.TDD.Margin = new System.Windows.Forms.Padding(5);
            this.TDD.Name = "TDD";
            this.TDD.Padding = new System.Windows.Forms.Padding(5);
            this.TDD.Size = new System.Drawing.Size(984, 789);
            this.TDD.TabIndex = 1;
            this.TDD.Text = m_viewName;
            this.TDD.UseVisualStyleBackColor = true;
            this.TDD.Enter += new System.EventHandler(this.TDD_Enter);
            // 
            // scTDD
            // 
            this.scTDD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scTDD.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.scTDD.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.scTDD.Location = new System.Drawing.Point(3, 0);
            this.scTDD.Name = "scTDD";
            this.scTDD.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scTDD.Panel1
            // 
            this.scTDD.Panel1.AutoScroll = true;
            this.scTDD.Panel1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.scTDD.Panel1.Controls.Add(this.dgvTDDSettings);
            this.scTDD.Panel1.Controls.Add(this.btnEnable);
            this.scTDD.Panel1.Controls.Add(this.btnSaveTimings);
            this.scTDD.Panel1.Controls.Add(this.btnLoad);
            this.scTDD.Panel1.Controls.Add(this.btnSave);
            this.scTDD.Panel1.Controls.Add(this.btnWriteTxData);
            this.scTDD.Panel1.Controls.Add(this.splitter1);
            this.scTDD.Panel1MinSize = 200;
            // 
            // scTDD.Panel2
            // 
            this.scTDD.Panel2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.scTDD.Panel2.Controls.Add(this.TDDChart);
            this.scTDD.Panel2MinSize = 165;
            this.scTDD.Size = new System.Drawing.Size(980, 781);
            this.scTDD.SplitterDistance = 398;
            this.scTDD.TabIndex = 145;
            // 
            // dgvTDDSettings
            // 
            this.dgvTDDSettings.AllowUserToAddRows = false;
            this.dgvTDDSettings.AllowUserToDeleteRows = false;
            this.dgvTDDSettings.AllowUserToResizeColumns = false;
            this.dgvTDDSettings.AllowUserToResizeRows = false;
            this.dgvTDDSettings.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTDDSettings.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvTDDSettings.BackgroundColor = System.Drawing.Color.White;
            this.dgvTDDSettings.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvTDDSettings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTDDSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTDDSettings.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvTDDSettings.Location = new System.Drawing.Point(0, 0);
            this.dgvTDDSettings.Name = "dgvTDDSettings";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTDDSettings.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTDDSettings.RowHeadersVisible = false;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgvTDDSettings.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvTDDSettings.RowTemplate.Height = 18;
            this.dgvTDDSettings.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvTDDSettings.Size = new System.Drawing.Size(803, 394);
            this.dgvTDDSettings.TabIndex = 143;
            this.dgvTDDSettings.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvTDDSettings_CellValueChanged);
            this.dgvTDDSettings.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvTDDSettings_DataError);
            this.dgvTDDSettings.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvTDDSettings_EditingControlShowing);
            // 
            // btnEnable
            // 
            this.btnEnable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnable.BackColor = System.Drawing.SystemColors.Control;
            this.btnEnable.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnEnable.Location = new System.Drawing.Point(806, 10);
            this.btnEnable.Name = "btnEnable";
            this.btnEnable.Size = new System.Drawing.Size(165, 60);
            this.btnEnable.TabIndex = 0;
            this.btnEnable.Text = "Setup TDD Timings";
            this.btnEnable.UseVisualStyleBackColor = true;
            this.btnEnable.Click += new System.EventHandler(this.btnEnable_Click);
            // 
            // btnSaveTimings
            // 
            this.btnSaveTimings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveTimings.BackColor = System.Drawing.SystemColors.Control;
            this.btnSaveTimings.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnSaveTimings.Location = new System.Drawing.Point(806, 298);
            this.btnSaveTimings.Name = "btnSaveTimings";
            this.btnSaveTimings.Size = new System.Drawing.Size(165, 60);
            this.btnSaveTimings.TabIndex = 4;
            this.btnSaveTimings.Text = "Save TDD Times To Log";
            this.btnSaveTimings.UseVisualStyleBackColor = true;
            this.btnSaveTimings.Click += new System.EventHandler(this.btnSaveTimings_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoad.BackColor = System.Drawing.SystemColors.Control;
            this.btnLoad.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnLoad.Location = new System.Drawing.Point(806, 226);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(165, 60);
            this.btnLoad.TabIndex = 3;
            this.btnLoad.Text = "Load TDD Frame Timing From Text File";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackColor = System.Drawing.SystemColors.Control;
            this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnSave.Location = new System.Drawing.Point(806, 154);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(165, 60);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save TDD Frame Timing To Text File";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnWriteTxData
            // 
            this.btnWriteTxData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnWriteTxData.BackColor = System.Drawing.SystemColors.Control;
            this.btnWriteTxData.Enabled = false;
            this.btnWriteTxData.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnWriteTxData.Location = new System.Drawing.Point(806, 82);
            this.btnWriteTxData.Name = "btnWriteTxData";
            this.btnWriteTxData.Size = new System.Drawing.Size(165, 60);
            this.btnWriteTxData.TabIndex = 1;
            this.btnWriteTxData.Text = "Enable Tx Data Transmit";
            this.btnWriteTxData.UseVisualStyleBackColor = true;
            this.btnWriteTxData.Click += new System.EventHandler(this.btnWriteTxData_Click);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(803, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(173, 394);
            this.splitter1.TabIndex = 144;
            this.splitter1.TabStop = false;
            // 
            // TDDChart
            // 
            this.TDDChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            chartArea1.AxisX.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.LabelAutoFitMaxFontSize = 50;
            chartArea1.AxisX.MajorTickMark.Enabled = false;
            chartArea1.AxisX.Maximum = 0D;
            chartArea1.AxisX.Minimum = -1D;
            chartArea1.AxisY.MajorGrid.Interval = 1000D;
            chartArea1.AxisY.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
            chartArea1.AxisY.MajorTickMark.Interval = 1000D;
            chartArea1.AxisY.Maximum = 10000D;
            chartArea1.AxisY.Minimum = 0D;
            chartArea1.AxisY.MinorGrid.Interval = 500D;
            chartArea1.AxisY.Title = "Time (us)";
            chartArea1.Name = "ChartArea1";
            this.TDDChart.ChartAreas.Add(chartArea1);
            this.TDDChart.Location = new System.Drawing.Point(0, 0);
            this.TDDChart.Margin = new System.Windows.Forms.Padding(0);
            this.TDDChart.Name = "TDDChart";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.RangeBar;
            series1.Name = "Series1";
            series1.YValuesPerPoint = 2;
            this.TDDChart.Series.Add(series1);
            this.TDDChart.Size = new System.Drawing.Size(974, 375);
            this.TDDChart.TabIndex = 144;
            this.TDDChart.Text = "chart2";
            title1.ForeColor = System.Drawing.Color.Red;
            title1.Name = "Title1";
            title1.Visible = false;
            this.TDDChart.Titles.Add(title1);
            // 
            // tabCtrlTDDSwitching
            // 
            this.tabCtrlTDDSwitching.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCtrlTDDSwitching.Controls.Add(this.TDD);
            this.tabCtrlTDDSwitching.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tabCtrlTDDSwitching.Location = new System.Drawing.Point(2, 2);
            this.tabCtrlTDDSwitching.Margin = new System.Windows.Forms.Padding(2);
            this.tabCtrlTDDSwitching.Name = "tabCtrlTDDSwitching";
            this.tabCtrlTDDSwitching.SelectedIndex = 0;
            this.tabCtrlTDDSwitching.Size = new System.Drawing.Size(992, 818);
            this.tabCtrlTDDSwitching.TabIndex = 0;
            // 
            // TDDSwitching
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tabCtrlTDDSwitching);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "TDDSwitching";
            this.Size = new System.Drawing.Size(1006, 820);
            this.TDD.ResumeLayout(false);
            this.scTDD.Panel1.ResumeLayout(false);
            this.scTDD.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scTDD)).EndInit();
            this.scTDD.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTDDSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TDDChart)).EndInit();
            this.tabCtrlTDDSwitching.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabCtrlTDDSwitching;
        private System.Windows.Forms.TabPage TDD;
        private System.Windows.Forms.DataVisualization.Charting.Chart TDDChart;
        private System.Windows.Forms.Button btnEnable;
        private System.Windows.Forms.Button btnWriteTxData;
        private System.Windows.Forms.SplitContainer scTDD;
        private System.Windows.Forms.DataGridView dgvTDDSettings;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnSaveTimings;
    }
}
