// Stands in for LINQ to SQL's DataContext and Table<T> (System.Data.Linq) over a SQL Server Compact
// file: the rows live in a SQLite file (Mono.Data.Sqlite), the connection string's Data Source.
// A table is read whole into an identity map (one object per row per context) and queried as LINQ
// to objects; SubmitChanges writes inserts, changed rows and deletes.
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Linq.Mapping;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Mono.Data.Sqlite;

namespace System.Data.Linq;

/// <summary>
/// Unlike LINQ to SQL's DataContext, this stub is not IDisposable and keeps no connection between
/// calls: Run opens a new SQLite connection for each CreateDatabase, Load and SubmitChanges.
/// </summary>
public class DataContext
{
    private readonly string file;
    private readonly Dictionary<(Type, object), object> identity = new Dictionary<(Type, object), object>();
    // Each stored row's object with its column values as last read or written.
    private readonly Dictionary<object, object[]> tracked = new Dictionary<object, object[]>();
    internal readonly List<object> Inserts = new List<object>(), Deletes = new List<object>();

    /// <summary>
    /// The mapping argument is ignored here: Meta reads the [Column] and [Association] attributes
    /// from each entity type by reflection, whereas LINQ to SQL builds its model from the
    /// MappingSource passed in.
    /// </summary>
    public DataContext(string connection, MappingSource mapping) =>
        file = (string)new DbConnectionStringBuilder { ConnectionString = connection }["Data Source"];

    public DataContext(IDbConnection connection, MappingSource mapping) : this(connection.ConnectionString, mapping)
    {
    }

    /// <summary>
    /// LINQ to SQL hands back the same Table&lt;T&gt; for a type on every call to one context. This
    /// stub builds a new one each time, but all of them share this context's identity map and
    /// change lists.
    /// </summary>
    public Table<T> GetTable<T>() where T : class => new Table<T>(this);

    public bool DatabaseExists() => File.Exists(file);

