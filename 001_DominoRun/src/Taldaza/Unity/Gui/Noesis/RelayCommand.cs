/*
 * Commands that hand Execute and CanExecute to the delegates given at construction. Without a
 * CanExecute delegate the command can always run.
 */
using System;
using System.Windows.Input;

namespace Taldaza.Unity.Gui.Noesis
{
    /// <summary>
    /// This is the non-generic form with an object parameter, so Cast passes every argument through
    /// unchanged.
    /// </summary>
    public class RelayCommand : RelayCommand<object>
    {
        public RelayCommand(Action<object> execute) : base(execute)
        {
        }

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute) : base(execute, canExecute)
        {
        }
    }

    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public event EventHandler CanExecuteChanged;

        public RelayCommand(Action<T> execute) : this(execute, null)
        {
        }

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            // A missing predicate means the command can always run. Otherwise the predicate
            // receives the cast parameter.
            return _canExecute == null || _canExecute(Cast(parameter));
        }

        public void Execute(object parameter)
        {
            // Execute does not check CanExecute itself. Callers such as ExecuteIfPossible do that
            // check first.
            _execute(Cast(parameter));
        }

        private static T Cast(object parameter)
        {
            // A parameter of another type, or null, becomes default(T). For RelayCommand<int>, the
            // string "5" reaches the delegate as 0.
            return parameter is T ? (T) parameter : default(T);
        }
    }
}
