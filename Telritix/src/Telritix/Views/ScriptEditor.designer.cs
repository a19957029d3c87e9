using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using ManagedIronPython;
using DataClass;
using Telritix.Generic;
using Telritix.Generic.Windows;
using System.Xml.Serialization;
using System.ComponentModel.Composition;

namespace Telritix.Views
{
    partial class ScriptEditor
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
            this.tabCtrlScriptEditor = new System.Windows.Forms.TabControl();
            this.IronPython = new System.Windows.Forms.TabPage();
            this.tabbedScriptEditor1 = new IronPythonWindow.IronPythonControlWindow();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatTDDClementeState = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabCtrlScriptEditor.SuspendLayout();
            this.IronPython.SuspendLayout();
            this.statusStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrlScriptEditor
            // 
            this.tabCtrlScriptEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCtrlScriptEditor.Controls.Add(this.IronPython);
            this.tabCtrlScriptEditor.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tabCtrlScriptEditor.ItemSize = new System.Drawing.Size(42, 18);
            this.tabCtrlScriptEditor.Location = new System.Drawing.Point(2, 2);
            this.tabCtrlScriptEditor.Margin = new System.Windows.Forms.Padding(2);
            this.tabCtrlScriptEditor.Name = "tabCtrlScriptEditor";
            this.tabCtrlScriptEditor.SelectedIndex = 0;
            this.tabCtrlScriptEditor.Size = new System.Drawing.Size(981, 830);
            this.tabCtrlScriptEditor.TabIndex = 1;
            // 
            // IronPython
            // 
            this.IronPython.AutoScroll = true;
            this.IronPython.BackColor = System.Drawing.Color.White;
            this.IronPython.Controls.Add(this.tabbedScriptEditor1);
            this.IronPython.Controls.Add(this.statusStrip2);
            this.IronPython.Location = new System.Drawing.Point(4, 22);
            this.IronPython.Margin = new System.Windows.Forms.Padding(5);
            this.IronPython.Name = "IronPython";
            this.IronPython.Padding = new System.Windows.Forms.Padding(5);
            this.IronPython.Size = new System.Drawing.Size(973, 804);
            this.IronPython.TabIndex = 1;
            this.IronPython.Text = ScriptEditor.m_viewName;
            this.IronPython.UseVisualStyleBackColor = true;
            // 
            // tabbedScriptEditor1
            // 
            this.tabbedScriptEditor1.DllLocation = "";
            this.tabbedScriptEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabbedScriptEditor1.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tabbedScriptEditor1.IronPythonLocation = "";
            this.tabbedScriptEditor1.Location = new System.Drawing.Point(5, 5);
            this.tabbedScriptEditor1.Margin = new System.Windows.Forms.Padding(4);
            this.tabbedScriptEditor1.Name = "tabbedScriptEditor1";
            this.tabbedScriptEditor1.Size = new System.Drawing.Size(963, 772);
            this.tabbedScriptEditor1.TabIndex = 3;
            // 
            // statusStrip2
            // 
            this.statusStrip2.BackColor = System.Drawing.Color.Transparent;
            this.statusStrip2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.statusStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatTDDClementeState});
            this.statusStrip2.Location = new System.Drawing.Point(5, 777);
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.Size = new System.Drawing.Size(963, 22);
            this.statusStrip2.SizingGrip = false;
            this.statusStrip2.TabIndex = 2;
            this.statusStrip2.Text = "statusStrip2";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(104, 17);
            this.toolStripStatusLabel1.Text = "Clemente State";
            this.toolStripStatusLabel1.Visible = false;
            // 
            // toolStripStatTDDClementeState
            // 
            this.toolStripStatTDDClementeState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripStatTDDClementeState.Name = "toolStripStatTDDClementeState";
            this.toolStripStatTDDClementeState.Size = new System.Drawing.Size(48, 17);
            this.toolStripStatTDDClementeState.Text = "NONE";
            this.toolStripStatTDDClementeState.Visible = false;
            // 
            // ScriptEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.tabCtrlScriptEditor);
            this.Name = "ScriptEditor";
            this.Size = new System.Drawing.Size(1000, 835);
            this.tabCtrlScriptEditor.ResumeLayout(false);
            this.IronPython.ResumeLayout(false);
            this.IronPython.PerformLayout();
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabCtrlScriptEditor;
        private System.Windows.Forms.TabPage IronPython;
        private System.Windows.Forms.StatusStrip statusStrip2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatTDDClementeState;
        private bool b_SaveOption;
        private IronPythonWindow.IronPythonControlWindow tabbedScriptEditor1;
    }
}
