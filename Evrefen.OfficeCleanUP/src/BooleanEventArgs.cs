/*
 * Event data carrying one true/false value, set once at construction and only readable afterwards.
 */
using System;

namespace Evrefen.OfficeCleanUP
{
    public class BooleanEventArgs : EventArgs
    {
        private readonly bool _value;
        /// <summary>
        /// Has no setter, so handlers cannot change the value.
        /// </summary>
        public bool Value
        {
            get { return _value; }
        }

        public BooleanEventArgs(bool value)
        {
            this._value = value;
        }
    }
}
