/*
 * Switches an exercise to its second part. Begin makes the stored component the scene's only
 * module logic, untoggles and turns off the Check button, plays the success result sound, and
 * gives the logic the GameMaster. After 0.4 s, DelayedBegin switches the listed objects off and
 * on, sets raycast flags, raises alpha to 1, and tells every module logic on the page's task
 * module to hide its task. The component must be set, by SetSecondaryLogic or the Inspector,
 * before Begin is called.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TriggerSecondPartOfExersice : MonoBehaviour
{
    public List<GameObject> GameObjectsToDisable = new List<GameObject>();
    public List<GameObject> GameObjectsToEnable = new List<GameObject>();
    public List<GameObject> ImagesToDisableRaycast = new List<GameObject>();
    public List<GameObject> ImagesToEnableRaycast = new List<GameObject>();
    public List<GameObject> ImagesToSetAlpha1 = new List<GameObject>();
    public List<TMP_Text> TextToSetToAlpha1 = new List<TMP_Text>();

    [SerializeField]
    private Component secondaryLogicComponent;
    [SerializeField]
    internal IInteractiveModuleLogic secondaryLogic;

    public void SetSecondaryLogic(Component comp)
    {
        this.secondaryLogicComponent = comp;
    }

    public void Begin(GameMaster gameMaster)
    {
        secondaryLogic = secondaryLogicComponent as IInteractiveModuleLogic;
        // A new one-element array replaces any earlier module logics.
        SceneDetails.moduleLogicArray = new IInteractiveModuleLogic[1];
        SceneDetails.moduleLogicArray[0] = secondaryLogic;
        // The Check button is untoggled without side effects before it is turned off.
        ButtonActions.SilentlyUntoggle(UIButton.Check);

        SoundManager_static.PlayExerciseResult(true);
        ButtonActions.TurnOff(UIButton.Check);


        secondaryLogic.PassGameMaster(gameMaster);
        // A 0.4 s delay separates the result sound and button change from the scene change.
        Invoke(nameof(DelayedBegin), .4f);

    }
    void DelayedBegin()
    {
        // Disabling runs before enabling, so an object in both lists ends up active.
        for (int i = 0; i < GameObjectsToDisable.Count; i++)
        {
            GameObjectsToDisable[i].SetActive(false);

        }
        for (int i = 0; i < GameObjectsToEnable.Count; i++)
        {
            GameObjectsToEnable[i].SetActive(true);

        }

        for (int i = 0; i < ImagesToDisableRaycast.Count; i++)
        {
            // A RawImage is used if present; otherwise an Image must exist, or the null result
            // throws.
            if (ImagesToDisableRaycast[i].GetComponent<RawImage>() != null)
            {
                ImagesToDisableRaycast[i].GetComponent<RawImage>().raycastTarget = false;
            }
            else
            {
                // Logs the name of each object that fell back to Image.
                print(ImagesToDisableRaycast[i].name);
                ImagesToDisableRaycast[i].GetComponent<Image>().raycastTarget = false;
            }

        }
        for (int i = 0; i < ImagesToEnableRaycast.Count; i++)
        {
            if (ImagesToEnableRaycast[i].GetComponent<RawImage>() != null)
            {
                ImagesToEnableRaycast[i].GetComponent<RawImage>().raycastTarget = true;
            }
            else
            {
                ImagesToEnableRaycast[i].GetComponent<Image>().raycastTarget = true;
                Debug.Log(ImagesToEnableRaycast[i].name);
            }

        }
        for (int i = 0; i < ImagesToSetAlpha1.Count; i++)
        {
            if (ImagesToSetAlpha1[i].GetComponent<RawImage>() != null)
            {
                // Color is a struct, so the copy is edited and assigned back; only alpha changes,
                // and RGB is kept.
                var color = ImagesToSetAlpha1[i].GetComponent<RawImage>().color;
                color.a = 1;
                ImagesToSetAlpha1[i].GetComponent<RawImage>().color = color;
            }
            else
            {
                var color = ImagesToSetAlpha1[i].GetComponent<Image>().color;
                color.a = 1;
                ImagesToSetAlpha1[i].GetComponent<Image>().color = color;
            }

        }
        for (int i = 0; i < TextToSetToAlpha1.Count; i++)
        {

            var color = TextToSetToAlpha1[i].color;
            color.a = 1;
            TextToSetToAlpha1[i].color = color;

        }
        // Every component implementing the interface under the current module is told to hide its
        // task.
        var interactiveModuleLogic = MyGameUtilities.GetComponentsWithInterface<IInteractiveModuleLogic>(SceneDetails.pageManager.ModuleOfTask);
        for (int i = 0; i < interactiveModuleLogic.Count; i++)
        {
            interactiveModuleLogic[i].HideThisTask();
        }







    }

}
