using System;
using System.Data.SQLite;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Garrivo.Tests
{
    /// <summary>
    /// A fresh database made from the program's Schema.sql, in a folder of its own that the
    /// connection string's |DataDirectory| then points at.
    /// </summary>
    public static class TestDatabase
    {
        public static void Create()
        {
            var folder = Path.Combine(Path.GetTempPath(), "garrivo-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema.sql"));
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, "Garrivo.db")))
            using (var command = new SQLiteCommand(schema, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
        }
    }
}
