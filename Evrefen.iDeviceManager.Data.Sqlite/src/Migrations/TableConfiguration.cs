/*
 * Describes how PhotoTable is stored: it maps the entity to the table named by TableNames.Photos
 * and declares its named indexes. Configure takes the model builder and passes it on to the photo
 * configuration, which is the only entity set up here.
 */
using System.Data.Entity;
using Evrefen.iDeviceManager.Data.Sqlite.Tables;

namespace Evrefen.iDeviceManager.Data.Sqlite.Migrations
{
    /// <summary>
    ///     Tables configuration. Describes what need to be created and what fields need to be indexed.
    /// </summary>
    internal sealed class TableConfiguration
    {
        public static void Configure(DbModelBuilder modelBuilder)
        {
            // Any further entities would need their own configuration call added here, alongside
            // this one.
            ConfigurePhotoEntity(modelBuilder);
        }

        private static void ConfigurePhotoEntity(DbModelBuilder modelBuilder)
        {
            // Twelve indexes are chained onto the same entity. Only PK_Photos on Id is unique, and
            // the other eleven are nonclustered lookups on single columns. IX_Photos_InAlbums
            // covers the whole comma-joined album string that PhotoTableMapper writes, not each
            // album separately.
            modelBuilder.Entity<PhotoTable>().ToTable(TableNames.Photos)
                .HasIndex("PK_Photos", IndexOptions.Unique, e => e.Property(x => x.Id))
                .HasIndex("IX_Photos_Name", IndexOptions.Nonclustered, e => e.Property(x => x.Name))
                .HasIndex("IX_Photos_CreateDate", IndexOptions.Nonclustered, e => e.Property(x => x.CreateDate))
                .HasIndex("IX_Photos_ModifiedDate", IndexOptions.Nonclustered, e => e.Property(x => x.ModifiedDate))
                .HasIndex("IX_Photos_MobileDevicePath", IndexOptions.Nonclustered, e => e.Property(x => x.MobileDevicePath))
                .HasIndex("IX_Photos_LocalPath", IndexOptions.Nonclustered, e => e.Property(x => x.LocalPath))
                .HasIndex("IX_Photos_IsLocalAvailable", IndexOptions.Nonclustered, e => e.Property(x => x.IsLocalAvailable))
                .HasIndex("IX_Photos_InCloud", IndexOptions.Nonclustered, e => e.Property(x => x.InCloud))
                .HasIndex("IX_Photos_MarkedAsDeleted", IndexOptions.Nonclustered, e => e.Property(x => x.MarkedAsDeleted))
                .HasIndex("IX_Photos_InAlbums", IndexOptions.Nonclustered, e => e.Property(x => x.InAlbums))
                .HasIndex("IX_Photos_CopiedDate", IndexOptions.Nonclustered, e => e.Property(x => x.CopiedDate))
                .HasIndex("IX_Photos_IsLivePhoto", IndexOptions.Nonclustered, e => e.Property(x => x.IsLivePhoto));
        }
    }
}
