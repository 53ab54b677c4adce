/*
 * Mutable data holder pairing two types with a singleton flag; no validation.
 */
using System;

namespace Evrefen.iDeviceManager.IoC
{
    public sealed class TypeRegister
    {
        public Type Source { get; set; }
        public Type Target { get; set; }
        public bool Singleton { get; set; }
    }
}
