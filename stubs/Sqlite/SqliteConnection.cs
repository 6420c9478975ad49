// Stand-in for Mono.Data.Sqlite: the connection class the game opens, handing every call on to the
// NuGet package Microsoft.Data.Sqlite (commands, readers and parameters are that package's own).
namespace Mono.Data.Sqlite {
  public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection {
    public SqliteConnection(string connection_string) : base(connection_string) { }
  }
}
