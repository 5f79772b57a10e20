/*
 * Shows short game announcements on one canvas: each method enables the canvas, deactivates every
 * announcement panel, activates one by index, fades the canvas group in and fills in the text and
 * portrait. Panel 0 carries the spotted and camera-check messages, panel 1 the escape, egg and
 * give-up messages, and panel 2 the no-winner screen, so NoWinner needs at least three panels.
 * Most methods queue a fade-out and a TurnOffCanvas call; Escaped_coroutine and NoWinner leave the
 * canvas on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameAnouncements : MonoBehaviour
{
    [SerializeField] private GameObject[] anouncementTypes;
    [SerializeField] private RawImage heroPortrait;
    [SerializeField] private RawImage heroPortrait2;
    [SerializeField] private TMP_Text spottedText;
    [SerializeField] private TMP_Text escapedText;
    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private Canvas canvas;
    [SerializeField] private GameObject egg;
    [SerializeField] private GameObject staticCameraImage;
    [SerializeField] private GameObject cameraAnimation;

    public void Spotted(Texture _texture)
    {
        canvas.enabled = true;

        cameraAnimation.SetActive(false);
        staticCameraImage.SetActive(true);

        for (int i = 0; i < anouncementTypes.Length; i++)
        {
            anouncementTypes[i].SetActive(false);
        }

        anouncementTypes[0].SetActive(true);

        canvasGroup.LeanAlpha(1, 0.4f);
        spottedText.text = _texture.name + " has been spotted!";
        heroPortrait.texture = _texture;
        heroPortrait.gameObject.SetActive(true);
        // The fade-out starts at 1.3 s and ends at 1.6 s, before the canvas is disabled at 2 s.
        canvasGroup.LeanAlpha(0, 0.3f).setDelay(1.3f);
        Invoke("TurnOffCanvas", 2);

    }

    public void CameraChecks()
    {
        cameraAnimation.SetActive(true);
        staticCameraImage.SetActive(false);
        canvas.enabled = true;
        
        for (int i = 0; i < anouncementTypes.Length; i++)
        {
            anouncementTypes[i].SetActive(false);
        }

        anouncementTypes[0].SetActive(true);
        canvasGroup.LeanAlpha(1, 0.4f);
        spottedText.text = "End of turn. Routine camera check.";
        // The camera check has no hero, so the portrait is hidden; Spotted shows it again.
        heroPortrait.gameObject.SetActive(false);

        // This message is held longer than in Spotted: the fade ends at 2.6 s and the canvas is
        // disabled at 3 s.
        canvasGroup.LeanAlpha(0, 0.3f).setDelay(2.3f);
        Invoke("TurnOffCanvas", 3);
    }

    /// <summary>
    /// Shows each winner for 2 seconds in turn, and each entry of winners is an index into
    /// _textures; with winners {2, 0}, it shows _textures[2] and then _textures[0]. The last winner
    /// is not faded out and no TurnOffCanvas is scheduled, so the announcement stays up after the
    /// coroutine ends.
    /// </summary>
    public IEnumerator Escaped_coroutine(List<Texture> _textures, List<int> winners)
    {
        canvas.enabled = true;

        for (int i = 0; i < anouncementTypes.Length; i++)
        {
            anouncementTypes[i].SetActive(false);
        }

        anouncementTypes[1].SetActive(true);

        for (int i = 0; i < winners.Count; i++)
        {
            canvasGroup.LeanAlpha(1, 0.4f);
            escapedText.text = _textures[winners[i]].name + " has succesfully escaped!";
            heroPortrait2.texture = _textures[winners[i]];
            egg.SetActive(false);

            if (i != (winners.Count - 1))
            {
                canvasGroup.LeanAlpha(0, 0.3f).setDelay(1.3f);
            }         

            yield return new WaitForSeconds(2);
        }
    }

    public void GrabbedTheEgg(Texture _texture)
    {
        canvas.enabled = true;

        for (int i = 0; i < anouncementTypes.Length; i++)
        {
            anouncementTypes[i].SetActive(false);
        }

        anouncementTypes[1].SetActive(true);
        canvasGroup.LeanAlpha(1, 0.4f);
        escapedText.text = _texture.name + " has grabbed an egg!";
        heroPortrait2.texture = _texture;
        // The egg icon shows only for this message; the other panel-1 methods hide it.
        egg.SetActive(true);
        canvasGroup.LeanAlpha(0, 0.3f).setDelay(1.3f);
        Invoke("TurnOffCanvas", 2);
    }

    public void GivenUp(Texture _texture)
    {
        canvas.enabled = true;

        for (int i = 0; i < anouncementTypes.Length; i++)
        {
            anouncementTypes[i].SetActive(false);
        }

        anouncementTypes[1].SetActive(true);

        egg.SetActive(false);
        canvasGroup.LeanAlpha(1, 0.4f);
        escapedText.text = _texture.name + " has given up.";
        heroPortrait2.texture = _texture;
        canvasGroup.LeanAlpha(0, 0.3f).setDelay(1.3f);
        Invoke("TurnOffCanvas", 2);
    }

    public void NoWinner()
    {
        canvas.enabled = true;

        for (int i = 0; i < anouncementTypes.Length; i++)
        {
            anouncementTypes[i].SetActive(false);
        }

        anouncementTypes[2].SetActive(true);
        canvasGroup.LeanAlpha(1, 0.4f);
        egg.SetActive(false);
    }

    /// <summary>
    /// Invoke calls this by name, so renaming it stops the canvas from closing; it also stops the
    /// camera animation that CameraChecks started.
    /// </summary>
    void TurnOffCanvas()
    {
        canvas.enabled = false;
        cameraAnimation.SetActive(false);
    }
}