    /// <summary>One table for each Table&lt;T&gt; property of the context, with the foreign keys.</summary>
    public void CreateDatabase() => Run(c =>
    {
        foreach (var property in GetType().GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(Table<>)))
        {
            var m = Meta.Of(property.PropertyType.GetGenericArguments()[0]);
            var columns = m.Columns.Select(x => $"[{x.Name}] " + (x.DbType.ToUpperInvariant().Contains("IDENTITY") ? "INTEGER PRIMARY KEY AUTOINCREMENT" : x.DbType));
            var keys = m.Associations.Where(a => a.IsForeignKey).Select(a =>
            {
                var other = Meta.Of(a.Other);
                // The delete rule may stand on either end of the association.
                var rule = a.DeleteRule ?? other.Associations.FirstOrDefault(b => b.Name == a.Name)?.DeleteRule;
                return $"FOREIGN KEY ([{m.Column(a.ThisKey).Name}]) REFERENCES [{other.Name}] ([{other.Column(a.OtherKey).Name}])" + (rule == null ? "" : " ON DELETE " + rule);
            });
            Execute(c, $"CREATE TABLE [{m.Name}] ({string.Join(", ", columns.Concat(keys))})");
        }
        return 0;
    });

    public void SubmitChanges()
    {
        foreach (var entity in tracked.Keys.Concat(Inserts).ToList())
            Reach(entity);
        // Parents go in before their children, which then take the parent's key.
        var inserts = Inserts.OrderBy(e => Meta.Of(e.GetType()).Associations.Count(a => a.IsForeignKey)).ToList();
        Run(c =>
        {
            using var transaction = c.BeginTransaction();
            foreach (var entity in inserts)
                Insert(c, entity);
            foreach (var row in tracked.Where(r => !Deletes.Contains(r.Key)))
                Update(c, row.Key, row.Value);
            foreach (var entity in Deletes)
            {
                var m = Meta.Of(entity.GetType());
                Execute(c, $"DELETE FROM [{m.Name}] WHERE [{m.Key.Name}] = @p0", m.Key.Field.GetValue(entity));
            }
            transaction.Commit();
            return 0;
        });
        foreach (var entity in Deletes)
        {
            tracked.Remove(entity);
            identity.Remove(Identity(entity));
        }
        foreach (var entity in inserts)
            identity[Identity(entity)] = entity;
        foreach (var entity in tracked.Keys.Concat(inserts).ToList())
        {
            tracked[entity] = Values(entity);
            Defer(entity, false);
        }
        Inserts.Clear();
        Deletes.Clear();
    }

    /// <summary>Stored rows of the type, where the column holds the value when one is given.</summary>
    internal List<object> Load(Meta m, Meta.ColumnMap where = null, object value = null) => Run(c =>
    {
        var rows = new List<object>();
        var sql = $"SELECT {string.Join(", ", m.Columns.Select(x => $"[{x.Name}]"))} FROM [{m.Name}]";
        using var command = where == null ? Command(c, sql) : Command(c, sql + $" WHERE [{where.Name}] = @p0", value);
        using var reader = command.ExecuteReader();
        while (reader.Read())
        {
            var values = m.Columns.Select((x, i) => FromDb(reader.GetValue(i), x.Field.FieldType)).ToArray();
            var id = (m.Type, values[m.Columns.IndexOf(m.Key)]);
            if (!identity.TryGetValue(id, out var entity))
            {
                entity = Activator.CreateInstance(m.Type);
                for (var i = 0; i < values.Length; i++)
                    m.Columns[i].Field.SetValue(entity, values[i]);
                tracked[entity] = values;
                identity[id] = entity;
                Defer(entity, true);
            }
            rows.Add(entity);
        }
        return rows;
    });

    /// <summary>Association ends are read from the store when first used.</summary>
    private void Defer(object entity, bool references)
    {
        var m = Meta.Of(entity.GetType());
        foreach (var a in m.Associations)
        {
            var other = Meta.Of(a.Other);
            IEnumerable OtherEnd() => Load(other, other.Column(a.OtherKey), m.Column(a.ThisKey).Field.GetValue(entity));
            if (a.Field.GetValue(entity) is IEntitySet set)
                set.Defer(OtherEnd);
            else if (references)
                a.Field.SetValue(entity, Activator.CreateInstance(a.Field.FieldType, BindingFlags.Instance | BindingFlags.NonPublic, null,
                    new object[] { (Func<object>)(() => OtherEnd().Cast<object>().FirstOrDefault()) }, null));
        }
    }

    /// <summary>New members of a loaded EntitySet are inserted with their parent's key.</summary>
    private void Reach(object entity)
    {
        foreach (var a in Meta.Of(entity.GetType()).Associations)
            if (a.Field.GetValue(entity) is IEntitySet set)
                foreach (var child in set.Loaded)
                    if (!tracked.ContainsKey(child) && !Inserts.Contains(child))
                    {
                        Inserts.Add(child);
                        Reach(child);
                    }
    }

    private void Insert(SqliteConnection c, object entity)
    {
        var m = Meta.Of(entity.GetType());
        var columns = m.Columns.Where(x => !x.IsDbGenerated).ToList();
        Execute(c, $"INSERT INTO [{m.Name}] ({string.Join(", ", columns.Select(x => $"[{x.Name}]"))}) VALUES ({string.Join(", ", columns.Select((x, i) => "@p" + i))})",
            columns.Select(x => x.Field.GetValue(entity)).ToArray());
        foreach (var generated in m.Columns.Where(x => x.IsDbGenerated))
        {
            using var command = Command(c, "SELECT last_insert_rowid()");
            generated.Field.SetValue(entity, FromDb(command.ExecuteScalar(), generated.Field.FieldType));
        }
        foreach (var a in m.Associations)
            if (a.Field.GetValue(entity) is IEntitySet set)
                foreach (var child in set.Loaded)
                    Meta.Of(a.Other).Column(a.OtherKey).Field.SetValue(child, m.Column(a.ThisKey).Field.GetValue(entity));
    }

    private static void Update(SqliteConnection c, object entity, object[] stored)
    {
        var m = Meta.Of(entity.GetType());
        var values = Values(entity);
        var changed = Enumerable.Range(0, values.Length).Where(i => !Equals(values[i], stored[i])).ToList();
        if (changed.Count == 0)
            return;
        // LINQ to SQL by default puts the original values of update-checked columns in the WHERE
        // clause and throws ChangeConflictException when no row matches. Here the row is matched
        // by its key alone, and neither this UPDATE nor the DELETE in SubmitChanges looks at how
        // many rows were affected.
        Execute(c, $"UPDATE [{m.Name}] SET {string.Join(", ", changed.Select((i, n) => $"[{m.Columns[i].Name}] = @p{n}"))} WHERE [{m.Key.Name}] = @p{changed.Count}",
            changed.Select(i => values[i]).Concat(new[] { m.Key.Field.GetValue(entity) }).ToArray());
    }

    private static object[] Values(object entity) => Meta.Of(entity.GetType()).Columns.Select(x => x.Field.GetValue(entity)).ToArray();

    private static (Type, object) Identity(object entity) => (entity.GetType(), Meta.Of(entity.GetType()).Key.Field.GetValue(entity));

    private static object FromDb(object value, Type type)
    {
        type = Nullable.GetUnderlyingType(type) ?? type;
        return value switch
        {
            DBNull => null,
            byte[] bytes when type == typeof(Guid) => new Guid(bytes),
            string text when type == typeof(Guid) => new Guid(text),
            string text when type == typeof(DateTime) => DateTime.Parse(text, CultureInfo.InvariantCulture),
            _ => Convert.ChangeType(value, type, CultureInfo.InvariantCulture)
        };
    }

    private T Run<T>(Func<SqliteConnection, T> work)
    {
        using var c = new SqliteConnection(new DbConnectionStringBuilder { ["Data Source"] = file }.ConnectionString);
        c.Open();
        Execute(c, "PRAGMA foreign_keys = ON");
        return work(c);
    }

    private static SqliteCommand Command(SqliteConnection c, string sql, params object[] values)
    {
        var command = new SqliteCommand(sql, c);
        for (var i = 0; i < values.Length; i++)
            command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
        return command;
    }

    private static void Execute(SqliteConnection c, string sql, params object[] values)
    {
        using var command = Command(c, sql, values);
        command.ExecuteNonQuery();
    }
}

