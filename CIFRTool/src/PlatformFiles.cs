/*
 * Deploys platform files to a Zynq board over SSH, and checks or restarts its command server
 * there. UpdatePlatformFiles unpacks a bundled zip into the temp folder through the Windows shell
 * and fills two parallel lists of local paths and file names. It then builds a small progress
 * window and starts a BackgroundWorker whose DoWork handler copies each file with SCP and runs the
 * board's update script. The worker's progress reports drive the bar and status label, and its
 * completion handler closes the window and calls the main window's shutdown handler.
 * RestartCommandServer and CheckCommandServer each open their own SSH sessions to the address held
 * by the Config view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SolroVel;
using Telritix.Views;
using Shell32;
using Tamir.SharpSsh;

namespace CIFR_Tool
{
    /// <summary>
    /// Reads and writes the files to the Zynq System
    /// </summary>
    public class PlatformFiles
    {
        BackgroundWorker bgw;//background worker for progress bar and labels on status box
        string elfFile;//cmd_server file
        /// <summary>
        /// Full local paths, kept index-aligned with safeFileNames; the upload loop relies on this
        /// to pair each name with its path.
        /// </summary>
        List<string> fileName = new List<string>(); //List of file names
        /// <summary>
        /// Holds the file-name part of the entry at the same index in fileName; these names become
        /// the remote file names under /media/update.
        /// </summary>
        List<string> safeFileNames = new List<string>();//List of prefixed file names
        string lfile;// mem file
        MainWindows mainWindow;//pointer to main window
        ProgressBar pBar;//progress bar
        Label statusLabel;// text for status updates
        /// <summary>
        /// Created anew on each update run with no control box; Bgw_RunWorkerCompleted closes it.
        /// </summary>
        Form updateBox;//pop up box on windows form

        // Constructor
        public PlatformFiles(MainWindows mainWindow)
        {
            this.mainWindow = mainWindow;
        }

        /// <summary>
        /// function for unzipping the files downloaded from website
        /// </summary>
        /// <param name="zipFile">full path of zip file</param>
        /// <param name="folderPath">path of unzipping folder</param>
        public void UnZip(string zipFile, string folderPath)
        {
            // A missing zip aborts before any folder is created; UpdatePlatformFiles catches this
            // and shows the exception message.
            if (!File.Exists(zipFile))
            {
                throw new FileNotFoundException();
            }

            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            // Creates the shell automation object through COM from its class id, so the zip
            // contents can be enumerated as shell folder items and copied.
            Type shellAppType = Type.GetTypeFromCLSID(new Guid("13709620-C279-11CE-A49E-444553540000"));
            Shell shell = (Shell)Activator.CreateInstance(shellAppType);
            Folder newFolder = shell.NameSpace((object)folderPath);
            Folder srcFile = shell.NameSpace(zipFile);
            // Copies each top-level item of the zip, folders included, into the target folder.
            foreach (FolderItem item in srcFile.Items())
            {
                newFolder.CopyHere(item, 20);
            }
            // The shell copy can return before the files are written, so wait for each one.
            foreach (FolderItem item in srcFile.Items())
            {
                WaitForCopy(item, Path.Combine(folderPath, Path.GetFileName(item.Path)));
            }
        }

        /// <summary>
        /// Waits until the copy of a zip entry exists and is no longer held open by the shell
        /// </summary>
        /// <param name="item">entry in the zip file</param>
        /// <param name="target">path of its copy</param>
        private static void WaitForCopy(FolderItem item, string target)
        {
            // Folders are walked recursively so every file inside them is waited for, with each
            // target path built from the same relative names.
            if (item.IsFolder)
            {
                foreach (FolderItem child in ((Folder)item.GetFolder).Items())
                {
                    WaitForCopy(child, Path.Combine(target, Path.GetFileName(child.Path)));
                }
                return;
            }
            // Retries every 100 ms, with no time limit, until the file exists and can be opened
            // with no sharing; the open fails while the file is missing or still held open.
            while (true)
            {
                try
                {
                    using (File.Open(target, FileMode.Open, FileAccess.Read, FileShare.None)) { }
                    return;
                }
                catch (IOException) { }
                System.Threading.Thread.Sleep(100);
            }
        }


        /// <summary>
        /// Function for restarting the command server
        /// </summary>
        /// <returns>return true of false</returns>
        public bool RestartCommandServer()
        {
            string errors = string.Empty;
            string output = string.Empty;

            try
            {
                // The board address is read from the loaded Config view on each call, so a changed
                // address applies to the next connection.
                string ipaddress = ViewsMEFHandler.Instance.GetViewFromLoadedViews("Config").TCP_Address; //Zynq_IP_address   
                String username = "telritix";
                String password = "<password>";
                SshTransferProtocolBase sshCp = new Scp(ipaddress, username);
                sshCp.Password = password;
                SshExec sshExec = new SshExec(ipaddress, username);
                sshExec.Password = password;

                // Both sessions are connected, with a 500 ms pause after each, before any command
                // is sent.
                sshCp.Connect();
                System.Threading.Thread.Sleep(500);

                sshExec.Connect();
                System.Threading.Thread.Sleep(500);

                // The shell test prints one of two phrases depending on whether the command server
                // binary exists; the check looks for the missing phrase in the text returned
                // through errors.
                sshExec.RunCommand("[ -f /home/telritix/cmd_server/cmd_server ] && echo \"File exist\" || echo \"File does not exist\"", ref errors, ref output);
                if (errors.Contains("File does not exist"))
                {
                    throw new Exception("Please update SD card");
                } 
                // Kills any running command server first, then starts a fresh one detached with
                // nohup in the background, its output redirected to APILOG.txt in the remote
                // working directory.
                sshExec.RunSingleCommand("sudo pkill -9 cmd_server");
                System.Threading.Thread.Sleep(500);
                sshExec.RunSingleCommand("sudo nohup /home/telritix/cmd_server/cmd_server -c > APILOG.txt &"); //restart cmd_server
                System.Threading.Thread.Sleep(500);
                sshExec.Close();

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including the missing-binary case, is shown to the user and
                // reported as false.
                MessageBox.Show("Platform problem: " + ex.Message, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Function for checking the command server
        /// </summary>
        /// <param name="statusMonitor">status bar</param>
        /// <returns>codes for diff cases</returns>
        public byte CheckCommandServer(StatusMonitor statusMonitor)
        {
            string errors = string.Empty;
            string output = string.Empty;
            // Result code: 0x00 when the binary is missing or an earlier step fails, 0x01 when
            // pidof printed a line, 0x02 otherwise. Every path ends in a thrown exception, so the
            // value is returned from the catch block.
            byte flag = 0x00;

            try
            {
                string ipaddress = ViewsMEFHandler.Instance.GetViewFromLoadedViews("Config").TCP_Address; //Zynq_IP_address   
                String username = "telritix";
                String password = "<password>";
                SshTransferProtocolBase sshCp = new Scp(ipaddress, username);
                sshCp.Password = password;
                SshExec sshExec = new SshExec(ipaddress, username);
                sshExec.Password = password;

                // Progress steps 30, 50, 70 and 80, with a growing number of dots, mark each
                // stage; Invalidate asks the monitor to repaint.
                statusMonitor.UpdateProgress(30, "Verifying SD Card.");
                statusMonitor.Invalidate();

                sshCp.Connect();
                System.Threading.Thread.Sleep(500);

                statusMonitor.UpdateProgress(50, "Verifying SD Card..");
                statusMonitor.Invalidate();

                sshExec.Connect();
                System.Threading.Thread.Sleep(500);

                statusMonitor.UpdateProgress(70, "Verifying SD Card...");
                statusMonitor.Invalidate();

                sshExec.RunCommand("[ -f /home/telritix/cmd_server/cmd_server ] && echo \"File exist\" || echo \"File does not exist\"", ref errors, ref output);
                if (errors.Contains("File does not exist"))
                {
                    flag = 0x00;
                    throw new Exception("Please update Zynq platform SD card");
                }

                statusMonitor.UpdateProgress(80, "Verifying SD Card....");
                statusMonitor.Invalidate();

                // pidof prints the process ids followed by a newline when a command server is
                // running, so a newline in the returned text is taken as a running instance.
                sshExec.RunCommand("pidof cmd_server", ref errors, ref output);
                sshExec.Close();
                if (errors.Contains("\n"))
                {
                    flag = 0x01;
                    throw new Exception("Please disconnect other applications that uses the Command Server");
                }
                else
                {
                    flag = 0x02;
                    throw new Exception("Please reboot Zynq");
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Platform problem: " + ex.Message, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return flag;
            }
        }


        /// <summary>
        /// Function for updating the platform files
        /// </summary>
        public void UpdatePlatformFiles()
        {
            // The zip is read from the Resources folder beside the executable and unpacked into
            // the user's temp folder.
            string sourceFile = System.AppDomain.CurrentDomain.BaseDirectory + "Resources\\SystemFiles.zip";
            string destinationDir = Path.GetTempPath();
            string extractionZipDestinationDir;
            try
            {
                // The expected extraction folder is the temp path plus the zip's name without
                // extension; an older copy is deleted first so its files are not uploaded again.
                extractionZipDestinationDir = destinationDir + Path.GetFileNameWithoutExtension(sourceFile);
                if (Directory.Exists(extractionZipDestinationDir))
                {
                    Directory.Delete(extractionZipDestinationDir, true);
                }
                // Unzips into the temp root, not into that folder, so the zip must contain a
                // top-level folder with its own name for the listing below to find the files.
                UnZip(sourceFile, destinationDir);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Get the files in the folder
            string[] files = Directory.GetFiles((destinationDir + Path.GetFileNameWithoutExtension(sourceFile)));
            // Both lists are rebuilt on every run, and only files directly inside the folder are
            // listed.
            fileName.Clear();
            safeFileNames.Clear();
            foreach (string file in files)
            {
                fileName.Add(file);
                safeFileNames.Add(Path.GetFileName(file));
            }

            // The upload continues only when both required names are present; names are matched
            // exactly here.
            if (safeFileNames.Contains("cmd_server") && safeFileNames.Contains("BOOT.bin"))
            {
                // Do nothing
            }
            else
            {
                MessageBox.Show("Please check the files in the zip file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }         

            // copy files from disk to Zynq
            // Pop-Up Window
            updateBox = new Form();
            updateBox.Text = "Updating Files on Zynq";
            updateBox.Size = new Size(300, 150);
            updateBox.StartPosition = FormStartPosition.CenterScreen;
            // Shown non-modally so this method returns while the worker runs; the remaining style
            // settings are applied after the form is already visible.
            updateBox.Show();
            updateBox.FormBorderStyle = FormBorderStyle.FixedSingle;
            updateBox.MaximizeBox = false;
            updateBox.MinimizeBox = false;
            updateBox.ControlBox = false;
            updateBox.AutoScaleDimensions = new SizeF(100, 100);
            updateBox.AutoScaleMode = AutoScaleMode.Inherit;

            // Status Box
            statusLabel = new Label();
            statusLabel.Parent = updateBox;
            statusLabel.AutoSize = true;
            statusLabel.Location = new Point(15, 20);
            statusLabel.TextAlign = ContentAlignment.MiddleCenter;
            statusLabel.Font = new Font(statusLabel.Font.FontFamily, 15f, GraphicsUnit.Pixel);
            statusLabel.Text = "Establishing Connection...\n";
            statusLabel.Show();

            // Progress bar
            pBar = new ProgressBar();
            pBar.Parent = updateBox;
            pBar.Visible = true;
            pBar.Minimum = 0;
            pBar.Maximum = 100;
            pBar.Value = 0;
            pBar.Size = new Size(250, 30);
            pBar.Location = new Point(15, 60);
            pBar.Step = 33;
            pBar.Style = ProgressBarStyle.Continuous;
            pBar.Show();
            // The worker reports progress so Bgw_ProgressChanged can update the bar and label on
            // the UI thread while DoWork runs the SSH transfer off it.
            bgw = new BackgroundWorker();
            bgw.WorkerReportsProgress = true;

            bgw.ProgressChanged += new ProgressChangedEventHandler(Bgw_ProgressChanged);
            bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Bgw_RunWorkerCompleted);

            // A new worker is created on each run, so handlers from earlier runs are not attached
            // to it.
            bgw.DoWork += new DoWorkEventHandler(Bgw_DoWorkBinFile);            
            bgw.RunWorkerAsync();
        }


        /// <summary>
        /// Function that moves BOOT.bin onto the platform-zynq
        /// </summary>
        /// <param name="sender">Background worker</param>
        /// <param name="e">Do Work event</param>
        private void Bgw_DoWorkBinFile(object sender, DoWorkEventArgs e)
        {
            int i = 0;
            string errors = string.Empty;
            string output = string.Empty;
            try
            {
                string ipaddress = ViewsMEFHandler.Instance.GetViewFromLoadedViews("Config").TCP_Address; //Zynq_IP_address   
                String username = "telritix";
                String password = "<password>";
                SshTransferProtocolBase sshCp = new Scp(ipaddress, username);
                sshCp.Password = password;
                SshExec sshExec = new SshExec(ipaddress, username);
                sshExec.Password = password;

                // Progress values 16, 33, 66 and 100 select status texts in Bgw_ProgressChanged;
                // values between them move only the bar.
                bgw.ReportProgress(16);
                sshCp.Connect();
                System.Threading.Thread.Sleep(500);
                sshExec.Connect();
                System.Threading.Thread.Sleep(500);

                bgw.ReportProgress(33);
                //Write the BOOT.bin file to Zynq
                sshExec.RunSingleCommand("mkdir -p bootupd");
                System.Threading.Thread.Sleep(500);
                // Each file adds 5 whether it is uploaded or skipped, and the new value is
                // reported only for uploaded files; with three files and none skipped, the reports
                // are 38, 43 and 48.
                int progress = 33;
                //Write the Software files to Zynq                
                for (i = 0; i < safeFileNames.Count; i++)
                {
                    progress += 5; //Increment the progress bar
                    // Files whose names contain Mykonos_Software are not uploaded.
                    if (!safeFileNames[i].Contains("Mykonos_Software"))
                    {
                        // Any name containing cmd_server takes this path: the running server is
                        // halted and killed before its binary is replaced and given full
                        // permissions.
                        if (safeFileNames[i].Contains("cmd_server"))
                        {
                            elfFile = fileName[i];
                            //Close the Command Server                                          
                            sshExec.RunSingleCommand("Halt");
                            System.Threading.Thread.Sleep(500);
                            sshExec.RunSingleCommand("sudo pkill -9 cmd_server");   // fixed for new BOOT.bin use new cmd_server location
                            System.Threading.Thread.Sleep(500);
                            string targetFiileElf = "/media/update/cmd_server";
                            sshCp.Put(elfFile, targetFiileElf);
                            System.Threading.Thread.Sleep(500);
                            sshExec.RunSingleCommand(@"sudo chmod 777 /media/update/cmd_server");
                            System.Threading.Thread.Sleep(500);
                        }
                        else
                        {
                            // Removes the existing remote copy first; single quotes in the name
                            // are closed, escaped and reopened, so a name a'b gives rm
                            // '/media/update/a'\''b'.
                            string commandString = @"rm '/media/update/" + safeFileNames[i].Replace("'", "'\\''") + "'";
                            sshExec.RunSingleCommand(commandString);
                            System.Threading.Thread.Sleep(500);
                            string sFile = fileName[i];
                            string targetFile = "/media/update/" + safeFileNames[i];
                            sshCp.Put(sFile, targetFile);
                            System.Threading.Thread.Sleep(500);
                        }
                        bgw.ReportProgress(progress);
                        }
                }
                bgw.ReportProgress(66);

                // Rebooting the Zynq Platform
                sshExec.RunCommand("sudo bash /media/update/raldaren_update_reboot.sh", ref errors, ref output);
                // The upload counts as failed when the script's error text is empty or mentions
                // "not found" or "failed"; only otherwise is 100 reported, which the completion
                // handler takes as success.
                if (errors.Contains("not found") | errors.Contains("failed") | errors == string.Empty)
                {
                    MessageBox.Show("Error Downloading Files", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {                  
                    bgw.ReportProgress(100);
                }
            }
            catch (Exception ex)
            {
                // A caught exception ends the worker normally, so the completion handler still
                // runs but finds the bar below 100.
                MessageBox.Show("Error: Could not read file from disk. Original error: " + ex.Message);
            }
        }

        /// <summary>
        /// Function for Updating the progress bar
        /// </summary>
        /// <param name="sender">background worker</param>
        /// <param name="e">progress changed event</param>
        private void Bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so the bar and label are set directly.
            pBar.Value = e.ProgressPercentage;
            switch(pBar.Value)
            {
                case 16:
                    statusLabel.Text = "Opening Connecting...\n";
                    break;
                case 33:
                    statusLabel.Text = "Downloading Files to Zynq\n";
                    break;
                case 66:
                    statusLabel.Text = "Disconnecting...\n";
                    break;
                case 100:
                    statusLabel.Text = "Disconnecting...OK\n";
                    break;
            }
        }


        /// <summary>
        /// Function After Worker Finishes
        /// Closes the status box
        /// </summary>
        /// <param name="sender">backgroung worder</param>
        /// <param name="e">worker finished event</param>
        private void Bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after DoWork returns, whether the upload succeeded or not.
            updateBox.Close();
            if (pBar.Value == 100)
            {
                MessageBox.Show("File(s) Uploaded. The Zynq-Platform will now reboot", "User Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // The main window's shutdown handler is invoked after every update attempt, including
            // failed ones.
            mainWindow.shutdownZynqPlatformToolStripMenuItem_Click(sender, e);
        }
    }
}
