/*
 * Holds the bindable state of a device status bar: communication text and icon, data source text
 * and icon, dataset state icon and tooltip, device health icon and tooltip, user role text, and a
 * marker for unsaved changes. The constructor fills everything once from DtmInfo through
 * UpdateStatusBarInfo, which also subscribes to active edit context switches so the changes marker
 * follows the current context. The public Update methods may be called from any thread. Off the
 * dispatcher thread, each one reposts itself with BeginInvoke and returns, so their property
 * changes happen on the dispatcher thread. Incoming status values are English keys that are
 * translated through the ResourceManager before display, while icons are picked from the raw keys
 * and loaded as pack URIs from this assembly's Resources folder.
 */
using System;
using System.Text;

using System.Windows;
using System.Windows.Threading;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;

using System.Resources;


using uDTMBase.Common;
using uDTM.DataTypes;

using uFdiDtm.Common;
using uFdiDtm.DeviceUI.Model;

using uFdiDtm.DeviceUI.ViewModel;

namespace DTMTZIDCHART.Ui.ViewModel
{
    public class FdtStatusBarViewModel : ViewModelBase, IDisposable
    {

        #region Fields
        private DtmInfo _DtmInfo;
        Dispatcher _Dispatcher;
        EditContextManager _EditContextManager;
        /// <summary>
        /// Set only by ActiveEditContextChanged, and read by OnEditContextChanged to decide whether
        /// the changes marker is shown.
        /// </summary>
        EditContext _ActiveEditContext;
        ResourceManager _Resources;
        string _CommunicationStatus;
        string _DataSourceStatus;
        string _DtmDatasetTooltip;
        string _User;
        string _DeviceHealthTooltip;

        Visibility _CommunicationInProgress = Visibility.Collapsed;

        ImageSource _CommStatusIcon;
        ImageSource _InstanceDataSetState;
        ImageSource _DatasourceState;
        ImageSource _DeviceHealth;
        ImageSource _ChangesInDevice;
        ImageSource _DirectMode;

        #endregion

        #region Properties
        /// <summary>
        /// UpdateCommunicationStatus first stores the English key here and then overwrites it with
        /// the localized text, so a single update can raise two change notifications.
        /// </summary>
        public string CommunicationStatus
        {
            get { return _CommunicationStatus; }
            set
            {

                _CommunicationStatus = value;
              
                    OnPropertyChanged("CommunicationStatus");
                
            }
        }
        public ImageSource CommStatusIcon
        {
            get { return _CommStatusIcon; }
            set
            {
                _CommStatusIcon = value;
                OnPropertyChanged("CommStatusIcon");
            }
        }
        public ImageSource InstanceDataSetState
        {
            get { return _InstanceDataSetState; }
            set
            {
                _InstanceDataSetState = value;
                OnPropertyChanged("InstanceDataSetState");
            }
        }
        public ImageSource DatasourceState
        {
            get { return _DatasourceState; }
            set
            {
                _DatasourceState = value;
                OnPropertyChanged("DatasourceState");
            }
        }
        public string DataSourceStatus
        {
            get { return _DataSourceStatus; }
            set
            {
                _DataSourceStatus = value;
                OnPropertyChanged("DataSourceStatus");
            }
        }

        public string DtmDataSetTooltip
        {
            get { return _DtmDatasetTooltip; }
            set
            {
                _DtmDatasetTooltip = value;
                OnPropertyChanged("DtmDataSetTooltip");
            }
        }

        /// <summary>
        /// The stored text is not the value that was set. It becomes the Res_UserRole text, then "
        /// : {", then the localized level, then "}". For example, "operator" shows the role label
        /// followed by " : {", the Res_Operator text, and a closing brace.
        /// </summary>
        public string User
        {
            get { return _User; }
            set
            {
                string userLevel = GetUserLevel(value);
                _User = _Resources.GetString("Res_UserRole") + " : {" + userLevel + "}";
                OnPropertyChanged("User");
            }
        }
        public ImageSource DeviceHealth
        {
            get { return _DeviceHealth; }
            set
            {
                _DeviceHealth = value;
                OnPropertyChanged("DeviceHealth");
            }
        }
        public string DeviceHealthTooltip
        {
            get { return _DeviceHealthTooltip; }
            set
            {
                _DeviceHealthTooltip = value;
                OnPropertyChanged("DeviceHealthTooltip");
            }
        }

