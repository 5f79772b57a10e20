/*
 * Stops the shared music one second after this object starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StopTheMusic : MonoBehaviour
{
    public IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        SoundManager_static.StopMusic();
    }


}
