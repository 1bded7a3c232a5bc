/*
 * Row type that pairs a table name with a stored version number; its own current table version is
 * 1.
 */
using Assets.Scripts.Database.StaticData.ParentObjects;
using Assets.Scripts.Database.SQLite.Attributes;

namespace Assets.Scripts.Database.StaticData
{
    public class TableVersions : StaticDataObject
    {
        public string TableName { get; set; }
        public int TableVersion { get; set; }

        public override int CurrentTableVersion => 1;
    }
}
