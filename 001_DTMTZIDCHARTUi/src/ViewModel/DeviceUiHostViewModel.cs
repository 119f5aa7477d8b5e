/*
 * Hosts the device UI for one device package instance and keeps its state for the view to bind to.
 * The constructor loads localized strings, fills the identification header and calls Initialize.
 * Initialize creates the edit context manager, starts the online device browser and selects the
 * first menu entry. Setting SelectedNetworkItem drives LoadEntryPointUi, which reuses or creates
 * an edit context and then has CreateUIDRenderer build and cache the rendered view. A list of
 * running UIPs is kept in step with the host's UIP manager events, and ShutdownUips closes all of
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DTMTZIDCHART.Ui.ViewModel.Commands;
using uDTM.Common;
using uDTMBase.Common;
using uFDI.Infrastructure;
using uFdiDtm.Common;
using uFdiDtm.DataContracts;
using uFdiDtm.DataContracts.PackageInstanceManagement;
using uFdiDtm.DeviceUI;
using uFdiDtm.DeviceUI.DeviceAccessManagement;
using uFdiDtm.DeviceUI.Model;
using uFdiDtm.DeviceUI.Utility;
using uFdiDtm.DeviceUI.ViewModel;

using Fdi.Ui;
using Fdi.Ui.View;

namespace DTMTZIDCHART.Ui.ViewModel
{
    /// <summary>
    /// Keeps a loading flag around each asynchronous step and clears it on every exit path. It
    /// forwards UIP activation changes to the host handler.
    /// </summary>
    public class DeviceUiHostViewModel : DeviceUiHostViewModelBase
    {
        #region Fields
        /// <summary>
        /// Pinned and unpinned are two separate flags. This class never keeps them opposite to each
        /// other; only the bound view changes them.
        /// </summary>
        private bool _IsNavigationPinned = true;
        private ICommand _ApplyCommand;
        private ICommand _RevertCommand;
        private DtmInfo _DtmInfo;
        private bool _IsNavigationUnpinned = false;
        /// <summary>
        /// This default is replaced in the constructor by the localized Res_Navigation_Menu string.
        /// </summary>
        private string _MenuName = "Navigation Menu";
        private IDefaultUipManagerClientSite _UipManagerClientSide;
        private IDeviceInstanceUiManagerClientSite _DeviceInstanceUiManagerClientSide;
        /// <summary>
        /// Both managers come from UiDmsHandler in Initialize and stay null if Initialize returns
        /// early.
        /// </summary>
        private IDeviceInstanceUiManager _DeviceInstanceUiManager = null;
        private IUipManager _UIPManager = null;
        private IDeviceWindowFactory _DeviceWindowFactory = null;

        //To have the reference of running ui's
        private List<IUipInfo> _RunningUips = null;
        /// <summary>
        /// These readonly button captions are read once from the resource manager in the
        /// constructor. They are not refreshed if the language changes later.
        /// </summary>
        private readonly string _RevertText ;
        private readonly string _ApplyText ;
        private readonly string _CancelText ;
        private readonly string _CloseText ;
        private ResourceManager _Resources;
        /// <summary>
        /// These hold localized field labels, not device data. The device's own name and
        /// description go into IdentificationHeader.
        /// </summary>
        private string _IdentificationDeviceName;
        private string _IdentificationDescription;
        private DeviceIdentificationHeaderViewModel _IdentificationHeader;
        #endregion

        #region Constructors
        /// <summary>
        /// Built once in the constructor from the package catalog item and the DTM descriptor.
        /// </summary>
        public DeviceIdentificationHeaderViewModel IdentificationHeader { get { return _IdentificationHeader; } set { _IdentificationHeader = value; this.OnPropertyChanged("IdentificationHeader"); } }
        private FdtStatusBarViewModel _FdtStatusBarViewModel;

        /// <summary>
        /// FDT status bar view model
        /// </summary>
        public FdtStatusBarViewModel FdtStatusBarViewModel
        {
            get { return _FdtStatusBarViewModel; }
            set
            {
                _FdtStatusBarViewModel = value;
                OnPropertyChanged("FdtStatusBarViewModel");
            }

        }
        public bool IsNavigationPinned { get { return _IsNavigationPinned; } set { _IsNavigationPinned = value; this.OnPropertyChanged("IsNavigationPinned"); } }
        public bool IsNavigationUnpinned { get { return _IsNavigationUnpinned; } set { _IsNavigationUnpinned = value; this.OnPropertyChanged("IsNavigationUnpinned"); } }
        public string MenuName { get { return _MenuName; } set { _MenuName = value; this.OnPropertyChanged("MenuName"); } }
        public string RevertText => _RevertText;
        public string ApplyText => _ApplyText;
        public string CancelText => _CancelText;
        public string CloseText => _CloseText;


        public string IdentificationDeviceName { get { return _IdentificationDeviceName; } set { _IdentificationDeviceName = value; this.OnPropertyChanged("IdentificationDeviceName"); } }
        public string IdentificationDescription { get { return _IdentificationDescription; } set { _IdentificationDescription = value; this.OnPropertyChanged("IdentificationDescription"); } }


        #endregion

        #region CtrlrParamCommand
        private DeviceUiHostContent _SelectedNetworkItem;
        /// <summary>
        /// The item which has been currently selected from the Network Items.
        /// </summary>
        public DeviceUiHostContent SelectedNetworkItem
        {
            // Assigning this property loads the entry point before the change is announced. There
            // is no equality check, so assigning the same item runs OnMenuSelected again. That
            // second run takes the cached-view path in LoadEntryPointUi.
            get { return _SelectedNetworkItem; }
            set
            {
                _SelectedNetworkItem = value;
                OnMenuSelected(SelectedNetworkItem);
                this.OnPropertyChanged("SelectedNetworkItem");
            }
        }
        #endregion

        #region Bindable Properties
        private bool _IsUIPLaunched;

        public bool IsUIPLaunched
        {
            // Tracks only the latest UIP created or closed event, not a count. With two UIPs open,
            // closing one already sets it to false.
            get { return _IsUIPLaunched; }
            set
            {
                _IsUIPLaunched = value;
                this.OnPropertyChanged("IsUIPLaunched");
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceUiHostViewModel"/> class.
        /// </summary>
        /// <param name="uiDmsHandler">UI DMS handler</param>
        /// <param name="packageInfo">Package ino</param>
        /// <param name="dtmInfo">DTM info</param>
        /// <param name="dispatcher">Dispatcher</param>
        /// <param name="rootMenuList">RootMenuList</param>
        /// <param name="log">Log</param>
        public DeviceUiHostViewModel(IUiDmsHandler uiDmsHandler, PackageInfo packageInfo, DtmInfo dtmInfo, Dispatcher dispatcher, List<EntryPoint> rootMenuList, ILogger log)
            : base(uiDmsHandler, packageInfo, dispatcher, rootMenuList, log)
        {
            // Treats the DTM language ID as a culture LCID. GetCultureInfo throws
            // CultureNotFoundException for an ID it does not know, before any resource is loaded.
            _DtmInfo = dtmInfo;
            _Resources = GetResourceManager(System.Globalization.CultureInfo.GetCultureInfo((int)dtmInfo.LanguageID));
            _ApplyText = _Resources.GetString("Res_Apply");
            _CloseText = _Resources.GetString("Res_Close");
            _RevertText = _Resources.GetString("Res_Revert");
            _CancelText = _Resources.GetString("Res_Cancel");
            _IdentificationDescription = _Resources.GetString("Res_Description");
            _IdentificationDeviceName = _Resources.GetString("Res_Device_Name");
            MenuName = _Resources.GetString("Res_Navigation_Menu");
            // Each catalog-derived field falls back to an empty string when package info or its
            // catalog item is missing. LicenseType falls back to FullPurchased when package info
            // or instance info is missing.
            IdentificationHeader = new DeviceIdentificationHeaderViewModel
            {
                DeviceName = _PackageInfo == null ? string.Empty : _PackageInfo.CatalogItem == null ? string.Empty : _PackageInfo.CatalogItem.GetDeviceName(),
                Description = dtmInfo.Descriptor,
                Vendor = _PackageInfo == null ? string.Empty : _PackageInfo.CatalogItem == null ? string.Empty : _PackageInfo.CatalogItem.ManufacturerName,
                Version = _PackageInfo == null ? string.Empty : _PackageInfo.CatalogItem == null ? string.Empty : _PackageInfo.CatalogItem.Version,
                LicenseType = _PackageInfo==null ? LicenseType.FullPurchased : _PackageInfo.InstanceInfo == null? LicenseType.FullPurchased : (LicenseType)_PackageInfo.InstanceInfo.LicenseType
            };
            // Path.Combine inserts a separator if AppDataPath lacks one. For example, AppDataPath
            // "D:\Data" and package id P give icon paths like
            // "D:\Data\Package\P\Resources\Device.ico".
            _PackagePath = System.IO.Path.Combine(_DtmInfo.AppDataPath , "Package\\");
            // The icon path is set only when the file exists on disk. Otherwise DeviceIcon keeps
            // whatever default the header view model has.
            if (packageInfo?.CatalogItem != null && System.IO.File.Exists(string.Format(@"{0}{1}\Resources\Device.ico", _PackagePath, packageInfo.CatalogItem.PackageId)))
            {
                _IdentificationHeader.DeviceIcon = string.Format(@"{0}{1}\Resources\Device.ico", _PackagePath, packageInfo.CatalogItem.PackageId);
            }
            // A PNG manufacturer image takes priority, and a JPG is used only when no PNG exists.
            if (packageInfo?.CatalogItem != null && System.IO.File.Exists(string.Format(@"{0}{1}\Resources\Manufacturer.png", _PackagePath, packageInfo.CatalogItem.PackageId)))
            {
                _IdentificationHeader.ManufactureIcon = string.Format(@"{0}{1}\Resources\Manufacturer.png", _PackagePath, packageInfo.CatalogItem.PackageId);
            }
            else if (packageInfo?.CatalogItem != null && System.IO.File.Exists(string.Format(@"{0}{1}\Resources\Manufacturer.jpg", _PackagePath, packageInfo.CatalogItem.PackageId)))
            {
                _IdentificationHeader.ManufactureIcon = string.Format(@"{0}{1}\Resources\Manufacturer.jpg", _PackagePath, packageInfo.CatalogItem.PackageId);
            }
            // Initialize must run before the status bar is built, because Initialize is where the
            // edit context manager is created.
            this.Initialize((int)_DtmInfo.LanguageID);

            _RunningUips = new List<IUipInfo>();
            this.FdtStatusBarViewModel = new FdtStatusBarViewModel(_DtmInfo, _Resources, _Dispatcher, this.EditContextManager);
        }

        /// <summary>
        /// Chooses a resource set by exact culture name. Any other name, such as "en-GB" or
        /// "de-AT", falls back to the English resources rather than the nearest language.
        /// </summary>
        private ResourceManager GetResourceManager(CultureInfo culture)
        {
            if (culture.Name == "en-US")
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-EN", typeof(DeviceUiHostViewModel).Assembly);
            }
            else if (culture.Name == "ru-RU")
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-RU", typeof(DeviceUiHostViewModel).Assembly);
            }
            else if (culture.Name == "zh-CN")
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-ZH", typeof(DeviceUiHostViewModel).Assembly);
            }
            else if (culture.Name == "fr-FR")
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-FR", typeof(DeviceUiHostViewModel).Assembly);
            }
            else if (culture.Name == "de-DE")
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-DE", typeof(DeviceUiHostViewModel).Assembly);
            }
            else if (culture.Name == "ja-JP")
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-JA", typeof(DeviceUiHostViewModel).Assembly);
            }
            else if (culture.Name == "es-ES")
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-ES", typeof(DeviceUiHostViewModel).Assembly);
            }
            else if (culture.Name == "it-IT")
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-IT", typeof(DeviceUiHostViewModel).Assembly);
            }
            else
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-EN", typeof(DeviceUiHostViewModel).Assembly);
            }
        }

        /// <summary>
        /// Gets the Revert command.
        /// </summary>
        /// <value>The Revert command.</value>
        public ICommand RevertCommnad
        {
            get
            {
                // Created on first access and then cached, so every binding shares one instance.
                // OnDispose disposes it and resets the field, so a later access would build a new
                // one.
                return _RevertCommand = _RevertCommand ?? new RevertCommand(_Dispatcher, _EditContextManager, _Log);
            }
        }

        /// <summary>
        /// Gets the Apply command.
        /// </summary>
        /// <value>The Apply command.</value>
        public ICommand ApplyCommnad
        {
            get
            {
                // Uses the same lazy create-and-cache pattern as RevertCommnad. The dispatcher,
                // edit context manager and log are those current at first access.
                return _ApplyCommand = _ApplyCommand ?? new ApplyCommand(_Dispatcher, _EditContextManager, _Log);
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Initializes the specified language id.
        /// </summary>
        /// <param name="languageID">The language id.</param>
        public override bool Initialize(int languageID)
        {
            // Returns false without creating an edit context manager when the handler or package
            // info is missing. Later menu loads depend on that manager.
            if (UiDmsHandler == null)
            {
                _Log.Error("DeviceUiHostViewModelBase::Initialize:Failed to initialize the view, UDTMUIConnector is null");
                return false;
            }
            if (_PackageInfo == null)
            {
                _Log.Error("DeviceUiHostViewModelBase::Initialize: packageInfo is null");
                return false;
            }
            // Two accessors share one instance ID but target different parameter sets: one for the
            // live device, one for the stored offline data. The edit context manager chooses
            // between them per edit context.
            IDeviceAccess onlineDeviceAccess = new DeviceAccess(this, _PackageInfo.InstanceInfo.InstanceId, uFdiDtm.DataContracts.EditContextReference.OnlineParameters, _Log);
            IDeviceAccess offlineDeviceAccess = new DeviceAccess(this, _PackageInfo.InstanceInfo.InstanceId, uFdiDtm.DataContracts.EditContextReference.OfflineParameters, _Log);
            // Created before the asynchronous call so that the callback can include its trace
            // information in the error log.
            var trace = new TraceErrorLog(_Log);
            _EditContextManager = new EditContextManager(this, onlineDeviceAccess, offlineDeviceAccess, _Log);
            // The host's device instance UI manager renders the pages, and its UIP manager reports
            // each UIP that it starts.
            _DeviceInstanceUiManager = UiDmsHandler.DeviceInstanceUiManager;
            _UIPManager = UiDmsHandler.UipManager;
            // Subscribed here so that UIPs started by any page rendered after this point are
            // tracked in _RunningUips.
            _UIPManager.UipCreated += OnUipCreated;

            // Creation is only started here. Errors raised when it completes are logged in the
            // callback and not passed on, so Initialize still returns true when the online browser
            // fails.
            PerformActionOnUiThread(() =>
            {
                _DeviceInstanceUiManager.BeginCreateOnlineDeviceBrowser(0, (int)UiContext.OnlineOperations, null,
                callback =>
                {
                    try
                    {
                        _DeviceInstanceUiManager.EndCreateOnlineDeviceBrowser(callback);
                    }
                    catch (Exception ex)
                    {
                        _Log.Error(string.Format("DeviceUiHostViewModel::Initialize::Failed to load the Online Device Exception {0} \n Trace Information {1}", ex.ToString(), trace.TraceErrorInfo));
                    }
                });
            });

            // Selecting the first entry loads its page at once through the setter. With an empty
            // list FirstOrDefault gives null, and OnMenuSelected then does nothing.
            SelectedNetworkItem = this.NetworkList.FirstOrDefault();
            _Log.Info("DeviceUiHostViewModelBase::Initialize: Returing true");
            return true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Occurring after the UIP window has been created. Add the UIP to
        /// the list of running UIPs.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="UipCreatedEventArgs"/> instance containing the event data.</param>
        private void OnUipCreated(object sender, UipCreatedEventArgs e)
        {
            // Both handlers are attached so that a UIP is removed whether it reports closing
            // normally or by crashing.
            _RunningUips.Add(e.UipInfo);
            e.UipInfo.StatusChanged += OnUipStatusChanged;
            e.UipInfo.UipCrashed += OnUipCrashed;
            (UiDmsHandler as UiDmsHandler)?.OnUipActivated(_PackageInfo?.InstanceInfo?.InstanceId, _SelectedNetworkItem.NodePath, true);
            // The handler is told about activation using the node path selected at this moment,
            // and the same selected path is used again when the UIP closes.
            IsUIPLaunched = true;
        }

        /// <summary>
        /// Acts only when a crashed UIP also reports Closed status. The same lookup as
        /// OnUipStatusChanged keeps the two close paths consistent.
        /// </summary>
        private void OnUipCrashed(object sender, EventArgs e)
        {
            var item = sender as IUipInfo;
            if (item != null && item.Status == UipStatus.Closed)
            {
                // The lookup by InvokeId makes repeated close notifications for one UIP harmless.
                // Only the first one removes the entry and sends the deactivation.
                if (_RunningUips.Find(r => r.InvokeId.Equals(item.InvokeId)) == null)
                    return;

                _RunningUips.Remove(item);
                (UiDmsHandler as UiDmsHandler)?.OnUipActivated(_PackageInfo?.InstanceInfo?.InstanceId, _SelectedNetworkItem.NodePath, false);
                IsUIPLaunched = false;
            }
        }

        /// <summary>
        /// Occurring when the UIP status has been changed. If UIP has
        /// been closed it will be removed from the list of running UIPs.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnUipStatusChanged(object sender, EventArgs e)
        {
            // Ignores every status other than Closed.
            var item = sender as IUipInfo;
            if (item != null && item.Status == UipStatus.Closed)
            {
                // Returns when the UIP is not tracked, so the host is told about deactivation at
                // most once per tracked UIP.
                if (_RunningUips?.Find(r => r.InvokeId.Equals(item.InvokeId)) == null)
                    return;

                _RunningUips?.Remove(item);
                (UiDmsHandler as UiDmsHandler)?.OnUipActivated(_PackageInfo?.InstanceInfo?.InstanceId, _SelectedNetworkItem.NodePath, false);
                IsUIPLaunched = false;
            }


        }

        /// <summary>
        /// Called when [menu selected].
        /// </summary>
        /// <param name="param">The parameter.</param>
        protected void OnMenuSelected(object param)
        {
            // A null argument falls through and nothing happens. A non-null value of another type
            // passes this test, fails the cast below and is logged as an error.
            if (param != null || param is DeviceUiHostContent)
            {
                var deviceUIContent = param as DeviceUiHostContent;
                if (deviceUIContent != null)
                {
                    (UiDmsHandler as UiDmsHandler).ActiveMenu = deviceUIContent.NodePath;
                    LoadEntryPointUi(deviceUIContent);
                }
                else
                {
                    _Log.Error("DeviceUiHostViewModel::OnMenuSelected: deviceUIContent is returning null");
                }
            }
        }

        /// <summary>
        /// Loads one menu entry in one of three ways: reuse the cached view, render from an
        /// existing edit context, or create the edit context asynchronously and then render. Each
        /// branch clears the progress indicator on every exit path.
        /// </summary>
        private void LoadEntryPointUi(DeviceUiHostContent deviceUIContent)
        {
            PerformActionOnUiThread(() =>
            {
                IsShowProgressView = true;
            });
            // Whether the node path is online decides which device model the edit context uses. It
            // also decides whether the renderer gets the online or offline operations context.
            NodeSpecifier nodeSpecifier = new NodeSpecifier(deviceUIContent.NodePath.ToString(), IsOnlineNodePath(deviceUIContent.NodePath.ToString()));
            _Log.Info($"DeviceUiHostViewModel::LoadEntryPointUi:<NodeSpecifier> Node Path={nodeSpecifier.NodePath}; UseOnlineDeviceModel={nodeSpecifier.UseOnline}");
            // A cached view needs no rendering. Its edit context still has to be made active
            // again, because another entry may have made a different one active.
            if (deviceUIContent.UidView != null)
            {
                //This content is already loaded
                SelectedUidView = deviceUIContent.UidView;
                var editContext = _EditContextManager?.GetEntryPointEditContext(nodeSpecifier.NodePath);
                if (editContext == null)
                {
                    _Log.Error("DeviceUiHostViewModel::LoadEntryPointUi:Unable to retrieve the editContext for Uid View");
                    PerformActionOnUiThread(delegate
                    {
                        IsShowProgressView = false;
                    });
                    return;
                }
                _EditContextManager?.SelectActiveEditContext(editContext);
                PerformActionOnUiThread(delegate
                {
                    IsShowProgressView = false;
                });
            }
            else
            {
                try
                {
                    EditContext editContext = null;

                    // This branch runs when no edit context exists for the node. The renderer is
                    // created from the completion callback, not here, because the edit context
                    // only exists once EndCreateEntryPointEditContext returns.
                    if (!_EditContextManager.ContainsEntryPointEditContext(nodeSpecifier.NodePath))
                    {
                        try
                        {
                            _EditContextManager.BeginCreateEntryPointEditContext(nodeSpecifier, result =>
                            {
                                try
                                {
                                    // A null or failed result returns before rendering, so
                                    // CreateUIDRenderer is only ever given a non-null edit
                                    // context.
                                    editContext = _EditContextManager.EndCreateEntryPointEditContext(result);
                                    if (editContext == null)
                                    {
                                        _Log.Error($"DeviceUiHostViewModel::LoadEntryPointUi: editContext is returning null");
                                        PerformActionOnUiThread(() =>
                                        {
                                            IsShowProgressView = false;
                                        });
                                        return;
                                    }
                                }
                                catch (Exception ex)
                                {

                                    _Log.Error($"DeviceUiHostViewModel::LoadEntryPointUi: Failed: \n{ex.ToString()}");
                                    PerformActionOnUiThread(() =>
                                    {
                                        IsShowProgressView = false;
                                    });
                                    return;
                                }
                                //do not move this block of code before start of the try block RATIONA1837994
                                CreateUIDRenderer(editContext, deviceUIContent, nodeSpecifier);

                            });
                        }
                        catch (Exception ex)
                        {
                            _Log.Error($"DeviceUiHostViewModel::LoadEntryPointUi: Failed: \n{ex.ToString()}");
                            PerformActionOnUiThread(() =>
                            {
                                IsShowProgressView = false;
                            });
                        }
                    }
                    else
                    {
                        // The edit context already exists but no view was cached for this content,
                        // so it is fetched and rendered directly.
                        editContext = _EditContextManager.GetEntryPointEditContext(nodeSpecifier.NodePath);
                        if (editContext == null)
                        {
                            _Log.Error($"DeviceUiHostViewModel::LoadEntryPointUi: editContext is returning null");
                            PerformActionOnUiThread(() =>
                            {
                                IsShowProgressView = false;
                            });
                            return;
                        }
                        //do not move this block of code before start of the try block RATIONA1837994
                        CreateUIDRenderer(editContext, deviceUIContent, nodeSpecifier);
                    }

                }
                catch (Exception e)
                {
                    _Log.Exception(string.Format("DeviceUiHostViewModel::LoadEntryPointUi:Failed to load the request menu exception {0}", e.Message), e);
                }
            }

        }

        /// <summary>
        /// Starts rendering on the UI thread and finishes in the callback. It caches the view on
        /// the content so that reselecting the entry takes the reuse path in LoadEntryPointUi.
        /// </summary>
        private void CreateUIDRenderer(EditContext editContext, DeviceUiHostContent deviceUIContent, NodeSpecifier nodeSpecifier)
        {
            PerformActionOnUiThread(() =>
            {
                _DeviceInstanceUiManager.BeginCreateUidRenderer(editContext, nodeSpecifier.NodePath, uFDI.Infrastructure.Frame.TraceEventTypes.Info,
                    nodeSpecifier.UseOnline ? uFDI.Infrastructure.Dtm.Ui.Context.OnlineOperations : uFDI.Infrastructure.Dtm.Ui.Context.OfflineOperations, null, result =>
                    {
                        try
                        {
                            // The view is stored on the content for reuse and also shown as the
                            // selected view.
                            deviceUIContent.UidView = SelectedUidView = _DeviceInstanceUiManager.EndCreateUidRenderer(result);
                            if (SelectedUidView != null && SelectedUidView.MenuTreeView != null)
                                deviceUIContent.TreeViewItemList = SelectedUidView.MenuTreeView as TreeView;
                            // The edit context is made active only after the view exists, so it is
                            // never active without a rendered page.
                            _EditContextManager?.SelectActiveEditContext(editContext);
                        }
                        catch (Exception e)
                        {
                            // On failure the edit context that was created for this page is closed
                            // and not left open.
                            result = _EditContextManager?.BeginCloseEditContext(editContext, null, null);
                            _EditContextManager?.EndCloseEditContext(result);
                            _Log.Exception(string.Format("DeviceUiHostViewModel::CreateUIDRender:Failed to load the request menu {0}", e.Message), e);
                        }
                        finally
                        {
                            // Clears the progress indicator whether rendering succeeded or failed.
                            PerformActionOnUiThread(() =>
                            {
                                IsShowProgressView = false;
                            });
                        }

                    }, null);
            });
        }

        /// <summary>
        /// Shutdowns all running uips.
        /// </summary>
        public void ShutdownUips()
        {

            // Loops over a copy because the status handlers remove entries from _RunningUips as
            // UIPs close.
            if (_RunningUips != null && _RunningUips.Count > 0)
            {
                foreach (var runningUip in _RunningUips.ToList())
                {
                    if (runningUip != null)
                    {
                        IAsyncResult result = null;
                        // Shutdown is started on the UI thread and completed on the calling
                        // thread.
                        PerformActionOnUiThread(() =>
                        {
                            result = runningUip.UipServiceCallbackProxy.BeginShutdown(null, null);
                        });

                        // A failure is logged for that UIP only, so the loop goes on to shut down
                        // the rest.
                        try
                        {
                            runningUip.UipServiceCallbackProxy.EndShutdown(result);
                        }
                        catch (Exception ex)
                        {
                            _Log.Exception(string.Format("DeviceUiHostViewModel::ShutdownUips: EndShutdown is failed {0}", ex.Message), ex);
                        }
                    }
                }
            }

        }
        public override MessageBoxResult ShowMessageBox(string title, string messageBoxText, MessageBoxImage icon, MessageBoxButton buttons)
        {
            // Sends the dialog through the host handler rather than showing a WPF message box
            // directly.
            return UiDmsHandler.ShowUserDialog(title, messageBoxText, icon, buttons);
        }

        protected override void OnDispose(bool isDisposable)
        {
            // The commands are cast back to their concrete types to dispose them. This works
            // because the lazy getters are the only code that assigns these fields.
            if (isDisposable)
            {
                if (_ApplyCommand != null)
                {
                    ((ApplyCommand)_ApplyCommand).Dispose();
                    _ApplyCommand = null;
                }
                if (_RevertCommand != null)
                {
                    ((RevertCommand)_RevertCommand).Dispose();
                    _RevertCommand = null;
                }
                if (FdtStatusBarViewModel != null)
                {
                    FdtStatusBarViewModel.Dispose();
                    FdtStatusBarViewModel = null;
                }
            }
            // The base cleanup runs whether or not managed resources were released above.
            base.OnDispose(isDisposable);
        }
        internal string ErrorText;
        internal bool ShowCustomMessageBox = false;


        #endregion
    }
}
