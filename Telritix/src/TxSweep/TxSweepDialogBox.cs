/*
 * Hosts the Tx sweep panel: the user sets a frequency range, step, dwell time and amplitude, picks
 * a spectrum analyser from an XML list, and presses Start. Start copies the control values into
 * fields that other code reads through the properties, sets StartSweep, locks the inputs and loads
 * the chosen analyser's settings into SpectrumAnalyser.Instance. GenerateSignal builds one frame
 * of interleaved I/Q samples for a given tone into ToneData, and AddSpectrumAnalyserToList
 * collects measurements into the shared SaveParametersFromSpectrumAnalyser lists. Stop writes
 * those lists to a tab-separated file and unlocks the inputs; InitialiseSpectrumAnalyser must run
 * first so that cbDevice has entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.IO;
using System.Text;
using DataClass;

namespace TxSweep
{
    /// <summary>
    /// Class that defines the Tx sweep dialog box.
    /// </summary>
    public class TxSweepDialogBox : UserControl
    {
        /// <summary>
        /// Number of samples in one generated I/Q frame. CalculateSamples repeats this count as the
        /// literal 49152, so the two agree only while both stay 49152.
        /// </summary>
        public const int MaxFrameSize = 49152;

        /// <summary>
        /// Built once when the type is first used and handed out by Instance, so every caller of
        /// Instance shares one panel and its state.
        /// </summary>
        public static readonly TxSweepDialogBox TxSweepInstance = new TxSweepDialogBox();

        private GroupBox gbName;
        private Button btStart;
        private Label lbFreqStart;
        private NumericUpDown nudFreqStart;
        private Label lbTime;
        private Label lbIncrement;
        private Label lbFreqStop;
        private NumericUpDown nudTime;
        private NumericUpDown nudIncrement;
        private NumericUpDown nudFreqStop;
        private ComboBox cbDevice;
        private Label lbAmplitude;
        private NumericUpDown nudAmplitude;
        private CheckBox cbLoSweep;
        private Label lbStaticFreq;
        private NumericUpDown nudStaticFreq;

        /// <summary>
        /// Playback data built by GenerateSignal; CreateList rebuilds it, so after each call it
        /// holds one TxToneData whose Tx1Data has the latest tone only.
        /// </summary>
        public List<TxToneData> ToneData = new List<TxToneData>();
        public SpectrumAnalyser SpectrumCommands = SpectrumAnalyser.Instance;
        /// <summary>
        /// Shared measurement lists; AddSpectrumAnalyserToList appends one entry to all six, which
        /// keeps them the same length for SaveFrequencyToFile.
        /// </summary>
        public SaveParametersFromSpectrumAnalyser SaveData = SaveParametersFromSpectrumAnalyser.Instance;

        bool _startSweep = false;
        /// <summary>
        /// Used by CalculateSamples as samples per microsecond, so the tone frequency passed in Hz
        /// is divided by 1,000,000 to match.
        /// </summary>
        double _samplingRate = 491.52;     // in MHz
        /// <summary>
        /// Holds 500 until Start copies nudTime into it, and nudTime itself only accepts 750 to
        /// 6000.
        /// </summary>
        int _interruptTime = 500;
        int _increment = 0;
        double _frequencyStart = 0;
        double _frequencyStop = 0;
        double _frequencyStatic = 0;
        double _amplitude = 0;
        bool _loSweep = false;

        TaliseApiCommands.Api apiCalls = TaliseApiCommands.Api.Instance;

        private IContainer components = null;

        #region Constructor
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public TxSweepDialogBox()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Method that returns an instance of TxSweepDialogBox.
        /// </summary>
        /// <value>TxSweepDialogBox instance.</value>
        public static TxSweepDialogBox Instance
        {
            get { return TxSweepInstance; }
        }

        /// <summary>
        /// Property that returns the start frequency of the Tx sweep.
        /// </summary>
        /// <value>Sweep Start Frequency.</value>
        public double FrequencyStart
        {
            get { return _frequencyStart; }
        }

        /// <summary>
        /// Property that returns the stop frequency of the Tx sweep.
        /// </summary>
        /// <value>Sweep Stop Frequency.</value>
        public double FrequencyStop
        {
            get { return _frequencyStop; }
        }

        /// <summary>
        /// Property that returns the static frequency (of LO) when Tx sweep is chosen.
        /// </summary>
        /// <value>Static frequency.</value>
        public double FrequencyStatic
        {
            get { return _frequencyStatic;}
        }

        /// <summary>
        /// Property that returns the increment amount of the stepped sweep.
        /// </summary>
        /// <value>Increment amount.</value>
        public int Increment
        {
            get { return _increment;}
        }

        /// <summary>
        /// Property that returns the Amplitude (dBFS) of the Tx Sweep
        /// </summary>
        /// <value>Amplitude.</value>
        public double Amplitude
        {
            get { return _amplitude; }
        }

        /// <summary>
        /// Property that gets and sets the device sampling rate.
        /// </summary>
        /// <value>The sampling rate.</value>
        public double SamplingRate
        {
            get { return _samplingRate; }
            set { _samplingRate = value; }
        }

        /// <summary>
        /// Property that gets and sets the Start of the Tx Sweep.
        /// </summary>
        /// <value>Start Sweep boolean.</value>
        public bool StartSweep
        {
            get { return _startSweep; }
            set { _startSweep = value; }
        }

        /// <summary>
        /// Property that gets and sets the LO Tx Sweep operation.
        /// </summary>
        /// <value>LO Sweep boolean.</value>
        public bool LoSweep
        {
            get { return _loSweep; }
            set { _loSweep = value; }
        }

        /// <summary>
        /// Property that gets and sets the interrupt time between spectrum analyser readings
        /// </summary>
        /// <value> Interrupt time of the thread. </value>
        public int InterruptTime
        {
            get { return _interruptTime; }
            set
            {
                // Assigning nudTime.Value outside its 750 to 6000 range makes NumericUpDown throw
                // ArgumentOutOfRangeException, and that happens after the field is already
                // updated.
                _interruptTime = value;
                this.nudTime.Value = _interruptTime;
            }
        }
        #endregion
        /// <summary>
        /// Method that initialises the Spectrum Analyser.
        /// </summary>
        public void InitialiseSpectrumAnalyser()
        {
            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            const string resource = "DataClass.Resources.SpectrumAnalyser.xml";

            // The embedded resource is only checked for existence here; the titles themselves are
            // read from Resources/SpectrumAnalyser.xml relative to the working directory.
            using (Stream stream = currentAssembly.GetManifestResourceStream(resource))
            {
                if (stream != null)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load("Resources/SpectrumAnalyser.xml");
                    XmlNodeList listofXMLNodeTitles = doc.GetElementsByTagName("TITLE");
                    if (listofXMLNodeTitles.Count != 0)
                    {
                        for (int i = 0; i < listofXMLNodeTitles.Count; i++)
                        {
                            // Every TITLE element becomes one combo entry, in document order;
                            // PopulateSpecAnCommands later matches the selected text against these
                            // same TITLE values.
                            cbDevice.Items.Add(listofXMLNodeTitles[i].InnerXml);
                        }
                    }
                    // Selecting index 0 needs at least one TITLE in the file; with an empty list
                    // the ComboBox throws ArgumentOutOfRangeException.
                    cbDevice.SelectedIndex = 0;
                }
                else
                {
                    MessageBox.Show("File Does Not Exist", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Method that generates the DDS signal in Tx Sweep and create a list of signals to be played.
        /// </summary>
        /// <param name="freq">Frequency of the signal.</param>
        /// <param name="db">dBm power of the signal.</param>
        public void GenerateSignal(double freq, double db)
        {
            double fulls = 0;
            double phasestep = 0;
            double phase = 0;
            double I = 0;
            double Q = 0;
            short iTemp = 0; 
            short qTemp = 0;
            short[] iToneRx1 = new short[MaxFrameSize];
            short[] qToneRx1 = new short[MaxFrameSize];

            // Fills fulls with the peak sample value and phasestep with the radians per sample for
            // this tone.
            CalculateSamples(freq, db, ref fulls, ref phasestep);

            for (int i = 0; i < MaxFrameSize; i++)
            {
                phase = phasestep * i;
                I = Math.Sin(phase) * fulls;
                Q = Math.Cos(phase + Math.PI) * fulls;
                // Rounds to the nearest multiple of 4; for -15 dBFS the peak 5825.7 becomes 1456 ×
                // 4 = 5824. At 0 dBFS the peak is 32760, which still fits in a short.
                iTemp = (short)((Math.Round(I / 4d, 0)) * 4);
                qTemp = (short)((Math.Round(Q / 4d, 0)) * 4);
                iToneRx1[i] = iTemp;
                qToneRx1[i] = qTemp;
            }

            // Clears ToneData before refilling, so repeated calls replace the previous tone rather
            // than appending to it.
            CreateList();
            for (int i = 0; i < MaxFrameSize; i++)
            {
                // Samples are stored interleaved as I0, Q0, I1, Q1 …, giving 2 × MaxFrameSize =
                // 98304 entries in Tx1Data.
                AddFrequencyToList(iToneRx1[i]);
                AddFrequencyToList(qToneRx1[i]);
            }
        }

        /// <summary>
        /// Method that clears the spectrum Analyser list.
        /// </summary>
        public void ClearSpectrumAnalyserList()
        {
            SaveData.PeakValueFreq.Clear();
            SaveData.PeakValueLevel.Clear();
            SaveData.DcOffsetFreq.Clear();
            SaveData.DcOffsetLevel.Clear();
            SaveData.ImageValueFreq.Clear();
            SaveData.ImageValueLevel.Clear();
        }

        /// <summary>
        /// Method that adds the peak, DC leakage, Image rejection values to the Spectrum Analyser 
        /// data lists.
        /// </summary>
        /// <param name="peakFreq">Peak Frequency Value.</param>
        /// <param name="peakLevel">Peak dBm Value.</param>
        /// <param name="dcFreq">DC leakage Frequency Value.</param>
        /// <param name="dcLevel">DC leakage dBm Value.</param>
        /// <param name="imageFreq">Image rejection Frequency Value.</param>
        /// <param name="imageLevel">Image rejection dBm Value.</param>
        public void AddSpectrumAnalyserToList(long peakFreq, double peakLevel, long dcFreq, double dcLevel, 
            long imageFreq, double imageLevel)
        {
            // One measurement row is spread across six parallel lists; index i in each list
            // belongs to the same reading.
            SaveData.PeakValueFreq.Add(peakFreq);
            SaveData.PeakValueLevel.Add(peakLevel);
            SaveData.DcOffsetFreq.Add(dcFreq);
            SaveData.DcOffsetLevel.Add(dcLevel);
            SaveData.ImageValueFreq.Add(imageFreq);
            SaveData.ImageValueLevel.Add(imageLevel);
        }
        #region Delegates
        /// <summary>
        /// Event handler when the Start Frequency value is changed.
        /// </summary>
        /// <param name="sender">Control sender.</param>
        /// <param name="e">Event arguments for newly entered value.</param>
        private void nudFreqStart_ValueChanged(object sender, EventArgs e)
        {
            // Clamping start to stop keeps start ≤ stop: with stop at 1900, entering 2000 snaps
            // start back to 1900. The assignment raises ValueChanged again, but the second pass
            // finds start equal to stop and does nothing.
            if (nudFreqStart.Value > nudFreqStop.Value)
            {
                nudFreqStart.Value = nudFreqStop.Value;
            }
        }

        /// <summary>
        /// Event handler when the Stop Frequency value is changed.
        /// </summary>
        /// <param name="sender">Control sender.</param>
        /// <param name="e">Event arguments for newly entered value.</param>
        private void nudFreqStop_ValueChanged(object sender, EventArgs e)
        {
            // Mirror of the start clamp: with start at 1700, entering 1600 for stop raises stop
            // back to 1700.
            if (nudFreqStop.Value < nudFreqStart.Value)
            {
                nudFreqStop.Value = nudFreqStart.Value;
            }
        }

        /// <summary>
        /// Event handler when the Increment Frequency value is changed.
        /// </summary>
        /// <param name="sender">Control sender.</param>
        /// <param name="e">Event arguments for newly entered value.</param>
        private void nudIncrement_ValueChanged(object sender, EventArgs e)
        {
            // Caps the step at the current span: start 1700 and stop 1705 give dif 5, which is
            // below the maximum of 10, so the maximum becomes 5. A span at or above the current
            // maximum resets the maximum to 10.
            decimal dif = nudFreqStop.Value - nudFreqStart.Value;
            if (dif < nudIncrement.Maximum)
            {
                nudIncrement.Maximum = dif;
            }
            else
            {
                nudIncrement.Maximum = 10;
            }
        }

        /// <summary>
        /// Event handler when the Start button is pressed
        /// </summary>
        /// <param name="sender">Control sender.</param>
        /// <param name="e">Event arguments.</param>
        private void btStart_Click(object sender, EventArgs e)
        {
            // The button caption is the only record of whether a sweep is running, so the captions
            // "Start" and "Stop" must stay exactly as written here and in InitializeComponent.
            if (btStart.Text == "Start")
            {
                btStart.Text = "Stop";
                // Snapshots the inputs into fields so the properties report the values in force
                // when the sweep began, even if the controls change later.
                _frequencyStart = (double)nudFreqStart.Value;
                _frequencyStop = (double)nudFreqStop.Value;
                _frequencyStatic = (double)nudStaticFreq.Value;
                _increment = (int)nudIncrement.Value;
                _interruptTime = (int)nudTime.Value;
                _amplitude = (double)nudAmplitude.Value;

                // StartSweep is raised before the analyser settings are loaded, so code polling it
                // can see true while PopulateSpecAnCommands is still running.
                _startSweep = true;
                nudFreqStart.Enabled = false;
                nudFreqStop.Enabled = false;
                nudIncrement.Enabled = false;
                nudTime.Enabled = false;
                nudAmplitude.Enabled = false;
                cbLoSweep.Enabled = false;
                nudStaticFreq.Enabled = false;
                // Copies the selected analyser's XML settings into SpectrumCommands so the sweep
                // uses that instrument's commands.
                PopulateSpecAnCommands();
            }
            else
            {
                btStart.Text = "Start";
                // Saving comes before StartSweep is cleared, so the flag still reads true while
                // the save dialog is open.
                SaveFrequencyToFile();
                _startSweep = false;
                nudFreqStart.Enabled = true;
                nudFreqStop.Enabled = true;
                nudIncrement.Enabled = true;
                nudTime.Enabled = true;
                nudAmplitude.Enabled = true;
                cbLoSweep.Enabled = true;
                nudStaticFreq.Enabled = true;
            }
        }        
        #endregion
        #region Miscellaneous
        /// <summary>
        /// Method that populates the SpectrumAnalyser.cs instance with the parameters within the XML file.
        /// </summary>
        private void PopulateSpecAnCommands()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // A load failure is logged and reported, but the method carries on with the empty
            // document, whose TITLE search then finds nothing and returns without changes.
            try
            {
                doc.Load("Resources/SpectrumAnalyser.xml");
            }
            catch (Exception myException)
            {
                apiCalls.API_LogGUIException(myException);
                System.Windows.Forms.MessageBox.Show("SpectrumAnalyser.xml does not exist", "Error",
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            XmlNodeList listofXMLNodeTitles = doc.GetElementsByTagName("TITLE");
            if (listofXMLNodeTitles.Count != 0)
            {
                for (int i = 0; i < listofXMLNodeTitles.Count; i++)
                {
                    if (listofXMLNodeTitles[i].InnerXml == (string)cbDevice.SelectedItem)
                    {
                        // The title only chooses whether to apply settings; every
                        // /SETUP/SPECTRUM_ANALYSER node is then applied in turn, so a later node
                        // overwrites values set by an earlier one.
                        XmlNodeList nodeList = doc.SelectNodes("/SETUP/SPECTRUM_ANALYSER");
                        int j = 0;
                        foreach (XmlNode node in nodeList)
                        {
                            j = 0;
                            PropertyInfo[] properties = typeof(SpectrumAnalyser).GetProperties();
                            foreach (XmlNode childrenNode in node)
                            {
                                string name = childrenNode.LocalName;
                                string value = node[name].InnerText;
                                // Maps the j-th child element to property j + 1 by position,
                                // skipping property 0, so the child order in the XML must match
                                // the property order of SpectrumAnalyser. Each value is passed as
                                // a string, so those properties must be string-typed or SetValue
                                // throws ArgumentException.
                                properties[j + 1].SetValue(SpectrumCommands, value);
                                j++;
                            }
                        }
                        // Stops at the first title that matches the selection, so a duplicated
                        // title is applied only once.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Method that calculates the number of samples to produce a Tx Signal.
        /// </summary>
        /// <param name="freq">Frequency of the signal.</param>
        /// <param name="db">dBm power of the signal.</param>
        /// <param name="fullScale">Full Scale value reference.</param>
        /// <param name="phaseStep">Phase step of the signal.</param>
        private void CalculateSamples(double freq, double db, ref double fullScale, ref double phaseStep)
        {
            double periodPerSamples;
            int nScale = 32760;

            // Convert the dB value to a linear full scale value
            fullScale = nScale * Math.Pow(10, (db / 20));

            // Number of samples per period at the sampling rate
            periodPerSamples = this._samplingRate / (freq / 1000000);

            // Calculate the number of phase step to produce a sweep
            phaseStep = Math.Round(49152 / periodPerSamples, 0);
            // Turns the cycle count into radians per sample, 2π × 1000 / 49152 in the example; the
            // true tone is shifted slightly whenever the rounding above changed the count.
            phaseStep = 2 * Math.PI * phaseStep / 49152;
        }
        
        /// <summary>
        /// Method that creates a list to store the playback signals for Tx and ORx.
        /// </summary>
        private void CreateList()
        {
            TxToneData toneDataTemp = new TxToneData();
            ToneData.Clear();
            ToneData.Add(toneDataTemp); // A Single tone signal
        }
        /// <summary>
        /// Method that adds frequency values into list form.
        /// </summary>
        /// <param name="myValue">DDS Value.</param>
        private void AddFrequencyToList(short myValue)
        {
            // Always writes to entry 0, so CreateList must run first or the index throws
            // ArgumentOutOfRangeException.
            ToneData[0].Tx1Data.Add(myValue);
        }

        /// <summary>
        /// Method that saves the spectrumAnalyser list into a text file
        /// </summary>
        private void SaveFrequencyToFile()
        {
            // With no DC offset entries recorded there is nothing to save, and no dialog is shown.
            if (SaveData.DcOffsetFreq.Count == 0)
            {
                return;
            }
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "csv files (*.csv)|*.csv";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                StringBuilder save = new StringBuilder();
                // Despite the .csv filter, columns are tab-separated and rows end with "\n".
                save.Append("Peak Freq\tPeak Value(dBm)\tDc Offset Freq\tDc Offset Level(dBc)\tImage Freq\tImage Value(dBc)" + "\n");

                // Counts rows by PeakValueFreq and indexes the other five lists with the same i,
                // so all six must be at least as long as PeakValueFreq.
                for (int i = 0; i < SaveData.PeakValueFreq.Count; i++)
                {
                    save.Append(SaveData.PeakValueFreq[i]);
                    save.Append("\t");
                    save.Append(SaveData.PeakValueLevel[i]);
                    save.Append("\t");
                    save.Append(SaveData.DcOffsetFreq[i]);
                    save.Append("\t");
                    save.Append(SaveData.DcOffsetLevel[i]);
                    save.Append("\t");
                    save.Append(SaveData.ImageValueFreq[i]);
                    save.Append("\t");
                    save.Append(SaveData.ImageValueLevel[i]);
                    save.Append("\n");
                }

                // WriteLine adds one more line break after the last "\n", so the file ends with a
                // blank line. The lists are not cleared here; ClearSpectrumAnalyserList does that.
                using (StreamWriter outputFile = new StreamWriter(saveFileDialog.FileName))
                    outputFile.WriteLine(save.ToString());
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// Event call back when the LO sweep checkbox is selected.
        /// </summary>
        /// <param name="sender">Control sender.</param>
        /// <param name="e">Event Arguements.</param>
        private void cbLoSweep_CheckedChanged(object sender, EventArgs e)
        {
            // Only relabels the range inputs and toggles the static frequency input; the range
            // values keep their MHz limits of 1500 to 2500 in both modes.
            if (cbLoSweep.Checked)
            {
                lbFreqStart.Text = "LO Start (MHz)";
                lbFreqStop.Text = "LO Stop (MHz)";                
                nudStaticFreq.Enabled = true;
                // LoSweep is set here as the box changes rather than snapshotted at Start, and the
                // box is disabled during a sweep so it cannot change mid-run.
                _loSweep = true;
            }
            else
            {
                lbFreqStart.Text = "Freq Start (MHz)";
                lbFreqStop.Text = "Freq Stop (MHz)";                
                nudStaticFreq.Enabled = false;
                _loSweep = false;
            }
        }        
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so it stays null and only base.Dispose
            // does any work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base disposal also disposes the child controls added in InitializeComponent,
            // including gbName and everything inside it.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbName = new GroupBox();
            this.cbDevice = new ComboBox();
            this.btStart = new Button();
            this.lbAmplitude = new Label();
            this.lbTime = new Label();
            this.lbIncrement = new Label();
            this.lbFreqStop = new Label();
            this.lbFreqStart = new Label();
            this.nudAmplitude = new NumericUpDown();
            this.nudTime = new NumericUpDown();
            this.nudIncrement = new NumericUpDown();
            this.nudFreqStop = new NumericUpDown();
            this.nudFreqStart = new NumericUpDown();
            this.cbLoSweep = new CheckBox();
            this.lbStaticFreq = new Label();
            this.nudStaticFreq = new NumericUpDown();
            this.gbName.SuspendLayout();
            ((ISupportInitialize)(this.nudAmplitude)).BeginInit();
            ((ISupportInitialize)(this.nudTime)).BeginInit();
            ((ISupportInitialize)(this.nudIncrement)).BeginInit();
            ((ISupportInitialize)(this.nudFreqStop)).BeginInit();
            ((ISupportInitialize)(this.nudFreqStart)).BeginInit();
            ((ISupportInitialize)(this.nudStaticFreq)).BeginInit();
            this.SuspendLayout();
            // 
            // gbName
            // 
            this.gbName.Controls.Add(this.cbLoSweep);
            this.gbName.Controls.Add(this.cbDevice);
            this.gbName.Controls.Add(this.btStart);
            this.gbName.Controls.Add(this.lbStaticFreq);
            this.gbName.Controls.Add(this.lbAmplitude);
            this.gbName.Controls.Add(this.lbTime);
            this.gbName.Controls.Add(this.lbIncrement);
            this.gbName.Controls.Add(this.lbFreqStop);
            this.gbName.Controls.Add(this.lbFreqStart);
            this.gbName.Controls.Add(this.nudStaticFreq);
            this.gbName.Controls.Add(this.nudAmplitude);
            this.gbName.Controls.Add(this.nudTime);
            this.gbName.Controls.Add(this.nudIncrement);
            this.gbName.Controls.Add(this.nudFreqStop);
            this.gbName.Controls.Add(this.nudFreqStart);
            this.gbName.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.gbName.Location = new Point(3, 5);
            this.gbName.Name = "gbName";
            this.gbName.Size = new Size(265, 328);
            this.gbName.TabIndex = 6;
            this.gbName.TabStop = false;
            this.gbName.Text = "Tx Sweep";
            // 
            // cbDevice
            // 
            this.cbDevice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDevice.FormattingEnabled = true;
            this.cbDevice.Location = new Point(44, 22);
            this.cbDevice.Name = "cbDevice";
            this.cbDevice.Size = new Size(165, 24);
            this.cbDevice.TabIndex = 0;
            // 
            // btStart
            // 
            this.btStart.Location = new Point(66, 271);
            this.btStart.Name = "btStart";
            this.btStart.Size = new Size(125, 40);
            this.btStart.TabIndex = 6;
            this.btStart.Text = "Start";
            this.btStart.UseVisualStyleBackColor = true;
            this.btStart.Click += new EventHandler(this.btStart_Click);
            // 
            // lbAmplitude
            // 
            this.lbAmplitude.AutoSize = true;
            this.lbAmplitude.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.lbAmplitude.Location = new Point(5, 180);
            this.lbAmplitude.Name = "lbAmplitude";
            this.lbAmplitude.Size = new Size(113, 16);
            this.lbAmplitude.TabIndex = 3;
            this.lbAmplitude.Text = "Amplitude (dBFS)";
            // 
            // lbTime
            // 
            this.lbTime.AutoSize = true;
            this.lbTime.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.lbTime.Location = new Point(5, 150);
            this.lbTime.Name = "lbTime";
            this.lbTime.Size = new Size(68, 16);
            this.lbTime.TabIndex = 3;
            this.lbTime.Text = "Time (ms)";
            // 
            // lbIncrement
            // 
            this.lbIncrement.AutoSize = true;
            this.lbIncrement.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.lbIncrement.Location = new Point(5, 120);
            this.lbIncrement.Name = "lbIncrement";
            this.lbIncrement.Size = new Size(104, 16);
            this.lbIncrement.TabIndex = 3;
            this.lbIncrement.Text = "Increment (MHz)";
            // 
            // lbFreqStop
            // 
            this.lbFreqStop.AutoSize = true;
            this.lbFreqStop.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.lbFreqStop.Location = new Point(5, 90);
            this.lbFreqStop.Name = "lbFreqStop";
            this.lbFreqStop.Size = new Size(105, 16);
            this.lbFreqStop.TabIndex = 3;
            this.lbFreqStop.Text = "Freq Stop (MHz)";
            // 
            // lbFreqStart
            // 
            this.lbFreqStart.AutoSize = true;
            this.lbFreqStart.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.lbFreqStart.Location = new Point(5, 60);
            this.lbFreqStart.Name = "lbFreqStart";
            this.lbFreqStart.Size = new Size(104, 16);
            this.lbFreqStart.TabIndex = 3;
            this.lbFreqStart.Text = "Freq Start (MHz)";
            // 
            // nudAmplitude
            // 
            this.nudAmplitude.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.nudAmplitude.Location = new Point(150, 178);
            this.nudAmplitude.Maximum = 0;
            this.nudAmplitude.Minimum = -60;
            this.nudAmplitude.Name = "nudAmplitude";
            this.nudAmplitude.Size = new Size(80, 22);
            this.nudAmplitude.TabIndex = 5;
            this.nudAmplitude.TextAlign = HorizontalAlignment.Center;
            this.nudAmplitude.Value = -15;
            // 
            // nudTime
            // 
            this.nudTime.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.nudTime.Location = new Point(150, 148);
            this.nudTime.Maximum = 6000;
            this.nudTime.Minimum = 750;
            this.nudTime.Name = "nudTime";
            this.nudTime.Size = new Size(80, 22);
            this.nudTime.TabIndex = 4;
            this.nudTime.TextAlign = HorizontalAlignment.Center;
            this.nudTime.Value = 750;
            // 
            // nudIncrement
            // 
            this.nudIncrement.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.nudIncrement.Location = new Point(150, 118);
            this.nudIncrement.Maximum = 10;
            this.nudIncrement.Minimum = 1;
            this.nudIncrement.Name = "nudIncrement";
            this.nudIncrement.Size = new Size(80, 22);
            this.nudIncrement.TabIndex = 3;
            this.nudIncrement.TextAlign = HorizontalAlignment.Center;
            this.nudIncrement.Value = 1;
            this.nudIncrement.ValueChanged += new EventHandler(this.nudIncrement_ValueChanged);
            // 
            // nudFreqStop
            // 
            this.nudFreqStop.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.nudFreqStop.Location = new Point(150, 88);
            this.nudFreqStop.Maximum = 2500;
            this.nudFreqStop.Minimum = 1500;
            this.nudFreqStop.Name = "nudFreqStop";
            this.nudFreqStop.Size = new Size(80, 22);
            this.nudFreqStop.TabIndex = 2;
            this.nudFreqStop.TextAlign = HorizontalAlignment.Center;
            this.nudFreqStop.Value = 1900;
            this.nudFreqStop.ValueChanged += new EventHandler(this.nudFreqStop_ValueChanged);
            // 
            // nudFreqStart
            // 
            this.nudFreqStart.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.nudFreqStart.Location = new Point(150, 58);
            this.nudFreqStart.Maximum = 2500;
            this.nudFreqStart.Minimum = 1500;
            this.nudFreqStart.Name = "nudFreqStart";
            this.nudFreqStart.Size = new Size(80, 22);
            this.nudFreqStart.TabIndex = 1;
            this.nudFreqStart.TextAlign = HorizontalAlignment.Center;
            this.nudFreqStart.Value = 1700;
            this.nudFreqStart.ValueChanged += new EventHandler(this.nudFreqStart_ValueChanged);
            // 
            // cbLoSweep
            // 
            this.cbLoSweep.AutoSize = true;
            this.cbLoSweep.Location = new Point(5, 210);
            this.cbLoSweep.Name = "cbLoSweep";
            this.cbLoSweep.RightToLeft = RightToLeft.Yes;
            this.cbLoSweep.Size = new Size(89, 20);
            this.cbLoSweep.TabIndex = 7;
            this.cbLoSweep.Text = "LO Sweep";
            this.cbLoSweep.UseVisualStyleBackColor = true;
            this.cbLoSweep.CheckedChanged += new EventHandler(this.cbLoSweep_CheckedChanged);
            // 
            // lbStaticFreq
            // 
            this.lbStaticFreq.AutoSize = true;
            this.lbStaticFreq.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.lbStaticFreq.Location = new Point(5, 240);
            this.lbStaticFreq.Name = "lbStaticFreq";
            this.lbStaticFreq.Size = new Size(110, 16);
            this.lbStaticFreq.TabIndex = 3;
            this.lbStaticFreq.Text = "Static Freq (MHz)";
            // 
            // nudStaticFreq
            // 
            this.nudStaticFreq.Enabled = false;
            this.nudStaticFreq.Font = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.nudStaticFreq.Location = new Point(150, 238);
            this.nudStaticFreq.Maximum = 2500;
            this.nudStaticFreq.Minimum = 1500;
            this.nudStaticFreq.Name = "nudStaticFreq";
            this.nudStaticFreq.Size = new Size(80, 22);
            this.nudStaticFreq.TabIndex = 5;
            this.nudStaticFreq.TextAlign = HorizontalAlignment.Center;
            this.nudStaticFreq.Value = 1750;
            // 
            // TxSweepDialogBox
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.gbName);
            this.Name = "TxSweepDialogBox";
            this.Size = new Size(274, 336);
            this.gbName.ResumeLayout(false);
            this.gbName.PerformLayout();
            ((ISupportInitialize)(this.nudAmplitude)).EndInit();
            ((ISupportInitialize)(this.nudTime)).EndInit();
            ((ISupportInitialize)(this.nudIncrement)).EndInit();
            ((ISupportInitialize)(this.nudFreqStop)).EndInit();
            ((ISupportInitialize)(this.nudFreqStart)).EndInit();
            ((ISupportInitialize)(this.nudStaticFreq)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
