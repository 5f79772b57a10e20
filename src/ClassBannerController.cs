/*
 * Fills a class banner from a crest texture and nickname. It finds the crest RawImage at child
 * path 0/0/1, the name text under that, and the nickname text under the name.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ClassBannerController : MonoBehaviour
{
    RawImage crestImage;
    TMP_Text classNameTMP, classNicknameTMP;

    /// <summary>
    /// A non-null texture becomes the crest, drawn in white (untinted), and its asset name becomes
    /// the class name. A null nickname leaves the text unchanged, while an empty string clears it.
    /// </summary>
    public void SetUpBanner(Texture _crestTexture, string _nickName)
    {
        if(crestImage == null)
        {
            crestImage = transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<RawImage>();
            classNameTMP = crestImage.transform.GetChild(0).GetComponent<TMP_Text>();
            classNicknameTMP = classNameTMP.transform.GetChild(0).GetComponent<TMP_Text>();
        }
        
        if(_crestTexture != null)
        {
            crestImage = transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<RawImage>();
            classNameTMP = crestImage.transform.GetChild(0).GetComponent<TMP_Text>();


            crestImage.texture = _crestTexture;
            crestImage.color = Color.white;
            classNameTMP.text = _crestTexture.name;
        }

        if (_nickName != null)
        {
            classNicknameTMP.text = _nickName;
        }
    }
}
