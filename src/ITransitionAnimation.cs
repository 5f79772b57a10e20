/// <summary>
/// Contract for scene enter and exit animations and the enter animation's length.
/// </summary>
public interface ITransitionAnimation
{
    void ExecuteSceneTransitionAnimationEnter();
    void ExecuteSceneTransitionAnimationExit();
    float ReturnLengthOfEnterAnimation();
}
