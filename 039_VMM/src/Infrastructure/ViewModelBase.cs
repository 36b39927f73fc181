using System;
using System.ComponentModel;
using System.Windows.Input;

namespace VMM.Common
{
    /// <summary>Base of the view models and tree items: raises PropertyChanged by name.</summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName) { RaisePropertyChanged(propertyName); }
    }

    /// <summary>Base of the models bound to views.</summary>
    public class ModelBase : ViewModelBase, IDisposable
    {
        /// <summary>Releases what the model holds; runs once.</summary>
        public void Dispose()
        {
            if (m_bDisposed) return;
            m_bDisposed = true;
            OnDispose();
        }
        private bool m_bDisposed;

        protected virtual void OnDispose() { }
    }

    /// <summary>A command that runs a delegate; CanExecute asks the optional predicate.</summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> m_Execute;
        private readonly Predicate<object> m_CanExecute;

        public DelegateCommand(Action<object> execute) : this(execute, null) { }
        public DelegateCommand(Action<object> execute, Predicate<object> canExecute) { m_Execute = execute; m_CanExecute = canExecute; }
        public DelegateCommand(Action execute) : this(o => execute(), null) { }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
        public bool CanExecute(object parameter) { return m_CanExecute == null || m_CanExecute(parameter); }
        public void Execute(object parameter) { m_Execute(parameter); }
    }
}
