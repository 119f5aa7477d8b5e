// Stand-ins for the FDI DTM's edit contexts and device access (uFdiDtm.DeviceUI.Model,
// .DeviceAccessManagement, .Utility). An edit context holds the values of its page, commits the
// changed ones through its device access and reverts to the last committed ones.
namespace uFdiDtm.DeviceUI.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Stubs;
    using uDTM.Common;
    using uFdiDtm.DeviceUI.DeviceAccessManagement;
    using uFdiDtm.DeviceUI.Utility;
    using uFdiDtm.DeviceUI.ViewModel;

    /// <summary>
    /// Keeps one edit context per node path and the active one.
    /// </summary>
    public class EditContextManager
    {
        private readonly DeviceUiHostViewModelBase _DeviceUiHostViewModel;
        private readonly IDeviceAccess _OnlineDeviceAccess;
        private readonly IDeviceAccess _OfflineDeviceAccess;
        private readonly ILogger _Log;
        private readonly Dictionary<string, EditContext> _EditContexts = new Dictionary<string, EditContext>();
        private EditContext _ActiveEditContext;

        public EditContextManager(DeviceUiHostViewModelBase deviceUiHostViewModel, IDeviceAccess onlineDeviceAccess, IDeviceAccess offlineDeviceAccess, ILogger log)
        {
            _DeviceUiHostViewModel = deviceUiHostViewModel;
            _OnlineDeviceAccess = onlineDeviceAccess;
            _OfflineDeviceAccess = offlineDeviceAccess;
            _Log = log;
        }

        /// <summary>
        /// Raised with the old and the new active edit context.
        /// </summary>
        public event Action<EditContext, EditContext> ActiveEditContextChanged;

        public bool ContainsEntryPointEditContext(string nodePath)
        {
            lock (_EditContexts)
            {
                return _EditContexts.ContainsKey(nodePath);
            }
        }

        public EditContext GetEntryPointEditContext(string nodePath)
        {
            lock (_EditContexts)
            {
                EditContext editContext;
                return _EditContexts.TryGetValue(nodePath, out editContext) ? editContext : null;
            }
        }

        /// <summary>
        /// Creates the edit context of the node on the device or the data set, as the node says.
        /// </summary>
        public IAsyncResult BeginCreateEntryPointEditContext(NodeSpecifier nodeSpecifier, AsyncCallback callback)
        {
            return AsyncCall.Begin(() =>
            {
                EditContext editContext = new EditContext(_DeviceUiHostViewModel, nodeSpecifier.UseOnline ? _OnlineDeviceAccess : _OfflineDeviceAccess);
                lock (_EditContexts)
                {
                    _EditContexts[nodeSpecifier.NodePath] = editContext;
                }
                _Log.Info("EditContextManager::BeginCreateEntryPointEditContext: created for " + nodeSpecifier.NodePath);
                return editContext;
            }, callback, null);
        }

        public EditContext EndCreateEntryPointEditContext(IAsyncResult result)
        {
            return AsyncCall.End<EditContext>(result);
        }

        public void SelectActiveEditContext(EditContext editContext)
        {
            EditContext oldEditContext = _ActiveEditContext;
            if (oldEditContext == editContext)
            {
                return;
            }
            _ActiveEditContext = editContext;
            ActiveEditContextChanged?.Invoke(oldEditContext, editContext);
        }

        public IAsyncResult BeginCloseEditContext(EditContext editContext, AsyncCallback callback, object state)
        {
            return AsyncCall.Begin(() =>
            {
                lock (_EditContexts)
                {
                    foreach (string nodePath in _EditContexts.Where(entry => entry.Value == editContext).Select(entry => entry.Key).ToList())
                    {
                        _EditContexts.Remove(nodePath);
                    }
                }
                if (_ActiveEditContext == editContext)
                {
                    SelectActiveEditContext(null);
                }
                return true;
            }, callback, state);
        }

        public void EndCloseEditContext(IAsyncResult result)
        {
            AsyncCall.End<bool>(result);
        }
    }

    /// <summary>
    /// The values of one page, as edited and as last committed.
    /// </summary>
    public class EditContext
    {
        private readonly IDeviceAccess _DeviceAccess;
        private readonly Dictionary<string, string> _CommittedValues;

        public EditContext(DeviceUiHostViewModelBase deviceUiHostViewModel, IDeviceAccess deviceAccess)
        {
            DeviceUiHostViewModel = deviceUiHostViewModel;
            _DeviceAccess = deviceAccess;
            _CommittedValues = new Dictionary<string, string>(deviceAccess.ReadValues());
            Values = _CommittedValues.Select(entry => new EditContextValue(this, entry.Key, entry.Value)).ToList();
        }

        /// <summary>
        /// Raised when a value is edited, committed or reverted.
        /// </summary>
        public event Action Changed;

        public DeviceUiHostViewModelBase DeviceUiHostViewModel { get; }
        public IList<EditContextValue> Values { get; }

        public bool HasChanges
        {
            get { return Values.Any(value => value.Value != _CommittedValues[value.Name]); }
        }

        /// <summary>
        /// Writes the changed values through the device access.
        /// </summary>
        public IAsyncResult BeginCommit(AsyncCallback callback, object state)
        {
            return AsyncCall.Begin(() =>
            {
                Dictionary<string, string> changedValues = Values.Where(value => value.Value != _CommittedValues[value.Name]).ToDictionary(value => value.Name, value => value.Value);
                _DeviceAccess.WriteValues(changedValues);
                foreach (KeyValuePair<string, string> changedValue in changedValues)
                {
                    _CommittedValues[changedValue.Key] = changedValue.Value;
                }
                OnChanged();
                return true;
            }, callback, state);
        }

        public void EndCommit(IAsyncResult result)
        {
            AsyncCall.End<bool>(result);
        }

        /// <summary>
        /// Restores the last committed values.
        /// </summary>
        public IAsyncResult BeginRevert(AsyncCallback callback, object state)
        {
            return AsyncCall.Begin(() =>
            {
                foreach (EditContextValue value in Values)
                {
                    value.Value = _CommittedValues[value.Name];
                }
                return true;
            }, callback, state);
        }

        public void EndRevert(IAsyncResult result)
        {
            AsyncCall.End<bool>(result);
        }

        internal void OnChanged()
        {
            Changed?.Invoke();
        }
    }

    /// <summary>
    /// One value of an edit context.
    /// </summary>
    public class EditContextValue : INotifyPropertyChanged
    {
        private readonly EditContext _EditContext;
        private string _Value;

        public EditContextValue(EditContext editContext, string name, string value)
        {
            _EditContext = editContext;
            Name = name;
            _Value = value;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; }

        public string Value
        {
            get { return _Value; }
            set
            {
                if (_Value == value)
                {
                    return;
                }
                _Value = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));
                _EditContext.OnChanged();
            }
        }
    }
}

