/*
 * Base for static data rows, giving each an auto-incremented primary key Id and requiring each
 * subclass to report its current table version.
 */
using Assets.Scripts.Database.SQLite.Attributes;

namespace Assets.Scripts.Database.StaticData.ParentObjects
{
    public abstract class StaticDataObject
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public abstract int CurrentTableVersion { get; }
    }
}
