namespace System.Windows.Input
{
    /// <summary>
    /// Simple Relaying Command for attaching on UI-Events via Binding in XAML
    ///
    /// <example>
    /// <para>C#</para>
    /// <c>public RelayCommand ExecuteSomething {get;set;}</c>
    /// <c>public Constructor()</c>
    /// <c>{ ExecuteSomething = new RelayCommand(() => Method()); }</c>
    /// <c>private void Method() {/* some action */}</c>
    /// <para>XAML</para>
    /// <c>Command="{Binding Path=ExecuteSomething}"</c>
    /// </example>
    /// </summary>
    [Serializable]
    public class RelayCommand<T> : ICommand
    {
        /// <summary/>
        public RelayCommand(Action<T> delExecute) : this(delExecute, null)
        {
        }
        /// <summary/>
        public RelayCommand(Action<T> delExecute, Predicate<object> delCanExecute)
        {
            // A null action is rejected. A null predicate is allowed.
            if (delExecute == null)
                throw new ArgumentNullException("delExecute");

            _delExecute = delExecute;
            // A null predicate means the command is always executable.
            _delCanExecute = delCanExecute;
        }

        /// <summary>
        /// Is the Command executable
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object objParameter)
        {
            // The raw object parameter goes to the predicate uncast.
            return _delCanExecute == null || _delCanExecute(objParameter);
        }

        /// <summary>
        /// Eventhandler doing the CanExecute-Check
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Hooks RequerySuggested only when a predicate exists, since without one the answer
            // never changes. WPF holds these handlers weakly, so subscribers must keep their own
            // reference.
            add { if (_delCanExecute != null) CommandManager.RequerySuggested += value; }
            remove { if (_delCanExecute != null) CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Execution of the Command
        /// </summary>
        public void Execute(T objParameter)
        {
            // The ICommand overload below casts its object to T. A parameter of the wrong type
            // throws InvalidCastException, and null with a value-type T throws
            // NullReferenceException.
            _delExecute(objParameter);
        }

        /// <summary>
        /// Execution of the Command
        /// </summary>
        public void Execute(object objParameter)
        { _delExecute((T)objParameter); }

        private readonly Action<T> _delExecute;
        private readonly Predicate<object> _delCanExecute;
    }

    /// <summary>
    /// Simple Relaying Command for attaching on UI-Events via Binding in XAML
    ///
    /// <example>
    /// <para>C#</para>
    /// <c>public RelayCommand ExecuteSomething {get;set;}</c>
    /// <c>public Constructor()</c>
    /// <c>{ ExecuteSomething = new RelayCommand(() => Method()); }</c>
    /// <c>private void Method() {/* some action */}</c>
    /// <para>XAML</para>
    /// <c>Command="{Binding Path=ExecuteSomething}"</c>
    /// </example>
    /// </summary>
    public class RelayCommand : ICommand
    {
        /// <summary/>
        public RelayCommand(Action delExecute)
            : this(delExecute, null)
        {
        }
        /// <summary/>
        public RelayCommand(Action delExecute, Func<bool> delCanExecute)
        {
            // A null action is rejected. A null predicate means the command is always executable.
            if (delExecute == null)
                throw new ArgumentNullException("delExecute");

            _delExecute = delExecute;
            _delCanExecute = delCanExecute;
        }

        /// <summary>
        /// Is the Command executable
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object objParameter)
        {
            // The parameter is ignored. Only the parameterless predicate decides.
            return _delCanExecute == null || _delCanExecute();
        }

        /// <summary>
        /// Eventhandler doing the CanExecute-Check
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Subscribes only when a predicate exists. WPF keeps these handlers weakly.
            add { if (_delCanExecute != null) CommandManager.RequerySuggested += value; }
            remove { if (_delCanExecute != null) CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Execution of the Command
        /// </summary>
        public void Execute(object objParameter)
        {
            // The command parameter is never passed to the action.
            _delExecute();
        }

        private readonly Action _delExecute;
        private readonly Func<bool> _delCanExecute;
    }
}
