/*
 * Data contract with exactly Photo's members under a separate type.
 */
using System;
using System.Runtime.Serialization;

namespace Evrefen.Shared.Data
{
    [Serializable, DataContract]
    public class Video : Photo
    {
    }
}
