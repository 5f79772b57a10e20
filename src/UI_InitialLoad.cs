/*
 * Loads a scene, given by build index, additively in the background once at startup and records
 * its path in SceneDetails. When more than one scene is already loaded, activation is held back.
 * Another component must then set allowSceneActivation on the public newSceneLoading. The
 * coroutine yields each frame until that happens and then removes this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class UI_InitialLoad : MonoBehaviour
{
    public int SceneToLoadIndex = 2;
    /// <summary>
    /// Acts as a one-shot gate: LoadSceneByPath does nothing while it is false.
    /// </summary>
    public bool LoadingPageComplete = true;
    [HideInInspector] public AsyncOperation newSceneLoading;

    private bool allowSceneActivation = true;

    public void Start()
    {
        if (SceneManager.sceneCount > 1)
        {
            allowSceneActivation = false;
        }

        SceneDetails.LoadedModulePath = SceneUtility.GetScenePathByBuildIndex(SceneToLoadIndex);

        LoadSceneByPath(SceneUtility.GetScenePathByBuildIndex(SceneToLoadIndex));
    }

    public void LoadSceneByPath(string scenePath)
    {
        if (LoadingPageComplete)
        {
            LoadingPageComplete = false;
            StartCoroutine(SceneLoading_coroutine(scenePath));
        }
    }

    private IEnumerator SceneLoading_coroutine(string scenePath)
    {
        newSceneLoading = SceneManager.LoadSceneAsync(scenePath, LoadSceneMode.Additive);
        newSceneLoading.allowSceneActivation = allowSceneActivation;

        while(!newSceneLoading.allowSceneActivation)
        {
            yield return null;
        }

        // Destroys only this component, not its GameObject.
        Destroy(this);
    }
}
