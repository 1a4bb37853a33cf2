// Stand-in for namespaces the game's scripts import but do not use; each holds one internal anchor type so `using` compiles.
namespace UnityEngine.SceneManagement { internal static class NamespaceAnchor { } }
namespace UnityEngine.SocialPlatforms { internal static class NamespaceAnchor { } }
namespace UnityEngine.Purchasing { internal static class NamespaceAnchor { } }
namespace GooglePlayGames { internal static class NamespaceAnchor { } }
namespace DG.Tweening { internal static class NamespaceAnchor { } }
namespace I2.Loc { internal static class NamespaceAnchor { } }
