using TMPro;
using UnityEngine;

/// <summary>
/// Testing aid: hands itself to every TestingTextInfo in the loaded scenes and shows, in its own
/// text, the details of the text under the pointer.
/// </summary>
public class AssignTestingTextInfo : MonoBehaviour
{
    public TMP_Text infoTMP;

    public void Start()
    {
        foreach (TestingTextInfo testingTextInfo in FindObjectsByType<TestingTextInfo>(FindObjectsInactive.Include, FindObjectsSortMode.None))
        {
            testingTextInfo.assignTestingTextInfo = this;
        }
    }

    public void DisplayTextInfo(string info)
    {
        infoTMP.text = info;
    }
}