public sealed class Table<T> : IQueryable<T> where T : class
{
    private readonly DataContext context;
    private readonly IQueryable<T> rows;

    internal Table(DataContext context)
    {
        this.context = context;
        rows = new EnumerableQuery<T>(Rows());
    }

    /// <summary>Read anew from the store each time a query runs.</summary>
    private IEnumerable<T> Rows()
    {
        foreach (var row in context.Load(Meta.Of(typeof(T))))
            yield return (T)row;
    }

    public Type ElementType => typeof(T);
    public Expression Expression => rows.Expression;
    public IQueryProvider Provider => rows.Provider;
    public IEnumerator<T> GetEnumerator() => rows.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public void InsertOnSubmit(T entity) => context.Inserts.Add(entity);

    /// <summary>
    /// LINQ to SQL throws InvalidOperationException for an entity that was never attached to the
    /// context. This stub queues any object it is given without a check.
    /// </summary>
    public void DeleteOnSubmit(T entity) => context.Deletes.Add(entity);

    public void DeleteAllOnSubmit<TSubEntity>(IEnumerable<TSubEntity> entities) where TSubEntity : T
    {
        foreach (var entity in entities.ToList())
            DeleteOnSubmit(entity);
    }
}

/// <summary>A [Table] class's mapping: the class name, its [Column] and [Association] members.</summary>
internal sealed class Meta
{
    private static readonly ConcurrentDictionary<Type, Meta> all = new ConcurrentDictionary<Type, Meta>();

    internal sealed class ColumnMap
    {
        public string Member, Name, DbType;
        public FieldInfo Field;
        public bool IsDbGenerated;
    }

    internal sealed class AssociationMap
    {
        public string Name, ThisKey, OtherKey, DeleteRule;
        public FieldInfo Field;
        public Type Other;
        public bool IsForeignKey;
    }

    public readonly Type Type;
    public readonly string Name;
    public readonly List<ColumnMap> Columns = new List<ColumnMap>();
    public readonly List<AssociationMap> Associations = new List<AssociationMap>();
    public readonly ColumnMap Key;

    private Meta(Type type)
    {
        Type = type;
        Name = type.Name;
        foreach (var property in type.GetProperties())
        {
            if (property.GetCustomAttribute<ColumnAttribute>() is { } column)
            {
                var map = new ColumnMap
                {
                    Member = property.Name, Name = column.Name ?? property.Name, DbType = column.DbType,
                    Field = Storage(column.Storage), IsDbGenerated = column.IsDbGenerated
                };
                Columns.Add(map);
                if (column.IsPrimaryKey)
                    Key = map;
            }
            if (property.GetCustomAttribute<AssociationAttribute>() is { } association)
            {
                var field = Storage(association.Storage);
                Associations.Add(new AssociationMap
                {
                    Name = association.Name, ThisKey = association.ThisKey, OtherKey = association.OtherKey,
                    DeleteRule = association.DeleteRule, Field = field, Other = field.FieldType.GetGenericArguments()[0],
                    IsForeignKey = association.IsForeignKey
                });
            }
        }
    }

    public static Meta Of(Type type) => all.GetOrAdd(type, t => new Meta(t));

    public ColumnMap Column(string member) => Columns.First(x => x.Member == member);

    private FieldInfo Storage(string name) => Type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
}
