using System;
using System.Reflection;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Windows.Forms;
using Telritix.Generic;
using System.Collections;
using System.Collections.Generic;

namespace Telritix.Views
{
    /// <summary>
    /// Singleton that owns every plugin view. "Loaded" dictionaries hold every composed export
    /// keyed by GetName, and "active" dictionaries hold the subset currently opened into a panel.
    /// Public members take m_lock, which is re-entrant for the thread that holds it, so OpenView
    /// and CloseView can call the Get*View lookups while already holding it.
    /// </summary>
    public sealed class ViewsMEFHandler
    {
        #region Variable Declarations
        private object m_lock = new object();

        #region Plugin
        /// <summary>
        /// Appended directly to the entry assembly's directory path: "/." names that same folder
        /// on Windows ("C:\App/.") and on Linux ("/app/.").
        /// </summary>
        private const string m_plugins = @"/."; //Populate Plugin Pathway
        /// <summary>
        /// Created during type initialization, so plugin discovery runs the first time anything
        /// touches ViewsMEFHandler, not at application start.
        /// </summary>
        private static readonly ViewsMEFHandler m_instance = new ViewsMEFHandler();

        /// <summary>
        /// Kept in a field so the composed plugin parts live as long as the handler does.
        /// </summary>
        private CompositionContainer m_container;
        /// <summary>
        /// Other views, by name: the loaded set comes from composition and is never emptied; the
        /// active set is created lazily on the first OpenView.
        /// </summary>
        private Dictionary<string, IViewsInterface> m_otherActiveViews, m_otherLoadedViews;
        private Dictionary<string, IConfigInterface> m_configActiveViews,
            m_configLoadedViews;
        private Dictionary<string, ITransceiverInterface> m_transceiverActiveViews,
            m_transceiverLoadedViews;
        #endregion

        #region Others
        /// <summary>
        /// Fetched during construction of the singleton, so it must be ready before the first
        /// access to Instance.
        /// </summary>
        private TaliseApiCommands.Api apiCalls = TaliseApiCommands.Api.Instance;
        public string m_CurrentViewInfo = string.Empty;
        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// This class constructor loads the plugins by composing the exports found
        /// in the application directory and storing them, keyed by their view name,
        /// into their respective IDictionaries.
        /// 
        /// The constructor should be able to handle multiple Interfaces.
        /// </summary>
        private ViewsMEFHandler()
        {
            //A single instance of the plugin handler is created as a singleton
            //The load exports is called, which loads the views into respective dictionaries
            //UI button to open view calls open view method in plugin handler instance.
            LoadExts();
        }

        /// <summary>
        /// Clean all active views and destroy.
        /// </summary>
        ~ViewsMEFHandler()
        {
            // Runs on the finalizer thread, possibly after the plugins' forms are already
            // finalized, so DestroyView(true) may hit controls from a foreign thread.
            CleanUp();
        }

