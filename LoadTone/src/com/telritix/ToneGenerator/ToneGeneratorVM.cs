using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Input;

using Telritix.Com.GenerateSignal;
using Telritix.Com.Enums;
using Telritix.Com.LoadSignal;
using GenTones;
using LoadTone;
using System.Collections.Generic;
using System.Windows.Controls;
namespace com.telritix.ToneGenerator
{
    public class ToneGeneratorVM : INotifyPropertyChanged
    {   
        #region Private Fields
        /// <summary>
        /// Static, so the list is shared by every instance; generation replaces it with a new list,
        /// while loading clears the existing one in place.
        /// </summary>
        static List<IQDataPoint> _iqPoint = new List<IQDataPoint>();
        /// <summary>
        /// Slot count for both per-transmitter arrays; the constructor reads this many entries from
        /// each input array.
        /// </summary>
        private static int maxNumTransitters = 4;
        private string _profileName;
        private int _numTransmitters, _tabNumber;
        private double _txIqRate;
        /// <summary>
        /// Static close callback shared by all instances; the OK paths call it only after success,
        /// Cancel always.
        /// </summary>
        private static Action _closeAction;
        private ICommand _genTonesOkCommand, _genTonesSaveCommand, _loadTonesOkCommand,
              _tonesCancel;
        private string _loadTonesVisible, _genTonesVisible;
        private bool _canExecute;
        private GenTonesVM[] _genTones = new GenTonesVM[4];
        private LoadTonesVM[] _loadTones = new LoadTonesVM[4];
        
        #endregion

        #region Constructors
        /// <summary>
        /// Both arrays must hold at least four non-null entries, since slots 0 to 3 are read; the
        /// names become TX1 to TX4.
        /// </summary>
        public ToneGeneratorVM(GenTonesVM[] tonesArray, LoadTonesVM[] loadTonesArray, 
            StackPanel spGenTones, StackPanel spLoadTones)
        {
            _profileName = "Tx 200/450MHz, IQrate 491.52";
            _numTransmitters = 2;
            _txIqRate = 491.52;
            _canExecute = true;
            int i = 0;
        
            for (i = 0; i < maxNumTransitters; i++)
            {
                _genTones[i] = tonesArray[i];
                _genTones[i].TxName = "TX" + (i + 1).ToString();
                _genTones[i].Visible = "Visible";
                _loadTones[i] = loadTonesArray[i];
                _loadTones[i].TxName = "TX" + (i + 1).ToString();
                _loadTones[i].Visible = "Visible";

            }
            // With the default of two transmitters, TX3 and TX4 are collapsed while TX1 and TX2
            // stay visible.
            for (i = _numTransmitters; i < maxNumTransitters; i++)
            {
                _genTones[i].Visible = "Collapsed";
                _loadTones[i].Visible = "Collapsed";   
            }

            _loadTonesVisible = "Visible"; _genTonesVisible = "Visible";
            _tabNumber = 1;
        }
        #endregion

        #region ICommand
        public ICommand GenTonesOkCommand
        {
            get
            {
                // Each command is created on its first read and cached, so bindings get the same
                // instance every time.
                return _genTonesOkCommand ?? (_genTonesOkCommand = new CommandHandler(() => GenTonesOkClicked(),
                  _canExecute));
            }
        }
        public ICommand GenTonesSaveCommand
        {
            get
            {
                return _genTonesSaveCommand ?? (_genTonesSaveCommand = new CommandHandler(() => GenTonesSaveClicked(),
                  _canExecute));
            }
        }
        public ICommand LoadTonesOkCommand
        {
            get
            {
                return _loadTonesOkCommand ?? (_loadTonesOkCommand = new CommandHandler(() => LoadTonesOkClicked(),
                  _canExecute));
            }
        }
        public ICommand TonesCancel
        {
            get
            {
                return _tonesCancel ?? (_tonesCancel = new CommandHandler(() => TonesCancelClicked(),
                  _canExecute));
            }
        }
        #endregion



