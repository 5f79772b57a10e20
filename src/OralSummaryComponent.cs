/*
 * Shows and hides a single answer object. A button press toggles it unless show-all is active, and
 * show-all forces it visible and turns the Write_button1 descendant orange. Leaving show-all hides
 * the answer again only if the player had not selected that button.
 */
using UnityEngine;

public class OralSummaryComponent : MonoBehaviour
{
    public GameObject answer1;
    public bool ShowAllActivated = false;
    public void ButtonPressed(int ID)
    {
        if (ShowAllActivated == false)
        {
            answer1.SetActive(!answer1.activeInHierarchy);
        }
    }
    public void Show()
    {       
          ShowAllActivated = true;
          answer1.SetActive(true);        
          MyGameUtilities.ReturnDecendantOfParent(this.gameObject, "Write_button1").GetComponent<WriteButton>().SetButtonColorToOrange();      
    }

    public void HideIfWasNotSelected()
    {              
        ShowAllActivated = false;
        if (MyGameUtilities.ReturnDecendantOfParent(this.gameObject, "Write_button1").GetComponent<WriteButton>().isSelected == false)
        {
            MyGameUtilities.ReturnDecendantOfParent(this.gameObject, "Write_button1").GetComponent<WriteButton>().SetButtonColorToBlue();
            answer1.SetActive(false);
        }
        
    }
}
