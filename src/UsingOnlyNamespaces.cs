// These namespaces are named by `using` directives (StoryKaraokeLogic: HelperFunctions,
// DragAndDropButton: EditorTools, NORBEDOR_WhosWho_Manager: BNG, Game_WheelOfFortune_Mananger:
// Unstable.Models, MatchLogic and MultipleChoiceLogic: UIEffectNames, UIEffectTypes) whose files use
// nothing from them; C# only needs the namespaces to exist.
namespace HelperFunctions { }
namespace EditorTools { }
namespace BNG { }
namespace Unstable.Models { }
namespace UIEffectNames { }
namespace UIEffectTypes { }
