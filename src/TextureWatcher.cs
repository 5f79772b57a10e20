using UnityEngine;
using UnityEngine.UI;

public class TextureWatcher : MonoBehaviour
{
    public RawImage image;

    public Texture myTargetTexture ;

    private Texture lastTexture; // To keep track of changes

    public TTF_CanYouDecoDeTheMess manager ;

    // Update is called once per frame
    void Update()
    {
        // The check runs only when the texture changes, so CrimeSolved fires once each time the
        // target texture is set again, not on every frame.
        if (image.texture != lastTexture)
        {
            // Texture has changed
            lastTexture = image.texture;


            // Special handling logic
            if (lastTexture == myTargetTexture )
            {
                OnTargetTextureMatched();
            }
        }
    }

    private void OnTargetTextureMatched()
    {
        manager.CrimeSolved();
    }
}
