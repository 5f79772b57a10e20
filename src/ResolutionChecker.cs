using UnityEngine;

/// <summary>
/// Passes size changes of this object on to ScreenResolution.
/// </summary>
public class ResolutionChecker : MonoBehaviour
{
	//This script's purpose is to obtain call every script with a responsive UI to rearrange its size based on the resolution of the game resolution resources like fonts, icons and separators.

	//|General Idea|
	//A resolution checker will hold the last resolution of the game. Every instance of the resolution checker will hold two values |CurrentResolution| and |PastResolution|.
	//|CurrentResolution| is used to check |PastResolution| every |OnResolutionChange| function.
	//Every item that needs resizing will inherit from |Resizable| which will hold two variables |NewResolution| and |OldResolution|. Once the aforementioned values are different 
	//(which occurs every time |CurrentResolution| changes) the new values will be passed as arguments of the |Resize| function executed by every item which inherits from |Resizable|.

	public ScreenResolution screenResolution;

	//As per the news, changes in resolution don't happen so frequently which in my opinion makes listening OnChange events have too much potential waisted. Rather, it is more effective
	//to cover every script that needs resizing within a certain validation range from the OnRectTransform change event of the monobehaviour and for the callback functions react only on
	//differences between the new and the old.


	public bool doneOnce;
	private void OnRectTransformDimensionsChange()
	{
        if (screenResolution != null)
        {//See if it's running first
            // Does not start a second ChangeInWindow while one is still running.
            if (!screenResolution.coroutineIsRunning)
            {
				StartCoroutine(screenResolution.ChangeInWindow());
			}
		}
	}
}
