using Telritix.Com.Enums;

namespace com.telritix.ToneGenerator
{
    /// <summary>
    /// The save dialog the tone generator asks for a file name and the chosen file format.
    /// </summary>
    public interface IDialogService
    {
        TRxEnums.FileOptionEnum TxFileSaveOption { get; set; }
        string GetSaveFileDialog(string title, string filter);
    }
}
