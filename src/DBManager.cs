/*
 * Keeps one SQLite connection, to a file in the app's persistent data folder, for the object's
 * lifetime. The constructor creates both tables if they are missing, so every later method can
 * query them. Pupils are read in identifier order. They are saved by running an update first and
 * inserting only when no row changed. A favourite is a row of four numbers. ToggleAsFavoriteLesson
 * runs the same count GetFavoritesLessons uses, then deletes or inserts.
 */
using System.Collections.Generic;
using SQLite;
using UnityEngine;

/// <summary>
/// The app's SQLite database under persistentDataPath: the pupils (ActiveUser) and the favourite lessons.
/// </summary>
public class DBManager
{
	public const string kDatabaseName = "garbenor.db";

	private SQLiteConnection connection;

	public DBManager()
	{
		System.IO.Directory.CreateDirectory(Application.persistentDataPath);
		connection = new SQLiteConnection(Application.persistentDataPath + "/" + kDatabaseName);
		connection.Execute("CREATE TABLE IF NOT EXISTS ActiveUser (name TEXT PRIMARY KEY, photo TEXT, identifier INTEGER)");
		connection.Execute("CREATE TABLE IF NOT EXISTS FavoriteLesson (age INTEGER, trimestre INTEGER, unit INTEGER, lesson INTEGER)");
	}

	public List<ActiveUser> GetActiveUserFromBD()
	{
		return connection.Query<ActiveUser>("SELECT name, photo, identifier FROM ActiveUser ORDER BY identifier");
	}

	/// <summary>
	/// Updates the pupil with this identifier, or adds it when there is none.
	/// </summary>
	public void updateUser(string name, string photo, int identifier)
	{
		// Execute returns the number of changed rows; 0 means no pupil has this identifier.
		if (connection.Execute("UPDATE ActiveUser SET name = ?, photo = ? WHERE identifier = ?", name, photo, identifier) == 0)
		{
			connection.Execute("INSERT INTO ActiveUser (name, photo, identifier) VALUES (?, ?, ?)", name, photo, identifier);
		}
	}

	public void deleteUser(int identifier)
	{
		connection.Execute("DELETE FROM ActiveUser WHERE identifier = ?", identifier);
	}

	public bool GetFavoritesLessons(int age, int trimestre, int unit, int lesson)
	{
		return connection.ExecuteScalar<int>("SELECT COUNT(*) FROM FavoriteLesson WHERE age = ? AND trimestre = ? AND unit = ? AND lesson = ?", age, trimestre, unit, lesson) > 0;
	}

	public void ToggleAsFavoriteLesson(int age, int trimestre, int unit, int lesson)
	{
		// Toggling (4, 1, 2, 3) twice leaves no row: the first call sees count 0 and inserts, the
		// second sees 1 and deletes.
		if (GetFavoritesLessons(age, trimestre, unit, lesson))
		{
			connection.Execute("DELETE FROM FavoriteLesson WHERE age = ? AND trimestre = ? AND unit = ? AND lesson = ?", age, trimestre, unit, lesson);
		}
		else
		{
			connection.Execute("INSERT INTO FavoriteLesson (age, trimestre, unit, lesson) VALUES (?, ?, ?, ?)", age, trimestre, unit, lesson);
		}
	}
}
