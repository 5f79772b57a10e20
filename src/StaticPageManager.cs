/*
 * Exposes a static LoadNextScene method whose body is empty, so calling it has no effect.
 */
using UnityEngine;

public class StaticPageManager : MonoBehaviour
{
    public static void LoadNextScene()
    {
    }
}
