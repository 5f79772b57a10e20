using UnityEngine;

[ExecuteAlways]
public class TempShowImage : MonoBehaviour
{
    public UnityEngine.UI.Image myImage;

    /// <summary>
    /// Kept separately so alpha changes accumulate between presses; starting at 1, the first minus
    /// press gives 0.8 and a plus press at 1 does nothing.
    /// </summary>
    Color TempColor = Color.white;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.I))
        {
            myImage.enabled = !myImage.enabled;
        }

        if(Input.GetKeyDown (KeyCode.Plus) || Input.GetKeyDown (KeyCode.KeypadPlus) )
        {
            if(TempColor.a < 1)
            {
                TempColor.a += 0.2f ;
                myImage.color = TempColor ;
            }
        }

        if(Input.GetKeyDown (KeyCode.Minus) || Input.GetKeyDown (KeyCode.KeypadMinus) )
        {
            if(TempColor.a > 0)
            {
                TempColor.a -= 0.2f ;
                myImage.color = TempColor ;
            }
        }
    }
}
