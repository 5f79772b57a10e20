/*
 * Fills a post-it with a class icon and nickname, caching the RawImage at child path 0/0 and the
 * two nested texts on the first call.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ClassPostItController : MonoBehaviour
{
    RawImage iconImage;
    TMP_Text classNameTMP, classNicknameTMP;

    public void SetUpBanner(Texture _crestTexture, string _nickName)
    {
        if (iconImage == null)
        {
            iconImage = transform.GetChild(0).GetChild(0).GetComponent<RawImage>();
            classNameTMP = iconImage.transform.GetChild(0).GetComponent<TMP_Text>();
            classNicknameTMP = classNameTMP.transform.GetChild(0).GetComponent<TMP_Text>();

            // The nickname text may be missing; it is checked where it is used on every call.
        }

        if (_crestTexture != null)
        {
            iconImage.texture = _crestTexture;
            // Resizes the RawImage to the new texture's pixel size, so icons of different sizes
            // are not stretched.
            iconImage.SetNativeSize();
            iconImage.color = Color.white;
            classNameTMP.text = _crestTexture.name;
        }

        // Null or empty nicknames keep whatever text is already shown.
        if (!string.IsNullOrEmpty(_nickName) && classNicknameTMP != null)
        {
            classNicknameTMP.text = _nickName;
        }
    }
}
