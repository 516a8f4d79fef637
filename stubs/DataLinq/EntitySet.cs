// Stands in for LINQ to SQL's association ends (System.Data.Linq): EntitySet<T> for the many side,
// EntityRef<T> for the one side, each filled from the association keys when first read, and the
// exception a foreign key set beside a loaded association throws.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Data.Linq;

/// <summary>What DataContext needs of an EntitySet whatever its T.</summary>
internal interface IEntitySet
{
    /// <summary>The set is (re)filled from <paramref name="load"/> when next read.</summary>
    void Defer(Func<IEnumerable> load);

    /// <summary>The members held in memory; none while the set waits to be loaded.</summary>
    IEnumerable Loaded { get; }
}

public sealed class EntitySet<T> : IEnumerable<T>, IEntitySet where T : class
{
    private readonly Action<T> onAdd, onRemove;
    private readonly List<T> items = new List<T>();
    private Func<IEnumerable> load;

    public EntitySet()
    {
    }

    public EntitySet(Action<T> onAdd, Action<T> onRemove)
    {
        this.onAdd = onAdd;
        this.onRemove = onRemove;
    }

    private List<T> Items
    {
        get
        {
            if (load != null)
            {
                var rows = load();
                load = null;
                items.Clear();
                items.AddRange(rows.Cast<T>());
            }
            return items;
        }
    }

    /// <summary>An entity already in the set is left alone, so the attach action may add it again.</summary>
    public void Add(T entity)
    {
        if (Items.Contains(entity))
            return;
        items.Add(entity);
        onAdd?.Invoke(entity);
    }

    public void Remove(T entity)
    {
        if (Items.Remove(entity))
            onRemove?.Invoke(entity);
    }

    public void Assign(IEnumerable<T> entities)
    {
        var assigned = entities.ToList();
        foreach (var entity in Items.ToList())
            Remove(entity);
        foreach (var entity in assigned)
            Add(entity);
    }

    public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    void IEntitySet.Defer(Func<IEnumerable> load) => this.load = load;

    IEnumerable IEntitySet.Loaded => load == null ? items : Enumerable.Empty<T>();
}

public struct EntityRef<T> where T : class
{
    private T entity;
    private Func<object> load;

    /// <summary>DataContext creates the reference of a stored row with the query for its other end.</summary>
    internal EntityRef(Func<object> load)
    {
        entity = null;
        this.load = load;
        HasLoadedOrAssignedValue = false;
    }

    public T Entity
    {
        get
        {
            if (load != null)
                Entity = (T)load();
            return entity;
        }
        set
        {
            entity = value;
            load = null;
            HasLoadedOrAssignedValue = true;
        }
    }

    public bool HasLoadedOrAssignedValue { get; private set; }
}

/// <summary>A foreign key was set while its association already holds a loaded or assigned entity.</summary>
public class ForeignKeyReferenceAlreadyHasValueException : InvalidOperationException
{
}
