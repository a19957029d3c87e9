using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Forms;

namespace Telritix.Views
{
    /// <summary>
    /// Plugins receive this through ClosingDelegate and call it when their view closes; data is
    /// optional and defaults to null.
    /// </summary>
    public delegate void ClosingView(object data = null); //called when view closes.

    /// <summary>
    /// Kinds of views
    /// </summary>
    public enum ViewType
    {
        /// <summary>
        /// The explicit values keep each name's number fixed if members are reordered or inserted.
        /// </summary>
        MODE = 0,
        ANALYSIS = 1,
        OTHER = 2,
    }

    /// <summary>
    /// Base Interface for all Plugins to extend from
    /// </summary>
    public interface IViewsInterface
    {
        /// <summary>
        /// Flag to stop FFT/ALL FFT Plotting on close
        /// </summary>
        bool b_SignalFFT { get; set; }
        /// <summary>
        /// Port number used by the plugin
        /// </summary>
        int PortNum { get; }
        /// <summary>
        /// Important to export IP address. For use with TCP connections.
        /// </summary>
        string TCP_Address { get; }
        /// <summary>
        /// Getter for the Delegate passed to the plugin.
        /// </summary>
        ClosingView ClosingDelegate { get; set; }

        /// <summary>
        /// Reference to the ViewsMEFHandler that opened the view.
        /// </summary>
        ViewsMEFHandler ViewHandler { get; set; }

        /// <summary>
        /// Getter method for the name of the view. This can contain spaces.
        /// </summary>
        /// <returns>name of the view</returns>
        string GetName { get; }

        /// <summary>
        /// ViewsMEFHandler will call this method to create the view. This is
        /// where things like buttons, graphs, etc. will be initialized and 
        /// added as children to view. If view instantiation failed,return false; 
        /// else return true.
        /// </summary>
        /// <param name="owner">MainforMDI reference</param>
        /// <param name="view">Placeholder Panel for the Plugin</param>
        /// <returns>true if program completed successfully; false otherwise</returns>
        bool CreateView(Form owner, Panel view);

        /// <summary>
        /// ViewsMEFHandler will call this method to close the view.
        /// </summary>
        /// <param name="final">if final == true destroy all objects; 
        /// if false, only destroy UI elements</param>
        /// <returns>true if program completed successfully; false otherwise</returns>
        bool DestroyView(bool final = false);

        /// <summary>
        /// Updates Frequency Information for all other Views
        /// </summary>
        void UpdateFrequencyInfo_AllViews();

        /// <summary>
        /// Locks or Unlocks the Display
        /// </summary>
        /// <param name="screenEnabled">boolean to enable the Screen</param>
        void LockDisplay(bool screenEnabled);

        /// <summary>
        /// This method is called by ViewsMEFHandler to transmit objects to
        /// a view.
        /// </summary>
        /// <param name="obj">object of any type</param>
        void Update(object obj);

        /// <summary>
        /// Every plugin must implement this, even when it has nothing to do on disconnect.
        /// </summary>
        void DisconnectClicked(); 
    }

    /// <summary>
    /// This interface provides methods that the plugins must implement
    /// for configuration views. These methods are specific to views that
    /// configure hardware on deviceX eval boards. A loaded configuration view
    /// can be queried with "IConfigInterface variable = m_handler.GetViewFromConfigViews("MyConfigView");".
    /// 
    /// You can then call the methods that utilize this interface.
    /// </summary>
    public interface IConfigInterface : IViewsInterface
    {
        /// <summary>
        /// Called when Program Clocks button is clicked.
        /// </summary>
        /// <returns>boolean sucess</returns>
        bool Program();

        /// <summary>
        /// Loads Settings specific to the Config View from an xml file
        /// </summary>
        void LoadSettings();

        /// <summary>
        /// Save Current Settings to a Python Script
        /// </summary>
        void SavePythonScript();

        /// <summary>
        /// Save Current Settings to a Matlab Script
        /// </summary>
        void SaveMatlabScript();

        /// <summary>
        /// Save Current Settings to a C Script
        /// </summary>
        void SaveCScript();

        /// <summary>
        /// Save Current Settings to a Setup File
        /// </summary>
        void SaveSetupFile();

        /// <summary>
        /// Load Settings from a Setup File
        /// </summary>
        void LoadSetupFile();

        /// <summary>
        /// Dump a memory map to two file locations
        /// </summary>
        void MemoryDump();

        /// <summary>
        /// Select a custom RAW profile file from the OpenFileDialog to indicate the Tx DUC Profile
        /// </summary>
        /// <param name="FileLocation">Pathway for RAW profile file</param>
        void CustomProfileSelect(string FileLocation);

        /// <summary>
        /// Clear a the selected custom RAW profile file and have nothing selected for the Tx DUC Profile
        /// </summary>
        void CustomProfileClear();
    }

    /// <summary>
    /// This interface provides methods that the plugins must implement
    /// for transceiver interface views. These methods are specific to views that
    /// Receive and Transmit on a Hardware Evaluation Board. 
    /// </summary>
    public interface ITransceiverInterface : IViewsInterface 
    {
        /// <summary>
        /// Stop Active Threads
        /// </summary>
        void StopThread();

        /// <summary>
        /// Stop Plotting Task
        /// </summary>
        /// <param name="obj">No longer used</param>
        void StopPlotting(object obj);

        /// <summary>
        /// Pause all Active Tasks
        /// </summary>
        void PausePlotting();

        /// <summary>
        /// Resume all Active Tasks
        /// </summary>
        void ResumePlotting();

        /// <summary>
        /// Query if a thread is running
        /// </summary>
        /// <returns>boolean of thread status</returns>
        bool ThreadRunningStatus();

        /// <summary>
        /// Update the Flags to reflect tracking cal settings
        /// </summary>
        /// <param name="trackingCalToEnable">int of enabled status</param>
        void UpdateTrackingCalsCheckBox(int trackingCalToEnable);

        /// <summary>
        /// Set the button text also updates the flags
        /// </summary>
        /// <param name="stopCals">flag to identify state</param>
        void stopTrackingCals(bool stopCals);

        /// <summary>
        /// Stop the active execution of Tx and Rx
        /// </summary>
        void stopTxRx();
    }

    /// <summary>
    /// This class contains properties of class type IEnumerable that use the contract
    /// of the IViewsInterface, IConfigInterface and ITransceiverInterface to know which plugins to load.
    /// 
    /// Every exported part of the matching interface type is imported into the corresponding collection.
    /// </summary>
    public class Views
    {
        #region MEF Initialization
        /// <summary>
        /// MEF fills this with every export under the IViewsInterface contract. A plugin shows up
        /// here only if it exports that contract itself, not merely because it implements a derived
        /// interface.
        /// </summary>
        [ImportMany(typeof(IViewsInterface))]
        public IEnumerable<IViewsInterface> Other { get; set; }

        /// <summary>
        /// Filled with every export under the IConfigInterface contract. A part exporting several
        /// contracts lands in several collections, and a name that repeats within one collection
        /// makes the handler's dictionary Add throw.
        /// </summary>
        [ImportMany(typeof(IConfigInterface))]
        public IEnumerable<IConfigInterface> Config { get; set; }

        /// <summary>
        /// Filled with every export under the ITransceiverInterface contract. With no matching
        /// export this stays an empty sequence, not null, once composition succeeds.
        /// </summary>
        [ImportMany(typeof(ITransceiverInterface))]
        public IEnumerable<ITransceiverInterface> Transceiver { get; set; }
        #endregion
    }
}
