// Stand-in for Varwin namespaces that the parts import and use nothing from; C# needs a type for a
// namespace to exist, so each holds an internal placeholder (as Varwin.PlatformAdapter.VideoStreaming does in Player.cs).
namespace Varwin.UI { internal static class Namespace { } }
namespace Varwin.PUN { internal static class Namespace { } }
namespace Varwin.Core.Adapters { internal static class Namespace { } }
namespace Varwin.Data.ObjectSpecification { internal static class Namespace { } }
namespace Varwin.Data.ServerData { internal static class Namespace { } }
namespace Varwin.ForTypeScript { internal static class Namespace { } }
namespace Varwin.Localization { internal static class Namespace { } }
namespace Varwin.Log { internal static class Namespace { } }
namespace Varwin.Models.Data { internal static class Namespace { } }
namespace Varwin.Registered { internal static class Namespace { } }
namespace Varwin.Services { internal static class Namespace { } }
namespace Varwin.DefaultAssets { internal static class Namespace { } }
