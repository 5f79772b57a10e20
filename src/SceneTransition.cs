/*
 * Forwards requests to play the enter or exit scene transition to the assigned
 * FadeToBlackAnimation, which must be set before either method runs.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.ResourceManagement;
using UnityEngine.ResourceManagement.AsyncOperations;

public class SceneTransition : MonoBehaviour
{


    public FadeToBlackAnimation fadeToBlackAnimation;
    public void PlayTransitionAnimationEnter()
    {
        fadeToBlackAnimation.ExecuteSceneTransitionAnimationEnter();

    }

    public void PlayTransitionAnimationExit()
    {
        fadeToBlackAnimation.ExecuteSceneTransitionAnimationExit();

    }

  
}
