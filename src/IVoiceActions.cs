/// <summary>
/// Contract for running a voice command and listing the voice words.
/// </summary>
public interface IVoiceActions
{
    void ExecuteWordCommands(string voiceCommand);
    string[] ReturnTheVoiceWords();
}
