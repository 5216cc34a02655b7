using System;
using System.Windows.Input;


namespace TalraRio.MVVMBase
{
    //The RelayCommand class allows separate delegates
    //for the Execute() and CanExecute() methods to be 
    //specified in the constructor.

    public class RelayCommand : ICommand
    {
        readonly Action<object> _execute;
        readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute) : this(execute, null) { }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // A null execute fails at construction rather than when the command is first used.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)            //Override CanExecute from ICommand
        {
            return _canExecute == null || _canExecute(parameter);
        }

        /// <summary>
        /// WPF's CommandManager raises this requery, so CanExecute is asked again after input
        /// without manual notice.
        /// </summary>
        public event EventHandler CanExecuteChanged         //Implement CanExecuteChanged to allow manual re-check
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)               //Override Execute from ICommand
        {
            _execute(parameter);
        }

    }

    ///<summary>
    /// Implementes ICommand, facilitates the creation of 
    /// commands that are based on delegate methods.
    ///</summary>
    public class DelegateCommand : ICommand
    {
        #region Declarations

        private readonly Action _command;
        private readonly Func<bool> _canExecute;

        #endregion

        #region Events

        /// <summary>
        /// This hooks WPF's CommandManager requery, the same as RelayCommand.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        #endregion

        ///<summary>
        /// Initializes a new instance of the DelegateCommand class.
        ///</summary>
        ///<param name="command">Command to execute</param>
        ///<param name="canExecute">CanExecute flag delegate</param>
        public DelegateCommand(Action command, Func<bool> canExecute = null)
        {
            if (command == null) { throw new ArgumentNullException(); }
            _canExecute = canExecute;
            _command = command;
        }

        ///<summary>
        /// Defines the method that performs the command
        /// when the command is invoked.
        ///</summary>
        ///<param name="parameter">This parameter is not used by the command handler.</param>
        public void Execute(object parameter)
        {
            _command();
        }

        ///<summary>
        /// Defines the method that determines if the
        /// command is valid for execution.
        ///</summary>
        ///<param name="parameter"></param>
        public bool CanExecute(object parameter)
        {
            // Without a canExecute delegate the command is always enabled.
            return _canExecute == null || _canExecute();
        }
    }

}
