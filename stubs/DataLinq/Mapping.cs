// Stands in for LINQ to SQL's attribute mapping (System.Data.Linq.Mapping): the attributes the
// plugin's entities carry and the mapping source its contexts pass; DataContext reads the attributes.
namespace System.Data.Linq.Mapping;

[AttributeUsage(AttributeTargets.Class)]
public sealed class TableAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Property)]
public sealed class ColumnAttribute : Attribute
{
    public string Name { get; set; }
    public string Storage { get; set; }
    public string DbType { get; set; }
    public bool IsPrimaryKey { get; set; }
    public bool IsDbGenerated { get; set; }
    public bool CanBeNull { get; set; }
    public AutoSync AutoSync { get; set; }
}

[AttributeUsage(AttributeTargets.Property)]
public sealed class AssociationAttribute : Attribute
{
    public string Name { get; set; }
    public string Storage { get; set; }
    public string ThisKey { get; set; }
    public string OtherKey { get; set; }
    public bool IsForeignKey { get; set; }
    public string DeleteRule { get; set; }
    public bool DeleteOnNull { get; set; }
}

public enum AutoSync
{
    OnInsert
}

public abstract class MappingSource
{
}

public sealed class AttributeMappingSource : MappingSource
{
}
