// Stand-ins for the FDI host infrastructure (uFDI.Infrastructure*): the UI contexts and trace
// levels, and the FDI host's UIP manager with the UIPs that it runs. The UIP manager is a plain
// host stand-in: it raises UipCreated for a UIP that the host starts; a UIP shut down closes, and
// reports Closed when the host tells it that it has closed.
namespace uFDI.Infrastructure
{
    using System;
    using Stubs;

    /// <summary>
    /// The contexts that a device browser is created for.
    /// </summary>
    public enum UiContext
    {
        OnlineOperations,
        OfflineOperations
    }

    /// <summary>
    /// The states of a running UIP.
    /// </summary>
    public enum UipStatus
    {
        Running,
        Closed
    }

    /// <summary>
    /// The host's manager of UIPs.
    /// </summary>
    public interface IUipManager
    {
        event EventHandler<UipCreatedEventArgs> UipCreated;
    }

    /// <summary>
    /// A running UIP.
    /// </summary>
    public interface IUipInfo
    {
        string InvokeId { get; }
        UipStatus Status { get; }
        IUipServiceCallback UipServiceCallbackProxy { get; }
        event EventHandler StatusChanged;
        event EventHandler UipCrashed;
    }

    /// <summary>
    /// The calls that the host makes into a running UIP.
    /// </summary>
    public interface IUipServiceCallback
    {
        IAsyncResult BeginShutdown(AsyncCallback callback, object state);
        void EndShutdown(IAsyncResult result);
    }

    /// <summary>
    /// Data of the UipCreated event.
    /// </summary>
    public class UipCreatedEventArgs : EventArgs
    {
        public UipCreatedEventArgs(IUipInfo uipInfo) { UipInfo = uipInfo; }

        public IUipInfo UipInfo { get; }
    }

    /// <summary>
    /// Host stand-in: tells its listeners about each UIP that the host starts.
    /// </summary>
    public class UipManager : IUipManager
    {
        public event EventHandler<UipCreatedEventArgs> UipCreated;

        /// <summary>
        /// Registers a started UIP; the shutdown action closes it.
        /// </summary>
        public UipInfo StartUip(string invokeId, Action shutdown)
        {
            UipInfo uipInfo = new UipInfo(invokeId, shutdown);
            UipCreated?.Invoke(this, new UipCreatedEventArgs(uipInfo));
            return uipInfo;
        }
    }

    /// <summary>
    /// Host stand-in: a running UIP that closes when it is shut down.
    /// </summary>
    public class UipInfo : IUipInfo, IUipServiceCallback
    {
        private readonly Action _Shutdown;

        public UipInfo(string invokeId, Action shutdown)
        {
            InvokeId = invokeId;
            _Shutdown = shutdown;
        }

        public string InvokeId { get; }
        public UipStatus Status { get; private set; }
        public IUipServiceCallback UipServiceCallbackProxy { get { return this; } }
        public event EventHandler StatusChanged;
        public event EventHandler UipCrashed;

        public IAsyncResult BeginShutdown(AsyncCallback callback, object state)
        {
            _Shutdown?.Invoke();
            return AsyncCall.Completed(true, callback);
        }

        /// <summary>
        /// Called by the host when the UIP has closed.
        /// </summary>
        public void OnClosed()
        {
            Status = UipStatus.Closed;
            StatusChanged?.Invoke(this, EventArgs.Empty);
        }

        public void EndShutdown(IAsyncResult result)
        {
            AsyncCall.End<bool>(result);
        }
    }
}

namespace uFDI.Infrastructure.Frame
{
    /// <summary>
    /// Trace levels of the UID renderer.
    /// </summary>
    public enum TraceEventTypes
    {
        Info
    }
}

namespace uFDI.Infrastructure.Dtm.Ui
{
    /// <summary>
    /// The contexts that a UID renderer is created for.
    /// </summary>
    public enum Context
    {
        OnlineOperations,
        OfflineOperations
    }
}
