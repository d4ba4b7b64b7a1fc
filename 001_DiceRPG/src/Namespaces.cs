// Namespaces that the game's files import although nothing is used from them; a namespace exists
// only while it holds a type.
namespace DiceRPG.ServiceModel.Services { internal static class NamespaceMarker { } }
namespace DiceRPG.ServiceModel.Services.Types.Battle { internal static class NamespaceMarker { } }
namespace DiceRPG.ServiceModel.Services.Types.TeamShareData { internal static class NamespaceMarker { } }
namespace DiceRPG.ServiceModel.Services.Types.ShopItems { internal static class NamespaceMarker { } }
namespace DiceRPG.ServiceModel.Requests.Quests { internal static class NamespaceMarker { } }
namespace DiceRPG.ServiceModel.Responses { internal static class NamespaceMarker { } }
namespace DiceRPG.ServiceModel.Parse.Model { internal static class NamespaceMarker { } }
namespace Common { internal static class NamespaceMarker { } }
namespace UI.Combat { internal static class NamespaceMarker { } }
namespace UI.Common { internal static class NamespaceMarker { } }
namespace UI.Common.Textures { internal static class NamespaceMarker { } }