        #region Proprety Accessors
        public static Action CloseAction
        {
            get
            {
                return _closeAction;
            }
            set
            {
                _closeAction = value;
            }
        }
        
        public string ProfileName
        {
            get { return _profileName; }
            set
            {
                _profileName = value;
                OnPropertyChanged("ProfileName");
            }
        }

        /// <summary>
        /// The save dialog; when null a new WPF DialogService is shown for each save.
        /// </summary>
        public IDialogService SaveDialog { get; set; }

        public static List<IQDataPoint> IQPoint
        {
            get { return _iqPoint; }
            set { _iqPoint = value; }
        }

        

        public double TxIqRate
        {
            get { return _txIqRate; }
            set
            {
                _txIqRate = value;
                OnPropertyChanged("TxIqRate");
            }
        }

        /// <summary>
        /// Sizes the per-channel work in generation and loading, so it must not exceed the four
        /// slots; setting it does not change which panels are visible.
        /// </summary>
        public int NumTransmitters
        {
            get { return _numTransmitters; }
            set
            {
                _numTransmitters = value;
                OnPropertyChanged("NumTransmitters");
            }
        }
        public GenTonesVM[] GenTones
        {
            get { return _genTones; }
            set { _genTones = value; }
        }
        public LoadTonesVM[] LoadTones
        {
            get { return _loadTones; }
            set { _loadTones = value; }
        }
      
        public string LoadTonesVisible
        {
            get { return _loadTonesVisible; }
            set
            {
                _loadTonesVisible = value;
                OnPropertyChanged("LoadTonesVisible");
            }
        }
        public string GenTonesVisible
        {
            get { return _genTonesVisible; }
            set
            {
                _genTonesVisible = value;
                OnPropertyChanged("GenTonesVisible");
            }
        }
        public int TabNumber
        {
            get { return _tabNumber; }
            set
            {
                _tabNumber = value;
                OnPropertyChanged("TabNumber");
            }
        }
        #endregion
        #region Public Methods
        public void GenTonesOkClicked()
        {
            // Saves, then closes unless that failed. CloseAction must be assigned before any close
            // command runs.
            if (GenTonesSaveClicked())
                _closeAction();
        }        
        