        public Visibility CommunicationInProgress
        {
            get
            {
                return _CommunicationInProgress;
            }
            set
            {
                // A new value is accepted only while the stored status is the localized connected
                // text. Any other status leaves the visibility as it was.
                if (_CommunicationStatus == _Resources.GetString("Res_Connected"))
                {
                    _CommunicationInProgress = value;
                    OnPropertyChanged("CommunicationInProgress");
                }
            }
        }
        public ImageSource ChangesInDevice
        {
            get { return _ChangesInDevice; }
            set
            {
                _ChangesInDevice = value;
                OnPropertyChanged("ChangesInDevice");
            }
        }

        public ImageSource DirectMode
        {
            get { return _DirectMode; }
            set
            {
                _DirectMode = value;
                OnPropertyChanged("DirectMode");
            }
        }
        #endregion Properties

        #region Constructor
        /// <summary>
        /// All fields are assigned before UpdateStatusBarInfo runs, because it reads each of them.
        /// The resource manager is needed by the User and CommunicationInProgress setters.
        /// </summary>
        public FdtStatusBarViewModel(DtmInfo dtmInfo, ResourceManager resource, Dispatcher dispatcher, EditContextManager editContextManager)
        {
            _DtmInfo = dtmInfo;
            _Dispatcher = dispatcher;
            _EditContextManager = editContextManager;
            _Resources = resource;
            UpdateStatusBarInfo();
        }
         
        #endregion Constructor

        #region Methods

        /// <summary>
        /// The DTM state machine drives the communication status and data source. Device health is
        /// reset to not supported through -1. The ActiveEditContextChanged subscription is added on
        /// every call, including the call from the constructor.
        /// </summary>
        public void UpdateStatusBarInfo()
        {        
            if (_DtmInfo != null && _DtmInfo.UserInfo != null && _DtmInfo.UserInfo.FDTUserInformation != null)   
            {
                User = _DtmInfo.UserInfo.FDTUserInformation.UserLevel.ToString();
            }
            // Pre-authentication states and unknown states show Standby with the dataset as
            // source. DTM_AUTHENTICATED and DTM_DISCONNECTING change only the communication status
            // and leave the data source as it was. Only DTM_CONNECTED switches the source to the
            // device.
            switch (_DtmInfo.StateMachine)
            {
                case DTMState.DTM_OPEN:
                case DTMState.DTM_ENTREPRISE:
                case DTMState.DTM_PROJECT:
                case DTMState.DTM_NON_SPECIFIC:
                case DTMState.DTM_SUBNETWORK:
                case DTMState.DTM_CHANNEL:
                case DTMState.DTM_DATASET:
                    {
                        UpdateCommunicationStatus(CommunicationStatusConst.Standby);
                        UpdateDataSourceState("Dataset");
                    }
                    break;
                case DTMState.DTM_AUTHENTICATED:
                    {
                        UpdateCommunicationStatus(CommunicationStatusConst.Connecting);
                    }
                    break;
                case DTMState.DTM_CONNECTED:
                    {
                        UpdateCommunicationStatus(CommunicationStatusConst.Connected);
                        UpdateDataSourceState("Device");
                    }
                    break;
                case DTMState.DTM_DISCONNECTING:
                    {
                        UpdateCommunicationStatus(CommunicationStatusConst.Disconnecting);
                    }
                    break;
                default:
                    {
                        UpdateCommunicationStatus(CommunicationStatusConst.Standby);
                        UpdateDataSourceState("Dataset");
                    }
                    break;
            }
            UpdateDtmDatasetState(_DtmInfo.DtmDataState);
            // -1 falls to the default branch of UpdateDeviceStatus and selects the passive icon
            // with the not-supported tooltip.
            UpdateDeviceStatus(-1);

            if (_EditContextManager != null)
            {
                _EditContextManager.ActiveEditContextChanged += new Action<EditContext, EditContext>(ActiveEditContextChanged);
            }

        }

        /// <summary>
        /// Happens when user change method, selects instance... 
        /// </summary>
        /// <param name="oldContext"></param>
        /// <param name="newContext"></param>

        private void ActiveEditContextChanged(EditContext oldContext, EditContext newContext)
        {
            if (oldContext != null)
            {
                oldContext.Changed -= new Action(OnEditContextChanged);
            }
            if (newContext != null)
            {
                newContext.Changed += new Action(OnEditContextChanged);
            }
            _ActiveEditContext = newContext;
        }

