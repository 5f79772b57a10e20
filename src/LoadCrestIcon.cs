/*
 * Puts the crest texture stored in ClassStoredDetails_Static on the raw image at Start; with none
 * stored, the image is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadCrestIcon : MonoBehaviour
{

    public RawImage CrestIconImage;
    
    void Start()
    {
        if(ClassStoredDetails_Static.CrestTexture != null)
        {
            CrestIconImage.texture = ClassStoredDetails_Static.CrestTexture;
        }
    }
}
