using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Xml.Serialization;
using Telritix.LogWindow;

namespace Telritix.Generic
{
    /// <summary>
    /// class for parsing Gui params
    /// </summary>
    public class GuiSettings
    {
        /// <summary>
        /// Single shared instance; the constructor is private so every page reads and writes the
        /// same PageSettings.
        /// </summary>
        private static readonly GuiSettings _instance = new GuiSettings();
        private string _fileName;
        public PageSettings PageSettings { get; set; }
        private int NumFilesLoadedOk;

        Telritix.LogWindow.Log LogErrors = Telritix.LogWindow.Log.Instance;

        private GuiSettings() { PageSettings = new PageSettings();}
        public static GuiSettings Instance
        {
            get { 
                return _instance; 
            }
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }

            // Setting a new file name restarts the loaded-file count.
            set
            {
                _fileName = value;
                NumFilesLoadedOk = 0;
            }
        }

        /// <summary>
        /// Write-only flag: each true adds one to the count, and false is ignored.
        /// </summary>
        public bool FileLoadedOk
        {
            set
            {
                if (value)
                {
                    NumFilesLoadedOk++;
                }
            }
        }

        /// <summary>
        /// True only when exactly NumFiles loads have been reported since the file name was last
        /// set; with NumFiles = 4, the fifth true makes this false again.
        /// </summary>
        public bool IsAllFilesLoaded()
        {
            return ((NumFilesLoadedOk == PageSettings.NumFiles) ? true : false);
        }

        /// <summary>
        /// Splits on commas with no trimming, so "a, b" gives "a" and " b", and an empty string
        /// gives one empty entry.
        /// </summary>
        public StringCollection GetStringCollection(string value)
        {
            StringCollection ValuesList = new StringCollection();
            string[] SplitValue = value.Split(',');
            ValuesList.AddRange(SplitValue);
            return ValuesList;
        }

        /// <summary>
        /// gets objects as strings. 
        /// </summary>
        /// <param name="valObj">object where type may be string, int, etc</param>
        /// <returns>string representation of the variable</returns>
        public string GetString(object valObj)
        {
            String returnString;
            string strType = valObj.GetType().ToString();
            // Matches any type whose name contains "Collection" and then casts it to
            // StringCollection, so other collection types would throw here.
            if (strType.Contains("Collection"))
            {
                StringCollection col = (StringCollection)valObj;
                string[] ar = new string[col.Count];
                col.CopyTo(ar, 0);
                // Joins with commas, the reverse of GetStringCollection.
                returnString = string.Join(",", ar);
            }
            else
            {
                returnString = valObj.ToString();
            }
            return returnString;
        }

        /// <summary>
        /// saves from Gui to list of objects that get serialized to an XML file.
        /// </summary>
        public void SaveGuiParams()
        {
            try
            {
                XmlSerializer x = new XmlSerializer(typeof(PageSettings));
                using (TextWriter writer = new StreamWriter(FileName))
                {
                    x.Serialize(writer, PageSettings);
                }
            }
            catch (Exception e)
            {
                // Failures are only logged; no exception reaches the caller and the file may be
                // left partly written.
                LogErrors.LogErrorMessage(e.Message, e.StackTrace, e.TargetSite.Name);
            }
        }

        /// <summary>
        /// loads GUI params from an XML file.
        /// </summary>
        public void LoadGuiSettings()
        {
            // Skips reading once all files are reported loaded, so the settings already in memory
            // are kept.
            if (!IsAllFilesLoaded())
            {
                try
                {
                    XmlSerializer x = new XmlSerializer(typeof(PageSettings));
                    // To read the file, create a StreamReader.
                    using (TextReader reader = new StreamReader(FileName))
                    {
                        // Call the Deserialize method and cast to the object type.
                        PageSettings = (PageSettings)x.Deserialize(reader);
                    }
                }
                catch (Exception e)
                {
                    // On a read failure no settings are loaded.
                    PageSettings = new PageSettings();
                    LogErrors.LogErrorMessage(e.Message, e.StackTrace, e.TargetSite.Name);
                }
            }
        }
    }

    /// <summary>
    /// serializable class that holds all data + setting params before saving to an XML file or reading from the file.
    /// settings are grouped together.
    /// </summary>
    [Serializable]
    public class PageSettings
    {
        /// <summary>
        /// Number of loads IsAllFilesLoaded waits for.
        /// </summary>
        public int NumFiles = 4;
        public List<Setting> ConfigSetting { get; set; }
        public List<Setting> RxSetting { get; set; }
        public List<Setting> TxSetting { get; set; }
        public List<Setting> ObsSetting { get; set; }
        /// <summary>
        /// Filled from the running GUI version when an instance is built; a deserialized file
        /// overwrites it with the saved value.
        /// </summary>
        public String Version = AutoUpdate.Instance.VersionStmt;
    }

    /// <summary>
    /// setting to aggregate setting type, name, and value
    /// </summary>
    [Serializable]
    public class Setting
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to rebuild items on load.
        /// </summary>
        public Setting()
        {
        }
        public Setting(string type, string name, string value)
        {
            Type = type;
            Name = name;
            Value = value;
        }
    }
}
