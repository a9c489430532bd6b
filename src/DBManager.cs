using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Microsoft.Data.Sqlite;

/// <summary>
/// The local SQLite database in the persistent data folder: the users (one of them active, with
/// its language) and the downloaded workbooks with their versions.
/// </summary>
public class DBManager {

	private const string kDatabaseName = "database.db";

	/// <summary>
	/// Creates the tables if they are missing and, when there is no user yet, the active user with
	/// the device language. A database that is already there is kept as it is.
	/// </summary>
	public IEnumerator CreateDatabase() {
		using (SqliteConnection connection = openConnection()) {
			SqliteCommand count = connection.CreateCommand();
			count.CommandText = "SELECT COUNT(*) FROM usuarios";
			if (Convert.ToInt64(count.ExecuteScalar()) == 0) {
				SqliteCommand insert = connection.CreateCommand();
				insert.CommandText = "INSERT INTO usuarios (identifier, languaje, active) VALUES (@identifier, @languaje, @active)";
				insert.Parameters.AddWithValue("@identifier", Guid.NewGuid().ToString());
				insert.Parameters.AddWithValue("@languaje", UtilitiesViewers.GetDeviceLanguaje());
				insert.Parameters.AddWithValue("@active", 1);
				insert.ExecuteNonQuery();
			}
		}
		yield break;
	}

	/// <summary>
	/// The active user's language; the device language when there is no active user.
	/// </summary>
	public string getLanguaje() {
		using (SqliteConnection connection = openConnection()) {
			SqliteCommand select = connection.CreateCommand();
			select.CommandText = "SELECT languaje FROM usuarios WHERE active = @active LIMIT 1";
			select.Parameters.AddWithValue("@active", 1);
			object languaje = select.ExecuteScalar();
			if (languaje == null || languaje is DBNull) {
				return UtilitiesViewers.GetDeviceLanguaje();
			}
			return (string)languaje;
		}
	}

	/// <summary>
	/// The active user, or null when there is none.
	/// </summary>
	public User GetActiveUserFromBD() {
		using (SqliteConnection connection = openConnection()) {
			SqliteCommand select = connection.CreateCommand();
			select.CommandText = "SELECT identifier FROM usuarios WHERE active = @active LIMIT 1";
			select.Parameters.AddWithValue("@active", 1);
			object identifier = select.ExecuteScalar();
			if (identifier == null || identifier is DBNull) {
				return null;
			}
			User user = new User();
			user.identifier = (string)identifier;
			return user;
		}
	}

	/// <summary>
	/// Records a downloaded workbook with its version; a workbook already recorded gets the new
	/// version.
	/// </summary>
	public void cuadernoDescargado(string cuaderno, int version) {
		using (SqliteConnection connection = openConnection()) {
			SqliteCommand upsert = connection.CreateCommand();
			upsert.CommandText = "INSERT INTO cuadernos (cuaderno, version) VALUES (@cuaderno, @version) ON CONFLICT(cuaderno) DO UPDATE SET version = excluded.version";
			upsert.Parameters.AddWithValue("@cuaderno", cuaderno);
			upsert.Parameters.AddWithValue("@version", version);
			upsert.ExecuteNonQuery();
		}
	}

	/// <summary>
	/// Opens the database file (created if missing) and makes sure its tables exist. Pooling is
	/// off, so the file is released when the connection is disposed.
	/// </summary>
	private SqliteConnection openConnection() {
		Directory.CreateDirectory(Application.persistentDataPath);
		SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
		builder.DataSource = Path.Combine(Application.persistentDataPath, kDatabaseName);
		builder.Pooling = false;
		SqliteConnection connection = new SqliteConnection(builder.ToString());
		connection.Open();
		SqliteCommand create = connection.CreateCommand();
		create.CommandText = "CREATE TABLE IF NOT EXISTS usuarios (identifier TEXT PRIMARY KEY, languaje TEXT NOT NULL, active INTEGER NOT NULL);"
			+ "CREATE TABLE IF NOT EXISTS cuadernos (cuaderno TEXT PRIMARY KEY, version INTEGER NOT NULL);";
		create.ExecuteNonQuery();
		return connection;
	}
}
