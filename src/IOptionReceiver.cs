/// <summary>
/// Contract for receiving the index of a selected option.
/// </summary>
public interface IOptionReceiver
{
    void ReceiveSelectedOption(int optionIndex);
}
