// Stand-in for LeanTween's LTSeq: appended tweens and waits run one after another, each tween starting when the ones before it are done.
public class LTSeq
{
    float totalDelay;

    /// <summary>Waits this many seconds before whatever is appended next.</summary>
    public LTSeq append(float delay) { totalDelay += delay; return this; }

    /// <summary>Starts the tween once everything appended before it is over (its own delay is replaced); the next item waits for one pass of it.</summary>
    public LTSeq append(LTDescr tween)
    {
        tween.setDelay(totalDelay);
        totalDelay += tween.time;
        return this;
    }
}