        /// <returns>false when generating or saving the tones failed</returns>
        public bool GenTonesSaveClicked()
        {
            // One list per active channel, filled in channel order so index txChannel lines up
            // with GenTones, IQPoint and the Signal lists below.
            List<double>[] sigFreqHz = new List<double>[NumTransmitters];
            List<double>[] sigAmpDB = new List<double>[NumTransmitters];
            List<double>[] sigPhase = new List<double>[NumTransmitters];
            List<IQDataPoint> iqData = new List<IQDataPoint>();
            IQPoint = new List<IQDataPoint>();
            bool tonesFileCreated = false;
            int txChannel = 0;


            for (txChannel = 0; txChannel < NumTransmitters; txChannel++)
            {
                sigFreqHz[txChannel] = new List<double>();
                sigAmpDB[txChannel] = new List<double>();
                sigPhase[txChannel] = new List<double>();
                IQDataPoint iqPoint = new IQDataPoint();

                // Frequencies are multiplied by 1e6 into Hz, so 10 becomes 10,000,000 Hz. NumTones
                // 0 gives empty lists for the channel, and values above 3 pass only the first two
                // checks, giving two tones.
                if (GenTones[txChannel].NumTones >= 1)
                {
                    sigFreqHz[txChannel].Add(GenTones[txChannel].Freq1 * 1e6);
                    sigAmpDB[txChannel].Add(GenTones[txChannel].Amp1);
                    sigPhase[txChannel].Add(GenTones[txChannel].Phase1);                  
                }
                if (GenTones[txChannel].NumTones >= 2)
                {
                    sigFreqHz[txChannel].Add(GenTones[txChannel].Freq2 * 1e6);
                    sigAmpDB[txChannel].Add(GenTones[txChannel].Amp2);
                    sigPhase[txChannel].Add(GenTones[txChannel].Phase2);
                }
                if (GenTones[txChannel].NumTones == 3)
                {
                    sigFreqHz[txChannel].Add(GenTones[txChannel].Freq3 * 1e6);
                    sigAmpDB[txChannel].Add(GenTones[txChannel].Amp3);
                    sigPhase[txChannel].Add(GenTones[txChannel].Phase3);
                   
                }
                // One channel with SaveTone set is enough to trigger a single save pass after all
                // channels are generated; SaveFile then writes only the flagged channels.
                if (GenTones[txChannel].SaveTone == true)
                {
                    tonesFileCreated = true;
                }
                IQPoint.Add(iqPoint);
            }
            try
            {
                Signal signal = new Signal();
                signal.NumTxChannels = NumTransmitters;
                // Scaled by 1e6, so the default 491.52 becomes 491,520,000 samples per second.
                signal.TxSamplingRate = _txIqRate * 1e6;
                signal.InterfaceRes = TRxEnums.TransmissionResolutionEnum.SIXTEEN_BIT;
                signal.DacRes = TRxEnums.DacResolutionEnum.FOURTEEN_BIT;
                signal.ArrayFactor = TRxEnums.ArraySizeEnum.ONE_HUNDRED;


                signal.InitialiseToneLists();

                // Lists are appended in channel order, so the entry that GenerateSignal(txChannel)
                // uses sits at index txChannel, and its output is read back from signal.IQPoint at
                // the same index.
                for (txChannel = 0; txChannel < NumTransmitters; txChannel++)
                {
                    signal.SigFreqHz.Add(sigFreqHz[txChannel]);
                    signal.SigAmpDB.Add(sigAmpDB[txChannel]);
                    signal.SigPhase.Add(sigPhase[txChannel]);

                    signal.GenerateSignal(txChannel);
                    IQPoint[txChannel].IArray = signal.IQPoint[txChannel].IArray;
                    IQPoint[txChannel].QArray = signal.IQPoint[txChannel].QArray;


                }

                // Saving runs inside the try, so a failed write is reported like a generation
                // failure and returns false.
                if (tonesFileCreated == true)
                    SaveFile(IQPoint);

            }
            catch (Exception ex)
            {
                // Any exception shows its message and returns false, so GenTonesOkClicked does not
                // close; IQPoint keeps whatever channels were filled before the failure.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }

        void TonesCancelClicked()
        {
            _closeAction();
        }
        void LoadTonesOkClicked()
        {
            LoadSignal loadSignal = new LoadSignal();            
            // Cleared in place rather than replaced, so anyone holding the current list reference
            // sees it emptied.
            IQPoint.Clear();

            try
            {
                for (int txChannel = 0; txChannel < NumTransmitters; txChannel++)
                {


                    // One LoadSignal is reused for every channel, so each of these inputs is set
                    // again before each OpenFile.
                    loadSignal.FileName = LoadTones[txChannel].FileName;
                    loadSignal.ScalingRequired = LoadTones[txChannel].ScaleTone;
                    loadSignal.ScalingValue = LoadTones[txChannel].ScaleValue;


                    loadSignal.DacRes = TRxEnums.DacResolutionEnum.FOURTEEN_BIT;
                    loadSignal.InterfaceRes = TRxEnums.TransmissionResolutionEnum.SIXTEEN_BIT;

                    loadSignal.OpenFile();

                    IQDataPoint iqPoint = new IQDataPoint();
                    // IQPoint was just cleared and gains one entry per pass, so index txChannel is
                    // the entry just added.
                    IQPoint.Add(iqPoint);
                    IQPoint[txChannel].IArray = loadSignal.IData;
                    IQPoint[txChannel].QArray = loadSignal.QData;
                }
            }

            catch (Exception ex)
            {
                // On failure the list is emptied so no partial load remains, and the method
                // returns before closing.
                IQPoint.Clear();
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return;
            }
            // Closes only after loading succeeded.
            _closeAction();
           
        }
        private void SaveFile(List<IQDataPoint> iqData)
        {
            // An assigned SaveDialog takes precedence over a new WPF dialog, and the dialog is
            // asked only once for all channels.
            IDialogService saveDlg = SaveDialog ?? new DialogService();
            string filename = saveDlg.GetSaveFileDialog("Choose Location To Save File",
                "VSA Format|*.txt|No Header(Tab delimited)|*.txt|No Header(Comma delimited)|*.txt");


            // All channels share one dialog result, so every file written in one pass uses the
            // same format.
            string delimiter = string.Empty;
            for (int txChannel = 0; txChannel < iqData.Count; txChannel++)
            {
                if (GenTones[txChannel].SaveTone == true)
                {
                    StringBuilder sbBuilder = new StringBuilder();

                    int txNum = txChannel + 1;
                    string txFile = filename;
                    // An empty name means the dialog was cancelled, so nothing is written for any
                    // channel.
                    if (filename != string.Empty)
                    {
                        // The header option writes the header block and uses " , ", the comma
                        // option uses " , " with no header, and any other option falls through to
                        // a tab.
                        if (saveDlg.TxFileSaveOption == TRxEnums.FileOptionEnum.AddHeader)
                        {
                            AddHeader(sbBuilder);
                            delimiter = " , ";

                        }
                        else if (saveDlg.TxFileSaveOption == TRxEnums.FileOptionEnum.NoHeader_CommaDelimited)
                        {
                            delimiter = " , ";
                        }
                        else //tab delimiter
                        {
                            delimiter = "\t";
                        }
                        // One line per sample, written as I, delimiter, Q with default number
                        // formatting; QArray must be at least as long as IArray.
                        for (int i = 0; i < iqData[txChannel].IArray.Length; i++)
                        {

                            sbBuilder.Append(iqData[txChannel].IArray[i].ToString() + delimiter +
                                iqData[txChannel].QArray[i].ToString() + "\n");
                        }

                        // With the base C:\out\tones, channel 1 writes C:\out\tones.txt and
                        // channel 2 writes C:\out\tones_tx2.txt.
                        if (txNum > 1)
                        {
                            txFile = txFile + "_tx" + txNum.ToString() + ".txt";
                        }
                        else
                        {
                            txFile = txFile + ".txt";
                        }

                        // WriteAllText creates the file or overwrites an existing one.
                        System.IO.File.WriteAllText(txFile, sbBuilder.ToString());
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes a fixed block of tab-separated key and value lines, each ending in "\n", ahead of
        /// the data rows; only TimeString varies between calls.
        /// </summary>
        private void AddHeader(StringBuilder sbBuilder)
        {
            sbBuilder.Append("InputZoom\tTRUE\n");
            sbBuilder.AppendFormat("InputCenter\t{0}\n",1800000000);
            sbBuilder.Append("InputRange\t1.0\n");
            sbBuilder.Append("InputRefImped\t50.0\n");
            sbBuilder.Append("XStart\t0.0\n");
            // The f20 format prints 20 decimals, so 1234 becomes 1234.00000000000000000000.
            sbBuilder.AppendFormat("XDelta\t{0:f20}\n",1234);
            sbBuilder.Append("XDomain\t2\n");
            sbBuilder.Append("XUnit\tSec\n");
            sbBuilder.Append("YUnit\tV\n");
            sbBuilder.AppendFormat("FreqValidMax\t{0}\n", 1234);
            sbBuilder.AppendFormat("FreqValidMin\t{0}\n",1234);
            DateTime dCreated = DateTime.Now;
            // Uses local time in the current culture's default date and time format.
            sbBuilder.AppendFormat("TimeString\t{0}\n",dCreated);
            // This line ends the header, and the sample rows follow straight after it.
            sbBuilder.Append("Y\n");
        }
            



        #endregion
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Notification Methods
        /// <summary>
        /// Same copy-then-check pattern: the local copy keeps a concurrent unsubscribe from making
        /// the call fail.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion

    }
}
