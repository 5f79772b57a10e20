/*
 * Plays the spoken audio for one verb form on pointer down. The first press, or a press after the
 * parent object's name has changed, loads the clip through Addressables. Later presses replay the
 * clip cached in audioClip. The address is built from the parent object's name and this object's
 * sibling index. lastLoadedID records which parent the cached clip belongs to.
 * LoadSoundFileCoroutine is non-null only while a load runs, and it is cleared when the load ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
public class IrregularVerbSpeaker : MonoBehaviour, IPointerDownHandler
{

    public AudioClip audioClip;
    public bool isSelected;
    [HideInInspector] public AudioSource audioSource;

    IEnumerator LoadSoundFileCoroutine;
    AsyncOperationHandle<AudioClip> resourceOperation;
    string lastLoadedID;


    public void PlayTheSound()
    {
       
        // The parent's name is the cache key, so a row that is renamed to another verb triggers a
        // new load instead of replaying the old clip.
        if (lastLoadedID != gameObject.transform.parent.name)  //if its the first time we play the file, OR we are askign for a different file 
        {
            // Only one load can run at a time. Presses during a load are ignored, and the sound
            // plays once the load completes.
            if(LoadSoundFileCoroutine==null)
            {
                LoadSoundFileCoroutine = LoadSoundFile_coroutine();
                StartCoroutine(LoadSoundFileCoroutine);
            }
           
        }
        else  //If its not the first time we play the file and we are asking for the same file that was loaded
        {
            audioSource.Stop();
            audioSource.clip = audioClip;
            audioSource.Play();
        }

       

    }

    

    public IEnumerator LoadSoundFile_coroutine()
    {        
        string ID = gameObject.transform.parent.name;
        string audioType= string.Empty;
        // Sibling indexes 0, 3 and 6 choose the three audio entries. For example, index 3 under a
        // parent named 12 gives the address IR/12/Audio 02.
        switch (transform.GetSiblingIndex())
        {
            case 0:
                audioType = "Audio 01";
                break;
            case 3:
                audioType = "Audio 02";
                break;
            case 6:
                audioType = "Audio 03";
                break;          
            default:
                break;
        }


        string requestToLoadFile = "IR/"+ID + "/" + audioType ;
        print(requestToLoadFile);
        resourceOperation = Addressables.LoadAssetAsync<AudioClip>(requestToLoadFile);

        // Polls once per frame, so Result is read only after the async load has finished.
        while (!resourceOperation.IsDone)
        {
            yield return null;
        }
        audioClip = resourceOperation.Result;
        lastLoadedID = gameObject.transform.parent.name;
        audioSource.Stop();
        audioSource.clip = audioClip;
        audioSource.Play();

        // Clearing the reference lets the next PlayTheSound start another load.
        LoadSoundFileCoroutine = null;
    }
    

    public void OnPointerDown(PointerEventData eventData)
    {
        PlayTheSound();
    }
}
