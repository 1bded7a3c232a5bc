using System;

namespace Assets.Scripts.Database.SQLite.Attributes
{
    /// <summary>
    /// Marks the property that is the table's key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }
}
