/// <summary>
/// Contract with a single method that starts a celebration.
/// </summary>
public interface ICelebrationForBookSteps
{
    void StartCelebration();
}
