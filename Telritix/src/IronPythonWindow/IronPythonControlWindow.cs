using System;
using System.Windows.Forms;
using ManagedIronPython;

namespace IronPythonWindow
{
    public partial class IronPythonControlWindow : UserControl
    {
        private string _ironPythonLocation;
        private string _newScriptContents;
        private string _dllLocation;

        /// <summary>
        /// The paths start empty rather than null because DllLocation is passed on as
        /// dllLocation.ToString(), which throws on a null reference.
        /// </summary>
        public IronPythonControlWindow()
        {
            InitializeComponent();

            _ironPythonLocation = string.Empty;
            _dllLocation = string.Empty;
        }

        public string IronPythonLocation
        {
            get { return _ironPythonLocation;}
            set { _ironPythonLocation = value;}
        }

        public string NewScriptContents
        {
            get { return _newScriptContents;}
            set { _newScriptContents = value;}
        }


        public string DllLocation
        {
            get { return _dllLocation;}
            set { _dllLocation = value;}
        }

        /// <summary>
        /// Checks that there are tabs in tab control.
        /// If there are then instantiate a new SriptHost object which allows 
        /// the users windows to be interrogated programatically.
        /// Find the currently selected tab.
        /// Set the relevant script host properties and excecute the script.
        /// Then set this to the output panel.
        /// If this does not work then restore the cursor to the default and rethrow the error.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void runToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no tabs, SelectedIndex is -1 and indexing TabPages with it would throw. The
            // same guard appears in each handler that reads the current tab.
            if (tcScripts.TabPages.Count != 0)
            {
                // The wait cursor is reset on both the success path and the error path, so a
                // failing script does not leave it stuck.
                Cursor = Cursors.WaitCursor;

                var scriptHost = new ScriptHost();

                try
                {
                    
                    // The cast holds because every page this control adds comes from
                    // CreateNewScript or LoadScript, which always add ExtendedTabPage instances.
                    ExtendedTabPage currentTab = (ExtendedTabPage)tcScripts.TabPages[tcScripts.SelectedIndex];
                    scriptHost.Option = IronPythonLocation;
                    scriptHost.Execute(currentTab.UserControl.pythonInput.Text);
                    // The output area is replaced on each run, not appended to.
                    currentTab.UserControl.pythonOutput.Text = scriptHost.GetOutput();
                    Cursor = Cursors.Default;
                }
                catch (Exception ex)
                {
                    Cursor = Cursors.Default;
                    // The new exception's message is the original's ToString(), so it carries the
                    // inner type, message and stack trace as text.
                    throw new Exception(ex.ToString());
                }
            }
            
        }

