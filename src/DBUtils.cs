using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// The local user-data database: one SQLite file, &lt;persistentDataPath&gt;/game.db, with one table
/// user_data(name, key, value). name is a handler's table name, key a top-level key of its user
/// data and value that entry as JSON. Every value goes in as a parameter.
/// </summary>
public static class DBUtils
{
    public const string FileName = "game.db";

    public static string DBPath
    {
        get { return Path.Combine(Application.persistentDataPath, FileName); }
    }

    private static SqliteConnection Open()
    {
        string path = DBPath;
        Directory.CreateDirectory(Path.GetDirectoryName(path));

        // Not pooled: a pooled connection would keep writing to a file that was deleted under it
        // (a test wiping its data folder).
        SqliteConnection connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
        connection.Open();
        using (SqliteCommand command = connection.CreateCommand())
        {
            command.CommandText =
                "CREATE TABLE IF NOT EXISTS user_data (" +
                "name TEXT NOT NULL, key TEXT NOT NULL, value TEXT NOT NULL, PRIMARY KEY (name, key))";
            command.ExecuteNonQuery();
        }
        return connection;
    }

    /// <summary>
    /// Every saved entry of the table; empty when nothing was saved under that name.
    /// </summary>
    public static Dictionary<string, object> Load(string tableName)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        using (SqliteConnection connection = Open())
        using (SqliteCommand command = connection.CreateCommand())
        {
            command.CommandText = "SELECT key, value FROM user_data WHERE name = $name";
            command.Parameters.AddWithValue("$name", tableName);
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    data[reader.GetString(0)] = JsonUtils.Parse(reader.GetString(1));
                }
            }
        }
        return data;
    }

    /// <summary>
    /// Replaces what the table holds with the given entries, in one transaction.
    /// </summary>
    public static void Save(string tableName, Dictionary<string, object> data)
    {
        using (SqliteConnection connection = Open())
        using (SqliteTransaction transaction = connection.BeginTransaction())
        {
            using (SqliteCommand delete = connection.CreateCommand())
            {
                delete.Transaction = transaction;
                delete.CommandText = "DELETE FROM user_data WHERE name = $name";
                delete.Parameters.AddWithValue("$name", tableName);
                delete.ExecuteNonQuery();
            }

            using (SqliteCommand insert = connection.CreateCommand())
            {
                insert.Transaction = transaction;
                insert.CommandText = "INSERT INTO user_data (name, key, value) VALUES ($name, $key, $value)";
                SqliteParameter name = insert.Parameters.Add("$name", SqliteType.Text);
                SqliteParameter key = insert.Parameters.Add("$key", SqliteType.Text);
                SqliteParameter value = insert.Parameters.Add("$value", SqliteType.Text);
                foreach (KeyValuePair<string, object> pair in data)
                {
                    name.Value = tableName;
                    key.Value = pair.Key;
                    value.Value = JsonUtils.ToJson(pair.Value);
                    insert.ExecuteNonQuery();
                }
            }

            transaction.Commit();
        }
    }

    /// <summary>
    /// Deletes the table, and with withPrefixed also every "&lt;prefix&gt;_&lt;tableName&gt;" table.
    /// </summary>
    public static void Delete(string tableName, bool withPrefixed)
    {
        using (SqliteConnection connection = Open())
        using (SqliteCommand command = connection.CreateCommand())
        {
            command.CommandText = withPrefixed
                ? "DELETE FROM user_data WHERE name = $name OR name LIKE $pattern ESCAPE '\\'"
                : "DELETE FROM user_data WHERE name = $name";
            command.Parameters.AddWithValue("$name", tableName);
            if (withPrefixed)
            {
                command.Parameters.AddWithValue("$pattern", "%\\_" + tableName);
            }
            command.ExecuteNonQuery();
        }
    }
}
