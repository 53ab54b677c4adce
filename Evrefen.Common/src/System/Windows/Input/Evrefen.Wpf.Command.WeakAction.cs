/*
 * Wraps callbacks so that holding them does not keep their owner alive. The owner sits in a
 * WeakReference, and a delegate whose Target is that owner is reduced to its MethodInfo and
 * rebuilt against the owner only when invoked. Delegates bound to another object, or with no
 * target, are stored as given and keep their target alive. The generic subclass does the same for
 * Action<object, T> with its own fields, passing null to the base constructor. Unload in each
 * class clears that class's stored callback.
 */
using System.Reflection;

namespace System.Windows.Input
{
    /// <summary>
    /// Plain holder pairing a WeakReferenceAction with an arbitrary sender object.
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
            // The target is held weakly. A delegate bound to the target keeps only its method.
            Target = new WeakReference(objTarget);
            // Only a delegate whose Target is exactly the owner is split off; a delegate bound to
            // another object is kept strongly.
            if (delAction != null && objTarget != null && ReferenceEquals(delAction.Target, objTarget))
                _method = delAction.Method;
            else
                _delAction = delAction;
        }

        /// <summary/>
        public virtual void Execute()
        {
            // Only executes when IsAlive
            object objOwner = Target != null ? Target.Target : null;
            // Once the owner has been collected nothing runs, even a stored delegate that is not
            // bound to the owner.
            if (objOwner == null)
                return;
            // A fresh delegate is created against the live owner on every call.
            if (_method != null)
                ((Action)Delegate.CreateDelegate(typeof(Action), objOwner, _method))();
            else if (_delAction != null)
                _delAction();
        }

        /// <summary>
        /// DON'T Serialize the Action, maybe the Owner is not serializeable
        /// </summary>
        public virtual void Unload()
        {
            // After this, Execute returns early because Target is null.
            Target = null;
            _delAction = null;
            _method = null;
        }

        private Action _delAction;
        private MethodInfo _method;
    }

    [Serializable]
    public class WeakReferenceAction<T> : WeakReferenceAction, IActionParameter<T>
    {
        /// <summary/>
        public Action<object, T> Action
        {
            get
            {
                // A stored delegate is returned whether or not the observer is alive; a rebuilt
                // one is null once the observer is collected.
                if (_method == null)
                    return _action;
                object objObserver = Target != null ? Target.Target : null;
                return objObserver != null
                    ? (Action<object, T>)Delegate.CreateDelegate(typeof(Action<object, T>), objObserver, _method)
                    : null;
            }
            private set
            {
                object objObserver = Target != null ? Target.Target : null;
                // Keeps only the method when the delegate targets the current observer, clearing
                // the other field so exactly one of the two is set.
                if (value != null && objObserver != null && ReferenceEquals(value.Target, objObserver))
                {
                    _method = value.Method;
                    _action = null;
                }
                else
                {
                    _method = null;
                    _action = value;
                }
            }
        }

        private MethodInfo _method;
        private Action<object, T> _action;

        /// <summary/>
        public WeakReferenceAction(object objObserver, Action<object, T> delAction)
            : base(objObserver, null)
        {
            // Runs after the base constructor has set Target, which the setter needs for its
            // comparison.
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
            Action<object, T> delAction = Action;
            // Checks IsAlive again, since a stored delegate can be non-null after the observer is
            // gone.
            if (delAction != null && Target != null && Target.IsAlive)
                delAction(objSender, objParameter);
        }

        /// <summary>
        /// DON'T Serialize the Action, maybe the Owner is not serializeable
        /// </summary>
        public override void Unload()
        {
            // Passing null through the setter clears both fields; Target is left as it is.
            Action = null;
        }
    }
}
