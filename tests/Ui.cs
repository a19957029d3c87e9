using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telritix.Views;
using Xunit;

namespace Tests
{
    /// <summary>What the view and window tests share (used as <c>using static Tests.Ui</c>).</summary>
    static class Ui
    {
        public static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>Every control under c, each before its own children.</summary>
        public static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => All(x).Prepend(x));

        /// <summary>Runs the UI thread's messages until done, for at most a minute.</summary>
        public static void WaitFor(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.Elapsed.TotalSeconds < 60, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Answers the next modal dialog, from a timer on this thread: `answer` gets it.</summary>
        public static void Answer(Action<Form> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog == null) return;
                timer.Stop();
                answer(dialog);
            };
            timer.Start();
        }

        /// <summary>Answers the next (Mono) file dialog with this file and its Save or Open button.</summary>
        public static void Answer(string file) => Answer(dialog =>
        {
            All(dialog).Single(c => c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown).Text = file;
            All(dialog).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        });

        /// <summary>The row of a settings grid whose name cell reads `name`.</summary>
        public static int Row(DataGridView grid, string name) => grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == name).Index;

        /// <summary>Clicks the middle of a grid cell as the mouse does: down, click, up.</summary>
        public static void ClickCell(DataGridView grid, int column, int row)
        {
            System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
            var e = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            foreach (string on in new[] { "OnMouseDown", "OnMouseClick", "OnMouseUp" })
                typeof(DataGridView).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { e });
        }

        /// <summary>Clicks a settings grid's tracking-cal check box twice: each click flips the board's cal (`mask`)
        /// at once, and the Config view's matching box (`configBox`, where the grid has one) follows.</summary>
        public static void ClicksFlipTrackingCal(DataGridView grid, string name, uint mask, Func<bool> configBox = null)
        {
            int row = Row(grid, name);
            bool ticked = (bool)grid[1, row].Value;
            foreach (bool on in new[] { !ticked, ticked })   // flips, then back
            {
                ClickCell(grid, 1, row);
                Assert.Equal(on, (TaliseApiCommands.Api.Instance.API_GetTrackingCals() & mask) != 0);
                if (configBox != null) Assert.Equal(on, configBox());
            }
        }

        /// <summary>Opens a transceiver view in a panel of a form of its own, as the main window opens it in a tab.</summary>
        public static T OpenView<T>(string name)
        {
            var owner = new Form();
            var panel = new Panel { Dock = DockStyle.Fill };
            owner.Controls.Add(panel);
            owner.Show();
            Assert.True(ViewsMEFHandler.Instance.OpenView(name, owner, null, panel));
            return (T)(object)ViewsMEFHandler.Instance.GetTransceiverView(name);
        }
    }
}
