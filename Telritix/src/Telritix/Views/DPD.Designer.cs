namespace Telritix.Views
{
    partial class DPD
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title2 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.tbDPD = new System.Windows.Forms.TabPage();
            this.spDPD = new System.Windows.Forms.SplitContainer();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnGetCalStatus2 = new System.Windows.Forms.Button();
            this.btnGetCalStatus1 = new System.Windows.Forms.Button();
            this.lbStatus = new System.Windows.Forms.Label();
            this.dgvDPD = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rtbStatusLog = new System.Windows.Forms.RichTextBox();
            this.spGraphs = new System.Windows.Forms.SplitContainer();
            this.scAMGraphs = new System.Windows.Forms.SplitContainer();
            this.AM_AMChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.AM_PMChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabCtrlTDDSwitching = new System.Windows.Forms.TabControl();
            this.tbDPD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spDPD)).BeginInit();
            this.spDPD.Panel1.SuspendLayout();
            this.spDPD.Panel2.SuspendLayout();
            this.spDPD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDPD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spGraphs)).BeginInit();
            this.spGraphs.Panel1.SuspendLayout();
            this.spGraphs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scAMGraphs)).BeginInit();
            this.scAMGraphs.Panel1.SuspendLayout();
            this.scAMGraphs.Panel2.SuspendLayout();
            this.scAMGraphs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AM_AMChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AM_PMChart)).BeginInit();
            this.tabCtrlTDDSwitching.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbDPD
            // 
            this.tbDPD.AutoScroll = true;
            this.tbDPD.BackColor = System.Drawing.Color.White;
            this.tbDPD.Controls.Add(this.spDPD);
            this.tbDPD.Location = new System.Drawing.Point(4, 22);
            this.tbDPD.Margin = new System.Windows.Forms.Padding(5);
            this.tbDPD.Name = "tbDPD";
            this.tbDPD.Padding = new System.Windows.Forms.Padding(5);
            this.tbDPD.Size = new System.Drawing.Size(973, 789);
            this.tbDPD.TabIndex = 1;
            this.tbDPD.Text = "DPD";
            this.tbDPD.UseVisualStyleBackColor = true;
            // 
            // spDPD
            // 
            this.spDPD.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.spDPD.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.spDPD.IsSplitterFixed = true;
            this.spDPD.Location = new System.Drawing.Point(8, 8);
            this.spDPD.Name = "spDPD";
            // 
            // spDPD.Panel1
            // 
            this.spDPD.Panel1.Controls.Add(this.btnStart);
            this.spDPD.Panel1.Controls.Add(this.btnGetCalStatus2);
            this.spDPD.Panel1.Controls.Add(this.btnGetCalStatus1);
            this.spDPD.Panel1.Controls.Add(this.lbStatus);
            this.spDPD.Panel1.Controls.Add(this.dgvDPD);
            this.spDPD.Panel1.Controls.Add(this.rtbStatusLog);
            // 
            // spDPD.Panel2
            // 
            this.spDPD.Panel2.AutoScroll = true;
            this.spDPD.Panel2.Controls.Add(this.spGraphs);
            this.spDPD.Size = new System.Drawing.Size(957, 773);
            this.spDPD.SplitterDistance = 210;
            this.spDPD.TabIndex = 4;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(21, 469);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(147, 27);
            this.btnStart.TabIndex = 197;
            this.btnStart.TabStop = false;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnGetCalStatus2
            // 
            this.btnGetCalStatus2.Enabled = false;
            this.btnGetCalStatus2.Location = new System.Drawing.Point(21, 419);
            this.btnGetCalStatus2.Name = "btnGetCalStatus2";
            this.btnGetCalStatus2.Size = new System.Drawing.Size(147, 27);
            this.btnGetCalStatus2.TabIndex = 197;
            this.btnGetCalStatus2.TabStop = false;
            this.btnGetCalStatus2.Text = "Get Tx2 DPD Status";
            this.btnGetCalStatus2.UseVisualStyleBackColor = true;
            this.btnGetCalStatus2.Click += new System.EventHandler(this.btnGetCalStatus2_Click);
            // 
            // btnGetCalStatus1
            // 
            this.btnGetCalStatus1.Enabled = false;
            this.btnGetCalStatus1.Location = new System.Drawing.Point(21, 375);
            this.btnGetCalStatus1.Name = "btnGetCalStatus1";
            this.btnGetCalStatus1.Size = new System.Drawing.Size(147, 27);
            this.btnGetCalStatus1.TabIndex = 197;
            this.btnGetCalStatus1.Text = "Get Tx1 DPD Status";
            this.btnGetCalStatus1.UseVisualStyleBackColor = true;
            this.btnGetCalStatus1.Click += new System.EventHandler(this.btnGetCalStatus1_Click);
            // 
            // lbStatus
            // 
            this.lbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbStatus.AutoSize = true;
            this.lbStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbStatus.Location = new System.Drawing.Point(8, 131);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(81, 16);
            this.lbStatus.TabIndex = 196;
            this.lbStatus.Text = "Status Log";
            // 
            // dgvDPD
            // 
            this.dgvDPD.AllowUserToAddRows = false;
            this.dgvDPD.AllowUserToDeleteRows = false;
            this.dgvDPD.AllowUserToResizeRows = false;
            this.dgvDPD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvDPD.BackgroundColor = System.Drawing.Color.White;
            this.dgvDPD.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDPD.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvDPD.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDPD.ColumnHeadersVisible = false;
            this.dgvDPD.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDPD.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvDPD.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvDPD.Location = new System.Drawing.Point(3, 4);
            this.dgvDPD.Name = "dgvDPD";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDPD.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvDPD.RowHeadersVisible = false;
            this.dgvDPD.Size = new System.Drawing.Size(200, 126);
            this.dgvDPD.TabIndex = 195;
            this.dgvDPD.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDPD_CellContentClick);
            this.dgvDPD.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDPD_CellValueChanged);
            // 
            // Column1
            // 
            this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // rtbStatusLog
            // 
            this.rtbStatusLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbStatusLog.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.rtbStatusLog.Location = new System.Drawing.Point(3, 160);
            this.rtbStatusLog.Name = "rtbStatusLog";
            this.rtbStatusLog.ReadOnly = true;
            this.rtbStatusLog.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtbStatusLog.Size = new System.Drawing.Size(200, 193);
            this.rtbStatusLog.TabIndex = 1;
            this.rtbStatusLog.Text = "";
            // 
            // spGraphs
            // 
            this.spGraphs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.spGraphs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spGraphs.IsSplitterFixed = true;
            this.spGraphs.Location = new System.Drawing.Point(0, 0);
            this.spGraphs.Name = "spGraphs";
            this.spGraphs.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // spGraphs.Panel1
            // 
            this.spGraphs.Panel1.Controls.Add(this.scAMGraphs);
            this.spGraphs.Size = new System.Drawing.Size(743, 773);
            this.spGraphs.SplitterDistance = 456;
            this.spGraphs.TabIndex = 3;
            // 
            // scAMGraphs
            // 
            this.scAMGraphs.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.scAMGraphs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.scAMGraphs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scAMGraphs.Location = new System.Drawing.Point(0, 0);
            this.scAMGraphs.Name = "scAMGraphs";
            // 
            // scAMGraphs.Panel1
            // 
            this.scAMGraphs.Panel1.Controls.Add(this.AM_AMChart);
            this.scAMGraphs.Panel1MinSize = 300;
            // 
            // scAMGraphs.Panel2
            // 
            this.scAMGraphs.Panel2.Controls.Add(this.AM_PMChart);
            this.scAMGraphs.Panel2MinSize = 300;
            this.scAMGraphs.Size = new System.Drawing.Size(743, 456);
            this.scAMGraphs.SplitterDistance = 357;
            this.scAMGraphs.TabIndex = 3;
            // 
            // AM_AMChart
            // 
            chartArea1.Name = "ChartArea1";
            this.AM_AMChart.ChartAreas.Add(chartArea1);
            this.AM_AMChart.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("Legend1"));
            this.AM_AMChart.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("Legend2"));
            this.AM_AMChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AM_AMChart.Location = new System.Drawing.Point(0, 0);
            this.AM_AMChart.Name = "AM_AMChart";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            series2.ChartArea = "ChartArea1";
            series2.Legend = "Legend2";
            series2.Name = "Series2";
            this.AM_AMChart.Series.Add(series1);
            this.AM_AMChart.Series.Add(series2);
            this.AM_AMChart.Size = new System.Drawing.Size(353, 452);
            this.AM_AMChart.TabIndex = 1;
            this.AM_AMChart.Text = "AM AM Plot";
            title1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            title1.Name = "Title1";
            title1.Text = "AM AM Plot";
            this.AM_AMChart.Titles.Add(title1);
            // 
            // AM_PMChart
            // 
            chartArea2.Name = "ChartArea1";
            this.AM_PMChart.ChartAreas.Add(chartArea2);
            this.AM_PMChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AM_PMChart.Location = new System.Drawing.Point(0, 0);
            this.AM_PMChart.Name = "AM_PMChart";
            series3.ChartArea = "ChartArea1";
            series3.Name = "Series1";
            series4.ChartArea = "ChartArea1";
            series4.Name = "Series2";
            this.AM_PMChart.Series.Add(series3);
            this.AM_PMChart.Series.Add(series4);
            this.AM_PMChart.Size = new System.Drawing.Size(378, 452);
            this.AM_PMChart.TabIndex = 2;
            this.AM_PMChart.Text = "chart1";
            title2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            title2.Name = "Title1";
            title2.Text = "AM PM Plot";
            this.AM_PMChart.Titles.Add(title2);
            // 
            // tabCtrlTDDSwitching
            // 
            this.tabCtrlTDDSwitching.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCtrlTDDSwitching.Controls.Add(this.tbDPD);
            this.tabCtrlTDDSwitching.Location = new System.Drawing.Point(2, 2);
            this.tabCtrlTDDSwitching.Margin = new System.Windows.Forms.Padding(2);
            this.tabCtrlTDDSwitching.Name = "tabCtrlTDDSwitching";
            this.tabCtrlTDDSwitching.SelectedIndex = 0;
            this.tabCtrlTDDSwitching.Size = new System.Drawing.Size(981, 815);
            this.tabCtrlTDDSwitching.TabIndex = 0;
            this.tabCtrlTDDSwitching.Resize += new System.EventHandler(this.tabCtrlTDDSwitching_Resize);
            // 
            // DPD
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tabCtrlTDDSwitching);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "DPD";
            this.Size = new System.Drawing.Size(1000, 820);
            this.tbDPD.ResumeLayout(false);
            this.spDPD.Panel1.ResumeLayout(false);
            this.spDPD.Panel1.PerformLayout();
            this.spDPD.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spDPD)).EndInit();
            this.spDPD.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDPD)).EndInit();
            this.spGraphs.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spGraphs)).EndInit();
            this.spGraphs.ResumeLayout(false);
            this.scAMGraphs.Panel1.ResumeLayout(false);
            this.scAMGraphs.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scAMGraphs)).EndInit();
            this.scAMGraphs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.AM_AMChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AM_PMChart)).EndInit();
            this.tabCtrlTDDSwitching.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabCtrlTDDSwitching;
        private System.Windows.Forms.TabPage tbDPD;
        private System.Windows.Forms.SplitContainer spDPD;
        private System.Windows.Forms.Button btnGetCalStatus2;
        private System.Windows.Forms.Button btnGetCalStatus1;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.DataGridView dgvDPD;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.RichTextBox rtbStatusLog;
        private System.Windows.Forms.DataVisualization.Charting.Chart AM_AMChart;
        private System.Windows.Forms.SplitContainer spGraphs;
        private System.Windows.Forms.DataVisualization.Charting.Chart AM_PMChart;
        private System.Windows.Forms.SplitContainer scAMGraphs;
        private System.Windows.Forms.Button btnStart;
    }
}