        /// <summary>
        /// Clears the python code area making it empty.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clearScriptMenuItem_Click(object sender, EventArgs e)
        {
            if (tcScripts.TabPages.Count != 0)
            {
                try
                {
                    ExtendedTabPage currentTab = (ExtendedTabPage)tcScripts.TabPages[tcScripts.SelectedIndex];
                    // Emptying the script makes its text differ from InitialText unless it was
                    // already empty, so Close will then ask to save.
                    currentTab.UserControl.pythonInput.Text = string.Empty;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.ToString());
                }
            }
            
        }

        /// <summary>
        /// Clears the python output area making it empty.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void clearOutputMenuItem_Click(object sender, EventArgs e)
        {
            if (tcScripts.TabPages.Count != 0)
            {
                try
                {

                    ExtendedTabPage currentTab = (ExtendedTabPage)tcScripts.TabPages[tcScripts.SelectedIndex];
                    currentTab.UserControl.pythonOutput.Text = string.Empty;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Creates a new extendedtabpage
        /// Checks the tab count of a tabcontrol object and making it visible if it is equal to 0
        /// makes a call to a method that sets the settings for the new tabcontrol. Also Passes the
        /// script contents and dll location.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var tabControl = new ExtendedTabPage();

            // The designer sets tcScripts hidden, so it is shown when the first tab arrives. Close
            // hides it again after the last one goes.
            if (tcScripts.TabCount == 0)
            {
                tcScripts.Visible = true;
            }

            // This instance serves only to call CreateNewScript. The page it adds to tcScripts is
            // a separate ExtendedTabPage.
            tabControl.CreateNewScript(tcScripts, NewScriptContents, DllLocation);
        }


        /// <summary>
        /// If there is a control in the tab control
        /// Find the selected tab
        /// Comapre the current text with the initial text
        /// If the two are different then messageBox will ask the user whether to save the changes.
        /// No - The tab is removed without saving.
        /// Yes - A call is made to save the element and then the tab is removed.
        /// If there are no tabs the the tabControl is made invisible.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tcScripts.TabPages.Count != 0)
            {
                try
                {
                    var currentTab = (ExtendedTabPage)tcScripts.TabPages[tcScripts.SelectedIndex];

                    // A script counts as changed when its text differs from the text captured at
                    // create, load or save.
                    if (currentTab.UserControl.pythonInput.Text != currentTab.UserControl.InitialText)
                    {
                        DialogResult result = MessageBox.Show("Do you want to save the changes made to this file?", "Save changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            // Save acts on the selected tab, which is still the one being closed.
                            // If Save falls through to Save As and that dialog is cancelled, the
                            // text still differs from InitialText and the tab is kept open.
                            saveToolStripMenuItem_Click(sender, e);
                            if (currentTab.UserControl.pythonInput.Text != currentTab.UserControl.InitialText)
                            {
                                return;
                            }
                        }
                    }
                    // RemoveTab removes tcScripts' selected tab, not this helper instance.
                    var tabControl = new ExtendedTabPage();
                    tabControl.RemoveTab(tcScripts);

                    if (tcScripts.TabCount == 0)
                    {
                        tcScripts.Visible = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.ToString());
                }
            }
        }


        /// <summary>
        /// Sets up a file dialog for the user so they can select the appropriate file.
        /// The initial directory is the PythonScripts folder in the application's base directory.
        /// A new extendedtabpage object is created.
        /// The tab count is checked - if it is 0 then the tabcontrol object is visible is set to true
        /// The file name is assigned using the file dialog object.
        /// Passing various parameters to the new tabcontrol, a new tabpage is created.
        /// If this fails an error message is shown.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void loadMenuItem_Click(object sender, EventArgs e)
        {
            // This is declared outside the try so the error message can name the chosen path. It
            // stays null if the failure comes before a file is picked.
            string file = null;

            try
            {
                var openFileDialog = new OpenFileDialog();

                // AppDomain BaseDirectory ends with a separator, so plain concatenation gives a
                // PythonScripts folder under the application directory.
                openFileDialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory + "PythonScripts";
                openFileDialog.Title = "Load Python Script Files";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    var newTab = new ExtendedTabPage();

                    if (tcScripts.TabCount == 0)
                    {
                        tcScripts.Visible = true;
                    }
                  
                    file = openFileDialog.FileName;
                
                    // SafeFileName is the name without its folder, used as the tab caption. The
                    // full path goes separately for reading.
                    newTab.LoadScript(tcScripts, openFileDialog.SafeFileName, file, DllLocation);
                    
                    // LoadScript selects the page it added, so SelectedIndex reaches the new tab
                    // here.
                    var currentTab = (ExtendedTabPage) tcScripts.TabPages[tcScripts.SelectedIndex];
                    // Storing the path lets a later Save write back to this file without asking.
                    currentTab.UserControl.Path = file;

                }

            }
            catch (Exception)
            {
                // Unlike the other handlers, load failures are shown to the user and not rethrown.
                MessageBox.Show("Error A problem has occured loading your file " + file, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }


        }

        /// <summary>
        /// If the tab count of a tabcontrol is greater than 0 then:
        /// Set up a SaveFileDialog
        /// Set a filter
        /// Set the initial directory 
        /// Set the file dialog title
        /// IF this returns a result of "OK" then store some details in variables
        /// Place the path into fileName
        /// Write the script to the file and update the tab's path, name and initial text, rethrowing any errors.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveAsMenuItem_Click(object sender, EventArgs e)
        {
            
            if (tcScripts.TabPages.Count != 0)
            {
                
                var saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Python Files (.py)|*.py";
                saveFileDialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory + "PythonScripts";
                saveFileDialog.Title = "Save Python Script Files";

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string file = saveFileDialog.FileName;

                    try
                    {
                        // StreamWriter with only a path overwrites any existing file instead of
                        // appending.
                        using (var sr = new System.IO.StreamWriter(file))
                        {
                            ExtendedTabPage currentTab = (ExtendedTabPage) tcScripts.TabPages[tcScripts.SelectedIndex];
                            sr.Write(currentTab.UserControl.pythonInput.Text);
                            currentTab.UserControl.Path = file;
                            tcScripts.TabPages[tcScripts.SelectedIndex].Text = System.IO.Path.GetFileName(saveFileDialog.FileName);
                            // Capturing the saved text as InitialText makes Close treat the tab as
                            // unchanged.
                            currentTab.UserControl.InitialText = currentTab.UserControl.pythonInput.Text;
                            currentTab.UserControl.Rename = false;
                            
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the message is kept here, unlike Run, which keeps the full
                        // ToString() text.
                        throw new Exception(ex.Message.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// If there are tabs in a tabcontrol object then
        /// write the script to the tab's existing path, or
        /// fall back to the save as method when it has none.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tcScripts.TabPages.Count != 0)
            {

                var currentTab = (ExtendedTabPage)tcScripts.TabPages[tcScripts.SelectedIndex];
                var filePath = currentTab.UserControl.Path;
                
                // In this file, Path is set only by Load and Save As, so a script created with New
                // goes through Save As on its first save.
                if (filePath != null)
                {
                    try
                    {
                        using (var sr = new System.IO.StreamWriter(filePath))
                        {
                           
                            sr.Write(currentTab.UserControl.pythonInput.Text);
                            currentTab.UserControl.InitialText = currentTab.UserControl.pythonInput.Text;
                            currentTab.UserControl.Rename = false;
                            // Save calls RemoveStars after writing, but Save As does not.
                            currentTab.UserControl.RemoveStars();
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message.ToString());
                    }
                }
                else
                {
                     saveAsMenuItem_Click(sender, e);
                }  
            }
        }
    }
}
