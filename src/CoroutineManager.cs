/*
 * Keeps the first CoroutineManager to wake as a static host, so other code can run coroutines
 * through StartExternalCoroutine. Later instances destroy their own GameObject, and calls made
 * before any Awake are silently dropped.
 */
using System.Collections;
using UnityEngine;

public class CoroutineManager : MonoBehaviour
{
    private static CoroutineManager _instance;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public static void StartExternalCoroutine(IEnumerator coroutine)
    {
        if (_instance != null)
        {
            _instance.StartCoroutine(coroutine);
        }
    }
}
