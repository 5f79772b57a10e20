/*
 * Links secondary module logics to the module on this GameObject. On Start it collects an
 * IInteractiveModuleLogic from each listed GameObject and gives each one the GameMaster. It then
 * registers callbacks under keys 0–3 on the IModuleMeldTasks of this GameObject. Check, uncheck,
 * show-all and show-all-off on that module are then repeated on every secondary logic, and check
 * results are passed back one at a time.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TriggerASecondaryLogic : MonoBehaviour
{
    public List<GameObject> GameObjectsWithSecondaryLogic = new List<GameObject>();

    List<IInteractiveModuleLogic> secondaryLogic = new List<IInteractiveModuleLogic>();
    IInteractiveModuleLogic primaryLogic;

    public bool triggerShowAll = true;
    public bool triggerCheckAll;
    IModuleMeldTasks meldInteface;

    void Start()
    {
        primaryLogic = GetComponent<IInteractiveModuleLogic>();
        for (int i = 0; i < GameObjectsWithSecondaryLogic.Count; i++)
        {
            // secondaryLogic[i] stays aligned with GameObjectsWithSecondaryLogic[i]. A listed
            // object without the interface adds null, and the next line then throws.
            secondaryLogic.Add(GameObjectsWithSecondaryLogic[i].GetComponent<IInteractiveModuleLogic>());
            // The GameMaster is looked up by tag again on each pass.
            secondaryLogic[i].PassGameMaster(GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>());
        }
        meldInteface = GetComponent<IModuleMeldTasks>();
        // Keys 0 and 1 are registered only when triggerCheckAll is set (default false); keys 2 and
        // 3 are registered when triggerShowAll is set (default true).
        if (triggerCheckAll)
        {
            meldInteface.RegisterAnAction(0, ExtraCheckEnabled);
            meldInteface.RegisterAnAction(1, ExtraUncheckDisabled);
        }
        if (triggerShowAll)
        {
            meldInteface.RegisterAnAction(2, ExtraShowAllEnabled);
            meldInteface.RegisterAnAction(3, ExtraShowAllDisabled);


        }
    }
    public void ExtraShowAllEnabled()
    {
        for (int i = 0; i < secondaryLogic.Count; i++)
        {
            secondaryLogic[i].ShowAll(true);
        }
    }

    public void ExtraShowAllDisabled()
    {
        for (int i = 0; i < secondaryLogic.Count; i++)
        {
            // Turning show-all off restores each logic's player selections rather than calling
            // ShowAll(false).
            secondaryLogic[i].ReInstatePlayerSelections();
        }
    }
    public void ExtraCheckEnabled()
    {
        for (int i = 0; i < secondaryLogic.Count; i++)
        {
            // Each secondary result goes to the meld interface separately, in list order.
            meldInteface.GetResultFromSecondaryCheck(secondaryLogic[i].Check(true));

        }
    }

    public void ExtraUncheckDisabled()
    {
        for (int i = 0; i < secondaryLogic.Count; i++)
        {
            // Unchecking discards the value returned by Check.
            secondaryLogic[i].Check(false);


        }
    }











}
