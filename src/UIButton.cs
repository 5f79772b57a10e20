/// <summary>
/// Enum naming UI buttons, from Home and navigation to playback controls.
/// </summary>
public enum UIButton { Home, GoUp, Previous, Next, BookType, Reset, Check, ShowAll, ShowMore, WordSearch, WordList, GrammarReference, ShowVideo, Captions, Timer, PlayPause, Stop }
