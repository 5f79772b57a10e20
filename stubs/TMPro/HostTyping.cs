// Stand-in host API (not part of Unity): keyboard input for TMP_InputField.
using TMPro;

namespace EngineHost
{
    public static partial class Host
    {
        /// <summary>Types s into the field at its caret, focusing it first as a click would; '\b' is a backspace. onValueChanged fires per key.</summary>
        public static void Type(TMP_InputField field, string s) => field.HostType(s);
    }
}
