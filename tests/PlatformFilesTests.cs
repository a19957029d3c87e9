using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CIFR_Tool;
using Telritix.Views;
using Xunit;

namespace Tests
{
    /// <summary>Update › Platform Files (011): Resources\SystemFiles.zip beside the program is unzipped,
    /// checked, then copied over SSH to the Config view's IP.</summary>
    [Collection("board")]
    public class PlatformFilesTests : IDisposable
    {
        readonly MainWindows window = new MainWindows();
        readonly string stamp = Guid.NewGuid().ToString();
        readonly List<string> shown = new List<string>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

        /// <summary>Connects the window to the board stand-in at 127.0.0.1, which is also where SSH goes.</summary>
        public PlatformFilesTests(BoardFixture board)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var config = ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
            Field<TextBox>(config, "tbIpAddress").Text = "127.0.0.1";
            Field<NumericUpDown>(config, "nudPortNum").Value = board.Port;
            // Each message box (modal) is answered and its text kept.
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box == null) return;
                shown.Add(Field<string>(box, "msgbox_text"));
                box.Close();
            };
            timer.Start();
            Field<ToolStripMenuItem>(window, "connectToolStripMenuItem").PerformClick();
            Console.WriteLine(string.Join("\n", shown.Select(m => "Connect said: " + m)));
            shown.Clear();
            Assert.True(Field<ToolStripMenuItem>(window, "platformFilesToolStripMenuItem").Enabled);
        }

        public void Dispose() => timer.Dispose();

        static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>Puts a zip of these files, in the SystemFiles folder UnZip expects, beside the program
        /// and runs the menu command until it shows a message.</summary>
        void UpdatePlatformFiles(params string[] names)
        {
            string zip = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "SystemFiles.zip");
            File.Delete(zip);
            using (ZipArchive z = ZipFile.Open(zip, ZipArchiveMode.Create))
                foreach (string name in names)
                    using (var w = new StreamWriter(z.CreateEntry("SystemFiles/" + name).Open())) w.Write(name + stamp);

            Field<ToolStripMenuItem>(window, "platformFilesToolStripMenuItem").PerformClick();
            for (var t = Stopwatch.StartNew(); shown.Count == 0 && t.Elapsed.TotalSeconds < 60; Thread.Sleep(50))
                Application.DoEvents();
            File.Delete(zip);
        }

        [Fact]
        public void AZipWithoutUImageIsRefused()
        {
            UpdatePlatformFiles("cmd_server", "BOOT.bin", "devicetree.dtb");
            Assert.Equal(new[] { "Please check the files in the zip file" }, shown);
        }
    }
}
