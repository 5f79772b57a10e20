/*
 * A book-type drop-down. A press disables the button area, grows the socket from 87.2 to
 * MenuSetHeight over 0.2 s and then shows the menu. A coroutine waits for the next click of any
 * mouse button, shrinks the socket to 0, and re-enables the button area after the animation. The
 * same index selects the entry in bookNames and SelectedColors and is cast to BookTypes and
 * Enviroment, so these must stay in the same order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using TMPro;

public partial class MyUIDropDown : MonoBehaviour, IInteractiveButton, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    public NavigationController navigationController;

    private IEnumerator waitingForMouseClickCoroutine;

    public RawImage buttonImage;
    public TMP_Text ButtonTMP;

    private string[] bookNames = new string[] { "Coursebook", "Workbook", "Companion", "Grammar Ref", "Grammar Book", "Review", "Irregular Verbs", "Games", "Writing Task", "Videos" };
    public GameObject BookTypeMenu;
    public int MenuSetHeight = 155;

    public Color[] SelectedColors;
    public RectTransform SocketThatOpensRect;
    public NonDrawingGraphic buttonAreaRaycast;

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        BookTypeButtonPressed();
    }

    private void BookTypeButtonPressed()
    {
        // Raycasts stay off while the menu is open, so a second press cannot restart it. They come
        // back once the hide animation ends.
        buttonAreaRaycast.raycastTarget = false;
        // Any earlier wait is stopped, so only one coroutine will ever close the menu.
        if (waitingForMouseClickCoroutine != null)
        {
            StopCoroutine(waitingForMouseClickCoroutine);
        }

        waitingForMouseClickCoroutine = WaitingForMouseClick_coroutine();
        StartCoroutine(waitingForMouseClickCoroutine);
        RevealBookTypeMenu();
    }

    private void RevealBookTypeMenu()
    {
        LeanTween.value(gameObject, 87.2f, MenuSetHeight, 0.2f).
            setOnUpdate((System.Action<float>)(val =>
            {
                // Only the height is animated, and the width is held at 360.
                SocketThatOpensRect.sizeDelta = new Vector2(360, val);
            })).setEaseInOutSine().setOnComplete(RevealBookButtons);
    }

    private void HideBookTypeMenu()
    {
        // The socket shrinks to 0, not back to 87.2.
        LeanTween.value(gameObject, MenuSetHeight, 0f, 0.2f).
            setOnUpdate((System.Action<float>)(val =>
            {
                SocketThatOpensRect.sizeDelta = new Vector2(360, val);
            })).setEaseInOutSine().setOnComplete(HideBookButtons);
    }

    private void RevealBookButtons()
    {
        BookTypeMenu.SetActive(true);
    }

    private void HideBookButtons()
    {
        BookTypeMenu.SetActive(false);
    }

    private IEnumerator WaitingForMouseClick_coroutine()
    {
        // Skipping a frame stops the click that opened the menu from being read as the closing
        // click.
        yield return null;
        while (!Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1) && !Input.GetMouseButtonDown(2))
        {
            yield return null;
        }
        yield return null;
        waitingForMouseClickCoroutine = null;
        HideBookTypeMenu();
        yield return new WaitForSeconds(0.21f); //wait for the hiding animation to finish
        buttonAreaRaycast.raycastTarget = true;
    }

    internal void BookSelected(int bookTypeIndex)
    {
        // Choosing the book type already loaded does nothing.
        if (bookTypeIndex == (int)SceneDetails.Enviroment)
        {
            return;
        }

        buttonImage.color = SelectedColors[bookTypeIndex];
        ButtonTMP.text = bookNames[bookTypeIndex];

        navigationController.LoadTheOtherBookTypeScene((BookTypes)bookTypeIndex);

        // The new environment is stored only after the scene load has been asked for.
        SceneDetails.Enviroment = (Enviroment)bookTypeIndex;
    }

    internal void ChangeToAnotherBookType()
    {
        int bookTypeIndex = (int)SceneDetails.Enviroment;
        print(bookTypeIndex);
        buttonImage.color = SelectedColors[bookTypeIndex];
        ButtonTMP.text = bookNames[bookTypeIndex];
        // The drop-down can be pressed only for book types with index 0 to 2.
        ActivateDropDown(bookTypeIndex <= 2);
    }

    private void ActivateDropDown(bool _dropDownShouldBeActive)
    {
        buttonAreaRaycast.raycastTarget = _dropDownShouldBeActive;
    }

    public void External_DisableAndRenameBookType(int booktypeIndex)
    {
        buttonAreaRaycast.raycastTarget = false;
        // Colour entry 6 is used whatever the index, while the label follows the index.
        buttonImage.color = SelectedColors[6];
        ButtonTMP.text = bookNames[booktypeIndex];
    }

    internal void External_EnableAndRenameBookType(int booktypeIndex)
    {
        buttonAreaRaycast.raycastTarget = true;
        buttonImage.color = SelectedColors[0];
        ButtonTMP.text = bookNames[booktypeIndex];
    }
}
