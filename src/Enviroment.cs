/// <summary>
/// Enum of content areas, from Coursebook and Workbook to Games and Video.
/// </summary>
public enum Enviroment { Coursebook, Workbook, Vocabulary, GrammarReference, Grammarbook, Review, IrregularVerbs, Games, WSA, Video }
