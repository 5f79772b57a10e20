/// <summary>
/// Enum of window kinds that can be shown, from Module to SmallWindow.
/// </summary>
public enum VisibleWindows{

    Module,ShowMore,WordSearch,WordList,GrammarReference,Video,Captions,Painting,SmallWindow
}
