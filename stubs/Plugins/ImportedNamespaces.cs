// Stand-ins for plug-in namespaces that src only imports and never uses: Febucci.UI (HexagonUIController),
// Michsky.MUIP (TranslationGod), AdvancedInputFieldPlugin (CourtroomCalculations),
// EconomyAndRetributionPallet.Dialog and .XMLASSETS (PlugController). A namespace resolves from a
// referenced assembly only if it holds a type, so each gets one internal placeholder.
namespace Febucci.UI { internal static class ImportedOnly { } }

namespace Michsky.MUIP { internal static class ImportedOnly { } }

namespace AdvancedInputFieldPlugin { internal static class ImportedOnly { } }

namespace EconomyAndRetributionPallet.Dialog { internal static class ImportedOnly { } }

namespace EconomyAndRetributionPallet.XMLASSETS { internal static class ImportedOnly { } }
