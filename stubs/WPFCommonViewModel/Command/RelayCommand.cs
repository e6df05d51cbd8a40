// Stand-in for the maker's WPFCommonViewModel library: only the members this project calls.
using System;
using System.Windows.Input;

namespace WPFCommonViewModel.Command
{
    /// <summary>
    /// A command that runs a delegate, enabled while the optional canExecute delegate says so.
    /// CanExecuteChanged follows WPF's requery; CommandManager is named only in its accessors,
    /// so the WPF assemblies load only when something subscribes.
    /// </summary>
    public class RelayCommand : RelayCommand<object>
    {
        public RelayCommand(Action execute, Func<bool> canExecute = null)
            : base(_ => execute(), canExecute == null ? (Func<object, bool>)null : _ => canExecute())
        {
        }
    }

    /// <summary>
    /// The command parameter is passed to both delegates; <see cref="RelayCommand"/> ignores it.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> m_execute;
        private readonly Func<T, bool> m_canExecute;

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            m_execute = execute;
            m_canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return m_canExecute == null || m_canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            m_execute((T)parameter);
        }
    }
}
