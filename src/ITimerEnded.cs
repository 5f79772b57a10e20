/// <summary>
/// Callback contract, with no arguments, for a timer having ended.
/// </summary>
public interface ITimerEnded
{
    void TimerHasEnded();
}
