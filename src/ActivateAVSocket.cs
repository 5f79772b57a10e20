/*
 * When the component starts, a coroutine waits briefly and then finds the GameMaster by its tag
 * and shows the AV socket. It also publishes the scene's grammar reference links object through
 * SceneDetails and opens the video pop-up panel. The pointer-down handler is empty.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class ActivateAVSocket : MonoBehaviour, IPointerDownHandler
{
    GameMaster gameMaster;

    ShowMoreGrammarReferenceVideoLinks moduleLinks;
    public void OnPointerDown(PointerEventData eventData)
    {


    }

    public void Start()
    {
        StartCoroutine(StartSoloVideo_coroutine());
    }

    public IEnumerator StartSoloVideo_coroutine()
    {
        // The 0.08 s wait uses scaled time, so the lookups run in a later frame, after this
        // frame's other Start calls.
        yield return new WaitForSeconds(0.08f);

        gameMaster = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
        gameMaster.ShowAVSocket();
        moduleLinks = FindFirstObjectByType<ShowMoreGrammarReferenceVideoLinks>();
        SceneDetails.moduleLinks = moduleLinks;
        gameMaster.GetComponent<PopUpCanvasesController>().ShowAndHidePopUpPanels(VideoManagerMain.videoPanelIndex);

    }
}
