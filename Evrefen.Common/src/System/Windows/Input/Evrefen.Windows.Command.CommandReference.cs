namespace System.Windows.Input
{
    /// <summary>
    /// This Class allows the Bindings of Commands on UI-Actions in XAML.
    /// </summary>
    public class CommandReference : Freezable, ICommand
    {
        /// <summary>
        /// The Command that should be executed
        /// </summary>
        public ICommand Command
        {
            // Backed by a dependency property, so XAML can bind the target command.
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary/>
        public bool CanExecute(object parameter)
        {
            // Returns false while no command is set.
            return Command != null && Command.CanExecute(parameter);
        }

        /// <summary/>
        public void Execute(object parameter)
        {
            // There is no null check here, so with no command set this throws. Callers are
            // expected to test CanExecute first.
            Command.Execute(parameter);
        }

        /// <summary>
        /// Registered Method for changing the CanExecute Process of the Button.
        /// Chagning Datatype may cause Compiler Error Expression Trees may not contain dynamic operations
        /// </summary>
        private static void OnCommandChanged(DependencyObject objDependencyObject, DependencyPropertyChangedEventArgs objDependencyPropertyChangedEventArgs)
        {
            var objRef = objDependencyObject as CommandReference;

            var objOldCommand = objDependencyPropertyChangedEventArgs.OldValue as ICommand;
            var objNewCommand = objDependencyPropertyChangedEventArgs.NewValue as ICommand;

            // Removes this reference's forwarding handler from the old command and adds it
            // to the new one. Handlers attached to this reference at any time are notified.
            if (objOldCommand != null && objRef != null)
                objOldCommand.CanExecuteChanged -= objRef.OnTargetCanExecuteChanged;

            if (objNewCommand != null && objRef != null)
                objNewCommand.CanExecuteChanged += objRef.OnTargetCanExecuteChanged;
        }

        private void OnTargetCanExecuteChanged(object sender, EventArgs e)
        {
            var handler = CanExecuteChanged;
            if (handler != null)
                handler(sender, e);
        }

        /// <summary>Eventhandler doing the CanExecute-Check</summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// The definition of the target Command
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(CommandReference), new PropertyMetadata(OnCommandChanged));

        /// <summary/>
        protected override Freezable CreateInstanceCore()
        { return new CommandReference(); }
    }
}
