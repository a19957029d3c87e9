namespace CIFR_Tool
{
    partial class MainWindows
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindows));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.programToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.platformFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rebootZynqPlatformToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.shutdownZynqPlatformToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.saveGUISetup = new System.Windows.Forms.ToolStripMenuItem();
            this.loadGUISetup = new System.Windows.Forms.ToolStripMenuItem();
            this.talLoadCustomProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.talClearCustomProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.createScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pythonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.matlabToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.initcFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.memoryDumpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dLLHelpFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickStartGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.browseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.traceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerSetClassBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabPageWelcome = new System.Windows.Forms.TabPage();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.pBx_raldaren_Logo = new System.Windows.Forms.PictureBox();
            this.ucStatusMonitor = new SolroVel.StatusMonitor();
            this.menuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.registerSetClassBindingSource)).BeginInit();
            this.tabMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBx_raldaren_Logo)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.programToolStripMenuItem1,
            this.deviceToolStripMenuItem,
            this.toolStripMenuItem8,
            this.toolsToolStripMenuItem1,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.Name = "menuStrip";
            // 
            // connectToolStripMenuItem
            // 
            resources.ApplyResources(this.connectToolStripMenuItem, "connectToolStripMenuItem");
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click_1);
            // 
            // programToolStripMenuItem1
            // 
            resources.ApplyResources(this.programToolStripMenuItem1, "programToolStripMenuItem1");
            this.programToolStripMenuItem1.Name = "programToolStripMenuItem1";
            this.programToolStripMenuItem1.Click += new System.EventHandler(this.programToolStripMenuItem1_Click);
            // 
            // deviceToolStripMenuItem
            // 
            this.deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.updateToolStripMenuItem,
            this.rebootZynqPlatformToolStripMenuItem1,
            this.shutdownZynqPlatformToolStripMenuItem1});
            resources.ApplyResources(this.deviceToolStripMenuItem, "deviceToolStripMenuItem");
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.platformFilesToolStripMenuItem});
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            resources.ApplyResources(this.updateToolStripMenuItem, "updateToolStripMenuItem");
            // 
            // platformFilesToolStripMenuItem
            // 
            resources.ApplyResources(this.platformFilesToolStripMenuItem, "platformFilesToolStripMenuItem");
            this.platformFilesToolStripMenuItem.Name = "platformFilesToolStripMenuItem";
            this.platformFilesToolStripMenuItem.Click += new System.EventHandler(this.platformFilesToolStripMenuItem_Click);
            // 
            // rebootZynqPlatformToolStripMenuItem1
            // 
            resources.ApplyResources(this.rebootZynqPlatformToolStripMenuItem1, "rebootZynqPlatformToolStripMenuItem1");
            this.rebootZynqPlatformToolStripMenuItem1.Name = "rebootZynqPlatformToolStripMenuItem1";
            this.rebootZynqPlatformToolStripMenuItem1.Click += new System.EventHandler(this.rebootZynqPlatformToolStripMenuItem1_Click);
            // 
            // shutdownZynqPlatformToolStripMenuItem1
            // 
            resources.ApplyResources(this.shutdownZynqPlatformToolStripMenuItem1, "shutdownZynqPlatformToolStripMenuItem1");
            this.shutdownZynqPlatformToolStripMenuItem1.Name = "shutdownZynqPlatformToolStripMenuItem1";
            this.shutdownZynqPlatformToolStripMenuItem1.Click += new System.EventHandler(this.shutdownZynqPlatformToolStripMenuItem1_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveGUISetup,
            this.loadGUISetup,
            this.talLoadCustomProfile,
            this.talClearCustomProfile,
            this.toolStripMenuItem2,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12});
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            // 
            // saveGUISetup
            // 
            this.saveGUISetup.Name = "saveGUISetup";
            resources.ApplyResources(this.saveGUISetup, "saveGUISetup");
            this.saveGUISetup.Click += new System.EventHandler(this.toolStripMenuItem9_Click);
            // 
            // loadGUISetup
            // 
            this.loadGUISetup.Name = "loadGUISetup";
            resources.ApplyResources(this.loadGUISetup, "loadGUISetup");
            this.loadGUISetup.Click += new System.EventHandler(this.toolStripMenuItem10_Click);
            // 
            // talLoadCustomProfile
            // 
            resources.ApplyResources(this.talLoadCustomProfile, "talLoadCustomProfile");
            this.talLoadCustomProfile.Name = "talLoadCustomProfile";
            this.talLoadCustomProfile.Click += new System.EventHandler(this.talLoadCustomProfile_Click);
            // 
            // talClearCustomProfile
            // 
            resources.ApplyResources(this.talClearCustomProfile, "talClearCustomProfile");
            this.talClearCustomProfile.Name = "talClearCustomProfile";
            this.talClearCustomProfile.Click += new System.EventHandler(this.talClearCustomProfile_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
            this.toolStripMenuItem11.Click += new System.EventHandler(this.toolStripMenuItem11_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
            this.toolStripMenuItem12.Click += new System.EventHandler(this.toolStripMenuItem12_Click);
            // 
            // toolsToolStripMenuItem1
            // 
            this.toolsToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem1,
            this.createScriptToolStripMenuItem,
            this.memoryDumpToolStripMenuItem});
            resources.ApplyResources(this.toolsToolStripMenuItem1, "toolsToolStripMenuItem1");
            this.toolsToolStripMenuItem1.Name = "toolsToolStripMenuItem1";
            // 
            // optionsToolStripMenuItem1
            // 
            this.optionsToolStripMenuItem1.Name = "optionsToolStripMenuItem1";
            resources.ApplyResources(this.optionsToolStripMenuItem1, "optionsToolStripMenuItem1");
            this.optionsToolStripMenuItem1.Click += new System.EventHandler(this.optionsToolStripMenuItem1_Click);
            // 
            // createScriptToolStripMenuItem
            // 
            this.createScriptToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pythonToolStripMenuItem,
            this.matlabToolStripMenuItem,
            this.initcFilesToolStripMenuItem});
            this.createScriptToolStripMenuItem.Name = "createScriptToolStripMenuItem";
            resources.ApplyResources(this.createScriptToolStripMenuItem, "createScriptToolStripMenuItem");
            // 
            // pythonToolStripMenuItem
            // 
            resources.ApplyResources(this.pythonToolStripMenuItem, "pythonToolStripMenuItem");
            this.pythonToolStripMenuItem.Name = "pythonToolStripMenuItem";
            this.pythonToolStripMenuItem.Click += new System.EventHandler(this.pythonToolStripMenuItem_Click);
            // 
            // matlabToolStripMenuItem
            // 
            resources.ApplyResources(this.matlabToolStripMenuItem, "matlabToolStripMenuItem");
            this.matlabToolStripMenuItem.Name = "matlabToolStripMenuItem";
            this.matlabToolStripMenuItem.Click += new System.EventHandler(this.matlabToolStripMenuItem_Click);
            // 
            // initcFilesToolStripMenuItem
            // 
            resources.ApplyResources(this.initcFilesToolStripMenuItem, "initcFilesToolStripMenuItem");
            this.initcFilesToolStripMenuItem.Name = "initcFilesToolStripMenuItem";
            this.initcFilesToolStripMenuItem.Click += new System.EventHandler(this.initcFilesToolStripMenuItem_Click);
            // 
            // memoryDumpToolStripMenuItem
            // 
            resources.ApplyResources(this.memoryDumpToolStripMenuItem, "memoryDumpToolStripMenuItem");
            this.memoryDumpToolStripMenuItem.Name = "memoryDumpToolStripMenuItem";
            this.memoryDumpToolStripMenuItem.Click += new System.EventHandler(this.memoryDumpToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpFileToolStripMenuItem,
            this.dLLHelpFileToolStripMenuItem,
            this.quickStartGuideToolStripMenuItem,
            this.aboutToolStripMenuItem});
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            // 
            // helpFileToolStripMenuItem
            // 
            this.helpFileToolStripMenuItem.Name = "helpFileToolStripMenuItem";
            resources.ApplyResources(this.helpFileToolStripMenuItem, "helpFileToolStripMenuItem");
            this.helpFileToolStripMenuItem.Click += new System.EventHandler(this.helpFileToolStripMenuItem_Click);
            // 
            // dLLHelpFileToolStripMenuItem
            // 
            this.dLLHelpFileToolStripMenuItem.Name = "dLLHelpFileToolStripMenuItem";
            resources.ApplyResources(this.dLLHelpFileToolStripMenuItem, "dLLHelpFileToolStripMenuItem");
            this.dLLHelpFileToolStripMenuItem.Click += new System.EventHandler(this.dLLHelpFileToolStripMenuItem_Click);
            // 
            // quickStartGuideToolStripMenuItem
            // 
            this.quickStartGuideToolStripMenuItem.Name = "quickStartGuideToolStripMenuItem";
            resources.ApplyResources(this.quickStartGuideToolStripMenuItem, "quickStartGuideToolStripMenuItem");
            this.quickStartGuideToolStripMenuItem.Click += new System.EventHandler(this.quickStartGuideToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // browseToolStripMenuItem
            // 
            this.browseToolStripMenuItem.Name = "browseToolStripMenuItem";
            resources.ApplyResources(this.browseToolStripMenuItem, "browseToolStripMenuItem");
            this.browseToolStripMenuItem.Click += new System.EventHandler(this.browseToolStripMenuItem1_Click);
            // 
            // traceToolStripMenuItem
            // 
            this.traceToolStripMenuItem.Name = "traceToolStripMenuItem";
            resources.ApplyResources(this.traceToolStripMenuItem, "traceToolStripMenuItem");
            // 
            // tabPageWelcome
            // 
            resources.ApplyResources(this.tabPageWelcome, "tabPageWelcome");
            this.tabPageWelcome.BackColor = System.Drawing.Color.White;
            this.tabPageWelcome.Name = "tabPageWelcome";
            // 
            // tabMain
            // 
            resources.ApplyResources(this.tabMain, "tabMain");
            this.tabMain.Controls.Add(this.tabPageWelcome);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
            this.tabMain.Resize += new System.EventHandler(this.tabMain_Resize);
            // 
            // pBx_raldaren_Logo
            // 
            resources.ApplyResources(this.pBx_raldaren_Logo, "pBx_raldaren_Logo");
            this.pBx_raldaren_Logo.Name = "pBx_raldaren_Logo";
            this.pBx_raldaren_Logo.TabStop = false;
            // 
            // ucStatusMonitor
            // 
            resources.ApplyResources(this.ucStatusMonitor, "ucStatusMonitor");
            this.ucStatusMonitor.IsPartConnected = false;
            this.ucStatusMonitor.Name = "ucStatusMonitor";
            this.ucStatusMonitor.PauseMonitor = false;
            this.ucStatusMonitor.StatusMessage = null;
            this.ucStatusMonitor.TrackingCals = null;
            // 
            // MainWindows
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.pBx_raldaren_Logo);
            this.Controls.Add(this.ucStatusMonitor);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.menuStrip);
            this.DoubleBuffered = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainWindows";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindows_FormClosing);
            this.Load += new System.EventHandler(this.MainWindows_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.registerSetClassBindingSource)).EndInit();
            this.tabMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pBx_raldaren_Logo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource registerSetClassBindingSource;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem traceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem browseToolStripMenuItem;
        private System.Windows.Forms.TabPage tabPageWelcome;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.ToolStripMenuItem quickStartGuideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dLLHelpFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem programToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem deviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem platformFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rebootZynqPlatformToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem shutdownZynqPlatformToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem saveGUISetup;
        private System.Windows.Forms.ToolStripMenuItem loadGUISetup;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem createScriptToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pythonToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem matlabToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem initcFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem memoryDumpToolStripMenuItem;
        private SolroVel.StatusMonitor ucStatusMonitor;
        private System.Windows.Forms.ToolStripMenuItem talLoadCustomProfile;
        private System.Windows.Forms.ToolStripMenuItem talClearCustomProfile;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.PictureBox pBx_raldaren_Logo;
    }
}
