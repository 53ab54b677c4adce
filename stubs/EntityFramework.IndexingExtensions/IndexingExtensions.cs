// Stand-in for the EF6 fluent index extension (EntityFramework.IndexingExtensions, not served): HasIndex puts an
// IndexAnnotation (EF 6.1) on the property, so the schema gets the index.
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;

namespace System.Data.Entity
{
    [Flags]
    public enum IndexOptions
    {
        Nonclustered = 0,
        Clustered = 1,
        Unique = 2
    }

    public static class IndexingExtensions
    {
        public static EntityTypeConfiguration<TEntity> HasIndex<TEntity>(this EntityTypeConfiguration<TEntity> entity, string indexName,
            IndexOptions options, Func<EntityTypeConfiguration<TEntity>, PrimitivePropertyConfiguration> property)
            where TEntity : class
        {
            var attribute = new IndexAttribute(indexName)
            {
                IsUnique = (options & IndexOptions.Unique) != 0,
                IsClustered = (options & IndexOptions.Clustered) != 0
            };
            property(entity).HasColumnAnnotation(IndexAnnotation.AnnotationName, new IndexAnnotation(attribute));
            return entity;
        }
    }
}
