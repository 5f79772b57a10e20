/*
 * Runs the song menu: a looping vinyl spin with music, then, on the first song choice, a timed
 * record-change animation that ends in a scene load. SongButtonPressed locks all buttons, marks
 * the chosen one with the green light, and schedules the sticker swap and the scene load with
 * Invoke. index links the choice to both scenePaths and vinilTextures.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering;

public class SongMenuManager : MonoBehaviour
{
    public List<string> scenePaths;
    bool clickedBefore = false;

    public AudioClip vinilChange;

    public RectTransform VinilRect;

    public List<Texture> vinilTextures;

    public RawImage vinilSticker;
    public Transform greenLightTransform;

    public Transform Buttons;

    private int index = -1;
    private int leanIDSpin=-1;

    public void Awake()
    {
        // Plays this object's AudioSource from 26 seconds in and starts a spin of one turn every 2
        // seconds, keeping the tween id so VinilAnimation can cancel it.
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().time = 26f;
        leanIDSpin = LeanTween.rotateAround(VinilRect, Vector3.back, 360f, 2f).setLoopType(LeanTweenType.linear).id;
    }

    public void Start()
    {

        // Stops the shared music; this menu plays its own AudioSource instead.
        SoundManager_static.StopMusic();

    }


    public void SongButtonPressed(int _index)
    {
        // Only the first choice counts and later calls return at once; the loop below also stops
        // every button's Image from receiving clicks.
        if (clickedBefore)
            return;

        for (int i = 0; i < Buttons.childCount; i++)
        {
            Buttons.GetChild(i).GetComponent<Image>().raycastTarget = false;
        }
        clickedBefore = true;
        index = _index;
        // SetParent keeps the world position by default, which changes anchoredPosition, so the
        // old anchoredPosition is restored to place the light at the same offset inside the chosen
        // button.
        var tmppos = (greenLightTransform as RectTransform).anchoredPosition;
        greenLightTransform.gameObject.SetActive(true);
        greenLightTransform.SetParent(Buttons.GetChild(index));
        (greenLightTransform as RectTransform).anchoredPosition = tmppos;

        print(index);




        // Timeline from the click: the record drops to y -650 over 0 to 1 s, the sticker swaps at
        // 1 s, the record rises to -182 over 1 to 2 s, it spins 900 degrees from 2.1 s to 4.1 s,
        // and the scene loads at 3.2 s.
        VinilAnimation();

        // Invoke looks up methods by name, so these strings must match LoadScene and
        // SwitchVinilTexture exactly.
        Invoke("LoadScene", 3.2f);
        Invoke("SwitchVinilTexture", 1f);
    }
    private void VinilAnimation()
    {
        GetComponent<AudioSource>().Stop();
        LeanTween.cancel(leanIDSpin);
        SoundManager_static.PlaySound(vinilChange);
        LeanTween.moveY(VinilRect, -650, 1f);
        LeanTween.moveY(VinilRect, -182, 1f).setEaseOutCubic().setDelay(1f);
        LeanTween.rotateAround(VinilRect, Vector3.back, 900, 2f).setDelay(2.1f).setEaseInCirc();
    }

    private void LoadScene()
    {
        FindFirstObjectByType<GameMaster>().LoadSceneByPath(scenePaths[index]);
        CursorControllerStatic.CursorToDefault();
    }

    public void SwitchVinilTexture()
    {
        vinilSticker.texture = vinilTextures[index];
    }



}
