/*
 * Tests the Iron Python script view by building a ScriptEditor in a throwaway form, finding its
 * control window and tab control, and clicking its menu items by their text. Each test starts from
 * a new view, because xUnit makes a new instance for every test. Dialogs opened by Save and Load
 * are answered through Ui.Answer, which must be set up before the click that blocks in the dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IronPythonWindow;
using Telritix.Views;
using Xunit;
using static Tests.Ui;

namespace Tests
{
    /// <summary>The Iron Python Script view (ScriptEditor with IronPythonControlWindow), driven through its menu items.</summary>
    [Collection("board")]
    public class ScriptEditorTests
    {
        readonly BoardFixture board;
        readonly IronPythonControlWindow window;
        readonly TabControl tabs;

        public ScriptEditorTests(BoardFixture board)
        {
            this.board = board;
            var view = new ScriptEditor();
            // CreateView and Update(null) build the window's controls so the searches below can
            // find them.
            view.CreateView(new Form(), new Panel());
            view.Update(null);
            window = All(view).OfType<IronPythonControlWindow>().Single();
            // Expects exactly one tab control in the window.
            tabs = All(window).OfType<TabControl>().Single();
        }

        /// <summary>
        /// Looks one level down, in each top menu's drop-down, and expects exactly one item with
        /// the given text.
        /// </summary>
        void Click(string text) =>
            All(window).OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>()
                .SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).Single(i => i.Text == text).PerformClick();

        /// <summary>
        /// The editor of the selected tab; it changes whenever New or Load adds a tab.
        /// </summary>
        NewInputWindow.InputWindow Tab => ((ExtendedTabPage)tabs.SelectedTab).UserControl;

        [Fact]
        public void NewFillsTheTemplateAndRunTalksToTheBoard()
        {
            Click("New");
            string text = Tab.pythonInput.Text;
            Assert.Contains("clr.AddReferenceToFileAndPath(\"" + Application.StartupPath + "/DorreRex.dll\")", text);
            // The address and port are the Config view's, when one is loaded.
            IViewsInterface config = ViewsMEFHandler.Instance.GetViewFromConfigViews("Config");
            // With no Config view the template keeps its placeholders, so the expected line is
            // built for either case.
            string ip = "ip = \"" + (config?.TCP_Address ?? "$IP_ADDRESS$") + "\"";
            string port = "port = " + (config?.PortNum.ToString() ?? "$PORT_NUM$");
            Assert.Contains(ip, text);
            Assert.Contains(port, text);

            // Points the script at the fixture's board before running it.
            Tab.pythonInput.Text = text.Replace(ip, "ip = \"127.0.0.1\"").Replace(port, "port = " + board.Port);
            Click("Run");
            Assert.Contains("Telritix Devices", Tab.pythonOutput.Text);
            Assert.Contains("cmd_server", Tab.pythonOutput.Text);
        }

        [Fact]
        public void RunShowsASyntaxError()
        {
            Click("New");
            // The parenthesis is left unclosed.
            Tab.pythonInput.Text = "print('open'\n";
            Click("Run");
            Assert.Contains("SyntaxError", Tab.pythonOutput.Text);
        }

        [Fact]
        public void SaveWritesAndLoadReadsIntoANewTab()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PythonScripts", Guid.NewGuid() + ".py");
            Click("New");
            Tab.pythonInput.Text = "print('saved')\n";
            // Set up before the click, because Save blocks in its modal dialog until the timer
            // answers it.
            Answer(file);
            Click("Save");
            Assert.Equal("print('saved')\n", File.ReadAllText(file));

            Answer(file);
            Click("Load");
            // Deleted before the checks, so a failed assertion leaves no file behind.
            File.Delete(file);
            // Load opens a second tab named after the file.
            Assert.Equal(2, tabs.TabCount);
            Assert.Equal(Path.GetFileName(file), tabs.SelectedTab.Text);
            Assert.Equal("print('saved')\n", Tab.pythonInput.Text);
        }

        [Fact]
        public void DotListsTheMembersOfTheTypedClass()
        {
            Click("New");
            Tab.pythonInput.Text = "x = Ad9528";   // the field LanlaNex.Ad9528 has the same name
            // Puts the caret at the end, just after the class name, as if it had been typed.
            Tab.pythonInput.CurrentPosition = Tab.pythonInput.Text.Length;
            // The private key handler is called directly with '.', the key that brings up the
            // member list.
            typeof(NewInputWindow.InputWindow).GetMethod("pythonInput_KeyPress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(Tab, new object[] { Tab.pythonInput, new KeyPressEventArgs('.') });
            Assert.Contains("EnableClockOutputs", Field<ListBox>(Tab, "classItems").Items.Cast<string>());
        }

        [Fact]
        public void CloseClosesTheTab()
        {
            Click("New");
            Click("New");
            // Each Close removes the selected tab; once none is left, the tab control is hidden.
            Click("Close");
            Assert.Equal(1, tabs.TabCount);
            Click("Close");
            Assert.Equal(0, tabs.TabCount);
            Assert.False(tabs.Visible);
        }
    }
}
