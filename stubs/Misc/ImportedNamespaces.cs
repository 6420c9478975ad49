// Stand-in for outside namespaces that the game's files import but take no type from; each
// holds one small placeholder so that the using directives compile.
namespace UniRx {
  internal static class NamespacePlaceholder { }
}

namespace LorleNex {
  internal static class NamespacePlaceholder { }
}

namespace Lang {
  internal static class NamespacePlaceholder { }
}

namespace PicaVoxel {
  internal static class NamespacePlaceholder { }
}

namespace UnityEngine.Experimental.Networking.PlayerConnection {
  internal static class NamespacePlaceholder { }
}

namespace GooglePlayGames.BasicApi {
  internal static class NamespacePlaceholder { }
}

namespace UnityEngine.Assertions {
  internal static class NamespacePlaceholder { }
}
