/*
 * Tracks the most recently clicked sender and receiver dots, routing each click by the dot's
 * isReceiver flag.
 */
using UnityEngine;

public class MatchComponent : MonoBehaviour
{
    public GameObject sender;
    public GameObject receiver;
   
    private MatchDot senderScript;
    private MatchDot receiverScript;

    public void DotClicked(MatchDot matchDot)
    {
        // The press handler runs before the clicked dot is stored, so it sees the other side's dot
        // from an earlier click.
        if (matchDot.isReceiver)
        {
            ReceiverPressed();
            receiverScript = matchDot;
        }
        else
        {
            senderPressed();
            senderScript = matchDot;
        }
    }
    void senderPressed()
    {
        if (receiverScript != null)
        {

        }
    }
    void ReceiverPressed()
    {
        if (senderScript != null)
        {

        }
    }
}
