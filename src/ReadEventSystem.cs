using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class ReadEventSystem : MonoBehaviour 
{
	public EventSystem mySystem;
	public TMP_Text myText;

	public void Update()
    {
		// pointer is never read; only the name of the current input module is shown.
		PointerEventData pointer = new PointerEventData(mySystem);

		myText.text = mySystem.currentInputModule.ToString();
	}

}
