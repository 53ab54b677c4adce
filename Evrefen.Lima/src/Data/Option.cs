/*
 * Stores one named option as a mutable name–value string pair.
 */
using System;

namespace Evrefen.Lima.Data
{
    class Option
    {
        internal String Name { set; get; }
        internal String Value { set; get; }
    }
}
