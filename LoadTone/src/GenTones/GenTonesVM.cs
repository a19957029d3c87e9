/*
 * Holds the editable settings for one transmitter's tone set: up to three frequency, amplitude and
 * phase triples, how many of them are used, whether to save the result, a display name and a
 * visibility string. Most setters store the value and then raise PropertyChanged with the
 * property's name, so bound views refresh. A parent view model reads these values for each channel
 * to build signals. ClearValues, run through ClickCommand, puts the tone settings back to their
 * starting state.
 */
using System.ComponentModel;
using LoadTone;
using System.Windows.Input;
using com.telritix.ToneGenerator;

namespace GenTones
{
    public class GenTonesVM : INotifyPropertyChanged
    {
        #region Private Fields
        
        private ICommand _clickCommand;
        private double _freq1, _freq2, _freq3, _amp1, _amp2, _amp3, _phase1, _phase2, _phase3, _txIqRate,_txIqRateMax, _txIqRateMin;
        private bool _canExecute, _saveTone;
        private string _txName;
        private string _visible;
        private int  _numTones;
        #endregion


        // Constructors
        public GenTonesVM()
        {

            // Set through the property rather than the field so the bounds are derived at once:
            // 491.52 gives TxIqRateMax 245.76 and TxIqRateMin -245.76.
            TxIqRate = 491.52;
            _canExecute = true ;
            // Fields are written directly, so no change notifications fire during construction,
            // and NumTones starts at 3 so all three tones are used by default.
            _freq1 = 0;_freq2 = 0; _freq3 = 0;_amp1 = 0; _amp2 = 0;_amp3 = 0;_phase1 = 0; _phase2 = 0;_phase3= 0;
            _saveTone = false;_txName = string.Empty;_visible = "Visible";_numTones = 3;
        }

        #region Property Accessors
        public double Freq1
        {
            get { return _freq1; }
            set 
            { _freq1 = value; 
                OnPropertyChanged("Freq1");
            }
        }
        public double Freq2
        {
            get { return _freq2; }
            set { _freq2 = value; 
                OnPropertyChanged("Freq2");
            }
        }
        public double Freq3
        {
            get { return _freq3; }
            set { _freq3 = value;
                OnPropertyChanged("Freq3");
            }
        }
        public double Amp1
        {
            get { return _amp1; }
            set { _amp1 = value; 
                OnPropertyChanged("Amp1");
            }
        }
        public double Amp2
        {
            get { return _amp2; }
            set { _amp2 = value; 
                OnPropertyChanged("Amp2");
            }
        }
        public double Amp3
        {
            get { return _amp3; }
            set { _amp3 = value; 
                OnPropertyChanged("Amp3");
            }
        }
        public double Phase1
        {
            get { return _phase1; }
            set {
                _phase1 = value; 
                
                OnPropertyChanged("Phase1");
            } 
        }
        public double Phase2
        {
            get { return _phase2; }
            set {
                _phase2 = value; 
                
                OnPropertyChanged("Phase2");
            } 
        }
        public double Phase3
        {
            get { return _phase3; }
            set { _phase3 = value; 
            
                OnPropertyChanged("Phase3");
            }
        }
        public double TxIqRate
        {
            get { return _txIqRate; }
            // Each new rate recomputes symmetric bounds at plus and minus half the rate; unlike
            // the tone setters, this one raises no PropertyChanged, for itself or for the bounds.
            set {  
                _txIqRate = value;
                TxIqRateMax = _txIqRate / 2;
                TxIqRateMin = (_txIqRate / 2) * (-1);          
            
            }
        }
        public double TxIqRateMax
        {
            get { return _txIqRateMax; }
            set { _txIqRateMax = value; }
        }
         public double TxIqRateMin
        {
            get { return _txIqRateMin; }
            set { _txIqRateMin = value; }
        }
        
         #endregion

   
        #region ICommand

        public ICommand ClickCommand
        {
            get
            {
                // Built on first read and the same instance returned afterwards; running it calls
                // ClearValues.
                return _clickCommand ?? (_clickCommand = new CommandHandler(() => ClearValues(),
                  _canExecute));
            }
        }
        
        public bool SaveTone
        {
            get { return _saveTone; }
            set { _saveTone = value;
            OnPropertyChanged("SaveTone");
            }
        }
        public string TxName
        {
            get { return _txName; }
            set { _txName = value;
            OnPropertyChanged("TxName");
            }
        }
        /// <summary>
        /// Visible holds a visibility name as a string; the parent view model writes "Visible" or
        /// "Collapsed" here.
        /// </summary>
        public string Visible
        {
            get { return _visible; }
            set { _visible = value;
            OnPropertyChanged("Visible");
            }
        }
        /// <summary>
        /// NumTones decides how many triples the parent reads: 1 uses only tone 1, 2 uses tones 1
        /// and 2, and exactly 3 uses all three.
        /// </summary>
        public int NumTones
        {
            get { return _numTones; }
            set { _numTones = value; 
            OnPropertyChanged("NumTones");
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Goes through the properties so each cleared value raises its own notification; TxName,
        /// Visible and the rate are left as they are, and NumTones returns to 3, not 0.
        /// </summary>
        public void ClearValues()
        {
            Freq1 = 0; Freq2 = 0; Freq3 = 0; Amp1 = 0; Amp2 = 0; Amp3 = 0;
            Phase1 = 0; Phase2 = 0; Phase3 = 0;
            NumTones = 3;
            SaveTone = false;
        }
        #endregion
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Notification Methods
        /// <summary>
        /// The handler is copied to a local first, so a subscriber removed between the null check
        /// and the call cannot make the call fail.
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
