// Stand-in for the namespaces src imports from the Google Play Games plugin and the tile-map asset but takes nothing from.
// A namespace in a referenced assembly exists only through a type, so each holds one empty internal placeholder.
// (GooglePlayGames itself is declared in src/GooglePlayGames/PluginVersion.cs.)
namespace GooglePlayGames.BasicApi { internal class Placeholder { } }
namespace GooglePlayGames.OurUtils { internal class Placeholder { } }
namespace Tiling { internal class Placeholder { } }
namespace TileSystem.Runtime { internal class Placeholder { } }
