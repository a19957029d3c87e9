using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using CIFR_Tool;
using Telritix.Views;
using Xunit;
using static Tests.Ui;

namespace Tests
{
    /// <summary>Update › Platform Files: Resources\SystemFiles.zip beside the program is unzipped,
    /// checked and copied over SSH to the Config view's IP (OpenSSH on 127.0.0.1:22 stands in for the board's).</summary>
    [Collection("board")]
    public class PlatformFilesTests : IDisposable
    {
        readonly MainWindows window = new MainWindows();
        readonly string stamp = Guid.NewGuid().ToString();
        /// <summary>
        /// Texts of the message boxes the timer has closed, in the order they appeared.
        /// </summary>
        readonly List<string> shown = new List<string>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

        /// <summary>Connects the window to the board stand-in at 127.0.0.1, which is also where SSH goes.</summary>
        public PlatformFilesTests(BoardFixture board)
        {
            // Work posted to the synchronization context then runs on this thread, whose messages
            // WaitFor pumps.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var config = ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
            Field<TextBox>(config, "tbIpAddress").Text = "127.0.0.1";
            Field<NumericUpDown>(config, "nudPortNum").Value = board.Port;
            // Each message box (modal) is answered and its text kept.
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box == null) return;
                // msgbox_text is a private field of the message box form.
                shown.Add(Field<string>(box, "msgbox_text"));
                box.Close();
            };
            timer.Start();
            Field<ToolStripMenuItem>(window, "connectToolStripMenuItem").PerformClick();
            shown.Clear();   // the connect's own messages are not this job's
            Assert.True(Field<ToolStripMenuItem>(window, "platformFilesToolStripMenuItem").Enabled);
        }

        public void Dispose() => timer.Dispose();

        /// <summary>Puts a zip of these files, in the SystemFiles folder UnZip expects, beside the program
        /// and runs the menu command until it shows a message.</summary>
        void UpdatePlatformFiles(params string[] names)
        {
            string zip = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "SystemFiles.zip");
            // Removes any zip left behind by an earlier test before building a new one.
            File.Delete(zip);
            using (ZipArchive z = ZipFile.Open(zip, ZipArchiveMode.Create))
                foreach (string name in names)
                    using (var w = new StreamWriter(z.CreateEntry("SystemFiles/" + name).Open())) w.Write(name + stamp);

            Field<ToolStripMenuItem>(window, "platformFilesToolStripMenuItem").PerformClick();
            // Returns at the first message; the assertions then look at everything that was shown.
            WaitFor(() => shown.Count > 0);
            File.Delete(zip);
        }

        [Fact]
        public void CopiesTheFourFilesToTheBoardAndRunsItsUpdateScript()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cifr-sshd");
            Directory.CreateDirectory(dir);
            // sshd will not start without its privilege separation directory.
            Directory.CreateDirectory("/run/sshd");
            File.WriteAllText(Path.Combine(dir, "sshd_config"), "ListenAddress 127.0.0.1\nPort 22\nPidFile " + dir + "/sshd.pid\n" +
                "HostKey /etc/ssh/ssh_host_ed25519_key\nHostKey /etc/ssh/ssh_host_rsa_key\nPasswordAuthentication yes\nUsePAM yes\n");
            // -D keeps the server in the foreground so Kill can stop it, -e logs to stderr, and -f
            // uses the config written above.
            Process sshd = Process.Start(new ProcessStartInfo("/usr/sbin/sshd", "-D -e -f " + dir + "/sshd_config") { UseShellExecute = false });
            try
            {
                // Polls up to 50 times at 100 ms, about five seconds in all.
                for (int i = 0; i < 50 && !Listening(); i++) Thread.Sleep(100);
                Assert.True(Listening(), "sshd did not start on 127.0.0.1:22");

                string[] files = { "cmd_server", "BOOT.bin", "uImage", "devicetree.dtb" };
                UpdatePlatformFiles(files);

                // There must be exactly one message, and it must be the success message.
                Assert.StartsWith("File(s) Uploaded.", Assert.Single(shown));
                // Each file must arrive under /media/update with this run's stamp.
                foreach (string f in files)
                    Assert.Equal(f + stamp, File.ReadAllText("/media/update/" + f));
            }
            finally { sshd.Kill(); }
        }

        static bool Listening()
        {
            // A connection accepted on port 22 counts as listening.
            try { using (new TcpClient("127.0.0.1", 22)) return true; }
            catch (SocketException) { return false; }
        }

        [Fact]
        public void AZipWithoutUImageIsRefused()
        {
            UpdatePlatformFiles("cmd_server", "BOOT.bin", "devicetree.dtb");
            // Without uImage, the only message is the refusal.
            Assert.Equal(new[] { "Please check the files in the zip file" }, shown);
        }
    }
}
