using System;

namespace Assets.Scripts.Database.SQLite.Attributes
{
    /// <summary>
    /// Marks a key that the database numbers itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : Attribute
    {
    }
}
