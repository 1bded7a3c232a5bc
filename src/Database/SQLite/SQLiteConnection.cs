using System.Collections.Generic;
using Assets.Scripts.Database.SQLite.Enums;

namespace Assets.Scripts.Database.SQLite
{
    /// <summary>
    /// A sqlite-net-pcl connection with the members that the data services call in the forms they
    /// call them.
    /// </summary>
    public class SQLiteConnection : global::SQLite.SQLiteConnection
    {
        public SQLiteConnection(string databasePath, SQLiteOpenFlags openFlags, bool storeDateTimeAsTicks)
            : base(databasePath, (global::SQLite.SQLiteOpenFlags) openFlags, storeDateTimeAsTicks)
        {
        }

        public bool TableExists<T>()
        {
            return GetTableInfo(GetMapping<T>().TableName).Count > 0;
        }

        public void CreateTable<T>(CreateFlags createFlags)
        {
            base.CreateTable<T>((global::SQLite.CreateFlags) createFlags);
        }

        /// <summary>
        /// Every row of T's table.
        /// </summary>
        public List<T> Get<T>() where T : new()
        {
            return Table<T>().ToList();
        }
    }
}
