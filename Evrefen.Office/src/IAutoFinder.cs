/*
 * Internal contract that names an Office product, a version and a type, with a method that loads
 * an IOfficeComponent for a given product.
 */
using System;
using System.Web;

using Microsoft.Win32;
using Common = Evrefen.Common;
using Evrefen.Office;

namespace Evrefen.Office
{
    internal interface IAutoFinder
    {
        OfficeProducts ObjectOfficeProduct { get; }
        Version Version { get; }
        Type ObjectType { get; }

        IOfficeComponent LoadObject(OfficeProducts product);
    }
}
