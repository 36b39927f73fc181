using System.Windows.Input;

namespace VMM
{
    /// <summary>Runs a view model's command found by its property name.</summary>
    public static class StringToCommand
    {
        public static bool Execute(object target, string strCommandName, object parameter = null)
        {
            if (target == null) return false;
            var prop = target.GetType().GetProperty(strCommandName);
            ICommand command = prop != null ? prop.GetValue(target, null) as ICommand : null;
            if (command == null || !command.CanExecute(parameter)) return false;
            command.Execute(parameter);
            return true;
        }
    }
}