        /// <summary>
        /// Get instance of the Views MEF Handler. 
        /// 
        /// Because the Views MEF Handler is declared as a Singleton. This is the only way you can get an instance of it.
        /// All properties to extend from are public.
        /// </summary>
        public static ViewsMEFHandler Instance
        {
            // Always the one instance built at type initialization, never null.
            get { return m_instance; }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets Key set to use for the ComboBox to load plugins.
        /// </summary>
        public IList<string> ViewModeNames
        {
            get
            {
                // Builds a new list on every call. The order is other views, then config, then
                // transceiver, each in the dictionary's own enumeration order.
                lock (m_lock)
                {
                    if (m_otherLoadedViews == null)
                    {
                        ExceptionPrint.PrintError(GetType().Name, MethodBase.
                            GetCurrentMethod().Name, "m_otherLoadedViews == null", false);
                        // A failed composition leaves later dictionaries null, so callers must be
                        // ready for a null list rather than an empty one.
                        return null;
                    }

                    // get all of the view names
                    List<string> namesList = new List<string>();
                    foreach (IViewsInterface miv in m_otherLoadedViews.Values)
                    {
                        // Names are read from GetName again instead of using the keys, so a plugin
                        // whose name changes after loading lists under its new name and OpenView
                        // will not find it.
                        if (miv != null)
                            namesList.Add(miv.GetName);
                    }

                    if (m_configLoadedViews == null)
                    {
                        ExceptionPrint.PrintError(GetType().Name, MethodBase.
                            GetCurrentMethod().Name, "m_configLoadedViews == null", false);
                        // Names gathered from the other views are dropped here; the whole result
                        // is null whenever any category is missing.
                        return null;
                    }
                    foreach (IViewsInterface config in m_configLoadedViews.Values)
                    {
                        if (config != null)
                            namesList.Add(config.GetName);
                    }

                    if (m_transceiverLoadedViews == null)
                    {
                        ExceptionPrint.PrintError(GetType().Name, MethodBase.
                            GetCurrentMethod().Name, "m_transceiverLoadedViews == null", false);
                        return null;
                    }
                    foreach (IViewsInterface transceiver in m_transceiverLoadedViews.Values)
                    {
                        if (transceiver != null)
                            namesList.Add(transceiver.GetName);
                    }

                    // Read-only wrapper over a fresh list, so callers cannot alter the handler's
                    // state through it.
                    return namesList.AsReadOnly();
                }
            }
        }
        #endregion

        #region Methods

        #region Publics
        /// <summary>
        /// Calls the destroy views for active views of each interface.
        /// </summary>
        public void CleanUp()
        {
            // Each block checks the active dictionary but destroys every loaded view of that
            // category, opened or not, and leaves the active dictionaries untouched.
            lock (m_lock)
            {
                if (m_otherActiveViews != null)
                {
                    // A snapshot of the keys lets DestroyView change the dictionary without
                    // breaking the enumeration.
                    List<string> viewNames = new List<string>(m_otherLoadedViews.Keys);
                    foreach (string name in viewNames)
                    {
                        m_otherLoadedViews[name].DestroyView(true);
                    }
                }
                if (m_configActiveViews != null)
                {
                    List<string> viewNames = new List<string>(m_configLoadedViews.Keys);
                    foreach (string name in viewNames)
                    {
                        m_configLoadedViews[name].DestroyView(true);
                    }
                }
                if (m_transceiverActiveViews != null)
                {
                    List<string> viewNames = new List<string>(m_transceiverLoadedViews.Keys);
                    foreach (string name in viewNames)
                    {
                        m_transceiverLoadedViews[name].DestroyView(true);
                    }
                }
            }
        }

        /// <summary>
        /// Queries if a view of class IViewsInterface, IConfigInterface or ITransceiverInterface 
        /// under the MEF Framework is Available
        /// 
        /// this method will use the appropriate method name (GetName) to query the correct class
        /// </summary>
        /// <param name="viewname">string of the view</param>
        /// <returns>true if it's available, false otherwise</returns>
        public bool IsViewAvailable(string viewname)
        {
            // The categories are searched in a fixed order, so a name present in several
            // categories is answered by the first one that holds it.
            lock (m_lock)
            {
                // Loaded-only check: true does not mean the view is open.
                if ((viewname != null) && (m_otherLoadedViews != null) &&
                    (m_otherLoadedViews.ContainsKey(viewname)))
                {
                    return m_otherLoadedViews[viewname] != null;
                }

                if ((viewname != null) && (m_configLoadedViews != null) &&
                    (m_configLoadedViews.ContainsKey(viewname)))
                {
                    return m_configLoadedViews[viewname] != null;
                }

                if ((viewname != null) && (m_transceiverLoadedViews != null) &&
                    (m_transceiverLoadedViews.ContainsKey(viewname)))
                {
                    return m_transceiverLoadedViews[viewname] != null;
                }

                return false;
            }
        }

        /// <summary>
        /// Opens a Plugin View from the ViewsImporter DLL.
        /// 
        /// this method will use the appropriate method name (GetName) to query the correct class
        /// </summary>
        /// <param name="viewname">string corresponding to the view name to be opened</param>
        /// <param name="owner">reference to the main form</param>
        /// <param name="closingDelegate">A delegate which calls the closing event handler of its parent</param>
        /// <param name="view">reference to the MDI container for all child forms</param>
        /// <returns>true if plugin loaded successfully; false otherwise</returns>
        public bool OpenView(string viewname, Form owner,
             ClosingView closingDelegate, Panel view)
        {
            // Only viewname and owner are validated; a null view panel or closingDelegate reaches
            // the plugin as is.
            if (viewname == null || owner == null || viewname == null)
            {
                return false;
            }
            // CreateView runs inside the lock, so plugin UI construction blocks every other
            // handler call until it returns.
            lock (m_lock)
            {
                // These lookups dereference the loaded dictionaries directly; they are non-null
                // only after a successful LoadExts, so a composition failure makes this throw
                // NullReferenceException.
                if (m_otherLoadedViews.ContainsKey(viewname))
                {
                    ///if views is currently loaded: get the views. if 
                    ///views is null, that means the view had been disposed
                    ///so create brand new ones.

                    IViewsInterface miv = GetOtherView(viewname);

                    // An already open view counts as success: it is not recreated, and the new
                    // owner, panel and delegate are ignored.
                    if (miv != null)
                        return true;
                    else
                        miv = m_otherLoadedViews[viewname];

                    // A view whose CreateView fails is not added to the active set, so a later
                    // OpenView tries again.
                    if (!miv.CreateView(owner, view))
                    {
                        return false;
                    }

                    if (m_otherActiveViews == null)
                    {
                        m_otherActiveViews = new Dictionary<string, IViewsInterface>();
                    }
                    // Registered only after CreateView succeeds. The delegate and handler are
                    // assigned afterwards, so they are not yet set while the plugin builds its UI.
                    m_otherActiveViews.Add(viewname, miv);

                    miv.ClosingDelegate = closingDelegate;
                    miv.ViewHandler = this;
                    return true;
                }
                else if (m_configLoadedViews.ContainsKey(viewname))
                {
                    ///if config views is currently loaded: get the views. if 
                    ///views is null, that means the view had been disposed
                    ///so create brand new ones.

                    IConfigInterface miv = GetConfigView(viewname);

                    // Same reuse rule as for other views: an open config view is returned as
                    // success without rebuilding it.
                    if (miv != null)
                        return true;
                    else
                        miv = m_configLoadedViews[viewname];

                    if (!miv.CreateView(owner, view))
                    {
                        return false;
                    }

                    if (m_configActiveViews == null)
                    {
                        m_configActiveViews = new Dictionary<string, IConfigInterface>();
                    }
                    m_configActiveViews.Add(viewname, miv);
                    miv.ClosingDelegate = closingDelegate;
                    miv.ViewHandler = this;
                    return true;
                }
                else if (m_transceiverLoadedViews.ContainsKey(viewname))
                {
                    ///if transceiver views is currently loaded: get the views. if 
                    ///views is null, that means the view had been disposed
                    ///so create brand new ones.

                    ITransceiverInterface miv = GetTransceiverView(viewname);

                    // Same reuse rule: an open transceiver view returns success without a new
                    // CreateView.
                    if (miv != null)
                        return true;
                    else
                        miv = m_transceiverLoadedViews[viewname];

                    if (!miv.CreateView(owner, view))
                    {
                        return false;
                    }

                    if (m_transceiverActiveViews == null)
                    {
                        m_transceiverActiveViews = new Dictionary<string, ITransceiverInterface>();
                    }
                    m_transceiverActiveViews.Add(viewname, miv);
                    miv.ClosingDelegate = closingDelegate;
                    miv.ViewHandler = this;
                    return true;
                }
                else
                {
                    // Unknown names fail without creating anything, and no error is logged.
                    return false;
                }
            }
        }

        /// <summary>
        /// Closes a View from the ViewsImporter DLL.
        /// 
        /// this method will use the appropriate method name (GetName) to query the correct class
        /// </summary>
        /// <param name="viewname">string corresponding to the view name to be closed</param>
        /// <param name="final">if final = true, destroy all objects; if false, only
        /// destroy UI elements</param>
        /// <returns>true if plugin closed successfully; false otherwise</returns>
        public bool CloseView(string viewname, bool final = false)
        {
            // The search order matches OpenView; only the first active view found under the name
            // is closed.
            lock (m_lock)
            {
                IViewsInterface miv = GetOtherView(viewname);
                if (miv != null)
                {
                    // The view is removed from the active set even if DestroyView returns false,
                    // and the result is ignored, so a failing plugin is still treated as closed.
                    miv.DestroyView(final);
                    if (m_otherActiveViews != null)
                    {
                        m_otherActiveViews.Remove(viewname);
                    }
                    return true;
                }

                IConfigInterface config = GetConfigView(viewname);
                if (config != null)
                {
                    config.DestroyView(final);
                    if (m_configActiveViews != null)
                    {
                        m_configActiveViews.Remove(viewname);
                    }
                    return true;
                }

                ITransceiverInterface transceiver = GetTransceiverView(viewname);
                if (transceiver != null)
                {
                    transceiver.DestroyView(final);
                    if (m_transceiverActiveViews != null)
                    {
                        m_transceiverActiveViews.Remove(viewname);
                    }
                    return true;
                }
            }

            // A view that is loaded but not open also ends here with false.
            return false;
        }

        /// <summary>
        /// Tranmission Method for an active view of class IViewsInterface 
        /// under the MEF Framework. 
        ///
        /// this method will use the appropriate method name (GetName) to query the correct class
        /// </summary>
        /// <param name="viewname">string corresponding to the view name to be targetted</param>
        /// <param name="obj">object of any type to be sent to that class</param>
        /// <returns>true if successful; false otherwise</returns>
        public bool Update(string viewname, object obj)
        {
            lock (m_lock)
            {
                // Only the other-views category is searched; config and transceiver views with
                // this name are not updated.
                IViewsInterface miv = GetOtherView(viewname);
                if (miv != null)
                {
                    miv.Update(obj);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tranmission Method for views of class IViewsInterface 
        /// under the MEF Framework. Sends object to all opened classes of that kind.
        /// </summary>
        /// <param name="obj">object of any type to be sent to that class</param>
        /// <returns>true if successful; false otherwise</returns>
        public bool Update(object obj)
        {
            lock (m_lock)
            {
                if (m_otherActiveViews == null)
                {
                    return false;
                }
                bool updated = false;
                foreach (var viewPair in m_otherActiveViews)
                {
                    // Runs under the lock. A plugin that calls back into the handler from Update
                    // on another thread deadlocks; a plugin that calls CloseView or OpenView on
                    // this same thread changes the dictionary during enumeration and throws.
                    viewPair.Value.Update(obj);
                    updated = true;
                }
                // False both when there is no active set yet and when it is empty.
                return updated;
            }
        }

        /// <summary>
        /// Queries the ViewsHandler given an argument string returns the active "Other" View
        /// 
        /// This is useful if you want to call a method to enable something that was hidden.
        /// 
        /// Returns a Class Corresponding to IViewInterface
        /// </summary>
        /// <param name="viewname">Name of the view</param>
        /// <returns>IViewsInterface for the corresponding viewname</returns>
        public IViewsInterface GetOtherView(string viewname)
        {
            lock (m_lock)
            {
                // Searches open views only; use GetViewFromOtherViews to reach a loaded view that
                // is not open.
                if ((viewname != null) && (m_otherActiveViews != null) && (m_otherActiveViews.ContainsKey(viewname)))
                {
                    return m_otherActiveViews[viewname];
                }
            }
            return null;
        }

        /// <summary>
        /// Queries the ViewsHandler for a given View
        /// 
        /// This is useful if you want to call a method to enable something that was hidden.
        /// 
        /// Returns a Class Corresponding to IViewInterface
        /// </summary>
        /// <param name="viewname">Name of the view</param>
        /// <returns>IViewsInterface for the corresponding viewname</returns>
        public IViewsInterface GetViewFromOtherViews(string viewname)
        {
            lock (m_lock)
            {
                if ((viewname != null) && (m_otherLoadedViews != null) && (m_otherLoadedViews.ContainsKey(viewname)))
                {
                    return m_otherLoadedViews[viewname];
                }
            }
            return null;
        }

        /// <summary>
        /// Queries the ViewsHandler given an argument string returns the active "Config" View
        /// 
        /// This is useful if you want to call a method to enable something that was hidden.
        /// 
        /// Returns a Class Corresponding to IConfigInterface
        /// </summary>
        /// <param name="viewname">Name of the view</param>
        /// <returns>IConfigInterface for the corresponding viewname</returns>
        public IConfigInterface GetConfigView(string viewname)
        {
            lock (m_lock)
            {
                if ((viewname != null) && (m_configActiveViews != null) && (m_configActiveViews.ContainsKey(viewname)))
                {
                    return m_configActiveViews[viewname];
                }
            }
            return null;
        }

        /// <summary>
        /// Queries the ViewsHandler for a given View
        /// 
        /// This is useful if you want to call a method to enable something that was hidden.
        /// 
        /// Returns a Class Corresponding to IConfigInterface
        /// </summary>
        /// <param name="viewname">Name of the view</param>
        /// <returns>IConfigInterface for the corresponding viewname</returns>
        public IConfigInterface GetViewFromConfigViews(string viewname)
        {
            lock (m_lock)
            {
                if ((viewname != null) && (m_configLoadedViews != null) && (m_configLoadedViews.ContainsKey(viewname)))
                {
                    return m_configLoadedViews[viewname];
                }
            }
            return null;
        }

        /// <summary>
        /// Queries the ViewsHandler given an argument string returns the active "Transceiver" View
        /// 
        /// This is useful if you want to call a method to enable something that was hidden.
        /// 
        /// Returns a Class Corresponding to ITransceiverInterface
        /// </summary>
        /// <param name="viewname">Name of the view</param>
        /// <returns>ITransceiverInterface for the corresponding viewname</returns>
        public ITransceiverInterface GetTransceiverView(string viewname)
        {
            lock (m_lock)
            {
                if ((viewname != null) && (m_transceiverActiveViews != null) && (m_transceiverActiveViews.ContainsKey(viewname)))
                {
                    return m_transceiverActiveViews[viewname];
                }
            }
            return null;
        }

        /// <summary>
        /// Queries the ViewsHandler for a given View
        /// 
        /// This is useful if you want to call a method to enable something that was hidden.
        /// 
        /// Returns a Class Corresponding to ITransceiverInterface
        /// </summary>
        /// <param name="viewname">Name of the view</param>
        /// <returns>ITransceiverInterface for the corresponding viewname</returns>
        public ITransceiverInterface GetViewFromTransceiverViews(string viewname)
        {
            lock (m_lock)
            {
                if ((viewname != null) && (m_transceiverLoadedViews != null) && (m_transceiverLoadedViews.ContainsKey(viewname)))
                {
                    return m_transceiverLoadedViews[viewname];
                }
            }
            return null;
        }
        #endregion
        #region Privates
        /// <summary>
        /// Loads the friggin exports
        /// </summary>
        /// <returns>true if the exports were composed; false otherwise</returns>
        private bool LoadExts()
        {
            AggregateCatalog catalog = new AggregateCatalog();
            AppDomain currentDomain = AppDomain.CurrentDomain;
            // The result is discarded; this call has no effect on which plugins get loaded.
            currentDomain.GetAssemblies();

            // Load plugins included with the tool
            string curDir = Path.GetDirectoryName(Assembly.
                GetEntryAssembly().Location) + m_plugins;
            // A missing folder leaves the catalog empty; composition then succeeds with empty
            // collections instead of failing.
            if (Directory.Exists(curDir))
            {
                catalog.Catalogs.Add(new DirectoryCatalog(curDir));
            }

            m_container = new CompositionContainer(catalog);

            try
            {
                // The Views object exists only to receive the ImportMany collections and is
                // dropped after the dictionaries are filled.
                Views item = null;
                item = new Views();

                CompositionBatch batch = new CompositionBatch();
                batch.AddPart(item);
                m_container.Compose(batch);


                if (m_otherLoadedViews == null)
                {
                    m_otherLoadedViews = new Dictionary<string, IViewsInterface>();
                }
                foreach (IViewsInterface miv in item.Other)
                {
                    // A later plugin with the same GetName replaces the earlier one under that
                    // name.
                    m_otherLoadedViews[miv.GetName] = miv;
                    Console.WriteLine("Other View: {0}", miv.GetName);
                }

                if (m_configLoadedViews == null)
                {
                    m_configLoadedViews = new Dictionary<string, IConfigInterface>();
                }
                foreach (IConfigInterface configInterface in item.Config)
                {
                    m_configLoadedViews[configInterface.GetName] = configInterface;
                    Console.WriteLine("Config View: {0}", configInterface.GetName);
                }

                if (m_transceiverLoadedViews == null)
                {
                    m_transceiverLoadedViews = new Dictionary<string, ITransceiverInterface>();
                }
                foreach (ITransceiverInterface transceiverInterface in item.Transceiver)
                {
                    m_transceiverLoadedViews[transceiverInterface.GetName] = transceiverInterface;
                    Console.WriteLine("Transceiver View: {0}", transceiverInterface.GetName);
                }

            }
            catch (CompositionException ex)
            {
                // Logged through the API singleton as well as printed, so a broken plugin folder
                // shows up in both places.
                apiCalls.API_LogGUIException(ex);
                ExceptionPrint.PrintException(GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message, false);
                return false;
            }
            return true;
        }
        #endregion

        #endregion



    }


}
