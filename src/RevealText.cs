using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RevealText : MonoBehaviour, IPointerDownHandler {


	public GameObject answer1;

	public void OnPointerDown(PointerEventData eventData)
	{
		//Turns on the green answer panel upon the pressing of a slide and a display of the answer on screen. 
		if (answer1.activeInHierarchy == false)
		{
			answer1.SetActive(true);
		}
	}
}
