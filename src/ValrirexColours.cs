/*
 * Enum listing named Valrirex colours, such as ValrirexRed and ValrirexGreen.
 */
using UnityEngine;

public enum ValrirexColours { ValrirexBlueAnswer, ValrirexRed, ValrirexGreen, ValrirexOrangeSymbolValrirexBrown, ValrirexMagenta, ValrirexTurquaz}
