/*
 * Holds a name and five lists of doubles, each exposed through a property whose setter replaces
 * the whole list, so callers can either fill the existing lists or swap in their own.
 */
using System.Collections.Generic;

namespace RxSweep
{
    public class CreateNewList
    {
        private string _listName = string.Empty;
        private List<double> _fundFreq = new List<double>();
        private List<double> _fundPower = new List<double>();
        private List<double> _imagePowerdBFS = new List<double>();
        private List<double> _imagePowerdBc = new List<double>();
        private List<double> _dcOffset = new List<double>();

        /// <summary>
        /// The fields are already set to new empty lists, so the Clear calls leave them empty, and
        /// each new instance starts with an empty name and five separate lists.
        /// </summary>
        public CreateNewList()
        {
            _listName = string.Empty;
            _fundFreq.Clear();
            _fundPower.Clear();
            _imagePowerdBFS.Clear();
            _imagePowerdBc.Clear();
            _dcOffset.Clear();
        }

        public string ListName
        {
            get { return _listName;  }
            set { _listName = value; }
        }
        /// <summary>
        /// The getter hands out the live list, not a copy, so additions made through it change this
        /// object; the setter takes any reference, null included, without a check.
        /// </summary>
        public List<double> FundFreq
        {
            get { return _fundFreq; }
            set { _fundFreq = value; }
        }
        public List<double> FundPower
        {
            get { return _fundPower; }
            set { _fundPower = value; }
        }
        public List<double> ImagePowerdBFS
        {
            get { return _imagePowerdBFS; }
            set { _imagePowerdBFS = value; }
        }
        public List<double> ImagePowerdBc
        {
            get { return _imagePowerdBc; }
            set { _imagePowerdBc = value; }
        }
        public List<double> DcOffset
        {
            get { return _dcOffset; }
            set { _dcOffset = value; }
        }
    }
}
