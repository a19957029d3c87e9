using System.ComponentModel;

namespace LoadTone
{
    /// <summary>
    /// View model for one transmitter channel's loaded tone: the I/Q file, whether to scale it and
    /// the scale in dB, plus the display name and visibility.
    /// </summary>
    public class LoadTonesVM : INotifyPropertyChanged
    {
        private string _txName = string.Empty, _visible = "Visible", _fileName = string.Empty;
        private bool _scaleTone;
        private double _scaleValue;

        public string TxName { get { return _txName; } set { _txName = value; OnPropertyChanged("TxName"); } }
        public string Visible { get { return _visible; } set { _visible = value; OnPropertyChanged("Visible"); } }
        public string FileName { get { return _fileName; } set { _fileName = value; OnPropertyChanged("FileName"); } }
        public bool ScaleTone { get { return _scaleTone; } set { _scaleTone = value; OnPropertyChanged("ScaleTone"); } }
        public double ScaleValue { get { return _scaleValue; } set { _scaleValue = value; OnPropertyChanged("ScaleValue"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