        /// <summary>
        /// Happens when user edits data for the selected instance
        /// </summary>
        private void OnEditContextChanged()
        {
            if (_ActiveEditContext == null)
            {
                return;
            }
            // Off the dispatcher thread the method queues itself and runs again on that thread.
            // The null check at the top is then repeated, since the active context may have been
            // cleared in the meantime.
            if (_Dispatcher.CheckAccess())
            {
                // Setting null hides the marker when the active context has no pending changes.
                ChangesInDevice = _ActiveEditContext.HasChanges ? new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/value is changed by user.ico")) : null;
            }
            else
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    OnEditContextChanged();
                }));
            }
        }

        /// <summary>
        /// A null or empty status changes nothing.
        /// </summary>
        public void UpdateCommunicationStatus(string status)
        {
            if (string.IsNullOrEmpty(status))
            {
                return;
            }
            if (_Dispatcher.CheckAccess())
            {
                // This assignment runs before CommunicationStatus is replaced, so the setter
                // compares against the previous status. It takes effect only if the bar was
                // already showing the localized connected text.
                if (status != CommunicationStatusConst.Connected)
                {
                    CommunicationInProgress = Visibility.Collapsed;
                }
                // "NotConnected" is displayed as "Disconnected", but the icon below is still
                // chosen from the raw key. For example, "NotConnected" becomes the key
                // "Disconnected", gets Disconnected.ico, and finally shows the Res_Disconnected
                // text.
                CommunicationStatus = status == "NotConnected" ? "Disconnected" : status;
                CommStatusIcon = GetCommStatusIcon(status);
                // Each test below reads the value left by the previous assignment and swaps an
                // English key for its resource text. A key with no matching test stays on screen
                // unchanged.
                if (CommunicationStatus.Equals("Connected"))
                {
                    status = _Resources.GetString("Res_Connected");
                    CommunicationStatus = status;
                }
                if (CommunicationStatus.Equals("Disconnected"))
                {
                    status = _Resources.GetString("Res_Disconnected");
                    CommunicationStatus = status;
                }
                if (CommunicationStatus.Equals("Aborted"))
                {
                    status = _Resources.GetString("Res_Aborted");
                    CommunicationStatus = status;
                }
                if (CommunicationStatus.Equals("Disturbed"))
                {
                    status = _Resources.GetString("Res_Disturbed");
                    CommunicationStatus = status;
                }
                if (CommunicationStatus.Equals("InvalidDevice"))
                {
                    status = _Resources.GetString("Res_InvalidDevice");
                    CommunicationStatus = status;
                }
                if (CommunicationStatus.Equals("NotConnected"))
                {
                    status = _Resources.GetString("Res_NotConnected");
                    CommunicationStatus = status;
                }
                if (CommunicationStatus.Equals("Standby"))
                {
                    status = _Resources.GetString("Res_Standby");
                    CommunicationStatus = status;
                }
                if (CommunicationStatus.Equals("Connecting"))
                {
                    status = _Resources.GetString("Res_Connecting");
                    CommunicationStatus = status;
                }
                if (CommunicationStatus.Equals("Disconnecting"))
                {
                    status = _Resources.GetString("Res_Disconnecting");
                    CommunicationStatus = status;
                }
                if (CommunicationStatus.Equals("Checking"))
                {
                    status = _Resources.GetString("Res_Checking");
                    CommunicationStatus = status;
                }
            }
            else
            {
                // The call returns before the update is applied, because the dispatcher runs the
                // queued call later with the original key.
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    UpdateCommunicationStatus(status);
                }));
            }
        }

        /// <summary>
        /// The unequal-dataset icon is shown for every state other than DtmDataState.AllDataLoaded,
        /// where it is cleared. A state that GetDtmDatasetString does not recognize, including
        /// null, gets the initial data tooltip.
        /// </summary>
        public void UpdateDtmDatasetState(string state)
        {
            if (_Dispatcher.CheckAccess())
            {
                InstanceDataSetState = state == DtmDataState.AllDataLoaded ? null : new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/DataSetUnequalDevice.ico"));
                DtmDataSetTooltip = GetDtmDatasetString(state);
            }
            else
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    UpdateDtmDatasetState(state);
                }));
            }
        }
        /// <summary>
        /// DataSourceStatus is first set to the raw key and then replaced for the four known keys.
        /// Any other key keeps its raw text and leaves the previous icon in place. The locked and
        /// unlocked keys read the DTM state, so the same key can show either device or dataset
        /// wording.
        /// </summary>
        public void UpdateDataSourceState(string datasourceState)
        {
            if (string.IsNullOrEmpty(datasourceState))
            {
                return;
            }
            if (_Dispatcher.CheckAccess())
            {
                DataSourceStatus = datasourceState;
                if (datasourceState.Equals("Dataset"))
                {
                    DatasourceState = new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/database.ico"));
                    DataSourceStatus = _Resources.GetString("Res_DataSet");
                }
                else if (datasourceState.Equals("Datasetlocked"))
                {
                    DatasourceState = new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/Locked.ico"));
                    DataSourceStatus = _DtmInfo.StateMachine == DTMState.DTM_CONNECTED ? _Resources.GetString("Res_Devicesetlocked") : _Resources.GetString("Res_Datasetlocked");
                }
                else if (datasourceState.Equals("Device"))
                {
                    DatasourceState = new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/device.ico"));
                    DataSourceStatus = _Resources.GetString("Res_Device");
                }
                else if (datasourceState.Equals("Datasetunlocked"))
                {
                    // For example, "Datasetunlocked" while DTM_CONNECTED gives device.ico and
                    // Res_Device. In any other state it gives database.ico and Res_DataSet, the
                    // same as "Dataset".
                    DatasourceState = _DtmInfo.StateMachine==DTMState.DTM_CONNECTED ? new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/device.ico")) : new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/database.ico"));
                    DataSourceStatus = _DtmInfo.StateMachine == DTMState.DTM_CONNECTED ? _Resources.GetString("Res_Device") : _Resources.GetString("Res_DataSet");
                }
            }
            else
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    UpdateDataSourceState(datasourceState);
                }));
            }
        }

        
        /// <summary>
        /// Maps health codes 0 to 5 to an icon and a localized tooltip. -1 and any value outside 0
        /// to 5 show the passive diagnosis icon, which is the same icon as code 0, but with the
        /// not-supported tooltip. For example, 4 gives the maintenance-required icon and
        /// Res_MaintenanceRequired.
        /// </summary>
        public void UpdateDeviceStatus(int status)
        {
            if (_Dispatcher.CheckAccess())
            {
                switch (status)
                {
                    case 0: //Intermediate; 
                        DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/device diagnosis passiv.ico"));
                        DeviceHealthTooltip = _Resources.GetString("Res_Intermediate");
                        break;
                    case 1: // Failure
                        DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/device failure.ico"));
                        DeviceHealthTooltip = _Resources.GetString("Res_Failure");
                        break;
                    case 2: // Function check
                        DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/device under test.ico"));
                        DeviceHealthTooltip = _Resources.GetString("Res_FunctionCheck");
                        break;
                    case 3: //Out of specification
                        DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/device off specification.ico"));
                        DeviceHealthTooltip = _Resources.GetString("Res_OutofSpecification");
                        break;
                    case 4: // Maintainenice
                        DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/device maintenance required.ico"));
                        DeviceHealthTooltip = _Resources.GetString("Res_MaintenanceRequired");
                        break;
                    case 5: // No maintainenice
                        DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/device ok.ico"));
                        DeviceHealthTooltip = _Resources.GetString("Res_Good");
                        break;
                    case -1: // Not supported
                    default:
                        DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/device diagnosis passiv.ico"));
                        DeviceHealthTooltip = _Resources.GetString("Res_NotSupported");
                        break;
                }
            }
            else
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    UpdateDeviceStatus(status);
                }));
            }
        }

        /// <summary>
        /// Compares raw English keys rather than localized text, which is why
        /// UpdateCommunicationStatus calls it before translating. "Disturbed", "Disconnected" and
        /// unknown keys all get the Standby icon.
        /// </summary>
        private ImageSource GetCommStatusIcon(string status)
        {
            switch (status)
            {
                case "Connected":
                    return new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/Connected.ico"));
                case "NotConnected":
                    return new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/Disconnected.ico"));
                case "InvalidDevice":
                case "Aborted":
                    return new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/DisconnectedDisturbed.ico"));
                case "Checking":
                case "Connecting":
                    return new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/Connecting.ico"));
                case "Disconnecting":
                    return new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/Disconnecting.ico"));
                case "Standby":
                    return new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/Standby.ico"));
                default:
                    return new BitmapImage(new Uri("pack://application:,,,/DTMTZIDCHART.Ui;component/Resources/Standby.ico"));
            }
        }

        /// <summary>
        /// Matching is case-sensitive. Null and unknown states return the initial data text, the
        /// same result as "default".
        /// </summary>
        private string GetDtmDatasetString(string state)
        {
            switch (state) 
            {
                case "default":
                    return _Resources.GetString("Res_InitialData");

                case "validModified":
                    return _Resources.GetString("Res_ValidModified");

                case "invalidModified":
                    return _Resources.GetString("Res_InvalidModified");

                case "allDataLoaded":
                    return _Resources.GetString("Res_AllDataLoaded");

                case "zombie":
                    return _Resources.GetString("Res_Zombie");

                default:
                    return _Resources.GetString("Res_InitialData");
            }

        }


        /// <summary>
        /// Gets the equivalent string of user level. 
        /// </summary>
        /// <param name="value">User level string provided by the device.</param>
        /// <returns>the equivalent string to be displayed on the UI.</returns>
        private string GetUserLevel(string value)
        {
            // Null and unknown levels fall back to the administrator text. Because matching is
            // case-sensitive, "administrator" also takes this fallback.
            switch (value)
            {
                case "planningEngineer":
                    return _Resources.GetString("Res_PlanningEngineer");

                case "operator":
                    return _Resources.GetString("Res_Operator");

                case "observer":
                    return _Resources.GetString("Res_Observer");

                case "maintenance":
                    return _Resources.GetString("Res_Maintenance");
                case "Administrator":
                    return _Resources.GetString("Res_Administrator");

                default:
                    return _Resources.GetString("Res_Administrator");

            }
        }
        #endregion // Methods


        #region Dispose Implementation
        /// <summary>
        /// Disposes resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Called by public dispose method and <see cref="object.Finalize()"/>
        /// </summary>
        /// <param name="isDisposable">Allows to dispose the resource at a time</param>
        private void Dispose(bool isDisposable)
        {
            // Detaches from the manager and the active context, then clears the image properties
            // through their setters, so each one raises a change notification. DtmInfo and the
            // dispatcher are dropped last. The Update methods read _Dispatcher, so they must not
            // be called after this.
            if (isDisposable)
            {
                if (_EditContextManager != null)
                {
                    _EditContextManager.ActiveEditContextChanged -= new Action<EditContext, EditContext>(ActiveEditContextChanged);
                    _EditContextManager = null;
                }
                if (_ActiveEditContext != null)
                {
                    _ActiveEditContext.Changed -= new Action(OnEditContextChanged);
                    _ActiveEditContext = null;
                }
                CommStatusIcon = null;
                ChangesInDevice = null;
                DirectMode = null;
                DeviceHealth = null;
                InstanceDataSetState = null;
                DatasourceState = null;
                _DtmInfo = null;
                _Dispatcher = null;
            }
        }
        #endregion // dispose implementation

    }

    /// <summary>
    /// These values are the raw keys that UpdateCommunicationStatus and GetCommStatusIcon compare
    /// as string literals. Changing a value here requires changing the matching literal in those
    /// methods too.
    /// </summary>
    public class CommunicationStatusConst
    {
        public const string Connected = "Connected";
        public const string Disconnected = "Disconnected";        
        public const string NotConnected = "NotConnected";
        public const string Disturbed = "Disturbed";
        public const string Standby = "Standby";
        public const string Aborted = "Aborted";
        public const string InvalidDevice = "InvalidDevice";
        public const string Connecting = "Connecting";
        public const string Checking = "Checking";
        public const string Disconnecting = "Disconnecting";
    }

    public class DeviceHealthConst
    {
        public const string Failure = "Failure";
        public const string Checkfunction = "Check function";
        public const string Outofspecification = "Out of specification";
        public const string Maintenancerequired = "Maintenance required";
        public const string Diagnosisactive = "Diagnosis active";
        public const string Good = "Good";
    }
}

namespace DTMTZIDCHART.Ui
{
    delegate void InvokeDelegate();
}
