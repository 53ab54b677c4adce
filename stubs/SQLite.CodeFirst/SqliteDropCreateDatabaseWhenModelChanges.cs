// Stand-in for SQLite.CodeFirst's SqliteDropCreateDatabaseWhenModelChanges (not served): makes the tables and indexes
// of the code-first model in the SQLite database, and drops and makes them again when the model's hash differs from
// the one kept in the history table.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure.Annotations;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace SQLite.CodeFirst
{
    public class SqliteDropCreateDatabaseWhenModelChanges<TContext> : IDatabaseInitializer<TContext>
        where TContext : DbContext
    {
        private const string IndexAnnotationName = "http://schemas.microsoft.com/ado/2013/11/edm/customannotation:" + IndexAnnotation.AnnotationName;
        private readonly DbModelBuilder _modelBuilder;
        private readonly Type _historyEntityType;

        public SqliteDropCreateDatabaseWhenModelChanges(DbModelBuilder modelBuilder, Type historyEntityType)
        {
            _modelBuilder = modelBuilder;
            _historyEntityType = historyEntityType;
        }

        public void InitializeDatabase(TContext context)
        {
            var model = _modelBuilder.Build(context.Database.Connection);
            var statements = CreateStatements(model.StoreModel).ToList();
            var hash = Hash(string.Join(";", statements));
            var historyTable = _historyEntityType.GetCustomAttribute<TableAttribute>()?.Name ?? _historyEntityType.Name;

            string storedHash = null;
            try
            {
                storedHash = context.Database.SqlQuery<string>($"SELECT Hash FROM \"{historyTable}\" ORDER BY Id DESC LIMIT 1").FirstOrDefault();
            }
            catch (Exception)
            {
                // no history table yet
            }

            if (storedHash == hash)
                return;

            var tables = context.Database.SqlQuery<string>("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%'").ToList();
            foreach (var table in tables)
                context.Database.ExecuteSqlCommand($"DROP TABLE IF EXISTS \"{table}\"");
            foreach (var statement in statements)
                context.Database.ExecuteSqlCommand(statement);
            context.Database.ExecuteSqlCommand($"INSERT INTO \"{historyTable}\" (Hash, Context, CreateDate) VALUES (@p0, @p1, @p2)",
                hash, typeof(TContext).FullName, DateTime.UtcNow);

            Seed(context);
            context.SaveChanges();
        }

        protected virtual void Seed(TContext context)
        {
        }

        /// <summary>
        /// No foreign key clauses are made in this stub, while SQLite.CodeFirst adds them for the
        /// model's associations.
        /// </summary>
        private static IEnumerable<string> CreateStatements(EdmModel storeModel)
        {
            var indexes = new List<string>();
            foreach (var set in storeModel.Container.EntitySets)
            {
                var table = set.Table ?? set.Name;
                var keys = set.ElementType.KeyProperties.Select(k => k.Name).ToList();
                var singleIdentity = keys.Count == 1 && set.ElementType.KeyProperties[0].IsStoreGeneratedIdentity;
                var columns = new List<string>();
                foreach (var property in set.ElementType.Properties)
                {
                    var column = $"\"{property.Name}\" {property.TypeName}";
                    if (singleIdentity && keys[0] == property.Name)
                        column = $"\"{property.Name}\" INTEGER PRIMARY KEY AUTOINCREMENT";
                    else if (!property.Nullable)
                        column += " NOT NULL";
                    columns.Add(column);

                    var annotation = property.MetadataProperties.FirstOrDefault(m => m.Name == IndexAnnotationName)?.Value as IndexAnnotation;
                    foreach (var index in annotation?.Indexes ?? Enumerable.Empty<IndexAttribute>())
                        indexes.Add($"CREATE {(index.IsUnique ? "UNIQUE " : string.Empty)}INDEX IF NOT EXISTS \"{index.Name ?? "IX_" + table + "_" + property.Name}\" ON \"{table}\" (\"{property.Name}\")");
                }

                if (!singleIdentity && keys.Count > 0)
                    columns.Add($"PRIMARY KEY ({string.Join(", ", keys.Select(k => "\"" + k + "\""))})");
                yield return $"CREATE TABLE \"{table}\" ({string.Join(", ", columns)})";
            }

            foreach (var index in indexes)
                yield return index;
        }

        private static string Hash(string text)
        {
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text)));
        }
    }
}
