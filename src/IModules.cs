/// <summary>
/// Contract for module setup, reading a text file, creating entries and cleanup.
/// </summary>
public interface IModules
{
    void Setup();
    void ReadTextFile();
    void InstantiateEntries();
    void HideAnswersWhenSaved();
    void CleanUpWhenRemoved();
}
