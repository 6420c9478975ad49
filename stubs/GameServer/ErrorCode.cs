// Part of the game server stand-in: the error codes it answers with in a JSON-RPC error's "code".
// The stubs can't reference the game's code, so this copies the game's WarServer.ErrorCode
// (src/WarServer/ErrorCode.cs) name for name and number for number; keep the two in step.
namespace Stubs.GameServer {
  public enum ErrorCode {
    SUCCESS = 0,
    UNKNOWN_ERROR = 1,
    METHOD_NOT_FOUND = 2,
    INVALID_PARAMETERS = 3,
    MISSING_TOKEN = 4,
    INVALID_TOKEN = 5,
    WRONG_PASSWORD = 6,
    USER_NOT_FOUND = 7,
    BATTLE_IN_PROGRESS = 8,
    INVALID_PLAYER = 9,
    BATTLE_NOT_FOUND = 10,
    NO_ELIGIBLE_OPPONENTS = 11,
    SIMULATION_TIMEOUT = 12,
    COMMANDS_DEPLETED = 13,
    COMMAND_FAILED = 14,
    UNEXPECTED_CARD_IN_SLOT = 15,
    UNEXPECTED_OUTCOME = 16,
    UNSUPPORTED_COMMAND = 17,
    VERSION_MISMATCH = 18,
    CANT_COMMUNICATE_WITH_THIRD_PARTY = 19,
    MAINTENANCE_MODE = 20,
    PLAYER_SERVER_SESSION_INVALID = 21
  }

  // An error a method answers with instead of a result.
  internal class RpcError : System.Exception {
    public readonly ErrorCode code;

    public RpcError(ErrorCode code, string message) : base(message) {
      this.code = code;
    }
  }
}
