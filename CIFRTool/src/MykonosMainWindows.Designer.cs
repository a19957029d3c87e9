namespace CIFR_Tool
{
    partial class MainWindows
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindows));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.programToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updatePlatformFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rebootZynqPlatformToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.shutdownZynqPlatformToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveGuiSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadGuiSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miLoadCustomProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.miClearCustomProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.logToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pythonScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.memoryDumpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dLLHelpFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickStartGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.browseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.traceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPageWelcome = new System.Windows.Forms.TabPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.registerSetClassBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ucStatusMonitor = new SolroVel.StatusMonitor();
            this.menuStrip.SuspendLayout();
            this.tabPageWelcome.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.registerSetClassBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.programToolStripMenuItem,
            this.deviceToolStripMenuItem,
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(378, 26);
            this.menuStrip.TabIndex = 6;
            this.menuStrip.Text = "menuStrip1";
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(76, 22);
            this.connectToolStripMenuItem.Text = "Connect";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.BridgeConnectHandler);
            // 
            // programToolStripMenuItem
            // 
            this.programToolStripMenuItem.AutoToolTip = true;
            this.programToolStripMenuItem.Enabled = false;
            this.programToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.programToolStripMenuItem.Name = "programToolStripMenuItem";
            this.programToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F6;
            this.programToolStripMenuItem.Size = new System.Drawing.Size(78, 22);
            this.programToolStripMenuItem.Text = "Program";
            this.programToolStripMenuItem.ToolTipText = "Short cut to program device F5";
            this.programToolStripMenuItem.Click += new System.EventHandler(this.programToolStripMenuItem_Click);
            // 
            // deviceToolStripMenuItem
            // 
            this.deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.updateToolStripMenuItem,
            this.rebootZynqPlatformToolStripMenuItem,
            this.shutdownZynqPlatformToolStripMenuItem});
            this.deviceToolStripMenuItem.Enabled = false;
            this.deviceToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            this.deviceToolStripMenuItem.Size = new System.Drawing.Size(65, 22);
            this.deviceToolStripMenuItem.Text = "Device";
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.updatePlatformFilesToolStripMenuItem});
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
            this.updateToolStripMenuItem.Text = "Update";
            // 
            // updatePlatformFilesToolStripMenuItem
            // 
            this.updatePlatformFilesToolStripMenuItem.Name = "updatePlatformFilesToolStripMenuItem";
            this.updatePlatformFilesToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.updatePlatformFilesToolStripMenuItem.Text = "Platform Files";
            this.updatePlatformFilesToolStripMenuItem.Click += new System.EventHandler(this.desktopToolStripMenuItem_Click);
            // 
            // rebootZynqPlatformToolStripMenuItem
            // 
            this.rebootZynqPlatformToolStripMenuItem.Name = "rebootZynqPlatformToolStripMenuItem";
            this.rebootZynqPlatformToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
            this.rebootZynqPlatformToolStripMenuItem.Text = "Reboot Zynq Platform";
            this.rebootZynqPlatformToolStripMenuItem.Click += new System.EventHandler(this.rebootZynqPlatformToolStripMenuItem_Click);
            // 
            // shutdownZynqPlatformToolStripMenuItem
            // 
            this.shutdownZynqPlatformToolStripMenuItem.Name = "shutdownZynqPlatformToolStripMenuItem";
            this.shutdownZynqPlatformToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
            this.shutdownZynqPlatformToolStripMenuItem.Text = "Shutdown Zynq Platform";
            this.shutdownZynqPlatformToolStripMenuItem.Click += new System.EventHandler(this.shutdownZynqPlatformToolStripMenuItem_Click);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.saveGuiSetupToolStripMenuItem,
            this.loadGuiSetupToolStripMenuItem,
            this.miLoadCustomProfile,
            this.miClearCustomProfile,
            this.toolStripMenuItem2,
            this.logToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(43, 22);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(211, 6);
            // 
            // saveGuiSetupToolStripMenuItem
            // 
            this.saveGuiSetupToolStripMenuItem.Enabled = false;
            this.saveGuiSetupToolStripMenuItem.Name = "saveGuiSetupToolStripMenuItem";
            this.saveGuiSetupToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.saveGuiSetupToolStripMenuItem.Text = "Save GUI Setup";
            this.saveGuiSetupToolStripMenuItem.Click += new System.EventHandler(this.saveGuiSetupToolStripMenuItem_Click);
            // 
            // loadGuiSetupToolStripMenuItem
            // 
            this.loadGuiSetupToolStripMenuItem.Enabled = false;
            this.loadGuiSetupToolStripMenuItem.Name = "loadGuiSetupToolStripMenuItem";
            this.loadGuiSetupToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.loadGuiSetupToolStripMenuItem.Text = "Load GUI Setup";
            this.loadGuiSetupToolStripMenuItem.Click += new System.EventHandler(this.loadGuiSetupToolStripMenuItem_Click);
            // 
            // miLoadCustomProfile
            // 
            this.miLoadCustomProfile.Enabled = false;
            this.miLoadCustomProfile.Name = "miLoadCustomProfile";
            this.miLoadCustomProfile.Size = new System.Drawing.Size(214, 22);
            this.miLoadCustomProfile.Text = "Load Custom Profile";
            this.miLoadCustomProfile.Click += new System.EventHandler(this.miLoadCustomProfile_Click);
            // 
            // miClearCustomProfile
            // 
            this.miClearCustomProfile.Enabled = false;
            this.miClearCustomProfile.Name = "miClearCustomProfile";
            this.miClearCustomProfile.Size = new System.Drawing.Size(214, 22);
            this.miClearCustomProfile.Text = "Clear Custom Profile";
            this.miClearCustomProfile.Click += new System.EventHandler(this.miClearCustomProfile_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(214, 22);
            this.toolStripMenuItem2.Text = "------------------------";
            // 
            // logToolStripMenuItem
            // 
            this.logToolStripMenuItem.Name = "logToolStripMenuItem";
            this.logToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.logToolStripMenuItem.Text = "View Log Files";
            this.logToolStripMenuItem.Click += new System.EventHandler(this.logToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem,
            this.createScriptToolStripMenuItem,
            this.memoryDumpToolStripMenuItem});
            this.toolsToolStripMenuItem.Enabled = false;
            this.toolsToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(58, 22);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.optionsToolStripMenuItem.Text = "Options";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // createScriptToolStripMenuItem
            // 
            this.createScriptToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pythonScriptToolStripMenuItem,
            this.cScriptToolStripMenuItem});
            this.createScriptToolStripMenuItem.Name = "createScriptToolStripMenuItem";
            this.createScriptToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.createScriptToolStripMenuItem.Text = "Create Script";
            // 
            // pythonScriptToolStripMenuItem
            // 
            this.pythonScriptToolStripMenuItem.Name = "pythonScriptToolStripMenuItem";
            this.pythonScriptToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.pythonScriptToolStripMenuItem.Text = "Python";
            this.pythonScriptToolStripMenuItem.Click += new System.EventHandler(this.pythonScriptToolStripMenuItem_Click);
            // 
            // cScriptToolStripMenuItem
            // 
            this.cScriptToolStripMenuItem.Name = "cScriptToolStripMenuItem";
            this.cScriptToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.cScriptToolStripMenuItem.Text = "C Script";
            this.cScriptToolStripMenuItem.Click += new System.EventHandler(this.cScriptToolStripMenuItem_Click);
            // 
            // memoryDumpToolStripMenuItem
            // 
            this.memoryDumpToolStripMenuItem.Enabled = false;
            this.memoryDumpToolStripMenuItem.Name = "memoryDumpToolStripMenuItem";
            this.memoryDumpToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.memoryDumpToolStripMenuItem.Text = "Memory Dump";
            this.memoryDumpToolStripMenuItem.Click += new System.EventHandler(this.memoryDumpToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpFileToolStripMenuItem,
            this.dLLHelpFileToolStripMenuItem,
            this.quickStartGuideToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(50, 22);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpFileToolStripMenuItem
            // 
            this.helpFileToolStripMenuItem.Name = "helpFileToolStripMenuItem";
            this.helpFileToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.helpFileToolStripMenuItem.Text = "API Help File";
            this.helpFileToolStripMenuItem.Click += new System.EventHandler(this.helpFileToolStripMenuItem_Click);
            // 
            // dLLHelpFileToolStripMenuItem
            // 
            this.dLLHelpFileToolStripMenuItem.Name = "dLLHelpFileToolStripMenuItem";
            this.dLLHelpFileToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.dLLHelpFileToolStripMenuItem.Text = "DLL Help File";
            this.dLLHelpFileToolStripMenuItem.Click += new System.EventHandler(this.dLLHelpFileToolStripMenuItem_Click);
            // 
            // quickStartGuideToolStripMenuItem
            // 
            this.quickStartGuideToolStripMenuItem.Name = "quickStartGuideToolStripMenuItem";
            this.quickStartGuideToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.quickStartGuideToolStripMenuItem.Text = "Quick Start Guide";
            this.quickStartGuideToolStripMenuItem.Visible = false;
            this.quickStartGuideToolStripMenuItem.Click += new System.EventHandler(this.quickStartGuideToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // browseToolStripMenuItem
            // 
            this.browseToolStripMenuItem.Name = "browseToolStripMenuItem";
            this.browseToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.browseToolStripMenuItem.Text = "Browse...";
            this.browseToolStripMenuItem.Click += new System.EventHandler(this.browseToolStripMenuItem1_Click);
            // 
            // traceToolStripMenuItem
            // 
            this.traceToolStripMenuItem.Name = "traceToolStripMenuItem";
            this.traceToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // tabPageWelcome
            // 
            this.tabPageWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabPageWelcome.BackColor = System.Drawing.Color.White;
            this.tabPageWelcome.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabPageWelcome.Controls.Add(this.pictureBox1);
            this.tabPageWelcome.Location = new System.Drawing.Point(4, 25);
            this.tabPageWelcome.Margin = new System.Windows.Forms.Padding(5);
            this.tabPageWelcome.Name = "tabPageWelcome";
            this.tabPageWelcome.Padding = new System.Windows.Forms.Padding(5);
            this.tabPageWelcome.Size = new System.Drawing.Size(1013, 464);
            this.tabPageWelcome.TabIndex = 0;
            this.tabPageWelcome.Text = "Welcome";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox1.Location = new System.Drawing.Point(2, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(164, 39);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // tabMain
            // 
            this.tabMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabMain.Controls.Add(this.tabPageWelcome);
            this.tabMain.Location = new System.Drawing.Point(0, 24);
            this.tabMain.Margin = new System.Windows.Forms.Padding(2);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(1021, 493);
            this.tabMain.TabIndex = 10;
            this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
            this.tabMain.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabMain_Selecting);
            this.tabMain.Resize += new System.EventHandler(this.tabMain_Resize);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox2.Image = global::SolroVel.Properties.Resources.RadioVerseBlue_223X45;
            this.pictureBox2.Location = new System.Drawing.Point(790, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(230, 46);
            this.pictureBox2.TabIndex = 12;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.pbxRadioVerse_Click);
            this.pictureBox2.MouseEnter += new System.EventHandler(this.pictureBox2_MouseEnter);
            this.pictureBox2.MouseLeave += new System.EventHandler(this.pictureBox2_MouseLeave);
            // 
            // ucStatusMonitor
            // 
            this.ucStatusMonitor.API = null;
            this.ucStatusMonitor.AutoSize = true;
            this.ucStatusMonitor.BackColor = System.Drawing.Color.Transparent;
            this.ucStatusMonitor.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucStatusMonitor.IsPartConnected = false;
            this.ucStatusMonitor.Location = new System.Drawing.Point(0, 514);
            this.ucStatusMonitor.Name = "ucStatusMonitor";
            this.ucStatusMonitor.PauseMonitor = false;
            this.ucStatusMonitor.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ucStatusMonitor.Size = new System.Drawing.Size(1021, 28);
            this.ucStatusMonitor.StatusMessage = null;
            this.ucStatusMonitor.TabIndex = 11;
            this.ucStatusMonitor.TrackingCals = null;
            // 
            // MainWindows
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1021, 542);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.ucStatusMonitor);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.menuStrip);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.MinimumSize = new System.Drawing.Size(1039, 400);
            this.Name = "MainWindows";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AD9371 Transceiver Evaluation Software";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindows_FormClosing);
            this.Load += new System.EventHandler(this.MainWindows_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.tabPageWelcome.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.registerSetClassBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.BindingSource registerSetClassBindingSource;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem traceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem browseToolStripMenuItem;
        private System.Windows.Forms.TabPage tabPageWelcome;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.ToolStripMenuItem quickStartGuideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dLLHelpFileToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem programToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rebootZynqPlatformToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem shutdownZynqPlatformToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updatePlatformFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createScriptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pythonScriptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem memoryDumpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cScriptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveGuiSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadGuiSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBox2;
        private SolroVel.StatusMonitor ucStatusMonitor;
        private System.Windows.Forms.ToolStripMenuItem miLoadCustomProfile;
        private System.Windows.Forms.ToolStripMenuItem miClearCustomProfile;

    }
}
