using UnityEngine;
using UnityEngine.UI;

public class TabController : MonoBehaviour
{

    public GameObject[] Pages;
    public RawImage[] Tabs;
    public int selectedTab; // Index of the currently selected tab

    public Texture selectedTabTexture;
    public Texture unSelectedTabTexture;

    /// <summary>
    /// The old tab is cleared before the new one is set, so asking for the tab already selected
    /// still leaves it selected. Pages may be empty, in which case only the tabs change; TabID must
    /// be a valid index into Tabs, and into Pages when Pages is not empty.
    /// </summary>
    public void TabRequest(int TabID)
    {
        if(Pages.Length != 0)
        Pages[selectedTab].SetActive(false);

        // Setting current tab to unselected
        Tabs[selectedTab].texture = unSelectedTabTexture;
        // The selected tab stops catching raycasts so it cannot be clicked again; every other tab
        // stays clickable.
        Tabs[selectedTab].raycastTarget = true;
        Tabs[selectedTab].transform.GetChild(0).GetComponent<TMPro.TMP_Text>().color = Color.white;


        if (Pages.Length != 0)
            Pages[TabID].SetActive(true);

        // Setting requested tab to selected
        Tabs[TabID].transform.localScale = Vector3.one;
        Tabs[TabID].texture = selectedTabTexture;
        Tabs[TabID].raycastTarget = false;
        Tabs[TabID].transform.GetChild(0).GetComponent<TMPro.TMP_Text>().color = Color.black;

        // Updating the selected Tab 
        selectedTab = TabID;

    }


}
