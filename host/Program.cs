using System;
using System.IO;

namespace Host {
  /// <summary>
  /// dotnet run --project host [--data DIR] [COMMAND_FILE]
  /// Starts the game on the save folder DIR (default: war_save in the home folder; an empty or
  /// new folder is a new player) and reads one command a line from COMMAND_FILE, or from standard
  /// input, printing what the game shows and logs.
  /// </summary>
  public static class Program {
    public static int Main(string[] args) {
      string data_dir = Game.DefaultDataDir();
      string command_file = null;
      for (int i = 0; i < args.Length; i++) {
        if (args[i] == "--data" && i + 1 < args.Length) {
          data_dir = args[++i];
        } else if (args[i] == "--help" || args[i] == "-h") {
          Console.WriteLine("usage: dotnet run --project host [--data DIR] [COMMAND_FILE]");
          Console.WriteLine(Game.help);
          return 0;
        } else {
          command_file = args[i];
        }
      }

      Game game = new Game();
      Console.WriteLine("save folder: " + Path.GetFullPath(data_dir));
      Console.Write(game.Boot(data_dir));
      Console.Write(game.Run("look"));

      TextReader input = command_file != null ? new StreamReader(command_file) : Console.In;
      bool echo = command_file != null || Console.IsInputRedirected;
      while (!game.has_quit) {
        if (!echo) {
          Console.Write("> ");
        }
        string line = input.ReadLine();
        if (line == null) {
          break;
        }
        if (echo && line.Trim().Length > 0) {
          Console.WriteLine("> " + line.Trim());
        }
        Console.Write(game.Run(line));
      }
      return 0;
    }
  }
}
