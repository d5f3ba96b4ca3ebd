using System;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows;
using System.Xml;
using System.IO;

using System.ComponentModel;
using Intel.STC.Api;
using Intel.STC.Cloud;
using System.Configuration;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.CompilerServices;



namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Manages the STC cloud connection and the registration dialog.
    /// </summary>
    public class STCCloud : INotifyPropertyChanged
    {
        /// <summary>
        /// CloudStatus
        /// </summary>
        public enum CloudStatusEnum
        {
            /// <summary>
            /// Uninitialized until InitializeCloud. WaitingForCloud while the authorization
            /// callback is pending. CloudAvailable once the callback runs. CloudNotAvailable when
            /// there is no authorization object or the 5-second wait expires.
            /// </summary>
            Uninitialized,
            WaitingForCloud,
            CloudAvailable,
            CloudNotAvailable
        }

        #region Members
        /// <summary>
        /// CloudAuthorization object
        /// </summary>
        private STCCloudAuthorization _cloudAuthorization = null;

        /// <summary>
        /// Event to be raised when the Cloud detection reached the search period timeout, this event will notify the attached application
        /// about the detected status
        /// </summary>
        public event Action CloudStatusChangedEvent;

        /// <summary>
        /// Current status of the STC cloud
        /// </summary>
        private CloudStatusEnum _cloudStatus = CloudStatusEnum.Uninitialized;

        /// <summary>
        /// Event to be raised when the internet availability changes
        /// </summary>
        public event Action CloudInternetConnectionEvent;

        /// <summary>
        /// AutoResetEvent that we wait on before continuing past the call to CheckCloudAuthorization.  The callback to CheckCloudAuthorization (OnCloudAuthorization) will set the event.  
        /// </summary>
        private AutoResetEvent _waitingForCloudAuthorization = null;

        /// <summary>
        /// Registration wizard
        /// </summary>
        private RegistrationDialogView _registrationWizard = null;

        /// <summary>
        /// Used to keep track of the previous resource dictionary so that it can be re-added after registration unwinds.
        /// </summary>
        private ResourceDictionary _prevRegistrationResourceDict = null;

        /// <summary>
        /// internet availability flag
        /// </summary>
        private bool _bInternetAvailable = true;



        /// <summary>
        /// Property changed notification
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// NotifyPropertyChanged
        /// </summary>
        /// <param name="info"></param>
        private void NotifyPropertyChanged(string info)
        {
            // Needed because the event is null while nothing is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion  // local variables

        #region Initialization

        #region Static methods
        /// <summary>
        /// Singelton instance
        /// </summary>
        private static STCCloud _stcCloud = null;

        /// <summary>
        /// Singelton instance get
        /// </summary>
        public static STCCloud Instance
        {
            // Created lazily on first access. The constructor does no work; InitializeCloud must
            // be called separately.
            get { return _stcCloud ?? (_stcCloud = new STCCloud()); }
        }
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// Protected constructor to enforce singleton pattern.
        /// </summary>
        protected STCCloud()
        {
        }

        #endregion  // Constructor/Destructor

        #endregion

        /// <summary>
        /// CloudAuthorization property
        /// </summary>
        public STCCloudAuthorization CloudAuthorization
        {
            get
            {
                return _cloudAuthorization;
            }
        }

        #region Properties

        /// <summary>
        /// CloudStatus property
        /// </summary>
        public CloudStatusEnum CloudStatus
        {
            get
            {
                return _cloudStatus;
            }
        }

        /// <summary>
        /// InternetAvailable property
        /// </summary>
        public bool InternetAvailable
        {
            get
            {
                return _bInternetAvailable;
            }
        }

        /// <summary>
        /// Boolean to store whether the registration is in progress
        /// </summary>
        public bool RegistrationInProgress
        {
            get
            {
                // True from launch until the dialog's Closed event fires.
                return _registrationWizard != null;
            }
        }

        /// <summary>
        /// Get Application Id from config file.
        /// </summary>
        public static string ApplicationId
        {
            get
            {
                return ConfigurationManager.AppSettings["ICC-ApplicationId"];
            }
        }

        /// <summary>
        /// Client Id Property - This method can implement client specific logic to read the ClientId
        /// </summary>
        public static string ClientId
        {
            get
            {
                return GetCloudClientValue(ApplicationId, "Id", "ICC-ClientId");
            }
        }


        private static string ClientSecret
        {
            get
            {
                return GetCloudClientValue(ApplicationId, "Secret", "ICC-ClientSecret");
            }
        }

        /// <summary>
        /// Redirect URL Property - This method can implement client specific logic to read the Redirect URL
        /// </summary>
        public static string RedirectURL
        {
            get
            {
                return GetCloudClientValue(ApplicationId, "URL", "ICC-RedirectURL");
            }
        }


        /// <summary>
        /// Scans Cloud Setting XML file for the given parameter and returns its value
        /// </summary>
        /// <param name="applicationId"></param>
        /// <param name="xmlSettingKey"></param>
        /// <param name="appSettingKey"></param>
        /// <returns></returns>
        private static string GetCloudClientValue(string applicationId, string xmlSettingKey, string appSettingKey)
        {
            // The app.config value is the default. It is replaced only when the shared XML file
            // exists and holds a matching client. A missing key yields null.
            string clientValue = ConfigurationManager.AppSettings[appSettingKey];
            String xmlPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            xmlPath += @"\Intel\STC\CloudSettings.XML";
            if (File.Exists(xmlPath))
            {
                try
                {
                    // attempt to load the file from Application Data\intel\STC
                    using XmlTextReader xmlReader = new XmlTextReader(xmlPath);
                    // DTDs are ignored and the resolver is null, so parsing the file never fetches
                    // external resources.
                    xmlReader.DtdProcessing = DtdProcessing.Ignore;
                    xmlReader.XmlResolver = null;
                    bool foundClient = false;

                    // read XML document into file
                    while (xmlReader.Read())
                    {
                        if (xmlReader.NodeType == XmlNodeType.Element)
                        {
                            // Matching is positional. A setting element counts only after a Client
                            // element whose ApplicationId equals the given id, ignoring case.
                            // Setting elements seen earlier are skipped.
                            if (xmlReader.Name == "Client")
                            {
                                // look for client node and compare the app id attribute
                                while (xmlReader.MoveToNextAttribute())
                                {
                                    if (xmlReader.Name == "ApplicationId")
                                    {
                                        // A null applicationId throws NullReferenceException here.
                                        // Only XmlException is caught below, so it propagates to
                                        // the caller.
                                        if (xmlReader.Value.ToUpperInvariant() == applicationId.ToUpperInvariant())
                                        {
                                            foundClient = true;
                                            // Leaves only the attribute loop. Element reading
                                            // continues so the setting element inside this client
                                            // can be found.
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (xmlReader.Name == xmlSettingKey)
                            {
                                // look for client key and read its value
                                if (foundClient == true)
                                {
                                    clientValue = xmlReader.ReadElementContentAsString();
                                    // The first matching value wins. Later elements are not read.
                                    break; // found what we're looking for.
                                }
                            }
                        }
                    }
                }
                catch (XmlException ex)
                {
                    // A file that cannot be parsed is logged and the app.config value, or any
                    // value read before the error, is returned.
                    Logging.Event(TraceModule.Cloud, TraceLevel.Info, "CloudSetting.XML found, but could not be parsed.");
                    Logging.Exception(TraceModule.Cloud, TraceLevel.Error, ex);
                }
            }

            return clientValue;
        }

        #endregion  // Properties

        #region Methods

        #region Public methods

        /// <summary>
        /// Initializes the cloud.
        /// </summary>
        public void InitializeCloud()
        {
            Logging.Event(TraceModule.Cloud, TraceLevel.Info, "<!> CLOUD - Start InitializeCloud.");

            STCApplicationId cloudAppId = CreateAppId();

            // create the responder
            STCResponder localResponder = new STCResponder(cloudAppId, false);

            // We will try to start the STCResponder 3 times.
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    localResponder.Start();
                }
                catch
                {
                    // Sleep for 200 Ms because below calls will throw exception in case if responder did not exit on stop.
                    // In centrino services STC manager, we are using marshal by reference and it depends on garbage collector to cleanup resource
                    // We do not want to force garbage collector.
                    System.Threading.Thread.Sleep(200);
                    continue;
                }
                break;
            }
            // Runs before the authorization check so InternetAvailable is current and the change
            // listener is attached whatever the authorization outcome.
            CheckInternetConnection();

            _cloudAuthorization = localResponder.CloudAuthorization;
            if (_cloudAuthorization != null)
            {
                // Created before CheckCloudAuthorization so the callback always finds a handle to
                // set. An AutoResetEvent releases one waiter and then resets itself.
                _waitingForCloudAuthorization = new AutoResetEvent(false);

                // verify the cloud registration status
                // Note: there is no support to un-register a device in runtime as STC SDK has
                // no support to un-register, To un-register application will have to
                // be restarted.
                Logging.WriteAgentLog(STCLoggingModule.LogModule_Application, STCLoggingLevel.LogLevel_Info, "About to call CheckCloudAuthorization.");
                // Set before the call so that a synchronous callback's CloudAvailable is not
                // overwritten afterwards.
                _cloudStatus = CloudStatusEnum.WaitingForCloud;
                _cloudAuthorization.CheckCloudAuthorization(OnCloudAuthorizationMessage);

                // Waits at most 5000 ms for OnCloudAuthorizationMessage. On timeout the status
                // becomes CloudNotAvailable, but the registered callback is not cancelled.
                if (!_waitingForCloudAuthorization.WaitOne(5000))
                {
                    Logging.WriteAgentLog(STCLoggingModule.LogModule_Application, STCLoggingLevel.LogLevel_Error, "Registration failed because the CheckCloudAuthorization callback was not received from the stack within the allotted timeout period of 5 seconds.");
                    _cloudStatus = CloudStatusEnum.CloudNotAvailable;
                    if (CloudStatusChangedEvent != null)
                    {
                        CloudStatusChangedEvent();
                    }
                }

            }
            else
            {
                Logging.WriteAgentLog(STCLoggingModule.LogModule_Application, STCLoggingLevel.LogLevel_Error, "Registration failed because STCResponder's CloudAuthorization member is null.");
                _cloudStatus = CloudStatusEnum.CloudNotAvailable;
            }

            Logging.Event(TraceModule.Cloud, TraceLevel.Info, "<!> CLOUD - End InitializeCloud.");
        }
        /// <summary>
        /// Opens the registration dialog.
        /// </summary>
        public void LaunchRegistrationWizard(RegistrationDlgStyle registrationDlgStyle, bool modal)
        {
            if (_registrationWizard == null)
            {
                Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<*> APP - LaunchRegistration : Registration is not in progress, opening dialog.");
                // The style dictionary must be merged before the view is constructed so its
                // resources resolve during creation.
                LoadRegistrationStyle(registrationDlgStyle);
                _registrationWizard = new RegistrationDialogView(registrationDlgStyle);
                _registrationWizard.Closed += OnRegistrationWizardClosed;
                if (modal)
                {
                    // The modal path stays topmost until the dialog closes.
                    _registrationWizard.Topmost = true;
                    // ShowDialog blocks until the dialog closes, so on this path the previous
                    // style is restored only after registration ends.
                    _registrationWizard.ShowDialog();
                }
                else
                {
                    // Briefly topmost so the window comes to the front, then cleared so it does
                    // not stay above other windows.
                    _registrationWizard.Topmost = true;
                    _registrationWizard.Show();
                    _registrationWizard.Activate();
                    _registrationWizard.Focus();
                    _registrationWizard.Topmost = false;
                }
                // On the non-modal path Show has already returned, so this runs while the dialog
                // is still open.
                RevertRegistrationStyle();
            }
            else
            {
                Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<*> APP - LaunchRegistration : Registration is already in progress.");
                _registrationWizard.Topmost = true;
                _registrationWizard.Show();
                // Restores a minimized dialog before bringing it forward.
                _registrationWizard.WindowState = System.Windows.WindowState.Normal;
                _registrationWizard.Activate();
                _registrationWizard.Focus();
                _registrationWizard.Topmost = false;

            }
        }


        void OnRegistrationWizardClosed(object sender, EventArgs e)
        {
            // Clearing the reference makes RegistrationInProgress false and lets the next launch
            // build a new dialog.
            _registrationWizard = null;
        }

        #endregion  // Public methods

        #region Private methods

        /// <summary>
        /// Callback by the Cloud registration process, once an authorization message has been received,.
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="message">STCCloudAuthorizationMessage</param>
        private void OnCloudAuthorizationMessage(object sender, STCCloudAuthorizationMessage message)
        {
            // The wait handle is set only on the dispatcher thread; calls from any other thread
            // are re-posted through BeginInvoke and handled there. A callback arriving after the
            // 5-second wait has expired still sets CloudAvailable, replacing CloudNotAvailable.
            if (Application.Current.Dispatcher.CheckAccess())
            {
                Logging.WriteAgentLog(STCLoggingModule.LogModule_Application, STCLoggingLevel.LogLevel_Info, "The CheckCloudAuthorization callback was received from the stack.");

                // let the calling thread continue
                if (_waitingForCloudAuthorization != null)
                {
                    _waitingForCloudAuthorization.Set();
                }

                // Set after the wait handle is released, so the thread waiting in InitializeCloud
                // can resume before the status changes here.
                _cloudStatus = CloudStatusEnum.CloudAvailable;
                return;
            }

            // continue on the UI thread
            Application.Current.Dispatcher.BeginInvoke(new Action<object, STCCloudAuthorizationMessage>(OnCloudAuthorizationMessage), sender, message);
        }

        /// <summary>
        /// Called when we detect a change in network availability.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            if (e.IsAvailable)
            {
                Logging.WriteAgentLog(STCLoggingModule.LogModule_Application, STCLoggingLevel.LogLevel_Info, "The internet is available.");
            }
            else
            {
                Logging.WriteAgentLog(STCLoggingModule.LogModule_Application, STCLoggingLevel.LogLevel_Warning, "The internet is unavailable.");
            }

            // PropertyChanged fires only on an actual change, whereas CloudInternetConnectionEvent
            // below fires on every notification.
            if (_bInternetAvailable != e.IsAvailable)
            {
                _bInternetAvailable = e.IsAvailable;
                NotifyPropertyChanged("InternetAvailable");
            }
            Logging.Event(TraceModule.Cloud, TraceLevel.Info, String.Format("<!> CLOUD - internetAvailable = {0}", _bInternetAvailable));

            // notify the application about cloud internet connection is re-availability.
            if (CloudInternetConnectionEvent != null)
            {
                CloudInternetConnectionEvent();
            }
        }

        /// <summary>
        /// Creates the STC application id.
        /// </summary>
        private STCApplicationId CreateAppId()
        {
            // new Guid throws ArgumentNullException when ICC-ApplicationId is missing and
            // FormatException when it is not in GUID form, so InitializeCloud fails before any
            // responder is created.
            return new STCApplicationId(ClientId, ClientSecret, new Guid(ApplicationId));
        }

        /// <summary>
        /// Loads the registration style.
        /// </summary>
        /// <param name="style">Registration dialog style.</param>
        private void LoadRegistrationStyle(RegistrationDlgStyle style)
        {
            // check if the style of registration to load is already loaded
            _prevRegistrationResourceDict = GetCurrentResourceDictionaryForRegistration();
            // Only one registration style is merged at a time. An existing one is removed and kept
            // for RevertRegistrationStyle.
            if (_prevRegistrationResourceDict != null)
            {
                Application.Current.Resources.MergedDictionaries.Remove(_prevRegistrationResourceDict);
            }

            ResourceDictionary resourceDict = null;
            if (style == RegistrationDlgStyle.CCFManager)
            {
                resourceDict = Application.LoadComponent(new Uri("/ICCCommon;component/Resources/CCFManagerRegistrationStyles.xaml", UriKind.Relative)) as ResourceDictionary;
            }
            else
            {
                resourceDict = Application.LoadComponent(new Uri("/ICCCommon;component/Resources/DashboardRegistrationStyles.xaml", UriKind.Relative)) as ResourceDictionary;
            }

            // add the style to the current main application resources
            Application.Current.Resources.MergedDictionaries.Add(resourceDict);
        }

        /// <summary>
        /// Removes registration style using the _prevRegistrationResourceDict variable and then re-adds the previous registration resources.
        /// </summary>
        private void RevertRegistrationStyle()
        {
            // When no registration dictionary was merged beforehand, nothing is reverted and the
            // newly loaded style stays merged.
            if (_prevRegistrationResourceDict != null)
            {
                ResourceDictionary currentRegistrationResourceDict = GetCurrentResourceDictionaryForRegistration();
                if (currentRegistrationResourceDict != null)
                {
                    Application.Current.Resources.MergedDictionaries.Remove(currentRegistrationResourceDict);

                }
                // Add back the prev registration resource dictionary
                Application.Current.Resources.MergedDictionaries.Add(_prevRegistrationResourceDict);
                _prevRegistrationResourceDict = null;
            }
        }

        /// <summary>
        /// Gets the current resource dictionary for registration
        /// </summary>
        /// <returns></returns>
        private ResourceDictionary GetCurrentResourceDictionaryForRegistration()
        {
            // Returns the first top-level merged dictionary with any string key containing
            // "RegistrationWindowStyle". Nested merged dictionaries and non-string keys, such as
            // Type keys, are not searched.
            foreach (ResourceDictionary resourceDict in Application.Current.Resources.MergedDictionaries)
            {
                foreach (object key in resourceDict.Keys)
                {
                    if (key is string)
                    {
                        if (((string)key).Contains("RegistrationWindowStyle") == true)
                        {
                            return resourceDict;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Checks for internet connection, if not connected to Network add a listener for network availability change.
        /// </summary>
        private void CheckInternetConnection()
        {
            bool bInternetAvailable = Utilities.IsInternetAvailable();
            if (bInternetAvailable)
            {
                Logging.WriteAgentLog(STCLoggingModule.LogModule_Application, STCLoggingLevel.LogLevel_Info, "The internet is available.");
            }
            else
            {
                Logging.WriteAgentLog(STCLoggingModule.LogModule_Application, STCLoggingLevel.LogLevel_Warning, "The internet is unavailable.");
            }

            // The field starts true, so the first check raises PropertyChanged only when the
            // internet is unavailable.
            if (_bInternetAvailable != bInternetAvailable)
            {
                _bInternetAvailable = bInternetAvailable;
                NotifyPropertyChanged("InternetAvailable");
            }

            // Add a callback that will be notified when the network availability changes.
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(OnNetworkAvailabilityChanged);
        }      
        #endregion  // Private methods

        #endregion  // Methods
    }
}
