/*
 * Base row type that gives every derived table a Guid primary key.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Evrefen.iDeviceManager.Data.Sqlite.Tables
{
    public abstract class EntityBaseTable
    {
        [Key]
        public Guid Id { get; set; }
    }
}
