/// <summary>
/// Namespace of the game's shared code, imported by a few files.
/// </summary>
namespace Common {
}
