/*
 * Lazily opens a single read-only SQLite connection to the game database shipped in
 * StreamingAssets, through the Service property, and closes it with Disconnect.
 */
using System;
using System.IO;
using UnityEngine;
using Assets.Scripts.Database.SQLite;
using Assets.Scripts.Database.SQLite.Enums;

namespace Assets.Scripts.Database
{
    public class StaticDataService
    {
        static StaticDataService _service;
        public static StaticDataService Service
        {
            get
            {
                if (_service == null)
                {
                    _service = new StaticDataService();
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

        StaticDataService()
        {
            var filePath = $"{Application.dataPath}/StreamingAssets/StaticDb.db";
            if (!File.Exists(filePath))
            {
                Debug.LogError("Game database not found!");
                // A missing database is fatal: the exception leaves the constructor and so reaches
                // whoever first reads Service.
                throw new Exception("Game database not found!");
            }

            // The flags open the shipped database for reading only, and without Create.
            _connection = new SQLiteConnection(filePath, SQLiteOpenFlags.ReadOnly, false);
        }

        public void Disconnect()
        {
            _connection.Close();
            _connection.Dispose();
            _connection = null;
        }
    }
}
