using System;
using System.Windows.Input;

namespace TZIDC_HART_PrintUIP
{
    /// <summary>
    /// A command that runs an action of the view model.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action _Execute;

        public RelayCommand(Action execute)
        {
            _Execute = execute;
        }

        /// <summary>
        /// The command can always execute, so this is never raised.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _Execute();
        }
    }
}
