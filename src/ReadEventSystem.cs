/*
 * Writes the event system's current input module into a text field every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class ReadEventSystem : MonoBehaviour 
{
	public EventSystem mySystem;
	public TMP_Text myText;

	public void Update()
    {
		myText.text = mySystem.currentInputModule.ToString();
	}

}
