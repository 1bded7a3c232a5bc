/*
 * Lazily creates one shared read-write SQLite connection to the player's database. On first run
 * that database is copied from a template in StreamingAssets into the persistent data path.
 * Building the service opens the connection and then brings each known table in line with its row
 * class, keeping stored rows. Save commits, and Disconnect closes and clears the connection.
 */
using Assets.Scripts.Database.SQLite;
using Assets.Scripts.Database.SQLite.Enums;
using System;
using System.IO;
using UnityEngine;

namespace Assets.Scripts.Database
{
    public class DynamicDataService
    {
        static DynamicDataService _service;
        public static DynamicDataService Service
        {
            get
            {
                if(_service == null)
                {
                    _service = new DynamicDataService();
                    // If construction leaves no connection, the instance is discarded so the next
                    // read of Service tries again.
                    if (_service.Connection == null)
                        _service = null;
                }
                return _service;
            }
        }

        SQLiteConnection _connection;
        public SQLiteConnection Connection
        {
            get { return _connection; }
        }

        DynamicDataService()
        {
            var filePath = $"{Application.persistentDataPath}/DynamicDb.db";
            // The template is copied only when no player copy exists, so saved data carries over
            // to later launches.
            if(!File.Exists(filePath))
            {
                Debug.Log("Creating new player database file.");
                File.Copy(Application.dataPath + "/StreamingAssets/DynamicDb.db", filePath);
            }

            _connection = new SQLiteConnection(filePath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false);

            CreateOrUpdateDatabase();
        }

        public void Save()
        {
            _connection.Commit();
        }

        public void Disconnect()
        {
            _connection.Close();
            _connection.Dispose();
            _connection = null;
        }

        #region Creation / Updating

        void CreateOrUpdateDatabase()
        {
            // Both tables share one try block, so an exception from the first skips the second.
            // The exception is logged and not rethrown.
            try
            {
                // set up tables if they don't exist
                CreateOrUpdateTable<DynamicData.BooleanValues>();
                CreateOrUpdateTable<DynamicData.NumericValues>();
            }
            catch(Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        void CreateOrUpdateTable<T>() where T : new()
        {
            // if the table doesn't exist then create it, return
            if(!_connection.TableExists<T>())
            {
                _connection.CreateTable<T>(CreateFlags.AllImplicit);
                return;
            }

            // table does exist, update it
            var table = _connection.Get<T>();
            _connection.DropTable<T>();

            if(_connection.TableExists<T>())
            {
                Debug.LogFormat("{0} Table was not deleted properly.", typeof(T).Name);
            }
            
            _connection.CreateTable<T>(CreateFlags.AllImplicit);
            _connection.InsertAll(table);
        }

        #endregion
    }
}
