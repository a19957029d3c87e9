/*
 * Shows a WPF save dialog and returns the chosen path without its extension, storing the chosen
 * filter as a file option that the caller reads afterwards through TxFileSaveOption.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Telritix.Com.Enums;
using System.IO;

namespace com.telritix.ToneGenerator
{
    public class DialogService : IDialogService
    {

        #region Private Members
        private TRxEnums.FileOptionEnum _txFileSaveOpt = TRxEnums.FileOptionEnum.AddHeader;
        #endregion

        #region Public Properties
        public TRxEnums.FileOptionEnum TxFileSaveOption
        {
            get { return _txFileSaveOpt; }
            set { _txFileSaveOpt = value; }
        }
        
        #endregion

        #region Public Methods
        
        public string GetSaveFileDialog(string title, string filter)
        {
            SaveFileDialog sfd = new SaveFileDialog();

            sfd.Title = title;
            sfd.Filter = filter;

            // ShowDialog returns a nullable bool, so only an explicit true counts; cancelling
            // returns an empty string and leaves the option unchanged.
            if (sfd.ShowDialog() == true)
            {
                // FilterIndex is the 1-based position of the chosen filter and is cast straight to
                // the enum, so the caller's filter order decides the option.
                TxFileSaveOption = (TRxEnums.FileOptionEnum)sfd.FilterIndex;
                // For example, C:\out\tones.txt becomes C:\out\tones, and the caller appends its
                // own suffix and extension.
                return (Path.GetDirectoryName(sfd.FileName) + "\\" + Path.GetFileNameWithoutExtension(sfd.FileName));
               
            }
           else
                return (string.Empty);
          
        }

        #endregion

    }
}
