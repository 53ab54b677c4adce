namespace System.Windows.Input
{
    /// <summary>
    /// Pairs a weak action with the sender it belongs to.
    /// </summary>
    [Serializable]
    public class ActionIdentifier
    {
        public WeakReferenceAction Action { get; set; }
        public object Sender { get; set; }
    }

    /// <summary>
    /// Avoiding Back-reference from Action to the Owner (Garbage Collector)
    /// </summary>
    [Serializable]
    public class WeakReferenceAction
    {
        /// <summary/>
        public WeakReference Target { get; private set; }

        /// <summary/>
        public WeakReferenceAction(object objTarget, Action delAction)
        {
            // Only the target is held weakly. The delegate is kept exactly as given.
            Target = new WeakReference(objTarget);
            _delAction = delAction;
        }

        /// <summary/>
        public virtual void Execute()
        {
            // Only executes when IsAlive
            if (_delAction != null && Target != null && Target.IsAlive)
                _delAction();
        }

        /// <summary>
        /// DON'T Serialize the Action, maybe the Owner is not serializeable
        /// </summary>
        public virtual void Unload()
        {
            // After Unload, Execute does nothing, because both the target and the action are
            // cleared.
            Target = null;
            _delAction = null;
        }

        private Action _delAction;
    }

    [Serializable]
    public class WeakReferenceAction<T> : WeakReferenceAction, IActionParameter<T>
    {
        /// <summary/>
        public Action<object, T> Action { get; private set; }

        /// <summary/>
        public WeakReferenceAction(object objObserver, Action<object, T> delAction)
            : base(objObserver, null)
        {
            // The base class gets a null action, so the base Execute path never runs. This typed
            // action is the only one invoked.
            Action = delAction;
        }

        /// <summary/>
        public override void Execute()
        { Execute(null); }

        /// <summary/>
        public void Execute(object objSender)
        { ExecuteWithParameter(objSender, default(T)); }

        /// <summary>
        /// Only executes when Observer is alive
        /// </summary>
        public void ExecuteWithParameter(object objSender, T objParameter)
        {
            // Once the observer has been collected, or after Unload, calls return without running
            // anything.
            if (Action != null && Target != null && Target.IsAlive)
                Action(objSender, objParameter);
        }

        /// <summary>
        /// DON'T Serialize the Action, maybe the Owner is not serializeable
        /// </summary>
        public override void Unload()
        {
            // Only Action is cleared. Target stays set, but Action being null is enough to stop
            // execution.
            Action = null;
        }
    }
}
