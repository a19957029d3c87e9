using System.Windows.Forms;

namespace IronPythonWindow
{
    using System.IO;

    using NewInputWindow;

    /// <summary>
    /// Extends the tab page so it contains an object of
    /// type input window.
    /// </summary>
    public class ExtendedTabPage : TabPage
    {
        /// <summary>
        /// Instances built this way have no UserControl. In the shown code they serve only as
        /// helpers to call CreateNewScript, LoadScript and RemoveTab, and are never added as tabs.
        /// </summary>
        public ExtendedTabPage()
        {
            
        }

        public ExtendedTabPage(InputWindow userControl)
        {
            UserControl = userControl;
            Controls.Add(userControl);
        }

        /// <summary>
        /// Only the constructor assigns this, so a page's input window never changes.
        /// </summary>
        public InputWindow UserControl { get; private set; } 

        /// <summary>
        /// Creates a new tab and dynamicaly makes it belong
        /// to the tab control user interface.
        /// Create a new input window
        /// Make docking style fill
        /// Load the dll into the input window
        /// Create a new instance of the extendtabpage and pass it the input window
        /// Set the text of the tab.
        /// Add the tab to the tab control
        /// Make a call to a method that initialises the script - passes through contents
        /// Sets the selected tab to be the newly created tab.
        /// Stores the initial text and resets the rename flag.
        /// </summary>
        /// <param name="tabControl"></param>
        /// <param name="scriptContents"></param>
        /// <param name="dllLocation"></param>
        public void CreateNewScript(TabControl tabControl, string scriptContents, string dllLocation)
        {
            var userControl = new InputWindow();
            userControl.Dock = DockStyle.Fill;
            // A null dllLocation throws here, before any tab is added.
            userControl.LoadDll(dllLocation.ToString());


            var newTab = new ExtendedTabPage(userControl);
            // The number is the count after adding, so with two tabs open the caption is New
            // Script3. After closing a tab, numbers can repeat.
            newTab.Text = "New Script" + (tabControl.TabCount + 1);

            tabControl.TabPages.Add(newTab);
  
            InitScript(tabControl, newTab, scriptContents);

            // Callers read tabControl.SelectedIndex right after this call, so the new page must be
            // selected.
            tabControl.SelectedTab = newTab;

            // This is captured after the contents are set, so an untouched new script is not
            // reported as changed on close.
            userControl.InitialText = newTab.UserControl.pythonInput.Text;
            userControl.Rename = false;
        }

        /// <summary>
        /// Create a new input window and load the dll into it
        /// Create a new instance of the extendedtabpage
        /// set the text of the tab to the file name.
        /// Add the new tab into the UI.
        /// Read the contents of the file into the input window, rethrowing any errors.
        /// Select the new tab.
        /// Set the iniital text variable and set the rename to false
        /// </summary>
        /// <param name="tabControl"></param>
        /// <param name="fileName"></param>
        /// <param name="file"></param>
        /// <param name="dllLocation"></param>
        public void LoadScript(TabControl tabControl, string fileName, string file, string dllLocation)
        {
            var userControl = new InputWindow();
            userControl.Dock = DockStyle.Fill;
            userControl.LoadDll(dllLocation.ToString());

            var newTab = new ExtendedTabPage(userControl);
            newTab.Text = fileName;
            // The page is added before the file is read, so a failed read leaves it in the tab
            // control, unselected.
            tabControl.TabPages.Add(newTab);

            try
            {
                using (var sr = new StreamReader(file))
                {
                    newTab.UserControl.pythonInput.Text = sr.ReadToEnd();

                }
            }
            catch (System.Exception ex)
            {
                // Only the message survives, and loadMenuItem_Click catches it and shows its own
                // error.
                throw new System.Exception(ex.Message.ToString());
            }
            tabControl.SelectedTab = newTab;

            // This is taken after reading, so an unedited loaded file counts as unchanged.
            userControl.InitialText = newTab.UserControl.pythonInput.Text;
            userControl.Rename = false;
        }

        /// <summary>
        /// Removes a tab from a tabcontrol.
        /// </summary>
        /// <param name="tabControl"></param>
        public void RemoveTab(TabControl tabControl)
        {
            // This removes the control's selected tab, whichever instance the method is called on.
            tabControl.TabPages.Remove(tabControl.SelectedTab);
        }

        /// <summary>
        /// Sets a name for a newtab
        /// Enters the new entries into a python input
        /// </summary>
        /// <param name="tabControl"></param>
        /// <param name="newTab"></param>
        /// <param name="contents"></param>
        private void InitScript(TabControl tabControl, ExtendedTabPage newTab, string contents)
        {
            newTab.UserControl.pythonInput.Text = "New Tab User Control TextBox " + tabControl.TabCount;
            newTab.UserControl.pythonInput.Text = contents;
        }
    }
}