namespace uFdiDtm.DeviceUI.DeviceAccessManagement
{
    using System.Collections.Generic;
    using uDTM.Common;
    using uFdiDtm.DataContracts;
    using uFdiDtm.DeviceUI.ViewModel;

    /// <summary>
    /// Reads and writes one parameter set of a device instance.
    /// </summary>
    public interface IDeviceAccess
    {
        IDictionary<string, string> ReadValues();
        void WriteValues(IDictionary<string, string> values);
    }

    /// <summary>
    /// Access to the device's (online) or the data set's (offline) values, through the host.
    /// </summary>
    public class DeviceAccess : IDeviceAccess
    {
        private readonly DeviceUiHostViewModelBase _DeviceUiHostViewModel;
        private readonly string _InstanceId;
        private readonly EditContextReference _Reference;
        private readonly ILogger _Log;

        public DeviceAccess(DeviceUiHostViewModelBase deviceUiHostViewModel, string instanceId, EditContextReference reference, ILogger log)
        {
            _DeviceUiHostViewModel = deviceUiHostViewModel;
            _InstanceId = instanceId;
            _Reference = reference;
            _Log = log;
        }

        public IDictionary<string, string> ReadValues()
        {
            lock (this)
            {
                return new Dictionary<string, string>(_DeviceUiHostViewModel.UiDmsHandler.GetParameterSet(_InstanceId, _Reference));
            }
        }

        public void WriteValues(IDictionary<string, string> values)
        {
            lock (this)
            {
                IDictionary<string, string> parameterSet = _DeviceUiHostViewModel.UiDmsHandler.GetParameterSet(_InstanceId, _Reference);
                foreach (KeyValuePair<string, string> value in values)
                {
                    parameterSet[value.Key] = value.Value;
                    _Log.Info(string.Format("DeviceAccess::WriteValues: {0} {1} = {2}", _Reference, value.Key, value.Value));
                }
            }
        }
    }
}

namespace uFdiDtm.DeviceUI.Utility
{
    using System.Diagnostics;
    using System.Text;
    using uDTM.Common;

    /// <summary>
    /// The node of a menu entry and whether it works on the device.
    /// </summary>
    public class NodeSpecifier
    {
        public NodeSpecifier(string nodePath, bool useOnline)
        {
            NodePath = nodePath;
            UseOnline = useOnline;
        }

        public string NodePath { get; }
        public bool UseOnline { get; }
    }

    /// <summary>
    /// Collects what is traced from its creation on, for error messages.
    /// </summary>
    public class TraceErrorLog : TraceListener
    {
        private readonly StringBuilder _TraceErrorInfo = new StringBuilder();

        public TraceErrorLog(ILogger log)
        {
            Trace.Listeners.Add(this);
        }

        public string TraceErrorInfo
        {
            get { lock (_TraceErrorInfo) { return _TraceErrorInfo.ToString(); } }
        }

        public override void Write(string message)
        {
            lock (_TraceErrorInfo) { _TraceErrorInfo.Append(message); }
        }

        public override void WriteLine(string message)
        {
            lock (_TraceErrorInfo) { _TraceErrorInfo.AppendLine(message); }
        }
    }
}
