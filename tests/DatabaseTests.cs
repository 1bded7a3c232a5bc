/*
 * Checks the two database services against files in the build output. The player database is
 * copied from StreamingAssets into the persistent folder and given one row in each table before
 * the service is first read. It is then read back, written to, saved and disconnected. The game
 * database is moved away to see the service fail, then put back and found empty and refusing
 * writes.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Database;
using Assets.Scripts.Database.DynamicData;
using Assets.Scripts.Database.StaticData;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The two databases; each service is built once a process, so its files are laid out first.
    /// </summary>
    public class DatabaseTests
    {
        [Fact]
        public void PlayerDatabaseOpensReadWriteAndKeepsItsRowsWhenTablesAreRecreated()
        {
            var file = Path.Combine(Application.persistentDataPath, "DynamicDb.db");
            // Overwriting copies the shipped file each run, so rows from an earlier run never pile
            // up.
            File.Copy(Path.Combine(Application.dataPath, "StreamingAssets", "DynamicDb.db"), file, true);
            // The setup connection is disposed before the service is first used.
            using (var setup = new SQLite.SQLiteConnection(file))
            {
                setup.Insert(new BooleanValues { Id = 1, Name = "Sound", Value = true });
                setup.Insert(new NumericValues { Id = 1, Name = "Volume", Value = 0.5f });
            }

            var service = DynamicDataService.Service;
            Assert.Equal(("Sound", true), service.Connection.Get<BooleanValues>().Select(v => (v.Name, v.Value)).Single());
            Assert.Equal(("Volume", 0.5f), service.Connection.Get<NumericValues>().Select(v => (v.Name, v.Value)).Single());
            service.Connection.Insert(new NumericValues { Id = 2, Name = "Zoom", Value = 2f });
            service.Save();
            service.Disconnect();
            Assert.Null(service.Connection);
        }

        [Fact]
        public void GameDatabaseIsReadOnlyAndItsAbsenceThrows()
        {
            var file = Path.Combine(Application.dataPath, "StreamingAssets", "StaticDb.db");
            File.Move(file, file + ".away");
            try
            {
                Assert.Equal("Game database not found!", Assert.Throws<Exception>(() => StaticDataService.Service).Message);
            }
            finally
            {
                // The finally puts the file back even when the assertion fails, so later reads of
                // the service find it.
                File.Move(file + ".away", file);
            }

            var service = StaticDataService.Service;
            Assert.Empty(service.Connection.Table<TableVersions>().ToList());
            Assert.Throws<SQLite.SQLiteException>(() => service.Connection.Insert(new TableVersions { TableName = "TableVersions", TableVersion = 1 }));
            service.Disconnect();
        }
    }
}
