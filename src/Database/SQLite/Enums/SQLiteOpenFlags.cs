using System;

namespace Assets.Scripts.Database.SQLite.Enums
{
    /// <summary>
    /// How a connection opens its file; the values are sqlite-net-pcl's, so they hand on to it.
    /// </summary>
    [Flags]
    public enum SQLiteOpenFlags
    {
        ReadOnly = (int) global::SQLite.SQLiteOpenFlags.ReadOnly,
        ReadWrite = (int) global::SQLite.SQLiteOpenFlags.ReadWrite,
        Create = (int) global::SQLite.SQLiteOpenFlags.Create
    }
}
