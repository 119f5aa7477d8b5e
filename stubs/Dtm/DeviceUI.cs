// Stand-ins for the FDI DTM's device UI framework (uFdiDtm.DeviceUI*): the view contract, the DMS
// handler that the device UI host hands in, the menu entries and the view model bases. The DMS
// handler (UiDmsHandler) is a plain host stand-in: it keeps the device's and the data set's values,
// hands out the host's UI and UIP managers and shows dialogs in a message box.
namespace uFdiDtm.DeviceUI
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using Fdi.Ui;
    using Fdi.Ui.View;
    using uFDI.Infrastructure;
    using uFdiDtm.DataContracts;
    using uFdiDtm.DeviceUI.ViewModel;

    /// <summary>
    /// Raised when a view asks to be closed.
    /// </summary>
    public delegate void CloseEventDelegate();

    /// <summary>
    /// A view that the device UI host shows.
    /// </summary>
    public interface IDeviceUIView
    {
        event CloseEventDelegate Close;
        bool Initialize();
        void OnOnlineStateChanged(bool state);
        void Refresh();
        bool PrepareToRelease();
    }

    /// <summary>
    /// The device UI host's access to the FDI host.
    /// </summary>
    public interface IUiDmsHandler
    {
        IDeviceInstanceUiManager DeviceInstanceUiManager { get; }
        IUipManager UipManager { get; }
        IDictionary<string, string> GetParameterSet(string instanceId, EditContextReference reference);
        MessageBoxResult ShowUserDialog(string title, string messageBoxText, MessageBoxImage icon, MessageBoxButton buttons);
    }

    /// <summary>
    /// Host stand-in of the DMS handler.
    /// </summary>
    public class UiDmsHandler : IUiDmsHandler, IDisposable
    {
        private readonly IDictionary<string, string> _DeviceValues;
        private readonly IDictionary<string, string> _DatasetValues;

        /// <summary>
        /// Takes the values that the device and the data set hold.
        /// </summary>
        public UiDmsHandler(IDictionary<string, string> deviceValues, IDictionary<string, string> datasetValues)
        {
            _DeviceValues = deviceValues;
            _DatasetValues = datasetValues;
        }

        public IDeviceInstanceUiManager DeviceInstanceUiManager { get; } = new DeviceInstanceUiManager();
        public IUipManager UipManager { get; } = new UipManager();
        public string ActiveMenu { get; set; }

        public IDictionary<string, string> GetParameterSet(string instanceId, EditContextReference reference)
        {
            return reference == EditContextReference.OnlineParameters ? _DeviceValues : _DatasetValues;
        }

        public MessageBoxResult ShowUserDialog(string title, string messageBoxText, MessageBoxImage icon, MessageBoxButton buttons)
        {
            return MessageBox.Show(messageBoxText, title, buttons, icon);
        }

        public void OnUipActivated(string instanceId, string nodePath, bool isActive)
        {
            Trace.WriteLine(string.Format("UiDmsHandler::OnUipActivated: {0} {1} {2}", instanceId, nodePath, isActive));
        }

        public void Dispose()
        {
            // The stand-in holds nothing that needs releasing.
        }
    }

    /// <summary>
    /// A root menu entry of the device.
    /// </summary>
    public class EntryPoint
    {
        public string NodePath { get; set; }
        public string Label { get; set; }
    }

    /// <summary>
    /// A menu item of the device UI host, with the page rendered for it.
    /// </summary>
    public class DeviceUiHostContent : ViewModelBase
    {
        private TreeView _TreeViewItemList;

        public DeviceUiHostContent(EntryPoint entryPoint)
        {
            NodePath = entryPoint.NodePath;
            Label = entryPoint.Label;
        }

        public string NodePath { get; }
        public string Label { get; }
        public UidView UidView { get; set; }

        public TreeView TreeViewItemList
        {
            get { return _TreeViewItemList; }
            set
            {
                _TreeViewItemList = value;
                OnPropertyChanged("TreeViewItemList");
            }
        }
    }
}

namespace uFdiDtm.DeviceUI.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;
    using Fdi.Ui.View;
    using uDTM.Common;
    using uFdiDtm.DataContracts;
    using uFdiDtm.DeviceUI;
    using uFdiDtm.DeviceUI.Model;

    /// <summary>
    /// Base of the view models, with change notification.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// The identification shown in a device view's header.
    /// </summary>
    public class DeviceIdentificationHeaderViewModel : ViewModelBase
    {
        public string DeviceName { get; set; }
        public string Description { get; set; }
        public string Vendor { get; set; }
        public string Version { get; set; }
        public string DeviceIcon { get; set; }
        public string ManufactureIcon { get; set; }
        public LicenseType LicenseType { get; set; }
    }

    /// <summary>
    /// Base of the device UI host's view model: the menu list built from the root menu, the page
    /// shown, the busy overlay and the edit contexts.
    /// </summary>
    public abstract class DeviceUiHostViewModelBase : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Node paths of the offline root menu work on the data set; all others on the device.
        /// </summary>
        private const string OfflineRootMenu = "offline_root_menu";

        protected PackageInfo _PackageInfo;
        protected Dispatcher _Dispatcher;
        protected ILogger _Log;
        protected string _PackagePath;
        protected EditContextManager _EditContextManager;
        private UidView _SelectedUidView;
        private bool _IsShowProgressView;

        protected DeviceUiHostViewModelBase(IUiDmsHandler uiDmsHandler, PackageInfo packageInfo, Dispatcher dispatcher, List<EntryPoint> rootMenuList, ILogger log)
        {
            UiDmsHandler = uiDmsHandler;
            _PackageInfo = packageInfo;
            _Dispatcher = dispatcher;
            _Log = log;
            NetworkList = new ObservableCollection<DeviceUiHostContent>(rootMenuList.Select(entryPoint => new DeviceUiHostContent(entryPoint)));
        }

        public IUiDmsHandler UiDmsHandler { get; }
        public EditContextManager EditContextManager { get { return _EditContextManager; } }
        public ObservableCollection<DeviceUiHostContent> NetworkList { get; }

        public UidView SelectedUidView
        {
            get { return _SelectedUidView; }
            set
            {
                _SelectedUidView = value;
                OnPropertyChanged("SelectedUidView");
            }
        }

        public bool IsShowProgressView
        {
            get { return _IsShowProgressView; }
            set
            {
                _IsShowProgressView = value;
                OnPropertyChanged("IsShowProgressView");
            }
        }

        public abstract bool Initialize(int languageID);

        public abstract MessageBoxResult ShowMessageBox(string title, string messageBoxText, MessageBoxImage icon, MessageBoxButton buttons);

        /// <summary>
        /// Runs the action on the dispatcher's thread and waits for it.
        /// </summary>
        protected void PerformActionOnUiThread(Action action)
        {
            if (_Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                _Dispatcher.Invoke(action);
            }
        }

        protected bool IsOnlineNodePath(string nodePath)
        {
            return !nodePath.StartsWith(OfflineRootMenu, StringComparison.Ordinal);
        }

        protected virtual void OnDispose(bool isDisposable)
        {
            if (isDisposable)
            {
                SelectedUidView = null;
                _EditContextManager = null;
            }
        }

        public void Dispose()
        {
            OnDispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
