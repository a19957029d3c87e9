using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RxSweep
{
    partial class RxSweepDialogBox
    {
        private Label lbTime;
        private CheckBox cbRxGainSweep;
        private NumericUpDown nudTime;
        private Label btGainSweep;
        private Button btStart;
        private GroupBox gbName;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            this.cbRxGainSweep = new System.Windows.Forms.CheckBox();
            this.nudTime = new System.Windows.Forms.NumericUpDown();
            this.lbTime = new System.Windows.Forms.Label();
            this.btGainSweep = new System.Windows.Forms.Label();
            this.btStart = new System.Windows.Forms.Button();
            this.gbName = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudTime)).BeginInit();
            this.gbName.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbRxGainSweep
            // 
            this.cbRxGainSweep.AutoSize = true;
            this.cbRxGainSweep.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbRxGainSweep.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cbRxGainSweep.Location = new System.Drawing.Point(107, 78);
            this.cbRxGainSweep.Name = "cbRxGainSweep";
            this.cbRxGainSweep.Size = new System.Drawing.Size(15, 14);
            this.cbRxGainSweep.TabIndex = 1;
            this.cbRxGainSweep.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbRxGainSweep.UseVisualStyleBackColor = true;
            this.cbRxGainSweep.CheckedChanged += new System.EventHandler(this.cbRxGainSweep_CheckedChanged);
            // 
            // nudTime
            // 
            this.nudTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.nudTime.Location = new System.Drawing.Point(107, 26);
            this.nudTime.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.nudTime.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nudTime.Name = "nudTime";
            this.nudTime.Size = new System.Drawing.Size(80, 22);
            this.nudTime.TabIndex = 2;
            this.nudTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nudTime.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nudTime.ValueChanged += new System.EventHandler(this.nudTime_ValueChanged);
            // 
            // lbTime
            // 
            this.lbTime.AutoSize = true;
            this.lbTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbTime.Location = new System.Drawing.Point(7, 28);
            this.lbTime.Name = "lbTime";
            this.lbTime.Size = new System.Drawing.Size(68, 16);
            this.lbTime.TabIndex = 3;
            this.lbTime.Text = "Time (ms)";
            // 
            // btGainSweep
            // 
            this.btGainSweep.AutoSize = true;
            this.btGainSweep.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btGainSweep.Location = new System.Drawing.Point(7, 76);
            this.btGainSweep.Name = "btGainSweep";
            this.btGainSweep.Size = new System.Drawing.Size(100, 16);
            this.btGainSweep.TabIndex = 3;
            this.btGainSweep.Text = "Rx Gain Sweep";
            // 
            // btStart
            // 
            this.btStart.Location = new System.Drawing.Point(34, 124);
            this.btStart.Name = "btStart";
            this.btStart.Size = new System.Drawing.Size(125, 40);
            this.btStart.TabIndex = 4;
            this.btStart.Text = "Start Rx Sweep";
            this.btStart.UseVisualStyleBackColor = true;
            this.btStart.Click += new System.EventHandler(this.btStart_Click);
            // 
            // gbName
            // 
            this.gbName.Controls.Add(this.btStart);
            this.gbName.Controls.Add(this.btGainSweep);
            this.gbName.Controls.Add(this.lbTime);
            this.gbName.Controls.Add(this.nudTime);
            this.gbName.Controls.Add(this.cbRxGainSweep);
            this.gbName.Location = new System.Drawing.Point(3, 4);
            this.gbName.Name = "gbName";
            this.gbName.Size = new System.Drawing.Size(196, 195);
            this.gbName.TabIndex = 5;
            this.gbName.TabStop = false;
            this.gbName.Text = "Rx Sweep";
            // 
            // RxSweepDialogBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.gbName);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.MinimumSize = new System.Drawing.Size(200, 200);
            this.Name = "RxSweepDialogBox";
            this.Size = new System.Drawing.Size(200, 200);
            ((System.ComponentModel.ISupportInitialize)(this.nudTime)).EndInit();
            this.gbName.ResumeLayout(false);
            this.gbName.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
