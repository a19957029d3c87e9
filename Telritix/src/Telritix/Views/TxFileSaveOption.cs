/*
 * Shows a dialog for choosing whether to save Tx1 data, Tx2 data or both. The constructor builds
 * the controls, then enables or checks each box from the Txch value in the shared Variables
 * instance. OK and Cancel set DialogResult, so the caller reads the public checkboxes once the
 * dialog closes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telritix.Views
{
    /// <summary>
    /// Defines a Form class which has the controls to save the Tx1 and Tx2 data files
    /// </summary>
    public class TxFileSaveOption : Form
    {
        #region Private Fields

        /// <summary>
        /// Displays the Ok button to apply the changes
        /// </summary>
        private Button btFileSaveOkClick;

        /// <summary>
        /// Displays the Cancel button to cancel the changes
        /// </summary>
        private Button btFileSaveCancelClick;

        /// <summary>
        /// Shared singleton; only its Txch value is read, once, in the constructor.
        /// </summary>
        private Telritix.Generic.Variables TaliseVariables = Generic.Variables.Instance;
        /// <summary>
        /// Defines the checkbox to save the Tx1 data files
        /// </summary>
        public CheckBox cbSaveTx1DataFile;

        /// <summary>
        /// Defines the checkbox to save the Tx2 data files
        /// </summary>
        public CheckBox cbSaveTx2DataFile;

        /// <summary>
        /// Holds the form components
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Public Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TxFileSaveOption"/> form class.
        /// </summary>
        public TxFileSaveOption()
        {
            // Must run first: the checkboxes are null until created here. Their designer defaults
            // are Tx1 checked, Tx2 unchecked, both enabled.
            InitializeComponent();

            // Txch selects which boxes the user may change; for a value outside 0 to 3 no branch
            // runs and the designer defaults stay.
            if (TaliseVariables.Txch == 1)
            {
                this.cbSaveTx1DataFile.Enabled = true;
                this.cbSaveTx1DataFile.Checked = true;
                // Tx2 stays unchecked from the designer, so only Tx1 is selected.
                this.cbSaveTx2DataFile.Enabled = false;
            }
            else if (TaliseVariables.Txch == 2)
            {
                this.cbSaveTx2DataFile.Enabled = true;
                this.cbSaveTx2DataFile.Checked = true;
                // Tx1 starts checked from the designer, so it is cleared as well as disabled.
                this.cbSaveTx1DataFile.Enabled = false;
                this.cbSaveTx1DataFile.Checked = false;
            }
            else if (TaliseVariables.Txch == 3)
            {
                // Tx1 remains checked from the designer, so Tx1 alone is preselected.
                this.cbSaveTx1DataFile.Enabled = true;
                this.cbSaveTx2DataFile.Enabled = true;
            }
            else if(TaliseVariables.Txch == 0)
            {
                // With Txch 0 both boxes end disabled and unchecked.
                this.cbSaveTx1DataFile.Enabled = false;
                this.cbSaveTx1DataFile.Checked = false;
                this.cbSaveTx2DataFile.Enabled = false;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Disposes the form components and control handles
        /// </summary>
        /// <param name="disposing">Defines the component values which has to be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the form controls and their respective event handlers
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TxFileSaveOption));
            this.btFileSaveOkClick = new System.Windows.Forms.Button();
            this.btFileSaveCancelClick = new System.Windows.Forms.Button();
            this.cbSaveTx1DataFile = new System.Windows.Forms.CheckBox();
            this.cbSaveTx2DataFile = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btFileSaveOkClick
            // 
            this.btFileSaveOkClick.BackColor = System.Drawing.SystemColors.Control;
            this.btFileSaveOkClick.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btFileSaveOkClick.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btFileSaveOkClick.Location = new System.Drawing.Point(23, 84);
            this.btFileSaveOkClick.Name = "btFileSaveOkClick";
            this.btFileSaveOkClick.Size = new System.Drawing.Size(75, 23);
            this.btFileSaveOkClick.TabIndex = 2;
            this.btFileSaveOkClick.Text = "OK";
            this.btFileSaveOkClick.UseVisualStyleBackColor = true;
            // 
            // btFileSaveCancelClick
            // 
            this.btFileSaveCancelClick.BackColor = System.Drawing.SystemColors.Control;
            this.btFileSaveCancelClick.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btFileSaveCancelClick.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btFileSaveCancelClick.Location = new System.Drawing.Point(104, 84);
            this.btFileSaveCancelClick.Name = "btFileSaveCancelClick";
            this.btFileSaveCancelClick.Size = new System.Drawing.Size(75, 23);
            this.btFileSaveCancelClick.TabIndex = 3;
            this.btFileSaveCancelClick.Text = "Cancel";
            this.btFileSaveCancelClick.UseVisualStyleBackColor = true;
            // 
            // cbSaveTx1DataFile
            // 
            this.cbSaveTx1DataFile.AutoSize = true;
            this.cbSaveTx1DataFile.Checked = true;
            this.cbSaveTx1DataFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSaveTx1DataFile.Location = new System.Drawing.Point(24, 12);
            this.cbSaveTx1DataFile.Name = "cbSaveTx1DataFile";
            this.cbSaveTx1DataFile.Size = new System.Drawing.Size(130, 22);
            this.cbSaveTx1DataFile.TabIndex = 0;
            this.cbSaveTx1DataFile.Text = "Save Tx1 Data";
            this.cbSaveTx1DataFile.UseVisualStyleBackColor = true;
            // 
            // cbSaveTx2DataFile
            // 
            this.cbSaveTx2DataFile.AutoSize = true;
            this.cbSaveTx2DataFile.Location = new System.Drawing.Point(24, 49);
            this.cbSaveTx2DataFile.Name = "cbSaveTx2DataFile";
            this.cbSaveTx2DataFile.Size = new System.Drawing.Size(130, 22);
            this.cbSaveTx2DataFile.TabIndex = 1;
            this.cbSaveTx2DataFile.Text = "Save Tx2 Data";
            this.cbSaveTx2DataFile.UseVisualStyleBackColor = true;
            // 
            // TxFileSaveOption
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(212, 124);
            this.Controls.Add(this.btFileSaveCancelClick);
            this.Controls.Add(this.btFileSaveOkClick);
            this.Controls.Add(this.cbSaveTx2DataFile);
            this.Controls.Add(this.cbSaveTx1DataFile);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TxFileSaveOption";
            this.Text = "Tx Save Options";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
