/*
 * Opens a SQLite connection and returns it for chaining.
 */
using Mono.Data.Sqlite;

internal static class MonoDataSqliteHelpers {
	public static SqliteConnection OpenAndReturn(this SqliteConnection cnxn) {
		cnxn.Open();
		return cnxn;
	}
}
