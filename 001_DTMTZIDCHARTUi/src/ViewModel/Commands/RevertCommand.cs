/*
 * Provides a WPF command that discards the pending edits of the active edit context managed by an
 * EditContextManager. The command follows the manager's active-context switches, keeps its Changed
 * subscription on the current context only, and raises CanExecuteChanged through the dispatcher so
 * that bound controls are enabled only while that context has changes. Execute shows the progress
 * view, starts an asynchronous revert, and relies on the callback or the start-failure path to
 * hide the view again. Dispose removes the manager and context subscriptions.
 */
using System;
using System.Windows.Input;
using System.Windows.Threading;
using uFdiDtm.DeviceUI.Model;
using uDTM.Common;

namespace DTMTZIDCHART.Ui.ViewModel.Commands
{
    /// <summary>
    /// RevertCommand
    /// </summary>
    class RevertCommand : ICommand, IDisposable
    {
        #region Fields

        private EditContextManager editContextManager;
        private Dispatcher dispatcher;
        /// <summary>
        /// Assigned only from ActiveEditContextChanged, so it remains null until the manager first
        /// switches contexts after construction.
        /// </summary>
        private EditContext _activeEditContext;
        ILogger _Log;
        #endregion // Fields

        #region Constructor
        /// <summary>
        /// Initializes the revert command controller 
        /// </summary>
        /// <param name="dispatcher">Dispatcher</param>
        /// <param name="editContextManager">EditContext Manager</param>
        /// <param name="_Log">ILogger</param>
        public RevertCommand(Dispatcher dispatcher, EditContextManager editContextManager,ILogger _Log)
        {
            this.editContextManager = editContextManager;
            // Switches are observed only from this point on, so a context that is already active
            // is not picked up and CanExecute returns false until the next switch.
            this.editContextManager.ActiveEditContextChanged += new Action<EditContext, EditContext>(ActiveEditContextChanged);
            this.dispatcher = dispatcher;
            this._Log = _Log;
        }
        #endregion // Ctor

        #region ICommand Members


        public event EventHandler CanExecuteChanged;

        #endregion // ICommand Members

        #region Methods
        /// <summary>
        /// The handler is detached from the previous context before the new one is kept, so stale
        /// contexts can no longer trigger re-queries. A switch to null also raises the event, which
        /// disables the command.
        /// </summary>
        private void ActiveEditContextChanged(EditContext oldContext, EditContext newContext)
        {
            _Log.Info("RevertCommand (+) ActiveEditContextChanged");
            if (oldContext != null)
            {
                oldContext.Changed -= new Action(EditContextChanged);
            }
            if (newContext != null)
            {
                newContext.Changed += new Action(EditContextChanged);
            }
            _activeEditContext = newContext;
            RaiseCanExecuteChanged();
            _Log.Info("RevertCommand (-) ActiveEditContextChanged");
        }

        private void EditContextChanged()
        {
            RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Delegate removal compares target and method, so the new Action instances built in the
        /// handlers above still unsubscribe correctly. Invoke blocks until the handlers finish on
        /// the dispatcher thread. The repeated null check covers listeners removed while the call
        /// was queued.
        /// </summary>
        private void RaiseCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                dispatcher.Invoke(new Action(() =>
                {
                    if (CanExecuteChanged != null)
                    {
                        CanExecuteChanged(this, new EventArgs());
                    }
                }));
            }
        }
        /// <summary>
        /// The parameter is not used. The result is false without an active context and true only
        /// while it reports HasChanges.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return _activeEditContext != null && _activeEditContext.HasChanges;
        }

        public void Execute(object parameter)
        {
            _Log.Info("RevertCommand (+) Execute");
            if (_activeEditContext == null)
            {
                _Log.Error("RevertCommand::Execute:not able to load editContext manager.EditContextManager is null");
                return;
            }
            // The progress view stays visible until the revert callback reaches its finally block,
            // or until the catch below runs because BeginRevert threw.
            _activeEditContext.DeviceUiHostViewModel.IsShowProgressView = true;
            // The callback ends the revert on the context that began it, even if the active
            // context has changed or the command was disposed meanwhile.
            EditContext editContext = _activeEditContext;
            try
            {
                _activeEditContext.BeginRevert((asyncResult) =>
                {
                    try
                    {
                        // A failure from EndRevert is logged and swallowed, and the progress view
                        // is still hidden afterwards.
                        editContext.EndRevert(asyncResult);

                    }
                    catch (Exception ex)
                    {
                        _Log.Exception("RevertCommand::Execute:not able to load editContext manager.EditContextManager is null {ex.Message}", ex);
                    }
                    finally
                    {
                        editContext.DeviceUiHostViewModel.IsShowProgressView = false;
                    }
                }, null);

            }
            catch (Exception ex)
            {
                _Log.Error(string.Format("RevertCommand::Execute:EditContext's BeginRevert is failed \n {0}",ex.ToString()));
                _activeEditContext.DeviceUiHostViewModel.IsShowProgressView = false;
            }

            _Log.Info("RevertCommand (-) Execute");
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
        /// Called by public dispose method and <see cref="Object.Finalize()"/>
        /// </summary>
        /// <param name="isDisposable">Allows to dispose the resource at a time</param>
        private void Dispose(bool isDisposable)
        {
            // Only reached with true. Clearing both fields makes repeated Dispose calls do
            // nothing.
            if (isDisposable)
            {
                if (editContextManager != null)
                {
                    editContextManager.ActiveEditContextChanged -= new Action<EditContext, EditContext>(ActiveEditContextChanged);
                    editContextManager = null;
                }
                if (_activeEditContext != null)
                {
                    _activeEditContext.Changed -= new Action(EditContextChanged);
                    _activeEditContext = null;
                }
            }
        }
        #endregion //Dispose Implementation
    }

}
